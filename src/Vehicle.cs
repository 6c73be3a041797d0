using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

/// <summary>
/// Base of Train and AirPlane. Three carriages show numbers. SetClickNum makes them buttons: once
/// the vehicle has arrived, tapping the carriage with the needed number sends it off, another one
/// plays "error". SetSupplyNum leaves the supply numbers as empty places to drag the number cards
/// into; when every place is filled the vehicle leaves. The subclasses move the vehicle in and out
/// and call OnCompelete when it has left.
/// </summary>
public class Vehicle : MonoBehaviour
{
    public delegate void Compelete();
    public Compelete OnCompelete;
    public delegate void ClickOperation();
    public ClickOperation OnClickOperation;

    /// <summary>
    /// The body that moves in and out; the carriages are its children.
    /// </summary>
    public GameObject vehicleImg;
    public SkeletonGraphic skeletonGraphic;
    /// <summary>
    /// Set by the subclass once the entry has finished; taps count only then.
    /// </summary>
    [HideInInspector]
    public bool moveComplete;

    /// <summary>
    /// The three carriages' buttons, left to right.
    /// </summary>
    public List<Button> btnList = new List<Button>();
    /// <summary>
    /// The three carriages' number places, left to right; each NumDrop's image shows the
    /// carriage's number.
    /// </summary>
    public List<NumDrop> numDropList = new List<NumDrop>();
    /// <summary>
    /// The panel that holds the number cards.
    /// </summary>
    public GameObject numPanel;
    /// <summary>
    /// The number cards (three), children of numPanel, each with an Image.
    /// </summary>
    public List<NumDrag> numDragList = new List<NumDrag>();
    /// <summary>
    /// Number sprites, indexed by the number (0..10).
    /// </summary>
    public List<Sprite> numSpriteList = new List<Sprite>();

    protected int curLv;
    private List<int> clickList = new List<int>();
    private int needNum;
    private bool isClick;
    private int supplyNum;
    private int fillNum;

    public virtual void Start()
    {
        for (int i = 0; i < btnList.Count; i++)
        {
            int index = i;
            btnList[i].onClick.AddListener(() => OnClickNum(index));
        }
    }

    public virtual void StartMove()
    {
        moveComplete = false;
        StopAllCoroutines();
        numPanel.SetActive(false);
    }

    public virtual void EndMove()
    {
        moveComplete = false;
        numPanel.SetActive(false);
    }

    public void SetCurLv(int lv)
    {
        curLv = lv;
    }

    /// <summary>
    /// The carriages show the numbers of list; a tap on the one showing need sends the vehicle off.
    /// </summary>
    public void SetClickNum(List<int> list, int need)
    {
        isClick = true;
        clickList = new List<int>(list);
        needNum = need;
        for (int i = 0; i < numDropList.Count; i++)
        {
            NumDrop drop = numDropList[i];
            ResetDrop(drop);
            // Nothing can be dropped in a click round.
            drop.isIn = true;
            drop.num = list[i];
            drop.image.sprite = numSpriteList[list[i]];
            drop.image.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the panel of number cards.
    /// </summary>
    public void ShowNum()
    {
        numPanel.SetActive(true);
        for (int i = 0; i < numDragList.Count; i++)
        {
            numDragList[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The carriages show the run; each supply number is an empty place. The cards get the run's
    /// numbers and move in.
    /// </summary>
    public void SetSupplyNum(List<NumInfo> list)
    {
        isClick = false;
        supplyNum = 0;
        fillNum = 0;
        for (int i = 0; i < numDropList.Count; i++)
        {
            NumDrop drop = numDropList[i];
            ResetDrop(drop);
            drop.isIn = true;
            drop.num = list[i].num;
            drop.image.sprite = numSpriteList[list[i].num];
            if (list[i].supply)
            {
                drop.isIn = false;
                supplyNum++;
            }
            else
            {
                drop.image.gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < numDragList.Count; i++)
        {
            NumDrag numDrag = numDragList[i];
            numDrag.num = list[i].num;
            numDrag.sprite = numSpriteList[list[i].num];
            numDrag.GetComponent<Image>().sprite = numDrag.sprite;
            numDrag.OnOperation = OnDragOperation;
            numDrag.MoveAnim();
        }
    }

    private void ResetDrop(NumDrop drop)
    {
        drop.OnDropComplete = OnDropComplete;
        drop.image.gameObject.SetActive(false);
        drop.selectBox.SetActive(false);
        drop.skeletonGraphic.gameObject.SetActive(false);
    }

    private void OnClickNum(int index)
    {
        if (OnClickOperation != null)
            OnClickOperation();
        if (!isClick || !moveComplete)
            return;

        if (clickList[index] == needNum)
        {
            SoundManager.instance.PlaySceneSound(needNum.ToString(), null, false);
            numDropList[index].NumScale();
            EndMove();
        }
        else
        {
            SoundManager.instance.PlayOperateSound("error");
        }
    }

    private void OnDragOperation(bool active)
    {
        for (int i = 0; i < numDropList.Count; i++)
        {
            numDropList[i].ShowSelect(active);
        }
        if (active && OnClickOperation != null)
            OnClickOperation();
    }

    private void OnDropComplete()
    {
        // The dropped card is hidden, so its own end of drag never hides the other boxes.
        OnDragOperation(false);
        fillNum++;
        SoundManager.instance.PlayOperateSound("eliminate");
        if (fillNum >= supplyNum)
        {
            StartCoroutine(WaitEndMove());
        }
    }

    /// <summary>
    /// A run filled before the vehicle has arrived leaves once it has.
    /// </summary>
    IEnumerator WaitEndMove()
    {
        while (!moveComplete)
            yield return null;
        EndMove();
    }
}
