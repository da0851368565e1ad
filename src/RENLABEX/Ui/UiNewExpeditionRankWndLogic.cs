/*
 * Drives the expedition ranking window. Open subscribes to the rank-list event and requests the
 * list. HandleRankInfo rebuilds the player's own row and the list rows from the reply, then raises
 * EventRefreshRank. Close drops the data and the listener, so the view must subscribe to
 * EventRefreshRank again after each Open.
 */
namespace RENLABEX.Ui
{
	using RENLABEX.Game;
	using message;
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;

	public class UiNewExpeditionRankWndLogic : BomberUiLogicBase
	{
		private const string strMainUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GhostGateWindow/ui_Ghost_RankWindow.prefab";
		public const string strRankingPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GhostGateWindow/GhostRankWindow_Model.prefab";
		private CMoudlePlay m_iMoudlePlay;
		private NewExpeditionRankInfoModel m_selfRank;
		private List<NewExpeditionRankInfoModel> m_ltRankInfos;
		public Action EventRefreshRank;

		public UiNewExpeditionRankWndLogic(CMoudlePlay _MoudlePlay)
		{
			m_iMoudlePlay = _MoudlePlay;
		}

		public CMoudlePlay MoudlePlay
		{
			get
			{
				return m_iMoudlePlay;
			}
		}

		public NewExpeditionRankInfoModel SelfRank
		{
			get
			{
				return m_selfRank;
			}
		}

		public List<NewExpeditionRankInfoModel> LtRankInfos
		{
			get
			{
				return m_ltRankInfos;
			}
		}

		public override void Open()
		{
			if (IsShowing)
			{
				Close();
			}
			AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_GhostGateWindow/ui_Ghost_RankWindow.prefab", TUiResourceType.EUi, false);
			AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_GhostGateWindow/GhostRankWindow_Model.prefab", TUiResourceType.EPanel, false);
			// Removing the handler before adding it keeps exactly one subscription, however often
			// Open runs.
			m_iMoudlePlay.LogicExpedition.EventNewExpeditionRankRefresh -= HandleRankInfo;
			m_iMoudlePlay.LogicExpedition.EventNewExpeditionRankRefresh += HandleRankInfo;
			m_iMoudlePlay.LogicExpedition.SendCRequestExpedition2RankListMsg2402();
			base.Open();
		}

		public override void Close()
		{
			// SelfRank and LtRankInfos return null after this until the next reply arrives.
			m_selfRank = null;
			m_ltRankInfos = null;
			EventRefreshRank = null;
			m_iMoudlePlay.LogicExpedition.EventNewExpeditionRankRefresh -= HandleRankInfo;
			base.Close();
		}

		private void HandleRankInfo(SRespExpedition2RankListMsg2403 msg)
		{
			// The player's row object is reused across replies and only refilled.
			if (m_selfRank == null)
			{
				m_selfRank = new NewExpeditionRankInfoModel();
			}
			m_selfRank.SetUp(msg.ownerRankData);
			// The list is cleared rather than replaced, so a view holding the old reference sees
			// the new rows.
			if (m_ltRankInfos == null)
			{
				m_ltRankInfos = new List<NewExpeditionRankInfoModel>();
			}
			else
			{
				m_ltRankInfos.Clear();
			}
			// A null row list leaves LtRankInfos empty but not null, and the refresh event still
			// fires.
			if (msg.roleRankData != null)
			{
				for (int i = 0; i < msg.roleRankData.Count; i++)
				{
					NewExpeditionRankInfoModel newExpeditionRankInfoModel = new NewExpeditionRankInfoModel();
					newExpeditionRankInfoModel.SetUp(msg.roleRankData[i]);
					m_ltRankInfos.Add(newExpeditionRankInfoModel);
				}
			}
			if (EventRefreshRank != null)
			{
				EventRefreshRank();
			}
		}

		public void LookRoleParam(int nRoleId)
		{
			m_iMoudlePlay.PersonalInfoLogic.Open(nRoleId);
		}
	}
}
