// Stand-in for UnityEngine's inspector attributes (no effect here).
using System;

namespace UnityEngine
{
    public class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
    /// <summary>
    /// Only the two-count constructor; Unity's also has a parameterless one.
    /// </summary>
    public class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute(int minLines, int maxLines) { } }
    public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
}
