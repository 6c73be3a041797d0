/*
 * Runs the number levels on a train or a plane. InitData picks the vehicle by whether curLv is odd
 * or even, and ReStart wires its callbacks and sets the task. Levels 1 and 2 ask the player to
 * pick a named number, levels 3 and 4 mark one entry of a consecutive triple as supply, and later
 * levels mark two. The vehicle's OnCompelete advances curLv until it passes totalLv, then the
 * scene returns to the main level.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level2 : Level
{
    public Train train;
    public AirPlane plane;

    private int selectNum;
    private int curType;
    /// <summary>
    /// Three runs of consecutive numbers keyed 1 to 3; Random.Range(1, 4) picks a key.
    /// </summary>
    private Dictionary<int, List<int>> dictionary = new Dictionary<int, List<int>>() {
        {1,new List<int>(){6,7,8} },
        {2,new List<int>(){7,8,9} },
        {3,new List<int>(){8,9,10} },
    };

    /// <summary>
    /// Targets already asked at levels 1 and 2, so those two levels never ask for the same number.
    /// </summary>
    private List<int> randList = new List<int>();

    private Vehicle vehicle=new Vehicle();
    public override void Start()
    {
        base.Start();

        InitData();
    }

    public override void StartAnimComplete()
    {
        base.StartAnimComplete();

        ReStart();
    }

    private void KonwNum()
    {
        
    }

    public override void Update()
    {
        base.Update();
    }

    private void InitData()
    {
        // Odd levels use the train and even levels the plane; curType records which one, for
        // PlayNeedSound.
        if (curLv % 2 == 1)
        {
            vehicle = train;
            train.gameObject.SetActive(true);
            plane.gameObject.SetActive(false);
            curType = 0;
        }
        else
        {
            vehicle = plane;
            plane.gameObject.SetActive(true);
            train.gameObject.SetActive(false);
            curType = 1;
        }
    }

    private void ReStart()
    {
        vehicle.StartMove();
        vehicle.OnClickOperation = OnOperation;
        vehicle.OnCompelete = OnCompelete;
        vehicle.SetCurLv(curLv);
        if (curLv < 3)
        {
            List<int> list = new List<int>();
            // The target is drawn from 6 to 10, then two other distinct numbers are added, and
            // sorting hides its position. For example, target 9 with 6 and 10 gives 6, 9, 10.
            int rand = GetNum(randList, 6, 11);
            list.Add(rand);
            randList.Add(rand);
            list.Add(GetNum(list, 6, 11));
            list.Add(GetNum(list, 6, 11));

            list.Sort();
            vehicle.SetClickNum(list,rand);
            selectNum = rand;
            SoundManager.instance.PlayParamsSound(new List<string>() { "level2/请找出数字", rand.ToString() }, null);
        }
        else if (curLv >= 3 && curLv <= 4)
        {
            vehicle.ShowNum();

            int dictIndex = Random.Range(1, 4);
            int rand = Random.Range(0, 3);
            List<NumInfo> list = new List<NumInfo>();

            for (int i = 0; i < dictionary[dictIndex].Count; i++)
            {
                NumInfo info = new NumInfo();
                info.num = dictionary[dictIndex][i];
                info.supply = false;
                // The triple's values are distinct, so comparing by value marks only the entry at
                // position rand.
                if (info.num == dictionary[dictIndex][rand])
                {
                    info.supply = true;
                }
                list.Add(info);
            }
            
            vehicle.SetSupplyNum(list);
            PlayNeedSound();
        }
        else
        {
            vehicle.ShowNum();

            int dictIndex = Random.Range(1, 4);
            // This local randList hides the field of the same name and holds two distinct
            // positions from 0 to 2 to mark.
            List<int> randList = new List<int>();
            int rand = Random.Range(0, 3);
            randList.Add(rand);
            int rand2 = GetNum(randList, 0, 3);
            randList.Add(rand2);
            List<NumInfo> list = new List<NumInfo>();

            for (int i = 0; i < dictionary[dictIndex].Count; i++)
            {
                NumInfo info = new NumInfo();
                info.num = dictionary[dictIndex][i];
                info.supply = false;
                if (randList.Contains(i))
                {
                    info.supply = true;
                }
                list.Add(info);
            }

            vehicle.SetSupplyNum(list);
            PlayNeedSound();
        }
    }

    private void PlayNeedSound()
    {
        if(curType == 0)
        {
            SoundManager.instance.PlaySceneSound("level2/请按顺序排列火车编号", null, true);
        }
        else
        {
            SoundManager.instance.PlaySceneSound("level2/请按顺序排列飞机编号", null, true);
        }
    }

    private void OnOperation()
    {
        SoundManager.instance.ResetTime();
    }

    private void OnCompelete()
    {
        // Uses curLv before the increment, so finishing level 3 sets the size to 0.3.
        scrollbar.size = curLv / 10.0f;
        SetFillAmount(curLv);
        curLv++;

        if (curLv > totalLv)
        {
            Debug.Log("结束");
            ReturnMainLevel();
        }
        else
        {
            InitData();
            ReStart();
        }
    }

    #region private void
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

    /// <summary>
    /// 获得随机数
    /// </summary>
    private List<int> RandomNum()
    {
        // Returns the stored list itself, so any change to it would also change dictionary.
        int index = Random.Range(1, 4);
        return dictionary[index]; 
    }

    #endregion
}
