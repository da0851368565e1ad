/*
 * Runs the prize wheel window, which loads one window prefab and five panel prefabs on open and
 * reads the wheel state from LogicOperateExtend on every access. A roll click is turned into a
 * spin request when spins remain.
 */
using LiteCommon;
using UnityEngine;
using RENLABEX.Net;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Logic side of the prize wheel window: it loads the wheel prefabs and sends spin requests.
    /// </summary>
    public class UiPropWheelLogic : BomberUiLogicBase
    {
        private const string strDesignerPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_GodWheelWindow/ui_GodWheel_MainWindow.prefab";
        public const string strListPanelPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_GodWheelWindow/GodWheel_Main_List.prefab";
        public const string strListPanelItemPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_GodWheelWindow/GodWheel_Main_ListItem.prefab";
        public const string strBuyItemPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_GodWheelWindow/GodWheel_Main_TaskItem.prefab";
        public const string strPropItemPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_GodWheelWindow/GodWheel_Main_PropItem.prefab";
        public const string const_strCurrencyPanel = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab";

        private CMoudlePlay m_iMoudlePlay = null;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public UiPropWheelLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        /// <summary>
        /// Not cached here, so each read goes through MoudlePlay and sees the latest wheel data.
        /// </summary>
        public CPropWheelInfo PropWheelInfo
        {
            get
            {
                return MoudlePlay.LogicOperateExtend.PropWheelInfo;
            }
        }

        #region BomberUiLogic
        public override void Open()
        {
            // Reopening while showing closes first, so the resources below are added to a closed
            // window.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(strListPanelPath, TUiResourceType.EPanel, false);
            AddNeedResources(strListPanelItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(strBuyItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(strPropItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strCurrencyPanel, TUiResourceType.EPanel, false);
            base.Open();
        }

        /// <summary>
        /// Nothing beyond the module reference is kept here, so there is no state to reset before
        /// base.Close.
        /// </summary>
        public override void Close()
        {
            base.Close();
        }

        public override bool FullScene()
        {
            return true;
        }

        public override bool FullScreenHideCamera()
        {
            return true;
        }
        #endregion //BomberUiLogic


        /// <summary>
        /// A spin request is sent only when the wheel data exists and has spins left. Otherwise a
        /// notice is shown and nothing is sent.
        /// </summary>
        public void OnClickRoll()
        {
            // A missing wheel and a spin count of 0 both lead to the same notice.
            if (PropWheelInfo != null && PropWheelInfo.nRollNum > 0)
            {
                //请求抽取道具
                MoudlePlay.LogicOperateExtend.SendCRunDial2577();
            }
            else
            {
                MoudlePlay.ShowNotice(90176220);
            }
        }
    }
}
