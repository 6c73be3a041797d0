// Stand-in for the Spine runtime's SkeletonGraphic (namespace Spine.Unity): a UI skeleton whose AnimationState advances in Update.
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>
    /// Holds an AnimationState (made on first use, so it works before Awake/Start) and advances it
    /// by Time.deltaTime in Update, i.e. only while the object is active.
    /// </summary>
    public class SkeletonGraphic : UnityEngine.UI.Graphic
    {
        private global::Spine.AnimationState state;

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
            if (overwrite || state == null) state = new global::Spine.AnimationState();
        }

        void Update()
        {
            AnimationState.Update(Time.deltaTime);
        }
    }
}
