// Stand-in for the Spine runtime's Bone, not the real SDK: a name and a local position.
namespace Spine
{
    public class Bone
    {
        public readonly string Name;
        public float X;
        public float Y;

        public Bone(string name)
        {
            Name = name;
        }
    }
}
