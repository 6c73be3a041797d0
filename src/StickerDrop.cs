/*
 * Acts as a UI drop slot that holds one dragged sticker: the first valid drop copies its sprite,
 * hides and resets the dragged object, loops the Spine "stand" animation and calls
 * OnPlaceComplete.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StickerDrop : MonoBehaviour, IDropHandler
{
    public delegate void PlaceComplete(StickerDrop stickerDrop);
    public PlaceComplete OnPlaceComplete;
    public GameObject selectBox;
	public Image image;
	public GameObject mask;//遮罩
	public bool isIn;
	public SkeletonGraphic skeletonGraphic;
	public SkeletonGraphic SkeletonGraphic1;
	/// <summary>
	/// Both Spine graphics start hidden; a drop later shows skeletonGraphic.
	/// </summary>
	private void Start()
	{
		skeletonGraphic.gameObject.SetActive(false);
		SkeletonGraphic1.gameObject.SetActive(false);
	}

	void Update()
	{
	}

	public void OnDrop(PointerEventData eventData)
    {
        StickerDrap itemData = eventData.pointerDrag.GetComponent<StickerDrap>();
		if (!isIn && itemData.isDarg)
		{
			// Set first so the slot ignores later drops and ShowSelectBox stops changing the box.
			isIn = true;
			image.sprite = itemData.image.sprite;
			eventData.pointerDrag.SetActive(false);
			itemData.ResetPosition();
            image.gameObject.SetActive(true);
            skeletonGraphic.gameObject.SetActive(true);
			skeletonGraphic.AnimationState.SetAnimation(1,"stand",true);
			selectBox.SetActive(false);
			if (OnPlaceComplete!=null)
			{
				OnPlaceComplete(this);
			}
		}
    }

	public void ShowSelectBox(bool isShow)
	{
		if (!isIn)
		{
            selectBox.SetActive(isShow);
        }
	}
}
