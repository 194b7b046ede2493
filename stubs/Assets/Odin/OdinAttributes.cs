// Stand-in for Odin Inspector (Sirenix.OdinInspector): the inspector attributes the scripts carry; they do nothing.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class GUIColorAttribute : Attribute
    {
        /// <summary>
        /// The r, g and b arguments are dropped here. In Odin, GUIColor tints the member in the
        /// inspector.
        /// </summary>
        public GUIColorAttribute(float r, float g, float b)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class HideLabelAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class HorizontalGroupAttribute : Attribute
    {
        public HorizontalGroupAttribute(string group, float width)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class InlinePropertyAttribute : Attribute
    {
        public int LabelWidth;
    }

    [AttributeUsage(AttributeTargets.All)]
    public class ListDrawerSettingsAttribute : Attribute
    {
        public bool ShowIndexLabels;
        public bool ShowItemCount;
    }
}
