// Stand-in for the Spine runtime's Skeleton, not the real SDK: a named list of bones and a flip flag.
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
        public readonly List<Bone> bones = new List<Bone>();
        public bool FlipX;

        // The first bone with that name, or null.
        public Bone FindBone(string boneName)
        {
            foreach (Bone bone in bones)
            {
                if (bone.Name == boneName)
                    return bone;
            }
            return null;
        }
    }
}
