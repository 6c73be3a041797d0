/*
 * Runs a two-phase counting level. After the intro animation, five duck copies are spawned
 * off-screen and sent in one at a time, half a second apart. Each time a duck reports leaving,
 * every duck learns the next index allowed to move. After the fifth, the ducks are destroyed and
 * the ship phase begins. That phase has four rounds: two balloon rounds, each with an unused
 * random number, then two rounds for 4 ducks with one or two random numbers already on board.
 * After the fourth ship completes, the finish panel is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class Level1 : Level {
	public DOTweenAnimation bathtubAnim;
	public DOTweenAnimation spongeAnim;
	public DOTweenAnimation towelAnim;
	public DOTweenAnimation waterAnim;
	public DOTweenAnimation bathtub1Anim;
	public Duck duck;
	public Ship ship;
	public GameObject shipPanel;
	public enum DuckType{
		MoveAndBalloon,
		Drag,
		DragAndballoon
	}
	public delegate void WaitTimeCallback();
	public DOTweenAnimation upAnim;
	public DOTweenAnimation downAnim;
	public Image topImg;
	public Image downImg;
	private int curShipNum;
	private int duckIndex = 0;
	private List<Duck> duckList = new List<Duck>();
	// Use this for initialization
	public override void Start () {
		base.Start ();
		ship.OnComplete = OnShipComplete;
		ship.OnShipMoveComplete = OnShipMoveComplete;
		ship.OnDuckOperation = OnOperation;
	}

	public override void StartAnimComplete ()
	{
		base.StartAnimComplete ();
		StartCoroutine (ShowBathingTool ());
		bathtubAnim.DOPlay ();
		bathtub1Anim.DOPlay ();
		waterAnim.DOPlay ();
	}

	/// <summary>
	/// 播放洗浴道具动画
	/// </summary>
	/// <returns>The bathing tool.</returns>
	IEnumerator ShowBathingTool()
	{
		yield return new WaitForSeconds (1);
		InitDuck (DuckType.MoveAndBalloon);
	}

	/// <summary>
	/// 延迟回调
	/// </summary>
	IEnumerator DelaydCallback(float time,WaitTimeCallback callback)
	{
		yield return new WaitForSeconds (time);
		callback ();
	}

	/// <summary>
	/// 初始化小黄鸭
	/// </summary>
	/// <param name="type">Type.</param>
	void InitDuck(DuckType type)
	{
		for (int i = 0; i < 5; i++) {
			GameObject obj = Instantiate<GameObject>(duck.gameObject);
			obj.SetActive(true);
			obj.transform.parent = gameObject.transform;
			RectTransform rect = obj.GetComponent<RectTransform>();
			// Every copy starts at the same point off to the right; EndMove then gives each duck
			// its own target.
			obj.transform.localPosition = new Vector3(2210,-400);
			obj.transform.localScale = new Vector3(1,1,1);
			Duck duckObj = obj.GetComponent<Duck>();
			duckObj.SetNum(i);
			duckObj.OnLevaeComplete = DuckLevaeComplete;
			duckObj.OnOperation = OnOperation;
			duckList.Add(duckObj);
		}
		StartCoroutine (EndMove (0.5f));
	}

	/// <summary>
	/// 小黄鸭依次开始移动
	/// </summary>
	/// <returns>The move.</returns>
	/// <param name="time">Time.</param>
	IEnumerator EndMove(float time)
	{
		yield return new WaitForSeconds (time);
		// Targets are spaced 250 apart starting at -500, so ducks 0 to 4 go to -500, -250, 0, 250
		// and 500.
		duckList [duckIndex].StartMove (-500 + duckIndex * 250, 5);
		duckIndex++;
		if (duckList.Count > duckIndex) {
			StartCoroutine (EndMove (0.5f));
		} else if (duckList.Count == duckIndex) {
			SoundManager.instance.PlaySceneSound("level1/请按顺序数数一共有几只小鸭子",null,true);
		}
	}

	/// <summary>
	/// 小黄鸭离开完成
	/// </summary>
	/// <param name="index">Index.</param>
	void DuckLevaeComplete(int index)
	{
		// The pre-increment turns the reporting index into the next duck number. A report from
		// duck 4 yields 5, which ends the first phase.
		int sindex = ++index;
		for (int i = 0; i < duckList.Count; i++) {
			duckList [i].sureMoveIndex = sindex;
		}
		if (index == 5) {
			Debug.Log("结束");
			StartCoroutine (DelaydCallback (1f, EndPrevious));
		}
	}

	/// <summary>
	/// 结束阶段1，开始阶段2回调
	/// </summary>
	void EndPrevious()
	{
		for (int i = 0; i < duckList.Count; i++) {
			DestroyObject(duckList[i].gameObject);
		}
		duckList.Clear ();
		ship.gameObject.SetActive(true);
		// The ship phase starts the scrollbar at 0.1 and the fill at 1 of totalLv.
		scrollbar.size = 0.1f;
		SetFillAmount (1);
		int one = GetNum (alreadyStudy, 0, 5);
		alreadyStudy.Add (one);
		InitShip (one, new List<int> (), true);
	}

	void InitShip(int num,List<int> haveNum,bool isBalloon)
	{
		StartAnim ();
		ship.SetInfo (num, haveNum, isBalloon);
	}

	private List<int> alreadyStudy = new List<int> ();
	void OnShipMoveComplete()
	{
		// curShipNum 0 and 1 are the balloon rounds and get the number prompt; later rounds get
		// the ordering prompt.
		if (curShipNum < 2) {
			SoundManager.instance.PlaySceneSound("level1/根据数字把小鸭子拖到轮船上去旅行吧",null,true);
		} else {
			SoundManager.instance.PlaySceneSound("level1/请把小鸭子按照顺序放上轮船吧",null,true);
		}
	}

	//轮船动画完成回调
	void OnShipComplete(GameObject obj)
	{
		SoundManager.instance.StopRePlay ();
		curShipNum ++;
		// Each finished ship adds 0.1, so after the second ship the size is 0.3 and the fill is 3
		// of totalLv.
		scrollbar.size = (0.1f) * curShipNum + 0.1f;
		SetFillAmount (curShipNum+1);
		if (curShipNum == 4) {
            ReturnMainLevel();
        } else if (curShipNum == 2) {
			StartAnim ();
			List<int> info = new List<int> ();
			info.Add(GetNum(info,0,5));
			InitShip (4, info, false);
		} else if (curShipNum == 3) {
			StartAnim ();
			List<int> info = new List<int> ();
			// This second pick excludes the first, because it reads info after the first Add, so
			// the two preset numbers always differ.
			info.Add (GetNum (info, 0, 5));
			info.Add (GetNum (info, 0, 5));
			InitShip (4, info, false);
		} else {
			StartAnim();
			int one = GetNum (alreadyStudy, 0, 5);
			alreadyStudy.Add (one);
			InitShip (one, new List<int> (), true);
		}
	}

	/// <summary>
	/// Redraws until the value is not in list. With 0 and 5 the results are 0 to 4, so list must
	/// leave at least one of those free.
	/// </summary>
	int GetNum(List<int> list,int min,int max)
	{
		int one = Random.Range (min, max);
		while (list.Contains (one)) {
			one = Random.Range (min, max);
		}
		return one;
	}

	void StartAnim()
	{
		upAnim.gameObject.SetActive (true);
		downAnim.gameObject.SetActive (true);
		upAnim.DORestart (false);
		downAnim.DORestart (false);
	}

	void OnOperation()
	{
		// Both the ducks and the ship are wired to this method, so operations in either phase
		// reset the same SoundManager timer.
		SoundManager.instance.ResetTime ();
	}
}
