/*
 * Runs a clock exercise across six levels. In level 1 the player drags four randomly removed
 * numerals, plus the minute and hour drop items, back onto the dial; every TimeDrop reports to
 * OnPlaceComplete, and the sixth correct placement advances the level. Levels 2 to 5 each bring
 * the wolf on screen, pick an hour and ask the player to turn rotClock to it; Rotate reports the
 * angle to OnRotAngles, which checks it with GetResult. Each advance plays a spoken question whose
 * end calls SetTime, and level 6 plays two closing clips before returning to the main level.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Spine.Unity;

public class Level12 : Level
{
    public List<TimeDrop> numList;
    public List<TimeDrag> numDragList;
    public GameObject selectBox;
    public GameObject minuteDropObj;
    public GameObject hourDropObj;
    public GameObject rotClock;
    public GameObject clockObj;
    public TimeDrop minuteDrop;
    public TimeDrop hourDrop;
    public SkeletonGraphic wolf;
    public List<Vector3> targetList;
    public GameObject minuteImage;

    /// <summary>
    /// Correct drops in level 1: the four numerals plus minuteDrop and hourDrop make the six that
    /// end the level.
    /// </summary>
    private int placeNum;
    /// <summary>
    /// The hour asked for in levels 2 to 5, from 1 to 12; it also indexes timeNumList as timeNum -
    /// 1.
    /// </summary>
    private int timeNum;

    /// <summary>
    /// The target angle for each hour, with entry i for hour i + 1, so it needs twelve entries to
    /// cover timeNum up to 12.
    /// </summary>
    public List<int> timeNumList;

    public SkeletonGraphic skeletonGraphic;

    public override void Start()
    {
        base.Start();

        for (int i = 0; i < numList.Count; i++)
        {
            numList[i].OnPlaceComplete = OnPlaceComplete;
        }

        minuteDrop.OnPlaceComplete = OnPlaceComplete;
        hourDrop.OnPlaceComplete = OnPlaceComplete;
        rotClock.GetComponent<Rotate>().OnRotAngles = OnRotAngles;

        wolf.gameObject.SetActive(false);
        skeletonGraphic.gameObject.SetActive(false);
    }

    public override void Update()
    {
        base.Update();
    }

    public override void StartAnimComplete()
    {
        base.StartAnimComplete();
        clockObj.SetActive(true);

        Begin();
        SoundManager.instance.PlaySceneSound("level12/老狼的钟表坏了，你能帮他把缺少的部分放回原位吗", null, true);
    }

    #region private void
    private void Begin()
    {
        // Only level 1 uses the drag setup. Begin runs once, from StartAnimComplete, and later
        // levels switch to the rotating clock in SetClock.
        if (curLv == 1)
        {
            selectBox.SetActive(true);
            hourDropObj.SetActive(true);
            minuteDropObj.SetActive(true);
            rotClock.SetActive(false);
            minuteImage.SetActive(false);
            SetRandNum();
        }
        else
        {
            selectBox.SetActive(false);
            hourDropObj.SetActive(false);
            minuteDropObj.SetActive(false);
            rotClock.SetActive(true);
            minuteImage.SetActive(true);
        }
    }

    private void SetRandNum()
    {
        List<Sprite> spriteList = new List<Sprite>();
        List<int> list = new List<int>();
        for (int i = 0; i < 4; i++)
        {
            // Four distinct positions from 0 to 11 are removed from the dial.
            list.Add(GetNum(list, 0, 12));
        }

        int dragIndex = 0;
        // Drag items are filled in dial order, not draw order. If 7, 2, 10 and 4 are drawn,
        // numDragList entries 0 to 3 get the numerals at positions 2, 4, 7 and 10.
        for (int i = 0; i < numList.Count; i++)
        {
            if (list.Contains(i))
            {
                numList[i].Show(false);
                numDragList[dragIndex].SetInfo(numList[i].image.sprite, numList[i].num);
                dragIndex++;
            }
        }
    }

    private void OnPlaceComplete(bool success)
    {
        if (success)
        {
            SoundManager.instance.PlayOperateSound("eliminate");
            placeNum++;
            if (placeNum == 6)
            {
                skeletonGraphic.gameObject.SetActive(true);
                // The level advances only when the one-shot stand animation ends; SetTime then
                // runs once the question clip finishes.
                skeletonGraphic.AnimationState.SetAnimation(1, "stand", false).Complete += delegate (Spine.TrackEntry trackEntry)
                {
                    skeletonGraphic.gameObject.SetActive(false);
                    SetFillAmount(curLv);
                    curLv++;
                    minuteDrop.gameObject.SetActive(false);
                    hourDrop.gameObject.SetActive(false);
                    clockObj.SetActive(false);
                    SoundManager.instance.PlaySceneSound("level12/老狼老狼几点啦？", SetTime, false);
                };
            }
        }
        else
        {
            SoundManager.instance.PlayOperateSound("error");
        }
    }

    private void SetTime()
    {
        if (curLv == 6)
        {
            SoundManager.instance.PlaySceneSound("level12/敲钟6下",()=> {
                SoundManager.instance.PlaySceneSound("level12/下午6点了，老狼，生日快乐",HappyBritday, false);
            }, false);
        }
        else
        {
            wolf.gameObject.SetActive(true);
            // curLv is 2 to 5 here, so targetList supplies four wolf positions, at indices 0 to 3.
            wolf.transform.localPosition = targetList[curLv - 2];
            wolf.AnimationState.SetAnimation(1, "came", false).Complete += delegate (Spine.TrackEntry trackEntry)
            {
                wolf.AnimationState.SetAnimation(1, "stand", true);
                switch (curLv)
                {
                    case 2:
                        // Random.Range with ints excludes its upper bound: level 2 asks for 6 to
                        // 8, level 3 for 9 to 11 and level 5 for 3 to 5.
                        timeNum = Random.Range(6, 9);
                        SoundManager.instance.PlayParamsSound(new List<string>() { "level12/狼声音"+timeNum.ToString(),
                            "level12/点了，没看到我刚刚到学校吗" },
                            SetClock);
                        break;
                    case 3:
                        timeNum = Random.Range(9, 12);
                        SoundManager.instance.PlayParamsSound(new List<string>() { "level12/狼声音" + timeNum.ToString(),
                            "level12/点了，我正在教室读书呢" },
                            SetClock);
                        break;
                    case 4:
                        timeNum = Random.Range(12, 15);
                        // Level 4 draws 12 to 14 and wraps 13 and 14 to 1 and 2, so the hour is
                        // 12, 1 or 2.
                        if (timeNum > 12)
                        {
                            timeNum -= 12;
                        }
                        SoundManager.instance.PlayParamsSound(new List<string>() { "level12/狼声音" + timeNum.ToString(),
                            "level12/点了，肚子好饿，快来陪我吃午餐吧" },
                            SetClock);
                        break;
                    case 5:
                        timeNum = Random.Range(3, 6);
                        SoundManager.instance.PlayParamsSound(new List<string>() { "level12/狼声音" + timeNum.ToString(),
                            "level12/点了，小老虎，你敢来玩滑滑梯吗" },
                            SetClock);
                        break;
                    case 6:

                        break;
                }
            };
        }
    }
    
    private void HappyBritday()
    {
        ReturnMainLevel();
    }

    private void SetClock()
    {
        // The clock appears only after the wolf's go animation ends, while the prompt naming
        // timeNum starts at once.
        wolf.AnimationState.SetAnimation(1, "go", false).Complete += delegate (Spine.TrackEntry trackEntry)
        {
            clockObj.SetActive(true);
            selectBox.SetActive(false);
            hourDropObj.SetActive(false);
            minuteDropObj.SetActive(false);
            rotClock.SetActive(true);
            minuteImage.SetActive(true);
        };
        SoundManager.instance.PlayParamsSound(new List<string>() { "level12/请把时针的指针拨向", timeNum.ToString() }, null);
    }

    private void OnRotAngles(float angles)
    {
        Debug.Log("Angles:" + angles);
        if (GetResult(angles))
        {
            SoundManager.instance.PlayOperateSound("eliminate");
            skeletonGraphic.gameObject.SetActive(true);
            skeletonGraphic.AnimationState.SetAnimation(1, "stand", false).Complete += delegate (Spine.TrackEntry trackEntry)
            {
                skeletonGraphic.gameObject.SetActive(false);
                // Snaps the hand to the exact angle for the asked hour, because GetResult accepts
                // an angle up to 15 degrees off.
                rotClock.transform.localEulerAngles = new Vector3(0, 0, timeNumList[timeNum-1]);
                SetFillAmount(curLv);
                curLv++;
                clockObj.SetActive(false);
                SoundManager.instance.PlaySceneSound("level12/老狼老狼几点啦？", SetTime, false);
            };
        }
        else
        {
            SoundManager.instance.PlayOperateSound("error");
        }
    }

    /// <summary>
    /// 获得结果
    /// </summary>
    private bool GetResult(float angles)
    {
        // Only the entry for timeNum can pass, and the angle must lie strictly within 15 degrees
        // of it round the dial: an entry of 90 accepts 75 < angle < 105, one of 0 accepts 352.
        for (int i = 0; i < timeNumList.Count; i++)
        {
            // Maps the difference into the range -180 to 180 even when C#'s % leaves it negative.
            // Angle 10 against entry 350 gives -340 % 360 = -340, then 200 % 360 = 200, minus 180
            // = 20, which fails.
            float offset = ((angles - timeNumList[i]) % 360 + 540) % 360 - 180;
            if (-15 < offset && offset < 15 &&
                i + 1 == timeNum)
            {
                return true;
            }
        }

        return false;
    }
    #endregion

    #region GetRandNum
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
}
