/*
 * Drives a chapter-progress screen that wires chapter entrance panels, buttons and data events on
 * Init and marks each entrance open or closed from the treasure logic's chapter data. It also
 * shows the fengshui level, exp progress and power total. Init must run before ShowFinished, and
 * Release undoes what Init and RegisterEvent subscribed. When the static first-open flag is set,
 * ShowFinished hides the normal background and buttons, loads a guide effect and starts a timer
 * that restores the normal layout; a tap on the continue button restores it sooner. A newly
 * unlocked chapter id is taken from the treasure logic into openingChapterId so that entrance
 * shows as opened until it is clicked.
 */
namespace RENLABEX.Ui
{
    using LiteExtra;

    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;

    [BomberUiPanelEditor]
    internal class UiChapterProgressMainDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Cast to E_UIForType when the samsara button is clicked, then passed with 0 to
        /// OpenUiForType.
        /// </summary>
        private const int SamsaraUiType = 107;

        private UiChapterProgressMainLogic m_UILogic;
        public UiChapterNodeEntrancePanel[] entrancePanels;
        /// <summary>
        /// Seconds before the first-open guide sequence dismisses itself through OnTapToContinue.
        /// </summary>
        public float effectTime = 4;
        public UIButton closeBtn;
        /// <summary>
        /// -1 means no chapter is pending; SetupChapterStat and OnClickChapterDetail compare each
        /// panel's templateId against it.
        /// </summary>
        private int openingChapterId = -1;
        [Header("引导特效")]
        [Space(10f)]
        public Transform trsEffectHook;
        public GameObject tapContinueBtn;
        public GameObject m_aObjBG;
        public GameObject m_aObjEmptyBG;
        public GameObject m_aObjButtonFather;
        /// <summary>
        /// Guide effect instance made in the load callback; Release deactivates it, passes it to
        /// RemovePanel and drops the reference.
        /// </summary>
        private GameObject objEffect;

        #region 风水师信息
        [SerializeField]
        [Tooltip("风水师进度条")]
        private UIProgressBar fengshuiProgressBar;
        [SerializeField]
        [Tooltip("风水师等级")]
        private UILabel fengshuiLevel;
        [SerializeField]
        [Tooltip("风水师战力")]
        private UILabel fengshuiPower;
        [SerializeField]
        [Tooltip("风水师扫光特效挂点")]
        private GameObject fengshuiEffHook;
        [Header("点击事件")]
        [SerializeField]
        [Tooltip("风水帮助按钮")]
        private GameObject fengshuiTipsBtn;
        [SerializeField]
        [Tooltip("风水长按按钮")]
        private GameObject fengshuiLongPressBtn;
		[SerializeField]
		[Tooltip("轮回境按钮")]
		private GameObject samsaraBtn;

		/// <summary>
		/// Property id and amount pairs from the current level's FengShuiData, summed into the
		/// power label.
		/// </summary>
		private KeyValuePair<int, int>[] fengshuiProps;
        #endregion

        private bool ForceShowGuiding;

        public override void Init()
        {
            m_UILogic = (UiChapterProgressMainLogic)UiLogic;
            #region 风水师信息
            if (m_UILogic != null)
            {
                // Refreshes entrance states once the chapter info requested at the end of Init has
                // arrived.
                m_UILogic.MoudlePlay.LogicTreasure.EventOnDataFinish += SetupChapterStat;
            }
            // With role info already present, listen for exp and level changes now; otherwise
            // OnRoleInfoInit subscribes when role info is created.
            if (m_UILogic.MoudlePlay.RoleInfo != null)
            {
                m_UILogic.MoudlePlay.RoleInfo.EventRoleFengShuiExpOrLevelUpdate += OnFengShuiExpOrLevelUpdate;
            }
            else
            {
                m_UILogic.MoudlePlay.EventRoleInfoInit += OnRoleInfoInit;
            }
            m_UILogic.ChapterProgressLogic.EventClose += OnTreasureClose;
            #endregion
            base.Init();
            RegisterEvent();
            #region 风水师信息
            ToolsForUI.AddClickEvent(fengshuiTipsBtn, OnClickFengshuiTips);
			#endregion
			ToolsForUI.AddClickEvent(samsaraBtn, OnClickSamsaraBtn);

			// Fills entrances from cached data right away, while openingChapterId is still -1 on a
			// fresh Init. The pending chapter taken just below is only applied on the next
			// refresh, such as the data-finish event.
			SetupChapterStat();
            m_UILogic.MoudlePlay.LogicTreasure.RequestChapterInfo();

            if (m_UILogic.MoudlePlay.LogicTreasure.newChapterId != -1)
            {
                openingChapterId = m_UILogic.MoudlePlay.LogicTreasure.newChapterId;
                // Cleared so a newly unlocked chapter is treated as pending only once.
                m_UILogic.MoudlePlay.LogicTreasure.newChapterId = -1;
            }
        }

        #region 风水师信息
        private void OnTreasureClose()
        {
            if (fengshuiEffHook != null)
            {
                fengshuiEffHook.SetActive(true);
            }
        }
        #endregion

        public override void ShowFinished()
        {
            base.ShowFinished();
            tapContinueBtn.SetActive(FirstOpenChapter);
            if (FirstOpenChapter)
            {
                CTools.SetActive(m_aObjBG, false);
                CTools.SetActive(m_aObjEmptyBG, true);
                CTools.SetActive(m_aObjButtonFather, false);
                ForceShowGuiding = true;
                // Drops any earlier timer so only one auto-dismiss is pending.
                TimeCallBack.StopAllSelf(this);
                // A single firing after effectTime seconds, with a null sender, just like a tap on
                // the continue button.
                TimeCallBack.BeginForNormalCallBack(this, effectTime, (obj) => OnTapToContinue(null), TimeCallBack.E_Style.E_Style_Once);
                PlayGuideEffect();
            }
            else
            {
                CTools.SetActive(m_aObjBG, true);
                CTools.SetActive(m_aObjEmptyBG, false);
                CTools.SetActive(m_aObjButtonFather, true);
                if (trsEffectHook != null)
                    trsEffectHook.gameObject.SetActive(false);
            }
            if (FirstOpenChapter)
            {
                // The flag is static, so it is shared by every instance; clearing it sends later
                // opens down the normal path.
                FirstOpenChapter = false;
            }
            #region 风水师信息
            // The hook is hidden while entering a chapter detail and shown again here and in
            // OnTreasureClose.
            if (fengshuiEffHook != null)
            {
                fengshuiEffHook.SetActive(true);
            }
            RefreshFengShuiInfo();
            #endregion
        }

        private static bool FirstOpenChapter = false;

        public override void Release()
        {
            // Stops timers and removes the effect before dropping subscriptions, so a pending
            // callback cannot fire after teardown.
            openingChapterId = -1;
            TimeCallBack.StopAllSelf(this);
            if (objEffect != null)
            {
                objEffect.SetActive(false);
                UiLogic.RemovePanel(objEffect);
                objEffect = null;
            }

            #region 风水师信息
            if (m_UILogic.MoudlePlay.RoleInfo != null)
            {
                m_UILogic.MoudlePlay.RoleInfo.EventRoleFengShuiExpOrLevelUpdate -= OnFengShuiExpOrLevelUpdate;
            }
            m_UILogic.MoudlePlay.EventRoleInfoInit -= OnRoleInfoInit;
            if (m_UILogic != null)
            {
                m_UILogic.MoudlePlay.LogicTreasure.EventOnDataFinish -= SetupChapterStat;
            }
            // Closes an open fengshui detail view so it does not outlive this screen.
            if (m_UILogic.MoudlePlay.LogicTreasure.FengshuiDetailLogic.IsShowing)
            {
                m_UILogic.MoudlePlay.LogicTreasure.FengshuiDetailLogic.Close();
            }
            m_UILogic.ChapterProgressLogic.EventClose -= OnTreasureClose;
            #endregion

            UnregisterEvent();
            base.Release();
        }

        #region Event
        public void RegisterEvent()
        {
            for (int i = 0; i < entrancePanels.Length; i++)
            {
                if (entrancePanels[i] != null)
                {
                    entrancePanels[i].OnClickEvt += OnClickChapterDetail;
                }
            }
            m_UILogic.MoudlePlay.LogicTreasure.OnChapterUnlockEvt = SetupChapterStat;
            if (closeBtn != null)
            {
                UIEventListener.Get(closeBtn.gameObject).onClick += OnClose;
            }
            if (tapContinueBtn != null)
            {
                UIEventListener.Get(tapContinueBtn).onClick += OnTapToContinue;
            }
        }

        public void UnregisterEvent()
        {
            for (int i = 0; i < entrancePanels.Length; i++)
            {
                if (entrancePanels[i] != null)
                {
                    entrancePanels[i].OnClickEvt -= OnClickChapterDetail;
                }
            }
            m_UILogic.MoudlePlay.LogicTreasure.OnChapterUnlockEvt -= SetupChapterStat;
            if (closeBtn != null)
            {
                UIEventListener.Get(closeBtn.gameObject).onClick -= OnClose;
            }
            if (tapContinueBtn != null)
            {
                UIEventListener.Get(tapContinueBtn).onClick -= OnTapToContinue;
            }
        }

        /// <summary>
        /// A different chapter fades out, enters its detail, then fades back in when the detail's
        /// EventOpenFinish fires. Clicking the pending chapter only closes its opened look.
        /// Example: with openingChapterId 5, a click on 5 calls SetOpen(false) on the panel with
        /// templateId 5 and resets the id to -1, so the next click on 5 enters the detail.
        /// </summary>
        private void OnClickChapterDetail(int id)
        {
            if (id != openingChapterId)
            {
                SceneFadeInOut.Instance.FadeOut(() =>
                {
                    #region 风水师信息
                    if (fengshuiEffHook != null)
                    {
                        fengshuiEffHook.SetActive(false);
                    }
                    #endregion
                    m_UILogic.OnEnterChapterDetail(id);
                    // Set inside the fade callback, after entering the detail, so the fade-in
                    // waits for the detail to finish opening.
                    m_UILogic.ChapterProgressLogic.EventOpenFinish = () => SceneFadeInOut.Instance.FadeIn();
                });
            }
            else
            {
                for (int i = 0; i < entrancePanels.Length; i++)
                {
                    if (entrancePanels[i] != null && entrancePanels[i].templateId == openingChapterId)
                    {
                        entrancePanels[i].SetOpen(false);
                        openingChapterId = -1;
                        break;
                    }
                }
            }
        }

        #region 风水师信息
        private void OnClickFengshuiTips(GameObject go)
        {
            m_UILogic.MoudlePlay.LogicTreasure.FengshuiDetailLogic.Open();
        }
		#endregion
		
		private void OnClickSamsaraBtn(GameObject go)
		{
			m_UILogic.MoudlePlay.OpenUiForType((E_UIForType)SamsaraUiType, 0);
		}

		private void OnClose(GameObject sender)
        {
            m_UILogic.Close();
        }

        /// <summary>
        /// Shared by the continue button and the auto-dismiss timer; it cancels the timer so a tap
        /// and the timer do not both run.
        /// </summary>
        private void OnTapToContinue(GameObject sender)
        {
            TimeCallBack.StopAllSelf(this);
            CTools.SetActive(m_aObjBG, true);
            CTools.SetActive(m_aObjEmptyBG, false);
            CTools.SetActive(m_aObjButtonFather, true);
            trsEffectHook.gameObject.SetActive(false);
        }
        #endregion

        /// <summary>
        /// Each entrance is Open if its templateId is a key in the chapter data, else Closed. The
        /// pending chapter is forced to Closed and then shown through SetOpen(true). Each panel
        /// also gets the logic reference before SetData.
        /// </summary>
        private void SetupChapterStat()
        {
            for (int i = 0; i < entrancePanels.Length; i++)
            {
                if (entrancePanels[i] != null)
                {
                    entrancePanels[i].UiLogic = m_UILogic;
                    if (entrancePanels[i].templateId != openingChapterId)
                        entrancePanels[i].SetData(m_UILogic.MoudlePlay.LogicTreasure.GetChapterData.ContainsKey(entrancePanels[i].templateId) ?
                            UiChapterNodeEntrancePanel.State.Open : UiChapterNodeEntrancePanel.State.Closed);
                    else
                    {
                        entrancePanels[i].SetData(UiChapterNodeEntrancePanel.State.Closed);
                        entrancePanels[i].SetOpen(true);
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing without UiLogic. Otherwise it shows the hook and, only if source data holds
        /// entry 91101178, loads that entry's path and builds the effect in the callback.
        /// </summary>
        public void PlayGuideEffect()
        {
            if (UiLogic == null) return;
            if (trsEffectHook != null)
            {
                trsEffectHook.gameObject.SetActive(true);
            }
            if (AData<RENLABEX.Data.SourceData>.Dict.ContainsKey(91101178))
            {
                RENLABEX.Engine.ResourceManager.DelegateResourceLoaded callback =
                    delegate (string strResourcePath, UnityEngine.Object objResource)
                    {
                        // A failed load unloads the path and builds nothing.
                        if (objResource == null)
                        {
                            RENLABEX.Engine.ResourceManager.Instance.UnLoadResource(strResourcePath);
                            return;
                        }
                        // Checked inside the callback because the load finishes later and the hook
                        // may be gone by then.
                        if (trsEffectHook != null)
                        {
                            objEffect = GameObject.Instantiate((objResource as GameObject));
                            objEffect.transform.parent = trsEffectHook.transform;
                            objEffect.transform.localPosition = Vector3.zero;
                            objEffect.transform.localScale = Vector3.one;
                            // Cameras render by layer, so the effect is moved to the hook's layer
                            // to be drawn with it.
                            if (objEffect.layer != trsEffectHook.gameObject.layer)
                            {

                                RENLABEX.Engine.CEngineTools.ChangeLayer(objEffect.transform, trsEffectHook.gameObject.layer);
                            }
                            // Deactivates and reactivates the instance, then plays the effect
                            // sound with id 0.
                            objEffect.SetActive(false);
                            objEffect.SetActive(true);
                            RENLABEX.Game.CGameMaster.Instance.AudioPlay.Play(0, RENLABEX.Game.CLogicAudioPlay.AudioType.Effect);
                        }
                    };
                RENLABEX.Engine.ResourceManager.Instance.LoadResource(AData<RENLABEX.Data.SourceData>.Dict[91101178].SourcePath, RENLABEX.Engine.ResourceManager.E_ResourcePersistType.Res, callback);
            }
        }

        #region 风水师信息
        /// <summary>
        /// Subscribes late, when role info did not exist during Init, and fills the labels at once.
        /// </summary>
        private void OnRoleInfoInit()
        {
            m_UILogic.MoudlePlay.RoleInfo.EventRoleFengShuiExpOrLevelUpdate += OnFengShuiExpOrLevelUpdate;
            RefreshFengShuiInfo();
        }
        private void OnFengShuiExpOrLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
        {
            RefreshFengShuiInfo();
        }
        /// <summary>
        /// Does nothing until role info exists. Max exp comes from the level's data. Power is the
        /// sum of each property's amount times its career value, and ids missing from PropertyData
        /// are skipped. Example: amounts 10 and 5 with career values 2 and 4 give 10*2+5*4 = 40.
        /// </summary>
        private void RefreshFengShuiInfo()
        {
            if (m_UILogic.MoudlePlay.RoleInfo != null)
            {
                int nFengShuiExp = m_UILogic.MoudlePlay.RoleInfo.FengShuiExp;
                int nFengShuiLevel = m_UILogic.MoudlePlay.RoleInfo.FengShuiLevel;
                int nFengShuiMaxExp = 0;
                float fFengShuiPowerAdd = 0;
                RENLABEX.Data.FengShuiData data = RENLABEX.Data.FengShuiData.GetFengshuiData(nFengShuiLevel);
                if (data != null)
                {
                    nFengShuiMaxExp = data.exp;
                    fengshuiProps = data.prop;
                    int nCareerType = m_UILogic.MoudlePlay.RoleInfo.CareerType;
                    for (int i = 0; i < fengshuiProps.Length; i++)
                    {
                        int nPropID = fengshuiProps[i].Key;
                        int nPropNumber = fengshuiProps[i].Value;
                        RENLABEX.Data.PropertyData PropertyData;
                        if (AData<RENLABEX.Data.PropertyData>.Dict.TryGetValue(nPropID, out PropertyData))
                        {
                            fFengShuiPowerAdd += nPropNumber * PropertyData.GetValueByCareer(nCareerType);
                        }
                    }
                }

                if (fengshuiProgressBar != null)
                {
                    // Exp 30 of max 120 gives 0.25; with no level data or a max of 0 the bar is
                    // shown full.
                    fengshuiProgressBar.value = nFengShuiMaxExp > 0 ? (float)nFengShuiExp / nFengShuiMaxExp : 1f;
                }
                if (fengshuiLevel != null)
                {
                    // Level and power are formatted through text ids 90099588 and 90099589.
                    fengshuiLevel.text = CTools.GetTextByStrID(90099588, nFengShuiLevel);
                }
                if (fengshuiPower != null)
                {
                    fengshuiPower.text = CTools.GetTextByStrID(90099589, fFengShuiPowerAdd);
                }
            }
        }
        #endregion
    }
}
