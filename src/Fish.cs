/*
 * Moves a numbered fish back and forth across a fixed lane with DOTween and reports clicks.
 * SetFishInfo sets the number, kills any running tween and starts the swim. tw always holds the
 * current leg, so a click can pause it and OnStart can resume it. When isRot is set, the skeleton
 * is flipped to face the direction of travel and the number image moves to the matching side.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using SpineAnimationState = Spine.AnimationState;

public class Fish : MonoBehaviour
{
    public delegate void ClickFish(GameObject obj);
    public ClickFish OnClickFish;

    public Image fishImg, numImg;
    public SkeletonGraphic skeletonGraphic;

    public Button button;
    Tweener tw;
    public int selfNum;
    int needNum;
    public bool isClick = true;
    int dir;
    public Vector3 leftPos,rightPos;
    public bool isRot = true;
    void Start()
    {
        button.onClick.AddListener(OnClick);
    }

    void Update()
    {

    }
    void OnClick()
    {
        if (!isClick)
        {
            return;
        }
        tw.Pause();
        if (OnClickFish != null)
        {
            OnClickFish(gameObject);
        }
    }
    /// <summary>
    /// Needs SetFishInfo first, since tw is created only there.
    /// </summary>
    public void OnStart()
    {
        gameObject.SetActive(true);
        tw.Play();
    }
    public void SetFishInfo(int num, int need, Sprite numSprite,int layer)
    {
        numImg.sprite = numSprite;
        this.selfNum = num;
        this.needNum = need;
        if (tw != null)
        {
            tw.Kill(false);
        }
        StartMove(layer);
    }
    /// <summary>
    /// y is a lane index, so lane 2 sits at y -400. A start left of centre gives dir -1, so the
    /// first leg swims to x 888, the far side, over 5 to 9 seconds.
    /// </summary>
    void StartMove(float y)
    {                 
        float rand = UnityEngine.Random.Range(-600, 600);
        this.transform.localPosition = new Vector3(rand, y*-200, 0);
        dir = 1;
        if (rand < 0)
        {
            dir = -1;
        }
        int time = UnityEngine.Random.Range(5,10);
        if (isRot)
        {
            skeletonGraphic.transform.localScale = new Vector3(dir * -1, 1, 1);
            SetNumLoaction(dir*-1);
        }
        tw = this.transform.DOLocalMoveX(-888 * dir, time).OnComplete(() =>
        {
            ForMove();
            if (isRot)
            {
                skeletonGraphic.transform.localScale = new Vector3(dir, 1, 1);
                SetNumLoaction(dir);
            }
        });
    }
    /// <summary>
    /// Swims to 888*dir and back to -888*dir, both legs taking the same random 10 to 19 seconds,
    /// then repeats with a new duration.
    /// </summary>
    void ForMove()
    {
        int rand = UnityEngine.Random.Range(10, 20);
        tw = transform.DOLocalMoveX(888 * dir, rand, true).OnComplete(() =>
        {
            if (isRot)
            {
                skeletonGraphic.transform.localScale = new Vector3(-1 * dir, 1, 1);
                SetNumLoaction(dir * -1);
            }
            tw = transform.DOLocalMoveX(-888 * dir, rand).OnComplete(() =>
            {

                if (isRot)
                {
                    skeletonGraphic.transform.localScale = new Vector3(dir, 1, 1);
                    SetNumLoaction(dir);
                }
                ForMove();
            });
        });
    }
    void SetNumLoaction(int fishDir)
    {
        if (fishDir == 1)
        {
            numImg.transform.localPosition = leftPos;
        }
        else
        {
            numImg.transform.localPosition = rightPos;
        }
    }
}
