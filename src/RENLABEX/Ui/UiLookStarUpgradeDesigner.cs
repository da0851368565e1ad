/*
 * Drives the star-upgrade window. Init casts the window logic, subscribes to crit, material, coin
 * and refresh events, and wires the buttons; Release undoes this and stops every timer. After the
 * window shows, SetDefaultUI reads the current star info and builds either the level-up view
 * (progress bar, ten star slots, property list) or the advance view (orders panel), plus the
 * left-side holes. Clicks send upgrade requests through Logic16Word, and the result returns
 * through OnRefreshResult, which plays effects, lights stars, refreshes progress, power and holes,
 * and decides whether the repeating one-key loop continues.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;
using RENLABEX.Engine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiLookStarUpgradeDesigner : NGUIDesignerBase
    {
        #region Inspector
        //右侧
        [SerializeField][Tooltip("升星界面")] private Transform m_traMountUpgratePanel = null;
		[SerializeField][Tooltip("星宿名字name")] private UILabel m_uiLabelMountName = null;
		[SerializeField][Tooltip("星宿图片")] private RenlabexUISprite m_uiSpriteIcon = null;
        [SerializeField][Tooltip("星宿字(单)")] private UILabel m_labSingleName = null;
        [SerializeField][Tooltip("star挂点table")] private UITable m_uiTableStar = null;
        /// <summary>
        /// The sprite fill and the UIProgressBar below it are both set from the same starExp /
        /// need_exp ratio in RefreshProgress.
        /// </summary>
        [SerializeField][Tooltip("强化进度条")] private RenlabexUISprite m_uiSpriteProgressBar = null;
        [SerializeField][Tooltip("progressBar")] private UIProgressBar m_uiProgressBar = null;
        [SerializeField][Tooltip("强化经验进度条Label")] private UILabel m_uiLabelProgressBar = null;
        [SerializeField][Tooltip("升星属性panel")] private UiLookStarProertyListPanel m_uiMountProertyListPanel = null;
        /// <summary>
        /// Hidden in the advance view and shown again in the level-up view.
        /// </summary>
        [SerializeField][Tooltip("升星星的进度条root")] private Transform m_traProgressRoot = null;
        /// <summary>
        /// The plain upgrade button is hidden while the one-key loop runs in level-up mode and
        /// shown again on cancel.
        /// </summary>
        [SerializeField][Tooltip("升星强化button")] private UIButton m_ButtonMountUpgrate = null;
        /// <summary>
        /// The auto and cancel buttons are shown one at a time: Init and every cancel show auto,
        /// and starting the loop in level-up mode shows cancel.
        /// </summary>
        [SerializeField][Tooltip("升星一键强化button")] private UIButton m_uiButtonMountAutoUpgrade = null;
		[SerializeField][Tooltip("升星取消一键强化")] private UIButton m_uiButtonCancelAutoUpgrade = null;
        [SerializeField][Tooltip("升阶界面")] private UiLookStarOrdersPanel m_traMountOrdersPanel = null;
        /// <summary>
        /// Bound to the same OnClickUpgrateBtn handler as the upgrade button, so both send the same
        /// upgrade message.
        /// </summary>
        [SerializeField][Tooltip("进阶button")] private UIButton m_uiButtonMountOrder = null;

        //左侧
        [Header("左侧")]
		[SerializeField][Tooltip("战力")] private UILabel m_uiLabelGFsValue = null;
		[Header("属性的叹号")]
		[SerializeField]private UIButton m_uiBtnPropList;
		[Header("左侧星孔位")]
		[SerializeField]private Transform[] holes;
		[SerializeField][Tooltip("左侧星宿背景")]private RenlabexUISprite m_uiSpriteIconBg;
		[SerializeField][Tooltip("左侧星宿名字")]private UILabel m_uiLabelStarName;

		[Header("特殊属性描述")]
		[SerializeField]private UILabel propDesc;

		//特效
		[Header("特效")]
		[Header("升阶成功特效")]
		[SerializeField]private UiEffectLoadPanel advanceEffect;
		[SerializeField][Tooltip("强化成功特效")] private Transform m_traUpgrateSuccess = null;
        [SerializeField][Tooltip("强化失败特效")] private Transform m_traUpgrateFail = null;
        [SerializeField][Tooltip("强化暴击特效")] private Transform m_traUpgrateCrit = null;
        [SerializeField][Tooltip("升星成功特效")] private Transform m_traAddLevelEffect = null;

        /// <summary>
        /// Only the first parent of the level-up effect; SetSuccessEffect then moves the effect
        /// under the top 2D camera.
        /// </summary>
        [Header("成功特效挂点")]
        [SerializeField]
        private Transform m_traLastMountModelGua = null;
        #endregion

		/// <summary>
		/// Set from UiLogic in Init and cleared in Release; Logic16Word and every button handler
		/// dereference it.
		/// </summary>
		UiLookStarUpgradeLogic m_iUiLogic = null;
		/// <summary>
		/// Minimum seconds between two sent upgrade requests: reset to 0.3 on each refresh result
		/// and raised to 1.0 by SetMaxStar once all ten stars are lit.
		/// </summary>
		private float m_floCDTime = 0.3f; // 防止高频率点击
		private RENLABEX.Game.CLogic16Word Logic16Word { get { return m_iUiLogic.MoudlePlay.Logic16Word; } }
        /// <summary>
        /// Filled by SetupStarUI in creation order, so entry i is star i + 1; AddLevelStar and
        /// SetMaxStar rely on that order.
        /// </summary>
        private List<Ui16WordUpgrateStarPanel> m_ltMountUpgrateStarPanel = new List<Ui16WordUpgrateStarPanel>();
        /// <summary>
        /// The crit tip currently on screen, or null; RemoveRefitEffect releases it.
        /// </summary>
        private Ui16WordRefitEffectPanel m_uiMountRefitEffectPanel = null;
		private List<Ui16WordHoleItemPanel> holesPanel = null;

        /// <summary>
        /// Each timer object is passed as its own handle to StopAllSelf, so stopping one leaves the
        /// others running. This one delays the switch to the advance view.
        /// </summary>
        private TimeCallBack.Timer m_uiOrderTimer = new TimeCallBack.Timer();
        /// <summary>
        /// Removes the crit tip two seconds after it appears.
        /// </summary>
        private TimeCallBack.Timer m_uiRefitTimer = new TimeCallBack.Timer();
        /// <summary>
        /// Fills the crit tip's label 0.2 seconds after it appears.
        /// </summary>
        private TimeCallBack.Timer m_uiRefitDelayTimer = new TimeCallBack.Timer();
        /// <summary>
        /// Hides the all-stars-lit effect after one second.
        /// </summary>
        private TimeCallBack.Timer m_uiMaxStart = new TimeCallBack.Timer();
        /// <summary>
        /// Repeating 0.2 second loop that drives one-key upgrading.
        /// </summary>
        private TimeCallBack.Timer m_uiOneKey = new TimeCallBack.Timer();
        /// <summary>
        /// Tick count of the last request actually sent, compared in milliseconds. Init sets it to
        /// 0 so the first click always passes the cooldown.
        /// </summary>
        private int m_nLastTickCount = 0;
        /// <summary>
        /// Passed by ref, together with the same effect id and transform, to both LoadUiEffect and
        /// RemoveUiEffect for the fail and success effects.
        /// </summary>
        private bool m_bMountUpgrateFailKey = false;
        private bool m_bMountUpgrateSuccessKey = false;
        /// <summary>
        /// True while the player has asked for one-key upgrading; crit tips are not shown while it
        /// is set.
        /// </summary>
        private bool m_bOneKeyReq = false;
        /// <summary>
        /// The most recent level-up effect object, removed before each new result is handled.
        /// </summary>
        private GameObject m_objEffect = null;
        
        /// <summary>
        /// Tears down in a fixed order: effects and child panels first, then the event
        /// subscriptions, the one-key state, timers and click handlers, and finally the sub-panels.
        /// m_iUiLogic is nulled just before base.Release.
        /// </summary>
        public override void Release()
        {
            if (advanceEffect!=null)
            {
				advanceEffect.Release();
            }
			ToolsForUI.ClearPanelList<Ui16WordHoleItemPanel>(ref holesPanel, UiLogic);
            RemoveStarPanel();
            RemoveRefitEffect();
            DestoryUpgrateEffect();
            if(m_traAddLevelEffect != null)
            {
				UiEffectLoadPanel effect = m_traAddLevelEffect.GetComponent<UiEffectLoadPanel>();
				if (effect != null)
				{
						effect.Release();
				}
                m_traAddLevelEffect.gameObject.SetActive(false);
            }
            if (m_traUpgrateFail != null)
            {
                // Uses the same effect ids and key flags that OnRefreshResult passes to
                // LoadUiEffect, so the loaded effects are matched and removed.
                RemoveUiEffect(91101169, m_traUpgrateFail.transform, ref m_bMountUpgrateFailKey);
            }
            if (m_traUpgrateSuccess != null)
            {
                RemoveUiEffect(91100947, m_traUpgrateSuccess.transform, ref m_bMountUpgrateSuccessKey);
            }
            // These unsubscriptions mirror the four made in Init; without them the logic events
            // would keep calling into a released designer.
            if (m_iUiLogic != null)
            {
                Logic16Word.EventOnShowCrit -= OnShowUpgtateCritEffect;
                CLogicItem iLogicItme = m_iUiLogic.MoudlePlay.ItemLogic;
                iLogicItme.EventUpdateMaterial -= UpdateMountMaterial;
                m_iUiLogic.MoudlePlay.EventCoinNumChanged -= CoinNumChanged;
                Logic16Word.OnRefreshWindowNotifyLookStar -= OnRefreshResult;
            }
            // Clears the logic-side one-key flag so auto-upgrading does not carry over after the
            // window closes.
            Logic16Word.SetOneKeyLookStar(false);
            m_bOneKeyReq = false;
            //clear
            m_objEffect = null;
            // Stops callbacks keyed on the power label as well as those keyed on the five timer
            // fields.
            TimeCallBack.StopAllSelf(m_uiLabelGFsValue);
            TimeCallBack.StopAllSelf(m_uiMaxStart);
            TimeCallBack.StopAllSelf(m_uiRefitTimer);
            TimeCallBack.StopAllSelf(m_uiOrderTimer);
            TimeCallBack.StopAllSelf(m_uiRefitDelayTimer);
            TimeCallBack.StopAllSelf(m_uiOneKey);
            if (m_ButtonMountUpgrate != null)
            {
                UIEventListener.Get(m_ButtonMountUpgrate.gameObject).onClick = null;
            }
            if (m_uiButtonMountOrder != null)
            {
                UIEventListener.Get(m_uiButtonMountOrder.gameObject).onClick = null;
            }
            if (m_uiButtonMountAutoUpgrade != null)
			{
                UIEventListener.Get(m_uiButtonMountAutoUpgrade.gameObject).onClick = null;
			}
			if (m_uiButtonCancelAutoUpgrade != null)
			{
				UIEventListener.Get(m_uiButtonCancelAutoUpgrade.gameObject).onClick = null;
			}
            if (m_uiMountProertyListPanel != null)
            {
                m_uiMountProertyListPanel.Release();
            }
            if (m_traMountOrdersPanel != null)
            {
                m_traMountOrdersPanel.Release();
            }
            m_iUiLogic = null;
            base.Release();
        }

        /// <summary>
        /// The cast is done before subscribing, because Logic16Word reads through m_iUiLogic. The
        /// success and fail effects start hidden, and the auto and cancel buttons start in their
        /// idle state.
        /// </summary>
        public override void Init()
        {
            if (UiLogic != null)
			{
				m_iUiLogic = (UiLookStarUpgradeLogic)UiLogic;
            }
            if (m_iUiLogic != null)
            {
                Logic16Word.EventOnShowCrit += OnShowUpgtateCritEffect;
				CLogicItem iLogicItme = m_iUiLogic.MoudlePlay.ItemLogic;
                iLogicItme.EventUpdateMaterial += UpdateMountMaterial;
                m_iUiLogic.MoudlePlay.EventCoinNumChanged += CoinNumChanged;
                Logic16Word.OnRefreshWindowNotifyLookStar += OnRefreshResult;
            }
            if (m_traUpgrateSuccess != null)
            {
                m_traUpgrateSuccess.gameObject.SetActive(false);
            }
            if (m_traUpgrateFail != null)
            {
                m_traUpgrateFail.gameObject.SetActive(false);
            }
            // The upgrade and advance buttons share one handler; the server-side operation follows
            // from the current OpType.
            ToolsForUI.AddClickEvent(m_ButtonMountUpgrate, OnClickUpgrateBtn);
            ToolsForUI.AddClickEvent(m_uiButtonMountOrder, OnClickUpgrateBtn);
			ToolsForUI.AddClickEvent(m_uiButtonMountAutoUpgrade, OnClickAutoUpgrateBtn);
			ToolsForUI.AddClickEvent(m_uiButtonCancelAutoUpgrade, OnClickCancelAutoUpgrateBtn);
            RefreshGsValue();
            // Zeroing the tick makes curTick - 0 large, so the first click after opening is never
            // throttled.
            m_nLastTickCount = 0;
			if (m_uiBtnPropList!=null)
			{
				UIEventListener.Get(m_uiBtnPropList.gameObject).onClick = OnOpenMountProp;
			}
            // The sub-panels get the same window logic before their own init, because they read
            // data through it.
            if (m_uiMountProertyListPanel != null)
            {
                m_uiMountProertyListPanel.UiLogic = UiLogic;
                m_uiMountProertyListPanel.InitLogic();
            }
            if (m_traAddLevelEffect != null)
            {
                m_traAddLevelEffect.gameObject.SetActive(false);
            }
            if (m_traMountOrdersPanel != null)
            {
                m_traMountOrdersPanel.UiLogic = UiLogic;
                m_traMountOrdersPanel.Init();
            }
			CommonDesigner.SetObjectVisable(m_uiButtonMountAutoUpgrade,true);
			CommonDesigner.SetObjectVisable(m_uiButtonCancelAutoUpgrade,false);
            base.Init();
        }

		/// <summary>
		/// Content is built only after the base show completes. SetDefaultUI also cancels any
		/// leftover one-key state.
		/// </summary>
		public override void ShowFinished ()
		{
			base.ShowFinished ();
			SetDefaultUI ();
		}

		/// <summary>
		/// Returns without drawing when the main star info is not loaded yet. Otherwise it builds
		/// the view for the current op type, fills the exp bar, and resets the auto buttons through
		/// the cancel handler.
		/// </summary>
		private void SetDefaultUI()
		{
			if (Logic16Word.CLookStarMainInfo == null) return;
			E16WordOPType type = Logic16Word.CLookStarMainInfo.OpType;
			SetInit(type, false);
			SetMountExp();
			OnClickCancelAutoUpgrateBtn(null);
		}

		/// <summary>
		/// 升星的时候刷新升星的界面，升阶的时候，直接进入升阶界面
		/// </summary>
		/// <param name="type">Type.</param>
		private void SetInit(E16WordOPType type,bool IsFinish = false)
        {
            if (IsFinish == false)
            {
                SetHoles(type);
            }
            switch (type)
            {
                case E16WordOPType.lookstar_advance:
                    {
                        // Stops any pending switch first, so repeated results do not stack several
                        // delayed callbacks.
                        TimeCallBack.StopAllSelf(m_uiOrderTimer);
                        if (IsFinish)
                        {
                            TimeCallBack.DelegateNormalCallBack _delegateCallBack = new TimeCallBack.DelegateNormalCallBack((iTarget) => {
                                // The callback stops its own timer before switching views, so it
                                // runs only once.
                                TimeCallBack.StopAllSelf(m_uiOrderTimer);
                                SetCurOrderTypeInfo();
                            });
                            TimeCallBack.BeginForNormalCallBack(m_uiOrderTimer, 1, _delegateCallBack);
                        }
                        else
                        {
                            SetCurOrderTypeInfo();
                        }
                    }
                    break;
                case E16WordOPType.lookstar_levelup:
                    {
                        if (m_traMountOrdersPanel != null)
                        {
                            m_traMountOrdersPanel.gameObject.SetActive(false);
                        }
                        if (m_traMountUpgratePanel != null)
                        {
                            m_traMountUpgratePanel.gameObject.SetActive(true);
                        }
                        if (m_traProgressRoot != null)
                        {
                            m_traProgressRoot.gameObject.SetActive(true);
                        }
                        SetStarInfo();
                    }
                    break;
                default:
                    break;
            }
            #region 公用资源显示
			//名称
			if (m_uiLabelMountName != null)
            {
				m_uiLabelMountName.text = CTools.GetTextByStrID(Logic16Word.CLookStarMainInfo.AdvanceData.name_id);
            }
			if (m_uiLabelStarName != null)
			{
					m_uiLabelStarName.text = CTools.GetTextByStrID(Logic16Word.CLookStarMainInfo.AdvanceData.effect_id);
			}
			//图片
			if (m_uiSpriteIcon != null)
			{
                SetIcon(m_uiSpriteIcon, Logic16Word.CLookStarMainInfo.AdvanceData.pic_id,null,false);
			}
			if (m_uiSpriteIconBg != null)
			{
					SetIcon(m_uiSpriteIconBg, Logic16Word.CLookStarMainInfo.AdvanceData.pic_id,null,false);
			}
			if (m_labSingleName != null)
            {
                m_labSingleName.text = CTools.GetTextByStrID(Logic16Word.CLookStarMainInfo.AdvanceData.effect_id);
            }
			SetLabelText(propDesc,CTools.GetTextByStrID(Logic16Word.CLookStarMainInfo.AdvanceData.prop_str));
			#endregion
        }

        private void SetCurOrderTypeInfo()
        {
            if (m_traMountUpgratePanel != null)
            { 
                m_traMountUpgratePanel.gameObject.SetActive(false);
            }
            if (m_traMountOrdersPanel != null)
            {
                m_traMountOrdersPanel.gameObject.SetActive(true);
            }
            if (m_traProgressRoot != null)
            {
                m_traProgressRoot.gameObject.SetActive(false);
            }
            SetOrderInfo();
        }

        /// <summary>
        /// Clears the star slots, which are not used in the advance view. The panel name always
        /// comes from the current AdvanceData, but when grade &gt; 0 the data used for the info and
        /// order sections is looked up by grade; for example, grade 3 uses
        /// AData&lt;CLookStarAdvanceData&gt;.Dict[3].
        /// </summary>
        private void SetOrderInfo()
        {
            RemoveStarPanel();
            if (m_traMountOrdersPanel != null)
            {
                CLookStarAdvanceData lookStarAData = Logic16Word.CLookStarMainInfo.AdvanceData;
                m_traMountOrdersPanel.SetName(lookStarAData.name_id);
                if (Logic16Word.CLookStarMainInfo.StarLevelData.grade > 0)
                {
                    lookStarAData = AData<CLookStarAdvanceData>.Dict[Logic16Word.CLookStarMainInfo.StarLevelData.grade];
                }
                m_traMountOrdersPanel.SetupMountInfo(lookStarAData);
                m_traMountOrdersPanel.SetupOrderPanel(lookStarAData);
            }
        }
		/// <summary>
		/// 星孔信息
		/// </summary>
		/// <param name="type">Type.</param>
		private void SetHoles(E16WordOPType type)
		{
			// Destroys the previous hole panels on every call and recreates one for each entry in
			// holes.
			ToolsForUI.ClearPanelList<Ui16WordHoleItemPanel>(ref holesPanel,UiLogic);
			if (holesPanel == null)
			{
				holesPanel = new List<Ui16WordHoleItemPanel>();
			}
			CLookStarBaseData data = Logic16Word.CLookStarMainInfo.StarLevelData;
			if (data != null)
			{
				// How many holes show unlocked: grade 0 shows all 10, level 0 shows none, and
				// otherwise level % 10 are unlocked. In the advance view a remainder of 0 means
				// 10; for example, level 23 gives 3, while level 20 gives 10 when advancing and 0
				// when levelling up.
				int index = 0;
				//明星阶数未升阶时，满星显示10颗，有阶数，强化前为0(用index表示星孔解锁个数)，
				if (data.grade == 0)
				{
					index = 10;
				}
				else if (data.level == 0)
				{
					index = 0;
				}
				else
				{
					index = data.level % 10;
					if (index == 0 && type==E16WordOPType.lookstar_advance)
					{
						index = 10;
					}
				}

				for (int i=0;i<holes.Length;i++)
				{
					bool active =  i < index;
					// The prefab is created through the window logic and parented to hole i.
					GameObject go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_StarsWindow/StarsMain_HoleModel.prefab", holes[i]);
					if (go != null)
					{
						Ui16WordHoleItemPanel holesPanelScript = go.GetComponent<Ui16WordHoleItemPanel>();
						if (holesPanelScript != null)
						{
							holesPanelScript.UiLogic = UiLogic;
							holesPanelScript.Init ();
							// Gives the panel its hole index and whether it lies inside the
							// unlocked count.
							holesPanelScript.SetLookStarData (i,active);
							holesPanel.Add (holesPanelScript);
						}
					}
				}
			}
		}
        /// <summary>
        /// 升星图片,信息,升级所需材料,升级按钮，
        /// </summary>
        private void SetStarInfo()
        {
            // The order matters: the exp bar first, then the property list for the current star
            // level, then the ten star slots.
            RefreshProgress(false);
            SetPropertyList(Logic16Word.CLookStarMainInfo.StarLevelData);
            SetupStarUI();
        }

        /// <summary>
        /// 属性加成值
        /// </summary>
        /// <param name="data"></param>
        private void SetPropertyList(CLookStarBaseData data)
        {
            if (m_uiMountProertyListPanel != null)
            {
                m_uiMountProertyListPanel.Setup(data);
            }
        }

        /// <summary>
        /// 刷新进度条
		/// 1：判断光星数是否满星
		/// 2：判断isOrder
		/// 3:显示经验值
        /// </summary>
        private void RefreshProgress(bool IsOrder = false)
        {
            if (Logic16Word.CLookStarMainInfo != null)
            {
				//重置进度条
				if (m_uiLabelProgressBar != null && m_uiSpriteProgressBar != null)
				{
					// Reset to full first so that the advance branch, which never sets the sprite,
					// leaves it at 1.
					m_uiSpriteProgressBar.fillAmount = 1;
	                int starLevel = Logic16Word.CLookStarMainInfo.StarLevel;
	                int starExp = Logic16Word.CLookStarMainInfo.StarExp;
					CLookStarBaseData data = Logic16Word.CLookStarMainInfo.StarLevelData;
					if (data != null)
					{
						//未到达满星的情况
						if(Logic16Word.IsFullLevelLookStar()==false)
						{
							//若是阶数界面则不进行进度条操作，直接等待强化操作
							if (IsOrder)
							{
								 if (m_uiProgressBar != null)
								 {
									 m_uiProgressBar.value = 1;
								 }
							}
							else
							{
		                    	m_uiSpriteProgressBar.fillAmount = (float)starExp / (float)data.need_exp;
								if (m_uiProgressBar != null)
								{
									m_uiProgressBar.value = (float)starExp / (float)data.need_exp;
								}
							}
						}
						else
						{
							m_uiSpriteProgressBar.fillAmount = (float)starExp / (float)data.need_exp;
							if (m_uiProgressBar != null)
							{
								m_uiProgressBar.value = (float)starExp / (float)data.need_exp;
							}
						}
                        // The label follows IsOrder alone, even at full level.
                        if (IsOrder)
						{
                            m_uiLabelProgressBar.text = data.need_exp + "/" + data.need_exp;
						}
						else
						{
                            m_uiLabelProgressBar.text = starExp + "/" + data.need_exp;
						}
					}
				}
            }
        }

        /// <summary>
        /// 设置升星星星个数显示
        /// </summary>
        private void SetupStarUI()
        {
            // Always creates exactly 10 star slots. The lit count follows SetHoles without its
            // advance-mode rule, so level 20 at grade > 0 lights none and level 17 lights 7.
            if (m_uiTableStar != null)
            {
                RemoveStarPanel();
                Ui16WordUpgrateStarPanel panel = null;
                CLookStarBaseData baseConfigData = Logic16Word.CLookStarMainInfo.StarLevelData;
                int index = 0;
                if (baseConfigData.grade == 0)
                {
                    index = 10;
                }
                else
                {
                    if(baseConfigData.level == 0)
                        index = 0;
                    else
                        index = baseConfigData.level % 10;
                }

                for (int i = 0; i < 10; ++i)
                {
                    GameObject go = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_StarsWindow/StarsMain_StarModel.prefab", m_uiTableStar.transform);
                    if (go != null)
                    {
                        panel = go.GetComponent<Ui16WordUpgrateStarPanel>();
                        if (panel != null && baseConfigData != null)
                        {
                            // Slots get no logic object here; each one is then set either lit or
                            // unlit.
                            panel.InitLogic(null);
                            if (i < index)
                                panel.SetupLight();
                            else
                                panel.SetupDefault(false);
                            if (m_ltMountUpgrateStarPanel == null)
                            {
                                m_ltMountUpgrateStarPanel = new List<Ui16WordUpgrateStarPanel>();
                            }
                            m_ltMountUpgrateStarPanel.Add(panel);
                        }
                    }
                }
                // Makes the table lay out the slots that were just added.
                m_uiTableStar.Reposition(); 
            }
        }

        /// <summary>
        /// The last* arguments hold values from before the operation; they are compared with the
        /// current main info to see what changed. A change in advance level restarts the advance
        /// effect and rebuilds the whole view through SetDefaultUI, which also cancels one-key, and
        /// nothing else runs.
        /// </summary>
        void OnRefreshResult(E16WordOPType lastOp, int lastChapter, int lastAdvance, int lastAdvanceValue, int lastStar, int lastExp, bool isRefit)
        {
            if (m_traUpgrateSuccess != null)
            {
                m_traUpgrateSuccess.gameObject.SetActive(false);
            }
            if (m_traUpgrateFail != null)
            {
                m_traUpgrateFail.gameObject.SetActive(false);
            }

            if(lastAdvance!=Logic16Word.CLookStarMainInfo.AdvanceLevel)
            {
                if (advanceEffect!=null)
                {
                    advanceEffect.SetActive(false);
                    advanceEffect.SetActive(true);
                }
                SetDefaultUI();
                return;
            }
            // The cooldown goes back to the short default for every result; SetMaxStar below can
            // raise it again within this call.
            m_floCDTime = 0.3f;
            //升星如果暴击了不显示特效
            E16WordOPType curType = Logic16Word.CLookStarMainInfo.OpType;
            // Clears the effect left by the previous result before any new one is created.
            DestoryUpgrateEffect();
            // 升星强化
            if(lastOp == E16WordOPType.lookstar_levelup)
            {
                if (m_uiMountProertyListPanel != null)
                {
                    m_uiMountProertyListPanel.Setup(Logic16Word.CLookStarMainInfo.StarLevelData);
                    // Added properties are highlighted only when a new star was gained.
                    if (lastStar != Logic16Word.CLookStarMainInfo.StarLevel)
                    {
                        m_uiMountProertyListPanel.SetupAddPropety(Logic16Word.CLookStarMainInfo.StarLevelData);
                    }
                }
				//防止最后一组星飞两次,isRefit 为真时不修改界面
                if(!isRefit)
                {
                    RemoveRefitEffect();
                    SetSuccessEffect();
                }

                // Lights the first StarLevel % 10 stars, or all 10 at full level; for example,
                // StarLevel 17 lights 7. Stars already lit are skipped, so their light effect does
                // not replay.
                if (Logic16Word.IsFullLevelLookStar())
                {
                    AddLevelStar(10);
                }
                else
                {
                    AddLevelStar(Logic16Word.CLookStarMainInfo.StarLevel % 10);
                }
                SetMaxStar();
            
                if(!isRefit)
                {
                    // Same star level as before means only exp rose, which gets the success
                    // effect.
                    if (lastStar == Logic16Word.CLookStarMainInfo.StarLevel)
                    {
                        if (m_traUpgrateSuccess != null)
                        {
                            m_traUpgrateSuccess.gameObject.SetActive(true);
                            LoadUiEffect(91100947, m_traUpgrateSuccess.transform, ref m_bMountUpgrateSuccessKey);
                        } 
                    }
                }
                //升阶
                if (curType == E16WordOPType.lookstar_advance)
                {
                    SetInit(curType, true);
                    if (m_bOneKeyReq)
                    {
                        OnClickCancelAutoUpgrateBtn(null);
                    }
                }
                // When the materials cannot cover the rest of this star, one-key stops. If a
                // single upgrade is still affordable, only the two one-key flags are cleared, and
                // the loop timer and buttons are left as they are. Otherwise everything is
                // cancelled.
                if (!CheckCanOneKey())
                {
                    E16WordOPType curOpType = Logic16Word.CLookStarMainInfo.OpType;
                    if (curOpType == E16WordOPType.lookstar_levelup)
                    {
                        if (Logic16Word.CheckCanUpgrateLookStar())
                        {
                            m_bOneKeyReq = false;
                            Logic16Word.SetOneKeyLookStar(false);
                        }
                        else
                        {
                            // The flag is read before the cancel clears it, so the
                            // out-of-materials notice appears only if one-key was actually
                            // running.
                            bool bWasOneKey = Logic16Word.IsOneKeyLookStar;
                            OnClickCancelAutoUpgrateBtn(null);
                            if (bWasOneKey)
                            {
                                m_iUiLogic.MoudlePlay.ShowNotice(90178789, 0);
                            }
                        }
                    }
                    else
                    {
                        OnClickCancelAutoUpgrateBtn(null);
                    }
                }
                else
                {
                    // Materials still cover the full star, so the success effect plays again for
                    // this step.
                    if (m_traUpgrateSuccess != null)
                    {
                        m_traUpgrateSuccess.gameObject.SetActive(true);
                        LoadUiEffect(91100947, m_traUpgrateSuccess.transform, ref m_bMountUpgrateSuccessKey);
                    } 
                }
            }
            else if (lastOp == E16WordOPType.lookstar_advance)
            {
                if(curType == E16WordOPType.lookstar_levelup)
                {
                    SetInit(curType,true);
                    OnClickCancelAutoUpgrateBtn(null);
                }
                else if (lastAdvanceValue != Logic16Word.CLookStarMainInfo.AdvanceValue)
                {
                    if (m_traMountOrdersPanel != null)
                    {
                        CLookStarAdvanceData lookStarAData = Logic16Word.CLookStarMainInfo.AdvanceData;
                        if (Logic16Word.CLookStarMainInfo.StarLevelData.grade > 0)
                        {
                            lookStarAData = AData<CLookStarAdvanceData>.Dict[Logic16Word.CLookStarMainInfo.StarLevelData.grade];
                        }
                        m_traMountOrdersPanel.RefreshTheBarValue(lookStarAData);
                        m_traMountOrdersPanel.SetTheEffertShow();
                        CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90099205,lookStarAData.bless_num), 0, true, false);

                    }
                    if (m_traUpgrateFail != null)
                    {
                        m_traUpgrateFail.gameObject.SetActive(true);
                        LoadUiEffect(91101169, m_traUpgrateFail.transform, ref m_bMountUpgrateFailKey);
                    } 
                }
            }
            // Common tail for every result that did not change the advance level: the exp bar,
            // with advance-view rules when now advancing, then the power value and the holes.
            RefreshProgress(curType == E16WordOPType.lookstar_advance);
            RefreshGsValue();
            SetHoles(curType);
        }

        private void OnOpenMountProp(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OpenProp();
            }
        }

        private void RemoveStarPanel()
        {
            ToolsForUI.ClearPanelList<Ui16WordUpgrateStarPanel>(ref m_ltMountUpgrateStarPanel,UiLogic);
        }

        /// <summary>
        /// Ignores the coin type and values and reuses the material refresh with item id 0.
        /// </summary>
        private void CoinNumChanged(E_CoinType coinType, int lastValue, int newValue)
        {
            UpdateMountMaterial(0);
        }

        /// <summary>
        /// nItemId is not read. Nothing is refreshed unless the property panel exists, even in the
        /// advance case, which updates the orders panel and picks its data by grade in the same way
        /// as SetOrderInfo.
        /// </summary>
        private void UpdateMountMaterial(int nItemId)
        {
            if (m_uiMountProertyListPanel != null)
            {
                switch (Logic16Word.CLookStarMainInfo.OpType)
                {
                    case E16WordOPType.lookstar_advance:
                        CLookStarAdvanceData lookStarAData = Logic16Word.CLookStarMainInfo.AdvanceData;
                        if (Logic16Word.CLookStarMainInfo.StarLevelData.grade > 0)
                        {
                            lookStarAData = AData<CLookStarAdvanceData>.Dict[Logic16Word.CLookStarMainInfo.StarLevelData.grade];
                        }
                        if (lookStarAData != null)
                        {
                            if(m_traMountOrdersPanel!=null)
                            {
                                m_traMountOrdersPanel.RefreshMaterial(lookStarAData);
                            }
                        }
                        break;
                    case E16WordOPType.lookstar_levelup:
                        m_uiMountProertyListPanel.RefreshMountMaterial(Logic16Word.CLookStarMainInfo.StarLevelData);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The power value is cast to int, so any fraction is dropped.
        /// </summary>
        public void RefreshGsValue()
        {
            if (m_uiLabelGFsValue != null)
            {
                m_uiLabelGFsValue.text = ((int)Logic16Word.GetLookStarValue()).ToString();
            }
        }

        /// <summary>
        /// Removes any earlier crit tip, then shows a new one only outside one-key. The tip's label
        /// is filled 0.2 seconds later, and the whole tip is removed after 2 seconds by
        /// RemoveRefitEffect acting as the timer callback.
        /// </summary>
        void OnShowUpgtateCritEffect(int nTime)
        {
            if (m_traUpgrateCrit != null)
            {
                RemoveRefitEffect();
				if (!m_bOneKeyReq)
				{
					Ui16WordRefitEffectPanel panel = null;
	                GameObject go = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_StarsWindow/StarsCrit_tips.prefab",m_traUpgrateCrit);
	                if (go != null)
					{
						panel = go.GetComponent<Ui16WordRefitEffectPanel>();
						if (panel != null)
						{
							panel.Init();
							panel.SetRefitEffect(nTime);
							TimeCallBack.StopAllSelf(m_uiRefitDelayTimer);
							TimeCallBack.DelegateNormalCallBack _delegateRefit = new TimeCallBack.DelegateNormalCallBack((iTarget) => {
								m_uiMountRefitEffectPanel.SetRefitLabel();
							});
							TimeCallBack.BeginForNormalCallBack(m_uiRefitDelayTimer, 0.2f, _delegateRefit);
							// Assigned before the 0.2 second callback can fire, so the closure
							// reads this new panel.
							m_uiMountRefitEffectPanel = panel;
						}
						TimeCallBack.StopAllSelf(m_uiRefitTimer);
						TimeCallBack.BeginForNormalCallBack(m_uiRefitTimer,2f,RemoveRefitEffect);
					}
				}
            }
        }

        /// <summary>
        /// Both timers are stopped first so that no pending callback touches the tip after it is
        /// released. The object parameter lets this method serve directly as a timer callback.
        /// </summary>
        void RemoveRefitEffect(object iTarget = null)
        {
            TimeCallBack.StopAllSelf(m_uiRefitTimer);
            TimeCallBack.StopAllSelf(m_uiRefitDelayTimer);
            if (m_uiMountRefitEffectPanel != null)
            {
                m_uiMountRefitEffectPanel.Release();
                m_iUiLogic.RemovePanel(m_uiMountRefitEffectPanel.gameObject);
                m_uiMountRefitEffectPanel = null;
            } 
        }

        private void SetMountExp()
        {
            RefreshProgress();
        }

        /// <summary>
        /// 升级时候播放的特效
        /// </summary>
        private void SetSuccessEffect()
        {
			if (m_traLastMountModelGua != null)
			{
				GameObject go = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_StarsWindow/Starsshengji_FX.prefab", m_traLastMountModelGua.transform);		
				Transform _tran = go.transform;
				_tran.parent = BomberUiManager.Instance.Camera2DTop.transform;
				CEngineTools.ChangeLayer(_tran, BomberUiManager.Instance.Camera2DTop.gameObject.layer);
				_tran.localPosition = Vector3.zero;
				_tran.localScale = Vector3.one;
				_tran.localRotation = Quaternion.identity;
				m_objEffect = go;
			}
        }

        /// <summary>
        /// Removes the last level-up effect through the window logic.
        /// </summary>
        private void DestoryUpgrateEffect()
        {
            if (m_objEffect != null)
            {
                m_iUiLogic.RemovePanel(m_objEffect.gameObject);
            } 
        }

        /// <summary>
        /// Lights stars 0 to nStarLevel - 1 with their light effect, skipping any already lit, and
        /// stops at the first index at or above nStarLevel. A value of 0 or less does nothing.
        /// </summary>
        private void AddLevelStar(int nStarLevel = 1)
        {
            if (nStarLevel > 0 && m_ltMountUpgrateStarPanel != null && m_ltMountUpgrateStarPanel.Count > 0)
            {
                for (int i = 0; i < m_ltMountUpgrateStarPanel.Count; ++i)
                {
                    if (i < nStarLevel)
                    {
                        if (m_ltMountUpgrateStarPanel[i].bIsLight == false)
                        {
                            m_ltMountUpgrateStarPanel[i].SetupLight();
                            m_ltMountUpgrateStarPanel[i].SetStarLightEffect();
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// isMaxStar stays true when every slot is lit, and also when the list is null or empty. It
        /// then raises the click cooldown to 1 second and shows the add-level effect, which the
        /// m_uiMaxStart timer hides one second later.
        /// </summary>
        private void SetMaxStar()
        {
            bool isMaxStar = true;
            if (m_ltMountUpgrateStarPanel != null && m_ltMountUpgrateStarPanel.Count > 0)
            {
                for (int i = 0; i < m_ltMountUpgrateStarPanel.Count; ++i)
                {
                    if (m_ltMountUpgrateStarPanel[i].bIsLight == false)
                    {
                        isMaxStar = false;
                        break;
                    }
                }
            }
            if (isMaxStar == true)
            {
                m_floCDTime = 1.0f;
                TimeCallBack.DelegateNormalCallBack _delegateMaxStart = new TimeCallBack.DelegateNormalCallBack((obj) =>
                {
                    TimeCallBack.StopAllSelf(m_uiMaxStart);
                    if (m_traAddLevelEffect != null)
                    {
                        m_traAddLevelEffect.gameObject.SetActive(false);
                    }
                });
                if (m_traAddLevelEffect != null)
                {
                    UiEffectLoadPanel effect = m_traAddLevelEffect.GetComponent<UiEffectLoadPanel>();
                    if (effect != null)
                    {
                        effect.SetActive(true);
                    }
                    m_traAddLevelEffect.gameObject.SetActive(true);
                }
                TimeCallBack.BeginForNormalCallBack(m_uiMaxStart, 1, _delegateMaxStart);
            }
        }
        #region Buttom Callback
        /// <summary>
        /// Cooldown check in seconds; for example, a last send at tick 1000 and a click at 1200
        /// give 0.2 &lt; 0.3, so the click is dropped. The tick is stored only when a request is
        /// actually sent, so rejected clicks do not restart the cooldown. The one-key loop also
        /// enters here every 0.2 seconds, so it is throttled the same way.
        /// </summary>
        private void OnClickUpgrateBtn(GameObject go)
        {
			//防止高频率点击
			int curTick = CTools.TickCount ();
			if ((curTick - m_nLastTickCount) / 1000.0f < m_floCDTime) 
			{	
				return;
			}
		
			if (Logic16Word.IsFullLevelLookStar())
			{
				m_iUiLogic.MoudlePlay.ShowNotice(90092164, 0);
				return;
			}
			bool canUpgrade = Logic16Word.CheckCanUpgrateLookStar();
			if(canUpgrade)
			{
				m_nLastTickCount = CTools.TickCount();
				//强化
				Logic16Word.SendUpgradeMsg();
			}
			else
			{
					//没有材料提示
				m_iUiLogic.MoudlePlay.ShowNotice(90178789, 0);
				OnClickCancelAutoUpgrateBtn(null);
			}
        }


		/// <summary>
		/// Refuses at full level. Otherwise it sets both one-key flags and checks whether materials
		/// cover the rest of the star. If they do not but one upgrade is affordable, the flags are
		/// cleared and the loop still starts; with nothing affordable, it cancels and shows the
		/// notice.
		/// </summary>
		private void OnClickAutoUpgrateBtn(GameObject go)
		{
			//首先判断是否满阶
			if (Logic16Word.IsFullLevelLookStar())
			{
				m_iUiLogic.MoudlePlay.ShowNotice(90175676, 0);
				return ;
			}
			//设置正在一键操作
			Logic16Word.SetOneKeyLookStar(true);
			m_bOneKeyReq = true;
		
			if (CheckCanOneKey() == false)
			{
				if (Logic16Word.CheckCanUpgrateLookStar())
				{
					m_bOneKeyReq = false;
					Logic16Word.SetOneKeyLookStar(false);
				}	
				else
				{
					//没有材料提示
					OnClickCancelAutoUpgrateBtn(null);
					m_iUiLogic.MoudlePlay.ShowNotice(90178789, 0);
					return;
				}
			}
			E16WordOPType curType = Logic16Word.CLookStarMainInfo.OpType;
			// Buttons swap only in the level-up view; the loop timer starts in either view.
			if(curType == E16WordOPType.lookstar_levelup)
			{
				CommonDesigner.SetObjectVisable(m_uiButtonMountAutoUpgrade,false);
				CommonDesigner.SetObjectVisable(m_uiButtonCancelAutoUpgrade,true);
				CommonDesigner.SetObjectVisable(m_ButtonMountUpgrate,false);
			}
			TimeCallBack.BeginForNormalCallBack(m_uiOneKey,0.2f,StartOneKeyReq,TimeCallBack.E_Style.Loop);
		}

		/// <summary>
		/// Called with null from many places, and go is not read. Clears both one-key flags,
		/// restores the buttons in the level-up view, and stops the loop timer.
		/// </summary>
		private void OnClickCancelAutoUpgrateBtn(GameObject go)
		{
			Logic16Word.SetOneKeyLookStar(false);
			m_bOneKeyReq = false;
			E16WordOPType curType = Logic16Word.CLookStarMainInfo.OpType;
			if(curType == E16WordOPType.lookstar_levelup)
			{
				CommonDesigner.SetObjectVisable(m_uiButtonMountAutoUpgrade,true);
				CommonDesigner.SetObjectVisable(m_uiButtonCancelAutoUpgrade,false);
				CommonDesigner.SetObjectVisable(m_ButtonMountUpgrate,true);
			}
			TimeCallBack.StopAllSelf(m_uiOneKey);
		}
		
		/// <summary>
		/// Timer callback for the one-key loop; each tick is one normal upgrade click.
		/// </summary>
		private void StartOneKeyReq(object iTarget)
		{
			OnClickUpgrateBtn(null);
		}

		/// <summary>
		/// 检查是否可以一键操作
		/// </summary>
		/// <returns><c>true</c>, if can one key was checked, <c>false</c> otherwise.</returns>
		private bool CheckCanOneKey()
		{
			E16WordOPType curType = Logic16Word.CLookStarMainInfo.OpType;
			if (curType == E16WordOPType.lookstar_levelup)
			{
				int curExp = Logic16Word.CLookStarMainInfo.StarExp;
				CLookStarBaseData data = m_iUiLogic.MoudlePlay.Logic16Word.CLookStarMainInfo.StarLevelData;
				if (data != null)
				{
					//计算需要强化的次数
					int needAdvanceExp = data.need_exp - curExp;
					int times = 0;
					if (needAdvanceExp % data.get_exp == 0)
					{
						times = needAdvanceExp / data.get_exp;
					}
					else
					{
						times = needAdvanceExp / data.get_exp + 1;
					}
					bool canUpgrade = true;
					//某种物品消耗不够跳出循环
					if (data.CostItemNeed != null)
					{
						for (int i = 0; i < data.CostItemNeed.Length; ++i)
						{
							int itemCount = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(data.CostItemNeed[i].nItemDataID,true);
							if (itemCount < data.CostItemNeed[i].nNumber * times)
							{
								canUpgrade = false;
								break;
							}
						}
					}
					//某种货币消耗不够跳出循环
					if (canUpgrade && data.MoneyNeed != null)
					{
						for (int i = 0; i < data.MoneyNeed.Length; ++i)
						{
							int itemCount = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(data.MoneyNeed[i].nItemDataID,true);
							if (itemCount < data.MoneyNeed[i].nNumber * times)
							{
								canUpgrade = false;
								break;
							}
						}
					}
					return canUpgrade;
				}
			}
			return false;
		}
        #endregion
    }
}
