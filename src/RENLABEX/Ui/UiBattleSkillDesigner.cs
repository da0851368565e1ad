/*
 * Builds one skill cell per skill model under a table once the window has finished showing, then
 * widens the background so it fits the number of skills. Init caches the logic as
 * UiBattleSkillLogic, ShowFinished triggers InitUi, and Release hands the collected cells back
 * through ToolsForUI so the logic can dispose of them.
 */
namespace RENLABEX.Ui
{
    using System.Collections.Generic;
    using UnityEngine;

    [BomberUiPanelEditor]
    public class UiBattleSkillDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("技能背景板")]
        private UISprite m_uiBg;
        [Header("技能Table")]
        [SerializeField]
        private UITable m_uiTable;
        [Header("每个技能增加宽度")]
        [SerializeField]
        private int m_fItemWidth;
        [SerializeField]
        [Header("技能背景板基础宽度(1个技能时的宽度)")]
        private int m_fBgBaseWidth;
        private UiBattleSkillLogic m_iLogic;
        private List<UiBattleSkillPanel> m_ltPanels;

        public override void Init()
        {
            // Direct cast, so an InvalidCastException is thrown if UiLogic is some other logic
            // type.
            this.m_iLogic = (UiBattleSkillLogic) base.UiLogic;
            base.Init();
        }

        private void InitUi()
        {
            if ((((this.m_iLogic != null) && (this.m_iLogic.LtSkillModels != null)) && (this.m_uiTable != null)))
            {
                this.m_ltPanels = new List<UiBattleSkillPanel>();
                // The loop and the width below both use the model count, not the number of cells
                // that actually loaded.
                int count = this.m_iLogic.LtSkillModels.Count;
                for (int i = 0; i < count; i++)
                {
                    GameObject target = this.m_iLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_DragonVein_CourseWindow/skill_model.prefab", this.m_uiTable.transform);
                    if (target != null)
                    {
                        UiBattleSkillPanel item = target.GetComponent<UiBattleSkillPanel>();
                        if (item == null)
                        {
                            // A loaded object without UiBattleSkillPanel is returned to the logic
                            // and skipped, so m_ltPanels can end up shorter than the model list.
                            base.UiLogic.RemovePanel(target);
                        }
                        else
                        {
                            item.Setup(this.m_iLogic.LtSkillModels[i]);
                            this.m_ltPanels.Add(item);
                        }
                    }
                }
                this.m_uiTable.Reposition();
                if (this.m_uiBg != null)
                {
                    // Width grows by one item width per extra skill: base 200 and item 80 with 3
                    // skills gives 200 + 80 * 2 = 360; with 0 skills it gives 200 - 80 = 120.
                    this.m_uiBg.width = this.m_fBgBaseWidth + (this.m_fItemWidth * (count - 1));
                }
            }
        }

        public override void Release()
        {
            ToolsForUI.ClearPanelList<UiBattleSkillPanel>(ref this.m_ltPanels, base.UiLogic);
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            this.InitUi();
        }
    }
}
