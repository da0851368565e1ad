/*
 * Keeps a list of main-screen notices with at most one entry per NoticType, and raises
 * EventAddNotice whenever an entry is added, replaced or removed. A caller usually goes through
 * AddNotice(type, count): a positive count opens the window if needed, then OpenNoticeLinkWnd
 * pairs the type with a callback that opens the matching screen and stores it through the callback
 * overload of AddNotice, while a count of zero or less removes the entry instead. Open subscribes
 * OnSelfEnterScene to World.EventSelfEnterScene and loads the window prefab plus two item prefabs.
 * Close unsubscribes and clears the list. RemoveNoticeByBattleServer and RemoveNoticeSuccess drop
 * fixed sets of activity notices, one RemoveNotice call per type.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using message;
using RENLABEX.Engine;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 提示条
    /// </summary>
    /// 
    public class NoticeClass
    {
        /// <summary>
        /// 类型
        /// </summary>
        public NoticType m_NoticType;
        /// <summary>
        /// 回调方法
        /// </summary>
        public System.Action m_CallBack;
        /// <summary>
        /// 是否在点击是关闭
        /// </summary>
        public bool IsClose = true;
        /// <summary>
        /// 数量
        /// </summary>
        public int m_nCount = 1;
    }

    public partial class UiMainNoticeLogic : BomberUiLogicBase
    {
        /// <summary>
        /// The sprite id a notice is shown with; Normal is the plain notice.
        /// </summary>
        public enum ENoticeType
        {
            Normal = 0,
        }

        #region 成员变量

        /// <summary>
        /// Queue of event notices on the main screen; each type appears at most once.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// EventAddNotice carries no data about which notice changed; listeners get the current
        /// state from GetNotic.
        /// </summary>
        public delegate void DelegateAddNotice();

        public delegate void DelegateCanShowFight(bool isShow);

        /// <summary>
        /// 添加提示
        /// </summary>
        public DelegateAddNotice EventAddNotice;

        /// <summary>
        /// 是否能显示战斗
        /// </summary>
        public DelegateCanShowFight EventCanShowFight;
        /// <summary>
        /// 可以显示战斗
        /// </summary>
        public bool canShowFight = false;

        /// <summary>
        /// 提示类型集合
        /// </summary>
        private List<NoticeClass> m_aNotic = new List<NoticeClass>();

        /// <summary>
        /// 加载主界面
        /// </summary>
        public const string const_strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/ui_NewEventNoticeWindow.prefab";

        /// <summary>
        /// 提示信息的Item
        /// </summary>
        public const string const_strNoticeItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/NewEventNoticeWindow_model.prefab";
        
        /// <summary>
        /// 通知的item
        /// </summary>
        public const string const_strNoticeItemPathTwo = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/NewEventNoticeWindow_model2.prefab";

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        #endregion 成员变量

        #region 功能函数
        /// <summary>
        /// Only stores the module here; no event is subscribed and no resource is requested until
        /// Open.
        /// </summary>
        public UiMainNoticeLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            // When the window is already showing, Open first runs Close. That clears the notice
            // list and removes the scene handler, so a second Open never subscribes
            // OnSelfEnterScene twice.
            if (IsShowing)
            {
                Close();
            }

            // This subscription is paired with the removal in Close, so each Open and Close pair
            // leaves the event as it found it.
            m_iMoudlePlay.World.EventSelfEnterScene += OnSelfEnterScene;

            // The window prefab loads as the main UI. The two notice item prefabs load as panels
            // that go inside it.
            AddNeedResources(const_strPath, BomberUiLogicBase.TUiResourceType.EUi, false);
            AddNeedResources(const_strNoticeItemPath, BomberUiLogicBase.TUiResourceType.EPanel,false);
            AddNeedResources(const_strNoticeItemPathTwo, BomberUiLogicBase.TUiResourceType.EPanel, false);
            
			base.Open();
        }

        /// <summary>
        /// Closing drops every queued notice, so any notice that was not shown is lost.
        /// </summary>
        public override void Close()
        {
            base.Close();
            m_iMoudlePlay.World.EventSelfEnterScene -= OnSelfEnterScene;

            // Clearing here does not raise EventAddNotice, so listeners are not told through that
            // event that the notices are gone.
            m_aNotic.Clear();
        }

        /// <summary>
        /// 清除因战斗服消失的提示
        /// </summary>
        public void RemoveNoticeByBattleServer()
        {
            /// <summary>
            /// 欢迎词
            /// </summary>
            RemoveNotice(NoticType.Union_Welcome);
            /// <summary>
            /// 工会宴会
            /// </summary>
            RemoveNotice(NoticType.Union_Party);
            /// <summary>
            /// 工会问答
            /// </summary>
            RemoveNotice(NoticType.Union_Answer);
            /// <summary>
            /// 工会活跃教学
            /// </summary>
            RemoveNotice(NoticType.Union_TeachActive);
            /// <summary>
            /// 工会旗子
            /// </summary>
            RemoveNotice(NoticType.Union_WinsTheFlag);
            /// <summary>
            /// 公会Boss
            /// </summary>
            RemoveNotice(NoticType.Union_Boss);
            /// <summary>
            /// 混沌战场
            /// </summary>
            RemoveNotice(NoticType.Ladder_10V10);
            /// <summary>
            /// 竞技场
            /// </summary>
            RemoveNotice(NoticType.Ladder_5V5);
            /// <summary>
            /// 经验副本
            /// </summary>
            RemoveNotice(NoticType.Dungeon);
            /// <summary>
            /// 心得排行
            /// </summary>
            RemoveNotice(NoticType.Questionnaires);
            /// <summary>
            /// 玩法合集
            /// </summary>
            RemoveNotice(NoticType.GrabMaterial);
            /// <summary>
            /// 标镖
            /// </summary>
            RemoveNotice(NoticType.TransportDartCar);
            /// <summary>
            /// 工会战
            /// </summary>
            RemoveNotice(NoticType.Union_UnionWarTip);
            /// <summary>
            /// 工会战开启
            /// </summary>
            RemoveNotice(NoticType.Union_UnionWarOpen);
            /// <summary>
            /// 好友申请
            /// </summary>
            RemoveNotice(NoticType.Friend_Apply);
            /// <summary>
            /// 世界BOSS
            /// </summary>
            RemoveNotice(NoticType.WorldBoss);
            /// <summary>
            /// 工会入侵
            /// </summary>
            RemoveNotice(NoticType.UnionInvade);
            /// <summary>
            /// 工会入侵争夺
            /// </summary>
            RemoveNotice(NoticType.UnionInvadeBossContend);
            /// <summary>
            /// 表白我
            /// </summary>
            RemoveNotice(NoticType.ExpressMeNotify);
            /// <summary>
            /// 双方偏爱
            /// </summary>
            RemoveNotice(NoticType.BothFavorNotify);
            /// <summary>
            /// 情侣
            /// </summary>
            RemoveNotice(NoticType.HaveMate);
            /// <summary>
            /// 工会副本挖矿
            /// </summary>
            RemoveNotice(NoticType.UnionDragonVein);
            /// <summary>
            /// 抢矿通知
            /// </summary>
            RemoveNotice(NoticType.DragonVeinNotify);
            /// <summary>
            /// 个人战
            /// </summary>
            RemoveNotice(NoticType.SoloWar);
            /// <summary>
            /// 远征
            /// </summary>
            RemoveNotice(NoticType.RaidersLostArk);
        }

        /// <summary>
        /// 清除成功退出战斗服的提示
        /// </summary>
        public void RemoveNoticeSuccess()
        {
            //战斗服活动经过后退出战斗服，移除提示。
            RemoveNotice(NoticType.Union_UnionWarTip);
            // These types are a subset of those in RemoveNoticeByBattleServer; guild welcome,
            // party, answer and similar notices stay. Each call raises EventAddNotice only if that
            // type was present.
            RemoveNotice(NoticType.Union_UnionWarOpen);
            RemoveNotice(NoticType.Ladder_10V10);
            RemoveNotice(NoticType.Ladder_5V5);
            RemoveNotice(NoticType.GrabMaterial);
            RemoveNotice(NoticType.TransportDartCar);
            RemoveNotice(NoticType.WorldBoss);
            RemoveNotice(NoticType.UnionInvade);
            RemoveNotice(NoticType.UnionDragonVein);
            RemoveNotice(NoticType.SoloWar);
            RemoveNotice(NoticType.RaidersLostArk);
        }

        /// <summary>
        /// Places this window on the main-UI level rather than the pop-up level.
        /// </summary>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        #endregion 功能函数


        #region 组队提示逻辑
        /// <summary>
        /// 添加提示，
        /// </summary>
        /// <param name="eNoticeType"></param>
        /// <param name="count"></param>
        public void AddNotice(NoticType eNoticeType, int count)
        {
            // A count of zero or less only removes the entry and never opens the window. For
            // example, AddNotice(Mail_New, 0) just drops the mail notice.
            if (count <= 0)
            {
                // 如果数量小于等于0就关闭该提醒
                RemoveNotice(eNoticeType);
                return;
            }
            //如果界面没有展开，就展开主界面
            if (!IsShowing)
            {
                // The guard matters because Open closes an already showing window first, and that
                // close would clear every queued notice. Calling Open only while hidden keeps the
                // existing entries.
                Open();
            }
            //界面已经展开就更新数量
            OpenNoticeLinkWnd(eNoticeType, count);
        }

        /// <summary>
        /// 打开提示指向的界面
        /// </summary>
        /// <param name="eNoticeType"></param>
        /// <param name="count"></param>
        public void OpenNoticeLinkWnd(NoticType eNoticeType, int count)
        {
            // This stores rather than opens: each branch files a notice whose callback opens the
            // linked screen when it is later invoked. A type with no branch here adds nothing, so
            // for such a type AddNotice(type, count) only opens the window.
            if (NoticType.Team_ApplyJoin == eNoticeType)
            {
                // Passes false for IsClose. Only the Union_Invite and Mail_New branches pass true.
                AddNotice(eNoticeType, delegate ()
                {
                    m_iMoudlePlay.TeamLogic.UIApplyTeamLogic.Open();
                }, false, count);
            }
            else if (NoticType.Team_Invite == eNoticeType)
            {
                AddNotice(eNoticeType, delegate ()
                {
                    // A new UiBeInvitedTeamLogic is built on each invocation instead of reusing
                    // one held by the module.
                    new UiBeInvitedTeamLogic(MoudlePlay).Open();

                }, false, count);
            }
            else if (NoticType.Transfer == eNoticeType)
            {
                AddNotice(eNoticeType, delegate ()
                {
                    m_iMoudlePlay.TeamLogic.PromptConfirmWindow(-1, true);

                }, false, count);
            }
            else if (NoticType.Union_Invite == eNoticeType)
            {
                AddNotice(eNoticeType, delegate ()
                {
                    //工会界面邀请状态
                    m_iMoudlePlay.UiUnionListLogic.OpenUnionList(E_UnionListType.Apply,E_UnionListToggle.InviteState);

                }, true, count);
            }
            else if (NoticType.Friend_Apply == eNoticeType)
            {
                AddNotice(eNoticeType, delegate ()
                {
                    // Goes through CGameMaster's module rather than m_iMoudlePlay and passes a
                    // single true value as the object parameter.
                    CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.UI_Friends, 0, 0, "", new object[]{true});
                }, false, count);
            }
            else if (NoticType.Mail_New == eNoticeType)
            {
                AddNotice(eNoticeType, delegate ()
                {
                    RENLABEX.Game.CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.UI_Mail);
                }, true, count);
            }
            else if (NoticType.Union_Apply == eNoticeType)
            {
                AddNotice(eNoticeType, delegate ()
                {
                    m_iMoudlePlay.UnionMemberApplyListLogic.Open();

                }, false, count);
            }
            else if (NoticType.Union_TeachApply == eNoticeType)
            {
                AddNotice(eNoticeType, delegate ()
                {
                    m_iMoudlePlay.TeachApplyListLogic.Open();
                }, false, count);
            }
            else if (NoticType.DragonTeamUpLevel == eNoticeType)
            {
                AddNotice(eNoticeType, delegate ()
                {
                    m_iMoudlePlay.DragonLogic.OpenDragonGroupLevelScene();
                }, false, count);
            }
            else if (NoticType.Team_Chat == eNoticeType)
            {
                AddNotice(eNoticeType, delegate ()
                {
                    // The channel type is set before Open so that the chat window opens on the
                    // team channel.
                    m_iMoudlePlay.SocialLogic.ChatMain.CurrShowType = E_ChannelShowType.Team;
                    m_iMoudlePlay.SocialLogic.ChatMain.Open();
                    // Opening team chat clears its own notice by sending a count of 0.
                    m_iMoudlePlay.UiMainNoticeLogic.AddNotice(NoticType.Team_Chat, 0); 
                }, false, count);
            }
            else if (NoticType.BothFavorNotify == eNoticeType)
            {
                AddNotice(eNoticeType, delegate ()
                {
                    m_iMoudlePlay.SocialLogic.MarryLogic.AskForBothFavorList();
                }, false, count);
            }
            else if (NoticType.ExpressMeNotify == eNoticeType)
            {
                AddNotice(eNoticeType, delegate ()
                {
                    m_iMoudlePlay.SocialLogic.MarryLogic.OpenExpressToMeWindow();
                }, false, count);
            }
            else if (NoticType.HaveMate == eNoticeType)
            {
                AddNotice(eNoticeType, delegate ()
                {
                    m_iMoudlePlay.SocialLogic.MarryLogic.UiMarriageLogic.Open();
                }, false, count);
            }
            else if (NoticType.NewGift == eNoticeType)
            {
                AddNotice(eNoticeType, delegate ()
                {
                    // With no role data the callback does nothing, since the details window needs
                    // the role id and name.
                    if (m_iMoudlePlay.RoleInfo != null)
                    {
                        m_iMoudlePlay.PlayerObtainGiftDetailsLogic.Open(m_iMoudlePlay.RoleInfo.RoleId, m_iMoudlePlay.RoleInfo.RoleName);
                    }
                }, false, count);
            }
            else if (NoticType.UnionDragonVein == eNoticeType)
            {
                AddNotice(eNoticeType, delegate ()
                {
                    m_iMoudlePlay.OpenUiForType(E_UIForType.UI_UnionDragonVein, 2);
                }, false, count);
            }
            else if (NoticType.DragonVeinNotify == eNoticeType)
            {
                AddNotice(eNoticeType, delegate ()
                {
                    //打开抢矿通知界面
                    m_iMoudlePlay.LogicUnionDragonVein.DragonVeinAuctionNoticeLogic.Open();
                }, false, count);
            }
        }

        /// <summary>
        /// 获取提示队列
        /// </summary>
        /// <returns></returns>
        public List<NoticeClass> GetNotic()
        {
            // Returns the live list and not a copy, so a caller that changes it changes the queue
            // itself without raising EventAddNotice.
            return m_aNotic;
        }

        /// <summary>
        /// 判断是否有该提醒
        /// </summary>
        /// <param name="Notic"></param>
        /// <returns></returns>
        public bool IsHasANotice(NoticType Notic)
        {
            // Matches by type only. The stored count and callback play no part in the result.
            for (int i = 0; i < m_aNotic.Count; i++)
            {
                if (m_aNotic[i].m_NoticType == Notic)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 添加提示
        /// </summary>
        /// <param name="Notic">提示的类型</param>
        /// <param name="CallBack">回调方法</param>
        public void AddNotice(NoticType Notic, System.Action CallBack, bool IsClose = true, int count = 1)
        {
            // A new NoticeClass is built on every call. When one with the same type exists, the
            // old object is replaced, so any reference held to it keeps its old count and
            // callback.
            NoticeClass notice = new NoticeClass();
            notice.m_NoticType = Notic;
            notice.IsClose = IsClose;
            notice.m_CallBack = CallBack;
            notice.m_nCount = count;
            switch (notice.m_NoticType)
            {
                // Types not listed in this switch keep the count as passed. For example,
                // Team_Invite with count 3 is stored as 3, and a repeat with 3 looks the same as
                // before.
                case NoticType.Union_Welcome:
                case NoticType.Union_Party:
                case NoticType.Union_Answer:
                case NoticType.Union_Boss:
                case NoticType.Union_TeachActive:
                case NoticType.Union_WinsTheFlag:
                case NoticType.Ladder_10V10:// 混战
                case NoticType.Ladder_5V5: //竞技场
                case NoticType.Dungeon:
                case NoticType.Questionnaires:
                case NoticType.GrabMaterial:
                case NoticType.TransportDartCar:
                case NoticType.Union_UnionWarTip:
                case NoticType.Union_UnionWarOpen:
                case NoticType.WorldBoss:
                case NoticType.UnionInvade:
                case NoticType.UnionInvadeBossContend:
				//个人战 和远征 允许反复触发提示
                case NoticType.SoloWar:	
                case NoticType.RaidersLostArk:
                    {
                        // For these activity types a count other than 1 is made unique, so a
                        // repeat trigger never equals the one before and shows again. For example,
                        // count 2 at tick 500 gives 2500.
                        if (count != 1)
                        {
                            // A large count times 1000 plus the tick can overflow int and wrap
                            // around.
                            notice.m_nCount = count * 1000 + CTools.TickCount();
                        }
                        break;
                    }
            }

            //防止反复添加
            bool isAdd = true;
            // Null entries are skipped here and never removed.
            for (int i = 0; i < m_aNotic.Count; i++)
            {
                // Replacing in place keeps the type's position in the list. A new type is
                // appended, so the list runs in order of first arrival.
                if (m_aNotic[i] != null && m_aNotic[i].m_NoticType == Notic)
                {
                    m_aNotic[i] = notice;
                    isAdd = false;
                    break;
                }
            }
            if (isAdd)
            {
                m_aNotic.Add(notice);
            }
            // Fires on every add or replace, even when the new entry carries the same count as the
            // old one.
            if (EventAddNotice != null)
            {
                EventAddNotice.Invoke();
            }
        }

        /// <summary>
        /// 移除提示
        /// </summary>
        /// <param name="Notic"></param>
        public void RemoveNotice(NoticType Notic)
        {
            // When no entry matches, the list is left as it was and EventAddNotice is not raised.
            for (int i = 0; i < m_aNotic.Count; i++)
            {
                // Only the first match is removed, which is enough because entries are unique by
                // type. The callback is cleared first so a held reference cannot fire it.
                if (m_aNotic[i] != null && m_aNotic[i].m_NoticType == Notic)
                {
                    m_aNotic[i].m_CallBack = null;
                    // RemoveAt shifts later entries down. The return right after it keeps the loop
                    // from going on with shifted indices.
                    m_aNotic.RemoveAt(i);
                    if (EventAddNotice != null)
                    {
                        EventAddNotice.Invoke();
                    }
                    return;
                }
            }
        }
        #endregion


    }
}
