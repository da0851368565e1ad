/*
 * Drives the dragon-devour tab of the jewel window: it lists devour materials and jewels from the
 * bag, lets the player toggle stacks into a selection, and previews the level, experience bar and
 * attribute gains that devouring them would give. Data comes from the shared UIPartJewelLogic
 * (current level record and server experience) and from config tables. Each click on a list cell
 * updates m_dicSelectItems and then recomputes the preview through GetPreviewData,
 * RefreshCenterShow and RefreshPropListShow. The devour button only hands the selection to the
 * logic, and SetUi rebuilds the whole tab from fresh data. Init must run before any other method,
 * because most of them use JewelLogic without a null check.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using LiteCommon;
    using LiteExtra;
    using System.Collections.Generic;
    using UnityEngine;

    public class UiJewelDragonDevourPanel : NGUIPanelBase
    {
        #region Inspector
        [SerializeField, Header("中部区域总体")]
        private GameObject m_objCenter = null;
        [SerializeField, Header("底部区域总体")]
        private GameObject m_objBottom = null;
        [SerializeField, Header("右部区域总体")]
        private GameObject m_objRight = null;
        [SerializeField, Header("其他显示的总体")]
        private GameObject m_objBg = null;
        [SerializeField, Header("当前经验值进度")]
        private UIProgressBar m_barCurrentExp = null;
        [SerializeField, Header("预览经验值进度")]
        private UIProgressBar m_barPreviewExp = null;

        [SerializeField, Header("预览经验值播放时间")]
        private float m_fPreviewAniTime = 1;

        [SerializeField, Header("Label等级")]
        private UILabel m_uiLabelLv = null;
        [SerializeField, Header("Label经验")]
        private UILabel m_uiLabelExp = null;
        [SerializeField, Header("Label预览等级")]
        private UILabel m_uiLabelLvPreview = null;
        [SerializeField, Header("Label预览经验")]
        private UILabel m_uiLabelExpPreview = null;
        [SerializeField, Header("预览箭头等级")]
        private GameObject m_objPreviewLv = null;
        [SerializeField, Header("预览箭头经验")]
        private GameObject m_objPreviewExp = null;
        [SerializeField, Header("Label阶段提示")]
        private UILabel m_uiLabelHint = null;

        [SerializeField, Header("龙噬吞噬成功特效")]
        private UiEffectLoadPanel m_efDevourSucc = null;
        [SerializeField, Header("龙噬满级特效")]
        private UiEffectLoadPanel m_efDevourTopLevel = null;
        [SerializeField, Header("龙噬未满级特效")]
        private UiEffectLoadPanel m_efDevourNotTopLevel = null;

        [SerializeField, Header("龙噬宝石说明")]
        private GameObject m_objDescription = null;
        [SerializeField, Header("Table属性表")]
        private UITable m_TableProp = null;
        [SerializeField, Header("属性表Scroll")]
        private UIScrollView m_PropScroll = null;
        [SerializeField, Header("右侧宝石列表")]
        private RENLABEXListControl m_listControl = null;

        [SerializeField, Header("宝石合成按钮")]
        private GameObject m_objCombineBtn = null;
        [SerializeField, Header("宝石合成按钮红点")]
        private GameObject m_objCombineBtnRed = null;
        [SerializeField, Header("获取宝石按钮")]
        private GameObject m_objRightGetJewel = null;
        [SerializeField, Header("吞噬宝石按钮")]
        private GameObject m_objDevourJewel = null;
        [SerializeField, Header("吞噬宝石按钮红点")]
        private GameObject m_objDevourJewelRed = null;

        [SerializeField, Header("无宝石显示Obj")]
        private GameObject m_objNone = null;
        #endregion

        /// <summary>
        /// Set by casting UiLogic in Init; it stays null if the owner logic is of another type.
        /// </summary>
        private UIPartJewelLogic JewelLogic = null;

        /// <summary>
        /// Rows of the right-hand list, one per model id with merged counts; OnSetUpPanel indexes
        /// into it, so it must match the cell count given to m_listControl.
        /// </summary>
        private List<RENLABEX.Game.CNormalItemInfo> m_ltShowJewels = new List<RENLABEX.Game.CNormalItemInfo>();

        /// <summary>
        /// Selected stacks keyed by model id, each holding the list row itself, so devouring a
        /// selection counts the whole stack (nCount), not one item.
        /// </summary>
        private Dictionary<int, RENLABEX.Game.CNormalItemInfo> m_dicSelectItems = new Dictionary<int, RENLABEX.Game.CNormalItemInfo>();
        public Dictionary<int, RENLABEX.Game.CNormalItemInfo> dicSelectItems { get { return m_dicSelectItems; } }

        /// <summary>
        /// Attribute row panels built by ToolsForUI.AddPanelList; null until the first build and
        /// cleared before each rebuild.
        /// </summary>
        private List<UiEquipmentPropItemPanel> m_ltPropItems = null;
        private List<DevourPropDetail> m_ltProps = new List<DevourPropDetail>();

        /// <summary>
        /// Preview record last passed to RefreshPropListShow; OnClickDevourItem compares it by
        /// reference so the attribute table is rebuilt only when the previewed level changes.
        /// </summary>
        private JewelDragonDevourData m_previewData = null;

        /// <summary>
        /// Target fill (0..1) of the preview bar; the animation eases toward it, and the
        /// non-animated path writes it directly.
        /// </summary>
        private float m_fPreviewExpProgress;

        public override void Init()
        {
            base.Init();
            // Every later method reads this field, so Init has to run first.
            JewelLogic = base.UiLogic as UIPartJewelLogic;
            if (m_listControl != null)
            {
                // The list calls back into OnSetUpPanel to fill each visible cell by index.
                m_listControl.EventSetupObj = OnSetUpPanel;
            }
            ToolsForUI.AddClickEvent(m_objRightGetJewel, OnClickGetJewel);
            ToolsForUI.AddClickEvent(m_objCombineBtn, OnClickCombine);
            ToolsForUI.AddClickEvent(m_objDevourJewel, OnClickDevour);
            ToolsForUI.AddClickEvent(m_objDescription, OnClickHelp);
        }

        public override void Release()
        {
            // Timers are stopped first so RefreshProgress cannot run against the state cleared
            // below.
            TimeCallBack.StopAllSelf(this);
            m_fPreviewExpProgress = 0;
            m_dicSelectItems.Clear();
            m_previewData = null;
            m_ltShowJewels.Clear();
            m_ltProps.Clear();
            if (m_listControl != null)
            {
                // Detached before releasing the list so it cannot request new cells while it tears
                // down.
                m_listControl.EventSetupObj = null;
                m_listControl.Release(base.UiLogic);
            }
            if (m_efDevourSucc != null)
            {
                m_efDevourSucc.Release();
            }
            if (m_efDevourTopLevel != null)
            {
                m_efDevourTopLevel.Release();
            }
            if (m_efDevourNotTopLevel != null)
            {
                m_efDevourNotTopLevel.Release();
            }
            // Returns the pooled attribute row panels to the UI logic.
            ToolsForUI.ClearPanelList(ref m_ltPropItems, base.UiLogic);
            base.Release();
        }

        public void SetVisible(bool bIsShow)
        {
            CTools.SetActive(m_objCenter, bIsShow);
            CTools.SetActive(m_objBottom, bIsShow);
            CTools.SetActive(m_objRight, bIsShow);
            CTools.SetActive(m_objBg, bIsShow);
            // Showing rebuilds everything from current data, while hiding drops the selection and
            // cached preview so the tab opens fresh next time.
            if (bIsShow)
            {
                SetUi();
            }
            else
            {
                m_dicSelectItems.Clear();
                m_previewData = null;
            }
        }

        public void SetUi(bool bIsShowDevourEff = false)
        {
            // Without both the server state and the current level record nothing can be drawn, so
            // the previous contents stay as they are.
            if (JewelLogic.CurrentServerData == null || JewelLogic.CurrentDevourData == null)
            {
                return;
            }
            // The selection is cleared before the list refresh so recycled cells come up
            // unselected and the preview computed at the end is empty.
            m_dicSelectItems.Clear();
            RefreshRightJewels();
            ResetRedPoints();

            if (m_uiLabelLv != null)
            {
                m_uiLabelLv.text = JewelLogic.CurrentDevourData.d_level.ToString();
            }
            if (m_uiLabelExp != null)
            {
                // A continue_id of zero or less means no next level, so a fixed text replaces the
                // "current / required" numbers.
                if (JewelLogic.CurrentDevourData.continue_id <= 0)
                {
                    m_uiLabelExp.text = CTools.GetTextByStrID(90172076);
                }
                else
                {
                    m_uiLabelExp.text = CTools.GetTextByStrID(90098343,
                                                        ToolsForUI.GetOverCount(JewelLogic.CurrentServerData.DragonDevourExp),
                                                        ToolsForUI.GetOverCount(JewelLogic.CurrentDevourData.levelup_exp));
                }

            }
            // The same max-level test decides the bar fill and which of the two level effects is
            // shown.
            bool bIsMax = (JewelLogic.CurrentDevourData.continue_id <= 0);

            float fCurrentExp = 0;
            // Guards the division; for example 50 exp toward a 200 requirement gives 0.25, and
            // values beyond the requirement are clamped to 1.
            if (JewelLogic.CurrentDevourData.levelup_exp != 0)
            {
                fCurrentExp = Mathf.Clamp(((float)JewelLogic.CurrentServerData.DragonDevourExp) / JewelLogic.CurrentDevourData.levelup_exp, 0f, 1f);
            }

            this.m_fPreviewExpProgress = fCurrentExp;

            if (m_barCurrentExp != null)
            {
                // At max level the bar is drawn full whatever the stored experience is.
                m_barCurrentExp.value = bIsMax ? 1 : fCurrentExp;
            }
            if (m_barPreviewExp != null)
            {
                m_barPreviewExp.value = this.m_fPreviewExpProgress;
            }

            if (m_uiLabelHint != null)
            {
                m_uiLabelHint.text = CTools.GetTextByStrID(JewelLogic.CurrentDevourData.attri_txt);
            }
            if (m_efDevourSucc != null)
            {
                // The success effect only plays when the caller asks for it, such as after a
                // devour; plain refreshes pass false and hide it.
                m_efDevourSucc.SetActive(bIsShowDevourEff);
            }
            if (m_efDevourTopLevel != null)
            {
                m_efDevourTopLevel.SetActive(bIsMax);
            }
            if (m_efDevourNotTopLevel != null)
            {
                m_efDevourNotTopLevel.SetActive(!bIsMax);
            }
            // With the selection just cleared, GetPreviewData returns null here, so this hides the
            // preview widgets and shows the attributes without gains.
            RefreshPreviewShow();
        }

        /// <summary>
        /// Runs the same pipeline as a list click but without the bar animation; it reads
        /// CurrentServerData directly, so that data must be present.
        /// </summary>
        public void RefreshPreviewShow()
        {
            long previewExp = JewelLogic.CurrentServerData.DragonDevourExp;
            // previewExp goes in as the current experience and comes back as the leftover
            // experience inside the previewed level.
            JewelDragonDevourData devourData = GetPreviewData(ref previewExp);
            RefreshCenterShow(devourData, previewExp);
            RefreshPropListShow(JewelLogic.CurrentDevourData, devourData);
        }

        public void ResetRedPoints()
        {
            bool bIsDevourRed = false;
            if (JewelLogic.CurrentServerData != null)
            {
                // The devour red dot mirrors a flag kept on the server data; it is hidden when
                // there is no server data.
                bIsDevourRed = JewelLogic.CurrentServerData.m_nRedKey;
            }
            CTools.SetActive(m_objDevourJewelRed, bIsDevourRed);

            bool bIsComBineRed = false;
            // The combine red dot is only considered when the combine feature is unlocked.
            bool bIsOpenCombine = JewelLogic.MoudlePlay.IsOpenFunction(E_UIForType.UI_JewelCombine);
            if (bIsOpenCombine)
            {
                for (int i = 0; i < JewelLogic.BagAllJewel.Count; i++)
                {
                    // It lights when any bag jewel has at least three copies, counting bound ones,
                    // and is still below the configured compose level cap; the first match ends
                    // the scan.
                    if (JewelLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(JewelLogic.BagAllJewel[i].JewelItemID, true) >= 3
                        &&
                        JewelLogic.BagAllJewel[i].JewelLevel < GameConfigData.Get().jewel_compose_max_level)
                    {
                        bIsComBineRed = true;
                        break;
                    }
                }
            }
            CTools.SetActive(m_objCombineBtnRed, bIsComBineRed);
        }

        public void RefreshRightJewels()
        {
            // The list is rebuilt from scratch in two passes, devour-only materials from config
            // first and then every jewel item, merging entries that share a model id by adding
            // their counts.
            m_ltShowJewels.Clear();
            // The config maps material model ids to the experience each one gives; only the keys
            // are used in this pass.
            Dictionary<int,int> gemDevourIdAndExp = GameConfigData.Get().Devour_gey;
            if (gemDevourIdAndExp != null)
            {
                foreach(var pair in gemDevourIdAndExp)
                {
                    CNormalItemInfo gemInCage = JewelLogic.MoudlePlay.ItemLogic.GetNormalItemByModelId(pair.Key);
                    // Materials the player has none of are left out of the list.
                    if (gemInCage != null && gemInCage.nCount>0)
                    {
                        CNormalItemInfo normalItem = m_ltShowJewels.Find(delegate (CNormalItemInfo p) { return p.nModelId == gemInCage.nModelId; });
                        if (normalItem == null)
                        {
                            normalItem = new CNormalItemInfo(gemInCage.nModelId);
                            normalItem.nCount = gemInCage.nCount;
                            m_ltShowJewels.Add(normalItem);
                        }
                        else
                        {
                            normalItem.nCount += gemInCage.nCount;
                        }
                    }
                }
            }

            CNormalItemInfo[] jewelarry = JewelLogic.MoudlePlay.ItemLogic.GetNormalItemsByType(EItemType.eItem_Jewel);
            if (jewelarry != null)
            {
                for (int i = 0; i < jewelarry.Length; i++)
                {
                    CNormalItemInfo jewel = jewelarry[i];
                    CNormalItemInfo normalItem = m_ltShowJewels.Find(delegate (CNormalItemInfo p) { return p.nModelId == jewel.nModelId; });
                    if (normalItem == null)
                    {
                        normalItem = new CNormalItemInfo(jewel.nModelId);
                        normalItem.nCount = jewel.nCount;
                        m_ltShowJewels.Add(normalItem);
                    }
                    else
                    {
                        normalItem.nCount += jewel.nCount;
                    }
                }
            }

            // Sorting happens before the cell count is pushed, so cells are filled in display
            // order.
            m_ltShowJewels.Sort(SortList);
            if (m_listControl != null)
            {
                m_listControl.RefreshCellCount(m_ltShowJewels.Count, true);
            }
            // The empty-state object appears only when neither pass found anything.
            CommonDesigner.SetObjectVisable(m_objNone, m_ltShowJewels.Count == 0);
        }

        private void PlayAni()
        {
            // Any running animation is stopped first so only one per-frame callback drives the
            // preview bar.
            TimeCallBack.StopAllSelf(this);
            TimeCallBack.BeginForTotalConsumeTimeCallBack(this, RefreshProgress, TimeCallBack.E_Style.E_Style_EveryFrame);
        }

        private void RefreshProgress(TimeCallBack.CCallBackInfo aTime, object iTarget, float fTotalConsumeTime)
        {
            // fTotalConsumeTime is the time since the callback began; dividing by
            // m_fPreviewAniTime gives a 0..1 fraction of the animation.
            float fProgress = fTotalConsumeTime / m_fPreviewAniTime;
            if (fProgress >= 1)
            {
                // Stopping here still lets this frame finish, so the last Lerp below runs with t =
                // 1 and snaps the bar onto the target.
                TimeCallBack.StopAllSelf(this);
            }
            if (m_barPreviewExp != null )
            {
                // The Lerp starts from the bar's current value each frame rather than from a fixed
                // start, so the bar moves fast at first and slows as it nears the target.
                m_barPreviewExp.value = Mathf.Lerp(m_barPreviewExp.value, this.m_fPreviewExpProgress, Mathf.Clamp(fProgress,0f,1f));
            }
        }

        private void RefreshCenterShow(JewelDragonDevourData previewData, long previewExp, bool bIsPlayAni = false)
        {
            // A null preview record means nothing is selected, so all four preview widgets are
            // hidden.
            bool bIsPreviewShow = (previewData != null);
            CommonDesigner.SetObjectVisable(m_objPreviewLv, bIsPreviewShow);
            CommonDesigner.SetObjectVisable(m_objPreviewExp, bIsPreviewShow);
            CommonDesigner.SetObjectVisable(m_uiLabelLvPreview, bIsPreviewShow);
            CommonDesigner.SetObjectVisable(m_uiLabelExpPreview, bIsPreviewShow);

            bool bIsMax = (JewelLogic.CurrentDevourData.continue_id <= 0);

            // The current level's fill is worked out the same way as in SetUi, zero requirement
            // guarded and clamped to 0..1.
            float fCurrentExp = 0;
          
            if (JewelLogic.CurrentDevourData.levelup_exp != 0)
            {
                fCurrentExp = Mathf.Clamp(((float)JewelLogic.CurrentServerData.DragonDevourExp) / JewelLogic.CurrentDevourData.levelup_exp, 0f, 1f);
            }

            if (bIsPreviewShow)
            {
                if (m_uiLabelLvPreview != null)
                {
                    m_uiLabelLvPreview.text = previewData.d_level.ToString();
                }
                // If the previewed level is the last one, leftover experience is shown as zero and
                // the fixed text replaces the numbers.
                if (previewData.continue_id <= 0)
                {
                    previewExp = 0;
                    if (m_uiLabelExpPreview != null)
                    {
                        m_uiLabelExpPreview.text = CTools.GetTextByStrID(90172076);
                    }
                }
                else if (m_uiLabelExpPreview != null)
                {
                    m_uiLabelExpPreview.text = CTools.GetTextByStrID(90098343,
                                                            ToolsForUI.GetOverCount(previewExp),
                                                            ToolsForUI.GetOverCount(previewData.levelup_exp));
                }

                if (previewData.levelup_exp != 0)
                {
                    // For example 130 leftover exp against a 200 requirement sets the preview
                    // target to 0.65.
                    m_fPreviewExpProgress = Mathf.Clamp(((float)previewExp) / previewData.levelup_exp, 0f, 1f);
                }
                else
                {
                    m_fPreviewExpProgress = 0f;
                }
                // When the preview reaches a higher level the current bar is emptied, so only the
                // preview bar shows progress inside the new level.
                if (previewData.d_level > JewelLogic.CurrentDevourData.d_level)
                {
                    if (m_barCurrentExp != null)
                    {
                        m_barCurrentExp.value = 0;
                    }
                }
                else if (m_barCurrentExp != null)
                {
                    m_barCurrentExp.value = bIsMax ? 1 : fCurrentExp;
                }
            }
            else
            {
                // With no preview the preview bar target falls back to the real current fill, so
                // it lines up with the current bar.
                this.m_fPreviewExpProgress = fCurrentExp;
                if (m_barCurrentExp != null)
                {
                    m_barCurrentExp.value = bIsMax ? 1 : fCurrentExp;
                }
            }

            // Clicks animate the preview bar toward its target, and other refreshes cancel any
            // animation and set it at once.
            if (bIsPlayAni)
            {
                PlayAni();
            }
            else
            {
                TimeCallBack.StopAllSelf(this);
                if (m_barPreviewExp != null)
                {
                    m_barPreviewExp.value = this.m_fPreviewExpProgress;
                }
            }
        }

        private void RefreshPropListShow(JewelDragonDevourData currentData, JewelDragonDevourData previewData)
        {
            // Stored first so later clicks can tell whether the previewed level record changed.
            this.m_previewData = previewData;
            List<IdAndIntValue> currentProps = GetPropsByDevourData(currentData);
            List<IdAndIntValue> previewProps = GetPropsByDevourData(previewData);
            this.m_ltProps.Clear();
            // The merged list starts with the current level's attributes, each with a change value
            // of zero.
            if (currentProps != null)
            {
                for (int i = 0; i < currentProps.Count; i++)
                {
                    m_ltProps.Add(new DevourPropDetail(currentProps[i].nID, currentProps[i].nValue, 0));
                }
            }
            if (previewProps != null)
            {
                for (int i = 0; i < previewProps.Count; i++)
                {
                    // A preview attribute with the same id as a current one records its value as
                    // the change; one the current level lacks is added with a current value of
                    // zero.
                    DevourPropDetail propItemDetail = m_ltProps.Find(delegate (DevourPropDetail p) { return p.PropId == previewProps[i].nID; });
                    if (propItemDetail != null)
                    {
                        propItemDetail.SetChangeValue(previewProps[i]);
                    }
                    else
                    {
                        m_ltProps.Add(new DevourPropDetail(previewProps[i].nID, 0, previewProps[i].nValue));
                    }
                }
            }

            // Old rows are cleared and new ones built for every merged attribute, filled by the
            // delegate below.
            ToolsForUI.ClearPanelList(ref m_ltPropItems, base.UiLogic);
            NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiEquipmentPropItemPanel> eventUpdate =
                delegate (UiEquipmentPropItemPanel vPanel, int nIndex)
                {
                    // Each row starts with the current value and shares the one StringBuilderEx
                    // instance, which is cleaned before every use.
                    DevourPropDetail detail = m_ltProps[nIndex];
                    StringBuilderEx.Instance.Clean();
                    StringBuilderEx.Instance.Append(detail.PropValue.ToString());
                    if (detail.ChangeValue != 0)
                    {
                        // Only gains get an extra part; for example current 100 and preview 130
                        // append a formatted 30, while equal or lower preview values show the
                        // current value alone.
                        if (detail.ChangeValue > detail.PropValue)
                        {
                            StringBuilderEx.Instance.Append(CTools.GetTextByStrID(90161011, CTools.GetTextByStrID(90095245,detail.ChangeValue - detail.PropValue)));
                        }
                    }

                    PropertyData propertyData = null;
                    // Attributes missing from PropertyData get a row that this delegate never
                    // initialises.
                    if (AData<PropertyData>.Dict.TryGetValue(detail.PropId, out propertyData))
                    {
                        if (vPanel != null)
                        {
                            vPanel.UiLogic = base.UiLogic;
                            vPanel.Init();
                            vPanel.SetPorpertyInfoByStrValue(propertyData, StringBuilderEx.Instance.Get());
                        }
                    }
                };
            ToolsForUI.AddPanelList(ref m_ltPropItems, base.UiLogic, m_ltProps.Count,
                                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_JewelSystemWindow/Jewel_SystemWindow_Fuse_Lable_Model.prefab",
                                    m_TableProp.transform, eventUpdate);
            if (m_TableProp != null)
            {
                // The table is repositioned and the scroll reset after the rows are built, so the
                // layout fits the new row count and starts at the top.
                m_TableProp.Reposition();
            }
            if (m_PropScroll != null)
            {
                m_PropScroll.ResetPosition();
            }
        }
        #region 右侧宝石列表
        private GameObject OnSetUpPanel(int nIndex)
        {
            GameObject go = null;
            // Cells that have scrolled out are reused from the list's queue, and the prefab is
            // only loaded when the queue is empty.
            if (m_listControl.CellQueue.Count > 0)
            {
                go = m_listControl.CellQueue.Dequeue();
            }
            else
            {
                go = base.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_JewelSystemWindow/Jewel_SystemWindow_Fuse_Model.prefab", m_listControl.transform);
            }

            if (go == null)
            {
                return null;
            }

            UiJewelDevourItemPanel JewelItemPanel = go.GetComponent<UiJewelDevourItemPanel>();
            // An object without the item panel component is handed back to the UI logic and the
            // cell is left empty.
            if (JewelItemPanel == null)
            {
                base.UiLogic.RemovePanel(go);
                return null;
            }

            JewelItemPanel.UiLogic = base.UiLogic;
            JewelItemPanel.Init();
            JewelItemPanel.SetItem(m_ltShowJewels[nIndex]);
            // Selection is restored from the dictionary because a reused cell may have shown a
            // different stack before.
            JewelItemPanel.Selected = m_dicSelectItems.ContainsKey(m_ltShowJewels[nIndex].nModelId);
            JewelItemPanel.OnClickEvt = this.OnClickDevourItem;
            return go;
        }
        #endregion

        #region 按钮方法
        private void OnClickCombine(GameObject go)
        {
            // Any pending selection is dropped and the list and preview redrawn before the combine
            // window opens.
            if (m_dicSelectItems.Count != 0)
            {
                m_dicSelectItems.Clear();
                RefreshRightJewels();
                RefreshPreviewShow();
            }

            JewelLogic.OpenCombineWindow();
        }

        private void OnClickGetJewel(GameObject go)
        {
            // The purchase UI opens only when the current config names an acquire item; the item
            // itself is not passed, and a fixed purchase id from game config is used instead.
            if (JewelLogic.CurrentConfigData.acquire_item != null)
            {
                JewelLogic.MoudlePlay.OpenUiForType(E_UIForType.eUIFor_UISys, (int)ConstConfigDataDesign.commonPurchaseType.eCommonPurchase_jewle, GameConfigData.Get().Designated_purchase);
            }
        }

        private void OnClickDevour(GameObject vObj)
        {
            // The live selection dictionary is passed as it is; it is not cleared here.
            JewelLogic.SendDevourGemMsg(m_dicSelectItems);
        }

        private void OnClickHelp(GameObject go)
        {
            JewelLogic.MoudlePlay.UICommonExplainLogic.Open(95000121);
        }
        #endregion

        #region 右侧宝石方法

        private void OnClickDevourItem(UiJewelDevourItemPanel itemPanel)
        {
            if (itemPanel == null || itemPanel.ItemInfo == null)
            {
                BLog.E("KIM:Cant be Null!");
                return;
            }
            // At max level selection is refused with a notice, so nothing can be queued for a
            // level that cannot rise.
            if (JewelLogic.CurrentDevourData != null && JewelLogic.CurrentDevourData.continue_id <= 0)
            {
                JewelLogic.MoudlePlay.ShowNotice(90171826, ConstConfigDataDesign.commonNoticeType.flow);
                return;
            }
            int modelID = itemPanel.ItemInfo.nModelId;
            // A click toggles the stack in or out of the selection and keeps the cell highlight in
            // step with it.
            if (m_dicSelectItems.ContainsKey(modelID))
            {
                m_dicSelectItems.Remove(modelID);
                itemPanel.Selected = false;
            }
            else
            {
                m_dicSelectItems.Add(modelID, itemPanel.ItemInfo);
                itemPanel.Selected = true;
            }

            long previewExp = JewelLogic.CurrentServerData.DragonDevourExp;
            JewelDragonDevourData devourData = GetPreviewData(ref previewExp);
            // The centre area is animated on every click, but the attribute table is rebuilt only
            // when the previewed level record is a different object.
            RefreshCenterShow(devourData, previewExp, true);
            if (devourData != m_previewData)
            {
                RefreshPropListShow(JewelLogic.CurrentDevourData, devourData);
            }
        }

        /// <summary>
        /// Returns the level record the selection would reach, or null when nothing is selected or
        /// data is missing; previewExp comes back as the experience left over inside that level.
        /// </summary>
        private JewelDragonDevourData GetPreviewData(ref long previewExp)
        {
            if (JewelLogic.CurrentDevourData == null || JewelLogic.CurrentServerData == null || m_dicSelectItems.Count == 0)
            {
                return null;
            }

            long addExp = 0;
            int eachItemID = 0;
            int eachItemCount = 0;
            foreach (KeyValuePair<int, CNormalItemInfo> pair in m_dicSelectItems)
            {
                eachItemID = pair.Value.nModelId;
                eachItemCount = pair.Value.nCount;
                JewelData jewelData = null;
                // A stack's experience comes from the JewelData row named by its model data's
                // para4, times the stack count; items without one fall back to the config map
                // keyed by model id.
                AData<JewelData>.Dict.TryGetValue(pair.Value.aModelData.para4, out jewelData);
                if (jewelData != null)
                {
                    addExp += ((long)jewelData.d_exp) * eachItemCount;
                }
                else
                {
                    Dictionary<int, int> gemDevourIdAndExp = GameConfigData.Get().Devour_gey;//宝石的DevourID和经验
                    if (gemDevourIdAndExp != null && gemDevourIdAndExp.ContainsKey(eachItemID))
                    {
                        addExp += ((long)gemDevourIdAndExp[eachItemID]) * eachItemCount;
                    }
                }
            }

            JewelDragonDevourData previewData = JewelLogic.CurrentDevourData;
            // Total experience after devouring, counted from the start of the current level.
            previewExp = JewelLogic.CurrentServerData.DragonDevourExp + addExp;

            int nextId = previewData.iId;
            int levelUpExp = previewData.levelup_exp;

            // Climbs levels while the experience covers the requirement, subtracting each
            // requirement. For example 80 current plus 150 gained gives 230 against 100, so the
            // next record is taken with 130 left; if its requirement is 200 the loop stops there.
            while (previewExp >= levelUpExp && nextId > 0)
            {
                // A continue_id of zero or less ends the loop on the next check, leaving the last
                // level as the result.
                nextId = previewData.continue_id;
                if (AData<JewelDragonDevourData>.Dict.ContainsKey(nextId))
                {
                    previewData = AData<JewelDragonDevourData>.Dict[nextId];
                    previewExp -= levelUpExp;
                    levelUpExp = previewData.levelup_exp;
                }
            }
            return previewData;
        }

        /// <summary>
        /// Finds the attribute list for a level record: the record maps the server's PartId to a
        /// type key, and that key selects a JewelDevourPropData row; any miss gives null.
        /// </summary>
        private List<IdAndIntValue> GetPropsByDevourData(JewelDragonDevourData devourData)
        {
            if (devourData != null)
            {
                int propType = 0;
                if (devourData.levelupl_attri != null && JewelLogic.CurrentServerData != null)
                {
                    // If PartId has no entry, propType stays 0 and that key is looked up.
                    devourData.levelupl_attri.TryGetValue(JewelLogic.CurrentServerData.PartId, out propType);
                    JewelDevourPropData devourProp = null;
                    AData<JewelDevourPropData>.Dict.TryGetValue(propType, out devourProp);
                    if (devourProp != null)
                    {
                        return devourProp.attri_id;
                    }
                }
            }
            return null;
        }

        #endregion
        /// <summary>
        /// Sort order: devour materials from config come first, ordered by their configured
        /// experience with the highest first; then jewels by level with the highest first, and
        /// equal levels by item id in ascending order.
        /// </summary>
        private int SortList(CNormalItemInfo a, CNormalItemInfo b)
        {
            Dictionary<int, int> gemDevourIdAndExp = GameConfigData.Get().Devour_gey;//宝石的DevourID和经验
            if (gemDevourIdAndExp != null)
            {
                //如果a在吞噬库里
                if (gemDevourIdAndExp.ContainsKey(a.nModelId))
                {
                    //如果b在吞噬库里
                    if (gemDevourIdAndExp.ContainsKey(b.nModelId))
                    {
                        //则对比经验大小，经验大的靠前
                        return gemDevourIdAndExp[b.nModelId].CompareTo(gemDevourIdAndExp[a.nModelId]);
                    }
                    else
                    {
                        //a靠前
                        return -1;
                    }
                }
                else
                {
                    //如果b在吞噬库里，则b靠前
                    if (gemDevourIdAndExp.ContainsKey(b.nModelId))
                    {
                        return 1;
                    }
                }
            }

            JewelData ajewelData = null;
            JewelData bjewelData = null;
            // When either item has no JewelData row the pair counts as equal, so their order is
            // left to the sort.
            if (AData<JewelData>.Dict.ContainsKey(a.aModelData.para4)
                && AData<JewelData>.Dict.ContainsKey(b.aModelData.para4))
            {
                ajewelData = AData<JewelData>.Dict[a.aModelData.para4];
                bjewelData = AData<JewelData>.Dict[b.aModelData.para4];
                if (ajewelData.JewelLevel == bjewelData.JewelLevel)
                {
                    return ajewelData.JewelItemID.CompareTo(bjewelData.JewelItemID);
                }
                else
                {
                    return bjewelData.JewelLevel.CompareTo(ajewelData.JewelLevel);
                }
            }
            return 0;
        }
    }
    /// <summary>
    /// One row of the attribute table: an attribute id, its value at the current level and its
    /// value at the previewed level.
    /// </summary>
    public class DevourPropDetail
    {
        public int PropId;
        /// <summary>
        /// Zero when the attribute exists only at the previewed level.
        /// </summary>
        public int PropValue;
        /// <summary>
        /// Holds the previewed level's value, not a difference; it stays zero when there is no
        /// preview, and the row then shows no gain.
        /// </summary>
        public int ChangeValue;
        public DevourPropDetail(int propid, int propValue, int changeValue = 0)
        {
            PropId = propid;
            PropValue = propValue;
            ChangeValue = changeValue;
        }

        /// <summary>
        /// Takes the preview value for this attribute; PropId is rewritten with the same id the
        /// caller matched on.
        /// </summary>
        public void SetChangeValue(IdAndIntValue propInfo)
        {
            PropId = propInfo.nID;
            ChangeValue = propInfo.nValue;
        }
    }
}
