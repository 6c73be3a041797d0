using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Stationery shop of Level11. The child taps three items into the basket (a second tap puts one
/// back); with three chosen the panel reports their total through OnShopComplete. From round 4 on
/// the three may cost 20 at most: a pick that would pass 20 is refused with the error sound.
/// </summary>
public class ShopPanel : MonoBehaviour
{
    public delegate void ShopComplete(int price);
    public ShopComplete OnShopComplete;
    //货架上的文具 (six StudyTools, active in the scene)
    public List<StudyTool> toolList;
    //篮子里的三个位置
    public List<Transform> placeList;
    //文具图片, each round takes the next toolList.Count of them, wrapping round
    public List<Sprite> toolSpriteList;
    //价格数字 0-9
    public List<Sprite> numSpriteList;

    // Prices (yuan) of the six shelf items, one row a round. The pay panel shows a total with
    // two digits at most. Rounds 1-3 are paid by dragging coins, which are copied without limit,
    // so any total up to 99 can be paid; the largest here is 8 + 6 + 10 = 24. From round 4 the
    // shop allows totals of maxPrice (20) at most, and the slot machine's holes 10, 5, 2, 1, 1, 1
    // take every total from 1 to 20. The first three items of every row cost 20 or less, so a
    // round can always be finished.
    private static readonly int[][] priceList =
    {
        new int[] { 1, 2, 3, 4, 5, 6 },
        new int[] { 2, 3, 4, 5, 6, 7 },
        new int[] { 2, 3, 5, 6, 8, 10 },
        new int[] { 3, 4, 5, 6, 8, 9 },
        new int[] { 2, 5, 6, 7, 9, 12 },
    };
    private const int needCount = 3;
    private const int maxPrice = 20;
    private int curLv = 1;
    // The item in each basket place, null when the place is free.
    private StudyTool[] basket = new StudyTool[needCount];
    private Vector3 pos;
    private Tweener tweener;

    void Start()
    {
        pos = transform.localPosition;
        for (int i = 0; i < toolList.Count; i++)
        {
            toolList[i].OnSelectTool = OnSelectTool;
        }
    }

    void Update()
    {

    }

    public void Init()
    {
        ResStart(1);
    }

    public void ResStart(int lv)
    {
        curLv = lv;
        if (tweener != null)
        {
            tweener.Kill();
        }
        transform.localPosition = pos;
        for (int i = 0; i < basket.Length; i++)
        {
            basket[i] = null;
        }
        int[] prices = priceList[lv - 1];
        for (int i = 0; i < toolList.Count; i++)
        {
            toolList[i].ResetInfo();
            Sprite sprite = toolSpriteList[((lv - 1) * toolList.Count + i) % toolSpriteList.Count];
            toolList[i].SetInfo(sprite, GetNumSprites(prices[i]), prices[i]);
        }
    }

    public void Move()
    {
        tweener = transform.DOLocalMoveX(pos.x - 2208, 1);
    }

    private void OnSelectTool(GameObject obj, bool isAdd)
    {
        StudyTool tool = obj.GetComponent<StudyTool>();
        int index = System.Array.IndexOf(basket, tool);
        if (!isAdd)
        {
            basket[index] = null;
            tool.Place(false);
            tool.ResetPos();
            return;
        }
        int free = System.Array.IndexOf(basket, null);
        if (curLv > 3 && GetTotalPrice() + tool.priceNum > maxPrice)
        {
            SoundManager.instance.PlayOperateSound("error");
            tool.Place(false);
            return;
        }
        basket[free] = tool;
        tool.Place(true);
        tool.transform.position = placeList[free].position;
        if (System.Array.IndexOf(basket, null) < 0)
        {
            // Three chosen: the shelf is locked until the next round's ResetInfo.
            for (int i = 0; i < toolList.Count; i++)
            {
                toolList[i].isSelect = false;
            }
            if (OnShopComplete != null)
            {
                OnShopComplete(GetTotalPrice());
            }
        }
    }

    private int GetTotalPrice()
    {
        int total = 0;
        for (int i = 0; i < basket.Length; i++)
        {
            if (basket[i] != null)
            {
                total += basket[i].priceNum;
            }
        }
        return total;
    }

    /// <summary>
    /// Digit sprites of a price in reading order: 12 gives [1, 2], 7 gives [7].
    /// </summary>
    private List<Sprite> GetNumSprites(int price)
    {
        List<Sprite> list = new List<Sprite>();
        if (price > 9)
        {
            list.Add(numSpriteList[price / 10]);
        }
        list.Add(numSpriteList[price % 10]);
        return list;
    }
}
