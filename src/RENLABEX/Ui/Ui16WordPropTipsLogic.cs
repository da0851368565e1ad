/*
 * Controller for the attribute tips window. Each Open registers the window prefab and its
 * attribute row template, then lets the base class open the window; it does not check whether the
 * window is already showing.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 16字诀属性窗口
    /// </summary>
    public class Ui16WordPropTipsLogic : BomberUiLogicBase
    {
        const string const_StrMountPropPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/ui_Sixteen_AttributeTipsWindow.prefab";
        /// <summary>
        /// Public so other code can load the same row template.
        /// </summary>
        public const string const_StrMountPropItemPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_SixteenWindow/Sixteen_AttributeTips_AttributeModel.prefab";
        
        public CMoudlePlay MoudlePlay { get; private set; }

        public Ui16WordPropTipsLogic(CMoudlePlay iMoudlePlay)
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
