/*
 * Shows the detail page for one guild instance level: the boss model, titles, the kill-reward
 * list, the box-reward previews and the fight or claim buttons. Data arrives in one of two ways:
 * ShowFinished takes a detail record the logic object already holds, or the
 * RefreshInstancePageDetail event delivers one later. Either way it is stored in
 * UnionInstanceSomeoneDetail and SetupDetail redraws everything from it. A separate award-received
 * event redraws only the button state and the previews. Release destroys the model, clears the
 * labels and child panels, and unsubscribes both events.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Engine;
using RENLABEX.Ui;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiUnionInstanceDetailDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("模型挂点")]
        public GameObject m_modelTransform;

        [SerializeField]
        [Header("关闭按钮")]
        private GameObject m_ObjCloseBtn;

        [SerializeField]
        [Header("关卡名")]
        UILabel m_uiTitle;

        [SerializeField]
        [Header("帮助按钮")]
        GameObject m_uiHelpBtn;

        [SerializeField]
        [Header("击杀者名字")]
        UILabel m_uiKillerName;

        [SerializeField]
        [Header("伤害排行按钮")]
        GameObject m_uiHurtRankBtn;

        [SerializeField]
        [Header("怪名字")]
        UILabel m_uiMonsterName;

        [SerializeField]
        [Header("怪描述")]
        UILabel m_uiMonsterDesc;

        [SerializeField]
        [Header("阶段奖励列表")]
        UnionInstanceAwardPreviewPanel[] m_uiAwardList;

        [SerializeField]
        [Header("奖励进度条")]
        public UISlider m_uiAwardPercentSlider;

        [SerializeField]
        [Header("击杀奖励Tabel")]
        public UITable m_uiKillAwardTabel;

        [SerializeField]
        [Header("领奖按钮")]
        public GameObject m_uiGetAwardBtn;

        [SerializeField]
        [Header("剩余挑战次数")]
        public UILabel m_uiFightTimesLabel;

        [SerializeField]
        [Header("未开启文本")]
        public UILabel m_uiUnOpenState;

        [SerializeField]
        [Header("挑战按钮")]
        public GameObject m_uiEnterFightObj;

        /// <summary>
        /// Owned by this designer: SetModel destroys any previous instance before building a new
        /// one, and Release destroys it, so at most one boss model exists at a time.
        /// </summary>
        private CSpriteModel m_aSpriteModel;//模型

        private UiUnionInstanceDetailLogic m_uiLogic;

        //某个关卡的详细数据
        public CSimpleUnionInstanceInfo UnionInstanceSomeoneDetail;

        //奖励预览列表
        private List<UinonBossRewardItemPanel> m_ltRewardItemPanel;

        /// <summary>
        /// The logic cast must succeed, because every later handler reaches module data through
        /// m_uiLogic.
        /// </summary>
        public override void Init()
        {
            m_uiLogic = this.UiLogic as UiUnionInstanceDetailLogic;
            // These two subscriptions are paired with the unsubscriptions in Release; without that
            // pairing, reopening the window would attach the handlers a second time.
            m_uiLogic.RefreshInstancePageDetail += RefreshDetailInfo; //请求某个关卡的公会副本数据，回调
            m_uiLogic.MoudlePlay.LogicUnion.UnionInstance.RefreshCReceiveAward += RefreshCReceiveAward;

            ToolsForUI.AddClickEvent(m_ObjCloseBtn, OnClickClose);
            ToolsForUI.AddClickEvent(m_uiHelpBtn, OnClickHelpBtn);
            ToolsForUI.AddClickEvent(m_uiHurtRankBtn, OnClickHurtRankBtn);
            ToolsForUI.AddClickEvent(m_uiGetAwardBtn, OnClickGetKillAward);
            ToolsForUI.AddClickEvent(m_uiEnterFightObj, OnClickFightBtn);
            base.Init();
        }

        public override void ShowFinished()
        {
            // When the logic already holds the detail, the page is drawn now; otherwise it stays
            // empty until RefreshDetailInfo fires.
            if (m_uiLogic.UnionInstanceSomeoneDetail != null)//已经拿到了某个关卡的详细数据
            {
                UnionInstanceSomeoneDetail = m_uiLogic.UnionInstanceSomeoneDetail;
                SetupDetail();
            }
            base.ShowFinished();
        }

        /// <summary>
        /// Resets the view so a reused window does not briefly show the previous level's data, then
        /// detaches from the logic and module events.
        /// </summary>
        public override void Release()
        {
            if (m_aSpriteModel != null)
            {
                m_aSpriteModel.Destroy();
                m_aSpriteModel = null;
            }

            if (m_uiTitle != null)
            {
                m_uiTitle.text = string.Empty;
            }

            if (m_uiKillerName != null)
            {
                m_uiKillerName.text = string.Empty;
            }
            
            if (m_uiMonsterName != null)
            {
                m_uiMonsterName.text = string.Empty;
            }
            
            if (m_uiMonsterDesc != null)
            {
                m_uiMonsterDesc.text = string.Empty;
            }

            if (m_uiAwardPercentSlider != null)
            {
                m_uiAwardPercentSlider.value = 0;
            }
            
            CommonDesigner.SetObjectVisable(m_uiGetAwardBtn, false);
            CommonDesigner.SetObjectVisable(m_uiEnterFightObj, false);

            // Returns the kill-reward item panels created by SetKillAwardList to the UI logic.
            ToolsForUI.ClearPanelList(ref m_ltRewardItemPanel, UiLogic);

            if (m_uiAwardList != null)
            {
                for (int i = 0; i < m_uiAwardList.Length; i++)
                {
                    if (m_uiAwardList[i] != null)
                    {
                        m_uiAwardList[i].Release();
                    }
                }
            }
            m_uiLogic.MoudlePlay.LogicUnion.UnionInstance.RefreshCReceiveAward -= RefreshCReceiveAward;
            m_uiLogic.RefreshInstancePageDetail -= RefreshDetailInfo;
            // Clearing the detail makes SetupDetail and SetModel return early until new data
            // arrives.
            UnionInstanceSomeoneDetail = null;
            base.Release();
        }

        private void RefreshDetailInfo(CSimpleUnionInstanceInfo info)
        {
            UnionInstanceSomeoneDetail = info;
            SetupDetail();
        }

        /// <summary>
        /// Does nothing until a detail record is present. It then fills the model, the text labels,
        /// the slider, the buttons, the previews and the kill rewards, in that order, all from the
        /// same level data.
        /// </summary>
        private void SetupDetail()
        {
            if (UnionInstanceSomeoneDetail == null)
            {
                return;
            }
            UnionInstanceData InstanceLevelData = UnionInstanceSomeoneDetail.InstanceLevelData;
            SetModel();

            if (m_uiTitle != null)
            {
                m_uiTitle.text = CTools.GetTextByStrID(InstanceLevelData.m_nCopyName);
            }

            if (m_uiKillerName != null)
            {
                // An empty killer name leaves the label blank; otherwise the name is passed as an
                // argument to the localized text lookup.
                if (string.IsNullOrEmpty(UnionInstanceSomeoneDetail.KillerName))
                {
                    m_uiKillerName.text = string.Empty;
                }
                else
                {
                    m_uiKillerName.text = CTools.GetTextByStrID(90171049, UnionInstanceSomeoneDetail.KillerName);
                }
            }

            if (m_uiMonsterName != null)
            {
                m_uiMonsterName.text = InstanceLevelData.CopyMasterData.name;
            }

            if (m_uiMonsterDesc != null)
            {
                m_uiMonsterDesc.text = CTools.GetTextByStrID(InstanceLevelData.m_nDesc);
            }

            if (m_uiAwardPercentSlider != null)
            {
                // The slider shows the complement of Progress; for example, a Progress of 0.25
                // gives a slider value of 0.75.
                m_uiAwardPercentSlider.value = 1 - UnionInstanceSomeoneDetail.Progress;
            }
            SetAwardBtnState();
            SetPreviewAward();
            SetKillAwardList();
        }

        /// <summary>
        /// Both action buttons are hidden first, so each state below only has to switch on the one
        /// it needs.
        /// </summary>
        private void SetAwardBtnState()
        {
            CommonDesigner.SetObjectVisable(m_uiGetAwardBtn, false);
            CommonDesigner.SetObjectVisable(m_uiEnterFightObj, false);
            if (m_uiUnOpenState != null)
            {
                // The whole state switch runs only when the state label exists, so without it the
                // buttons stay hidden and the fight-count label is not updated.
                switch (UnionInstanceSomeoneDetail.LevelState)
                {
                    case E_UnionInstanceLevelState.NotOpened:
                        m_uiUnOpenState.text = CTools.GetTextByStrID(90171047);
                        if (m_uiFightTimesLabel != null)
                        {
                            m_uiFightTimesLabel.text = string.Empty;
                        }
                        break;
                    case E_UnionInstanceLevelState.Opened:
                        m_uiUnOpenState.text = string.Empty;
                        // The fight button and fight count appear only once the module's instance
                        // detail info has been loaded.
                        if (m_uiLogic.MoudlePlay.LogicUnion.UnionInstance.UnionInstanceDetailInfo != null)
                        {
                            CommonDesigner.SetObjectVisable(m_uiEnterFightObj, true);
                            if (m_uiFightTimesLabel != null)
                            {
                                // The label gets the maximum fight count minus leftNum, followed
                                // by the maximum; with a maximum of 3 and leftNum of 1, it
                                // receives 2 and 3.
                                m_uiFightTimesLabel.text = CTools.GetTextByStrID(90171046, UnionInstanceConfigData.GetData().m_nFightMaxNum - m_uiLogic.MoudlePlay.LogicUnion.UnionInstance.UnionInstanceDetailInfo.leftNum, UnionInstanceConfigData.GetData().m_nFightMaxNum);
                            }
                        }
                        break;
                    case E_UnionInstanceLevelState.Passed:
                        // A passed level shows the claim button only while its award is still
                        // unclaimed; any other award state shows a localized text instead.
                        if (UnionInstanceSomeoneDetail.AwardState == E_AwardState.UnReceive)
                        {
                            m_uiUnOpenState.text = string.Empty;
                            CommonDesigner.SetObjectVisable(m_uiGetAwardBtn, true);
                        }
                        else
                        {
                            m_uiUnOpenState.text = CTools.GetTextByStrID(90171048);
                        }
                        if (m_uiFightTimesLabel != null)
                        {
                            m_uiFightTimesLabel.text = string.Empty;
                        }
                        break;
                    default:
                        // Any level state not handled above throws here.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Rebuilds the kill-reward table from scratch: old item panels are cleared, one prefab is
        /// loaded per kill award under the table, and the table is repositioned once all items are
        /// added.
        /// </summary>
        private void SetKillAwardList()
        {
            if (m_uiKillAwardTabel == null)
            {
                return;
            }

            ToolsForUI.ClearPanelList(ref m_ltRewardItemPanel, UiLogic);
            if (m_ltRewardItemPanel == null)
            {
                m_ltRewardItemPanel = new List<UinonBossRewardItemPanel>();
            }
            var killAwards =
                UnionInstanceSomeoneDetail.InstanceLevelData.m_ltKillMasterAward;
            var count = killAwards.Count;
            // A load failure stops the loop, so the table then holds only the items created before
            // it.
            for (int i = 0; i < count; i++)
            {
                GameObject go = UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionCopyWindow/DetailWindow_RewardModel.prefab", m_uiKillAwardTabel.transform);
                if (go == null)
                {
                    UiLogic.RemovePanel(go);
                    break;
                } 
                // The transform is reset after parenting so each item is laid out by the table and
                // not by the prefab's stored offset.
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                UinonBossRewardItemPanel itemPanel = go.GetComponent<UinonBossRewardItemPanel>();
                if (itemPanel != null)
                {
                    itemPanel.UiLogic = UiLogic;
                    itemPanel.Init();
                    itemPanel.SetData( killAwards[i].itemBaseData, killAwards[i].m_nType);
                    // Only items that carry the panel component are tracked, so only those are
                    // cleared on the next rebuild or on Release.
                    m_ltRewardItemPanel.Add(itemPanel);
                }
            }
            m_uiKillAwardTabel.Reposition();
        }

        /// <summary>
        /// Preview panel i is paired with box award i by index; a null slot on either side is
        /// skipped, and SetUp receives the whole detail plus the index.
        /// </summary>
        private void SetPreviewAward()
        {
            List<UnionCopyKillMasterAward> awards = UnionInstanceSomeoneDetail.InstanceLevelData.m_ltBoxAward;
            if (m_uiAwardList != null)
            {
                for (int i = 0; i < m_uiAwardList.Length; i++)
                {
                    if (m_uiAwardList[i] == null)
                        continue;
                    m_uiAwardList[i].UiLogic = UiLogic;
                    if (awards[i] != null)
                    {
                        m_uiAwardList[i].Init();
                        m_uiAwardList[i].SetUp(UnionInstanceSomeoneDetail, i);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the boss model under the mount point, replacing any model that already exists.
        /// </summary>
        public void SetModel()
        {
            if (m_modelTransform == null || UnionInstanceSomeoneDetail == null)
                return;
            MonsterData InstanceLevelModData = UnionInstanceSomeoneDetail.InstanceLevelData.CopyMasterData;
            // The mount is rotated 180 degrees about the Y axis before the model is attached.
            m_modelTransform.transform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);

            if (m_aSpriteModel != null)
            {
                m_aSpriteModel.Destroy();
                m_aSpriteModel = null;
            }

            int bossSize = UnionInstanceSomeoneDetail.InstanceLevelData.boss_size;

            // Scale is uniform from the level data; for example, a boss_size of 2 gives a local
            // scale of (2, 2, 2).
            m_modelTransform.transform.localScale = new Vector3(bossSize, bossSize, bossSize);

            // A boss whose Mod is empty gets no model, and the previous model has already been
            // destroyed above.
            if (InstanceLevelModData.Mod != string.Empty)
            {
                m_aSpriteModel = new CSpriteModel(null);
                m_aSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Retain;
                // The handler is attached before Create, so it is already in place when the model
                // finishes loading.
                m_aSpriteModel.EventOnModelFinish += OnModelFinish;
                m_aSpriteModel.Create("UnionInstanceBoss", InstanceLevelModData.Mod, true);

                if (m_aSpriteModel != null)
                {
                    m_aSpriteModel.ChangeLayer(12);
                    BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aSpriteModel, m_modelTransform.transform);
                }
            }
        }

        /// <summary>
        /// Once loading completes, the model plays its "stand" animation at speed 1.
        /// </summary>
        private void OnModelFinish()
        {
            if (m_aSpriteModel != null)
            {
                m_aSpriteModel.AnimatorPlay("stand", 1.0F);
            }
        }

        /// <summary>
        /// After an award is claimed, only the button state and the previews depend on it, so the
        /// model and lists are not rebuilt.
        /// </summary>
        private void RefreshCReceiveAward(CSimpleUnionInstanceInfo obj)
        {
            SetAwardBtnState();
            SetPreviewAward();
        }

        /// <summary>
        /// Checks are made in this order: no fights left, then the stage check, then team
        /// membership. Each of the first two shows a notice and stops.
        /// </summary>
        private void OnClickFightBtn(GameObject go)
        {
            // This is the same remaining-count formula the fight label shows: the configured
            // maximum minus leftNum.
            int leftNum = UnionInstanceConfigData.GetData().m_nFightMaxNum - m_uiLogic.MoudlePlay.LogicUnion.UnionInstance.UnionInstanceDetailInfo.leftNum;
            if (leftNum <= 0)
            {
                m_uiLogic.MoudlePlay.ShowNotice(90171220);
                return;
            }
            if (m_uiLogic.MoudlePlay.LogicUnion.UnionInstance.UnionInstanceDetailInfo.m_nStage == 
                E_InstanceOpenState.Open)
            {
                m_uiLogic.MoudlePlay.ShowNotice(90171282);
                return;
            }
            // A player in a team goes through the team logic, which is given ClickedSendMsg as a
            // callback. Otherwise the request is sent at once.
            if (m_uiLogic.MoudlePlay.TeamLogic.HaveTeam)
            {
                m_uiLogic.MoudlePlay.TeamLogic.EnterSingleCopy(ClickedSendMsg, 90175730);
            }
            else
            {
                ClickedSendMsg();
            }
        }

        /// <summary>
        /// Sends the start request for this level, then closes this window, the main instance
        /// window if it is showing, and the main-frame entry for the instance main window.
        /// </summary>
        private void ClickedSendMsg()
        {
            
            m_uiLogic.MoudlePlay.LogicUnion.UnionInstance.ReqStartUnionInstance(UnionInstanceSomeoneDetail.InstanceId);
            m_uiLogic.Close();
            if (m_uiLogic.MoudlePlay.LogicUnion.UnionInstance.UnionInstanceMainWndLogic.IsShowing)
            {
                m_uiLogic.MoudlePlay.LogicUnion.UnionInstance.UnionInstanceMainWndLogic.Close();
            }
            CGameMaster.Instance.MoudlePlay.CloseUiMainFrameLogic(E_UIForType.UNION_INSTANCE_MAINWINDOW);
        }

        private void OnClickGetKillAward(GameObject go)
        {
            // Asks for the kill reward of this level, with 0 as the third argument.
            m_uiLogic.ReceiveUnionInstanceReward(UnionInstanceSomeoneDetail.InstanceId, (int)E_RewardType.KILL, 0);
        }

        private void OnClickHurtRankBtn(GameObject go)
        {
            m_uiLogic.OpenHurtRank(UnionInstanceSomeoneDetail.InstanceId);
        }

        private void OnClickHelpBtn(GameObject go)
        {
            m_uiLogic.MoudlePlay.UICommonExplainLogic.Open(UnionInstanceSomeoneDetail.InstanceLevelData.m_nRewardHelp);
        }

        private void OnClickClose(GameObject go)
        {
            m_uiLogic.Close();
        }
    }
}
