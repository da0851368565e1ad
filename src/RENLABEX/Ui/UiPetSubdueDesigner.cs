/*
 * Fills the pet subdue window once it has finished showing, using the selected pet held by
 * UiPetSubdueLogic. Init caches the typed logic. ShowFinished sets up the pet details panel and
 * its effect, builds one property-star row per template entry under a table, and wires the close
 * button. Release frees the details and effect panels before the base release.
 */
using RENLABEX.Game;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// <see cref="UiPetSubdue"/> Designer。
    /// </summary>
    public class UiPetSubdueDesigner : NGUIDesignerBase
    {
        #region UI字段

        [SerializeField]
        [Tooltip("宠物信息")]
        UiPetDetailsInfoPanel m_uiPetDetailsInfoPanel;

        [SerializeField]
        [Tooltip("属性的挂点")]
        UITable m_uiPropertyStarTable;

        [SerializeField]
        [Tooltip("关闭按钮")]
        GameObject m_BtnClose;

        #endregion

        List<UiPetPropertyStarPanel> m_arrPetPropertyStar;

        [SerializeField]
        [Tooltip("获得宠物特效")]
        private UiEffectLoadPanel m_uiGetPetEffect;

        UiPetSubdueLogic m_aUiLogic;

        /// <summary>初始化。</summary>
        public override void Init()
        {
            // The cast runs before base.Init; if the logic is another type it stays null and
            // ShowFinished skips all setup.
            m_aUiLogic = UiLogic as UiPetSubdueLogic;

            base.Init();
        }

        public override void ShowFinished()
        {
            if (m_aUiLogic != null && m_aUiLogic.aSelectPetModel != null)
            {
                // Stays 0 when the pet has no template, and that 0 is still passed to
                // PlayerEffectByPetModel.
                int nEffectID = 0;
                if (m_aUiLogic.aSelectPetModel.PetTempLate != null)
                {
                    nEffectID = m_aUiLogic.aSelectPetModel.GetPetSubdueEffectIDByQuality(E_Quality.E_Quality_White);
                }


                if (m_uiPetDetailsInfoPanel != null)
                {
                    // The panel is given the window logic before its Init and SetUp so it runs
                    // under the same logic.
                    m_uiPetDetailsInfoPanel.UiLogic = UiLogic;
                    m_uiPetDetailsInfoPanel.Init();
                    m_uiPetDetailsInfoPanel.SetUp(m_aUiLogic.aSelectPetModel, E_HelpExplain.enum_GetPet, false, true);
                    m_uiPetDetailsInfoPanel.PlayerEffectByPetModel(nEffectID);
                }

                InitPropertyStar(m_aUiLogic.aSelectPetModel);

                if (m_BtnClose != null)
                {
                    UIEventListener.Get(m_BtnClose).onClick = OnClickColse;
                }  
            }


            // The base call runs whether or not any setup happened above.
            base.ShowFinished();
        }

        private void OnClickColse(GameObject go)
        {
            UiLogic.Close();
        }

        /// <summary>释放。</summary>
        public override void Release()
        {
            if (m_uiPetDetailsInfoPanel != null)
            {
                m_uiPetDetailsInfoPanel.Release();
            }

            if (m_uiGetPetEffect != null)
            {
                m_uiGetPetEffect.Release();
            }

            base.Release();
        }

        void InitPropertyStar(CPetModel aPetModel)
        {
            if (m_uiPropertyStarTable == null)
            {
                return;
            }

            // Existing rows go through ClearPanelList before a fresh list is made, so calling this
            // again rebuilds the rows instead of adding to them.
            ToolsForUI.ClearPanelList(ref m_arrPetPropertyStar, UiLogic);

            m_arrPetPropertyStar = new List<UiPetPropertyStarPanel>();
            if (m_uiPropertyStarTable != null && aPetModel.PetTempLate != null)
            {
                GameObject aGo = null;
                UiPetPropertyStarPanel aPanel = null;
                // The flag is true only when the template quality equals 7 and is passed unchanged
                // to every row's SetUp.
                bool bIsNiu = aPetModel.PetTempLate.nPetQuality == 7;
                for (int i = 0; i < aPetModel.PetTempLate.arrPetPropertyStar.Length; ++i)
                {
                    aGo = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetCheckWindow_ListPotencyTitle_Model.prefab", m_uiPropertyStarTable.transform);
                    if (aGo == null)
                    {
                        // A failed load skips that entry, so the table can end up with fewer rows
                        // than arrPetPropertyStar has.
                        continue;
                    }
                    aPanel = aGo.GetComponent<UiPetPropertyStarPanel>();
                    if (aPanel == null)
                    {
                        // An instance without UiPetPropertyStarPanel is removed instead of being
                        // left in the table.
                        UiLogic.RemovePanel(aGo);
                        continue;
                    }
                    aPanel.UiLogic = UiLogic;
                    aPanel.SetUp(aPetModel.PetTempLate.arrPetPropertyStar[i], bIsNiu);
                    m_arrPetPropertyStar.Add(aPanel);
                }
                // The table is repositioned once, after all rows are added, so it lays them out.
                m_uiPropertyStarTable.Reposition();
            }
        }
    }
}
