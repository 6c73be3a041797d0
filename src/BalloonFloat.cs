using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bobs the object 15 units up and back down in a loop; Stop puts it back at rest and kills that loop.
/// </summary>
public class BalloonFloat : MonoBehaviour
{
    private Tweener tw;
    private int value = 10;
    public bool isPlay = true;
    void Start()
    {
        if (isPlay)
        {
            float time = Random.Range(0.1f, 0.5f);
            // A random 0.1 to 0.5 s delay staggers balloons that start together.
            StartCoroutine(BalloonFoat(time));
        }
    }

    void Update()
    {

    }

    public void Play()
    {
        float time = Random.Range(0.1f, 0.5f);
        // Play always waits 0.1 s; the random time computed above is not passed.
        StartCoroutine(BalloonFoat(0.1f));
    }

    public void Stop()
    {
        if (tw != null)
        {
            Debug.Log("kill");
            tw.Rewind();
            tw.Kill();
        }
    }

    IEnumerator BalloonFoat(float time)
    {
        yield return new WaitForSeconds(time);

        // The path is built from the position at the moment of starting (the rest point, as Stop
        // rewinds the bob).
        float x = this.gameObject.transform.localPosition.x;
        float y = this.gameObject.transform.localPosition.y;
        Vector3[] path = new Vector3[2];
        path[0] = new Vector3(x, y + 15, 0);
        path[1] = new Vector3(x, y, 0);
        // SetLoops(-1) repeats the 2 s up-and-down path until Stop kills tw.
        tw = this.gameObject.transform.DOLocalPath(path, 2, PathType.Linear, PathMode.Full3D, 10).SetLoops(-1);
    }
}
