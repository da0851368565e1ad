/*
 * Shows a tooltip listing title attributes, a power value, and a heading and description chosen by
 * how the window was opened. ShowFinished first builds one UiRoleAttrPanel row for each property
 * group held by UiTitleTipLogic. It then sets the heading and description text ids from OpenType.
 * Table layout is deferred by one frame through a shared timer, which is stopped before each new
 * request and again in Release.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiTitleTipDesigner : NGUIDesignerBase {

        [SerializeField]
        [Tooltip("标题Label")]
        private UILabel m_uiLabelTitle;

        [SerializeField]
        [Tooltip("描述Label")]
        private UILabel m_uiLabelDes;

        [SerializeField]
        [Tooltip("战力值")]
        private UILabel m_uiLabelGsValue;

        [SerializeField]
        [Tooltip("属性列表table")]
        private UITable m_uiTableTitleProp;

        [SerializeField]
        [Tooltip("属性列表scrollView")]
        private UIScrollView m_uiScrollViewTitleProp;

        private UiTitleTipLogic m_iUiLoigc;

        private List<UiRoleAttrPanel> m_ltRoleAttrPanel;

        /// <summary>
        /// A single timer is reused for the deferred table refresh. Stopping it before each restart
        /// keeps at most one refresh pending.
        /// </summary>
        private TimeCallBack.Timer m_uiTimer = new TimeCallBack.Timer();

        public override void Init()
        {
            // The cast happens only when UiLogic is set; SetTitle and RemoveTitleProp check the
            // field for null before using it.
            if (UiLogic != null)
                m_iUiLoigc = (UiTitleTipLogic)UiLogic;

            base.Init();
        }

        public override void ShowFinished()
        {
            SetTitle();
            base.ShowFinished();

            // Equip and Power each get their own heading and description ids; any other OpenType
            // uses the third pair.
            if(m_iUiLoigc.OpenType == E_TitlePanelType.Equip)
            {
                SetLabelText(m_uiLabelTitle, 90201139);
                SetLabelText(m_uiLabelDes, 90201140);
            }
            else if(m_iUiLoigc.OpenType == E_TitlePanelType.Power)
            {
                SetLabelText(m_uiLabelTitle, 90201137);
                SetLabelText(m_uiLabelDes, 90201138);
            }
            else
            {
                SetLabelText(m_uiLabelTitle, 90201135);
                SetLabelText(m_uiLabelDes, 90201136);
            }
            
        }


        /// <summary>
        /// 设置头衔属性
        /// </summary>
        private void SetTitle()
        {
            if(m_uiTableTitleProp != null && m_uiScrollViewTitleProp != null && 
               m_iUiLoigc != null && m_iUiLoigc.ltTitleProp != null)
            {
                //移除之前card属性
                RemoveTitleProp();
                // Rows are rebuilt from scratch on every call, after the previous rows are cleared
                // just above.
                m_ltRoleAttrPanel = new List<UiRoleAttrPanel>();
                UiRoleAttrPanel tempRoleAttrPanel = null;
                GameObject obj = null;
                for(int i = 0; i < m_iUiLoigc.ltTitleProp.Count; ++i)
                {
                    // Null property groups are skipped, so the row count can be lower than
                    // ltTitleProp.Count.
                    if(m_iUiLoigc.ltTitleProp[i] != null)
                    {
                        obj = m_iUiLoigc.AddPanelWithPathAndLoacalData(
                            "Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/DesignationPropertyWindow_Model1.prefab", m_uiTableTitleProp.transform);
                        if (obj != null)
                        {
                            tempRoleAttrPanel = obj.GetComponent<UiRoleAttrPanel>();
                            if (tempRoleAttrPanel != null)
                            {
                                tempRoleAttrPanel.UiLogic = UiLogic;
                                tempRoleAttrPanel.Init();
                                tempRoleAttrPanel.SetRoleTitleProp(m_iUiLoigc.ltTitleProp[i].EquipPropType, m_iUiLoigc.ltTitleProp[i].m_ltTitlePropInfo);
                                m_ltRoleAttrPanel.Add(tempRoleAttrPanel);
                            }
                            else
                            {
                                // A prefab without UiRoleAttrPanel is destroyed and the loop
                                // continues with the next group.
                                GameObject.Destroy(obj);
                            }
                        }
                    }
                }
                
                if (m_uiLabelGsValue != null)
                {
                    float gsValue = m_iUiLoigc.GetGsValue();
                    // A zero value blanks the label; otherwise the floored value is formatted, so
                    // 1234.7 shows as 1234.
                    if (gsValue != 0)
                    {
                        m_uiLabelGsValue.text = CTools.GetTextByStrID(90190190, Mathf.Floor(m_iUiLoigc.GetGsValue()));
                    }
                    else
                    {
                        m_uiLabelGsValue.text = string.Empty;
                    }
                    
                }

                TimeCallBack.StopAllSelf(m_uiTimer);
                // The table is laid out one frame after the rows are added above. Any refresh
                // still pending is stopped first.
                TimeCallBack.BeginForHowManyFramesAfterCallBack(m_uiTimer, 1, RefreshTable);

            }
        }

        /// <summary>
        /// 刷新属性表格
        /// </summary>
        /// <param name="iTarget"></param>
        private void RefreshTable(object iTarget)
        {
            // The timer is stopped on entry so each request runs the layout once.
            TimeCallBack.StopAllSelf(m_uiTimer);
            if(m_uiTableTitleProp != null && m_uiScrollViewTitleProp != null)
            {
                m_uiTableTitleProp.Reposition();
                m_uiScrollViewTitleProp.ResetPosition();
            }
        }

        /// <summary>
        /// 移除之前card属性
        /// </summary>
        private void RemoveTitleProp()
        {
            if(m_iUiLoigc != null && m_ltRoleAttrPanel != null)
            {
                ToolsForUI.ClearPanelList(ref m_ltRoleAttrPanel, m_iUiLoigc);
            }
        }

        public override void Release()
        {
            RemoveTitleProp();
            // Stopping the timer keeps RefreshTable from running after the rows are released.
            TimeCallBack.StopAllSelf(m_uiTimer);
            base.Release();
        }

    }

}
