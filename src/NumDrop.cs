/*
 * Drop slot for number tiles. It accepts a tile only while empty and only when the tile's num
 * equals its own. It then shows the tile's sprite, plays a one-shot animation and notifies
 * OnDropComplete.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;
using Spine;
using Spine.Unity;

public class NumDrop : MonoBehaviour,IDropHandler,IPointerEnterHandler,IPointerExitHandler
{
    public delegate void DropComplete();
    public DropComplete OnDropComplete;

    public Image image;
    [HideInInspector]
    public bool isIn;
    public int num;

    public GameObject selectBox;

    public SkeletonGraphic skeletonGraphic;

    public void ShowSelect(bool active)
    {
        // Once the slot is filled, its highlight can no longer be turned on.
        if (!isIn)
        {
            selectBox.SetActive(active);
        }
    } 

    public void OnDrop(PointerEventData eventData)
    {
        if (isIn)
        {
            return;
        }
        // The dragged object must carry a NumDrag.
        NumDrag numDrag = eventData.pointerDrag.GetComponent<NumDrag>();
        if (numDrag.num != num)
        {
            return;
        }

        // The skeleton is shown and reinitialised so that "stand" plays from the start, and it is
        // hidden again when that track completes.
        image.sprite = numDrag.sprite;
        image.gameObject.SetActive(true);
        skeletonGraphic.gameObject.SetActive(true);
        skeletonGraphic.Initialize(true);
        skeletonGraphic.AnimationState.SetAnimation(1, "stand", false).Complete += (trackEntry) =>
        {
            skeletonGraphic.gameObject.SetActive(false);
        };
        // The accepted tile is hidden and put back at its start position.
        eventData.pointerDrag.SetActive(false);
        eventData.pointerDrag.transform.localPosition = numDrag.sourePos;

        if (OnDropComplete != null)
        {
            OnDropComplete();
        }
        // The slot is marked filled after OnDropComplete runs, so the handler still sees isIn as
        // false.
        isIn = true;
        selectBox.SetActive(false);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }

    public void NumScale()
    {
        // Grows the shown number to 1.2 times its size over one second, then shrinks it back to
        // normal size over another second.
        image.gameObject.transform.DOScale(new Vector3(1.2f, 1.2f, 1)  , 1f).OnComplete(()=> { image.gameObject.transform.DOScale(new Vector3(1, 1, 1), 1f); });
    }
    

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
