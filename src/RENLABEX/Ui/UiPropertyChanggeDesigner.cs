/*
 * Builds one row per entry of the logic's old and new property collections, pairing entries by
 * position, and lays the rows out in a table whose reposition callback sizes the background,
 * starts the row animations and refreshes dependent anchors. The animations run in three stages
 * over the rows and share the nIndex field as a cursor. Each stage handles row 0 at once, advances
 * one row per timer callback, and on the last row resets the cursor and starts the next stage.
 * Separately, ShowFinished starts a one-shot timer that closes the window after m_aFinishTime
 * seconds, whether or not any rows were built.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 属性变化
    /// </summary>
    public class UiPropertyChanggeDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("属性变化界面的bg")]
        private RenlabexUISprite m_uiSpritePropertyBg;
        [SerializeField]
        [Tooltip("属相列表table")]
        private UITable m_uiTablePropertyList;
        [SerializeField]
        [Tooltip("属性bg")]
        private RenlabexUISprite m_uiSpriteBgVslue;
        [SerializeField]
        [Tooltip("属性变化面板")]
        private Transform m_traPropertyChange;

        /// <summary>
        /// Extra pixels added to the measured table height when the background is resized.
        /// </summary>
        public int nPadding;

        /// <summary>
        /// Delay in seconds given to the timer that steps the first animation stage; the next two
        /// fields do the same for the arrow stage and the final stage.
        /// </summary>
        [SerializeField]
        [Tooltip("旧属性和名字")]
        public float m_aOldPropAndName = 0.2f;
        [SerializeField]
        [Tooltip("中间箭头")]
        private float m_aCenterArrow = 0.1f;
        [SerializeField]
        [Tooltip("新属性")]
        private float m_aNewProperty = 0.2f;
        /// <summary>
        /// Seconds from ShowFinished until the window closes itself.
        /// </summary>
        [SerializeField]
        [Tooltip("界面结束时间")]
        private float m_aFinishTime = 2f;
        [SerializeField]
        [Tooltip("需要刷新的锚点")]
        private List<UIRect> m_arrRefreshAnchor;

        /// <summary>
        /// Rows created by SetupProperty, in table order; the animation stages index into this list
        /// with nIndex.
        /// </summary>
        private List<UiPropertyChangeListPanel> m_ltPropertyChangeListPanel = new List<UiPropertyChangeListPanel>();

        /// <summary>
        /// Separate timer handles: finishTimer drives the auto-close and propertyTimer drives the
        /// animation stages.
        /// </summary>
        private TimeCallBack.Timer PropertyTimer = new TimeCallBack.Timer();
        private TimeCallBack.Timer finishTimer = new TimeCallBack.Timer();
        private TimeCallBack.Timer propertyTimer = new TimeCallBack.Timer();

        private UiPropertyChanggeLogic m_iUiLogic;

        /// <summary>
        /// Row cursor shared by the three animation stages; each stage leaves it at 0 when it
        /// reaches the last row.
        /// </summary>
        private int nIndex;
        /// <summary>
        /// Caches the typed logic and hides the change panel until ShowFinished decides whether to
        /// show it. It also hooks SetPos to the table's reposition event, so layout work waits
        /// until the table has arranged the rows; Release removes this hook.
        /// </summary>
        public override void Init()
        {
            if (UiLogic != null) {
                m_iUiLogic = (UiPropertyChanggeLogic)UiLogic;
            }
            if (m_traPropertyChange != null) {
                m_traPropertyChange.gameObject.SetActive(false);
            }
            if (m_uiTablePropertyList != null) {
                m_uiTablePropertyList.onReposition += SetPos;
            }
            TimeCallBack.StopAllSelf(PropertyTimer);
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // When only the GS value is shown, the change panel stays hidden and no rows are
            // built, but the close timer below still runs.
            if (m_iUiLogic.IsOnlyGsValue) {
                if (m_traPropertyChange != null) {
                    m_traPropertyChange.gameObject.SetActive(false);
                }
            } else {
                if (m_traPropertyChange != null) {
                    m_traPropertyChange.gameObject.SetActive(true);
                }
                SetupProperty();
            }
            TimeCallBack.StopAllSelf(PropertyTimer);
            // One-shot timer; ClosePorpertyPanel fires after m_aFinishTime seconds.
            TimeCallBack.BeginForNormalCallBack(finishTimer, m_aFinishTime, ClosePorpertyPanel, TimeCallBack.E_Style.E_Style_Once);
        }

        private void ClosePorpertyPanel(object iTarget)
        {
            // Clears the finish timer first, then asks the logic to close the window.
            TimeCallBack.StopAllSelf(finishTimer);
            if (m_iUiLogic != null) {
                m_iUiLogic.Close();
            }
        }

        /// <summary>
        /// setup
        /// </summary>
        private void SetupProperty()
        {
            // Runs only when the table exists and both collections have elements; the old rows are
            // cleared first. The value for row i comes from element i of both collections, so they
            // must list the same properties in the same order, and the new collection must hold at
            // least as many elements as the old one.
            if (m_uiTablePropertyList != null) {
                // Local counter that shadows the nIndex field and numbers only the rows actually
                // created. For example, keys A (no table data), B and C give B index 0 and C index
                // 1.
                int nIndex = 0;
                if (m_iUiLogic.oldPropertyDic != null && m_iUiLogic.oldPropertyDic.AllElement.Count > 0 && m_iUiLogic.newPropertyDic.AllElement.Count > 0) {
                    RemovePropertyList();
                    for (int i = 0; i < m_iUiLogic.oldPropertyDic.AllElement.Count; i++) {
                        UiPropertyChangeListPanel panel = null;
                        if (m_ltPropertyChangeListPanel == null) {
                            m_ltPropertyChangeListPanel = new List<UiPropertyChangeListPanel>();
                        }
                        int nPropertyID = m_iUiLogic.oldPropertyDic.AllElement[i].key;
                        //从静态表 去除属性名字
                        PropertyData iPropertyData = AData<PropertyData>.Dict[nPropertyID];
                        // A key with no property data, a failed prefab load or a missing row
                        // component produces no row and uses up no index.
                        if (iPropertyData != null) {
                            GameObject panelGo = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_MainWindow_PropertyChangeWindow/PropertyChangeWindow_propertylistModel.prefab", m_uiTablePropertyList.transform);
                            if (panelGo != null) {
                                panel = panelGo.GetComponent<UiPropertyChangeListPanel>();
                                if (panel != null) {
                                    panel.UiLogic = UiLogic;
                                    panel.Init();
                                    // Both values are cast to int, which drops any fraction.
                                    panel.Setup(iPropertyData, (int)m_iUiLogic.oldPropertyDic.AllElement[i].value, (int)m_iUiLogic.newPropertyDic.AllElement[i].value, nIndex);
                                    m_ltPropertyChangeListPanel.Add(panel);
                                    nIndex++;
                                }
                            }
                        }
                    }
                    // NGUI reports the finished layout through onReposition, which runs SetPos.
                    m_uiTablePropertyList.Reposition();
                }
            }
        }
        /// <summary>
        /// 设置table在reposition完成之后执行
        /// </summary>
        private void SetPos()
        {
            // The background is sized from the laid-out table before the animations start, and
            // anchors are refreshed last so they follow the new background height.
            AnchorBg();
            SetAnim();
            RefreshAnchor();
        }
        /// <summary>
        /// 刷新锚点
        /// </summary>
        private void RefreshAnchor()
        {
            // Re-resolves the anchors of each listed rect and skips null entries.
            if (m_arrRefreshAnchor != null) {
                for (int i = 0; i < m_arrRefreshAnchor.Count; i++) {
                    if (m_arrRefreshAnchor[i] != null) {
                        m_arrRefreshAnchor[i].ResetAnchors();
                    }
                }
            }
        }

        /// <summary>
        /// set bg size
        /// </summary>
        private void AnchorBg()
        {
            // Leaves the height unchanged when there are no rows. Example: table bounds 312.7 high
            // with nPadding 20 give a height of 312 + 20 = 332.
            if (m_uiTablePropertyList != null && m_uiSpritePropertyBg != null && m_ltPropertyChangeListPanel != null && m_ltPropertyChangeListPanel.Count > 0) {
                var size = NGUIMath.CalculateRelativeWidgetBounds(m_uiTablePropertyList.transform).size;
                m_uiSpritePropertyBg.height = (int)size.y + nPadding;
            }
        }
        /// <summary>
        /// 设置显示
        /// </summary>
        private void SetAnim()
        {
            if (m_ltPropertyChangeListPanel == null) {
                return;
            }
            //老属性和名字
            if (m_ltPropertyChangeListPanel != null && m_ltPropertyChangeListPanel.Count > 0) {
                // Runs stage one on row 0 immediately; the timer then steps the next row after
                // m_aOldPropAndName seconds.
                nIndex = 0;
                SetPropertyAnim(null);
                TimeCallBack.StopAllSelf(propertyTimer);
                TimeCallBack.BeginForNormalCallBack(propertyTimer, m_aOldPropAndName, SetPropertyAnim, TimeCallBack.E_Style.E_Style_Once);
            }
        }
        /// <summary>
        /// 设置老属性和名字动画
        /// </summary>
        /// <param name="iTarget"></param>
        private void SetPropertyAnim(object iTarget)
        {
            // Stage one: plays the current row's old-value and name animation, then moves to the
            // next row or, on the last row, starts the arrow stage. With a single row, row 0 is
            // also the last row, so this one call runs all three stages at once.
            if (m_ltPropertyChangeListPanel == null) {
                return;
            }
            if (m_ltPropertyChangeListPanel != null && m_ltPropertyChangeListPanel.Count > nIndex && m_ltPropertyChangeListPanel[nIndex] != null) {
                m_ltPropertyChangeListPanel[nIndex].SetCurPropertyAnim();
            }
            if (nIndex < m_ltPropertyChangeListPanel.Count - 1) {
                nIndex++;
            } else {
                // Replaces this stage's timer with the arrow-stage timer and runs the arrow stage
                // for row 0 straight away.
                TimeCallBack.StopAllSelf(propertyTimer);
                TimeCallBack.BeginForNormalCallBack(propertyTimer, m_aCenterArrow, SetArrowAnim, TimeCallBack.E_Style.E_Style_Once);
                nIndex = 0;
                SetArrowAnim(null);//执行箭头的显示
            }
        }

        /// <summary>
        /// 设置箭头动画
        /// </summary>
        /// <param name="iTarget"></param>
        private void SetArrowAnim(object iTarget)
        {
            // Stage two: animates the arrow and the value change of the current row together. On
            // the last row it hands over to the final stage, in the same way stage one hands over
            // to this stage.
            if (m_ltPropertyChangeListPanel == null) {
                return;
            }
            if (m_ltPropertyChangeListPanel != null && m_ltPropertyChangeListPanel.Count > nIndex && m_ltPropertyChangeListPanel[nIndex] != null) {
                m_ltPropertyChangeListPanel[nIndex].SetArrowAnim();
                m_ltPropertyChangeListPanel[nIndex].SetChangePropertyAnim();//箭头动画出来就开始显示新属性的变化
            }
            if (nIndex < m_ltPropertyChangeListPanel.Count - 1) {
                nIndex++;
            } else {
                TimeCallBack.StopAllSelf(propertyTimer);
                TimeCallBack.BeginForNormalCallBack(propertyTimer, m_aNewProperty, SetNewPropertyAnim, TimeCallBack.E_Style.E_Style_Once);
                nIndex = 0;
                SetNewPropertyAnim(null);
            }
        }
        /// <summary>
        /// 设置新属性动画
        /// </summary>
        /// <param name="iTarget"></param>
        private void SetNewPropertyAnim(object iTarget)
        {
            // Final stage: calls SetOldPropertyAnim on each row in turn. After the last row the
            // timer is stopped and the cursor reset, which ends the chain.
            if (m_ltPropertyChangeListPanel == null) {
                return;
            }
            if (m_ltPropertyChangeListPanel != null && m_ltPropertyChangeListPanel.Count > nIndex && m_ltPropertyChangeListPanel[nIndex] != null) {
                m_ltPropertyChangeListPanel[nIndex].SetOldPropertyAnim();
            }
            if (nIndex < m_ltPropertyChangeListPanel.Count - 1) {
                nIndex++;
            } else {
                TimeCallBack.StopAllSelf(propertyTimer);
                nIndex = 0;
            }
        }
        /// <summary>
        /// 先从global.gui中移除
        /// </summary>
        private void RemovePropertyList()
        {
            // Passes the existing rows and the logic to ToolsForUI.ClearPanelList, and does
            // nothing when the list is empty.
            if (m_ltPropertyChangeListPanel == null) {
                return;
            }
            if (m_ltPropertyChangeListPanel != null && m_ltPropertyChangeListPanel.Count > 0) {
                ToolsForUI.ClearPanelList(ref m_ltPropertyChangeListPanel, m_iUiLogic);
            }
        }

        /// <summary>
        /// Clears the rows, stops the animation and close timers, and unhooks SetPos so a later
        /// table reposition does not call into this designer.
        /// </summary>
        public override void Release()
        {
            RemovePropertyList();
            TimeCallBack.StopAllSelf(propertyTimer);
            TimeCallBack.StopAllSelf(finishTimer);
            if (m_uiTablePropertyList != null) {
                m_uiTablePropertyList.onReposition -= SetPos;
            }
            nIndex = 0;
            m_iUiLogic = null;
            base.Release();
        }
    }
}
