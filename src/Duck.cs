/*
 * Duck that walks in to a given X and then shows its number balloon. Depending on isDrag, it
 * either leaves on click or is dragged onto a DuckDrop slot. It reports through three callbacks:
 * any click or drag start (OnOperation), the balloon highlight on drag start and end
 * (OnShowSelect), and a correct leave (OnLevaeComplete). moveComplete, set only when StartMove
 * ends, gates both click and drag.
 */
using DG.Tweening;
using System.Collections.Generic;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Duck : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public delegate void LevaeComplete(int index);
    public LevaeComplete OnLevaeComplete;
    public delegate void Operation();
    public Operation OnOperation;
    public delegate void ShowSelect(bool active);
    public ShowSelect OnShowSelect;

    public Image numImage;
    public List<Sprite> spriteList = new List<Sprite>();
    public Button btn;
    /// <summary>
    /// Number shown on the balloon, -1 until SetNum is given a valid index. DuckDrop compares it
    /// with a slot's index.
    /// </summary>
    public int selfindex = -1;
    public Spine.Unity.SkeletonGraphic skeletonGraphic;
    private bool moveComplete;
    /// <summary>
    /// Resting position recorded at the end of StartMove; a failed drag slides back to its X.
    /// </summary>
    private Vector3 pos = new Vector3();

    /// <summary>
    /// Only the duck whose selfindex equals this value may leave on click.
    /// </summary>
    public int sureMoveIndex;
    /// <summary>
    /// True puts the duck in drag mode and makes clicks do nothing; false allows clicks and blocks
    /// drags.
    /// </summary>
    public bool isDrag;


    void Start()
    {
        // The balloon keeps bobbing 5 units up and down, 1 s per shake, in an endless loop.
        this.numImage.transform.DOShakePosition(1f, new Vector3(0, 5, 0), 10, 90, false, true).SetLoops(-1);
        btn.onClick.AddListener(OnClickLeave);
    }

    void Update()
    {

    }

    private void OnClickLeave()
    {
        // OnOperation is raised on every click, even when the click is then ignored.
        IsOperation();
        if (isDrag)
            return;

        // A correct click slides the duck to x -1500 over 2 s and plays the clip named by
        // selfindex plus one. For example, index 2 plays "3".
        if (moveComplete && selfindex == this.sureMoveIndex)
        {
            this.gameObject.transform.DOLocalMoveX(-1500, 2);
            if (this.OnLevaeComplete != null)
                this.OnLevaeComplete(this.selfindex);
            SoundManager.instance.PlaySceneSound((this.selfindex + 1).ToString(), null, false);
        }
        else
            SoundManager.instance.PlayOperateSound("error");
    }

    /// <summary>
    /// An index outside spriteList leaves both selfindex and the sprite unchanged.
    /// </summary>
    public void SetNum(int num)
    {
        if (this.spriteList.Count <= num)
            return;

        this.selfindex = num;
        this.numImage.sprite = this.spriteList[num];
    }

    public void ShowBalloon(bool active)
    {
        this.numImage.gameObject.SetActive(active);
    }

    public void StartMove(float endValue, float duration)
    {
        this.gameObject.transform.DOLocalMoveX(endValue, duration).OnComplete(() =>
          {
              //#随机播放，冒泡 巡逻
              int act = UnityEngine.Random.Range(1, 3);
              skeletonGraphic.AnimationState.SetAnimation(1, "stand0" + act, true);
              pos = this.transform.localPosition;
              moveComplete = true;
          });
    }

    /// <summary>
    /// Waits the given seconds, then loops the "eat" animation on track 1.
    /// </summary>
    IEnumerator PlayAnim(float time)
    {
        yield return new WaitForSeconds(time);
        this.skeletonGraphic.AnimationState.SetAnimation(1, "eat", true);
    }

    #region 计算偏移量
    public void OnBeginDrag(PointerEventData eventData)
    {
        IsOperation();
        // Dragging only starts once the entry has finished and isDrag is set; else the drag is
        // dropped, so no slot takes the duck.
        if (isDrag == false || !moveComplete)
        {
            // Clearing pointerDrag cancels the drag for the event system, so no later drag events
            // or drops follow.
            eventData.pointerDrag = null;
            return;
        }

        if (this.OnShowSelect != null)
            OnShowSelect(true);
        this.skeletonGraphic.AnimationState.SetAnimation(1, "carry", true);
        SetDraggedPosition(eventData);
    }

    /// <summary>
    /// Follows the pointer for as long as the drag that OnBeginDrag allowed goes on.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (isDrag == false || !moveComplete)
            return;
        this.skeletonGraphic.AnimationState.SetAnimation(1, "carry", true);
        SetDraggedPosition(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (isDrag == false || !moveComplete)
            return;

        if (this.OnShowSelect != null)
            OnShowSelect(false);
        // A slot that took the duck marked the drop used.
        if (eventData.used)
            return;
        // When the drag ends without a slot taking the duck, it drops to y -400, then slides
        // back to its resting X.
        this.transform.DOLocalMoveY(-400, 1).OnComplete(() =>
        {
            int act = UnityEngine.Random.Range(1, 3);
            skeletonGraphic.AnimationState.SetAnimation(1, "stand0" + act, true);
            this.transform.DOLocalMoveX(pos.x, 1f);
        });
        // Played on every drag end that no slot took.
        SoundManager.instance.PlayOperateSound("error");
    }

    /// <summary>
    /// Projects the pointer onto the plane of the duck's rect and puts the duck's pivot there. If
    /// the projection fails, the duck stays where it was.
    /// </summary>
    private void SetDraggedPosition(PointerEventData eventData)
    {
        RectTransform rt = gameObject.GetComponent<RectTransform>();

        Vector3 globalMousePos;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            rt.position = globalMousePos;
        }
    }
    #endregion

    /// <summary>
    /// Raises OnOperation if a listener is attached.
    /// </summary>
    private void IsOperation()
    {
        if (this.OnOperation != null)
            OnOperation();
    }
}
