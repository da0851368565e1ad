/*
 * Drives the union dungeon window, where the player browses dungeon grades in a scrolling list and
 * sees the selected grade's details, rewards, unlock cost and a per-second status or countdown
 * line. Init wires the buttons, the list cell factory and the dungeon logic events, then starts a
 * repeating one-second timer. ShowFinished sizes the list, preselects the grade whose id matches
 * the next-open model id, and passes it to SetDungeonGradeData. SetDungeonGradeData stores the
 * grade on the shared UiUnionDungeonLogic, caches its clear, receive and lock flags, and rebuilds
 * the labels, buttons and reward panels. Release stops the timer and removes the event handlers
 * that Init added.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using LiteExtra;
using RENLABEX.Data;


namespace RENLABEX.Ui
{
    public class UiUnionDungeonDesigner : NGUIDesignerBase
    {
        [SerializeField][Header("左侧列表挂点")]
        private RENLABEXListControl ListControl;

        [SerializeField][Header("阶级")]
        private UILabel UnionDungeonLv;

        [SerializeField][Header("墓室数量")]
        private UILabel TombRoomNember;

        [SerializeField][Header("推荐等级")]
        private UILabel RecommendLevel;

        [SerializeField][Header("最高奖励说明")]
        private UILabel TheHighestReward;

        [SerializeField][Header("解锁需求的物资")]
        private UILabel UnlockDescription;

        [SerializeField][Header("公会拍卖奖励")]
        private UITable DungeonDropTable;

        [SerializeField][Header("参与挂点")]
        private UITable DropTable;

        [SerializeField][Header("开启说明")]
        private UILabel OpenDescription;

        [SerializeField][Header("倒计时")]
        private UILabel TimeDown;

        [SerializeField][Header("设置下次开启按钮")]
        private GameObject NextOpenButton;

        [SerializeField][Header("地宫排行按钮")]
        private GameObject DungeonRank;

        [SerializeField][Header("拍卖跳转")]
        private GameObject GoToAuctionButton;

        [SerializeField][Header("开启按钮")]
        private GameObject OpenButton;

        [SerializeField][Header("前往按钮")]
        private GameObject GoToDungeonButton;

        [SerializeField][Header("玩法说明按钮")]
        private GameObject DescriptionButton;

        [SerializeField][Header("关闭")]
        private GameObject CloseButton;

        [SerializeField][Header("通关奖励")]
        private GameObject ClearanceReward;

        private UiCommonRedPointPanel m_ClearanceRewardRedPointPanel;

        UiUnionDungeonLogic m_uiLogic;


        /// <summary>
        /// Holds the reward item panels built for both the DropTable and the DungeonDropTable, so
        /// that the next SetDungeonGradeData call can remove all of them before building new ones.
        /// </summary>
        private List<UinonBossRewardItemPanel> m_arrUinonBossRewardItemPanel = new List<UinonBossRewardItemPanel>();

        /// <summary>
        /// Handle of the repeating one-second timer; NormalCallBack does nothing while this is
        /// null, and it is stopped and cleared in Init, OnClose and Release.
        /// </summary>
        TimeCallBack.CNormalCallBackInfo m_aCNormalCallBackInfo;

        /// <summary>
        /// These three flags describe the currently selected grade and are refreshed in
        /// SetDungeonGradeData; DungeonRedPoint also updates isReceive when the dungeon logic
        /// raises its red point event.
        /// </summary>
        bool isClearance = false;
        bool isLock = false;
        bool isReceive = false;

        /// <summary>
        /// 构造
        /// </summary>
        public UiUnionDungeonDesigner()
        {

        }


        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // Every later step reaches the dungeon and union logic through this cast, so the
            // designer relies on UiLogic being a UiUnionDungeonLogic.
            m_uiLogic = UiLogic as UiUnionDungeonLogic;
            if (null != GoToAuctionButton)
            {
                UIEventListener.Get(GoToAuctionButton).onClick = Auction;
            }
            if (null != OpenButton)
            {
                UIEventListener.Get(OpenButton).onClick = Open;
            }
            if (null != GoToDungeonButton)
            {
                UIEventListener.Get(GoToDungeonButton).onClick = Dungeon;
            }
            if (null != DescriptionButton)
            {
                UIEventListener.Get(DescriptionButton).onClick = Description;
            }
            if (null != CloseButton)
            {
                UIEventListener.Get(CloseButton).onClick = OnClose;
            }
            if (null != ListControl)
            {
                // The list control calls SetupObj to get a GameObject for each visible index.
                ListControl.EventSetupObj = SetupObj;
            }
            if (null != ClearanceReward)
            {
                UIEventListener.Get(ClearanceReward).onClick = ClearanceRewardButton;
                m_ClearanceRewardRedPointPanel = ClearanceReward.GetComponent<UiCommonRedPointPanel>();
                if (null != m_ClearanceRewardRedPointPanel)
                {
                    // The red point starts off and is only turned on by SetDungeonGradeData, once
                    // a grade is selected that is cleared but whose reward has not been received.
                    m_ClearanceRewardRedPointPanel.RedPointStateChange(false);
                }
            }

            if (null != NextOpenButton)
            {
                UIEventListener.Get(NextOpenButton).onClick = NextOpenButtonDown;
            }

            // This is a plain assignment, so it replaces any handler set earlier, and the logic
            // sends each new grade selection to this designer only.
            m_uiLogic.EventRefilshDungeonGradeData = SetDungeonGradeData;

            // Removed again in Release; without that, the logic would keep calling SetButtonState
            // on a released window.
            m_uiLogic.MoudlePlay.LogicDungeon.ActivityInfoUpData += SetButtonState;

            NormalCallBack(null);
            // Stops any timer left from an earlier Init before a new one is started, so two
            // repeating callbacks never update the countdown at once.
            if (null != m_aCNormalCallBackInfo)
            {
                m_aCNormalCallBackInfo.Stop();
                m_aCNormalCallBackInfo = null;
            }
            if (DungeonRank != null)
            {
                UIEventListener.Get(DungeonRank).onClick = DungeonRankButton;
            }

            // Removing before adding keeps the handler from being registered twice if Init runs
            // again on the same designer.
            m_uiLogic.MoudlePlay.LogicDungeon.EventDungeonRedPoint -= DungeonRedPoint;
            m_uiLogic.MoudlePlay.LogicDungeon.EventDungeonRedPoint += DungeonRedPoint;

            // 每秒回调一次
            m_aCNormalCallBackInfo = TimeCallBack.BeginForNormalCallBack(this, 1, NormalCallBack, TimeCallBack.E_Style.E_Style_Repeat);
            base.Init();
        }

        /// <summary>
        /// Called by the dungeon logic's red point event; it rechecks whether the selected grade's
        /// first reward has been received and hides the clearance reward button once it has.
        /// </summary>
        private void DungeonRedPoint()
        {
            if (null != m_uiLogic.m_aWorlddungeonGradeData)
            {
                isReceive = m_uiLogic.MoudlePlay.LogicDungeon.isReceive(m_uiLogic.m_aWorlddungeonGradeData.iId);
                if (null != ClearanceReward)
                {
                    ClearanceReward.SetActive(!isReceive);
                }
            }
        }

        /// <summary>
        /// Lets an officer choose the selected grade as the next one to open: an ask box is shown,
        /// and only its confirm callback sends the change request with the grade's id and closes
        /// the box.
        /// </summary>
        private void NextOpenButtonDown(GameObject go)
        {
            if (null != m_uiLogic.m_aWorlddungeonGradeData)
            {
                UiMessageBoxLogic.DelegateBtnCallBack aDelegateBtnCallBack = () =>
                {
                    m_uiLogic.MoudlePlay.LogicDungeon.SendChangeDungeonGardeModel(m_uiLogic.m_aWorlddungeonGradeData.iId);
                    m_uiLogic.MoudlePlay.UiMessageBoxLogic.Close();
                };
                m_uiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90161021), CTools.GetTextByStrID(90161022, CTools.GetTextByStrID(m_uiLogic.m_aWorlddungeonGradeData.name), UnionConfigData.GetData().worlddungeon_set_time), aDelegateBtnCallBack);
            }
        }
        /// <summary>
        /// Opens the leaderboard window, passing 307 through as given.
        /// </summary>
        private void DungeonRankButton(GameObject go)
        {
            m_uiLogic.MoudlePlay.OpenUiForType(E_UIForType.LeaderBard, 307);
        }

        /// <summary>
        /// Shows the selected grade's first_reward items in a message box. The box only gets a
        /// working button when the grade is cleared and not yet received; in every other case the
        /// callback stays null and only the default button text is shown.
        /// </summary>
        private void ClearanceRewardButton(GameObject go)
        {
            if (null == m_uiLogic.m_aWorlddungeonGradeData)
            {
                return;
            }

            // When the union reward check for the DgFinish function fails, no box is opened at
            // all.
            if (!m_uiLogic.MoudlePlay.LogicUnion.CheckUnionReward(CLogicUnion.ERewardLimitFunction.DgFinish))
            {
                return;
            }

            UiMessageBoxWithItemLogic.DelegateBtnCallback aBtnCallBack = null;
            int btnTextStrID = 90100343;
            if (isClearance && !isReceive)
            {
                // The confirm callback reads m_aWorlddungeonGradeData when it runs, not when it is
                // created, so it uses whichever grade is selected at the moment of the click.
                aBtnCallBack = () =>
                {
                    m_uiLogic.MoudlePlay.LogicDungeon.SendDungeonGetFirstReward(m_uiLogic.m_aWorlddungeonGradeData.iId);
                    m_uiLogic.MoudlePlay.MessageBoxWithItemLogic.Close();
                };
                btnTextStrID = 90100346;
            }
            UiMessageBoxWithItemLogic.BtnDesc aBtnDesc = new UiMessageBoxWithItemLogic.BtnDesc(CTools.GetTextByStrID(btnTextStrID), aBtnCallBack);
            m_uiLogic.MoudlePlay.MessageBoxWithItemLogic.OpenWithContentAndBtn(CTools.GetTextByStrID(90100341), string.Empty, CTools.GetTextByStrID(90100342, CTools.GetTextByStrID(m_uiLogic.m_aWorlddungeonGradeData.name)), m_uiLogic.m_aWorlddungeonGradeData.first_reward, aBtnDesc, null, BomberUiLogicBase.E_UIWindow_Level.Level_6, -1.0f, true, string.Empty);
        }

        /// <summary>
        /// Selects a grade and rebuilds every part of the window that depends on it. A null
        /// argument is ignored, and the previous selection and display stay as they were.
        /// </summary>
        public void SetDungeonGradeData(RENLABEX.Data.WorlddungeonGradeData aWorlddungeonGradeData)
        {

            if (null == aWorlddungeonGradeData)
            {
                return;
            }
            m_uiLogic.m_aWorlddungeonGradeData = aWorlddungeonGradeData;
            isReceive = m_uiLogic.MoudlePlay.LogicDungeon.isReceive(aWorlddungeonGradeData.iId);
            isClearance = m_uiLogic.MoudlePlay.LogicDungeon.isClearance(aWorlddungeonGradeData.iId);
            isLock = m_uiLogic.MoudlePlay.LogicDungeon.isLock(aWorlddungeonGradeData.iId);

            if (null != NextOpenButton)
            {
                // Shown only when all of these hold: the grade is locked, it is neither the grade
                // that needs opening nor the grade that opens next, and the player is the union's
                // president or subpresident.
                NextOpenButton.gameObject.SetActive(isLock
                    && aWorlddungeonGradeData.iId != m_uiLogic.MoudlePlay.LogicDungeon.m_nNeedOpendModelId
                    && aWorlddungeonGradeData.iId != m_uiLogic.MoudlePlay.LogicDungeon.m_nNextOpenModelId
                    && (m_uiLogic.MoudlePlay.LogicUnion.IsPresident() || m_uiLogic.MoudlePlay.LogicUnion.IsSubpresident()));
            }

            if (null != ClearanceReward)
            {
                // The clearance reward button disappears once the first reward has been received;
                // until then the red point below marks a grade that is cleared but whose reward
                // has not been claimed.
                ClearanceReward.SetActive(!isReceive);
            }

            if (null != m_ClearanceRewardRedPointPanel)
            {
                m_ClearanceRewardRedPointPanel.RedPointStateChange(isClearance && !isReceive);
            }
            
            if (null != UnionDungeonLv)
            {
                UnionDungeonLv.text = CTools.GetTextByStrID(aWorlddungeonGradeData.name);
            }

            if (null != UnlockDescription)
            {
                // The unlock cost line only applies to the grade that currently needs opening, and
                // it needs the player's union info to read the union money.
                if (m_uiLogic.MoudlePlay.LogicDungeon.m_nNeedOpendModelId > 0 && null != m_uiLogic.m_aWorlddungeonGradeData && m_uiLogic.MoudlePlay.LogicDungeon.m_nNeedOpendModelId == m_uiLogic.m_aWorlddungeonGradeData.iId && null != m_uiLogic.MoudlePlay.LogicUnion.playerUnionInfo)
                {
                    UnlockDescription.gameObject.SetActive(true);
                    string temp = string.Empty;
                    // An extra prefix text is added only when the union money is below the cost;
                    // for example, money 300 and cost 500 gives the prefix followed by "300/500",
                    // while money 500 gives just "500/500".
                    if (m_uiLogic.MoudlePlay.LogicUnion.playerUnionInfo.UnionMoney >= m_uiLogic.m_aWorlddungeonGradeData.unlock_cost)
                    {
                        temp = string.Empty;
                    }
                    else
                    {
                        temp = CTools.GetTextByStrID(90161079);
                    }
                    UnlockDescription.text = CTools.GetTextByStrID(90161234, temp + m_uiLogic.MoudlePlay.LogicUnion.playerUnionInfo.UnionMoney.ToString() + "/" + m_uiLogic.m_aWorlddungeonGradeData.unlock_cost.ToString());
                }
                else
                {
                    UnlockDescription.gameObject.SetActive(false);
                }
            }
            // Must run after m_aWorlddungeonGradeData has been stored above, because
            // SetButtonState compares that stored grade with the dungeon logic's model ids.
            SetButtonState();
            if (null != RecommendLevel)
            {
                // Levels above 60 use a different text and show the amount above 60; for example,
                // 75 is shown as 15 with text 90161008, while 60 is shown as 60 with text
                // 90161007.
                if(aWorlddungeonGradeData.recommend_level > 60)
                {
                    RecommendLevel.text = CTools.GetTextByStrID(90161001, CTools.GetTextByStrID(90161008, (aWorlddungeonGradeData.recommend_level - 60).ToString()));
                }
                else
                {
                    RecommendLevel.text = CTools.GetTextByStrID(90161001, CTools.GetTextByStrID(90161007, aWorlddungeonGradeData.recommend_level.ToString()));
                }
            }
            if (null != TombRoomNember)
            {
                TombRoomNember.text = CTools.GetTextByStrID(90161000, aWorlddungeonGradeData.room_num);
            }
            if (null != TheHighestReward)
            {
                TheHighestReward.text = CTools.GetTextByStrID(aWorlddungeonGradeData.desc_id);
            }
            if (null != OpenDescription)
            {
                OpenDescription.text = CTools.GetTextByStrID(90099600);
            }

            // Removes every reward panel built for the previous grade, from both tables, before
            // new ones are added; without this step, rewards from earlier selections would pile
            // up.
            if (null != m_arrUinonBossRewardItemPanel)
            {
                for (int i = 0; i < m_arrUinonBossRewardItemPanel.Count; ++i)
                {
                    UiLogic.RemovePanel(m_arrUinonBossRewardItemPanel[i].gameObject);
                }
                m_arrUinonBossRewardItemPanel.Clear();
            }
            if (null != ListControl)
            {
                // Refreshes the list so that its cells can reflect the new selection.
                ListControl.Refresh();
            }

            if (null != DropTable)
            {
                List<UnionActivityReward> aList = aWorlddungeonGradeData.reward_show;
                if (null != aList)
                {
                    for (int i = 0; i < aList.Count; i++)
                    {
                        // One reward panel is created for each entry of reward_show; a panel that
                        // lacks the UinonBossRewardItemPanel component is removed at once, so it
                        // is never tracked or shown.
                        GameObject aGO = UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/GuildBossMain_RewardModel.prefab", DropTable.transform);
                        if (null != aGO)
                        {
                            aGO.gameObject.transform.localPosition = Vector3.zero;
                            aGO.gameObject.transform.localScale = Vector3.one;
                            UinonBossRewardItemPanel aPanel = aGO.GetComponent<UinonBossRewardItemPanel>();
                            if (null != aPanel)
                            {
                                aPanel.SetData(aList[i],false);
                                if (m_arrUinonBossRewardItemPanel == null)
                                {
                                    m_arrUinonBossRewardItemPanel = new List<UinonBossRewardItemPanel>();
                                }
                                m_arrUinonBossRewardItemPanel.Add(aPanel);
                            }
                            else
                            {
                                UiLogic.RemovePanel(aGO);
                            }
                        }
                    }
                    // Reposition runs once after all panels are added, so the table lays out the
                    // whole set.
                    DropTable.Reposition();
                }
            }
            if (null != DungeonDropTable)
            {
                // Same building steps as above, but this loop uses mainreward_show and the
                // DungeonDropTable; its panels go into the same tracking list, so they are removed
                // together with the others.
                List<UnionActivityReward> aList = aWorlddungeonGradeData.mainreward_show;
                if (null != aList)
                {
                    for (int i = 0; i < aList.Count; i++)
                    {
                        GameObject aGO = UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/GuildBossMain_RewardModel.prefab", DungeonDropTable.transform);
                        if (null != aGO)
                        {
                            aGO.gameObject.transform.localPosition = Vector3.zero;
                            aGO.gameObject.transform.localScale = Vector3.one;
                            UinonBossRewardItemPanel aPanel = aGO.GetComponent<UinonBossRewardItemPanel>();
                            if (null != aPanel)
                            {
                                aPanel.SetData(aList[i], false);
                                if (m_arrUinonBossRewardItemPanel == null)
                                {
                                    m_arrUinonBossRewardItemPanel = new List<UinonBossRewardItemPanel>();
                                }
                                m_arrUinonBossRewardItemPanel.Add(aPanel);
                            }
                            else
                            {
                                UiLogic.RemovePanel(aGO);
                            }
                        }
                    }
                    DungeonDropTable.Reposition();
                }
            }
        }

        /// <summary>
        /// Cell factory for the list. It reuses a cell from the list's CellQueue when one is queued
        /// and instantiates the prefab otherwise. It then binds the cell to the grade at nIndex in
        /// the dungeon logic's grade array, so nIndex must be within that array.
        /// </summary>
        private GameObject SetupObj(int nIndex)
        {
            GameObject aGO = null;
            if (ListControl != null && ListControl.CellQueue.Count > 0)
            {
                aGO = ListControl.CellQueue.Dequeue();
            }
            if (aGO == null)
            {
                aGO = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/GuildDigongMainWindow_leftListModel.prefab", ListControl.transform);
            }
            if (aGO != null)
            {
                UiUnionDungeonPanel tableCell = aGO.GetComponent<UiUnionDungeonPanel>();
                // A cell without a UiUnionDungeonPanel cannot show a grade, so it is removed and
                // null is returned to the list.
                if (null == tableCell)
                {
                    UiLogic.RemovePanel(aGO);
                    return null;
                }
                // The cell shares this designer's UiLogic and must be initialized before SetData
                // receives its grade.
                tableCell.UiLogic = base.UiLogic;
                tableCell.Init();

                tableCell.SetData(m_uiLogic.MoudlePlay.LogicDungeon.m_arrWorlddungeonGradeData[nIndex]);
            }
            return aGO;
        }
        /// <summary>
        /// 设置开启关闭等按钮状态
        /// </summary>
        private void SetButtonState()
        {
            // Officers (president or subpresident) get the open button, but only for the grade
            // that currently needs opening, and the go-to button is hidden for that grade. In
            // every other case, for officers and other members alike, only the go-to button can
            // appear, and only when the selected grade is the next-open model.
            if (m_uiLogic.MoudlePlay.LogicUnion.IsPresident() || m_uiLogic.MoudlePlay.LogicUnion.IsSubpresident())
            {
                if (m_uiLogic.MoudlePlay.LogicDungeon.m_nNeedOpendModelId > 0 && null != m_uiLogic.m_aWorlddungeonGradeData && m_uiLogic.MoudlePlay.LogicDungeon.m_nNeedOpendModelId == m_uiLogic.m_aWorlddungeonGradeData.iId)
                {
                    if (null != OpenButton)
                    {
                        OpenButton.SetActive(true);
                    }

                    if (null != GoToDungeonButton)
                    {
                        GoToDungeonButton.SetActive(false);
                    }
                }
                else
                {
                    if (null != OpenButton)
                    {
                        OpenButton.SetActive(false);
                    }

                    if (null != GoToDungeonButton)
                    {
                        GoToDungeonButton.SetActive(null != m_uiLogic.m_aWorlddungeonGradeData && m_uiLogic.m_aWorlddungeonGradeData.iId == m_uiLogic.MoudlePlay.LogicDungeon.m_nNextOpenModelId);
                    }
                }
            }
            else
            {
                if (null != OpenButton)
                {
                    OpenButton.SetActive(false);
                }

                if (null != GoToDungeonButton)
                {
                    GoToDungeonButton.SetActive(null != m_uiLogic.m_aWorlddungeonGradeData && m_uiLogic.m_aWorlddungeonGradeData.iId == m_uiLogic.MoudlePlay.LogicDungeon.m_nNextOpenModelId);
                }
            }
        }
        /// <summary>
        /// 关闭界面
        /// </summary>
        /// <param name="go"></param>
        private void OnClose(GameObject go)
        {
            // The timer is stopped before the window closes, so no tick updates the labels after
            // close.
            if (null != m_aCNormalCallBackInfo)
            {
                m_aCNormalCallBackInfo.Stop();
                m_aCNormalCallBackInfo = null;
            }

            m_uiLogic.Close();
        }

        /// <summary>
        /// Opens the common explanation window with text id 95000051.
        /// </summary>
        private void Description(GameObject go)
        {

            m_uiLogic.MoudlePlay.UICommonExplainLogic.Open(95000051);
        }

        /// <summary>
        /// 跳转到地宫
        /// </summary>
        /// <param name="go"></param>
        private void Dungeon(GameObject go)
        {
            // Entry is refused unless the dungeon logic, its DungeonInfo and its open flag are all
            // present. One of two notices is shown, chosen by whether the union activity is
            // currently in its open state.
            if (null == m_uiLogic.MoudlePlay.LogicDungeon || null == m_uiLogic.MoudlePlay.LogicDungeon.DungeonInfo || !m_uiLogic.MoudlePlay.LogicDungeon.DungeonInfo.IsOpen)
            {
                if (null != m_uiLogic.MoudlePlay.LogicDungeon.UnionActivityInfo && m_uiLogic.MoudlePlay.LogicDungeon.UnionActivityInfo.ActiveState == E_UnionActivityState.StateOpen)
                {
                    m_uiLogic.MoudlePlay.ShowNotice(90161237);
                }
                else
                {
                    m_uiLogic.MoudlePlay.ShowNotice(90099683);
                }
                return;
            }
            // The dungeon window is opened first, and then this window closes itself.
            m_uiLogic.MoudlePlay.OpenUiForType(E_UIForType.Dungeon);
            m_uiLogic.Close();
        }

        /// <summary>
        /// 开启地宫
        /// </summary>
        /// <param name="go"></param>
        private void Open(GameObject go)
        {
            // Does nothing when no grade is selected or the union info is missing. It shows a
            // notice when the union money is below the unlock cost; otherwise an ask box must be
            // confirmed before the open request is sent.
            if (null != m_uiLogic.m_aWorlddungeonGradeData && null != m_uiLogic.MoudlePlay.LogicUnion.playerUnionInfo)
            {
                if (m_uiLogic.m_aWorlddungeonGradeData.unlock_cost > m_uiLogic.MoudlePlay.LogicUnion.playerUnionInfo.UnionMoney)
                {
                    m_uiLogic.MoudlePlay.ShowNotice(90161236);
                }
                else
                {
                    // Any message box already showing is closed first, so the confirmation box
                    // opens on its own.
                    if (m_uiLogic.MoudlePlay.UiMessageBoxLogic.IsShowing)
                    {
                        m_uiLogic.MoudlePlay.UiMessageBoxLogic.Close();
                    }

                    // This callback sends the open request and then closes the
                    // box.
                    UiMessageBoxLogic.DelegateBtnCallBack aSureBtnCallback = () => 
                    {
                        m_uiLogic.MoudlePlay.LogicDungeon.SendOpenDungeon();
                        m_uiLogic.MoudlePlay.UiMessageBoxLogic.Close();
                    };
                    m_uiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90161233, CTools.GetTextByStrID(m_uiLogic.m_aWorlddungeonGradeData.name), m_uiLogic.m_aWorlddungeonGradeData.unlock_cost), aSureBtnCallback, CTools.GetTextByStrID(90161232));
                }
            }
        }
        /// <summary>
        /// 跳转到拍卖界面
        /// </summary>
        /// <param name="go"></param>
        private void Auction(GameObject go)
        {
            // Opens the auction window, then closes this one.
            m_uiLogic.MoudlePlay.OpenUiForType(E_UIForType.LeguilgAucion);
            m_uiLogic.Close();
        }

        /// <summary>
        /// 回调
        /// </summary>
        /// <param name="iTarget"></param>
        private void NormalCallBack(object iTarget)
        {
            if (null == m_aCNormalCallBackInfo)
            {
                return;
            }
            if (null != TimeDown)
            {
                TimeDown.gameObject.SetActive(true);
                if (null != m_uiLogic.MoudlePlay.LogicDungeon.DungeonInfo)
                {
                    if (m_uiLogic.MoudlePlay.LogicDungeon.DungeonInfo.IsOpen)
                    {
                        // The cast binds before the multiplication, so m_CloseDungeonTime is
                        // truncated to an int and then multiplied by 1000; for example, 12.7
                        // becomes 12000.
                        TimeDown.text = CTools.GetTextByStrID(90099682, CTools.Get00_00TimeFormat((int)m_uiLogic.MoudlePlay.LogicDungeon.m_CloseDungeonTime * 1000));
                    }
                    else
                    {
                        OpenTextDescription();
                    }
                }
                else
                {
                    OpenTextDescription();
                }

            }
        }

        /// <summary>
        /// Fills TimeDown whenever the dungeon is not open. It is only called from NormalCallBack
        /// inside its TimeDown null check, which is why TimeDown is not checked again here. It does
        /// nothing when the union logic, the player's union info or the activity info is missing.
        /// </summary>
        private void OpenTextDescription()
        {
            if (null == CGameMaster.Instance.MoudlePlay.LogicUnion || null == CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo)
            {
                return;
            }
            CUnionActivityInfo aCUnionActivityInfo = m_uiLogic.MoudlePlay.LogicDungeon.UnionActivityInfo;

            if (null == aCUnionActivityInfo)
            {
                return;
            }

            // The open-condition text wins when the activity is closed, or when the union level or
            // the role level is below the activity's limits. Only after that does the open-state
            // text apply, and any other state shows a fixed prefix followed by the time until
            // NextOpenTime.
            if (null != aCUnionActivityInfo && (aCUnionActivityInfo.ActiveState == E_UnionActivityState.StateClosed || CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.UnionLvl < aCUnionActivityInfo.ActivityData.OpenCondition.UnionLimitLevel || CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel < aCUnionActivityInfo.ActivityData.OpenCondition.PlayerLimitLevel))
            {
                TimeDown.text = CTools.GetTextByStrID(90098203, aCUnionActivityInfo.ActivityData.OpenCondition.UnionLimitLevel, aCUnionActivityInfo.ActivityData.OpenCondition.PlayerLimitLevel);
            }
            else if (null != aCUnionActivityInfo && aCUnionActivityInfo.ActiveState == E_UnionActivityState.StateOpen)
            {
                TimeDown.text = CTools.GetTextByStrID(90160004);
            }
            else
            {
                string text1 = CTools.GetDeltaTimeFormated(m_uiLogic.MoudlePlay.LogicDungeon.NextOpenTime);
                string text2 = CTools.GetTextByStrID(90095363);
                TimeDown.text = text2 + text1;
            }
        }

        /// <summary>
        /// After the window finishes showing, the list is sized to the grade count. It then looks
        /// for the grade whose id matches the next-open model id and selects it. If no grade
        /// matches, the index stays 0, and m_aWorlddungeonGradeData keeps whatever value it held
        /// before.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            if (null != ListControl && null != m_uiLogic.MoudlePlay.LogicDungeon.m_arrWorlddungeonGradeData)
            {
                ListControl.RefreshCellCount(m_uiLogic.MoudlePlay.LogicDungeon.m_arrWorlddungeonGradeData.Count, true);
                int index = 0;
                if (null != m_uiLogic.MoudlePlay.LogicDungeon.m_arrWorlddungeonGradeData)
                {
                    for (int i = 0; i < m_uiLogic.MoudlePlay.LogicDungeon.m_arrWorlddungeonGradeData.Count; i++)
                    {
                        if (m_uiLogic.MoudlePlay.LogicDungeon.m_arrWorlddungeonGradeData[i].iId == m_uiLogic.MoudlePlay.LogicDungeon.m_nNextOpenModelId)
                        {
                            index = i;
                            m_uiLogic.m_aWorlddungeonGradeData = m_uiLogic.MoudlePlay.LogicDungeon.m_arrWorlddungeonGradeData[i];
                            break;
                        }
                    }
                }

                if (null != m_uiLogic.m_aWorlddungeonGradeData)
                {
                    SetDungeonGradeData(m_uiLogic.m_aWorlddungeonGradeData);
                }

                // Scrolls the list to the preselected grade; this runs after SetDungeonGradeData
                // has filled the details.
                ListControl.GotoIndex(index);
            }
        }

        /// <summary>
        /// Passed to the list's Release so that each cell's UiUnionDungeonPanel is released before
        /// its GameObject is removed.
        /// </summary>
        private void OnReleasePanel(GameObject aObj)
        {
            UiUnionDungeonPanel aComponent = aObj.GetComponent<UiUnionDungeonPanel>();
            if (null != aComponent)
            {
                aComponent.Release();
            }
            UiLogic.RemovePanel(aObj);
        }
        /// <summary>
        /// Order of teardown: the timer is stopped first, then the list cells are released, and the
        /// dungeon logic events that Init added are removed before the base designer is released.
        /// </summary>
        public override void Release()
        {
            if (null != m_aCNormalCallBackInfo)
            {
                m_aCNormalCallBackInfo.Stop();
                m_aCNormalCallBackInfo = null;
            }

            if (null != ListControl)
            {
                ListControl.Release(OnReleasePanel);
            }

            m_uiLogic.MoudlePlay.LogicDungeon.EventDungeonRedPoint -= DungeonRedPoint;
            m_uiLogic.MoudlePlay.LogicDungeon.ActivityInfoUpData -= SetButtonState;

            // 释放当前设计控件
            base.Release();
        }
    }
}
