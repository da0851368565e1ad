/*
 * A server-list row that adds a fixed set of role slots to the base server info and reports clicks
 * on its box with the row's server index. Init hands the owning UiLogic to each non-null slot,
 * initialises it and hooks the click box. SetInfo, called after Init, fills slot i with role i of
 * the server, or with null once the server runs out of roles. Release drops the subscriber and
 * releases each slot before the base release.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiServerListItemWithRolesPanel : UiServerListItemPanel
    {
        [SerializeField]
        [Header("角色展示列表")]
        private List<UiServerListItemRolePanelItem> m_ltRoles;

        [SerializeField]
        [Header("点击Box")]
        private GameObject m_ClickBox;

        /// <summary>
        /// Invoked with nServerIndex, from the base panel, when the click box is clicked.
        /// </summary>
        public Action<int> EventSelectIndex;

        /// <summary>
        /// 组件的初始化方法，只会调用一次，在Awake之后，OnShow之前调用
        /// </summary>
        public override void Init()
        {
            base.Init();
            if (null != m_ltRoles)
            {
                for (int i = 0, count = m_ltRoles.Count; i < count; ++i)
                {
                    if (null == m_ltRoles[i])
                    {
                        continue;
                    }

                    // UiLogic is assigned before each slot's Init so the slot already holds it
                    // while initialising.
                    m_ltRoles[i].UiLogic = UiLogic;
                    m_ltRoles[i].Init();
                }
            }

            // Unlike the role list, the click box is not null-checked, so it must be assigned on
            // the prefab.
            m_ClickBox.AddClickEvent(OnClickBox);
        }

        /// <summary>
        /// 面板的释放方法，注意和OnHide与OnDestroy的区别
        /// </summary>
        public override void Release()
        {
            // Cleared first so a released row keeps no reference to its listener.
            EventSelectIndex = null;
            if (null != m_ltRoles)
            {
                for (int i = 0, count = m_ltRoles.Count; i < count; ++i)
                {
                    if (null == m_ltRoles[i])
                    {
                        continue;
                    }

                    m_ltRoles[i].Release();
                }
            }

            base.Release();
        }

        public void SetInfo(CServerInfo aServerInfo, int nMaskDepth)
        {
            SetInfo(aServerInfo);
            if (null != m_ltRoles)
            {
                for (int i = 0, count = m_ltRoles.Count; i < count; ++i)
                {
                    if (null == m_ltRoles[i])
                    {
                        continue;
                    }

                    // Slots past the end of the role list get null: with three slots and one role,
                    // slots 1 and 2 receive null, so SetUpRoleInfoPanel must accept an empty role.
                    CServerRoleInfo aServerRoleInfo = null;
                    if (null != aServerInfo.ltRolsInfos && aServerInfo.ltRolsInfos.Count > i)
                    {
                        aServerRoleInfo = aServerInfo.ltRolsInfos[i];
                    }
                    // The same nMaskDepth goes to every slot.
                    m_ltRoles[i].SetUpRoleInfoPanel(aServerRoleInfo, nMaskDepth);
                }
            }
        }

        private void OnClickBox(GameObject go)
        {
            if (null != EventSelectIndex)
            {
                EventSelectIndex(nServerIndex);
            }
        }
    }
}
