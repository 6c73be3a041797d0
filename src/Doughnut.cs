/*
 * Food with a row of plates: SetNum hands one number to each plate and keeps the needed number.
 * OnSelectPlate logs whether a plate's number matches it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Doughnut : Food
{

    public List<Plate> plateList;
    int curNeedNum = 0;
    void Start()
    {

    }

    void Update()
    {

    }

    public override void SetNum(List<int> numList, int needNum)
    {
        base.SetNum(numList, needNum);
        curNeedNum = needNum;

        // Plate i takes numList[i], so plateList needs at least as many plates as numList has
        // entries.
        for (int i = 0; i < numList.Count; i++)
        {
            plateList[i].SetNum(numList[i]);
        }
    }

    void OnSelectPlate(Plate plate)
    {
        if (plate.selfNum == curNeedNum)
            Debug.Log("选择正确");
        else
            Debug.Log("选择错误");
    }
}
