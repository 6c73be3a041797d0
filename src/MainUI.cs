/*
 * Drives the level-select menu. It wires the level, game, TV, light, user and share buttons, shows
 * each level's lock state, and plays background music that follows the light toggle. Each exchange
 * with the host app is a JSON message sent through NativeManager.callNativeFunc. The message
 * carries this object's name and the name of a callback method, and the reply arrives as a string
 * in one of the CallBack methods, which parse it with LitJson. While a bundle load or a
 * level-status request is pending, isClick blocks further level and game clicks. clickLevel keeps
 * the chosen level for later callbacks, statistics and the scene load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LitJson;

public class MainUI : MonoBehaviour {

    public AudioClip bgClip;

    /// <summary>
    /// Per-level number sprites: defaultList is used for locked levels and openList for unlocked
    /// ones, both indexed like numList.
    /// </summary>
    public List<UnityEngine.Sprite> defaultList;
    public List<UnityEngine.Sprite> openList;

    /// <summary>
    /// The lock loops index numList, defaultList and openList from 0, so each needs an entry for
    /// every level handled.
    /// </summary>
    public List<Image> numList;
    public List<Button> levelBtnList;

    public Button userBtn;
    public Button shareBtn;
    public Button gameBtn;

    public Scrollbar scrollbar;

    /// <summary>
    /// Scene name of the level last chosen in OnClickLevel. Its characters from index 5 on must
    /// parse as an integer, because the native messages and the statistics use that number.
    /// </summary>
    private string clickLevel;

    public Button tvBtn;
    public Button lightBtn;
    public List<GameObject> lightList;
    /// <summary>
    /// True while the light is off. It decides which background track the music-resuming callbacks
    /// play.
    /// </summary>
    bool lightState;
    public Spine.Unity.SkeletonGraphic lightSkeletonGraphic;
    public GameObject starObj;
    public GameObject lightObj;

    public GameObject content;
    public GameObject lockFrame;

    /// <summary>
    /// On first run this is compared with the version stored by GameInstance. A mismatch clears the
    /// asset bundle cache and stores this value under the "Version" key.
    /// </summary>
    string version = "2018/4/25.1";
    public Loading loading;

    bool isMove;
    /// <summary>
    /// isClick blocks OnClickLevel and OnClickGame while a bundle load or level-status request is
    /// pending. isMove makes the TV, light and user buttons return early.
    /// </summary>
    bool isClick;

    /// <summary>
    /// Holds the last scene load started from this menu.
    /// </summary>
    AsyncOperation ao = null;

    void Start()
    {
        // 解锁关卡
        if (GameInstance.Instance.IsPlatform)
        {
            // Tells the host app to initialise, naming CallBackInit on this object for its reply,
            // and then asks for the level lock states.
            JsonData data = new JsonData();
            data["type"] = "init";
            data["goName"] = gameObject.name;
            data["funcName"] = "CallBackInit";
            string json = data.ToJson();
            Debug.Log(json);
            NativeManager.callNativeFunc(json);

            LockState();
           
        }
        else
        {
            // Without the host platform, all twelve lock overlays are hidden and every level shows
            // its unlocked sprite. lockFrame must contain children named Lock1 to Lock12.
            for (int i = 0; i < 12; i ++)
            {
                GameObject lockGO = lockFrame.transform.Find("Lock" + (i + 1)).gameObject;
                lockGO.SetActive(Convert.ToBoolean(0));

                numList[i].sprite = openList[i];
                numList[i].SetNativeSize();
            }
        }
        SoundManager.instance.StopAllSound();

        for (int i = 0; i < levelBtnList.Count; i ++)
        {
            levelBtnList[i].interactable = false;
            {
                levelBtnList[i].interactable = true;
                // The name is copied into a local so that each listener captures its own button's
                // name.
                string name = levelBtnList[i].name;
                levelBtnList[i].onClick.AddListener(() => OnClickLevel(name));
            }
            
            
        }
        gameBtn.onClick.AddListener(OnClickGame);
        userBtn.onClick.AddListener(OnClickUser);

        tvBtn.onClick.AddListener(OnClickTV);
        lightBtn.onClick.AddListener(OnClickLight);
        shareBtn.onClick.AddListener(OnClickShare);

        
        // A level name left in GameInstance opens that level at once. This runs before the
        // first-run block sets isClick, so the bundle load does not block it.
        if (GameInstance.Instance.NextLevelName != null)
        {
            OnClickLevel(GameInstance.Instance.NextLevelName);
        }

        SoundManager.instance.PlayBGAudioClip(bgClip);
        // Runs only on the first visit. The loading view appears only when the stored version
        // differs, but the bundle is loaded and level clicks are blocked in either case.
        if (GameInstance.Instance.IsFirst)
        {
            if (GameInstance.Instance.GetVersion() != version)
            {
                loading.gameObject.SetActive(true);
                Caching.ClearCache();
                PlayerPrefs.SetString("Version", version);
            }
            else
            {
                loading.gameObject.SetActive(false);
            }
            isClick = true;
            StartCoroutine(LoadScene());

            GameInstance.Instance.IsFirst = false;
        }
        else
        {
            loading.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Builds the StreamingAssets location for the running platform: a jar URL into the APK assets
    /// on Android, a file URL into Raw on iOS, and a plain path elsewhere.
    /// </summary>
    public string AppContentPath()
    {
        string path = string.Empty;
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                path = "jar:file://" + Application.dataPath + "!/assets/";
                break;
            case RuntimePlatform.IPhonePlayer:
                path = "file://" + Application.dataPath + "/Raw/";
                break;
            default:
                path = Application.dataPath + "/StreamingAssets/";
                break;
        }
        return path;
    }
    IEnumerator LoadScene()
    {
        // Loads scene.unity3d through the cache with version 0, so a cached copy is reused until
        // Start clears the cache.
        WWW www = WWW.LoadFromCacheOrDownload(AppContentPath() + "scene.unity3d", 0);
        loading.StartLoading();
        yield return www;

        // isClick is cleared only when the download succeeds. On an error it stays set, and level
        // and game clicks keep returning early.
        if (www.error == null)
        {

            if (loading.gameObject.activeSelf)
            {
                loading.Complete();
            }
            isClick = false;
            // Reading assetBundle loads the bundle; the local reference is not kept.
            AssetBundle bundle = www.assetBundle;
            www.Dispose();
        }
    }

    void Update()
    {
        if (ao!=null)
        {
        }
    }

    // 设置关卡状态
    void LockState()
    {
        // Asks the host app for each level's lock state; the answer arrives in CallBackLevelLock.
        JsonData data = new JsonData();
        data["type"] = "LevelLock";
        data["goName"] = gameObject.name;
        data["funcName"] = "CallBackLevelLock";
        string json = data.ToJson();
        NativeManager.callNativeFunc(json);
    }

    // 关卡状态
    public void CallBackLevelLock(string content)
    {
        // Replies that do not contain the text "type" are ignored before parsing.
        if (content != null && content.Contains("type")) {
            JsonData levelData = JsonMapper.ToObject(content);
            if (levelData != null) {
                Debug.Log("Json");
                if ("LevelLock".Equals((string)levelData["type"])) {
                    // Entry i of result must hold the key LevelLock(i+1); for example, entry 0
                    // holds LevelLock1. A nonzero value shows that level's lock overlay and
                    // default sprite, and zero hides the overlay and shows the open sprite.
                    for (int i = 0; i < levelData["result"].Count; i++) {
                        int lockState = (int)levelData["result"][i]["LevelLock"+(i+1).ToString()];
                        lockFrame.transform.Find("Lock" + (i + 1)).gameObject.SetActive(Convert.ToBoolean(lockState));

                        if (Convert.ToBoolean(lockState))
                        {
                            numList[i].sprite = defaultList[i];
                            numList[i].SetNativeSize();
                        }
                        else
                        {
                            numList[i].sprite = openList[i];
                            numList[i].SetNativeSize();
                        }
                    }
                }
            }
        }
    }

    void OnClickGame()
    {
        if (isClick)
        {
            return;
        }
        SoundManager.instance.StopAllSound();
        // Stops all sound, then starts loading the Game_Balloon scene asynchronously.
        ao = SceneManager.LoadSceneAsync("Game_Balloon");
        ao.completed += Complete;
    }

    private void Complete(AsyncOperation asyncOperation)
    {
        
    }

    void OnClickTV()
    {
        if (isMove)
        {
            return;
        }
        SoundManager.instance.StopAllSound();

        // Asks the host app to play a video. When it replies, CallBackPlayVideo restarts the
        // music.
        JsonData data = new JsonData();
        data["type"] = "playVideo";
        data["goName"] = gameObject.name;
        data["funcName"] = "CallBackPlayVideo";
        string json = data.ToJson();
        NativeManager.callNativeFunc(json);
    }

    /// <summary>
    /// On the host platform this sends a VideoCenter statistic. It then resumes the background
    /// track that matches the light state, whatever content holds.
    /// </summary>
    public void CallBackPlayVideo(string content)
    {
        // 发送埋点
        if (GameInstance.Instance.IsPlatform)
        {
            JsonData data = new JsonData();
            data["type"] = "statistic";
            data["goName"] = gameObject.name;
            data["data"] = new JsonData();
            data["data"]["s1"] = "VideoCenter";
            string json = data.ToJson();
            Debug.Log("statistic--------" + json);
            NativeManager.callNativeFunc(json);
        }
        if (!lightState)
        {
            SoundManager.instance.PlayBGSound("BGM");
        }
        else
        {
            SoundManager.instance.PlayBGSound("关灯BGM");
        }

    }

    void OnClickLight()
    {
        if (isMove)
        {
            return;
        }
        SoundManager.instance.PlayOperateSound("开灯关灯");
        // Turning the light on loops the "stand" animation on track 1 and hides the star and light
        // objects. Turning it off plays "stand_dark" once and shows them. Either way the matching
        // background track starts, and on the host platform a Light statistic is sent.
        if (lightState)
        {
            lightState = false;
            lightSkeletonGraphic.AnimationState.SetAnimation(1, "stand", true);
            starObj.SetActive(false);
            lightObj.SetActive(false);
            SoundManager.instance.PlayBGSound("BGM");
        }
        else
        {
            lightSkeletonGraphic.AnimationState.SetAnimation(1, "stand_dark", false).Complete+= (trackEntry) =>{
                
            };
            lightState = true;
            starObj.SetActive(true);
            lightObj.SetActive(true);
            SoundManager.instance.PlayBGSound("关灯BGM");
        }

        // 发送埋点
        if (GameInstance.Instance.IsPlatform)
        {
            JsonData data = new JsonData();
            data["type"] = "statistic";
            data["goName"] = gameObject.name;
            data["data"] = new JsonData();
            data["data"]["s1"] = "Light";
            string json = data.ToJson();
            Debug.Log("statistic--------" + json);
            NativeManager.callNativeFunc(json);
        }
    }

    void OnClickShare()
    {
        // Asks the host app to share with an empty scene field. The reply is routed to
        // NativeCallBackShare, which only logs it.
        JsonData data = new JsonData();
        data["type"] = "share";
        data["goName"] = gameObject.name;
        data["funcName"] = "NativeCallBackShare";
        data["data"] = new JsonData();
        data["data"]["scence"] = string.Empty;

        string json = data.ToJson();
        Debug.Log("Share----------"+json);
        NativeManager.callNativeFunc(json);
    }

    private void NativeCallBackShare(string content)
    {
        Debug.Log("分享："+ content);
    }

    void OnClickUser()
    {
        if (isMove)
        {
            return;
        }
        // Android goes straight to the user center. Other platforms first show a LockPanel under
        // this object, and its LockManager calls UserCenterFunc through OnUserCenter.
        if (Application.platform == RuntimePlatform.Android)
        {
            UserCenterFunc();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GameObject lockGO = Instantiate(Resources.Load("LockPanel") as GameObject, Vector3.zero, transform.rotation, transform);
            lockGO.transform.localPosition = Vector3.zero;
            lockGO.name = "LockGO";
            lockGO.GetComponent<LockManager>().OnUserCenter = UserCenterFunc;
        }
        else
        {
            GameObject lockGO = Instantiate(Resources.Load("LockPanel") as GameObject, Vector3.zero, transform.rotation, transform);
            lockGO.transform.localPosition = Vector3.zero;
            lockGO.name = "LockGO";
            lockGO.GetComponent<LockManager>().OnUserCenter = UserCenterFunc;
        }
        
    }

    /// <summary>
    /// Stops all sound and opens the host user center; CallBackUserCenter handles the return.
    /// </summary>
    public void UserCenterFunc()
    {
        SoundManager.instance.StopAllSound();
        JsonData data = new JsonData();
        data["type"] = "userCenter";
        data["goName"] = gameObject.name;
        data["funcName"] = "CallBackUserCenter";
        string json = data.ToJson();
        Debug.Log(json);
        NativeManager.callNativeFunc(json);
    }

    private void CallBackUserCenter(string content)
    {
        Debug.Log("CallBack------------"+content);
        if (content != null && content.Contains("type")) {
            JsonData levelData = JsonMapper.ToObject(content);
            if (levelData != null) {
                Debug.Log("Json");
                // On return from the user center, the lock states are requested again and
                // background music resumes for the current light state.
                if ("userCenter".Equals((string)levelData["type"])) {
                    LockState();
                    if (!lightState)
                    {
                        SoundManager.instance.PlayBGSound("BGM");
                    }
                    else
                    {
                        SoundManager.instance.PlayBGSound("关灯BGM");
                    }
                }
            }
        }
    }

    public void OnClickLevel(string name)
    {
        // A click is ignored while another request or load is pending. Otherwise the choice is
        // recorded, and isClick stays set until CallBackEnterLevel clears it.
        if (isClick)
        {
            return;
        }
        clickLevel = name;
        isClick = true;
        if (GameInstance.Instance.IsPlatform)
        {
            JsonData data = new JsonData();
            data["type"] = "getLevelStatus";
            data["goName"] = gameObject.name;
            data["funcName"] = "CallBackEnterLevel";
            data["data"] = new JsonData();
            // The level number is the button name after its first five characters, so "Level3"
            // gives 3. A name whose tail is not an integer makes Int32.Parse throw.
            data["data"]["scenceId"] = Int32.Parse(name.Substring(5));

            string json = data.ToJson();
            Debug.Log(json);
            NativeManager.callNativeFunc(json);

        }
        else
        {
            // Off the host platform every level is open, so the scene loads directly and isClick
            // stays set while the scene changes.
            SoundManager.instance.StopAllSound();
            ao = SceneManager.LoadSceneAsync(clickLevel);
            Statistic();
        }
    }

    private void CallBackEnterLevel(string content)
    {
        // Cleared first, so the menu accepts clicks again whatever the reply says.
        isClick = false;

        Debug.Log("CallBack------------"+content);
        if (content != null && content.Contains("type")) {
            JsonData levelData = JsonMapper.ToObject(content);
            if (levelData != null) {
                Debug.Log("Json");
                if ("getLevelStatus".Equals((string)levelData["type"])) {
                    // A result of 0 means the level may be entered. The statistic is sent before
                    // the scene load starts.
                    if ((int)levelData["result"] == 0)
                    {
                        Debug.Log("可以进入场景");
                        Statistic();
                        SoundManager.instance.StopAllSound();
                        ao = SceneManager.LoadSceneAsync(clickLevel);
                    }
                    else
                    {
                        // Any other result opens a PayPanel whose second child holds the Price,
                        // Text and ShareBtn elements. Price children are named by whole units:
                        // amount is divided by 100 with integer division, so 600 and 650 both
                        // enable only the child named "6".
                        int amount = (int)levelData["price"];
                        int payNum = (int)levelData["payNum"];
                        Debug.Log("不可以进入场景");
                        GameObject payGO = Instantiate(Resources.Load("PayPanel") as GameObject, Vector3.zero, transform.rotation, transform);
                        payGO.transform.localPosition = Vector3.zero;
                        payGO.name = "PayGO";
                        GameObject priceGO = payGO.transform.GetChild(1).Find("Price").gameObject;
                        for (int i = 0; i < priceGO.transform.childCount; i ++)
                        {
                            GameObject childGO = priceGO.transform.GetChild(i).gameObject;
                            childGO.SetActive(false);
                            if (childGO.name == (amount / 100).ToString())
                            {
                                childGO.SetActive(true);
                            }
                        }
                        payGO.transform.GetChild(1).Find("Text").gameObject.GetComponent<Text>().text = payNum.ToString();
                        Button shareBtn = payGO.transform.GetChild(1).Find("ShareBtn").GetComponent<Button>();
                        if (shareBtn != null)
                        {
                            // The share button appears only when result is 1. Swiping it through
                            // MoveUnlock calls OnClickShareLevel and then destroys the pay panel.
                            if ((int)levelData["result"] == 1)
                            {
                                shareBtn.gameObject.SetActive(true);
                                shareBtn.GetComponent<MoveUnlock>().OnMoveHandler = OnClickShareLevel;
                            } else {
                                shareBtn.gameObject.SetActive(false);
                            }
                            
                        }
                    }
                }
            }
        }
    }

    private void OnClickShareLevel()
    {
        // Asks the host app to unlock the chosen level by sharing. The reply goes to
        // CallBackEnterLevel, where a result of 0 loads the level.
        JsonData data = new JsonData();
        data["type"] = "shareUnlock";
        data["goName"] = gameObject.name;
        data["funcName"] = "CallBackEnterLevel";
        data["data"] = new JsonData();
        data["data"]["scenceId"] = Int32.Parse(clickLevel.Substring(5));
        string json = data.ToJson();
        Debug.Log("Share----------" + json);
        NativeManager.callNativeFunc(json);
    }

    public void NativeCallBackShareLevel(string content)
    {
        Debug.Log("CallBack------------"+content);
        if (content != null && content.Contains("type")) {
            JsonData levelData = JsonMapper.ToObject(content);
            if (levelData != null) {
                Debug.Log("Json");
                // Only a shareLevel reply with result 1 loads the chosen level; any other reply is
                // ignored.
                if ("shareLevel".Equals((string)levelData["type"])) {
                    if ((int)levelData["result"] == 1)
                    {
                        SoundManager.instance.StopAllSound();
                        ao = SceneManager.LoadSceneAsync(clickLevel);

                    }
                }
            }
        }
    }

    public void Pay()
    {
        // Starts a payment in the host app. The reply is handled by CallBackEnterLevel, like a
        // level-status check.
        JsonData data = new JsonData();
        data["type"] = "pay";
        data["goName"] = gameObject.name;
        data["funcName"] = "CallBackEnterLevel";
        string json = data.ToJson();
        Debug.Log("Right----------"+json);
        NativeManager.callNativeFunc(json);
    }


    void Statistic()
    {
        // Reports a MathPlay statistic with the level number taken from clickLevel after its fifth
        // character, so clickLevel must be set first.
        JsonData data = new JsonData();
        data["type"] = "statistic";
        data["goName"] = gameObject.name;
        data["data"] = new JsonData();
        data["data"]["s1"] = "MathPlay";
        data["data"]["s2"] = clickLevel.Substring(5);

        string json = data.ToJson();
        Debug.Log("statistic--------" + json);
        NativeManager.callNativeFunc(json);
    }

}
