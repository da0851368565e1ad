/*
 * Builds a display view of one antique from a server message. Each nonzero id in the message is
 * resolved against its config table into a data row, while rarity, price, integrity, owned count
 * and base value are copied as plain numbers. Age and dynasty are derived from the exact year row
 * rather than read from the message, and the fake dynasty, age and year bounds are resolved on
 * their own. The two percent properties turn integrity and accuracy into rounded whole-number
 * strings for display.
 */
using message;
using LiteCommon;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    public class CAntiqueVisibleInfo
    {
        public int nAntiquePriceValue
        {
            get { return m_nAntiquePriceValue; }
            set { m_nAntiquePriceValue = value; }
        }

        /// <summary>
        /// Integrity above 0 but below 0.01 is raised to 0.01, so any nonzero value shows at least
        /// 1%, then rounded to the nearest percent. Example: 0.004 becomes 0.01, (int)(1 + 0.5) =
        /// 1, "1%"; 0.456 gives (int)(45.6 + 0.5) = 46, "46%"; 0 stays "0%".
        /// </summary>
        public string IntegrityByPercent
        {
            get
            {
                float fIntegrity = m_fIntegrity;

                if (fIntegrity > 0)
                {
                    fIntegrity = (fIntegrity > 0.01f) ? fIntegrity : (0.01f);
                }

                fIntegrity = (int)(fIntegrity * 100 + 0.5f);

                return fIntegrity + "%";
            }
        }
        /// <summary>
        /// Rounded to the nearest whole percent and then capped at 99, so it never reads 100%.
        /// Example: 0.997 gives (int)(99.7 + 0.5) = 100, capped to "99%".
        /// </summary>
        public string AccuracyByPercent
        {
            get
            {
                float fAccuracy = m_fAccuracy;
                fAccuracy = (int)(fAccuracy * 100 + 0.5f);
                fAccuracy = (fAccuracy > 99f) ? 99f : fAccuracy;

                return fAccuracy + "%";
            }
        }

        public AntiqueTypeData m_nType = null;                      //类型
        public AntiqueCategoryData m_nCategory = null;              //器型
        public AntiqueProducerData m_nProducer = null;              //产地
        public AntiqueTextureData m_nTexture = null;                //材质
        public AntiqueStyleData m_nStyle = null;                    //款式
        public AntiqueDynastyData m_nDynasty = null;                //朝代
        public AntiqueAgeData m_nAge = null;                        //年号
        public AntiqueYearsData m_nMinYears = null;                 //公元最小年份
        public AntiqueYearsData m_nMaxYears = null;                 //公元最大年
        public AntiqueYearsData m_nYears = null;                    //确切公元
        public AntiqueSetData m_nGroup = null;                      //一套
        public int m_nCollectionLevel;                              //套装等级
        public int m_nAuthenticateycount;                           //鉴定次数
        public float m_fAccuracy;                                   // 时代准确度
        public float m_fIntegrity;                                  // 完整度
        public int m_nCurrWorldHaveNum;                             // 已拥有的包括未出现过的
        public int m_nRepairCount;                                  //剩余修补次数
        public int m_nRarityId;                                     //当前稀缺度Id（名品0 极品1 珍品2 精品3 普品4）
        private int m_nAntiquePriceValue;
        public float m_nCurBaseValue;

        public AntiqueAgeData m_FakeAge = null;                     // 假年号
        public AntiqueYearsData m_nFakeMinYears = null;             // 假公元最小年份
        public AntiqueYearsData m_nFakeMaxYears = null;             // 假公元最大年
        public AntiqueDynastyData m_nFakeDynasty = null;            // 假朝代

        public CAntiqueVisibleInfo(AntiqueVisibleInfo info,AntiqueBaseData antiqueData)
        {
            // A null message leaves every row null and every number 0.
            if (info == null)
            {
                return;
            }

            // Each lookup runs only for a nonzero id; both id 0 and an id absent from its table
            // leave the field null.
            if (info.type != 0 && AData<AntiqueTypeData>.Dict.ContainsKey(info.type))
            {
                m_nType = AData<AntiqueTypeData>.Dict[info.type];
            }
            if (info.category != 0 && AData<AntiqueCategoryData>.Dict.ContainsKey(info.category))
            {
                m_nCategory = AData<AntiqueCategoryData>.Dict[info.category];
            }
            if (info.texture != 0 && AData<AntiqueTextureData>.Dict.ContainsKey(info.texture))
            {
                m_nTexture = AData<AntiqueTextureData>.Dict[info.texture];
            }
            if (info.style != 0 && AData<AntiqueStyleData>.Dict.ContainsKey(info.style))
            {
                m_nStyle = AData<AntiqueStyleData>.Dict[info.style];
            }
            if (info.minYears != 0 && AData<AntiqueYearsData>.Dict.ContainsKey(info.minYears))
            {
                m_nMinYears = AData<AntiqueYearsData>.Dict[info.minYears];
            }
            if (info.maxYears != 0 && AData<AntiqueYearsData>.Dict.ContainsKey(info.maxYears))
            {
                m_nMaxYears = AData<AntiqueYearsData>.Dict[info.maxYears];
            }
            if (info.years != 0 && AData<AntiqueYearsData>.Dict.ContainsKey(info.years))
            {
                m_nYears = AData<AntiqueYearsData>.Dict[info.years];
            }
            // Age comes from the exact year row's belong_age and dynasty from that age's
            // belong_dynasty, so without an exact year both stay null whatever else the message
            // holds.
            if (m_nYears != null)
            {
                if (AData<AntiqueAgeData>.Dict.ContainsKey(m_nYears.belong_age))
                {
                    m_nAge = AData<AntiqueAgeData>.Dict[m_nYears.belong_age];

                }
                if (m_nAge != null && AData<AntiqueDynastyData>.Dict.ContainsKey(m_nAge.belong_dynasty))
                {
                    m_nDynasty = AData<AntiqueDynastyData>.Dict[m_nAge.belong_dynasty];
                }
            }

            // Like the lookups above, an id missing from its table leaves the field null.
            if (info.producer != 0 && AData<AntiqueProducerData>.Dict.ContainsKey(info.producer))
            {
                m_nProducer = AData<AntiqueProducerData>.Dict[info.producer];
            }
            // The fake fields use their own ids from the message and are not chained through a
            // year row.
            if (info.fakeDynasty != 0 && AData<AntiqueDynastyData>.Dict.ContainsKey(info.fakeDynasty))
            {
                m_nFakeDynasty = AData<AntiqueDynastyData>.Dict[info.fakeDynasty];
            }
            if (info.fakeAge != 0 && AData<AntiqueAgeData>.Dict.ContainsKey(info.fakeAge))
            {
                m_FakeAge = AData<AntiqueAgeData>.Dict[info.fakeAge];
            }
            if (info.fakeMinYears != 0 && AData<AntiqueYearsData>.Dict.ContainsKey(info.fakeMinYears))
            {
                m_nFakeMinYears = AData<AntiqueYearsData>.Dict[info.fakeMinYears];
            }
            if (info.fakeMaxYears != 0 && AData<AntiqueYearsData>.Dict.ContainsKey(info.fakeMaxYears))
            {
                m_nFakeMaxYears = AData<AntiqueYearsData>.Dict[info.fakeMaxYears];
            }
            
            // The rarity id takes the message's valuable field; per the field comment, 0 is the
            // highest grade and 4 the lowest.
            m_nRarityId = info.valuable;
            m_nAntiquePriceValue = info.value;
            m_fIntegrity = info.integrity;
            m_nCurrWorldHaveNum = info.currNum;
            m_nCurBaseValue = info.currBaseValue;
            // Accuracy is the age's time divided by the span from minimum to maximum year, and
            // stays 0 unless the age and both bounds resolved. Example: time 20 with years 1700
            // and 1740 gives 20 / 40 = 0.5, shown as "50%".
            if (m_nAge != null && m_nMaxYears != null && m_nMinYears != null)
            {
                m_fAccuracy = ((float)(m_nAge.time)) / ((float)(m_nMaxYears.year_int - m_nMinYears.year_int));
            }
        }

        /// <summary>
        /// Sets only the current base value; m_fIntegrity and the integrity text are unchanged.
        /// </summary>
        public void SetIntegrity(float nBaseValue)
        {
            m_nCurBaseValue = nBaseValue;
        }
    }
}
