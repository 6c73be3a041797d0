/*
 * Runs one sticker round. SetStickerInfo puts sprites on the draggable stickers, empties every
 * drop slot and restarts the panel's move tween. While a sticker is dragged, every slot's
 * selection box is shown. When a slot reports a placement, all dragging is locked, the Erasure
 * object is reset onto that slot, and the eraser follows the held mouse button. On erasure
 * completion, two Spine animations play on the slot in sequence before dragging is unlocked and
 * placeNum advances; the third completion raises OnStickerComplete.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class StickerPanel : MonoBehaviour
{
    public delegate void StickerComplete();
    public StickerComplete OnStickerComplete;
    public DOTweenAnimation moveAnim;
    public List<StickerDrap> drapList;
    public List<StickerDrop> dropList;
    public GameObject eraser;
    public Erasure erasure;
    int placeNum;
    bool isPlace;
    StickerDrop placeStickerDrop;
    Vector3 eraserPos;
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < drapList.Count; i++)
        {
            // Each sticker's drag start and end drive OnSelectBox, and each slot's placement
            // drives OnPlaceComplete.
            drapList[i].OnShowSelectBox = OnSelectBox;
        }
        for (int i = 0; i < dropList.Count; i++)
        {
            dropList[i].OnPlaceComplete = OnPlaceComplete;
        }
        erasure.OnErasureComplete = OnErasureComplete;
        erasure.gameObject.SetActive(false);
        erasure.InitColor();
        // Eraser's home world position, restored before each new erasing step.
        eraserPos = eraser.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            // isPlace is true only from a placement until erasure completes, so the eraser tracks
            // the mouse only then and only while the left button is held; Camera.main is used
            // because no event camera is available in Update.
            if (isPlace)
            {
                eraser.SetActive(true);
                var rt = eraser.GetComponent<RectTransform>();
                Vector3 globalMousePos;
                if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, Input.mousePosition, Camera.main, out globalMousePos))
                    rt.position = globalMousePos;
            }
        }
    }
    void OnErasureComplete()
    {
        erasure.gameObject.SetActive(false);
        eraser.SetActive(false);
        isPlace = false;
        SoundManager.instance.PlayOperateSound("level7/撕");
        // The chain runs as follows: "open_p" plays on track 1 of the placed slot's skeleton, then
        // SkeletonGraphic1 plays "stand". Only when that ends is SkeletonGraphic1 hidden, dragging
        // unlocked and the count advanced. The callbacks read placeStickerDrop when they run, so
        // they use the slot set by the latest OnPlaceComplete.
        placeStickerDrop.skeletonGraphic.AnimationState.SetAnimation(1, "open_p", false).Complete += delegate (Spine.TrackEntry trackEntry)
        {
            placeStickerDrop.SkeletonGraphic1.gameObject.SetActive(true);
            placeStickerDrop.SkeletonGraphic1.AnimationState.SetAnimation(1, "stand", false).Complete += delegate (Spine.TrackEntry trackEntry1)
            {

                placeStickerDrop.SkeletonGraphic1.gameObject.SetActive(false);
                for (int i = 0; i < drapList.Count; i++)
                {
                    drapList[i].isDarg = true;
                }
                placeNum++;
                // placeNum is reset to 0 in SetStickerInfo, so the third completion ends the
                // round; the first and second replay the scene prompt instead.
                if (placeNum == 3)
                {
                    if (OnStickerComplete != null)
                    {
                        OnStickerComplete();
                    }
                }
                else
                {
                    SoundManager.instance.PlaySceneSound("level7/把贴纸贴在贴纸书上");
                }
            };
        };

    }
    void OnPlaceComplete(StickerDrop stickerDrop)
    {
        // Locks every sticker so no new drag starts while erasing.
        for (int i = 0; i < drapList.Count; i++)
        {
            drapList[i].isDarg = false;
        }
        SoundManager.instance.PlaySceneSound("level7/用橡皮把贴纸擦平整吧");
    
        eraser.transform.position = eraserPos;
        eraser.SetActive(true);
        placeStickerDrop = stickerDrop;
        var pos = stickerDrop.transform.position;
        isPlace = true;
        // Z is forced to 0 so the erasure area sits at the slot's x and y on the canvas plane.
        erasure.transform.position = new Vector3(pos.x,pos.y,0);
        erasure.Reset();
        erasure.gameObject.SetActive(true);
        // Hides every slot's selection box now that the sticker is placed.
        OnSelectBox(false);
    }
    void OnSelectBox(bool  active)
    {
        for (int i = 0; i < dropList.Count; i++)
        {
            dropList[i].ShowSelectBox(active); 
        }
    }
    public void SetStickerInfo(List<Sprite> spriteList)
    {
        // Clears any erasing state left from a previous round before the new stickers appear.
        erasure.gameObject.SetActive(false);
        eraser.SetActive(false);
        isPlace = false;
        for (int i = 0; i < drapList.Count; i++)
        {
            drapList[i].gameObject.SetActive(true);
        }
        for (int i = 0; i < dropList.Count; i++)
        {
            dropList[i].isIn = false;
            dropList[i].image.gameObject.SetActive(false);
            dropList[i].skeletonGraphic.gameObject.SetActive(false);
        }
        placeNum = 0;
        // spriteList must not hold more entries than drapList, or drapList[i] throws; stickers
        // beyond spriteList's count keep their previous sprite.
        for (int i = 0; i < spriteList.Count; i++)
        {
            drapList[i].SetSprite(spriteList[i]); 
        }
        moveAnim.DORestart();
    }
}
