/*
 * Runs the equipment combine screen: Init hooks the help button to the equip-combine explanation.
 * Once showing finishes, the screen's logic is handed to the list panel and the combine panel,
 * each is initialized and given the logic's current list or combine model. Release tears both
 * child panels down before the base release. Either panel may be unassigned and is then skipped.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiEquipCombineDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("左侧列表")]
        private UiEquipCombineListPanel m_listPanel;
        [SerializeField]
        [Header("右侧组合Panel")]
        private UiEquipCombinePanel m_combinePanel;
        [SerializeField]
        [Header("帮助按钮")]
        private GameObject m_objHelp;

        public override void Init()
        {
            base.Init();

            AddClickEvent(m_objHelp, OnClickHelp);
        }

        private void OnClickHelp(GameObject go)
        {
            CGameMaster.Instance.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.E_HelpExplain_EquipCombine);
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            var logic = UiLogic as UiEquipCombineLogic;
            if (m_listPanel)
            {
                // The logic is assigned before Init and Setup so the child has it while loading
                // its model and building cells.
                m_listPanel.UiLogic = this.UiLogic;
                m_listPanel.Init();
                m_listPanel.Setup(logic.CurEquipListModel);
            }
            if (m_combinePanel)
            {
                m_combinePanel.UiLogic = this.UiLogic;
                m_combinePanel.Init();
                m_combinePanel.Setup(logic.CurCombineEquipModel);
            }
        }

        public override void Release()
        {
            if (m_listPanel)
            {
                m_listPanel.Release();
            }
            if (m_combinePanel)
            {
                m_combinePanel.Release();
            }
            base.Release();
        }
    }
}
