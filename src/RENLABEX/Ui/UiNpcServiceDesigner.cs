/*
 * Builds the NPC interaction dialog at Init. It clears rows left from before, creates one row per
 * quest from the logic, then appends service rows filtered by friend, dragon-team and level rules,
 * and shows the row root only when a row exists. With no rows it shows the NPC's name, talk text
 * and a 3D talk model instead. With rows, a pending antique-sale or union path-end flag is used up
 * to click the matching service row automatically. The background height is then sized from the
 * row count and capped, and Release tears down the rows, the model and the visibility subscription
 * before the base release.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    //npc服务
    public class UiNpcServiceDesigner : NGUIDesignerBase
    {
        public Transform m_trsModelHook = null;

        public UILabel m_uiLabelName = null;

        public UILabel m_uiLabelContent = null;

        public GameObject m_objBGCollider = null;

        public GameObject m_objTaskAndServiceRoot = null;

        public UITable m_uiTableTaskAndService = null;

        public UIProgressBar m_uiProgressBarTaskAndService = null;

        public UIScrollView m_uiScrollView = null;

        public Transform m_trsScrollViewParent = null;

        public Transform m_trsBottomAnchor = null;

        public UISprite m_uiSpriteBg = null;

        public UIWidget m_uiWidgetTitle = null;

        [SerializeField]
        [TooltipAttribute("npc随机信息root")]
        private Transform m_traNpcRandomRoot = null;

        [SerializeField]
        [TooltipAttribute("背景")]
        private UITexture m_uiquanBG;

        /// <summary>
        /// Height cap that ResetScrollViewSize applies to the scroll area, separate from the 320
        /// background cap below.
        /// </summary>
        public int m_nMaxHeight = 360;
        private int m_nBaseHeight = 75;  // 单个页签高度
        private int nMaxHeight = 320; //滑动条大小

        private UiNpcServiceLogic m_aUiLogic = null;
        List<UiTaskPanel> m_ltTaskPanels = null;
        /// <summary>
        /// Holds only the most recently created service row; every service row is also kept in
        /// m_ltTaskPanels.
        /// </summary>
        private UiTaskPanel  m_aMakeFriendPanel = null;

        /// <summary>
        /// Talk model shown when the dialog has no rows; its visibility follows the logic's
        /// EventChangeVisible.
        /// </summary>
        CSpriteModel m_aSpriteModel = null;

        public override void Init()
        {
            base.Init();

            if (m_objBGCollider != null)
            {
                // A click on the background cancels the dialog through the logic.
                ToolsForUI.AddClickEvent(m_objBGCollider, OnClickBg);
            }

            m_aUiLogic = base.UiLogic as UiNpcServiceLogic;
            // Subscribed here and removed in Release, so each Init has to be matched by a Release,
            // or the handler is attached twice.
            m_aUiLogic.EventChangeVisible += OnChangeVisible;


            // The height restarts at zero because it is added up below from the quest and service
            // counts.
            m_uiSpriteBg.height = 0;

            if (m_traNpcRandomRoot != null)
            {
                m_traNpcRandomRoot.gameObject.SetActive(false);
            }

            //先清除上个界面信息
            ToolsForUI.ClearPanelList(ref m_ltTaskPanels, base.UiLogic, OnReleaseOne);


            // True when at least one quest row is about to be built; combined later with the
            // result for service rows.
            bool bFlag = m_aUiLogic.Tasks != null && m_aUiLogic.Tasks.Count > 0;


            if (m_aUiLogic.Tasks != null && m_aUiLogic.Tasks.Count > 0)
            {
                if (m_uiTableTaskAndService != null)
                {
                    // Each quest row is loaded from the prefab under the table and filled by
                    // OnSetupOne with the quest at its index.
                    ToolsForUI.AddPanelList(ref m_ltTaskPanels, base.UiLogic, m_aUiLogic.Tasks.Count,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskDialogue/TaskOptionWindow_OptionListModel.prefab",
                     m_uiTableTaskAndService.transform, OnSetupOne);

                    //计算背景大小
                    m_uiSpriteBg.height += m_nBaseHeight * m_aUiLogic.Tasks.Count;
                }
            }

            // Service rows are considered only when the logic has NPC data.
            if (m_aUiLogic != null && m_aUiLogic.NpcData != null)
            {
                // CreateMakeFriendItem is called before bFlag is read, so the service rows are
                // created even when quests already exist. It runs after the quest rows are built
                // and adds its rows after them, as building the quest rows would replace earlier rows.
                bFlag = CreateMakeFriendItem() || bFlag;
            }

            if (m_objTaskAndServiceRoot != null)
            {
                // The row root stays hidden when neither quest nor service rows were created.
                m_objTaskAndServiceRoot.SetActive(bFlag);
            }

            // An empty row list means a plain talk, so the NPC info and model are shown instead of
            // options.
            if (m_ltTaskPanels == null || m_ltTaskPanels.Count == 0)
            {
                this.SetNpcInfo();
            }
            else
            {
                if (m_aUiLogic != null)
                {
                    bool bIs = m_aUiLogic.MoudlePlay.LogicAntique.IsSellAntique;
                    if (bIs)
                    {
                        // The antique-sale flag is cleared before the search, so it is used up
                        // even when no row has the BuyGoWhereNpc type.
                        m_aUiLogic.MoudlePlay.LogicAntique.IsSellAntique = !bIs;

                        for (int i = 0; i < m_ltTaskPanels.Count; ++i)
                        {
                            if (m_ltTaskPanels[i].NpcService != null &&
                            m_ltTaskPanels[i].NpcService.TemplateData != null &&
                            m_ltTaskPanels[i].NpcService.TemplateData.nType == NpcServiceType.BuyGoWhereNpc)
                            {
                                m_ltTaskPanels[i].OnClickTask();
                                // Returning right after the automatic click skips the table layout
                                // and background sizing below.
                                return;

                            }
                        }

                    }

                    // Checked only when the antique flag was unset or found no matching row; this
                    // flag is also cleared before its search.
                    bool bIsFindPathEndInUnion = m_aUiLogic.MoudlePlay.LogicUnion.IsFindPathEndInUnion;
                    if (bIsFindPathEndInUnion && m_ltTaskPanels != null)
                    {
                        m_aUiLogic.MoudlePlay.LogicUnion.IsFindPathEndInUnion = !bIsFindPathEndInUnion;

                        for (int i = 0; i < m_ltTaskPanels.Count; ++i)
                        {
                            if (m_ltTaskPanels[i].NpcService != null &&
                            m_ltTaskPanels[i].NpcService.TemplateData!= null &&
                            (m_ltTaskPanels[i].NpcService.TemplateData.nType == NpcServiceType.FindWhichNpc ||
                            m_ltTaskPanels[i].NpcService.TemplateData.nType == NpcServiceType.FindWhichNpcAfterBattle))
                            {
                                m_ltTaskPanels[i].OnClickTask();
                                return;

                            }
                        }

                    }
                }
            }

            if (m_uiTableTaskAndService != null)
            {
                m_uiTableTaskAndService.Reposition();
            }

            if (m_uiScrollView != null)
            {
                m_uiScrollView.ResetPosition();
            }

            if (m_uiSpriteBg != null && m_ltTaskPanels != null)
            {
                // This replaces the height added up earlier: at 75 per row with a 320 cap, 4 rows
                // give 300, while 5 rows (375) are clamped to 320 and the progress bar is reset to
                // 0.
                if (m_nBaseHeight * m_ltTaskPanels.Count > nMaxHeight)
                {
                    m_uiSpriteBg.height = nMaxHeight;

                    if (m_uiProgressBarTaskAndService != null)
                    {
                        m_uiProgressBarTaskAndService.value = 0;
                    }
                }
                else
                {
                    m_uiSpriteBg.height = m_nBaseHeight * m_ltTaskPanels.Count;
                }
            }

        }

        private void SetNpcInfo()
        {
            if (m_traNpcRandomRoot != null)
            {
                m_traNpcRandomRoot.gameObject.SetActive(true);
            }

            // Expects NpcData to be set, since the name and model data are read from it directly.
            if (m_uiLabelName != null && m_aUiLogic.NpcData.name != null)
            {
                m_uiLabelName.text = CTools.GetTextByTxtData(m_aUiLogic.NpcData.name);
            }

            if (m_uiLabelContent != null && m_aUiLogic.Content != null)
            {
                m_uiLabelContent.text = m_aUiLogic.Content.Txt;
            }

            if (m_aSpriteModel != null)
            {
                // A model left from an earlier call is destroyed before a new one is created.
                m_aSpriteModel.Destroy();
            }

            if (m_aUiLogic.NpcData.mod_talk != null)
            {
                m_aSpriteModel = new CSpriteModel(null);
                // The finish handler is attached before Create so the stand animation starts once
                // loading completes.
                m_aSpriteModel.EventOnModelFinish += OnModelFinish;
                m_aSpriteModel.ResourceTag = ResourceManager.E_ResourceTag.UiModel;
                m_aSpriteModel.Create("6666", m_aUiLogic.NpcData.mod_talk, true, 0);
                if (m_aSpriteModel != null)
                {
                    // The model is attached to m_trsModelHook through the UI manager.
                    BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aSpriteModel, m_trsModelHook, true);
                }
            }
        }

        private void OnChangeVisible(bool bVisible)
        {
            if (m_aSpriteModel != null)
            {
                // Keeps the model in step with the dialog when the logic hides or shows it.
                m_aSpriteModel.ChangeVisible(bVisible);
            }
        }

        private void ResetScrollViewSize()
        {
            Bounds aBounds =  NGUIMath.CalculateRelativeWidgetBounds(m_uiTableTaskAndService.transform);
            float fHeight = aBounds.size.y;
            if (m_ltTaskPanels != null && m_ltTaskPanels.Count > 0)
            {
                // The height is the table's widget bounds plus one padding gap per row and one
                // more: bounds 300, padding 5 and 4 rows give 300 + 5 × 5 = 325.
                fHeight = aBounds.size.y + Mathf.Abs(m_uiTableTaskAndService.padding.y)*(m_ltTaskPanels.Count + 1) ;
            }

            // Above m_nMaxHeight (360) the height is capped and the scroll view is enabled so the
            // rest can be scrolled.
            if (fHeight > m_nMaxHeight)
            {
                fHeight = m_nMaxHeight;
                m_uiScrollView.enabled = true;
            }

            if (m_uiScrollView != null)
            {
	            m_uiScrollView.transform.localPosition = Vector3.zero;
            }
            

            if (m_trsScrollViewParent != null)
            {
                // The scroll area's parent is placed half the computed height above the bottom
                // anchor.
                m_trsScrollViewParent.localPosition = m_trsBottomAnchor.localPosition + new Vector3(0, fHeight / 2);
            }

            if (m_uiWidgetTitle != null)
            {
                // The title is re-anchored after the move so it follows the new layout.
                m_uiWidgetTitle.ResetAndUpdateAnchors();
            }
            
            
        }

        private void OnModelFinish()
        {
            if (m_aSpriteModel != null)
            {
                // Plays the stand02 clip once the talk model has loaded.
                m_aSpriteModel.AnimatorPlay("stand02", 1.0f);
            }


        }

        private void OnClickBg(GameObject go)
        {
            m_aUiLogic.Cancel();
        }

        public override void Release()
        {
            // Only the last service row is tracked here; ClearPanelList below releases the rest
            // together with the quest rows.
            if (m_aMakeFriendPanel != null)
            {
                UiLogic.RemovePanel(m_aMakeFriendPanel.gameObject);
                m_aMakeFriendPanel = null;
            }

            if (m_aSpriteModel != null)
            {
                m_aSpriteModel.Destroy();
                m_aSpriteModel = null;
            }

            ToolsForUI.ClearPanelList(ref m_ltTaskPanels, base.UiLogic, OnReleaseOne);

            if (m_aUiLogic != null)
            {
                // Unsubscribing before base.Release removes the logic's reference to this
                // designer's handler.
                m_aUiLogic.EventChangeVisible -= OnChangeVisible;
                m_aUiLogic = null;
            }

            base.Release();
        }

        private void OnSetupOne(UiTaskPanel aPanel, int nIndex)
        {
            if (aPanel == null)
                return;
            // UiLogic is assigned before Init and the task is set after it; a zero local position
            // leaves placement to the table's Reposition.
            aPanel.UiLogic = UiLogic;
            aPanel.Init();
            aPanel.Setup(m_aUiLogic.Tasks[nIndex]);
            aPanel.gameObject.transform.localPosition = Vector3.zero;
        }

        private void OnReleaseOne(UiTaskPanel aPanel, int nIndex)
        {
            aPanel.Release();
        }

        private bool CreateMakeFriendItem()
        {
            // The list is created on demand so service rows can be appended even when no quest
            // rows were built.
            if (m_ltTaskPanels == null)
            {
                m_ltTaskPanels = new List<UiTaskPanel>();
            }

            bool bIsMake = false;
            if (m_aUiLogic.NpcServiceList != null)
            {
                GameObject aItem = null;
                for (int i = 0; i < m_aUiLogic.NpcServiceList.Count; ++i)
                {
                    // MakeFriend services pass only when IsCanMakeFriend is true; every other type
                    // passes this test.
                    if (m_aUiLogic.NpcServiceList[i].TemplateData.nType != NpcServiceType.MakeFriend || IsCanMakeFriend())
                    {
                        //屏蔽龙无上用到的
                        if (m_aUiLogic.NpcServiceList[i].TemplateData.nType == NpcServiceType.DragonPioneer)
                        {
                            // DragonPioneer services are skipped unless the player has a dragon
                            // team.
                            if (!m_aUiLogic.MoudlePlay.DragonLogic.HaveDragonTeam)
                            {
                                continue;
                            }
                            
                        }

                        //判断等级限制
                        if (!IsFillLevel(m_aUiLogic.NpcServiceList[i].NpcServeiceID))
                        {
                            continue;
                        }
                        
                        // Each accepted service gets its own row from the same prefab as the quest
                        // rows, parented to the table.
                        aItem = UiLogic.AddPanelWithPathAndLoacalData(
                                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_TaskDialogue/TaskOptionWindow_OptionListModel.prefab",
                                    m_uiTableTaskAndService.transform);
                        if (aItem != null)
                        {
                            m_aMakeFriendPanel = aItem.GetComponent<UiTaskPanel>();
                            if (m_aMakeFriendPanel != null)
                            {
                                m_aMakeFriendPanel.UiLogic = UiLogic;
                                m_aMakeFriendPanel.Init();
                                m_aMakeFriendPanel.InitNpcService(m_aUiLogic.NpcServiceList[i]);
                                m_ltTaskPanels.Add(m_aMakeFriendPanel);
                                bIsMake = true;
                            }
                        }
                    }
                }

                //计算背景大小
                m_uiSpriteBg.height += 72 * m_aUiLogic.NpcServiceList.Count;
            }
            // Both layout calls run even when the service list is null.
            m_uiTableTaskAndService.Reposition();
            m_uiScrollView.ResetPosition();

            // True only if at least one service row was created and added.
            return bIsMake;
        }

        private bool IsCanMakeFriend()
        {
            bool bFlag = false;
            // Friend-making needs the NPC flagged client_or_not and not yet in the player's
            // contacts.
            if (m_aUiLogic.NpcData != null && m_aUiLogic.NpcData.client_or_not)
            {
                if (!m_aUiLogic.MoudlePlay.LogicDelegation.IsInContacts(m_aUiLogic.NpcData.iId))
                {
                    bFlag = true;
                }
            }

            return bFlag;
        }

        private bool IsFillLevel(int nServiceId)
        {
            if (m_aUiLogic != null)
            {
                // Without a logic object every service fails the level check.
                return m_aUiLogic.IsFillLevel(nServiceId);    
            }

            return false;
        }
    }
}
