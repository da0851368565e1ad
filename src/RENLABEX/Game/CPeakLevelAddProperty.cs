/*
 * Holds the peak-level point allocation state built from server messages: the remaining points, a
 * reset flag, the allocated properties and a list of secondary properties. The constructor and
 * both message overloads of SetUp pass their data to the list overload of SetUp and to
 * SetUpSecondaryProperty. The list overload merges allocated properties by id, while
 * SetUpSecondaryProperty rebuilds the secondary list from scratch. Both lists end up in ascending
 * property-id order through SortProperty.
 */
using System.Collections.Generic;

namespace RENLABEX.Game
{
    /// <summary>
    /// 巅峰等级加点
    /// </summary>
    public class CPeakLevelAddProperty
    {

        /// <summary>
        /// Delegates to SetUp, so both lists exist as soon as construction finishes.
        /// </summary>
        public CPeakLevelAddProperty(message.SSendPeakProintInfoMsg1504 info)
        {
            SetUp(info);
        }
        /// <summary>
        /// Set only from the isReseted field of a full info message.
        /// </summary>
        public bool FirstReset
        {
            get
            {
                return bFirstReset;
            }
        }

        public bool BSendMessage { get; set; }

        public int ResiduePoint
        {
            get
            {
                return nResiduePoint;
            }
        }

        public List<CPropertyInfo> PropertyInfoList
        {
            get
            {
                return ltPropertyInfo;
            }
        }

        public List<CPropertyInfo> SecondaryPropertyInfoList
        {
            get
            {
                return m_ltSecondaryProperty;
            }
        }
        public void SetUp(message.SSendPeakProintInfoMsg1504 info)
        {
            // The server sends the flag as an integer, and only 1 counts as reset.
            bFirstReset = info.isReseted == 1;
            nResiduePoint = info.residuePoint;
            SetUp(info.peakPoint);
            SetUpSecondaryProperty(info.secPropInfo);
        }

        /// <summary>
        /// Unlike the info overload, the add-point result carries no reset flag, so FirstReset
        /// keeps its last value.
        /// </summary>
        public void SetUp(message.SAddPeakPointResultMsg1506 msg)
        {
            nResiduePoint = msg.residuePoint;
            SetUp(msg.peakPoint);
            SetUpSecondaryProperty(msg.secPropInfo);
        }

        /// <summary>
        /// 保存二级属性
        /// </summary>
        /// <param name="_ltSecondaryProperty"></param>
        public void SetUpSecondaryProperty(
            List<message.PropPainFloatMsg> _ltSecondaryProperty)
        {
            if (m_ltSecondaryProperty == null)
                m_ltSecondaryProperty = new List<CPropertyInfo>();
            // Clearing drops every secondary entry the new message omits, unlike the merge done
            // for the allocated properties.
            m_ltSecondaryProperty.Clear();
            for (int i = 0; i < _ltSecondaryProperty.Count; i++)
            {
                m_ltSecondaryProperty.Add(new CPropertyInfo(
                    _ltSecondaryProperty[i].key,
                    _ltSecondaryProperty[i].value));
            }

            // 按照属性ID进行排序
            m_ltSecondaryProperty.Sort(SortProperty);
        }

        /// <summary>
        /// Ascending comparison by id, with equal ids comparing as 0; List.Sort is not stable, so
        /// the relative order of entries with equal ids may change.
        /// </summary>
        private int SortProperty(CPropertyInfo x, CPropertyInfo y)
        {
            if (x.nPropertyId < y.nPropertyId)
            {
                return -1;
            }
            else if (y.nPropertyId < x.nPropertyId)
            {
                return 1;
            }

            return 0;
        }
        /// <summary>
        /// 设置巅峰属性加点
        /// </summary>
        public void SetUp(List<message.PropPairMsg> ltProp)
        {
            // Created on first use and then updated in place, so the list returned by
            // PropertyInfoList stays the same instance across updates.
            if (ltPropertyInfo == null)
            {
                ltPropertyInfo = new List<CPropertyInfo>();
            }

            message.PropPairMsg prop = null;
            CPropertyInfo info = null;
            int nIndex = 0;
            bool addNew = false;
            for (int i = 0; i < ltProp.Count; ++i)
            {
                prop = ltProp[i];

                // find if we already have this property.
                nIndex = -1;
                // Linear search by id: an id already present gets the new value, and entries the
                // message omits keep their old values rather than being removed.
                for (int p = 0; p < ltPropertyInfo.Count; p++)
                {
                    if (ltPropertyInfo[p].nPropertyId == prop.propId)
                    {
                        ltPropertyInfo[p].fPropertyValue = prop.propVal;
                        nIndex = p;
                        break;
                    }
                }

                if (nIndex == -1)
                {
                    info = new CPropertyInfo(prop);
                    ltPropertyInfo.Add(info);
                    addNew = true;
                }
            }

            // 按照属性ID进行排序
            if (addNew)
            {
                // The sort runs only when an entry was appended, because changing values never
                // affects the id order. Example: existing ids 1 and 3 with incoming 3 and 2 update
                // 3, append 2, and the sort gives 1, 2, 3.
                ltPropertyInfo.Sort(SortProperty);
            }
        }

        private bool bFirstReset = false;
        private int nResiduePoint = 0;

        private List<CPropertyInfo> ltPropertyInfo;
        private List<CPropertyInfo> m_ltSecondaryProperty;
    }
}
