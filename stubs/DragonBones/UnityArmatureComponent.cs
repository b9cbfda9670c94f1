// Stand-in for the DragonBones animation runtime's Unity component: there are no skeletons or clip
// lengths, so it records the animation asked for (lastAnimationName, for the host's screen print);
// isCompleted is true once a finite play (playTimes > 0) was asked for.
using UnityEngine;

namespace DragonBones
{
    public enum AnimationFadeOutMode { None, SameLayer, SameGroup, SameLayerAndGroup, All, Single }

    public class AnimationState { }

    public class Animation
    {
        public string lastAnimationName { get; private set; }
        public bool isCompleted { get; private set; }

        public AnimationState Play(string animationName = null, int playTimes = -1)
        {
            if (animationName != null) lastAnimationName = animationName;
            isCompleted = playTimes > 0;
            return new AnimationState();
        }

        public AnimationState FadeIn(string animationName, float fadeInTime = -1f, int playTimes = -1, int layer = 0,
            string group = null, AnimationFadeOutMode fadeOutMode = AnimationFadeOutMode.SameLayerAndGroup) =>
            Play(animationName, playTimes);

        public void Stop(string animationName)
        {
        }
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        public int sortingOrder;

        /// <summary>Each component (also each Instantiate copy) has its own animation state.</summary>
        public Animation animation { get; } = new Animation();
    }
}
