using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// A ship with five duck seats (DuckDrop, index 0..4). SetInfo starts a round: the hull sails in,
/// then the ducks of the round swim to the shore and are dragged onto the open seats. With
/// balloons, ducks 1..num+1 carry their numbers and seat i takes only duck i; without, the seats in
/// haveNum start aboard and the other seats are free seats filled in order, only the lowest empty
/// one open. When every open seat is filled the hull sails off and OnComplete gets the ship.
/// </summary>
public class Ship : MonoBehaviour
{
    public delegate void Complete(GameObject obj);
    public Complete OnComplete;
    public delegate void ShipMoveComplete();
    public ShipMoveComplete OnShipMoveComplete;
    public delegate void DuckOperation();
    public DuckOperation OnDuckOperation;

    /// <summary>
    /// The hull that sails in and out. The seats are its children, so they move with it.
    /// </summary>
    public GameObject shipImg;
    /// <summary>
    /// The five seats, left to right; seat i gets index i.
    /// </summary>
    public List<DuckDrop> duckDropList = new List<DuckDrop>();
    /// <summary>
    /// The duck copied for the shore ducks (its spriteList holds the balloons for 1..5).
    /// </summary>
    public Duck duck;

    private List<Duck> duckList = new List<Duck>();
    private bool isBalloon;
    private int needNum;
    private int filledNum;

    /// <summary>
    /// Starts a round. isBalloon: ducks 1..num+1 with balloons, seats 0..num open. Otherwise, of
    /// seats 0..num, those in haveNum start aboard and one plain duck waits for each other seat.
    /// </summary>
    public void SetInfo(int num, List<int> haveNum, bool isBalloon)
    {
        StopAllCoroutines();
        ClearDuck();
        this.isBalloon = isBalloon;
        filledNum = 0;
        needNum = 0;

        for (int i = 0; i < duckDropList.Count; i++)
        {
            ResetSeat(duckDropList[i], i);
        }

        if (isBalloon)
        {
            // Seats 0..num open, each for the duck with its own index.
            for (int i = 0; i <= num; i++)
            {
                duckDropList[i].result = false;
                needNum++;
            }
            for (int i = 0; i < needNum; i++)
            {
                Duck tempDuck = CreateDuck();
                tempDuck.SetNum(i);
                tempDuck.ShowBalloon(true);
            }
        }
        else
        {
            // Seats 0..num (all five for num 4) are used; the rest stay closed.
            for (int i = 0; i <= num; i++)
            {
                if (haveNum.Contains(i))
                {
                    duckDropList[i].isAboard = true;
                    duckDropList[i].SetAboard();
                }
                else
                {
                    duckDropList[i].isArbitrarily = true;
                    needNum++;
                }
            }
            for (int i = 0; i < needNum; i++)
            {
                Duck tempDuck = CreateDuck();
                tempDuck.ShowBalloon(false);
            }
            OpenNextSeat();
        }

        Vector3 pos = shipImg.transform.localPosition;
        shipImg.transform.localPosition = new Vector3(2000, pos.y, pos.z);
        shipImg.transform.DOLocalMoveX(0, 2).OnComplete(() =>
        {
            if (OnShipMoveComplete != null)
                OnShipMoveComplete();
            StartCoroutine(DuckMoveIn());
        });
    }

    /// <summary>
    /// Empties a seat and closes it (result); SetInfo opens the seats of the round.
    /// </summary>
    private void ResetSeat(DuckDrop seat, int index)
    {
        seat.index = index;
        seat.isAboard = false;
        seat.isIn = false;
        seat.isArbitrarily = false;
        seat.result = true;
        seat.defaultImg.SetActive(true);
        seat.balloonImg.SetActive(false);
        seat.duckImg.SetActive(false);
        seat.circular.SetActive(false);
        seat.skeletonGraphic.gameObject.SetActive(false);
        seat.OnDropComplete = OnDropComplete;
    }

    private Duck CreateDuck()
    {
        GameObject obj = Instantiate(duck.gameObject);
        obj.SetActive(true);
        obj.transform.parent = gameObject.transform;
        obj.transform.localPosition = new Vector3(2210, -400, 0);
        obj.transform.localScale = new Vector3(1, 1, 1);

        Duck tempDuck = obj.GetComponent<Duck>();
        tempDuck.isDrag = true;
        tempDuck.OnOperation = OnOperation;
        tempDuck.OnShowSelect = ShowSelect;
        duckList.Add(tempDuck);
        return tempDuck;
    }

    private void ClearDuck()
    {
        for (int i = 0; i < duckList.Count; i++)
        {
            if (duckList[i] != null)
                Destroy(duckList[i].gameObject);
        }
        duckList.Clear();
    }

    IEnumerator DuckMoveIn()
    {
        for (int i = 0; i < duckList.Count; i++)
        {
            if (duckList[i] != null)
                duckList[i].StartMove(-500 + i * 250, 2);
            yield return new WaitForSeconds(0.3f);
        }
    }

    /// <summary>
    /// Free seats: only the lowest empty one is open.
    /// </summary>
    private void OpenNextSeat()
    {
        bool open = false;
        for (int i = 0; i < duckDropList.Count; i++)
        {
            DuckDrop seat = duckDropList[i];
            if (!seat.isArbitrarily)
                continue;
            if (!open && !seat.isIn)
            {
                seat.result = false;
                open = true;
            }
            else
            {
                seat.result = true;
            }
        }
    }

    /// <summary>
    /// A dragged duck shows the circles of the open seats; the end of a drag hides them all.
    /// </summary>
    private void ShowSelect(bool active)
    {
        for (int i = 0; i < duckDropList.Count; i++)
        {
            if (!active || !duckDropList[i].result)
                duckDropList[i].ShowCircular(active);
        }
    }

    private void OnDropComplete()
    {
        filledNum++;
        if (!isBalloon)
            OpenNextSeat();
        if (filledNum >= needNum)
        {
            StartCoroutine(ShipLeave());
        }
    }

    IEnumerator ShipLeave()
    {
        // The last duck's "stand" animation plays before the ship sails off.
        yield return new WaitForSeconds(1);
        shipImg.transform.DOLocalMoveX(-2200, 2).OnComplete(() =>
        {
            if (OnComplete != null)
                OnComplete(gameObject);
        });
    }

    private void OnOperation()
    {
        if (OnDuckOperation != null)
            OnDuckOperation();
    }
}
