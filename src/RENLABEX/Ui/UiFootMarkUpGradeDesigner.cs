/*
 * Runs the footmark strengthening window on NGUI. Depending on the footmark system's CurGradeType,
 * it shows either a strengthen view or a grade-up view. The strengthen view has a ten-star row, an
 * experience bar and the property list for the next level; the grade-up view has a bless bar and
 * the next grade's materials. Both views also carry a preview model, the cost row for the auto-buy
 * option and the red points on the action buttons. Init casts UiLogic, subscribes to logic events
 * and wires the buttons, ShowFinished draws the current state, and Release undoes all of it and
 * sets m_iUiLogic to null, which nearly every method here dereferences. A click or an auto step
 * calls SendUpgardeMsg, and the outcome comes back through EventRefreshFootMarkUpgradeLevel into
 * OnRefreshFootMarkUpgrateLevel, which plays effects, redraws and, during an auto run, arms a flag
 * that Update turns into the next DoUpgrate call 200 ticks later.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Engine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// View half of the footmark upgrade window. Init expects its UiLogic to be a
    /// UiFootMarkUpgradeLogic. Game state is read from LogicFootMark, reached through m_iUiLogic or
    /// CGameMaster.Instance, and apart from a few cached values it is not stored here.
    /// </summary>
    public class UiFootMarkUpGradeDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// SetInit writes the same localized footmark name into this label and into
        /// m_traFootMarkName.
        /// </summary>
        [Tooltip("足迹name")]
        [SerializeField]
        UILabel m_uiLabelFootMarkName;

        /// <summary>
        /// SetInit shows this label with the current grade's localized name only while CurGrade is
        /// nonzero, and hides it at grade 0.
        /// </summary>
        [Tooltip("足迹阶级")]
        [SerializeField]
        UILabel m_uiLabelFootMarkOrders;

        /// <summary>
        /// 强化经验进度条
        /// </summary>
        [Tooltip("强化经验进度条Label")]
        [SerializeField]
        UILabel m_uiLabelProgressBar;

        /// <summary>
        /// 强化进度条
        /// </summary>
        [Tooltip("强化进度条")]
        [SerializeField]
        RenlabexUISprite m_uiSpriteProgressBar;

        /// <summary>
        /// RefreshFootMarkExp sets this bar to CurExp / need_exp. In grade-up mode below full level
        /// only this bar moves, while m_uiSpriteProgressBar stays at a full fill of 1.
        /// </summary>
        [Tooltip("progressBar")]
        [SerializeField]
        UIProgressBar m_uiProgressBar;

        /// <summary>
        /// Parent of the player model that SetupFootMarkModel builds; it is turned 180 degrees
        /// about Y after each attach.
        /// </summary>
        [Tooltip("足迹模型挂点")]
        [SerializeField]
        Transform m_traFootMarkModelGua;

        [Tooltip("坐骑模型旋转挂点")]
        [SerializeField]
        private UITouchSpinNew m_traMountSpinNew;

        /// <summary>
        /// 下一阶模型挂点
        /// </summary>
        [Tooltip("下一阶足迹模型挂点")]
        [SerializeField]
        Transform m_traLastFootMarkModelGua;

        /// <summary>
        /// 升阶界面
        /// </summary>
        [Tooltip("升阶界面")]
        [SerializeField]
        UiFootMarkGradePanel m_traFootMarkOrdersPanel;

        /// <summary>
        /// 升星界面
        /// </summary>
        [Tooltip("升星界面")]
        [SerializeField]
        Transform m_traFootMarkUpgratePanel;

        /// <summary>
        /// 强化button
        /// </summary>
        [Tooltip("强化button")]
        [SerializeField]
        UIButton m_ButtonFootMarkUpgrate;

        /// <summary>
        /// SetButtonState shows this button only once CurGrade reaches m_nUnLockAutoGrade and no
        /// auto run is in progress. Its click only arms the Update loop.
        /// </summary>
        [Tooltip("一键强化button")]
        [SerializeField]
        UIButton m_uiButtonFootMarkAutoUpgrade;

        /// <summary>
        /// Takes the auto button's place while an auto run is active; its click ends the run and
        /// restores the manual layout.
        /// </summary>
        [Tooltip("取消强化button")]
        [SerializeField]
        UIButton m_uiButtonFootMarkCancelUpgrade;

        /// <summary>
        /// 进阶button
        /// </summary>
        [Tooltip("进阶button")]
        [SerializeField]
        UIButton m_uiButtonFootMarkOrder;

        /// <summary>
        /// star挂点table
        /// </summary>
        [Tooltip("star挂点table")]
        [SerializeField]
        UITable m_uiTableStar;

        /// <summary>
        /// 属性panel
        /// </summary>
        [Tooltip("升星属性panel")]
        [SerializeField]
        UiFootMarkPropertyListPanel m_uiFootMarkProertyListPanel;

        /// <summary>
        /// 战力value
        /// </summary>
        [Tooltip("战力")]
        [SerializeField]
        UILabel m_uiLabelGFsValue;

        /// <summary>
        /// 进度条root
        /// </summary>
        [Tooltip("进度条root")]
        [SerializeField]
        Transform m_traProgressRoot;

        /// <summary>
        /// 勾选自动出售toggle
        /// </summary>
        [Tooltip("勾选自动出售toggle")]
        [SerializeField]
        UIToggle m_uiToggleAutoSelected;

        /// <summary>
        /// 消耗label
        /// </summary>
        [Tooltip("古玉price")]
        [SerializeField]
        UILabel m_uiLabelJade;

        /// <summary>
        /// 消耗icon
        /// </summary>
        [Tooltip("古玉icon")]
        [SerializeField]
        RenlabexUISprite m_uiSpriteJade;

        /// <summary>
        /// 消耗root
        /// </summary>
        [Tooltip("消耗古玉root")]
        [SerializeField]
        Transform m_traJadeRoot;

        /// <summary>
        /// Filled in SetInit from the pic_id of the FootMarkData row for the displayed footmark.
        /// </summary>
        [Tooltip("足迹icon")]
        [SerializeField]
        RenlabexUISprite m_uiSpriteIcon;

        /// <summary>
        /// 祥光按钮
        /// </summary>
        [Tooltip("！按钮")]
        [SerializeField]
        UIButton m_uiBtnPropList;

        /// <summary>
        /// Success effect root. It is hidden in Init and at the start of every result, and shown
        /// again only for a success that has neither bIsRefit nor bIslevel set. Release removes its
        /// UI effect.
        /// </summary>
        [Tooltip("强化成功特效")]
        [SerializeField]
        Transform m_traUpgrateSuccess;

        /// <summary>
        /// Failure effect root, shown with its UI effect whenever a result arrives with bIsSuccess
        /// false.
        /// </summary>
        [Tooltip("强化失败特效")]
        [SerializeField]
        Transform m_traUpgrateFail;

        /// <summary>
        /// Parent of the crit tips prefab that OnShowUpgtateCritEffect creates and that the
        /// two-second timer removes through RemoveRefitEffect.
        /// </summary>
        [Tooltip("强化暴击特效")]
        [SerializeField]
        Transform m_traUpgrateCrit;

        /// <summary>
        /// SetMaxStar shows this effect when every star panel is lit; the one-second m_uiMaxStart
        /// callback or Release hides it again.
        /// </summary>
        [Tooltip("升星成功特效")]
        [SerializeField]
        Transform m_traAddLevelEffect;

        /// <summary>
        /// Corner tag driven by SetTag; it stays hidden for a null item or for a corner_icon_id of
        /// zero or less.
        /// </summary>
        [SerializeField]
        [Tooltip("物品TAG标识")]
        private UISprite m_uiSpriteTag;   //足迹角标

        [SerializeField]
        [Header("足迹名字新")]
        UILabel m_traFootMarkName;

        /// <summary>
        /// Filled with the current footmark's picture by SetFootMarkBaseInfo, which sets it only
        /// when the object also carries a RenlabexUISprite.
        /// </summary>
        [SerializeField]
        [Header("组件图片")]
		UISprite m_traEngineIcon;
        /// <summary>
        /// Filled with the localized name from CurFootMarkData by SetFootMarkBaseInfo.
        /// </summary>
        [SerializeField]
        [Header("组件名字")]
		UILabel m_traEngineName;

        /// <summary>
        /// SetInit makes this root visible only in the FootMarkUpgrate and FootSocialClassUp modes.
        /// </summary>
        [SerializeField]
        [Header("升星ROOT")]
        GameObject m_uiLvUpObj;

        /// <summary>
        /// SetInit makes this root visible only in the FootMarkOrders mode.
        /// </summary>
        [SerializeField]
        [Header("进阶ROOT")]
        GameObject m_uiGradeObj;

        /// <summary>
        /// Bless bar for grade-up mode, set by RefreshTheBarValue to CurBlessValue / bless.
        /// </summary>
        [SerializeField]
        [Header("进度条")]
        UIProgressBar theLuckBar;
        /// <summary>
        /// Bless text, which RefreshTheBarValue writes as the current value, a spaced slash and the
        /// grade row's bless.
        /// </summary>
        [SerializeField]
        [Header("进度条值")]
        UILabel theLuckValue;
        /// <summary>
        /// Hidden at the start of every OnHideBtn call and shown again only when LogicFootMark
        /// reports full level.
        /// </summary>
        [SerializeField]
        [Header("满级显示")]
        GameObject m_uiFullLvObj;

		UiEffectLoadPanel thePanel;

        bool MaxStartEffetKey = false;

        /// <summary>
        /// Typed copy of UiLogic, set in Init and set to null at the end of Release. Methods
        /// reached from events, clicks, timers and Update use it, so they expect to run only
        /// between those two points.
        /// </summary>
        UiFootMarkUpgradeLogic m_iUiLogic;
        /// <summary>
        /// DestoryFootMarkModel destroys and clears this model. OnRefreshFootMarkUpgrateLevel plays
        /// the level-up effect only while it is set, and SetOrderInfo builds a preview model only
        /// while it is null.
        /// </summary>
        CSpriteModel m_aFootMarkModel;
        /// <summary>
        /// Level row for CurLevel, last read by RefreshFootMarkExp.
        /// </summary>
        FootMarkLevelData m_FootMarkLevelData;
        /// <summary>
        /// Crit tips panel now on screen, or null. RemoveRefitEffect releases it and clears this
        /// field, and the 0.2 second label callback reads it.
        /// </summary>
        UiMOuntRefitEffectPanel m_uiMountRefitEffectPanel;
        /// <summary>
        /// Tick of the last manual send. OnClickUpgrateBtn divides the gap by 1000 and drops clicks
        /// that come sooner than m_floCDTime seconds, so a value of 0 lets the next click through.
        /// </summary>
        int m_nLastTickCount;
        /// <summary>
        /// 是否自动升级
        /// </summary>
        bool m_bIsAutoUpgrate;
        /// <summary>
        /// Grade from which auto strengthening is offered. Init copies it from the grade of the
        /// level row keyed by GameConfigData.automatic_strengthen. With no such row it stays 0, and
        /// then every CurGrade of 0 or more qualifies.
        /// </summary>
        public int m_nUnLockAutoGrade;
        /// <summary>
        /// Cooldown for manual clicks, in seconds. Each result sets it back to 0.3, and SetMaxStar
        /// raises it to 1 while the full-star effect plays.
        /// </summary>
        float m_floCDTime = 0.3f;

        /// <summary>
        /// 是否需要发送强化协议
        /// </summary>
        bool m_bNeedSendStrengthMsg;
        /// <summary>
        /// Tick at which the last result re-armed auto strengthening; Update waits more than
        /// CONST_DURATION_SEND_STRENGTH_MSG ticks past it before the next DoUpgrate.
        /// </summary>
        int m_nLastAutoSendStrengthMsgTC;
        /// <summary>
        /// 自动强化协议间隔
        /// </summary>
        int CONST_DURATION_SEND_STRENGTH_MSG = 200;

        /// <summary>
        /// Footmark id of the preview model last requested. The value -1 forces SetupFootMarkModel
        /// to build again, and Release sets it back to -1.
        /// </summary>
        int nCurrentFootMarkId = -1;

        /// <summary>
        /// Preview model shown under m_traFootMarkModelGua; it is replaced when the footmark id
        /// changes and destroyed in Release.
        /// </summary>
        CSpriteModel m_aRoleSpriteModel = null;
        int cunFootMarkId = 0;
        int curFootMarkEffId = 0;

        /// <summary>
        /// Avatar copied once from the local player's avatar. Later calls only change aFootMarkId
        /// on it, and Release drops it so the next opening copies it afresh.
        /// </summary>
        CAvatar avatar = null;

        /// <summary>
        /// SetAnimator sets this when the preview model reports that it has finished loading;
        /// Release clears it.
        /// </summary>
        bool bhasRole = false;

        /// <summary>
        /// bItemEnough, m_eCostCoinType and m_nCostNeedValue hold the cost that DoUpgrate computed.
        /// OnGo can run later from the ask box, and it reads these fields instead of computing the
        /// cost again.
        /// </summary>
        bool bItemEnough = false;

        E_CoinType m_eCostCoinType = E_CoinType.Gold;
        int m_nCostNeedValue = 0;

        /// <summary>
        /// Star panels now in m_uiTableStar, in table order. SetupMountStar fills the list,
        /// AddLevelStar and SetMaxStar read the bIsLight flags, and RemovePanel empties it.
        /// </summary>
        List<UiFootMarkUpgradeStarPanel>
                    m_ltFootMarkUpgrateStarPanel = new List<UiFootMarkUpgradeStarPanel>();
        /// <summary>
        /// 强化失败动效
        /// </summary>
        bool m_bMountUpgrateFailKey = false;
        /// <summary>
        /// 强化成功动效
		/// </summary>
		bool m_bMountUpgrateSuccessKey = false;
		/// <summary>
		/// 升阶模型特效动效
		/// </summary>
		GameObject m_objEffect = null;
        /// <summary>
        /// 进阶按钮红点
        /// </summary>
        UiCommonRedPointPanel m_aMountOrderRedPoint = null;
        /// <summary>
        /// 强化按钮红点
        /// </summary>
        UiCommonRedPointPanel m_aMountUpgrateRedPoint = null;
        /// <summary>
        /// 一键进阶按钮红点
        /// </summary>
        UiCommonRedPointPanel m_aFootMarkAutoGradeRedPoint = null;

        /// <summary>
        /// One-shot timer that removes the crit tips two seconds after they appear.
        /// </summary>
        TimeCallBack.Timer m_uiRefitTimer = new TimeCallBack.Timer();
        /// <summary>
        /// One-shot timer that writes the crit label 0.2 seconds after the tips appear.
        /// </summary>
        TimeCallBack.Timer m_uiRefitDelayTimer = new TimeCallBack.Timer();
        /// <summary>
        /// One-shot timer for the one-second full-star effect that SetMaxStar starts.
        /// </summary>
        TimeCallBack.Timer m_uiMaxStart = new TimeCallBack.Timer();
        TimeCallBack.Timer m_uiOrderTimer = new TimeCallBack.Timer();

        public UiFootMarkUpGradeDesigner()
        {

        }

        /// <summary>
        /// Paces auto strengthening. Only while a run is active and a step is armed does it compare
        /// the current tick with m_nLastAutoSendStrengthMsgTC. For example, a result armed at tick
        /// 10000 lets DoUpgrate run on the first frame after tick 10200.
        /// </summary>
        private void Update()
        {
            if (m_bNeedSendStrengthMsg && m_bIsAutoUpgrate)
            {


                // The auto button arms a step without updating the stored tick, so the first step
                // runs as soon as more than 200 ticks have passed since the previous arming, which
                // is normally at once.
                if (CTools.TickCount() - m_nLastAutoSendStrengthMsgTC > CONST_DURATION_SEND_STRENGTH_MSG)
                {
                    // Cleared before the call so that each arming gives exactly one step instead
                    // of one per frame; the next arming comes from OnRefreshFootMarkUpgrateLevel.
                    m_bNeedSendStrengthMsg = false;
                    DoUpgrate();
                }
            }
        }

        public override void Init()
        {
            // The cast throws InvalidCastException if UiLogic is not a UiFootMarkUpgradeLogic.
            if (UiLogic != null)
            {
                m_iUiLogic = (UiFootMarkUpgradeLogic)UiLogic;
            }

            // Release removes each of these seven subscriptions again. A second Init without a
            // Release in between would add every handler twice, so each would run twice per event.
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventRefreshFootMarkUpgradeLevel += OnRefreshFootMarkUpgrateLevel;
                m_iUiLogic.MoudlePlay.LogicFootMark.EventOnShowCrit += OnShowUpgtateCritEffect;
                m_iUiLogic.EventRefreshSelectAutoState += UpdateAutoSellState;
                m_iUiLogic.EventUpdateCombineMaterial += UpdateMountMaterial;
                m_iUiLogic.MoudlePlay.LogicFootMark.EventHaveFootMarkChange += RefreshMountUpgrateInfo;
                m_iUiLogic.MoudlePlay.EventCoinNumChanged += CoinNumChanged;
                m_iUiLogic.MoudlePlay.ItemLogic.EventOnBagUpdate += OnBagUpdate;
            }

            // 挂载特效

            CommonDesigner.SetObjectVisable(m_traUpgrateSuccess, false);
            CommonDesigner.SetObjectVisable(m_traUpgrateFail, false);

			ToolsForUI.AddClickEvent(m_ButtonFootMarkUpgrate, OnClickUpgrateBtn);
            ToolsForUI.AddClickEvent(m_uiButtonFootMarkAutoUpgrade, OnClickAutoUpgrateBtn);
            ToolsForUI.AddClickEvent(m_uiButtonFootMarkCancelUpgrade, OnClickCancelUpgrateBtn);
            // Strengthen and grade-up buttons share OnClickUpgrateBtn; SetButtonState shows only
            // one of the two at a time.
            ToolsForUI.AddClickEvent(m_uiButtonFootMarkOrder, OnClickUpgrateBtn);

            if (m_uiLabelGFsValue != null)
            {
                // The power label is filled here and again after each result.
                m_uiLabelGFsValue.text = m_iUiLogic.MoudlePlay
                                                .LogicFootMark.UiFootMarkMainLogic
                                                .GetGSValue().ToString();
            }

            // 设置自动强化解锁的阶级
            GameConfigData data = GameConfigData.Get();
            // Both checks keep m_nUnLockAutoGrade at its previous value, 0 on first use, when the
            // configured level row is missing or empty.
            if (AData<FootMarkLevelData>.Dict.ContainsKey(data.automatic_strengthen)
                && AData<FootMarkLevelData>.Dict[data.automatic_strengthen] != null)
            {
                m_nUnLockAutoGrade = AData<FootMarkLevelData>.Dict[data.automatic_strengthen].grade;
            }


            // 默认为强化模式
            SetButtonState(EFootMarkUpgradeType.FootMarkUpgrate);

            // A value of zero lets the first manual click pass the cooldown check.
            m_nLastTickCount = 0;

            // 设置toggle
            if (m_uiToggleAutoSelected != null)
            {
                // The toggle sits in a toggle group, so optionCanBeNone must be on for it to be
                // unchecked. It starts unchecked, and its onClick is assigned, which replaces any
                // earlier handler.
                m_uiToggleAutoSelected.optionCanBeNone = true;
                m_uiToggleAutoSelected.value = false;
                m_uiToggleAutoSelected.group = 6;
                UIEventListener.Get(m_uiToggleAutoSelected.gameObject).onClick = OnClickAutoSelected;
            }

            if (m_traJadeRoot != null)
            {
                // The cost row starts hidden; GetCostMoney shows it only while the auto-buy option
                // is selected.
                m_traJadeRoot.gameObject.SetActive(false);
            }

            if (m_uiBtnPropList != null)
            {
                UIEventListener.Get(m_uiBtnPropList.gameObject).onClick = OnOpenMountProp;
            }

            if (m_uiFootMarkProertyListPanel != null)
            {
                // The property list is given the same logic object before its InitLogic call.
                m_uiFootMarkProertyListPanel.UiLogic = UiLogic;
                m_uiFootMarkProertyListPanel.InitLogic();
            }

            if (m_traAddLevelEffect != null)
            {
                m_traAddLevelEffect.gameObject.SetActive(false);
            }

            if (m_traFootMarkUpgratePanel != null)
            {
                m_traFootMarkUpgratePanel.gameObject.SetActive(true);
            }

            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            // Each showing starts with no auto run and redraws from the current CurGradeType. It
            // then hides every action button if the footmark is already at full level.
            m_bIsAutoUpgrate = false;
            SetDefaultFootMarkUpgrate();
            OnHideBtn();
        }

        public override void Release()
        {
            bItemEnough = false;
            bhasRole = false;
            avatar = null;

            // Star panels, the model, the crit panel and the level-up effect are removed through
            // m_iUiLogic, so these calls must stay before it is set to null at the end.
            RemovePanel();
            DestoryFootMarkModel();
            RemoveRefitEffect(null);
            DestoryUpgrateEffect();

            m_iUiLogic.MoudlePlay.EventCoinNumChanged -= CoinNumChanged;
            m_iUiLogic.MoudlePlay.ItemLogic.EventOnBagUpdate -= OnBagUpdate;

            if (m_traAddLevelEffect != null)
            {
                // The effect load panel is switched off before its object is hidden, which
                // reverses what SetMaxStar switched on.
                UiEffectLoadPanel tmpLoadPanel = m_traAddLevelEffect.GetComponent<UiEffectLoadPanel>();
                if (tmpLoadPanel != null)
                    tmpLoadPanel.SetActive(false);
                m_traAddLevelEffect.gameObject.SetActive(false);
            }
            if (m_traUpgrateFail != null)
            {
                // These ids and ref flags are the same ones that OnRefreshFootMarkUpgrateLevel
                // gave to LoadUiEffect.
                RemoveUiEffect(91101169, m_traUpgrateFail.transform, ref m_bMountUpgrateFailKey);
            }

            if (m_traUpgrateSuccess != null)
            {
                RemoveUiEffect(91100947, m_traUpgrateSuccess.transform, ref m_bMountUpgrateSuccessKey);
            }

            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventRefreshFootMarkUpgradeLevel -= OnRefreshFootMarkUpgrateLevel;
                m_iUiLogic.MoudlePlay.LogicFootMark.EventOnShowCrit -= OnShowUpgtateCritEffect;
                m_iUiLogic.EventRefreshSelectAutoState -= UpdateAutoSellState;
                m_iUiLogic.EventUpdateCombineMaterial -= UpdateMountMaterial;
                m_iUiLogic.MoudlePlay.LogicFootMark.EventHaveFootMarkChange -= RefreshMountUpgrateInfo;
            }

            // m_uiMaxStart is stopped here so a pending full-star callback cannot fire after
            // Release and call SetupMountStar through a null m_iUiLogic.
            TimeCallBack.StopAllSelf(m_uiMaxStart);
            // The crit timers are stopped too, since their callbacks would otherwise reach a
            // released crit panel or the cleared m_iUiLogic.
            TimeCallBack.StopAllSelf(m_uiRefitTimer);
            TimeCallBack.StopAllSelf(m_uiOrderTimer);
            TimeCallBack.StopAllSelf(m_uiRefitDelayTimer);
            // Clearing both flags keeps Update from starting another step after Release.
            m_bIsAutoUpgrate = false;
            m_bNeedSendStrengthMsg = false;

			if (m_ButtonFootMarkUpgrate != null)
			{
				UIEventListener.Get (m_ButtonFootMarkUpgrate.gameObject).onClick = null;
			}

            if (m_uiButtonFootMarkOrder != null)
            {
                UIEventListener.Get(m_uiButtonFootMarkOrder.gameObject).onClick = null;
            }

            if (m_uiFootMarkProertyListPanel != null)
            {
                m_uiFootMarkProertyListPanel.Release();
            }

            nCurrentFootMarkId = -1;

            // The model is destroyed and its finish handler removed, so the next Init builds a new
            // one.
            if (m_aRoleSpriteModel != null)
            {
                m_aRoleSpriteModel.Destroy();
                m_aRoleSpriteModel.EventOnModelFinish -= SetAnimator;
                m_aRoleSpriteModel = null;
            }
            curFootMarkEffId = 0;
            cunFootMarkId = 0;

            // Set to null last, after every step above that still needs it.
            m_iUiLogic = null;
            base.Release();
        }

        /// <summary>
        /// 设置button状态
        /// </summary>
        /// <param name="upgradeType"></param>
        private void SetButtonState(EFootMarkUpgradeType upgradeType, bool bIsAuto = false)
        {
            // bMatch is true once CurGrade reaches the auto-unlock grade; grade-up mode ignores
            // it.
            bool bMatch = false;
            bMatch = m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurGrade >= m_nUnLockAutoGrade;
            // FootMarkOrders shows only the grade-up button. In the strengthen modes below the
            // unlock grade only the strengthen button shows. At or above that grade, bIsAuto shows
            // only the cancel button, and otherwise strengthen and auto show together. With
            // m_nUnLockAutoGrade 3, CurGrade 2 gives strengthen alone and CurGrade 3 gives
            // strengthen plus auto. Any other type leaves the buttons as they were.
            switch (upgradeType)
            {
                case EFootMarkUpgradeType.FootMarkOrders:
                    {
                        CTools.SetActive(m_ButtonFootMarkUpgrate.gameObject, false);
                        CTools.SetActive(m_uiButtonFootMarkAutoUpgrade.gameObject, false);
                        CTools.SetActive(m_uiButtonFootMarkCancelUpgrade.gameObject, false);
                        CTools.SetActive(m_uiButtonFootMarkOrder.gameObject, true);
                    }
                    break;

                case EFootMarkUpgradeType.FootMarkUpgrate:
                case EFootMarkUpgradeType.FootSocialClassUp:
                    if (!bMatch)
                    {
                        CTools.SetActive(m_ButtonFootMarkUpgrate.gameObject, true);
                        CTools.SetActive(m_uiButtonFootMarkAutoUpgrade.gameObject, false);
                        CTools.SetActive(m_uiButtonFootMarkCancelUpgrade.gameObject, false);
                        CTools.SetActive(m_uiButtonFootMarkOrder.gameObject, false);
                    }
                    else
                    {
                        if (bIsAuto)
                        {
                            CTools.SetActive(m_ButtonFootMarkUpgrate.gameObject, false);
                            CTools.SetActive(m_uiButtonFootMarkAutoUpgrade.gameObject, false);
                            CTools.SetActive(m_uiButtonFootMarkCancelUpgrade.gameObject, true);
                            CTools.SetActive(m_uiButtonFootMarkOrder.gameObject, false);
                        }
                        else
                        {
                            CTools.SetActive(m_ButtonFootMarkUpgrate.gameObject, true);
                            CTools.SetActive(m_uiButtonFootMarkAutoUpgrade.gameObject, true);
                            CTools.SetActive(m_uiButtonFootMarkCancelUpgrade.gameObject, false);
                            CTools.SetActive(m_uiButtonFootMarkOrder.gameObject, false);
                        }
                    }
                    break;
            }
        }

        private void SetFootMarkBaseInfo(CFootMarkInfo aFootMarkInfo)
        {
            // Icon and name come from CurFootMarkData of the passed info, not from the
            // FootMarkData row that SetInit uses.
            if (m_traEngineIcon.GetComponent<RenlabexUISprite>() != null)
            {
                SetIcon(m_traEngineIcon, aFootMarkInfo.CurFootMarkData.pic_id);
            }

            if (m_traEngineName != null)
            {
                m_traEngineName.text = CTools.GetTextByStrID(aFootMarkInfo.CurFootMarkData.name_id);
            }
        }

        void OnBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            // Bag changes alter affordability, but the cost row exists only while IsSelected, so
            // otherwise nothing is redrawn.
            if (m_iUiLogic.MoudlePlay.LogicFootMark.IsSelected)
                GetCostMoney(true);
        }

        void CoinNumChanged(E_CoinType coinType, int lastValue, int newValue)
        {
            // Follows the same rule as OnBagUpdate for coin changes.
            if (m_iUiLogic.MoudlePlay.LogicFootMark.IsSelected)
                GetCostMoney(true);
        }

        /// <summary>
        /// Handles each upgrade result. Judged by how the flags are used: bIsSuccess picks the
        /// success or failure branch, and bIslevel in strengthen mode plays the level effect and
        /// refreshes the added properties. bIsRefit keeps any crit panel and suppresses the plain
        /// success effect, and nStarLevel is how many more stars to light.
        /// </summary>
        void OnRefreshFootMarkUpgrateLevel(bool bIslevel,bool bIsRefit,bool bIsSuccess,int nStarLevel)
        {
            if(m_uiLabelGFsValue != null)
            {
                m_uiLabelGFsValue.text = m_iUiLogic.MoudlePlay
                                                 .LogicFootMark
                                                 .UiFootMarkMainLogic
                                                 .GetGSValue().ToString();
            }

            if(m_traUpgrateSuccess != null)
            {
                // Both outcome effects are hidden first so that the one for this result can start
                // again.
                m_traUpgrateSuccess.gameObject.SetActive(false);
            }
            if(m_traUpgrateFail != null)
            {
                m_traUpgrateFail.gameObject.SetActive(false);
            }

            // The cooldown returns to 0.3 seconds; SetMaxStar below may raise it to 1.
            m_floCDTime = 0.3f;

            // UiType is read once here, and the branches below use it even after SetInit has
            // redrawn.
            EFootMarkUpgradeType UiType = m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurGradeType;
            DestoryUpgrateEffect();

            // Without bIsRefit, any crit panel from an earlier result is removed now instead of
            // waiting for its timer.
            if (!bIsRefit)
            {
                RemoveRefitEffect(null);

            }

            if (bIsSuccess)
            {
                // On success the engine icon and name are refreshed from the CurFootMark entry.
                int nFootMarkId = m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurFootMark;

                CFootMarkInfo info = m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.GetFootMarkInfo(nFootMarkId);
                if (info != null)
                {

                    SetFootMarkBaseInfo(info);
                }

                if (bIslevel && UiType == EFootMarkUpgradeType.FootMarkUpgrate)
                {
                    if (m_aFootMarkModel != null)
                    {
                        // 设置特效
                        SetSuccessEffect();
                    }
                }

                // The order matters: AddLevelStar lights the new stars first, then SetMaxStar
                // checks whether every star is lit and, if so, schedules a rebuild of the row one
                // second later.
                AddLevelStar(nStarLevel);
                SetMaxStar();
                // In grade-up mode the experience label reads need_exp/need_exp.
                RefreshFootMarkExp(UiType == EFootMarkUpgradeType.FootMarkOrders);

                if(!bIsRefit && !bIslevel)
                {
                    if (m_traUpgrateSuccess != null)
                    {
                        m_traUpgrateSuccess.gameObject.SetActive(true);
                        // Only plain successes reach this; level-ups and bIsRefit results skip
                        // this effect.
                        LoadUiEffect(91100947, m_traUpgrateSuccess.transform, ref m_bMountUpgrateSuccessKey);
                    }
                }
            }
            else
            {
                if (m_traUpgrateFail != null)
                {
                    m_traUpgrateFail.gameObject.SetActive(true);
                    LoadUiEffect(91101169, m_traUpgrateFail.transform, ref m_bMountUpgrateFailKey);
                }
            }

            // Redraws for the type that is now current, passing the auto flag so the cancel button
            // stays up during a run.
            SetInit(m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurGradeType,
                m_bIsAutoUpgrate);
            m_iUiLogic.MoudlePlay.LogicFootMark.bIsUpgrade = false;

            // 设置红点状态
            SetRedPointState(m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurGradeType);


            // In grade-up mode an auto run always ends here; runs continue only in the strengthen
            // modes.
            if (UiType == EFootMarkUpgradeType.FootMarkOrders)
            {
                // 如果是在升阶，就取消强化流程
                m_bIsAutoUpgrate = false;
            }
            else
            {
                if (m_bIsAutoUpgrate)
                {// 继续强化
                    m_ButtonFootMarkUpgrate.gameObject.SetActive(false);

                    // Arms the next step, which Update performs once more than 200 ticks have
                    // passed from now; this spaces the requests apart.
                    m_bNeedSendStrengthMsg = true;
                    m_nLastAutoSendStrengthMsgTC = CTools.TickCount();
                }
                else 
                {
                    // Without a run, the auto button appears only from the unlock grade on, while
                    // the strengthen button is always shown.
                    if (m_nUnLockAutoGrade <= m_iUiLogic.MoudlePlay.LogicFootMark.
                                                 aFootMarkSystemInfo.CurGrade)
                    {
                        m_uiButtonFootMarkAutoUpgrade.gameObject.SetActive(true);
                        ToolsForUI.FastSetActive(m_ButtonFootMarkUpgrate, true);
                    }
                    else
                    {
                        m_uiButtonFootMarkAutoUpgrade.gameObject.SetActive(false);
                        ToolsForUI.FastSetActive(m_ButtonFootMarkUpgrate, true);
                    }
                }
            }

            // After a level-up in strengthen mode, the property list shows what the new grade and
            // level add.
            if (bIslevel && UiType == EFootMarkUpgradeType.FootMarkUpgrate)
            {
                if (m_uiFootMarkProertyListPanel != null && m_iUiLogic.MoudlePlay.LogicFootMark. aFootMarkSystemInfo != null)
                {
                    int nLevel = m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurLevel;
                    int nGrage = m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurGrade;


                    m_uiFootMarkProertyListPanel.SetupAddPropety(nGrage,nLevel);
                }
            }


            // Runs last, so that at full level every button is hidden and any run ends, whatever
            // layout was set above.
            OnHideBtn();
        }

        /// <summary>
        /// Shows the crit tips. Earlier tips are removed first, then the prefab is created at the
        /// origin of m_traUpgrateCrit and given nTime. Its label is written 0.2 seconds later, and
        /// the whole panel is removed two seconds later.
        /// </summary>
        private void OnShowUpgtateCritEffect(int nTime)
        {
            if (m_traUpgrateCrit != null)
            {
                RemoveRefitEffect(null);
                UiMOuntRefitEffectPanel refitWindowUiPanel = null;

                GameObject go = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_MainWindow/MountsCrit_tips.prefab", m_traUpgrateCrit);

                if (go != null)
                {
                    go.transform.localPosition = Vector3.zero;
                    refitWindowUiPanel = go.GetComponent<UiMOuntRefitEffectPanel>();
                    if (refitWindowUiPanel != null)
                    {
                        refitWindowUiPanel.Init();
                        refitWindowUiPanel.SetRefitEffect(nTime);

                        TimeCallBack.StopAllSelf(m_uiRefitDelayTimer);
                        // The callback reads the field, which is assigned a few lines below. That
                        // works because it runs only after 0.2 seconds, and RemoveRefitEffect
                        // stops this timer before the panel is removed.
                        TimeCallBack.DelegateNormalCallBack callback = obj =>
                            {
                                m_uiMountRefitEffectPanel.SetRefitLabel();
                            };
                        TimeCallBack.BeginForNormalCallBack(m_uiRefitDelayTimer, 0.2f, callback, TimeCallBack.E_Style.E_Style_Once);


                        m_uiMountRefitEffectPanel = refitWindowUiPanel;
                    }
                    // Restarting the removal timer gives each new crit tip a full two seconds.
                    TimeCallBack.StopAllSelf(m_uiRefitTimer);
                    TimeCallBack.BeginForNormalCallBack(m_uiRefitTimer, 2f, RemoveRefitEffect, TimeCallBack.E_Style.E_Style_Once);
                }
            }
        }

        private void UpdateAutoSellState(bool bIsSelect)
        {
            // Mirrors the logic's auto-buy choice on the toggle. Without a cost row it stops
            // there, and IsSelected is left unchanged.
            if(m_uiToggleAutoSelected != null)
            {
                m_uiToggleAutoSelected.Set(bIsSelect);
            }

            if(m_traJadeRoot == null)
            {
                return;
            }

            if(m_iUiLogic != null)
            {
                m_iUiLogic.MoudlePlay.LogicFootMark.IsSelected = bIsSelect;
            }

            // Shows or hides the cost row and recomputes its price.
            GetCostMoney(bIsSelect);
        }

        void UpdateMountMaterial(int nItemId)
        {
            if (m_uiFootMarkProertyListPanel != null)
            {
                // The next row is looked up in the table for the current mode: grade CurGrade + 1
                // for grade-up, level CurLevel + 1 for strengthen. When no next row exists, as at
                // the top grade or level, the material list is left as it was.
                EFootMarkUpgradeType eUpgradeType = m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurGradeType;
                switch (eUpgradeType)
                {
                    case EFootMarkUpgradeType.FootMarkOrders:
                        FootMarkGradeData ordersData = null;
                        AData<FootMarkGradeData>.Dict.TryGetValue(m_iUiLogic.MoudlePlay.LogicFootMark.
                                                                  aFootMarkSystemInfo.CurGrade+1,
                                                                  out ordersData);

                        if (ordersData != null)
                        {
                            // Only the grade-up branch resets the buttons here.
                            SetButtonState(eUpgradeType);
                            m_uiFootMarkProertyListPanel.RefreshFootMarkMaterial(ordersData);
                        }

                        break;
                    case EFootMarkUpgradeType.FootMarkUpgrate:
                    case EFootMarkUpgradeType.FootSocialClassUp:
                        FootMarkLevelData upgrateData = null;
                        AData<FootMarkLevelData>.Dict.TryGetValue(m_iUiLogic.MoudlePlay.LogicFootMark.
                                                                  aFootMarkSystemInfo.CurLevel + 1,
                                                                  out upgrateData);
                        if (upgrateData != null)
                        {
                            m_uiFootMarkProertyListPanel.RefreshFootMarkMaterial(upgrateData);
                        }
                        break;
                    default:
                        break;
                }
                // 设置红点状态
                SetRedPointState(eUpgradeType);
            }
        }

        /// <summary>
        /// 刷新当前足迹强化信息
        /// </summary>
        private void RefreshMountUpgrateInfo()
        {
            // Zeroing the cooldown tick lets the first click after a footmark change go through at
            // once.
            m_nLastTickCount = 0;
            SetDefaultFootMarkUpgrate();
        }



        /// <summary>
        /// 设置默认的升阶信息
        /// </summary>
        private void SetDefaultFootMarkUpgrate()
        {
            // Full redraw for the current mode, in the order layout, experience bar, red points;
            // ShowFinished and footmark changes both use it.
            EFootMarkUpgradeType upgradeType = m_iUiLogic.MoudlePlay.
                                            LogicFootMark.aFootMarkSystemInfo.CurGradeType;
            SetInit(upgradeType);
            RefreshFootMarkExp();

            SetRedPointState(upgradeType);
        }

        private void SetInit(EFootMarkUpgradeType type,bool isFinish = false)
        {
            // isFinish is passed on as SetButtonState's bIsAuto, which keeps the cancel button up
            // during an auto run.
            SetButtonState(type, isFinish);
            switch (type)
            {
                case EFootMarkUpgradeType.FootMarkOrders:
                    // Grade-up mode hides the experience bar, fills the bless bar from the logic's
                    // grade data, and draws the next-grade panel and the stars.
                    CTools.SetActive(m_traProgressRoot.gameObject, false);
                    RefreshTheBarValue(m_iUiLogic.MoudlePlay.LogicFootMark.GetFootMarkGradeData());
                    SetCurOrderTypeInfo();
                    break;
                case EFootMarkUpgradeType.FootMarkUpgrate:
                case EFootMarkUpgradeType.FootSocialClassUp:
                    // Strengthen modes show the experience bar and rebuild the model, property
                    // list, bar and stars.
                    CTools.SetActive(m_traProgressRoot.gameObject, true);
                    SetUpgrateInfo(m_iUiLogic.nFootMarkId);
                    break;
                default:
                    break;
            }

            CommonDesigner.SetObjectVisable(m_uiLvUpObj, type == EFootMarkUpgradeType.FootMarkUpgrate || type == EFootMarkUpgradeType.FootSocialClassUp);
            if (type == EFootMarkUpgradeType.FootMarkUpgrate || type == EFootMarkUpgradeType.FootSocialClassUp)
            {
                // The star table is repositioned only when it is visible, after its root has been
                // shown.
                m_uiTableStar.Reposition();
            }

            CommonDesigner.SetObjectVisable(m_uiGradeObj, type == EFootMarkUpgradeType.FootMarkOrders);



            FootMarkData footMarkInfo = null;
            int nFootMarkId = 0;
            int nGrate = 0;

            nFootMarkId = m_iUiLogic.nFootMarkId;
            nGrate = m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurGrade;

            // A footmark id of zero falls back to the first owned footmark, if there is one; with
            // none owned the id stays 0.
            if (m_iUiLogic.nFootMarkId == 0 && m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.FootMarks!= null && m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.FootMarks.Count > 0)
            {
                nFootMarkId = m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.FootMarks[0].FootMarkId;
            }

            // info comes from the logic and footMarkInfo from the FootMarkData table; each is
            // applied only if it is found.
            CFootMarkInfo info = m_iUiLogic.MoudlePlay.LogicFootMark.GetFootMarkInfoById(nFootMarkId);

            if (AData<FootMarkData>.Dict.TryGetValue(nFootMarkId, out footMarkInfo))
            {
                if(m_uiLabelFootMarkName != null)
                {
                    m_uiLabelFootMarkName.text = CTools.GetTextByStrID(footMarkInfo.name_id);
                }
                if (m_traFootMarkName != null)
                {
                    m_traFootMarkName.text = CTools.GetTextByStrID(footMarkInfo.name_id);
                }
                if (m_uiSpriteIcon != null)
                {
                    SetIcon(m_uiSpriteIcon, footMarkInfo.pic_id);
                }
            }
            // The grade row is indexed directly, so every nonzero CurGrade is expected to have a
            // row; grade 0 hides the label instead.
            if (nGrate != 0)
            {
                FootMarkGradeData gradeInfo = AData<FootMarkGradeData>.Dict[nGrate] as FootMarkGradeData;
                if(gradeInfo != null && m_uiLabelFootMarkOrders != null)
                {
                    m_uiLabelFootMarkOrders.gameObject.SetActive(true);
                    m_uiLabelFootMarkOrders.text = CTools.GetTextByStrID(gradeInfo.name_id);
                }
            }
            else
            {
                if(m_uiLabelFootMarkOrders != null)
                {
                    m_uiLabelFootMarkOrders.gameObject.SetActive(false);
                }
            }

            if (info != null)
            {
                SetFootMarkBaseInfo(info);
            }
        }

        private void SetUpgrateInfo(int nFootMarkId)
        {
            // Uses the same zero-id fallback as SetInit. It then draws the model, the next level's
            // properties, the experience bar and the star row, in that order.
            if (nFootMarkId == 0 && m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.FootMarks != null && m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.FootMarks.Count > 0)
            {
                nFootMarkId = m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.FootMarks[0].FootMarkId;
            }
            SetupFootMarkModel( nFootMarkId);
            SetPropertyList();
            RefreshFootMarkExp();
            SetupMountStar(m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurLevel);
        }

        private void RefreshFootMarkExp(bool IsOrder = false)
        {

            // Fills the experience bar for CurLevel. The sprite is first set full; below full
            // level in strengthen mode both bars then get CurExp / need_exp, while in grade-up
            // mode only the progress bar moves. At full level both bars get the ratio in either
            // mode. With CurExp 30 and need_exp 120 both bars read 0.25 and the label reads
            // 30/120, or 120/120 with IsOrder.
            FootMarkSystemInfo info = m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo;

            if(info != null && m_uiLabelProgressBar != null && m_uiSpriteProgressBar != null)
            {
                m_uiSpriteProgressBar.fillAmount = 1f;
                int nMountLevelId = info.CurLevel;
                int nCurrentExp = info.CurExp;
                // The current level row is indexed directly, and every later step is skipped if it
                // is null.
                FootMarkLevelData footMarkLevelData = AData<FootMarkLevelData>.Dict[nMountLevelId];

                if (footMarkLevelData != null)
                {
                    m_FootMarkLevelData = footMarkLevelData;

                    if (!m_iUiLogic.MoudlePlay.LogicFootMark.IsFullLevel())
                    {
                        if (IsOrder)
                        {
                            if(m_uiProgressBar != null)
                            {
                                m_uiProgressBar.value = (float)nCurrentExp / footMarkLevelData.need_exp;
                            }
                        }
                        else
                        {
                            m_uiSpriteProgressBar.fillAmount 
                                = (float)nCurrentExp / footMarkLevelData.need_exp;

                            if (m_uiProgressBar != null)
                            {
                                m_uiProgressBar.value = (float)nCurrentExp / footMarkLevelData.need_exp;
                            }
                    }
                    }
                    else
                    {
                        m_uiSpriteProgressBar.fillAmount
                            = (float)nCurrentExp / footMarkLevelData.need_exp;

                        if (m_uiProgressBar != null)
                        {
                            m_uiProgressBar.value = (float)nCurrentExp / footMarkLevelData.need_exp;
                        }
                    }

                    if (IsOrder)
                    {
                        m_uiLabelProgressBar.text = footMarkLevelData.need_exp + "/" + footMarkLevelData.need_exp;
                    }
                    else
                    {
                        m_uiLabelProgressBar.text = nCurrentExp + "/" + footMarkLevelData.need_exp;
                    }
                }
            }
        }

        private void SetPropertyList()
        {
            // Shows the next level's row in the property list; at the last level there is no such
            // row and the list keeps its content.
            FootMarkLevelData levelData = null;

            int nNextLevel = m_iUiLogic.MoudlePlay.LogicFootMark.
                                        aFootMarkSystemInfo.CurLevel 
                            + 1;

            if (AData<FootMarkLevelData>.Dict.TryGetValue(nNextLevel,out levelData)
                && m_uiFootMarkProertyListPanel != null)
            {
                m_uiFootMarkProertyListPanel.Setup(levelData);
            }
        }

        private void SetupMountStar(int nMountLevelId)
        {
            // Rebuilds the star row from scratch whenever the logic reports at least one star. Old
            // panels go through RemovePanel, then ten new panels are created, a fixed count that
            // does not depend on nStarCount.
            if(m_uiTableStar != null && m_iUiLogic.nStarCount > 0)
            {
                RemovePanel();
                UiFootMarkUpgradeStarPanel starPanel = null;
                for (int n = 0; n < 10 ;n++)
                {
                    if (m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo != null)
                    {
                        GameObject go = m_iUiLogic
                                    .AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_FootWindow/Foot_Strengthen_StarModel.prefab",
                                                                    m_uiTableStar.transform);
                        if (go != null)
                        {
                            starPanel = go.GetComponent<UiFootMarkUpgradeStarPanel>();
                            FootMarkLevelData mountLevelData = AData<FootMarkLevelData>.Dict[nMountLevelId];
                            // The row after the current level is absent at the last level, and
                            // nextLevelData then stays null.
                            FootMarkLevelData nextLevelData = null;
                            AData<FootMarkLevelData>.Dict.TryGetValue(nMountLevelId + 1, out nextLevelData);
                            if (starPanel != null && mountLevelData != null)
                            {

                                starPanel.InitLogic(m_iUiLogic);
                                int nTotleStarLevel = 0;
                                FootMarkGradeData aFootMarkGradeData = m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurFootMarkGradeData;

                                // Level 0 at grade 0 hides the stars and lights none.
                                if (mountLevelData.level == 0 && aFootMarkGradeData.grade == 0)
                                {
                                    //隐藏星级
                                    starPanel.ShowStar(false);
                                }
                                else
                                {
                                    starPanel.ShowStar(true);

                                    if (nextLevelData != null)
                                    {
                                        // All ten stars light only at a full level, when the next
                                        // row needs no experience and CurExp equals this level's
                                        // need_exp. Otherwise level % 10 stars light, so level 23
                                        // lights 3 and level 20 lights none.
                                        if(nextLevelData.need_exp <= 0 && m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurExp == mountLevelData.need_exp)
                                        {
                                            nTotleStarLevel = 10;
                                        }
                                        else
                                            nTotleStarLevel = mountLevelData.level % 10;
                                    }
                                    else
                                        nTotleStarLevel = mountLevelData.level % 10;
                                }
                                // Panel n is lit when its index is below the count, so the lit
                                // stars are always the leftmost ones.
                                if (n < nTotleStarLevel)
                                {
                                    starPanel.SetupLight();
                                }
                                else
                                {
                                    starPanel.SetupDefault(false);
                                }
                                // Only panels that have both a component and a level row enter the
                                // list.
                                m_ltFootMarkUpgrateStarPanel.Add(starPanel);
                            }
                        }
                    }
                }
                // Repositions once, after all ten panels are added.
                m_uiTableStar.Reposition();
            }
        }

        void AddLevelStar(int nStarLevel = 1)
        {
            // Lights up to nStarLevel unlit panels, scanning from the left and playing the light
            // effect on each, and skips panels that are already lit. With three lit and nStarLevel
            // 2, the panels at index 3 and 4 light. If fewer unlit panels are left, it stops at
            // the end of the list, and zero or a negative count does nothing.
            if(nStarLevel > 0)
            {
                int nCount = 0;
                if (m_ltFootMarkUpgrateStarPanel != null && m_ltFootMarkUpgrateStarPanel.Count > 0)
                {
                    for (int index = 0; index < m_ltFootMarkUpgrateStarPanel.Count;index++ )
                    {
                        if (nCount < nStarLevel)
                         {
                             if (!m_ltFootMarkUpgrateStarPanel[index].bIsLight)
                             {
                                 m_ltFootMarkUpgrateStarPanel[index].SetupLight();
                                 m_ltFootMarkUpgrateStarPanel[index].SetStarLightEffect();
                                 nCount++;
                             }
                         }
                        else
                        {
                            break;
                        }
                    }
                }
            }
        }

        void SetMaxStar()
        {
            // bIsMax starts true, so an empty list also counts as full.
            bool bIsMax = true;
            if (m_ltFootMarkUpgrateStarPanel != null && m_ltFootMarkUpgrateStarPanel.Count > 0)
            {
                for (int index = 0; index < m_ltFootMarkUpgrateStarPanel.Count; index++)
                {
                    if (!m_ltFootMarkUpgrateStarPanel[index].bIsLight)
                    {
                        bIsMax = false;
                        break;
                    }
                }
            }

            // When the row is full, clicks are held off for one second while the level effect
            // plays. The callback then rebuilds the row from CurLevel, which starts the lit count
            // again from level % 10, and hides the effect.
            if(bIsMax)
            {
                m_floCDTime = 1;
                TimeCallBack.DelegateNormalCallBack callback = obj =>
                    {
                        TimeCallBack.StopAllSelf(m_uiMaxStart);
                        SetupMountStar(m_iUiLogic.MoudlePlay.LogicFootMark.
                                                aFootMarkSystemInfo.CurLevel);
                        if (m_traAddLevelEffect != null)
                        {
                            m_traAddLevelEffect.gameObject.SetActive(false);
                        }
                    };


                if(m_traAddLevelEffect !=null)
                {
                    UiEffectLoadPanel tmpLoadPanel = m_traAddLevelEffect.GetComponent<UiEffectLoadPanel>();
                    if (tmpLoadPanel != null)
                        tmpLoadPanel.SetActive(true);
                    m_traAddLevelEffect.gameObject.SetActive(true);
                }

                // The rebuild runs once, one second after the effect is shown.
                TimeCallBack.BeginForNormalCallBack(m_uiMaxStart, 1, callback, TimeCallBack.E_Style.E_Style_Once);
            }
        }

        private void SetCurOrderTypeInfo()
        {
            // Entering grade-up mode always ends an auto run and hides the second name label.
            m_bIsAutoUpgrate = false;
            if (m_traFootMarkName != null)
            {
                m_traFootMarkName.gameObject.SetActive(false);
            }
            SetOrderInfo(m_iUiLogic.nFootMarkId);
            SetupMountStar(m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurLevel);
        }

        private void SetOrderInfo(int nFootMarkId)
        {
            // Clears the stars before drawing the next-grade panel; SetCurOrderTypeInfo rebuilds
            // them afterwards.
            RemovePanel();

            SetUpFootMarkGradeupInfo(nFootMarkId, m_iUiLogic.MoudlePlay
                                            .LogicFootMark.aFootMarkSystemInfo.CurGrade);
            // Indexed directly with CurGrade + 1, so the next grade row is expected to exist while
            // grade-up mode is shown.
            FootMarkGradeData data = AData<FootMarkGradeData>.Dict[m_iUiLogic.MoudlePlay
                                            .LogicFootMark.aFootMarkSystemInfo.CurGrade + 1];

            if (data != null)
            {
                SetupOrderPanel(data);
            }

            // A preview model is built here only if m_aFootMarkModel is null.
            if (m_aFootMarkModel == null)
            {
                SetupFootMarkModel(nFootMarkId);
            }
        }

        public  void SetUpFootMarkGradeupInfo(int nFootMarkId, int nGrateId)
        {
                E_CoinType eCoinType = E_CoinType.Gold;
                int nGoldNum = 0;
                bool bEnough = false;

                CGameMaster.Instance.MoudlePlay.LogicFootMark.
                             GetCostMoneyValue_orders(CGameMaster.Instance.
                                                      MoudlePlay.LogicFootMark.
                                                      aFootMarkSystemInfo.CurGrade + 1,
                                                      out eCoinType, out nGoldNum, out bEnough);


                // The toggle is set to match IsSelected and gets OnClickTheValue as a click
                // handler through ToolsForUI.
                if (m_uiToggleAutoSelected != null)
                {
                    m_uiToggleAutoSelected.value = CGameMaster.Instance.MoudlePlay.LogicFootMark.
                                                                IsSelected;
                    ToolsForUI.AddClickEvent(m_uiToggleAutoSelected.gameObject, OnClickTheValue);

                }
        }

        public void SetupOrderPanel(FootMarkGradeData aFootMarkGradeData)
        {
            if (aFootMarkGradeData != null && m_uiFootMarkProertyListPanel != null)
            {
                m_uiFootMarkProertyListPanel.Setup(aFootMarkGradeData);
            }            
        }

        public void RefreshTheBarValue(FootMarkGradeData aFootMarkGradeData)
        {
            // Bless label and bar for the given grade row. A CurBlessValue of 40 with bless 200
            // gives the text 40 / 200 and a bar at 0.2. A bless of 0 puts the bar at 0 instead of
            // dividing.
            if (theLuckValue != null)
            {
                theLuckValue.text = CGameMaster.Instance.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurBlessValue + " / " + aFootMarkGradeData.bless;
            }

            if (theLuckBar != null)
            {
                if (aFootMarkGradeData.bless != 0)
                {
                    theLuckBar.value = (float)CGameMaster.Instance.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurBlessValue / aFootMarkGradeData.bless;
                }
                else
                {
                    theLuckBar.value = 0;
                }
            }
        }

        /// <summary>
        /// 初始化足迹模型
        /// </summary>
        private void SetupFootMarkModel(int nFootMarkId)
        {

            // Nothing is rebuilt when the same footmark is already shown. The id is stored before
            // the World.Self check, so without a local player nothing is built; because the model
            // then stays null, a later call with the same id still builds.
            if (nCurrentFootMarkId == nFootMarkId && m_aRoleSpriteModel != null)
                return;
            nCurrentFootMarkId = nFootMarkId;
            if (m_iUiLogic.MoudlePlay.World.Self != null)
            {
                if (m_aRoleSpriteModel != null)
                {
                    m_aRoleSpriteModel.Destroy();
                    m_aRoleSpriteModel = null;
                }

                if(avatar == null)
                {
                    avatar = new CAvatar();
                    // Copied only once and then reused, so each new model differs from that first
                    // copy only in its footmark id.
                    avatar.Copy(m_iUiLogic.MoudlePlay.World.Self.ModelComponent.Avatar);
                }
                avatar.aFootMarkId = nFootMarkId;

                m_aRoleSpriteModel = CTools.LoadPlayerSpriteModel(
                                                            CTools.E_SpriteModelType.Common,
                                                            avatar, null);
                // SetAnimator runs when loading finishes and only sets bhasRole.
                m_aRoleSpriteModel.EventOnModelFinish += SetAnimator;

                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aRoleSpriteModel, m_traFootMarkModelGua, true);

                // The anchor is turned 180 degrees about Y after the model is attached.
                m_traFootMarkModelGua.localEulerAngles = new Vector3(0, 180, 0);
            }
        }

        private void SetAnimator()
        {
            bhasRole = true;
        }

        private void DestoryFootMarkModel()
        {
            if (m_aFootMarkModel != null)
            {
                m_aFootMarkModel.Destroy();
                m_aFootMarkModel = null;
            }
        }

        private void OnClickCancelUpgrateBtn(GameObject go)
        {
            // Ends the run and restores the manual layout. m_bNeedSendStrengthMsg may stay set,
            // but Update ignores it while m_bIsAutoUpgrate is false, and the auto button sets it
            // again anyway.
            m_bIsAutoUpgrate = false;
            SetButtonState(EFootMarkUpgradeType.FootMarkUpgrate);
            EFootMarkUpgradeType UiType = m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurGradeType;
            SetRedPointState(UiType);
        }

        private void OnClickAutoUpgrateBtn(GameObject go)
        {
            // At the last star level the run is refused with a notice, and a second press during a
            // run does nothing.
            if (!m_iUiLogic.MoudlePlay.LogicFootMark.IsHaveNextFootStarLevel())
            {
                m_iUiLogic.MoudlePlay.ShowNotice((int)ErrorCode.Error_ALLSATR);
                return;
            }
            if (m_bIsAutoUpgrate)
            {
                return;
            }
            m_bIsAutoUpgrate = true;
            // Only arms the flags. Update makes the first DoUpgrate call, and DoUpgrate switches
            // to the cancel layout once the request is sent.
            m_bNeedSendStrengthMsg = true;

        }

        private void OnClickUpgrateBtn(GameObject go)
        {

            // Cooldown example: with the last send at tick 5000 and m_floCDTime 0.3, a click at
            // tick 5200 gives 0.2 seconds and is dropped, while one at 5300 or later passes.
            int nowTickCount = CTools.TickCount();
            //如果强化、进阶按钮cd time未满足，直接返回
            
            if ((nowTickCount - m_nLastTickCount)/1000f < m_floCDTime)
            {
                return;
            }
			if (m_iUiLogic == null)
				return;

            // With no next star level there is nothing to upgrade, so a notice is shown instead.
            if (!m_iUiLogic.MoudlePlay.LogicFootMark.IsHaveNextFootStarLevel())
            {
                m_iUiLogic.MoudlePlay.ShowNotice((int)ErrorCode.Error_ALLSATR);
                return;
            }


            // When materials cover the upgrade, the request goes out at once and the cooldown
            // starts again.
            bool bEnough = m_iUiLogic.MoudlePlay.LogicFootMark.CheckFootMarkUpgrade();
            if (bEnough)
            {
                m_nLastTickCount = CTools.TickCount();
                m_iUiLogic.SendUpgardeMsg();
            }
            else
            {
                // With auto-buy selected, the missing cost is priced by mode: the level cost for
                // CurLevel in strengthen modes, or the grade cost for CurGrade + 1 in grade-up
                // mode.
                if (m_iUiLogic.MoudlePlay.LogicFootMark.IsSelected)
                {
                    int itemCount = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000002, true);
                    E_CoinType eCoinType = E_CoinType.Gold;
                    int nNeedValue = 0;
                    bool bEnough2 = false;

                    if (m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurGradeType != EFootMarkUpgradeType.FootMarkOrders)
                    {
                        m_iUiLogic.MoudlePlay.LogicFootMark.
                                     GetCostMoneyValue(m_iUiLogic.MoudlePlay.LogicFootMark.
                                                       aFootMarkSystemInfo.CurLevel,
                                                       out eCoinType, out nNeedValue, out bEnough2);
                    }
                    else
                    {
                        m_iUiLogic.MoudlePlay.LogicFootMark.
                             GetCostMoneyValue_orders(CGameMaster.Instance.
                                                      MoudlePlay.LogicFootMark.
                                                      aFootMarkSystemInfo.CurGrade + 1,
                                                      out eCoinType, out nNeedValue, out bEnough2);

                    }

                    UiMessageBoxLogic m_aMessageBoxLogic = new UiMessageBoxLogic();
                    // go1 sends the upgrade, or, when the currency is short as well, opens
                    // exchange or recharge for the gold needed. A jade amount is converted with
                    // guyutogold_ratio, so 5 jade at a ratio of 100 asks for 500 gold.
                    UiMessageBoxLogic.DelegateBtnCallBack go1 = () =>
                    {
                        if (!bEnough2)
                        {
                            int newNeedValue = nNeedValue;
                            if (eCoinType == E_CoinType.Jade)
                            {
                                newNeedValue = nNeedValue * GameConfigData.Get().guyutogold_ratio;
                            }

                            m_iUiLogic.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, newNeedValue, false);
                        }
                        else
                        {
                            m_nLastTickCount = CTools.TickCount();
                            m_iUiLogic.SendUpgardeMsg();
                            m_aMessageBoxLogic.Close();

                            // After one paid send in jade, TheIsSelectedKey stops the confirmation
                            // from appearing again.
                            if (eCoinType == E_CoinType.Jade)
                            {
                                m_iUiLogic.MoudlePlay.LogicFootMark.TheIsSelectedKey = true;
                            }
                        }
                    };

                    // The confirmation is asked only when the cost is in jade and the player has
                    // not yet agreed; otherwise go1 runs straight away.
                    if (eCoinType == E_CoinType.Jade && !m_iUiLogic.MoudlePlay.LogicFootMark.TheIsSelectedKey)
                    {

                        if (m_aMessageBoxLogic != null)
                        {
                            UiMessageBoxLogic.DelegateBtnCallBack go2 = () =>
                            {
                                m_aMessageBoxLogic.Close();
                            };
                            m_aMessageBoxLogic.HoldTop = true;
                            m_aMessageBoxLogic.OpenForLeftAndRightBtn(CTools.GetTextByStrID((int)ErrorCode.Tips_title), CTools.GetTextByStrID((int)ErrorCode.GoldConsumeUsingGuyu), CTools.GetTextByStrID((int)ErrorCode.cancel), CTools.GetTextByStrID((int)ErrorCode.ok), go2, go1, false, false);
                        }
                    }
                    else
                    {
                        go1();
                    }
                }
                else
                {
                    // Without auto-buy, the current level's cost list is scanned for the first
                    // item the player is short of. For item 50000001 an exchange for the needed
                    // amount opens, any other shortfall just returns, and a notice shows only when
                    // no item is short.
                    FootMarkLevelData upgrateData = null;

                    if (AData<FootMarkLevelData>.Dict.TryGetValue(m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurLevel, out upgrateData))
                    {
                        if (upgrateData.ltLevelMoneyCost != null)
                        {
                            for (int index = 0; index  < upgrateData.ltLevelMoneyCost.Count; index++)
                            {
                                 ItemBaseData itemData = AData<ItemBaseData>.Dict[upgrateData.ltLevelMoneyCost[index].nID];
                                if (itemData != null)
                                {
                                    int itemCount = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemData.iId, true);

                                    if (itemCount < upgrateData.ltLevelMoneyCost[index].nValue)
                                    {
                                        if (itemData.iId == 50000001)
                                        {
                                            m_iUiLogic.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Jade, upgrateData.ltLevelMoneyCost[index].nValue, false);
                                        }
                                        return;
                                    }
                                }
                            }
                        }

                    }
                    m_iUiLogic.MoudlePlay.ShowNotice((int)ErrorCode.Error_Start);
                }
            }
        }

        /// <summary>
        /// 自动置出售处理
        /// </summary>
        /// <param name="go"></param>
        private void OnClickAutoSelected(GameObject go)
        {
            // Runs after the toggle has changed. Checking it asks the logic to open auto-sell, and
            // the result comes back through UpdateAutoSellState. Unchecking it clears IsSelected
            // and hides the cost row, and if the upgrade can no longer be paid, an active run ends
            // and the manual buttons return.
            if (m_uiToggleAutoSelected != null && m_traJadeRoot != null)
            {
                if(m_uiToggleAutoSelected.value)
                {
                    m_iUiLogic.OpenAutoSell();
                }
                else
                {
                    bool bEnough = m_iUiLogic.MoudlePlay.LogicFootMark.CheckFootMarkUpgrade();
                    if(!bEnough)
                    {
                        if(m_bIsAutoUpgrate)
                        {
                            //强化失败之时，此时关闭按钮应当显示一键强化
                            SetButtonState(EFootMarkUpgradeType.FootMarkUpgrate);
                        }
                        m_bIsAutoUpgrate = false;
                    }
                    m_traJadeRoot.gameObject.SetActive(false);
                    m_iUiLogic.MoudlePlay.LogicFootMark.IsSelected = false;
                    // 去掉红点
                    m_iUiLogic.MoudlePlay.LogicMount.SetMountUpgrateRedPointState();
                }
            }
        }

        private void OnClickTheValue(GameObject go)
        {
            // Checking opens auto-sell through the logic; unchecking clears IsSelected directly.
            if (m_uiToggleAutoSelected.value)
            {
                ((UiFootMarkUpgradeLogic)UiLogic).OpenAutoSell();
            }
            else
            {
                CGameMaster.Instance.MoudlePlay.LogicFootMark.IsSelected = false;
            }
        }

        private void OnOpenMountProp(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OpenFootMarkProp();
            }
        }

        public void SetTag(ItemBaseData item)
        {
            if (m_uiSpriteTag == null)
            {
                return;
            }

            if (item == null || item.corner_icon_id <= 0)
            {
                CTools.SetActive(m_uiSpriteTag.gameObject, false);
                return;
            }
            CTools.SetActive(m_uiSpriteTag.gameObject, true);
            SetIcon(m_uiSpriteTag, item.corner_icon_id);
        }

        private void DoUpgrate()
        {
            // Performs one auto step, with the same checks as a manual click but without the
            // cooldown. Full level ends the run with a notice. Enough materials send the request
            // and keep the cancel layout, and the next step then waits for the result.
            if (m_iUiLogic == null)
                return;
            if (m_iUiLogic.MoudlePlay.LogicFootMark.IsFullLevel())
            {
                m_iUiLogic.MoudlePlay.ShowNotice((int)ErrorCode.Error_ALLSATR);
                SetButtonState(EFootMarkUpgradeType.FootMarkUpgrate);
                m_bIsAutoUpgrate = false;
                return;
            }
            bool bEnough = m_iUiLogic.MoudlePlay.LogicFootMark.CheckFootMarkUpgrade();
            if (bEnough)
            {
                if(m_iUiLogic != null)
                {
                    m_iUiLogic.SendUpgardeMsg();
                }
                SetButtonState(EFootMarkUpgradeType.FootMarkUpgrate,true);
                m_bIsAutoUpgrate = true;
                // 升级消息由logic发送
            }
            else
            {
                // With auto-buy on, the cost is stored in fields because OnGo may run later from
                // the ask box.
                if (m_iUiLogic.MoudlePlay.LogicFootMark.IsSelected)
                {
                    int itemCount = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000002, true);
                    E_CoinType eCoinType = E_CoinType.Gold;
                    int nNeedValue = 0;
                    bool bEnough2 = false;
                    if (m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurGradeType != EFootMarkUpgradeType.FootMarkOrders)
                    {
                        m_iUiLogic.MoudlePlay.LogicFootMark.
                                     GetCostMoneyValue(m_iUiLogic.MoudlePlay.LogicFootMark.
                                                       aFootMarkSystemInfo.CurLevel,
                                                       out eCoinType, out nNeedValue, out bEnough2);
                    }
                    else
                    {
                        m_iUiLogic.MoudlePlay.LogicFootMark.
                             GetCostMoneyValue_orders(CGameMaster.Instance.
                                                      MoudlePlay.LogicFootMark.
                                                      aFootMarkSystemInfo.CurGrade + 1,
                                                      out eCoinType, out nNeedValue, out bEnough2);
                    }
                    bItemEnough = bEnough2;
                    m_eCostCoinType = eCoinType;
                    m_nCostNeedValue = nNeedValue;

                    // The first jade payment asks through the shared message box; OnGo continues
                    // the run and OnCancle ends it.
                    if (eCoinType == E_CoinType.Jade && !m_iUiLogic.MoudlePlay.LogicFootMark.TheIsSelectedKey)
                    {
                        m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID((int)ErrorCode.GoldConsumeUsingGuyu),
                                    OnGo, OnCancle);
                    }
                    else
                    {
                        OnGo();
                    }
                }
                else
                {
                    FootMarkLevelData upgrateData = null;

                    // Without auto-buy, the level cost list is scanned as in OnClickUpgrateBtn,
                    // and a shortfall of item 50000001 opens its exchange and ends the run.
                    if (AData<FootMarkLevelData>.Dict
                        .TryGetValue(m_iUiLogic.MoudlePlay
                        .LogicFootMark.aFootMarkSystemInfo.CurLevel, out upgrateData))
                    {
                        if (upgrateData.ltLevelMoneyCost != null)
                        {
                            for (int index = 0; index < upgrateData.ltLevelMoneyCost.Count; index++)
                            {
                                ItemBaseData itemData = AData<ItemBaseData>.Dict[upgrateData.ltLevelMoneyCost[index].nID];
                                if (itemData != null)
                                {
                                    int itemCount = m_iUiLogic.MoudlePlay.
                                                            ItemLogic.GetItemCountIgnoreBind(itemData.iId, true);

                                    if (itemCount < upgrateData.ltLevelMoneyCost[index].nValue)
                                    {
                                        if (itemData.iId == 50000001)
                                        {
                                            m_iUiLogic.MoudlePlay.
                                                         OpenExchangeOrRecharge(E_CoinType.Jade, 
                                                                                upgrateData.ltLevelMoneyCost[index].nValue, 
                                                                                false);
                                            SetButtonState(EFootMarkUpgradeType.FootMarkUpgrate);
                                            m_bIsAutoUpgrate = false;
                                        }
                                        return;
                                    }
                                }

                            }
                        }
                    }
                    // No item is short, yet the check failed, so the run ends with the manual
                    // layout, updated red points and a notice.
                    m_bIsAutoUpgrate = false;
                    SetButtonState(EFootMarkUpgradeType.FootMarkUpgrate);
                    SetRedPointState(EFootMarkUpgradeType.FootMarkUpgrate);
                    m_iUiLogic.MoudlePlay.ShowNotice((int)ErrorCode.Error_Start);
                }
            }
        }

        private void OnGo()
        {
            // Uses the cost that DoUpgrate stored. If the currency is short, it opens exchange or
            // recharge for gold, converting a jade amount through guyutogold_ratio. Otherwise it
            // sends the request, keeps the run and the cancel layout, closes the box and records
            // the jade consent.
            E_CoinType eCoinType = m_eCostCoinType;
            int nGoldNum = m_nCostNeedValue;
            if (!bItemEnough)
            {
                int newNeedValue = nGoldNum;
                if (eCoinType == E_CoinType.Jade)
                {
                    newNeedValue = nGoldNum * GameConfigData.Get().guyutogold_ratio;
                }

                m_iUiLogic.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, newNeedValue, false);
            }
            else
            {
                if (m_iUiLogic != null)
                {
                    m_iUiLogic.SendUpgardeMsg();
                }
                SetButtonState(EFootMarkUpgradeType.FootMarkUpgrate, true);
                m_bIsAutoUpgrate = true;

                m_iUiLogic.MoudlePlay.UiMessageBoxLogic.Close();
                if (eCoinType == E_CoinType.Jade)
                {
                    m_iUiLogic.MoudlePlay.LogicFootMark.TheIsSelectedKey = true;
                }
            }
        }

        private void OnCancle()
        {

            // Closes the ask box and ends the run; the button layout is left unchanged.
            UiMessageBoxLogic.DelegateBtnCallBack go2 = () =>
            {
                m_iUiLogic.MoudlePlay.UiMessageBoxLogic.Close();
                m_bIsAutoUpgrate = false;
            };
            go2();
        }

        private void OnHideBtn()
        {
            // The full-level marker is hidden first and shown again only at full level, where all
            // four action buttons are hidden and any run ends.
            CommonDesigner.SetObjectVisable(m_uiFullLvObj, false);
            if(m_iUiLogic.MoudlePlay.LogicFootMark.IsFullLevel())
            {
                CommonDesigner.SetObjectVisable(m_ButtonFootMarkUpgrate, false);
                CommonDesigner.SetObjectVisable(m_uiButtonFootMarkAutoUpgrade, false);
                CommonDesigner.SetObjectVisable(m_uiButtonFootMarkOrder, false);
                CommonDesigner.SetObjectVisable(m_uiButtonFootMarkCancelUpgrade, false);

                CommonDesigner.SetObjectVisable(m_uiFullLvObj, true);

                if (m_bIsAutoUpgrate)
                {
                    m_bIsAutoUpgrate = false;
                }
            }
        }

        private void GetCostMoney(bool IsSelect)
        {
            // Draws the cost row. It needs both the price label and the row root, and shows the
            // row only while the option is selected.
            if (m_uiLabelJade != null && m_traJadeRoot != null)
            {
                m_traJadeRoot.gameObject.SetActive(IsSelect);

                if (IsSelect)
                {
                    EFootMarkUpgradeType UiType = m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurGradeType;
                    E_CoinType eCoinType = E_CoinType.Gold;
                    int nCurLevel = 0;
                    if (m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo != null)
                    {
                        nCurLevel = m_iUiLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurLevel;
                    }
                    int nGoldNum = 0;
                    bool bEnough = false;

                    // The price comes from the level cost in strengthen modes and from the next
                    // grade's cost in grade-up mode.
                    if (UiType != EFootMarkUpgradeType.FootMarkOrders)
                    {
                        m_iUiLogic.MoudlePlay.LogicFootMark.
                                     GetCostMoneyValue(nCurLevel,
                                                       out eCoinType, out nGoldNum, out bEnough);
                    }
                    else
                    {
                        CGameMaster.Instance.MoudlePlay.LogicFootMark.
                             GetCostMoneyValue_orders(CGameMaster.Instance.
                                                      MoudlePlay.LogicFootMark.
                                                      aFootMarkSystemInfo.CurGrade + 1, 
                                                      out eCoinType, out nGoldNum, out bEnough);

                    }

                    // The icon follows the currency; a coin type other than jade or gold keeps the
                    // previous icon.
                    switch (eCoinType)
                    {
                        case E_CoinType.Jade:
                            // 古玉
                            if (m_uiSpriteJade != null)
                            {
                                SetIcon(m_uiSpriteJade, 91201283);
                            }
                            break;
                        case E_CoinType.Gold:
                            // 金钱
                            if (m_uiSpriteJade != null)
                            {
                                SetIcon(m_uiSpriteJade, AData<ItemBaseData>.Dict[50000002].icon);
                            }
                            break;
                    }

                    // When materials fall short, the price gets one colour tag if the currency
                    // covers it and another if not. When materials are enough nothing needs
                    // buying, so the price reads 0 with the same icon as the gold case.
                    if (!m_iUiLogic.MoudlePlay.LogicFootMark.CheckFootMarkUpgrade())
                    {
                        if (bEnough)
                        {
                            m_uiLabelJade.text = "[42fd7a]" + nGoldNum + "[-]";
                        }
                        else
                        {
                            m_uiLabelJade.text = "[fe4366]" + nGoldNum + "[-]";
                        }
                    }
                    else
                    {
                        if (m_uiSpriteJade != null)
                        {
                            SetIcon(m_uiSpriteJade, AData<ItemBaseData>.Dict[50000002].icon);
                        }
                        m_uiLabelJade.text = "[42fd7a]" + 0 + "[-]";
                    }

                    if (m_uiToggleAutoSelected != null)
                    {
                        // The toggle is set only while the row is shown.
                        m_uiToggleAutoSelected.value = IsSelect;
                    }
                }
            }
        }

        private void SetSuccessEffect()
        {
            // Creates the level-up effect under the next-model anchor, then moves it under the top
            // 2D camera with that camera's layer and a reset local transform. m_objEffect keeps it
            // so that DestoryUpgrateEffect can remove it on the next result.
            if (m_traLastFootMarkModelGua != null)
            {
                GameObject newObj = m_iUiLogic
                            .AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_StrengthenWindow/zuojiashengji_FX.prefab"
                                                            , m_traLastFootMarkModelGua.transform);

                Transform newTran = newObj.transform;
                newTran.parent = BomberUiManager.Instance.Camera2DTop.transform;
                RENLABEX.Engine.CEngineTools.ChangeLayer(newTran, BomberUiManager.Instance.Camera2DTop.gameObject.layer);
                newTran.localPosition = Vector3.zero;
                newTran.localScale = Vector3.one;
                newTran.localRotation = Quaternion.identity;
                m_objEffect = newObj;
            }
        }
        /// <summary>
        /// 销毁升阶模型特效
        /// </summary>
        private void DestoryUpgrateEffect()
        {
            if (m_objEffect != null)
            {
                // Removes the last level-up effect through the logic.
                m_iUiLogic.RemovePanel(m_objEffect.gameObject);
            }
        }

        /// <summary>
        /// 移除强化UI
        /// </summary>
        /// <param name="iTarget"></param>
        private void RemoveRefitEffect(object iTarget)
        {
            // Both timers are stopped first, so the label and removal callbacks cannot reach a
            // panel that is gone. The object parameter lets this method serve directly as the
            // timer's callback.
            TimeCallBack.StopAllSelf(m_uiRefitTimer);
            TimeCallBack.StopAllSelf(m_uiRefitDelayTimer);
            if (m_uiMountRefitEffectPanel != null)
            {
                m_uiMountRefitEffectPanel.Release();
                m_iUiLogic.RemovePanel(m_uiMountRefitEffectPanel.gameObject);
                m_uiMountRefitEffectPanel = null;
            }
        }




        /// <summary>
        /// 移除面板上所有的组件
        /// </summary>
        private void RemovePanel()
        {
            // Each star panel's object is removed through the logic and the panel is then
            // released; finally the list is cleared.
            if (m_ltFootMarkUpgrateStarPanel != null && m_ltFootMarkUpgrateStarPanel.Count > 0)
            {
                for (int index = 0; index < m_ltFootMarkUpgrateStarPanel.Count; index++)
                {
                    m_iUiLogic.RemovePanel(m_ltFootMarkUpgrateStarPanel[index].gameObject);
                    m_ltFootMarkUpgrateStarPanel[index].Release();
                }
                m_ltFootMarkUpgrateStarPanel.Clear();
            }
        }
        /// <summary>
        /// 进阶按钮红点提示
        /// </summary>
        public UiCommonRedPointPanel MountOrderRedPoint
        {
            get
            {
                // Each red point getter looks up the component on its button once and caches it;
                // if the component is missing, it is looked up again on every call.
                if (m_aMountOrderRedPoint == null && m_uiButtonFootMarkOrder != null)
                {
                    m_aMountOrderRedPoint = m_uiButtonFootMarkOrder.GetComponent<UiCommonRedPointPanel>();
                }
                return m_aMountOrderRedPoint;
            }
        }

        public UiCommonRedPointPanel MountUpgrateRedPoint
        {
            get
            {
                if (m_aMountUpgrateRedPoint == null && m_ButtonFootMarkUpgrate != null)
                {
                    m_aMountUpgrateRedPoint = m_ButtonFootMarkUpgrate.GetComponent<UiCommonRedPointPanel>();
                }
                return m_aMountUpgrateRedPoint;
            }
        }

        /// <summary>
        /// 一键阶级红点提示
        /// </summary>
        public UiCommonRedPointPanel FootMarkAutoGradeRedPoint
        {
            get
            {
                if (m_aFootMarkAutoGradeRedPoint == null && m_uiButtonFootMarkAutoUpgrade != null)
                {
                    m_aFootMarkAutoGradeRedPoint = m_uiButtonFootMarkAutoUpgrade.GetComponent<UiCommonRedPointPanel>();
                }
                return m_aFootMarkAutoGradeRedPoint;
            }
        }

        /// <summary>
        /// Updates the button red points for the given mode and the global Mount_Upgrate red point.
        /// Grade-up mode sets the grade button's point, and the strengthen modes set the strengthen
        /// and auto buttons' points, all from CheckFootMarkUpgrade. For any other type canUpgrade
        /// stays false, and only the global point is cleared.
        /// </summary>
        private void SetRedPointState(EFootMarkUpgradeType type)
        {
            bool canUpgrade = false;
            if (type == EFootMarkUpgradeType.FootMarkOrders)
            {
                canUpgrade = m_iUiLogic.MoudlePlay.LogicFootMark.CheckFootMarkUpgrade();
                if (MountOrderRedPoint != null)
                    MountOrderRedPoint.RedPointStateChange(canUpgrade);
            }
            if (type == EFootMarkUpgradeType.FootMarkUpgrate || type == EFootMarkUpgradeType.FootSocialClassUp)
            {
                canUpgrade = m_iUiLogic.MoudlePlay.LogicFootMark.CheckFootMarkUpgrade();
                if (MountUpgrateRedPoint != null)
                    MountUpgrateRedPoint.RedPointStateChange(canUpgrade);
                if (FootMarkAutoGradeRedPoint != null)
                    FootMarkAutoGradeRedPoint.RedPointStateChange(canUpgrade);
            }
            // 设置坐骑的强化状态
            if (m_iUiLogic != null)
            {
                m_iUiLogic.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Mount_Upgrate, canUpgrade);
            }
        }
    }
}
