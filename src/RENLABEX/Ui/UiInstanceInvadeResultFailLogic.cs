/*
 * Logic for the popup shown when an instance invasion fails. It holds the CMoudlePlay it was built
 * with and reports the popup window level. On Open it registers its one prefab as a needed UI
 * resource before the base class opens the window, and Close adds nothing to the base behavior.
 */
using UnityEngine;
using LiteExtra;
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Game;
using message;





namespace RENLABEX.Ui
{
    /// <summary>
    /// 秘境入侵结算失败逻辑
    /// </summary>
    public class UiInstanceInvadeResultFailLogic : BomberUiLogicBase
    {

        private const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_InbreakDefeatedWindow/ui_InbreakDefeatedWindow.prefab";

        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }


        public UiInstanceInvadeResultFailLogic(CMoudlePlay iMoudlePlay)
        {
            m_aMoudlePlay = iMoudlePlay;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public override void Open()
        {

            AddNeedResources(strPathUi, TUiResourceType.EUi);

            base.Open();
        }

        public override void Close()
        {

            base.Close();
        }


    }
}
