/*
 * Holds the data for the pet breakthrough success window. Open(aPetModel, aProperty) closes a
 * showing instance, stores the pet and the property comparison, and then calls the parameterless
 * Open, which registers the window and panel prefabs and shows it. A null pet returns before
 * anything is stored, so PetModel and PropertyManage keep their earlier values.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiPetBreakThroughLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 资源路径
        /// </summary>
        private const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_BreakSuccessWindow.prefab";
        public const string const_StrPropertyPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetBreakSuccessWindow_BreakModel.prefab";

        Game.CMoudlePlay m_aMoudlePlay;

        public Game.CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        public CPetModel PetModel { get; private set; }

        /// <summary>
        /// Stored as passed; unlike the pet, it is not checked for null.
        /// </summary>
        public CComparePetProperty PropertyManage { get; private set; }

        public UiPetBreakThroughLogic(Game.CMoudlePlay aMoudlePlay)
        {
            this.m_aMoudlePlay = aMoudlePlay;
        }

        public void Open(CPetModel aPetModel, CComparePetProperty aProperty)
        {
            if (IsShowing)
                Close();

            if (aPetModel == null)
                return;
            PetModel = aPetModel;
            PropertyManage = aProperty;

            Open();
        }

        public override void Open()
        {
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi);
            AddNeedResources(const_StrPropertyPath, TUiResourceType.EPanel);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
    }
}
