/*
 * Lets the player pick a special item for spirit stone compounding, and reports the choice through
 * EventChooseEnter when the window closes. Open resets the choice to 0, and OnClickEnterBtn stores
 * the picked id and then closes.
 */
using RENLABEX.Game;
using RENLABEX.Net;
using message;
using System;
namespace RENLABEX.Ui
{
    public class UiMountSpiritStoneHeChengChooseLogic : BomberUiLogicBase
    {
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_ConflictWindow/ui_Mounts_ChooseWindow.prefab";
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_ConflictWindow/ChooseWindow_Model.prefab";

        private CMoudlePlay m_iMoudlePlay = null;
        private int SpecialId;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }
        public UiMountSpiritStoneHeChengChooseLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }
        public override void Open()
        {
            AddNeedResources(strPath, TUiResourceType.EUi);
            AddNeedResources(strItemPath, TUiResourceType.EPanel);
            SpecialId = 0;
            base.Open();
        }

        /// <summary>
        /// The choice is reported on every close, so closing without picking reports 0.
        /// </summary>
        public override void Close()
        {
            if (EventChooseEnter != null)
                EventChooseEnter(SpecialId);
            base.Close();
        }

        public Action<int> EventChooseEnter;
        public void OnClickEnterBtn(int specialId)
        {
            SpecialId = specialId;
            Close();
        }
    }
}
