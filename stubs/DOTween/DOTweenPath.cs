// Stand-in for DOTween Pro's DOTweenPath (DG.Tweening): a path of waypoints set up in the inspector.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Moves its object from where it is through the waypoints (local positions) over duration
    /// seconds when DOPlay is called; it does not play by itself.
    /// </summary>
    public class DOTweenPath : MonoBehaviour
    {
        public List<Vector3> wps = new List<Vector3>();
        public float duration = 1f;

        private Tweener tween;

        /// <summary>Starts the path on the first call; later calls resume it if paused.</summary>
        public void DOPlay()
        {
            if (tween == null)
                tween = transform.DOLocalPath(wps.ToArray(), duration).SetEase(Ease.Linear);
            else
                tween.Play();
        }
    }
}
