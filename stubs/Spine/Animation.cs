// Stand-in for the Spine runtime's Animation, not the real SDK: only its name (no timelines).
namespace Spine
{
    public class Animation
    {
        public readonly string Name;

        public Animation(string name)
        {
            Name = name;
        }
    }
}
