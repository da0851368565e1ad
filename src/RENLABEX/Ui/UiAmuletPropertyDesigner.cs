/*
 * Fills the amulet property window once it has finished showing. ShowInfo reads the
 * CAmuletMainInfo held by CGameMaster's play module and writes the total power into a formatted
 * label. It spawns one property item per usable property into one table and one skill icon per
 * usable skill id into another, then repositions each table. Spawned panels are kept in two lists,
 * which Release hands back to UiLogic through ToolsForUI.ClearPanelList before the base release.
 * ShowInfo adds panels without removing earlier ones; they are only cleared in Release.
 */
#region using

using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;

#endregion

namespace RENLABEX.Ui
{
    public class UiAmuletPropertyDesigner : NGUIDesignerBase
    {
        #region Inspector
        [HeaderAttribute("Label总战力")]
        [SerializeField]
        UILabel m_Label;
        [HeaderAttribute("Table属性表")]
        [SerializeField]
        UITable m_TablePro;
        [HeaderAttribute("Table技能表")]
        [SerializeField]
        UITable m_TableSkill;
        [SerializeField]
        [Tooltip("关闭按钮")]
        GameObject m_objCloseBtn;
        [HeaderAttribute("没有属性时的文本提示")]
        [SerializeField]
        GameObject m_NoPropInfoTips;
        #endregion
        #region 内部字段

        /// <summary>
        /// Created lazily by ShowInfo when the first panel of its kind is kept, so either list can
        /// still be null when Release runs.
        /// </summary>
        private List<UiCommonIconPanel> m_ltCompSkill;
        private List<UiEquipmentPropItemPanel> m_ltCompProp;

        #endregion
        #region Override

        public override void Init()
        {
            base.Init();

            // A failed hookup is only logged; Init still completes, but the button then does
            // nothing.
            if (!ToolsForUI.AddClickEvent(m_objCloseBtn, OnClickCloseBtn))
            {
                BLog.E("add close event fail!!!");
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // Content is built only after the show completes, not in Init.
            ShowInfo();
        }

        void ShowInfo()
        {
            // If any link in this chain is null, nothing is filled and the window keeps its prefab
            // contents.
            if(CGameMaster.Instance.MoudlePlay == null
                || CGameMaster.Instance.MoudlePlay.NationalTreasureLogic == null
                || CGameMaster.Instance.MoudlePlay.NationalTreasureLogic.AmuletMainInfo == null)
            {
                return;
            }

            CAmuletMainInfo tAmuletMainInfo = CGameMaster.Instance.MoudlePlay.NationalTreasureLogic.AmuletMainInfo;

            if (m_Label != null)
            {
                //总战力
                TxtData tTxtData = null;
                // A missing text entry leaves the label untouched; otherwise the format's first
                // placeholder receives nCurPower.
                TxtData.Dict.TryGetValue(90099589, out tTxtData);
                if (tTxtData != null)
                {
                    m_Label.text = string.Format(tTxtData.Txt, tAmuletMainInfo.nCurPower);
                }
            }

            if (m_TablePro != null && tAmuletMainInfo.ltPropertyInfos != null)
            {
                CPropertyInfo tPropertyInfo = null;

                UiEquipmentPropItemPanel tUiCompProp = null;

                for (int i = 0; i < tAmuletMainInfo.ltPropertyInfos.Count; ++i)
                {
                    tPropertyInfo = tAmuletMainInfo.ltPropertyInfos[i];

                    // Null entries and entries without a template are skipped before anything is
                    // spawned.
                    if (tPropertyInfo == null || tPropertyInfo.Template == null)
                    {
                        continue;
                    }

                    GameObject tObj = UiLogic.AddPanelWithPathAndLoacalData(UiAmuletPropertyLogic.STR_AMULET_PROP_ITEM, m_TablePro.transform);

                    if (tObj == null)
                    {
                        continue;
                    }

                    tUiCompProp = tObj.GetComponent<UiEquipmentPropItemPanel>();

                    // An object without the item component is removed at once, so it is neither
                    // left in the table nor tracked.
                    if (tUiCompProp == null)
                    {
                        UiLogic.RemovePanel(tObj);
                        continue;
                    }

                    // The cast truncates the float value, so 12.7 is shown as 12.
                    tUiCompProp.GetProertyById(tPropertyInfo.Template, (int)tPropertyInfo.fPropertyValue, false, 0);

                    if (m_ltCompProp == null)
                    {
                        m_ltCompProp = new List<UiEquipmentPropItemPanel>();
                    }

                    m_ltCompProp.Add(tUiCompProp);
                }

                // Repositioning once after all children are added lays the table out in one pass.
                m_TablePro.Reposition();
            }

            if (m_NoPropInfoTips != null)
            {
                // The tips follow the source list's count, not the number of panels spawned; a
                // list holding only skipped entries hides the tips while the table stays empty.
                if (tAmuletMainInfo.ltPropertyInfos == null || tAmuletMainInfo.ltPropertyInfos.Count == 0)
                {
                    CTools.SetActive(m_NoPropInfoTips, true);
                }
                else
                {
                    CTools.SetActive(m_NoPropInfoTips, false);
                }
            }

            if (m_TableSkill != null && tAmuletMainInfo.ltCurSkillIds != null)
            {
                int nTemplateId = -1;

                UiCommonIconPanel tUiCompSkill = null;

                for (int i = 0; i < tAmuletMainInfo.ltCurSkillIds.Count; ++i)
                {
                    nTemplateId = tAmuletMainInfo.ltCurSkillIds[i];

                    // Ids of zero or below are treated as empty slots.
                    if (nTemplateId <= 0)
                    {
                        continue;
                    }

                    SkillTemplate tSkillTemplate = null;

                    // Ids missing from SkillTemplate.Dict are skipped without spawning.
                    SkillTemplate.Dict.TryGetValue(nTemplateId, out tSkillTemplate);

                    if (tSkillTemplate == null)
                    {
                        continue;
                    }

                    GameObject tObj = UiLogic.AddPanelWithPathAndLoacalData(UiAmuletPropertyLogic.STR_AMULET_SKILL_ITEM, m_TableSkill.transform);

                    if (tObj == null)
                    {
                        continue;
                    }

                    tUiCompSkill = tObj.GetComponent<UiCommonIconPanel>();

                    if (tUiCompSkill == null)
                    {
                        UiLogic.RemovePanel(tObj);
                        continue;
                    }

                    // The icon goes onto the panel's sprite through this designer's SetIcon before
                    // the panel is given the template.
                    SetIcon(tUiCompSkill.UiSprite, tSkillTemplate.icon);

                    tUiCompSkill.SetSkill(tSkillTemplate);

                    if (m_ltCompSkill == null)
                    {
                        m_ltCompSkill = new List<UiCommonIconPanel>();
                    }

                    m_ltCompSkill.Add(tUiCompSkill);
                }

                m_TableSkill.Reposition();
            }
        }

        void OnClickCloseBtn(GameObject go)
        {
            UiLogic.Close();
        }

        public override void Release()
        {
            // Each list is cleared only if it was created and UiLogic still exists; base.Release
            // runs last.
            if (m_ltCompProp != null && UiLogic != null)
            {
                ToolsForUI.ClearPanelList<UiEquipmentPropItemPanel>(ref m_ltCompProp, UiLogic);
            }

            if (m_ltCompSkill != null && UiLogic != null)
            {
                ToolsForUI.ClearPanelList<UiCommonIconPanel>(ref m_ltCompSkill, UiLogic);
            }

            base.Release();
        }
        #endregion
    }
}
