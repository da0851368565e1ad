/*
 * Holds the pet chosen for the formation attribute tips window and gives its formation property
 * pairs to the view. Open(string) closes a window that is already showing, looks the pet up by
 * sprite ID through the pet logic, and stores it. It then queues the window prefab and the
 * attribute-row prefab before the base open loads them.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 宠物阵法属性tips逻辑类
    /// </summary>
    public class UiPetFormationPropLogic : UiFrameViewLogic
    {

        public const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_AttributeTipsWindow.prefab";
        public const string const_StrItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/Pet_AttributeTips_AttributeModel.prefab";

        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        private CPetModel m_aSelectPetModel;
        public CPetModel aSelectPetModel
        {
            get { return m_aSelectPetModel; }
        }

        public UiPetFormationPropLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }
        public override void Open()
        {
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi);
            AddNeedResources(const_StrItemPath, TUiResourceType.EPanel);       
            base.Open();
        }

        /// <summary>
        /// Closing first means that a request made while the window is shown reopens it for the
        /// newly chosen pet.
        /// </summary>
        public void Open(string strPetSpriteID)
        {
            if (IsShowing)
            {
                Close();
            }
            CPetModel module = this.MoudlePlay.PetLogic.FindByPetSpriteID(strPetSpriteID);
            // The stored pet changes only when the sprite ID matches a pet in the pet logic.
            if (module != null)
            {              
                m_aSelectPetModel = module;
            }
            Open();
        }

        /// <summary>
        /// Reads the formation property pairs of the pet stored by Open(string), so a pet must have
        /// been chosen first because aSelectPetModel is dereferenced here.
        /// </summary>
        public List<message.PropPairMsg> GetFormationAllProp()
        {
            return aSelectPetModel.PetFormationProp;
        }
        
    }
}
