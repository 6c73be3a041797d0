using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A frame animation on this object's Image: Play shows the object and its sprites once, in
/// order, frameTime seconds each (game time), then hides the object.
/// </summary>
public class SpriteAnimation : MonoBehaviour
{
    public List<Sprite> sprites;
    public float frameTime = 0.05f;

    Image image;
    bool isPlaying;
    float playTime;
    int frame;

    public void Play()
    {
        if (image == null)
        {
            image = GetComponent<Image>();
        }
        gameObject.SetActive(true);
        playTime = 0;
        frame = 0;
        isPlaying = true;
        ShowFrame(0);
    }

    void Update()
    {
        if (!isPlaying)
        {
            return;
        }
        playTime += Time.deltaTime;
        int curFrame = (int)(playTime / frameTime);
        if (curFrame >= sprites.Count)
        {
            Stop();
        }
        else if (curFrame != frame)
        {
            ShowFrame(curFrame);
        }
    }

    void ShowFrame(int index)
    {
        frame = index;
        image.sprite = sprites[index];
    }

    void Stop()
    {
        isPlaying = false;
        gameObject.SetActive(false);
    }
}
