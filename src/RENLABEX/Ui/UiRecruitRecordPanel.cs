/*
 * Shows one recruit record line by formatting the name into text 90201179 in SetData or text
 * 90201193 in SetReCallData, and does nothing when the label is unassigned.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
	public class UiRecruitRecordPanel : NGUIPanelBase
	{
		[SerializeField, Header("描述")]
		UILabel m_uiDes;

		public override void Init()
		{
			base.Init();
		}

		public override void Release()
		{
			base.Release();
		}

		public void SetData(string strName)
		{
			if (m_uiDes != null)
			{
				m_uiDes.text = CTools.GetTextByStrID(90201179, strName);
			}
		}

		public void SetReCallData(string strName)
		{
			if (m_uiDes != null)
			{
				m_uiDes.text = CTools.GetTextByStrID(90201193, strName);
			}
		}
	}
}
