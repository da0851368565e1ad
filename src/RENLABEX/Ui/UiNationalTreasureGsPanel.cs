/*
 * Shows a combat-power value in a label. Init casts the logic with as, so a logic of another type
 * leaves it null and LoadGS then does nothing; otherwise LoadGS reads the value from the logic and
 * writes it to the label if one is assigned.
 */
namespace RENLABEX.Ui
{
	using UnityEngine;
	using RENLABEX.Game;

	/*******************************************************
	 * 自动生成,请勿修改
	 *******************************************************/
	public class UiNationalTreasureGsPanel : NGUIPanelBase
	{
		[SerializeField]
		[HeaderAttribute("战力")]
		private UILabel m_labelGs;

		// GS
		private float m_fGS;
		
		// Logic文件
		private UiNationalTreasureDetailsLogic m_iLogic;
		
		// 构建事件
		public override void Init()
		{
			base.Init();
			if (null != UiLogic)
			{
				m_iLogic = UiLogic as UiNationalTreasureDetailsLogic;
			}
		}
		
		// 销毁释放
		public override void Release()
		{
			if (null != m_iLogic)
			{
				m_iLogic = null;
			}

			m_fGS = 0f;
			
			base.Release();
		}

		public void LoadGS()
		{
			if (null != m_iLogic)
			{
				m_fGS = m_iLogic.GetGsValue();
				
				if (null != m_labelGs)
				{
					m_labelGs.text = m_fGS.ToString();
				}
			}
		}
	}
}
