/*
 * Backs the marriage memorial day gift window. Open(modelId) closes any shown instance, stores the
 * model id and loads the window prefab. A fashion preview child is created on the first
 * OpenShowFashionLogic call and then reused. Close shuts and drops that child and resets
 * CurModelId to 0.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiMarriageMemorialDayGiftLogic : BomberUiLogicBase
    {
        const string const_StrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/ui_MemorialDayGiftWindow.prefab";
        public CMarriageLogic MarriageLogic { get; private set; }
        public UiMarriageMemorialDayGiftLogic(CMarriageLogic m_iLogic)
        {
            MarriageLogic = m_iLogic;
        }

        public int CurModelId;

        /// <summary>
        /// Closing before the assignment matters because Close resets CurModelId; the override's
        /// own IsShowing check then finds the window closed.
        /// </summary>
        public void Open(int modelId)
        {
            if (IsShowing)
            {
                Close();
            }
            CurModelId = modelId;
            Open();
        }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_StrPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
            CurModelId = 0;
            if (null!= m_aSHowFashionLogic)
            {
                m_aSHowFashionLogic.Close();
                m_aSHowFashionLogic = null;
            }
            base.Close();
        }

        private UiShowFashionLogic m_aSHowFashionLogic;

        public void OpenShowFashionLogic(int nItemId)
        {
            if (null == m_aSHowFashionLogic)
            {
                m_aSHowFashionLogic = new UiShowFashionLogic(this.MarriageLogic.m_iMoudlePlay);
            }
            m_aSHowFashionLogic.Open(nItemId);
        }
    }
}
