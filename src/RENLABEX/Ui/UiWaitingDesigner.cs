/*
 * Waiting panel: Init fills the optional waiting label with a fixed entry from the text data
 * table, and Release only calls the base.
 */
namespace RENLABEX.Ui
{
    using LiteExtra;
    using UnityEngine;

    [BomberUiPanelEditor]
    public class UiWaitingDesigner : NGUIDesignerBase
    {
        [SerializeField]
        private UILabel m_aWaitingTxt;

        public override void Init()
        {
            base.Init();
            if (null != this.m_aWaitingTxt)
            {
                this.m_aWaitingTxt.text = AData<Data.TxtData>.Dict[90090385].Txt;
            }
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
