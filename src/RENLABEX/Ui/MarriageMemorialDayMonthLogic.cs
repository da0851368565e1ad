/*
 * Holds the state for the marriage memorial-day month card window. The UI logic registers the
 * window prefab and the common small item prefab, then calls base.Open, and it keeps a
 * MarriageMemorialMonthInfo that is created on first read. That info object is filled from a
 * server MarrySouvenirInfo message through SetUp. It exposes each copied value as a property, plus
 * a lookup of month gift-box data by the stored model id. The CMarriageLogic passed to the
 * constructor is public to read but can only be set inside the class.
 */
using System;
using UnityEngine;
using message;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 结婚纪念日月卡
    /// </summary>
    public class UiMarriageMemorialDayMonthLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Backing field for the MarriageMemorialMonthInfo property, which assigns it on first
        /// read; code that reads this field directly can see null.
        /// </summary>
        private MarriageMemorialMonthInfo m_MarryMemorialMonthInfo;    
        private const string const_StrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/ui_MemorialDayMonthWindow.prefab";
        public const string const_SmallModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
        public CMarriageLogic MarriageLogic
        {
            get;
            private set;
        }

        public UiMarriageMemorialDayMonthLogic(CMarriageLogic m_iLogic)
            :base()
        {
            MarriageLogic = m_iLogic;
        }

        /// <summary>
        /// The object is created on first read and the same instance is returned after that, so
        /// every SetUp made through this property updates one shared object.
        /// </summary>
        public MarriageMemorialMonthInfo MarriageMemorialMonthInfo
        {
            get
            {
                if (m_MarryMemorialMonthInfo == null)
                {
                    m_MarryMemorialMonthInfo = new MarriageMemorialMonthInfo();                    
                }
                return m_MarryMemorialMonthInfo;
            }
        }

        public override void Open()
        {
            // A repeated Open closes the current window before resources are registered and
            // base.Open runs again.
            if (IsShowing)
            {
                Close();
            }
            // Both prefabs are registered ahead of base.Open: the memorial window as EUi and the
            // common small item model as EPanel.
            AddNeedResources(const_StrPath, TUiResourceType.EUi);
            AddNeedResources(const_SmallModel, TUiResourceType.EPanel);
            base.Open();

        }


        public override void Close()
        {
            base.Close();
        }


    }


    /// <summary>
    /// Client-side copy of one MarrySouvenirInfo message; values change only through SetUp or the
    /// public setters.
    /// </summary>
    public class MarriageMemorialMonthInfo
    {
        private int m_modelId;
        private int m_dayRewardState;
        private long m_surplusWeekDay;
        private int m_souvenirDayBuyNum;
        private Int64 m_monthDaySurPlus;
        private bool m_bShowPlayFace;
        private int m_mRewardId;
        private MarryGiftBoxMonthData m_marryGiftBoxMonthData;

        public int ModelId
        {
            get { return m_modelId; }
            set { m_modelId = value; }
        }

        public int DayRewardState
        {
            get { return m_dayRewardState; }
            set { m_dayRewardState = value; }
        }

        public Int64 SurPlusWeekDay
        {
            get { return m_surplusWeekDay; }
            set { m_surplusWeekDay = value; }
        }

        public int SouvenirDayBuyNum
        {
            get { return m_souvenirDayBuyNum; }
            set { m_souvenirDayBuyNum = value; }
        }

        public Int64 MonthDaySurPlus
        {
            get { return m_monthDaySurPlus; }
            set { m_monthDaySurPlus = value; }
        }

        public int RewardId
        {
            get { return m_mRewardId; }
            set { m_mRewardId = value; }
        }

        public bool ShowPlayFace
        {
            get { return m_bShowPlayFace; }
            set { m_bShowPlayFace = value; }
        }

        /// <summary>
        /// The backing field is only ever set to null, so the table lookup runs on every read and
        /// follows a ModelId changed by SetUp or the setter. Null is returned when the table has no
        /// row for that id.
        /// </summary>
        public MarryGiftBoxMonthData MarryMonthData
        {
            get
            {
                if (m_marryGiftBoxMonthData == null)
                {
                    MarryGiftBoxMonthData mModeldata = null;
                    if (AData<MarryGiftBoxMonthData>.Dict.TryGetValue(m_modelId, out mModeldata))
                    {
                        return mModeldata;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Overwrites the seven values from the message, and the message's rewardInfo goes into
        /// RewardId. A null message leaves every earlier value in place.
        /// </summary>
        public void SetUp(message.MarrySouvenirInfo marrySouvenirInfo)
        {
            if (marrySouvenirInfo != null)
            {
                m_modelId = marrySouvenirInfo.modelId;
                m_dayRewardState = marrySouvenirInfo.dayRewardState;
                m_surplusWeekDay = marrySouvenirInfo.surplusWeekDay;
                m_souvenirDayBuyNum = marrySouvenirInfo.souvenirDayBuyNum;
                m_monthDaySurPlus = marrySouvenirInfo.monthDaySurplus;
                m_bShowPlayFace = marrySouvenirInfo.showPlayFace;
                m_mRewardId = marrySouvenirInfo.rewardInfo;
                m_marryGiftBoxMonthData = null;
            }
        }
    }
}
