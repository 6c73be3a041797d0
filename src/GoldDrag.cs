/*
 * Makes a UI coin draggable while isDrag is true. On drag start it shrinks to half size and then
 * follows the pointer. On release it snaps back to its starting position at 0.9 scale. OnShowBox
 * is raised with true when a drag starts and with false when it ends, so a drop target can show a
 * highlight box.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GoldDrag : MonoBehaviour,IBeginDragHandler,IDragHandler,IEndDragHandler {
	public delegate void ShowBox(bool active);
	public ShowBox OnShowBox;
	public bool isDrag{
		get;
		set;
	}
	public int price;
	private Vector3 pos;

	void Start () {
		// Captures the resting position once, and both OnEndDrag and ResetPos return the coin
		// here.
		pos = transform.localPosition;
		isDrag = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	#region IBeginDragHandler implementation
	public void OnBeginDrag (PointerEventData eventData)
	{
		if (!isDrag)
			return;
		transform.localScale = new Vector3(0.5f,0.5f,0);
		SetDraggedPosition (eventData);
		if (OnShowBox != null) {
			OnShowBox (true);
		}
	}
	#endregion

	#region IDragHandler implementation
	public void OnDrag (PointerEventData eventData)
	{
		if (!isDrag)
			return;
		SetDraggedPosition (eventData);
	}
	#endregion

	#region IEndDragHandler implementation

	public void OnEndDrag (PointerEventData eventData)
	{
		// This is raised before the isDrag check, so the box is hidden even when a drop target
		// cleared isDrag during the drag, as GoldDrop does when it accepts a coin.
		if (OnShowBox != null) {
			OnShowBox (false);
		}
		if (!isDrag)
			return;
		transform.localScale = new Vector3 (0.9f,0.9f,0);
		transform.localPosition = pos;
	}
	#endregion

	public void ResetPos()
	{
		transform.localScale = new Vector3 (0.9f,0.9f,0);
		transform.localPosition = pos;
	}

	private void SetDraggedPosition (PointerEventData eventData)
	{
		if (!isDrag)
			return;
		RectTransform rt = gameObject.GetComponent<RectTransform>();
		Vector3 globalMousePos;
		// Projects the screen point onto this rect's plane. If the projection fails, the coin
		// stays where it was.
		if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt,eventData.position,eventData.pressEventCamera,out globalMousePos)) {
			rt.position = globalMousePos;
		}
	}
}
