/*
 * Base for food pieces; SetNum does nothing here and subclasses override it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Food : MonoBehaviour
{
    public Food()
    {
    }

    void Start()
    {

    }

    void Update()
    {

    }
    public virtual void SetNum(List<int> numList, int needNum)
    {

    }
}
