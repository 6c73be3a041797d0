/*
 * Accepts dragged food onto a Spine-animated character and checks it against the wanted numbers
 * given by SetNeedNumList. On odd levels the dragged object must carry a Plate, and on even levels
 * a FriesBox. A match removes that number and plays eating animations; a miss shakes the item and
 * plays a wrong animation. The isEat flag blocks further drops until the animation chain that a
 * match or miss starts has finished, and OnComplete fires once no wanted numbers remain.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Pig : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler {
    public delegate void Complete();

    /// <summary>
    /// OnDrop reads only index 4, as the world position plates fly to; DelayEatFries reads the
    /// first eatNum entries.
    /// </summary>
    public List<GameObject> eatObjList = new List<GameObject>();
    private int eatNum;
    public Complete OnComplete;
    private int level;

    /// <summary>
    /// Numbers still wanted. SetNeedNumList stores the caller's list object itself, so removals
    /// here also change the caller's list.
    /// </summary>
    private List<int> list = new List<int>();
    private bool isEat;
    public SkeletonGraphic skeletonGraphic;

    private void Start() {
        // Random.Range with ints excludes the maximum, so this picks wait1 or wait2.
        var num = Random.Range(1, 3);
        skeletonGraphic.AnimationState.SetAnimation(1, "wait" + num, true);
    }

    private void Update() {
    }

    public void SetNeedNumList(List<int> needList, int lv) {
        var num = Random.Range(1, 3);
        skeletonGraphic.AnimationState.SetAnimation(1, "wait" + num, true);
        list = needList;
        level = lv;
    }

    //吃
    public void OnDrop(PointerEventData eventData) {
        // Set while a match or wrong animation plays, so drops that arrive then are ignored.
        if (isEat) return;

        // Odd levels expect plates and even levels fries boxes. For example, level 3 reads
        // Plate.selfNum and level 2 reads FriesBox.selfNum.
        if (level % 2 == 1) {
            //甜甜圈
            var plate = eventData.pointerDrag.GetComponent<Plate>();
            if (plate == null) return;
            if (list.Contains(plate.selfNum)) {
                isEat = true;
                // Plate calls this back after its own fly-and-eat sequence, so the number is
                // removed only then.
                plate.OnDoughnutComplete = OnDoughnutComplete;
                eatNum = plate.selfNum;
                Debug.Log("正确");
                plate.EatFries(eatObjList[4].transform.position);

                skeletonGraphic.AnimationState.SetAnimation(1, "open_mouth", false);
            }
            else {
                Shake(plate.gameObject);
                Debug.Log("错误");
                SoundManager.instance.PlayOperateSound("error");
                // isEat is cleared only when the wrong animation completes, and then an idle loop
                // resumes.
                skeletonGraphic.AnimationState.SetAnimation(1, "wrong", false).Complete += delegate {
                    isEat = false;
                    var n = Random.Range(1, 3);
                    skeletonGraphic.AnimationState.SetAnimation(1, "wait" + n, true);
                };
            }
        }
        else {
            Debug.Log(eventData.pointerDrag.name);
            //薯条
            var box = eventData.pointerDrag.GetComponent<FriesBox>();
            if (box == null) return;
            if (list.Contains(box.selfNum)) {
                isEat = true;
                // The box is hidden and reset to its start position at once, and its number is
                // removed right away instead of after a tween.
                eventData.pointerDrag.SetActive(false);
                eventData.pointerDrag.transform.localPosition = box.sourePos;
                skeletonGraphic.AnimationState.SetAnimation(1, "open_mouth", false);
                OnDoughnutComplete(box.selfNum);
            }
            else {
                Shake(box.gameObject);
                Debug.Log("错误");
                SoundManager.instance.PlayOperateSound("error");
                skeletonGraphic.AnimationState.SetAnimation(1, "wrong", false).Complete += delegate {
                    isEat = false;
                    var n = Random.Range(1, 3);
                    skeletonGraphic.AnimationState.SetAnimation(1, "wait" + n, true);
                };
            }
        }
    }

    private void Shake(GameObject gameObject) {
        gameObject.transform.DOShakePosition(1, new Vector3(5, 5), 10, 90);
    }

    private void OnDoughnutComplete(int num) {
        list.Remove(num);
        SoundManager.instance.PlaySceneSound("level3/吃薯条");
        skeletonGraphic.AnimationState.SetAnimation(1, "eat", false).Complete += delegate {
            // On the last wanted item a second eat animation plays before OnComplete. Otherwise
            // the character returns to idle and accepts drops again.
            if (list.Count == 0) {
                SoundManager.instance.PlaySceneSound("level3/吃薯条");
                skeletonGraphic.AnimationState.SetAnimation(1, "eat", false).Complete += delegate {
                    isEat = false;
                    if (OnComplete != null) OnComplete();
                };
            }
            else {
                isEat = false;
                var n = Random.Range(1, 3);
                skeletonGraphic.AnimationState.SetAnimation(1, "wait" + n, true);
            }
        };
    }

    public void OnPointerEnter(PointerEventData eventData) {
    }

    public void OnPointerExit(PointerEventData eventData) {
    }

    private IEnumerator DelayEatFries() {
        yield return new WaitForSeconds(1);
        for (var i = 0; i < eatNum; i++) {
            // Copying i gives each tween callback its own index. For example, n = 2 is placed at y
            // = 800.
            var n = i;
            eatObjList[i].transform.DOLocalMoveY(50, 0.2f).OnComplete(delegate {
                eatObjList[n].transform.localPosition = new Vector3(0, 600 + n * 100);
            });
        }
    }
}
