/*
 * Logic for the GM party main window, shown at the main-UI level. Open fetches the party logic
 * from the game master's play module and aborts when none exists. Otherwise it caches that logic,
 * closes an already showing window so the open starts over, and queues the designer prefab before
 * the base open.
 */
namespace RENLABEX.Ui
{
    /// <summary>
    /// ###brief:GMParty主界面
    /// </summary>
	public class UiGMPartyMainLogic :BomberUiLogicBase
	{
        //!设计资源路径
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GmAnswerWindow/ui_GmAnswerWindow.prefab";
        //!逻辑
        private RENLABEX.Game.CLogicGMParty m_aLogicGMParty = null;

        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }


        /// <summary>
        /// 获取GMParty逻辑
        /// </summary>
        public RENLABEX.Game.CLogicGMParty LogicGMParty
        {
            get 
            {
                // Filled lazily from the game master on first read when Open has not already
                // cached it; it stays null if the play module has no party logic.
                if (m_aLogicGMParty == null)
                    m_aLogicGMParty = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicGMParty;
                return m_aLogicGMParty;
            }
        }

        RENLABEX.Game.CMoudlePlay m_iMoudlePlay = null;
        public RENLABEX.Game.CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public UiGMPartyMainLogic(RENLABEX.Game.CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
            base.Close();
        }
        
        /// <summary>
        /// 打开界面
        /// </summary>
        public override void Open()
        {
            RENLABEX.Game.CLogicGMParty tmpLogicGMParty = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicGMParty;
            if (tmpLogicGMParty == null)
                return;

            m_aLogicGMParty = tmpLogicGMParty;

            // A repeated Open goes through a full close before opening again.
            if (this.IsShowing == true)
                this.Close();

            this.AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            base.Open();
        }
    }
}
