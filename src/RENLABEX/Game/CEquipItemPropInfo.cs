/*
 * Holds one equipment property: type, id, value, quality, refining count and random-roll data. It
 * can be built as a copy of another instance or from a server message, and the message path also
 * looks up the random-roll config by randId. The + and - operators combine the values of two
 * matching properties into a fresh clone. GetClone exposes the private Clone to other classes.
 */
using RENLABEX.Data;

namespace RENLABEX.Game
{
    public class CEquipItemPropInfo
    {
        /// <summary>
        /// 属性下标，0为基础属性，1为属性1，。。。以此类推
        /// </summary>
        public int nPropIndex = -1;
        public EEquipItemPropType eType;
        public int nPropId;
        public float fPropValue;
        public int nPropQuility;
        public int nPropRefining;                   //精炼属性
        /// <summary>
        /// Protected so that subclasses can copy it in their own clones. It is the key used to look
        /// up randData.
        /// </summary>
        protected int randId;
        public PropertyRndData randData;
        
        public bool RefiningRedPoint;
        
        public CEquipItemPropInfo()
        {
        }

        /// <summary>
        /// A null source leaves every field at its default. nPropIndex is never copied, so it stays
        /// -1.
        /// </summary>
        public CEquipItemPropInfo(CEquipItemPropInfo aPropInfo)
        {
            if (aPropInfo != null)
            {
                eType = aPropInfo.eType;
                nPropId = aPropInfo.nPropId;
                fPropValue = aPropInfo.fPropValue;
                nPropQuility = aPropInfo.nPropQuility;
                randId = aPropInfo.randId;
                randData = aPropInfo.randData;
                nPropRefining = aPropInfo.nPropRefining;
            }
        }

        public CEquipItemPropInfo(message.EquipItemPropInfo aPropInfo, int nBaseQuality = 0)
        {
            if (aPropInfo != null)
            {
                eType = (EEquipItemPropType)aPropInfo.propType;
                nPropId = aPropInfo.propId;
                fPropValue = aPropInfo.propValue;
                // A nonzero nBaseQuality overrides the message. Otherwise a message quality of 0
                // becomes 1. For example, base 0 with message 0 gives 1, and base 3 gives 3
                // whatever the message says.
                if(nBaseQuality == 0)
                    nPropQuility = aPropInfo.propQuility == 0 ? 1 : aPropInfo.propQuility;
                else
                    nPropQuility = nBaseQuality;
                randId = aPropInfo.randId;
                LiteExtra.AData<RENLABEX.Data.PropertyRndData>.Dict.TryGetValue(randId, out randData);
                nPropRefining = aPropInfo.refiningTimes;
            }
        }
        
        /// <summary>
        /// Returns aInfo1 itself when either side is null or the type or id differ. Otherwise it
        /// returns a clone holding the difference, so 12 - 5 gives 7 and both operands stay
        /// unchanged.
        /// </summary>
        public static CEquipItemPropInfo operator -(CEquipItemPropInfo aInfo1, CEquipItemPropInfo aInfo2)
        {
            if(aInfo1 == null || aInfo2 == null || aInfo1.eType != aInfo2.eType || aInfo1.nPropId != aInfo2.nPropId)
                return aInfo1;
            CEquipItemPropInfo aNow = aInfo1.Clone();
            aNow.fPropValue = aInfo1.fPropValue - aInfo2.fPropValue;
            return aNow;
        }
        
        public static CEquipItemPropInfo operator +(CEquipItemPropInfo aInfo1, CEquipItemPropInfo aInfo2)
        {
            if (aInfo1 == null || aInfo2 == null || aInfo1.eType != aInfo2.eType || aInfo1.nPropId != aInfo2.nPropId)
                return aInfo1;
            CEquipItemPropInfo aNow = aInfo1.Clone();
            aNow.fPropValue = aInfo1.fPropValue + aInfo2.fPropValue;
            return aNow;
        }

        public override string ToString()
        {
            return fPropValue.ToString();
        }

        private CEquipItemPropInfo Clone()
        {
            return new CEquipItemPropInfo()
            {
                nPropIndex = nPropIndex,
                eType = eType,
                nPropId = nPropId,
                fPropValue = fPropValue,
                randId = randId,
                randData = randData,
                nPropRefining = nPropRefining
            };
        }

        public CEquipItemPropInfo GetClone()
        {
            return Clone();
        }
        
    }
}
