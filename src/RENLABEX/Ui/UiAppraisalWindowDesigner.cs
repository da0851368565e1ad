/*
 * Runs the antique appraisal window: a dynasty popup, a scrolling list of antiques, a 3D model of
 * the selected one, its detail labels, its price and appraisal cost, and the appraise, sell,
 * collect, black-market and one-key buttons. UiAppraisalWindowLogic holds the data. Init
 * subscribes to its events, the designer draws whatever CurrAntiqueItemInfo and
 * CurrentAntiqueItemList hold, and button clicks are passed back to it. A finished appraisal
 * starts a timed chain: OnAppraisalComplete launches a flying effect toward the real or fake
 * marker, and its removal calls ShowNextEfect. That refreshes the result bars with effects and
 * schedules PlayAntiqueItemEffect, which reveals one property per tick. One-key appraisal feeds
 * selectList through Update, one item per chain. RemoveEffect must run before another item is
 * shown, so the previous item's timers and effects stop, and Release undoes Init's subscriptions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Engine;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiAppraisalWindowDesigner : NGUIDesignerBase
    {
        #region 常规属性

        /// <summary>
        /// Filled by FreshDynastyPopup with one entry per non-null element of AntiqueDynastyList.
        /// Its callback is attached only after the entries are added, and it is cleared again in
        /// Release.
        /// </summary>
        [SerializeField, Tooltip("年代列表")]
        private RENLABEXPopupList m_aPopupAge;
        [SerializeField, Tooltip("物品列表")]
        private RENLABEXListControl m_aListControl;
        [SerializeField, Tooltip("模型挂点")]
        private Transform m_trsModRoot;
        [SerializeField, Tooltip("特效挂点")]
        private Transform m_trsEffectRoot;

        [SerializeField, Tooltip("古董手动旋转")]
        private UITouchSpinNew m_uiTouchSpinNew;
        [SerializeField,Tooltip("古董特效挂点")]
        private Transform m_traAntiqueEffectGua;

        /// <summary>
        /// UpdateAntiqueProgressBar empties this label at the start of every call. It then gets the
        /// level-requirement text 90094151 when the role fails ComparisonLevel for the item's
        /// para7.
        /// </summary>
        [SerializeField, Tooltip("收藏等级的提示")]
        private UILabel m_uiColliderDepict;
        /// <summary>
        /// Visible only when the current item matches a collection red point and the role's level
        /// passes the para7 check. Both conditions are computed in UpdateAntiqueProgressBar.
        /// </summary>
        [SerializeField, Tooltip("收藏的红点")]
        private GameObject m_uiColliderRedPoint;

        #endregion
        #region 左侧文本属性

        [Header("左侧文本")]
        [SerializeField, Tooltip("古董名称")]
        private UILabel m_aAntiName;
        [SerializeField, Tooltip("古董名称背景")]
        private UISprite m_uiSpriteAntiqueNameBg;
        /// <summary>
        /// Added once on each side of the name label's width in UpdateAntiqueNameBgSpriteWidth, so
        /// the background extends by twice this value.
        /// </summary>
        [SerializeField, Tooltip("间隙-古董名称Label和背景一边的间隔距离")]
        private int m_nGapAntiqueNameLabelAndSpriteBg;
        /// <summary>
        /// Lower bound for the name background width. A short name still gets a background this
        /// wide.
        /// </summary>
        [SerializeField, Tooltip("古董名称背景最小宽度")]
        private int m_nMinBgWidthAntiqueNameBg;
        [SerializeField, Tooltip("古董估价")]
        private UILabel m_aAntiMayPrice;
        #endregion
         [Header("详细信息")]
        #region 详细信息属性

        [SerializeField, Tooltip("品类")]
        private UILabel m_aAntiCategory;
        [SerializeField, Tooltip("分类")]
        private UILabel m_aAntiType;
        [SerializeField, Tooltip("年代")]
        private UILabel m_aAntiYears;
        [SerializeField, Tooltip("朝代")]
        private UILabel m_uiLabelAge;
        [SerializeField, Tooltip("稀有度")]
        private UILabel m_uiLabelRare;
        [SerializeField, Tooltip("质地")]
        private UILabel m_aAntiTexture;

        [SerializeField, Tooltip("样式")]
        private UILabel m_uiLabelStyle;
        [SerializeField, Tooltip("完整度")]
        private UILabel m_aAntiIntegrity;
        #endregion
        #region 鉴定相关属性

        [SerializeField, Tooltip("鉴定消耗物品文字")]
        private UILabel m_uiLadderAppraisalCostText;
        [SerializeField, Tooltip("鉴定消耗精力的图标")]
        private UISprite m_uiLabelAppraisalVigorCostIcon;
        [SerializeField, Tooltip("鉴定消耗精力/拥有活力值")]
        private UILabel m_uiLabelHasAppraisalVigorCost;
        [SerializeField, Tooltip("活力table")]
        private UITable m_uiTableVigorCost;
        #endregion
        #region 特效相关属性
        [Header("特效相关")]
        [SerializeField, Tooltip("鉴定黑色遮罩")]
        private GameObject m_objAppraisalMaskRoot;
        [SerializeField, Tooltip("鉴定古董位置播放的特效")]
        private GameObject m_objAntiqueAppraisalCompleteEffect;

        /// <summary>
        /// Each of these ...Key flags goes by ref into LoadUiEffect and RemoveUiEffect together
        /// with one effect id and one anchor. Loads and removals of that effect therefore share one
        /// state. This one pairs with id 91101065 on m_objAntiqueAppraisalCompleteEffect.
        /// </summary>
        private bool AntiqueAppraisalCompleteEffectKey = false;
        [SerializeField, Tooltip("古董破碎特效")]
        private GameObject m_objAntiqueBrokenEffect;

        /// <summary>
        /// Anchors for the staged property reveal. PlayAntiqueItemEffect takes one step per
        /// element, and steps 0 to 5 also rewrite the years, dynasty, texture, style, integrity and
        /// rarity labels in that order.
        /// </summary>
        [SerializeField, Tooltip("各属性特效根节点列表")]
        private GameObject[] m_ltPropertyEffectRootList;
        /// <summary>
        /// Origin of the flying effect. Its local position is saved in Init and restored after
        /// every flight and in RemoveEffect. It is also a TimeCallBack key, which AppraisalItem and
        /// RemoveEffect stop.
        /// </summary>
        [SerializeField, Tooltip("鉴定飞往真假特效初始位置")]
        private Transform m_traEffectDefaultPos;

        /// <summary>
        /// Target of the flight when SetAnitiqueFlyEffect gets type 1. Its world position is
        /// converted into m_traEffectDefaultPos local space. It stays visible for unappraised items
        /// and, once appraised, only for real ones.
        /// </summary>
        [SerializeField, Tooltip("真品特效位置")]
        private Transform m_traRealEffectPosRoot;
        /// <summary>
        /// Target of the flight for type 2. It follows the same visibility rule for fake items.
        /// </summary>
        [SerializeField, Tooltip("赝品特效位置")]
        private Transform m_traFakeEffectRoot;

        /// <summary>
        /// Holder for effect 91101066, shown for real items when UpdateAntiqueProgressBar runs with
        /// effects.
        /// </summary>
        [SerializeField, Tooltip("真品特效")]
        private Transform m_traRealEffect;
        private bool RealEffectKey = false;
        /// <summary>
        /// Holder for effect 91101067, shown for fake items in the same place.
        /// </summary>
        [SerializeField, Tooltip("赝品特效")]
        private Transform m_traFakeEffect;
        private bool FakeEffectKey = false;

        /// <summary>
        /// One flag serves every property root, because each reveal step removes the previous
        /// root's effect 91101068 before loading it on the next root.
        /// </summary>
        private bool PropertyEffectKey = false;
        /// <summary>
        /// Shared by result effects 91101071 and 91101072 on m_traAntiqueResultEfect.
        /// RemoveResultEffect removes both ids with this one flag.
        /// </summary>
        private bool AntiqueResultEffectKey = false;
        private bool m_bLensEffectKey = false;

       [SerializeField, Tooltip("需要遮挡在3D模型上的UI")]
        private UIPanel m_uiPanelPromoteUI;
        #endregion
        [Header("古董估值 新添加的货币图标")]
        [SerializeField, Tooltip("古董估值的table")]
       private UITable m_uiAntiMayPriceTable;

        [SerializeField, Tooltip("古董估值的货币价钱")]
       private UISprite m_uiAntiMayPriceIcon;

        #region 古董真品赝品信息

        [Header("古董真品赝品信息")]
        [SerializeField, Tooltip("真品或赝品root")]
        private Transform m_traRealOrFakeRoot;
        [SerializeField, Tooltip("真品root")]
        private Transform m_traAntiqueRealRoot;
        [SerializeField, Tooltip("赝品root")]
        private Transform m_traAntiqueFakeRoot;
        [SerializeField, Tooltip("真品progressBar")]
        private UIProgressBar m_traAntiqueRealBar;
        [SerializeField, Tooltip("赝品progressBar")]
        private UIProgressBar m_traAntiqueFakeBar;
        /// <summary>
        /// Markers shown during the reveal for fake items. The steps use indices 0, 1 and 5, and
        /// SetFakeAntique hides every element.
        /// </summary>
        [SerializeField, Tooltip("赝品不符合属性信息")]
        private List<Transform> m_ltFakeProp = new List<Transform>();
        /// <summary>
        /// Markers for the same reveal that use indices 2, 3 and 4 for fake items. SetFakeAntique
        /// hides these too.
        /// </summary>
        [SerializeField, Tooltip("赝品符合属性信息")]
        private List<Transform> m_ltRealProp = new List<Transform>();
        /// <summary>
        /// Anchor for the result effect: 91101072 for 3 seconds on real items, 91101071 for 1.5
        /// seconds on fake ones. Its layer is switched to that of Camera2DHigh before loading.
        /// </summary>
        [SerializeField, Tooltip("真假特效挂点")]
        private Transform m_traAntiqueResultEfect;
        /// <summary>
        /// Shows the animated price change written by UpdateAntiquePrice. Any running animation is
        /// cancelled through TimeCallBack.StopAllSelf keyed on this label.
        /// </summary>
        [SerializeField, Tooltip("估值变化lable")]
        private UILabel m_uiLabelPriceChange;

        /// <summary>
        /// Active while the item is not yet appraised (nComplateState 1). UpdateAppraisalInfo and
        /// UpdateAntiqueProgressBar both set it.
        /// </summary>
        [SerializeField, Tooltip("未鉴定遮罩root")]
        private Transform m_traInCompleteRoor;

        #endregion

        #region  古董按钮组

        [Header("古董按钮组")]
        [SerializeField, Tooltip("出售按钮")]
        private UIButton m_uiSellBtn;
        [SerializeField, Tooltip("收藏按钮")]
        private UIButton m_uiCollectBtn;
        [SerializeField, Tooltip("鉴定")]
        private UIButton m_aAppraisalBtn;

        [SerializeField, Tooltip("黑市上架按钮")]
        private UIButton m_aBlackMarketSellBtn;

        [SerializeField, Tooltip("按钮table")]
        private UITable m_uiTableBtn;

        #endregion

        #region  没有古董显示
        [Header("没有古董显示")]
        [SerializeField, Tooltip("没有古董显示")]
        private Transform m_traAntiqueEmpty;
        /// <summary>
        /// Exactly one of this and m_traAntiqueEmpty is shown once ShowFinished or UpdateItemList
        /// has checked whether CurrentAntiqueItemList has any entries.
        /// </summary>
        [SerializeField, Tooltip("有古董显示")]
        private Transform m_traHasAntique;
        #endregion

        #region 新增

        [Header("新增")]
        [SerializeField,Tooltip("收藏属性")]
        private UILabel m_uiCollectProperty;
        /// <summary>
        /// Only OnClickAutoAppraisal writes this toggle, mirroring m_aUiLogic.BAutoAppraisal after
        /// flipping it.
        /// </summary>
        [SerializeField, Tooltip("一键鉴定的Toggle")]
        private UIToggle m_BtnAutoAppraisal;

        [SerializeField, Tooltip("收藏战斗力")]
        private UILabel m_uiCollectFightNum;

        [SerializeField,Tooltip("查看所有古董")]
        private GameObject m_BtnCheckAllAntique;

        [SerializeField, Tooltip("古董阶级")]
        private UILabel m_uiAntiqueStageLever;

        /// <summary>
        /// Anchors refreshed right after the stage label text changes, so widgets tied to the label
        /// follow its new width.
        /// </summary>
        [SerializeField,Tooltip("古董阶级的刷新")]
        private List<UIWidget> m_uiRefreshAntiqueStageBgAnchors;

        [SerializeField, Tooltip("属性的隐藏")]
        private GameObject m_BtnAntiqueProperty;

        [SerializeField, Tooltip("左侧按钮")]
        private GameObject m_uiBtnLeft;

        [SerializeField, Tooltip("右侧按钮")]
        private GameObject m_uiBtnRight;

        /// <summary>
        /// Visible only while the current item's nComplateState is 1, meaning an appraisal can
        /// still be bought.
        /// </summary>
        [SerializeField, Tooltip("鉴定消耗开关")]
        private GameObject m_uiAppraisalVigorCostHide;

        #endregion

        [Header("一键操作")]
        [SerializeField,Tooltip("一件鉴定")]
        private GameObject m_uiBtnAllAppraisal;
        [SerializeField, Tooltip("一键出售")]
        private GameObject m_uiBtnAllSell;

        [SerializeField,Tooltip("一键根节点")]
        private GameObject m_uiBtnAllRoot;
        #region 变量
        //动画时间变量
        [Header("特效时间")]
        [SerializeField, Tooltip("飞光特效时间")]
        private float m_flyLightTimer = 0.3f;
        /// <summary>
        /// Delay after OnAppraisalComplete before HideEffect hides the completion effect. It is
        /// started on m_uiEffectPlayTimer.
        /// </summary>
        [SerializeField, Tooltip("古董后面的圆盘特效时间")]
        private float m_fAntiqueBgEffectTime = 0.7f;
        /// <summary>
        /// Delay from the start of the real or fake result effects in UpdateAntiqueProgressBar to
        /// the first PlayAntiqueResultEffect step.
        /// </summary>
        [SerializeField, Tooltip("古董鉴定成功与属性变更的间隔时间")]
        private float m_fAntiqueAppraisalSetPropertyTime = 0.2f;
        /// <summary>
        /// Interval between reveal steps. With 0.5 and six roots, the sixth label changes about 2.5
        /// seconds after the first.
        /// </summary>
        [SerializeField, Tooltip("属性刷新特效的间隔时间")]
        public float floItemEffectTime = 0.5f;
        /// <summary>
        /// Used twice. ShowFinished shows the one-key buttons when VIP reaches this value or the
        /// level reaches m_nOneKeyLevel. The click handlers, however, check only VIP against this
        /// value.
        /// </summary>
        [SerializeField, Tooltip("一键操作VIP等级")]
        private int m_nOneKeyVip = 2;
        /// <summary>
        /// With the defaults, a role at VIP 1 and level 35 sees the one-key buttons, but clicking
        /// them opens the VIP ask box, because the handlers check VIP alone.
        /// </summary>
        [SerializeField, Tooltip("一键操作可见等级")]
        private int m_nOneKeyLevel = 30;
        //控制移动计时器
        private TimeCallBack.Timer m_aAppraisalTimer = new TimeCallBack.Timer();

        /// <summary>
        /// Cast of UiLogic made in Init and set to null in Release. Most handlers check it first,
        /// so late timer callbacks after Release do nothing.
        /// </summary>
        private UiAppraisalWindowLogic m_aUiLogic;

        /// <summary>
        /// Current 3D antique model. It is recreated per item in SetAntiqueModel and destroyed when
        /// no item is selected or in Release.
        /// </summary>
        private CSpriteModel m_aModel;

        /// <summary>
        /// Extra effect model for the current antique, built from the first entry of arrEffect_ids.
        /// </summary>
        private CSpriteModel m_aEffectModel;

        /// <summary>
        /// Local position of m_traEffectDefaultPos saved in Init. Flights and RemoveEffect put the
        /// origin back here.
        /// </summary>
        private Vector3 m_AntiqueDefalutEffectPos = Vector3.zero;
        /// <summary>
        /// One-key appraisal queue. AllDoEvent stores the caller's list object, so the Clear in
        /// Update also empties that same list.
        /// </summary>
        private List<CAntiqueItemInfo> selectList = new List<CAntiqueItemInfo>();
        /// <summary>
        /// One-shot trigger consumed by the next Update. AllDoEvent sets it, and so does every
        /// PlayAntiqueItemEffect tick while selectList still has entries.
        /// </summary>
        private bool isAutoAppraisal = false;
        /// <summary>
        /// Position of the next queue entry to appraise. It is reset to 0 when the queue is
        /// exhausted.
        /// </summary>
        private int selectIndex = 0;

        /// <summary>
        /// Flying effects still in the air, oldest first. ShowNextEfect releases index 0, and
        /// RemoveEffect releases them all.
        /// </summary>
        private List<AntiqueFlyEffect> m_ltObjFlyEffect = new List<AntiqueFlyEffect>();
        /// <summary>
        /// Loaded once, on the first flight, under m_traEffectDefaultPos and kept afterwards. Every
        /// AntiqueFlyEffect wraps this same model object.
        /// </summary>
        private EffectLoader m_objFlyEffect;

        /// <summary>
        /// Schedules PlayAntiqueResultEffect after m_fAntiqueAppraisalSetPropertyTime.
        /// SetAntiqueDefaultEffect and RemoveEffect stop it.
        /// </summary>
        TimeCallBack.Timer m_uiRealOrFakeEffectTimer = new TimeCallBack.Timer();

        /// <summary>
        /// Removes the result effect after 3 or 1.5 seconds. RemoveResultEffect stops it first, so
        /// a newer result restarts the countdown.
        /// </summary>
        TimeCallBack.Timer m_uiResultTimer = new TimeCallBack.Timer();

        /// <summary>
        /// Index of the root whose property effect was loaded last, or -1 before any. It is
        /// bounds-checked before every removal.
        /// </summary>
        private int m_nLastEffectIndex = -1;
        #endregion

        //属性特效片控制
        TimeCallBack.Timer m_uiItemEffectTimer = new TimeCallBack.Timer();
        /// <summary>
        /// Drives HideEffect after a completion. It is stopped and restarted in
        /// OnAppraisalComplete, so only the latest completion hides the effect.
        /// </summary>
        TimeCallBack.Timer m_uiEffectPlayTimer = new TimeCallBack.Timer();

        //一键鉴定时依次选中并鉴定
        void Update()
        {
            // One-key appraisal loop. Each trigger selects the next queued item, highlights its
            // list cell and requests an appraisal. The next trigger comes from
            // PlayAntiqueItemEffect once that item's result is revealed, so an item whose request
            // is not sent does not advance the queue.
            if (isAutoAppraisal)
            {
                // Cleared first, so one trigger starts at most one appraisal, whatever the
                // branches below do.
                isAutoAppraisal = false;
                // Past the end: the queue is finished, so it is emptied and the index rewound for
                // the next batch.
                if (selectIndex >= selectList.Count)
                {
                    selectList.Clear();
                    selectIndex = 0;
                }
                else
                {
                    // Stops the previous item's timers and effects before the selection moves.
                    // Otherwise reveal steps would write into the new item's labels.
                    RemoveEffect();
                    m_aUiLogic.ChooseAntiqueItem(selectList[selectIndex]);
                    // Looks up the cell showing this uid among the panels created so far, scrolls
                    // to it and checks it. If no panel has been built for the item, the list is
                    // left as it is.
                    for (int i = 0; i < allPanel.Count; i++)
                    {
                        if (allPanel[i].strAntiqueId == selectList[selectIndex].strUid)
                        {
                            m_uiLastItemPanel = allPanel[i];
                            m_aListControl.GotoIndex(m_uiLastItemPanel.nIndex);
                            m_uiLastItemPanel.SetToggle(true);
                            break;
                        }
                    }
                    // Cleared so AppraisalItem's !m_bComplateFinsh check lets the request through.
                    m_bComplateFinsh = false;
                    // go is null here. With selectList non-empty, AppraisalItem's early return for
                    // a changed selection does not apply.
                    AppraisalItem(null);
                    selectIndex++;
                }
            }
        }

        #region 初始化

        /// <summary>
        /// Wires the designer to its logic: it casts UiLogic, subscribes the event handlers, hides
        /// both content roots, records the effect origin and resets the result UI before binding
        /// buttons.
        /// </summary>
        public override void Init()
        {
            base.Init();

            m_aUiLogic = this.UiLogic as UiAppraisalWindowLogic;

            // Every subscription here has a matching -= in Release. A new event must be added in
            // both places, or the handler keeps firing on a released designer.
            m_aUiLogic.EventUpdateItemList += UpdateItemList;
            m_aUiLogic.EventUpdateCurrentItem += UpdateCurrentItemInfo;

            m_aUiLogic.EventUpdateAppraisalComplete += OnUpdateAppraisalComplete;
            m_aUiLogic.EventDelAntiqueList += UpdateAntiqueInfo;
            m_aUiLogic.EventUpdateAntiquePrice += UpdateAntiquePrice;
            m_aUiLogic.EventRefreshSelectAntiquePos += RefreshSelectAntiquePos;

            m_aUiLogic.EventAntiqueAllDoDesigner += AllDoEvent;
            m_aUiLogic.EventAntiqueAllDoAppraisalResult += ShowAllAppraisalResult;

            if (m_aModel != null)
            {
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aModel, m_trsModRoot, true);
            }
            // Both roots start hidden. ShowFinished or UpdateItemList later shows exactly one of
            // them.
            if(m_traAntiqueEmpty!=null)
            {
                m_traAntiqueEmpty.gameObject.SetActive(false);
            }
            if (m_traHasAntique != null)
            {
                m_traHasAntique.gameObject.SetActive(false);
            }

            // Saved before any flight moves the origin, so restores in ShowNextEfect and
            // RemoveEffect return to the authored position.
            if(m_traEffectDefaultPos!=null)
            {
                m_AntiqueDefalutEffectPos = m_traEffectDefaultPos.localPosition;
            }
            

            SetAntiqueDefault();
            SetFakeAntique();
            InitBtn();
        }
        #endregion
        #region 按钮绑定
        /// <summary>
        /// The appraisal handler is added with += and removed with -= in Release. The other buttons
        /// are assigned with =, which replaces any handler already on that listener.
        /// </summary>
        void InitBtn()
        {
            if (m_aAppraisalBtn != null)
                UIEventListener.Get(m_aAppraisalBtn.gameObject).onClick += OnAppraisal;
            if(m_aBlackMarketSellBtn != null)
                UIEventListener.Get(m_aBlackMarketSellBtn.gameObject).onClick = OnBlackMarketSellBtn;

            if (m_BtnCheckAllAntique != null)
                UIEventListener.Get(m_BtnCheckAllAntique).onClick = OnClickCheckAllAntique;


            if (m_uiSellBtn != null)
            {
                UIEventListener.Get(m_uiSellBtn.gameObject).onClick = OnClickSell;
            }
           

            if (m_uiCollectBtn != null)
            {
                UIEventListener.Get(m_uiCollectBtn.gameObject).onClick = OnClickCollect;
            }

            if (m_uiBtnLeft != null)
                UIEventListener.Get(m_uiBtnLeft).onClick = OnClickLeft;
            if (m_uiBtnRight != null)
                UIEventListener.Get(m_uiBtnRight).onClick = OnClickRight;

            if (m_uiBtnAllAppraisal != null)
                UIEventListener.Get(m_uiBtnAllAppraisal).onClick = OnClickAllAppraisal;
            if (m_uiBtnAllSell != null)
                UIEventListener.Get(m_uiBtnAllSell).onClick = OnClickAllSell;

        }

        #endregion

        #region 古董详细信息，状态的显示设置，
        /// <summary>
        /// Puts the result area back to its pre-appraisal look: result roots, bar, price change,
        /// incomplete mask, broken effect, dark mask and completion effect are hidden, and the
        /// property button is shown. It is called from Init, RemoveEffect, UpdateCurrentItemInfo
        /// and UpdateAppraisalInfo.
        /// </summary>
        void SetAntiqueDefault()
        {
            #region  古董真赝属性信息
            if (m_traRealOrFakeRoot != null)
            {
                SetActive(m_traRealOrFakeRoot.gameObject,false);
            }

            CommonDesigner.SetObjectVisable(m_BtnAntiqueProperty, true);
            

            if (m_traAntiqueRealRoot != null)
            {
                SetActive(m_traAntiqueRealRoot.gameObject ,false);
            }

            if (m_traAntiqueFakeRoot != null)
            {
                SetActive(m_traAntiqueFakeRoot.gameObject, false);
            }

            if (m_traAntiqueRealBar != null)
            {
                SetActive(m_traAntiqueRealBar.gameObject, false);
            }
            if (m_uiLabelPriceChange != null)
            {
                SetActive(m_uiLabelPriceChange.gameObject, false);
            }

            if (m_traInCompleteRoor != null)
            {
                SetActive(m_traInCompleteRoor.gameObject, false);
            }
            if (m_objAntiqueBrokenEffect != null)
            {
                SetActive(m_objAntiqueBrokenEffect.gameObject, false);
            }
            if(m_objAppraisalMaskRoot!=null)
            {
                SetActive(m_objAppraisalMaskRoot.gameObject , false);
            }
            if(m_objAntiqueAppraisalCompleteEffect!=null)
            {
                SetActive(m_objAntiqueAppraisalCompleteEffect.gameObject, false);
            }


            // Also stops m_uiRealOrFakeEffectTimer, so a reset cancels a pending property reveal.
            SetAntiqueDefaultEffect();

            #endregion

        }
     

        /// <summary>
        /// 设置物体显示状态,并且检测是否有该物体
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="IsTrue"></param>
        void SetActive(GameObject obj, bool IsTrue)
        {
            // Skips null objects and calls SetActive only when activeSelf differs from the
            // requested state.
            if (obj != null && (obj.activeSelf != IsTrue))
            {
                obj.SetActive(IsTrue);
            }
        }

        #endregion

        #region 释放

        public override void Release()
        {
            // Reset before anything else, so an appraisal started after release is not blocked by
            // a stale flag.
            m_bComplateFinsh = false;
           

            if (this.m_aUiLogic != null)
            {

                if (selectList != null)
                    selectList.Clear();

                // Each list cell goes back through m_aUiLogic.RemovePanel, which is why this block
                // sits inside the m_aUiLogic null check.
                if (m_aListControl)
                {
                    RENLABEXListControl.DelegateReleaseOne release = go =>
                    {
                        m_aUiLogic.RemovePanel(go);
                    };

                    m_aListControl.Release(release);
                }

                if (m_aPopupAge)
                {
                    m_aPopupAge.Clear();
                }

                // The model is destroyed before its finish handler is detached. The field is then
                // set to null so UpdateCurrentItemInfo and Init see no model.
                if (this.m_aModel != null)
                {
                    this.m_aModel.Destroy();
                    m_aModel.EventOnModelFinish -= OnModelFinish;
                    this.m_aModel = null;
                }
                if (this.m_aEffectModel != null)
                {
                    this.m_aEffectModel.Destroy();
                    this.m_aEffectModel = null;
                }

                // Stops every effect timer and releases flying effects while m_aUiLogic is still
                // set.
                RemoveEffect();




                m_aUiLogic.EventUpdateItemList -= UpdateItemList;
                m_aUiLogic.EventUpdateCurrentItem -= UpdateCurrentItemInfo;
                m_aUiLogic.EventUpdateAppraisalComplete -= OnUpdateAppraisalComplete;

                m_aUiLogic.EventDelAntiqueList -= UpdateAntiqueInfo;
                m_aUiLogic.EventUpdateAntiquePrice -= UpdateAntiquePrice;
                m_aUiLogic.EventRefreshSelectAntiquePos -= RefreshSelectAntiquePos;

                m_aUiLogic.EventAntiqueAllDoDesigner -= AllDoEvent;
                m_aUiLogic.EventAntiqueAllDoAppraisalResult -= ShowAllAppraisalResult;
            }
            #region 关闭特效
            // Removal of the three fixed effects happens outside the logic check, so it runs even
            // when Init never set m_aUiLogic.
            if (m_objAntiqueAppraisalCompleteEffect != null)
                RemoveUiEffect(91101065, m_objAntiqueAppraisalCompleteEffect.transform,ref AntiqueAppraisalCompleteEffectKey); 
            if (m_traRealEffect != null)
                RemoveUiEffect(91101066, m_traRealEffect.transform, ref RealEffectKey);
            if (m_traFakeEffect != null)
                RemoveUiEffect(91101067, m_traFakeEffect.transform, ref FakeEffectKey);

            #endregion

            if (m_aAppraisalBtn != null)
                UIEventListener.Get(m_aAppraisalBtn.gameObject).onClick -= OnAppraisal;


            if (m_uiSellBtn != null)
            {
                UIEventListener.Get(m_uiSellBtn.gameObject).onClick = null;
            }


            if (m_uiCollectBtn != null)
            {
                UIEventListener.Get(m_uiCollectBtn.gameObject).onClick = null;
            }

            if (m_uiBtnAllAppraisal != null)
                UIEventListener.Get(m_uiBtnAllAppraisal).onClick = null;
            if (m_uiBtnAllSell != null)
                UIEventListener.Get(m_uiBtnAllSell).onClick = null;


            
            // After this, callbacks that check m_aUiLogic return early. ShowNextEfect, for
            // example, only hides the mask.
            this.m_aUiLogic = null;
            #region 停止计时器
            // StopAllSelf(this) also cancels the zero-delay callback scheduled in
            // ReconnectRefresh, which is keyed on this designer.
            TimeCallBack.StopAllSelf(m_aAppraisalTimer);
            TimeCallBack.StopAllSelf(this);
            #endregion

            if (m_uiTouchSpinNew != null)
            {
                m_uiTouchSpinNew.target = null;
            }
           
            base.Release();
        }

        #endregion

        #region 刷新子项界面数据
        //移除特效
        void RemoveEffect()
        {
            // Cancels the whole result presentation for the current item: result UI, property
            // effects, flying effects, origin position, the item, real/fake, origin and play
            // timers, and the result effect. The reveal index goes back to 0.
            m_bComplateFinsh = false;
            SetAntiqueDefault();
            //关闭属性特效
            if(m_ltPropertyEffectRootList!=null)
            {
                // Removes the effect on the root the reveal would use next. The length check keeps
                // the array access in range after the index has run past the end.
                if(m_ltPropertyEffectRootList.Length>m_nEffectIndex)
                {
                    Transform traEffectRoot = m_ltPropertyEffectRootList[m_nEffectIndex].transform;

                    RemoveUiEffect(91101068, traEffectRoot, ref PropertyEffectKey);
                }

                // Also removes the effect on the last used root. m_nLastEffectIndex starts at -1,
                // hence the lower bound.
                if (m_nLastEffectIndex < m_ltPropertyEffectRootList.Length && m_nLastEffectIndex >= 0)
                {
                    RemoveUiEffect(91101068, m_ltPropertyEffectRootList[m_nLastEffectIndex].transform, ref PropertyEffectKey);
                }
            }

            // Every in-flight effect is released before the list is cleared, so no ShowNextEfect
            // arrives later for the abandoned item.
            if (m_ltObjFlyEffect != null)
            {
                for (int i = 0; i < m_ltObjFlyEffect.Count; i++)
                {
                    m_ltObjFlyEffect[i].ReleaseAntiqueFlyEffect();
                }
                m_ltObjFlyEffect.Clear();
            }


            if(m_traEffectDefaultPos!=null)
            {
                m_traEffectDefaultPos.localPosition = m_AntiqueDefalutEffectPos;
            }
            // Stopping the item timer ends the reveal chain, because PlayAntiqueItemEffect
            // reschedules itself only while it runs.
            TimeCallBack.StopAllSelf(m_uiItemEffectTimer);
            TimeCallBack.StopAllSelf(m_uiRealOrFakeEffectTimer);

            if(m_traEffectDefaultPos!=null)
            {
                TimeCallBack.StopAllSelf(m_traEffectDefaultPos);
            }
            TimeCallBack.StopAllSelf(m_uiEffectPlayTimer);

            // Null is passed because RemoveResultEffect is shaped as a TimeCallBack handler and
            // ignores its argument.
            RemoveResultEffect(null);
            m_nEffectIndex = 0;
        }

        /// <summary>
        /// Shows either the list and first item or the empty view, depending on whether
        /// CurrentAntiqueItemList has entries, and then decides whether the one-key buttons appear.
        /// </summary>
        public override void ShowFinished()
        {
            //刷新界面
            if (this.m_aUiLogic != null && m_aUiLogic.CurrentAntiqueItemList != null && m_aUiLogic.CurrentAntiqueItemList.Count > 0)
            {
                //当前系列列表界面
                FreshDynastyPopup();
                //上部古董列表显示
                UpdateItemList();
                //第一个古董详细信息
                UpdateCurrentItemInfo();

                if (m_traAntiqueEmpty != null)
                {
                    m_traAntiqueEmpty.gameObject.SetActive(false);
                }
                if (m_traHasAntique != null)
                {
                    m_traHasAntique.gameObject.SetActive(true);
                }
            }
            else
            {
                if (m_traAntiqueEmpty != null)
                {
                    m_traAntiqueEmpty.gameObject.SetActive(true);
                }
                if (m_traHasAntique != null)
                {
                    m_traHasAntique.gameObject.SetActive(false);
                }
            }


            // Either condition shows the buttons. With defaults 2 and 30, VIP 0 at level 30
            // passes, and so does VIP 2 at level 1.
            bool IstrueVip = (CGameMaster.Instance.MoudlePlay.RoleInfo.VipLevel >= m_nOneKeyVip || CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel >= m_nOneKeyLevel);

            CTools.SetActive(m_uiBtnAllAppraisal, IstrueVip);
            CTools.SetActive(m_uiBtnAllSell, IstrueVip);


            base.ShowFinished();
        }

        //刷新当前朝代信息
        void FreshDynastyPopup()
        {
            // Rebuilds the dynasty popup from AntiqueDynastyList, selects the logic's CurrType,
            // and when Paras[0] carries a non-zero id also jumps to that id's dynasty and item.
            if (m_aPopupAge != null)
            {
                // The callback is removed before the entries are added and selected, and attached
                // only afterwards.
                m_aPopupAge.Clear();
                m_aPopupAge.EventCallBack = null;

                if (m_aUiLogic.AntiqueDynastyList != null && m_aUiLogic.AntiqueDynastyList.Count > 0)
                {
                    //刷新朝代列表
                    for (int i = 0; i < m_aUiLogic.AntiqueDynastyList.Count; i++)
                    {
                        if(m_aUiLogic.AntiqueDynastyList[i]==null)
                        {
                            continue;
                        }
                        m_aPopupAge.AddItem(CTools.GetTextByTxtData(m_aUiLogic.AntiqueDynastyList[i].name_id), m_aUiLogic.AntiqueDynastyList[i]);
                    }
                    // The index is looked up by reference in the same list the popup was filled
                    // from.
                    m_aPopupAge.DirectSelect(m_aUiLogic.AntiqueDynastyList.IndexOf(m_aUiLogic.CurrType));
                    m_aPopupAge.EventCallBack = null;
                    m_aPopupAge.EventCallBack = OnDynastyChange;
                    // Paras[0] may be an item id or an antique id. GetDirectSelectIndexByModelID
                    // accepts both, and the loop below matches it against either nModelId or
                    // AntiqueDataId.
                    if (m_aUiLogic.Paras != null && m_aUiLogic.Paras.Length >= 1 && (int)m_aUiLogic.Paras[0] != 0)//如果有requestEquipId
                    {
                        int nAntiqueID = (int)m_aUiLogic.Paras[0];
                        m_aPopupAge.DirectSelect(GetDirectSelectIndexByModelID(nAntiqueID));//转化id为当前年代对应的index
                        // Selects the first item in the current list whose model or antique data
                        // id equals the requested id. The logic is left unchanged when none
                        // matches.
                        for (int i = 0; i < m_aUiLogic.CurrentAntiqueItemList.Count; i++)
                        {
                            if (m_aUiLogic.CurrentAntiqueItemList[i].nModelId == nAntiqueID || m_aUiLogic.CurrentAntiqueItemList[i].AntiqueDataId == nAntiqueID)
                            {
                                m_aUiLogic.ChooseAntiqueItem(i);
                                break;
                            }
                        }
                    }
                }
            }
        }
        //转化id为当前年代对应的index
        int GetDirectSelectIndexByModelID(int nAntiqueID)
        {
            // An item id is first mapped through ItemBaseData.para4 to an antique id. For example,
            // item 7001 with para4 = 305 leads to antique 305, and the result is the index of the
            // dynasty whose iId equals that antique's nTypeID.
            ItemBaseData itemData = null;
            if(ItemBaseData.Dict.TryGetValue(nAntiqueID,out itemData)&&itemData!=null)
            {
                nAntiqueID = itemData.para4;
            }
            AntiqueBaseData antiqueData = null;
            if (AntiqueBaseData.Dict.TryGetValue(nAntiqueID, out antiqueData)&&antiqueData!=null)
            {
                for (int i = 0; i < m_aUiLogic.AntiqueDynastyList.Count; ++i)
                {
                    if (m_aUiLogic.AntiqueDynastyList[i].iId == antiqueData.nTypeID)
                    {
                        return i;
                    }
                }
            }
            // Unknown ids and dynasties that are not found both fall back to the first popup
            // entry.
            return 0;
        }

        //朝代改变点击事件
        void OnDynastyChange()
        {
            if (this.m_aUiLogic != null)
            {
                // Passes 0 to ChooseDynasty and does not read the popup's selection here.
                m_aUiLogic.ChooseDynasty(0);
            }
        }

        #endregion

        #region  古董子项相关

        /// <summary>
        /// Shows the list root, resizes the list to CurrentAntiqueItemList and scrolls to the
        /// current item. If the list turns out empty, it switches to the empty view.
        /// </summary>
        void UpdateItemList()
        {
            if (m_traAntiqueEmpty != null)
            {
                m_traAntiqueEmpty.gameObject.SetActive(false);
            }
            if (m_traHasAntique != null)
            {
                m_traHasAntique.gameObject.SetActive(true);
            }

            if (m_aListControl != null)
            {

                // Set before RefreshCellCount so the resize builds its cells through SetupObjs.
                m_aListControl.EventSetupObj = SetupObjs;

                m_aListControl.RefreshCellCount(m_aUiLogic.CurrentAntiqueItemList.Count, true, true);

                // -1 means no selection, or a selected item that is no longer in the current list.
                // In both cases the list is refreshed from the start rather than scrolled.
                int nIndex = -1;
                if (m_aUiLogic.CurrAntiqueItemInfo != null)
                {
                    nIndex = m_aUiLogic.CurrentAntiqueItemList.IndexOf(m_aUiLogic.CurrAntiqueItemInfo);
                }

                if (nIndex == -1)
                {
                    //如果没选中任何物品，重置
                    m_aListControl.Refresh();
                }
                else
                {
                    //界面刷新后，界面停止到选中位置
                    m_aListControl.GotoIndex(nIndex);
                }
                
            }

            // The empty view is decided after the refresh, so an emptied list also replaces the
            // content root.
            if( m_aUiLogic != null && m_aUiLogic.CurrentAntiqueItemList != null && (m_aUiLogic.CurrentAntiqueItemList.Count <= 0))
            {
                if (m_traAntiqueEmpty != null)
                {
                    m_traAntiqueEmpty.gameObject.SetActive(true);
                }
                if (m_traHasAntique != null)
                {
                    m_traHasAntique.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Every distinct panel SetupObjs has produced. Cells are recycled, so the panels stay the
        /// same objects while their shown item changes.
        /// </summary>
        List<UiAntiqueItemPanel> allPanel;
        /// <summary>
        /// Panel of the current selection. SetupObjs, OnClickItem and Update write it.
        /// </summary>
        UiAntiqueItemPanel m_uiLastItemPanel = null;


        /// <summary>
        /// Builds or reuses the cell for list index nIndex: it takes a pooled cell from CellQueue
        /// or loads the prefab, binds the item and click handler, and checks the cell when its uid
        /// matches the current item, or when nothing is selected and the index is 0. Indices past
        /// the list end return null.
        /// </summary>
        GameObject SetupObjs(int nIndex)
        {

            if (allPanel == null)
            {
                allPanel = new List<UiAntiqueItemPanel>();
            }
            if (nIndex >= m_aUiLogic.CurrentAntiqueItemList.Count)
            {
                return null;
            }

            GameObject panelObj = null;
            if (m_aListControl.CellQueue.Count > 0)
            {
                panelObj = m_aListControl.CellQueue.Dequeue();
            }
            else
            {
                panelObj = m_aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CommonMowdel/Antiquecommon_AntiqueModel.prefab", m_aListControl.transform);
            }

            if (panelObj != null)
            {
                UiAntiqueItemPanel aPanel = panelObj.GetComponent<UiAntiqueItemPanel>();
                if (aPanel != null)
                {
                    // Logic, module and click handler are set on every reuse, because a pooled
                    // cell may carry bindings from an earlier setup.
                    aPanel.UiLogic = this.UiLogic;
                    aPanel.Init(this.m_aUiLogic.MoudlePlay);
                    //注册刷新页面方式
                    aPanel.EventAntiqueItemPanel = OnClickItem;

                    aPanel.SetAntiqueData(m_aUiLogic.CurrentAntiqueItemList[nIndex], nIndex);

                    // uid comparison with CompareTo == 0 decides the check mark. The matching
                    // panel becomes m_uiLastItemPanel.
                    if (m_aUiLogic.CurrAntiqueItemInfo != null)
                    {
                        bool select = (m_aUiLogic.CurrentAntiqueItemList[nIndex].strUid.CompareTo(m_aUiLogic.CurrAntiqueItemInfo.strUid) == 0);
                        aPanel.SetToggle(select);
                        if (select)
                            m_uiLastItemPanel = aPanel;
                    }
                    else
                    {
                        //如果没进行任何操作，那么就默认选中第一个
                        aPanel.SetToggle(nIndex == 0);
                    }

                    // Linear search by reference, so a recycled panel is recorded in allPanel only
                    // once.
                    bool blet = false;
                    for (int i = 0; i < allPanel.Count; i++)
                    {
                        if (allPanel[i] == aPanel)
                        {
                            blet = true;
                            break;
                        }
                    }
                    if (!blet)
                    {
                        allPanel.Add(aPanel);
                    }

                }

                return panelObj;
            }
            throw new Exception("Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_MyCollectionWindow/ui_Antique_MyCollectionWindow.prefab" + "not found!!!");
        }

        /// <summary>
        /// UiAntiqueItemPanel的EventAntiqueItemPanel方法注册函数，用于处理点击古董后进行的古董详细信息刷新
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="nIndex"></param>
        void OnClickItem(UiAntiqueItemPanel panel, int nIndex)
        {
            // Reacts only to a different item. Clicking the selected cell again keeps its running
            // effects.
            if (this.m_aUiLogic != null && panel != null)
            {
                // With no current item, any click selects. Otherwise the uid must differ before
                // RemoveEffect stops the old item's effects and ChooseAntiqueItem switches.
                if (m_aUiLogic.CurrAntiqueItemInfo == null ||
                    panel.strAntiqueId != m_aUiLogic.CurrAntiqueItemInfo.strUid)
                {
                    RemoveEffect();
                    m_aUiLogic.ChooseAntiqueItem(panel.AntiqueItemInfo);
                    m_uiLastItemPanel = panel;
                }
            }
        }

        #endregion

        #region 古董详细信息

        /// <summary>
        /// Redraws everything for the current item: effects stopped, dynasty range, model and
        /// effect model, appraisal details, name, price, cost. With no current item it destroys
        /// both models and clears the text. Result bars and name background are refreshed in either
        /// case.
        /// </summary>
        void UpdateCurrentItemInfo(CAntiqueItemInfo info = null)
        {
            if (this.m_aUiLogic != null && m_aUiLogic.CurrAntiqueItemInfo != null)
            {
                SetAntiqueDefault();
                RemoveEffect();
                // Builds a dynasty year range into m_uiLabelAge. UpdateAppraisalInfo, called a few
                // lines later, replaces it with text 90150310 when unappraised, or with
                // dynasty·age when those data exist, so this range remains only in the other
                // cases.
                if(m_uiLabelAge!=null)
                {
                    string StrNewYear = null;
                    string StrOldYear = null;
                    
                    if (m_aUiLogic.CurrAntiqueItemInfo.VisibleInfo != null && m_aUiLogic.CurrAntiqueItemInfo.VisibleInfo.m_nDynasty != null)
                    {
                        int nYear = m_aUiLogic.CurrAntiqueItemInfo.VisibleInfo.m_nDynasty.year_begin;
                        // -1 and -2 are handled as special begin years with their own texts,
                        // 90190146 and 90190147.
                        if (nYear == -1)
                        {
                            m_uiLabelAge.text =  CTools.GetTextByStrID(90190146);
                        }
                        else if (nYear == -2)
                        {
                            m_uiLabelAge.text = CTools.GetTextByStrID(90190147);
                        }
                        else//公元年
                        {
                            // Looks up the dynasty whose id is one higher. If that id is not in
                            // the table, no end year is shown.
                            int nDynastyNewId = m_aUiLogic.CurrAntiqueItemInfo.VisibleInfo.m_nDynasty.iId + 1;
                            AntiqueDynastyData DynastyNewData = null;
                            AntiqueDynastyData.Dict.TryGetValue(nDynastyNewId, out DynastyNewData);
                            if(DynastyNewData != null)
                            {
                                // Any begin year below -2 is written as prefix text, absolute
                                // value and suffix text. For example, -206 becomes text 90151595 +
                                // "206" + text 90115060. Other years go through format text
                                // 90151591.
                                if (DynastyNewData.year_begin < -2)
                                {
                                    StrOldYear = CTools.GetTextByStrID(90151595) + Mathf.Abs(DynastyNewData.year_begin) + CTools.GetTextByStrID(90115060);
                                }
                                else
                                {
                                    StrOldYear = CTools.GetTextByStrID(90151591, DynastyNewData.year_begin);
                                }
                            }
                            
                            // Same rule for the item's own begin year, with prefix text 90151590.
                            // For -221 it gives text 90151590 + "221" + text 90115060.
                            if (nYear < -2)
                            {
                                StrNewYear = CTools.GetTextByStrID(90151590) + Mathf.Abs(nYear) + CTools.GetTextByStrID(90115060);
                            }
                            else
                            {
                                StrNewYear = CTools.GetTextByStrID(90151591, nYear);
                            }
                            // Without a next dynasty entry, only the begin year is shown, with no
                            // separator text 90175337.
                            if(StrOldYear!=null)
                            {
                                m_uiLabelAge.text =  StrNewYear + CTools.GetTextByStrID(90175337) + StrOldYear;
                            }
                            else
                            {
                                m_uiLabelAge.text = StrNewYear;
                            }
                        }
                    }
                }
                CAntiqueItemInfo pItemInfo = m_aUiLogic.CurrAntiqueItemInfo;
                //古董模型数据获取

                SetAntiqueModel();
                SetAntiqueEffect();

                // nComplateState 0 is treated as appraised, which is why 0 is passed as
                // IsCompleteFinish = true.
                UpdateAppraisalInfo(m_aUiLogic.CurrAntiqueItemInfo.VislbleDegressInfo.nComplateState == 0);


                if (m_aAntiName != null)
                {
                    // The name is wrapped by GetItemNameFormatedByQuality using the model data's
                    // quality.
                    m_aAntiName.text = TxtData.GetItemNameFormatedByQuality(pItemInfo.aModelData.quality, pItemInfo.GetName());
                }

                // SetAntiquePriceInfo and then the cost label, followed by a table reposition, so
                // the price icon and text sit side by side at their new widths.
                SetAntiquePriceInfo();
                RefreshAntiquePriceAndVitality();
                if (m_uiAntiMayPriceTable != null)
                    m_uiAntiMayPriceTable.Reposition();


            }
            else
            {
                if (this.m_aModel != null)
                {
                    this.m_aModel.Destroy();
                    this.m_aModel = null;
                }
                if (this.m_aEffectModel != null)
                {
                    this.m_aEffectModel.Destroy();
                    this.m_aEffectModel = null;
                }
                ClearTextMsg();
            }
            // Runs without effects here. IsPlatyEffect true is reserved for ShowNextEfect after a
            // flight.
            UpdateAntiqueProgressBar();
            UpdateAntiqueNameBgSpriteWidth();
        }
        /// <summary>
        /// Shows the estimated value in a currency chosen by appraisal state. A real item after
        /// appraisal uses its sail_type currency (1 silver, 2 gold, 3 jade) and rate. A fake or
        /// unappraised item uses silver.
        /// </summary>
        void SetAntiquePriceInfo()
        {
            if (m_aUiLogic != null && m_aUiLogic.CurrAntiqueItemInfo != null && m_aUiLogic.CurrAntiqueItemInfo.VisibleInfo != null)
            {
                CAntiqueItemInfo antiqueInfo = m_aUiLogic.CurrAntiqueItemInfo;
                if (antiqueInfo == null)
                {
                    return;
                }
                CAntiqueVisibleInfo visibleInfo = antiqueInfo.VisibleInfo;
                if (visibleInfo != null)
                {

                    // Base value before conversion. For example, 120 with a silver rate of 10
                    // shows 1200 next to the silver icon.
                    float antiquePriceValue = (float)visibleInfo.nAntiquePriceValue;
                    int itemId = 0;
                    if (antiqueInfo.VislbleDegressInfo != null && antiqueInfo.VislbleDegressInfo.nComplateState == 0)
                    {
                        // A sail_type other than 1, 2 or 3 leaves itemId at 0 and the value
                        // unscaled, so the icon is left unchanged unless ItemBaseData has id 0.
                        if (antiqueInfo.nRealOrFake == 0)
                        {
                            if (antiqueInfo.AntiqueBaseData.sail_type == 1)// 银两
                            {
                                itemId = CTools.GetCurrencyId(E_CoinType.Silver);
                                antiquePriceValue *= AntiqueConfigCltData.Get().vlaue_to_silver;

                            }

                            else if (antiqueInfo.AntiqueBaseData.sail_type == 2)// 金钱
                            {
                                itemId = CTools.GetCurrencyId(E_CoinType.Gold);
                                antiquePriceValue *= AntiqueConfigCltData.Get().vlaue_to_gold;

                            }
                            else if (antiqueInfo.AntiqueBaseData.sail_type == 3)// 元宝
                            {
                                itemId = CTools.GetCurrencyId(E_CoinType.Jade);
                                antiquePriceValue *= AntiqueConfigCltData.Get().vlaue_to_jade;

                            }
                        }
                        else
                        {
                            itemId = CTools.GetCurrencyId(E_CoinType.Silver);
                            antiquePriceValue *= AntiqueConfigCltData.Get().vlaue_to_silver;
                        }

                    }
                    else
                    {
                            itemId = CTools.GetCurrencyId(E_CoinType.Silver);
                            antiquePriceValue *= AntiqueConfigCltData.Get().vlaue_to_silver;
                    }
                    // Both label and icon are written only when the icon widget exists.
                    if (m_uiAntiMayPriceIcon != null)
                    {
                        if (m_aAntiMayPrice != null)
                        {
                            // Floors the converted value. 1234.9 is shown as 1234.
                            m_aAntiMayPrice.text = Mathf.FloorToInt(antiquePriceValue).ToString();
                        }

                        if (m_uiAntiMayPriceIcon != null)
                        {
                            ItemBaseData itemData = null;
                            if (ItemBaseData.Dict.TryGetValue(itemId, out itemData))
                            {
                                SetIcon(m_uiAntiMayPriceIcon, itemData.icon);
                            }
                        }
                    }


                }
            }

        }

        /// <summary>
        /// 显示鉴定信息，或预判断信息
        /// </summary>
        /// <param name="IsCompleteFinish"></param>
        void UpdateAppraisalInfo(bool IsCompleteFinish)
        {
            // Fills the detail labels for the current item. Unappraised items get text 90150310 in
            // every appraisal-dependent field and the method returns early. Appraised items get
            // years, dynasty·age, rarity, texture, style and integrity, styled differently for
            // fake items (nRealOrFake 1).
            if (m_aUiLogic == null)
            {
                return;
            }
            SetAntiqueDefault();
            // The incomplete mask follows the flag passed in, matching the state-1 rule in
            // UpdateAntiqueProgressBar.
            if (m_traInCompleteRoor != null)
            {
                SetActive(m_traInCompleteRoor.gameObject, !IsCompleteFinish);
            }

            CAntiqueVisibleInfo visibleInfo = m_aUiLogic.CurrAntiqueItemInfo.VisibleInfo;
            // 设置鉴定显示信息
            if (visibleInfo != null)
            {
                AntiqueCollectionData antiqeColliction = null;
                bool IsColl = false;
                // Looks up collection data by the model's para6 and uses only its first prop_add
                // entry.
                if (AntiqueCollectionData.Dict.TryGetValue(m_aUiLogic.CurrAntiqueItemInfo.aModelData.para6, out antiqeColliction) && antiqeColliction!=null)
                {

                    if (antiqeColliction.prop_add != null && antiqeColliction.prop_add.Length > 0 && antiqeColliction.prop_add[0] != null)
                    { 

                        PropertyData propertyData = null;
                        if (PropertyData.Dict.TryGetValue(antiqeColliction.prop_add[0].nPropId, out propertyData) && propertyData != null)
                        {
                            int nPropValue = antiqeColliction.prop_add[0].nPropAddValue;
                            CRoleInfo roleInfo = CGameMaster.Instance.MoudlePlay.RoleInfo;
                            if (roleInfo != null)
                            {
                                if (m_uiCollectFightNum != null)
                                {
                                    // Fight value is the property amount times the career factor,
                                    // truncated. An amount of 40 with factor 2.5 shows 100.
                                    int nFight = (int)(nPropValue * propertyData.GetValueByCareer(roleInfo.CareerType));
                                    m_uiCollectFightNum.text = nFight.ToString();
                                }
                            }
                            
                            if (m_uiCollectProperty != null)
                            {
                                // Colour tag [62BBFF] applies to the " +value" part after the
                                // property name.
                                m_uiCollectProperty.text = propertyData.clt_show + " +[62BBFF]" + nPropValue;
                            }

                            IsColl = true;
                        }
                    }
                }

                if(m_uiAntiqueStageLever!=null)
                {
                    // Stage name comes from the model's para5 through the client config.
                    m_uiAntiqueStageLever.text = AntiqueConfigCltData.Get().GetAntiqueStageName(m_aUiLogic.CurrAntiqueItemInfo.aModelData.para5);

                    if(m_uiRefreshAntiqueStageBgAnchors!=null)
                    {
                        for (int i = 0; i < m_uiRefreshAntiqueStageBgAnchors.Count; i++)
                        {
                            if (m_uiRefreshAntiqueStageBgAnchors[i] != null)
                                m_uiRefreshAntiqueStageBgAnchors[i].UpdateAnchors();
                        }
                    }
                    
                }
                // Without matching collection data, the property label shows text 90150310.
                if(!IsColl)
                {
                    if (m_uiCollectProperty != null)
                        m_uiCollectProperty.text = CTools.GetTextByStrID(90150310);
                }

                //古董品类与分类字体
                if (m_aAntiCategory != null && visibleInfo.m_nCategory != null)
                {
                    m_aAntiCategory.text = "[ededed]"+CTools.GetTextByTxtData(visibleInfo.m_nCategory.name_id) + "[-]";
                }

                if (m_aAntiType != null && visibleInfo.m_nType != null)
                {
                    m_aAntiType.text = "[ededed]" + CTools.GetTextByTxtData(visibleInfo.m_nType.name_id) + "[-]";
                }

            }
            SetFakeAntique();
            if (m_uiLabelPriceChange != null)
            {
                // The change label appears only for unappraised items with a non-zero change.
                bool IsTrue = (!IsCompleteFinish && m_aUiLogic.CurrAntiqueItemInfo.nAntiqueChangeMoney!=0);
                SetActive(m_uiLabelPriceChange.gameObject ,IsTrue);
                if (IsTrue)
                {
                    float nChangeMoney = m_aUiLogic.CurrAntiqueItemInfo.nAntiqueChangeMoney;
                    // Passes the change as the new price with old 0 and no animation. Because the
                    // state here is never 0, UpdateAntiquePrice takes its silver branch.
                    UpdateAntiquePrice(Mathf.FloorToInt(nChangeMoney), 0 ,m_aUiLogic.CurrAntiqueItemInfo.VislbleDegressInfo.nComplateState, false);
                }
            }

            // 设置古董未鉴定信息
            if (!IsCompleteFinish)
            {
                // Placeholder text 90150310 for each detail that appraisal reveals.
                if (m_aAntiYears != null)
                {
                    m_aAntiYears.text = CTools.GetTextByStrID(90150310);
                }

                if (m_uiLabelAge != null)
                {
                    m_uiLabelAge.text = CTools.GetTextByStrID(90150310);
                }

                if (m_uiLabelRare != null)
                {
                    m_uiLabelRare.text = CTools.GetTextByStrID(90150310);
                }

                if (m_aAntiTexture != null)
                {
                    m_aAntiTexture.text = CTools.GetTextByStrID(90150310);
                }
                if (m_uiLabelStyle != null)
                {
                    m_uiLabelStyle.text = CTools.GetTextByStrID(90150310);
                }

                if (m_aAntiIntegrity != null)
                {
                    m_aAntiIntegrity.text = CTools.GetTextByStrID(90150310);
                }
                // Appraised-only formatting follows. Returning here keeps the placeholders.
                return;
            }
            // 设置古董鉴定显示信息
            if (m_aAntiYears != null && visibleInfo.m_nMinYears != null && visibleInfo.m_nMaxYears != null)
            {
                string StrMinYear = string.Empty;
                string StrMaxYear = string.Empty;

                //朝代类型黄颜色
                if (m_aUiLogic.CurrAntiqueItemInfo.nRealOrFake == 1)
                {
                    // Fake items show their fake year range inside an NGUI colour tag. Negative
                    // years are shown as absolute values. In English the minimum is only the
                    // number and the maximum gets " " + text 90091355 after it. Other languages
                    // put text 90091355 before the number.
                    if (visibleInfo.m_nFakeMinYears != null && visibleInfo.m_nFakeMaxYears != null)
                    {
                        // For example, -221 to -206 in a non-English language gives text 90091355
                        // + "221", separator 90175337, text 90091355 + "206".
                        if (visibleInfo.m_nFakeMinYears.year_int < 0)
                        {
                            if (CGameMaster.Instance.CurLanguage == E_Language.E_English)
                            {
                                StrMinYear = System.Math.Abs(visibleInfo.m_nFakeMinYears.year_int).ToString();
                            }
                            else
                            {
                                StrMinYear = CTools.GetTextByStrID(90091355) + Mathf.Abs(visibleInfo.m_nFakeMinYears.year_int);
                            }
                        }
                        else
                        {
                            StrMinYear = visibleInfo.m_nFakeMinYears.year_int.ToString();
                        }
                        if (visibleInfo.m_nFakeMaxYears.year_int < 0)
                        {
                            if (CGameMaster.Instance.CurLanguage == E_Language.E_English)
                            {
                                StrMaxYear = System.Math.Abs(visibleInfo.m_nFakeMaxYears.year_int) + " " + CTools.GetTextByStrID(90091355);
                            }
                            else
                            {
                                StrMaxYear = CTools.GetTextByStrID(90091355) + Mathf.Abs(visibleInfo.m_nFakeMaxYears.year_int);
                            }
                        }
                        else
                        {
                            StrMaxYear = visibleInfo.m_nFakeMaxYears.year_int.ToString();
                        }

                        m_aAntiYears.text = "[a3a6b9]" + StrMinYear + CTools.GetTextByStrID(90175337) + StrMaxYear + "[-]";
                    }
                }
                else
                {
                    if (visibleInfo.m_nMinYears != null && visibleInfo.m_nMaxYears != null)
                    {
                        if (visibleInfo.m_nMinYears.year_int < 0)
                        {
                            if (CGameMaster.Instance.CurLanguage == E_Language.E_English)
                            {
                                StrMinYear = System.Math.Abs(visibleInfo.m_nMinYears.year_int).ToString();
                            }
                            else
                            {
                                StrMinYear = CTools.GetTextByStrID(90091355) + Mathf.Abs(visibleInfo.m_nMinYears.year_int);
                            }

                        }
                        else
                        {
                            StrMinYear = visibleInfo.m_nMinYears.year_int.ToString();
                        }
                        if (visibleInfo.m_nMaxYears.year_int < 0)
                        {
                            if(CGameMaster.Instance.CurLanguage == E_Language.E_English)
                            {
                                StrMaxYear = System.Math.Abs(visibleInfo.m_nMaxYears.year_int) + " " + CTools.GetTextByStrID(90091355);
                            }
                            else
                            {
                                StrMaxYear = CTools.GetTextByStrID(90091355) + Mathf.Abs(visibleInfo.m_nMaxYears.year_int);
                            }
                        }
                        else
                        {
                            StrMaxYear = visibleInfo.m_nMaxYears.year_int.ToString();
                        }

                        m_aAntiYears.text = StrMinYear + CTools.GetTextByStrID(90175337) + StrMaxYear;

                    }
                }

            }

            // Requires both dynasty and age, even for fake items, which then show their fake
            // dynasty and age instead.
            if (m_uiLabelAge != null && visibleInfo.m_nDynasty != null && visibleInfo.m_nAge != null)
            {
                //朝代类型黄颜色
                if (m_aUiLogic.CurrAntiqueItemInfo.nRealOrFake == 1)
                {
                    if(visibleInfo.m_nFakeDynasty !=null&&visibleInfo.m_nFakeDynasty.name_id!=null&&visibleInfo.m_FakeAge!=null)
                    {
                        string afterString = visibleInfo.m_nFakeDynasty.name_id.Txt + "·" + visibleInfo.m_FakeAge.name_id;
                        m_uiLabelAge.text = "[a3a6b9]" + afterString + "[-]";
                    }

                }
                else
                {
                    string afterString = visibleInfo.m_nDynasty.name_id.Txt + "·" + visibleInfo.m_nAge.name_id;
                    m_uiLabelAge.text = afterString;
                }

            }

            if (m_uiLabelRare != null)
            {
                // Fake items always use the AntiqueValuableData entry with key 5. Real items use
                // their own rarity id.
                int nRare = 5;
                if (m_aUiLogic.CurrAntiqueItemInfo.nRealOrFake == 1)
                {
                    nRare = 5;
                    AntiqueValuableData antiqueValuableData =null;
                    AntiqueValuableData.Dict.TryGetValue(nRare, out antiqueValuableData);
                    if(antiqueValuableData!=null)
                    {
                        m_uiLabelRare.text = "[a3a6b9]" + antiqueValuableData.name + "[-]";
                    }
                        
                }
                else
                {                  
                    nRare = visibleInfo.m_nRarityId;
                    AntiqueValuableData antiqueValuableData=null;
                    AntiqueValuableData.Dict.TryGetValue(nRare, out antiqueValuableData);
                    if (antiqueValuableData != null)
                    {
                        m_uiLabelRare.text = antiqueValuableData.name;
                    }
                }
            }

            // Texture and style of fake items are wrapped in a different colour tag from years,
            // dynasty and rarity.
            if (m_aAntiTexture != null && visibleInfo.m_nTexture != null)
            {
                if (m_aUiLogic.CurrAntiqueItemInfo.nRealOrFake == 1)
                {
                    m_aAntiTexture.text = "[1ff634]" + CTools.GetTextByTxtData(visibleInfo.m_nTexture.name_id) + "[-]";
                }
                else
                {
                    m_aAntiTexture.text = CTools.GetTextByTxtData(visibleInfo.m_nTexture.name_id);
                }

            }
            if (m_uiLabelStyle != null && visibleInfo.m_nStyle != null)
            {

                if (m_aUiLogic.CurrAntiqueItemInfo.nRealOrFake == 1)
                {
                    m_uiLabelStyle.text = "[1ff634]" + CTools.GetTextByTxtData(visibleInfo.m_nStyle.name_id) + "[-]";
                }
                else
                {
                    m_uiLabelStyle.text = CTools.GetTextByTxtData(visibleInfo.m_nStyle.name_id);
                }
            }
            // An integrity of 0 or less leaves the label with whatever text it had.
            if (m_aAntiIntegrity != null && visibleInfo.m_fIntegrity > 0)
            {

                if (m_aUiLogic.CurrAntiqueItemInfo.nRealOrFake == 1)
                {
                    m_aAntiIntegrity.text = "[1ff634]" + m_aUiLogic.CurrAntiqueItemInfo.GetAntiqueCompletion(visibleInfo.m_fIntegrity) + "[-]";
                }
                else
                {
                    m_aAntiIntegrity.text = m_aUiLogic.CurrAntiqueItemInfo.GetAntiqueCompletion(visibleInfo.m_fIntegrity);
                }


            }
            
            
        }

        #endregion

        #region 古董特效和鉴定信息设置

        //鉴定物品信息完成
        void OnUpdateAppraisalComplete(CAntiqueItemInfo aAntiqueItemInfo,int nResult)
        {
          // A null item means a full refresh, the same path ReconnectRefresh uses.
          if (aAntiqueItemInfo == null)
            {
                RefreshCompleteInfo();
                return;
            }
            if(this.m_aUiLogic != null && m_aUiLogic.CurrAntiqueItemInfo != null && aAntiqueItemInfo != null)
            {
                // When the result marks the item as authenticated, every visible list cell
                // refreshes its state, not only the selected one.
                if(aAntiqueItemInfo.bAuthenticate)//是否鉴别
                { 
                    RefreshItemState();
                }
                // Only the selected item plays the completion chain. A result for another item
                // just stops the running effects.
                if (m_aUiLogic.CurrAntiqueItemInfo.strUid == aAntiqueItemInfo.strUid)
                {

                    OnAppraisalComplete(nResult);
                    
                }
                else
                {
                    RemoveEffect();
                }

            }
        }
        /// <summary>
        /// Checked by AppraisalItem. OnAppraisalComplete sets it and OnAppraisalCompleteDelay
        /// clears it within the same call.
        /// </summary>
        bool m_bComplateFinsh = false;

        /// <summary>
        /// Starts the completion presentation: dark mask, completion effect 91101065, flying effect
        /// toward the result marker, and a timer that hides the completion effect after
        /// m_fAntiqueBgEffectTime.
        /// </summary>
        void OnAppraisalComplete(int nComplateType)
        {
            if (m_objAppraisalMaskRoot != null)
            {
                SetActive(m_objAppraisalMaskRoot.gameObject, true);
            }
            if (m_objAntiqueAppraisalCompleteEffect != null)
            {
                LoadUiEffect(91101065, m_objAntiqueAppraisalCompleteEffect.transform, ref AntiqueAppraisalCompleteEffectKey);
                SetActive(m_objAntiqueAppraisalCompleteEffect.gameObject, true);
            }
            m_bComplateFinsh = true;
            // Stops pending appraisal and play timers, so a quick second completion does not let
            // an older HideEffect fire early.
            TimeCallBack.StopAllSelf(m_aAppraisalTimer);

            TimeCallBack.StopAllSelf(m_uiEffectPlayTimer);
            OnAppraisalCompleteDelay(nComplateType);
            TimeCallBack.BeginForNormalCallBack(m_uiEffectPlayTimer, m_fAntiqueBgEffectTime, HideEffect);

        }
        void OnAppraisalCompleteDelay(int nComplateType)
        {
            // Resets the flag set by OnAppraisalComplete, then starts the flight and refreshes the
            // cost label, since the appraisal consumed items.
            m_bComplateFinsh = false;
            SetAnitiqueFlyEffect(nComplateType);

            RefreshAntiquePriceAndVitality();

        }
        //设置飞翔特效
        void SetAnitiqueFlyEffect(int nType)
        {
            // Moves the shared fly model from the origin toward the real (type 1) or fake (type 2)
            // marker along a bent path. When the effect is removed, ShowNextEfect continues the
            // chain.
            if(m_aUiLogic == null || m_traEffectDefaultPos == null)
            {
                return;
            }
            // Loaded lazily on the first flight and kept for reuse.
            if(m_objFlyEffect == null)
            {
                m_objFlyEffect = EffectLoader.LoadEffect(SourceData.Dict[91101069], m_traEffectDefaultPos);
            }
            if (m_objFlyEffect != null && m_objFlyEffect.Model)
            {
                AntiqueFlyEffect currEffect = new AntiqueFlyEffect(m_objFlyEffect.Model.gameObject);
                // Start is the origin in its own local space, so it stays at zero. Any other type
                // leaves the end at zero too.
                Vector3 startVector3 = Vector3.zero;
                Vector3 endVector3 = Vector3.zero;
                switch (nType)
                {
                    case 1://获得真品
                        if (m_traRealEffectPosRoot != null)
                        {
                            endVector3 =  m_traEffectDefaultPos.transform.worldToLocalMatrix.MultiplyPoint(m_traRealEffectPosRoot.transform.position);
                        }
                        break;
                    case 2://获得赝品
                        if (m_traFakeEffectRoot != null)
                        {
                            endVector3 = m_traEffectDefaultPos.transform.worldToLocalMatrix.MultiplyPoint(m_traFakeEffectRoot.transform.position);
                        }
                        break;
                }
                // OrthoNormalize normalizes the travel direction and turns thirdPos into a unit
                // vector orthogonal to it. It is then scaled by the travel distance; Pow(-1, 0) is
                // 1, so the sign is unchanged.
                Vector3 thirdDistince = endVector3 - startVector3;
                Vector3 thirdPos = Vector3.zero;

                Vector3.OrthoNormalize(ref thirdDistince, ref thirdPos);
                thirdPos = startVector3 + thirdPos * Vector3.Distance(endVector3, startVector3) * (float)System.Math.Pow(-1, 0);

                // m_flyLightTimer applies in the logic's auto mode; otherwise the flight takes 1
                // second.
                var flyTime = (m_aUiLogic.BAutoAppraisal ? m_flyLightTimer : 1);
                TimeCallBack.DelegateFactorCallBack justMeForCallBack = (obj, fFactor) =>
                {
                    if (m_objFlyEffect != null && m_objFlyEffect.Model != null)
                    {
                        // With start at zero, the position is f(1−f)·thirdPos + f²·end. At f = 0.5
                        // it is 0.25·thirdPos + 0.25·end, bending sideways before arriving at end
                        // when f = 1.
                        m_objFlyEffect.Model.localPosition = Vector3.Lerp(startVector3, Vector3.Lerp(thirdPos, endVector3, fFactor), fFactor);
                    }

                };
                // The wrapper is given 0.1 seconds more than the motion, which is passed to
                // BeginForFactorCallBack.
                currEffect.SetFlyTime(flyTime + 0.1f);
                currEffect.SetFlyEffectTimer();
                currEffect.EventRemoveFlyEffect = ShowNextEfect;
                // The factor callback is keyed on the wrapper object, so it is separate from the
                // item and result timers.
                TimeCallBack.BeginForFactorCallBack(currEffect, flyTime, justMeForCallBack, null);
                m_ltObjFlyEffect.Add(currEffect);
            }
        }

        #endregion

        #region 设置古董鉴定动效

        /// <summary>
        /// Continues after a flight ends: drops the oldest fly effect, resets the origin and
        /// refreshes the bars with effects. In the logic's auto mode it immediately appraises
        /// again. The mask is hidden last.
        /// </summary>
        void ShowNextEfect()
        {

            if (m_aUiLogic != null)
            {
                if (m_ltObjFlyEffect != null && m_ltObjFlyEffect.Count>0)
                {
                    m_ltObjFlyEffect[0].ReleaseAntiqueFlyEffect();
                    m_ltObjFlyEffect.Remove(m_ltObjFlyEffect[0]);
                }
                if (m_traEffectDefaultPos != null)
                {
                    m_traEffectDefaultPos.localPosition = m_AntiqueDefalutEffectPos;
                }
                // true plays the real or fake result effects and schedules the property reveal.
                UpdateAntiqueProgressBar(true);

                //鉴别=>自动鉴别=>鉴别完成=>鉴别下一次
                if (m_aUiLogic.BAutoAppraisal)
                {
                    // go is null, so AppraisalItem returns early if the selection changed since
                    // the last appraisal and no one-key queue is active.
                    OnAppraisal(null);
                }

            }
            // Outside the logic check, so the mask clears even after Release has run.
            if (m_objAppraisalMaskRoot != null)
            {
                SetActive(m_objAppraisalMaskRoot.gameObject , false);
            }
        }
        /// <summary>
        /// 刷新古董属性界面，及设置显示真品或赝品属性界面
        /// </summary>
        void UpdateAntiqueProgressBar(bool IsPlatyEffect=false)
        {
            // Sets up the result area by appraisal state. State 1 shows the real and fake bars and
            // both flight targets. State 0 shows the real or fake root, collect and black-market
            // buttons and, when asked, the result effects.
            if (m_aUiLogic == null)
            {
                return;
            }
            if (m_uiColliderDepict != null)
            {
                m_uiColliderDepict.text = string.Empty;
            }

            CAntiqueItemInfo pItemInfo = m_aUiLogic.CurrAntiqueItemInfo;

            if (pItemInfo != null)
            {
                if (m_uiSellBtn != null)
                {
                    // Sell is visible only when the antique data allows selling.
                    CommonDesigner.SetObjectVisable(m_uiSellBtn.gameObject,(pItemInfo.AntiqueBaseData !=null&& pItemInfo.AntiqueBaseData.bCanSell));  
                }

                CAntiqueVisibleDegress VislbleDegressInfo = pItemInfo.VislbleDegressInfo;
                if(VislbleDegressInfo!=null)
                {
                    CommonDesigner.SetObjectVisable(m_uiAppraisalVigorCostHide, VislbleDegressInfo.nComplateState == 1);
                    if (VislbleDegressInfo.nComplateState == 1)
                    {

                        if (m_traRealOrFakeRoot != null)
                        {
                            SetActive(m_traRealOrFakeRoot.gameObject , true);
                        }

                            CommonDesigner.SetObjectVisable(m_BtnAntiqueProperty, false);
                        
       

                        if (m_traAntiqueRealBar != null)
                        {
                            SetActive(m_traAntiqueRealBar.gameObject, true);
                            // Each bar is the item's value divided by tureRateMax from the antique
                            // data.
                            m_traAntiqueRealBar.value = VislbleDegressInfo.nRealValue / pItemInfo.AntiqueBaseData.tureRateMax;
                        }
                        if (m_traAntiqueFakeBar != null)
                        {
                            SetActive(m_traAntiqueFakeBar.gameObject, true);
                            m_traAntiqueFakeBar.value = VislbleDegressInfo.nFakeValue / pItemInfo.AntiqueBaseData.tureRateMax;
                        }

                        if (m_traAntiqueRealRoot != null)
                        {
                            SetActive(m_traAntiqueRealRoot.gameObject ,false);
                        }

                        if (m_traAntiqueFakeRoot != null)
                        {
                           SetActive(m_traAntiqueFakeRoot.gameObject , false);
                        }

                        if (m_uiCollectBtn != null)
                        {
                            SetActive(m_uiCollectBtn.gameObject , false);
                        }

                        // Both targets are shown before appraisal, so a flight to either one has a
                        // visible end point.
                        if (m_traRealEffectPosRoot != null)
                        {
                            SetActive(m_traRealEffectPosRoot.gameObject,true);
                        }
                        if (m_traFakeEffectRoot != null)
                        {
                            SetActive(m_traFakeEffectRoot.gameObject, true);
                        }

                        if (m_aBlackMarketSellBtn != null)
                        {
                            CommonDesigner.SetObjectVisable(m_aBlackMarketSellBtn.gameObject,false);
                        }

                    }
                    else if (VislbleDegressInfo.nComplateState == 0)
                    {
                        //还原物品状态
                        if (m_traRealOrFakeRoot != null)
                        {
                            SetActive(m_traRealOrFakeRoot.gameObject , false);
                        }

                        CommonDesigner.SetObjectVisable(m_BtnAntiqueProperty, true);

                        if (m_traAntiqueRealRoot != null)
                        {
                            SetActive(m_traAntiqueRealRoot.gameObject, (pItemInfo.nRealOrFake == 0));
                        }
                        if (m_traAntiqueFakeRoot != null)
                        {
                            SetActive(m_traAntiqueFakeRoot.gameObject, (pItemInfo.nRealOrFake == 1));
                        }

                        // For real items the per-property markers are hidden again.
                        if(pItemInfo.nRealOrFake == 0)
                        {
                            SetFakeAntique();
                        }

                        
                        if (m_uiTableBtn != null)
                        {
                            m_uiTableBtn.Reposition();
                        }



                        // The collect button appears when a red point's collection assigns this
                        // item's model id and the item is real.
                        bool IsCollect = false;
                        List<CAntiqueRedPoint> ltAntiuqueRedPoint = m_aUiLogic.MoudlePlay.LogicAntique.ltAntiuqueRedPoint;
                        if (ltAntiuqueRedPoint != null)
                        {
                            for (int i = 0; i < ltAntiuqueRedPoint.Count; i++)
                            {
                                if (ltAntiuqueRedPoint != null)
                                {
                                    AntiqueCollectionData aAntiqueCollection = null ;
                                    AntiqueCollectionData.Dict.TryGetValue(ltAntiuqueRedPoint[i].nCollectId ,out aAntiqueCollection);

                                    if ( aAntiqueCollection != null && aAntiqueCollection.nAssignAntiqueData != null)
                                    {
                                        int itemId = aAntiqueCollection.nAssignAntiqueData.iId;
                                        if (itemId == pItemInfo.nModelId && pItemInfo.nRealOrFake == 0)
                                        {
                                            IsCollect = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }



                        if (m_uiCollectBtn != null)
                        {
                            SetActive(m_uiCollectBtn.gameObject , IsCollect);
                        }


                        // The red point additionally requires the level from para7, which is
                        // checked only when m_uiColliderDepict exists. Without that label the
                        // level counts as met.
                        bool IsCanCollect = true;
                        if(m_uiColliderDepict!=null)
                        {
                            if (!m_aUiLogic.MoudlePlay.RoleInfo.ComparisonLevel(pItemInfo.aModelData.para7))
                            {
                                m_uiColliderDepict.text = CTools.GetTextByStrID(90094151, pItemInfo.aModelData.para7);
                                IsCanCollect = false;
                            }
                        }
                        if(m_uiColliderRedPoint!=null)
                        {
                            CommonDesigner.SetObjectVisable(m_uiColliderRedPoint, IsCollect&&IsCanCollect);
                        }
                        

                        if (m_aBlackMarketSellBtn != null)
                        {
                            // Black-market selling is offered only for real, unbound,
                            // non-collectable items allowed by model data for which
                            // IsCollectAntiqueByAntiqueModelId returns true.
                            CommonDesigner.SetObjectVisable(m_aBlackMarketSellBtn.gameObject, (!IsCollect && !pItemInfo.bIsBind && pItemInfo.nRealOrFake == 0 && pItemInfo.aModelData.bBlackMarketSell &&
                                m_aUiLogic.MoudlePlay.LogicAntique.IsCollectAntiqueByAntiqueModelId(pItemInfo.AntiqueDataId)));
                        }

                        // Hides the opposite marker effect, loads this result's effect and
                        // replaces any previous result effect before the timed one starts.
                        if (IsPlatyEffect)
                        {
                            if (pItemInfo.nRealOrFake == 0)
                            {
                                if (m_traFakeEffect != null)
                                {
                                    SetActive(m_traFakeEffect.gameObject , false);
                                }

                                if (m_traRealEffect != null)
                                {
                                    LoadUiEffect(91101066, m_traRealEffect.transform, ref RealEffectKey);
                                    SetActive(m_traRealEffect.gameObject , true);
                                }
                                RemoveResultEffect(null);
                                if (m_traAntiqueResultEfect != null)
                                {
                                    // A real result keeps its effect 3 seconds before
                                    // RemoveResultEffect runs.
                                    float fTime = 3;
                                    Transform trans = m_traAntiqueResultEfect.transform;
                                    // The anchor is moved to Camera2DHigh's layer before the
                                    // effect loads under it.
                                    CEngineTools.ChangeLayer(trans, BomberUiManager.Instance.Camera2DHigh.gameObject.layer);
                                    LoadUiEffect(91101072, m_traAntiqueResultEfect.transform, ref AntiqueResultEffectKey);
                                    TimeCallBack.BeginForNormalCallBack(m_uiResultTimer, fTime, RemoveResultEffect);
                                }

                            }
                            else
                            {
                                if (m_traRealEffect != null)
                                {
                                    SetActive(m_traRealEffect.gameObject , false);
                                }
                                if (m_traFakeEffect != null)
                                {
                                    LoadUiEffect(91101067, m_traFakeEffect.transform, ref FakeEffectKey);
                                    SetActive(m_traFakeEffect.gameObject , true);
                                }
                                RemoveResultEffect(null);
                                if (m_traAntiqueResultEfect != null)
                                {
                                    // A fake result keeps its effect 1.5 seconds.
                                    float fTime = 1.5f;
                                    Transform trans = m_traAntiqueResultEfect.transform;
                                    CEngineTools.ChangeLayer(trans, BomberUiManager.Instance.Camera2DHigh.gameObject.layer);
                                    LoadUiEffect(91101071, m_traAntiqueResultEfect.transform, ref AntiqueResultEffectKey);
                                    TimeCallBack.BeginForNormalCallBack(m_uiResultTimer, fTime, RemoveResultEffect);
                                }
                            }
                            // Both branches schedule the property reveal after
                            // m_fAntiqueAppraisalSetPropertyTime. With the default, it starts 0.2
                            // seconds after the result effect.
                            TimeCallBack.BeginForNormalCallBack(m_uiRealOrFakeEffectTimer, m_fAntiqueAppraisalSetPropertyTime, PlayAntiqueResultEffect);
                        }

                        // After appraisal, only the marker matching the result remains visible.
                        if (m_traRealEffectPosRoot != null)
                        {
                            SetActive(m_traRealEffectPosRoot.gameObject,pItemInfo.nRealOrFake == 0);
                        }
                        if (m_traFakeEffectRoot != null)
                        {
                            SetActive(m_traFakeEffectRoot.gameObject, pItemInfo.nRealOrFake == 1);
                        }
                        


                    }

                    if (m_aAppraisalBtn != null)
                    {
                        // The appraise button shows only while an appraisal is still possible
                        // (state 1).
                        SetActive(m_aAppraisalBtn.gameObject , (VislbleDegressInfo.nComplateState == 1));
                    }


                    if (m_uiTableBtn != null)
                    {
                        m_uiTableBtn.Reposition();
                    }


                }

                if (m_traInCompleteRoor != null)
                {
                    SetActive(m_traInCompleteRoor.gameObject , VislbleDegressInfo.nComplateState == 1);
                }
            }



        }
        /// <summary>
        /// 刷新古董物品状态
        /// </summary>
        void RefreshItemState()
        {
            // Refreshes each cell currently in use with its own item. A cell without an item gets
            // -1 as the real/fake value.
            if (m_aListControl != null)
            {
                UiAntiqueItemPanel aPanel = null;
                for (int i = 0; i < m_aListControl.LtUsed.Count; i++)
                {
                    if (m_aListControl.LtUsed[i] != null)
                    {
                         aPanel = m_aListControl.LtUsed[i].GetComponent<UiAntiqueItemPanel>();
                        if (aPanel != null)
                        {
                            aPanel.RefreshItemState(aPanel.AntiqueItemInfo, aPanel.AntiqueItemInfo != null ? aPanel.AntiqueItemInfo.nRealOrFake : -1);
                        }
                        
                    }

                }
            }

        }

        /// <summary>
        /// Stops the countdown and removes both result effect ids. The caller need not know whether
        /// the real or fake one is playing.
        /// </summary>
        void RemoveResultEffect(object iTarge)
        {
            TimeCallBack.StopAllSelf(m_uiResultTimer);
            if (m_traAntiqueResultEfect != null)
            {
                RemoveUiEffect(91101071, m_traAntiqueResultEfect, ref AntiqueResultEffectKey);
                RemoveUiEffect(91101072, m_traAntiqueResultEfect, ref AntiqueResultEffectKey);
            }
        }

        /// <summary>
        /// Starts the property reveal from step 0. Resetting the real/fake effects here also stops
        /// m_uiRealOrFakeEffectTimer.
        /// </summary>
        void PlayAntiqueResultEffect(object iTarget)
        {

            SetAntiqueDefaultEffect();
            m_nEffectIndex = 0;
            TimeCallBack.StopAllSelf(m_uiItemEffectTimer);
            PlayAntiqueItemEffect(null);

        }
        void SetAntiqueDefaultEffect()
        {
            TimeCallBack.StopAllSelf(m_uiRealOrFakeEffectTimer);
            if (m_traFakeEffect != null)
            {
                SetActive(m_traFakeEffect.gameObject , false);
            }
            if (m_traRealEffect != null)
            {
                SetActive(m_traRealEffect.gameObject , false);
            }
            
        }
        /// <summary>
        /// Hides every per-property marker in both lists. Reveal steps show them again one by one
        /// for fake items.
        /// </summary>
        void SetFakeAntique()
        {
            if (m_ltFakeProp != null)
            {
                for (int i = 0; i < m_ltFakeProp.Count; i++)
                {
                    if (m_ltFakeProp[i] != null)
                    {
                        SetActive(m_ltFakeProp[i].gameObject , false);
                    }
                }
            }
            if (m_ltRealProp != null)
            {
                for (int i = 0; i < m_ltRealProp.Count; i++)
                {
                    if (m_ltRealProp[i] != null)
                    {
                       SetActive(m_ltRealProp[i].gameObject , false);
                    }
                }
            }
        }

        
        /// <summary>
        /// Next reveal step. It indexes m_ltPropertyEffectRootList, and each step chooses which
        /// label to rewrite.
        /// </summary>
        int m_nEffectIndex = 0;
        /// <summary>
        /// One reveal step. It moves the property effect to the root at m_nEffectIndex and
        /// schedules the next step. It also rewrites the matching label, shows the fake-item marker
        /// for it, and sets isAutoAppraisal while the one-key queue has entries.
        /// </summary>
        void PlayAntiqueItemEffect(object iTarget)
        {
                // Steps continue while the index is inside the root array. The next call after the
                // last root stops the timer and resets the index to 0.
                if (m_ltPropertyEffectRootList != null && m_nEffectIndex < m_ltPropertyEffectRootList.Length)
                {

                    if (m_ltPropertyEffectRootList[m_nEffectIndex] != null)
                    {
                        Transform traEffectRoot = m_ltPropertyEffectRootList[m_nEffectIndex].transform;


                        // The previous root's effect is removed before loading on the current one,
                        // so only one root carries effect 91101068 at a time.
                        if (m_nLastEffectIndex < m_ltPropertyEffectRootList.Length  && m_nLastEffectIndex >= 0)
                        {
                            RemoveUiEffect(91101068, m_ltPropertyEffectRootList[m_nLastEffectIndex].transform, ref PropertyEffectKey);
                        }
                        m_nLastEffectIndex = m_nEffectIndex;



                        SetActive(m_ltPropertyEffectRootList[m_nEffectIndex].gameObject , true);
                        LoadUiEffect(91101068, traEffectRoot, ref PropertyEffectKey);

                    }
                    // Rescheduled before the label work, so the chain keeps its pace even when a
                    // step writes nothing.
                    TimeCallBack.BeginForNormalCallBack(m_uiItemEffectTimer, floItemEffectTime, PlayAntiqueItemEffect);

                    if(m_aUiLogic.CurrAntiqueItemInfo!=null)
                    {
                        CAntiqueVisibleInfo visibleInfo = m_aUiLogic.CurrAntiqueItemInfo.VisibleInfo;
                        if (visibleInfo == null)
                        {
                            return;
                        }
                        // Step 0 rewrites the year range with the same rules as
                        // UpdateAppraisalInfo. Fake items also show m_ltFakeProp[0].
                        if (m_nEffectIndex == 0)
                        {
                            //设置年代的特效-属性设置开始

                            if (m_aAntiYears != null)
                            {
                                string StrMinYear = string.Empty;
                                string StrMaxYear = string.Empty;

                                if (m_aUiLogic.CurrAntiqueItemInfo.nRealOrFake == 1)
                                {
                                    if (visibleInfo.m_nFakeMinYears != null)
                                    {
                                        if (visibleInfo.m_nFakeMinYears.year_int < 0)
                                        {
                                            if (CGameMaster.Instance.CurLanguage == E_Language.E_English)
                                            {
                                                StrMinYear = System.Math.Abs(visibleInfo.m_nFakeMinYears.year_int).ToString();
                                            }
                                            else
                                            {
                                                StrMinYear = CTools.GetTextByStrID(90091355) + Mathf.Abs(visibleInfo.m_nFakeMinYears.year_int);
                                            }

                                        }
                                        else
                                        {
                                            StrMinYear = visibleInfo.m_nFakeMinYears.year_int.ToString();
                                        }
                                    }

                                    if (visibleInfo.m_nFakeMaxYears != null)
                                    {
                                        if (visibleInfo.m_nFakeMaxYears.year_int < 0)
                                        {
                                            if (CGameMaster.Instance.CurLanguage == E_Language.E_English)
                                            {
                                                StrMaxYear = System.Math.Abs(visibleInfo.m_nFakeMaxYears.year_int) + " " + CTools.GetTextByStrID(90091355);
                                            }
                                            else
                                            {
                                                StrMaxYear = CTools.GetTextByStrID(90091355) + Mathf.Abs(visibleInfo.m_nFakeMaxYears.year_int);
                                            }

                                        }
                                        else
                                        {
                                            StrMaxYear = visibleInfo.m_nFakeMaxYears.year_int.ToString();
                                        }
                                    }
                                    m_aAntiYears.text = "[a3a6b9]" + StrMinYear + CTools.GetTextByStrID(90175337) + StrMaxYear + "[-]";

                                    // Fake markers at indices 0, 1 and 5 go with years, dynasty
                                    // and rarity. Indices 2, 3 and 4 of m_ltRealProp go with
                                    // texture, style and integrity.
                                    if (m_ltFakeProp != null && m_ltFakeProp.Count > m_nEffectIndex)
                                    {
                                        if (m_ltFakeProp[m_nEffectIndex] != null)
                                        {
                                            SetActive(m_ltFakeProp[m_nEffectIndex].gameObject , true);
                                        }
                                    }
                                }
                                else
                                {
                                    if (visibleInfo.m_nMinYears != null && visibleInfo.m_nMaxYears != null)
                                    {
                                        if (visibleInfo.m_nMinYears.year_int < 0)
                                        {
                                            if (CGameMaster.Instance.CurLanguage == E_Language.E_English)
                                            {
                                                StrMinYear = System.Math.Abs(visibleInfo.m_nMinYears.year_int).ToString();
                                            }
                                            else
                                            {
                                                StrMinYear = CTools.GetTextByStrID(90091355) + Mathf.Abs(visibleInfo.m_nMinYears.year_int);
                                            }

                                        }
                                        else
                                        {
                                            StrMinYear = visibleInfo.m_nMinYears.year_int.ToString();
                                        }

                                        if (visibleInfo.m_nMaxYears.year_int < 0)
                                        {
                                            if (CGameMaster.Instance.CurLanguage == E_Language.E_English)
                                            {
                                                StrMaxYear = System.Math.Abs(visibleInfo.m_nMaxYears.year_int) + " " + CTools.GetTextByStrID(90091355);
                                            }
                                            else
                                            {
                                                StrMaxYear = CTools.GetTextByStrID(90091355) + Mathf.Abs(visibleInfo.m_nMaxYears.year_int);
                                            }

                                        }
                                        else
                                        {
                                            StrMaxYear = visibleInfo.m_nMaxYears.year_int.ToString();
                                        }


                                        m_aAntiYears.text = StrMinYear + CTools.GetTextByStrID(90175337) + StrMaxYear;

                                    }
                                }
                            }
                            //设置年代的特效-属性设置结束
                        }
                        else if (m_nEffectIndex == 1)
                        {
                            if (m_uiLabelAge != null && visibleInfo.m_nDynasty != null && visibleInfo.m_nAge != null)
                            {

                                if (m_aUiLogic.CurrAntiqueItemInfo.nRealOrFake == 1)
                                {
                                    if(visibleInfo.m_nFakeDynasty!=null && visibleInfo.m_nFakeDynasty.name_id!=null && visibleInfo.m_FakeAge!=null)
                                    {
                                        string afterString = visibleInfo.m_nFakeDynasty.name_id.Txt + "·" + visibleInfo.m_FakeAge.name_id;
                                        m_uiLabelAge.text = "[a3a6b9]" + afterString + "[-]";
                                    }
                                    

                                    // Step 1 shows m_ltFakeProp[1] for fake items even when their
                                    // fake dynasty data are missing.
                                    if (m_ltFakeProp != null && m_ltFakeProp.Count > m_nEffectIndex)
                                    {
                                        if (m_ltFakeProp[m_nEffectIndex] != null)
                                        {
                                            SetActive(m_ltFakeProp[m_nEffectIndex].gameObject , true);
                                        }
                                    }
                                    
                                }
                                else
                                {
                                    
                                    string afterString = visibleInfo.m_nDynasty.name_id.Txt + "·" + visibleInfo.m_nAge.name_id;
                                    m_uiLabelAge.text = afterString;
                                }
                                  
                            }
                        }
                        else if (m_nEffectIndex == 2)
                        {
                            if (m_aAntiTexture != null)
                            {
                                if(m_aUiLogic.CurrAntiqueItemInfo.nRealOrFake == 1)
                                {
                                    if(visibleInfo.m_nTexture!=null)
                                    {
                                        m_aAntiTexture.text = "[1ff634]" + CTools.GetTextByTxtData(visibleInfo.m_nTexture.name_id) + "[-]";
                                    }
                                        

                                    // Step 2 shows m_ltRealProp[2] for fake items whether or not a
                                    // texture exists.
                                    if (m_ltRealProp != null && m_ltRealProp.Count > m_nEffectIndex)
                                    {
                                        if (m_ltRealProp[m_nEffectIndex] != null)
                                        {
                                            SetActive(m_ltRealProp[m_nEffectIndex].gameObject , true);
                                        }

                                    }
                                }
                                else if (visibleInfo.m_nTexture != null)
                                {
                                    m_aAntiTexture.text = CTools.GetTextByTxtData(visibleInfo.m_nTexture.name_id);
                                }

                            }

                        }
                        else if (m_nEffectIndex == 3)
                        {
                            if (m_aUiLogic.CurrAntiqueItemInfo.nRealOrFake == 1)
                            {
                                if (m_uiLabelStyle != null && visibleInfo.m_nStyle != null)
                                {
                                    m_uiLabelStyle.text = "[1ff634]" + visibleInfo.m_nStyle.name_id + "[-]";
                                }
                                // Step 3 writes the style's name_id directly, while
                                // UpdateAppraisalInfo passes it through GetTextByTxtData.
                                if (m_ltRealProp != null && m_ltRealProp.Count > m_nEffectIndex)
                                {
                                    if (m_ltRealProp[m_nEffectIndex] != null)
                                    {
                                        SetActive(m_ltRealProp[m_nEffectIndex].gameObject, true);
                                    }
                                }
                            }
                            else if (m_uiLabelStyle != null && visibleInfo.m_nStyle != null)
                            {
                                m_uiLabelStyle.text = visibleInfo.m_nStyle.name_id;
                            }                                                      
                        }
                        else if (m_nEffectIndex == 4)
                        {
                            if (m_aAntiIntegrity != null)
                            {
                                if (m_aUiLogic.CurrAntiqueItemInfo.nRealOrFake == 1)
                                {
                                    m_aAntiIntegrity.text = "[1ff634]" + m_aUiLogic.CurrAntiqueItemInfo.GetAntiqueCompletion(visibleInfo.m_fIntegrity) + "[-]";

                                    if (m_ltRealProp != null && m_ltRealProp.Count > m_nEffectIndex)
                                    {
                                        if (m_ltRealProp[m_nEffectIndex] != null)
                                        {
                                            SetActive(m_ltRealProp[m_nEffectIndex].gameObject,true);
                                        }
                                    }
                                }
                                else
                                {
                                    m_aAntiIntegrity.text = m_aUiLogic.CurrAntiqueItemInfo.GetAntiqueCompletion(visibleInfo.m_fIntegrity);
                                }
                            }                                                     
                        }
                        else if (m_nEffectIndex == 5)
                        {
                            // Step 5 uses rarity key 5 for fake items, as UpdateAppraisalInfo
                            // does.
                            if (m_uiLabelRare != null)
                            {
                                if (m_aUiLogic.CurrAntiqueItemInfo.nRealOrFake == 1)
                                {
                                    int nRare = 5;
                                    AntiqueValuableData antiqueValuableData = null;
                                    AntiqueValuableData.Dict.TryGetValue(nRare ,out antiqueValuableData );
                                    if(antiqueValuableData!=null)
                                    {
                                        m_uiLabelRare.text = "[a3a6b9]" + antiqueValuableData.name + "[-]";
                                    }
                                    
                                    if (m_ltFakeProp != null && m_ltFakeProp.Count > m_nEffectIndex)
                                    {
                                        if (m_ltFakeProp[m_nEffectIndex] != null)
                                        {
                                            SetActive(m_ltFakeProp[m_nEffectIndex].gameObject, true);
                                        }
                                    }

                                }
                                else
                                {
                                    int nRare = visibleInfo.m_nRarityId;
                                    AntiqueValuableData antiqueValuableData = null;
                                    AntiqueValuableData.Dict.TryGetValue(nRare, out antiqueValuableData);
                                    if (antiqueValuableData != null)
                                    {
                                        m_uiLabelRare.text = antiqueValuableData.name;
                                    }
                                }
                            }

                        }
                        // Advanced only after a step has passed the CurrAntiqueItemInfo and
                        // VisibleInfo checks.
                        m_nEffectIndex++;
                    }
                    else
                    {
                        // End of the reveal. Resetting to 0 lets RemoveEffect and the next reveal
                        // start from the first root.
                        TimeCallBack.StopAllSelf(m_uiItemEffectTimer);
                        m_nEffectIndex = 0;
                    }

                    
                }

            // Runs on every step, not only the last, so the next one-key item can start while the
            // current reveal is still running. Update's RemoveEffect then cuts the reveal short.
            if(selectList.Count>0)
            {
                isAutoAppraisal = true;
            }
        }
        #endregion

        #region 清除显示

        //清除显示古董文字界面
        void ClearTextMsg()
        {
            // Empties the name, price, collection property and detail labels. The checks use
            // UnityEngine.Object's implicit bool, which is false for destroyed objects too.
            if (m_aAntiName)
            {
                m_aAntiName.text = string.Empty;
            }

            if (m_aAntiMayPrice)
            {
                m_aAntiMayPrice.text = string.Empty;
            }

            if(m_uiCollectProperty!=null)
            {
                m_uiCollectProperty.text = string.Empty;
            }

            if (m_aAntiYears)
            {
                m_aAntiYears.text = string.Empty;
            }
            if (m_uiLabelAge)
            {
                m_uiLabelAge.text = string.Empty;
            }
            if (m_aAntiCategory)
            {
                m_aAntiCategory.text = string.Empty;
            }
            if (m_aAntiType)
            {
                m_aAntiType.text = string.Empty;
            }
            if (m_aAntiTexture)
            {
                m_aAntiTexture.text = string.Empty;
            }

            if (m_aAntiIntegrity)
            {
                m_aAntiIntegrity.text = string.Empty;
            }
        }
        #endregion

        #region 古董显示信息

        void SetAntiqueModel()
        {

            CAntiqueItemInfo pItemInfo = m_aUiLogic.CurrAntiqueItemInfo;
            // A new model is built only when the antique's first model id is non-zero. Otherwise
            // the previous model stays.
            if (m_trsModRoot != null && pItemInfo.AntiqueBaseData.arrModId != null && pItemInfo.AntiqueBaseData.arrModId.Length > 0 && pItemInfo.AntiqueBaseData.arrModId[0] != 0)
            {
                if (this.m_aModel != null)
                {
                    this.m_aModel.Destroy();
                    this.m_aModel = null;
                }

                // TT.rot is enabled only when rotate equals 1, so other antiques sit still.
                TT.rot aRot = m_trsModRoot.GetComponent<TT.rot>();
                if (aRot != null)
                {
                    if (pItemInfo.AntiqueBaseData.rotate == 1)
                    {
                        aRot.enabled = true;
                    }
                    else
                    {
                        aRot.enabled = false;
                    }
                }
                // Each new model starts facing 180° about Y, whatever rotation the previous one
                // was left at.
                m_trsModRoot.transform.eulerAngles = new Vector3(0, 180, 0);
                this.m_aModel = new CSpriteModel(null);
                // Temporary persistence is passed to the resource manager for this model.
                this.m_aModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Temporary;
                // The finish handler hooks up touch spinning once the model has loaded. Release
                // detaches it.
                m_aModel.EventOnModelFinish += OnModelFinish;
                SourceData aData = null;
                SourceData.Dict.TryGetValue(pItemInfo.AntiqueBaseData.arrModId[0], out aData);
                m_aModel.Create("AppraisaModel", aData.SourcePath, true, 0);
                if (this.m_aModel != null)
                {
                    // The model is attached under m_trsModRoot in the UI's 3D view.
                    BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aModel, m_trsModRoot, true);
                }
            }

        }
        //古董模型加载完成顺便设置面盘
        void OnModelFinish()
        {
            // Makes the loaded model spinnable by touch: it adds a MeshRenderer if none exists and
            // points m_uiTouchSpinNew at that transform, keeping the model's rotation.
            if (m_uiTouchSpinNew != null)
            {
                var obj = m_aModel.HostModel.GetComponent<MeshRenderer>();
                if (obj == null)
                {
                    obj = m_aModel.HostModel.AddMissingComponent<MeshRenderer>();
                }

                if (obj != null)
                {
                    // The rotation is read before the target is set and written back afterwards.
                    Quaternion currQuaternion = obj.transform.localRotation;
                    m_uiTouchSpinNew.target = obj.transform;
                    m_uiTouchSpinNew.target.localRotation = currQuaternion;
                }

            }
        }

        //设置古董特效
        void SetAntiqueEffect()
        {
            CAntiqueItemInfo pItemInfo = m_aUiLogic.CurrAntiqueItemInfo;
            // Like SetAntiqueModel, the effect model is rebuilt only when the first effect id is
            // non-zero.
            if (m_trsEffectRoot != null && pItemInfo.AntiqueBaseData.arrEffect_ids!= null  && pItemInfo.AntiqueBaseData.arrEffect_ids.Length > 0 && pItemInfo.AntiqueBaseData.arrEffect_ids[0] != 0)
            {
                if (this.m_aEffectModel != null)
                {
                    this.m_aEffectModel.Destroy();
                    this.m_aEffectModel = null;
                }
                this.m_aEffectModel = new CSpriteModel(null);
                SourceData aData = null;
                SourceData.Dict.TryGetValue(pItemInfo.AntiqueBaseData.arrEffect_ids[0], out aData);
                m_aEffectModel.Create("AppraisaEffect", aData.SourcePath);
                if (this.m_aEffectModel != null)
                {
                    BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aEffectModel, m_trsEffectRoot, true);
                }
            }

        }

        void UpdateAntiqueNameBgSpriteWidth()
        {
            if (m_uiSpriteAntiqueNameBg != null)
            {
                // With a 180-pixel name and a gap of 20, the background is 220 wide. With a
                // minimum of 250, it becomes 250.
                int n = m_aAntiName.width + m_nGapAntiqueNameLabelAndSpriteBg * 2;
                m_uiSpriteAntiqueNameBg.width = (n < m_nMinBgWidthAntiqueNameBg) ? m_nMinBgWidthAntiqueNameBg : n;
            }
        }

        #endregion

        #region  关闭按钮事件

        /// <summary>
        /// 鉴别结束后隐藏鉴定完成特效
        /// </summary>
        void OnAppraisalEnd()
        {
                // Called by HideEffect after the completion delay and by RefreshCompleteInfo.
                if (m_objAntiqueAppraisalCompleteEffect != null)
                {
                    SetActive(m_objAntiqueAppraisalCompleteEffect.gameObject , false);
                }
        }

        #endregion

        #region 点击事件

        void OnClickCheckAllAntique(GameObject go)
        {
            if(m_aUiLogic!=null)
            {
                m_aUiLogic.CheckAllAntique();
            }
        }

        void OnAppraisal(GameObject go)
        {
            // The button path passes its GameObject. ShowNextEfect passes null, which
            // AppraisalItem treats differently when the selection has changed.
            AppraisalItem(go);

        }

        #region 一键鉴定，一键出售
        void AllDoEvent(AntiqueAllDoType type, List<CAntiqueItemInfo> selectList)
        {
            // Stores the caller's list object. The Sell case only stores it, so nothing in Update
            // runs for it because isAutoAppraisal stays false.
            this.selectList = selectList;
            switch (type)
            {
                case AntiqueAllDoType.Appraisal:
                    isAutoAppraisal = true;
                    break;
                case AntiqueAllDoType.Sell:
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Item of the last appraisal request. AppraisalItem compares it with the current
        /// selection.
        /// </summary>
        private CAntiqueItemInfo aAppraisalItemInfo;

        /// <summary>
        /// Requests an appraisal of the current item when no completion is in progress. An already
        /// appraised item gets notice 90190100, and unappraised ones go to OnRealyAppraisal once
        /// IsCanAuthenticate agrees.
        /// </summary>
        void AppraisalItem(GameObject go=null)
        {
            if (m_aUiLogic == null)
            {
                return;
            }
            if (!m_bComplateFinsh)
            {
                CAntiqueItemInfo pItemInfo = m_aUiLogic.CurrAntiqueItemInfo;
                //如果已经在加载特效，则放弃点击的古董物品
                    if(selectList.Count == 0 && go == null && aAppraisalItemInfo!=null && aAppraisalItemInfo.strUid != pItemInfo.strUid)
                {
                    // Skips an automatic (go null) request outside a one-key batch when the user
                    // has moved to another item since the last request.
                    return;
                }
                if(pItemInfo!=null)
                {
                    // Recorded before the state check, so the next automatic request is compared
                    // with this item even if no request is sent.
                    aAppraisalItemInfo = pItemInfo;
                    if (pItemInfo.VislbleDegressInfo != null && pItemInfo.VislbleDegressInfo.nComplateState == 1)
                    {
                        // Stops timers keyed on the effect origin before a new request.
                        TimeCallBack.StopAllSelf(m_traEffectDefaultPos);
                        if (m_aUiLogic.CurrAntiqueItemInfo != null)
                        {

                            if (m_aUiLogic.IsCanAuthenticate())
                            { 
                                OnRealyAppraisal(null);
                                
                            }
                        }

                    }
                    else
                    {
                        // State 0 means already appraised, so no request is sent and notice
                        // 90190100 is shown.
                        m_aUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90190100));
                    }
                }
                
            }
        }

        //隐藏鉴定完成特效
        void HideEffect(object iTarget)
        {
            // Fired by m_uiEffectPlayTimer. It stops that timer and hides the completion effect.
            TimeCallBack.StopAllSelf(m_uiEffectPlayTimer);
            OnAppraisalEnd();
        }

        /// <summary>
        /// Sends the appraisal request through the logic. The result arrives later through
        /// EventUpdateAppraisalComplete.
        /// </summary>
        void OnRealyAppraisal(object aTarget)
        {
                m_aUiLogic.OnSendAppraisal();
        }

        /// <summary>
        /// Flips the logic's auto-appraisal mode and syncs the toggle to it. When the mode is on,
        /// ShowNextEfect chains appraisals.
        /// </summary>
        void OnClickAutoAppraisal(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.SetAutoAppraisalAntique(!m_aUiLogic.BAutoAppraisal);
                if (m_BtnAutoAppraisal != null)
                {
                    m_BtnAutoAppraisal.Set(m_aUiLogic.BAutoAppraisal);
                }
            }
        }

        /// <summary>
        /// Scrolls the list one page forward. OnClickLeft uses -1 for one page back.
        /// </summary>
        void OnClickRight(GameObject go)
        {
            if (m_aListControl != null && m_aListControl.m_uiScrollView != null)
            {
                m_aListControl.m_uiScrollView.ChangePageByNowPage(1, true);
            }
        }

        void OnClickLeft(GameObject go)
        {
            if (m_aListControl != null && m_aListControl.m_uiScrollView != null)
            {
                m_aListControl.m_uiScrollView.ChangePageByNowPage(-1, true);
            }
        }

        #endregion


        #region 新增

        #region 模拟按钮

        /// <summary>
        /// Selling depends on state: an appraised real item asks for confirmation with text
        /// 90095689, an appraised fake sells directly, and an unappraised item asks with text
        /// 90095690.
        /// </summary>
        void OnClickSell(GameObject go)
        {
            if(m_aUiLogic!=null)
            {
                CAntiqueItemInfo currInfo = m_aUiLogic.CurrAntiqueItemInfo;
                if (currInfo != null && currInfo.VislbleDegressInfo != null)
                {
                    int startDescID = 0;
                    bool IsAppraisal = (currInfo.VislbleDegressInfo.nComplateState == 0);
                    if (IsAppraisal)
                    {
                        if (currInfo.nRealOrFake == 0)
                        {
                            startDescID = 90095689;
                            m_aUiLogic.SellSecondSure(currInfo, startDescID);
                        }
                        else
                        {
                            m_aUiLogic.SendSellAntiqueMsg(currInfo);
                        }
                    }
                    else
                    {
                        startDescID = 90095690;
                        m_aUiLogic.SellSecondSure(currInfo,startDescID);
                    }
                }
            }
        }

        void OnClickCollect(GameObject go)
        {
            if(m_aUiLogic!=null && m_aUiLogic.CurrAntiqueItemInfo!=null)
            {
                CAntiqueRedPoint antiqueRedPoint = m_aUiLogic.GetAntiqueRedPoint(m_aUiLogic.CurrAntiqueItemInfo);
                if(antiqueRedPoint!=null)
                {
                    // -1 marks a red point without a theme template. Nothing happens then, not
                    // even a notice.
                    int nLevelTempleteId = -1;

                    if (antiqueRedPoint.ThemeTempLate != null)
                    {

                        nLevelTempleteId = antiqueRedPoint.ThemeTempLate.nOpenLevel;
                    }
                        

                    if (nLevelTempleteId != -1)
                    {
                        // Opens the collection view for this red point's theme and collection when
                        // the role meets nOpenLevel. Otherwise it shows notice 90094151 with that
                        // level.
                        if (m_aUiLogic.MoudlePlay.RoleInfo.ComparisonLevel(nLevelTempleteId))
                        {
                            m_aUiLogic.OpenAntiqueCollect(antiqueRedPoint.nAntiqueThemeId, antiqueRedPoint.nCollectId);
                        }
                        else
                        {
                            //收藏等级不到
                            m_aUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90094151, nLevelTempleteId));
                        }
                    }
                    
                }

            }
        }
        #endregion 


        /// <summary>
        /// Handles the list-removal event. The popup is rebuilt only when its entry count no longer
        /// matches AntiqueDynastyList, then the logic reselects through ChooseDynasty(0).
        /// </summary>
        void UpdateAntiqueInfo(CItemBaseInfo info)
        {
            
            
            if (m_aUiLogic != null && m_aPopupAge != null)
            {
                if (m_aUiLogic.AntiqueDynastyList != null &&
                    m_aPopupAge != null &&
                    m_aPopupAge.datas != null &&
                    m_aUiLogic.AntiqueDynastyList.Count != m_aPopupAge.datas.Count)
                {
                    FreshDynastyPopup();
                }
            }
                
            OnDynastyChange();
        }

        void OnBlackMarketSellBtn(GameObject go)
        {
            if(m_aUiLogic!=null)
            {
                m_aUiLogic.OnBlackMarketSellBtn();
            }
        }

        #region 一键鉴定&一键出售
        /// <summary>
        /// Opens the one-key appraisal window only at VIP m_nOneKeyVip or above, handing it the
        /// current list and this logic. Otherwise an ask box with text 90200557 offers the VIP
        /// window.
        /// </summary>
        void OnClickAllAppraisal(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                if(m_aUiLogic.MoudlePlay.RoleInfo.VipLevel >= m_nOneKeyVip)
                {
                    // The cast assumes OpenUiForType returns a UiAntiqueAllDoLogic for this window
                    // type.
                    UiAntiqueAllDoLogic aLogic = (UiAntiqueAllDoLogic)m_aUiLogic.MoudlePlay.OpenUiForType(E_UIForType.AntiqueAllDoAppraisal);
                    aLogic.CurrentAntiqueItemList = m_aUiLogic.CurrentAntiqueItemList;
                    aLogic.AppraisalLogic = m_aUiLogic;
                }
                else
                {
                    m_aUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90200557), () =>
                    {
                        m_aUiLogic.MoudlePlay.OpenUiForType(E_UIForType.UiVipWindow);
                    }, string.Empty);
                }

            }
        }

        /// <summary>
        /// Same VIP gate for one-key selling, opening the window type AntiqueAllDoWindow.
        /// </summary>
        void OnClickAllSell(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                if (m_aUiLogic.MoudlePlay.RoleInfo.VipLevel >= m_nOneKeyVip)
                {
                    UiAntiqueAllDoLogic aLogic = (UiAntiqueAllDoLogic)m_aUiLogic.MoudlePlay.OpenUiForType(E_UIForType.AntiqueAllDoWindow);
                    aLogic.CurrentAntiqueItemList = m_aUiLogic.CurrentAntiqueItemList;
                    aLogic.AppraisalLogic = m_aUiLogic;
                }
                else
                {
                    m_aUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90200557), () =>
                    {
                        m_aUiLogic.MoudlePlay.OpenUiForType(E_UIForType.UiVipWindow);
                    }, string.Empty);
                }
            }
        }

        /// <summary>
        /// Opens the result window with the items and then selects the first panel SetupObjs
        /// produced. That is whichever item that recycled cell currently shows.
        /// </summary>
        void ShowAllAppraisalResult(List<CAntiqueItemInfo> itemInfos)
        {
            if (m_aUiLogic != null)
            {
                UiAntiqueAllDoAppraisalResultLogic aLogic = (UiAntiqueAllDoAppraisalResultLogic)m_aUiLogic.MoudlePlay.OpenUiForType(E_UIForType.AntiqueAllDoAppraisalResult);
                aLogic.ResultAntiqueItemInfos = itemInfos;

            }
            // Goes through OnClickItem, so the selection changes only if that panel's uid differs
            // from the current item.
            OnClickItem(allPanel[0], allPanel[0].nIndex);
            allPanel[0].SetToggle(true);

            RefreshSelectAntiquePos(allPanel[0].nIndex);
        }

        /// <summary>
        /// Scrolls to nPos and rechecks the cell showing the current uid. -1 asks for the current
        /// item's index to be found by uid first.
        /// </summary>
        void RefreshSelectAntiquePos(int nPos)
        {
                string strStrUid = null;
                if (m_aUiLogic != null)
                {
                    //与现在选中的古董一样则不跳转
                    if (m_aUiLogic.CurrAntiqueItemInfo != null)
                    {
                        strStrUid = m_aUiLogic.CurrAntiqueItemInfo.strUid;
                    }

                //在点击鉴别/一键出售后刷新会传-1
                if (nPos == -1 && !string.IsNullOrEmpty(strStrUid) && m_aUiLogic.CurrentAntiqueItemList != null)
                {
                    // For example, with the current uid at position 4, nPos becomes 4. If the uid
                    // is not found, nPos stays -1 and nothing scrolls.
                    for (int i = 0; i < m_aUiLogic.CurrentAntiqueItemList.Count; i++)
                    {
                        if (m_aUiLogic.CurrAntiqueItemInfo.strUid == m_aUiLogic.CurrentAntiqueItemList[i].strUid)
                        {
                            nPos = i;
                            break;
                        }
                    }
                }

                    
                    if (m_aListControl != null && nPos != -1)
                    {
                        m_aListControl.GotoIndex(nPos);
                        //主要是为了刷新界面
                    if (!string.IsNullOrEmpty(strStrUid))
                    {
                        // Rechecks the panel whose uid matches. Other cells are left as they are.
                        m_aListControl.RefreshPanelInfo<UiAntiqueItemPanel>((UiAntiqueItemPanel aPanel) =>
                        {
                            if (aPanel != null)
                            {
                                if (aPanel.strAntiqueId == strStrUid)
                                {
                                    aPanel.SetToggle(true);
                                }
                            }
                        }
                        );
                    }
                       
                    }
                }
        }



        /// <summary>
        /// 更新估值数量
        /// </summary>
        /// <param name="nNewPrice"></param>
        /// <param name="nOldPrice"></param>
        /// <param name="nAntiqueCurState">物品当前的状态</param>
        void UpdateAntiquePrice(int nNewPrice, int nOldPrice, int nAntiqueCurState = -1 ,bool IsPlayAnim = true)
        {
            // Cancels a running change animation keyed on the label before a new value is shown.
            TimeCallBack.StopAllSelf(m_uiLabelPriceChange);
            if (m_aUiLogic != null && m_aUiLogic.CurrAntiqueItemInfo!=null)
            {
                float m_nNewPrice = nNewPrice;
                float m_nOldPrice = nOldPrice;
                float m_nFloatSecond = 0;
                int itemId = 0;//货币类型

                
                // True when both values share a sign, with zero counting for either. New 300 with
                // old 0 animates. New -50 with old 20 does not.
                bool IsNew_ele_old = (m_nNewPrice >= 0 && m_nOldPrice >= 0) || (m_nNewPrice <= 0 && m_nOldPrice <= 0);

                if (m_uiLabelPriceChange != null)
                {
                    // State 0 converts with the real item's sail_type rate, or silver for fakes,
                    // and rewrites the main price from the stored base value. Other states use
                    // silver and leave the main price alone.
                    if (nAntiqueCurState == 0)
                    {

                        float oldDisplayPrice = (float)m_aUiLogic.CurrAntiqueItemInfo.VisibleInfo.nAntiquePriceValue;

                        if (m_aUiLogic.CurrAntiqueItemInfo.nRealOrFake == 0)
                        {
                            if (m_aUiLogic.CurrAntiqueItemInfo.AntiqueBaseData.sail_type == 1)// 银两
                            {
                                m_nNewPrice *= AntiqueConfigCltData.Get().vlaue_to_silver;
                                m_nOldPrice *= AntiqueConfigCltData.Get().vlaue_to_silver;
                                oldDisplayPrice *= AntiqueConfigCltData.Get().vlaue_to_silver;
                                itemId = CTools.GetCurrencyId(E_CoinType.Silver);
                            }

                            else if (m_aUiLogic.CurrAntiqueItemInfo.AntiqueBaseData.sail_type == 2)//金钱
                            {
                                m_nNewPrice *= AntiqueConfigCltData.Get().vlaue_to_gold;
                                m_nOldPrice *= AntiqueConfigCltData.Get().vlaue_to_gold;
                                oldDisplayPrice *= AntiqueConfigCltData.Get().vlaue_to_gold;
                                itemId = CTools.GetCurrencyId(E_CoinType.Gold);
                            }

                            else if (m_aUiLogic.CurrAntiqueItemInfo.AntiqueBaseData.sail_type == 3)//元宝
                            {
                                m_nNewPrice *= AntiqueConfigCltData.Get().vlaue_to_jade;
                                m_nOldPrice *= AntiqueConfigCltData.Get().vlaue_to_jade;
                                oldDisplayPrice *= AntiqueConfigCltData.Get().vlaue_to_jade;
                                itemId = CTools.GetCurrencyId(E_CoinType.Jade);
                            }
                        }
                        else
                        {
                            m_nNewPrice *= AntiqueConfigCltData.Get().vlaue_to_silver;
                            m_nOldPrice *= AntiqueConfigCltData.Get().vlaue_to_silver;
                            oldDisplayPrice *= AntiqueConfigCltData.Get().vlaue_to_silver;
                            itemId = CTools.GetCurrencyId(E_CoinType.Silver);

                        }

                        if(m_aAntiMayPrice != null)
                        {
                            m_aAntiMayPrice.text = Mathf.FloorToInt(oldDisplayPrice).ToString();
                        }
                            

                    }
                    else
                    {
                        m_nNewPrice *= AntiqueConfigCltData.Get().vlaue_to_silver;
                        m_nOldPrice *= AntiqueConfigCltData.Get().vlaue_to_silver;
                        itemId = CTools.GetCurrencyId(E_CoinType.Silver);
                    }

                    if (m_uiAntiMayPriceIcon != null)
                    {
                        ItemBaseData itemData = null;
                        if(ItemBaseData.Dict.TryGetValue(itemId, out itemData))
                        {
                            SetIcon(m_uiAntiMayPriceIcon, itemData.icon);
                        }    
                    }

                    // The sign and size of the converted new price decide colour and duration. The
                    // old price is only the animation's start.
                    int nDifferenceValue = (int)m_nNewPrice;
                    if (nDifferenceValue != 0)
                    {
                        // Above 500 the animation takes 2 seconds. Otherwise it is |value| / 200
                        // in integer division: 450 gives 2, 150 gives 0 and falls back to 1
                        // second.
                        if (Mathf.Abs(nDifferenceValue) > 500)
                        {
                            m_nFloatSecond = 2.0f;
                        }
                        else
                        {
                            m_nFloatSecond = (Mathf.Abs(nDifferenceValue) / 200);
                            if (m_nFloatSecond <= 0)
                            {
                                m_nFloatSecond = 1.0f;
                            }
                        }
                        // Each frame writes the price interpolated from old to new and truncated,
                        // with a "+" and colour tag [42fd7a] when positive and colour tag [fe4366]
                        // otherwise.
                        TimeCallBack.DelegateFactorCallBack justMeForCallBack = (obj, fFactor) =>
                        {
                            if (nDifferenceValue > 0)
                            {
                                m_uiLabelPriceChange.text = "[c][42fd7a]+" + (int)Mathf.Lerp(m_nOldPrice, m_nNewPrice, fFactor) + "[-][/c]";
                            }
                            else
                            {
                                m_uiLabelPriceChange.text = "[c][fe4366]" + (int)Mathf.Lerp(m_nOldPrice, m_nNewPrice, fFactor) + "[-][/c]";
                            }
                        };
                        m_uiLabelPriceChange.gameObject.SetActive(true);
                        TimeCallBack.StopAllSelf(m_uiLabelPriceChange);
                        // Without animation, the floored final value is written at once with the
                        // same colours.
                        if (IsPlayAnim && IsNew_ele_old)
                        {
                            TimeCallBack.BeginForFactorCallBack(m_uiLabelPriceChange, m_nFloatSecond, justMeForCallBack, null);
                        }
                        else
                        {
                            if (nDifferenceValue > 0)
                            {
                                m_uiLabelPriceChange.text = "[c][42fd7a]+" + Mathf.FloorToInt(m_nNewPrice) + "[-][/c]";
                            }
                            else
                            {
                                m_uiLabelPriceChange.text = "[c][fe4366]" + Mathf.FloorToInt(m_nNewPrice) + "[-][/c]";
                            }
                        }
                    }
                    else
                    {
                        m_uiLabelPriceChange.gameObject.SetActive(false);
                    }



                }



            }
        }

        /// <summary>
        /// 刷新活力值
        /// </summary>
        void RefreshAntiquePriceAndVitality()
        {
            // Shows owned versus required amount of the first appraisal cost item, with its icon,
            // and repositions the table. Antiques without a cost entry get an empty label.
            if(m_aUiLogic!=null && m_aUiLogic.MoudlePlay.World.Self != null)
            {
                CAntiqueItemInfo currInfo = m_aUiLogic.CurrAntiqueItemInfo;
                if(currInfo!=null && m_uiLabelHasAppraisalVigorCost!=null)
                {
                    if (currInfo.AntiqueBaseData.appraisal_cost!=null && currInfo.AntiqueBaseData.appraisal_cost.Length > 0)
                    {
                        ItemBaseData itemData = null;
                        if(ItemBaseData.Dict.TryGetValue(currInfo.AntiqueBaseData.appraisal_cost[0].nItemID, out itemData))
                        {

                            if (m_uiLadderAppraisalCostText != null)
                                m_uiLadderAppraisalCostText.text = CTools.GetTextByStrID(90099273 ,string.Empty);
                            SetIcon(m_uiLabelAppraisalVigorCostIcon, itemData.icon);
                        }
                        // The count ignores binding. With cost 5 and 3 owned, the label reads
                        // "[ff0000]3[-]/5", the owned part formatted by ShowWPipecesOver. With 7
                        // owned there is no red tag.
                        int nNum = m_aUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(currInfo.AntiqueBaseData.appraisal_cost[0].nItemID,true);
                        int nCost = currInfo.AntiqueBaseData.appraisal_cost[0].nCost;
                        m_uiLabelHasAppraisalVigorCost.text = (nCost > nNum ? "[ff0000]" + CTools.ShowWPipecesOver(nNum) + "[-]" : CTools.ShowWPipecesOver(nNum)) + "/" + nCost;
                        
                    }
                    else
                    {
                        m_uiLabelHasAppraisalVigorCost.text = string.Empty;
                    }
                    if(m_uiTableVigorCost!=null)
                    m_uiTableVigorCost.Reposition();
                }
            }
         
        }
        #endregion

        #endregion




        #region 界面刷新

        /// <summary>
        /// After a reconnect it rebuilds the list and the current item, then re-scrolls to the
        /// selection through a zero-delay TimeCallBack keyed on this, which Release can cancel.
        /// </summary>
        public override void ReconnectRefresh()
        {
            base.ReconnectRefresh();
            UpdateItemList();
            RefreshCompleteInfo();
            
            // Passing -1 makes RefreshSelectAntiquePos find the current item's position by uid.
            TimeCallBack.BeginForNormalCallBack(this, 0f, (_) =>
            {
                RefreshSelectAntiquePos(-1);
            });

        }

        /// <summary>
        /// 刷新鉴别后的界面
        /// </summary>
        void RefreshCompleteInfo()
        {
            // Hides the completion effect, stops all result effects and redraws the current item
            // in that order, so no timer writes over the fresh labels.
            OnAppraisalEnd();
            RemoveEffect();
            UpdateCurrentItemInfo(null);
            
        }
        #endregion
    }
}
