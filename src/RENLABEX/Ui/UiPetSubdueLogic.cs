/*
 * Shows one pet in a display window. Open(CPetModel) closes any showing instance, rejects a pet
 * without a template, stores the selection and requests two prefabs. Open(int, float) builds a
 * fresh CPetModel from the number and can schedule a one-shot Close after fTimeClose. Close stops
 * every timer this instance registered.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiPetSubdueLogic : BomberUiLogicBase
    {
        private const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_ShopShowWindow.prefab";

        public const string const_StrPetPropertyStar = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetCheckWindow_ListPotencyTitle_Model.prefab";
        private RENLABEX.Game.CMoudlePlay m_aMoudlePlay;

        private RENLABEX.Game.CPetModel m_aSelectPetModel;

        public RENLABEX.Game.CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        public RENLABEX.Game.CPetModel aSelectPetModel
        {
            get
            {
                return m_aSelectPetModel;
            }
        }

        public UiPetSubdueLogic(RENLABEX.Game.CMoudlePlay aMoudlePlay)
        {
            this.m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            this.AddNeedResources(const_StrDesigner, BomberUiLogicBase.TUiResourceType.EUi);
            this.AddNeedResources(const_StrPetPropertyStar, BomberUiLogicBase.TUiResourceType.EPanel);
            base.Open();
        }

        public override void Close()
        {
            // Stops the auto-close timer so it cannot fire after a manual close; reopening through
            // Open(int, float) also cancels an earlier timer, because that path calls Close first.
            TimeCallBack.StopAllSelf(this);
            base.Close();
        }

        public void Open(CPetModel aSelect)
        {
            if (this.IsShowing)
                this.Close();
            if(aSelect == null || null == aSelect.PetTempLate)
            {
                return;
            }

            m_aSelectPetModel = aSelect;
            this.Open();
        }

        /// <summary>
        /// The default of -1 means no auto-close, and any other value, including 0, schedules one.
        /// The timer is scheduled even when the built model has no template and the window never
        /// opened.
        /// </summary>
        public void Open(int nPetModel,float fTimeClose = -1)
        {
            if (this.IsShowing)
                this.Close();

            Open(new CPetModel(nPetModel));
            if(fTimeClose != -1)
            {
                TimeCallBack.BeginForNormalCallBack(this, fTimeClose, delegate(object obj)
                {
                    Close();
                },TimeCallBack.E_Style.E_Style_Once);
            }
        }
    }
}
