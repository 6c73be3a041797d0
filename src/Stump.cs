/*
 * A tap-target stump that rises, bobs and sinks. MoveTopAnim raises it to local y 0 over one
 * second, then starts StandAnim's endless bob between 0 and -10. It can also schedule a sink two
 * seconds later through Delayd. Taps count only if isClick was true at Start and the rise has
 * finished. A tap stops the bob and any pending sink, drops the stump to y -300 and reports its
 * sprite and index through OnSelectStump. MoveDownAnim sinks it over one second, then either
 * raises OnRandStump or deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Stump : MonoBehaviour
{
    public delegate void SelectStump(Sprite sprite, int index);
    public delegate void RandStump();
    public delegate void WaterHide();

    /// <summary>
    /// Holds the index passed to SetShape; stays -1 until then.
    /// </summary>
    public int selfIndex = -1;
    /// <summary>
    /// Only when true does a random sink raise OnRandStump; otherwise the sunk stump is
    /// deactivated.
    /// </summary>
    public bool stopMove = true;
    public SelectStump OnSelectStump;
    public RandStump OnRandStump;
    public WaterHide OnWaterHide;
    public Image image;
    public Button button;
    public bool isClick;
    private int needIndex;
    private bool moveComplete;
    /// <summary>
    /// Current bob tween; each StandAnim step replaces it, so killing it stops the loop.
    /// </summary>
    private Tweener tweener;
    public bool stand;
    // Start is called before the first frame update
    void Start()
    {
        if (isClick)
        {
            // The listener is added only if isClick is already true at Start; setting isClick
            // later does not add it.
            button.onClick.AddListener(OnClickStump);
        }
        if (stand)
        {
            StandAnim();
        }     
    }

    void Update()
    {

    }
    void OnClickStump()
    {
       
        if (!isClick)
        {
            return;
        }
        if (!moveComplete)
        {
            return;
        }
        // Stops the bob so it does not pull the stump back up after the jump down.
        tweener.Kill();
        // A tapped stump no longer sinks by itself (MoveTopAnim's isDown wait).
        StopAllCoroutines();
        Vector3 pos = gameObject.transform.localPosition;
        // -300 is the same hidden height that MoveDownAnim and Hide use.
        gameObject.transform.localPosition = new Vector3(pos.x,-300,0);
        if ( OnSelectStump!=null)
        {
            OnSelectStump(image.sprite, selfIndex);
        }
    }
    public void SetShape(Sprite sprite,int index, int need)
    {
        image.sprite = sprite;
        selfIndex = index;
        needIndex = need;
        image.SetNativeSize();
        if (tweener!=null)
        {
            tweener.Kill();
        }
      
    }
    public void MoveTopAnim(bool isDown)
    {
        // Taps are rejected until the rise tween completes and sets this back to true.
        moveComplete = false;
        gameObject.transform.DOLocalMoveY(0, 1).OnComplete(() =>
        {
            moveComplete = true;
            StandAnim();
            if (isDown)
            {
                StartCoroutine(Delayd(2));
            }

        });
    }
    public void StandAnim()
    {
        // Bob loop: up to 0 in 0.5s, down to -10 in 0.5s, then recurse. A full cycle takes one
        // second and only ends when tweener is killed.
        tweener = gameObject.transform.DOLocalMoveY(0, .5f).OnComplete(() =>
        {
            tweener = gameObject.transform.DOLocalMoveY(-10, .5f).OnComplete(() =>
            {
                StandAnim();
            });
        });
    }
    IEnumerator Delayd(float time)
    {
        yield return new WaitForSeconds(time);
        // Kills the bob first so it cannot fight the downward tween.
        tweener.Kill();
        MoveDownAnim(true);
    }
    public void MoveDownAnim(bool isRand,WaterHide waterHide = null)
    {
        tweener.Kill();
        gameObject.transform.DOLocalMoveY(-300, 1).OnComplete(() =>
        {
            // Example: the timed sink from Delayd passes isRand true. With stopMove true it calls
            // OnRandStump and stays active; with stopMove false it deactivates.
            if (isRand&& stopMove)
            {
                if (OnRandStump!=null)
                {
                    OnRandStump();
                }
                
            }
            else
            {
                gameObject.SetActive(false);
            }
            // waterHide runs after either branch.
            if (waterHide!=null)
            {
                waterHide();
            }
         
        });
    }
    public void Hide()
    {      
        tweener.Kill();
        Vector3 pos = gameObject.transform.localPosition;
        gameObject.transform.localPosition = new Vector3(pos.x, -300, 0);
        // Hide jumps straight to the hidden height with no tween.
        gameObject.SetActive(false);
    }
}
