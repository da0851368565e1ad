/*
 * Shows the union tomb dungeon page: tier, room count, and upgrade and expansion conditions from
 * the current union level's row, plus the open and go buttons and the configured reward list. Init
 * registers the button clicks and subscribes SetButtonState to the dungeon logic's activity
 * update, and Release removes it, so button visibility follows those updates. The open button
 * appears only for a president or subpresident while the activity is open and the dungeon is not
 * yet open. In every other case the go button shows instead.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
namespace RENLABEX.Ui
{
	public class UiUnionBigActivityDungeonDetailPanel : UiUnionBigActivityDetailBasePanel 
	{
		//  公会等级
		[SerializeField]
		[Header("阶级")]
		private UILabel UnionDungeonLv;
		//墓室数量
		[SerializeField]
		[Header("墓室数量")]
		private UILabel TombRoomNember;
		//升级条件
		[SerializeField]
		[Header("升级条件")]
		private UILabel UnionDungeonLvUpCondition;
		//扩充条件
		[SerializeField]
		[Header("扩充条件")]
		private UILabel ExpansionCondition;
		//拍卖跳转
		[SerializeField]
		[Header("拍卖跳转")]
		private GameObject GoToAuctionButton;
		//开启按钮
		[SerializeField]
		[Header("开启按钮")]
		private GameObject OpenButton;
		//前往按钮
		[SerializeField]
		[Header("前往按钮")]
		private GameObject GoToDungeonButton;
		public override void Init ()
		{
			base.Init ();

			ToolsForUI.AddClickEvent(GoToAuctionButton,OnClickGotoAuctionButton);
			ToolsForUI.AddClickEvent(OpenButton,OnClickOpenButton);
			ToolsForUI.AddClickEvent( GoToDungeonButton, OnClickGoToDungeonButton );
			m_iUiLogic.MoudlePlay.LogicDungeon.ActivityInfoUpData += SetButtonState;
		
		}

		public override void Release ()
		{
			m_iUiLogic.MoudlePlay.LogicDungeon.ActivityInfoUpData-= SetButtonState;


			base.Release ();
		}

		public override void SetUpInfo (CUnionActivityInfo activityInfo)
		{
		
			if (activityInfo == null) {
				return;
			}
			SetUpBaseInfo(activityInfo.ActivityData);
			SetDungeonProperty();

		}

		public void SetDungeonProperty()
		{
			
			//数据赋值
			int tempNowUnionLevel=m_iUiLogic.MoudlePlay.LogicUnion.playerUnionInfo.UnionLvl;
			// The row is looked up by union level. Unless worlddungeon_num has at least five
			// entries, all four labels keep their old text.
			UnionLevelData temDa=AData<UnionLevelData>.Dict[tempNowUnionLevel];
			if(temDa!=null && temDa.worlddungeon_num !=null && temDa.worlddungeon_num.Length >=5)
			{
				
				#region 等级
				if(UnionDungeonLv != null)
				{
					// Index 0 is shown here and index 1 in the room label, each passed as the text
					// argument.
					UnionDungeonLv.text = CTools.GetTextByStrID(90099596, temDa.worlddungeon_num[0]);
					
				}
				#endregion
				
				#region 数量
				if(TombRoomNember != null)
				{
					TombRoomNember.text = CTools.GetTextByStrID(90099597, temDa.worlddungeon_num[1]);
					
				}
				#endregion
				
				#region 升级条件
				if ( UnionDungeonLvUpCondition != null )
				{
					// A zero at index 4 means the top tier: fixed text here and an empty expansion
					// label. Otherwise, values {2,4,10,20,6} give the upgrade text (10,20) and the
					// expansion text (20,6).
					if( temDa.worlddungeon_num[4] == 0 ) //已到最高等级
					{
						UnionDungeonLvUpCondition.text = CTools.GetTextByStrID( 90099604 );
					}
					else
					{	
						UnionDungeonLvUpCondition.text = CTools.GetTextByStrID( 90099598, temDa.worlddungeon_num[2], temDa.worlddungeon_num[3] );
					}
				}
				#endregion
				
				#region 扩充条件
				if ( ExpansionCondition != null )
				{
					if( temDa.worlddungeon_num[4] == 0 ) //已到最高等级
					{
						ExpansionCondition.text = string.Empty;
					}
					else
					{
						ExpansionCondition.text = CTools.GetTextByStrID( 90099599, temDa.worlddungeon_num[3], temDa.worlddungeon_num[4] );
					}
				}
				#endregion
			}

			//判断是否开启
			SetButtonState();

			// The reward list comes from global config, not from the activity data.
			SetAward( UnionConfigData.GetData().worlddungeon_reward_show );
		
		}

		private void SetButtonState()
		{
			// Only the innermost case shows the open button and returns early; any failed check
			// falls through to showing the go button.
			if(m_iUiLogic.MoudlePlay.LogicDungeon.UnionActivityInfo != null && 
			   m_iUiLogic.MoudlePlay.LogicDungeon.UnionActivityInfo.ActiveState ==  E_UnionActivityState.Open)
			{
				if( m_iUiLogic.MoudlePlay.LogicDungeon.DungeonInfo == null ||
				   !m_iUiLogic.MoudlePlay.LogicDungeon.DungeonInfo.IsOpen )
				{
					if( m_iUiLogic.MoudlePlay.LogicUnion.IsPresident() ||
					   m_iUiLogic.MoudlePlay.LogicUnion.IsSubpresident() )
					{
						if(OpenButton != null)
						{
							OpenButton.SetActive( true );
						}
						if(GoToDungeonButton != null)
						{
							GoToDungeonButton.SetActive( false );
						}
						
						return;
					}
				}
			}
			if(OpenButton != null)
			{
				OpenButton.SetActive( false );
			}
			if(GoToDungeonButton != null)
			{
				GoToDungeonButton.SetActive( true );
			}
		}

		private void OnClickGoToDungeonButton( GameObject go )
		{
			// Entering needs an opened dungeon. Otherwise the notice depends on whether the
			// activity itself is open, and the click returns.
			if ( m_iUiLogic.MoudlePlay.LogicDungeon == null
			   || m_iUiLogic.MoudlePlay.LogicDungeon.DungeonInfo == null
			    || !m_iUiLogic.MoudlePlay.LogicDungeon.DungeonInfo.IsOpen )
			{
				if(m_iUiLogic.MoudlePlay.LogicDungeon.UnionActivityInfo !=null &&
				   	m_iUiLogic.MoudlePlay.LogicDungeon.UnionActivityInfo.ActiveState ==  E_UnionActivityState.Open)
				{
					m_iUiLogic.MoudlePlay.ShowNotice(90160521);

				}
				else
				{
					m_iUiLogic.MoudlePlay.ShowNotice(90099683);
				}
				return;
			}
			m_iUiLogic.MoudlePlay.OpenUiForType( E_UIForType.UiTombMain, 0 );
		
		}

		private void OnClickOpenButton(GameObject go)
		{
			// Only sends the request; the buttons change only through SetButtonState, for example
			// when ActivityInfoUpData fires.
			m_iUiLogic.MoudlePlay.LogicDungeon.SendOpenDungeon();
		}

		private void OnClickGotoAuctionButton(GameObject go)
		{
			m_iUiLogic.MoudlePlay.OpenUiForType( E_UIForType.UiUnionRank, 0 );
		}

	}
}
