// Stand-in for DOTween Pro's DOTweenAnimation (DG.Tweening): a tween set up in the inspector on the object's own transform.
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public enum DOTweenAnimationType { LocalMove }

    /// <summary>
    /// Makes its tween on Start when autoPlay (else on the first DOPlay/DORestart), capturing the
    /// transform's value then as the start value; invokes onComplete when it ends.
    /// </summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType;
        public Vector3 endValueV3;
        public float duration = 1f;
        public bool autoPlay = true;
        public UnityEvent onComplete = new UnityEvent();

        private Tweener tween;

        void Start()
        {
            if (!autoPlay) return;
            if (tween == null) CreateTween();
            else tween.Play();
        }

        /// <summary>Plays the tween (making it first if it has not been made yet).</summary>
        public void DOPlay()
        {
            if (tween == null) CreateTween();
            else tween.Play();
        }

        /// <summary>Plays again from the start value captured when the tween was first made.</summary>
        public void DORestart(bool fromHere = false)
        {
            if (tween == null) { CreateTween(); return; }
            tween.Restart();
        }

        private void CreateTween()
        {
            tween = transform.DOLocalMove(endValueV3, duration);
            tween.OnComplete(() => onComplete.Invoke());
        }
    }
}
