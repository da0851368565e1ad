/*
 * Drives the expedition battle-history window. Open subscribes to the record-list event and sends
 * the request. HandleRecordInfo turns each Expedition2Info in the reply into a
 * NewExpeditionRecordInfoModel and raises EventRefreshRecord. Close sets the list and the listener
 * to null.
 */
namespace RENLABEX.Ui
{
	using RENLABEX.Game;
	using message;
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;

	public class UiNewExpeditionRecordWndLogic : BomberUiLogicBase
	{
		private const string strMainUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GhostGateWindow/ui_Ghost_HistoryWindow.prefab";
		public const string strPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GhostGateWindow/GhostHistoryWindow_Model.prefab";
		private CMoudlePlay m_iMoudlePlay;
		private List<NewExpeditionRecordInfoModel> m_ltRecordInfos;
		public Action EventRefreshRecord;

		public UiNewExpeditionRecordWndLogic(CMoudlePlay _MoudlePlay)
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

		public List<NewExpeditionRecordInfoModel> LtRecordInfos
		{
			get
			{
				return m_ltRecordInfos;
			}
		}

		public override void Open()
		{
			if (IsShowing)
			{
				Close();
			}
			AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_GhostGateWindow/ui_Ghost_HistoryWindow.prefab", TUiResourceType.EUi, false);
			AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_GhostGateWindow/GhostHistoryWindow_Model.prefab", TUiResourceType.EPanel, false);
			// Removing the handler before adding it keeps a single subscription across repeated
			// opens.
			m_iMoudlePlay.LogicExpedition.EventNewExpeditionRecordRefresh -= HandleRecordInfo;
			m_iMoudlePlay.LogicExpedition.EventNewExpeditionRecordRefresh += HandleRecordInfo;
			m_iMoudlePlay.LogicExpedition.SendCRequestExpedition2RecordListMsg2404();
			base.Open();
		}

		public override void Close()
		{
			// LtRecordInfos stays null until the first reply after an open.
			m_ltRecordInfos = null;
			EventRefreshRecord = null;
			m_iMoudlePlay.LogicExpedition.EventNewExpeditionRecordRefresh -= HandleRecordInfo;
			base.Close();
		}

		private void HandleRecordInfo(SRespExpedition2RecordListMsg2405 msg)
		{
			// The list is created on the first reply and then reused by each later reply.
			if (m_ltRecordInfos == null)
			{
				m_ltRecordInfos = new List<NewExpeditionRecordInfoModel>();
			}
			// A null record list still raises the refresh event, which then sees an empty or
			// unchanged list.
			if (msg.expedition2Infos != null)
			{
				for (int i = 0; i < msg.expedition2Infos.Count; i++)
				{
					NewExpeditionRecordInfoModel newExpeditionRecordInfoModel = new NewExpeditionRecordInfoModel();
					newExpeditionRecordInfoModel.SetUp(msg.expedition2Infos[i]);
					m_ltRecordInfos.Add(newExpeditionRecordInfoModel);
				}
			}
			if (EventRefreshRecord != null)
			{
				EventRefreshRecord();
			}
		}
	}
}
