// Stand-in for DOTween Pro's DOTweenAnimation (DG.Tweening): a tween set up in the inspector on the object's own transform.
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public enum DOTweenAnimationType { None, Move, LocalMove, Rotate, LocalRotate, Scale }

    /// <summary>
    /// Makes its tween on Start when autoPlay (else on the first DOPlay/DORestart), capturing the
    /// transform's value then as the start value; invokes onComplete when the last loop ends.
    /// </summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType = DOTweenAnimationType.None;
        public Vector3 endValueV3;
        public float duration = 1f;
        public float delay;
        public int loops = 1;
        public LoopType loopType = LoopType.Restart;
        public Ease easeType = Ease.OutQuad;
        public bool isRelative;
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

        /// <summary>Plays again from the start value captured when the tween was first made, or,
        /// fromHere, from the current value.</summary>
        public void DORestart(bool fromHere = false)
        {
            if (tween == null) { CreateTween(); return; }
            if (fromHere)
            {
                tween.Kill();
                CreateTween();
                return;
            }
            tween.Restart();
        }

        public void DOPause()
        {
            if (tween != null) tween.Pause();
        }

        public void DOKill()
        {
            if (tween != null) tween.Kill();
            tween = null;
        }

        private void CreateTween()
        {
            Transform t = transform;
            Vector3 end = endValueV3;
            switch (animationType)
            {
                case DOTweenAnimationType.Move:
                    if (isRelative) end = t.position + endValueV3;
                    tween = t.DOMove(end, duration);
                    break;
                case DOTweenAnimationType.LocalMove:
                    if (isRelative) end = t.localPosition + endValueV3;
                    tween = t.DOLocalMove(end, duration);
                    break;
                case DOTweenAnimationType.Scale:
                    if (isRelative) end = t.localScale + endValueV3;
                    tween = t.DOScale(end, duration);
                    break;
                case DOTweenAnimationType.LocalRotate:
                    if (isRelative) end = t.localEulerAngles + endValueV3;
                    tween = t.DOLocalRotate(end, duration, isRelative ? RotateMode.FastBeyond360 : RotateMode.Fast);
                    break;
                case DOTweenAnimationType.Rotate:
                    {
                        Vector3 start = t.eulerAngles;
                        if (isRelative) end = start + endValueV3;
                        Vector3 delta = ShortcutExtensions.RotationDelta(start, end, isRelative ? RotateMode.FastBeyond360 : RotateMode.Fast);
                        tween = new Tweener(t, duration, p =>
                            t.eulerAngles = new Vector3(start.x + delta.x * p, start.y + delta.y * p, start.z + delta.z * p));
                        break;
                    }
                default:
                    // None: nothing moves; the tween only waits out its duration.
                    tween = new Tweener(t, duration, (System.Action<float>)null);
                    break;
            }
            tween.delay = delay;
            tween.SetLoops(loops, loopType).SetEase(easeType);
            tween.OnComplete(() => onComplete.Invoke());
        }
    }
}
