/*
 * Lists head-frame items by type and shows a detail pane with equip controls for the selected one.
 * SetUi does three things. It keeps only the configured type names that have at least one matching
 * item in the logic's list. It builds one toggle panel per kept type. It then selects type -1, the
 * "current owned" view. RefreshSelectType fetches the selected type's items and selects the first
 * one. It then resizes the recycled list, which calls SetUpObj for each cell, and redraws the
 * details. Type and item panels report clicks back into OnClickTypePanel and OnClickItemPanel,
 * which update m_nCurSelectType and m_nCurSelectInfo and re-apply toggle states. Init must run
 * before SetUi, because every data read goes through the logic it captures.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace RENLABEX.Ui
{
    public class UiTitleHeadFramePartPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("类型scrollView")]
        UIScrollView m_uiScrollViewType = null;
        [SerializeField, Tooltip("类型table")]
        UITable m_uiTableType = null;
        [SerializeField, Tooltip("总战力")]
        UILabel m_uiLabelTitlePower = null;
        [SerializeField, Tooltip("ListControl ")]
        RENLABEXListControl m_uiListControl = null;
        [SerializeField, Tooltip("当前拥有Toggle")]
        UIToggle m_traCurExist = null;
        [SerializeField, Tooltip("当前拥有红点")]
        GameObject m_aCurExistRedPoint = null;
        [SerializeField, Tooltip("属性按钮")]
        GameObject m_objProperty = null;
        [SerializeField, Tooltip("当前拥有为空显示")]
        GameObject m_objCurTitleTips = null;

        [Header("右侧详情面板")]
        [SerializeField, Tooltip("详情Root")]
        GameObject m_uiDetailRoot = null;
        [SerializeField, Tooltip("名称")]
        UILabel m_uiLabelTitleName = null;
        [SerializeField, Tooltip("头像框sprite")]
        RenlabexUISprite m_uiSpriteShow = null;
        [SerializeField, Tooltip("头像sprite")]
        RenlabexUISprite m_uiSpriteHead = null;
        [SerializeField, Tooltip("加成属性table")]
        UITable m_uiTableAddProperty = null;
        [SerializeField, Tooltip("没有属性时显示文字")]
        UILabel m_uiLabelNoProp = null;
        [SerializeField, Tooltip("未获得提示")]
        UILabel m_uiLabelNotHave = null;
        [SerializeField, Tooltip("获取条件")]
        UILabel m_uiLabelTitleGetTerm = null;
        [SerializeField, Tooltip("时效")]
        UILabel m_uiLabelTime = null;
        [SerializeField, Tooltip("穿戴按钮")]
        GameObject m_uiBtnUse = null;
        [SerializeField, Tooltip("卸下按钮")]
        GameObject m_uiBtnRelease = null;

        /// <summary>
        /// Set in Init by casting UiLogic. Item lists, role info, properties and equip messages are
        /// all reached through it. Release clears it.
        /// </summary>
        UiTitleMainLogic m_iUiLogic = null;
        //数据
        List<TitleName> m_ltTypeDisplay = new List<TitleName>();
        /// <summary>
        /// One panel per entry of m_ltTypeDisplay, in the same order. The setup lambda in SetUi
        /// uses the panel index to read m_ltTypeDisplay.
        /// </summary>
        List<UiTitleChatPopTypePanel> m_ltTypes = null;
        List<UiNewTittlePropItemPanel> m_ltPropItemPanel = null;

        /// <summary>
        /// -1 stands for the "current owned" view; any other value is a TitleName.nType passed in
        /// by a type panel. SetUi and Release both reset it to -1.
        /// </summary>
        int m_nCurSelectType = -1;
        /// <summary>
        /// SetUpObj indexes this list by cell index, so the list control's cell count must come
        /// from it, as RefreshSelectType does.
        /// </summary>
        List<CHeadFrameItemInfo> m_ltCurTypeItemInfos = null;
        /// <summary>
        /// Stays null when the selected type has no items, and then the whole detail root is
        /// hidden.
        /// </summary>
        CHeadFrameItemInfo m_nCurSelectInfo = null;

        /// <summary>
        /// A single reusable timer handle. RefreshDetailUi and Release stop it before anything
        /// else, so no more than one repeating countdown runs.
        /// </summary>
        TimeCallBack.Timer m_uiLastTimer = new TimeCallBack.Timer();

        public override void Init()
        {
            base.Init();
            m_iUiLogic = UiLogic as UiTitleMainLogic;
            // Removing the handler before adding it keeps exactly one subscription if Init runs
            // again.
            m_iUiLogic.EventRefreshHeadFrameItem -= OnRefreshHeadFrameItem;
            m_iUiLogic.EventRefreshHeadFrameItem += OnRefreshHeadFrameItem;

            if (m_uiListControl != null)
            {
                // The list control calls SetUpObj whenever it needs a cell for an index.
                m_uiListControl.EventSetupObj = SetUpObj;
            }

            ToolsForUI.AddClickEvent(m_traCurExist, OnClickCurToggle);
            ToolsForUI.AddClickEvent(m_objProperty, OnClickPropBtn);
            ToolsForUI.AddClickEvent(m_uiBtnUse, OnClickBtnUse);
            ToolsForUI.AddClickEvent(m_uiBtnRelease, OnClickBtnRelease);
        }

        public override void Release()
        {
            m_iUiLogic.EventRefreshHeadFrameItem -= OnRefreshHeadFrameItem;
            TimeCallBack.StopAllSelf(m_uiLastTimer);

            //数据清理
            m_ltTypeDisplay.Clear();
            m_nCurSelectInfo = null;
            m_nCurSelectType = -1;
            m_ltCurTypeItemInfos = null;
            ToolsForUI.ClearPanelList(ref m_ltTypes, UiLogic);
            ToolsForUI.ClearPanelList(ref m_ltPropItemPanel, UiLogic);

            if (m_uiListControl != null)
            {
                // The cell factory is unhooked before the list is released, so no callback can
                // reach this panel afterwards.
                m_uiListControl.EventSetupObj = null;
                m_uiListControl.Release(UiLogic);
            }

            m_iUiLogic = null;
            // The base release runs last, after this panel's own event, timer and lists have been
            // dropped.
            base.Release();
        }

        public void SetUi()
        {
            m_nCurSelectType = -1;
            TitleName[] m_arrTypes = GameConfigData.Get().arrTitleTypeName;

            // B 过滤一下
            m_ltTypeDisplay.Clear();
            // A type is kept only when some item has non-null TempData with the same nType. For
            // example, configured types 1, 2 and 3 with items only of types 1 and 3 give two
            // toggles.
            for (int i = 0; i < m_arrTypes.Length; i++)
            {
                if (null != m_iUiLogic.LtHeadFrameItemInfos.Find((p => p.TempData != null && p.TempData.nType == m_arrTypes[i].nType)))
                {
                    m_ltTypeDisplay.Add(m_arrTypes[i]);
                }
            }

            if (m_uiTableType != null)
            {
                // The nIndex passed here matches m_ltTypeDisplay, and each panel's click is routed
                // to OnClickTypePanel.
                NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiTitleChatPopTypePanel> uiFuncNode = (aPanel, nIndex) =>
                {
                    aPanel.UiLogic = UiLogic;
                    aPanel.Init();
                    aPanel.EventOnClick = OnClickTypePanel;
                    aPanel.Setup(m_ltTypeDisplay[nIndex]);
                };
                // Builds m_ltTypeDisplay.Count panels under the table. The table then lays them
                // out, and the scroll view goes back to its start position.
                ToolsForUI.AddPanelList(ref m_ltTypes, UiLogic, m_ltTypeDisplay.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/Designation_toggleModel6.prefab", m_uiTableType.transform, uiFuncNode);
                m_uiTableType.Reposition();

                if (m_uiScrollViewType != null)
                {
                    m_uiScrollViewType.ResetPosition();
                }
            }

            // Toggle states are applied for the -1 view before that view's list and details are
            // loaded.
            RefreshSelectToggles();
            RefreshSelectType();

            // 左上方当前拥有红点
            CTools.SetActive(m_aCurExistRedPoint, m_iUiLogic.MoudlePlay.RoleInfo.IsHaveHeadFrameRedPoint());

            // 战力总数
            if (m_uiLabelTitlePower != null)
            {
                // The power total is computed from the logic's head-frame properties, weighted by
                // the role's career type, and shown as a plain float string.
                float fPower = CTools.GetGsValueByProperty(m_iUiLogic.GetHeadFrameProperties(), m_iUiLogic.MoudlePlay.RoleInfo.CareerType);
                m_uiLabelTitlePower.text = fPower.ToString();
            }
        }

        void RefreshSelectType()
        {
            // The type id, including -1, is passed unchanged, so the contents of the current view
            // are decided by GetFrameItemInfosByType. A null or empty result leaves nothing
            // selected.
            m_ltCurTypeItemInfos = m_iUiLogic.GetFrameItemInfosByType(m_nCurSelectType);
            m_nCurSelectInfo = (m_ltCurTypeItemInfos != null && m_ltCurTypeItemInfos.Count > 0) ? m_ltCurTypeItemInfos[0] : null;

            // A null list counts as zero cells. That shows the empty tip, and RefreshDetailUi
            // hides the detail root.
            int nCount = m_ltCurTypeItemInfos == null ? 0 : m_ltCurTypeItemInfos.Count;
            if (m_uiListControl != null)
            {
                m_uiListControl.RefreshCellCount(nCount, true, true);
            }

            CTools.SetActive(m_objCurTitleTips, nCount == 0);

            RefreshDetailUi();
        }

        void RefreshSelectToggles()
        {
            if (m_ltTypes != null)
            {
                for (int i = 0; i < m_ltTypes.Count; i++)
                {
                    // Only the panel whose TypeId equals the selection is turned on. In the -1
                    // view, the "current owned" toggle below is turned on instead.
                    m_ltTypes[i].SetToggleSelect(m_ltTypes[i].TypeId == m_nCurSelectType);
                }
            }

            if (m_traCurExist != null)
            {
                m_traCurExist.Set(m_nCurSelectType == -1);
            }
        }

        void RefreshDetailUi()
        {
            // With no selection, the detail root is hidden and the rest of the method is skipped.
            CTools.SetActive(m_uiDetailRoot, m_nCurSelectInfo != null);
            if (m_nCurSelectInfo != null)
            {
                if (m_uiSpriteHead != null && m_iUiLogic.MoudlePlay.RoleInfo != null)
                {
                    // The frame is previewed around the player's own head icon, chosen by the
                    // role's sex.
                    SetIcon(m_uiSpriteHead, m_iUiLogic.MoudlePlay.RoleInfo.RoleBaseData.GetHeadIconBySex(m_iUiLogic.MoudlePlay.RoleInfo.Sex));
                }
                if (m_uiLabelTitleName != null)
                {
                    m_uiLabelTitleName.text = CTools.GetTextByStrID(m_nCurSelectInfo.TempData.nNameId);
                }
                SetIcon(m_uiSpriteShow, m_nCurSelectInfo.TempData.headframe_resource);
                // One property row is built per IdAndIntValue in lt_addProperty, and each row
                // receives that entry's id and value.
                if (m_uiTableAddProperty != null && m_nCurSelectInfo.TempData.lt_addProperty != null)
                {
                    NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiNewTittlePropItemPanel> uiFuncNode = (aPanel, nIndex) =>
                    {
                        aPanel.UiLogic = UiLogic;
                        aPanel.Init();
                        IdAndIntValue idAndValue = m_nCurSelectInfo.TempData.lt_addProperty[nIndex];
                        aPanel.SetUpInfo(idAndValue.nID, idAndValue.nValue);
                    };
                    ToolsForUI.AddPanelList(ref m_ltPropItemPanel, UiLogic, m_nCurSelectInfo.TempData.lt_addProperty.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/DesignationWindow_PropModel.prefab", m_uiTableAddProperty.transform, uiFuncNode);
                    m_uiTableAddProperty.Reposition();
                }
                else
                {
                    ToolsForUI.ClearPanelList(ref m_ltPropItemPanel, UiLogic);
                }
                // The no-property text shows when the list is null or empty; a null list clears
                // the old rows.
                CommonDesigner.SetObjectVisable(m_uiLabelNoProp, m_nCurSelectInfo.TempData.lt_addProperty == null || m_nCurSelectInfo.TempData.lt_addProperty.Count == 0);
                // nLastTime drives the ownership state. 0 shows the not-owned label and hides the
                // use button. -1 and positive values count as owned, and RefreshTime treats them
                // differently.
                if (m_uiLabelNotHave != null)
                {
                    ToolsForUI.FastSetActive(m_uiLabelNotHave, (m_nCurSelectInfo.nLastTime == 0));
                    if ((m_nCurSelectInfo.nLastTime == 0))
                    {
                        m_uiLabelNotHave.text = CTools.GetTextByStrID(90092305);
                    }
                }
                if (m_uiLabelTitleGetTerm != null)
                {
                    m_uiLabelTitleGetTerm.text = CTools.GetTextByStrID(m_nCurSelectInfo.TempData.nConditionTxtId);
                }
                if (m_uiLabelTime != null)
                {
                    // The label is filled once right away; the repeating timer only takes over the
                    // updates.
                    RefreshTime(null);

                    TimeCallBack.StopAllSelf(m_uiLastTimer);
                    // Remaining seconds are nLastTime minus server time. For example, 1000 - 940 =
                    // 60, so the timer starts. For nLastTime 0 or -1 with a non-negative server
                    // time, the result is not positive, so no timer starts.
                    int nDeltaTime = m_nCurSelectInfo.nLastTime - (int)CGameMaster.Instance.CurServerTime;
                    if (nDeltaTime > 0)
                    {
                        TimeCallBack.BeginForNormalCallBack(m_uiLastTimer, 1.0f, RefreshTime, TimeCallBack.E_Style.E_Style_Repeat);
                    }
                }

                // Use appears for an owned frame that is not the role's equipped frame. Release
                // appears only for the equipped frame, so the two never show together.
                CTools.SetActive(m_uiBtnUse, m_nCurSelectInfo.nLastTime != 0 && !(m_nCurSelectInfo.nDataId == m_iUiLogic.MoudlePlay.RoleInfo.nHeadFrameId));
                CTools.SetActive(m_uiBtnRelease, m_nCurSelectInfo.nDataId == m_iUiLogic.MoudlePlay.RoleInfo.nHeadFrameId);
            }
        }

        /// <summary>
        /// 刷新时间
        /// </summary>
        void RefreshTime(object iTarget)
        {
            if (m_uiLabelTime != null)
            {
                // There are three cases. -1 has a fixed text. 0 picks between two texts by
                // IsLimitTime. Any other value shows a countdown.
                if (m_nCurSelectInfo.nLastTime == -1)
                {
                    m_uiLabelTime.text = CTools.GetTextByStrID(90095900);
                }
                else if (m_nCurSelectInfo.nLastTime == 0)
                {
                    m_uiLabelTime.text = CTools.GetTextByStrID(m_nCurSelectInfo.TempData.IsLimitTime ? 90095899 : 90095900);
                }
                else
                {
                    int nSec = m_nCurSelectInfo.nLastTime - (int)CGameMaster.Instance.CurServerTime;

                    // Once the end time passes, the value is clamped to zero and the timer stops,
                    // so the label stays at zero. For example, 1000 - 1003 = -3 becomes 0.
                    if (nSec < 0)
                    {
                        nSec = 0;
                        TimeCallBack.StopAllSelf(m_uiLastTimer);
                    }
                    // The seconds are formatted by Get00_00TimeFormatBySeconds and inserted into
                    // the countdown text.
                    m_uiLabelTime.text = CTools.GetTextByStrID(90201143, CTools.Get00_00TimeFormatBySeconds(nSec));
                }
            }
        }

        void OnRefreshHeadFrameItem()
        {
            if (m_uiListControl != null)
            {
                // Existing cells are redrawn with the current data, but m_ltCurTypeItemInfos is
                // not fetched again. The detail pane is then rebuilt from the same selected item.
                m_uiListControl.Refresh(false);
            }

            RefreshDetailUi();
        }

        void OnClickTypePanel(int nTypeId)
        {
            // Clicking the type that is already selected does not rebuild the list, but the toggle
            // states are re-applied in either case.
            if (m_nCurSelectType != nTypeId)
            {
                m_nCurSelectType = nTypeId;
                //切换列表
                RefreshSelectType();
            }
            RefreshSelectToggles();
        }

        /// <summary>
        /// 点击条目
        /// </summary>
        void OnClickItemPanel(UiTitleHeadFrameItemPanel aPanel)
        {
            // Only a different item replaces the selection. Whenever cells exist,
            // RefreshSelectType has already selected the first item, so a selection is normally
            // present here.
            if (m_nCurSelectInfo != null && (m_nCurSelectInfo.nDataId != aPanel.DataInfo.nDataId))
            {
                m_nCurSelectInfo = aPanel.DataInfo;
                RefreshDetailUi();
            }

            if (m_uiListControl != null)
            {
                // Walks the visible cells. Only the one whose nDataId matches the selection is
                // turned on; all others are turned off.
                for (int i = 0; i < m_uiListControl.LtUsed.Count; i++)
                {
                    UiTitleHeadFrameItemPanel aUsedPanel = m_uiListControl.LtUsed[i].GetComponent<UiTitleHeadFrameItemPanel>();
                    if (aUsedPanel != null)
                    {
                        aUsedPanel.SetToggleSelect(m_nCurSelectInfo != null && (aUsedPanel.DataInfo.nDataId == m_nCurSelectInfo.nDataId));
                    }
                }
            }
        }

        /// <summary>
        /// ListControl
        /// </summary>
        GameObject SetUpObj(int nIndex)
        {
            GameObject objNewPanel = null;
            // A pooled cell from CellQueue is reused before a new prefab instance is loaded.
            if (m_uiListControl.CellQueue.Count > 0)
            {
                objNewPanel = m_uiListControl.CellQueue.Dequeue();
            }
            else
            {
                objNewPanel = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/DesignationWindow_HeadFrameModel.prefab", m_uiListControl.transform);
            }

            if (objNewPanel == null)
            {
                return null;
            }

            UiTitleHeadFrameItemPanel aPanel = objNewPanel.GetComponent<UiTitleHeadFrameItemPanel>();

            // A loaded object without the item panel component is removed, and null is returned
            // for that cell.
            if (aPanel == null)
            {
                UiLogic.RemovePanel(objNewPanel);
                return null;
            }

            aPanel.UiLogic = UiLogic;
            aPanel.Init();
            aPanel.EventOnClick = OnClickItemPanel;
            // The cell is bound to the item at its index and starts as selected only if that item
            // is the current selection.
            aPanel.Setup(m_ltCurTypeItemInfos[nIndex]);
            aPanel.SetToggleSelect(m_nCurSelectInfo != null && (m_ltCurTypeItemInfos[nIndex].nDataId == m_nCurSelectInfo.nDataId));

            return objNewPanel;
        }

        void OnClickCurToggle(GameObject go)
        {
            // The "current owned" toggle simply selects type -1.
            OnClickTypePanel(-1);
        }
        void OnClickPropBtn(GameObject go)
        {
            m_iUiLogic.OpenTitleTips(E_TitlePanelType.HeadFrame);
        }
        void OnClickBtnUse(GameObject go)
        {
            if (m_nCurSelectInfo != null)
            {
                // The same equip message is sent with true to wear the selected frame and with
                // false to take it off.
                m_iUiLogic.SendCHeadFrameEquipMsg2722(true, m_nCurSelectInfo.nDataId);
            }
        }
        void OnClickBtnRelease(GameObject go)
        {
            if (m_nCurSelectInfo != null)
            {
                m_iUiLogic.SendCHeadFrameEquipMsg2722(false, m_nCurSelectInfo.nDataId);
            }
        }
    }

}
