/*
 * Drives a saintbeast screen made of a fixed set of item panels, a level strip, property rows, a
 * skill block and upgrade cost rows. Init subscribes to the module's power-change and saintbeast
 * events and wires the buttons. ShowFinished sets the level strip's cell factory and sends the
 * base-info request, and the open-refresh handler then picks the first entry and fills the screen.
 * The current selection sits in LogicSaintbeast.CurSaintbeastInfo, which every refresh method and
 * click handler reads. Clicks send upgrade or skill-state messages, result events redraw the
 * affected parts, and Release undoes the subscriptions and frees generated rows.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;
using static RENLABEX.Ui.CommonDesigner;

namespace RENLABEX.Ui
{
    public class UiSaintbeastMainDesigner : NGUIDesignerBase
    {
        #region Main Ui

        /// <summary>
        /// Paired by index with AllSaintbeastInfoList, so several methods stop when the two counts
        /// differ.
        /// </summary>
        [SerializeField]
        [Header("四圣兽列表")]
        public List<UiSaintbeastItemPanel> m_uiSaintbeastItemList;

        /// <summary>
        /// SetRightInfo writes the plain value. RefreshSaintbeastGsValue animates it and uses this
        /// label as the timer owner.
        /// </summary>
        [SerializeField]
        [Header("战力")]
        public UILabel m_uiGSValue;

        [SerializeField]
        [Header("帮助按钮")]
        public GameObject m_uiHelpBtn;

        /// <summary>
        /// Level strip whose cells come from SetUpObj, one cell per entry in the selection's level
        /// resources.
        /// </summary>
        [SerializeField]
        [Header("Top等级列表")]
        public RENLABEXListControl m_uiListControl;
        #endregion

        #region Right Prop
        /// <summary>
        /// Parent for the property rows that SetRightInfo rebuilds.
        /// </summary>
        [SerializeField]
        [Header("右侧属性Table")]
        public UITable m_uiPropTable;
        #endregion

        #region Bottom Skill
        [SerializeField]
        [Header("技能Icon")]
        public RenlabexUISprite m_uiSkillIcon;

        [SerializeField]
        [Header("技能名称")]
        public UILabel m_uiSkillName;

        [SerializeField]
        [Header("技能描述")]
        public UILabel m_uiSkillDesc;

        /// <summary>
        /// Shown only when the skill level is reached and its state is NotUse.
        /// </summary>
        [SerializeField]
        [Header("技能使用按钮")]
        public UIButton m_uiSkillUseBtn;

        /// <summary>
        /// Shown only when the skill level is reached and its state is Use.
        /// </summary>
        [SerializeField]
        [Header("技能取消按钮")]
        public UIButton m_uiSkillCancelBtn;

        /// <summary>
        /// Shown only while the selection's level is below SkillCanUseLevel.
        /// </summary>
        [SerializeField]
        [Header("技能使用条件")]
        public UILabel m_uiSkillUseCondition;
        #endregion

        #region Strengthen Node

        /// <summary>
        /// Visible while the selection is below its MaxLevel and hidden at max level.
        /// </summary>
        [SerializeField]
        [Header("强化节点")]
        public GameObject m_uiStrengthenNode;

        [SerializeField]
        [Header("强化消耗Table")]
        public UITable m_uiConsumeTable;

        /// <summary>
        /// Shown at level 0 only, while the strengthen button covers every higher level below max.
        /// </summary>
        [SerializeField]
        [Header("激活按钮")]
        public UIButton m_uiActivateBtn;

        [SerializeField]
        [Header("强化按钮")]
        public UIButton m_uiStrengthenBtn;

        [SerializeField]
        [Header("已满级")]
        public GameObject m_uiMaxLevelObj;

        #endregion

        /// <summary>
        /// Set only when UiLogic is not null, and Release skips its cleanup when this is null.
        /// </summary>
        private UiSaintbeastMainLogic m_iLogic;

        /// <summary>
        /// Rebuilt from scratch each time SetRightInfo runs.
        /// </summary>
        private List<UiSaintbeastPropItemPanel> m_saintbeastPropList;

        /// <summary>
        /// Cost rows for the next level, also rebuilt in SetRightInfo.
        /// </summary>
        private List<UiCommonSmallItemPanel> m_ltCosts;

        /// <summary>
        /// Reads through m_iLogic, so any use before Init has set it fails.
        /// </summary>
        private CLogicSaintbeast LogicSaintbeast
        {
            get { return m_iLogic.MoudlePlay.LogicSaintbeast; }
        }

        public override void Init()
        {
            base.Init();


            if (UiLogic != null)
            {
                m_iLogic = UiLogic as UiSaintbeastMainLogic;
                // Each subscription here has a matching removal in Release, and without it the
                // module would keep calling this panel after it closes.
                m_iLogic.MoudlePlay.RoleInfo.OnTypeGSChanged += RefreshSaintbeastGsValue;
                m_iLogic.MoudlePlay.LogicSaintbeast.EventSaintbeastOpenRefreshUi += SaintbeastOpenRefreshUi;
                m_iLogic.MoudlePlay.LogicSaintbeast.EventSaintbeastStrengthenResult += SaintbeastStrengthenResult;
                m_iLogic.MoudlePlay.LogicSaintbeast.EventSetSaintbeastSkillStateResult += SetSaintbeastSkillStateResult;
            }

            ToolsForUI.AddClickEvent(m_uiHelpBtn, OnClickHelp);

            ToolsForUI.AddClickEvent(m_uiSkillUseBtn, OnClickSkillUse);

            ToolsForUI.AddClickEvent(m_uiSkillCancelBtn, OnClickSkillCancelBtn);

            // The activate and strengthen buttons share one handler, so both send the same
            // up-level message.
            ToolsForUI.AddClickEvent(m_uiActivateBtn, OnClickActivateAndStrengthen);

            ToolsForUI.AddClickEvent(m_uiStrengthenBtn, OnClickActivateAndStrengthen);

            // Upgrade controls start hidden, and SetRightInfo shows the right one once a selection
            // exists.
            SetObjectVisable(m_uiActivateBtn, false);

            SetObjectVisable(m_uiStrengthenBtn, false);
            
            SetObjectVisable(m_uiMaxLevelObj, false);
            
        }

        private void OnClickActivateAndStrengthen(GameObject go)
        {
            if (LogicSaintbeast.CurSaintbeastInfo != null)
            {
                // When goods are short, a notice shows and no message is sent.
                if (!LogicSaintbeast.CurSaintbeastInfo.CheckUpgradeNeedGoodsIsEnough())
                {
                    m_iLogic.MoudlePlay.ShowNotice(90176219);
                    return;
                }

                // Sends the selected entry's id, and the reply path ends in
                // SaintbeastStrengthenResult.
                m_iLogic.MoudlePlay.LogicSaintbeast.SendCUpLevelSaintbeastMsg2568(LogicSaintbeast.CurSaintbeastInfo.SaintbeastId);
            }
        }

        private void OnClickSkillCancelBtn(GameObject go)
        {
            if (LogicSaintbeast.CurSaintbeastInfo != null)
            {
                // Asks to set the selected skill to NotUse, and the buttons are redrawn in
                // SetSaintbeastSkillStateResult.
                m_iLogic.MoudlePlay.LogicSaintbeast.SendCSetSaintbeastSkillStateMsg2570(LogicSaintbeast.CurSaintbeastInfo.SaintbeastId, E_SaintbeastSkillUseState.NotUse);
            }
        }

        private void OnClickSkillUse(GameObject go)
        {
            if (LogicSaintbeast.CurSaintbeastInfo != null)
            {
                // Asks to set the selected skill to Use, which mirrors the cancel handler.
                m_iLogic.MoudlePlay.LogicSaintbeast.SendCSetSaintbeastSkillStateMsg2570(LogicSaintbeast.CurSaintbeastInfo.SaintbeastId, E_SaintbeastSkillUseState.Use);
            }
        }

        void OnClickHelp(GameObject go)
        {
            m_iLogic.MoudlePlay.UICommonExplainLogic.Open(95000159);
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            if (m_uiListControl != null)
            {
                // Level strip cells come from SetUpObj.
                m_uiListControl.EventSetupObj = SetUpObj;
            }

            if (m_iLogic != null)
            {
                // Only sends the request, and the screen is filled by SaintbeastOpenRefreshUi,
                // which Init subscribed.
                m_iLogic.MoudlePlay.LogicSaintbeast.SendCRequestSaintbeastBaseInfoMsg2567();
            }
        }

        /// <summary>
        /// Redraws the skill buttons for the current selection and the skill-use mark on every item
        /// panel, whatever id is passed in.
        /// </summary>
        private void SetSaintbeastSkillStateResult(int nSaintbeastId)
        {
            if (LogicSaintbeast.CurSaintbeastInfo == null)
            {
                return;
            }

            // Item panels and infos are paired by position, so differing counts stop the update.
            if (m_iLogic.MoudlePlay.LogicSaintbeast.AllSaintbeastInfoList == null || m_iLogic.MoudlePlay.LogicSaintbeast.AllSaintbeastInfoList.Count != m_uiSaintbeastItemList.Count)
            {
                return;
            }

            // With level 3 and SkillCanUseLevel 5 this is false, so both buttons hide and the
            // condition label shows. At level 5 with state Use, only the cancel button shows.
            bool bCanShow = LogicSaintbeast.CurSaintbeastInfo.SaintbeastLevel >= LogicSaintbeast.CurSaintbeastInfo.SaintbeastData.SkillCanUseLevel;
            SetObjectVisable(m_uiSkillUseBtn, bCanShow ? (LogicSaintbeast.CurSaintbeastInfo.SkillUseState == E_SaintbeastSkillUseState.NotUse) : false);

            SetObjectVisable(m_uiSkillCancelBtn, bCanShow ? (LogicSaintbeast.CurSaintbeastInfo.SkillUseState == E_SaintbeastSkillUseState.Use) : false);

            SetObjectVisable(m_uiSkillUseCondition, bCanShow ? false : true);

            if (m_uiSkillUseCondition != null)
            {
                // The tip text is set even while the label is hidden.
                m_uiSkillUseCondition.text = CTools.GetTextByStrID(LogicSaintbeast.CurSaintbeastInfo.SaintbeastData.skillActivationTips);
            }



            if (m_uiSaintbeastItemList != null && m_iLogic.MoudlePlay.LogicSaintbeast.AllSaintbeastInfoList.Count == m_uiSaintbeastItemList.Count)
            {
                for (int i = 0; i < m_uiSaintbeastItemList.Count; i++)
                {
                    UiSaintbeastItemPanel aPanel = m_uiSaintbeastItemList[i];
                    if (aPanel != null)
                    {
                        // Panel i gets info i.
                        aPanel.SetSkillUseStatus(m_iLogic.MoudlePlay.LogicSaintbeast.AllSaintbeastInfoList[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Redraws the right side with effects on, flashes every property row and refreshes the
        /// item panel whose id matches.
        /// </summary>
        private void SaintbeastStrengthenResult(int nSaintbeastId)
        {
            SetRightInfo(true);

            if (m_saintbeastPropList != null)
            {
                for (int i = 0; i < m_saintbeastPropList.Count; i++)
                {
                    m_saintbeastPropList[i].PlayEffect();
                }
            }

            if (m_uiSaintbeastItemList != null && m_iLogic.MoudlePlay.LogicSaintbeast.AllSaintbeastInfoList != null)
            {
                // Find returns null when no panel carries this id, and then no item panel is
                // updated.
                var curPanel = m_uiSaintbeastItemList.Find(p => p.m_aInfo.SaintbeastId == nSaintbeastId);
                if (curPanel != null)
                {
                    curPanel.SetSkillActiveStatus(m_iLogic.MoudlePlay.LogicSaintbeast.AllSaintbeastInfoList.Find(p => p.SaintbeastId == nSaintbeastId));
                }
            }
        }

        private void RefreshSaintbeastGsValue(CRoleInfo.EGSType nType, int nOld, int nNowGsValue)
        {
            // Power changes of any other type are ignored.
            if (nType == CRoleInfo.EGSType.Saint)
            {
                // Stops the running count-up on this label first, so two animations do not both
                // write to it.
                TimeCallBack.StopAllSelf(m_uiGSValue);
                TimeCallBack.DelegateFactorCallBack updateCB = (obj, fFactor) =>
                {
                    if (m_uiGSValue != null)
                    {
                        // From 1000 to 1500 at factor 0.5 the label shows 1250. Mathf.Lerp clamps
                        // the factor to 0..1, and the cast drops fractions.
                        m_uiGSValue.text = ((int)Mathf.Lerp(nOld, nNowGsValue, fFactor)).ToString();
                    }
                };

                // Runs the count-up over one second, keyed to the label so StopAllSelf can cancel
                // it.
                TimeCallBack.BeginForFactorCallBack(m_uiGSValue, 1.0f, updateCB);
            }
        }

        private void SaintbeastOpenRefreshUi()
        {
            // Each time this event fires, the selection resets to the first entry when the list
            // has any.
            if (m_iLogic.MoudlePlay.LogicSaintbeast.AllSaintbeastInfoList != null && m_iLogic.MoudlePlay.LogicSaintbeast.AllSaintbeastInfoList.Count > 0)
            {
                LogicSaintbeast.CurSaintbeastInfo = m_iLogic.MoudlePlay.LogicSaintbeast.AllSaintbeastInfoList[0];
            }

            SetSaintbeastItem();
            SetRightInfo();
        }

        /// <summary>
        /// Sets up each item panel with its info and the click callback, and toggles on the one
        /// holding the current selection.
        /// </summary>
        private void SetSaintbeastItem()
        {
            if (LogicSaintbeast.CurSaintbeastInfo == null || m_uiSaintbeastItemList == null || m_iLogic.MoudlePlay.LogicSaintbeast.AllSaintbeastInfoList.Count != m_uiSaintbeastItemList.Count)
            {
                return;
            }

            for (int i = 0; i < m_uiSaintbeastItemList.Count; i++)
            {
                UiSaintbeastItemPanel aPanel = m_uiSaintbeastItemList[i];

                if (aPanel != null)
                {
                    // The logic object is assigned before Init so the panel's Init can use it.
                    aPanel.UiLogic = UiLogic;
                    aPanel.Init();
                    aPanel.SetUp(m_iLogic.MoudlePlay.LogicSaintbeast.AllSaintbeastInfoList[i], OnClickSaintbeastItem);
                    // This is a reference comparison, so only the very object held as the
                    // selection is toggled.
                    if (m_iLogic.MoudlePlay.LogicSaintbeast.AllSaintbeastInfoList[i] == LogicSaintbeast.CurSaintbeastInfo)
                    {
                        aPanel.SetSelectToggle();
                    }
                }
            }
        }

        private void OnClickSaintbeastItem(CSaintbeastInfo aInfo)
        {
            // Only the right side is redrawn, and the item panels keep their state.
            LogicSaintbeast.CurSaintbeastInfo = aInfo;

            SetRightInfo();
        }

        /// <summary>
        /// Fills the level strip, properties, skill block and upgrade section from the current
        /// selection. bIsStrengthen is true only from the strengthen result and adds the level-cell
        /// and row effects.
        /// </summary>
        private void SetRightInfo(bool bIsStrengthen = false)
        {
            // Runs before the null checks, so the power value updates even with no selection.
            SetLabelText(m_uiGSValue, m_iLogic.MoudlePlay.RoleInfo.GetSelfFightByType(CRoleInfo.EGSType.Saint).ToString());

            if (LogicSaintbeast.CurSaintbeastInfo == null || LogicSaintbeast.CurSaintbeastInfo.SaintbeastData == null || LogicSaintbeast.CurSaintbeastInfo.SaintbeastData.nlevelResources == null)
            {
                return;
            }

            if (m_uiListControl != null)
            {
                m_uiListControl.Release(UiLogic);
                // With 10 level resources and level 3, the strip gets 10 cells and moves to index
                // 3.
                m_uiListControl.RefreshCellCount(LogicSaintbeast.CurSaintbeastInfo.SaintbeastData.nlevelResources.Count);
                m_uiListControl.GotoIndex(LogicSaintbeast.CurSaintbeastInfo.SaintbeastLevel);

                if (bIsStrengthen)
                {
                    // Searches the cells in use for the one at the current level and plays its
                    // effect on the first match.
                    for (int i = 0; i < m_uiListControl.LtUsed.Count; i++)
                    {
                        UiSaintbeastLevelItemPanel comp = m_uiListControl.LtUsed[i].GetComponent<UiSaintbeastLevelItemPanel>();
                        if (comp != null && comp.Level == LogicSaintbeast.CurSaintbeastInfo.SaintbeastLevel)
                        {
                            comp.PlayEffect();
                            break;
                        }
                    }
                }
            }

            var curPropList = LogicSaintbeast.CurSaintbeastInfo.SaintbeastData.UpgradeProp(LogicSaintbeast.CurSaintbeastInfo.SaintbeastLevel);

            // Next-level properties are shown beside the current ones, and each row decides
            // whether to show them.
            var nextPropList = LogicSaintbeast.CurSaintbeastInfo.SaintbeastData.UpgradeProp(LogicSaintbeast.CurSaintbeastInfo.SaintbeastLevel + 1);

            if (m_uiPropTable != null && curPropList != null)
            {
                ToolsForUI.ClearPanelList(ref m_saintbeastPropList, m_iLogic);

                ToolsForUI.AddPanelList(ref m_saintbeastPropList, m_iLogic, curPropList.Count,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaWindow/SaintBeast_PropItem.prefab",
                    m_uiPropTable.transform, (item, idx) =>
                    {
                        item.UiLogic = m_iLogic;
                        item.Init();

                        // Passes null when there is no next list or no entry at this index, and
                        // the row then hides its next value.
                        item.SetData(curPropList[idx], nextPropList != null && nextPropList[idx] != null ? nextPropList[idx] : null);
                    });


                m_uiPropTable.Reposition();
            }

            if (LogicSaintbeast.CurSaintbeastInfo.SkillData != null)
            {
                SetIcon(m_uiSkillIcon, LogicSaintbeast.CurSaintbeastInfo.SkillData.icon);

                if (m_uiSkillName != null)
                {
                    m_uiSkillName.text = LogicSaintbeast.CurSaintbeastInfo.SkillData.namei18nByLanguage;
                }
            }
            else
            {
                // Without skill data the icon gets 0 and the name is cleared.
                SetIcon(m_uiSkillIcon, 0);

                if (m_uiSkillName != null)
                {
                    m_uiSkillName.text = string.Empty;
                }
            }

            // Same unlock rule as in SetSaintbeastSkillStateResult, and it greys the icon while
            // locked.
            bool bCanShow = LogicSaintbeast.CurSaintbeastInfo.SaintbeastLevel >= LogicSaintbeast.CurSaintbeastInfo.SaintbeastData.SkillCanUseLevel;

            if (m_uiSkillIcon != null)
            {
                m_uiSkillIcon.gray = !bCanShow;
            }

            if (m_uiSkillDesc != null)
            {
                m_uiSkillDesc.text = LogicSaintbeast.CurSaintbeastInfo.GetSkillDesc();
            }

            SetObjectVisable(m_uiSkillUseBtn, bCanShow ? (LogicSaintbeast.CurSaintbeastInfo.SkillUseState == E_SaintbeastSkillUseState.NotUse) : false);

            SetObjectVisable(m_uiSkillCancelBtn, bCanShow ? (LogicSaintbeast.CurSaintbeastInfo.SkillUseState == E_SaintbeastSkillUseState.Use) : false);

            SetObjectVisable(m_uiSkillUseCondition, bCanShow ? false : true);

            if (m_uiSkillUseCondition != null)
            {
                m_uiSkillUseCondition.text = CTools.GetTextByStrID(LogicSaintbeast.CurSaintbeastInfo.SaintbeastData.skillActivationTips);
            }

            // With MaxLevel 10, level 0 shows activate, level 4 shows strengthen, and level 10
            // takes the else branch with the max-level marker.
            if (LogicSaintbeast.CurSaintbeastInfo.SaintbeastLevel < LogicSaintbeast.CurSaintbeastInfo.SaintbeastData.MaxLevel)
            {
                SetObjectVisable(m_uiStrengthenNode, true);

                SetObjectVisable(m_uiActivateBtn, LogicSaintbeast.CurSaintbeastInfo.SaintbeastLevel == 0);
                SetObjectVisable(m_uiStrengthenBtn, LogicSaintbeast.CurSaintbeastInfo.SaintbeastLevel == 0 ? false : true);

                SetObjectVisable(m_uiMaxLevelObj, false);

                // Costs are those for reaching the next level.
                List<IdAndIntValue> consumeList = LogicSaintbeast.CurSaintbeastInfo.SaintbeastData.UpgradeConsume(LogicSaintbeast.CurSaintbeastInfo.SaintbeastLevel + 1);

                if (m_uiConsumeTable != null && consumeList != null && consumeList.Count > 0)
                {
                    ToolsForUI.ClearPanelList(ref m_ltCosts, m_iLogic);

                    ToolsForUI.AddPanelList(ref m_ltCosts, m_iLogic, consumeList.Count,
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab",
                        m_uiConsumeTable.transform, (item, idx) =>
                        {
                            item.UiLogic = UiLogic;
                            item.Init();

                            item.AddClickEvent(CGameMaster.Instance.MoudlePlay,UiLogic);

                            ItemBaseData data;
                            // An id missing from the item table leaves that row without item data.
                            if (ItemBaseData.Dict.TryGetValue(consumeList[idx].nID, out data))
                            {
                                item.SetItemData(data, consumeList[idx].nValue);
                            }
                        });

                    m_uiConsumeTable.Reposition();
                }
            }
            else
            {
                SetObjectVisable(m_uiStrengthenNode, false);

                SetObjectVisable(m_uiActivateBtn, false);
                SetObjectVisable(m_uiStrengthenBtn, false);
                
                SetObjectVisable(m_uiMaxLevelObj, true);
            }
        }

        /// <summary>
        /// Reuses a queued cell when there is one and otherwise loads the prefab under the list
        /// control. It then fills the cell with level resource nIndex of the current selection.
        /// </summary>
        private GameObject SetUpObj(int nIndex)
        {
            GameObject splashObj = null;

            if (m_uiListControl != null && m_uiListControl.CellQueue.Count > 0) {
				splashObj = m_uiListControl.CellQueue.Dequeue();
			}

			if (splashObj == null) {
				splashObj = UiLogic.AddPanelWithPathAndLoacalData(
                "Assets/Source_UI/UISource/Source_Prefab/package_ui_BaGuaWindow/SaintBeast_LevelItem.prefab", m_uiListControl.transform);
			}

            if (splashObj != null)
            {
                UiSaintbeastLevelItemPanel aPanel = splashObj.GetComponent<UiSaintbeastLevelItemPanel>();

                aPanel.UiLogic = UiLogic;

                aPanel.Init();

                // nIndex must be within nlevelResources, whose count set the cell count.
                aPanel.SetUp(LogicSaintbeast.CurSaintbeastInfo.SaintbeastData.nlevelResources[nIndex]);
            }
            return splashObj;
        }

        public override void Release()
        {
            if (m_iLogic != null)
            {
                // Mirrors the subscriptions made in Init.
                m_iLogic.MoudlePlay.RoleInfo.OnTypeGSChanged -= RefreshSaintbeastGsValue;
                m_iLogic.MoudlePlay.LogicSaintbeast.EventSaintbeastOpenRefreshUi -= SaintbeastOpenRefreshUi;
                m_iLogic.MoudlePlay.LogicSaintbeast.EventSaintbeastStrengthenResult -= SaintbeastStrengthenResult;
                m_iLogic.MoudlePlay.LogicSaintbeast.EventSetSaintbeastSkillStateResult -= SetSaintbeastSkillStateResult;

                ToolsForUI.ClearPanelList(ref m_saintbeastPropList, m_iLogic);

                ToolsForUI.ClearPanelList(ref m_ltCosts, m_iLogic);

                if (m_uiSaintbeastItemList != null)
                {
                    for (int i = 0; i < m_uiSaintbeastItemList.Count; i++)
                    {
                        UiSaintbeastItemPanel aPanel = m_uiSaintbeastItemList[i];
                        if (aPanel != null)
                        {
                            // Releases item panels that SetSaintbeastItem had initialized.
                            aPanel.Release();
                        }
                    }
                }
            }

            base.Release();
        }
    }
}
