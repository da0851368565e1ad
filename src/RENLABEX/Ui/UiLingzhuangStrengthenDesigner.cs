/*
 * Assembles the lingzhuang strengthen window from a list panel and an upgrade panel. Each panel is
 * given the window's logic, initialised, and bound to that logic's PartListModel or UpgradeModel.
 * Release tears both panels down before the base release. The help button opens the shared
 * explanation entry for this screen.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiLingzhuangStrengthenDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("左侧列表")]
        private UiLingZhuangListPanel m_listPanel;
        [SerializeField, Header("右侧升级Panel")]
        private UiLingzhuangUpgradePanel m_upgradePanel;
        [SerializeField, Header("帮助按钮")]
        private GameObject m_objHelp;

        void OnClickHelp(GameObject go)
        { 
            CGameMaster.Instance.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.Silene);
        }

        public override void Init()
        {
            base.Init();

            // The cast result is used in both branches without a check, so UiLogic must be a
            // UiLingzhuangStrengthenLogic.
            var logic = (UiLogic as UiLingzhuangStrengthenLogic);
            if (m_listPanel)
            {
                // UiLogic is set before Init and Setup because the child panels use it to create
                // and remove their cell objects.
                m_listPanel.UiLogic = UiLogic;
                m_listPanel.Init();
                m_listPanel.Setup(logic.PartListModel);
            }

            if (m_upgradePanel)
            {
                m_upgradePanel.UiLogic = UiLogic;
                m_upgradePanel.Init();
                m_upgradePanel.Setup(logic.UpgradeModel);
            }

            AddClickEvent(m_objHelp, OnClickHelp);
        }

        public override void Release()
        {
            if (m_listPanel)
            {
                m_listPanel.Release();
            }

            if (m_upgradePanel)
            {
                m_upgradePanel.Release();
            }

            base.Release();
        }
    }
}
