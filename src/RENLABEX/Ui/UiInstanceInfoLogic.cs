/*
 * Drives the instance info window. OpenWithInstanceId looks up the instance group, Open loads the
 * window prefabs and ties Close to the matching-success event, and Close clears the group and
 * instance data and removes that tie. While the window is shown, its actions check stamina and
 * team role, then send a solo match, open the team list with a saved target, show the record
 * window or claim a first-clear reward. The instance data is set through MyInstanceData, not by
 * opening, and the match, team-list and reward actions read its id.
 */
using System;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiInstanceInfoLogic : BomberUiLogicBase
    {
        private const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CopyInfowindow/ui_copyInfoWindow.prefab";

		public const string strCommonItemPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";

        InstanceData m_aInstanceData = null;
        public InstanceData MyInstanceData
        {
            get { return m_aInstanceData; }
            set 
            { 
                m_aInstanceData = value;
            }
        }

        InstanceGroupData m_aInstanceGroupData = null;
		public InstanceGroupData MyInstanceGroupData { get { return m_aInstanceGroupData; } }

        RENLABEX.Game.CMoudlePlay m_aMoudlePlay = null;
		public RENLABEX.Game.CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        public UiInstanceInfoLogic(RENLABEX.Game.CMoudlePlay iMoudlePlay)
        {
            m_aMoudlePlay = iMoudlePlay;
        }

        public void OpenWithInstanceId( int nInstanceGroupId )
        {
            // Closing must come before the lookup because Close nulls the group data; closing
            // afterwards would wipe the group just found.
            if(IsShowing)
            {
                Close();//先关闭，再预加载
            }
            // On a miss, TryGetValue sets the out field to null, so a failed lookup also leaves
            // nothing for Open to show.
            if(!InstanceGroupData.Dict.TryGetValue(nInstanceGroupId, out m_aInstanceGroupData))
            {
                return;
            }
            if(m_aInstanceGroupData == null)
            {
                return;
            }
			Open();
        }

        public override void Open()
        {
			// Without group data nothing is loaded or subscribed, and the base window does not
			// open.
			if (m_aInstanceGroupData == null)
			{
				return;
			}
            AddNeedResources(strPathUi, TUiResourceType.EUi);

			AddNeedResources(strCommonItemPathUi, TUiResourceType.EPanel);
			// Once matching succeeds the window closes itself. Close removes this handler again,
			// and removing a handler that is not attached does nothing.
			m_aMoudlePlay.InstanceLogic.EventRefreshInstanceMatchingOK += Close;
            base.Open();
        }

        public override void Close()
        {
            // Both data fields are cleared so a later open cannot show the previous instance.
            // MyInstanceData has to be assigned again after the next open.
            m_aInstanceData = null;
            m_aInstanceGroupData = null;
            m_aMoudlePlay.InstanceLogic.EventRefreshInstanceMatchingOK -= Close;
            base.Close();
        }

        public bool SelfInTeam()
        {
            return m_aMoudlePlay != null && m_aMoudlePlay.TeamLogic != null && m_aMoudlePlay.TeamLogic.InTeam();
        }

        public bool SelfIsLeader()
        {
            return m_aMoudlePlay != null && m_aMoudlePlay.TeamLogic != null && m_aMoudlePlay.TeamLogic.SelfIsLeader();
        }

        public E_TeamTarget TeamTarget
        {
            get
            {
                // Falls back to E_Common when the module, its team logic or the team info is null.
                if (m_aMoudlePlay != null && m_aMoudlePlay.TeamLogic != null && m_aMoudlePlay.TeamLogic.MyTeamInfo != null)
                {
                    return m_aMoudlePlay.TeamLogic.MyTeamInfo.aTeamTarget.Type;
                }
                return E_TeamTarget.E_Common;
            }
        }

        /// <summary>
        /// Stamina is checked first. If it is below the cost, the player is offered a fast-use
        /// stamina item when one is found, otherwise the buy-stamina prompt, and no match is sent.
        /// With 5 stamina and a cost of 6 the check diverts; with 6 it passes. A team member who is
        /// not the leader only gets a notice. Solo players and leaders send a match for
        /// MyInstanceData's id, which must be set by then.
        /// </summary>
        public void StartMatch(int nCostNum, bool bOnself = false)
        {
            if (m_aMoudlePlay.RoleInfo.Physical < nCostNum)
            {
                // 体力不足,跳转道具使用界面
                int m_nItemid;
                // A found item id of zero counts as no item, so the code falls through to the
                // purchase prompt.
                if (CTools.GetHasFastUseItem(GameConfigData.Get().arrFastUseItemPhysicalStrength, out m_nItemid) && m_nItemid != 0)
                {
					RENLABEX.Game.CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90200024, () =>
                    {
                        //体力药水界面
                        EnShowUseBagItemTili(m_nItemid);
                    }, "");
                    return;
                }
                //弹出体力购买窗口

				MoudlePlay.UiMessageBoxLogic.OpenAskBox(90161216, EnSureToBuyPhysical, "");

                return;
            }

            if (SelfInTeam() && !SelfIsLeader())
            {
                m_aMoudlePlay.ShowNotice(CTools.GetTextByStrID(90090789));
                return;
            }

            m_aMoudlePlay.InstanceLogic.SendStartMatchInstanceMsg(Game.E_MatchTargetType.Fam, MyInstanceData.iId, 0, bOnself);
        }

        public void CancelMatch()
        {
            if (SelfInTeam() && !SelfIsLeader())
            {
                m_aMoudlePlay.ShowNotice(CTools.GetTextByStrID(90090789));
                return;
            }

            m_aMoudlePlay.InstanceLogic.SendCancelMatchMsg();
        }

        /// <summary>
        /// Uses the same stamina gate as StartMatch, then opens the team list instead of matching.
        /// The target is looked up from the group id. A leader, or a player outside any team, saves
        /// it together with the instance id, while a non-leader member keeps the team's current
        /// target. The last argument passed to the team list is 3 inside a team and 1 outside.
        /// </summary>
        public void ClickToTeamMatch(int nCostNum)
        {
            if (m_aMoudlePlay.RoleInfo.Physical < nCostNum)
            {
                // 体力不足,跳转道具使用界面
                int m_nItemid;
                if (CTools.GetHasFastUseItem(GameConfigData.Get().arrFastUseItemPhysicalStrength, out m_nItemid)
                    && m_nItemid != 0)
                {
					RENLABEX.Game.CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90200024, () =>
                    {
                        //体力药水界面
                        EnShowUseBagItemTili(m_nItemid);
                    }, "");
                    return;
                }
                //弹出体力购买窗口
				MoudlePlay.UiMessageBoxLogic.OpenAskBox(90161216, EnSureToBuyPhysical, "");

                return;
            }

            //raid本队伍只有队长的权限，输入队伍默认根据自己的队伍Target设置
            TeamMatchingData targetData = TeamMatchingData.GetTargetByInstanceGroupId(m_aInstanceGroupData.iId);

            if (SelfInTeam())
            {
                if (SelfIsLeader())
                {
                    m_aMoudlePlay.TeamLogic.SavaTargetData(targetData, MyInstanceData.iId);
                }
                m_aMoudlePlay.OpenUiForType(E_UIForType.UI_TeamList, 0, 3);
            }
            else
            {
                m_aMoudlePlay.TeamLogic.SavaTargetData(targetData, m_aInstanceData.iId);
                m_aMoudlePlay.OpenUiForType(E_UIForType.UI_TeamList, 0, 1);
            }
        }

        /// <summary>
        /// Looks up the bag item by model id and opens the item window for it. The item's model
        /// data is read without a null check, so the item must exist.
        /// </summary>
        private void EnShowUseBagItemTili(int itemid)
		{
			RENLABEX.Ui.UiItemCompareDiffBackgroundLogic vBackgroundLogic = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic;
			RENLABEX.Game.CNormalItemInfo nLookItem = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ItemLogic.GetNormalItemByModelId(itemid);
			vBackgroundLogic.OpenWithItemInfo(nLookItem, true, false, false, nLookItem.aModelData.CanSell, true, true);
		}

        private void EnSureToBuyPhysical()
        {
            // Does nothing when the config has no jump target.
            GotoUI vGotoUI = GameConfigData.Get().aUiGoToTili;

            if (vGotoUI != null)
            {
                m_aMoudlePlay.OpenUiForType(vGotoUI.eType, vGotoUI.nPara1, vGotoUI.nPara2);
            }
        }

        public void OpenRecordWindow()
        {
            // The record window is requested only outside the battle server; inside it, a notice
            // is shown instead.
            if (!m_aMoudlePlay.bInBattleServer)
            {
                m_aMoudlePlay.InstanceLogic.OpenInstanceRecordWindow(m_aInstanceGroupData.iId);
            }
            else
            {
                m_aMoudlePlay.ShowNotice(90090853);
            }
        }

        public override E_UIForType UIType()
        {
			return E_UIForType.UI_InstanceInfo;
        }

        public Game.E_InstanceFirstRewardState GetFirstRewardState()
        {
            // Returns None when no instance data is assigned, which keeps that case apart from the
            // real reward states.
            if(MyInstanceData != null)
            {
                return m_aMoudlePlay.InstanceLogic.GetRewardState(MyInstanceData.iId);
            }
            return Game.E_InstanceFirstRewardState.None;
        }

        public void ClickRewardBtnCallBack( Game.E_InstanceFirstRewardState state)
        {
            // CanNotGet shows a preview of the first-clear reward with a single back button, and
            // only when the instance defines such a reward. CanGet sends the claim, and any other
            // state does nothing.
            if(state == Game.E_InstanceFirstRewardState.CanNotGet)
            {
                if(MyInstanceData.first_award !=null){
                UiMessageBoxWithItemLogic.BtnDesc vBtnBack = new UiMessageBoxWithItemLogic.BtnDesc(CTools.GetTextByStrID(90175451));//"返回"
                    //全服首通奖励
                    MoudlePlay.MessageBoxWithItemLogic.OpenWithContentAndBtn(CTools.GetTextByStrID(90175449) , "",CTools.GetTextByStrID(90175450),MyInstanceData.first_award, vBtnBack, null, BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI);
                }
            }
            else if(state == Game.E_InstanceFirstRewardState.CanGet)
            {
					message.CFirstPassReward2465 msg = new message.CFirstPassReward2465();
					// passType is always 0 here; besides it, the message carries only the instance
					// id.
					msg.passType = 0;
					msg.instacneId = MyInstanceData.iId;
					RENLABEX.Net.ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);   
            }

        }

    }
}
