/*
 * Level-complete screen. Start picks which navigation button to show, reports the level end to
 * native code when IsPlatform is set, and starts the bubble show. CreateBubble spawns five
 * clickable bubbles drifting between random configured points, and Wait repeats it once a second
 * until 30 have appeared. Two seconds after that, Wait activates tweenAnimation's object. Both
 * navigation buttons do nothing until MoveComplete has been called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;
using LitJson;
public class FinishPanel : MonoBehaviour
{
    public Button returnMain, enterNextLevel, shareBtn;

    public List<Vector3> beginPos, endPos;
    int num;
    public DOTweenAnimation tweenAnimation;
    bool isClick;
    void Start()
    {
        returnMain.onClick.AddListener(ReturnMainLevel);

        enterNextLevel.onClick.AddListener(EnterNextLevel);
        shareBtn.onClick.AddListener(OnClickShare);
        // Level12 has no following level, so only the return button is shown and the queued next
        // level is cleared.
        if (SceneManager.GetActiveScene().name == "Level12")
        {

            GameInstance.Instance.NextLevelName = null;
            enterNextLevel.gameObject.SetActive(false);
            returnMain.gameObject.SetActive(true);
        }
        else
        {
            enterNextLevel.gameObject.SetActive(true);
            returnMain.gameObject.SetActive(false);
        }
        if (GameInstance.Instance.IsPlatform)
        {
            Statistic();
        }
        CreateBubble();
        SoundManager.instance.PlayBGSound("levelEnd");
        SoundManager.instance.PlayOperateSound("level6/太棒了");
        SoundManager.instance.PlaySceneSound("吹泡泡", null, false);
    }
    public void MoveComplete()
    {
        isClick = true;
    }
    void Update()
    {

    }
    void ReturnMainLevel()
    {
        if (!isClick)
        {
            return;
        }
        GameInstance.Instance.NextLevelName = null;
        SoundManager.instance.StopAllSound();
        SceneManager.LoadScene("MainLevel");
    }
    void EnterNextLevel()
    {
        if (!isClick)
        {
            return;
        }
        // Reads the number after the five-letter Level prefix, so Level7 leads to Level8. The
        // scene name must be Level plus an integer, or int.Parse throws.
        int num = int.Parse(SceneManager.GetActiveScene().name.Substring(5));
        num++;
        GameInstance.Instance.NextLevelName = "Level" + num;
        SoundManager.instance.StopAllSound();
        // MainLevel is loaded with NextLevelName set, and loadingComplete is raised once the load
        // finishes.
        AsyncOperation async = SceneManager.LoadSceneAsync("MainLevel");
         async.completed += (asyncOperation)=>{
            GameInstance.Instance.loadingComplete = true;
         };
    }
    /// <summary>
    /// Sends a share request to native code as JSON. It names this object and CallBackLevelEndShare
    /// for the reply, and passes the level number as the scene id.
    /// </summary>
    void OnClickShare()
    {
        JsonData jsonData = new JsonData();
        jsonData["type"] = "levelEndShare";
        jsonData["goName"] = gameObject.name;
        jsonData["funcName"] = "CallBackLevelEndShare";
        jsonData["data"] = new JsonData();
        jsonData["data"]["scenceId"] = SceneManager.GetActiveScene().name.Substring(5);
        string strData = jsonData.ToJson();
        Debug.Log("Share----------" + strData);
        NativeManager.callNativeFunc(strData);
    }
    void Statistic()
    {
        JsonData jsonData = new JsonData();
        jsonData["type"] = "statistic";
        jsonData["data"] = new JsonData();
        jsonData["data"]["s1"] = "EndLevel";
        jsonData["data"]["s2"] = SceneManager.GetActiveScene().name.Substring(5);
        string strData = jsonData.ToJson();
        Debug.Log("statistic--------" + strData);
        NativeManager.callNativeFunc(strData);
    }
    void CreateBubble()
    {
        // Each bubble moves for 8 seconds. A click plays its bomb animation but does not stop or
        // remove it.
        for (int i = 0; i < 5; i++)
        {
            GameObject obj = Instantiate(Resources.Load("Bubble")) as GameObject;
            obj.transform.SetParent(transform);
            obj.transform.localPosition = beginPos[UnityEngine.Random.Range(0, beginPos.Count)];
            obj.transform.localScale = new Vector3(1, 1, 1);
            Vector3 endPoint = endPos[UnityEngine.Random.Range(0, endPos.Count)];

            obj.transform.DOLocalMove(endPoint, 8).OnComplete(() =>
            {
            });
            SkeletonGraphic skeletonGraphic = obj.transform.Find("SkeletonGraphic").GetComponent<SkeletonGraphic>();
            Button button = obj.GetComponent<Button>();
            button.onClick.AddListener(() =>
            {
                SoundManager.instance.PlayOperateSound("泡泡碎了");
                skeletonGraphic.AnimationState.SetAnimation(1, "bomb", false);
            });

        }
        num += 5;
        StartCoroutine(Wait());

    }
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1.0f);
        // num grows by 5 per wave from 0, so this is reached after six waves. It must hit 30
        // exactly for the loop to end.
        if (num == 30)
        {
            yield return new WaitForSeconds(2.0f);
            tweenAnimation.gameObject.SetActive(true);
        }
        else
        {
            CreateBubble();
        }
    }
}
