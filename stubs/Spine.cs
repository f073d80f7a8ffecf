// Stand-in for the Spine animation runtime (Spine.Unity): it renders nothing and only keeps the
// name of the animation the scripts ask for.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public string AnimationName;
    }
}
