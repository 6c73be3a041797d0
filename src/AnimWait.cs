/*
 * Replays one Spine animation once on track 1, again and again, after a random 0.15 to 3 second
 * pause each time. It does nothing without a SkeletonGraphic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimWait : MonoBehaviour
{
    private Spine.Unity.SkeletonGraphic skeletonAnimation;
    public string animationName;

    IEnumerator Start()
    {
        skeletonAnimation = GetComponent<Spine.Unity.SkeletonGraphic>();
        if (skeletonAnimation == null) yield break;
        while (true)
        {
            skeletonAnimation.AnimationState.SetAnimation(1, animationName, false);
            yield return new WaitForSeconds(Random.Range(0.15f, 3f));
        }
    }

    void Update()
    {

    }
}
