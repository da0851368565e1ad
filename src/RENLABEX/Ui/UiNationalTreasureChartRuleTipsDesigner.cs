/*
 * Pages through a fixed set of rule pictures, one at a time, with previous and next buttons. Init
 * wires the two buttons and calls LoadUI, which fills each texture from the configured picture
 * list, lays out the grid, resets the scroll view and centres on the current page. Both click
 * handlers move m_nCurrIndex by one within 0..m_nMaxIndex. After each move, SetButtonStatus hides
 * whichever button is at its limit, and DoCenterOn scrolls to that page and sets its marker
 * toggle.
 */
namespace RENLABEX.Ui
{
    using RENLABEX;
    using RENLABEX.Data;
    using LiteExtra;
    using LitJson;
    using message;
    using System.Net.Mail;
    using UnityEngine;
    using UnityEngine.UI;

    [BomberUiPanelEditor]
    public class UiNationalTreasureChartRuleTipsDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("上一页")]
        private GameObject m_objPrevBtn;
        [SerializeField, Tooltip("下一页")]
        private GameObject m_objNextBtn;
        [SerializeField, Tooltip("图片UIScrollView")]
        private UIScrollView m_iScrollView;
        [SerializeField, Tooltip("图片Grid")]
        private UIGrid m_iGridRoot;
        [SerializeField, Tooltip("图片组")]
        private UITexture[] m_arrTex;
        [SerializeField, Tooltip("图片标志点")]
        private UIToggle[] m_arrTogglePoint;
        [SerializeField, Tooltip("UICenterOnChild")]
        private UICenterOnChild m_center;

        /// <summary>
        /// Zero-based index of the page being shown; the click handlers keep it within
        /// 0..m_nMaxIndex, so it is never negative.
        /// </summary>
        private int m_nCurrIndex;
        /// <summary>
        /// Index of the last page, set only when the configured pictures match the textures;
        /// otherwise it stays 0, which hides both buttons.
        /// </summary>
        private int m_nMaxIndex;

        public override void Init()
        {
            base.Init();
            ToolsForUI.AddClickEvent(this.m_objPrevBtn, new UIEventListener.VoidDelegate(this.OnClickPrve));
            ToolsForUI.AddClickEvent(this.m_objNextBtn, new UIEventListener.VoidDelegate(this.OnClickNext));
            this.LoadUI();
        }

        public override void Release()
        {
            base.Release();
            // Release returns to the first page; the next Init recomputes m_nMaxIndex in LoadUI.
            this.m_nCurrIndex = 0;
            this.m_nMaxIndex = 0;
        }

        private void LoadUI()
        {
            int[] arrPicture = NationalTreasureConfigData.Get().arrRuleDescriptionPicture;
            // Textures are filled only when the config supplies exactly one picture per texture
            // slot; on any mismatch or null, the slots keep their current images and paging is
            // limited to page 0.
            if (this.m_arrTex != null && arrPicture != null && arrPicture.Length == this.m_arrTex.Length)
            {
                // For example, 3 textures and 3 configured pictures give m_nMaxIndex 2, allowing
                // pages 0, 1 and 2.
                this.m_nMaxIndex = this.m_arrTex.Length - 1;
                for (int i = 0; i < this.m_arrTex.Length; ++i)
                {
                    SetTexture(this.m_arrTex[i], arrPicture[i], false);
                }
            }

            if (null != m_iGridRoot)
            {
                // The grid is repositioned before the scroll view is reset, so the reset and the
                // later centring use the laid-out child positions.
                this.m_iGridRoot.Reposition();
            }

            if (null != m_iScrollView)
            {
                this.m_iScrollView.ResetPosition();
            }

            this.SetButtonStatus();
            this.DoCenterOn(this.m_nCurrIndex);
        }

        private void OnClickPrve(GameObject go)
        {
            if (this.m_nCurrIndex > 0)
            {
                --this.m_nCurrIndex;
                this.SetButtonStatus();
                this.DoCenterOn(this.m_nCurrIndex);
            }
        }

        private void OnClickNext(GameObject go)
        {
            if (this.m_nCurrIndex < this.m_nMaxIndex)
            {
                ++this.m_nCurrIndex;
                this.SetButtonStatus();
                this.DoCenterOn(this.m_nCurrIndex);
            }
        }

        private void SetButtonStatus()
        {
            this.m_objPrevBtn.FastSetActive(this.m_nCurrIndex != 0);
            // With a single page (m_nMaxIndex 0) both conditions are false and neither button
            // shows.
            this.m_objNextBtn.FastSetActive(this.m_nCurrIndex != this.m_nMaxIndex);
        }

        private void DoCenterOn(int nCurrIndex)
        {
            // Only the upper bound is checked because callers never pass a negative index.
            if(this.m_arrTex != null && nCurrIndex < this.m_arrTex.Length)
            {
                if(null != this.m_center)
                {
                    this.m_center.CenterOn(this.m_arrTex[nCurrIndex].transform);
                }
            }

            if(this.m_arrTogglePoint != null && nCurrIndex < this.m_arrTogglePoint.Length)
            {
                // The toggle with the same index as the page marks it as current.
                this.m_arrTogglePoint[nCurrIndex].Set(true);
            }
        }
    }
}
