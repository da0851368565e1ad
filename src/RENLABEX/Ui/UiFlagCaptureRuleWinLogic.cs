/*
 * Logic for the flag-capture rule window: Open queues its single prefab before the base Open,
 * Close defers to the base, and the window always reports the pop-up window level.
 */
using LiteExtra;
using LitJson;
using RENLABEX.Game;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiFlagCaptureRuleWinLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FlagWarWindow/ui_FlagWar_RuleWindow.prefab";

        public CMoudlePlay m_iMoudlePlay = null;

        public UiFlagCaptureRuleWinLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        //划界面调
        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            base.Open();
        }

        //划界面调
        public override void Close()
        {
            base.Close();
        }

        void OnMapChange()
        {
            this.Close();
        }

        /// <summary>
        /// Returns the pop-up level on every call, whatever the window's state.
        /// </summary>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }


    }
}
