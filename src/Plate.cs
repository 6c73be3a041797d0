/*
 * Shows a draggable plate whose contents are a doughnut prefab chosen by number, and plays the
 * sequence of it being eaten. SetNum reuses or loads the Doughnut child and gives its pieces
 * random, distinct sprites. Pig calls EatFries on a correct drop. That tweens each piece, counts
 * the finished tweens in FriesMove, moves the whole doughnut to the target, and drops the pieces
 * one by one in DelayedMove. Finally it destroys the doughnut and calls OnDoughnutComplete with
 * selfNum. The drag handlers make the plate follow the pointer and snap it back to its start
 * position on release.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Plate : MonoBehaviour, IBeginDragHandler,
    IDragHandler,
    IEndDragHandler {
    public delegate void DoughnutComplete(int num);

    public List<Sprite> list;
    public DoughnutComplete OnDoughnutComplete;
    public int selfNum;
    public SkeletonGraphic skeletonGraphic;


    public GameObject group;
    private GameObject eatObj;
    private List<GameObject> friesImgList = new List<GameObject>();
    private bool isMove;
    private int moveNum;
    private int objCount;

    private Vector3 moveTarget;
    /// <summary>
    /// Captured in Start; SetNum and OnEndDrag return the plate to this position.
    /// </summary>
    private Vector3 sourePos;

    // Use this for initialization
    private void Start() {
        sourePos = transform.localPosition;
    }

    // Update is called once per frame
    private void Update() {
    }

    public void SetNum(int num) {
        selfNum = num;
        transform.localPosition = sourePos;
        skeletonGraphic.gameObject.SetActive(true);
        for (int i = 0; i < group.transform.childCount; i++) {
            group.transform.GetChild(i).gameObject.SetActive(false);
        }

        // Reuses an existing child named for this number. Otherwise it instantiates the prefab
        // from Resources under the same name, so a later call can find it.
        var child = group.transform.Find("Doughnut" + num);
        if (child != null) {
            eatObj = child.gameObject;
            eatObj.SetActive(true);
        }
        else {
            var obj = Instantiate(Resources.Load("Doughnut" + num), group.transform) as GameObject;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.name = "Doughnut" + num;
            obj.SetActive(true);
            eatObj = obj;
        }

        friesImgList.Clear();
        var count = eatObj.transform.childCount;
        var selfList = new List<int>();
        for (var i = 0; i < count; i++) {
            var obj = eatObj.transform.GetChild(i).gameObject;
            // Indices run from 0 to 4 and never repeat within one doughnut, so each piece shows a
            // different sprite from list.
            var spriteIndex = GetNum(selfList, 0, 5);
            selfList.Add(spriteIndex);
            obj.GetComponent<Image>().sprite = list[spriteIndex];
            friesImgList.Add(obj);
        }
    }

    private int GetNum(List<int> list, int min, int max) {
        // Draws again until the value is not yet in list; the max is exclusive.
        var num = Random.Range(min, max);
        while (list.Contains(num)) {
            num = Random.Range(min, max);
        }

        return num;
    }

    public void EatFries(Vector3 target) {
        moveTarget = target;
        var count = eatObj.transform.childCount;
        // objCount and moveNum are reset here because FriesMove compares them to tell when every
        // piece has finished its tween.
        objCount = count;
        moveNum = 0;
        skeletonGraphic.AnimationState.SetAnimation(1, "jump", false);
        for (var i = 0; i < count; i++) {
            var obj = eatObj.transform.GetChild(i).gameObject;
            obj.GetComponent<RectTransform>().sizeDelta = new Vector2(239f, 500f);
            obj.transform.DOScaleX(0.5f, 0.1f);
            obj.transform.DOLocalMove(new Vector3(0, 500, 0), 0.1f).OnComplete(FriesMove);
        }
    }

    private void FriesMove() {
        moveNum++;
        // Only the last piece's tween starts the group move. For example, with 3 pieces the third
        // call triggers it.
        if (moveNum == objCount) {
            eatObj.transform.DOLocalMoveY(1500, 1).OnComplete(delegate {
                // After rising off screen, the doughnut is placed at the target Pig passed in, and
                // then the pieces drop.
                eatObj.transform.position = moveTarget;
                StartCoroutine(DelayedMove());
            });
        }
    }

    private IEnumerator DelayedMove() {
        var count = eatObj.transform.childCount;
        for (var i = 0; i < count; i++) {
            var obj = eatObj.transform.GetChild(i).gameObject;
            SoundManager.instance.PlaySceneSound("level3/吃甜甜圈");
            obj.transform.DOLocalMoveY(-1000, 0.2f);
            // Each piece gets 0.2 s to fall before it is hidden, which spaces out the bites.
            yield return new WaitForSeconds(0.2f);
            obj.SetActive(false);
        }

        DestroyObject(eatObj);
        // Reports selfNum to Pig's handler only after every piece has dropped and the doughnut is
        // destroyed.
        if (OnDoughnutComplete != null) OnDoughnutComplete(selfNum);
    }

    public void OnBeginDrag(PointerEventData eventData) {
        SetDraggedPosition(eventData);
    }

    public void OnDrag(PointerEventData eventData) {
        SetDraggedPosition(eventData);
    }

    public void OnEndDrag(PointerEventData eventData) {
        SetDraggedPosition(eventData);
        // Restores the start position after the drop. Unity delivers OnDrop to the target before
        // OnEndDrag, so Pig has already checked the plate.
        transform.localPosition = sourePos;
    }

    private void SetDraggedPosition(PointerEventData eventData) {
        var rt = gameObject.GetComponent<RectTransform>();
        Vector3 globalMousePos;
        // Moves the plate only when the screen point projects onto the rect's plane.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt,
            eventData.position, eventData.pressEventCamera, out globalMousePos))
            rt.position = globalMousePos;
    }
}
