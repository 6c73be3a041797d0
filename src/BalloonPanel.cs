/*
 * Runs a timed balloon-popping round. Start plays a countdown animation; when it completes, Update
 * ticks the clock once per second and CreateItem spawns waves of five rising items. Clicked items
 * call HandlerOnClickItem, which raises the score held in numText, adds five seconds, or pops
 * everything on screen. At zero, SetTime stops spawning and hands the score to endPanel. time is
 * the shown clock and can grow from bonuses, while realTime only falls and drives speed and spawn
 * rate.
 */
using DG.Tweening;
using LitJson;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BalloonPanel : MonoBehaviour
{
    public AudioClip startAudioClip, bgAudioClip;
    public List<Item> itemList;

    public Text timeText;
    public GameObject flashing;
    public GameObject dialog;
    public int time;
    public Text numText;
    public Transform parent;
    public SkeletonGraphic addTimeSkeleton, downTimeSkeleton;
    public BalloonEndPanel endPanel;
    public Button homeBtn;
    /// <summary>
    /// Fixed horizontal lanes. Wave item i always starts in lane i, so the list needs at least five
    /// entries.
    /// </summary>
    public List<int> randomPos = new List<int>
    {
        -750,-270,125,555,925
    };
    float lastTime;
    int curRand;
    int curCreateNum;
    bool isStop;
    int realTime;
    bool startTime;
    void Start()
    {
        SoundManager.instance.PlayBGAudioClip(bgAudioClip);
        SoundManager.instance.PlaySceneAudioClip(startAudioClip);
        realTime = time;
        homeBtn.onClick.AddListener(OnClickHome);
        // The flag is cleared so the pools are made only once, not again on each load of this
        // scene. Each pool is keyed by its prefab's name, which spawned copies and Item.Update
        // both use.
        if (GameInstance.Instance.IsObjectPool)
        {
            GameInstance.Instance.IsObjectPool = false;
            for (int i = 0; i < itemList.Count; i++)
            {
                ObjectPoolManager.Instance.CreatePool(itemList[i].name, 5, 10, itemList[i].gameObject);
            }
        }
        downTimeSkeleton.Initialize(true);
        downTimeSkeleton.AnimationState.SetAnimation(1, "stand", false).Complete += (trackEntry) =>
        {
            startTime = true;
            downTimeSkeleton.gameObject.SetActive(false);
            StartCoroutine(CreateItem());
        };
        if (GameInstance.Instance.IsPlatform)
        {
            Statistic("ChallengeClick");
        }
    }
    void Statistic(string strType)
    {
        JsonData jsonData = new JsonData();
        jsonData["type"] = "statistic";
        jsonData["goName"] = gameObject.name;
        jsonData["data"] = new JsonData();
        jsonData["data"]["s1"] = strType;
        jsonData["data"]["s2"] = "1";
        string strData = jsonData.ToJson();
        Debug.Log("statistic--------" + strData);
        NativeManager.callNativeFunc(strData);
    }
    void PlayComplete()
    {
        StartCoroutine(CreateItem());
    }
    void Update()
    {
        if (!startTime)
        {
            return;
        }
        if (time < 0)
        {
            return;
        }
        lastTime += Time.deltaTime;
        if (lastTime >= 1)
        {
            lastTime = 0;
            // SetTime gets the value before the decrement. When it gets 0 the field is already -1,
            // so the check above stops the clock once the game has ended.
            SetTime(time--);
            // realTime ignores time bonuses and is clamped at 0.
            realTime--;
            if (realTime <= 0)
            {
                realTime = 0;
            }
            // A +5 bonus can lift the clock back above 5, and then this warning plays again on the
            // way down.
            if (time == 5)
            {
                SoundManager.instance.PlaySceneSound("game/notmuchtime");
                flashing.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Each pass spawns five items, waiting the realTime-based interval after each one and once
    /// more after the wave. It then starts a fresh pass unless isStop is set. WaitForSeconds uses
    /// scaled time, so the pause dialog's timeScale of 0 also halts spawning.
    /// </summary>
    IEnumerator CreateItem()
    {
        for (int i = 0; i < 5; i++)
        {
            int index = UnityEngine.Random.Range(0, 12);
            float x = UnityEngine.Random.Range(-860, 860);
            GameObject cloneObj = GetGameObject();
            GameObject obj = GameObject.Instantiate(cloneObj);
            obj.name = cloneObj.name;
            obj.transform.SetParent(parent);
            obj.transform.localPosition = new Vector3(randomPos[i], UnityEngine.Random.Range(-800, -1200), 0);
            obj.transform.localScale = new Vector3(1, 1, 1);

            Item item = obj.GetComponent<Item>();
            item.moveSpeed = GameInstance.Instance.GetBalloonSpeedValue(realTime);
            item.HandlerOnClickItem = HandlerOnClickItem;
            item.OnCreate();
            yield return new WaitForSeconds(GameInstance.Instance.GetCreateSpeedValue(realTime));
        }
        yield return new WaitForSeconds(GameInstance.Instance.GetCreateSpeedValue(realTime));
        if (!isStop)
        {
            StartCoroutine(CreateItem());
        }
    }
    void OnClickHome()
    {
        dialog.SetActive(true);
        // With timeScale 0, Time.deltaTime is 0 and the clock in Update freezes. OnClickContinue
        // and OnClickReturn set it back to 1.
        Time.timeScale = 0;
    }
    public void OnClickReturn()
    {
        Time.timeScale = 1;
        GameInstance.Instance.NextLevelName = null;
        SoundManager.instance.StopAllSound();
         AsyncOperation async = SceneManager.LoadSceneAsync("MainLevel");
         async.completed += (asyncOperation)=>{
            GameInstance.Instance.loadingComplete = true;
         };
    }
    public void OnClickContinue()
    {
        dialog.SetActive(false);
        Time.timeScale = 1;
    }
    GameObject GetItemObject(int index)
    {
        if (index >= itemList.Count)
        {
            return itemList[0].gameObject;
        }
        return itemList[index].gameObject;
    }
    /// <summary>
    /// Usually returns itemList[0]. When the running count is divisible by a fresh roll of 10 to
    /// 14, half the time it is still itemList[0], otherwise itemList[1] or [2]. For example, the
    /// 12th item with a roll of 12 is such a pick. Needs at least three prefabs.
    /// </summary>
    GameObject GetGameObject()
    {
        curCreateNum++;
        int rand = UnityEngine.Random.Range(10, 15);
        if (curCreateNum % rand == 0)
        {
            int index = UnityEngine.Random.Range(1, 3);
            if (index == 1)
            {
                return itemList[0].gameObject;
            }
            else
            {
                int num = UnityEngine.Random.Range(1, 3);
                return itemList[num].gameObject;
            }
        }
        return itemList[0].gameObject;
    }
    int GetPosX()
    {
        int rand = UnityEngine.Random.Range(0, 5);
        while (rand == curRand)
        {
            rand = UnityEngine.Random.Range(0, 5);
        }
        curRand = rand;
        return randomPos[rand];
    }
    void SetTime(int time)
    {
        // Formats seconds as minutes and seconds from a zero date, so 75 gives 1:15. Only the
        // minute part is shown, so 3600 seconds or more wraps around.
        DateTime dateTime = new DateTime(1970, 1, 1).AddSeconds(time);

        timeText.text = dateTime.ToString("m:ss");

        if (time == 0)
        {
            // Stops only new passes; a wave already under way still spawns its remaining items.
            isStop = true;
            time = -1;
            flashing.SetActive(false);
            // The score text is still empty when no balloon was popped: a score of 0.
            endPanel.SetCurNum(string.IsNullOrEmpty(numText.text) ? 0 : Convert.ToInt32(numText.text));
            endPanel.gameObject.SetActive(true);
            if (GameInstance.Instance.IsPlatform)
            {
                Statistic("ChallengeEnd");
            }
        }
    }

    void HandlerOnClickItem(Item.ItemType itemType)
    {
        switch (itemType)
        {
            case Item.ItemType.Balloon:
                // numText holds the score itself. It starts empty, and the first pop sets it to 1.
                if (string.IsNullOrEmpty(numText.text))
                {
                    numText.text = 1.ToString();
                }
                else
                {
                    numText.text = (Convert.ToInt32(numText.text) + 1).ToString();
                }
                SoundManager.instance.PlayOperateSound("game/item_01");
                break;
            case Item.ItemType.Bomb:
                AllBomb();
                SoundManager.instance.PlayOperateSound("game/item_02");
                break;
            case Item.ItemType.Time:
                addTimeSkeleton.gameObject.SetActive(true);
                addTimeSkeleton.AnimationState.SetAnimation(1, "stand", false);
                // Only the shown clock grows; realTime, and with it the difficulty, is unchanged.
                time += 5;
                SoundManager.instance.PlayOperateSound("game/item_03");
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Calls OnClickItem on every child of parent, so each ItemBalloon not yet clicked pops and
    /// reports its item type as a click would. Already clicked ones return early. Every child must
    /// carry an Item component.
    /// </summary>
    void AllBomb()
    {
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            Item item = parent.GetChild(i).GetComponent<Item>();
            item.OnClickItem();
        }
    }
}
