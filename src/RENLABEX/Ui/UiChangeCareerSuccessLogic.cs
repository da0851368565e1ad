/*
 * Stores the stage number given to Open(int) and registers the success window prefab as the UI
 * resource before the base open runs. Close zeroes the stage before the base close, so the value
 * lasts only for one opening.
 */
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.UI;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Logic for the advancement success window. The stage is stored before opening so the view can
    /// read CurrentStage.
    /// </summary>
    public class UiChangeCareerSuccessLogic : BomberUiLogicBase
    {
        public const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TransferWindow/ui_TransferSuccessViewWindow.prefab";

        private CMoudlePlay m_iMoudlePlay;
        private int m_curStage;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public int CurrentStage
        {
            get { return m_curStage; }
        }

        public UiChangeCareerSuccessLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public void Open(int currentStage)
        {
            m_curStage = currentStage;

            Open();
        }

        public override void Open()
        {
            AddNeedResources(strPathUi, TUiResourceType.EUi);
            base.Open();
        }

        public override void Close()
        {
            // Because of this reset, a later parameterless Open that skips Open(int) shows stage 0
            // rather than the previous stage.
            m_curStage = 0;
            base.Close();
        }

    }
}
