/*
 * Opens the pet fetter window only when the current battle team has at least one active fetter.
 * That fetter list is kept from pet logic while the window is open and released on close, so
 * LtActiveFetters is null whenever the window is closed.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 宠物羁绊
    /// </summary>
    public class UiPetFetterLogic : BomberUiLogicBase
    {
        const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_FetterWindow.prefab";
        public const string const_StrPetFetterModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetFetterWindow_fetterListModel.prefab";
		public const string const_StrPetIconPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_PetItemModel.prefab";

        private CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        /// <summary>
        /// 已激活羁绊
        /// </summary>
        private List<int> ltActiveFetters;
        public List<int> LtActiveFetters
        {
            get { return ltActiveFetters; }
        }

        public UiPetFetterLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            // A missing pet module or battle team opens nothing; if the window was showing, it has
            // already been closed by this point.
            if (MoudlePlay.PetLogic == null || MoudlePlay.PetLogic.PetBattleTeam == null)
            {
                return;
            }
            ltActiveFetters = MoudlePlay.PetLogic.PetBattleTeam.GetUpBattlePetFettle();
            // A null or empty fetter list leaves the window closed without loading any prefab.
            if (ltActiveFetters == null || ltActiveFetters.Count<=0)
            {
                return;
            }
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi, false);
            AddNeedResources(const_StrPetFetterModelPath, TUiResourceType.EPanel, false);
			AddNeedResources(const_StrPetIconPath, TUiResourceType.EPanel, false);

            base.Open();
        }

        public override void Close()
        {
            if (ltActiveFetters != null)
            {
                // The list obtained from the team is emptied and then the reference is dropped.
                ltActiveFetters.Clear();
            }
            ltActiveFetters = null;
            base.Close();
        }
    }
}
