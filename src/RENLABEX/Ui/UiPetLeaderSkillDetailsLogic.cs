/*
 * Shows the skill detail window for either a pet's leader skill or a SkillTemplate placed in
 * SkillTemplatePlayer. Open requires one of the two to be present, and Close clears both, so a
 * template must be set again before each open.
 */
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 宠物详情显示队长技能
    /// </summary>
    public class UiPetLeaderSkillDetailsLogic : BomberUiLogicBase
    {
        const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_SkillDetailWindow.prefab";

        private CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }
        private CPetModel m_aPetModel;

        /// <summary>
        /// 对应宠物
        /// </summary>
        public CPetModel PetModel
        {
            get {return  m_aPetModel; }
        }

        /// <summary>
        /// 宠物队长技能
        /// </summary>
        public CPetLeaderSkillModel PetLeaderSkill
        {
            // Reads through the pet model without null checks, so it only works when the window
            // was opened for a pet.
            get { return m_aPetModel.PetSkillManage.aPetLeaderSkill; }
        }

        /// <summary>
        /// 技能tips用
        /// </summary>
        private SkillTemplate m_templateSkillPlayer = null;

        /// <summary>
        /// When set before Open, this lets the window open without any pet model.
        /// </summary>
        public SkillTemplate SkillTemplatePlayer
        {
            get { return m_templateSkillPlayer; }
            set { m_templateSkillPlayer = value; }
        }

        public UiPetLeaderSkillDetailsLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public void Open(string strSpriteId)
        {
            if (IsShowing)
            {
                Close();
            }
            // An unknown sprite id yields a null pet, and the window then opens only if
            // SkillTemplatePlayer is already set.
            Open(MoudlePlay.PetLogic.FindByPetSpriteID(strSpriteId));
        }

        public void Open(CPetModel aPetModel)
        {
            if (IsShowing)
            {
                Close();
            }
            m_aPetModel = aPetModel;
            Open();
        }

        public override void Open()
        {
            // Without a template, the pet, its skill manager and its leader skill must all exist,
            // or nothing opens.
            if (SkillTemplatePlayer == null)
            {
                if (m_aPetModel == null || m_aPetModel.PetSkillManage == null || m_aPetModel.PetSkillManage.aPetLeaderSkill == null)
                {
                    return;
                }
            }
            
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
            SkillTemplatePlayer = null;
            m_aPetModel = null;
            base.Close();
        }
    }
}
