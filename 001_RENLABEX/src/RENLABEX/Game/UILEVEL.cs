namespace RENLABEX.Game
{
    using System;

    /// <summary>
    /// Marks a ComponentLevel member with its queue level.
    /// </summary>
    public class UILEVEL : System.Attribute
    {
        public const ComponentLevel LOW = ComponentLevel.Low;
        public const ComponentLevel BASE = ComponentLevel.Base;
        public const ComponentLevel TOP = ComponentLevel.Top;

        public ComponentLevel Level { get; private set; }

        public UILEVEL(ComponentLevel eLevel)
        {
            Level = eLevel;
        }
    }
}
