/*
 * Shows a wing's total power and one property row for each entry in UiWingPropsLogic.Props, and
 * closes through the logic's Close. Init caches the logic, ShowFinished builds the rows from a
 * prefab under the table, and Release tears them down.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX
{
    namespace Ui
    {
        /// <summary>
        /// 装扮属性显示页面
        /// </summary>
        public class UiWingPropsDesigner : NGUIDesignerBase
        {
            /// <summary>
            /// 属性列表
            /// </summary>
            [SerializeField, Tooltip("属性列表")] private UITable m_tablePropertys;

            /// <summary>
            /// 总战力
            /// </summary>
            [SerializeField, Tooltip("总战力")] private UILabel m_labelGS;

            /// <summary>
            /// 关闭按钮
            /// </summary>
            [SerializeField, Header("关闭按钮")] private GameObject m_objClose;

            /// <summary>
            /// 属性展示
            /// </summary>
            private List<UiPropPanel> m_ltPropertys;

            /// <summary>
            /// 界面逻辑
            /// </summary>
            private UiWingPropsLogic m_iLogic;

            public override void Init()
            {
                base.Init();
                // Cached once. ShowFinished and OnSetupProp read Gs and Props through it, so Init
                // must run first.
                m_iLogic = (UiLogic as UiWingPropsLogic);
                AddClickEvent(m_objClose, OnClockClose);
            }

            private void OnClockClose(GameObject go)
            {
                UiLogic.Close();
            }

            public override void Release()
            {
                // As the list is cleared, each row is released through OnRemoveOneProp.
                ToolsForUI.ClearPanelList(ref m_ltPropertys, UiLogic, OnRemoveOneProp);
                base.Release();
            }

            public override void ShowFinished()
            {
                base.ShowFinished();
                if(m_labelGS)
                {
                    m_labelGS.text = m_iLogic.Gs.ToString();
                }
                if (m_tablePropertys != null)
                {
                    // Creates Props.Count rows, and OnSetupProp receives each row with its index
                    // into Props. With zero props no row is created, and the table is still
                    // repositioned.
                    ToolsForUI.AddPanelList(ref m_ltPropertys, UiLogic, m_iLogic.Props.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiAttributeTipsWindow_AttributeModel.prefab", m_tablePropertys.transform, OnSetupProp);
                    // Lays the newly added rows out in the table.
                    m_tablePropertys.Reposition();
                }
            }

            /// <summary>
            /// 去除一个属性展示条目
            /// </summary>
            /// <param name="aPanel"></param>
            /// <param name="nIndex"></param>
            private void OnRemoveOneProp(UiPropPanel aPanel, int nIndex)
            {
                aPanel.Release();
            }

            /// <summary>
            /// 设置属性展示条目
            /// </summary>
            /// <param name="aPanel"></param>
            /// <param name="nIndex"></param>
            private void OnSetupProp(UiPropPanel aPanel, int nIndex)
            {
                // The row gets the owning logic before Init, and Setup comes last with the
                // matching property.
                aPanel.UiLogic = UiLogic;
                aPanel.Init();
                aPanel.Setup(m_iLogic.Props[nIndex], CGameMaster.Instance.MoudlePlay);
            }
        }
    }
}
