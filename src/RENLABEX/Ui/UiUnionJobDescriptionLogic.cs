/*
 * Opens a single prefab as a pop-up level window and keeps the module passed to the constructor,
 * which MoudlePlay returns. Close only defers to the base class.
 */
using System;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 职位说明
    /// </summary>
    public class UiUnionJobDescriptionLogic : BomberUiLogicBase
    {
        public const String strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/ui_Union_PowersWindow.prefab";

        CMoudlePlay m_iMoudlePlay = null;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay as CMoudlePlay; }
        }

        public UiUnionJobDescriptionLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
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
