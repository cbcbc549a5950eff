// Stand-in for spine-unity's extension methods, not the real SDK: only Bone.SetPosition.
namespace Spine.Unity
{
    public static class SkeletonExtensions
    {
        // Sets the bone's local x and y; z is ignored.
        public static void SetPosition(this Bone bone, UnityEngine.Vector3 position)
        {
            bone.X = position.x;
            bone.Y = position.y;
        }
    }
}
