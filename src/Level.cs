/*
 * The base behaviour for a level screen. Start wires the return button to Close and starts the
 * background and intro clips; subclasses override Start and StartAnimComplete and call the base
 * versions. Close clears the pending level name and loads MainLevel. ReturnMainLevel stops all
 * sound and places a FinishPanel prefab over the level. SetScrollbar and SetFillAmount show
 * progress as a fraction of totalLv.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Level : MonoBehaviour {

	[System.Serializable]
	public class SoundInfo
	{
		public string key;
		public AudioClip audio;
	}

	public Dictionary<string,AudioClip> soundDictionary = new Dictionary<string, AudioClip> ();
	private AudioSource audioSource;
	private AudioSource bgSoure;
	private AudioSource operateSource;
	public AudioClip startAudioClip;
	public AudioClip bgAudioClip;
	public delegate void AudioCallBack();	//语音播放完成回调
	public int curLv;
	public int totalLv;
	public Button returnBtn;
	public Scrollbar scrollbar;
	public Image image;
	private float curTime = 0;
	private float lastTime = 15;
	private bool soundHint = false;
	// Use this for initialization
	public virtual void Start () {
		returnBtn.onClick.AddListener (Close);
		SoundManager.instance.PlayBGAudioClip (bgAudioClip);
		SoundManager.instance.PlaySceneAudioClip (startAudioClip);
	}

	public virtual void StartAnimComplete()
	{
	}

	// Update is called once per frame
	public virtual void Update () {
	}

	/// <summary>
	/// 返回主界面
	/// </summary>
	public virtual void ReturnMainLevel()
	{
        SoundManager.instance.StopAllSound ();
		GameObject finish = Instantiate (Resources.Load ("FinishPanel")) as GameObject;
		finish.transform.SetParent (transform.parent);
        finish.transform.localPosition = Vector3.zero;
		finish.transform.localScale = new Vector3 (1, 1, 1);
	}

	/// <summary>
	/// 退出当
	/// </summary>
	public virtual void Close()
	{
		GameInstance.Instance.NextLevelName = null;
		SoundManager.instance.StopAllSound ();
		SceneManager.LoadScene ("MainLevel");
	}

	public void SetScrollbar()
	{
		// The cast forces float division, so curLv 3 of totalLv 4 gives 0.75 rather than 0.
		scrollbar.size = (float)curLv / totalLv;
	}

	public void SetFillAmount(float curValue){
		image.fillAmount = curValue / totalLv;
	}

	/// <summary>
	/// Hides the object and parks it 500 units up if it is named "Up"; any other object is parked
	/// 500 units down.
	/// </summary>
	public void BeginMoveComplete(GameObject obj)
	{
		obj.SetActive (false);
		Debug.Log (obj.name);
		if (obj.name == "Up") {
			obj.transform.localPosition = new Vector3(0, 500);
		} else {
			obj.transform.localPosition = new Vector3(0, -500);
		}
	}
}
