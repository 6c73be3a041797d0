/*
 * A balloon item. OnCreate picks one of ten sprites and starts an endless pulse. A click pops it
 * once: it hides the image, plays the effect and reports the item type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;
using SpineAnimationState = Spine.AnimationState;

public class ItemBalloon : Item
{
    public List<Sprite> imageList;
    public Image image;
    public SkeletonGraphic effect;
    int num;
    public override void OnClickItem()
    {
        base.OnClickItem();
        // The base method's return does not leave this override, so the flag is checked again
        // here. Later clicks, including a bomb's, do nothing.
        if (isClick)
        {
            return;
        }
        isClick = true;
        effect.gameObject.SetActive(true);
        effect.AnimationState.SetAnimation(1, "stand", false).Complete += (trackEntry) =>
        {
            ObjectPoolManager.Instance.Release(gameObject.name, this.gameObject);
            GameObject obj = ObjectPoolManager.Instance.Get(this.gameObject.name);
            obj.transform.SetParent(null);
            GameObject.DestroyObject(obj);
        };
        SoundManager.instance.PlaySceneSound(num.ToString());
        image.gameObject.SetActive(false);
        if (HandlerOnClickItem != null)
        {
            HandlerOnClickItem(itemType);
        }
    }
    public override void OnCreate()
    {
        base.OnCreate();
        // imageList needs ten sprites. num is the sprite index plus 1 and is used as the pop
        // sound's name.
        int rand = UnityEngine.Random.Range(0, 10);
        image.sprite = imageList[rand];
        image.SetNativeSize();
        BalloonScale();
        num = rand + 1;
        Move();
    }
    void BalloonScale()
    {
        // Scales to 0.9 and back to 1 over one second each, repeating forever.
        image.transform.DOScale(new Vector3(0.9f, 0.9f, 0), 1).OnComplete(() =>
        {
            image.transform.DOScale(new Vector3(1, 1, 0), 1).OnComplete(() =>
            {
                BalloonScale();
            });
        });
    }
}
