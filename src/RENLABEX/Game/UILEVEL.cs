using System;

namespace RENLABEX.Game
{
    /// <summary>
    /// Marks a ComponentLevel member with its queue level value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class UILEVEL : Attribute
    {
        public const int LOW = -1;
        public const int BASE = 0;
        public const int TOP = 100;

        public int nLevel;

        public UILEVEL(int _Level)
        {
            nLevel = _Level;
        }
    }
}
