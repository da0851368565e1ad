/*
 * Runs the main-window notice area: it rebuilds notice item panels into two tables, hides those
 * tables and the mail anchor in certain game modes, and drives a side countdown window for an
 * activity. Init caches the notice logic and subscribes to its add-notice event and to mail,
 * tips-button and union-invade events; Release removes these handlers and clears the spawned
 * panels. ShowFinished binds the countdown click, pushes current counts into the logic and
 * rebuilds the panels. ShowDJSWindow stores the countdown state, which ReFreshTime reads once a
 * second until the end time passes and the window closes.
 */
namespace RENLABEX.Ui
{
    using System.Collections.Generic;
    using RENLABEX.Data;
    using RENLABEX.Game;
    using LiteExtra;
    using UnityEngine;

    [BomberUiPanelEditor]
    public class UiMainNoticeDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// The mail anchor is shown and hidden together with both notice tables by
        /// LadderHideTheInterface.
        /// </summary>
        [SerializeField, Header ("邮件挂点")]
        private GameObject m_aMenuRoalTabel;
        /// <summary>
        /// The middle table takes the first group of notice types in AddNotice, and the upper table
        /// takes the second group.
        /// </summary>
        [SerializeField, Header ("列表挂点中间")]
        private UITable m_uiTanleIntermediate;
        [SerializeField, Header ("列表挂点上")]
        private UITable m_uiTanleUp;
        /// <summary>
        /// 争霸赛倒计时
        /// </summary>
        [SerializeField, Header ("争霸赛倒计时")]
        private GameObject m_DaoJiShiObj;
        /// <summary>
        /// The countdown text is rewritten every second by ReFreshTime; when this label is absent,
        /// that refresh does nothing.
        /// </summary>
        [SerializeField, Header ("倒计时Label")]
        private UILabel m_uiCountdown;

        /// <summary>
        /// Set by casting UiLogic in Init; almost every member dereferences it, so they rely on
        /// Init having run.
        /// </summary>
        private UiMainNoticeLogic m_iUiLogic;

        /// <summary>
        /// Spawned notice panels, one list per table, thrown away and recreated on every AddNotice
        /// rebuild.
        /// </summary>
        List<UiMainNoticePanel> m_lMainNoticePanelList = new List<UiMainNoticePanel> ();
        List<UiMainNoticePanelTwo> m_lMainNoticePanelListTwo = new List<UiMainNoticePanelTwo> ();

        /// <summary>
        /// The countdown end time in whole server seconds, compared against CurServerTime cast to
        /// int; it stays 0 until ShowDJSWindow stores a time.
        /// </summary>
        int timer1;
        int activityID;
        /// <summary>
        /// Chooses which of the two countdown text IDs ReFreshTime shows.
        /// </summary>
        bool _isOpen;
        string activityName;
        int panelID = -1;
        //界面跳转方式
        closeJump close_jump = new closeJump ();

        /// <summary>
        /// True when the player is in any of the listed modes or the game master reports the iOS
        /// review server, and false before Init. Callers pass its negation, so the tables show only
        /// outside those modes.
        /// </summary>
        public bool IsInHideInterfaceWorld
        {
            get
            {
                if (m_iUiLogic == null)
                {
                    return false;
                }

                return m_iUiLogic.MoudlePlay.LogicExpedition.IsInExpedition|| m_iUiLogic.MoudlePlay.LogicUnionWar.IsInUnionWar
                    || m_iUiLogic.MoudlePlay.bInBattleServer
                    || m_iUiLogic.MoudlePlay.World.DatWorldTemplate.world_type == 11
                    || m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.IsInUnionInvade
                    ||m_iUiLogic.MoudlePlay.LogicWorldBoss.InWorldBossCombat
                    || CGameMaster.Instance.BeIosReviewSvr
                    || m_iUiLogic.MoudlePlay.LogicUnion.UnionInstance.IsInUnionInstance
                    || m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.IsInUnionInvadeBossContend
                    || m_iUiLogic.MoudlePlay.LogicWorldBoss.InWorldBossCombat
                    || m_iUiLogic.MoudlePlay.LogicNewUnionWar.IsInNewUnionWarBattle
                    || m_iUiLogic.MoudlePlay.LogicSoloBoss.IsInSoloBoss
                    || m_iUiLogic.MoudlePlay.LogicParkour.BIsInParkourMap;
            }
        }


        public override void Init()
        {
            base.Init();
            // The cast throws InvalidCastException if the attached logic is not a
            // UiMainNoticeLogic.
            m_iUiLogic = (UiMainNoticeLogic)UiLogic;
            m_iUiLogic.EventAddNotice += AddNotice;
            ///监听请求邮件
            m_iUiLogic.MoudlePlay.LogicMail.EventReceiveMailInfo += OnReceiveMailInfoList;
            m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive += HideTipsbuttonActive;
            m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeStateChange += OnUnionInvadeStateChange;
        }



        /// <summary>
        ///     收到邮件列表
        /// </summary>
        /// <param name="mailInfoList"></param>
        void OnReceiveMailInfoList(List<CLogicMail.MailInfoData> mailInfoList)
        {
            // A mail notice is added only when there is at least one unread mail, and the unread
            // count is passed as the notice amount.
            if (m_iUiLogic.MoudlePlay.LogicMail.GetNoReadMailCount() > 0)
            {
                m_iUiLogic.MoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.MAIL, m_iUiLogic.MoudlePlay.LogicMail.GetNoReadMailCount());
            }
            // The handler removes itself, so only the first mail list after subscribing produces a
            // notice; later requests made on scene entry no longer reach it.
            m_iUiLogic.MoudlePlay.LogicMail.EventReceiveMailInfo -= OnReceiveMailInfoList;
        }

        private void HideTipsbuttonActive(bool key, bool direct)
        {

            // The upper table follows the tips button only outside the hidden modes, so the button
            // cannot reveal it while the interface is hidden.
            if (IsInHideInterfaceWorld == false)
            {
                if (m_uiTanleUp != null)
                {
                    CTools.SetActive(m_uiTanleUp.gameObject, key);
                    m_uiTanleUp.Reposition();
                }
            }
        }

        public override void OnSelfEnterScene()
        {
            LadderHideTheInterface(!IsInHideInterfaceWorld);

            SendRequestMailInfo();
            // On a battle server the countdown window is closed and no refresh timer is started.
            if (m_iUiLogic.MoudlePlay.bInBattleServer)
            {
                CloseDJSWindow();
            }
            else
            {
                if (m_DaoJiShiObj != null)
                {
                    // If the stored end time has passed or was never set (0), the method returns
                    // here, which also skips the timer and base.OnSelfEnterScene. With the end 30
                    // seconds ahead, the window shows, canShowFight turns false and listeners are
                    // told.
                    if (timer1 - (int)CGameMaster.Instance.CurServerTime <= 0)
                    {
                        return;
                    }
                    m_DaoJiShiObj.SetActive(true);
                    m_iUiLogic.canShowFight = false;
                    if (m_iUiLogic.EventCanShowFight != null)
                    {
                        m_iUiLogic.EventCanShowFight.Invoke (m_iUiLogic.canShowFight);
                    }
                }
                // A repeating one-second callback with this designer as owner; ReFreshTime stops
                // it once the end time passes.
                TimeCallBack.BeginForNormalCallBack (this, 1.0f, ReFreshTime, TimeCallBack.E_Style.E_Style_Repeat);
            }
            base.OnSelfEnterScene();
        }

        /// <summary>
        /// 天梯隐藏界面
        /// </summary>
        private void LadderHideTheInterface(bool key)
        {
            // The mail anchor and both tables follow the same flag, and each table repositions
            // after toggling so its visible children are laid out again.
            CTools.SetActive(m_aMenuRoalTabel, key);

            if (m_uiTanleIntermediate != null)
            {
                CTools.SetActive(m_uiTanleIntermediate.gameObject, key);
                m_uiTanleIntermediate.Reposition();
            }

            if (m_uiTanleUp != null)
            {
                CTools.SetActive(m_uiTanleUp.gameObject, key);
                m_uiTanleUp.Reposition();
            }

        }

        private void callbackUpDown(object iTarget)
        {
            // Rebuilds all notice panels; the callback target is ignored.
            AddNotice();
        }

        public override void Release()
        {
            // Each handler added in Init is removed here; removing a delegate that is not
            // subscribed, such as the countdown handler, leaves the event unchanged.
            m_iUiLogic.EventAddNotice -= AddNotice;
            //移除请求邮件
            m_iUiLogic.MoudlePlay.LogicMail.EventReceiveMailInfo -= OnReceiveMailInfoList;
            m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive -= HideTipsbuttonActive;
            m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeStateChange -= OnUnionInvadeStateChange;
            m_iUiLogic.MoudlePlay.LogicActivity.EventUpdateDJSInfo -= ShowDJSWindow;

            // Spawned panels in both lists are handed back to the logic before the base release.
            ToolsForUI.ClearPanelList(ref m_lMainNoticePanelList, m_iUiLogic);
            ToolsForUI.ClearPanelList(ref m_lMainNoticePanelListTwo, m_iUiLogic);
            base.Release();
        }


        /// <summary>
        /// 显示倒计时侧边窗口
        /// </summary>
        /// <param name="isOpen"></param>
        private void ShowDJSWindow(int timer, int activityId, bool isOpen)
        {
            if (m_DaoJiShiObj != null)
            {
                // On a battle server the window closes and none of the incoming countdown state is
                // stored.
                if (m_iUiLogic.MoudlePlay.bInBattleServer)
                {
                    CloseDJSWindow();
                    return;
                }
                Debug.Log ("显示执行   " + _isOpen);
                timer1 = timer;
                activityID = activityId;
                _isOpen = isOpen;
                m_DaoJiShiObj.SetActive(true);
                m_iUiLogic.canShowFight = false;
                ActiveBaseData activeData;
                // An activity ID missing from the table keeps the previous name, jump and panel
                // ID.
                if (ActiveBaseData.Dict.TryGetValue(activityID, out activeData))
                {
                    activityName = activeData.activityName;
                    if (activeData.arrCloseJumps.Length > 0)
                    {
                        // Only the first close jump is used, and an empty array keeps the one
                        // already stored.
                        close_jump = activeData.arrCloseJumps[0];
                    }
                    // The panel ID is overwritten only when the activity gives a value other than
                    // -1.
                    if (activeData.join_close_jump != -1)
                    {
                        panelID = activeData.join_close_jump;
                    }
                }
                
                TimeCallBack.BeginForNormalCallBack (this, 1.0f, ReFreshTime, TimeCallBack.E_Style.E_Style_Repeat);
            }

        }

        /// <summary>
        /// 关闭倒计时侧边窗口
        /// </summary>
        private void CloseDJSWindow()
        {
            if (m_DaoJiShiObj != null)
            {
                m_DaoJiShiObj.SetActive(false);
                // Closing sets canShowFight back to true and tells the listeners when there are
                // any.
                m_iUiLogic.canShowFight = true;
                if (m_iUiLogic.EventCanShowFight != null)
                {
                    m_iUiLogic.EventCanShowFight.Invoke (m_iUiLogic.canShowFight);
                }
            }
        }

        /// <summary>
        /// 刷新倒计时
        /// </summary>
        /// <param name="iTarget"></param>
        private void ReFreshTime(object iTarget)
        {

            if (m_uiCountdown != null)
            {

                // With an end time of 1000 and a server time of 910, 90 seconds are formatted. At
                // 1000 it still shows 0, and at 1001 the refresh stops and the window closes.
                if (timer1 - (int)CGameMaster.Instance.CurServerTime >= 0)
                {
                    int timer = timer1 - (int)CGameMaster.Instance.CurServerTime;
                    // The text ID is chosen by the open flag, with the activity name and the
                    // formatted remaining time as its arguments.
                    if (!_isOpen)
                    {
                        m_uiCountdown.text = CTools.GetTextByStrID(90300872, activityName, CTools.Get00_00TimeFormatBySeconds(timer));
                    }
                    else
                    {
                        m_uiCountdown.text = CTools.GetTextByStrID(90300873, activityName, CTools.Get00_00TimeFormatBySeconds(timer));
                    }
                }
                else
                {
                    TimeCallBack.StopAllSelf (this);
                    CloseDJSWindow();
                }
            }
        }

        /// <summary>
        /// 跳转到指定界面
        /// </summary>
        /// <param name="o"></param>
        private void GoSpeciPanel(GameObject o)
        {
            // close_jump starts as a new instance, so before any activity data arrives the jump
            // uses its default fields; nPara1 is cast to the UI type to open.
            if (close_jump != null)
            {
                m_iUiLogic.MoudlePlay.OpenUiForType((E_UIForType)close_jump.nPara1, close_jump.nPara2, close_jump.nPara3Pos, string.Empty, true);
            }
        }



        public override void ShowFinished()
        {
            base.ShowFinished();
            // The UnityEngine.Object bool check also treats a destroyed object as absent.
            if (m_DaoJiShiObj)
            {
                // Assigning onClick replaces any earlier click handler, so repeated ShowFinished
                // calls bind a single handler.
                UIEventListener.Get (m_DaoJiShiObj).onClick = GoSpeciPanel;
            }
            // Counts are pushed into the logic before the rebuild, so the panels built next
            // reflect them.
            RefreshNotice();
            AddNotice();
            LadderHideTheInterface (!IsInHideInterfaceWorld);
        }

        /// <summary>
        /// 刷新即时提示
        /// </summary>
        public void RefreshNotice()
        {
            // Before Init there is no logic, so no counts are pushed.
            if (m_iUiLogic == null)
            {
                return;
            }

            //组队
            m_iUiLogic.AddNotice (NoticType.GROUP_JOIN_APPLY, m_iUiLogic.MoudlePlay.TeamLogic.ApplyJoinCount);

            //邀请入队
            if (m_iUiLogic.MoudlePlay.TeamLogic.BeInviteTeamList != null)
            {
                // A null invite list pushes nothing for this type, and the friend and union lists
                // below follow the same rule; the pet counts are always pushed, even when 0.
                m_iUiLogic.AddNotice (NoticType.GROUP_JOIN_REQ, m_iUiLogic.MoudlePlay.TeamLogic.BeInviteTeamList.Count);
            }

            if (m_iUiLogic.MoudlePlay.SocialLogic.ApplyFriendList != null)
            {
                m_iUiLogic.AddNotice (NoticType.FRIEND_ADD, m_iUiLogic.MoudlePlay.SocialLogic.ApplyFriendList.Count);
            }

            //邀请工会
            if (m_iUiLogic.MoudlePlay.LogicUnion.UnionInvitationList != null)
            {
                m_iUiLogic.AddNotice (NoticType.UNION_INV, m_iUiLogic.MoudlePlay.LogicUnion.UnionInvitationList.Count);
            }

            //宠物求婚
            m_iUiLogic.AddNotice (NoticType.PET_MARRY, m_iUiLogic.MoudlePlay.SocialLogic.MarryLogic.HaveExpressNoReadMeNum);
            //宠物约会邀请
            m_iUiLogic.AddNotice (NoticType.PET_INVITE, m_iUiLogic.MoudlePlay.SocialLogic.MarryLogic.HaveBothFavorNum);
        }

        /// <summary>
        /// 请求邮件
        /// </summary>
        void SendRequestMailInfo()
        {
            // Only sends the request; the reply arrives through EventReceiveMailInfo.
            m_iUiLogic.MoudlePlay.LogicMail.GetMailInfos();
        }

        private void AddNotice()
        {
            // The rebuild starts from scratch: each list's panels are cleared through the logic
            // and a fresh list is assigned.
            ToolsForUI.ClearPanelList(ref m_lMainNoticePanelList, m_iUiLogic);
            m_lMainNoticePanelList = new List<UiMainNoticePanel>();
            ToolsForUI.ClearPanelList(ref m_lMainNoticePanelListTwo, m_iUiLogic);
            m_lMainNoticePanelListTwo = new List<UiMainNoticePanelTwo>();


            // Panels are created in the order the logic returns the notices.
            List<NoticeClass> listNotic = m_iUiLogic.GetNotic();

            for (int i = 0; i < listNotic.Count; i++)
            {
                // Types in the first group get the model prefab in the middle table and the second
                // group get model2 in the upper table; any other type creates nothing, and a group
                // is skipped when its table is missing.
                switch (listNotic[i].m_NoticType)
                {
                    case NoticType.ANNOUNCE:
                    case NoticType.GROUP_JOIN_REQ:
                    case NoticType.FORE_PROPERTY_ZZ:
                    case NoticType.UNION_INV:
                    case NoticType.FRIEND_ADD:
                    case NoticType.MAIL:
                    case NoticType.PRODUCTION_GET:
                    case NoticType.HOLIDAY_ALERT:
                    case NoticType.SPRING_ALERT:
                    case NoticType.Union_TeachApply:
                    case NoticType.GROUP_JOIN_APPLY:
                    case NoticType.PPTY_DUN_UPLEVEL:
                    case NoticType.BANQUET_ALERT:
                    case NoticType.PET_MARRY:
                    case NoticType.PET_INVITE:
                    case NoticType.GAME_SIGN_ALERT:
                    case NoticType.FORE_PROPERTY_ADVANCE_AGAIN:
                    case NoticType.UNIONST_CAB_INFLUENCE_REDUCE:
                    case NoticType.SAIL_JOB_ADVANCE:
                    case NoticType.Union_EscortRod:
                        if (m_uiTanleIntermediate != null)
                        {
                            AddPanelNotice(m_uiTanleIntermediate.transform, listNotic[i]);
                        }
                        break;
                    case NoticType.TASK_SUMBIT:
                    case NoticType.MYSTICAL:
                    case NoticType.TAKE_AWARD:
                    case NoticType.SHOP_SELL:
                    case NoticType.PRODUCTION_CHANGE:
                    case NoticType.ACTIVITY:
                    case NoticType.LIGHT:
                    case NoticType.READ_NEWS:
                    case NoticType.BUY:
                    case NoticType.TEAM_DECORATION:
                    case NoticType.UNION_DECORATION_FINISH:
                    case NoticType.UNION_DECORATION_STEAL:
                    case NoticType.SELECT_PPT:
                    case NoticType.SECRET_FOND_ALERT:
                    case NoticType.GROUP_DECORATION:
                    case NoticType.PUB_DECORATION:
                    case NoticType.MOMOCARD:
                    case NoticType.APPEARANCE:
                    case NoticType.SAIL_FUNSTATE_LOCK:
                        if (m_uiTanleUp != null)
                        {
                            AddPanelNoticeTwo(m_uiTanleUp.transform, listNotic[i]);
                        }
                        break;
                }
            }

            // Reposition runs after all children are added, so each table lays out its new panels
            // in a single pass.
            if (m_uiTanleIntermediate != null)
            {

                m_uiTanleIntermediate.Reposition();
            }

            if (m_uiTanleUp != null)
            {
                m_uiTanleUp.Reposition();
            }
        }


        /// <summary>
        ///     添加提示
        /// </summary>
        /// <param name="aNoticeClass"></param>
        void AddPanelNoticeTwo(Transform trans, NoticeClass aNoticeClass)
        {
            GameObject aGameObject = m_iUiLogic.AddPanelWithPath ("Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/NewEventNoticeWindow_model2.prefab", trans);
            if (aGameObject != null)
            {
                UiMainNoticePanelTwo aUiMainNoticePanel = aGameObject.GetComponent<UiMainNoticePanelTwo>();
                if (aUiMainNoticePanel != null)
                {
                    // The panel is initialised before it is tracked, and only objects carrying the
                    // component enter the list; scale and position are reset in either case.
                    aUiMainNoticePanel.Init(m_iUiLogic, aNoticeClass);
                    m_lMainNoticePanelListTwo.Add(aUiMainNoticePanel);
                }
                aGameObject.transform.localScale = Vector3.one;
                aGameObject.transform.localPosition = Vector3.zero;
            }
        }

        void AddPanelNotice(Transform trans, NoticeClass aNoticeClass)
        {
            GameObject aGameObject = m_iUiLogic.AddPanelWithPath ("Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/NewEventNoticeWindow_model.prefab", trans);
            if (aGameObject != null)
            {
                // Scale and position are reset to identity under the table before the panel is
                // initialised, so the table's layout places it.
                aGameObject.transform.localScale = Vector3.one;
                aGameObject.transform.localPosition = Vector3.zero;
                UiMainNoticePanel aUiMainNoticePanel = aGameObject.GetComponent<UiMainNoticePanel>();
                if (aUiMainNoticePanel != null)
                {
                    aUiMainNoticePanel.Init(m_iUiLogic, aNoticeClass);
                    m_lMainNoticePanelList.Add(aUiMainNoticePanel);
                }
            }
        }

        /// <summary>
        /// 入侵进入结束
        /// </summary>
        /// <param name="state"></param>
        void OnUnionInvadeStateChange(bool state)
        {
            // A change in the union invade state re-evaluates the hidden modes and shows or hides
            // the tables to match.
            LadderHideTheInterface(!IsInHideInterfaceWorld);
        }

    }
}
