/*
 * Shows the outcome panel of a union invade. When the panel finishes showing, the Result from its
 * logic object selects which one of three result objects is visible. Clicking the background in
 * close mode confirms through the logic.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionInvadeResultDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("防守胜利")]
        private GameObject m_aWinObj;

        [SerializeField]
        [Header("入侵胜利")]
        private GameObject m_aFailObj;

        [SerializeField]
        [Header("入侵结束")]
        private GameObject m_aDeuceObj;

        UiUnionInvadeResultLogic m_iUiLogic;

        public override void Init()
        {
            base.Init();
            // The cast comes after base.Init, so a logic of another type throws here.
            m_iUiLogic = (UiUnionInvadeResultLogic)UiLogic;
        }

        public override void Release()
        {
            base.Release();
        }

        public override void ShowFinished()
        {
            // Each listed result makes exactly one of the three objects visible; a value outside
            // these cases leaves all three as they were.
            switch (m_iUiLogic.Result)
            {
                case E_Result.Win:
                    CommonDesigner.SetObjectVisable(m_aWinObj, true);
                    CommonDesigner.SetObjectVisable(m_aFailObj, false);
                    CommonDesigner.SetObjectVisable(m_aDeuceObj, false);
                    break;
                case E_Result.Fail:
                    CommonDesigner.SetObjectVisable(m_aWinObj, false);
                    CommonDesigner.SetObjectVisable(m_aFailObj, true);
                    CommonDesigner.SetObjectVisable(m_aDeuceObj, false);
                    break;
                case E_Result.Deuce:
                    CommonDesigner.SetObjectVisable(m_aWinObj, false);
                    CommonDesigner.SetObjectVisable(m_aFailObj, false);
                    CommonDesigner.SetObjectVisable(m_aDeuceObj, true);
                    break;
            }
        }

        protected override void ClickMyBack(GameObject go)
        {
            // In any other background mode a background click does nothing, because this override
            // does not call the base handler.
            if (m_eBackgroundType == BomberUiLogicBase.E_BackGroundType.CloseMode)
            {
                if (m_iUiLogic != null)
                {
                    m_iUiLogic.ClickConfirm();
                }
            }
        }

    }
}
