/*
 * Icon tile that, once SetSkill has stored a skill, opens a skill detail window when its detail
 * object is clicked. Release drops the skill, so later clicks do nothing.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 通用图标方块面板
    /// </summary>
    public class UiCommonIconPanel : NGUIPanelBase
    {
        [SerializeField, Header("Sprite")]
        RenlabexUISprite m_Sprite;

        [SerializeField, Header("Btn")]
        GameObject m_goClickDetail;

        SkillTemplate m_templateSkill = null;

        /// <summary>
        /// UI图标sprite
        /// </summary>
        public UISprite UiSprite { get { return this.m_Sprite; } }

        /// <summary>
        /// 设置宠物主动技能
        /// </summary>
        public void SetSkill(SkillTemplate skillTemplate)
        {
            if (m_goClickDetail != null)
            {
                // Assigning with = rather than += means repeated SetSkill calls replace the
                // handler instead of stacking it.
                UIEventListener.Get(m_goClickDetail).onClick = ShowDetail;
            }

            m_templateSkill = skillTemplate;
        }

        public override void Release()
        {
            m_templateSkill = null;
            base.Release();
        }

        /// <summary>
        /// 点击查看详细
        /// </summary>
        /// <param name="go"></param>
        private void ShowDetail(GameObject go)
        {
            if (m_templateSkill == null)
            {
                return;
            }
            // Each click builds a fresh detail logic from the global MoudlePlay with the stored
            // skill template, then opens it.
            UiPetLeaderSkillDetailsLogic logic = new UiPetLeaderSkillDetailsLogic(CGameMaster.Instance.MoudlePlay) { SkillTemplatePlayer = m_templateSkill };
            logic.Open();
        }
    }
}
