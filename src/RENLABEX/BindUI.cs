/*
 * Immutable pairing of a UI kind with an integer id, compared by value through EqualsWith.
 */
using System;

namespace RENLABEX
{
    /// <summary>
    /// 和数据有绑定的UI定义
    /// </summary>
    public class BindUI
    {
        private E_UIForType _type;
        private int _id;

        public E_UIForType Type 
        {
            get { return _type; }
        }

        public int Id
        {
            get { return _id; }
        }

        public BindUI(E_UIForType type, int id)
        {
            _type = type;
            _id = id;
        }

        /// <summary>
        /// True only when both the id and the type match; other must not be null.
        /// </summary>
        public bool EqualsWith(BindUI other)
        {
            if (other._id == _id && other._type == _type)
                return true;
            return false;
        }
    }
}
