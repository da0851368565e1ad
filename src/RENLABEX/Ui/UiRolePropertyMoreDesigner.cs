using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    #region 主角属性详情面板
    /// <summary>
    /// View of the main character's property details (ui_RoleAttribut_DetailsWindow), the window that the attribute
    /// page's more button opens (UiRolePropertyLogic.OpenMoreProperty): every property group of the logic's PropGroup,
    /// each a UiRoleAttrPanel of the details' prefabs, with the values of the role's fight properties, refreshed when the
    /// logic relays a change of the local player's properties; its close button closes it.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiRolePropertyMoreDesigner : NGUIDesignerBase
    {
        [Tooltip("属性组列表")]
        public UITable m_uiTableAttr;

        [Tooltip("属性列表scrollView")]
        public UIScrollView m_uiScrollViewAttr;

        [Tooltip("关闭按钮")]
        public GameObject m_uiBtnClose;

        private UiRolePropertyMoreLogic m_aUiLogic;

        // 角色属性组
        private UiRoleAttrPanel[] m_arrRoleAttrPanel;

        public override void Init()
        {
            base.Init();
            m_aUiLogic = UiLogic as UiRolePropertyMoreLogic;
            if (null != m_aUiLogic)
            {
                m_aUiLogic.EventSpritePropertyChange += OnSpritePropertyChange;
                UpdatePropertyList();
            }
            if (null != m_uiBtnClose)
            {
                UIEventListener.Get(m_uiBtnClose).onClick = OnClickClose;
            }
        }

        public override void Release()
        {
            if (null != m_aUiLogic)
            {
                m_aUiLogic.EventSpritePropertyChange -= OnSpritePropertyChange;
                if (null != m_arrRoleAttrPanel)
                {
                    for (int i = 0; i < m_arrRoleAttrPanel.Length; i++)
                    {
                        if (null != m_arrRoleAttrPanel[i])
                        {
                            m_arrRoleAttrPanel[i].Release();
                            m_aUiLogic.RemovePanel(m_arrRoleAttrPanel[i].gameObject);
                        }
                    }
                }
            }
            m_arrRoleAttrPanel = null;
            m_aUiLogic = null;
            base.Release();
        }

        private void OnClickClose(GameObject go)
        {
            if (null != m_aUiLogic)
            {
                m_aUiLogic.Close();
            }
        }

        /// <summary>
        /// 更新角色属性列表: a panel for each non-empty group, the fifth (index 4) on the skill list's panel as the
        /// attribute page does; each group is passed 1-based to its panel.
        /// </summary>
        private void UpdatePropertyList()
        {
            List<List<PropertyData>> ltPropGroup = m_aUiLogic.PropGroup;
            if (null == ltPropGroup || null == m_uiTableAttr)
            {
                return;
            }
            m_arrRoleAttrPanel = new UiRoleAttrPanel[ltPropGroup.Count];
            for (int i = 0; i < ltPropGroup.Count; i++)
            {
                if (null == ltPropGroup[i] || ltPropGroup[i].Count <= 0)
                {
                    continue;
                }
                GameObject objPanel = m_aUiLogic.AddPanelWithPathAndLoacalData(i != 4 ? UiRolePropertyMoreLogic.const_strAttrPanelPath : UiRolePropertyMoreLogic.const_strSkillPanel, m_uiTableAttr.transform);
                if (null != objPanel)
                {
                    m_arrRoleAttrPanel[i] = objPanel.GetComponent<UiRoleAttrPanel>();
                    m_arrRoleAttrPanel[i].UiLogic = m_aUiLogic;
                }
            }
            RoleAttrPanelInfo aRoleAttrPanelInfo = new RoleAttrPanelInfo(m_aUiLogic, m_aUiLogic.MoudlePlay,
                m_aUiLogic.MoudlePlay.World.Self.MechPropertyFight, UiRolePropertyMoreLogic.const_strSkillItem, UiRolePropertyMoreLogic.const_strAttrItem);
            for (int i = 0; i < m_arrRoleAttrPanel.Length; i++)
            {
                if (null != m_arrRoleAttrPanel[i])
                {
                    m_arrRoleAttrPanel[i].Init(aRoleAttrPanelInfo, i + 1, ltPropGroup[i]);
                }
            }
            m_uiTableAttr.Reposition();
            if (null != m_uiScrollViewAttr)
            {
                m_uiScrollViewAttr.ResetPosition();
            }
        }

        /// <summary>
        /// The local player's properties changed (the logic passes on only its own sprite's changes): the values
        /// of every group are read again.
        /// </summary>
        private void OnSpritePropertyChange(CSprite aSprite, MELRATRADictionary<int, float> arrPropList)
        {
            if (null == m_arrRoleAttrPanel)
            {
                return;
            }
            for (int i = 0; i < m_arrRoleAttrPanel.Length; i++)
            {
                if (null != m_arrRoleAttrPanel[i])
                {
                    m_arrRoleAttrPanel[i].UpdateAttrValue();
                }
            }
        }
    }
    #endregion
}
