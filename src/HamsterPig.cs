/*
 * Drives a Spine-animated target that shows a number and reacts to taps on its button. A tap
 * counts only while isBeat is set, after MoveComplete has followed a Move, and while no reaction
 * animation is playing. Each accepted tap first raises OnBeatPig(false). A correct target plays a
 * knock animation, hides its number and then raises OnSelectNum. A wrong one plays a cry
 * animation, returns to standing and raises OnBeatPig(true).
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using Spine;

public class HamsterPig : MonoBehaviour {
	public delegate void SelectNum();
	public SelectNum OnSelectNum;
	public delegate void BeatPig(bool click);
	public BeatPig OnBeatPig;
	public Image numImg;
	public Button button;
	private bool isEqual;
	private bool isMove;
	public DOTweenAnimation tweenAnim;
	public SkeletonGraphic skeletonGraphic;
	private Vector2 first = Vector2.zero;
	private Vector2 second = Vector2.zero;
	private bool isStand = true;
    public bool isBeat = true;
	private List<string> soundNameList = new List<string>();
	void Start () {
		button.onClick.AddListener (OnClickPig);
		soundNameList.Add ("你好努力");
		soundNameList.Add ("你真聪明");
		soundNameList.Add ("太棒了");
	}

	void OnGUI()
	{

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnClickPig()
	{
        if (!isBeat)
            return;
		if (!isMove) {
			return;
		}
		if (!isStand) {
			return;
		}
		// isStand is set back only in the animation completion handlers, so repeated taps are
		// blocked while a reaction plays.
		isStand = false;
		if (OnBeatPig != null) {
			OnBeatPig(false);
		}
		
		if (isEqual) {
			// With int bounds, Random.Range excludes the maximum, so 0 to 3 picks one of the three
			// clips.
			string name = soundNameList[Random.Range(0,3)];
			SoundManager.instance.PlayOperateSound("level6/晕");
			SoundManager.instance.PlaySceneSound("level6/" + name);
			numImg.gameObject.SetActive(false);
			skeletonGraphic.AnimationState.SetAnimation(1,"right_knock",false).Complete += (TrackEntry trackEntry) => {
				isStand = true;
				if (OnSelectNum != null) {
					OnSelectNum();
				}
			};
		} else {
			SoundManager.instance.PlayOperateSound("level6/婴儿哭");
			SoundManager.instance.PlaySceneSound("no");
			skeletonGraphic.AnimationState.SetAnimation(1,"wrong",false).Complete += (TrackEntry trackEntry) => {
				isStand = true;
				skeletonGraphic.AnimationState.SetAnimation(1,"stand",true);
				if (OnBeatPig != null) {
					OnBeatPig(true);
				}
			};
		}
	}

	public void SetNumInfo(Sprite sprite,bool equal)
	{
		isEqual = equal;
		numImg.sprite = sprite;
		numImg.gameObject.SetActive (true);
	}

	public void Move()
	{
		// Taps are ignored from here until MoveComplete is called.
		isMove = false;
		tweenAnim.DORestart (false);
		skeletonGraphic.AnimationState.SetAnimation (1, "move", true);
	}

	public void MoveComplete()
	{
		isMove = true;
		skeletonGraphic.AnimationState.SetAnimation (1, "stand", true);
	}
}
