/*
 * Popup that shows one InterestData entry. OpenWithInterestId looks the entry up and opens only
 * when it exists, and Open records the tick at which the window appeared. WillClose closes only
 * once more than 1000 CTools.TickCount units have passed, which keeps an early tap from dismissing
 * it. Close clears the data and then asks the UI logic to show the next queued main notice.
 */
using LiteCommon;
using LiteExtra;
using RENLABEX.Game;
using message;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiInterestLearnLogic : BomberUiLogicBase
    {
        private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondaryJob_learnWindow/ui_SecondaryJob_learnWindow.prefab";
        private CMoudlePlay m_aMoudlePlay;
        private int m_nTickStart = 0;
        private InterestData m_aData;


        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }
        public UiInterestLearnLogic( CMoudlePlay aMoudleplay )
        {
            m_aMoudlePlay = aMoudleplay;
        }

        public override void Open() 
        {
            AddNeedResources( const_strDesignerPath, TUiResourceType.EUi, false );
            m_nTickStart = CTools.TickCount();
            base.Open();
        }

        public InterestData Data { get { return m_aData; } }

        public void OpenWithInterestId( int nInterestId )
        {
            if ( AData<InterestData>.Dict.TryGetValue( nInterestId, out m_aData ) && m_aData != null )
            {
                Open();
            }
        }
        public override void Close()
        {
            m_aData = null;
            m_aMoudlePlay.LogicUi.PopNewMainNotice();
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public void WillClose()
        {
            if ( CTools.TickCount() - m_nTickStart > 1000 )
            {
                Close();
            }
        }
    }
}
