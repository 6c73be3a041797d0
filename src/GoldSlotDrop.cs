/*
 * A slot that takes one coin whose price equals its own. On a match, the coin is returned to its
 * start and hidden, the button is shown and OnPlaceGold is raised. Clicking that button, or
 * calling ActiceImg(false) while the slot is filled, raises OnShowGold.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Spine.Unity;
using Spine;

public class GoldSlotDrop : MonoBehaviour, IDropHandler {
	public delegate void PlaceGold(int price);
	public PlaceGold OnPlaceGold;
	public delegate void ShowGold(int price);
	public ShowGold OnShowGold;
	public int price;
	public Button goldBtn;
	public GameObject img;
	private bool isIn;
	private bool isHideNum1;
	void Start () {
		goldBtn.onClick.AddListener (OnClick);
		img.SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ActiceImg(bool active){
		if (!active && isIn && OnShowGold != null) {
			OnShowGold(price);
		}
		isIn = false;
        isHideNum1 = false;
		img.SetActive (active);
		goldBtn.gameObject.SetActive (false);
	}
	private void OnClick()
	{        
		goldBtn.gameObject.SetActive (false);
		isIn = false;
		if (OnShowGold != null) {
			OnShowGold (price);
        }
    }

	#region IDropHandler implementation
	public void OnDrop (PointerEventData eventData)
	{
		// A filled slot ignores drops until OnClick or ActiceImg clears isIn.
		if (isIn)
			return;
		GoldDrag drag = eventData.pointerDrag.GetComponent<GoldDrag> ();
		if (drag.price == price) {
            isIn = true;
			drag.ResetPos();
			eventData.pointerDrag.SetActive(false);
			
			// Coins priced 1 stay visible unless SetHideNum1(true) was called. ActiceImg resets
			// that flag to false.
			if(price == 1){
				if(isHideNum1)
					eventData.pointerDrag.SetActive(false);
				else
					eventData.pointerDrag.SetActive(true);
			}
			goldBtn.gameObject.SetActive(true);
			if (OnPlaceGold != null) {
				OnPlaceGold(price);
			}
		}
	}

	#endregion

	public void SetHideNum1(bool active)
	{
		isHideNum1 = active;
	}
}
