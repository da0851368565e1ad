/*
 * Displays one explanatory text: SetData writes the given string into the label, while Init and
 * Release only defer to the base panel.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiRankExplainWindowPanle : NGUIPanelBase
    {

        [SerializeField]
		[Tooltip("文字说明")]
		UILabel m_uiLabel;


        public void SetData(string str)
        {
            m_uiLabel.text = str;
        }
        public override void Init()
        {
            base.Init();
        }
        public override void Release()
        {
            base.Release();
        }
    }
}
