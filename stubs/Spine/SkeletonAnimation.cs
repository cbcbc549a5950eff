// Stand-in for spine-unity's SkeletonAnimation component, not the real SDK: it only holds the Skeleton.
namespace Spine.Unity
{
    public class SkeletonAnimation : UnityEngine.MonoBehaviour
    {
        public Skeleton Skeleton = new Skeleton();
    }
}
