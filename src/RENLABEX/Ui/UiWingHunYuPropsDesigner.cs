/*
 * Shows the total properties of one soul feather in three sections: from its parts, from
 * StrengthenData.fortified_attribute and from awakening. It also shows a combat power figure
 * computed from all three. SetData runs when showing finishes and reads m_iLogic.aSoulFeatherInfo,
 * while Release returns the pooled rows of every section. Each section is filled by
 * RefreshPanelList, and the root table is repositioned last.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiWingHunYuPropsDesigner : NGUIDesignerBase
    {
        [Tooltip("整体Table"), SerializeField] UITable m_iTableRoot;

        [Tooltip("神铸属性Table"), SerializeField] UITable m_iTableProperty;

        [Header("铸魂属性名"), SerializeField] GameObject m_objZhuHunName;

        [Header("铸魂属性Table"), SerializeField] UITable m_iTablePropertyZhuHun;

        [Header("觉醒属性名"), SerializeField] GameObject m_objAwakenName;

        [Header("觉醒属性Table"), SerializeField] UITable m_iTablePropertyAwaken;

        [Tooltip("总战力"), SerializeField] UILabel m_labelGS;

        [Header("关闭按钮"), SerializeField] GameObject m_objClose;

        UiWingHunYuPropsLogic m_iLogic = null;

        /// <summary>
        /// Pooled rows for the three sections, matching m_iTableProperty, m_iTablePropertyZhuHun
        /// and m_iTablePropertyAwaken in that order.
        /// </summary>
        List<UiPropPanel> m_ltPropertysSZ = null;
        List<UiPropPanel> m_ltPropertysZH = null;
        List<UiPropPanel> m_ltPropertysJX = null;

        public override void Init()
        {
            base.Init();

            m_iLogic = UiLogic as UiWingHunYuPropsLogic;

            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
        }

        public override void Release()
        {
            ToolsForUI.ClearPanelList(ref m_ltPropertysSZ, m_iLogic);
            ToolsForUI.ClearPanelList(ref m_ltPropertysZH, m_iLogic);
            ToolsForUI.ClearPanelList(ref m_ltPropertysJX, m_iLogic);

            m_iLogic = null;
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            SetData();
        }

        void SetData()
        {
            // All three lists are read before any drawing, so aSoulFeatherInfo must be set on the
            // logic before ShowFinished.
            var listPropsSZ = m_iLogic.aSoulFeatherInfo.GetPartsProperties();
            var listPropsZH = m_iLogic.aSoulFeatherInfo.StrengthenData.fortified_attribute;
            var listPropsJX = m_iLogic.aSoulFeatherInfo.GetAwakenProperties();

            //刷新属性面板
            RefreshPanelList(ref m_ltPropertysSZ, listPropsSZ, m_iTableProperty);
            RefreshPanelList(ref m_ltPropertysZH, listPropsZH, m_iTablePropertyZhuHun);
            RefreshPanelList(ref m_ltPropertysJX, listPropsJX, m_iTablePropertyAwaken);

            // Only the second and third sections have title objects, each shown only when its list
            // has entries.
            CommonDesigner.SetObjectVisable(m_objZhuHunName, listPropsZH!=null && listPropsZH.Count>0);
            CommonDesigner.SetObjectVisable(m_objAwakenName, listPropsJX != null && listPropsJX.Count > 0);

            //总战力
            if (m_labelGS != null)
            {
                // The lists of all three sections go into one dictionary keyed by property id,
                // which GetGsValueByProperty scores for the player's career; the result is cast to
                // int.
                Dictionary<int, float> dict = new Dictionary<int, float>();
                CTools.AddPropListToDic(listPropsSZ, dict);
                CTools.AddPropListToDic(listPropsZH, dict);
                CTools.AddPropListToDic(listPropsJX, dict);
                int gs = (int)CTools.GetGsValueByProperty(dict, CGameMaster.Instance.MoudlePlay.RoleInfo.CareerType);

                m_labelGS.text = gs.ToString();
            }

            if (m_iTableRoot!=null)
            {
                // Runs after the section tables have repositioned so the outer layout uses their
                // new sizes.
                m_iTableRoot.Reposition();
            }
        }

        void RefreshPanelList( ref List<UiPropPanel> propPanels,List<IdAndIntValue> props,UITable table)
        {
            // Without a table the section's rows are left untouched.
            if (table != null)
            {
                if (props != null && props.Count > 0)
                {
                    ToolsForUI.AddPanelList(ref propPanels,
                        UiLogic, 
                        props.Count,
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiAttributeTipsWindow_AttributeModel.prefab",
                        table.transform, 
                        (aPanel, nIndex) =>
                        {
                            // Rows take the props logic, the same object used to clear them.
                            aPanel.UiLogic = m_iLogic;
                            aPanel.Init();

                            aPanel.Setup(props[nIndex], CGameMaster.Instance.MoudlePlay);
                        });

                    table.Reposition();
                }
                else
                {
                    // A null or empty list clears the rows, so entries from an earlier SetData do
                    // not remain.
                    ToolsForUI.ClearPanelList(ref propPanels, m_iLogic);
                }
            }
        }

        private void OnClickClose(GameObject go)
        {
            base.UiLogic.Close();
        }
    }
}
