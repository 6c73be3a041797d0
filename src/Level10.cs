/*
 * Runs a pair-matching card game over five rounds. Start and Restart build a deck by picking
 * 2×curNum distinct faces from the sprite list and adding each one twice, then shuffle it.
 * InitCard lays the deck out in a grid, wires each card's callbacks back to this class and flips
 * the cards after a delay. OnSelectCard keeps the first pick in fCard and compares the second pick
 * with it by index, removing matched pairs. When a round is fully matched, Timer either restarts
 * with a larger deck or returns to the main level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;


public class Level10 : Level
{
    public Card card;
    public GameObject parent;
    public List<Sprite> list;
    public Button endBtn;
    public GameObject endPanel;

    /// <summary>
    /// 卡片信息
    /// </summary>
    private List<CardInfo> cardInfoList = new List<CardInfo>();

    private List<Card> cardObjList = new List<Card>();

    private Card fCard;
    private Card sCard;

    private int curNum = 1;
    private int totalNum = 5;
    private int completeNum;

    private int scrollbarNum;

    public override void Start()
    {
        base.Start();

        endBtn.onClick.AddListener(OnClickEnd);
        var tempList = GetList(2);

        // Adding the same two faces twice gives round 1 its four cards as two pairs; the card
        // objects are created later, in StartAnimComplete.
        cardInfoList.AddRange(tempList);
        cardInfoList.AddRange(tempList);
        ShuffleCards();
    }

    private void OnClickEnd()
    {
        ReturnMainLevel();
    }

    private void Restart()
    {
        cardObjList.Clear();
        cardInfoList.Clear();
        fCard = null;
        curNum++;
        completeNum = 0;
        // Round 3, for example, draws 6 faces and doubles them to 12 cards, which InitCard lays
        // out as 4 columns of 3.
        var tempList = GetList(2 * curNum);
        cardInfoList.AddRange(tempList);
        cardInfoList.AddRange(tempList);
        ShuffleCards();
        InitCard(cardInfoList);
    }


    public override void Update()
    {
        base.Update();
    }

    public override void StartAnimComplete()
    {
        base.StartAnimComplete();
        SoundManager.instance.PlaySceneSound("level10/选出两张相同的卡片就可以消除", null, false);
        InitCard(cardInfoList);
    }

    #region private void

    /// <summary>
    /// Builds num CardInfo entries with distinct tags from 0 to 51; each tag also indexes the
    /// sprite list, so that list needs at least 52 entries and num may not exceed 52.
    /// </summary>
    private List<CardInfo> GetList(int num)
    {
        List<int> nums = new List<int>();

        for (int i = 0; i < num; i++)
        {
            nums.Add(GetNum(nums, 0, 52));
        }

        List<CardInfo> list = new List<CardInfo>();

        for (int i = 0; i < nums.Count; i++)
        {
            CardInfo info = new CardInfo();
            info.tag = nums[i];
            info.sprite = this.list[nums[i]];
            list.Add(info);
        }

        return list;
    }

    private int GetNum(List<int> list, int min, int max)
    {
        // Random.Range with ints excludes max, so redrawing until the value is absent gives a
        // number not yet in list; the loop only ends while list holds fewer than max - min values.
        int num = Random.Range(min, max);
        while (list.Contains(num))
        {
            num = Random.Range(min, max);
        }

        return num;
    }

    private void InitCard(List<CardInfo> cardList)
    {
        Vector3 pos = new Vector3();
        int xM = 700;
        int yM = 800;
        int warp = 0;
        float scale = 1f;

        // Only the deck sizes 4, 8, 12, 16 and 20, which curNum 1 to 5 produce, have a layout;
        // warp is the number of rows in each column.
        switch (cardList.Count)
        {
            case 4:
                pos.x = 735;
                pos.y = 334;
                xM = 650;
                yM = 580;
                warp = 2;
                scale = 0.8f;
                break;
            case 8:
                pos.x = 411;
                pos.y = 403;
                warp = 2;
                xM = 460;
                yM = 460;
                scale = 0.75f;
                break;
            case 12:
                pos.x = 450;
                pos.y = 287;
                warp = 3;
                xM = 440;
                yM = 360;
                scale = 0.61f;
                break;
            case 16:
                pos.x = 519;
                pos.y = 251;
                warp = 4;
                xM = 390;
                yM = 270;
                scale = 0.48f;
                break;
            case 20:
                pos.x = 412;
                pos.y = 251;
                warp = 4;
                xM = 350;
                yM = 270;
                scale = 0.48f;
                break;
        }

        for (int i = 0; i < cardList.Count; i++)
        {
            var obj = Instantiate(card.gameObject);

            obj.SetActive(true);
            obj.transform.parent = parent.transform;

            RectTransform objRect = obj.GetComponent<RectTransform>();

            // Cards fill columns top to bottom: the column is i / warp and the row is i % warp.
            // With 4 cards, i = 3 lands in column 1, row 1, at (735 + 650, -(334 + 580)) = (1385,
            // -914).
            obj.transform.localPosition = new Vector3(pos.x + (i / warp) * xM, (pos.y + (i % warp) * yM) * -1, 0);
            objRect.localScale = new Vector3(scale, scale, scale);

            Card tempCard = obj.GetComponent<Card>();
            tempCard.index = cardList[i].tag;
            tempCard.SetSprite(cardList[i].sprite);
            tempCard.OnSelectCard = OnSelectCard;
            tempCard.OnClickCard = OnClickCard;
            
            cardObjList.Add(obj.GetComponent<Card>());
        }

        StartCoroutine(FlopCard(curNum));
    }

    private void OnClickCard()
    {
        OnDisableFlopCard(false);
    }

    private void OnSelectCard(Card card)
    {
        // A null fCard means this is the first pick of a pair. fCard is not cleared after a match,
        // so this test relies on Unity's == reporting the card as null once its delayed Destroy
        // has run.
        if (fCard == null)
        {
            fCard = card;
            // Sets isFlop to true on every live card. The OnClickCard callback sets it back to
            // false on each click, and IsFlop sets it to true again 0.5 s after a second pick.
            OnDisableFlopCard(true);
        }
        else
        {
            sCard = card;
            if (fCard.index == card.index)
            {
                SoundManager.instance.PlayOperateSound("eliminate");
                fCard.effect.GetComponent<SpriteAnimation>().Play();
                Destroy(fCard.gameObject, 0.5f);
                card.effect.GetComponent<SpriteAnimation>().Play();
                Destroy(card.gameObject, 0.5f);

                completeNum += 2;
                // completeNum reaches cardInfoList.Count only after every pair is matched, for
                // example 4 after two matches in round 1.
                if (completeNum == cardInfoList.Count)
                {
                    scrollbarNum++;
                    scrollbar.size = 0.2f * scrollbarNum;

                    StartCoroutine(Timer());
                }
                StartCoroutine(IsFlop());
            }
            else
            {
                SoundManager.instance.PlayOperateSound("error");
                fCard.FontFlop(true);
                card.FontFlop(true);
                fCard = null;
                StartCoroutine(IsFlop());
            }
        }
    }

    private IEnumerator IsFlop()
    {
        yield return new WaitForSeconds(0.5f);
        OnDisableFlopCard(true);
    }

    private IEnumerator Timer()
    {
        SetFillAmount(curNum);

        yield return new WaitForSeconds(0.5f);
        if (curNum == totalNum)
        {
            Debug.Log("结束");
            ReturnMainLevel();
        }
        else
        {
            Restart();
        }
    }

    private IEnumerator FlopCard(int time)
    {
        yield return new WaitForSeconds(curNum);
        // Uses cardInfoList's count to index cardObjList; the two counts are equal because
        // InitCard adds one Card per CardInfo after Restart clears both lists.
        for (int i = 0; i < cardInfoList.Count; i++)
        {
            cardObjList[i].FontFlop(false);
        }
    }

    #region ShuffleCards
    private void Permute<T>(T[] array)
    {
        System.Random random = new System.Random();
        for (int i = 1; i < array.Length; i++)
        {
            Swap(array, i, random.Next(0, i));
        }
    }

    private void Swap<T>(T[] array, int indexA, int indexB)
    {
        T tmp = array[indexA];
        array[indexA] = array[indexB];
        array[indexB] = tmp;
    }

    /// <summary>
    /// Fisher–Yates shuffle from the back: step i draws an index from 0 to Count - 1 - i inclusive
    /// and swaps that entry into slot Count - 1 - i, which then stays fixed. For 4 cards, step 0
    /// fills slot 3 from any of slots 0 to 3.
    /// </summary>
    private void ShuffleCards()
    {
        System.Random rng = new System.Random();
        for (var i = 0; i < cardInfoList.Count; i++)
        {
            var randomIndex = rng.Next(0, cardInfoList.Count - i);
            var temp = cardInfoList[randomIndex];
            cardInfoList[randomIndex] = cardInfoList[cardInfoList.Count - 1 - i];
            cardInfoList[cardInfoList.Count - 1 - i] = temp;
        }
    }
    #endregion

    private void OnDisableFlopCard(bool isFlop)
    {
        // Skips cards already destroyed after a match, which Unity's == reports as null.
        for (int i = 0; i < cardObjList.Count; i++)
        {
            if (cardObjList[i] != null)
            {
                cardObjList[i].isFlop = isFlop;
            }
        }
    }


    #endregion
}
