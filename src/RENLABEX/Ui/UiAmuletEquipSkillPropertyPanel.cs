/*
 * Shows a pop-up for one amulet skill. The name and effect come from the skill template, while the
 * title, condition text, activate button or activated mark are chosen by the skill's state.
 * OnUpdate first resets the shared widgets, showing the title and condition and hiding the
 * activated mark and the button. Each state case then changes only what differs from that reset.
 * Init wires the activate button, which sends the activation request and hides the pop-up, and
 * every close area, which only hides it.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiAmuletEquipSkillPropertyPanel : UiDataModelBasePanel<UiAmuletEquipLogic.AmuletEquipSkillPropertyModel>
    {
        [SerializeField]
        [Header("技能名称")]
        private UILabel m_labelSkillName;    // 技能名称 普通属性 灰色 已经激活属性 橙色 
        [SerializeField]
        [Header("技能效果")]
        private UILabel m_labelSkillDes;    // 技能效果描述 覆盖到对应的属性 格式是 +XX属性
        [SerializeField]
        [Header("激活按钮")]
        private GameObject m_btnActive; // 技能激活按钮 若没完成那就置灰
        [SerializeField]
        [Header("激活条件/解锁条件")]
        private UILabel m_objTitle;  // 激活技能需要什么条件  ？/？升到几级 神器几级解锁 ？/？激活技能
        [SerializeField]
        [Header("描述，完成什么条件激活 已激活 神器几级解锁")]
        private UILabel m_labelActiveDes;  // 描述，完成什么条件激活 已激活 神器几级解锁 
        [SerializeField]
        [Header("已激活该技能")]
        private GameObject m_objActiveLabel;  // 已激活了该技能 图片 是/否？
        [SerializeField]
        [Header("点击关闭区域")]
        private GameObject[] m_ltObjClose;

        private UiAmuletEquipLogic m_uiAmuletEquipLogic;

        public override void Init()
        {
            m_uiAmuletEquipLogic = this.UiLogic as UiAmuletEquipLogic;

            if (m_btnActive != null)
            {
                UIEventListener.Get(m_btnActive).onClick = OnActiveBtnClick;
            }
            // Every entry of m_ltObjClose gets the same handler, so any of them dismisses the
            // pop-up.
            for(int i = 0; i < m_ltObjClose.Length; ++i)
            {
                ToolsForUI.AddClickEvent(m_ltObjClose[i], OnClickClose);
            }
            base.Init();
        }

        /// <summary>
        /// Closing only deactivates the object. No data is released, and the next OnUpdate refills
        /// the widgets.
        /// </summary>
        void OnClickClose(GameObject go)
        {
            CTools.SetActive(gameObject, false);
        }

        protected override void OnUpdate(params object[] pars)
        {
            var skillTemp = this.Model.SkillInfo.GetSkillTemplate();
            if (m_labelSkillName != null)
            {
                m_labelSkillName.text = skillTemp.namei18nByLanguage;
            }

            if (m_labelSkillDes != null)
            {
                m_labelSkillDes.text = skillTemp.rpdesci18n;
            }

            if (m_objTitle != null)
            {
                CTools.SetActive(m_objTitle.gameObject, true);
            }
            // 先把多余不重复显示的控件隐藏
            CTools.SetActive(m_objActiveLabel, false);
            // The button is hidden for every state except E_Unlock, which turns it back on below.
            CTools.SetActive(m_btnActive, false);
            if (m_labelActiveDes != null)
            {
                CTools.SetActive(m_labelActiveDes.gameObject, true);
            }
            switch (this.Model.SkillInfo.eSkillState)
            {
                // In the Lock state the condition shows the amulet level needed, taken from the
                // first skillunlock value.
                case CAmuletEquipInfo.E_SkillState.Lock:
                    if (m_objTitle != null)
                    {
                        m_objTitle.text = CTools.GetTextByStrID(90171926);
                    }

                    if (m_labelActiveDes != null)
                    {
                        m_labelActiveDes.text = string.Format(CTools.GetTextByStrID(90172056), Model.SkillInfo.SkillData.skillunlock[0].nValue); // 神器几级解锁
                    }

                    break;
                case CAmuletEquipInfo.E_SkillState.E_NoActive:
                    if (m_objTitle != null)
                    {
                        m_objTitle.text = CTools.GetTextByStrID(90171927);
                    }
                    if (m_labelActiveDes != null)
                    {
                        // The format text comes from the skill's unlocktxt id. The current
                        // progress is the first argument and the first skillactivation value is
                        // the second; for progress 3 and a target of 5, those arguments are 3 and
                        // 5.
                        m_labelActiveDes.text = string.Format(CTools.GetTextByStrID(Model.SkillInfo.SkillData.unlocktxt),
                            Model.SkillInfo.progress, Model.SkillInfo.SkillData.skillactivation[0].nValue); // 激活技能的描述 已锁定 待解锁
                    }
                    break;
                // E_Unlock uses the same title as E_NoActive but also shows the activate button.
                // The condition text is rewritten only when the button exists; otherwise it keeps
                // its earlier text.
                case CAmuletEquipInfo.E_SkillState.E_Unlock:
                    if (m_objTitle != null)
                    {
                        m_objTitle.text = CTools.GetTextByStrID(90171927);
                    }
                    if (m_btnActive != null)
                    {
                        if (m_labelActiveDes != null)
                        {
                            m_labelActiveDes.text = string.Format(CTools.GetTextByStrID(Model.SkillInfo.SkillData.unlocktxt),
                                Model.SkillInfo.progress, Model.SkillInfo.SkillData.skillactivation[0].nValue); // 激活技能的描述 已锁定 点击激活                            
                        }
                    }
                    CTools.SetActive(m_btnActive, true);
                    break;
                // An activated skill shows only the mark and hides the title and condition that
                // the reset above had shown.
                case CAmuletEquipInfo.E_SkillState.E_Activation:
                    CTools.SetActive(m_objActiveLabel, true);  // 激活显示 已激活
                    CTools.SetActive(m_objTitle.gameObject, false);
                    if (m_labelActiveDes != null)
                    {
                        CTools.SetActive(m_labelActiveDes.gameObject, false);
                    }
                    break;
            }

            base.OnUpdate(pars);
        }

        void OnActiveBtnClick(GameObject go)
        {
            // The request carries only the skill id. The pop-up is hidden right away, and this
            // method does not change the displayed state.
            m_uiAmuletEquipLogic.SendSkillActiveRequest(Model.SkillInfo.skillId); // 点击激活技能 发送请求

            CTools.SetActive(base.gameObject, false);
        }
    }
}
