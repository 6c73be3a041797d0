/*
 * Shows the result at the end of a round. SetCurNum receives the round's score and shows the saved
 * best from GameInstance. For a positive score, Update counts the first number up from zero. When
 * the count reaches the score, StarSkeleton compares it with the saved best: a higher score plays
 * a record animation and saves it. In every branch the home button is revealed last, and it loads
 * the main scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Spine.Unity;
using SpineAnimationState = Spine.AnimationState;
public class BalloonEndPanel : MonoBehaviour
{
    public Text num1Text, num2Text;
    public Button homeBtn;
    public SkeletonGraphic skeletonGraphic;
    int curNum;
    float lastTime;
    bool numJump;
    int startNum;
    void Start()
    {
        SoundManager.instance.PlaySceneSound("game/gameover", null, false);
        skeletonGraphic.gameObject.SetActive(false);
        homeBtn.onClick.AddListener(OnClickHome);
    }
    void Update()
    {
        if (numJump)
        {
            lastTime += Time.deltaTime;
            if (lastTime >= curNum /( curNum *curNum) )
            {
                lastTime = 0;
                startNum += 1;
                num1Text.text = startNum.ToString();
                if (startNum >= curNum)
                {
                    StarSkeleton();
                    numJump = false;
                }
            }
        }
    }
    void OnClickHome()
    {
        GameInstance.Instance.NextLevelName = null;
        SoundManager.instance.StopAllSound();
         AsyncOperation async = SceneManager.LoadSceneAsync("MainLevel");
         async.completed += (asyncOperation)=>{
            GameInstance.Instance.loadingComplete = true;
         };
    }
    /// <summary>
    /// Must be called before the count can start, because numJump stays false until then. A score
    /// of 0 skips the count and shows the home button at once.
    /// </summary>
    public void SetCurNum(int num)
    {
        curNum = num;
        num2Text.text = GameInstance.Instance.GetScore().ToString();
        if (num > 0)
        {
            numJump = true;
            SoundManager.instance.PlayOperateSound("game/score");
        }
        else
        {
            homeBtn.gameObject.SetActive(true);
        }
    }
    void StarSkeleton()
    {
        int score = GameInstance.Instance.GetScore();
        // Equal scores are not a record. The new best is saved only after the record animation
        // completes.
        if (score < curNum)
        {
            SoundManager.instance.PlayOperateSound("game/record");
            skeletonGraphic.gameObject.SetActive(true);
            skeletonGraphic.AnimationState.SetAnimation(1, "animation", false).Complete += (trackEntry) => { 
                num2Text.text = curNum.ToString();
                GameInstance.Instance.SaveScore(curNum);
                homeBtn.gameObject.SetActive(true);
            };
        }
        else
        {
            homeBtn.gameObject.SetActive(true);
        }
    }
}
