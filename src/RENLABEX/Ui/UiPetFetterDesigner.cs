/*
 * Lists the active fetters from UiPetFetterLogic in a scrolling table. Init caches the owning
 * logic. ShowFinished runs only when that cast succeeded: it builds one UiPetFetterPanel per id in
 * LtActiveFetters and wires the close and confirm buttons, which both close the window. The panels
 * are tracked in m_arrFetter, so each rebuild and Release remove the earlier ones through
 * ToolsForUI.ClearPanelList.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiPetFetterDesigner : NGUIDesignerBase
    {
        [SerializeField]
        UITable m_uiFetterTable;
        [SerializeField]
        UIScrollView m_uiFetterScrollView;
        [SerializeField]
        [Tooltip("关闭按钮")]
        GameObject m_uiBtnClose;
        [SerializeField]
        [Tooltip("确定按钮")]
        GameObject m_uiBtnconfirm;

        List<UiPetFetterPanel> m_arrFetter;
        UiPetFetterLogic m_iUiLogic;
        public override void Init()
        {
            // Under any other logic type the cast gives null, and ShowFinished then skips building
            // the list and the buttons.
            m_iUiLogic = UiLogic as UiPetFetterLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            if (m_iUiLogic != null)
            {
                InitFetter();
                InitBtn();
            }
            base.ShowFinished();
        }

        void InitBtn()
        {
            if (m_uiBtnClose != null)
            {
                UIEventListener.Get(m_uiBtnClose).onClick = OnClickClose;
            }

            if (m_uiBtnconfirm != null)
            {
                // Confirm uses the same handler as close; both just close the window.
                UIEventListener.Get(m_uiBtnconfirm).onClick = OnClickClose;
            }
        }

        void OnClickClose(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }

        void InitFetter()
        {
            // Old panels are cleared before the new list is made, so showing the window again does
            // not duplicate rows.
            ToolsForUI.ClearPanelList(ref m_arrFetter, UiLogic);
            m_arrFetter = new List<UiPetFetterPanel>();
            if (null != m_uiFetterTable)
            {
                GameObject go = null;
                UiPetFetterPanel aPanel = null;

                List<int> fetters = m_iUiLogic.LtActiveFetters;
                for (int i = 0; i < fetters.Count; ++i)
                {
                    go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetFetterWindow_fetterListModel.prefab", m_uiFetterTable.transform);
                    // A failed prefab load skips that fetter; a prefab without UiPetFetterPanel is
                    // removed so it leaves no empty row.
                    if (go == null)
                    {
                        continue;
                    }
                    aPanel = go.GetComponent<UiPetFetterPanel>();
                    if (aPanel == null)
                    {
                        UiLogic.RemovePanel(go);
                        continue;
                    }
                    aPanel.UiLogic = UiLogic;
                    aPanel.Init();
                    // Each panel gets null as its first argument, the fetter id, and the pet item
                    // prefab path for its entries.
                    aPanel.SetUp(null, fetters[i], "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_PetItemModel.prefab", false, true);
                    m_arrFetter.Add(aPanel);
                }

                // Reposition runs once after all rows are added, then the scroll view is reset so
                // the new content starts from its beginning.
                m_uiFetterTable.Reposition();
            }

            if (null != m_uiFetterScrollView)
            {
                m_uiFetterScrollView.ResetPosition();
            }
        }

        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref m_arrFetter, UiLogic);
            base.Release();
        }
    }
}
