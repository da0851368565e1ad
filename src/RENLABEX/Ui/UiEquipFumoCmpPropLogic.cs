/*
 * Backs the enchant result comparison window. Open registers the window prefab and its
 * property-row model before the base opening. Old and New hold the two results being compared, and
 * the back action is handed to whatever callback the caller set.
 */
using System;

using RENLABEX.Game;
using LiteCommon;
using message;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 附魔结果属性对比功能
    /// </summary>
    public class UiEquipFumoCmpPropLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 附魔界面路径
        /// </summary>
        private const string const_strWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfo_EnchantWindow/ui_EnchantWindow.prefab";

        //属性的Model
        public const string const_strPropItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfo_EnchantWindow/EnchantWindow_Enchant_Left_Model.prefab";

        public EnchantResult Old;

        public EnchantResult New;

        public Action EventDoBack;

        public CMoudlePlay MoudlePlay { get; private set; }
        public UiEquipFumoCmpPropLogic(CMoudlePlay iMoudleplay)
        {
            MoudlePlay = iMoudleplay;
        }

        public override void Open()//打开界面，强制UI布局的函数
        {
            AddNeedResources(const_strWindow, TUiResourceType.EUi, false);
            AddNeedResources(const_strPropItem, TUiResourceType.EPanel, false);
            base.Open();
        }

        /// <summary>
        /// The base back logic is not called here, so with no EventDoBack set, pressing back does
        /// nothing.
        /// </summary>
        public override void DoBackLogic()
        {
            if (EventDoBack != null)
            {
                EventDoBack();
            }
            return;
        }
    }
}
