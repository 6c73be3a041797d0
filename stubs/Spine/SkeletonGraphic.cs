// Stand-in for the Spine runtime's SkeletonGraphic (namespace Spine.Unity): a UI skeleton whose AnimationState advances in Update.
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>
    /// Holds an AnimationState (made on first use, so it works before Awake/Start) and advances it
    /// by Time.deltaTime in Update, i.e. only while the object is active. startingAnimation, if
    /// set, plays on track 0 when it starts (and again after Initialize(true)).
    /// </summary>
    public class SkeletonGraphic : UnityEngine.UI.Graphic
    {
        public string startingAnimation;
        public bool startingLoop;

        private global::Spine.AnimationState state;
        private bool startingPlayed;

        public global::Spine.AnimationState AnimationState
        {
            get
            {
                if (state == null) state = new global::Spine.AnimationState();
                return state;
            }
        }

        /// <summary>overwrite: drop the current AnimationState (its tracks and their handlers) for a fresh one.</summary>
        public void Initialize(bool overwrite)
        {
            if (overwrite || state == null)
            {
                state = new global::Spine.AnimationState();
                startingPlayed = false;
            }
            PlayStartingAnimation();
        }

        void Awake() { PlayStartingAnimation(); }

        void Start() { PlayStartingAnimation(); }

        void Update()
        {
            AnimationState.Update(Time.deltaTime);
        }

        private void PlayStartingAnimation()
        {
            if (startingPlayed || string.IsNullOrEmpty(startingAnimation)) return;
            startingPlayed = true;
            AnimationState.SetAnimation(0, startingAnimation, startingLoop);
        }
    }
}
