/*
 * Pairs a property id with a value and looks up the property's template from the PropertyData
 * table on first access, caching it once found. GetPropertyFight multiplies a value by the
 * template's factor for the current role's career to give that property's combat power.
 */
using RENLABEX.Data;

namespace RENLABEX.Game
{
    /// <summary>
    /// 角色属性结点模板
    /// </summary>
    public class CPropertyInfo
    {
        /// <summary>
        /// 初始化属性信息
        /// </summary>
        /// <param name="_nPropertyId">属性id</param>
        /// <param name="_fValue">属性值</param>
        public CPropertyInfo(int _nPropertyId, float _fValue)
        {
            nPropertyId = _nPropertyId;
            fPropertyValue = _fValue;
        }

        public CPropertyInfo(message.PropPairMsg aInfo)
        {
            nPropertyId = aInfo.propId;
            fPropertyValue = aInfo.propVal;
        }

        /// <summary>
        /// 属性id
        /// </summary>
        public int nPropertyId { get; private set; }

        /// <summary>
        /// 属性值
        /// </summary>
        public float fPropertyValue { get; set; }

        /// <summary>
        /// 该属性的模板信息
        /// </summary>
        public PropertyData Template
        {
            get
            {
                if (aData == null)
                {
                    // TryGetValue leaves aData null when the id is absent, so a missing template
                    // is looked up again on every access.
                    LiteExtra.AData<RENLABEX.Data.PropertyData>.Dict.TryGetValue(nPropertyId, out aData);
                }
                return aData;
            }
        }

        /// <summary>
        /// 计算这个属性带来的战力
        /// </summary>
        public float GetPropertyFight(float fValue = -0.0001f)
        {
            // A property without a template contributes no combat power.
            if (Template == null)
            {
                return 0f;
            }

            // The default -0.0001f marks that no value was passed; passing exactly that number
            // also falls back to the stored value. Example: with a stored value of 50 and a career
            // factor of 2, no argument gives 100 and an argument of 10 gives 20.
            if (fValue == -0.0001f)
            {
                fValue = fPropertyValue;
            }

            return fValue * Template.GetValueByCareer(CGameMaster.Instance.MoudlePlay.RoleInfo.CareerType);
        }

        private PropertyData aData;
    }
}
