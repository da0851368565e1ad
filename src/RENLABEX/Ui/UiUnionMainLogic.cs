/*
 * Logic for the union main page, a frame view that loads the main window and its activity,
 * activity-list and union-details prefabs. Open subscribes to union info, icon, activity and
 * notice events, asks the union logic for dynamic info, then opens the base view. Each event is
 * relayed to the matching public delegate for the view, and Close unsubscribes all four. A union
 * info refresh can also open the welcome page and, for a president without a subpresident, show a
 * one-time prompt that leads to the member page. Most other public methods pass button clicks on
 * to the union logic or to other windows.
 */
namespace RENLABEX.Ui
{
    using Data;
    using Game;
    using message;
    using System.Collections.Generic;
    using UnityEngine;

    public class UiUnionMainLogic : UiFrameViewLogic
    {
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/ui_Union_MainWindow.prefab";
        public const string strActivePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/UnionMain_ActivityModel.prefab";
        public const string strActiveGroup = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/UnionMain_ActivityListModel.prefab";
        public const string strUnionInfoPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/UnionMain_unionparticularsModel.prefab";
        private CMoudlePlay m_iMoudlePlay;
        public DelegateRefreshUnionInfo EventRefreshUnionInfo;
        public DelegateRefreshUnionIconInfo EventRefreshUnionIconInfo;
        public DelegateRefreshUnionActivityInfo EventRefreshUnionActivityInfo;
        public DelegateRefreshUnionNoticeInfo EventRefreshUnionNoticeInfo;
        /// <summary>
        /// Arms the subpresident prompt. Open sets it true each time, and showing the prompt clears
        /// it, so the prompt appears at most once per opening.
        /// </summary>
        private bool m_bShowTip = false;
        private UiActivtyTipLogic m_aActivetyTips=null;

        public Game.CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }


        public UiUnionMainLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }
        public override void Close()
        {
            m_iMoudlePlay.LogicUnion.EventRefreshUnionInfoChange -= new CLogicUnion.DelegateRefreshUnionInfoChange(this.RefreshUnionInfoChange);
            m_iMoudlePlay.LogicUnion.EventChangeUnionIconInfo -= new CLogicUnion.DelegateChangeUnionIconInfo(this.RefreshUnionIconInfoChange);
            m_iMoudlePlay.LogicUnion.EventRefreshUnionActivity -= new CLogicUnion.DelegateRefreshUnionActivity(RefreshUnionActivityInfoChange);
            m_iMoudlePlay.LogicUnion.EventRefreshUnionNotice -= new CLogicUnion.DelegateRefreshUnionNotice(RefreshUnionNoticeInfoChange);
            m_aActivetyTips = null;

            // The dragon team details window, if it exists and is showing, is closed together with
            // this page.
            if (MoudlePlay.DragonLogic.MyUiDragonTeamDetailsLogic != null && MoudlePlay.DragonLogic.MyUiDragonTeamDetailsLogic.IsShowing)
            {
                MoudlePlay.DragonLogic.MyUiDragonTeamDetailsLogic.Close();
            }
            
            m_bShowTip = true;
            base.Close();
        }
        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }

        /// <summary>
        /// Closing first when already showing removes the four handlers before they are added
        /// again, so each event reaches this page once.
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(strPath, TUiResourceType.EUi);
            AddNeedResources(strActivePath, TUiResourceType.EPanel);
            AddNeedResources(strActiveGroup, TUiResourceType.EPanel);
            AddNeedResources(strUnionInfoPath, TUiResourceType.EPanel);

            m_iMoudlePlay.LogicUnion.EventRefreshUnionInfoChange += new CLogicUnion.DelegateRefreshUnionInfoChange(this.RefreshUnionInfoChange);
            m_iMoudlePlay.LogicUnion.EventChangeUnionIconInfo += new CLogicUnion.DelegateChangeUnionIconInfo(this.RefreshUnionIconInfoChange);
            m_iMoudlePlay.LogicUnion.EventRefreshUnionActivity += new CLogicUnion.DelegateRefreshUnionActivity(RefreshUnionActivityInfoChange);
            m_iMoudlePlay.LogicUnion.EventRefreshUnionNotice += new CLogicUnion.DelegateRefreshUnionNotice(RefreshUnionNoticeInfoChange);

            // Sent after subscribing, so the refresh handlers are already in place for the
            // results.
            m_iMoudlePlay.LogicUnion.SendRequestUnionDynamicInfoMsg();
            m_bShowTip = true;
            base.Open();
        }

        //----------------UI数据刷新根据事件接口刷新Ui-----------------------
        private void RefreshUnionInfoChange(CUnionInfo unionInfo)
        {
            // Passes the new info to the view first, then handles the two one-off popups.
            if (EventRefreshUnionInfo != null)
            {
                this.EventRefreshUnionInfo(unionInfo);
            }
            // The flag is cleared before the welcome page opens, so the page appears once each
            // time the union logic sets the flag.
            if (MoudlePlay.LogicUnion.PopupWelcomePage)
            {
                MoudlePlay.LogicUnion.PopupWelcomePage = false;
                m_iMoudlePlay.UnionWelcomeLogic.Open();
            }
            if (m_bShowTip)
            {
                // Example: a president of a 12-member union with no subpresident gets the prompt,
                // and the flag drops to false. With 9 members nothing shows and the flag stays
                // armed, so a later refresh at 10 members can still show it.
                if (MoudlePlay.LogicUnion.IsPresident() 
                    && MoudlePlay.LogicUnion.playerUnionInfo.SubpresidentCount == 0 
                    && MoudlePlay.LogicUnion.playerUnionInfo.UnionMemberNum >= 10)
                {
                    m_bShowTip = false;
                    // Single-button box built from text ids; its button opens the union member
                    // page through OpenUnionMemberPage.
                    m_iMoudlePlay.UiMessageBoxLogic.OpenSingleBtnBox(
                        90161208
                        , CTools.GetTextByStrID(90161209)
                        , 90090046
                        , OpenUnionMemberPage
                        , false
                        , true
                        );
                }
            }
        }
        private void OpenUnionMemberPage()
        {
            m_iMoudlePlay.OpenFunction(E_UIForType.UI_UnionMember);
        }

        private void RefreshUnionIconInfoChange(CUnionIconInfo unionIconInfo)
        {
            if (EventRefreshUnionIconInfo != null)
            {
                this.EventRefreshUnionIconInfo(unionIconInfo);
            }
        }

        private void RefreshUnionNoticeInfoChange(string notice)
        {
            if (EventRefreshUnionNoticeInfo != null)
            {
                this.EventRefreshUnionNoticeInfo(notice);
            }
        }

       

        private void RefreshUnionActivityInfoChange(List<CUnionActivityInfo> activityinfo)
        {
            if (EventRefreshUnionActivityInfo != null)
            {
                this.EventRefreshUnionActivityInfo(activityinfo);
            }
        }
        //-------------UI界面点击事件接口--------------


        /// <summary>
        /// 联盟商店兑换
        /// </summary>
        public void SendRequestUnionForeigncurrencyMsg(int id)
        {
            m_iMoudlePlay.LogicUnion.SendRequestUnionForeigncurrencyMsg(id);
        }


        /// <summary>
        /// 打开联盟商店
        /// </summary>
        public void OpenUnionShop(UnionActivityData activityData)
        {
            // Activity data without a go-to target does nothing; otherwise the target's window
            // type and its two parameters are passed to OpenUiForType.
            if (activityData.aUiGoTo!=null)
            {
                GotoUI aToUI = activityData.aUiGoTo;
                this.m_iMoudlePlay.OpenUiForType(aToUI.eType, aToUI.nPara1, aToUI.nPara2);
            }
        }
        public void OpenChooseUnionIconUI()
        {
        }
        /// <summary>
        /// This and OpenPublicityPanel create a new logic instance on each call rather than reusing
        /// one from the module.
        /// </summary>
        public void OpenUnionReviewPanel()
        {
            new UiUnionReviewWindowLogic(m_iMoudlePlay).Open();
        }
        public void OpenPublicityPanel()
        {
            new UiUnionPublicityInputLogic(m_iMoudlePlay).Open();
        }

        public void OnActiveItemClick(UnionActivityData activityData)
        {
            MoudlePlay.LogicUnion.OnActiveItemClick(activityData, this);
        }

        public void OpenDragonVeinTreasury()
        {
        }
        /// <summary>
        /// 申请加入联盟,打开有申请状态的联盟列表
        /// </summary>
        public void OpenJoinUnionUI()
        {
            this.m_iMoudlePlay.UiUnionListLogic.OpenUnionList(E_UnionListType.Apply);
        }

        public void OpenVisitUnionListUI()
        {
            this.m_iMoudlePlay.UiUnionListLogic.OpenUnionList(E_UnionListType.Visit);
        }
        public void OpenUnionRelationshipUI()
        {
            this.m_iMoudlePlay.UiUnionRelationshipListViewLogic.Open();
        }

        /// <summary>
        /// 编辑联盟公告
        /// </summary>
        public void OpenEditUnionNotice()
        {
            this.m_iMoudlePlay.UiUnionNoticeLogic.Open();
        }

        public void SendRequestUpdateUnionActiveInfo(int activeId)
        {
            this.m_iMoudlePlay.LogicUnion.SendRequestUpdateActiveMsg(activeId);
        }

        public void GotoTerritory()
        {
            // The territory request is refused with a notice while LogicLadder reports IsInLadder.
            if(m_iMoudlePlay.LogicLadder.IsInLadder)
            {
                m_iMoudlePlay.ShowNotice(90094684,0);
                return;
            }
            m_iMoudlePlay.LogicUnion.SendRequestGotoTerritory(m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionId);
            // After the request is sent, the parent frame is closed, not only this page.
            this.ParentLogic.Close();
        }

        public void OnClcikGetReward()
        {
            m_iMoudlePlay.LogicUnion.SendToSeverGetReward();
        }

        //返回布尔值 是否所有奖励都领取了
        public bool AlreadyReceivedAllAwards()
        {
            return m_iMoudlePlay.LogicUnion.AlreadyReceivedAllAwards();
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_Union;
        }
       public void OpenUnionOrder()
        {
            if (m_iMoudlePlay != null)
            {
                 m_iMoudlePlay.LogicUnion.UnionOrder.GetUnionOrderCurStateInfo();
            }
        }

        public delegate void DelegateRefreshUnionActivityInfo(List<CUnionActivityInfo> activityinfo);

        public delegate void DelegateRefreshUnionIconInfo(CUnionIconInfo unionIconInfo);

        public delegate void DelegateRefreshUnionInfo(CUnionInfo unionInfo);

        public delegate void DelegateRefreshUnionNoticeInfo(string notice);
    }
}
