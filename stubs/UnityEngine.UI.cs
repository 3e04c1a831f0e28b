// Stand-in for Unity's UI module (UnityEngine.UI): the two widgets the scripts read and write.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    /// <summary>The value is kept within minValue..maxValue; maxValue is 1 unless set, as in Unity.</summary>
    public class Slider : Component
    {
        float current;
        public float minValue;
        public float maxValue = 1f;

        public float value
        {
            get { return current; }
            set { current = Math.Clamp(value, minValue, maxValue); }
        }
    }
}
