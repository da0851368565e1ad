/*
 * Converts an int or long cell to EValueType after passing it through LiteMath.Clamp with bounds 0
 * and 2. Any other input type yields null.
 */
using System;

namespace RENLABEX.Data
{
    public class ValueTypeConvertProperty : LiteExtra.ADataAttribute.AConvertProperty
    {
        public override void To(object _Val, out object _Obj)
        {
            _Obj = null;
            if(!(_Val is long) && !(_Val is int))
            {
                return;
            }
            _Obj = (EValueType)LiteCommon.LiteMath.Clamp(Convert.ToInt32(_Val), (0), (2));
             
        }
    }
}
