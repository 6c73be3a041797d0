/*
 * Runs a coin-payment panel. SetTotalPrice sets the target amount and its digit images, Init
 * resets the running total and positions, and Move plays the slide-in. PayMoveComplete then shows
 * the drop area for levels up to 3 or the slot machine above 3. Coins placed through GoldDrop or
 * SlotGold raise curGold, and coins taken back through SlotGold's OnShowGold lower it. Whenever
 * curGold equals needGold, a success animation plays and its completion hides the panels and fires
 * OnPayComplete. Start must run first because it wires these callbacks and fills the coin position
 * table.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Networking;
using Spine.Unity;
using UnityEngine.UI;

public class PayPanel:MonoBehaviour
{
    /// <summary>
    /// Init overwrites curLv, and PayMoveComplete uses a value above 3 to choose the slot machine.
    /// </summary>
    private int curLv = 1;

    public delegate void PayComplete();
    /// <summary>
    /// Optional: it is null-checked and only invoked when a success animation completes.
    /// </summary>
    public PayComplete OnPayComplete;
    //付费面板移动动画
    private DOTweenAnimation tweenAnimation;
 
    //总价
    public List<Image> tNumList;
    //当前金额
    public List<Image> cNumList;
    //数字素材说
    public List<Sprite> numSpriteList;
    //需要的金币数量
    private int needGold;
    //当前的金币数量
    private int curGold;
    //金币摆放区域
    public GoldDrop goldDrop;
    //金币列表
    public List<GoldDrag> goldDragList;
    //当前数量动画
    public DOTweenAnimation goldAnimation;
    //金币面板
    public GameObject goldPanel;
	//老虎机支付面板
	public GameObject slotPanel;
	public SlotGold slotGold;
	//老虎机中的金币孔
	public List<GoldSlotDrop> slotDropList;
	//角色动画
	public SkeletonGraphic skeletonGraphic;
    //金币坐标
    private Dictionary<int, Vector3> dictionary = new Dictionary<int, Vector3>();
    //老虎机金币数量列表
    private List<int> goldPriceList=new List<int>();
    
    // Use this for initialization
    void Start ()
	{
        tweenAnimation = GetComponent<DOTweenAnimation>();
        goldDrop.OnPlaceGold = OnPlaceGold;

        // Keys are the coin values 1, 2, 5 and 10. Each value maps to the local position inside
        // goldPanel where a new coin of that value appears.
        dictionary.Add(1, new Vector3(0,408,0));
        dictionary.Add(2, new Vector3(0, 137, 0));
		dictionary.Add(5, new Vector3(0, -146, 0));
		dictionary.Add(10, new Vector3(0, -418, 0));
        for (int i = 0; i < goldDragList.Count; i++)
        {
            goldDragList[i].OnShowBox = OnShowBox;
        }
		slotGold.OnShowGold= OnShowGold;
		slotGold.OnPlaceGold = OnPlaceGoldNum;
    }

    // Update is called once per frame
    void Update ()
	{
	    
    }

    /// <summary>
    /// Does not set needGold, so SetTotalPrice must be called separately for each payment.
    /// </summary>
    public void Init(int lv)
    {
        curLv = lv;
        curGold = 0;
        transform.localPosition = new Vector3(2208, 0, 0);
        goldPanel.transform.localPosition = new Vector3(1300, 0, 0);
        goldDrop.DragDestroy();
        for (int i = 0; i < cNumList.Count; i++)
        {
            cNumList[i].gameObject.SetActive(false);
        }
    }

    public void Move()
    {
        // Loops "stand" on track 1, the same track the success animation later replaces.
        skeletonGraphic.AnimationState.SetAnimation(1,"stand",true);
        tweenAnimation.DORestart();
    }

    public void PayMoveComplete()
    {
        goldAnimation.DORestart();
        // Levels 4 and above pay through the slot machine; lower levels use the drop area.
        if (curLv>3)
        {
            goldDrop.gameObject.SetActive(false);
            slotPanel.SetActive(true);
            slotGold.ActiceImg(true);
        }
        else
        {
            goldDrop.gameObject.SetActive(true);
            slotPanel.SetActive(false);
        }
    }

    public void SetTotalPrice(int price)
    {
        needGold = price;
        goldDrop.SetNeedGold(needGold);
        List<int> numList = GetNumList(price);
        // Digits go least significant first, so tNumList[0] shows the ones digit.
        for (int i = 0; i < tNumList.Count; i++)
        {
            if (i < numList.Count)
            {
                tNumList[i].gameObject.SetActive(true);
                tNumList[i].sprite = numSpriteList[numList[i]];
                tNumList[i].SetNativeSize();
            }
            else
            {
                tNumList[i].gameObject.SetActive(false);
            }
        }
    }

    public void SetCurPrice(int price)
    {
        List<int> numList = GetNumList(price);
        for (int i = 0; i < cNumList.Count; i++)
        {
            if (i < numList.Count)
            {
                cNumList[i].gameObject.SetActive(true);
                cNumList[i].sprite = numSpriteList[numList[i]];
                cNumList[i].SetNativeSize();
            }
            else
            {
                cNumList[i].gameObject.SetActive(false);
            }
        }
    }
    private List<int> GetNumList(int num)
    {
        List<int> list=new List<int>();
        // For 25 the list is [5, 2]. For 7 it is just [7], so only the first image is shown.
        if (num>9)
        {
            Debug.Log("num1:"+(num % 10));
            Debug.Log("NUM2:" + (num / 10));
            list.Add(num % 10);
            list.Add(num / 10);
        }
        else
        {
            list.Add(num);
        }
        return list;
    }
    //放置金币
    void OnPlaceGold(int num)
    {
		SoundManager.instance.PlayOperateSound("level11/硬币落地");
        // Values missing from the table still count toward curGold but spawn no replacement coin.
        if (dictionary.ContainsKey(num))
        {
            // Clones the current coin of that value. AddGoldObj then swaps the clone into
            // goldDragList, so the next placement copies the newest coin.
            GameObject go = Instantiate(GetGoldObj(num));
            GoldDrag goldDrag = go.GetComponent<GoldDrag>();
            goldDrag.OnShowBox = OnShowBox;
            go.transform.SetParent(goldPanel.transform);
            go.transform.localPosition = dictionary[num];
            go.transform.localScale = new Vector3(0.9f, 0.9f, 0);
            AddGoldObj(num,goldDrag);
        }
        
        curGold = curGold + num;
        SetCurPrice(curGold);
        // An exact match triggers success, going over plays the warning sound, and staying below
        // does nothing more.
        if (curGold == needGold)
        {
			SoundManager.instance.PlayOperateSound("level5/欢呼");
			// The "succes" animation is not looped, so Complete fires once after it plays through.
			skeletonGraphic.AnimationState.SetAnimation(1, "succes", false).Complete += delegate (Spine.TrackEntry trackEntry)
			 {
				 if (OnPayComplete != null)
				 {
					 OnPayComplete();
				 }
				 slotPanel.SetActive(false);
				 goldDrop.gameObject.SetActive(false);
			 };
		}
        else if(curGold>needGold)
        {
            SoundManager.instance.PlaySceneSound("level11/好像超过总价了呦");
        }
    }

    private void AddGoldObj(int index,GoldDrag goldDrag)
    {
        for (int i = 0; i < goldDragList.Count; i++)
        {
            if (goldDragList[i].price==index)
            {
                // Only the first coin with that price is replaced.
                goldDragList[i] = goldDrag;
                break;
            }
        }
    }

    private GameObject GetGoldObj(int num)
    {
        for (int i = 0; i < goldDragList.Count; i++)
        {
            if (goldDragList[i].price == num)
            {
                return goldDragList[i].gameObject;
            }
        }
        // Returns null when no coin in the list has that price.
        return null;
    }

    private void OnShowBox(bool active)
    {
        goldDrop.ShowBox(active);
    }

	/// <summary>
	/// Undoes a slot coin. Every listed coin with that price is shown again and the price is
	/// subtracted. For example, with a target of 5 and coins of 2 and 5 placed, removing the 2
	/// brings curGold to 5 and triggers success.
	/// </summary>
	private void OnShowGold(int price)
	{
		for (int i = 0; i < goldDragList.Count; i++)
		{
			if (goldDragList[i].price == price)
			{
				goldDragList[i].gameObject.SetActive(true);
			}
		}
		if (goldPriceList.Contains(price))
		{
			// List.Remove drops only the first matching entry, so duplicate values are taken back
			// one at a time.
			goldPriceList.Remove(price);
		}
		curGold -= price;
		SetCurPrice(curGold);
        if (curGold == needGold)
        {
			SoundManager.instance.PlayOperateSound("level5/欢呼");
			skeletonGraphic.AnimationState.SetAnimation(1, "succes", false).Complete += delegate (Spine.TrackEntry trackEntry)
			 {
				 slotPanel.SetActive(false);
				 goldDrop.gameObject.SetActive(false);
				 slotGold.ActiceImg(false);
				 if (OnPayComplete != null)
				 {
					 OnPayComplete();
				 }
			 };
		}
	}

	private void OnPlaceGoldNum(int price)
	{
		// Records each slot coin in order so HideNum1 can count the 1-value coins.
		goldPriceList.Add(price);
		if (HideNum1())
		{
			slotGold.SetHideNum1(true);
		}
		else
		{
			slotGold.SetHideNum1(false);
		}
		SoundManager.instance.PlayOperateSound("level11/硬币落地");
		curGold = curGold + price;
		SetCurPrice(curGold);
		if (curGold == needGold)
		{
			SoundManager.instance.PlayOperateSound("level5/欢呼");
			skeletonGraphic.AnimationState.SetAnimation(1, "succes", false).Complete += delegate (Spine.TrackEntry trackEntry)
			 {
				 slotPanel.SetActive(false);
				 goldDrop.gameObject.SetActive(false);
				 slotGold.ActiceImg(false);
				 if (OnPayComplete != null)
				 {
					 OnPayComplete();
				 }
			 };
		}
		else if (curGold > needGold)
		{
			SoundManager.instance.PlaySceneSound("level11/好像超过总价了呦");
		}
	}

	/// <summary>
	/// True only for exactly two 1-value coins. For example, [1, 2, 1] gives true, while [1, 1, 1]
	/// gives false.
	/// </summary>
	private bool HideNum1()
	{
		int num = 0;
		for (int i = 0; i < goldPriceList.Count; i++)
		{
			if (goldPriceList[i]==1)
			{
				num++;
			}
		}
		if (num==2)
		{
			return true;
		}
		return false;
	}
}
