/*
 * Base for union activity detail pages. Subclasses implement SetUpInfo, call SetUpBaseInfo for
 * name, description and help ID, and then call SetAward to build reward items under the award
 * table. Init casts UiLogic to the activity logic so subclasses can use m_iUiLogic; any other
 * logic type makes that cast throw. Release clears the reward items and resets the stored reward
 * list, help ID and activity ID.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;
namespace RENLABEX.Ui
{
	public abstract class UiUnionBigActivityDetailBasePanel : NGUIPanelBase
	{
		[Header("活动名字")]
		public UILabel m_uiNameLabel;
		[Header("帮助按钮")]
		public GameObject m_uiHelpBtn;
		[Header("描述")]
		public UILabel m_uiDesc;
		[Header("奖励ScrollView")]
		public UIScrollView		m_uiAwardScrollView;
		[Header("奖励Table")]
		public UITable			m_uiAwardTable;

		private List<UnionActivityReward> m_ltActivityReward;
		private int m_nHelpId;
		protected UiUnionBigActiviteLogic m_iUiLogic;
		public int UnionActivityId;
		public abstract void SetUpInfo(CUnionActivityInfo activityInfo);
		private List<UinonBossRewardItemPanel> alltheRewardItemPanel = new List<UinonBossRewardItemPanel>();
		public override void Init ()
		{

			base.Init();
			m_iUiLogic = (UiUnionBigActiviteLogic)UiLogic;
			// Drops items left over from an earlier use before new ones are added.
			ToolsForUI.ClearPanelList<UinonBossRewardItemPanel>(ref alltheRewardItemPanel, UiLogic);
			ToolsForUI.AddClickEvent(m_uiHelpBtn,OnClickHelp);
		}

		public override void Release ()
		{
			ToolsForUI.ClearPanelList<UinonBossRewardItemPanel>(ref alltheRewardItemPanel, UiLogic);
			m_ltActivityReward = null;
			m_nHelpId = 0;
			UnionActivityId = 0;

			base.Release ();
		}

		protected void SetUpBaseInfo(UnionActivityData _data)
		{
			if (_data == null) {
				return;
			}

			UnionActivityId =_data.iId;
			
			if(m_uiNameLabel!=null){
				
				m_uiNameLabel.text = CTools.GetTextByStrID(_data.secondPageTitle);
			}

			if(m_uiDesc!=null){
				
				m_uiDesc.text = CTools.GetTextByStrID(_data.secondPageDesc);
			}
			
			// Help ID 0 makes the help button do nothing.
			m_nHelpId = _data.m_nHelpId; 	
			
		}

		protected void OnClickHelp(GameObject go)
		{
			if (m_nHelpId != 0) {
				CGameMaster.Instance.MoudlePlay.UICommonExplainLogic.Open(m_nHelpId);
			} 
		}

		protected virtual void SetAward(List<UnionActivityReward> RewardInfo)
		{
			m_ltActivityReward = RewardInfo;

			if (m_uiAwardTable != null) {
				// One item is built per reward. OnSetupInterest fills each item from
				// m_ltActivityReward, which is why the list is stored before the build.
				ToolsForUI.AddPanelList(ref alltheRewardItemPanel, UiLogic, RewardInfo.Count, 
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/GuildBossMain_RewardModel.prefab",
					m_uiAwardTable.transform, OnSetupInterest);
				m_uiAwardTable.Reposition();
			}
		}

		private void OnSetupInterest(UinonBossRewardItemPanel vPanel, int nIndex)
		{
			// Indexes past the stored list leave the item unfilled instead of throwing.
			if (vPanel != null && m_ltActivityReward != null && nIndex < m_ltActivityReward.Count ) 
			{
				vPanel.SetData(m_ltActivityReward[nIndex], false);
			}
		}
}
}
