/*
 * Fills the party open panel's title and background from its logic object in Init, and forwards
 * the detail and party buttons to that logic, which does the opening. The button methods do
 * nothing when no logic of the expected type is attached.
 */
namespace RENLABEX.Ui {
    using UnityEngine;

    [BomberUiPanelEditor]
    public class UiUnionPartyOpenDesigner : NGUIDesignerBase
    {
        [Header("标题"), SerializeField]
        public UILabel m_uiLabelTitle;
        [Header("背景图"), SerializeField]
        public UITexture m_uiBG;
        private UiUnionPartyOpenLogic m_aUiLogi;

        public override void Init()
        {
            base.Init();
            this.m_aUiLogi = base.UiLogic as UiUnionPartyOpenLogic;
            if (this.m_uiLabelTitle != null)
            {
                this.m_uiLabelTitle.text = this.m_aUiLogi.m_strTitle;
            }
            if (this.m_uiBG != null)
            {
                // The background is loaded by the texture id that the logic provides.
                base.SetTexture(this.m_uiBG, this.m_aUiLogi.m_nBGID, false);
            }
        }

        [BomberUiMethodEditor]
        public void OpenDetial()
        {
            if (this.m_aUiLogi != null)
            {
                this.m_aUiLogi.OpenDetial();
            }
        }

        [BomberUiMethodEditor]
        public void OpenParty()
        {
            if (this.m_aUiLogi != null)
            {
                this.m_aUiLogi.OpenParty();
            }
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
