/*
 * Drives the antique collection page by reacting to events from UiAntiqueCollectLogic, showing one
 * collection stage at a time through m_uiAntiqueCollectStage, and filling the right side for the
 * selected theme with item panels, suit reward rows, fight power and description. On show, InitUi
 * binds the arrow and detail buttons. SetOne then picks a default stage and theme and passes them
 * to SetUpDynasty, whose stage panel reports theme clicks back to OnClickAntiqueTheme.
 * m_aAntiqueCollectThemeInfo holds the selected theme and is read by most refresh paths. A
 * successful collect runs a timed chain: the item's success effect, then the suit finish effect
 * with showcase and tab animations, then the collected state and red point. Init subscribes four
 * handlers and Release removes the same four.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;
using Vector3 = UnityEngine.Vector3;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 藏品页Designer
    /// </summary>
    public class UiAntiqueCollectDesigner : NGUIDesignerBase 
    {
        #region 界面属性
        [SerializeField]
        [Tooltip("成就列表table")]
        private UITable m_uiTableAntiqueAchieve;
        [SerializeField]
        [Tooltip("朝代的ListControl")]
        private RENLABEXListControl m_uiAntiqueDynastyListControl;

        [HeaderAttribute("收藏信息")]
        [SerializeField]
        [Tooltip("收藏等级")]
        private UILabel m_uiLabelAntiqueCollectLevel;
        [SerializeField]
        [Tooltip("收藏等级的经验条")]
        private UIProgressBar m_uiAntiqueExpBar;        
        [SerializeField]
        [Tooltip("开启条件文本")]
        private UILabel m_uiLabelAchieveCondition;
        [SerializeField]
        [Tooltip("最大战力值")]
        private UILabel m_uiMaxFightNum;
        [SerializeField]
        [Tooltip("当前战力值")]
        private UILabel m_uiNowFightNum;
        [SerializeField]
        [Tooltip("收藏描述")]
        private UILabel m_uiCollectDepict;
        [SerializeField]
        [Tooltip("详情按钮")]
        private GameObject m_uiBtnDepict;

        [HeaderAttribute("开关")]
        [SerializeField]
        [Tooltip("收藏满显示的Ui")]
        private GameObject m_ObjCollectFinshSwitch;
        [SerializeField]
        [Tooltip("收藏未满显示的Ui")]
        private GameObject m_ObjUnCollectFinshSwitch;

        [SerializeField]
        [Tooltip("收藏完成的特效")]
        private UiEffectLoadPanel m_uiCollectFinshEffect;
        [SerializeField]
        [Tooltip("收藏等级提升")]
        private UiEffectLoadPanel m_uiCollectLevelUpEffect;

        [HeaderAttribute("新增")]
        [SerializeField]
        [Tooltip("套装的名字")]
        private UILabel m_uiCollectSuitName;
        [SerializeField]
        [Tooltip("藏品套装属性的挂点")]
        private UITable m_uiCollectProperty;
        [SerializeField]
        [Tooltip("藏品套装所有物品的刷新挂点挂点")]
        private UITable m_uiRefreshCollectSuitTable;
        [SerializeField]
        [Tooltip("右侧套装的滑动条")]
        private UIScrollView m_uiCollectUIScrollView;

        /// <summary>
        /// Stage view for the selected stage; SetUpDynasty re-initialises it on every call and
        /// gives it OnClickAntiqueTheme as the theme selection handler.
        /// </summary>
        [SerializeField]
        [Tooltip("古董阶级")]
        private UiAntiqueCollectStagePanel m_uiAntiqueCollectStage;

        [SerializeField]
        [Tooltip("左边按钮")]
        private GameObject m_btnLeft;

        [SerializeField]
        [Tooltip("右边按钮")]
        private GameObject m_btnRight;

        /// <summary>
        /// Red-point markers on the arrow buttons; their visibility is decided together with the
        /// buttons in RefreshBtnShow.
        /// </summary>
        [SerializeField]
        [Tooltip("左边按钮红点")]
        private GameObject m_btnLeftRedPoint;

        [SerializeField]
        [Tooltip("右边按钮红点")]
        private GameObject m_btnRightRedPoint;
        #endregion

        #region 成员
        /// <summary>
        /// Logic cast from UiLogic in Init; it stays null if the cast fails, and Release sets it
        /// back to null after unsubscribing.
        /// </summary>
        private UiAntiqueCollectLogic m_iUiLogic = null;
        
        /// <summary>
        /// Theme currently shown on the right side. Only OnClickAntiqueTheme assigns it and Release
        /// clears it; SetUpDynasty, the collect flow and the tip and confirm handlers read it.
        /// </summary>
        private CAntiqueCollectThemeInfo m_aAntiqueCollectThemeInfo = null;

        /// <summary>
        /// Set by the level event handler when old and new level differ, and consumed by the
        /// parameterless RefreshAntiqueLevel, which plays the level-up effect once and then clears
        /// it.
        /// </summary>
        private bool bRefreshAntiqueLevel = false;

        /// <summary>
        /// Suit reward rows under m_uiCollectProperty; InitProperty reuses them when their count
        /// equals the theme's reward count and rebuilds them otherwise.
        /// </summary>
        private List<UiAntiqueCollectSuitPropertyPanel> m_ltAntiqqueCollectSuitProperty = null;

        /// <summary>
        /// Item panels for the selected theme, built by SetAntiqueAchieve; null until the first
        /// build and again after RemoveAntiqueAchieveInfo.
        /// </summary>
        private List<UiAntiqueCollectItemPanel> m_ltAntiqueCollectPanel = null;

        /// <summary>
        /// The three finish timings below are delays counted from the same starting point in
        /// SetupAntiqueThemeInfo, not from one another: with the defaults the showcase animation
        /// fires at 1.2 s, the tab animation at 1.4 s and the final state at 3.0 s.
        /// </summary>
        [HeaderAttribute("收集齐套装的特效相关(以下特效时间都基于总时间)")]
        [SerializeField]
        [Tooltip("古董页签特效播放的时间")]
        private float fPlayAntiqueDynastyCollectFinshEffectTime = 1.4f;
        [SerializeField]
        [Tooltip("古董展示台特效播放的时间")]
        private float fPlayAntiqueAchieveFinshEffectTime = 1.2f;
        [SerializeField]
        [Tooltip("收藏集齐的特效总时间")]
        private float fPlayCollectFinshEffectTime = 3.0f;
        /// <summary>
        /// Delay between the per-item success effect and the suit refresh in
        /// OnCollectAntiqueSuccsess.
        /// </summary>
        [SerializeField]
        [Tooltip("收藏成功的特效时间")]
        private float fPlayCollectSuccessEffect = 0.3f;
        
        /// <summary>
        /// Shared key for every TimeCallBack timer started in this class, so the StopAllSelf call
        /// in SetupAntiqueThemeInfo targets the same key as the success-effect timer and the three
        /// finish timers.
        /// </summary>
        private System.Object objPlayEffectTime = new System.Object();
        #endregion

        #region 标准接口
        public override void Init()
        {
            base.Init();

            // Handlers are hooked only when UiLogic really is a UiAntiqueCollectLogic; Release
            // unhooks the same four, so any new subscription here needs a matching removal there.
            m_iUiLogic = UiLogic as UiAntiqueCollectLogic;
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventCollectAntique += OnCollectAntiqueSuccsess;
                m_iUiLogic.EventRefreshAntiqueInfo += UiRefreshAntiqueInfo;
                m_iUiLogic.EventRefreshShowRedPoint += RefreshShowRedPoint;
                // This event lives on the module's antique logic rather than on the page logic; it
                // only feeds bRefreshAntiqueLevel.
                m_iUiLogic.MoudlePlay.LogicAntique.EventRefreshAntiqueLevel += RefreshAntiqueLevel;
            }

            // Effect panels get UiLogic before Init, the same order used for every child panel
            // this class sets up.
            if (m_uiCollectFinshEffect != null)
            {
                m_uiCollectFinshEffect.UiLogic = UiLogic;
                m_uiCollectFinshEffect.Init();
            }

            if (m_uiCollectLevelUpEffect != null)
            {
                m_uiCollectLevelUpEffect.UiLogic = UiLogic;
                m_uiCollectLevelUpEffect.Init();
            }
        }

        /// <summary>
        /// Order matters: buttons are bound first, then SetOne picks and shows the default stage
        /// and theme, and only after that does the base class finish showing.
        /// </summary>
        public override void ShowFinished()
        {
            InitUi();
            SetupTheme();
            SetOne();
            base.ShowFinished();
        }     

        private void InitUi()
        {
            // onClick is assigned, not added, so calling InitUi again, as RefreshAntiqueLevel
            // does, replaces the handlers instead of stacking them.
            if (m_uiBtnDepict != null)
            {
                UIEventListener.Get(m_uiBtnDepict).onClick = OnClickDepict;
            }
            if (m_btnLeft != null)
            {
                UIEventListener.Get(m_btnLeft).onClick = OnClickLeft;
            }
            if (m_btnRight != null)
            {
                UIEventListener.Get(m_btnRight).onClick = OnClickRight;
            }
            if (m_iUiLogic == null)
            {
                return;
            }

            CLogicAntique aLogic = m_iUiLogic.MoudlePlay.LogicAntique;
        }

        private void OnClickRight(GameObject go)
        {
            // ChangeCollectStage decides whether the next stage index is allowed; the view is
            // rebuilt only when it returns true, and SetUpDynasty with no index then reads
            // nSelectAntiqueCollect back from the logic.
            if (m_iUiLogic != null && m_iUiLogic.ChangeCollectStage(m_iUiLogic.nSelectAntiqueCollect+1))
            {
                SetUpDynasty();
            }
        }

        private void OnClickLeft(GameObject go)
        {
            // Mirror of OnClickRight, one stage back.
            if (m_iUiLogic != null && m_iUiLogic.ChangeCollectStage(m_iUiLogic.nSelectAntiqueCollect - 1))
            {
                SetUpDynasty();
            }           
        }


        /// <summary>
        /// 点击详情
        /// </summary>
        /// <param name="go"></param>
        private void OnClickDepict(GameObject go)
        {
            // Opens the suit detail for the selected theme; does nothing before any theme has been
            // chosen.
            if (m_aAntiqueCollectThemeInfo != null)
            {
                m_iUiLogic.OpenAntiqueCollectSuite(m_aAntiqueCollectThemeInfo);
            }
        }

        /// <summary>
        /// 刷新按钮显示
        /// </summary>
        private void RefreshBtnShow()
        {
            if (m_iUiLogic == null)
            {
                return;
            }
            // Current visibility is passed by ref as the starting value; the logic may overwrite
            // any of the four flags before they are applied below.
            bool bLeft = m_btnLeft != null && m_btnLeft.activeSelf;
            bool bRight = m_btnRight != null && m_btnRight.activeSelf;
            bool bLeftRedPoint = m_btnLeftRedPoint != null && m_btnLeftRedPoint.activeSelf;
            bool bRightRedPoint = m_btnRightRedPoint != null && m_btnRightRedPoint.activeSelf;

            m_iUiLogic.RefreshCollectStageBtn(ref bLeft, ref bRight, ref bLeftRedPoint, ref bRightRedPoint);

            CommonDesigner.SetObjectVisable(m_btnLeft, bLeft);
            CommonDesigner.SetObjectVisable(m_btnRight, bRight);
            CommonDesigner.SetObjectVisable(m_btnLeftRedPoint, bLeftRedPoint);
            CommonDesigner.SetObjectVisable(m_btnRightRedPoint, bRightRedPoint);
        }

        /// <summary>
        /// 设置主题
        /// </summary>
        private void SetupTheme()
        {
            List<UiAntiqueCollectThemeStage> ltCollectStageTheme = m_iUiLogic.m_ltAntiqueCollectThemeStage;

            int nMax = ltCollectStageTheme.Count;
            UiAntiqueCollectThemeStage aTheme = null;
            for (int i = 0; i < ltCollectStageTheme.Count; i++)
            {
                aTheme = ltCollectStageTheme[i];
                if (aTheme == null || aTheme.Template == null)
                {
                    continue;
                }

                if (m_iUiLogic.IsCanShowThemeByCollectId(aTheme.nThemeStageLevel) == false)
                {
                    nMax = i;
                    break;
                }
            }
        }

        /// <summary>
        /// 判断左边朝代是否显示红点
        /// </summary>
        /// <param name="panel"></param>
        /// <returns></returns>
        private bool IsAntiqueDynastyItemRedPoint(UiAntiqueDynastyItemPanel panel)
        {
            if (panel != null)
            {
                List<CAntiqueRedPoint> ltAntiuqueRedPoint = m_iUiLogic.MoudlePlay.LogicAntique.ltAntiuqueRedPoint;
                if (ltAntiuqueRedPoint != null)
                {
                    for (int i = 0; i < ltAntiuqueRedPoint.Count; i++)
                    {
                        if (panel.AntiqueCollectionListData != null)
                        {
                            int nId = panel.AntiqueCollectionListData.iId;
                            if (nId == ltAntiuqueRedPoint[i].nAntiqueThemeId)
                            {
                                return panel.AntiqueCollection != null && panel.AntiqueCollection.IsOpenCollect();
                            }
                        }                    
                    }
                }
            }
            
            return false;
        }

        /// <summary>
        /// 识别到朝代
        /// </summary>
        /// <param name="nIndex"></param>
        private void SetUpDynasty(int nIndex = -1,CAntiqueCollectThemeInfo aAntiqueCollectThemeInfo = null)
        {
            // -1 means keep the stage the logic already has selected; arrow clicks and the full
            // red-point refresh use this.
            if (nIndex == -1)
            {
                nIndex = m_iUiLogic.nSelectAntiqueCollect;
            }
            List<UiAntiqueCollectThemeStage> ltThemeStage = m_iUiLogic.m_ltAntiqueCollectThemeStage;
            // Out-of-range indexes or empty stage slots leave the view unchanged.
            if (ltThemeStage == null || nIndex >= ltThemeStage.Count || ltThemeStage[nIndex] == null)
            {
                return;
            }
            if (m_uiAntiqueCollectStage == null)
            {
                return;
            }

            // Without an explicit theme, the current selection is kept if it belongs to this
            // stage, otherwise the stage's first theme is used. Example: themes 101, 102, 103 with
            // selection 102 stop the loop at index 1 and keep 102; selection 105 runs the counter
            // to 3, which equals Count, so 101 is chosen.
            if (aAntiqueCollectThemeInfo == null)
            {
                aAntiqueCollectThemeInfo = m_aAntiqueCollectThemeInfo;

                if (ltThemeStage[nIndex] != null)
                {
                    List<CAntiqueCollectThemeInfo> ltThemeInfo = ltThemeStage[nIndex].m_ltThemeStage;
                    if (ltThemeInfo != null && ltThemeInfo.Count > 0)
                    {
                        int nIndexThemeId = 0;
                        for (int i = 0; i < ltThemeInfo.Count; i++)
                        {
                            if (ltThemeInfo[i] != null && aAntiqueCollectThemeInfo.nThemeId == ltThemeInfo[i].nThemeId)
                            {
                                break;
                            }
                            ++nIndexThemeId;
                        }
                        if (nIndexThemeId >= ltThemeInfo.Count)
                        {
                            aAntiqueCollectThemeInfo = ltThemeInfo[0];
                        }
                    }


                }          
            }

            // The stage panel is re-initialised each time before SetUp, which also hands it
            // OnClickAntiqueTheme for theme clicks.
            m_uiAntiqueCollectStage.UiLogic = UiLogic;
            m_uiAntiqueCollectStage.Init();
            m_uiAntiqueCollectStage.SetUp(ltThemeStage[nIndex], aAntiqueCollectThemeInfo, OnClickAntiqueTheme);

            // The shown index is stored back in the logic before the arrow buttons are recomputed.
            m_iUiLogic.ChangeCollectStage(nIndex);

            RefreshBtnShow();
        }

        /// <summary>
        /// 默认选择
        /// </summary>
        private void SetOne()
        {
            if (m_iUiLogic != null)
            {
                List<UiAntiqueCollectThemeStage> ltCollectStageTheme = m_iUiLogic.m_ltAntiqueCollectThemeStage;
                if (ltCollectStageTheme != null && ltCollectStageTheme.Count > 0)
                {
                    // A theme id of 0 means none was requested, so a default is derived from
                    // progress; any other value opens that theme's stage directly.
                    if (m_iUiLogic.nThemeId==0)
                    {
                        UiAntiqueCollectThemeStage aTheme = null;
                        int nTemp = 0;
                        // Walks stages in order: each finished stage moves the pick forward, and
                        // the first unfinished stage ends the walk, becoming the pick only if it
                        // is already open. Example: finished, finished, open-but-unfinished gives
                        // index 2; finished, finished, locked gives index 1; a locked first stage
                        // leaves index 0.
                        for (int i = 0; i < ltCollectStageTheme.Count; i++)
                        {
                            if (ltCollectStageTheme[i] != null)
                            {
                                aTheme = ltCollectStageTheme[i];
                                if (aTheme != null)
                                {
                                    if (aTheme.IsCollectFinish())
                                    {
                                        nTemp = i;
                                    }
                                    else
                                    {
                                        if (aTheme.IsOpenCollect())
                                        {
                                            nTemp = i;
                                        }
                                        break;
                                    }
                                }
                            }
                        }

                        CAntiqueCollectThemeInfo aAntiqueCollectThemeInfo = null;
                        if (nTemp < ltCollectStageTheme.Count && ltCollectStageTheme[nTemp] != null && ltCollectStageTheme[nTemp].m_ltThemeStage != null)
                        {
                            List<CAntiqueCollectThemeInfo> ltThemeInfo = ltCollectStageTheme[nTemp].m_ltThemeStage;
                            // Within the picked stage the first unfinished theme is chosen; if all
                            // are finished the counter stays 0 and the first theme is used, while
                            // an empty theme list leaves the theme null so SetUpDynasty falls back
                            // to m_aAntiqueCollectThemeInfo.
                            int nTempThemeId = 0;
                            for (int j = 0; j < ltThemeInfo.Count; j++)
                            {
                                if (ltThemeInfo[j] != null && !ltThemeInfo[j].IsCollectFinish())
                                {
                                    nTempThemeId = j;
                                    break;
                                }
                            }
                            if (nTempThemeId < ltThemeInfo.Count)
                            {
                                aAntiqueCollectThemeInfo = ltThemeInfo[nTempThemeId];
                            }
                        }



                        SetUpDynasty(nTemp, aAntiqueCollectThemeInfo);
                    }
                    else
                    {
                        // Requested theme: both its stage index and its theme info come from the
                        // logic.
                        int nStageIndex = m_iUiLogic.GetAntiqueCollectThemeStageIndexByThemeId(m_iUiLogic.nThemeId);
                        SetUpDynasty(nStageIndex, m_iUiLogic.GetAntiqueCollectThemeStageInfoByThemeId(m_iUiLogic.nThemeId));

                        ///如果是自动收集藏品
                        if (m_iUiLogic.AutoCollect)
                        {
                            if (m_iUiLogic == null)
                            {
                                return;
                            }

                            // With AutoCollect set, the item for nCollectId is collected right
                            // after the requested stage and theme are shown.
                            CAntiqueItemInfo info = m_iUiLogic.GetCollecrtAntiqueItemInfo(m_iUiLogic.nCollectId);//藏品数据                 
                            m_iUiLogic.CollectAntique(info, m_iUiLogic.nCollectId);
                        }
                    }
                }
            }
        }

        #region 新增功能
        /// <summary>
        /// 朝代选中
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="nCollectId"></param>
        private void OnClickAntiqueTheme(UiAntiqueDynastyItemPanel panel, int nCollectId = 0)
        {
            // Acts only when a different theme is picked; clicking the already selected theme
            // again does nothing.
            if (panel != null && panel.AntiqueCollectionListData != null)
            {
                if (m_aAntiqueCollectThemeInfo == null || m_aAntiqueCollectThemeInfo.nThemeId != panel.AntiqueCollection.nThemeId)
                {
                    m_aAntiqueCollectThemeInfo = panel.AntiqueCollection;
                    SetupAntiqueThemeInfo(m_aAntiqueCollectThemeInfo);
                    panel.SetSelect(true);
                    // The logic is told about the new theme before SetAntiqueAchieve, which builds
                    // the item panels from m_iUiLogic.ltAntiqueCollectData; the list data's iId
                    // serves as the theme id for those lookups.
                    m_iUiLogic.GetAniqueThemeCollect(panel.AntiqueCollectionListData);
                    SetAntiqueAchieve(panel.AntiqueCollectionListData.iId, nCollectId);                   
                }
            }
        }

        /// <summary>
        /// 判断是否显示红点
        /// </summary>
        /// <param name="nThemeId">主题ID</param>
        private bool SetAntiuqeItemRedPoint(int nThemeId, int nCollectID)
        {
            // Returns true only for a red-point entry matching both theme and collect id whose
            // theme template open level the role meets; the first entry matching both ids decides,
            // and without an item panel list the answer is false.
            if (m_ltAntiqueCollectPanel != null)
            {
                List<CAntiqueRedPoint> ltAntiquePoint = m_iUiLogic.MoudlePlay.LogicAntique.ltAntiuqueRedPoint;
                if (ltAntiquePoint != null)
                {
                    for (int j = 0; j < ltAntiquePoint.Count; j++)
                    {
                        if (ltAntiquePoint[j].nAntiqueThemeId == nThemeId)
                        {
                            if (nCollectID == ltAntiquePoint[j].nCollectId)
                            {
                                if (ltAntiquePoint[j].ThemeTempLate != null && m_iUiLogic.MoudlePlay.RoleInfo.ComparisonLevel(ltAntiquePoint[j].ThemeTempLate.nOpenLevel))//符合三点开启
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        private void RefreshShowRedPoint(int nThemeId, int nCollectId)
        {
            // Only the pair (-1, -1) is handled, as a request to rebuild the stage and re-evaluate
            // every item panel's state; any other pair is ignored here.
            if (nThemeId == -1 && nCollectId == -1)
            {
                SetUpDynasty();
                RefreshAntiqueRedPoint();
            }
        }

        private void RefreshAntiqueLevel(int nAgeLevel, int nNowLevel, int nAgeExp, int nNowExp)
        {
            // Only records whether the level changed; the effect is played later from the collect
            // flow. Example: 4 to 5 sets the flag, 5 to 5 clears it.
            bRefreshAntiqueLevel = nAgeLevel != nNowLevel;
        }


        private void RefreshAntiqueLevel()
        {
            // Rebinds the buttons; the level-up effect plays only when the handler above recorded
            // a change since the last call, and the flag is cleared so it plays once per change.
            InitUi();
            if (bRefreshAntiqueLevel)
            {
                if (m_uiCollectLevelUpEffect != null)
                {
                    m_uiCollectLevelUpEffect.SetUpEffectShowSwitch(true);
                }
                bRefreshAntiqueLevel = false;
                SetupTheme();
            }
        }


        /// <summary>
        /// 点击收集成功
        /// </summary>
        /// <param name="info"></param>
        private void OnCollectAntiqueSuccsess(CAntiqueCollectionStageInfo info, int nThemeId = 0)
        {
            // Sequence: level effect first, then the item's success effect, then after
            // fPlayCollectSuccessEffect the theme refresh with its finish animation, and last
            // playEffectFinsh marks the item collected and updates the theme's red point.
            if (m_iUiLogic != null && info != null)
            {
                RefreshAntiqueLevel();
                // Runs at the end of the suit finish effect when the suit has just become
                // complete, or at once inside SetupAntiqueThemeInfo otherwise.
                Action playEffectFinsh = new Action(() =>
                    {
                        RefreshAntiqueCollectState(info, true);
                        ChangeDynastyRedPointState(nThemeId);
                    });

                TimeCallBack.DelegateNormalCallBack callback = (obj) =>
                    {
                        if (m_aAntiqueCollectThemeInfo != null)
                        {
                            SetupAntiqueThemeInfo(m_aAntiqueCollectThemeInfo, true, playEffectFinsh);                           
                        }

                    };

                // When no item panel matches the collect id, no success effect or delay is used
                // and the theme refresh happens immediately.
                if (!ShowCollectSuccessEffect(info.CollectionId, callback))
                {
                    if (m_aAntiqueCollectThemeInfo != null)
                    {
                        SetupAntiqueThemeInfo(m_aAntiqueCollectThemeInfo, true, playEffectFinsh);                    
                    }
                }
            }
        }

        /// <summary>
        /// 播放收藏成功特效
        /// </summary>
        /// <param name="nCollectId">藏品ID</param>
        /// <param name="_callBack">特效播放后的回调</param>
        /// <returns>是否找到对应藏品</returns>
        private bool ShowCollectSuccessEffect(int nCollectId, TimeCallBack.DelegateNormalCallBack _callBack = null)
        {
            // Plays the effect on the first panel whose data id equals nCollectId and schedules
            // the callback once after fPlayCollectSuccessEffect on the shared key; the return
            // value tells the caller whether it must refresh by itself.
            if (m_ltAntiqueCollectPanel != null)
            {
                for (int i = 0; i < m_ltAntiqueCollectPanel.Count; i++)
                {
                    if (m_ltAntiqueCollectPanel[i].AntiqueCollectData != null && m_ltAntiqueCollectPanel[i].AntiqueCollectData.iId == nCollectId)
                    {
                        m_ltAntiqueCollectPanel[i].ShowCollectSuccessEffect(true);
                        if (_callBack != null)
                        {
                            TimeCallBack.BeginForNormalCallBack(objPlayEffectTime, fPlayCollectSuccessEffect, _callBack, TimeCallBack.E_Style.E_Style_Once);
                        }
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        private void SetupAntiqueThemeInfo(CAntiqueCollectThemeInfo aInfo, bool bPlayCollectFinshAnimator = false, Action _CallBack = null)
        {
            // Themes without a template are skipped entirely, including the caller's callback.
            if (aInfo != null && aInfo.Template!=null)
            {
                float nMax = 0;
                float nNow = 0;
                // Fight power for the current finish count is written into nMax and nNow, then
                // shown truncated to int further down, e.g. 1234.7 as 1234.
                m_iUiLogic.MoudlePlay.LogicAntique.GetThemeFightPower(aInfo, aInfo.GetCollectFinishNum(), ref nMax, ref nNow);

                bool bFinsh = aInfo.IsCollectFinish();
                // The finish animation plays only when requested and the theme is now complete; a
                // plain theme switch passes false.
                bool bPlayEffect = bPlayCollectFinshAnimator && bFinsh;//播放完成的动画

                // Runs the caller's callback and then swaps the finished and unfinished UI;
                // delayed to the end of the finish effect when it plays, immediate otherwise.
                Action callBackPlayEffectFinsh = new Action(() =>
                {
                    if (_CallBack != null)
                    {
                        _CallBack.Invoke();
                    }
                    SetUpCollectFinsh(bFinsh);
                });

                if (m_uiCollectFinshEffect != null)
                {
                    m_uiCollectFinshEffect.SetUpEffectShowSwitch(bPlayEffect);

                    // Called with the key every timer here uses, before any new timer is
                    // scheduled, on both the effect and the no-effect path.
                    TimeCallBack.StopAllSelf(objPlayEffectTime);
                    if (bPlayEffect)
                    {
                        // All three delays count from this point: with defaults the showcase fires
                        // at 1.2 s, the tab at 1.4 s, and at 3.0 s the final state is applied and
                        // the finish effect hidden.
                        TimeCallBack.BeginForNormalCallBack(objPlayEffectTime, fPlayCollectFinshEffectTime, (obj) =>
                            {
                                callBackPlayEffectFinsh();
                                if (m_uiCollectFinshEffect != null)
                                {
                                    m_uiCollectFinshEffect.SetUpEffectShowSwitch(false);
                                }
                            }, TimeCallBack.E_Style.E_Style_Once);

                        TimeCallBack.BeginForNormalCallBack(objPlayEffectTime, fPlayAntiqueAchieveFinshEffectTime, (obj) =>
                            {
                                PlayAntiqueAchieveFinsh();
                            }, TimeCallBack.E_Style.E_Style_Once);

                        TimeCallBack.BeginForNormalCallBack(objPlayEffectTime, fPlayAntiqueDynastyCollectFinshEffectTime, (obj) =>
                            {
                                PlayAntiqueDynastyCollectFinsh(aInfo.nThemeId);
                            }, TimeCallBack.E_Style.E_Style_Once);

                        // The stage holding this theme is rebuilt immediately, before the delayed
                        // animations fire.
                        int nTempThemeStageIndex = m_iUiLogic.GetAntiqueCollectThemeStageIndexByThemeId(aInfo.nThemeId);
                        SetUpDynasty(nTempThemeStageIndex);
                    }
                    else
                    {
                        callBackPlayEffectFinsh();
                    }
                }
                else
                {
                    callBackPlayEffectFinsh();
                }


                

                if (m_uiMaxFightNum != null)
                {
                    m_uiMaxFightNum.text = ((int)nMax).ToString();
                }

                if (m_uiNowFightNum != null)
                {
                    // Current power goes through a localized format string, while the maximum is
                    // shown as a bare number.
                    m_uiNowFightNum.text = CTools.GetTextByStrID(90099275, (int)nNow);
                }
                if (m_uiCollectDepict != null)
                {
                    m_uiCollectDepict.text = CTools.GetTextByStrID(aInfo.Template.nAntiqueSuitDescrip);
                }
                if (m_uiCollectSuitName != null)
                {
                    m_uiCollectSuitName.text = CTools.GetTextByStrID(aInfo.Template.name_id);
                }
                InitProperty(aInfo);

                if (m_uiRefreshCollectSuitTable != null)
                {
                    // Table and scroll view are laid out again after the texts and reward rows
                    // change, and the scroll view returns to its start position.
                    m_uiRefreshCollectSuitTable.Reposition();
                }
                if (m_uiCollectUIScrollView != null)
                {
                    m_uiCollectUIScrollView.ResetPosition();
                }
            }
        }

        private void InitProperty(CAntiqueCollectThemeInfo aInfo)
        {
            if (m_uiCollectProperty == null)
            {
                return;
            }
            
            AntiqueCollectListReward[] aRewards = aInfo.Template.ArrListRewards;
            UiAntiqueCollectSuitPropertyPanel aItem = null;
            int nCollectNum = aInfo.GetCollectFinishNum();

            // Existing rows are reused when their count equals the reward count; only their data
            // and active state are refreshed.
            if (m_ltAntiqqueCollectSuitProperty != null && m_ltAntiqqueCollectSuitProperty.Count == aRewards.Length)
            {
                for (int i = 0; i < m_ltAntiqqueCollectSuitProperty.Count; i++)
                {
                    aItem = m_ltAntiqqueCollectSuitProperty[i];
                    if (aItem == null)
                    {
                        continue;
                    }
                    aItem.UiLogic = UiLogic;
                    aItem.Init();
                    // A reward row is active when its nRewardIndex is at most the finished count:
                    // with 3 items collected, rewards at 2, 4 and 6 show only the first as active.
                    aItem.SetUp(aRewards[i], aRewards[i].nRewardIndex <= nCollectNum);
                }
                return;
            }

            // Otherwise all rows are cleared and rebuilt. Null rewards are skipped, so the row
            // count can end up lower than the reward count and the next call rebuilds again; a
            // failed load stops the build with a shorter list.
            ToolsForUI.ClearPanelList<UiAntiqueCollectSuitPropertyPanel>(ref m_ltAntiqqueCollectSuitProperty, UiLogic);

            m_ltAntiqqueCollectSuitProperty = new List<UiAntiqueCollectSuitPropertyPanel>();
            
            GameObject aGo = null;
            for (int i = 0; i < aRewards.Length; ++i)
            {
                if (aRewards[i] == null)
                {
                    continue;
                }
                aGo = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CollectWindow/AntiqueCollectDetail_Model.prefab", m_uiCollectProperty.transform);
                if (aGo == null)
                {
                    break;
                }

                aItem = aGo.GetComponent<UiAntiqueCollectSuitPropertyPanel>();
                
                if (aItem == null)
                {
                    // A loaded object without the row component is removed before the build stops.
                    UiLogic.RemovePanel(aGo);
                    break;
                }
               
                aItem.UiLogic = UiLogic;
                aItem.Init();
                aItem.SetUp(aRewards[i], aRewards[i].nRewardIndex <= nCollectNum);
                m_ltAntiqqueCollectSuitProperty.Add(aItem);
            }
            m_uiCollectProperty.Reposition();
        }


        /// <summary>
        /// 播放古董成就展示台完成动画
        /// </summary>
        private void PlayAntiqueAchieveFinsh()
        {
            if (m_ltAntiqueCollectPanel != null)
            {
                for (int i = 0; i < m_ltAntiqueCollectPanel.Count; i++)
                {
                    if (m_ltAntiqueCollectPanel[i] != null)
                    {
                        // Plays the completion animation on each item panel of the shown theme;
                        // scheduled by the 1.2 s timer.
                        m_ltAntiqueCollectPanel[i].PlayAllCollectFinsh();    
                    }
                }
            }
        }

        /// <summary>
        /// 播放古董完成动画
        /// </summary>
        private void PlayAntiqueDynastyCollectFinsh(int nAntiquThemeId)
        {
            if (m_uiAntiqueCollectStage != null)
            {
                // Hands the tab completion animation for this theme to the stage panel.
                m_uiAntiqueCollectStage.PlayAntiqueDynastyCollectFinsh(nAntiquThemeId);
            }
        }

        /// <summary>
        /// 设置完成或者未完成的状态显示
        /// </summary>
        /// <param name="bFinsh"></param>
        private void SetUpCollectFinsh(bool bFinsh)
        {
            // The two objects are kept opposite: one visible when the theme is complete, the other
            // when it is not.
            CommonDesigner.SetObjectVisable(m_ObjCollectFinshSwitch, bFinsh);

            CommonDesigner.SetObjectVisable(m_ObjUnCollectFinshSwitch, !bFinsh);
        }

        /// <summary>
        /// 刷新收藏状态
        /// </summary>
        /// <param name="info"></param>
        /// <param name="bIsTrue"></param>
        private void RefreshAntiqueCollectState(CAntiqueCollectionStageInfo info, bool bIsTrue)
        {
            if (info != null && m_ltAntiqueCollectPanel != null)
            {
                // Only the first panel with the collected id changes, and it is set straight to
                // Collect without asking the logic again.
                for (int j = 0; j < m_ltAntiqueCollectPanel.Count; j++)
                {
                    if (m_ltAntiqueCollectPanel[j].AntiqueCollectData != null && m_ltAntiqueCollectPanel[j].AntiqueCollectData.iId == info.CollectionId)
                    {
                        m_ltAntiqueCollectPanel[j].RefreshCollecState(AntiqueCollectType.Collect);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 改变朝代的红点状态
        /// </summary>
        /// <param name="nThemeid"></param>
        private void ChangeDynastyRedPointState(int nThemeid)
        {
            if (m_iUiLogic == null)
            {
                return;
            }
            
            // The theme keeps its red point if any entry in the module's red-point list still
            // names it, whatever its collect id.
            bool bIsRedPoint = false;
            List<CAntiqueRedPoint> ltAntiuqueRedPoint = m_iUiLogic.MoudlePlay.LogicAntique.ltAntiuqueRedPoint;
            if (ltAntiuqueRedPoint != null)
            {
                for (int i = 0; i < ltAntiuqueRedPoint.Count; i++)
                {
                    if (ltAntiuqueRedPoint[i].nAntiqueThemeId == nThemeid)
                    {
                        bIsRedPoint = true;
                    }
                }
            }

            if (m_uiAntiqueCollectStage != null)
            {
                m_uiAntiqueCollectStage.ChangeDynastyRedPointState(nThemeid, bIsRedPoint);
            }
        }

        /// <summary>
        /// 移除古董收藏信息
        /// </summary>
        private void RemoveAntiqueAchieveInfo()
        {
            // Clears only a non-empty list; the field is then set to null so SetAntiqueAchieve
            // starts from a fresh list.
            if (m_ltAntiqueCollectPanel != null && m_ltAntiqueCollectPanel.Count > 0)
            {
                ToolsForUI.ClearPanelList<UiAntiqueCollectItemPanel>(ref m_ltAntiqueCollectPanel, UiLogic);            
                m_ltAntiqueCollectPanel = null;                    
            }    
        }
        #endregion

        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventCollectAntique -= OnCollectAntiqueSuccsess;
                m_iUiLogic.EventRefreshAntiqueInfo -= UiRefreshAntiqueInfo;
                m_iUiLogic.EventRefreshShowRedPoint -= RefreshShowRedPoint;
                m_iUiLogic.MoudlePlay.LogicAntique.EventRefreshAntiqueLevel -= RefreshAntiqueLevel;
                // Item panels are cleared through the page logic here, while reward rows below use
                // UiLogic; both happen before the effects are released.
                if (m_ltAntiqueCollectPanel != null)
                {                   
                    ToolsForUI.ClearPanelList<UiAntiqueCollectItemPanel>(ref m_ltAntiqueCollectPanel, m_iUiLogic);
                }
                
                m_iUiLogic = null;
            }

            ToolsForUI.ClearPanelList<UiAntiqueCollectSuitPropertyPanel>(ref m_ltAntiqqueCollectSuitProperty, UiLogic);

            if (m_uiCollectFinshEffect != null)
            {
                m_uiCollectFinshEffect.Release();
            }


            if (m_uiCollectLevelUpEffect != null)
            {
                m_uiCollectLevelUpEffect.Release();
            }

            // With the selection cleared, the next OnClickAntiqueTheme call counts as a change for
            // any theme.
            m_aAntiqueCollectThemeInfo = null;
            base.Release();
        }

        private void UiRefreshAntiqueInfo()
        {
            // Rebuilds the stage containing the selected theme, falling back to
            // m_iUiLogic.nThemeId when no theme is selected yet.
            int nThemeStageIndex = 0;

            if (m_aAntiqueCollectThemeInfo != null)
            {
                nThemeStageIndex = m_iUiLogic.GetAntiqueCollectThemeStageIndexByThemeId(m_aAntiqueCollectThemeInfo.nThemeId);
            }
            else
            {
                nThemeStageIndex = m_iUiLogic.GetAntiqueCollectThemeStageIndexByThemeId(m_iUiLogic.nThemeId);
            }

            SetUpDynasty(nThemeStageIndex);
        }

        private void SetAntiqueAchieve(int nThemeId = 0, int nCollectId = 0)
        {
            // Without a table or with no collect data the existing panels are kept; otherwise
            // every item panel is destroyed and recreated in data order.
            int nTempIndex = 0;
            if (m_uiTableAntiqueAchieve != null && m_iUiLogic.ltAntiqueCollectData != null && m_iUiLogic.ltAntiqueCollectData.Count > 0)
            {
                RemoveAntiqueAchieveInfo();
                UiAntiqueCollectItemPanel aItem = null;
                
                
                m_ltAntiqueCollectPanel = new List<UiAntiqueCollectItemPanel>();
                AntiqueCollectType aAntiqueCollectType = AntiqueCollectType.None;
                for (int j = 0; j < m_iUiLogic.ltAntiqueCollectData.Count; j++)
                {
                    if (m_iUiLogic.ltAntiqueCollectData[j] != null)
                    {
                        GameObject aItemGo = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CollectWindow/AntiqueCollect_RightModel.prefab", m_uiTableAntiqueAchieve.transform);
                        if (aItemGo != null)
                        {
                            aItem = aItemGo.GetComponent<UiAntiqueCollectItemPanel>();
                            
                            if (aItem != null)
                            {
                                aItem.UiLogic = UiLogic;
                                aItem.InitLogic(m_iUiLogic);
                                // Classification: an existing collection stage record means
                                // Collect; without one, a matching red point with the role meeting
                                // the open level means CanCollect; anything else is UnCollect.
                                CAntiqueCollectionStageInfo aInfo = m_iUiLogic.MoudlePlay.LogicAntique.GetAntiqueCollectionStageInfo(nThemeId, m_iUiLogic.ltAntiqueCollectData[j].iId);

                                if (nCollectId == m_iUiLogic.ltAntiqueCollectData[j].iId)
                                {
                                    nTempIndex = j;
                                }
                                
                                // Tip and collect-confirm requests from each item are routed back
                                // to this designer.
                                aItem.EventOpenSecondSure = CollectSecondSure;
                                aItem.EventOpenAntiqueTips = OpenAntiqueTips;

                                if (aInfo != null)
                                {
                                    aAntiqueCollectType = AntiqueCollectType.Collect;
                                }
                                else
                                {
                                    if (SetAntiuqeItemRedPoint(nThemeId, m_iUiLogic.ltAntiqueCollectData[j].iId))
                                    {
                                        aAntiqueCollectType = AntiqueCollectType.CanCollect;
                                    }
                                    else
                                    {
                                        aAntiqueCollectType = AntiqueCollectType.UnCollect;
                                    }
                                }                                

                                aItem.SetAntiqueCollectInfo(m_iUiLogic.ltAntiqueCollectData[j], aAntiqueCollectType);
                                m_ltAntiqueCollectPanel.Add(aItem);
                            }
                        }
                    }
                }
                


                

                

                m_uiTableAntiqueAchieve.Reposition();
            }

        }

        private void RefreshAntiqueRedPoint()
        {
            // Same classification as SetAntiqueAchieve, applied to the existing panels without
            // rebuilding them; nothing happens before a theme and its panels exist.
            if (m_aAntiqueCollectThemeInfo == null || m_ltAntiqueCollectPanel == null)
            {
                return;
            }

            int nThemeId = m_aAntiqueCollectThemeInfo.nThemeId;
            AntiqueCollectType aAntiqueCollectType = AntiqueCollectType.None;
            int nCollectId = 0;
            for (int i = 0; i < m_ltAntiqueCollectPanel.Count; i++)
            {
                if (m_ltAntiqueCollectPanel[i] == null || m_ltAntiqueCollectPanel[i].AntiqueCollectData == null)
                {
                    continue;
                }
                
                

                nCollectId = m_ltAntiqueCollectPanel[i].AntiqueCollectData.iId;

                CAntiqueCollectionStageInfo aInfo = m_iUiLogic.MoudlePlay.LogicAntique.GetAntiqueCollectionStageInfo(nThemeId, nCollectId);
                if (aInfo != null)
                {
                    aAntiqueCollectType = AntiqueCollectType.Collect;
                }
                else
                {
                    if (SetAntiuqeItemRedPoint(nThemeId, nCollectId))
                    {
                        aAntiqueCollectType = AntiqueCollectType.CanCollect;
                    }
                    else
                    {
                        aAntiqueCollectType = AntiqueCollectType.UnCollect;
                    }
                }
                

                m_ltAntiqueCollectPanel[i].RefreshCollecState(aAntiqueCollectType);
            }
        }

        /// <summary>
        /// 打开提示
        /// </summary>
        /// <param name="antiqueCollectionData"></param>
        private void OpenAntiqueTips(AntiqueCollectionData antiqueCollectionData)
        {
            if (m_iUiLogic != null && m_aAntiqueCollectThemeInfo != null && m_aAntiqueCollectThemeInfo.Template!=null)
            {
               
                // If the logic returns item info for this theme and collect id, that item's own
                // tip opens; otherwise the generic item tip shows the slot's assigned data, and
                // the name and not-obtained flag are set after opening.
                CAntiqueItemInfo mountInfo = m_iUiLogic.GetCollectAntique(m_aAntiqueCollectThemeInfo.Template.iId, antiqueCollectionData.iId);
                if (mountInfo != null)
                {
                    m_iUiLogic.OpenAntiqueTip(mountInfo, CTools.GetTextByStrID(antiqueCollectionData.antique_name_Id));
                }
                else
                {
                    var aItemTipsLogic = m_iUiLogic.MoudlePlay.ItemLogic.ItemTipsLogic;
                    aItemTipsLogic.OpenWithItemData(antiqueCollectionData.nAssignAntiqueData, null, null, false, true, true, false);
                    aItemTipsLogic.strItemName = CTools.GetTextByStrID(antiqueCollectionData.antique_name_Id);
                    aItemTipsLogic.bShowAntiqueUnObtain = true;
                }
            }
        }

        /// <summary>
        /// 点击收集二次确认
        /// </summary>
        /// <param name="antiqueCollectionData"></param>
        private void CollectSecondSure(AntiqueCollectionData antiqueCollectionData)
        {
            if (m_iUiLogic != null && m_aAntiqueCollectThemeInfo != null && antiqueCollectionData != null)
            {
                // The confirm dialog opens only when the logic returns item info for the collect
                // id and the theme has a template; otherwise the click has no effect.
                CAntiqueItemInfo mountInfo = m_iUiLogic.GetCollecrtAntiqueItemInfo(antiqueCollectionData.iId);
                if (mountInfo != null && m_aAntiqueCollectThemeInfo.Template!=null)
                {
                    m_iUiLogic.OpenCollectSure(mountInfo, antiqueCollectionData.iId, m_aAntiqueCollectThemeInfo.Template.iId);
                }
            }
        }
    }
}
