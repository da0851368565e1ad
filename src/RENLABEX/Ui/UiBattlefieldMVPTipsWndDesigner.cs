/*
 * Switches an MVP tip window between its MVP section and its advancement section according to the
 * show state held by UiBattlefieldMVPTipsWindowLogic, and sends a click on the click box to the
 * logic's ClickConfirm. Init subscribes to the logic's state-change event and fills the MVP count
 * label. ShowFinished applies the current state, and Release removes the subscription.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiBattlefieldMVPTipsWndDesigner : NGUIDesignerBase
    {
        [Header("点击区域")]
        public GameObject m_objClickBox;

        [Header("MVP次数")] 
        public UILabel m_nMvpCount;
        
        [Header("Mvp Root点")]
        public GameObject m_objMvpRoot;
        
        [Header("晋级 Root点")]
        public GameObject m_objAdvancement;
    
        private UiBattlefieldMVPTipsWindowLogic m_uiLogic;

        public override void Init()
        {
            // The cast gives null if UiLogic is another type, and the next line dereferences the
            // result, so this designer must be paired with UiBattlefieldMVPTipsWindowLogic.
            m_uiLogic = UiLogic as UiBattlefieldMVPTipsWindowLogic;
            m_uiLogic.EventChangeShowState += ChangeState;
            ToolsForUI.AddClickEvent(m_objClickBox, OnClickClose);

            if (m_nMvpCount != null)
            {
                m_nMvpCount.text = CTools.GetTextByStrID( 90099670, m_uiLogic.MvpCount);
            }
            
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // Applies the logic's current state once showing ends, so the correct section is
            // visible even if no change event fires after that.
            ChangeState(m_uiLogic.CurrentShowState);
        }

        private void ChangeState(BattlefielState state)
        {
            // Any state other than Advancement or Mvp leaves both roots as they were.
            if (state == BattlefielState.Advancement)
            {
                CommonDesigner.SetObjectVisable(m_objAdvancement, true);
                CommonDesigner.SetObjectVisable(m_objMvpRoot, false);
            }
            else if (state == BattlefielState.Mvp)
            {                
                CommonDesigner.SetObjectVisable(m_objAdvancement, false);
                CommonDesigner.SetObjectVisable(m_objMvpRoot, true);
            }
        }

        void OnClickClose(GameObject go)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.ClickConfirm();
            }
        }

        public override void Release()
        {
            m_uiLogic.EventChangeShowState -= ChangeState;
        }
    }
}
