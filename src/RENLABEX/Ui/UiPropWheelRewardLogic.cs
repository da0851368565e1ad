/*
 * Holds the single prop reward shown by the wheel reward window: SetRewardPropInfo stores it, Open
 * loads the window prefab, and Close clears it.
 */
using LiteCommon;
using UnityEngine;
using RENLABEX.Net;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiPropWheelRewardLogic : BomberUiLogicBase
    {
        private const string strDesignerPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_GodWheelWindow/ui_GodWheel_RewardWindow.prefab";

        private IdAndFloatValue m_rewardProp;
        public IdAndFloatValue RewardProp
        {
            get
            {
                return m_rewardProp;
            }
        }

        #region BomberUiLogic
        public override void Open()
        {
            // Closing a shown window first also clears the stored reward.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(strDesignerPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
            m_rewardProp = null;
            base.Close();
        }

        /// <summary>
        /// Copies the ID and value into a new instance, so later changes to the caller's object do
        /// not alter what the window shows.
        /// </summary>
        public void SetRewardPropInfo(IdAndFloatValue rewardProp)
        {
            m_rewardProp = new IdAndFloatValue();
            m_rewardProp.nID = rewardProp.nID;
            m_rewardProp.fValue = rewardProp.fValue;
        }
        #endregion //BomberUiLogic
    }
}
