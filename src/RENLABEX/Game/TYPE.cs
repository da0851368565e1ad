using System;

namespace RENLABEX.Game
{
    /// <summary>
    /// Ties a ComponentType member to its component class, with an optional number and queue level.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class TYPE : Attribute
    {
        public Type aType;
        public int nIndex;
        public ComponentLevel eLevel;

        public TYPE(Type _Type, int _Index = 0, ComponentLevel _Level = ComponentLevel.Base)
        {
            aType = _Type;
            nIndex = _Index;
            eLevel = _Level;
        }
    }
}
