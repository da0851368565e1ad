/*
 * Backs the dragon team apply window. It exposes the list of players applying to join from the
 * dragon logic, clears the team-apply red point on open, and sends an agree message for an
 * accepted applicant. While open, it relays the dragon logic's apply-join result event to
 * EventApplyJoinOpration for the view. Refusing sends nothing, and ClearAllApply lets only the
 * team leader empty the list and then closes the window.
 */
using UnityEngine;
using RENLABEX.Game;
using System.Collections.Generic;
using message;

namespace RENLABEX.Ui
{
    public class UiDragonTeamApplyLogic : BomberUiLogicBase
    {
        private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/ui_GoldTeam_ApplyWindow.prefab";
        public const string const_strApplyTeamItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/GoldTeamApply_ListModel.prefab";

        private CMoudlePlay m_aMoudlePlay;
        public UiDragonTeamApplyLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;

        }

        /// <summary>
        /// moudlePlay
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        /// <summary>
        /// Null when the module or its dragon logic is missing.
        /// </summary>
        public List<CLogicTeam.CBeApplyJoinTeamPlayerInfo> BeApplyJoinTeamList
        {
            get
            {
                if (this.m_aMoudlePlay != null && this.m_aMoudlePlay.DragonLogic != null)
                {
                    return this.m_aMoudlePlay.DragonLogic.BeApplyJoinTeamList;
                }
                return null;
            }
        }

        public override void Open()
        {
            // Reopening while showing closes first, so the handler from the previous open is
            // removed before AddEvent adds it again.
            if (IsShowing)
                Close();
            AddEvent();
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strApplyTeamItemPath, TUiResourceType.EPanel, false);
            if (MoudlePlay != null)
            {
                // The red point is cleared as the window opens, before base.Open loads the
                // resources.
                MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.TeamApplyUIPrompt, false);
            }
            base.Open();
        }



        private void AddEvent()
        {
            this.m_aMoudlePlay.DragonLogic.EventApplyJoinOperateResult += this.ApplyJoinOpration;
        }

        public override void Close()
        {
            // Removes the handler added by AddEvent in Open, keeping subscriptions at one per
            // open.
            this.m_aMoudlePlay.DragonLogic.EventApplyJoinOperateResult -= this.ApplyJoinOpration;
            base.Close();
        }
        public delegate void DelegateApplyJoinNew(CLogicTeam.CBeApplyJoinTeamPlayerInfo result);
        public delegate void DelegateApplyJoinOpration(int nSpriteId);
        public DelegateApplyJoinNew EventApplyJoinNew;
        public DelegateApplyJoinOpration EventApplyJoinOpration;
		private void ApplyJoinNew(CLogicTeam.CBeApplyJoinTeamPlayerInfo result)
		{
			if(EventApplyJoinNew != null)
			{
				EventApplyJoinNew(result);
			}

		}

		private void ApplyJoinOpration(int nSpriteId)
		{
			if(EventApplyJoinOpration != null)
			{
                EventApplyJoinOpration(nSpriteId);
			}
		}

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>
        /// Goes through ApplyJoinTeam with false, which sends no message, and the applicant is not
        /// removed from the list here.
        /// </summary>
        public void RefuseApplyJoinTeam(int nSpriteId)
        {
            ApplyJoinTeam(nSpriteId, false);

        }

        private void ApplyJoinTeam(int nSpriteId, bool bApplayResult)
        {
            //服务器没有返回拒绝的结果，只有同意
            if (bApplayResult == true)
            {
                CAgreeSomeOneJoinDragonGroup841 apply = new CAgreeSomeOneJoinDragonGroup841();
                // roleId carries the sprite id exactly as the view passed it.
                apply.roleId = nSpriteId;
                global::RENLABEX.Net.ATPackage.Instance.SendToServer(apply, this.m_aMoudlePlay.Master.NetGame);
            }
        }


        public void AgreeApplyJoinTeam(int nSpriteId)
        {
            ApplyJoinTeam(nSpriteId, true);

        }




        /// <summary>
        /// When the player is not the leader, it shows a notice, leaves the window open and returns
        /// false. Otherwise it empties the list if it has entries, closes the window and returns
        /// true. A missing module or dragon logic also returns true, without closing.
        /// </summary>
        public bool ClearAllApply()
        {
            if (this.m_aMoudlePlay != null && this.m_aMoudlePlay.DragonLogic != null)
            {
                if (!this.m_aMoudlePlay.DragonLogic.BTeamLeader)
                {
                    MoudlePlay.ShowNotice(90095289);
                    return false;
                }
                //清空列表
                if (this.m_aMoudlePlay.DragonLogic.BeApplyJoinTeamList != null
                    && this.m_aMoudlePlay.DragonLogic.BeApplyJoinTeamList.Count > 0)
                {
                    this.m_aMoudlePlay.DragonLogic.ClearApplyJoinList();
                }
                this.Close();
            }
            return true;
        }
    }
}
