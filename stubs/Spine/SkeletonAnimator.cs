// Stand-in for Spine's skeleton renderer: nothing is drawn, the skeleton keeps the name of the
// skin it was given.
using UnityEngine;

namespace Spine
{
    public class Skeleton
    {
        public string Skin { get; private set; } = "default";
        public void SetSkin(string skinName) => Skin = skinName;
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimator : MonoBehaviour
    {
        public Skeleton skeleton = new Skeleton();
    }
}
