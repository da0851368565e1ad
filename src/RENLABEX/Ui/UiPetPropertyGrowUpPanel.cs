/*
 * Fills the growth tab for one pet. SetUp spawns one star row per entry of the template's
 * arrPetPropertyStar under m_uiPropertyStarTable and one property row per entry of
 * GetPetBasicsProperty(-1) under m_uiPropertyTable, then resets the scroll view. The spawned rows
 * are kept in two lists, so the next SetUp or Release can clear them through
 * ToolsForUI.ClearPanelList. RefreshPos repositions the outer table after a short delay.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiPetPropertyGrowUpPanel : UiItemCommonPanelBase
    {

        #region
        [TooltipAttribute("属性的挂点"), SerializeField] UITable m_uiPropertyStarTable = null;

        [TooltipAttribute("技能的挂点"), SerializeField] UITable m_uiPropertyTable = null;

        [TooltipAttribute("属性和技能的Table"), SerializeField] UITable m_uiAptitudePotencyTable = null;

        [TooltipAttribute("ScrollView"), SerializeField] UIScrollView m_uiScrollView = null;

        #endregion
        /// <summary>
        /// These lists own the spawned rows; a row that is not listed here is not removed when the
        /// lists are cleared.
        /// </summary>
        List<UiPetPropertyStarPanel> m_arrPetPropertyStar = null;
        List<UiPetArchivePropertyPanel> m_arrPetProperty = null;

        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref m_arrPetPropertyStar, UiLogic);
            ToolsForUI.ClearPanelList(ref m_arrPetProperty, UiLogic);
            base.Release();
        }

        /// <summary>
        /// Each call first clears the rows from the previous call, so a page turn replaces the rows
        /// instead of stacking them.
        /// </summary>
        public void SetUp(CPetModel aPetModel)
        {
            InitPropertyStar(aPetModel);
            InitProperty(aPetModel);

            if(null!= m_uiScrollView)
            {
                // Runs after both tables are filled, so the scroll view starts from the top of the
                // new content.
                m_uiScrollView.ResetPosition();
            }
        }

        public void RefreshPos()
        {
            // The reposition is scheduled through TimeCallBack to run 0.05 seconds later, and the
            // table is null-checked inside the callback because it runs after this method returns.
            TimeCallBack.BeginForNormalCallBack(this, 0.05f, (obj) => {
                if (null != m_uiAptitudePotencyTable)
                {
                    m_uiAptitudePotencyTable.Reposition();
                }
            });
        }

        private void InitPropertyStar(CPetModel aPetModel)
        {
            if (null == m_uiPropertyStarTable)
            {
                return;
            }
            ToolsForUI.ClearPanelList(ref m_arrPetPropertyStar, UiLogic);
            m_arrPetPropertyStar = new List<UiPetPropertyStarPanel>();
            if (null != m_uiPropertyStarTable)
            {
                // True only when nPetQuality equals 7; every star row receives this flag.
                bool isJewelPet = aPetModel.PetTempLate.nPetQuality == 7;
                GameObject panel = null;
                UiPetPropertyStarPanel script = null;
                for (int n = 0; n < aPetModel.PetTempLate.arrPetPropertyStar.Length; n++)
                {
                    panel = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetCheckWindow_ListPotencyTitle_Model.prefab", m_uiPropertyStarTable.transform);
                    // A prefab that fails to load is skipped, so the number of rows can be smaller
                    // than the array length.
                    if (null == panel)
                    {
                        continue;
                    }
                    script = panel.GetComponent<UiPetPropertyStarPanel>();
                    if (null == script)
                    {
                        // A loaded panel without the row component is removed at once, because it
                        // never joins the list and would otherwise stay as a child.
                        UiLogic.RemovePanel(panel);
                        continue;
                    }
                    script.UiLogic = UiLogic;
                    script.SetUp(aPetModel.PetTempLate.arrPetPropertyStar[n], isJewelPet);
                    m_arrPetPropertyStar.Add(script);
                }
                // Repositioned once after all rows are added, rather than once per row.
                m_uiPropertyStarTable.Reposition();
            }
        }

        private void InitProperty(CPetModel aPetModel)
        {
            if (null == m_uiPropertyTable)
            {
                return;
            }
            ToolsForUI.ClearPanelList(ref m_arrPetProperty, UiLogic);
            m_arrPetProperty = new List<UiPetArchivePropertyPanel>();
            if (null != m_uiPropertyTable)
            {
                GameObject skillPanel = null;
                UiPetArchivePropertyPanel scrip = null;
                // The list is taken with -1 as its argument, as it stands, and produces one row
                // per entry.
                List<PetParamModel> aPetPropertyList = aPetModel.GetPetBasicsProperty(-1);
                for (int n = 0; n < aPetPropertyList.Count; n++)
                {
                    skillPanel = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetCheckWindow_ListBasicTitle_Model.prefab", m_uiPropertyTable.transform);
                    if (null == skillPanel)
                    {
                        continue;
                    }
                    scrip = skillPanel.GetComponent<UiPetArchivePropertyPanel>();
                    if (null == scrip)
                    {
                        // The same rule as the star rows applies: an unusable panel is removed so
                        // that no untracked children remain.
                        UiLogic.RemovePanel(skillPanel);
                        continue;
                    }
                    scrip.UiLogic = UiLogic;
                    scrip.SetUp(aPetPropertyList[n]);
                    m_arrPetProperty.Add(scrip);
                }
                m_uiPropertyTable.Reposition();
            }
        }
    }
}
