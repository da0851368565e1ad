/*
 * Runs the field boss window. When it is shown, it reads the boss list from LogicFieldBoss, picks
 * a starting boss, stores it as SelectedBoss, and fills a recycled scrolling list whose cells
 * OnSetupCell builds. When LogicFieldBoss raises EventUpDataSelectedID, UpDataSelectedID calls
 * SetDownItem to fill the lower area for SelectedBoss (rewards, name, intro, the level gate on the
 * go-to button, the respawn countdown and a 3D model) and then refreshes the list. Update keeps
 * the countdown text current while the shown boss has zero blood. The back and go-to buttons both
 * destroy the model and close the window, and go-to first starts pathfinding to the boss.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using UnityEngine;
using message;

namespace RENLABEX.Ui
{
    public class UiFieldBossDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header ("左侧列表挂点")]
        private RENLABEXListControl m_uiBossList = null;
        [SerializeField]
        [Header("3D模型挂点")]
        private GameObject m_ui3dModelAttach = null;
        [SerializeField]
        [Header("说明按钮挂点")]
        private GameObject m_uiDescriptionButton = null;
        [SerializeField]
        [Header("前往按钮")]
        private GameObject m_uiGoToButton = null;
        [SerializeField]
        [Header("boss描述")]
        private UILabel m_uiBossDescription = null;
        [SerializeField]
        [Header("boss名字")]
        private UILabel m_uiBossName = null;
        [SerializeField]
        [Header ("参与奖励挂点")]
        private UITable m_uiParticipateTable = null;
        [SerializeField]
        [Header ("上轮战况按钮")]
        private GameObject m_uiKOButton = null;
        [SerializeField]
        [Header ("上轮战况挂点")]
        private GameObject m_uiKOMenuPoint = null;
        [SerializeField]
        [Header ("返回按钮")]
        private GameObject m_uiBack      = null;
        [SerializeField]
        [Header ("倒计时")]
        private UILabel m_uiCountdown      = null;
        [SerializeField]
        [Header("倒计时隐藏挂点")]
        private GameObject m_uiCountdownRoot      = null;
        [SerializeField]
        [Tooltip("前往按钮说明")]
        private UILabel GotoBossDescription = null;
        
        /// <summary>
        /// Boss currently shown in the lower area. SetDownItem compares the incoming boss against
        /// it so the 3D model is rebuilt only when the boss changes, and Release clears it so the
        /// next show rebuilds the model.
        /// </summary>
        private BossData m_aBossData;
        private List<BossData> m_arrBossData;
        /// <summary>
        /// Reward panels created by AddPanel. SetDownItem removes and clears all of them before
        /// adding the rewards of the new boss, so rewards never pile up across selections.
        /// </summary>
        private List<UinonBossRewardItemPanel> m_arrItemCommonPanel = new List<UinonBossRewardItemPanel>();

        /// <summary>
        /// 3D model owned by this window. Each path that drops it (go-to, back, a boss change,
        /// Release) calls Destroy before nulling it.
        /// </summary>
        private CSpriteModel m_aSpriteModel = null;
        private UiFieldBossLogic m_aFieldBossLogic;

        public override void Init()
        {
            base.Init();
            // The hard cast assumes UiLogic is a UiFieldBossLogic; any other logic type throws
            // InvalidCastException here.
            m_aFieldBossLogic = (UiFieldBossLogic)this.UiLogic;
            // Removing the handler before adding it keeps a single subscription even if Init runs
            // more than once on the same instance.
            m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.EventUpDataSelectedID -= UpDataSelectedID;
            m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.EventUpDataSelectedID += UpDataSelectedID;
            
            if (m_uiGoToButton != null)
            {
                UIEventListener.Get(m_uiGoToButton).onClick = GoToButton;
            }

            if (m_uiDescriptionButton != null)
            {
                UIEventListener.Get(m_uiDescriptionButton).onClick = DescriptionButton;
            }

            if (m_uiKOButton != null)
            {
                UIEventListener.Get(m_uiKOButton).onClick = KOButton;
            }
        }

        /// <summary>
        /// Loads the last-round panel under m_uiKOMenuPoint, resets its scale and position so it
        /// sits on the anchor, and passes it the shown boss. It does nothing until SetDownItem has
        /// set m_aBossData.
        /// </summary>
        private void KOButton(GameObject go)
        {
            if (m_aBossData != null && m_uiKOMenuPoint != null)
            {
                GameObject tempObj = m_aFieldBossLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_GuMuXiongXieWindow/GuMuXiongXieWindow_Tips.prefab", m_uiKOMenuPoint.transform);
                if (tempObj != null)
                {
                    tempObj.transform.localScale    = Vector3.one;
                    tempObj.transform.localPosition = Vector3.zero;
                    UiFieldBossKOPanel uiFieldBossKOPanel = tempObj.GetComponent<UiFieldBossKOPanel>();
                    if (uiFieldBossKOPanel != null)
                    {
                        uiFieldBossKOPanel.SetData(m_aBossData);
                    }
                }
            }
        }

        private void DescriptionButton(GameObject go)
        {
            m_aFieldBossLogic.MoudlePlay.UICommonExplainLogic.Open(95000043);
        }

        /// <summary>
        /// Reads the scene and coordinate from SelectedBoss, so SelectedBoss must already be set
        /// (ShowFinished does this when the list is non-empty). The model is destroyed first
        /// because Close does not go through ClickBack.
        /// </summary>
        private void GoToButton(GameObject go)
        {
            if (m_aSpriteModel != null)
            {
                m_aSpriteModel.Destroy();
                m_aSpriteModel = null;
            }

            if (m_aFieldBossLogic != null)
            {
                Vector3 tempVector3 = m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.SelectedBoss.aFieldBossData.vt3boss_coord;
                CSPFindPath cspFindPath = new CSPFindPath(m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.SelectedBoss.aFieldBossData.boss_scene,
                                                            E_FindPathLevel.eFPL_Level2,
                                                            tempVector3);
                // m_nVLineID is set before ApplyControl, so the find-path control starts with this
                // value already in place.
                m_aFieldBossLogic.MoudlePlay.m_nVLineID =1;
                m_aFieldBossLogic.MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, cspFindPath);
                m_aFieldBossLogic.Close();
            }
        }
        /// <summary>
        /// Index of the starting boss. It is written only in ShowFinished, and OnSetupCell marks
        /// the cell at this index as selected.
        /// </summary>
        int aBossDataindex;
        public override void ShowFinished()
        {
            base.ShowFinished();
            m_uiBossList.EventSetupObj = OnSetupCell;
            m_arrBossData = m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.arrBossData;
            if (m_arrBossData == null)
            {
                return;
            }
            aBossDataindex = 0;
            // If the window was opened for a specific boss id, the first boss with that ID is
            // chosen. When no boss matches, the index stays 0.
            if (m_aFieldBossLogic.OpenedShowBossId != 0)
            {
                for (int i = 0; i < m_arrBossData.Count; i++)
                {
                    if (m_arrBossData[i].ID == m_aFieldBossLogic.OpenedShowBossId)
                    {
                        aBossDataindex = i;
                        break;
                    }
                }
            }
            else
            {
                // Without a requested id, the loop keeps the last boss in list order whose level
                // requirement is met by role level plus peak level. If no boss qualifies, the
                // index stays 0.
                for (int i = 0; i < m_arrBossData.Count; i++)
                {
                    int roleLevelLimit =0;
                    // The requirement is bossLevel*2 up to boss level 30, then 60 plus 7 per level
                    // above 30. For example, boss level 25 needs 50 and boss level 40 needs
                    // 60+10*7=130, so a role with 100+20 qualifies for the first but not the
                    // second.
                    if (m_arrBossData[i].aFieldBossData.bossMonster.nLevel <= 30)
                    {
                            roleLevelLimit =m_arrBossData[i].aFieldBossData.bossMonster.nLevel*2;
                            
                    }else
                    {
                            roleLevelLimit =60+(m_arrBossData[i].aFieldBossData.bossMonster.nLevel-30)*7;
                    }

                    if(roleLevelLimit <= m_aFieldBossLogic.MoudlePlay.RoleInfo.RoleLevel + m_aFieldBossLogic.MoudlePlay.RoleInfo.RolePeakLevel )
                    {
                        aBossDataindex=i;
                    }
                }
            }

            // On an empty list SelectedBoss is left unchanged, and the list below is refreshed to
            // zero cells. Otherwise aBossDataindex is always below Count, so the lookup is in
            // range.
            if (m_arrBossData.Count > 0)
            {                
                m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.SelectedBoss = m_arrBossData[aBossDataindex];
            }
                // The list is known to be non-null here.
                if (m_arrBossData == null)
                {
                    return;
                }

                if (m_uiBossList != null)
                {
                    m_uiBossList.RefreshCellCount(m_arrBossData.Count);
                    m_uiBossList.GotoIndex(aBossDataindex);
                }

                // The back handler is assigned only when the list is non-null, because the method
                // returns early before this line when it is null.
                UIEventListener.Get(m_uiBack).onClick = ClickBack;
        }

        /// <summary>
        /// The lower area is filled first, and then the list is refreshed so the cells redraw
        /// against the current data.
        /// </summary>
        private void UpDataSelectedID()
        {
            SetDownItem(m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.SelectedBoss);
            ShowFinishedData();
        }
        private void ClickBack(GameObject go)
        {
            if (m_aSpriteModel != null)
            {
                m_aSpriteModel.Destroy();
                m_aSpriteModel = null;
            }

            if (m_aFieldBossLogic != null)
            {
                m_aFieldBossLogic.Close();
            }
        }
        /// <summary>
        /// Builds the cell for nIndex. It takes a queued cell from the list when one is available,
        /// and otherwise loads the cell prefab under the list. A cell without a UiFieldBossPanel is
        /// removed and null is returned. A reused cell is re-initialised and given its boss
        /// together with a selected flag for aBossDataindex.
        /// </summary>
        private GameObject OnSetupCell(int nIndex)
        {
            GameObject cellObj = null;
            if (m_uiBossList != null && m_uiBossList.CellQueue.Count > 0)
            {
                cellObj = m_uiBossList.CellQueue.Dequeue();
            }
            if (cellObj == null)
            {
                cellObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_GuMuXiongXieWindow/GuMuXiongXieWindow_GuMuModel.prefab", m_uiBossList.transform);
            }

            if (cellObj != null)
            {
                UiFieldBossPanel uiFieldBossPanel = cellObj.GetComponent<UiFieldBossPanel>();
                if (uiFieldBossPanel == null)
                {
                    this.UiLogic.RemovePanel(cellObj);
                    return null;
                }
                uiFieldBossPanel.UiLogic = this.UiLogic;
                uiFieldBossPanel.Init();
                uiFieldBossPanel.SetData(m_arrBossData[nIndex],nIndex == aBossDataindex);
            }
            return cellObj;
        }

        /// <summary>
        /// Re-reads the boss list and refreshes the existing cells without changing the cell count.
        /// </summary>
        private void ShowFinishedData()
        {

            m_arrBossData = m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.arrBossData;
            if (m_arrBossData == null)
            {
                return;
            }
            if (m_uiBossList != null)
            {
                m_uiBossList.Refresh();
            }

        }

        public void SetDownItem(BossData aBossData)
        {
            // If the boss, its field data or its reward list is null, the method returns and the
            // previous display stays as it was.
            if (aBossData == null || aBossData.aFieldBossData == null ||aBossData.aFieldBossData.award_show == null)
            {
                return;
            }

            if (m_arrItemCommonPanel == null)
            {
                m_arrItemCommonPanel = new List<UinonBossRewardItemPanel>();
            }

            for (int k =0; k < m_arrItemCommonPanel.Count;k++)
            {
                m_aFieldBossLogic.RemovePanel(m_arrItemCommonPanel[k].gameObject);
            }
            m_arrItemCommonPanel.Clear();

            // Shows at most six rewards. For example, 8 entries give 6 panels and 3 entries give
            // 3.
            int tempI = aBossData.aFieldBossData.award_show.Length; 
            if (tempI >= 6)
            {
                tempI = 6;
            }
            for (int i = 0; i < tempI; i++)
            {
                if (m_uiParticipateTable != null)
                {
                    AddPanel(m_uiParticipateTable, aBossData.aFieldBossData.award_show[i].itemBase,aBossData.aFieldBossData.award_show[i].index);
                }
            }
           
            MonsterData tempMonsterData = aBossData.aFieldBossData.bossMonster;
            if (tempMonsterData != null)
            {
                // With diff = monster level - fieldboss_level, the boss is locked when diff is
                // above the server level. The hint then uses diff*2 up to 30 and (diff-30)*7 above
                // that; for example, diff 40 gives 70 and diff 20 gives 40. While locked, both the
                // go-to button and the countdown are hidden.
                if ((tempMonsterData.nLevel - GameConfigData.Get().fieldboss_level) > m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.m_SeverLevel) 
                {
                    string tempLevel = string.Empty;
                    if ((tempMonsterData.nLevel - GameConfigData.Get().fieldboss_level) <= 30)
                    {
                        tempLevel = CTools.GetTextByStrID(90098421, new[] { ((tempMonsterData.nLevel - GameConfigData.Get().fieldboss_level) * 2).ToString() });
                    }
                    else
                    {
                        tempLevel = CTools.GetTextByStrID(90098422, new[] { ((tempMonsterData.nLevel - GameConfigData.Get().fieldboss_level - 30) * 7).ToString() });
                    }
                    if (GotoBossDescription != null)
                    {
                        GotoBossDescription.text = CTools.GetTextByStrID(90160877, new[] { tempLevel });
                    }
                    if (m_uiGoToButton != null)
                    {
                        m_uiGoToButton.SetActive(false);
                    }
                    if (m_uiCountdownRoot != null)
                    {
                        m_uiCountdownRoot.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (GotoBossDescription != null)
                    {
                        GotoBossDescription.text = CTools.GetTextByStrID(90160423);
                    }
                    if (m_uiGoToButton != null)
                    {
                        m_uiGoToButton.SetActive(true);
                    }
                    if (m_uiCountdownRoot != null)
                    {
                        m_uiCountdownRoot.gameObject.SetActive(aBossData.BossBlood == 0);
                    }
                }
            }
            else
            {
                if (GotoBossDescription != null)
                {
                    GotoBossDescription.text = CTools.GetTextByStrID(90160423);
                }
                if (m_uiGoToButton != null)
                {
                    m_uiGoToButton.SetActive(true);
                }
                if (m_uiCountdownRoot != null)
                {
                    m_uiCountdownRoot.gameObject.SetActive(aBossData.BossBlood == 0);
                }
            }

            if (m_uiBossDescription != null)
            {
                m_uiBossDescription.text = CTools.GetTextByStrID(aBossData.aFieldBossData.boss_intro);
            }
            if (m_uiBossName != null)
            {
                m_uiBossName.text = tempMonsterData != null ? tempMonsterData.name : string.Empty;
            }
            
            // The countdown text is set right away so it does not have to wait for the next
            // Update. m_NextTime is scaled by 1000 before it is formatted.
            if (m_uiCountdown != null && aBossData.BossBlood == 0)
            {
                NextTime = m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.m_NextTime;
                m_uiCountdown.text = CTools.Get00TimeFormat((int) m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.m_NextTime*1000);
            }

            // Reselecting the same boss keeps the current model and its rotation. On a change, the
            // old model is destroyed, the anchor's Y rotation is reset to 180, and the anchor is
            // scaled uniformly by boss_size.
            if(m_aBossData != aBossData)
            {
                m_aBossData = aBossData;
                if (m_ui3dModelAttach != null)
                {
                    m_ui3dModelAttach.transform.localRotation = Quaternion.Euler(0, 180, 0);
                }
                if (m_aSpriteModel != null)
                {
                    m_aSpriteModel.Destroy();
                    m_aSpriteModel = null;
                }
                if (m_ui3dModelAttach != null)
                {
                    m_ui3dModelAttach.transform.localScale = new Vector3(aBossData.aFieldBossData.boss_size,aBossData.aFieldBossData.boss_size,aBossData.aFieldBossData.boss_size);
                    // When the model name is null or empty, no new model is created, so the anchor
                    // is left empty after the old model is destroyed.
                    if (aBossData.aFieldBossData.boss_model != null && aBossData.aFieldBossData.boss_model != string.Empty)
                    {
                        m_aSpriteModel = new CSpriteModel(null);
                        m_aSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Scene;
                        // The finish handler is subscribed before Create, so a model that finishes
                        // loading during Create still reaches OnModelFinish.
                        m_aSpriteModel.EventOnModelFinish += OnModelFinish;
                        m_aSpriteModel.Create("6666", aBossData.aFieldBossData.boss_model,true);
                        if (m_aSpriteModel != null)
                        {
                            m_aSpriteModel.ChangeLayer(12);
                            BomberUiManager.Instance.Attach3DSpriteModel(this.UiLogic, m_aSpriteModel, m_ui3dModelAttach.transform);
                        }
                    }
                }
            }
        }

        float NextTime;
        /// <summary>
        /// Runs each frame while the shown boss has zero blood. At or below 60, a fixed text
        /// replaces the timer; for example, 75 is formatted as a time and 60 shows the fixed text.
        /// </summary>
        void Update()
        {
            if (m_uiCountdown != null && m_aBossData !=null &&m_aBossData.BossBlood == 0)
            {
                NextTime = m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.m_NextTime;
                if (NextTime <= 60f)
                {
                    m_uiCountdown.text = CTools.GetTextByStrID(90098409);
                }
                else
                {
                    m_uiCountdown.text = CTools.Get00TimeFormat((int) NextTime*1000);

                }
            }
        }

        /// <summary>
        /// Starts the "stand" animation once the model has finished loading.
        /// </summary>
        private void OnModelFinish()
        {
            if (m_aSpriteModel != null)
            {
                m_aSpriteModel.AnimatorPlay("stand", 1f);
            }
        }

        /// <summary>
        /// Loads one reward prefab under the table and resets its scale and position. Only
        /// instances that carry UinonBossRewardItemPanel are tracked for later removal. The table
        /// is repositioned after each addition so the layout stays packed.
        /// </summary>
        private void AddPanel(UITable aUITable, ItemBaseData aItemBaseData,int index)
        {
            if (aUITable != null)
            {
                GameObject tempObj = m_aFieldBossLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_GuMuXiongXieWindow/GuMuXiongXieWindow_RewardModel.prefab", aUITable.gameObject.transform);
                if (tempObj != null)
                {
                    tempObj.transform.localScale = Vector3.one;
                    tempObj.transform.localPosition = Vector3.zero;
                    UinonBossRewardItemPanel aUiUinonBossRewardItemPanel = tempObj.GetComponent<UinonBossRewardItemPanel>();
                    if (aUiUinonBossRewardItemPanel != null)
                    {
                        aUiUinonBossRewardItemPanel.SetData(aItemBaseData,index,0);
                        m_arrItemCommonPanel.Add(aUiUinonBossRewardItemPanel);
                    }
                }
                aUITable.Reposition();
            }
        }

        /// <summary>
        /// Opens the item tips window for the item behind the clicked panel.
        /// </summary>
        private void OnClickSelectedItem(UiItemCommonPanel panel)
        {
            m_aFieldBossLogic.MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemInfo(panel.CellData.Meta, null, null, false, true, false, false, true);
        }


        /// <summary>
        /// Releases the list cells through OnReleasePanel, unsubscribes from the selection event,
        /// destroys the model, and clears m_aBossData so the next SetDownItem rebuilds the model.
        /// </summary>
        public override void Release()
        {

            if (m_uiBossList != null)
            {
                m_uiBossList.Release(OnReleasePanel);
            }

            m_aFieldBossLogic.MoudlePlay.LogicFieldBoss.EventUpDataSelectedID -= UpDataSelectedID;
            if (m_aSpriteModel != null)
            {
                m_aSpriteModel.Destroy();
                m_aSpriteModel = null;
            }

            m_aBossData = null;
            base.Release();
        }

        /// <summary>
        /// The panel component is released before its GameObject is removed, so the panel's own
        /// cleanup runs while the object still exists.
        /// </summary>
        private void OnReleasePanel(GameObject aObj)
        {
            UiFieldBossPanel uiFieldBossPanel = aObj.GetComponent<UiFieldBossPanel>();
            if (uiFieldBossPanel != null)
            {
                uiFieldBossPanel.Release();
            }
            this.UiLogic.RemovePanel(aObj);
        }
    }
}
