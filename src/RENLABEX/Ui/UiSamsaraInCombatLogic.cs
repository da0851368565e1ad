/*
 * Holds the in-combat progress window for the secret realm. Open registers its single window
 * prefab as EUi and opens it, and Close only closes the base window. The view reads the combat
 * data live through MyCombatParamModel, which forwards to SamsaraLogic on every access, so it
 * always sees the logic's current model.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using LiteNet;
using message;


namespace RENLABEX.Ui
{
    /// <summary>
    /// 秘境战斗中UI
    /// </summary>
    public class UiSamsaraInCombatLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 秘境战斗中UI
        /// </summary>
        private const string strSamsaraMainPath
            = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SamsaraWindow/ui_Samsara_BossProgressWindow.prefab";
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        /// <summary>
        /// Not cached here, so a model replaced in SamsaraLogic is picked up on the next read.
        /// </summary>
        public SamsaraCombatModel MyCombatParamModel
        {
            get 
            {
                return MoudlePlay.SamsaraLogic.SamsaraCombatParamModel;
            }
        }
        
        /// <summary>
        /// 秘境战斗中UI
        /// </summary>
        /// <param name="aMoudlePlay"></param>
        public UiSamsaraInCombatLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// 显示界面
        /// </summary>
        public override void Open()
        {
            AddNeedResources(strSamsaraMainPath, TUiResourceType.EUi);
            base.Open();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
            base.Close();
        }
        /// <summary>
        /// Main-UI level rather than pop-up, so the window stays with the main interface during
        /// combat.
        /// </summary>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }
    }
}
