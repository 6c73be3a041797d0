/*
 * A draggable Spine tiger. While dragged it follows the pointer at full scale playing "carry". On
 * release it returns to its start position at 0.8 scale with a randomly chosen stand animation.
 * OnOperate reports true when a drag starts and false whenever the tiger resets.
 */
using UnityEngine;
using Spine.Unity;
using UnityEngine.EventSystems;
public class TigerDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public delegate void Operate(bool active);
    public Operate OnOperate;
    public SkeletonGraphic skeletonGraphic;
    Vector3 sourePos;
    // Start is called before the first frame update
    void Start()
    {
        sourePos = transform.localPosition;
        // Random.Range's integer upper bound is exclusive, so rand is 1 or 2, picking "stand01" or
        // "stand02".
        int rand = Random.Range(1, 3);
        skeletonGraphic.AnimationState.SetAnimation(1, "stand0"+rand, true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Init()
    {

    }
    public void ResetPosition()
    {
        // OnEndDrag reports false and then calls this method, which reports false again, so
        // listeners get false twice per release.
        if (OnOperate!=null)
        {
            OnOperate(false);
        }
        transform.localPosition = sourePos;
        int rand = Random.Range(1, 3);
        skeletonGraphic.AnimationState.SetAnimation(1, "stand0" + rand, true);
        // 0.8 is the resting scale; OnBeginDrag sets full size 1.
        transform.localScale = new Vector3(.8f, .8f, .8f);
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
        skeletonGraphic.AnimationState.SetAnimation(1, "carry", true);
        transform.localScale = new Vector3(1, 1, 1);
        if (OnOperate != null)
        {
            OnOperate(true);
        }
    }
    public void OnDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        if (OnOperate != null)
        {
            OnOperate(false);
        }
        ResetPosition();
    }
    private void SetDraggedPosition(PointerEventData eventData)
    {
        var rt = gameObject.GetComponent<RectTransform>();
        Vector3 globalMousePos;
        // If the pointer cannot be projected onto the rect's plane, the tiger keeps its last
        // position.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out globalMousePos))
            rt.position = globalMousePos;
    }
}
