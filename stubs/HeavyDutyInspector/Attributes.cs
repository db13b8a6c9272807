// Stand-in for the HeavyDutyInspector editor plug-in: the attributes and enums that the game names.
// They only decorate the inspector, so they carry no behaviour.
using System;

namespace HeavyDutyInspector
{
    public enum CommentType
    {
        None,
        Info
    }

    public enum Style
    {
        Line
    }

    public enum Alignment
    {
        Center
    }

    public enum ColorEnum
    {
        White,
        Red
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class CommentAttribute : Attribute
    {
        public CommentAttribute(string comment, CommentType messageType = CommentType.None) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class ComplexHeaderAttribute : Attribute
    {
        public ComplexHeaderAttribute(string text, Style style, Alignment textAlignment = Alignment.Center,
            ColorEnum textColor = ColorEnum.White, ColorEnum backgroundColor = ColorEnum.White) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class ReorderableListAttribute : Attribute { }
}
