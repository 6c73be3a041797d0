/*
 * Acts as a drop zone that accepts coins until their combined price would exceed the target set by
 * SetNeedGold. An accepted coin is reparented here and placed at the next tragetList slot, where a
 * one-shot Spine effect plays. The coin is then locked against further dragging, and its price is
 * reported through OnPlaceGold. ShowBox matches GoldDrag's OnShowBox signature, and DragDestroy
 * destroys every accepted coin and hides the box.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Spine.Unity;
using Spine;

public class GoldDrop : MonoBehaviour,IDropHandler {
	public delegate void PlaceGold(int num);
	public PlaceGold OnPlaceGold;

	public List<Vector3> tragetList;

	public GameObject box;

	public SkeletonGraphic skeletonGraphic;
	
	private int needGold;
	private int curGold;
	private List<GameObject> goldNum = new List<GameObject>();
	void Start () {
		skeletonGraphic.gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetNeedGold(int num)
	{
		// Resets the running total only; accepted coins stay in goldNum until DragDestroy runs.
		curGold = 0;
		needGold = num;
	}

	public void ShowBox(bool active)
	{
		box.SetActive (active);
	}

	#region IDropHandler implementation

	public void OnDrop (PointerEventData eventData)
	{
		GoldDrag drag = eventData.pointerDrag.GetComponent<GoldDrag> ();
		if (!drag.isDrag) {
			return;
		}

        //判断是否超过
        curGold += drag.price;
        // The price is added first and rolled back on overflow. With needGold 5 and curGold 4, a
        // coin priced 2 makes 6, which plays the error sounds and restores 4.
        if (curGold > needGold)
        {
            SoundManager.instance.PlayOperateSound("error");
            SoundManager.instance.PlaySceneSound("level11/好像超过总价了呦");
            curGold -= drag.price;
            return;        
        }
    //播放点击音效
    SoundManager.instance.PlayOperateSound("level11/硬币落地");

        drag.transform.SetParent(transform);
        // If more coins arrive than there are slots, the coin is still accepted and counted, but
        // it keeps the position it was dropped at.
        if (goldNum.Count < tragetList.Count) {
			drag.transform.localPosition = tragetList[goldNum.Count];
			skeletonGraphic.transform.localPosition = tragetList[goldNum.Count];
			skeletonGraphic.gameObject.SetActive(true);
			// Hides the effect again after its single non-looping play.
			skeletonGraphic.AnimationState.SetAnimation(1,"stand",false).Complete += (TrackEntry trackEntry) => {
				skeletonGraphic.gameObject.SetActive(false);
			};
		}
		drag.isDrag = false;
		goldNum.Add (eventData.pointerDrag);
		if (OnPlaceGold != null) {
			OnPlaceGold (drag.price);
		}
	}
	#endregion

	public void DragDestroy()
	{
		for (int i = 0; i < goldNum.Count; i++) {
			Destroy(goldNum[i]);
		}
		goldNum.Clear ();
		box.SetActive (false);
	}
}
