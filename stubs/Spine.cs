// Stand-in for Spine's runtime (Spine.Skeleton, Spine.Unity.SkeletonAnimation; not Spine's code): the
// current animation's name and the skeleton's tint; nothing is drawn or animated.
using UnityEngine;

namespace Spine
{
    public class Skeleton
    {
        public float R = 1;
        public float G = 1;
        public float B = 1;
        public float A = 1;

        public void SetColor(Color color)
        {
            R = color.r;
            G = color.g;
            B = color.b;
            A = color.a;
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public Skeleton skeleton;

        public string AnimationName { get; set; }

        // The skeleton exists once the object has been activated.
        void Awake()
        {
            skeleton = new Skeleton();
        }
    }
}
