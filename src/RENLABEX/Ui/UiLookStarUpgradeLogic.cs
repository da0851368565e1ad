/*
 * Logic for the star upgrade window, built on the frame view base. Open does nothing when the
 * window is already showing. Otherwise it registers the main window prefab plus nine panel
 * prefabs, for properties, costs, stars, the bonus list, two success effects, enhancement points,
 * holes and the lines between holes, and then opens. OpenProp opens the property tips window held
 * by the play module's Logic16Word.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiLookStarUpgradeLogic : UiFrameViewLogic
    {
        #region 强化窗口
        private const string str_constMountUpgrateWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_StarsWindow/ui_StarsMainWindow.prefab";
        /// <summary>
        /// 1强化道具6个属性 
        /// </summary>
        public const string str_constMountUpgratePropertyListPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_StarsWindow/StarsMain_SpecsModel1.prefab";
        /// <summary>
        /// 2强化消耗资源
        /// </summary>
        public const string str_constMountUpgrateCostsPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_StarsWindow/StarsMain_itemModel.prefab";
        /// <summary>
        /// 3强化成功显示几颗星
        /// </summary>
        public const string str_constMountUpgrateStarPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_StarsWindow/StarsMain_StarModel.prefab";
        /// <summary>
        /// 5强精灵属性加成列表
        /// </summary>
        public const string str_constMountPropertyAddListPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_StarsWindow/StarsMain_SpecsModel2.prefab";
        /// <summary>
        /// 6强化成功
        /// </summary>
        public const string str_constMountRefitSuccessPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_StarsWindow/StarsCrit_tips.prefab";
        /// <summary>
        /// 6强化成功
        /// </summary>
        public const string str_constMountRefitUpgrateSuccessPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_StarsWindow/Starsshengji_FX.prefab";
        //**强化点信息
        public const string str_Mounts_Strengthen_ComponentModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_StarsWindow/StarsMain_ComponentModel.prefab";

        //铭文孔的model
        public const string str_HoleItemModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_StarsWindow/StarsMain_HoleModel.prefab";

        //铭文孔之间的线条model
        public const string str_LineModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_StarsWindow/StarsMain_LineModel.prefab";

        #endregion
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        public UiLookStarUpgradeLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override void Open()
        {
            // Unlike the windows that close and reopen, this returns early. An open instance stays
            // as it is, and the resources are not registered a second time.
            if (IsShowing)
            {
                return;
            }

            // Only the main window prefab is registered as EUi; each of the other nine is
            // registered as EPanel.
            AddNeedResources(str_constMountUpgrateWindowPath, TUiResourceType.EUi, false);
            AddNeedResources(str_constMountUpgratePropertyListPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_constMountUpgrateCostsPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_constMountUpgrateStarPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_constMountPropertyAddListPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_constMountRefitSuccessPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_constMountRefitUpgrateSuccessPath, TUiResourceType.EPanel, false);
            AddNeedResources(str_Mounts_Strengthen_ComponentModel, TUiResourceType.EPanel, false);
            AddNeedResources(str_HoleItemModel, TUiResourceType.EPanel, false);
            AddNeedResources(str_LineModel, TUiResourceType.EPanel, false);
            base.Open();
        }

        /// <summary>
        /// Adds nothing to the base Close; this class holds no state besides the module reference,
        /// so there is nothing to clear.
        /// </summary>
        public override void Close()
        {
            base.Close();
        }
        public void OpenProp()
        {
            MoudlePlay.Logic16Word.UiLookStarPropTipsLogic.Open();
        }
    }
}
