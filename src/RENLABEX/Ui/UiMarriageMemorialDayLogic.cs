/*
 * Opens the marriage memorial day window and keeps one MarriageMemorialDayInfo describing the
 * current souvenir state. The info object is created on first read and filled by SetUp from a
 * MarrySouvenirInfo message plus a gift type. Its MarryWeekData looks up the MarryGiftBoxWeekData
 * row for the stored model id. The window itself only loads its prefab, closing first when already
 * shown.
 */
using RENLABEX.Game;
using LiteExtra;
using message;

namespace RENLABEX.Ui
{
    public class UiMarriageMemorialDayLogic : BomberUiLogicBase
    {
        const string const_StrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/ui_MemorialDayWindow.prefab";
        public CMarriageLogic MarriageLogic { get; private set; }
        public UiMarriageMemorialDayLogic(CMarriageLogic m_iLogic)
        {
            MarriageLogic = m_iLogic;
        }

        MarriageMemorialDayInfo m_MarryMemorialDayInfo;
        /// <summary>
        /// Created on first access and kept across Close and reopen, so its values persist until
        /// the next SetUp.
        /// </summary>
        public MarriageMemorialDayInfo MarriageMemorialDayInfo
        {
            get
            {
                if (m_MarryMemorialDayInfo == null)
                {
                    m_MarryMemorialDayInfo = new MarriageMemorialDayInfo();
                }
                return m_MarryMemorialDayInfo;
            }
        }


        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(UiMarriageMemorialDayLogic.const_StrPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
    }

    /// <summary>
    /// Mutable holder for one souvenir record; every property is a plain get/set pair, so values
    /// can also change outside SetUp.
    /// </summary>
    public class MarriageMemorialDayInfo
    {
        int m_modelId;
        public int ModelId
        {
            get
            {
                return m_modelId;
            }
            set
            {
                m_modelId = value;
            }
        }

        int m_dayRewardState;
        public int DayRewardState
        {
            get
            {
                return m_dayRewardState;
            }
            set
            {
                m_dayRewardState = value;
            }
        }

        long m_surPlusWeekDay;
        public long SurPlusWeekDay
        {
            get
            {
                return m_surPlusWeekDay;
            }
            set
            {
                m_surPlusWeekDay = value;
            }
        }

        int m_souvenirDayBuyNum;
        public int SouvenirDayBuyNum
        {
            get
            {
                return m_souvenirDayBuyNum;
            }
            set
            {
                m_souvenirDayBuyNum = value;
            }
        }

        long m_monthDaySurPlus;
        public long MonthDaySurPlus
        {
            get
            {
                return m_monthDaySurPlus;
            }
            set
            {
                m_monthDaySurPlus = value;
            }
        }

        int m_mRewardId;
        public int RewardId
        {
            get
            {
                return m_mRewardId;
            }
            set
            {
                m_mRewardId = value;
            }
        }

        MarriageMemorialGiftType m_mMarriageMemorialGiftType;
        public MarriageMemorialGiftType MarriageMemorialGiftType
        {
            get
            {
                return m_mMarriageMemorialGiftType;
            }
            set {
                m_mMarriageMemorialGiftType = value;
            }
        }

        RENLABEX.Data.MarryGiftBoxWeekData m_marryGiftBoxWeekData;

        /// <summary>
        /// Looked up by the current model id on access, so a new ModelId is reflected at once; null
        /// when the id has no row.
        /// </summary>
        public RENLABEX.Data.MarryGiftBoxWeekData MarryWeekData
        {
            get
            {
                if (null == m_marryGiftBoxWeekData)
                {
                    RENLABEX.Data.MarryGiftBoxWeekData data = null;
                    if (AData<RENLABEX.Data.MarryGiftBoxWeekData>.Dict.TryGetValue(m_modelId, out data))
                    {
                        return data;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// A null message leaves every field unchanged, including the gift type.
        /// </summary>
        public void SetUp(MarrySouvenirInfo marrySouvenirInfo,MarriageMemorialGiftType marriageMemorialGiftType)
        {
            if (marrySouvenirInfo != null)
            {
                m_modelId = marrySouvenirInfo.modelId;
                m_dayRewardState = marrySouvenirInfo.dayRewardState;
                m_surPlusWeekDay = marrySouvenirInfo.surplusWeekDay;
                m_souvenirDayBuyNum = marrySouvenirInfo.souvenirDayBuyNum;
                m_monthDaySurPlus = marrySouvenirInfo.monthDaySurplus;
                m_mMarriageMemorialGiftType = marriageMemorialGiftType;
                // RewardId takes the message's rewardInfo field.
                m_mRewardId = marrySouvenirInfo.rewardInfo;
                // Clears the week row field so it is resolved again from the new model id.
                m_marryGiftBoxWeekData = null;
            }
        }
    }
}
