/*
 * Shows a count of fries per box. Entry i of numList goes to friesBoxList[i], so there must be at
 * least that many boxes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Fries : Food
{
    public List<FriesBox> friesBoxList;
    public Fries()
    {
    }

    void Start()
    {

    }

    void Update()
    {

    }
    public override void SetNum(List<int> numList, int needNum)
    {
        base.SetNum(numList, needNum);
        for (int i = 0; i < numList.Count; i++)
        {
            friesBoxList[i].gameObject.SetActive(true);
            friesBoxList[i].SetNum(numList[i]);
        }
    }
}
