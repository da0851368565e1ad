/*
 * Builds a scrollable table of property rows for a tips window and tears them down again. Init
 * casts the shared UiLogic to its concrete type and wires the close button, which forwards to that
 * logic's Close. When showing finishes, Setup removes any earlier rows, then creates one row
 * prefab per entry in the logic's accumulated property dictionary. After that it lays out the
 * table and resets the scroll view. The created rows are kept in a list so that both a later Setup
 * and Release can hand them back through the logic.
 */
using RENLABEX;
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiMountPropTipsDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("坐骑属性scorllView")]
        private UIScrollView m_uiScrollViewMountProp;

        [SerializeField]
        [Tooltip("坐骑属性table")]
        private UITable m_uiTableMountProp;

        [SerializeField]
        [Tooltip("关闭按钮")]
        private Transform m_traCloseBtn;

        /// <summary>
        /// Set only in Init, and only when UiLogic is non-null; every handler checks it before use,
        /// and Release clears it.
        /// </summary>
        private UiMountPropTipsLogic m_iUiLogic;
        /// <summary>
        /// Holds the rows from the latest Setup; RemoveItemList returns each one to the logic and
        /// then empties the list.
        /// </summary>
        private System.Collections.Generic.List<UiEquipmentPropItemPanel> m_ltEquipmentPropItem;

        public override void Init()
        {
            base.Init();

            if (UiLogic != null)
            {
                m_iUiLogic = (UiMountPropTipsLogic)UiLogic;
            }

            if (m_traCloseBtn != null)
            {
                UIEventListener.Get(m_traCloseBtn.gameObject).onClick = OnClickClose;
            }
        }

        private void OnClickClose(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            Setup();
        }

        private void Setup()
        {
            // If any of these references is missing, nothing is rebuilt and rows from an earlier
            // show stay as they were.
            if (m_uiTableMountProp != null && m_uiScrollViewMountProp != null && m_iUiLogic != null && m_iUiLogic.aPropertyAccumulate != null && m_iUiLogic.aPropertyAccumulate.dicProperty != null)
            {
                // Clears the previous rows first so that calling ShowFinished again does not stack
                // duplicate rows in the table.
                RemoveItemList();
                m_ltEquipmentPropItem = new System.Collections.Generic.List<UiEquipmentPropItemPanel>();

                for (int i = 0; i < m_iUiLogic.aPropertyAccumulate.dicProperty.AllElement.Count; i++)
                {
                    var id = (int)m_iUiLogic.aPropertyAccumulate.dicProperty.AllElement[i].key;
                    var value = (int)m_iUiLogic.aPropertyAccumulate.dicProperty.AllElement[i].value;

                    // Entries with no property data are skipped, but i still advances, so the
                    // alternating flag follows dictionary position and not visible row count; if
                    // entry 1 is skipped, entries 0 and 2 both get true.
                    var propertyData = RENLABEX.Data.PropertyData.Dict[id];

                    if (propertyData != null)
                    {
                        SetupMountProperty(propertyData, value, i % 2 == 0);
                    }
                }

                // Runs only after every row is added so the table lays them all out, then
                // ResetPosition moves the scroll view back to its start.
                m_uiTableMountProp.Reposition();

                m_uiScrollViewMountProp.ResetPosition();
            }
        }

        private void SetupMountProperty(RENLABEX.Data.PropertyData propertyData, int nValue, bool bIsTrue = false)
        {
            UiEquipmentPropItemPanel temp = null;
            // The row is parented under the table so that the Reposition call in Setup includes
            // it.
            GameObject equipmentProperty = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_AttributeTipsWindow/Mounts_AttributeTips_AttributeModel.prefab", m_uiTableMountProp.transform);
            if (equipmentProperty != null)
            {
                temp = equipmentProperty.GetComponent<UiEquipmentPropItemPanel>();

                if (temp != null)
                {
                    // The row is given this designer's UiLogic before Init runs on it.
                    temp.UiLogic = this.UiLogic;
                    temp.Init();
                    temp.GetProertyById(propertyData, nValue, bIsTrue);

                    if (m_ltEquipmentPropItem != null)
                    {
                        m_ltEquipmentPropItem.Add(temp);
                    }
                }
            }
        }

        private void RemoveItemList()
        {
            if (m_ltEquipmentPropItem != null && m_ltEquipmentPropItem.Count > 0)
            {
                for (int i = 0; i < m_ltEquipmentPropItem.Count; i++)
                {
                    // Each row is removed through the logic that created it, then released.
                    m_iUiLogic.RemovePanel(m_ltEquipmentPropItem[i].gameObject);
                    m_ltEquipmentPropItem[i].Release();
                }

                m_ltEquipmentPropItem.Clear();
            }
        }

        public override void Release()
        {
            // Rows must be removed before m_iUiLogic is cleared, because RemoveItemList calls
            // through it.
            RemoveItemList();

            m_iUiLogic = null;

            base.Release();
        }
    }
}
