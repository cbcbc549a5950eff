// Stand-in for spine-unity's SpineBone inspector attribute, not the real SDK: it only records the
// field that holds the skeleton.
using System;

namespace Spine.Unity
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineBoneAttribute : Attribute
    {
        public readonly string dataField;

        public SpineBoneAttribute(string dataField = "")
        {
            this.dataField = dataField;
        }
    }
}
