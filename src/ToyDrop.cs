/*
 * A slot that shows a shadow of the toy it wants. When a ToyDrap with a matching tag is dropped,
 * the toy is hidden and its sprite copied to image. That image then spins one turn, shrinks to
 * zero and flies to the object named "Target", all over one second. It is then reset, and
 * OnToyPlaceComplete reports the tag and location index. A wrong toy plays the error sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
public class ToyDrop : MonoBehaviour,  IDropHandler
{
    public delegate void ToyPlaceComplete(int tag,int locationIndex);
    public ToyPlaceComplete OnToyPlaceComplete;
    public Image shadow;
    public Image image;
    int selfTag;
    GameObject target;
    int locIndex;
    Vector3 shadowPos = new Vector3();
    // Start is called before the first frame update
    void Start()
    {
        // The flight destination is found by name once, at Start.
        target = GameObject.Find("Target");
        // The shadow's base position is saved so SetOffset works from it instead of accumulating
        // offsets.
        shadowPos = shadow.gameObject.transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void SetOffset(float offset)
    {
        // Example: offset 20 places the shadow at base x + 20 with z forced to 0; offset 0
        // restores the saved position exactly.
        if (offset == 0)
        {
            shadow.transform.localPosition = shadowPos;
        }
        else
        {
            shadow.transform.localPosition = new Vector3(shadowPos.x + offset, shadowPos.y, 0);
        }
       
    }
    public void IsShadow(bool active)
    {
        shadow.gameObject.SetActive(active);
    }
    public void SetShadow(Sprite  sprite,int tag,int locationIndex)
    {
        shadow.sprite = sprite;
        shadow.SetNativeSize();
        selfTag = tag;
        locIndex = locationIndex;
        IsShadow(true);
    }
    public void OnDrop(PointerEventData eventData)
    {
        ToyDrap toy = eventData.pointerDrag.GetComponent<ToyDrap>();
        if (toy.selfTag==selfTag)
        {
            toy.gameObject.SetActive(false);
            toy.ResetPosition();
            image.sprite = toy.image.sprite;
            image.gameObject.SetActive(true);
            SoundManager.instance.PlayOperateSound("level8/玩具变小");
            // The three tweens run in parallel for one second each; only the move's completion
            // does the cleanup.
            image.transform.DOLocalRotate(new Vector3(0, 0, 360), 1, RotateMode.FastBeyond360);
            image.transform.DOScale(new Vector3(0, 0, 0), 1);
            image.transform.DOMove(target.transform.position, 1).OnComplete(()=> 
            {
                image.gameObject.SetActive(false);
                // Restores the local transform so the next placement starts at the origin,
                // unrotated and at full scale.
                image.transform.localPosition = Vector3.zero;
                image.transform.localEulerAngles = Vector3.zero;
                image.transform.localScale = new Vector3(1, 1, 1);
                if (OnToyPlaceComplete!=null)
                {
                    OnToyPlaceComplete(selfTag, locIndex);
                }
            });

        }
        else
        {
            SoundManager.instance.PlayOperateSound("error");
        }
    }
}
