using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Slot machine of the pay panel (rounds 4 and 5). It holds the coin holes, passes each call on
/// to every hole and each hole's callbacks up to its own OnPlaceGold and OnShowGold.
/// </summary>
public class SlotGold : MonoBehaviour
{
    public delegate void PlaceGold(int price);
    public PlaceGold OnPlaceGold;
    public delegate void ShowGold(int price);
    public ShowGold OnShowGold;
    //老虎机中的金币孔, each takes one coin of its own price (10, 5, 2, 1, 1, 1 pay every total 1..20)
    public List<GoldSlotDrop> slotDropList;

    // Awake rather than Start: the holes' callbacks are wired as soon as the machine is first
    // active, before any coin can reach a hole.
    void Awake()
    {
        for (int i = 0; i < slotDropList.Count; i++)
        {
            slotDropList[i].OnPlaceGold = PlaceGoldNum;
            slotDropList[i].OnShowGold = ShowGoldNum;
        }
    }

    public void ActiceImg(bool active)
    {
        for (int i = 0; i < slotDropList.Count; i++)
        {
            slotDropList[i].ActiceImg(active);
        }
    }

    public void SetHideNum1(bool active)
    {
        for (int i = 0; i < slotDropList.Count; i++)
        {
            slotDropList[i].SetHideNum1(active);
        }
    }

    private void PlaceGoldNum(int price)
    {
        if (OnPlaceGold != null)
        {
            OnPlaceGold(price);
        }
    }

    private void ShowGoldNum(int price)
    {
        if (OnShowGold != null)
        {
            OnShowGold(price);
        }
    }
}
