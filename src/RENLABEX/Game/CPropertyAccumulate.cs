/*
 * Stores a role's property values on the client, keyed by property type, and overwrites them from
 * server property pairs through SetupPropertyList. Values are only written or overwritten here,
 * never removed.
 */
using message;
using System.Collections.Generic;
using RENLABEX.Net;
using LiteCommon;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Game
{
    /// <summary>
    /// 角色属性Buffr属性提供
    /// </summary>
    public class CPropertyAccumulate 
    {

        MELRATRADictionary<CPropertyFightMechanism.TPropertyType, float> m_dicProperty = new MELRATRADictionary<CPropertyFightMechanism.TPropertyType,float>(null);
        
        /// <summary>
        /// 属性存储：属性Id-属性值，不存储buff属性
        /// </summary>
        /// <value>The dic property.</value>
        public MELRATRADictionary<CPropertyFightMechanism.TPropertyType, float> dicProperty
        {
            get { return m_dicProperty; }
        }

        public int AccumulateType
        {
            get;
            set;
        }
        /// <summary>
        /// 在数据更改时使用。直接刷新客户端本地存储的角色属性数据。
        /// </summary>
        /// <param name="ltProps"></param>
        public void SetupPropertyList(IList<PropPairMsg> ltProps)
        {
            for (int i = 0; i < ltProps.Count; ++i)
			{
                // A property id that appears again, in this call or a later one, overwrites the
                // earlier value. Ids absent from the list keep their old value. A null list throws
                // on Count.
                m_dicProperty[(CPropertyFightMechanism.TPropertyType)ltProps[i].propId] = ltProps[i].propVal;

			}
        }
    }
}
