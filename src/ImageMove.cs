/*
 * Scrolls the object from begin.x to end.x in a linear tween over speed seconds. It then jumps
 * back to begin.x and repeats forever.
 */
using UnityEngine;
using DG.Tweening;

public class ImageMove : MonoBehaviour {
	public Vector3 begin;
	public Vector3 end;
	public float speed;
	void Start () {
		LoopMove ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void LoopMove()
	{
		float _speed = speed;
		// A leg that starts at x 0 gets half the duration; for example, speed 10 gives 5 seconds.
		if (transform.localPosition.x == 0) {
			_speed = speed/2;
		}
		Tweener tween = transform.DOLocalMoveX (end.x, _speed);
		tween.SetEase (Ease.Linear);
		tween.OnComplete (MoveComplete);
	}

	void MoveComplete()
	{
		transform.localPosition = new Vector3 (begin.x, transform.localPosition.y, 0);
		LoopMove ();
	}
}
