/*
 * Drop slot for a dragged Duck. It accepts only a duck whose selfindex equals its index, or any
 * duck when isArbitrarily is set, and holds at most one. On success it destroys the dragged duck
 * and shows its own duck image and one-shot animation. It marks the drop event as used so the duck
 * skips its fall-back, then raises OnDropComplete.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DuckDrop : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
    public delegate void Drop();
    public Drop OnDropComplete;

    public GameObject defaultImg;
    public GameObject balloonImg;
    public GameObject duckImg;
    public GameObject circular;
    /// <summary>
    /// True once the slot holds a duck; further drops are ignored and the highlight circle stays
    /// off.
    /// </summary>
    public bool isIn;
    public int index;
    /// <summary>
    /// Set in the scene to make the slot start already filled, with the balloon and duck shown.
    /// </summary>
    public bool isAboard;

    /// <summary>
    /// When true, any duck is accepted, and the balloon image is not shown for it.
    /// </summary>
    public bool isArbitrarily { get; set; }
    public Spine.Unity.SkeletonGraphic skeletonGraphic;
    /// <summary>
    /// While true, every drop on this slot is ignored.
    /// </summary>
    public bool result;
    // Use this for initialization
    void Start()
    {
        if (this.isAboard)
        {
            this.isIn = true;
            this.defaultImg.SetActive(false);
            this.balloonImg.SetActive(true);
            this.duckImg.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only an empty slot shows the highlight circle; a filled slot keeps it in its current state.
    /// </summary>
    public void ShowCircular(bool active)
    {
        if (!this.isIn)
        {
            this.circular.SetActive(active);
        }
    }

    /// <summary>
    /// Fills the slot the same way isAboard does in Start, but without a drop or any callback.
    /// </summary>
    public void SetAboard()
    {
        this.isIn = true;
        this.defaultImg.SetActive(false);
        this.balloonImg.SetActive(true);
        this.duckImg.SetActive(true);
    }

    #region IDrop
    /// <summary>
    /// On success the dragged duck is destroyed and data.Use marks the drop as used. The duck's
    /// OnEndDrag, which runs after the drop, then skips its fall-back and error sound.
    /// </summary>
    public void OnDrop(PointerEventData data)
    {
        if (this.result)
            return;
        Debug.Log("OnDrop");
        if (this.isIn)
        {
            return;
        }
        if (this.isArbitrarily)
        {
            this.circular.SetActive(false);
            this.isIn = true;
            //隐藏被拖动的鸭子
            UnityEngine.Object.DestroyObject(data.pointerDrag);
            data.Use();
            this.defaultImg.SetActive(false);
            this.duckImg.SetActive(true);
            //#放置后展示惊讶动画
            skeletonGraphic.gameObject.SetActive(true);
            // Initialize(true) rebuilds the skeleton, so the one-shot "stand" animation starts
            // from the beginning. Its Complete handler hides the animation object again.
            skeletonGraphic.Initialize(true);
            this.skeletonGraphic.AnimationState.SetAnimation(1, "stand", false).Complete += delegate (Spine.TrackEntry trackEntry)
            {
                skeletonGraphic.gameObject.SetActive(false);
            };
            if (this.OnDropComplete != null)
                this.OnDropComplete();
            SoundManager.instance.PlayOperateSound("eliminate");
            return;

        }
        else
        {
            // Matching mode: the dragged object's Duck number must equal this slot's index.
            Duck duck = data.pointerDrag.GetComponent<Duck>();
            if (this.index == duck.selfindex)
            {
                this.isIn = true;
                this.circular.SetActive(false);
                //隐藏被拖动的鸭子
                UnityEngine.Object.DestroyObject(data.pointerDrag);
                data.Use();
                this.defaultImg.SetActive(false);
                this.balloonImg.SetActive(true);
                this.duckImg.SetActive(true);
                //#放置后展示惊讶动画
                skeletonGraphic.gameObject.SetActive(true);
                skeletonGraphic.Initialize(true);
                this.skeletonGraphic.AnimationState.SetAnimation(1, "stand", false).Complete += delegate (Spine.TrackEntry trackEntry)
                    {
                        skeletonGraphic.gameObject.SetActive(false);
                    };
                if (this.OnDropComplete != null)
                    this.OnDropComplete();

                SoundManager.instance.PlayOperateSound("eliminate");
            }
            else
            {
                SoundManager.instance.PlayOperateSound("error");
            }
        }
    }
    #endregion
    #region IPointer
    /// <summary>
    /// Pointer enter and exit have no effect; the highlight is driven by ShowCircular instead.
    /// </summary>
    public void OnPointerEnter(PointerEventData data)
    {
    }

    public void OnPointerExit(PointerEventData data)
    {
    }
    #endregion

}
