/*
 * Shows a popup that lists accumulated property bonuses, one row per property pair that the logic
 * object returns. Init caches that logic object and wires the close button to it, so Init must run
 * before ShowFinished, which calls ShowProp. ShowProp rebuilds the row panels under the table when
 * there is at least one pair, and otherwise shows the empty-state object and text and clears the
 * rows. Each row looks up its property id in the PropertyData table for its description and prints
 * the value with a leading plus sign.
 */
using System.Collections.Generic;
using UnityEngine;
using message;
using RENLABEX.Data;
/// <summary>
/// 龙魂聚魂属性
/// </summary>
namespace RENLABEX.Ui
{
    public class UiPetAllPropDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("属性列表 Tabl")]
        private UITable m_uiFormationPropTable;
        [SerializeField]
        [Tooltip("关闭")]
        private GameObject m_uiCloseBtn;
        [SerializeField]
        [Tooltip("没有进行聚魂Label")]
        private UILabel m_uiNoFormationLebel;
        [SerializeField]
        [Tooltip("没有进行聚魂GameObject")]
        private GameObject m_uiNoFormationGo;
        /// <summary>
        /// Set in Init by casting UiLogic; it is null when UiLogic is of another type, and
        /// ShowProp, the row callbacks and OnClickClose all use it.
        /// </summary>
        private UiPetFormationPropLogic m_aUiLogic = null;

        private List<PropPairMsg> formationProp;
        /// <summary>
        /// Passed by ref to the ToolsForUI helpers, which clear and refill this list on every
        /// ShowProp call.
        /// </summary>
        private List<UiPetAllPropItemPanel> aPropItemPanel = null;

        public override void Init()
        {
            m_aUiLogic = UiLogic as UiPetFormationPropLogic;
            if (m_uiCloseBtn != null)
            {
                UIEventListener.Get(m_uiCloseBtn).onClick = OnClickClose;
            }
            base.Init();
        }

        public override void ShowFinished()
        {
            ShowProp();
            base.ShowFinished();
        }
        public override void Release()
        {
            base.Release();
        }
        /// <summary>
        /// 展示属性
        /// </summary>
        public void ShowProp()
        {
            formationProp = m_aUiLogic.GetFormationAllProp();
            // Rows are built only when the table exists and the list is non-empty; a missing table
            // also leads to the empty-state branch.
            if (m_uiFormationPropTable != null && formationProp.Count > 0)
            {
                if (m_uiNoFormationGo != null)
                {
                    CommonDesigner.SetObjectVisable(m_uiNoFormationGo, false);
                }
                // Clears first, then adds formationProp.Count panels from the prefab under the
                // table; the callback receives each new panel with its index into formationProp.
                ToolsForUI.ClearPanelList(ref aPropItemPanel, m_aUiLogic);
                ToolsForUI.AddPanelList(ref aPropItemPanel, m_aUiLogic, formationProp.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/Pet_AttributeTips_AttributeModel.prefab", m_uiFormationPropTable.transform,
                    (item, idx) =>
                    {
                        // The logic must be assigned before Init, and Init must run before
                        // ShowProp fills the row with the pair at the same index.
                        item.UiLogic = m_aUiLogic;
                        item.Init();
                        item.ShowProp(formationProp[idx]);
                    }
                );
                // Runs after every row has been added, so the table lays out the final set of
                // rows.
                m_uiFormationPropTable.Reposition();
            }
            else
            {
                if (m_uiNoFormationGo != null)
                {
                    CommonDesigner.SetObjectVisable(m_uiNoFormationGo, true);
                }
                if (m_uiNoFormationLebel != null)
                {
                    m_uiNoFormationLebel.text = CTools.GetTextByStrID(90162684);
                }
                if (m_uiFormationPropTable != null)
                {
                    // Only the rows are cleared here; without a table there is no parent to clear.
                    ToolsForUI.ClearPanelList(ref aPropItemPanel, m_aUiLogic);
                }
            }
        }

        private void OnClickClose(GameObject go)
        {
            m_aUiLogic.Close();
        }
    }
    
    class UiPetAllPropItemPanel : UiItemCommonPanelBase
    {
        [SerializeField]
        [Tooltip("属性描述")]
        UILabel PropDesLabel;
        [SerializeField]
        [Tooltip("属性加的数量")]
        private UILabel PropAddLabel;
        public void ShowProp(PropPairMsg msg)
        {
            PropertyData itempProp = null;
            string sCount = null;
            // An id missing from the table leaves sCount null, so the description label gets null
            // text. The value label still shows, for example "+25" for propVal 25.
            if (LiteExtra.AData<PropertyData>.Dict.TryGetValue(msg.propId, out itempProp))
            {
                sCount = itempProp.clt_show;
            }
            PropDesLabel.text = sCount;
            PropAddLabel.text = "+" + msg.propVal;
        }
    }
}
