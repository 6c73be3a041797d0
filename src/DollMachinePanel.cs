/*
 * Claw-machine minigame. Init fills the colour-to-sprite table and the item X ranges. SetInfo then
 * lays out three items, one in the target colour, and SetLight plays the matching voice clip and
 * lights that colour. The rocker sets moveType, which Update uses to slide the claw. The button
 * runs Determine, which lowers the rod, takes the item under the claw and keeps it only when its
 * name matches curColor. A match raises OnDollMachineComplete with the colour key and sprite
 * index.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DollMachinePanel : MonoBehaviour
{
    /// <summary>
    /// Raised with the target colour key (1 to 5) and the sprite index used for it.
    /// </summary>
    public delegate void DollMachineComplete(int color, int index);
    public DollMachineComplete OnDollMachineComplete;
    public List<Sprite> blueList;
    public List<Sprite> greenList;
    public List<Sprite> purpleList;
    public List<Sprite> redList;
    public List<Sprite> yellowList;
    public List<GameObject> colorLightList;
    public Spine.Unity.SkeletonGraphic skeletonGraphic;
    public Rocker rocker;
    public GameObject grabObj;
    public GameObject rodObj;
    public Button button;
    public List<Image> itemList;
    public Image getItem;
    /// <summary>
    /// Last direction reported by the rocker; STOP leaves the claw where it is.
    /// </summary>
    MoveType moveType = MoveType.STOP;
    /// <summary>
    /// Colour key to sprite list, filled by Init: 1 yellow, 2 green, 3 red, 4 purple, 5 blue.
    /// </summary>
    private Dictionary<int, List<Sprite>> dictionary = new Dictionary<int, List<Sprite>>();
    private int colorKey;
    private int colorIndex;
    private int randColor;
    /// <summary>
    /// "Color" plus the target key, such as "Color3". It is compared with the caught item's object
    /// name.
    /// </summary>
    private string curColor = string.Empty;
    /// <summary>
    /// One min/max X range per item slot, read by SetInfo at the same index as itemList.
    /// </summary>
    private List<Vector2> randPos = new List<Vector2>();
    /// <summary>
    /// Cleared while a grab is in progress, so further button presses are ignored until the
    /// sequence ends.
    /// </summary>
    private bool isDetermine = true;
    public List<GameObject> lightList;
    /// <summary>
    /// Cleared during a grab so that Update stops moving the claw.
    /// </summary>
    private bool isMove = true;

    void Start()
    {
        this.button.onClick.AddListener(Determine);
        this.rocker.OnMove = OnRockerMove;
        for (int index = 0; index < lightList.Count; index++)
        {
            lightList[index].SetActive(false);
        }
    }

    void Update()
    {
        // The claw moves 5 units per frame while the rocker is held. It stops once x has reached
        // or passed ±825, so from -823 it steps to -828 and then stops.
        if (!isMove)
            return;
        if (moveType != MoveType.STOP)
        {
            float posx = grabObj.transform.localPosition.x;
            if (moveType == MoveType.LEFT && posx > -825)
            {
                grabObj.transform.localPosition = new Vector3(posx -= 5, 0, 0);
                Debug.Log("左");
            }

            if (moveType == MoveType.RIGHT && posx < 825)
            {
                Debug.Log("右");

                grabObj.transform.localPosition = new Vector3(posx += 5, 0, 0);
            }
        }
    }

    /// <summary>
    /// Uses Dictionary.Add, so a second call throws on the duplicate keys. It must run before
    /// SetInfo and SetItemColor, which read dictionary and randPos.
    /// </summary>
    public void Init()
    {
        dictionary.Add(5, blueList);
        dictionary.Add(2, greenList);
        dictionary.Add(4, purpleList);
        dictionary.Add(3, redList);
        dictionary.Add(1, yellowList);
        randPos.Add(new Vector2(108, 330));
        randPos.Add(new Vector2(666, 772));
        randPos.Add(new Vector2(-334, -222));
    }

    /// <summary>
    /// colorDic maps a colour key to the sprite indexes already used for it. A list of exactly 3
    /// marks that colour as used up. Any other entry becomes the target colour and its index list,
    /// and the last such entry wins.
    /// </summary>
    public void SetInfo(Dictionary<int, List<int>> colorDic)
    {
        grabObj.transform.localPosition = new Vector3(0, 0, 0);
        // Places item i at a random X inside randPos[i] with Y -200, so itemList may hold at most
        // three items.
        for (int index = 0; index < this.itemList.Count; index++)
        {
            float randx = UnityEngine.Random.Range(randPos[index].x, randPos[index].y);
            itemList[index].gameObject.transform.localPosition = new Vector3(randx, -200, 0);
            itemList[index].gameObject.SetActive(true);
        }

        // With no history at all, SetItemColor picks a random target colour with no excluded
        // sprite indexes.
        if (colorDic.Count == 0)
        {
            SetItemColor(0, new List<int>());
            return;
        }

        List<int> selectColorKey = new List<int>();
        List<int> selectColorList = new List<int>();
        int color = 0;
        // Example: {1:[0,1,2], 3:[2]} gives selectColorKey [1], color 3 and selectColorList [2],
        // so the target is red with sprite index 2 excluded.
        foreach (KeyValuePair<int, List<int>> colorGradual in colorDic)
        {
            if (colorGradual.Value.Count == 3)
            {
                selectColorKey.Add(colorGradual.Key);
            }
            else
            {
                color = colorGradual.Key;
                selectColorList = colorGradual.Value;
            }
        }
        // With no partly used entry, a random colour excluding the fully used keys.
        if (color == 0)
            color = GetNum(selectColorKey, 1, 6);
        SetItemColor(color, selectColorList);
    }

    /// <summary>
    /// Maps each index in list to that position in the colour's sprite list; an unknown key yields
    /// an empty list.
    /// </summary>
    public List<Sprite> GetSpriteList(int key, List<int> list)
    {
        List<Sprite> spriteList = new List<Sprite>();
        if (dictionary.ContainsKey(key))
        {
            for (int index = 0; index < list.Count; index++)
            {
                spriteList.Add(dictionary[key][list[index]]);
            }
        }
        return spriteList;
    }



    /// <summary>
    /// Builds three distinct colour keys, one being the target, shuffles them over the item slots,
    /// and names each item "Color&lt;key&gt;" for the later match check.
    /// </summary>
    private void SetItemColor(int color, List<int> indexList)
    {
        randColor = color;
        List<int> itemKey = new List<int>();
        // A colour of 0 means no target was chosen, so one is drawn from 1 to 5.
        if (color == 0)
        {
            randColor = GetNum(itemKey, 1, 6);
        }
        curColor = "Color" + randColor.ToString();
        colorKey = randColor;
        itemKey.Add(randColor);
        // Each extra key is drawn from 1 to 5 while excluding keys already in itemKey, so all
        // three keys differ.
        itemKey.Add(GetNum(itemKey, 1, 6));
        itemKey.Add(GetNum(itemKey, 1, 6));
        //进行升序 排序
        itemKey.Sort();
        // RandArray empties itemKey's array as it shuffles, so only newitemKey is used from here
        // on.
        int[] newitemKey = RandArray(itemKey.ToArray());

        for (int index = 0; index < this.itemList.Count; index++)
        {
            if (randColor == newitemKey[index])
            {
                // The target item gets a sprite index from 0 to 3 that is not in indexList; this
                // index is reported later on a successful catch. Each sprite list therefore needs
                // at least four entries.
                colorIndex = GetNum(indexList, 0, 4);
                itemList[index].transform.Find("Image").GetComponent<Image>().sprite = this.dictionary[newitemKey[index]][colorIndex];
            }
            else
            {
                // Non-target items take any of the first four sprites of their colour.
                itemList[index].transform.Find("Image").GetComponent<Image>().sprite = this.dictionary[newitemKey[index]][UnityEngine.Random.Range(0, 4)];
            }
            itemList[index].gameObject.name = "Color" + newitemKey[index].ToString();
        }
    }

    public void SetLight()
    {
        string sound = string.Empty;
        // Picks the voice clip that asks for the target colour, keyed the same way as dictionary.
        switch (randColor)
        {
            case 1:
                sound = "我想要一个黄色的贴纸";
                break;
            case 2:
                sound = "我想要一个绿色的贴纸";
                break;
            case 3:
                sound = "我想要一个红色的贴纸";
                break;
            case 4:
                sound = "我想要一个紫色的贴纸";
                break;
            case 5:
                sound = "我想要一个蓝色的贴纸";
                break;
        }
        SoundManager.instance.PlaySceneSound("level7/" + sound, null, true);
        for (int color = 0; color < colorLightList.Count; color++)
        {
            for (int light = 0; light < colorLightList[color].transform.childCount; light++)
            {
                // colorLightList is indexed from 0 while colour keys start at 1, so key 3 lights
                // entry 2. Every child of that entry loops "light" and shows its first child; all
                // other entries go back to "stand".
                if (color == randColor - 1)
                {
                    colorLightList[color].transform.GetChild(light).GetComponent<Spine.Unity.SkeletonGraphic>().AnimationState.SetAnimation(1, "light", true);
                    colorLightList[color].transform.GetChild(light).GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    colorLightList[color].transform.GetChild(light).GetComponent<Spine.Unity.SkeletonGraphic>().AnimationState.SetAnimation(1, "stand", true);
                    colorLightList[color].transform.GetChild(light).GetChild(0).gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 确定
    /// </summary>
    private void Determine()
    {
        // Runs once per grab: both flags stay cleared until the closing tween of whichever branch
        // ran.
        if (!isDetermine)
            return;
        isDetermine = false;
        isMove = false;

        RectTransform rod = rodObj.GetComponent<RectTransform>();
        Debug.Log("Rod:" + rod.position.x);
        SoundManager.instance.PlayOperateSound("level7/抓");
        this.skeletonGraphic.AnimationState.SetAnimation(1, "clip_pick", false);
        // The rod grows to height 577 over 1 s. The item is chosen only when it is fully extended,
        // using the claw's X at that moment.
        rod.DOSizeDelta(new Vector2(39f, 577f), 1).OnComplete(() =>
       {
           // ItemPosition hides the item it finds, and getItem shows its sprite in the claw
           // instead.
           GameObject getObj = ItemPosition(grabObj.transform.localPosition.x);
           if (getObj)
           {
               getItem.transform.Find("Image").GetComponent<Image>().sprite = getObj.transform.Find("Image").GetComponent<Image>().sprite;
               getItem.gameObject.SetActive(true);
           }
           // The rod shrinks back to 155 before the result is acted on.
           rod.DOSizeDelta(new Vector2(39f, 155f), 1).OnComplete(() =>
           {
               // Right colour: the claw carries the item to x -725, then it drops out of view to y
               // -500. getItem is reset to (0, -183) before the completion event fires.
               if (getObj && curColor == getObj.name)
               {
                   grabObj.transform.DOLocalMoveX(-725, 1).OnComplete(() =>
                  {
                      getItem.gameObject.transform.DOLocalMoveY(-500, 1).OnComplete(() =>
                     {
                         getItem.gameObject.SetActive(false);
                         getItem.gameObject.transform.localPosition = new Vector3(0, -183, 0);
                         isDetermine = true;
                         if (this.OnDollMachineComplete != null)
                             OnDollMachineComplete(colorKey, colorIndex);
                         isMove = true;
                     });
                  });
               }
               else if (getObj)
               {
                   // Wrong colour: getItem flies back to the item's world position, then the
                   // original item is shown again.
                   getItem.gameObject.transform.DOMove(getObj.transform.position, 1).OnComplete(() =>
                  {
                      getItem.gameObject.SetActive(false);
                      getObj.SetActive(true);
                      getItem.gameObject.transform.localPosition = new Vector3(0, -183, 0);
                      isDetermine = true;
                      isMove = true;
                  });
               }
               else
               {
                   isDetermine = true;
                   isMove = true;
               }
           });
       });
    }

    private void OnRockerMove(MoveType type)
    {
        moveType = type;
    }

    /// <summary>
    /// Returns the first item, in list order, whose local X lies within 80 units of the claw X, and
    /// hides it. For example, a claw at 300 accepts items from 220 to 380. It returns null when
    /// none is in range.
    /// </summary>
    private GameObject ItemPosition(float x)
    {
        float l = x - 80;
        float r = x + 80;
        for (int itemIndex = 0; itemIndex < itemList.Count; itemIndex++)
        {
            Debug.Log("I:" + itemList[itemIndex].transform.position.x);
            if (l <= this.itemList[itemIndex].transform.localPosition.x && this.itemList[itemIndex].transform.localPosition.x <= r)
            {
                this.itemList[itemIndex].gameObject.SetActive(false);
                return this.itemList[itemIndex].gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Draws ints in [min, max) until one is not in list. The list must leave at least one value
    /// free, or the loop never ends.
    /// </summary>
    private int GetNum(List<int> list, int min, int max)
    {
        int newNum = UnityEngine.Random.Range(min, max);
        while (list.Contains(newNum))
        {
            newNum = UnityEngine.Random.Range(min, max);
        }
        return newNum;
    }

    /// <summary>
    /// 随机排序数组进行排序
    /// </summary>
    /// <param name="arr">被排序数组</param>
    public int[] RandArray(int[] arr)
    {
        int[] newArr = new int[arr.Length];
        int i = 0;
        while (i < arr.Length)
        {
            int index = new System.Random().Next(0, arr.Length);
            if (arr[index] != 0)
            {
                newArr[i] = arr[index];
                i++;
                arr[index] = 0;
            }
        }
        return newArr;
    }
}
