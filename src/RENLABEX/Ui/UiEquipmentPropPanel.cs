/*
 * Fills one titled section of an item tooltip with attribute rows, each one a prefab instance
 * loaded through UiLogic under uiTablePropList and then laid out by Reposition. The Setup
 * overloads and ResizeProps build rows into m_ltPropItems from an item's property lists.
 * ShowDataItemList, SetAmuletEquipData and SetDataAddProp fill a second list,
 * ltEuqipPropItemPanel, from static data tables, and SetUp adds jewel slot rows into
 * m_ltEquipJewelItems. Most builders remove their own earlier rows first, while SetDataAddProp and
 * SetUp only append. Release removes all three kinds of row while UiLogic is still set, then
 * cancels the delayed reveals that SetPropShow schedules under delayShowTimeObj.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// UiLogic, inherited from NGUIPanelBase, creates and removes every row here, and most child
    /// rows are handed that same UiLogic before their Init is called.
    /// </summary>
    public class UiEquipmentPropPanel : NGUIPanelBase
    {
        [Tooltip("属性typename")]
        public UILabel uiLabelTitle;

        /// <summary>
        /// Shown only by the CEquipItemInfo Setup, for Base (strengthen stage and stars) and for
        /// New (refine percent); the other Setup overloads and the data-table builders hide it.
        /// </summary>
        [Tooltip("强化属性的属性等级")]
        public UILabel uiLabelStrenthLevel;

        /// <summary>
        /// Every builder that touches this label hides it, and the per-row loops in the first three
        /// Setup overloads hide it again for each row they add.
        /// </summary>
        [Tooltip("未鉴定条数")]
        public UILabel uiLabelUncheckPropNum;

        /// <summary>
        /// Parent transform for every row prefab; each builder calls Reposition after adding rows
        /// so the table lays its children out again.
        /// </summary>
        [Tooltip("属性table")]
        public UITable uiTablePropList;

        private int m_nOldHeight;

        //衍生道具与base传进来的list共用属性数组

        private List<UiEquipmentPropItemPanel> m_ltPropItems = new List<UiEquipmentPropItemPanel>();
        /// <summary>
        /// Jewel slot rows built by SetUp; ClearAllBasePropPanrl removes them, so any Setup
        /// overload also discards them.
        /// </summary>
        private List<UiEquipTipsJewelPanel> m_ltEquipJewelItems = new List<UiEquipTipsJewelPanel>();
        /// <summary>
        /// Assigned only when a Setup overload receives EEquipItemPropType_New and never reset.
        /// SetPropHide and SetPropShow therefore keep working after a later Setup with another
        /// type.
        /// </summary>
        private RENLABEX.Game.EEquipItemPropType m_ePropType;
        /// <summary>
        /// Kept between calls: a Setup overload given a type it has no branch for reuses the title
        /// from the previous call.
        /// </summary>
        private string strTitle = string.Empty;
        /// <summary>
        /// Placeholder object for items whose added properties are not yet appraised;
        /// RemoveIncompletePanel is the single place that removes it.
        /// </summary>
        private GameObject m_objInCompleteItemPanel;
        /// <summary>
        /// Counts rows created by ShowDataItemList so that each row gets an alternating even/odd
        /// flag; Release and ShowDataItemList reset it to zero.
        /// </summary>
        private int m_nIndex = 0;

        /// <summary>
        /// Rows built from data tables rather than item property lists; only ClearEquipItemPanel
        /// empties it, so the Setup overloads leave these rows in place.
        /// </summary>
        private List<UiEquipmentPropItemPanel> ltEuqipPropItemPanel;

        /// <summary>
        /// Single row for a jewel common property, created by SetJewelCommonProperty and removed
        /// separately by ClearAllBasePropPanrl because it is in no list.
        /// </summary>
        private UiEquipmentPropItemPanel m_uiEquipJewelAddPropPanel = null;
        
        //等待显示属性的时间回调
        private object delayShowTimeObj = new object();

        public UiEquipmentPropPanel()
        {

        }

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Rows are removed only while UiLogic is still set, because every removal goes through it.
        /// UiLogic is cleared afterwards, so calling Release a second time skips the row cleanup.
        /// </summary>
        public override void Release()
        {
            m_nIndex = 0;
            if (UiLogic != null)
            {
                ClearAllBasePropPanrl();
                this.ClearEquipItemPanel();
                UiLogic = null;
            }
            // Cancels any pending SetPropShow reveal so it cannot fire against rows that were just
            // removed.
            TimeCallBack.StopAllSelf(this.delayShowTimeObj);
            base.Release();
        }
        /// <summary>
        /// Removes the property rows, the jewel rows, the common-property row and the placeholder.
        /// Each removal needs UiLogic, so with UiLogic null nothing is removed and all references
        /// stay as they are.
        /// </summary>
        private void ClearAllBasePropPanrl()
        {
            if (UiLogic != null)
            {
                if (m_ltPropItems != null)
                {
                    // The list is passed by ref, so the helper may replace the reference as well
                    // as empty it.
                    ToolsForUI.ClearPanelList(ref m_ltPropItems, UiLogic);
                }

                if (m_ltEquipJewelItems != null)
                {
                    ToolsForUI.ClearPanelList(ref m_ltEquipJewelItems, UiLogic);
                }

                if (m_uiEquipJewelAddPropPanel != null)
                {
                    UiLogic.RemovePanel(m_uiEquipJewelAddPropPanel.gameObject);
                    m_uiEquipJewelAddPropPanel = null;
                }
            }
            RemoveIncompletePanel();
        }

        public void BaseAttributes()
        {

        }

        public void AddAttributes()
        {

        }
        /// <summary>
        /// setInfo装备信息，属性类型
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ePropType"></param>
        public void Setup(CEightDiagramEquipInfo info, EEquipItemPropType ePropType)
        {
            // Builds one row per non-null entry of ltPropBase or ltPropAdd, setting UiLogic,
            // calling Init and passing the property before storing the row. Other types leave
            // arrPropInfo null, so only the title changes. A failed load, or a prefab without
            // UiEquipmentPropItemPanel (which is removed again), returns at once, keeps the rows
            // made so far and skips Reposition.
            if (info != null)
            {
                List<CEquipItemPropInfo> arrPropInfo = null;
                // Clearing first means that a repeated Setup replaces the section instead of
                // appending to it.
                this.ClearAllBasePropPanrl();
                //属性类型
                if (ePropType == EEquipItemPropType.Base)
                {
                    arrPropInfo = info.ltPropBase;
                    strTitle = CTools.GetTextByStrID(90090156);
                }
                else if (ePropType == EEquipItemPropType.EEquipItemPropType_New)
                {
                    arrPropInfo = info.ltPropAdd;
                    strTitle = CTools.GetTextByStrID(90090184);
                    // The only type recorded for later SetPropHide and SetPropShow calls.
                    m_ePropType = ePropType;
                }
                if (uiLabelStrenthLevel != null)
                {
                    uiLabelStrenthLevel.gameObject.SetActive(false);
                }
                if (uiLabelTitle != null)
                {
                    uiLabelTitle.text = strTitle;
                }

                if (m_ltPropItems == null)
                {
                    m_ltPropItems = new List<UiEquipmentPropItemPanel>();
                }

                if (arrPropInfo != null)
                {
                    string strEquipPropItemPath = string.Empty;
                    strEquipPropItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/Attribute_List_Model.prefab";
                    if (!string.IsNullOrEmpty(strEquipPropItemPath))
                    {
                        if (uiTablePropList != null)
                        {
                            // Null entries are skipped without a row, so row positions can differ
                            // from list positions when the list holds nulls.
                            for (int nCnt = 0; nCnt < arrPropInfo.Count; nCnt++)
                            {
                                CEquipItemPropInfo aPropInfo = arrPropInfo[nCnt];
                                if (aPropInfo != null)
                                {
                                    GameObject aEquipPropItemObj = UiLogic.AddPanelWithPathAndLoacalData(strEquipPropItemPath, uiTablePropList.transform);
                                    if (aEquipPropItemObj == null)
                                    {
                                        // Ends the whole Setup rather than skipping this entry, so
                                        // later properties are not shown either.
                                        return;
                                    }
                                    UiEquipmentPropItemPanel aEquipPropItemPanel = aEquipPropItemObj.GetComponent<UiEquipmentPropItemPanel>();
                                    if (aEquipPropItemPanel == null)
                                    {
                                        UiLogic.RemovePanel(aEquipPropItemObj);
                                        return;
                                    }
                                    aEquipPropItemPanel.UiLogic = UiLogic;
                                    aEquipPropItemPanel.Init();

                                    aEquipPropItemPanel.Setup(aPropInfo);

                                    m_ltPropItems.Add(aEquipPropItemPanel);

                                    if (uiLabelUncheckPropNum != null)
                                    {
                                        uiLabelUncheckPropNum.gameObject.SetActive(false);
                                    }
                                }
                            }
                            // Reached only when every entry loaded, because both failure branches
                            // return before this line.
                            uiTablePropList.Reposition();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same flow as the CEightDiagramEquipInfo overload, reading ltPropBase or ltPropAdd from a
        /// CMountPartItemInfo.
        /// </summary>
        public void Setup(CMountPartItemInfo info, EEquipItemPropType ePropType)
        {
            if (info != null)
            {
                List<CEquipItemPropInfo> arrPropInfo = null;
                this.ClearAllBasePropPanrl();
                //属性类型
                if (ePropType == EEquipItemPropType.Base)
                {
                    arrPropInfo = info.ltPropBase;
                    strTitle = CTools.GetTextByStrID(90090156);
                }
                else if (ePropType == EEquipItemPropType.EEquipItemPropType_New)
                {
                    arrPropInfo = info.ltPropAdd;
                    strTitle = CTools.GetTextByStrID(90090184);
                    m_ePropType = ePropType;
                }
                if (uiLabelStrenthLevel != null)
                {
                    uiLabelStrenthLevel.gameObject.SetActive(false);
                }
                if (uiLabelTitle != null)
                {
                    uiLabelTitle.text = strTitle;
                }

                if (m_ltPropItems == null)
                {
                    m_ltPropItems = new List<UiEquipmentPropItemPanel>();
                }

                if (arrPropInfo != null)
                {
                    string strEquipPropItemPath = string.Empty;
                    strEquipPropItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/Attribute_List_Model.prefab";
                    if (!string.IsNullOrEmpty(strEquipPropItemPath))
                    {
                        if (uiTablePropList != null)
                        {
                            for (int nCnt = 0; nCnt < arrPropInfo.Count; nCnt++)
                            {
                                CEquipItemPropInfo aPropInfo = arrPropInfo[nCnt];
                                if (aPropInfo != null)
                                {
                                    GameObject aEquipPropItemObj = UiLogic.AddPanelWithPathAndLoacalData(strEquipPropItemPath, uiTablePropList.transform);
                                    if (aEquipPropItemObj == null)
                                    {
                                        return;
                                    }
                                    UiEquipmentPropItemPanel aEquipPropItemPanel = aEquipPropItemObj.GetComponent<UiEquipmentPropItemPanel>();
                                    if (aEquipPropItemPanel == null)
                                    {
                                        UiLogic.RemovePanel(aEquipPropItemObj);
                                        return;
                                    }
                                    aEquipPropItemPanel.UiLogic = UiLogic;
                                    aEquipPropItemPanel.Init();

                                    aEquipPropItemPanel.Setup(aPropInfo);

                                    m_ltPropItems.Add(aEquipPropItemPanel);

                                    if (uiLabelUncheckPropNum != null)
                                    {
                                        uiLabelUncheckPropNum.gameObject.SetActive(false);
                                    }
                                }
                            }
                            uiTablePropList.Reposition();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Handles only Base. For any other type no rows are built and the title shows whatever
        /// strTitle held from an earlier call.
        /// </summary>
        public void Setup(CMountSpiritStonePartItemInfo info, EEquipItemPropType ePropType)
        {
            if (info != null)
            {
                List<CEquipItemPropInfo> arrPropInfo = null;
                this.ClearAllBasePropPanrl();
                //属性类型
                if (ePropType == EEquipItemPropType.Base)
                {
                    arrPropInfo = info.ltPropBase;
                    strTitle = CTools.GetTextByStrID(90090156);
                }
                if (uiLabelStrenthLevel != null)
                {
                    uiLabelStrenthLevel.gameObject.SetActive(false);
                }
                if (uiLabelTitle != null)
                {
                    uiLabelTitle.text = strTitle;
                }

                if (m_ltPropItems == null)
                {
                    m_ltPropItems = new List<UiEquipmentPropItemPanel>();
                }

                if (arrPropInfo != null)
                {
                    string strEquipPropItemPath = string.Empty;
                    strEquipPropItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/Attribute_List_Model.prefab";
                    if (!string.IsNullOrEmpty(strEquipPropItemPath))
                    {
                        if (uiTablePropList != null)
                        {
                            for (int nCnt = 0; nCnt < arrPropInfo.Count; nCnt++)
                            {
                                CEquipItemPropInfo aPropInfo = arrPropInfo[nCnt];
                                if (aPropInfo != null)
                                {
                                    GameObject aEquipPropItemObj = UiLogic.AddPanelWithPathAndLoacalData(strEquipPropItemPath, uiTablePropList.transform);
                                    if (aEquipPropItemObj == null)
                                    {
                                        return;
                                    }
                                    UiEquipmentPropItemPanel aEquipPropItemPanel = aEquipPropItemObj.GetComponent<UiEquipmentPropItemPanel>();
                                    if (aEquipPropItemPanel == null)
                                    {
                                        UiLogic.RemovePanel(aEquipPropItemObj);
                                        return;
                                    }
                                    aEquipPropItemPanel.UiLogic = UiLogic;
                                    aEquipPropItemPanel.Init();

                                    aEquipPropItemPanel.Setup(aPropInfo);

                                    m_ltPropItems.Add(aEquipPropItemPanel);

                                    if (uiLabelUncheckPropNum != null)
                                    {
                                        uiLabelUncheckPropNum.gameObject.SetActive(false);
                                    }
                                }
                            }
                            uiTablePropList.Reposition();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// setInfo装备信息，属性类型，那条属性
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ePropType"></param>
        /// <param name="nPropNumber"></param>
        public void Setup(CEquipItemInfo info, EEquipItemPropType ePropType, int nPropNumber = 0, int Count = 0
                        , System.Action<bool, CEquipItemPropInfo> callBack = null, bool IsHide = false)
        {
            // Chooses a property list and title by ePropType, sets the strength or refine label,
            // and may add an unappraised placeholder for New. It then creates exactly
            // arrPropInfo.Count rows through ResizeProps and fills them in order. Unlike the other
            // overloads, rows are created first and filled afterwards, and each row also receives
            // the same-index strengthen-add entry when one exists.
            if (info != null)
            {
                List<CEquipItemPropInfo> arrPropInfo = null;
                List<CEquipItemPropInfo> arrPropStrengthAddInfo = null;
                this.ClearAllBasePropPanrl();
                //属性类型
                if (ePropType == EEquipItemPropType.Base)
                {
                    arrPropInfo = info.ltPropBase;
                    // Only Base pairs each property with a strengthen-add entry; every other type
                    // leaves arrPropStrengthAddInfo null, so those rows get null as their second
                    // argument.
                    arrPropStrengthAddInfo = info.ltPropStrengthenAddBase;
                    strTitle = CTools.GetTextByStrID(90090156);
                }
                else if (ePropType == EEquipItemPropType.EEquipItemPropType_New)
                {
                    arrPropInfo = info.ltPropAdd;
                    strTitle = CTools.GetTextByStrID(90090184);
                    m_ePropType = ePropType;
                }
                else if (ePropType == EEquipItemPropType.Special)
                {
                    arrPropInfo = info.ltPropSpecial;
                    strTitle = CTools.GetTextByStrID(90090163);
                }
                else if (ePropType == EEquipItemPropType.Exclusive)
                {
                    arrPropInfo = info.ltPropExclusive;
                    strTitle = CTools.GetTextByStrID(90090164);
                }
                else if (ePropType == EEquipItemPropType.Suit)
                {
                    arrPropInfo = info.ltPropSuit;
                    strTitle = CTools.GetTextByStrID(90090161);
                }
                else if (ePropType == EEquipItemPropType.Strengthen)
                {
                    arrPropInfo = info.ltPropStrengthen;
                    strTitle = CTools.GetTextByStrID(90090165);
                }
                else if (ePropType == EEquipItemPropType.EEquipItemPropType_AmuletEquip)
                {
                    arrPropInfo = info.ltPropAmuletEquip;
                    strTitle = CTools.GetTextByStrID(90172250);
                }
                else if (ePropType == EEquipItemPropType.EEquipItemPropType_AmuletEquipSpecial)
                {
                    arrPropInfo = info.ltPropAmuletEquipSpecial;
                    strTitle = CTools.GetTextByStrID(90172251);
                }
                if (ePropType == EEquipItemPropType.Base)
                {
                    if (uiLabelStrenthLevel != null)
                    {
                        // Stage and stars both come from nStrengthenLevel. The label appears when
                        // either one is nonzero, with both numbers turned into strings, placed in
                        // an inner text and wrapped by an outer text.
                        int nStage = EquipStrengthData.GetStrengthenStage(info.nStrengthenLevel);
                        int nStars = EquipStrengthData.GetStrengthenStars(info.nStrengthenLevel);
                        if (nStage == 0 && nStars == 0)
                        {
                            uiLabelStrenthLevel.gameObject.SetActive(false);
                        }
                        else
                        {
                            uiLabelStrenthLevel.gameObject.SetActive(true);
                            uiLabelStrenthLevel.text = CTools.GetTextByStrID(90097924,
                                                                CTools.GetTextByStrID(90095183, "" + nStage, "" + nStars));
                        }
                    }
                }
                else if (ePropType == EEquipItemPropType.EEquipItemPropType_New)
                {
                    if (uiLabelStrenthLevel != null)
                    {
                        // The refine line appears only for items that can be refined and are
                        // already authenticated; New items in other states hide the label.
                        if (info.CanRefine() && info.eAuthenticateType == AuthenticateType.EAuthenticateType_Authenticated)
                        {
                            uiLabelStrenthLevel.gameObject.SetActive(true);
                            // The int cast truncates: a GetRefinedPercent of 0.456 becomes 45.6
                            // and is shown as 45, and anything below 0.01 gives 0, which selects
                            // the separate zero text.
                            int value = (int)(info.GetRefinedPercent() * 100);
                            if (value == 0)
                            {
                                uiLabelStrenthLevel.text = CTools.GetTextByStrID(90097976);
                            }
                            else
                            {
                                uiLabelStrenthLevel.text = CTools.GetTextByStrID(90097923, value);
                            }
                        }
                        else
                        {
                            uiLabelStrenthLevel.gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    if (uiLabelStrenthLevel != null)
                    {
                        uiLabelStrenthLevel.gameObject.SetActive(false);
                    }
                }
                if (uiLabelTitle != null)
                {
                    uiLabelTitle.text = strTitle;
                }

                if (m_ltPropItems == null)
                {
                    m_ltPropItems = new List<UiEquipmentPropItemPanel>();
                }
                // Repeats the removal already done by ClearAllBasePropPanrl so that at most one
                // placeholder exists before the check below may add a fresh one.
                RemoveIncompletePanel();
                if (ePropType == EEquipItemPropType.EEquipItemPropType_New)
                {
                    // Items that need authentication or are being authenticated get the
                    // placeholder in the same table before any row. Rows are still built
                    // afterwards when the list is not empty.
                    if (info.eAuthenticateType == AuthenticateType.EAuthenticateType_NeedAuthenticated || info.eAuthenticateType == AuthenticateType.EAuthenticateType_InAuthenticat)
                    {
                        string strEquipInComPletePropItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/CommonItemTips_NoDataModel.prefab";
                        m_objInCompleteItemPanel = UiLogic.AddPanelWithPathAndLoacalData(strEquipInComPletePropItemPath, uiTablePropList.transform);
                    }
                }
                if (uiTablePropList != null)
                {
                    // Lays out the placeholder even when the method ends below without building
                    // rows, as for an empty list or a Suit list.
                    uiTablePropList.Reposition();
                }
                if (arrPropInfo != null && arrPropInfo.Count > 0)
                {
                    if (ePropType == EEquipItemPropType.Suit || ePropType == EEquipItemPropType.EEquipItemPropType_EquipSmelt)
                    {
                        return;
                    }
                    else
                    {
                        // ResizeProps with clearOld true calls ClearAllBasePropPanrl, so the
                        // unappraised placeholder added just above is held aside and kept.
                        GameObject objInCompleteItemPanel = m_objInCompleteItemPanel;
                        m_objInCompleteItemPanel = null;
                        this.ResizeProps(ePropType, arrPropInfo.Count, true);
                        m_objInCompleteItemPanel = objInCompleteItemPanel;
                    }
                    // Iterates the rows actually created. If ResizeProps stopped early on a failed
                    // load, trailing properties get no row, and arrPropInfo[i] stays in range
                    // because rows never outnumber arrPropInfo.Count.
                    for (int i = 0; i < m_ltPropItems.Count; i++)
                    {
                        CEquipItemPropInfo aParopInfo = arrPropInfo[i];
                        CEquipItemPropInfo aPropStrengthAddInfo = null;
                        // The strengthen-add list may be shorter than the property list; rows past
                        // its end get null.
                        if (arrPropStrengthAddInfo != null && i < arrPropStrengthAddInfo.Count)
                        {
                            aPropStrengthAddInfo = arrPropStrengthAddInfo[i];
                        }
                        // A null property leaves its row in the table with no data set, so row i
                        // always corresponds to property i.
                        if (aParopInfo != null)
                        {
                            UiEquipmentPropItemPanel aEquipPopInfo = m_ltPropItems[i];
                            if (ePropType == EEquipItemPropType.Strengthen) // 强化
                            {
                                // Only Strengthen rows receive callBack. The fourth argument
                                // alternates by index: true for rows 0, 2 and 4, false for rows 1
                                // and 3.
                                aEquipPopInfo.Setup(aParopInfo, aPropStrengthAddInfo, callBack, i % 2 == 0, IsHide);
                            }
                            else if (ePropType == EEquipItemPropType.EEquipItemPropType_AmuletEquipSpecial)
                            {
                                // AmuletEquipSpecial rows differ from the default branch only by
                                // the extra trailing true.
                                aEquipPopInfo.Setup(aParopInfo, aPropStrengthAddInfo, null, i % 2 == 0, IsHide, true);
                            }
                            else
                            {
                                aEquipPopInfo.Setup(aParopInfo, aPropStrengthAddInfo, null, i % 2 == 0, IsHide);
                            }
                            if (ePropType == EEquipItemPropType.EEquipItemPropType_New)
                            {
                                // New rows have any Animator on the prefab switched off; the
                                // appraisal display later controls their visibility through
                                // SetVisible.
                                Animator aAnimator = aEquipPopInfo.GetComponent<Animator>();
                                if (aAnimator != null)
                                {
                                    aAnimator.enabled = false;
                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// 删除未解锁面板
        /// </summary>
        public void RemoveIncompletePanel()
        {
            // Needs UiLogic to remove the placeholder. When UiLogic is null the reference is kept,
            // so a later call can still remove it.
            if (UiLogic != null && m_objInCompleteItemPanel != null)
            {
                UiLogic.RemovePanel(m_objInCompleteItemPanel);
                m_objInCompleteItemPanel = null;
            }
        }

        // type 重铸属性和显示属性
        public void ResizeProps(EEquipItemPropType ePropType, int count, bool clearOld = true)
        {
            // Every property type maps to the same attribute row prefab, so ePropType does not
            // change what is built.
            string strEquipPropItemPath = string.Empty;
            strEquipPropItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/Attribute_List_Model.prefab";

            ResizeProps(strEquipPropItemPath, count, clearOld);
        }
        /// <summary>
        /// Creates rows that have only UiLogic and Init set, leaving the data to the caller. With
        /// clearOld true, everything ClearAllBasePropPanrl owns is removed first (jewel rows and
        /// placeholder too), and count 3 then creates rows 0, 1 and 2. With clearOld false, count
        /// is overwritten by the current row count, so no rows are added and only Reposition runs.
        /// </summary>
        public void ResizeProps(string path, int count, bool clearOld = true)
        {
            if (uiTablePropList == null)
            {
                return;
            }

            if (clearOld)
            {
                ClearAllBasePropPanrl();
                m_ltPropItems = new List<UiEquipmentPropItemPanel>();
            }
            else
            {
                count = m_ltPropItems.Count;
            }

            for (int nCnt = m_ltPropItems.Count; nCnt < count; nCnt++)
            {
                GameObject aEquipPropItemObj = UiLogic.AddPanelWithPathAndLoacalData(path, uiTablePropList.transform);
                if (aEquipPropItemObj == null)
                {
                    // Returns without Reposition, leaving fewer than count rows; callers that fill
                    // by the row count still stay in range.
                    return;
                }
                UiEquipmentPropItemPanel aEquipPropItemPanel = aEquipPropItemObj.GetComponent<UiEquipmentPropItemPanel>();
                if (aEquipPropItemPanel == null)
                {
                    UiLogic.RemovePanel(aEquipPropItemObj);
                    return;
                }
                aEquipPropItemPanel.UiLogic = UiLogic;
                aEquipPropItemPanel.Init();

                m_ltPropItems.Add(aEquipPropItemPanel);

            }

            if (uiTablePropList != null)
            {
                uiTablePropList.Reposition();
            }
        }
        /// <summary>
        /// 设置属性显示鉴定灰色样式
        /// </summary>
        /// <param name="key"> false灰色</param>
        public void SetPropHide(bool key = false)
        {
            // Does nothing until some Setup has recorded the New type, and then applies the same
            // visibility to every row.
            if (m_ltPropItems != null && m_ePropType == EEquipItemPropType.EEquipItemPropType_New)
            {
                for (int nCnt = 0; nCnt < m_ltPropItems.Count; nCnt++)
                {
                    m_ltPropItems[nCnt].SetVisible(key);
                }
            }
        }

        public void SetPropShow()
        {

        }
        /// <summary>
        /// 设置属性鉴定结果
        /// </summary>
        /// <param name="nCount">衍生属性条数</param>
        public void SetPropShow(int nCount, EEquipAppraisalEffectType type)
        {
            // nCount is a one-based row number: 1 targets m_ltPropItems[0], and 0 or any number
            // above the row count does nothing.
            if (m_ltPropItems != null
              && m_ePropType == EEquipItemPropType.EEquipItemPropType_New
              )
            {
                nCount = nCount - 1;
                if (nCount >= 0 && m_ltPropItems.Count > nCount)
                {
                    //注意部件表中hue值
                    GameObject aEffectObj = AddPropShowEffect(type, m_ltPropItems[nCount].transform, m_ltPropItems[nCount]);

                    // The delegate uses the decremented index captured here. For the NULL type it
                    // does nothing, so that row is not made visible by this call.
                    TimeCallBack.DelegateNormalCallBack aDelegateCallBack = (System.Object obj) =>
                    {
                        if (type != EEquipAppraisalEffectType.EEquipAppraisalEffectType_NULL)
                        {
                            m_ltPropItems[nCount].SetVisible(true);
                        }
                    };

                    // Delay values: 1.0 for Perfect and for NULL, 0.3 for every other type.
                    float fTimeInterval = 0.3f;
                    if (type == EEquipAppraisalEffectType.EEquipAppraisalEffectType_Perfect)
                    {
                        fTimeInterval = 1.0f;
                    }
                    else if (type == EEquipAppraisalEffectType.EEquipAppraisalEffectType_NULL)
                    {
                        fTimeInterval = 1f;
                    }

                    // A one-shot callback owned by delayShowTimeObj, so StopAllSelf in Release
                    // cancels any that have not yet fired.
                    TimeCallBack.BeginForNormalCallBack(
                                    delayShowTimeObj,
                                    fTimeInterval,
                                    aDelegateCallBack,
                                    TimeCallBack.E_Style.E_Style_Once
                                    );
                }
            }
        }
        /// <summary>
        /// Calls RemoveCompleteEffect on every property row, whether or not an effect was attached
        /// to it.
        /// </summary>
        public void RemoveEquipAppraEffect()
        {
            if (m_ltPropItems != null)
            {
                for (int i = 0; i < m_ltPropItems.Count; i++)
                {
                    m_ltPropItems[i].RemoveCompleteEffect();
                }
            }
        }
        /// <summary>
        /// 取消衍生道具附件
        /// </summary>
        /// <param name="nCount"></param>
        public void RemoveEquipPropItem(int nCount)
        {
            // The number is one-based: removing 2 from rows [a, b, c] releases b, removes its
            // object and leaves [a, c], so number 2 now refers to c.
            int nPropCnt = nCount - 1;
            if (m_ltPropItems != null && m_ltPropItems.Count > nPropCnt
              && nPropCnt >= 0
              )
            {
                m_ltPropItems[nPropCnt].Release();
                UiLogic.RemovePanel(m_ltPropItems[nPropCnt].gameObject);
                m_ltPropItems.RemoveAt(nPropCnt);
            }
        }
        private GameObject AddPropShowEffect(EEquipAppraisalEffectType type, Transform target, UiEquipmentPropItemPanel panel)
        {
            GameObject effObj = null;
            int effId = 0;
            // Maps the three appraisal results to effect ids; any other type leaves effId at 0,
            // and an effect then loads only if SourceData.Dict holds that key.
            switch (type)
            {
                case EEquipAppraisalEffectType.EEquipAppraisalEffectType_Perfect:
                    effId = 91100766;
                    break;
                case EEquipAppraisalEffectType.EEquipAppraisalEffectType_Success:
                    effId = 91100767;
                    break;
                case EEquipAppraisalEffectType.EEquipAppraisalEffectType_NULL:
                    effId = 91100765;
                    break;
            }
            if (panel != null)
            {
                SourceData data;
                // The loaded effect is stored on the row through SetCompleteEffect; nothing loads
                // when panel is null or the id is missing from the table.
                if (SourceData.Dict.TryGetValue(effId, out data))
                {
                    panel.SetCompleteEffect(EffectLoader.LoadEffect(data, target, (transform, prs) =>
                    {
                        // Puts the loaded effect on the same layer as the row it is parented to.
                        CEngineTools.ChangeLayer(transform, target.gameObject.layer);
                    }));
                }
            }

            return effObj;
        }

        /// <summary>
        /// Shows up to three base-property rows from an item's random boxes without clearing
        /// m_ltPropItems. It returns early on null data or null equip, after the title and labels
        /// are already set.
        /// </summary>
        public void ShowDataItemList(ItemBaseData aItemData)
        {
            if (aItemData == null)
            {
                return;
            }

            if (uiLabelStrenthLevel != null)
            {
                uiLabelStrenthLevel.gameObject.SetActive(false);
            }

            this.ClearEquipItemPanel();

            if (ltEuqipPropItemPanel == null)
            {
                ltEuqipPropItemPanel = new List<UiEquipmentPropItemPanel>();
            }

            if (uiLabelTitle != null)
            {
                uiLabelTitle.text = CTools.GetTextByStrID(90090156);
            }
            if (uiLabelUncheckPropNum != null)
            {
                uiLabelUncheckPropNum.gameObject.SetActive(false);
            }
            PropertyBoxData aPropertyBoxData = null;

            if (aItemData.equip == null)
            {
                return;
            }
            // The even/odd flag is read before each call, and m_nIndex grows only when a row
            // object loads. If box1 is 0 it is skipped, so box2 gets true and box3 gets false.
            m_nIndex = 0;
            SetupCenterAttribute(aItemData.equip.basic_prop_rndbox1, aItemData, aPropertyBoxData, m_nIndex % 2 == 0);
            SetupCenterAttribute(aItemData.equip.basic_prop_rndbox2, aItemData, aPropertyBoxData, m_nIndex % 2 == 0);
            SetupCenterAttribute(aItemData.equip.basic_prop_rndbox3, aItemData, aPropertyBoxData, m_nIndex % 2 == 0);

            if (uiTablePropList != null)
            {
                uiTablePropList.Reposition();
            }
        }
        /// <summary>
        /// 详情界面基础属性随机盒子（非鉴定）
        /// </summary>
        /// <param name="nBasicPropRnbnox"></param>
        /// <param name="aItemData"></param>
        private void SetupCenterAttribute(int nBasicPropRnbnox, ItemBaseData aItemData, PropertyBoxData aPropertyBoxData, bool bIsHide = false)
        {
            //将道具加入属性列表
            if (uiTablePropList != null && UiLogic != null && nBasicPropRnbnox != 0 && aItemData != null)
            {
                // A box id of 0 means no box, and no row is added. The row is tracked for clearing
                // as soon as it exists, but Init and SetupMallItemDetail run only when the box and
                // its first random entry are found in the tables.
                UiEquipmentPropItemPanel aEquipPropItemPanel = null;
                GameObject aEquipPropItemObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/Attribute_List_Model.prefab", uiTablePropList.transform);
                if (aEquipPropItemObj != null)
                {
                    aEquipPropItemPanel = aEquipPropItemObj.GetComponent<UiEquipmentPropItemPanel>();
                    if (aEquipPropItemPanel != null)
                    {

                        ltEuqipPropItemPanel.Add(aEquipPropItemPanel);
                        // The aPropertyBoxData argument is always overwritten by this lookup, so
                        // the value the caller passes is not used.
                        PropertyBoxData.Dict.TryGetValue(nBasicPropRnbnox, out aPropertyBoxData);
                        if (aPropertyBoxData != null)
                        {
                            int[] arrPropRnds = aPropertyBoxData.arrPropRnds;
                            aEquipPropItemPanel.UiLogic = UiLogic;
                            aEquipPropItemPanel.Init();

                            // Only the first random property id of the box is shown; any further
                            // ids are not read.
                            if (arrPropRnds.Length > 0)
                            {
                                PropertyRndData aPropertyRndData = null;
                                PropertyRndData.Dict.TryGetValue(arrPropRnds[0], out aPropertyRndData);
                                if (aPropertyRndData != null)
                                {
                                    aEquipPropItemPanel.SetupMallItemDetail(aPropertyRndData, aItemData);
                                }
                            }
                        }
                    }
                    // Counts every loaded object, including one without the row component, so the
                    // flag sequence follows loaded objects rather than filled rows.
                    m_nIndex++;


                }
            }
            if (uiTablePropList != null)
            {
                uiTablePropList.Reposition();
            }
        }
        /// <summary>
        ///信物装备（天赋直接显示属性，A的匹配类型 万分比B的显示到属性列表，C的属性）
        /// </summary>
        /// <param name="aItemData"></param>
        /// <param name="isNormalPro">是否普通属性，否是上阵属性</param>
        public void SetAmuletEquipData(ItemBaseData aItemData, bool isNormalPro = true)
        {
            // Removes earlier data-table rows, sets the title by isNormalPro, and fills rows from
            // one fixed AmuletTalentData key. aItemData is only checked for null and for a null
            // equip.
            if (aItemData == null)
            {
                return;
            }

            if (uiLabelStrenthLevel != null)
            {
                uiLabelStrenthLevel.gameObject.SetActive(false);
            }

            this.ClearEquipItemPanel();

            if (ltEuqipPropItemPanel == null)
            {
                ltEuqipPropItemPanel = new List<UiEquipmentPropItemPanel>();
            }

            if (uiLabelTitle != null)
            {
                if (isNormalPro)
                {
                    uiLabelTitle.text = CTools.GetTextByStrID(90172250);
                }
                else
                {
                    uiLabelTitle.text = CTools.GetTextByStrID(90172251);
                }
            }
            if (uiLabelUncheckPropNum != null)
            {
                uiLabelUncheckPropNum.gameObject.SetActive(false);
            }

            if (aItemData.equip == null)
            {
                return;
            }

            AmuletTalentData skilldata;
            // Leaves skilldata null when the key is missing from the table.
            AmuletTalentData.Dict.TryGetValue(
                        75800001,
                        out skilldata
                        );

            SetupAmuletEquipCenterAttribute(skilldata, isNormalPro);

            if (uiTablePropList != null)
            {
                uiTablePropList.Reposition();
            }
        }
        /// <summary>
        /// Each list entry becomes a row found through PropertyData by its nID. These rows are
        /// tracked for clearing, but unlike the other builders no UiLogic or Init is set on them.
        /// </summary>
        private void SetupAmuletEquipCenterAttribute(AmuletTalentData talentData, bool bNormalPro)
        {
            //将道具加入属性列表
            if (uiTablePropList != null && UiLogic != null)
            {
                if (bNormalPro)
                {
                    for (int i = 0; i < talentData.amulettalentprop.Count; i++)
                    {
                        UiEquipmentPropItemPanel aEquipPropItemPanel = null;
                        GameObject aEquipPropItemObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/Attribute_List_Model.prefab", uiTablePropList.transform);
                        if (aEquipPropItemObj != null)
                        {
                            aEquipPropItemPanel = aEquipPropItemObj.GetComponent<UiEquipmentPropItemPanel>();
                            if (aEquipPropItemPanel != null)
                            {

                                ltEuqipPropItemPanel.Add(aEquipPropItemPanel);
                                PropertyData aPropertyData = null;
                                PropertyData.Dict.TryGetValue(
                                    talentData.amulettalentprop[i].nID
                                    , out aPropertyData
                                    );
                                if (aPropertyData != null)
                                {
                                    // Normal talent values are shown as plain integers through
                                    // ToString, with both flags false.
                                    aEquipPropItemPanel.SetPorpertyInfoByStrValue(aPropertyData, talentData.amulettalentprop[i].nValue.ToString(), false, false);
                                }

                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < talentData.amulettalentpropspe.Count; i++)
                    {
                        UiEquipmentPropItemPanel aEquipPropItemPanel = null;
                        GameObject aEquipPropItemObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/Attribute_List_Model.prefab", uiTablePropList.transform);
                        if (aEquipPropItemObj != null)
                        {
                            aEquipPropItemPanel = aEquipPropItemObj.GetComponent<UiEquipmentPropItemPanel>();
                            if (aEquipPropItemPanel != null)
                            {

                                ltEuqipPropItemPanel.Add(aEquipPropItemPanel);
                                PropertyData aPropertyData = null;
                                PropertyData.Dict.TryGetValue(
                                    talentData.amulettalentpropspe[i].nID
                                    , out aPropertyData
                                    );
                                if (aPropertyData != null)
                                {
                                    // Integer division before the percent sign: an nValue of 125
                                    // shows "12%", and 7 shows "0%".
                                    string strOut = (talentData.amulettalentpropspe[i].nValue / 10) + "%";
                                    aEquipPropItemPanel.SetPorpertyInfoByStrValueAndColorFormat(aPropertyData, strOut, CTools.GetTextByStrID(90172441));
                                }

                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 未点亮的属性
        /// </summary>
        public void SetDataAddProp()
        {
            // Appends one placeholder row marked incomplete with SetInComplete(null). It does not
            // clear earlier rows, so each call adds another row to ltEuqipPropItemPanel.
            if (uiLabelStrenthLevel != null)
            {
                uiLabelStrenthLevel.gameObject.SetActive(false);
            }

            if (ltEuqipPropItemPanel == null)
            {
                ltEuqipPropItemPanel = new List<UiEquipmentPropItemPanel>();
            }

            if (ltEuqipPropItemPanel == null)
            {
                ltEuqipPropItemPanel = new List<UiEquipmentPropItemPanel>();
            }

            if (uiLabelTitle != null)
            {
                uiLabelTitle.text = CTools.GetTextByStrID(90090184);
            }
            if (uiLabelUncheckPropNum != null)
            {
                uiLabelUncheckPropNum.gameObject.SetActive(false);
            }
            UiEquipmentPropItemPanel aEquipPropItemPanel = null;
            GameObject aEquipPropItemObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/Attribute_List_Model.prefab", uiTablePropList.transform);
            if (aEquipPropItemObj != null)
            {
                aEquipPropItemPanel = aEquipPropItemObj.GetComponent<UiEquipmentPropItemPanel>();
                if (aEquipPropItemPanel != null)
                {
                    aEquipPropItemPanel.UiLogic = UiLogic;
                    aEquipPropItemPanel.Init();
                    aEquipPropItemPanel.SetInComplete(null);
                    ltEuqipPropItemPanel.Add(aEquipPropItemPanel);
                }
            }
            if (uiTablePropList != null)
            {
                uiTablePropList.Reposition();
            }
        }
        /// <summary>
        /// Removes only data-table rows; it is called from Release and before each data-table
        /// rebuild that clears.
        /// </summary>
        private void ClearEquipItemPanel()
        {
            if (UiLogic != null)
            {
                if (ltEuqipPropItemPanel != null)
                {
                    ToolsForUI.ClearPanelList(ref ltEuqipPropItemPanel, UiLogic);
                }
            }
        }

        /// <summary>
        /// Appends jewel rows without removing earlier ones. A nonzero DragonDevourLevel gives a
        /// single devour row; otherwise there is one row per inlay position plus an optional
        /// common-property row. Nothing is built without a table, UiLogic or inlay info.
        /// </summary>
        public void SetUp(CEquipItemCell aEquipCell, bool IsCheckSelf = true)
        {
            if (uiTablePropList == null || UiLogic == null) return;

            if (aEquipCell != null && aEquipCell.InlayPosInfo != null)
            {
                if (m_ltEquipJewelItems == null)
                {
                    m_ltEquipJewelItems = new List<UiEquipTipsJewelPanel>();
                }
                if (m_ltPropItems == null)
                {
                    m_ltPropItems = new List<UiEquipmentPropItemPanel>();
                }

                // The devour path replaces the per-slot rows and the common-property row entirely.
                if (aEquipCell.DragonDevourLevel != 0)
                {
                    JewelDragonDevourData aJewelDragonDevourData;
                    JewelDragonDevourData.Dict.TryGetValue(aEquipCell.DragonDevourLevel, out aJewelDragonDevourData);
                    if (aJewelDragonDevourData != null)
                    {
                        GameObject aEquipPropItemObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/AttributeList_JeweModel.prefab", uiTablePropList.transform);
                        if (aEquipPropItemObj != null)
                        {
                            UiEquipTipsJewelPanel aEquipPropItemPanel = aEquipPropItemObj.GetComponent<UiEquipTipsJewelPanel>();
                            if (aEquipPropItemPanel != null)
                            {
                                aEquipPropItemPanel.UiLogic = UiLogic;
                                aEquipPropItemPanel.Init();

                                aEquipPropItemPanel.SetDragonDevourJewel(aJewelDragonDevourData.d_level);

                                m_ltEquipJewelItems.Add(aEquipPropItemPanel);
                            }
                            else
                            {
                                // A prefab missing the jewel component is removed again so that no
                                // untracked object remains in the table.
                                UiLogic.RemovePanel(aEquipPropItemObj);
                            }
                        }
                    }
                }
                else
                {

                    UiEquipTipsJewelPanel aEquipPropItemPanel = null;


                    JewelConfigData aJewelConfigData;
                    JewelConfigData.Dict.TryGetValue(aEquipCell.PartId, out aJewelConfigData);

                    // Slot rows are built only when the part's config and its OpenLevelLimit both
                    // exist; OpenLevelLimit is not read beyond this check.
                    if (aJewelConfigData == null || aJewelConfigData.OpenLevelLimit == null)
                    {
                    }
                    else
                    {

                        // One row per inlay position, in list order.
                        int count = aEquipCell.InlayPosInfo.Count;
                        for (int i = 0; i < count; i++)
                        {
                            GameObject aEquipPropItemObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/AttributeList_JeweModel.prefab", uiTablePropList.transform);

                            if (aEquipPropItemObj != null)
                            {
                                aEquipPropItemPanel = aEquipPropItemObj.GetComponent<UiEquipTipsJewelPanel>();
                                if (aEquipPropItemPanel != null)
                                {
                                    aEquipPropItemPanel.UiLogic = UiLogic;
                                    aEquipPropItemPanel.Init();

                                    if (i < aEquipCell.InlayPosInfo.Count)
                                    {
                                        // A JewelId of 0 marks an empty slot, shown with a gray
                                        // sprite and open state set to true; filled slots get the
                                        // jewel's own setup.
                                        if (aEquipCell.InlayPosInfo[i].JewelId != 0)
                                        {
                                            aEquipPropItemPanel.SetupJewel(aEquipCell.InlayPosInfo[i]);

                                        }
                                        else
                                        {
                                            aEquipPropItemPanel.SetSpriteGray(true);
                                            aEquipPropItemPanel.SetJewelOpenState(true);
                                        }
                                    }

                                    m_ltEquipJewelItems.Add(aEquipPropItemPanel);
                                }
                                else
                                {
                                    UiLogic.RemovePanel(aEquipPropItemObj);
                                    aEquipPropItemObj = null;
                                }
                            }
                        }

                    }

                    // Runs whether or not slot rows were built, so a missing config still produces
                    // a common-property row, with id and value left at 0.
                    if (aEquipCell.BOpenCommonProperty)
                    {
                        if (aEquipCell.CommonPropertyId > 0)
                        {
                            SetJewelCommonProperty(aJewelConfigData, aEquipCell.CommonPropertyId, aEquipCell.CommonPropertyLevel);
                        }
                    }
                }


                // A single layout pass covers the slot rows and the common-property row.
                uiTablePropList.Reposition();
            }
        }

        /// <summary>
        /// Creates the common-property row and stores it in its own field rather than a list, then
        /// lays out the table. When the config or level lookup fails, the row still receives id 0
        /// and value 0.
        /// </summary>
        void SetJewelCommonProperty(JewelConfigData aJewelConfigData, int nId, int nLevel)
        {
            GameObject aEquipPropItemObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonItemTipsWindow/Attribute_List_Model.prefab", uiTablePropList.transform);

            if (aEquipPropItemObj != null)
            {
                m_uiEquipJewelAddPropPanel = aEquipPropItemObj.GetComponent<UiEquipmentPropItemPanel>();
                if (m_uiEquipJewelAddPropPanel != null)
                {
                    m_uiEquipJewelAddPropPanel.UiLogic = UiLogic;
                    m_uiEquipJewelAddPropPanel.Init();

                    int nPropId = 0;
                    int nPropValue = 0;

                    IdAndIntValue propValue = null;
                    if (aJewelConfigData != null)
                    {
                        // nId picks CommonProperties1 or CommonProperties2, and nLevel counts from
                        // one: level 3 reads entry 2, if that list has more than two entries.
                        if (nId == 1)
                        {
                            if (aJewelConfigData.CommonProperties1 != null && aJewelConfigData.CommonProperties1.Count > nLevel - 1)
                            {
                                // Only the first property of the level's entry is shown.
                                propValue = aJewelConfigData.CommonProperties1[nLevel - 1][0];
                            }
                        }
                        else if (nId == 2)
                        {
                            if (aJewelConfigData.CommonProperties2 != null && aJewelConfigData.CommonProperties2.Count > nLevel - 1)
                            {
                                propValue = aJewelConfigData.CommonProperties2[nLevel - 1][0];
                            }
                        }

                        if (propValue != null)
                        {
                            nPropId = propValue.nID;
                            nPropValue = propValue.nValue;
                        }
                    }

                    m_uiEquipJewelAddPropPanel.SetJewelLinkProp(nPropId, nPropValue);
                }
                else
                {
                    UiLogic.RemovePanel(aEquipPropItemObj);
                    aEquipPropItemObj = null;
                }

                if (uiTablePropList != null)
                {
                    uiTablePropList.Reposition();
                }
            }

        }

        //Jewel共鸣属性表里的两个id是相同属性不同数值的
        void AddJewelProps(List<IdAndIntValue> propList, ref Dictionary<int, int> propDic)
        {
            // Sums values per property id into propDic, so repeated ids accumulate:
            // [(5,10),(5,4),(7,1)] yields {5:14, 7:1}, added on top of any values already in the
            // dictionary.
            for (int i = 0; i < propList.Count; i++)
            {
                if (propDic.ContainsKey(propList[i].nID))
                {
                    propDic[propList[i].nID] += propList[i].nValue;
                }
                else
                {
                    propDic.Add(propList[i].nID, propList[i].nValue);
                }
            }
        }
    }


}
