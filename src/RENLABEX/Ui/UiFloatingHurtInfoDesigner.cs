/*
 * Shows the floating damage readout held by UiFloatingHurtInfoLogic. Init casts the logic and
 * subscribes ShowHurtInfo to its event, and ShowFinished also calls ShowHurtInfo. Each call to
 * ShowHurtInfo releases the previous rows and rebuilds them from HurtInfoList. Entries for the
 * local player go to a centre label that counts up over one second and hides after four seconds.
 * All other entries become prefab rows under m_aTable. Release unsubscribes, frees the rows and
 * stops the label timers.
 */
using UnityEngine;
using System.Collections.Generic;
using LiteExtra;
using LiteCommon;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	[BomberUiPanelEditor]
	public class UiFloatingHurtInfoDesigner : NGUIDesignerBase 
	{
		public UITable m_aTable;

		public UILabel m_aLabelCenterSelfHurt;
		public UILabel m_aLabelSelfName;
		public UILabel m_aLabelSelfHurt;
		public UITable m_aTableSelf;

		public GameObject m_objCenterSelfHurtEffect;
		
		
		List<UiFloatingHurtItemPanel> m_ltHurtItem = new List<UiFloatingHurtItemPanel>();
		
		UiFloatingHurtInfoLogic m_iUiLogic ;
		
		int _nHurtAnimationFromValue;
		int _nHurtAnimationToValue;

		
		#region 重载函数
		public override void Init ()
		{
			base .Init () ;
			
			// This is a direct cast, so it throws if the logic is of any other type.
			m_iUiLogic = (UiFloatingHurtInfoLogic)base.UiLogic ;
			
			m_iUiLogic . EventShowHurtInfo += ShowHurtInfo ;
		}

		public override void ShowFinished()
		{
			base.ShowFinished();
			
			ShowHurtInfo();
		}

		public override void Release ()
		{
			// With no logic, because Init never ran or Release already ran, only the base release
			// is done.
			if( m_iUiLogic != null )
			{
				m_iUiLogic . EventShowHurtInfo -= ShowHurtInfo;
				
				ClearHurtInfo();
				
				if( m_aLabelCenterSelfHurt != null )
				{
					// Stopping the timers keeps the count-up and hide callbacks from firing after
					// release.
					TimeCallBack.StopAllSelf ( m_aLabelCenterSelfHurt ) ;
					m_aLabelCenterSelfHurt.gameObject.SetActive( false );
				}
				
				if( m_objCenterSelfHurtEffect != null )
					m_objCenterSelfHurtEffect.SetActive( false );
				
				m_iUiLogic = null ;
			}
			
			base.Release ();
		}
		#endregion
		
		#region 私有函数
		void ClearHurtInfo()
		{
			// Null entries are skipped; the list is emptied once every row has been released.
			for( int i=0; i<m_ltHurtItem.Count; i++)
			{
				if( m_ltHurtItem [i] == null )
					continue ;
				
				// Each row's object is removed through the logic before its panel is released.
				m_iUiLogic.RemovePanel ( m_ltHurtItem[i].gameObject ) ;
				
				m_ltHurtItem[i].Release () ;
				
			}
			
			m_ltHurtItem.Clear () ;
		}
		
		void ShowHurtInfo()
		{
			// Without a table, nothing is cleared or drawn, and that includes the local player's
			// entry.
			if( m_aTable == null )
				return ;
			
			ClearHurtInfo();
			
			List<CLogicFight.CFloatingHurtInfo> aList = m_iUiLogic.HurtInfoList;
			
			for( int i=0; i<aList.Count; i++ )
			{
				// If several entries are the local player's, the last one wins, because each call
				// restarts the animation.
				if( m_iUiLogic.IsSelf ( aList[i].nSpriteId ) )
				{
					ShowSelfHurtEffect( aList[i] );
				}
				else
				{
					GameObject objItem = m_iUiLogic . AddPanelWithPathAndLoacalData ( "Assets/Source_UI/UISource/Source_Prefab/package_ui_DpsInfoWindow/DpsInfoWindow_OtherDps_Model.prefab", m_aTable.transform);
					
					if( objItem == null )
					{
						BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_DpsInfoWindow/DpsInfoWindow_OtherDps_Model.prefabCan't Load GameObject" ) ;
						// This return skips the remaining entries and the final Reposition. Rows
						// added earlier stay in the list.
						return ;
					}
					
					UiFloatingHurtItemPanel aItem = objItem.GetComponent< UiFloatingHurtItemPanel >() ;
					
					if( aItem == null )
					{
						BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_DpsInfoWindow/DpsInfoWindow_OtherDps_Model.prefabCan't Find <UiFloatingHurtItemPanel> Script") ;

						// The loaded object is removed so that a row without the script does not
						// stay in the table.
						m_iUiLogic.RemovePanel ( objItem ) ;
						
						return ;
					}
					
					aItem.UiLogic = m_iUiLogic ;
					aItem.SetData( aList[i] );
					
					m_ltHurtItem.Add ( aItem ) ;
				}
			}
			
			// The layout runs once, after every row has been added.
			m_aTable.Reposition () ;
		}

		void ShowSelfHurtEffect( CLogicFight.CFloatingHurtInfo aInfo )
		{
			if( m_aLabelSelfName != null )
				m_aLabelSelfName.text = aInfo.strName;
			
			if( m_aLabelSelfHurt != null )
				m_aLabelSelfHurt.text = aInfo.nHurt.ToString() ;
			
			if( m_aTableSelf != null )
				m_aTableSelf.Reposition();
			
			_nHurtAnimationFromValue = 0 ;
			_nHurtAnimationToValue = aInfo.nHurt ;
			if( m_aLabelCenterSelfHurt != null )
			{
				// The running timers are stopped first, so a new hit restarts both the one-second
				// count-up and the four-second hide.
				TimeCallBack . StopAllSelf ( m_aLabelCenterSelfHurt ) ;
				
				TimeCallBack.BeginForFactorCallBack( m_aLabelCenterSelfHurt, 1f, GsAnimationCallBack );
				
				TimeCallBack.BeginForNormalCallBack( m_aLabelCenterSelfHurt, 4f, OnSelfHurtShowFinish );
			}
			
			if( m_objCenterSelfHurtEffect != null )
				m_objCenterSelfHurtEffect.SetActive( true );
		}
		
		void GsAnimationCallBack( object iTarget, float fFactor )
		{
			// This is a linear blend from 0 to the damage. For example, a damage of 500 at factor
			// 0.5 gives 250, and the int cast truncates any fraction.
			float fValue = _nHurtAnimationFromValue * (1f - fFactor) + _nHurtAnimationToValue * fFactor;
			
			if( m_aLabelCenterSelfHurt != null )
			{
				// The label only becomes visible on the first animation tick.
				m_aLabelCenterSelfHurt.gameObject.SetActive( true );
				m_aLabelCenterSelfHurt.text = ((int)fValue).ToString();
			}
			
			if( m_objCenterSelfHurtEffect != null )
				m_objCenterSelfHurtEffect.SetActive( true );
		}
		
		void OnSelfHurtShowFinish( object iTarget )
		{
			if( m_aLabelCenterSelfHurt != null )
				m_aLabelCenterSelfHurt.gameObject.SetActive( false );
			
			if( m_objCenterSelfHurtEffect != null )
				m_objCenterSelfHurtEffect.SetActive( false );
			
		}
		#endregion
		
		#region 事件函数
		[BomberUiMethodEditor]
		void Close()
		{
			if( m_iUiLogic != null ) {
				// After Release the logic is null, so Close does nothing.
				m_iUiLogic.Close() ;
			}
		}
		#endregion
	}
}
