/*
 * Holds game-wide settings and saved values behind a singleton that is created on first access.
 * Remaining-time values are mapped to a balloon speed factor and a spawn-rate factor. SaveScore
 * and GetScore keep the best score in PlayerPrefs under the "Score" key, and GetVersion reads a
 * stored "Version" string.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameInstance {

	private static GameInstance instance;
	public bool loadingComplete;

	public bool	IsPlatform = true;	//用于判断是否在中控台运行
	public bool IsFirst = true; //当前是否第一次进入选关界面
	public bool IsObjectPool = true;

	public Dictionary<int,float> speedDic = new Dictionary<int, float> {{45,0.85f},{30,0.7f},{15,0.5f}};
	public float BalloonSpeed = 10;
	public float CreateBalloonSpeed = 0.5f;

    public GameInstance()
    {
        BalloonSpeed = 10;
        CreateBalloonSpeed = 0.5f;
    }

    /// <summary>
    /// 气球速度
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public float GetBalloonSpeedValue(int time){
		// The ranges include their upper bound. 46 to 60 gives 1.0, 31 to 45 gives 1.3 and 16 to
		// 30 gives 1.6. Anything else, including 0, negative values and values over 60, falls
		// through to 2.0.
		if (time > 45 && time <= 60) {
			return 1.0f;
		} else if (time > 30 && time <= 45) {
			return 1.3f;
		} else if (time > 15 && time <= 30) {
			return 1.6f;
		} else {
			return 2.0f;
		}
	}

	/// <summary>
	/// 生成气球速度
	/// </summary>
	/// <returns>The create speed value.</returns>
	/// <param name="time">Time.</param>
	public float GetCreateSpeedValue(int time){
		// Uses the same bands as GetBalloonSpeedValue. For example, time 40 returns 0.45, and time
		// 61 falls through to 0.25.
		if (time > 45 && time <= 60) {
			return 0.5f;
		} else if (time > 30 && time <= 45) {
			return 0.45f;
		} else if (time > 15 && time <= 30) {
			return 0.35f;
		} else {
			return 0.25f;
		}
	}

	public static GameInstance Instance
	{
		get
		{
			if (instance == null)  
        	{  
            	instance = new GameInstance();  
        	}  
        	return instance; 
		}
		// Assignments are discarded, so the singleton cannot be replaced from outside.
		set
		{
			
		}
	}

	public float ScrollValue {
		set;
		get;
	}

	public string NextLevelName {
		set;
		get;
	}

	/// <summary>
	/// 保存全局成绩
	/// </summary>
	/// <param name="value">Value.</param>
	public void SaveScore(int value){
		// Only a higher value overwrites the saved score. A stored 80 stays when 50 is saved and
		// becomes 90 when 90 is saved.
		if (PlayerPrefs.HasKey ("Score")) {
			int score = PlayerPrefs.GetInt ("Score");
			if (value > score) {
				PlayerPrefs.SetInt ("Score", value);
			}
		} else {
			PlayerPrefs.SetInt ("Score", value);
		}
	}

	public int GetScore(){
		if (PlayerPrefs.HasKey ("Score")) {
			return PlayerPrefs.GetInt ("Score");
		} else {
			return 0;
		}
	}

	public string GetVersion(){
		if (PlayerPrefs.HasKey ("Version")) {
			return PlayerPrefs.GetString ("Version");
		} else {
			return string.Empty;
		}
	}
}
