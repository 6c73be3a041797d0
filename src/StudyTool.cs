/*
 * A selectable tool button that shows a sprite and a price drawn as digit images. A click reports
 * this object to OnSelectTool with true while isClick is false, and with false once Place(true)
 * has set isClick. isSelect blocks clicks entirely. ResetPos returns the button to its start
 * position and shows the price again, and ResetInfo does the same and also re-enables clicks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StudyTool : MonoBehaviour
{
    public delegate void SelectTool(GameObject obj, bool isAdd);
    public SelectTool OnSelectTool;
    public Button button;
    public int priceNum { get; set; }
    public List<Image> numImgList;
    public Image image;
    public bool isClick;
    Vector3 pos;
    public GameObject priceObj;
    public bool isSelect = true;
    // Start is called before the first frame update
    void Start()
    {
        // Home local position, captured once; both reset methods move back here.
        pos = gameObject.transform.localPosition;
        button.onClick.AddListener(OnClickBtn);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ResetInfo()
    {
        isClick = false;
        gameObject.transform.localPosition = pos;
        priceObj.SetActive(true);
        isSelect = true;
    }
    public void ResetPos()
    {
        isClick = false;
        priceObj.SetActive(true);
        gameObject.transform.localPosition = pos;
    }
    void OnClickBtn()
    {
        if (!isSelect)
        {
            return;
        }
        // The click does not change isClick itself, so repeated clicks keep reporting the same
        // request until the listener calls Place or a reset.
        if (isClick)
        {
            if (OnSelectTool != null)
            {
                OnSelectTool(gameObject, false);
            }          
        }
        else
        {
            if (OnSelectTool != null)
            {
                OnSelectTool(gameObject, true);
            }
        }    
    }
    public void Place( bool isSuccess)
    {
 
        // Place(true) marks the tool as placed, so the next click reports removal (false).
        isClick = isSuccess;
        
    }
    public void SetInfo(Sprite sprite, List<Sprite> numList,int price)
    {
        gameObject.SetActive(true);
        // priceNum only stores the value; the digits shown come from numList, not from price.
        priceNum = price;
        image.sprite = sprite;
        image.SetNativeSize();
        // Each digit slot gets one sprite. For example, numList with 2 sprites and 4 slots shows
        // slots 0 and 1 and hides slots 2 and 3; numList entries beyond numImgList's count are
        // ignored.
        for (int i = 0; i < numImgList.Count; i++)
        {
            if (i<numList.Count)
            {
                numImgList[i].gameObject.SetActive(true);
                numImgList[i].sprite = numList[i];
                numImgList[i].SetNativeSize();
            }
            else
            {
                numImgList[i].gameObject.SetActive(false);
            }           
        }
    }
}
