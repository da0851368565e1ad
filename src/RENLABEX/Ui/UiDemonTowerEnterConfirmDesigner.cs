/*
 * A confirmation dialog offering two ways into a scene, plus a close button. Init caches the typed
 * logic object and attaches click handlers to whichever buttons are assigned. It then fills the
 * two labels from text ids and calls base.Init last. The first entrance passes true to the logic's
 * EnterScene and the second passes false; close goes through the untyped UiLogic.
 */
using LiteExtra;
using RENLABEX.Data;
using message;
using RENLABEX.Game;
using RENLABEX.Ui;
using UnityEngine;

namespace RENLABEX.Ui
{
	public class UiDemonTowerEnterConfirmDesigner : NGUIDesignerBase
	{
		[SerializeField, Tooltip("和平的入口点击按钮")]
		private GameObject	m_btnPeaceEntrance;
		[SerializeField, Tooltip("和平显示的文字")]
		private UILabel		m_uiPeaceText;
		[SerializeField, Tooltip("杀戮的入口点击按钮")]
		private GameObject	m_btnKillEntrance;
		[SerializeField, Tooltip("杀戮显示的文字")]
		private UILabel		m_uiKillText;
		[SerializeField, Tooltip("关闭的按钮")]
		private GameObject	m_btnClose;
		private UiDemonTowerEnterConfirmLogic m_aUiLogic;

		public UiDemonTowerEnterConfirmDesigner()
			: base()
		{ }

		public override void Init()
		{
			// The "as" cast yields null when the logic is another type; the two entrance handlers
			// then do nothing, while close still works through UiLogic.
			m_aUiLogic = UiLogic as UiDemonTowerEnterConfirmLogic;

			if (m_btnPeaceEntrance != null)
			{
				UIEventListener.Get(m_btnPeaceEntrance).onClick = this.OnClickPeaceEntrance;
			}
			if (m_btnKillEntrance != null)
			{
				UIEventListener.Get(m_btnKillEntrance).onClick = this.OnClickKillEntrance;
			}
			if (m_btnClose != null)
			{
				UIEventListener.Get(m_btnClose).onClick = this.OnClickClose;
			}
			if (m_uiPeaceText != null)
			{
				m_uiPeaceText.text = CTools.GetTextByStrID(90161837);
			}
			if (m_uiKillText != null)
			{
				m_uiKillText.text = CTools.GetTextByStrID(90161838);
			}
			base.Init();
			return;
		}

		////////////////////////////////////////////////////////////////////////////////////////

		private void		OnClickPeaceEntrance(GameObject go)
		{
			if (m_aUiLogic != null)
			{
				m_aUiLogic.EnterScene(true);
			}
		}
		private void		OnClickKillEntrance(GameObject go)
		{
			if (m_aUiLogic != null)
			{
				m_aUiLogic.EnterScene(false);
			}
		}
		private void		OnClickClose(GameObject go)
		{
			UiLogic.Close();
		}

		////////////////////////////////////////////////////////////////////////////////////////

		public override void Release()
		{
			base.Release();
		}

	}
}
