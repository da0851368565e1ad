/*
 * Shows a generic union activity detail page whose behaviour is chosen by casting the activity ID
 * to an activity type. SetUpInfo stores the data, fills the base info and calls SetNormalInfo.
 * SetNormalInfo hides the left button and red point, then enables them per type: Party shows a
 * rank button once vitality data exists, HelpOrder shows an order button with its red point, and
 * UnionDragonVein shows only the red point. The right button goes to the activity page when the
 * hint type allows; the left button opens the party rank window or requests the help-order list.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;
namespace RENLABEX.Ui
{
	public class UiUnionBigActivityNormalDetailPanel : UiUnionBigActivityDetailBasePanel
	{
		//右侧前往按钮的文字
		[SerializeField]
		[Header("右侧前往按钮文字")]
		private UILabel m_uiLabelBtnText;
		
		[SerializeField]
		[Header("右侧按钮")]
		private GameObject m_uiObjBtn;

		//左侧前往按钮的文字
		[SerializeField]
		[Header("左侧按钮文字")]
		private UILabel m_uiLeftBtnText;

		[SerializeField]
		[Header("左侧按钮")]
		private GameObject m_uiObjLeftBtn;

		//右侧按钮的红点
		[SerializeField]
		[Header("右侧按钮红点")]
		private GameObject m_uiRedPoint;
		private UnionActivityData m_aUnionActivityData;
		private E_UnionActivityType m_CurrentActivityType;
		private E_HintType m_aHintType;
		private UiUnionPartyVitalityRankLogic rankLogic;


		//设置数据
		public override void SetUpInfo(CUnionActivityInfo activityInfo)
		{
			if (activityInfo == null || activityInfo.ActivityData ==null)
				return;

			m_aUnionActivityData =activityInfo.ActivityData;
			// The activity ID doubles as the enum value, so every type branch relies on IDs
			// matching E_UnionActivityType.
			m_CurrentActivityType = (E_UnionActivityType)m_aUnionActivityData.iId;
			//描述数据
			SetUpBaseInfo(m_aUnionActivityData);

			SetNormalInfo();
			
		}

		public override void Init ()
		{
			base.Init();
			
			ToolsForUI.AddClickEvent( m_uiObjBtn, OnClickBtn);
			ToolsForUI.AddClickEvent(m_uiObjLeftBtn,OnClickLeftBtn);

			SetRedpoint(false);
		}

		public override void Release ()
		{
			// The Party branch of SetNormalInfo keeps this handler added at most once, and this
			// removes it.
			if (m_iUiLogic.EventLastVitalityInfoUpdate !=null)
			{
				m_iUiLogic.EventLastVitalityInfoUpdate -= PartyLastVitalityInfoRefresh;
			}

			if(rankLogic != null)
			{
				rankLogic.Close();
				rankLogic = null;
			}

			// Resets the type to the enum's default value.
			m_CurrentActivityType = new E_UnionActivityType();
			base.Release ();
		}


		private void OnClickBtn(GameObject go)
		{
			// The hint type is fetched on every click, so it reflects the current state.
			m_aHintType =  m_iUiLogic.GetHintType( m_CurrentActivityType );
			
			if( m_CurrentActivityType == E_UnionActivityType.Party )
			{
				// Party exception: a president or subpresident may go to the page when the hint is
				// ActivityOpenFunctionNotOpen. Anyone else with that hint, and any hint other than
				// Open, gets the notice.
				if( m_iUiLogic.MoudlePlay.LogicUnion.IsPresident() ||  m_iUiLogic.MoudlePlay.LogicUnion.IsSubpresident() )
				{
					if( m_aHintType == E_HintType.ActivityOpenFunctionNotOpen )
					{
						m_iUiLogic.GotoPage(m_aUnionActivityData);
						return;
					}
				} 
				
			}
			if( m_aHintType != E_HintType.Open )
			{ 
				RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ShowNotice( 90095337 );
				return;
			}
					m_iUiLogic.GotoPage(m_aUnionActivityData);
		}


		//左侧按钮点击---公会宴会
		private void OnClickLeftBtn(GameObject go)
		{
			//宴会按钮
			if (m_CurrentActivityType == E_UnionActivityType.Party)
			{
				Debug.Log("应该点到了排行按钮");
				// Any earlier rank window is closed before a new one opens, so at most one is
				// kept; Release closes it as well.
				if(rankLogic != null)
				{
					rankLogic.Close();
					rankLogic = null;
				}
				rankLogic = new UiUnionPartyVitalityRankLogic() as UiUnionPartyVitalityRankLogic;
				rankLogic.Open();
			}
			else
				//订单按钮
				if(m_CurrentActivityType ==E_UnionActivityType.HelpOrder)
				{
					
					m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.SendGetUnionHelpList();
				}
		}
		public void SetNormalInfo()
		{
			//左侧按钮先隐藏
			CommonDesigner.SetObjectVisable(m_uiObjLeftBtn,false);
			SetRedpoint(false);

			//数据刷新
			if (m_CurrentActivityType == E_UnionActivityType.Party) {
				
				m_iUiLogic.EventLastVitalityInfoUpdate -=  PartyLastVitalityInfoRefresh;
				m_iUiLogic.EventLastVitalityInfoUpdate +=  PartyLastVitalityInfoRefresh;
				// The request goes out after subscribing, and the refresh below draws cached data
				// at once, so the button is right before the reply arrives.
				RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicUnion.PartyBuild.RequestPartyLastVitalityInfo();

				PartyLastVitalityInfoRefresh();
			} 
			//公会订单
			else if(m_CurrentActivityType == E_UnionActivityType.HelpOrder) {


				SetLeftBtnState(true, CTools.GetTextByStrID(90160766));

				SetRedpoint(m_iUiLogic.MoudlePlay.LogicUnion.UnionOrder.CheckUnionOrderRedPoint());

			}
			//公会神龙
			else if( m_CurrentActivityType == E_UnionActivityType.UnionDragonVein)
			{

				SetRedpoint(m_iUiLogic.MoudlePlay.LogicUnionDragonVein.DailyRewardRedPointState);
			}


			//右侧按钮文字描述
			if(m_uiLabelBtnText != null){
				m_uiLabelBtnText.text = m_iUiLogic.GetUnionActivityNormalBtnText(m_CurrentActivityType);
			}
			
			// Rewards are rebuilt for every activity type after the type-specific setup.
			SetAward(m_aUnionActivityData.Activity_reward_show);
			
		}


		private void PartyLastVitalityInfoRefresh()
		{
			 CUnionPartyBuildInfo temInfo = m_iUiLogic.MoudlePlay.LogicUnion.PartyBuild.PartyInfo;

		
			// The left button shows only when All has at least one entry; null info or an empty
			// array hides it.
			if (temInfo.LastVitalityInfo == null || temInfo.LastVitalityInfo.All == null ||temInfo.LastVitalityInfo.All.Length==0)
			{
				SetLeftBtnState(false);
			}
			else
			{
				SetLeftBtnState(true, CTools.GetTextByStrID(90160765));
			}


		}

		/// <summary>
		/// The default empty text clears the label whenever the button is hidden.
		/// </summary>
		private void SetLeftBtnState(bool openState,string btnTxt ="")
		{
			//排行按钮
			CommonDesigner.SetObjectVisable(m_uiObjLeftBtn,openState);
			if( m_uiLeftBtnText != null )
			{
				m_uiLeftBtnText.text = btnTxt;
			}
		}

		private void SetRedpoint(bool state)
		{
			CommonDesigner.SetObjectVisable(m_uiRedPoint,state);
		}
	}
}
