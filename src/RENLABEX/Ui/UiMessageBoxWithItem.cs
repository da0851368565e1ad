/*
 * Holds the state for a popup that shows a title, content text, a row of items and up to two
 * buttons, plus a timed variant of the plain message box. Callers use one of the Open* methods:
 * int text IDs are resolved through CTools.GetTextByStrID, then SetupData stores the texts,
 * exactly one item source and the buttons, and marks the logic initialized. Open does nothing
 * until that flag is set; it registers the prefabs and subscribes to bag-tip, material and coin
 * events. Material and coin changes are passed on to the view through EventUpdateBagInfo as an
 * item ID. Close undoes every subscription, releases the buttons and clears the flag, so each
 * opening needs a fresh SetupData.
 */
using LiteExtra;
using AData_Item = LiteExtra.AData<RENLABEX.Data.ItemBaseData>;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Net;
using UnityEngine;
using message;
using LitJson;

namespace RENLABEX.Ui
{
    //-----------------------------------------

    /// <summary>
    ///  物品组合面板逻辑类
    /// </summary>
    public class UiMessageBoxWithItemLogic : BomberUiLogicBase
    {

        //预制体路径
        private const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonTooltipItemWindow/ui_commonTooltipItemWindow.prefab";

        //物品组合预制体路径
        public const string strCommonItemPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        /// <summary>
        /// Requested as a panel resource in Open, together with the small item model prefab.
        /// </summary>
        public const string const_strAppraisalITipsPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/ui_IdentifyTipsWindow.prefab";

        /// <summary>
        /// 逻辑主体
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        /// <summary>
        /// The module is dereferenced by Open and Close for event subscriptions, so it must be
        /// non-null before either is called.
        /// </summary>
        public UiMessageBoxWithItemLogic(CMoudlePlay iMoudle)
        {
            m_iMoudlePlay = iMoudle;
        }

        /// <summary>
        /// 是否初始化完毕
        /// </summary>
        private bool m_isInited = false;
        //tisp按钮是否显示
        public bool m_bIsShow = false;
        /// <summary>
        /// 提示信息ID
        /// </summary>
        private string m_nTitleStrid;
        public string TitleStr
        {
            get { return m_nTitleStrid; }
        }

        /// <summary>
        /// 内容字符ID
        /// </summary>
        private string m_nContentStrId;
        public string ContentStr
        {
            get { return m_nContentStrId; }
        }

        /// <summary>
        /// 组合标题字符ID
        /// </summary>
        private string m_nItemsTitleStrId;
        public string ItemsTitleStr
        {
            get { return m_nItemsTitleStrId; }
        }

        /// <summary>
        /// 文本描述
        /// </summary>
        private string m_nBottomStrId;
        public string BottomStr
        {
            get { return m_nBottomStrId; }
        }

        /// <summary>
        /// 需求物品
        /// </summary>
        private ItemNeed[] m_ltItems;
        /// <summary>
        /// Only one of this array and m_ltItems is in use at a time: each SetupData overload sets
        /// its own source and nulls the other, so the view can tell which kind of item list to
        /// build.
        /// </summary>
        public ItemDisplayInfo[] m_arrItemDisplayInfo;
        public ItemDisplayInfo[] ArrItemDisplay
        {
            get { return m_arrItemDisplayInfo; }
        }
        public ItemNeed[] Items
        {
            get { return m_ltItems; }
        }

        /// <summary>
        /// 左按钮描述
        /// </summary>
        private BtnDesc m_leftBtn;
        public BtnDesc LeftBtnDesc
        {
            get { return m_leftBtn; }
        }

        /// <summary>
        /// 右按钮描述
        /// </summary>
        private BtnDesc m_rightBtn;
        public BtnDesc RightBtnDesc
        {
            get { return m_rightBtn; }
        }

        /// <summary>
        /// Stays -1 unless a caller passes a value; every Open* method overwrites it from its
        /// DownTime argument, and this class only stores it.
        /// </summary>
        public float m_DownTime = -1;

        /// <summary>
        /// Each Open* method passes true to SetupData and then assigns the caller's isBlackClose
        /// here, so the caller's value wins.
        /// </summary>
        public bool BIsBlackCloss = true;

        /// <summary>
        /// Stores the ItemNeed form of the data and sets the flag Open checks. The button objects
        /// are changed in place: a button given without a callback gets Close, so pressing it
        /// simply dismisses the window.
        /// </summary>
        public void SetupData(string nTitleStrId, string nContentStrId, string nItemsTitleStrId, ItemNeed[] ltItems, BtnDesc leftBtn, BtnDesc rightBtn, bool isBlackClose = true, string bottomId = "")
        {
            m_isInited = true;
            BIsBlackCloss = isBlackClose;
            m_nTitleStrid = nTitleStrId;
            m_nContentStrId = nContentStrId;
            m_nItemsTitleStrId = nItemsTitleStrId;
            m_nBottomStrId = bottomId;
            
            m_arrItemDisplayInfo = null;
            m_ltItems = ltItems;
            m_leftBtn = leftBtn;
            m_rightBtn = rightBtn;
            m_nBottomStrId = bottomId;

            // A null button is kept as null, and a callback the caller already supplied is never
            // replaced.
            if ((m_leftBtn != null) && (m_leftBtn.EventCallback == null))
            {
                m_leftBtn.EventCallback = new DelegateBtnCallback(Close);
            }

            if ((m_rightBtn != null) && (m_rightBtn.EventCallback == null))
            {
                m_rightBtn.EventCallback = new DelegateBtnCallback(Close);
            }
        }

        /// <summary>
        /// Same steps as the ItemNeed overload, but it keeps ItemDisplayInfo entries and nulls
        /// m_ltItems.
        /// </summary>
        public void SetupData(string nTitleStrId, string nContentStrId, string nItemsTitleStrId, ItemDisplayInfo[] arrItems, BtnDesc leftBtn, BtnDesc rightBtn, bool isBlackClose = true, string bottomId = "")
        {
            m_isInited = true;
            BIsBlackCloss = isBlackClose;
            m_nTitleStrid = nTitleStrId;
            m_nContentStrId = nContentStrId;
            m_nItemsTitleStrId = nItemsTitleStrId;
            m_nBottomStrId = bottomId;

            m_ltItems = null;
            m_arrItemDisplayInfo = arrItems;
            m_leftBtn = leftBtn;
            m_rightBtn = rightBtn;

            if ((m_leftBtn != null) && (m_leftBtn.EventCallback == null))
            {
                m_leftBtn.EventCallback = new DelegateBtnCallback(Close);
            }

            if ((m_rightBtn != null) && (m_rightBtn.EventCallback == null))
            {
                m_rightBtn.EventCallback = new DelegateBtnCallback(Close);
            }
        }
        /// <summary>
        /// Only OpenWithDisplayContentAndBtn_String sets this. Close resets it to false, so the
        /// other open paths always leave it false.
        /// </summary>
        public bool BShowObtain
        {
            get;
            protected set;
        }

        /// <summary>
        /// Open resets this to false each time; any later true value has to be set by outside code
        /// after opening.
        /// </summary>
        public bool ShowRedBg
        {
            get;
            set;
        }

        /// <summary>
        /// Every ID, including bottomId (default 0), is turned into text with CTools.GetTextByStrID
        /// before SetupData runs. For example, a call with IDs 10, 11 and 12 stores the three
        /// looked-up strings.
        /// </summary>
        public void OpenWithContentAndBtn(int nTitleStrId, int nContentStrId, int nItemsTitleStrId, ItemNeed[] ltItems, BtnDesc leftBtn, BtnDesc rightBtn = null, BomberUiLogicBase.E_UIWindow_Level eLevel = BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI,float DownTime = -1,bool isBlackClose = true,int bottomId =0)
        {
            m_DownTime = DownTime;
            SetupData(CTools.GetTextByStrID(nTitleStrId), CTools.GetTextByStrID(nContentStrId), CTools.GetTextByStrID(nItemsTitleStrId), ltItems, leftBtn, rightBtn, true, CTools.GetTextByStrID(bottomId));
            
            BIsBlackCloss = isBlackClose;
            Open();
        }

        /// <summary>
        /// The strings are stored as given, with no lookup; bottomId defaults to an empty string.
        /// </summary>
        public void OpenWithContentAndBtn(string nTitleStrId, string nContentStrId, string nItemsTitleStrId, ItemNeed[] ltItems, BtnDesc leftBtn, BtnDesc rightBtn = null, BomberUiLogicBase.E_UIWindow_Level eLevel = BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI, float DownTime = -1, bool isBlackClose = true, string bottomId = "")
        {
            m_DownTime = DownTime;
            SetupData(nTitleStrId, nContentStrId, nItemsTitleStrId, ltItems, leftBtn, rightBtn, true, bottomId);

            BIsBlackCloss = isBlackClose;
            Open();
        }

        /// <summary>
        /// No bottom text is passed, so SetupData stores its default empty string.
        /// </summary>
        public void OpenWithDisplayContentAndBtn(int nTitleStrId, int nContentStrId, int nItemsTitleStrId, ItemDisplayInfo[] arrItems, BtnDesc leftBtn, BtnDesc rightBtn, BomberUiLogicBase.E_UIWindow_Level eLevel = BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI, float DownTime = -1, bool isBlackClose = true)
        {
            m_DownTime = DownTime;
            SetupData(CTools.GetTextByStrID(nTitleStrId), CTools.GetTextByStrID(nContentStrId), CTools.GetTextByStrID(nItemsTitleStrId), arrItems, leftBtn, rightBtn, true);
            BIsBlackCloss = isBlackClose;
            Open();
        }

        /// <summary>
        /// BShowObtain is set after SetupData and before Open, so it is in place when the window
        /// opens.
        /// </summary>
        public void OpenWithDisplayContentAndBtn_String(string nTitleStrId, string nContentStrId, string nItemsTitleStrId, ItemDisplayInfo[] arrItems, BtnDesc leftBtn, BtnDesc rightBtn, BomberUiLogicBase.E_UIWindow_Level eLevel = BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI, bool bShowObtain = false, float DownTime = -1, bool isBlackClose = true)
        {
            m_DownTime = DownTime;
            SetupData(nTitleStrId, nContentStrId, nItemsTitleStrId, arrItems, leftBtn, rightBtn, true);
            BShowObtain = bShowObtain;
            BIsBlackCloss = isBlackClose;
            Open();
        }

        /// <summary>
        /// 开启额外资源
        /// </summary>
        public override void Open()
        {
            // This guard means Open before SetupData, or a second Open after Close without a new
            // SetupData, does nothing.
            if (!m_isInited)
            {
                return;
            }
            // The main window is added as an EUi resource and the two extra prefabs as EPanel
            // resources, all before base.Open.
            AddNeedResources(strPathUi, TUiResourceType.EUi);
            AddNeedResources(strCommonItemPathUi, TUiResourceType.EPanel);
            AddNeedResources(const_strAppraisalITipsPath, TUiResourceType.EPanel);
            base.Open();
            // These three handlers are added on every Open that passes the guard, and Close
            // removes exactly these three, so Open and Close should be called in pairs.
            MoudlePlay.UIBagLogic.EventTips += ShowTispBtn;
            MoudlePlay.ItemLogic.EventUpdateMaterial += UpdateBagInfo;
            MoudlePlay.EventCoinNumChanged += RefreshCoinNumChanged;
            ShowRedBg = false;
        }

        /// <summary>
        /// Only the coin type is used. CTools.GetCurrencyId turns it into an item ID, so the view
        /// can refresh currency the same way it refreshes bag items.
        /// </summary>
        private void RefreshCoinNumChanged(E_CoinType eCoinType, int lastValue, int newValue)
        {
            if (EventUpdateBagInfo != null)
            {
                EventUpdateBagInfo(CTools.GetCurrencyId(eCoinType));
            }
        }

        /// <summary>
        /// Material updates are passed to the view unchanged, by item ID.
        /// </summary>
        private void UpdateBagInfo(int nItemId)
        {
            if (EventUpdateBagInfo != null)
            {
                EventUpdateBagInfo(nItemId);
            }
        }

        /// <summary>
        /// Resets state, closes the base window, then removes the handlers Open added and releases
        /// both buttons.
        /// </summary>
        public override void Close()
        {
            BShowObtain = false;

            m_isInited = false;
            base.Close();
            MoudlePlay.UIBagLogic.EventTips -= ShowTispBtn;
            MoudlePlay.ItemLogic.EventUpdateMaterial -= UpdateBagInfo;
            MoudlePlay.EventCoinNumChanged -= RefreshCoinNumChanged;

            // Release wipes the caller's BtnDesc object itself, so a button description cannot be
            // reused after the window closes.
            if (m_leftBtn != null)
            {
                m_leftBtn.Release();
                m_leftBtn = null;
            }

            if (m_rightBtn != null)
            {
                m_rightBtn.Release();
                m_rightBtn = null;
            }

            m_ltItems = null;
            // Clearing the view's listener keeps it from receiving updates after the window has
            // closed.
            EventUpdateBagInfo = null;
        }

        /// <summary>
        /// 按钮回调委托
        /// </summary>
        public delegate void DelegateBtnCallback();

        /// <summary>
        /// Raised with an item ID whenever a material or currency amount changes while the window
        /// is open.
        /// </summary>
        public delegate void DelegateUpdateBagInfo(int nItemId);
        public DelegateUpdateBagInfo EventUpdateBagInfo;

        /// <summary>
        /// 按钮描述类
        /// </summary>
        public class BtnDesc
        {
            /// <summary>
            /// Starts as an empty string and becomes null after Release.
            /// </summary>
            public string strBtnText = "";
            public BtnDesc(string _strBtnText, DelegateBtnCallback callback = null)
            {
                strBtnText = _strBtnText;
                EventCallback = callback;
            }

            public BtnDesc()
            {
            }

            public DelegateBtnCallback EventCallback;

            /// <summary>
            /// Called from Close; after it runs, the text is null and the callback is gone.
            /// </summary>
            public void Release()
            {
                EventCallback = null;
                strBtnText = null;
            }
        }

        public enum EItemShowType
        {
            E_ShowType_None = 0,
            E_ShowType_OnlyUseNum = 1,
            E_ShowType_OnlyOwnNum = 2,
            E_ShowType_BothUseOwn = 3,
            Pet = 4,
            EItem_CurrencySmallIcon = 5,
            EIST_Preview = 6,
            HaveNum_NoMax = 7,
            NominalValueAndBagHaveAndMyItem = 8,
            eHave = 9,
            NotShowAll = 10,
            Real_unlimeted = 11,
            CAREER_HONOR = 12,
            Desc = 13,
        }

        public class ItemDisplayInfo
        {
            public EItemShowType eShowType;
            public ItemBaseData aItem;
            public int nNeed;
            public int nOwn;
            public bool bGray;

            public ItemDisplayInfo()
            {
            }
            /// <summary>
            /// The item is looked up by ID in AData_Item.Dict. If the ID isn't found, aItem keeps
            /// TryGetValue's default output, so users of this class must handle a missing item.
            /// </summary>
            public ItemDisplayInfo(int nItemID, int _nNeed, int _nOwn, EItemShowType eType = EItemShowType.E_ShowType_BothUseOwn, bool bItemGray = true)
            {
                AData_Item.Dict.TryGetValue(nItemID, out aItem);
                nNeed = _nNeed;
                nOwn = _nOwn;
                eShowType = eType;
                bGray = bItemGray;
            }
        }
        
        /// <summary>
        /// The tips window is opened through the module's AppraisalTispLogic, not through this
        /// logic's own resources.
        /// </summary>
        public void OpenTispWindow()
        {
            MoudlePlay.AppraisalTispLogic.Open();
        }

        /// <summary>
        /// Handles UIBagLogic.EventTips while the window is open; the flag is stored in the public
        /// m_bIsShow for the view to read.
        /// </summary>
        public void ShowTispBtn(bool bIsShow)
        {
            m_bIsShow = bIsShow;
        }

    }

    /// <summary>
    /// A plain message box that schedules a one-shot timer when it opens and reports it through
    /// EventTiming.
    /// </summary>
    public class UiMessageBoxWithTimingLogic:UiMessageBoxLogic
    {
        public DelegateTimingCallback EventTiming;

        public override void Open()
        {
            // The timer is scheduled before base.Open, with this logic as the target, in once
            // style.
            TimeCallBack.BeginForNormalCallBack(this, 1, Callback, TimeCallBack.E_Style.E_Style_Once);
            base.Open();
        }

        public override void Close()
        {
            // Clearing the listener first means a timer that fires after Close finds no handler
            // and does nothing.
            EventTiming = null;
            base.Close();
        }
        /// <summary>
        /// 倒计时事件，如果有通知EventTiming不为空
        /// </summary>
        private void Callback(object iTarget)
        {
            // The timer may fire while no listener is set, so the null check keeps that case
            // harmless.
            if (EventTiming != null)
            {
                EventTiming();
            }
        }

        public delegate void DelegateTimingCallback();
    }



}
