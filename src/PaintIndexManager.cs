/*
 * Drives an intro screen and its calls to the native side. On Awake it sends an "init" JSON
 * message carrying this GameObject's name through NativeManager.callNativeFunc. Start eases the
 * logo to a scene object named EndPos, and EndAnimation eases it back to StartPos while the animal
 * plays its DOTween path. ShowUserCenter sends a "userCenter" request on Android that names
 * NativeCallBack as the reply method; on other platforms it spawns a lock panel instead.
 */
using UnityEngine;
using DG.Tweening;
using LitJson;

public class PaintIndexManager : MonoBehaviour
{
    public GameObject logo;
    public GameObject animal;
    public GameObject enterBtn;
    // Use this for initialization
    void Awake()
    {
        JsonData jsonData = new JsonData();
        jsonData["type"] = "init";
        jsonData["goName"] = gameObject.name;
        string s = jsonData.ToJson();
        Debug.Log(s);
        NativeManager.callNativeFunc(s);
    }
	// Use this for initialization
	void Start ()
    {
        // A scene object named EndPos must exist, because its transform is read straight from the
        // result of GameObject.Find.
        SetLogoAnimation(GameObject.Find("EndPos").transform.position);
	}

    private void SetLogoAnimation(Vector3 pos)
    {
        Debug.Log(logo.transform.position);
        Debug.Log(pos);
        // Ease.OutBack overshoots the target slightly before settling, over one second.
        logo.transform.DOMove(pos, 1.0f).SetEase(Ease.OutBack).OnComplete(delegate ()
        {
            Debug.Log("移动完毕");
        });
    }

    private void SetAnimalAnimation()
    {
        animal.GetComponent<DOTweenPath>().DOPlay();
    }
    public void EndAnimation()
    {
        // Reverses the move made in Start, with the animal path starting at the same time.
        SetLogoAnimation(GameObject.Find("StartPos").transform.position);
        SetAnimalAnimation();
    }

    public void EnterScene()
    {
    }

    public void ShowUserCenter()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            UserCenterFunc();
            return;
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Loads the LockPanel prefab from Resources and spawns it at the origin as a sibling
            // of this object, named LockGO.
            GameObject lockPanel = Instantiate((Resources.Load("LockPanel")) as GameObject, Vector3.zero, transform.rotation, transform.parent);
            lockPanel.name = "LockGO";
        }
        else
        {
            GameObject lockPanel = Instantiate((Resources.Load("LockPanel")) as GameObject, Vector3.zero, transform.rotation, transform.parent);
            lockPanel.name = "LockGO";
        }
    }

    public void UserCenterFunc()
    {
        JsonData jsonData = new JsonData();
        jsonData["type"] = "userCenter";
        jsonData["goName"] = gameObject.name;
        jsonData["funcName"] = "NativeCallBack";
        string s = jsonData.ToJson();
        Debug.Log(s);
        NativeManager.callNativeFunc(s);
    }
    private void NativeCallBack(string content)
    {
        Debug.Log("CallBack------------" + content);
        // Only strings containing "type" are parsed, so empty or unrelated replies skip JsonMapper
        // entirely.
        if (content != null && content.Contains("type"))
        {
            JsonData json = JsonMapper.ToObject(content);
            if (json != null)
            {
                Debug.Log("Json");
                if ("userCenter".Equals((string)json["type"]))
                {
                   
                }
            }
        }
    }
}
