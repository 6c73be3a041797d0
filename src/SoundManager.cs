using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sound and voice prompts, kept across scene loads: looping music, the voice prompt (its callback
/// runs when it ends; with replay it is said again after 15 idle seconds) and short effects.
/// </summary>
public class SoundManager : MonoBehaviour
{
    private static SoundManager soundManager;

    public static SoundManager instance
    {
        get
        {
            // The engine's null test, so a destroyed manager is made again.
            if (soundManager == null)
            {
                GameObject obj = new GameObject("SoundManager");
                DontDestroyOnLoad(obj);
                soundManager = obj.AddComponent<SoundManager>();
            }
            return soundManager;
        }
    }

    private AudioSource bgSource;
    private AudioSource sceneSource;
    private AudioSource operateSource;

    // The pending prompt: clips still to play after the current one, then the callback.
    private Queue<AudioClip> sceneQueue = new Queue<AudioClip>();
    private Level.AudioCallBack sceneCallBack;
    private bool scenePending;

    // The replayed prompt and the idle time counted towards its replay.
    private AudioClip replayClip;
    private float idleTime;

    void Awake()
    {
        bgSource = gameObject.AddComponent<AudioSource>();
        bgSource.loop = true;
        sceneSource = gameObject.AddComponent<AudioSource>();
        sceneSource.loop = false;
        operateSource = gameObject.AddComponent<AudioSource>();
        operateSource.loop = false;
    }

    void Update()
    {
        float deltaTime = Time.unscaledDeltaTime;
        if (sceneSource.isPlaying)
        {
            return;
        }
        if (scenePending)
        {
            // The current clip is over: the next queued clip, or the callback once the queue is
            // empty. The prompt is cleared before the callback, which may play the next one.
            if (sceneQueue.Count > 0)
            {
                PlayVoice(sceneQueue.Dequeue());
                return;
            }
            Level.AudioCallBack callBack = sceneCallBack;
            scenePending = false;
            sceneCallBack = null;
            if (callBack != null) callBack();
            return;
        }
        if (replayClip != null)
        {
            idleTime += deltaTime;
            if (idleTime >= 15)
            {
                idleTime = 0;
                PlayVoice(replayClip);
            }
        }
    }

    #region background music

    public void PlayBGSound(string name)
    {
        PlayBGAudioClip(LoadClip(name));
    }

    /// <summary>
    /// Loops clip as the background music, from its start; a null clip stops the music.
    /// </summary>
    public void PlayBGAudioClip(AudioClip clip)
    {
        if (clip == null)
        {
            bgSource.Stop();
            bgSource.clip = null;
            return;
        }
        bgSource.clip = clip;
        bgSource.loop = true;
        bgSource.Play();
    }

    public void StopBGSound()
    {
        bgSource.Stop();
    }

    #endregion

    #region voice prompt

    /// <summary>
    /// Says the prompt name; callback runs once it has finished. With replay true it is said again
    /// after each 15 idle seconds.
    /// </summary>
    public void PlaySceneSound(string name, Level.AudioCallBack callback = null, bool replay = false)
    {
        AudioClip clip = LoadClip(name);
        List<AudioClip> clips = new List<AudioClip>();
        if (clip != null)
        {
            clips.Add(clip);
        }
        StartPrompt(clips, callback, replay ? clip : null);
    }

    public void PlaySceneAudioClip(AudioClip clip)
    {
        List<AudioClip> clips = new List<AudioClip>();
        if (clip != null)
        {
            clips.Add(clip);
        }
        StartPrompt(clips, null, null);
    }

    /// <summary>
    /// Says the clips one after another (e.g. "find the number" and the number), then callback.
    /// </summary>
    public void PlayParamsSound(List<string> names, Level.AudioCallBack callback)
    {
        List<AudioClip> clips = new List<AudioClip>();
        if (names != null)
        {
            for (int i = 0; i < names.Count; i++)
            {
                AudioClip clip = LoadClip(names[i]);
                if (clip != null)
                {
                    clips.Add(clip);
                }
            }
        }
        StartPrompt(clips, callback, null);
    }

    /// <summary>
    /// Replaces the pending prompt. With no clip at all the voice falls silent and the callback
    /// runs on the next frame.
    /// </summary>
    private void StartPrompt(List<AudioClip> clips, Level.AudioCallBack callback, AudioClip replay)
    {
        sceneQueue.Clear();
        for (int i = 1; i < clips.Count; i++)
        {
            sceneQueue.Enqueue(clips[i]);
        }
        sceneCallBack = callback;
        scenePending = true;
        replayClip = replay;
        idleTime = 0;
        if (clips.Count > 0)
        {
            PlayVoice(clips[0]);
        }
        else
        {
            sceneSource.Stop();
            sceneSource.clip = null;
        }
    }

    private void PlayVoice(AudioClip clip)
    {
        sceneSource.Stop();
        sceneSource.clip = clip;
        sceneSource.Play();
    }

    /// <summary>The child did something: the wait before a replay starts again.</summary>
    public void ResetTime()
    {
        idleTime = 0;
    }

    /// <summary>Ends the replay; the prompt playing now and its callback go on.</summary>
    public void StopRePlay()
    {
        replayClip = null;
        idleTime = 0;
    }

    #endregion

    /// <summary>A short effect on its own source, over the voice and the music.</summary>
    public void PlayOperateSound(string name)
    {
        AudioClip clip = LoadClip(name);
        if (clip == null)
        {
            return;
        }
        operateSource.PlayOneShot(clip);
    }

    /// <summary>Stops every source and drops the pending prompt, its callback and the replay.</summary>
    public void StopAllSound()
    {
        bgSource.Stop();
        sceneSource.Stop();
        operateSource.Stop();
        sceneQueue.Clear();
        sceneCallBack = null;
        scenePending = false;
        replayClip = null;
        idleTime = 0;
    }

    private AudioClip LoadClip(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        return Resources.Load<AudioClip>(name);
    }
}
