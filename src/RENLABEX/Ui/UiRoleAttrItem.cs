/*
 * Renders one row of a role attribute list from up to two property definitions, reading live
 * values from the fight property mechanism held in a RoleAttrPanelInfo. Init stores the properties
 * and the row index, then ShowPropertyData hides every widget through ResetObjs before the row
 * type decides what to turn back on. One layout shows a striped background plus a name, value and
 * icon per slot; the other shows a single skill icon with its value. Pressing either attribute
 * button or the skill icon shows a description popup for the matching property at the pressed
 * object's position, and releasing or starting a drag hides it. UpdateAttrValue refreshes only the
 * value labels and must follow Init.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiRoleAttrItem : UiItemCommonPanelBase
    {
        /// <summary>
        /// Selects which of the two layouts ShowPropertyData builds; it is set per prefab in the
        /// inspector.
        /// </summary>
        public enum ERoleAttrItemType
        {
            E_RoleAttrType_IconAndAttr, ///图标和价值
            E_RoleAttrType_IconAttr,    ///只有图标  主要是技能
        }

        /// <summary>
        /// Widgets for one property slot: entry i of m_arrAttrContent displays property slot i.
        /// </summary>
        [Serializable]
        public class AttrContent
        {
            /// <summary>
            /// Root object of the slot, shown only when the slot has a property; if left empty,
            /// ResetObjs fills it with m_objRoleAttrBtn1 for entry 0 or m_objRoleAttrBtn2 for entry
            /// 1.
            /// </summary>
            [SerializeField]
            public GameObject m_UiShowSwitch;
            [SerializeField]
            public UILabel m_aAttrName;
            [SerializeField]
            public UILabel m_aAttrValue;
            [SerializeField]
            public UISprite m_aIcon;
        }

        /// <summary>
        /// Defaults to the name-and-value layout.
        /// </summary>
        [SerializeField]
        private ERoleAttrItemType m_eRoleAttrItemType = ERoleAttrItemType.E_RoleAttrType_IconAndAttr;
        [SerializeField]
        private AttrContent[] m_arrAttrContent;
        /// <summary>
        /// Alternating row backgrounds, chosen by SetBackSprColor from the row index.
        /// </summary>
        [SerializeField]
        private GameObject m_objBackGray;
        [SerializeField]
        private GameObject m_objBackBlack;
        /// <summary>
        /// Skill layout widgets; the icon also acts as a press target mapped to property slot 0.
        /// </summary>
        [SerializeField]
        private UISprite m_aSkillIcon;
        [SerializeField]
        private UILabel m_aSkillValue;

        /// <summary>
        /// Press targets for slots 0 and 1; they also serve as default show switches for the first
        /// two content entries.
        /// </summary>
        [SerializeField]
        private GameObject m_objRoleAttrBtn1;
        [SerializeField]
        private GameObject m_objRoleAttrBtn2;

        /// <summary>
        /// Always two slots after Init, the second possibly null; null before Init and after
        /// Release, which makes the press and update methods return early.
        /// </summary>
        private PropertyData[] m_arrPropertyData;
        private RoleAttrPanelInfo m_RoleAttrPanelInfo;
        /// <summary>
        /// Row position within the parent list, used for striping; -1 means no background is shown.
        /// </summary>
        private int m_nShowIndex = -1;

        /// <summary>
        /// Must run before any event or UpdateAttrValue; calling it again replaces the properties
        /// and rebinds the same handlers, since assigning onPress and onDragStart overwrites the
        /// previous delegate rather than adding to it.
        /// </summary>
        public void Init(int _nIndex, RoleAttrPanelInfo _roleAttrPanelInfo, PropertyData _aProperty1, PropertyData _aProperty2 = null)
        {
            Init();
            m_RoleAttrPanelInfo = _roleAttrPanelInfo;
            m_arrPropertyData = new PropertyData[2];
            m_arrPropertyData[0] = _aProperty1;
            m_arrPropertyData[1] = _aProperty2;
            m_nShowIndex = _nIndex;

            // The widgets are laid out before the handlers are wired.
            ShowPropertyData();

            if (m_objRoleAttrBtn1 != null)
            {
                UIEventListener.Get(m_objRoleAttrBtn1).onPress = OnPressMe;
                UIEventListener.Get(m_objRoleAttrBtn1).onDragStart = OnDragStart;
            }

            if (m_objRoleAttrBtn2 != null)
            {
                UIEventListener.Get(m_objRoleAttrBtn2).onPress = OnPressMe;
                UIEventListener.Get(m_objRoleAttrBtn2).onDragStart = OnDragStart;
            }

            if (m_aSkillIcon != null)
            {
                UIEventListener.Get(m_aSkillIcon.gameObject).onPress = OnPressMe;
                UIEventListener.Get(m_aSkillIcon.gameObject).onDragStart = OnDragStart;
            }
        }
        

        /// <summary>
        /// Hides any open popup so that dragging through the list does not leave a description
        /// showing.
        /// </summary>
        private void OnDragStart(GameObject go)
        {
            if (m_RoleAttrPanelInfo.MoudlePlay != null)
            {
                m_RoleAttrPanelInfo.MoudlePlay.LogicUi.HideRoleInfoAttrDesc();
            }
        }

        /// <summary>
        /// bState is true on press and false on release. The pressed object picks the slot: button
        /// 1 and the skill icon read slot 0, and button 2 reads slot 1; an object that matches none
        /// of them, or an empty slot, leaves the popup untouched.
        /// </summary>
        private void OnPressMe(GameObject objGo, bool bState)
        {
            PropertyData aProperty = null;
            if (m_arrPropertyData == null)
            {
                return;
            }
            if (objGo == m_objRoleAttrBtn1)
            {
                aProperty = m_arrPropertyData[0];
            }
            if (objGo == m_objRoleAttrBtn2)
            {
                aProperty = m_arrPropertyData[1];
            }
            if (m_aSkillIcon != null && objGo == m_aSkillIcon.gameObject)
            {
                aProperty = m_arrPropertyData[0];
            }
            if (aProperty == null)
            {
                return;
            }
            if (m_RoleAttrPanelInfo.MoudlePlay != null)
            {
                if (bState)
                {
                    // The popup is anchored at the world position of the pressed object.
                    m_RoleAttrPanelInfo.MoudlePlay.LogicUi.ShowRoleInfoAttrDesc(aProperty, objGo.transform.position);
                }
                else
                {
                    m_RoleAttrPanelInfo.MoudlePlay.LogicUi.HideRoleInfoAttrDesc();
                }
            }
        }
        

        /// <summary>
        /// Clears the row state so the item holds no reference to the panel info; Init must run
        /// again before the row is used.
        /// </summary>
        public override void Release()
        {
            m_RoleAttrPanelInfo = null;
            m_arrPropertyData = null;
            m_nShowIndex = -1;
            base.Release();
        }
        

        /// <summary>
        /// Order matters: ResetObjs switches everything off first, so each layout only activates
        /// what it fills. Any other enum value leaves the row blank.
        /// </summary>
        private void ShowPropertyData()
        {
            ResetObjs();

            switch (m_eRoleAttrItemType)
            {
                case ERoleAttrItemType.E_RoleAttrType_IconAndAttr:
                    SetBackSprColor();
                    SetIconAndAttr();
                    break;
                case ERoleAttrItemType.E_RoleAttrType_IconAttr:
                    SetBackSprColor();
                    SetOnlyIcon();
                    break;
            }
        }

        

        /// <summary>
        /// 将所有可能激活满对象失活
        /// </summary>
        private void ResetObjs()
        {
            if (m_arrAttrContent != null)
            {
                // Each entry i is checked against property slot i, so the loop relies on
                // m_arrAttrContent having no more entries than the two slots of m_arrPropertyData.
                for (int i = 0; i < m_arrAttrContent.Length; i++)
                {
                    if (m_arrAttrContent[i] != null)
                    {
                        if (m_arrAttrContent[i].m_UiShowSwitch == null)
                        {
                            if (i == 0)
                            {
                                m_arrAttrContent[i].m_UiShowSwitch = m_objRoleAttrBtn1;
                            }
                            else if (i == 1)
                            {
                                m_arrAttrContent[i].m_UiShowSwitch = m_objRoleAttrBtn2;
                            }
                        }

                        // A slot's root stays visible only when it has a property; its name, value
                        // and icon are hidden here and re-enabled by the layout method.
                        SetObjActive(m_arrAttrContent[i].m_UiShowSwitch, m_arrPropertyData[i] != null);
                        SetObjActive(m_arrAttrContent[i].m_aAttrName, false);
                        SetObjActive(m_arrAttrContent[i].m_aAttrValue, false);
                        SetObjActive(m_arrAttrContent[i].m_aIcon, false);
                    }
                }
            }

            // The backgrounds and skill widgets start hidden for both layouts.
            SetObjActive(m_objBackGray, false);
            SetObjActive(m_objBackBlack, false);
            SetObjActive(m_aSkillIcon, false);
            SetObjActive(m_aSkillValue, false);
        }


        private void SetBackSprColor()
        {
            // A negative index leaves both backgrounds hidden, as ResetObjs left them.
            if (m_nShowIndex < 0)
            {
                return;
            }

            if (m_objBackBlack != null)
            {
                // Odd indices get the black background and even indices the gray one; for example,
                // index 0 is gray, 1 is black and 2 is gray.
                SetObjActive(m_objBackBlack, m_nShowIndex % 2 == 1);
            }

            if (m_objBackGray != null)
            {
                SetObjActive(m_objBackGray, m_nShowIndex % 2 == 0);
            }
        }

        /// <summary>
        /// Skill layout: uses only slot 0, and only when its show_in_role equals the race show
        /// type; otherwise the row stays blank.
        /// </summary>
        private void SetOnlyIcon()
        {
            if (m_arrPropertyData == null)
            {
                return;
            }

            PropertyData aProperty = m_arrPropertyData[0];
            if (aProperty == null)
            {
                return;
            }

            if (aProperty.show_in_role != ExcelConfig.PropertyData.s_nShowType_Race)
            {
                return;
            }

            if (m_aSkillIcon != null)
            {
                m_aSkillIcon.gameObject.SetActive(true);
                SetIcon(m_aSkillIcon, aProperty.icon_id);
            }

            // The value appears only if the mechanism holds the property. It is printed with the
            // value's own ToString rather than truncated to int as in the attribute layout.
            if (m_aSkillValue != null && m_RoleAttrPanelInfo != null && m_RoleAttrPanelInfo.MechPropertyFight != null && m_RoleAttrPanelInfo.MechPropertyFight.IsHaveProperty((CPropertyFightMechanism.TPropertyType)aProperty.property_key))
            {
                m_aSkillValue.gameObject.SetActive(true);
                m_aSkillValue.text = m_RoleAttrPanelInfo.MechPropertyFight[(CPropertyFightMechanism.TPropertyType)aProperty.property_key].ToString();
            }
        }

        /// <summary>
        /// Re-reads the values of filled slots after stats change, without touching names, icons or
        /// backgrounds. A label whose property the mechanism no longer holds keeps its old text.
        /// </summary>
        public void UpdateAttrValue()
        {
            if (m_arrPropertyData == null)
            {
                return;
            }

            for (int i = 0; i < m_arrPropertyData.Length; i++)
            {
                if (m_arrPropertyData[i] != null && i < m_arrAttrContent.Length && m_arrAttrContent[i] != null &&
                    m_arrAttrContent[i].m_aAttrValue != null)
                {
                    if (m_RoleAttrPanelInfo != null && m_RoleAttrPanelInfo.MechPropertyFight != null && m_RoleAttrPanelInfo.MechPropertyFight.IsHaveProperty((CPropertyFightMechanism.TPropertyType)m_arrPropertyData[i].property_key))
                    {
                        m_arrAttrContent[i].m_aAttrValue.gameObject.SetActive(true);
                        CPropertyFightMechanism.TPropertyType ePropType = (CPropertyFightMechanism.TPropertyType)m_arrPropertyData[i].property_key;
                        // Attack shows a min-max string built by UiRoleInfoDesigner instead of a
                        // single number.
                        if (ePropType == CPropertyFightMechanism.TPropertyType.ePropertyTypeAd)
                        {
                            m_arrAttrContent[i].m_aAttrValue.text = UiRoleInfoDesigner.GetMinAndMaxAttack(m_RoleAttrPanelInfo.MechPropertyFight);
                        }
                        else if (ePropType == CPropertyFightMechanism.TPropertyType.ePropertyTypeHitPercent)
                        {
                            // Values are truncated to int, so 12.9 shows as 12.
                            m_arrAttrContent[i].m_aAttrValue.text = ((int)m_RoleAttrPanelInfo.MechPropertyFight[ePropType]).ToString();
                        }
                        else
                        {
                            m_arrAttrContent[i].m_aAttrValue.text = ((int)m_RoleAttrPanelInfo.MechPropertyFight[ePropType]).ToString();
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Attribute layout: each filled slot gets its clt_show name, its live value when the
        /// mechanism has the property, and its icon when show_in_role is positive.
        /// </summary>
        private void SetIconAndAttr()
        {
            if (m_arrPropertyData == null)
            {
                return;
            }

            for (int i = 0; i < m_arrPropertyData.Length; i++)
            {
                if (m_arrPropertyData[i] != null && i < m_arrAttrContent.Length && m_arrAttrContent[i] != null)
                {
                    if (m_arrAttrContent[i].m_aAttrName != null)
                    {
                        m_arrAttrContent[i].m_aAttrName.gameObject.SetActive(true);

                        m_arrAttrContent[i].m_aAttrName.text = m_arrPropertyData[i].clt_show;
                    }

                    if (m_arrAttrContent[i].m_aAttrValue != null && m_RoleAttrPanelInfo != null && m_RoleAttrPanelInfo.MechPropertyFight != null && m_RoleAttrPanelInfo.MechPropertyFight.IsHaveProperty((CPropertyFightMechanism.TPropertyType)m_arrPropertyData[i].property_key))
                    {
                        m_arrAttrContent[i].m_aAttrValue.gameObject.SetActive(true);

                        CPropertyFightMechanism.TPropertyType ePropType = (CPropertyFightMechanism.TPropertyType)m_arrPropertyData[i].property_key;

                        // Attack is shown as a min-max range; every other type is truncated to an
                        // int, as in UpdateAttrValue.
                        if (ePropType == CPropertyFightMechanism.TPropertyType.ePropertyTypeAd)
                        {
                            m_arrAttrContent[i].m_aAttrValue.text = UiRoleInfoDesigner.GetMinAndMaxAttack(m_RoleAttrPanelInfo.MechPropertyFight);
                        }
                        else if (ePropType == CPropertyFightMechanism.TPropertyType.ePropertyTypeHitPercent)
                        {
                            m_arrAttrContent[i].m_aAttrValue.text = ((int)m_RoleAttrPanelInfo.MechPropertyFight[ePropType]).ToString();
                        }
                        else
                        {
                            m_arrAttrContent[i].m_aAttrValue.text = ((int)m_RoleAttrPanelInfo.MechPropertyFight[ePropType]).ToString();
                        }
                    }

                    if (m_arrPropertyData[i].show_in_role > 0 && m_arrAttrContent[i].m_aIcon != null)
                    {
                        m_arrAttrContent[i].m_aIcon.gameObject.SetActive(true);
                        SetIcon(m_arrAttrContent[i].m_aIcon, m_arrPropertyData[i].icon_id);
                    }
                }
            }
        }

        /// <summary>
        /// 设置组件激活 但是不设置父对象（临界值）
        /// </summary>
        private void SetObjActive(Component _aComponent, bool _bActive)
        {
            // Null components are ignored, so optional widgets may be left unassigned in the
            // prefab.
            if (_aComponent != null)
            {
                CommonDesigner.SetObjectVisable(_aComponent.gameObject, _bActive);
            }
        }
        private void SetObjActive(GameObject _aGameObj, bool _bActive)
        {
            if (_aGameObj != null)
            {
                CommonDesigner.SetObjectVisable(_aGameObj, _bActive);
            }
        }
    }
}
