/*
 * Shows the black market tip with the tax rate and a fixed text, plus a no-show check box whose
 * state is handed to the logic when the confirm button closes the tip.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiBlackMarkeTipDesigner : NGUIDesignerBase
    {		
		[SerializeField]
		public UISprite m_iCheck;
        [SerializeField]
        [Tooltip("税率label")]
        private UILabel m_uiLabelRate = null;

        [SerializeField]
        [Header("文字内容")]
        private UILabel m_uiLabelContent = null;

        UiBlackMarkeTipsLogic m_iBlackMarkeTips;
		bool bIsShowing;
		int nClickIndex;
		
        public override void Init()
        {
            base.Init();
            if (this.UiLogic != null)
            {
                m_iBlackMarkeTips = (UiBlackMarkeTipsLogic)this.UiLogic;
            }
            if (m_uiLabelRate != null)
            {
                // floRate is shown as a percentage: 0.5 gives 50%.
                m_uiLabelRate.text = (m_iBlackMarkeTips.floRate * 100) + "%";
            }
			bIsShowing = false;
			nClickIndex = 0;
			m_iCheck.gameObject.SetActive(false);

            if(m_uiLabelContent != null)
                m_uiLabelContent.text = CTools.GetTextByStrID(90098362);
        }

		public override void Release()
        {
			base.Release();
        }

        [BomberUiMethodEditor]
        public void OnClickSureBtn()
        {
            if (m_iBlackMarkeTips != null)
            {
                // Passes whether the no-show check mark is on.
                m_iBlackMarkeTips.OnCloseTipsUi(bIsShowing);
            }
        }

		[BomberUiMethodEditor]
		public void OnClickNoShow()
        {
            // Odd click counts turn the check on and even counts turn it off: clicks 1, 2, 3 give
            // on, off, on, and bIsShowing always matches the mark.
            nClickIndex++;
            if (nClickIndex % 2 == 1)
            {
                bIsShowing = true;
            }
            else
            {
                bIsShowing = false;
            }
            m_iCheck.gameObject.SetActive(bIsShowing);
        }
    }
}
