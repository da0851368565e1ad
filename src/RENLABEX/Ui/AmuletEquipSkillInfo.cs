/*
 * Fills one skill slot of an amulet equipment view from a CAmuletEquipInfo.AmuletSkillInfo. SetUp
 * fetches the toggle from the click root on its first call and stores the skill info. It then sets
 * the icon through the passed center panel and resets the red point, the gray icon and the effect.
 * Finally a switch on the skill state writes the description text and turns back on only what that
 * state needs. ShowLevelupEffect only ever switches the effect on, so SetUp's reset is what hides
 * it again.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 界面
    /// </summary>
    public class AmuletEquipSkillInfo : NGUIPanelBase
    {
        [UnityEngine.HeaderAttribute("技能描述 神器多少级之后开启  已激活未激活")]
        [UnityEngine.SerializeField]
        public UILabel m_labelDes;

        [UnityEngine.HeaderAttribute("技能图标")]
        [UnityEngine.SerializeField]
        public RenlabexUISprite m_spriteIcon;

        [UnityEngine.HeaderAttribute("未解锁根结点")]
        [UnityEngine.SerializeField]
        public GameObject m_rootUnOpenState;

        [UnityEngine.HeaderAttribute("BoxCollider")]
        [UnityEngine.SerializeField]
        public GameObject m_rootClick;

        [UnityEngine.HeaderAttribute("红点")]
        [UnityEngine.SerializeField]
        private UISprite m_redPoint;

        [UnityEngine.HeaderAttribute("特效挂点")]
        [UnityEngine.SerializeField]
        private UiEffectLoadPanel m_effect;

        [UnityEngine.HeaderAttribute("升级特效挂点")]
        [UnityEngine.SerializeField]
        private UiEffectLoadPanel m_upgradeEffect;


        /// <summary>
        /// Fetched from m_rootClick on the first SetUp and kept after that; the public setter lets
        /// a caller supply one first, which skips the lookup.
        /// </summary>
        public UIToggle gameObjectToggle { get; set; }

        public CAmuletEquipInfo.AmuletSkillInfo skillInfo { get; private set; }

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="skillInfo"></param>
        /// <param name="centerPanel"></param>
        public void SetUp(CAmuletEquipInfo.AmuletSkillInfo skillInfo, UiAmuletEquipCenterPanel centerPanel)
        {
            if (gameObjectToggle == null)
            {
                gameObjectToggle = m_rootClick.GetComponent<UIToggle>();
            }

            this.skillInfo = skillInfo;
            // The unopened overlay shows only for state none; every other state hides it.
            m_rootUnOpenState.SetActive(skillInfo.eSkillState == CAmuletEquipInfo.E_SkillState.none);
            centerPanel.SetIcon(m_spriteIcon, skillInfo.GetSkillTemplate().icon);

            // The red point, gray icon and effect are reset on every call, so a reused slot drops
            // the look of the skill it showed before; the switch below re-enables only what the
            // current state needs.
            if (m_redPoint != null)
            {
                ToolsForUI.FastSetActive(m_redPoint, false);
            }

            if (m_spriteIcon != null)
            {
                m_spriteIcon.gray = false;
            }

            if (m_effect != null)
            {
                m_effect.SetActive(false);
            }

            switch (skillInfo.eSkillState)
            {
                case RENLABEX.Game.CAmuletEquipInfo.E_SkillState.none:
                    // The text's placeholder takes the nValue of the first skillunlock entry, so
                    // this case needs skillunlock to hold at least one entry.
                    m_labelDes.text = String.Format(CTools.GetTextByStrID(90172056), skillInfo.SkillData.skillunlock[0].nValue);
                    break;
                case RENLABEX.Game.CAmuletEquipInfo.E_SkillState.lockState:
                    m_labelDes.text = CTools.GetTextByStrID(90172053);
                    // lockState is the only state that grays the icon.
                    if (m_spriteIcon != null)
                    {
                        m_spriteIcon.gray = true;
                    }
                    break;
                case RENLABEX.Game.CAmuletEquipInfo.E_SkillState.canLevelUp:
                    m_labelDes.text = CTools.GetTextByStrID(90172054);
                    // canLevelUp is the only state that shows the red point.
                    if (m_redPoint != null)
                    {
                        ToolsForUI.FastSetActive(m_redPoint, true);
                    }
                    break;
                case RENLABEX.Game.CAmuletEquipInfo.E_SkillState.hasLevelUp:
                    // The upgraded state switches on the effect; it is switched off above for
                    // every other state.
                    ShowLevelupEffect();
                    m_labelDes.text = CTools.GetTextByStrID(90172055);
                    break;
            }
        }
        
        /// <summary>
        /// Only switches the effect on; nothing here turns it off.
        /// </summary>
        public void ShowLevelupEffect()
        {
            if (m_effect != null)
            {
                m_effect.SetActive(true);
            }
        }
    }
}
