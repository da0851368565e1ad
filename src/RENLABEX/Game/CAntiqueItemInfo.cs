/*
 * Wraps an antique item received from the server as an inventory item, copying its ids,
 * real-or-fake flag and float money, and building the visible info and visible degree objects from
 * the message. Base data is looked up lazily through para4 of the model data and cached, and the
 * display name is composed from whichever visible attributes are known. Later messages change the
 * held objects through the update methods rather than by replacing them. Two items are equal when
 * their antique ids match. A completion value is turned into text by bucketing it against the
 * configured completion thresholds.
 */
using message;
using RENLABEX.Data;
using LiteCommon;
using RENLABEX.UI;
using LiteNet;
using LiteExtra;

namespace RENLABEX.Game
{
    public class CAntiqueItemInfo : CItemBaseInfo
    {
        private string m_strKeyAntiqueId;                                   // 用于方便相等比较
        private int m_nAntiqueDataId;                                       // 古董基础数据
        private AntiqueBaseData m_AntiqueBaseData;                          // 古董相关数据配置信息
        private CAntiqueVisibleInfo m_VisibleInfo;                          // 完整的信息
        private AntiqueItemInfo m_aMessageAntiqueItemInfo;                  // 古董信息
        private CAntiqueVisibleDegress m_aAntiqueVisibleDegress = null;     // 可视度信息
        /// <summary>
        /// Starts as the message's floatMoney and is replaced only through
        /// UpdateAntiqueChangePrice.
        /// </summary>
        private float m_nAntiqueChangeMoney;
        public float nAntiqueChangeMoney
        {
            get { return m_nAntiqueChangeMoney; }
        }

        public bool bAuthenticate
        {
            get
            {
                // Only a complete state of exactly 0 counts; any other state, or no degree info at
                // all, reads as false.
                if (VislbleDegressInfo != null && VislbleDegressInfo.nComplateState == 0)
                {
                    //已经鉴定告知鉴定师名字
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Collection opens once the role passes the level check against para7 of the model data.
        /// </summary>
        public bool bIsOpenCollect
        {
            get
            {
                if (aModelData != null)
                {
                    if (CGameMaster.Instance.MoudlePlay.RoleInfo.ComparisonLevel(aModelData.para7))
                    {
                        return true;
                    }

                }

                return false;

            }
        }

        public int nAntiqueStageLevel
        {
            get
            {
                if (aModelData != null)
                {
                    return aModelData.para5;
                }

                // 100 is used as the stage level when there is no model data.
                return 100;

            }
        }
        /// <summary>
        /// The constructor overwrites this with the message's realOrFake, so -1 is only the value
        /// before construction finishes.
        /// </summary>
        private int m_nRealOrFake = -1;

        /// <summary>
        /// m_AntiqueBaseData is still null here, so the visible info receives null for its base
        /// data.
        /// </summary>
        public CAntiqueItemInfo(AntiqueItemInfo info)
            : base(info.itemModelId, (info.isbind == 1) ? true : false, info.itemType, info.subType, info.quality, 0)
        {

            m_aMessageAntiqueItemInfo = info;
            // Each antique is a single item, so the count is fixed at 1 rather than taken from the
            // message.
            nCount = 1;
            // Uid and key both come from antiqueId, so base-class uid lookups and IsSame compare
            // the same value.
            strUid = info.antiqueId;
            m_strKeyAntiqueId = info.antiqueId;

            m_nRealOrFake = info.realOrFake;

            m_nAntiqueChangeMoney = info.floatMoney;
            m_VisibleInfo = new CAntiqueVisibleInfo(info.visibleInfo,m_AntiqueBaseData);
            // The degree object is always created, even from a null degree, so
            // UpdateAntiqueVisibleInfo calls it without a null check.
            m_aAntiqueVisibleDegress = new CAntiqueVisibleDegress(info.degree);
        }

        /// <summary>
        /// 古董同步信息
        /// </summary>
        public AntiqueItemInfo MessageAntiqueItemInfo
        {
            get { return m_aMessageAntiqueItemInfo; }
        }

        /// <summary>
        /// 古董KeyGuid
        /// </summary>
        public string KeyAntiqueId
        {
            get { return m_strKeyAntiqueId; }
        }

        /// <summary>
        /// 古董数据ID
        /// </summary>
        public int AntiqueDataId
        {
            // Reads para4 on every access, and throws if aModelData is null.
            get
            {
                m_nAntiqueDataId = aModelData.para4;

                return m_nAntiqueDataId;
            }
        }

        /// <summary>
        /// 古董数据实例
        /// </summary>
        public AntiqueBaseData AntiqueBaseData
        {
            get
            {
                // The result is cached only when the lookup succeeds; an id missing from the table
                // leaves it null and the lookup runs again on the next access.
                if (m_AntiqueBaseData == null)
                {
                    m_nAntiqueDataId = aModelData.para4;

                    if (AData<AntiqueBaseData>.Dict.ContainsKey(m_nAntiqueDataId))
                    {
                        m_AntiqueBaseData = AData<AntiqueBaseData>.Dict[m_nAntiqueDataId];
                    }
                }

                return m_AntiqueBaseData;
            }
        }

        /// <summary>
        /// 可视度信息
        /// </summary>
        public CAntiqueVisibleInfo VisibleInfo
        {
            get { return m_VisibleInfo; }
        }

        /// <summary>
        /// 可视度信息
        /// </summary>
        public CAntiqueVisibleDegress VislbleDegressInfo
        {
            get { return m_aAntiqueVisibleDegress; }
        }

        public override string GetName()
        {
            // The name is rebuilt on every call, so it follows any change to the visible info.
            return CreateAntiqueName();
        }

        public override ItemType GetItemType()
        {
            return ItemType.Antique;
        }

        /// <summary>
        /// 是否wei真的
        /// </summary>
        public int nRealOrFake
        {
            get { return m_nRealOrFake; }
        }

        /// <summary>
        /// Two antiques are the same when their antique ids match, even if they are different
        /// objects.
        /// </summary>
        public override bool IsSame(CItemBaseInfo aCheck)
        {
            // Reference equality is checked first so an item always matches itself without a cast.
            if (aCheck == (CItemBaseInfo)this)
            {
                return true;
            }

            if (aCheck == null || aCheck.GetItemType() != ItemType.Antique)
            {
                return false;
            }

            // This relies on every item reporting ItemType.Antique being a CAntiqueItemInfo.
            CAntiqueItemInfo info = (aCheck as CAntiqueItemInfo);

            return info.m_strKeyAntiqueId == this.m_strKeyAntiqueId;
        }

        //更新可视度信息
        public void UpdateAntiqueVisibleInfo(AntiqueVisibleDegree info,int nAntiquePrice, float nBasePrice)
        {
            // The degree is updated first; the price and base value change only when visible info
            // exists.
            m_aAntiqueVisibleDegress.UpdateVisibleDegress(info);

            if (m_VisibleInfo != null)
            {
                m_VisibleInfo.nAntiquePriceValue = nAntiquePrice;
                // This writes the same field that SetIntegrity writes, so the later call wins.
                m_VisibleInfo.m_nCurBaseValue = nBasePrice;
            }
        }

        public void UpdateAntiqueChangePrice(float changeMoney)
        {
            m_nAntiqueChangeMoney = changeMoney;
        }

        public void SetIntegrity(int nBaseValue)
        {
            if (m_VisibleInfo != null)
            {
                // The int argument is widened to float for the visible info method of the same
                // name.
                m_VisibleInfo.SetIntegrity(nBaseValue);
            }
        }

        // 根据信息，创建古董物品名字
        private string CreateAntiqueName()
        {
            /// 名称排序  朝代+年号+材质+款式+器型
            /// 已经鉴定不能显示
            /// 只知道古董类型

            string strName = "";
            // Reading the property runs the lazy base-data lookup, which needs aModelData.
            AntiqueBaseData Data = AntiqueBaseData;

            ///检测是否有名字字段
            if (Data != null && !string.IsNullOrEmpty(aModelData.name))
            {
                // A configured model name takes priority over the composed one, but only when base
                // data was found.
                strName = aModelData.name;
                return strName;

            }

            if (m_VisibleInfo != null)
            {
                // When only the type is known, the name is the type inserted into a format text;
                // when only the category is known, it is the category inserted into the same text.
                if (m_VisibleInfo.m_nCategory == null && m_VisibleInfo.m_nDynasty == null && m_VisibleInfo.m_nAge == null
                    && m_VisibleInfo.m_nTexture == null && m_VisibleInfo.m_nStyle == null)
                {
                    // If neither type nor its name is known, the empty string is returned.
                    if (m_VisibleInfo.m_nType != null && m_VisibleInfo.m_nType.name_id != null)
                    {
                        strName = string.Format(CTools.GetTextByStrID(90091274), m_VisibleInfo.m_nType.name_id);
                    }
                    return strName;
                }
                else if (m_VisibleInfo.m_nDynasty == null && m_VisibleInfo.m_nAge == null && m_VisibleInfo.m_nTexture == null && m_VisibleInfo.m_nStyle == null)
                {
                    // Category cannot be null here: the first branch already took the case where
                    // all five are null, and this branch requires the other four to be null.
                    if (m_VisibleInfo.m_nCategory.name_id != null)
                    {
                        strName = string.Format(CTools.GetTextByStrID(90091274), m_VisibleInfo.m_nCategory.name_id);
                    }
                    return strName;
                }

                // Parts are appended in the order dynasty, age, texture, style, then category or
                // type; the dynasty appends the Txt of its name_id while the others append name_id
                // itself.
                if (m_VisibleInfo.m_nDynasty != null && m_VisibleInfo.m_nDynasty.name_id != null)
                {
                    strName += m_VisibleInfo.m_nDynasty.name_id.Txt;
                }
                if (m_VisibleInfo.m_nAge != null && m_VisibleInfo.m_nAge.name_id != null)
                {
                    strName += m_VisibleInfo.m_nAge.name_id;
                }
                // These texture and style ids are left out of the composed name.
                if (m_VisibleInfo.m_nTexture != null && m_VisibleInfo.m_nTexture.name_id != null && m_VisibleInfo.m_nTexture.iId != 111 && m_VisibleInfo.m_nTexture.iId != 112)
                {
                    strName += m_VisibleInfo.m_nTexture.name_id;
                }
                if (m_VisibleInfo.m_nStyle != null && m_VisibleInfo.m_nStyle.name_id != null && m_VisibleInfo.m_nStyle.iId != 164 && m_VisibleInfo.m_nStyle.iId != 165)
                {
                    strName += m_VisibleInfo.m_nStyle.name_id;
                }
                if (m_VisibleInfo.m_nCategory != null && m_VisibleInfo.m_nCategory.name_id != null)
                {
                    strName += m_VisibleInfo.m_nCategory.name_id;
                }
                else if (m_VisibleInfo.m_nCategory == null && m_VisibleInfo.m_nType != null && m_VisibleInfo.m_nType.name_id != null)
                {
                    strName += m_VisibleInfo.m_nType.name_id;
                }
            }

            // With no visible info this is still the empty string.
            return strName;
        }

        /// <summary>
        /// 根据完整度输出完整度文字
        /// </summary>
        public string GetAntiqueCompletion(float nCompletionId)
        {
            // The thresholds are read in array order, so the config must list them in ascending
            // nCompletion.
            AntiqueCompletionType[] aConfigCltData = AntiqueConfigCltData.Get().ArrCompletionTypes;
            if (aConfigCltData == null || aConfigCltData.Length == 0)
            {
                return null;
            }

            // With thresholds 0.3, 0.6 and 0.9, a value of 0.2 or 0.3 gives the first entry's
            // text, 0.5 falls in (0.3, 0.6] and also gives entry 0, 0.7 gives entry 1, and 0.95
            // gives the last entry.
            if (nCompletionId <= aConfigCltData[0].nCompletion)
            {
                return CTools.GetTextByStrID(aConfigCltData[0].nCompletionValue);
            }

            if (nCompletionId > aConfigCltData[aConfigCltData.Length - 1].nCompletion)
            {
                return CTools.GetTextByStrID(aConfigCltData[aConfigCltData.Length - 1].nCompletionValue);
            }

            for (int i = 0; i < aConfigCltData.Length; i++)
            {
                if (i + 1 < aConfigCltData.Length)
                {
                    // Each interval is open below and closed above, so a value equal to a
                    // threshold belongs to the entry before it.
                    if (nCompletionId > aConfigCltData[i].nCompletion && nCompletionId <= aConfigCltData[i + 1].nCompletion)
                    {
                        return CTools.GetTextByStrID(aConfigCltData[i].nCompletionValue);
                    }
                }
                else
                {
                    if (nCompletionId > aConfigCltData[i].nCompletion)
                    {
                        return CTools.GetTextByStrID(aConfigCltData[i].nCompletionValue);
                    }
                }
            }

            // Reached when no interval matches, for example with a NaN value, since every
            // comparison with NaN is false.
            return null;
        }
    }
}
