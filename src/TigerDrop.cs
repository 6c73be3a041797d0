/*
 * A drop area that counts tigers dropped onto it against a target. SetNum shows the first haveNum
 * skeletons. Each accepted drop hides the dragged tiger, reveals the next skeleton, and raises
 * OnComplete when the count equals need. After that, drops are ignored until SetNum is called
 * again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Spine.Unity;
public class TigerDrop : MonoBehaviour, IDropHandler
{
    public delegate void Complete();
    public Complete OnComplete;
    public List<GameObject> tigerList; 
    public List<SkeletonGraphic> skeletonList;
    int need;
    int have;
    bool isPlace;
    // Start is called before the first frame update
    void Start()
    {
       
        for (int i = 0; i < skeletonList.Count; i++)
        {
            skeletonList[i].gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void SetNum(int haveNum,int needNum)
    {
        isPlace = false;
        // The two numbers are appended as text, so 2 and 5 log as "25".
        Debug.Log("需要的值:"+haveNum + needNum);
        have = haveNum;
        need = needNum;
        for (int i = 0; i < skeletonList.Count; i++)
        {
           
            // Example: haveNum 2 with 5 skeletons shows indexes 0 and 1 and hides 2 through 4.
            if (i< haveNum)
            {
                skeletonList[i].gameObject.SetActive(true);
                SetStandAnim(skeletonList[i]);
            }
            else
            {
                skeletonList[i].gameObject.SetActive(false);
            }
        }

    }
    void SetStandAnim(SkeletonGraphic skeletonGraphic)
    {
        int rand = Random.Range(1, 3);
        skeletonGraphic.AnimationState.SetAnimation(1, "stand0" + rand, true);
    }
    public void AllCamera()
    {
        for (int i = 0; i < skeletonList.Count; i++)
        {
            // Plays "picture" once on every skeleton, hidden ones included, without looping.
            skeletonList[i].AnimationState.SetAnimation(1, "picture",false);
        }
    }
    public void OnDrop(PointerEventData eventData)
    {
        if (isPlace)
        {
            return;
        }
        SoundManager.instance.PlayOperateSound("eliminate");
        have++;
        // The dragged object is expected to carry a TigerDrag; it is hidden and then put back at
        // its start position.
        eventData.pointerDrag.SetActive(false);
        eventData.pointerDrag.GetComponent<TigerDrag>().ResetPosition(); 
        // have counts from 1, so the newest tiger is at index have-1 (have 3 shows index 2);
        // counts past the list size still increase but show nothing.
        if (have <= skeletonList.Count)
        {
            skeletonList[have-1].gameObject.SetActive(true);
            SetStandAnim(skeletonList[have - 1]);
        }
        
        // Only an exact match completes the round; a count already past need never triggers it.
        if (have == need)
        {
            isPlace = true;
            Debug.Log("完成一轮");
            if (OnComplete!=null)
            {
                OnComplete();
            }
        }
    }
}
