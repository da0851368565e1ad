/*
 * Controller for the star attribute tips window. Each Open registers the window prefab and the
 * attribute row template and opens through the base class, without checking whether the window is
 * already showing.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 寻星属性窗口
    /// </summary>
    public class UiLookStarPropTipsLogic : BomberUiLogicBase
    {
        const string const_StrMountPropPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_StarsWindow/ui_Stars_AttributeTipsWindow.prefab";
        /// <summary>
        /// Public so other code can load the same row template.
        /// </summary>
        public const string const_StrMountPropItemPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_StarsWindow/Stars_AttributeTips_AttributeModel.prefab";

        public CMoudlePlay MoudlePlay { get; private set; }

        public UiLookStarPropTipsLogic(CMoudlePlay iMoudlePlay)
        {
            MoudlePlay = iMoudlePlay;
        }

        public override void Open()
        {
            this.AddNeedResources(const_StrMountPropPath, TUiResourceType.EUi, false);
            this.AddNeedResources(const_StrMountPropItemPath, TUiResourceType.EPanel, false);
            base.Open();
        }
    }
}
