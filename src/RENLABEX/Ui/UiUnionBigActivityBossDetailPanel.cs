/*
 * Shows the union boss detail page: star count, name, star row, upgrade condition, button texts,
 * upgrade effect and rewards. Init subscribes SetBossProperty to the boss manager's refresh event
 * and then requests boss info, so the page redraws whenever that event fires as well as on
 * SetUpInfo. Release must remove the same handler. Each redraw clears and rebuilds the star items
 * from the manager's current boss info. Button clicks go to the boss manager or the base class's
 * activity logic, or open the union rank UI.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
	public class UiUnionBigActivityBossDetailPanel : UiUnionBigActivityDetailBasePanel
	{
		[SerializeField]
		[Header("boss星星数量")]
		private UILabel theStarNum;
		[SerializeField]
		[Header("boss名字")]
		private UILabel theBossName;
		[SerializeField]
		[Header("星星挂点儿")]
		private UITable theStarsPos;
		[SerializeField]
		[Header("升星条件文字")]
		private UILabel theStartUpConditionTxt;
		[SerializeField]
		[Header("升星按钮文字")]
		private UILabel theStartUpTxt;
		[SerializeField]
		[Header("升星按钮")]
		private GameObject m_ObjStarUp;
		[SerializeField]
		[Header("升星已达上限文字")]
		private UILabel m_uiLvTop;		
		[SerializeField]
		[Header("排行")]
		private GameObject m_ObjBossRank;		
		[SerializeField]
		[Header("公会拍卖按钮")]
		private GameObject m_aAuctionBtn;
		[SerializeField]
		[Header("前往召唤")]
		private GameObject m_aObjGotoCall;
		[SerializeField]
		[Header("前往按钮文字")]
		private UILabel theGotoTxt;
		[SerializeField]
		[Header("升星按钮特效挂点")]
		private UiEffectLoadPanel m_aTraStarEffectRoot;

		/// <summary>
		/// Snapshot taken on each SetBossProperty call; OnSetTheStar reads it while the stars are
		/// built.
		/// </summary>
		private UnionBossManager.CUnionBossInfo curBossInfo;
		private List<UiBossStarItemPanel> alltheStars = new List<UiBossStarItemPanel>();
		public override void Init ()
		{
			base.Init ();
			// Subscribing before the request lets the refresh that follows the reply reach this
			// panel.
			CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.RefreshTheCurBossInfo += SetBossProperty;
			ToolsForUI.AddClickEvent( m_ObjStarUp, OnClickTheStartUp);
			ToolsForUI.AddClickEvent( m_ObjBossRank, OnClickTheBossRank);
			ToolsForUI.AddClickEvent( m_aAuctionBtn, OnClickUnionAuction);
			ToolsForUI.AddClickEvent( m_aObjGotoCall, OnClickGotoCall);
			CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.RequestTheBossInfo();

		
		}

		public override void SetUpInfo (CUnionActivityInfo activityInfo)
		{
		
			if (activityInfo == null) {
				return;
			}
			SetUpBaseInfo(activityInfo.ActivityData);
			// 设置Boss信息等
			SetBossProperty();
		
		}

		public void SetBossProperty()
		{
			
			// Stars are cleared first, so missing boss data leaves an empty row rather than the
			// previous boss's stars.
			ToolsForUI.ClearPanelList<UiBossStarItemPanel>(ref alltheStars, UiLogic);
			curBossInfo = CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theUnionBossInfo;

			if (curBossInfo == null || curBossInfo.CurUnionBossData == null) 
				return;

			if(theStarNum != null){//最大星级
				theStarNum.text = CTools.GetTextByStrID(90095734,curBossInfo.CurUnionBossData.difficult);
			}



			
			//排除最终boss可升满级
			bool isLevelTop = (curBossInfo.CurBossID == UnionConfigData.GetData().max_boss_levelid);
			// Only the boss whose ID equals max_boss_levelid hides the upgrade button and shows
			// the limit label. Every other boss keeps the button, even at full stars.
			CTools.SetActive(m_ObjStarUp,!isLevelTop);
			CommonDesigner.SetObjectVisable(m_uiLvTop,isLevelTop);
			//设置已达上限
			SetUIlabel(m_uiLvTop,CTools.GetTextByStrID(90162806));

			if(theBossName != null){//boss名称
				theBossName.text = curBossInfo.CurBossInfo.name;
			}
			if(theStarsPos != null){//星级刷新

				// One star item is built per difficult_max. For example, difficult 3 of max 5
				// builds five items, and OnSetTheStar passes true for indexes 3 and 4. Reposition
				// then lays them out.
				ToolsForUI.AddPanelList<UiBossStarItemPanel>(ref alltheStars,UiLogic,curBossInfo.CurUnionBossData.difficult_max,
					"Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/GuildBossMain_StarTableModel.prefab",
					theStarsPos.transform,OnSetTheStar);
				theStarsPos.Reposition();
				
				
			}
			//挑战按钮文字
			SetUIlabel(theGotoTxt,CTools.GetTextByStrID(90090064));
			// Replaces the challenge text set just above while the manager reports a fight in
			// progress.
			if (CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.isFinghting == true)
			{
				SetUIlabel(theGotoTxt,AData<TxtData>.Dict[90095732].Txt);
			}
			//升星文字描述
			if(!curBossInfo.isCanGradeUp){//长时间没有挑战
				// When the boss cannot be upgraded, this text is used regardless of stars.
				// Otherwise the text depends on whether difficult has reached difficult_max. All
				// three pass union_boss_maxtime as the argument.
				SetUIlabel(theStartUpConditionTxt,CTools.GetTextByStrID(90095702,UnionConfigData.GetData().union_boss_maxtime));
			}else{
				if(curBossInfo.CurUnionBossData.difficult == curBossInfo.CurUnionBossData.difficult_max)//达到最高星级
					SetUIlabel(theStartUpConditionTxt,CTools.GetTextByStrID(90095736,UnionConfigData.GetData().union_boss_maxtime));
				else//未达中最高星级
					SetUIlabel(theStartUpConditionTxt,CTools.GetTextByStrID(90095735,UnionConfigData.GetData().union_boss_maxtime));
			}

			//升星按钮文字
			if(curBossInfo.CurUnionBossData.difficult == curBossInfo.CurUnionBossData.difficult_max){
				// The button text depends only on the star count, not on isCanGradeUp.
				SetUIlabel(theStartUpTxt,AData<TxtData>.Dict[90095728].Txt);
			}else{
				SetUIlabel(theStartUpTxt,AData<TxtData>.Dict[90095727].Txt);
			}
			
			
			//升星按钮特效
			SetStarUpEffect();

			// The base class rebuilds its own reward item list from this list.
			SetAward(curBossInfo.allTheRewardItem);
			
		}

		private void OnSetTheStar(UiBossStarItemPanel _item,int index)
		{
			if(_item != null){
				
				// True marks stars at or beyond the current difficulty; indexes below difficult
				// get false.
				_item.SetData(index>=curBossInfo.CurUnionBossData.difficult);
			}
				
		}

		/// <summary>
		/// 设置升级按钮的特效
		/// </summary>
		private void SetStarUpEffect()
		{
			//开启条件：长时间没打 会长或副会长身份
			bool isOpenEffect = true;

			// The effect shows only when both checks pass: the player is president or
			// subpresident, and the boss info allows an upgrade.
			if( !CGameMaster.Instance.MoudlePlay.LogicUnion.IsPresident() && !CGameMaster.Instance.MoudlePlay.LogicUnion.IsSubpresident() )
				isOpenEffect = false;

			if( !CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theUnionBossInfo.isCanGradeUp )
				isOpenEffect = false;

			if( null != m_aTraStarEffectRoot )
				m_aTraStarEffectRoot.SetActive( isOpenEffect );
		}

		public override void Release ()
		{
			// Stars are released and the event removed before base.Release clears the reward
			// items.
			ToolsForUI.ClearPanelList<UiBossStarItemPanel>(ref alltheStars, UiLogic);
			CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.RefreshTheCurBossInfo -= SetBossProperty;
			if( null != m_aTraStarEffectRoot )
			{
				// Hidden before release so the effect does not stay visible.
				m_aTraStarEffectRoot.SetActive( false );
				m_aTraStarEffectRoot.Release();
			}
			base.Release ();
		}

		private void OnClickTheStartUp(GameObject go)
		{
			CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.UpGradeTheBoss();
		}

		private void OnClickTheBossRank(GameObject go)
		{
			m_iUiLogic.RequestBossRankInfo();
		}

		private void OnClickUnionAuction(GameObject go)
		{
			CGameMaster.Instance.MoudlePlay.OpenUiForType( E_UIForType.UiUnionRank, 0 );
		}

		private void OnClickGotoCall(GameObject go){
			m_iUiLogic.GotoCallBoss();
		}

		private void SetUIlabel(UILabel m_label,string _msg){
			if(m_label !=null){
				if(_msg!=null){
					m_label.text = _msg;
				}
			}
		}
	}
}
