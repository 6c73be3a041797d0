/*
 * Panel component whose Start, Update and SetPrice methods do nothing.
 */
using UnityEngine;

public class BuyPanel : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    void SetPrice(int num)
    {

    }
}
