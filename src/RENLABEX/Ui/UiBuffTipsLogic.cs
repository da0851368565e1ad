/*
 * Logic for a buff tooltip window in the play module. It holds the CBuffData being shown and an
 * optional close callback, loads the window prefab on Open, and closes itself when the player's
 * own unit dies.
 */
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Ui;


namespace RENLABEX.Ui
{
    public class UiBuffTipsLogic : BomberUiLogicBase
    {
        #region Event

        public  delegate void                           DelegateBuffTipsClose();
        public  DelegateBuffTipsClose                   EventBuffTipsClose;
        #endregion

        #region Ref

        private         CMoudlePlay         m_iMoudlePlay;

        #endregion
        
        /// <summary>
        /// 对父控件的引用
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        
        private CBuffData m_aBuffData;

        public CBuffData BuffData
        {
            get
            {
                return m_aBuffData;
            }
        }

        string m_strWndPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BuffTipsWindow/ui_BuffTipsWindow.prefab";
        
        public UiBuffTipsLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        
        public override void Open()
        {
            // Removing the handler before adding it keeps a single subscription when Open is
            // called again while already subscribed.
            AddNeedResources(m_strWndPath, TUiResourceType.EUi);
            m_iMoudlePlay.FightLogic.EventSelfDeadOrRelive   -=    SelfDedDelegate;
            m_iMoudlePlay.FightLogic.EventSelfDeadOrRelive   +=    SelfDedDelegate;
            base.Open();
        }

        public void Open(CBuffData aData, DelegateBuffTipsClose EventCloseCallBack = null)
        {
            // Replaces any earlier callback without invoking it.
            m_aBuffData = aData;
            EventBuffTipsClose      =   EventCloseCallBack;
            Open();
        }

        public override void Close()
        {
            m_aBuffData = null;
            // The callback runs once and is then cleared, so a second Close does not call it
            // again.
            if (null != EventBuffTipsClose)
            {
                EventBuffTipsClose();
                EventBuffTipsClose      =   null;
            }
            m_iMoudlePlay.FightLogic.EventSelfDeadOrRelive   -=    SelfDedDelegate;
            base.Close();
        }

        void SelfDedDelegate(bool isRelive)
        {
            // Only a death (isRelive false) closes the window; a relive is ignored.
            if(!isRelive)
            {
                Close();
            }
        }
    }
}
