/*
 * Maps one effect entry to three SourceData ids, one per quality tier, and returns the resource
 * path for the tier the device settings choose. Each tier getter falls back to a lower tier when
 * its own id is zero or negative, then looks the chosen id up in SourceData.Dict. GetSourcePath
 * picks the getter from PerformanceDeviceManager's setting, either the one for the local player or
 * the one for others.
 */
using LiteCommon;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using RENLABEX.Engine;

namespace RENLABEX.Data
{
    [CSVData("source_interm")]
    public class SourceIntermData : AData<SourceIntermData>
    {
        [ParamProperty("sourcedata_high")]
        public int m_SourceDataHigh;

        [ParamProperty("sourcedata_medium")]
        public int m_SourceDataMiddle;

        [ParamProperty("sourcedata_low")]
        public int m_SourceDataLow;

        public string mSourceDataHigh
        {
            get
            {
                // The fallback tests only id > 0, not whether the row exists. With high 0, medium
                // 12 and low 7, id 12 is used; but high 5 with no row 5 returns "" without trying
                // medium.
                int nSourceDataId = m_SourceDataHigh > 0 ? m_SourceDataHigh : (m_SourceDataMiddle > 0 ? m_SourceDataMiddle : m_SourceDataLow);

                SourceData aData = null;

				if (SourceData.Dict.TryGetValue(nSourceDataId, out aData))
				{
					return aData.SourcePath;
				}
				return "";
			}
        }

        public string mSourceDataMiddle
        {
            get
            {
                int nSourceDataId = m_SourceDataMiddle > 0 ? m_SourceDataMiddle : m_SourceDataLow;

                SourceData aData = null;

				if (SourceData.Dict.TryGetValue(nSourceDataId, out aData))
				{
					return aData.SourcePath;
				}
				return "";
			}
        }

        public string mSourceDataLow
        {
            get
            {
                SourceData aData = null;

				if (SourceData.Dict.TryGetValue(m_SourceDataLow, out aData))
				{
					return aData.SourcePath;
				}
				return "";
			}
        }

        /// <summary>
        /// 根据特效等级获取资源路径
        /// </summary>
        /// <returns>The source path.</returns>
        public string GetSourcePath(bool bSelf)
        {
            E_ResourceType eType = E_ResourceType.Low;
            //获取自己的特效等级
            if (bSelf)
            {
                eType = PerformanceDeviceManager.GetInstance().AccuracyData.ResourceEffctSelf;
            }
            //获取别人的特效等级
            else
            {
                eType = PerformanceDeviceManager.GetInstance().AccuracyData.ResourceEffctAnother;
            }

            if (E_ResourceType.Low == eType)
            {
                return mSourceDataLow;
            }
            if (E_ResourceType.Middle == eType)
            {
                return mSourceDataMiddle;
            }
            if (E_ResourceType.High == eType)
            {
                return mSourceDataHigh;
            }
            // Any tier value other than Low, Middle or High returns null, unlike the getters,
            // which return "" for a missing row.
            return null;
        }
    }
}
