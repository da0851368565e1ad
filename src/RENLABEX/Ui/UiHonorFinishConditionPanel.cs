/*
 * Shows one honor article condition row: its description text and either a finished marker or,
 * when unfinished and the condition has a go target, a go button that asks the check-article logic
 * to open that target.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{ 
    public class UiHonorFinishConditionPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("条件的详情描述")]
        UILabel m_uiConditionDetails;

        [SerializeField]
        [Tooltip("前往按钮 （看看需不需要设置下锚点  在条件文字的后面）")]
        GameObject m_uiBtnGo;

        [SerializeField]
        [Tooltip("完成的挂点")]
        GameObject m_uiFinshSwitch;

        private UiHonorCheckArticleLogic m_iUiLogic;

        public HonorArticeleCondition aModel;

        public bool bFinsh;
        public void SetUp(HonorArticeleCondition honorArticeleCondition, UiHonorCheckArticleLogic aUiLogic)
        {
            m_iUiLogic = aUiLogic;
            aModel = honorArticeleCondition;
            if (m_uiConditionDetails != null)
            {
                m_uiConditionDetails.text = aModel.GetConditionDepict();
            }
            // Finished state is read once here; the row does not update until SetUp is called
            // again.
            bFinsh = honorArticeleCondition.IsFinsh();
            // The go button needs both an unfinished condition and a non-null go_serial.
            CommonDesigner.SetObjectVisable(m_uiBtnGo, bFinsh == false && aModel.TempLate.go_serial != null);
            CommonDesigner.SetObjectVisable(m_uiFinshSwitch, bFinsh);
            if (bFinsh)
            {
                if (m_uiFinshSwitch != null)
                {
                    // Anchors of whichever marker is visible are reset after the description text
                    // is set.
                    var uiWidgetArrow = m_uiFinshSwitch.GetComponent<UIWidget>();
                    if (uiWidgetArrow != null)
                    {
                        uiWidgetArrow.ResetAnchors();
                    }
                }
            }
            else if(m_uiBtnGo != null)
            {
                var uiWidget = m_uiBtnGo.GetComponent<UIWidget>();
                if (uiWidget != null)
                {
                    uiWidget.ResetAnchors();
                }
                // The click handler is only attached on the unfinished path with a button present.
                UIEventListener.Get(m_uiBtnGo).onClick = OnClickGoCondition;
            }
        }

        void OnClickGoCondition(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OnClickGoWindow(aModel.TempLate.go_serial);
            }
        }
    }
}
