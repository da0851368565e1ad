/*
 * Shows a small tooltip window driven by its logic object: ShowFinished hides it and subscribes to
 * the logic's show and hide events, which Release removes. ShowWindow fills the labels, re-lays
 * out the table, fits the background to it and offsets the window toward its parent's center.
 */
using UnityEngine;

using RENLABEX.Ui;

namespace RENLABEX.Ui
{ 
	/// <summary>
	/// Ui mini text window designer.
	/// </summary>
	public class UiMiniTxtWindowDesigner : NGUIDesignerBase
	{
		//UI组件
		[SerializeField]
		GameObject m_objMine; //自身

		[SerializeField]
		UILabel m_lblMainName; // 物品名称
		[SerializeField]
		UILabel m_lblDesc; // 描述
		[SerializeField]
		UILabel m_lblRpDesc; // rp描述
		[SerializeField]
		UITable m_tblLabelContainer; // 文字内容，每行一个label

		[SerializeField]
		UISprite m_sprBackground; // 背景

		UiMiniTxtWindowLogic m_iLogic;

		public override void Init()
		{
			base.Init();
			
			m_iLogic = (UiMiniTxtWindowLogic)UiLogic; // 获取逻辑对象
		}
		
		public override void Release()
		{
			m_iLogic.EventShowMiniWindow -= ShowWindow;
			m_iLogic.EventHideMiniWindow -= InitMe;
			m_iLogic = null;
			
			base.Release();
		}
		
		public override void ShowFinished()
		{
			base.ShowFinished();

			InitMe();
			m_iLogic.EventShowMiniWindow += ShowWindow;
			m_iLogic.EventHideMiniWindow += InitMe;
		}

		private void InitMe()
		{
			m_iLogic.HideMiniWindow();
		}

		/// <summary>
		/// Shows the window.
		/// </summary>
		/// <param name="strTxt">Name, description and rp description.</param>
		/// <param name="v3Pos">World position to show the window at.</param>
		public void ShowWindow(string[] strTxt, Vector3 v3Pos)
		{
			if (m_objMine != null)
			{
				m_objMine.SetActive(true);
			}

			// Arrays shorter than three leave all three labels with their previous text; extra
			// entries are ignored.
			if (strTxt.Length >= 3)
			{
				if (m_lblMainName != null)
				{
					m_lblMainName.text = strTxt[0];	
				}

				if (m_lblDesc != null)
				{
					m_lblDesc.text = strTxt[1];	
				}	

				if (m_lblRpDesc != null)
				{
					m_lblRpDesc.text = strTxt[2];	
				}
			}

			if (m_tblLabelContainer)
			{
				m_tblLabelContainer.Reposition();
			}

			// RefreshBackgroundSize
			if (m_tblLabelContainer && m_sprBackground)
			{
				Bounds tblBounds = NGUIMath.CalculateRelativeWidgetBounds(m_tblLabelContainer.transform);
				// Height is table height plus twice the background-to-table vertical offset, for
				// equal padding; e.g. table 100, offset 10 gives 120.
				m_sprBackground.height = (int)(tblBounds.size.y + 2 * (m_sprBackground.transform.localPosition.y - m_tblLabelContainer.transform.localPosition.y));
			}

			Bounds trueBounds = NGUIMath.CalculateAbsoluteWidgetBounds(transform);
			Vector3 v3 = transform.parent.InverseTransformPoint(v3Pos);
			// Shifts by half the window size toward the parent's center: a point right of and
			// above the parent origin moves the window left and down.
			transform.position = v3Pos + new Vector3(trueBounds.size.x / 2 * (v3.x > 0 ? -1 : 1), trueBounds.size.y / 2 * (v3.y > 0 ? -1 : 1));
		}
	}
}
