// Stand-in for spine-unity's AnimationReferenceAsset, not the real SDK: an asset holding one Animation.
namespace Spine.Unity
{
    public class AnimationReferenceAsset : UnityEngine.ScriptableObject
    {
        // Set by whoever builds the asset.
        public Animation animation;

        public Animation Animation
        {
            get { return animation; }
        }
    }
}
