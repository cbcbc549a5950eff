// Stand-in for the Spine runtime's AnimationStateData, not the real SDK: only its AnimationPair key.
using System;
using System.Runtime.CompilerServices;

namespace Spine
{
    public class AnimationStateData
    {
        // Two animations; pairs are equal when both hold the same Animation objects.
        public struct AnimationPair : IEquatable<AnimationPair>
        {
            public readonly Animation a1;
            public readonly Animation a2;

            public AnimationPair(Animation a1, Animation a2)
            {
                this.a1 = a1;
                this.a2 = a2;
            }

            public bool Equals(AnimationPair other)
            {
                return ReferenceEquals(a1, other.a1) && ReferenceEquals(a2, other.a2);
            }

            public override bool Equals(object obj)
            {
                return obj is AnimationPair && Equals((AnimationPair)obj);
            }

            public override int GetHashCode()
            {
                return RuntimeHelpers.GetHashCode(a1) * 31 + RuntimeHelpers.GetHashCode(a2);
            }
        }
    }
}
