/*
 * Runs a bath-time counting scene in two phases chained by timed callbacks. Start reveals the
 * bathtub and the water; the water schedules the towel and the sponge, and the sponge spawns five
 * ducks that EndMove sets moving one every half second. When the last duck reports leaving,
 * EndPrevious clears the ducks and starts a sequence of ships. OnShipComplete counts each finished
 * ship, advances the scrollbar and spawns the next kind of ship, until the ninth returns to the
 * main scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;


public class Level1Previous : MonoBehaviour
{
    public GameObject bathtub;
    public GameObject sponge;
    public GameObject towel;
    public GameObject water;
    public Duck duck;
    public Ship ship;
    public Button returnBtn;
    public Scrollbar scrollbar;
    public Image topImg;
    public Image downImg;

    private List<Duck> duckList = new List<Duck>();
    /// <summary>
    /// Ship numbers 0 to 4 already used. EndPrevious and completions 1 to 4 each take one more
    /// number, using all five, so GetNum never runs out before the later ships switch to number 4.
    /// </summary>
    private List<int> alreadyStudy = new List<int>();
    private int curShipNum;
    private int duckIndex;

    private void Start()
    {
        // Timeline: the bathtub appears at 0.5 s, the water at 1 s, the towel at 2 s, and the
        // sponge with its ducks at 2.2 s, counting the delays ShowWater adds.
        StartCoroutine(DelaydCallback(0.5f, ShowBathtub));
        StartCoroutine(DelaydCallback(1f,ShowWater));
        returnBtn.onClick.AddListener(OnClickReturnBtn);
        SoundManager.instance.PlayBGSound("bgm_math01");
    }

    private void Update()
    {
    }

    /// <summary>
    /// 点击返回主场景
    /// </summary>
    private void OnClickReturnBtn()
    {
        SoundManager.instance.StopBGSound();
        SceneManager.LoadScene("MainLevel");
    }

    private void ShowBathtub()
    {
        // 浴缸
        bathtub.SetActive(true);
    }

    private void ShowSponge()
    {
        //海绵
        sponge.SetActive(true);
        InitDuck(DuckType.MoveAndBalloon);
    }

    private void ShowTowel()
    {
        // 毛巾
        towel.SetActive(true);
    }

    private void ShowWater()
    {
        // 水
        water.SetActive(true);
        StartCoroutine(DelaydCallback(1f, ShowTowel));
        StartCoroutine(DelaydCallback(1.2f, ShowSponge));
    }

    /// <summary>
    /// 延迟回调
    /// </summary>
    private IEnumerator DelaydCallback(float time, WaitTimeCallback callback)
    {
        yield return new WaitForSeconds(time);
        callback();
    }

    /// <summary>
    /// 创建小鸭子
    /// </summary>
    private void InitDuck(DuckType type)
    {
        for (int i = 0; i < 5; i++)
        {
            GameObject tempObj = Instantiate(duck.gameObject);

            tempObj.SetActive(true);
            tempObj.transform.parent = gameObject.transform;

            RectTransform objRect = tempObj.GetComponent<RectTransform>();

            // Every duck starts at the same spot off to the right; EndMove later sends each one to
            // its own x.
            tempObj.transform.localPosition = new Vector3(2210, -400, 0);
            tempObj.transform.localScale = new Vector3(1, 1, 1);

            Duck temDuck = tempObj.GetComponent<Duck>();

            switch (type)
            {
                case DuckType.MoveAndBalloon:
                    temDuck.SetNum(i);
                    temDuck.OnLevaeComplete = DuckLevaaeComplete;
                    break;
                case DuckType.Drag:
                    temDuck.ShowBalloon(false);
                    break;
                case DuckType.DragAndballoon:
                    temDuck.SetNum(i);
                    break;
            }

            duckList.Add(temDuck);
        }

        StartCoroutine(EndMove(0.5f));
    }

    private IEnumerator EndMove(float time)
    {
        yield return new WaitForSeconds(time);
        // Duck k goes to x = -500 + 200k, so the five ducks end at -500, -300, -100, 100 and 300.
        duckList[duckIndex].StartMove(-500 + duckIndex * 200, 5);
        duckIndex++;

        if (duckList.Count > duckIndex)
        {
            StartCoroutine(EndMove(0.5f));
        }
    }

    /// <summary>
    /// 鸭子离开完成
    /// </summary>
    private void DuckLevaaeComplete(int index)
    {
        // The reported index becomes a count before it is given to every duck as sureMoveIndex. A
        // report of 4 makes it 5, which ends the duck phase one second later.
        index++;
        for (int j = 0; j < duckList.Count; j++)
        {
            duckList[j].sureMoveIndex = index;
        }

        if (index == 5)
        {
            Debug.Log("结束");
            StartCoroutine(DelaydCallback(1, EndPrevious));
        }
    }

    /// <summary>
    /// 结束前置退出游戏
    /// </summary>
    private void EndPrevious()
    {
        for (int i = 0; i < duckList.Count; i++)
        {
            Destroy(duckList[i].gameObject);
        }
        duckList.Clear();
        // The scrollbar starts the ship phase at 0.1, and OnShipComplete adds 0.1 per ship, giving
        // 0.9 after the eighth; the ninth loads the main scene instead.
        scrollbar.size = 0.1f;

        int num = GetNum(alreadyStudy, 0, 5);
        alreadyStudy.Add(num);
        ship.gameObject.SetActive(true);
        InitShip(num, new List<int>(), true);
    }

    #region private void

    private void InitShip(int num ,List<int> haveNum,bool isBalloon)
    {
        GameObject obj = Instantiate(ship.gameObject);
        obj.transform.parent = gameObject.transform;
        obj.transform.localPosition = new Vector3(0,0,0);
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.SetActive(true);

        Ship tempShip = obj.GetComponent<Ship>();
        tempShip.SetInfo(num,haveNum,isBalloon);
        tempShip.OnComplete = OnShipComplete;
    }

    private void OnShipComplete(GameObject obj)
    {
        curShipNum++;
        scrollbar.size = 0.1f * curShipNum + 0.1f;
        Destroy(obj);

        // After completions 1 to 4 the next ship gets a new unused number and a balloon. After
        // completions 5 and 6 it is number 4 with one random haveNum entry, and after 7 and 8 it
        // is number 4 with two distinct entries; neither of these gets a balloon.
        if (curShipNum == 9)
        {
            SoundManager.instance.StopBGSound();
            SceneManager.LoadScene("MainLevel");
        }
        else if (curShipNum==5||curShipNum==6)
        {
            StartAnim();
            List<int> haveNum = new List<int>();
            haveNum.Add(GetNum(haveNum, 0, 5));
            InitShip(4, haveNum,false);
        }
        else if(curShipNum==7||curShipNum==8)
        {
            StartAnim();
            List<int> haveNum = new List<int>();
            haveNum.Add(GetNum(haveNum, 0, 5));
            haveNum.Add(GetNum(haveNum, 0, 5));
            InitShip(4, haveNum, false);
        }
        else
        {
            StartAnim();
            int num = GetNum(alreadyStudy, 0, 5);
            alreadyStudy.Add(num);
            InitShip(num, new List<int>(),true);
        }

    }

    #region GetNum

    /// <summary>
    /// 获得随机数
    /// </summary>
    private int GetNum(List<int> list, int min, int max)
    {
        int num = Random.Range(min, max);
        while (list.Contains(num))
        {
            num = Random.Range(min, max);
        }

        return num;
    }

    #endregion


    private void StartAnim()
    {
        // Resets both images before tweening, so repeated calls replay the same 1 s move from
        // ±1200 to ±2000.
        topImg.transform.localPosition = new Vector3(0,1200,0);
        downImg.transform.localPosition = new Vector3(0, -1200, 0);

        topImg.transform.DOLocalMoveY(2000, 1);
        downImg.transform.DOLocalMoveY(-2000, 1);
    }

    #endregion

    /// <summary>
    /// 小鸭子类型
    /// </summary>
    public enum DuckType
    {
        /// <summary>
        /// 移动和气球
        /// </summary>
        MoveAndBalloon = 0,
        /// <summary>
        /// 拖动
        /// </summary>
        Drag,
        /// <summary>
        /// 拖动和气球
        /// </summary>
        DragAndballoon
    }

    public delegate void WaitTimeCallback();
}
