/*
 * Builds one titled group of role attributes under a UITable, either by spawning UiRoleAttrItem
 * rows or by listing title properties with UiEquipmentPropItemPanel items. Setup takes the group
 * type from the first property's show_in_role and picks the group title text. For the race type it
 * filters out properties with no positive value and creates one skill row per property; other
 * types pack two properties per row. After layout the table is repositioned, its reposition event
 * is forwarded to RolePanelRepositionAction, and the background is stretched to the content
 * height. Release tears down the rows, the title items and the shared panel info, in that order.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiRoleAttrPanel : UiItemCommonPanelBase
    {
        /// <summary>
        /// 属性组名称（根据类型填写）
        /// </summary>
        public UILabel m_aAttrGroupName = null;
        /// <summary>
        /// 布局属性组
        /// </summary>
        public UITable m_aAttrGroup = null;
        /// <summary>
        /// 布局属性组的transform对象
        /// </summary>
        public Transform m_trsAttrGroup = null;

        /// <summary>
        /// 背景底板
        /// </summary>
        public UISprite m_aBackground = null;

        /// <summary>
        /// Property list for the current group. For the race type it becomes a filtered copy, so
        /// the caller's list is left unchanged.
        /// </summary>
        private List<PropertyData> m_lstProperty = null;    // 属性类型数组
        /// <summary>
        /// Owned by this panel after Setup: Release disposes it.
        /// </summary>
        private RoleAttrPanelInfo m_RoleAttrPanelInfo = null;

        private List<UiRoleAttrItem> m_lstRoleAttrItem = null;  // 属性组Item列表

        /// <summary>
        /// Invoked whenever the table repositions, so that an outer layout can follow this group's
        /// size change.
        /// </summary>
        public Action RolePanelRepositionAction = null; // 刷新锚点action


        /// <summary>
        /// Title property items created by SetRoleTitleProp, cleared only in Release.
        /// </summary>
        private List<UiEquipmentPropItemPanel> m_ltEquipmentProp = null;  // 装备属性列表

        /// <summary>
        /// Group show type, taken from the first property when there is one, otherwise from the
        /// index passed to Setup.
        /// </summary>
        private int m_nIndex = -1;

        /// <summary>
        /// The reposition handler is subscribed here with +=, so each Init must be paired with a
        /// Release, which unsubscribes it. Setup alone can be called again to rebuild the group.
        /// </summary>
        public void Init(RoleAttrPanelInfo _roleAttrPanelInfo, int _nIndex, List<PropertyData> _lstProperty)
        {
            Init();

            if (m_aAttrGroup != null)
            {
                m_aAttrGroup.onReposition += RoalAttrPanelReposition;
            }

            Setup(_roleAttrPanelInfo, _nIndex, _lstProperty);
        }

        private void RoalAttrPanelReposition()
        {
            if (RolePanelRepositionAction != null)
            {
                RolePanelRepositionAction();
            }
        }



        /// <summary>
        /// 设置属性组名称
        /// </summary>
        public void SetUpName(string name)
        {
            if (m_aAttrGroupName != null)
            {
                m_aAttrGroupName.text = name;
            }
        }

        /// <summary>
        /// 清空信息
        /// </summary>
        public override void Release()
        {
            m_nIndex = -1;

            m_lstProperty = null;
            // Rows are released and removed only while panel info is present, since Setup builds
            // no rows without it.
            if (m_RoleAttrPanelInfo != null && m_lstRoleAttrItem != null)
            {
                for (int i = 0; i < m_lstRoleAttrItem.Count; i++)
                {
                    if (m_lstRoleAttrItem[i] != null)
                    {
                        m_lstRoleAttrItem[i].Release();
                        UiLogic.RemovePanel(m_lstRoleAttrItem[i].gameObject);
                    }
                }               
            }
            RemoveEquipInfo();

            // The info is disposed only after the rows that share it have been released.
            if (m_RoleAttrPanelInfo != null)
            {
                m_RoleAttrPanelInfo.Dispose();
            }

            m_RoleAttrPanelInfo = null;
            m_lstRoleAttrItem = null;

            if (m_aAttrGroup != null)
            {
                m_aAttrGroup.onReposition -= RoalAttrPanelReposition;
            }
            RolePanelRepositionAction = null;

            base.Release();
        }

        /// <summary>
        /// 更新属性值
        /// </summary>
        public void UpdateAttrValue()
        {
            if (m_lstRoleAttrItem != null)
            {
                for (int i = 0; i < m_lstRoleAttrItem.Count; i++)
                {
                    // Forwards the call to every row, and each row refreshes its value labels from
                    // the current mechanism.
                    m_lstRoleAttrItem[i].UpdateAttrValue();
                }
            }
        }

        public void Setup(RoleAttrPanelInfo _roleAttrPanelInfo, int _nIndex, List<PropertyData> _lstProperty)
        {
            m_nIndex = _nIndex;
            m_lstProperty = _lstProperty;

            // The first property's show_in_role overrides _nIndex, so the passed index only counts
            // when the list is empty or starts with null.
            if (_lstProperty != null && _lstProperty.Count > 0 && _lstProperty[0] != null)
            {
                m_nIndex = _lstProperty[0].show_in_role;
            }

            // Runs before the new info is stored below, so the filter reads whatever info an
            // earlier Setup left and is skipped when none is held.
            PreResolvePropertyArr();


            m_RoleAttrPanelInfo = _roleAttrPanelInfo;
            if (m_RoleAttrPanelInfo == null)
            {
                return;
            }

            // Non-positive group types get no title and no rows, and the table is not
            // repositioned.
            if (m_nIndex <= 0)
            {
                return;
            }

            if (m_aAttrGroupName != null)
            {
                // The move text is the fallback for unlisted types; group 6 uses its own text id.
                int nTextID = ExcelConfig.CTextId.s_nTextKeyMove;
                switch (m_nIndex)
                {
                    case ExcelConfig.PropertyData.s_nShowType_Attr:
                    case ExcelConfig.PropertyData.s_nShowType_Base:
                        nTextID = ExcelConfig.CTextId.s_nTextKeyMove;
                        break;
                    case ExcelConfig.PropertyData.s_nShowType_ElementType:
                        nTextID = ExcelConfig.CTextId.s_nElementType;
                        break;
                    case ExcelConfig.PropertyData.s_nShowType_ElementValue:
                        nTextID = ExcelConfig.CTextId.s_nElementValue;
                        break;
                    case 6:
                        nTextID = 90176362;
                        break;
                    default:
                        break;
                }
                m_aAttrGroupName.text = CTools.GetTextByStrID(nTextID);
            }

            if (m_aAttrGroup != null && m_lstProperty != null)
            {
                // Race groups get one skill row per property; all other groups pack two properties
                // per row.
                if (m_nIndex == ExcelConfig.PropertyData.s_nShowType_Race)
                {
                    CreateSkillItemList();
                }
                else
                {
                    CreateNormalItemList();
                }
            }
            if (m_aAttrGroup != null)
            {
                m_aAttrGroup.Reposition();
            }

            if (m_aBackground != null && m_trsAttrGroup != null)
            {
                Bounds aBounds = NGUIMath.CalculateRelativeWidgetBounds(m_trsAttrGroup);
                // The height is the content height plus the sprite's bottom and top borders,
                // truncated; for example, bounds of 180.6 with borders of 8 and 10 give 198.
                m_aBackground.height = (int)(aBounds.size.y + m_aBackground.border.y + m_aBackground.border.w);
            }
        }
        /// <summary>
        /// 如果是技能 就不填写没有数值的属性
        /// </summary>
        private void PreResolvePropertyArr()
        {
            // Keeps only the properties the mechanism holds with a value above zero; for example,
            // from values 3 and 0 and one missing property, only the first is kept.
            if (m_nIndex == ExcelConfig.PropertyData.s_nShowType_Race && m_RoleAttrPanelInfo != null && m_RoleAttrPanelInfo.MechPropertyFight != null)
            {
                List<PropertyData> aPropertyDataList = new List<PropertyData>();
                for (int i = 0; i < m_lstProperty.Count; i++)
                {
                    if (m_lstProperty[i] != null && m_RoleAttrPanelInfo.MechPropertyFight.IsHaveProperty((CPropertyFightMechanism.TPropertyType)m_lstProperty[i].property_key) && m_RoleAttrPanelInfo.MechPropertyFight[(CPropertyFightMechanism.TPropertyType)m_lstProperty[i].property_key] > 0)
                    {
                        aPropertyDataList.Add(m_lstProperty[i]);
                    }
                }
                m_lstProperty = aPropertyDataList;
            }
        }

        private void CreateSkillItemList()
        {
            if (m_RoleAttrPanelInfo == null || m_aAttrGroup == null || m_trsAttrGroup == null)
            {
                return;
            }

            // Existing rows are cleared before the new list is created, so the loop below always
            // starts at 0.
            ToolsForUI.ClearPanelList(ref m_lstRoleAttrItem, UiLogic);
            m_lstRoleAttrItem = new List<UiRoleAttrItem>(m_lstProperty.Count);
            UiRoleAttrItem aRoleAttrItem;
            for (int i = m_lstRoleAttrItem.Count; i < m_lstProperty.Count; i++)
            {
                // Values below 1 get no row. This indexes the mechanism directly, relying on the
                // earlier filter having kept only properties it holds.
                if (m_RoleAttrPanelInfo.MechPropertyFight[(CPropertyFightMechanism.TPropertyType)m_lstProperty[i].property_key] < 1.0f)
                            continue;


                GameObject objUiPanel = UiLogic.AddPanelWithPathAndLoacalData(m_RoleAttrPanelInfo.StrSkillItem, m_trsAttrGroup);
                
                if (objUiPanel != null)
                {
                    objUiPanel.transform.localPosition = Vector3.zero;
                    aRoleAttrItem = objUiPanel.GetComponent<UiRoleAttrItem>();
                    aRoleAttrItem.UiLogic = UiLogic;
                    aRoleAttrItem.gameObject.SetActive(true);
                    // The row index counts created rows, not positions in m_lstProperty, so the
                    // striping stays regular when entries are skipped; the second slot is left
                    // empty.
                    aRoleAttrItem.Init(m_lstRoleAttrItem.Count, m_RoleAttrPanelInfo, m_lstProperty[i], null);
                    m_lstRoleAttrItem.Add(aRoleAttrItem);
                }
            }
        }

        private void CreateNormalItemList()
        {
            if (UiLogic == null || m_aAttrGroup == null || m_trsAttrGroup == null)
            {
                return;
            }
            UiRoleAttrItem aRoleAttrItem;
            // Rounds the halved count up: 5 properties give 3 rows, and 4 give 2.
            int nCount = (int)((m_lstProperty.Count + 1) / 2.0f);

            ToolsForUI.ClearPanelList(ref m_lstRoleAttrItem, UiLogic);
            m_lstRoleAttrItem = new List<UiRoleAttrItem>(nCount);

            // Every row is spawned from the StrAttrItem prefab under the group transform before
            // any of them is initialised.
            while (m_lstRoleAttrItem.Count < nCount)
            {
                aRoleAttrItem = UiLogic.AddPanelWithPathAndLoacalData(m_RoleAttrPanelInfo.StrAttrItem, m_trsAttrGroup).GetComponent<UiRoleAttrItem>();
                aRoleAttrItem.transform.localPosition = Vector3.zero;
                aRoleAttrItem.UiLogic = UiLogic;
                m_lstRoleAttrItem.Add(aRoleAttrItem);
            }

            // Row i takes properties 2i and 2i+1; with 5 properties, row 2 gets property 4 and an
            // empty second slot.
            for (int i = 0; i < Mathf.Max(nCount, m_lstRoleAttrItem.Count); i++)
            {
                if (i < nCount && i * 2 < m_lstProperty.Count)
                {
                 
                    if (m_lstRoleAttrItem[i] != null)
                    {
                        m_lstRoleAttrItem[i].gameObject.SetActive(true);
                        m_lstRoleAttrItem[i].UiLogic = UiLogic;

                        if (i * 2 + 1 < m_lstProperty.Count)
                        {
                            m_lstRoleAttrItem[i].Init(i, m_RoleAttrPanelInfo, m_lstProperty[i * 2], m_lstProperty[i * 2 + 1]);
                        }
                        else
                        {
                            m_lstRoleAttrItem[i].Init(i, m_RoleAttrPanelInfo, m_lstProperty[i * 2], null);
                        }
                    }
                }
                else
                {
                    if (m_lstRoleAttrItem[i] != null)
                    {
                        m_lstRoleAttrItem[i].gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the group with title properties. The heading is the role panel title for
        /// eTPT_None, otherwise the equip type text offset by the enum value, and one item is
        /// spawned from a fixed prefab for each title entry.
        /// </summary>
        public void SetRoleTitleProp(EEquipItemPropType type, List<CTitlePropInfo> ltTitleProp)
        {
            if (UiLogic != null)
            {                

                if (m_aAttrGroupName != null)
                {
                    if (type == EEquipItemPropType.eTPT_None)
                    {
                        m_aAttrGroupName.text = CTools.GetTextByStrID(ExcelConfig.CTextId.s_nRolePanelTitle);
                    }
                    else
                    {
                        m_aAttrGroupName.text = CTools.GetTextByStrID(ExcelConfig.CTextId.s_nEquipType0 + (int)type);
                    }
                }


                // New items are appended to whatever earlier calls added; only Release clears
                // them.
                if (m_ltEquipmentProp == null)
                    m_ltEquipmentProp = new List<UiEquipmentPropItemPanel>();

                UiEquipmentPropItemPanel itemProp = null;
                if (m_aAttrGroup != null && ltTitleProp != null)
                {
                    for (int i = 0; i < ltTitleProp.Count; i++)
                    {
                       GameObject obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/DesignationPropertyWindow_Model2.prefab", m_aAttrGroup.transform);
                       if (obj != null)
                       {
                           itemProp = obj.GetComponent<UiEquipmentPropItemPanel>();
                           if (itemProp != null)
                           {
                               itemProp.UiLogic = UiLogic;
                               itemProp.Init();
                               PropertyData aPropertyData = null;
                               // An unknown property id still keeps the item, left as its Init set
                               // it.
                               PropertyData.Dict.TryGetValue(ltTitleProp[i].nPropId, out aPropertyData);
                               if (aPropertyData != null)
                               {
                                   itemProp.GetProertyById(aPropertyData, ltTitleProp[i].nPropValue);

                               }
                               m_ltEquipmentProp.Add(itemProp);
                           }
                           else
                           {
                               // A spawned object without the expected component is destroyed
                               // rather than kept.
                               UnityEngine.Object.Destroy(obj);
                           }
                       }

                    }
                    m_aAttrGroup.Reposition();
                }
                
            }
               
        }

        /// <summary>
        /// Does nothing when UiLogic is unset, which leaves the items in the list.
        /// </summary>
        private void RemoveEquipInfo()
        {
            if (m_ltEquipmentProp != null && UiLogic != null)
            {
                ToolsForUI.ClearPanelList(ref m_ltEquipmentProp, UiLogic);
            }
        }
    }
}
