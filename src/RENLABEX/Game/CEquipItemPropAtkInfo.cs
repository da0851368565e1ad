/*
 * Extends an equipment property with a min~max range. The + and - operators combine two properties
 * of matching type and id into a new copy, field by field. ToFormatString prints a single value,
 * or a min~max range when a range index is set. Clone builds the result so that neither operand is
 * changed.
 */
using LiteExtra;

namespace RENLABEX.Game
{
    public class CEquipItemPropAtkInfo : CEquipItemPropInfo
    {
        public float fPropValueMax;                                                             
        public float fPropValueMin;
        public int nPropValueMaxIndex = -1;                                                     //可能包含的最大值属性
        public int nPropValueMinIndex = -1;                                                     //可能包含的最小值属性

        public CEquipItemPropAtkInfo():base()
        {
        }

        public CEquipItemPropAtkInfo(CEquipItemPropInfo aPropInfo) : base(aPropInfo)
        {

        }

        public CEquipItemPropAtkInfo(message.EquipItemPropInfo aPropInfo) : base(aPropInfo)
        {
        }

        /// <summary>
        /// Returns true when either bound is larger than the plain value. With both bounds at their
        /// default 0 and a positive fPropValue it returns false.
        /// </summary>
        public bool HaveMaxValueOrMinValue()
        {
            if (fPropValueMax > fPropValue || fPropValueMin > fPropValue)
                return true;
            return false;
        }
        /// <summary>
        /// A null operand, or a different type or id, returns aInfo1 itself rather than a copy.
        /// Otherwise value, min and max are subtracted separately, so (10, 5~15) minus (4, 2~6)
        /// gives (6, 3~9).
        /// </summary>
        public static CEquipItemPropAtkInfo operator -(CEquipItemPropAtkInfo aInfo1, CEquipItemPropAtkInfo aInfo2)
        {
            if (aInfo1 == null || aInfo2 == null || aInfo1.eType != aInfo2.eType || aInfo1.nPropId != aInfo2.nPropId)
                return aInfo1;
            CEquipItemPropAtkInfo aNow = aInfo1.Clone();
            aNow.fPropValue = aInfo1.fPropValue - aInfo2.fPropValue;
            aNow.fPropValueMin = aInfo1.fPropValueMin - aInfo2.fPropValueMin;
            aNow.fPropValueMax = aInfo1.fPropValueMax - aInfo2.fPropValueMax;
            return aNow;
        }
        /// <summary>
        /// Uses the same guard as subtraction. The range indexes and every other copied field come
        /// from aInfo1 only.
        /// </summary>
        public static CEquipItemPropAtkInfo operator +(CEquipItemPropAtkInfo aInfo1, CEquipItemPropAtkInfo aInfo2)
        {
            if (aInfo1 == null || aInfo2 == null || aInfo1.eType != aInfo2.eType || aInfo1.nPropId != aInfo2.nPropId)
                return aInfo1;
            CEquipItemPropAtkInfo aNow = aInfo1.Clone();
            aNow.fPropValue = aInfo1.fPropValue + aInfo2.fPropValue;
            aNow.fPropValueMin = aInfo1.fPropValueMin + aInfo2.fPropValueMin;
            aNow.fPropValueMax = aInfo1.fPropValueMax + aInfo2.fPropValueMax;
            return aNow;
        }
        public override string ToString()
        {
            return ToFormatString("");
        }

        public string ToFormatString(string strAdd)
        {
            // Either index at 0 or above switches to range form. The prefix is repeated before
            // each bound, so strAdd "+" with bounds 5 and 15 prints "+5~+15".
            if(nPropValueMaxIndex >= 0 || nPropValueMinIndex >= 0)
                return string.Format("{0}{1}~{0}{2}", strAdd, fPropValueMin ,fPropValueMax);
            return string.Format("{0}{1}", strAdd, fPropValue);
        }

        private CEquipItemPropAtkInfo Clone()
        {
            return new CEquipItemPropAtkInfo()
            {
                nPropIndex = nPropIndex,
                eType = eType,
                nPropId = nPropId,
                fPropValue = fPropValue,

                fPropValueMax = fPropValueMax,
                fPropValueMin = fPropValueMin, 
                nPropValueMaxIndex = nPropValueMaxIndex,
                nPropValueMinIndex = nPropValueMinIndex,
                randId = randId,
                randData = randData,
                nPropRefining = nPropRefining
            };
        }
    }
}
