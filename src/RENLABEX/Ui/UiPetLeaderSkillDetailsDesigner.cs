/*
 * Fills a skill detail popup from one of two sources held by the logic object. A player skill
 * template is shown with its localized name and description, while the level, pet name,
 * leader-skill label and icon frame are blanked or hidden. Otherwise a pet leader skill is shown
 * with its level, owning pet's name and description. Both buttons close the popup, and Release
 * shows the hidden controls again so the next use starts from the full layout.
 */
using RENLABEX.Data;
using UnityEngine;


namespace RENLABEX.Ui
{
    public class UiPetLeaderSkillDetailsDesigner : NGUIDesignerBase
    {
        #region 缓存导入的Component

        [SerializeField,Tooltip("队长技能图标")]
        UISprite m_uiPetLeaderSkillIcon;

        [SerializeField, Tooltip("队长技能等级")]
        UILabel m_uiPetLeaderSkillLevel;

        [SerializeField, Tooltip("宠物名字")]
        UILabel m_uiPetName;

        [SerializeField,Tooltip("队长技能名字")]
        UILabel m_uiPetLeaderSkillName;

        [SerializeField,Tooltip("队长技能描述")]
        UILabel m_uiPetLeaderSkillDetails;

        [SerializeField, Tooltip("关闭按钮")]
        GameObject m_btnClose;

        [SerializeField, Tooltip("确认按钮")]
        GameObject m_btnConfirm;

        [SerializeField, Tooltip("队长技能go")]
        GameObject m_goLeaderSkillTxt;

        [SerializeField, Tooltip("技能图标框go")]
        GameObject m_goSkillIconFrame;

        #endregion

        /// <summary>
        /// Assigned in Init by casting UiLogic; it is null if the logic is of another type.
        /// </summary>
        public UiPetLeaderSkillDetailsLogic m_aUiLogic;

        public override void Init()
        {
            
            m_aUiLogic = UiLogic as UiPetLeaderSkillDetailsLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            // The player skill template takes priority over the pet leader skill when both are
            // set.
            if (m_aUiLogic.SkillTemplatePlayer != null)
            {
                // Player skills have no leader label or icon frame; Release undoes this hiding.
                HideNoUseCtrlForPlayerSkill();

                SetIcon(m_uiPetLeaderSkillIcon, m_aUiLogic.SkillTemplatePlayer.icon);
                if (m_uiPetLeaderSkillLevel != null)
                {
                    // Blanked so that text from an earlier pet skill display does not remain.
                    m_uiPetLeaderSkillLevel.text = string.Empty;
                }
                if (m_uiPetName != null)
                {
                    m_uiPetName.text = string.Empty;
                }
                if (m_uiPetLeaderSkillName != null)
                {
                    m_uiPetLeaderSkillName.text = m_aUiLogic.SkillTemplatePlayer.namei18n;
                }
                if (m_uiPetLeaderSkillDetails != null)
                {
                    m_uiPetLeaderSkillDetails.text = m_aUiLogic.SkillTemplatePlayer.desci18n;
                }
            }
            else if (m_aUiLogic != null && m_aUiLogic.PetLeaderSkill != null && m_aUiLogic.PetLeaderSkill.TempLate!= null)          
            {
                // Reached only when the leader skill has a template. With neither source, the
                // texts keep whatever they held before and only the buttons are wired.
                SetIcon(m_uiPetLeaderSkillIcon, m_aUiLogic.PetLeaderSkill.TempLate.nSkillIcon);
                if (m_uiPetLeaderSkillLevel != null)
                {
                    m_uiPetLeaderSkillLevel.text = CTools.GetTextByStrID(90098479) + m_aUiLogic.PetLeaderSkill.nSkillLevel.ToString();
                }
                if (m_uiPetName != null)
                {
                    m_uiPetName.text = m_aUiLogic.PetModel.PetName;
                }
                if (m_uiPetLeaderSkillName != null)
                {
                    m_uiPetLeaderSkillName.text = CTools.GetTextByStrID(m_aUiLogic.PetLeaderSkill.TempLate.nSkillName);
                }
                if (m_uiPetLeaderSkillDetails != null)
                {
                    // The description comes from the leader skill object, unlike the name above,
                    // which is looked up from a string id.
                    m_uiPetLeaderSkillDetails.text = m_aUiLogic.PetLeaderSkill.GetSkillDepict(false);
                }
            }

            if (m_btnClose != null)
            {
                // Assigning onClick replaces any earlier handler, so repeated ShowFinished calls
                // do not stack close callbacks.
                UIEventListener.Get(m_btnClose).onClick = CloseMe;
            }
            if (m_btnConfirm != null)
            {
                UIEventListener.Get(m_btnConfirm).onClick = CloseMe;
            }

            base.ShowFinished();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        void CloseMe(GameObject go)
        {
            // Both the close and confirm buttons end here, so confirm applies nothing beyond
            // closing.
            UiLogic.Close();
        }

        public void HideNoUseCtrlForPlayerSkill()
        {
            if (m_goLeaderSkillTxt != null)
            {
                m_goLeaderSkillTxt.SetActive(false);
            }
            if (m_goSkillIconFrame != null)
            {
                m_goSkillIconFrame.SetActive(false);
            }
        }

        public void ShowNoUseCtrlForPlayerSkill()
        {
            if (m_goLeaderSkillTxt != null)
            {
                m_goLeaderSkillTxt.SetActive(true);
            }
            if (m_goSkillIconFrame != null)
            {
                m_goSkillIconFrame.SetActive(true);
            }
        }

        public override void Release()
        {
            // Shows the controls hidden for a player skill again, so a reused popup displays them
            // for pet leader skills.
            ShowNoUseCtrlForPlayerSkill();
            base.Release();
        }
    }

}
