/*
 * Draws one damage row with a name and a damage number. SetData fills both labels and relayouts
 * the row's table, and Init and Release only call the base class.
 */
using UnityEngine;
using LiteExtra;

using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui 
{
	public class UiFloatingHurtItemPanel : NGUIPanelBase 
	{
		#region 组件属性
		public UILabel m_aLabelName;
		public UILabel m_aLabelHurt;
		public UITable m_aTable;
		#endregion
		
		public override void Init ()
		{
			base.Init ();
		}
		
		public override void Release ()
		{
			base.Release();
		}
		
		public void SetData( CLogicFight.CFloatingHurtInfo aInfo )
		{
			if( m_aLabelName != null )
				m_aLabelName.text = aInfo.strName;
			
			if( m_aLabelHurt != null )
				m_aLabelHurt.text = aInfo.nHurt.ToString() ;
			
			// The layout is redone after the text changes, because label widths may differ.
			if( m_aTable != null )
				m_aTable.Reposition();
		}
	}
}
