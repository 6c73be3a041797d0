/*
 * A fries box the player can drag. SetNum shows the first num fries. Dragging moves the box under
 * the pointer with the pressed sprite, and releasing snaps it back to its start position with the
 * normal sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FriesBox : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public List<GameObject> friesList;
    public Image boxImg;
    public List<Sprite> spriteList;
    public Vector3 sourePos;
    public int selfNum;
    void Start()
    {
        // The start position is captured once. SetNum and the end of a drag both return the box
        // here.
        sourePos = transform.localPosition;
    }

    void Update()
    {

    }
    public void SetNum(int num)
    {
        transform.localPosition = sourePos;
        selfNum = num;
        for (int i = 0; i < friesList.Count; i++)
        {
            friesList[i].SetActive(false);
            if (i < num)
            {
                friesList[i].SetActive(true);
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
        boxImg.sprite =  spriteList[1];
    }

    public void OnDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
        transform.localPosition = sourePos;
        boxImg.sprite = spriteList[0];
    }
    private void SetDraggedPosition(PointerEventData eventData)
    {
        RectTransform rt = this.gameObject.GetComponent<RectTransform>();
        Vector3 globalMousePos;
        // Projects the pointer onto the box's plane. If that fails, the box stays where it is.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            rt.position = globalMousePos;
        }
    }
}
