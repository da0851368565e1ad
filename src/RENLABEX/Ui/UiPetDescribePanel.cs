/*
 * Shows a pet's description text and its list of fetter rows inside a scrollable table that holds
 * both the basic properties and the fetters. SetUp fills the description, rebuilds the fetter rows
 * from the pet's template, then flags the outer table to lay out again and resets the scroll view.
 * Release and each rebuild clear the fetter rows through ToolsForUI.ClearPanelList. RefreshPos
 * lays out the outer table immediately when another caller needs it.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiPetDescribePanel : UiItemCommonPanelBase
    {
        [SerializeField]
        [Tooltip("宠物的描述")]
        private UILabel m_uiPetDescribeText;

        [SerializeField]
        [Tooltip("羁绊的开关")]
        private GameObject m_uiFetterSwitch;

        [SerializeField]
        [Tooltip("羁绊的Table")]
        private UITable m_uiFetterTable;

        [SerializeField]
        [Tooltip("属性和羁绊的Table")]
        private UITable m_uiBasicsPropertyTable;

        [SerializeField]
        [Tooltip("ScrollView")]
        private UIScrollView m_uiScrollView;

        private List<UiPetFetterPanel> m_arrFetter;

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            global::ToolsForUI.ClearPanelList<UiPetFetterPanel>(ref m_arrFetter, this.UiLogic);
            base.Release();
        }

        public void SetUp(CPetModel aPetModel)
        {
            // A pet without a template changes nothing, so the previous pet's text and rows stay
            // visible.
            if (aPetModel == null || aPetModel.PetTempLate == null)
            {
                return;
            }

            //描述
            if (m_uiPetDescribeText != null)
            {
                m_uiPetDescribeText.text = CTools.GetTextByStrID(aPetModel.PetTempLate.nPetDetails);
            }

            //羁绊
            InitFetter(aPetModel);

            if(m_uiBasicsPropertyTable != null)
            {
                // repositionNow asks the table to lay out on a later update, not immediately,
                // while RefreshPos calls Reposition straight away.
                m_uiBasicsPropertyTable.repositionNow = true;
            }

            if(m_uiScrollView != null)
            {
                m_uiScrollView.ResetPosition();
            }
        }

        private void InitFetter(CPetModel aPetModel)
        {
            // The switch is set and the old rows are cleared before the early return. This way a
            // pet without fetters does not keep showing the previous pet's rows.
            CommonDesigner.SetObjectVisable(m_uiFetterSwitch, aPetModel.PetTempLate.BHasPetFetter);

            global::ToolsForUI.ClearPanelList<UiPetFetterPanel>(ref m_arrFetter, this.UiLogic);
            if (!aPetModel.PetTempLate.BHasPetFetter)
            {
                return;
            }

            m_arrFetter = new List<UiPetFetterPanel>();

            if(m_uiFetterTable != null)
            {
                GameObject objLoad = null;
                UiPetFetterPanel aPanel = null;

                for (int i = 0; i < aPetModel.PetTempLate.arrPetFetter.Length; i++)
                {
                    // One row is made per entry of arrPetFetter, and each row gets its index i.
                    objLoad = this.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetMainWindow_PropertyGroupTitle_Contect.prefab", m_uiFetterTable.transform);
                    if (objLoad == null)
                    {
                        // Unlike the archive grid, a failed row is skipped and the loop goes on
                        // with the next fetter.
                        continue;
                    }

                    aPanel = objLoad.GetComponent<UiPetFetterPanel>();
                    if (aPanel == null)
                    {
                        this.UiLogic.RemovePanel(objLoad);
                        continue;
                    }

                    aPanel.UiLogic = this.UiLogic;
                    aPanel.Init();

                    aPanel.SetUp(aPetModel, aPetModel.PetTempLate.arrPetFetter[i], null, false, false, i);

                    m_arrFetter.Add(aPanel);
                }

                // The fetter table is laid out once after all rows are added.
                m_uiFetterTable.Reposition();
            }
        }

        internal void RefreshPos()
        {
            if (m_uiBasicsPropertyTable != null)
            {
                m_uiBasicsPropertyTable.Reposition();
            }
        }
    }
}
