/*
 * Once the panel has finished showing, it copies the tip text from the logic into the label. It
 * then schedules its own close after m_nAutoCloseTime seconds, with 0 meaning 3, and Release
 * cancels that pending close.
 */
using UnityEngine;


namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiDemonTowerPopTipsDesigner : NGUIDesignerBase
    {
        public int m_nAutoCloseTime = 0;
        public UILabel txt;

        public UiDemonTowerPopTipsDesigner()
			: base()
		{ }

        public override void ShowFinished()
		{
			base.ShowFinished();

            if (txt != null)
            {
                txt.text = (UiLogic as UiDemonTowerPopTipsLogic).Txt;
            }

			if (0 == m_nAutoCloseTime)
			{
				m_nAutoCloseTime = 3;
			}
			Invoke("Callback", m_nAutoCloseTime);
		}

		private void Callback()
		{
			if (null != UiLogic)
			{
				UiLogic.Close();
			}
		}

		public override void Release()
		{
			CancelInvoke("Callback");
			base.Release();
		}
    }
}
