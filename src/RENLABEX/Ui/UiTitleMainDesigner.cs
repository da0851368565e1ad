/*
 * Runs a title screen with three sections: titles, head frames and chat pops. A list of toggles
 * switches between them, and each toggle's integer parameter is cast to E_TitlePanelType. Init
 * wires the click handlers and subscribes to three RoleInfo events, ShowFinished builds the
 * current section through RefreshPanelType, and Release unsubscribes and resets the section to the
 * titles part. In the titles section, one type panel is created for each configured title type
 * that has titles, and a pooled list control asks SetUpObj for each cell, built from
 * ltCurShowTitleDatas. The selected title is held in cCurrRoleTitleInfo and m_CurrTitleData, which
 * feed the detail panel and each cell's selected toggle.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;

using UnityEngine.UI;
namespace RENLABEX.Ui
{
    /// <summary>
    /// Expects its UiLogic to be a UiTitleMainLogic, because Init casts it without a type check.
    /// </summary>
    public class UiTitleMainDesigner : NGUIDesignerBase
    {

        [SerializeField]
        [Tooltip("称号类型scrollView")]
        UIScrollView m_uiScrollViewTitle;
        [SerializeField]
        [Tooltip("称号类型table")]
        UITable m_uiTableTitle;
        [SerializeField]
        [Tooltip("关闭按钮")]
        GameObject m_objClose;
        [SerializeField]
        [Tooltip("总战力")]
        UILabel m_uiLabelTitlePower;

        [SerializeField]
        [Tooltip("称号itemscrollView")]
        UIScrollView m_uiScrollViewTitleItem;
        [SerializeField]
        [Tooltip("称号itemtable")]
        RENLABEXListControl m_uiTableTitleItem;

        /// <summary>
        /// Selects the view that lists the role's owned titles. Init turns it off, and
        /// OnClickCurExistTitle turns it on whenever the owned list is non-null.
        /// </summary>
        [SerializeField]
        [Tooltip("当前拥有的称号")]
        UIToggle m_traCurExistTitle;
        [SerializeField]
        [Tooltip("当前拥有的称号红点")]
        Transform m_traCurExistTitleRedPoint;

        [SerializeField]
        [Tooltip("称号属性按钮")]
        GameObject m_objTitleProperty;

        [SerializeField]
        [Tooltip("当前没有称号显示")]
        GameObject m_objCurTitleTips;

        [SerializeField]
        [Tooltip("称号信息显示")]
        UiTitleDetailPanel m_uiTitleDetailPanel;

        [SerializeField]
        [Tooltip("Label Effect")]
        UiEffectLoadPanel m_uiLabelEffect;
        [SerializeField]
        [Tooltip("Big Effect")]
        UiEffectLoadPanel m_uiBigEffect;

        /// <summary>
        /// Each entry's nPara is cast to E_TitlePanelType, so each value must match a member of
        /// that enum for its toggle to switch sections.
        /// </summary>
        [SerializeField]
        [Tooltip("右侧Toggle列表")]
        List<ToggleWithPara> m_uiToggleAndPara;
        [SerializeField]
        [Tooltip("称号界面")]
        GameObject m_uiTitlePartPanel;
        [SerializeField]
        [Tooltip("头像框界面")]
        UiTitleHeadFramePartPanel m_uiHeadFramePartPanel;
        [SerializeField]
        [Tooltip("气泡界面")]
        UiTitleChatPopPartPanel m_uiChatPopPartPanel;
        [SerializeField]
        [Tooltip("称号toggle红点")]
        GameObject m_uiTitleRedPoint;
        [SerializeField]
        [Tooltip("头像框toggle红点")]
        GameObject m_uiHeadFrameRedPoint;
        [SerializeField]
        [Tooltip("气泡toggle红点")]
        GameObject m_uiChatPopRedPoint;

        /// <summary>
        /// Assigned in Init only when UiLogic is set, and cleared at the end of Release.
        /// </summary>
        UiTitleMainLogic m_uiTitleMainLogic;//UiTitleMainLogic

        /// <summary>
        /// Filled by SetTitleInfoByType in configuration order, and emptied by RemoveTitleTypePanel
        /// before every rebuild in Setup and on Release.
        /// </summary>
        List<UiTitleTypePanel> m_ltTitleTypePanel = new List<UiTitleTypePanel>();//称号类型对应的表控件List

        /// <summary>
        /// Holds only the type panel created most recently; the full set is in m_ltTitleTypePanel.
        /// </summary>
        UiTitleTypePanel m_uiTypePanel = null;//称号类型表控件

        /// <summary>
        /// Can be null while m_CurrTitleData is set, because GetTitleInfoById is treated as
        /// returning null for titles the role does not own.
        /// </summary>
        CRoleTitleInfo cCurrRoleTitleInfo = null;//当前选中的称号

        /// <summary>
        /// Its iId is compared with each cell's data to decide which cell shows as selected.
        /// </summary>
        TitleData m_CurrTitleData = null;

        /// <summary>
        /// Kept between ShowFinished calls and reset to the titles part in Release, so a reopened
        /// window starts on titles.
        /// </summary>
        E_TitlePanelType _eCurTitlePanelType = E_TitlePanelType.eTitlePart;//当前显示的界面

        /// <summary>
        /// SetUpObj indexes this list with nIndex, so its Count must equal the count last passed to
        /// RefreshCellCount.
        /// </summary>
        List<TitleData> ltCurShowTitleDatas = null;//当前显示的title

        public override void Init()
        {
            // The event subscriptions made here and below are removed in Release, which must
            // unsubscribe the same three handlers.
            if (UiLogic != null)
            {
                m_uiTitleMainLogic = (UiTitleMainLogic)this.UiLogic;
                m_uiTitleMainLogic.MoudlePlay.RoleInfo.EventUpdateChangeTitleState += UpdateRoleTitleState;

            }
            if(m_uiTableTitleItem!=null)
            {
                // The list control calls SetUpObj with a cell index whenever it needs a cell
                // object.
                m_uiTableTitleItem.EventSetupObj = SetUpObj;
            }
            if (m_objClose != null)
            {
                UIEventListener.Get(m_objClose.gameObject).onClick = OnClickClose;
            }
            if (m_traCurExistTitle != null)
            {
                UIEventListener.Get(m_traCurExistTitle.gameObject).onClick = OnClickCurExistTitle;
            }
            if (m_objTitleProperty != null)
            {
                UIEventListener.Get(m_objTitleProperty.gameObject).onClick = OpenTitleProp;
            }
            if (m_objCurTitleTips != null)
            {
                m_objCurTitleTips.gameObject.SetActive(false);
            }
            if (m_traCurExistTitle != null)
            {
                // Starts with the owned-titles toggle off; Setup turns it on later if the role
                // owns titles.
                m_traCurExistTitle.value = false; 
            }
           if(m_uiTitleDetailPanel!=null)
            {
                // Each sub-panel is given this screen's UiLogic before its Init. The chat pop and
                // head frame panels below follow the same order.
                m_uiTitleDetailPanel.UiLogic = UiLogic;
                m_uiTitleDetailPanel.Init();
            }
            m_uiTitleMainLogic.MoudlePlay.RoleInfo.EventRefreshRedPoint += UpdateRefreshRedPoint;
            m_uiTitleMainLogic.MoudlePlay.RoleInfo.EventUpdateTittleLv += UpdateTittleLvInfo;
            // Hides the owned-title red point until SetCurTitleRedPoint computes it during the
            // titles-section setup.
            SetRedPoint(false);
            if (m_uiToggleAndPara != null)
            {
                for (int i = 0; i < m_uiToggleAndPara.Count; i++)
                {
                    if (m_uiToggleAndPara[i] != null)
                    {
                        // Every section toggle routes to OnClickToggleItem, which finds the
                        // clicked entry by comparing GameObjects.
                        ToolsForUI.AddClickEvent(m_uiToggleAndPara[i].uiToggle, OnClickToggleItem);
                    }
                }
            }
            if(m_uiChatPopPartPanel!=null)
            {
                m_uiChatPopPartPanel.UiLogic = UiLogic;
                m_uiChatPopPartPanel.Init();
            }
            if (m_uiHeadFramePartPanel != null)
            {
                m_uiHeadFramePartPanel.UiLogic = UiLogic;
                m_uiHeadFramePartPanel.Init();
            }
            base.Init();
        }
        public override void ShowFinished()
        {
            // Rebuilds the current section each time the window finishes showing, so all data is
            // reread from RoleInfo.
            RefreshPanelType(_eCurTitlePanelType);
            base.ShowFinished();
        }
        /// <summary>
        /// Sets each type panel's red point from CkeckTittleToggle. The owned-title and
        /// title-section red points light if any type returns true; for example, results of false,
        /// true, false for three types give isRed true.
        /// </summary>
        void LeftToggleRedPoint()
        {
            bool isRed = false;
            if(m_ltTitleTypePanel!=null)
            {
                for (int i=0;i< m_ltTitleTypePanel.Count;i++)
                {
                    var isHave = m_uiTitleMainLogic.MoudlePlay.RoleInfo.CkeckTittleToggle(m_ltTitleTypePanel[i].nType);
                    if (isHave)
                    {
                        // isRed is only ever set to true here, so one matching type is enough, and
                        // later types cannot clear it.
                        isRed = isHave;
                    }
                    m_ltTitleTypePanel[i].SetTypeRedPoint(isHave);
                }
            }
            CTools.SetActive(m_traCurExistTitleRedPoint.gameObject, isRed);
            CTools.SetActive(m_uiTitleRedPoint, isRed);
        }
        /// <summary>
        /// Handles EventRefreshRedPoint. It sets the type panels from CheckRedPointByTitleType, a
        /// different check from the one LeftToggleRedPoint uses, so the shown state depends on
        /// which path ran last.
        /// </summary>
        void UpdateRefreshRedPoint()
        {
            SetCurTitleRedPoint();
            if (m_ltTitleTypePanel != null)
            {
                for (int i = 0; i < m_ltTitleTypePanel.Count; i++)
                {
                    bool isHave = false;
                    isHave = m_uiTitleMainLogic.MoudlePlay.RoleInfo.CheckRedPointByTitleType(m_ltTitleTypePanel[i].nType);
                    m_ltTitleTypePanel[i].SetTypeRedPoint(isHave);
                }
            }
            if (m_uiTableTitleItem != null)
            {
                // Refreshes the list so each cell's red points are set again through its own
                // checks.
                m_uiTableTitleItem.Refresh(false);
            }
        }
        void OnClickClose(GameObject go)
        {
            if (m_uiTitleMainLogic != null)
                m_uiTitleMainLogic.Close();
        }
        void UpdateRoleTitleState(RoleTitleUpdateModel aModel)
        {
            // Acts only on updates about the player's own character, matching aModel.userId
            // against Self.SpriteId.
            if (m_uiTitleMainLogic != null && m_uiTitleMainLogic.MoudlePlay.World.Self != null && m_uiTitleMainLogic.MoudlePlay.World.Self.SpriteId == aModel.userId)
            {
                if (m_uiTableTitleItem != null)
                {
                    m_uiTableTitleItem.Refresh(false);
                }
                if (m_uiTitleDetailPanel != null)
                {
                    if (ltCurShowTitleDatas != null && cCurrRoleTitleInfo != null && cCurrRoleTitleInfo.aTitleData != null)
                    {
                        // Refreshes the detail panel only when the selected title is among the
                        // titles currently listed.
                        if (ltCurShowTitleDatas.Find(p => p.iId == cCurrRoleTitleInfo.aTitleData.iId) != null)
                        {
                            m_uiTitleDetailPanel.RefreshTitleState(cCurrRoleTitleInfo.aTitleData.iId);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Handles EventUpdateTittleLv. It plays both effects and recomputes the type red points,
        /// the power label and the list.
        /// </summary>
        void UpdateTittleLvInfo(int nTittleLv, int nTittleID)
        {
            if (m_uiTitleMainLogic == null)
                return;
            if(m_uiLabelEffect!=null)
            {
                m_uiLabelEffect.SetActive(true);
            }
            if(m_uiBigEffect!=null)
            {
                m_uiBigEffect.SetActive(true);
            }
            LeftToggleRedPoint();
            SetTitlePower();
            if (m_uiTableTitleItem != null)
            {
                m_uiTableTitleItem.Refresh(false);
            }
            // With an owned selection, re-runs the detail setup for it. Otherwise it looks up
            // nTittleID in AData<TitleData>.Dict and shows that data without role info.
            if (cCurrRoleTitleInfo != null && cCurrRoleTitleInfo.aTitleData!=null)
                    {
                    if (m_uiTitleDetailPanel != null)
                    {
                        m_uiTitleDetailPanel.Setup(cCurrRoleTitleInfo, true, null);
                    }
                    }
                else
                {
                    TitleData titleData  = null;
                    if (AData<TitleData>.Dict.TryGetValue(nTittleID, out titleData))
                    {
                        m_uiTitleDetailPanel.Setup(null,true, titleData);
                    }
                }
        }
        void SetCurTitleRedPoint()
        {
            if (m_uiTitleMainLogic != null)
            {
                // The overall title check drives only the owned-title red point; the type panels
                // are set elsewhere.
                bool isHaveRedPoint = m_uiTitleMainLogic.MoudlePlay.RoleInfo.CheckRedPointByTitle();
                SetRedPoint(isHaveRedPoint);
            }
        }
        public void SetRedPoint(bool IsTrue)
        {
            if (m_traCurExistTitleRedPoint != null)
            {
                m_traCurExistTitleRedPoint.gameObject.SetActive(IsTrue);
            }
        }
        void SetTitlePower()
        {
            if(m_uiLabelTitlePower!=null)
            {
                // Shows the value from GetGsValue as plain text, with no formatting.
                m_uiLabelTitlePower.text = m_uiTitleMainLogic.GetGsValue().ToString();
            }
        }
        void OpenTitleProp(GameObject go)
        {
            if (m_uiTitleMainLogic != null)
            {
                // Always opens the tips for the titles part, whichever section is showing.
                m_uiTitleMainLogic.OpenTitleTips(E_TitlePanelType.eTitlePart);
            }
        }
        /// <summary>
        /// Rebuilds the left type list and then picks the first right-hand list. If the role owns
        /// titles, the owned view is shown; if it owns none, the first type panel is selected; if
        /// the owned list is null, nothing is selected.
        /// </summary>
        void Setup()
        {
            var arrayTitle = m_uiTitleMainLogic.MoudlePlay.RoleInfo.ltRoleTitleInfo;
            TitleName[] m_arrTitleName = GameConfigData.Get().arrTitleTypeName;
            RemoveTitleTypePanel();
            // The list is passed to ClearPanelList by ref, so it is recreated here in case that
            // call leaves it null.
            if (m_ltTitleTypePanel == null)
            {
                m_ltTitleTypePanel = new List<UiTitleTypePanel>();
            }
            SetTitleType(m_arrTitleName);
            if (arrayTitle != null)
            {
                if (arrayTitle.Count > 0)
                {
                    OnClickCurExistTitle(null);
                }
                else
                {
                    if (m_arrTitleName != null && m_arrTitleName.Length > 0)
                    {
                        // The check uses the first configured type. m_ltTitleTypePanel[0],
                        // selected below, is the first configured type that has titles, so the two
                        // can differ.
                        int nTempType = m_arrTitleName[0].nType;//显示xml第一个称号类型
                        List<TitleData> ltTempTitleDatas = m_uiTitleMainLogic.GetTitleListByType(nTempType);
                        if (ltTempTitleDatas != null  && m_ltTitleTypePanel!=null && m_ltTitleTypePanel.Count>0)
                        {
                            OnSelectTitleType(m_ltTitleTypePanel[0]);
                        }
                    }
                    if (m_uiTableTitleItem != null)
                    {
                        m_uiTableTitleItem.Refresh(false);
                    }
                }
            }
            // The head-frame and chat-pop section red points are refreshed only while the titles
            // section is set up.
            CTools.SetActive(m_uiHeadFrameRedPoint, m_uiTitleMainLogic.MoudlePlay.RoleInfo.IsHaveHeadFrameRedPoint());
            CTools.SetActive(m_uiChatPopRedPoint, m_uiTitleMainLogic.MoudlePlay.RoleInfo.IsHaveChatPopRedPoint());
        }

        void OnClickCurExistTitle(GameObject go)//当前称号
        {
            if (m_uiTitleMainLogic != null)
            {
                if (m_uiTableTitleItem != null)
                {
                    // The role's owned list is sorted in place with SortHaveTitle, so the order in
                    // RoleInfo changes too, and the first entry after sorting becomes the
                    // selection.
                    List<CRoleTitleInfo> arrayTitle = m_uiTitleMainLogic.MoudlePlay.RoleInfo.ltRoleTitleInfo;
                    if (arrayTitle != null)
                    {
                        if (arrayTitle.Count > 0)
                        {
                            if(m_uiTitleDetailPanel!=null)
                            {
                                CTools.SetActive(m_uiTitleDetailPanel.gameObject, true);
                            }
                            arrayTitle.Sort(m_uiTitleMainLogic.SortHaveTitle);
                            if (m_objCurTitleTips != null)
                            {
                                m_objCurTitleTips.gameObject.SetActive(false);
                            }
                            //显示当前title
                            if (ltCurShowTitleDatas == null)
                            {
                                ltCurShowTitleDatas = new List<TitleData>();
                            }
                            else
                            {
                                ltCurShowTitleDatas.Clear();
                            }
                            for (int i = 0; i < arrayTitle.Count; i++)
                            {
                                // Copies each owned entry's aTitleData so the cells can use the
                                // same code path as a type listing.
                                ltCurShowTitleDatas.Add(arrayTitle[i].aTitleData);
                            }
                            if (arrayTitle.Count > 0 && arrayTitle[0] != null)
                            {
                                SetCurTitleInfo(arrayTitle[0], arrayTitle[0].aTitleData, false);
                            }
                            // Runs after the data list and the selection are set, so SetUpObj sees
                            // the new list and marks the right cell as selected.
                            m_uiTableTitleItem.RefreshCellCount(ltCurShowTitleDatas.Count, true, true);
                        }
                        else
                        {
                            // With no owned titles, the tip is shown and the detail panel hidden,
                            // and the cell count stays as it was.
                            if (m_objCurTitleTips != null)
                            {
                                m_objCurTitleTips.gameObject.SetActive(true);
                            }
                            if(m_uiTitleDetailPanel!=null)
                            {
                                CTools.SetActive(m_uiTitleDetailPanel.gameObject, false);
                            }
                           
                        }
                        if (m_traCurExistTitle != null)
                        {
                            m_traCurExistTitle.value = true;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Replaces the shown list with a copy of ltTitleDatas and selects its first item. An empty
        /// list sets the count to 0 and keeps the previous selection.
        /// </summary>
        void SetTitleByData(List<TitleData> ltTitleDatas)//根据类型设置
        {
            if (ltTitleDatas != null)
            {
                if (m_uiTableTitleItem != null)
                {
                    if (ltCurShowTitleDatas == null)
                    {
                        ltCurShowTitleDatas = new List<TitleData>();
                    }
                    else
                    {
                        ltCurShowTitleDatas.Clear();
                    }
                    ltCurShowTitleDatas.AddRange(ltTitleDatas);
                    if (ltTitleDatas.Count > 0 && ltTitleDatas[0] != null)
                    {
                        // The role info can be null for an unowned title; the detail panel then
                        // gets only the title data.
                        SetCurTitleInfo(m_uiTitleMainLogic.GetTitleInfoById(ltTitleDatas[0].iId), ltTitleDatas[0], false);
                        if (m_uiTitleDetailPanel != null)
                        {
                            CTools.SetActive(m_uiTitleDetailPanel.gameObject, true);
                        }
                    }
                    m_uiTableTitleItem.RefreshCellCount(ltCurShowTitleDatas.Count, true, true);

                }
            }
        }
        /// <summary>
        /// Reuses a pooled cell from CellQueue, or else creates the list-item prefab under the
        /// list. If the object has no UiNewTittleItemPanel it is removed and null is returned.
        /// </summary>
        GameObject SetUpObj(int nIndex)
        {
            GameObject currenttObj = null;
            if (m_uiTableTitleItem.CellQueue.Count > 0)
            {
                currenttObj = m_uiTableTitleItem.CellQueue.Dequeue();
            }
            else
            {
                currenttObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/DesignationWindow_ListModel_New.prefab", m_uiTableTitleItem.transform);
            }
            if (currenttObj == null)
            {
                return null;
            }
            UiNewTittleItemPanel uiNewTittleItemPanel = currenttObj.GetComponent<UiNewTittleItemPanel>();
            if (uiNewTittleItemPanel == null)
            {
                UiLogic.RemovePanel(currenttObj);
                return null;
            }
            uiNewTittleItemPanel.UiLogic = UiLogic;
            // Init and the selection callback run on every call, reused cells included, so each
            // cell is rebound to this screen.
            uiNewTittleItemPanel.Init();
            uiNewTittleItemPanel.EventCurrSelectTittle = CurrOnClickItem;
            var roleTtileInfo = m_uiTitleMainLogic.GetTitleInfoById(ltCurShowTitleDatas[nIndex].iId);
            var titleData = this.ltCurShowTitleDatas[nIndex];
            uiNewTittleItemPanel.Setup(roleTtileInfo, titleData, true);
            uiNewTittleItemPanel.SetUpgradeRedPoint(m_uiTitleMainLogic.MoudlePlay.RoleInfo.CheckTittleUpgradeLevel(roleTtileInfo));
            // The new-title red point shows only for an owned title whose IsShowPoint is 0;
            // unowned titles never show it.
            uiNewTittleItemPanel.SetRedPoint(m_uiTitleMainLogic.GetTitleInfoById(titleData.iId) != null && m_uiTitleMainLogic.GetTitleInfoById(titleData.iId).IsShowPoint == 0);
            // Uses the same id comparison as CurrOnClickItem, so cells built later agree with
            // cells already shown.
            uiNewTittleItemPanel.SetToggleSelect(m_CurrTitleData != null && m_CurrTitleData.iId == titleData.iId);
            return currenttObj;
        }

        void SetCurTitleInfo(CRoleTitleInfo cRoleTitleInfo, TitleData nTittleData,bool isGray)
        {
            // Both fields are stored before the detail setup, which reads them back.
            this.cCurrRoleTitleInfo = cRoleTitleInfo;
            this.m_CurrTitleData = nTittleData;
            if (m_uiTitleDetailPanel != null)
            {
                m_uiTitleDetailPanel.Setup(cCurrRoleTitleInfo, isGray, m_CurrTitleData);
            }
        }
        /// <summary>
        /// 选择了当前的Item
        /// </summary>
        /// <param name="nTittleData"></param>
        void CurrOnClickItem(CRoleTitleInfo cRoleTitleInfo, TitleData nTittleData, bool isGray)
        {
            // Only cells in LtUsed are updated here; cells built later get their toggle state from
            // SetUpObj.
            this.SetCurTitleInfo(cRoleTitleInfo,nTittleData,isGray);
            if (m_uiTableTitleItem != null)
            {
                int nCount = m_uiTableTitleItem.LtUsed.Count;
                for (int i = 0; i < nCount; i++)
                {
                    UiNewTittleItemPanel itemPanel = m_uiTableTitleItem.LtUsed[i].GetComponent<UiNewTittleItemPanel>();
                    if (itemPanel != null && itemPanel.aTitleData != null)
                    {
                        itemPanel.SetToggleSelect(m_CurrTitleData != null && m_CurrTitleData.iId == itemPanel.aTitleData.iId);
                    }
                }
            }
        }
        //分类按钮
        void SetTitleType(TitleName[] m_arrTitleName)
        {
            // A type panel is created only for types with at least one title. The table and scroll
            // view are then laid out again, so the panels line up and the view scrolls to its
            // start.
            if (m_uiTableTitle != null && m_arrTitleName != null)
            {
                List<TitleData> ltTemp = null;
                for (int i = 0; i < m_arrTitleName.Length; i++)
                {
                    ltTemp = m_uiTitleMainLogic.GetTitleListByType(m_arrTitleName[i].nType);
                    if (ltTemp != null &&ltTemp.Count>0)
                    {
                        SetTitleInfoByType(m_arrTitleName[i]);
                    }
                }
                if (m_uiTableTitle != null && m_uiScrollViewTitle != null)
                {
                    m_uiTableTitle.Reposition();
                    m_uiScrollViewTitle.ResetPosition();
                }
            }
        }
        void SetTitleInfoByType(TitleName aTitleName)
        {
            if (aTitleName != null)
            {
                // Creates the classify prefab as a child of the type table.
                GameObject currentObj = m_uiTitleMainLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_DesignationWindow/DesignationWindow_ClassifyModel.prefab", m_uiTableTitle.transform);
                if (currentObj != null)
                {
                    m_uiTypePanel = currentObj.GetComponent<UiTitleTypePanel>();
                    if (m_uiTypePanel != null)
                    {
                        m_uiTypePanel.UiLogic = UiLogic;
                        m_uiTypePanel.Init();
                        m_uiTypePanel.Setup(aTitleName);
                        // Selecting this panel calls OnSelectTitleType, which fills the right-hand
                        // list with the titles of its type.
                        m_uiTypePanel.EventSelectTitleTypeItem = OnSelectTitleType;
                        m_ltTitleTypePanel.Add(m_uiTypePanel);
                    }
                }
                else
                {
                    UnityEngine.Object.Destroy(currentObj);
                }
            }
        }
        /// <summary>
        /// Hides the tip and sorts the type's list in place with SortTitleQuality before showing
        /// it. The panel's toggle is selected even when that list is null.
        /// </summary>
        void OnSelectTitleType(UiTitleTypePanel panel)
        {
            if (panel != null)
            {
                if (m_objCurTitleTips != null)
                {
                    m_objCurTitleTips.gameObject.SetActive(false);
                }
                List<TitleData> ltTemp = m_uiTitleMainLogic.GetTitleListByType(panel.nType);
                if (ltTemp != null)
                {
                    ltTemp.Sort(m_uiTitleMainLogic.SortTitleQuality);
                    SetTitleByData(ltTemp);
                }
                panel.SetToggleSelect();
            }
        }
        /// <summary>
        /// 清除称号类型表
        /// </summary>
        private void RemoveTitleTypePanel()
        {
            // Needs UiLogic, which ClearPanelList takes to remove each panel.
            if (UiLogic != null && m_ltTitleTypePanel != null)
            {
                ToolsForUI.ClearPanelList<UiTitleTypePanel>(ref m_ltTitleTypePanel, UiLogic);
            }
        }

        public override void Release()
        {
            // Resets the section so the next ShowFinished starts on the titles part.
            _eCurTitlePanelType = E_TitlePanelType.eTitlePart;
            if(m_uiChatPopPartPanel!=null)
            {
                m_uiChatPopPartPanel.Release();
            }
            if(m_uiHeadFramePartPanel!=null)
            {
                m_uiHeadFramePartPanel.Release();
            }
            RemoveTitleTypePanel();
            if (m_uiTitleMainLogic != null)
            {
                m_uiTitleMainLogic.MoudlePlay.RoleInfo.EventUpdateChangeTitleState -= UpdateRoleTitleState;
                m_uiTitleMainLogic.MoudlePlay.RoleInfo.EventRefreshRedPoint -= UpdateRefreshRedPoint;
                // Unsubscribes the three handlers added in Init, while m_uiTitleMainLogic is still
                // set.
                m_uiTitleMainLogic.MoudlePlay.RoleInfo.EventUpdateTittleLv -= UpdateTittleLvInfo;
            }
            if (m_uiTableTitleItem != null)
            {
                // Detaches the cell builder before the list is released, so no cell is built
                // against cleared data.
                m_uiTableTitleItem.EventSetupObj = null;
                m_uiTableTitleItem.Release(UiLogic);
            }
            // Drops the shown list; Setup and the type selection create it again when needed.
            ltCurShowTitleDatas = null;
            if (m_objClose != null)
            {
                UIEventListener.Get(m_objClose.gameObject).onClick = null;
            }
            if(m_uiLabelEffect!=null)
            {
                m_uiLabelEffect.Release();
            }
            if(m_uiBigEffect!=null)
            {
                m_uiBigEffect.Release();
            }
            // Cleared after all uses above and before base.Release.
            m_uiTitleMainLogic = null;
            base.Release();
        }

        #region//右边Toggle列表
        void OnClickToggleItem(GameObject go)
        {
            for (int i = 0; i < m_uiToggleAndPara.Count; i++)
            {
                ToggleWithPara data = m_uiToggleAndPara[i];
                // Finds the clicked toggle by its GameObject. The section is rebuilt only when the
                // selection changes, but the toggle states are always reapplied.
                if (data.uiToggle.gameObject == go)
                {
                    E_TitlePanelType eCurSelectType = (E_TitlePanelType)data.nPara;
                    if (eCurSelectType != _eCurTitlePanelType)
                    {
                        _eCurTitlePanelType = eCurSelectType;
                        RefreshPanelType(_eCurTitlePanelType);
                    }
                    RefreshSelectToggles();
                }
            }
        }
        void RefreshPanelType(E_TitlePanelType eType)
        {
            // Shows exactly one of the three parts for eType and hides the other two.
            CommonDesigner.SetObjectVisable(m_uiTitlePartPanel, eType == E_TitlePanelType.eTitlePart);
            CommonDesigner.SetObjectVisable(m_uiChatPopPartPanel, eType == E_TitlePanelType.eChatPopPart);
            CommonDesigner.SetObjectVisable(m_uiHeadFramePartPanel, eType == E_TitlePanelType.eHeadFramePart);

            RefreshSelectToggles();

            switch (eType)
            {
                case E_TitlePanelType.eTitlePart:
                    // Setup runs before the red-point steps because LeftToggleRedPoint reads the
                    // type panels that Setup recreates; each visit to the titles part rebuilds
                    // them.
                    Setup();
                    SetCurTitleRedPoint();
                    SetTitlePower();
                    LeftToggleRedPoint();
                    break;
                case E_TitlePanelType.eHeadFramePart:
                    if(m_uiHeadFramePartPanel!=null)
                    {
                        m_uiHeadFramePartPanel.SetUi();
                    }
                    break;
                case E_TitlePanelType.eChatPopPart:
                    if(m_uiChatPopPartPanel!=null)
                    {
                        m_uiChatPopPartPanel.SetUi();
                    }
                    break;
            }
        }
        void RefreshSelectToggles()
        {
            for (int i = 0; i < m_uiToggleAndPara.Count; i++)
            {
                ToggleWithPara test = m_uiToggleAndPara[i];
                if (test != null && test.uiToggle != null)
                {
                    // A toggle is on only when its nPara equals the current section's integer
                    // value.
                    test.uiToggle.Set(test.nPara == (int)_eCurTitlePanelType);
                }
            }
        }
        #endregion
    }
}
