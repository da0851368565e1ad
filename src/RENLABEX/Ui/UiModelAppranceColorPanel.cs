/*
 * Lets the player choose up and down tones for an outfit's colour slots. It uses two drag strips
 * of palette swatches, a row of saved scheme panels, two recommended scheme panels, and per-part
 * and total cost displays. SetColorInfo(fashion item) rebuilds the whole view: it drops the slot
 * effect and swatch panels, shows either the dyeable or the non-dyeable view, fills the scheme and
 * recommended panels, selects a slot and prices it. Selecting a scheme goes through SetColorState,
 * which writes the current up and down colour ids into the shared ModelAppearanceLogic and
 * recentres both strips. When a strip centres on a swatch, SetCurUp/DowmColorInfo run: they update
 * those ids, reprice, and raise EventSetPartColor. Init must run first because it takes the logic
 * from UiLogic, and Release unsubscribes and clears the shared state.
 */
using LiteExtra;
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Engine;
    using static RENLABEX.Game.CLogicBackWing;
    using LitJson;
    using LiteCommon.Package;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class UiModelAppranceColorPanel : UiItemCommonPanelBase
    {
        [Tooltip("材料1拖拽信息"), SerializeField]
        private UiDragChangeItem m_uiDragChangeUpItem;
        [Tooltip("布料2拖拽信息"), SerializeField]
        private UiDragChangeItem m_uiDragChangeDowmItem;
        [Tooltip("材料1"), SerializeField]
        private UiCommonSmallItemPanel m_uiCommonCost1;
        [Tooltip("材料2"), SerializeField]
        private UiCommonSmallItemPanel m_uiCommonCost2;
        [Tooltip("scrollView1"), SerializeField]
        public UIScrollView m_uiScrollViewUp;
        [Tooltip("scrollView2"), SerializeField]
        public UIScrollView m_uiScrollViewDown;
        [Tooltip("配色方案"), SerializeField]
        private List<UiColorMatchPanel> m_ltColorMatct = new List<UiColorMatchPanel>();
        [Tooltip("推荐配色方案"), SerializeField]
        private List<UiColorMatchPanel> m_ltRecommendColorMatct = new List<UiColorMatchPanel>();
        [Tooltip("选中"), SerializeField]
        private GameObject m_objSelect;
        [Tooltip("选中效果trans"), SerializeField]
        public Transform m_traSelectRoot;
        [Tooltip("所需材料信息"), SerializeField]
        private UiModelAppranceActivePanel m_uiModelAppreancePanel;
        [Tooltip("箭头panel"), SerializeField]
        public UIPanel m_uiArrowPanel;
        [Header("有染色时的显示_父节点"), SerializeField]
        private GameObject theColors_parent;
        [Header("没有染色时的显示_父节点"), SerializeField]
        private GameObject noColors_parent;
        [Header("没有染色时的描述"), SerializeField]
        private UILabel noColors_notice;
        /// <summary>
        /// Shared logic object, also handed to child panels. Its m_nCurUpColorId and
        /// m_nCurDowmColorId hold the tone pair being edited, and the cost and strip methods read
        /// and write them.
        /// </summary>
        private ModelAppearanceLogic m_iUiLogic;
        /// <summary>
        /// Swatch panels for the up strip, one per pallette1_ID_n entry. RemoveItemList sets this
        /// to null and SetColorInfo recreates it.
        /// </summary>
        private List<UiApperanceSettingColorItemPanel> m_ltAppearanceRaiseUpItemPanel;
        /// <summary>
        /// Swatch panels for the down strip, one per pallette2_ID_n entry, with the same lifetime
        /// as the up list.
        /// </summary>
        private List<UiApperanceSettingColorItemPanel> m_ltAppearanceRaiseDowmItemPanel;
        /// <summary>
        /// Outfit currently shown. The strip callbacks return early while this is null, and Release
        /// clears it.
        /// </summary>
        private ModelAppearanceLogic.FashionListItem m_aFashionInfo;
        /// <summary>
        /// One-based index of the selected saved slot in m_ltColorMatct, so slot 1 is element 0.
        /// SetColorState uses 4 and 5 for the recommended schemes but never stores them here.
        /// </summary>
        private int m_nIndex = 1;
        /// <summary>
        /// Raised when one part's tone changes: part 0 for up and part 1 for down, with the outfit
        /// and the new colour id.
        /// </summary>
        public DelegateSetPartColor EventSetPartColor;
        /// <summary>
        /// Item of the up tone's first price entry, as last set by SetCostColorInfo.
        /// </summary>
        public ItemBaseData costItemBase;
        string theVoicePath;//点击音效
        /// <summary>
        /// Instantiated slot effect, or null when none is loaded or it has been removed.
        /// </summary>
        private Transform m_aColorEffectLoader;
        /// <summary>
        /// Path of the last slot-effect load. RemoveEffectLoader unloads by this path and then sets
        /// it to null.
        /// </summary>
        string str_m_aColorEffectLoader;
        /// <summary>
        /// Bumped on every RemoveEffectLoader call. A load callback compares it with the value
        /// captured at load time to tell whether it has gone stale.
        /// </summary>
        private int m_nEffectLoadVersion;
        /// <summary>
        /// The explicit cast throws if UiLogic is not a ModelAppearanceLogic. Child panels are
        /// initialised and strip callbacks subscribed before base.Init runs.
        /// </summary>
        public override void Init()
        {
            this.m_iUiLogic = (ModelAppearanceLogic)base.UiLogic;

            if (this.m_uiModelAppreancePanel != null)
            {
                this.m_uiModelAppreancePanel.UiLogic = base.UiLogic;
                this.m_uiModelAppreancePanel.Init();
                this.m_uiModelAppreancePanel.SetRaiseState();
            }
            if (this.m_uiDragChangeUpItem != null)
            {
                // The centred swatch's index is passed on and read as an index into
                // pallette1_ID_n.
                this.m_uiDragChangeUpItem.CenterOnCallback += new Action<int>(SetCurUpColorInfo);
                // Plays the click sound at each step while the strip is dragged.
                this.m_uiDragChangeUpItem.MovingPerlength = () =>
                {
                    PlayTheVoice();
                };
            }
            if (this.m_uiDragChangeDowmItem != null)
            {
                this.m_uiDragChangeDowmItem.CenterOnCallback += new Action<int>(SetCurDowmColorInfo);
                this.m_uiDragChangeDowmItem.MovingPerlength = () =>
                {
                    PlayTheVoice();
                };
            }
            base.Init();
        }

        /// <summary>
        /// Looks up a fixed SourceData id and plays nothing if it is absent. The clip is loaded as
        /// persistent, and a pooled Voice instance is taken only once the load returns a non-null
        /// object.
        /// </summary>
        void PlayTheVoice()
        {
            if (AData<SourceData>.Dict.ContainsKey(91901220))
            {
                // The path is kept in a field, and the load callback reads that field when it
                // completes, not when the load was started.
                theVoicePath = AData<SourceData>.Dict[91901220].SourcePath;
                ResourceManager.Instance.LoadResource(theVoicePath, ResourceManager.E_ResourcePersistType.Persistent, (
                    (string strPath, UnityEngine.Object obj) =>
                    {
                        if (obj != null)
                            ResourceManager.Instance.GetPooled(theVoicePath, ResourceManager.E_ResourceTag.Voice);
                    }), null, false, ResourceManager.E_LoadPRI.NORMAL, false);
            }
        }
        /// <summary>
        /// obj is the centred index into pallette2_ID_n. The array and the TheColorData table are
        /// indexed directly, so obj must be in range and the id must exist.
        /// </summary>
        private void SetCurDowmColorInfo(int obj)
        {
            if (this.m_iUiLogic == null || this.m_aFashionInfo == null)
            {
                return;
            }
            if (this.m_uiCommonCost2 != null)
            {
                int nColorId = this.m_aFashionInfo.fashion.pallette2_ID_n[obj];
                this.m_iUiLogic.m_nCurDowmColorId = nColorId;
                TheColorData aColorData = AData<TheColorData>.Dict[nColorId];
                this.SetCostMatrial(this.m_uiCommonCost2, aColorData, E_FashionRaisePart.Down);
                // Reprices the total with the logic's stored up tone and the newly centred down
                // tone.
                this.SetCostColorInfo(AData<TheColorData>.Dict[this.m_iUiLogic.m_nCurUpColorId], aColorData);
            }
            // Unlike the up handler, this raises the event even when m_uiCommonCost2 is missing,
            // passing whatever down id the logic holds.
            if (this.EventSetPartColor != null)
            {
                this.EventSetPartColor(1, this.m_aFashionInfo, this.m_iUiLogic.m_nCurDowmColorId);
            }
        }

        /// <summary>
        /// Mirror of SetCurDowmColorInfo for the up strip, reading pallette1_ID_n. Here the event
        /// is raised only inside the cost-panel branch.
        /// </summary>
        private void SetCurUpColorInfo(int obj)
        {
            if (this.m_iUiLogic == null || this.m_aFashionInfo == null)
            {
                return;
            }
            if (this.m_uiCommonCost1 != null)
            {
                int nColorId = this.m_aFashionInfo.fashion.pallette1_ID_n[obj];
                this.m_iUiLogic.m_nCurUpColorId = nColorId;
                TheColorData aColorData = AData<TheColorData>.Dict[nColorId];
                this.SetCostMatrial(this.m_uiCommonCost1, aColorData, E_FashionRaisePart.Up);
                this.SetCostColorInfo(aColorData, AData<TheColorData>.Dict[this.m_iUiLogic.m_nCurDowmColorId]);
                if (this.EventSetPartColor != null)
                {
                    this.EventSetPartColor(0, this.m_aFashionInfo, this.m_iUiLogic.m_nCurUpColorId);
                }
            }
        }
        /// <summary>
        /// Shows the first price entry of a tone on one part's cost panel. It does nothing if the
        /// panel or tone is missing or the tone has no price.
        /// </summary>
        private void SetCostMatrial(UiCommonSmallItemPanel uiCommonSmallPanel, TheColorData aColorData, E_FashionRaisePart part)
        {
            if (uiCommonSmallPanel != null && aColorData != null && aColorData.tone_price != null && aColorData.tone_price.Length > 0)
            {
                int nCount = 0;
                bool bIsSame = false;
                // IsPartSame is asked about the outfit, the selected slot m_nIndex, this tone and
                // this part. On a match the count shown is 0. For example, a tone priced 5 shows 5
                // normally and 0 when matched.
                bIsSame = this.m_iUiLogic.IsPartSame(m_aFashionInfo.fashion.iId, m_nIndex, aColorData.iId, part);
                if (!bIsSame)
                {
                    nCount = aColorData.tone_price[0].count;
                }
                uiCommonSmallPanel.SetItemData(aColorData.tone_price[0].itemBase, nCount);
            }
        }
        /// <summary>
        /// Applies a saved pair to one-based slot nIndex. nIndex must be at least 1, because
        /// element nIndex-1 is read whenever Count exceeds nIndex-1.
        /// </summary>
        public void UpdateColorInfo(int nIndex, ModelAppranceColorInfo m_aModelAppranceColorInfo)
        {
            if (this.m_ltColorMatct != null && this.m_ltColorMatct.Count > nIndex - 1)
            {
                // Removing the old effect first also bumps the version, so any slot effect still
                // loading is discarded when it arrives.
                RemoveEffectLoader();
                if (this.m_ltColorMatct[nIndex - 1] != null)
                {
                    // Paints the slot's two sprites, then stores the pair on the slot panel so
                    // SetColorState can read it back later.
                    this.SetColorInfo(this.m_ltColorMatct[nIndex - 1], m_aModelAppranceColorInfo.nUpColorId, m_aModelAppranceColorInfo.nDownColorId);
                    this.m_ltColorMatct[nIndex - 1].SetUpColorId(m_aModelAppranceColorInfo.nUpColorId);
                    this.m_ltColorMatct[nIndex - 1].SetDownColorId(m_aModelAppranceColorInfo.nDownColorId);
                    if (this.m_ltColorMatct[nIndex - 1].m_objEffectRoot != null)
                    {
                        var pathInfo = AData<SourceData>.Dict[91100987];
                        str_m_aColorEffectLoader = pathInfo.SourcePath;
                        // The loaded effect is parented under the slot at zero offset, unit scale
                        // and the slot's layer, so it renders with that UI camera. A load that
                        // finishes after the slot effect was removed is unloaded instead, unless a
                        // newer load shares its path.
                        int nLoadVersion = m_nEffectLoadVersion;
                        ResourceManager.Instance.LoadResource(str_m_aColorEffectLoader, ResourceManager.E_ResourcePersistType.Normal, ((thePath, obj) =>
                           {
                               // A callback whose captured version no longer matches belongs to an
                               // earlier, superseded load.
                               if (nLoadVersion != m_nEffectLoadVersion)
                               {
                                   if (thePath != str_m_aColorEffectLoader)
                                       ResourceManager.Instance.UnLoadResource(thePath);
                                   return;
                               }
                               m_aColorEffectLoader = (UnityEngine.Object.Instantiate(obj) as GameObject).transform;
                               m_aColorEffectLoader.parent = m_ltColorMatct[nIndex - 1].m_objEffectRoot.transform;
                               m_aColorEffectLoader.localPosition = Vector3.zero;
                               m_aColorEffectLoader.localScale = Vector3.one;
                               CEngineTools.ChangeLayer(m_aColorEffectLoader, m_ltColorMatct[nIndex - 1].m_objEffectRoot.gameObject.layer);
                           }), null, false, ResourceManager.E_LoadPRI.NORMAL, false);
                    }
                }
                // Costs are priced against m_nIndex, not nIndex, because SetCostMatrial and
                // SetCostColorInfo read the field.
                TheColorData aindex1 = AData<TheColorData>.Dict[m_aModelAppranceColorInfo.nUpColorId];
                TheColorData aindex2 = AData<TheColorData>.Dict[m_aModelAppranceColorInfo.nDownColorId];
                this.SetCostMatrial(this.m_uiCommonCost1, aindex1, E_FashionRaisePart.Up);
                this.SetCostMatrial(this.m_uiCommonCost2, aindex2, E_FashionRaisePart.Down);
                this.SetCostColorInfo(aindex1, aindex2);
                if (this.m_uiModelAppreancePanel != null)
                {
                    // The child panel is told about the slot that was just applied.
                    this.m_uiModelAppreancePanel.SetRaiseColorInfo(nIndex);
                }
            }
        }

        /// <summary>
        /// Forwards an item and count to the child cost panel, if there is one.
        /// </summary>
        public void RefreshItemBase(ItemBaseData thedata, int _counts)
        {
            if (this.m_uiModelAppreancePanel != null)
            {
                this.m_uiModelAppreancePanel.RefreshItemBase(thedata, _counts);
            }
        }
        /// <summary>
        /// The resource is unloaded by the path of the last effect load and the instance is
        /// destroyed, then the fields are cleared so a second call destroys nothing.
        /// </summary>
        private void RemoveEffectLoader()
        {
            // Bumped even when no instance exists, so a load still in flight sees a mismatch and
            // skips instantiating.
            this.m_nEffectLoadVersion++;
            if (this.m_aColorEffectLoader != null)
            {
                ResourceManager.Instance.UnLoadResource(str_m_aColorEffectLoader);
                UnityEngine.Object.Destroy(this.m_aColorEffectLoader.gameObject);
                this.m_aColorEffectLoader = null;
            }
            this.str_m_aColorEffectLoader = null;
        }
        /// <summary>
        /// Full rebuild for a newly shown outfit. It returns early on a null item or before Init
        /// has set the logic.
        /// </summary>
        public void SetColorInfo(ModelAppearanceLogic.FashionListItem aFashionInfo)
        {
            if (this.m_iUiLogic == null || aFashionInfo == null)
            {
                return;
            }
            //tip 外观上线展示限定时装的颜色 早期叫时装  现在是上线
            RemoveEffectLoader();
            // Stored before the swatch lists are rebuilt, because OnSetRaiseUpItem and
            // OnSetRaiseDowmItem read m_aFashionInfo while the panels are created.
            this.m_aFashionInfo = aFashionInfo;
            this.RemoveItemList();
            // RemoveItemList sets both lists to null, and AddPanelList fills the list passed by
            // ref, so fresh lists are needed here.
            if (this.m_ltAppearanceRaiseUpItemPanel == null)
            {
                this.m_ltAppearanceRaiseUpItemPanel = new List<UiApperanceSettingColorItemPanel>();
            }
            if (this.m_ltAppearanceRaiseDowmItemPanel == null)
            {
                this.m_ltAppearanceRaiseDowmItemPanel = new List<UiApperanceSettingColorItemPanel>();
            }
            // When can_dyed is -1, no swatch panels are created, so both strips stay empty. Slots,
            // recommendations and costs are still filled below.
            if (aFashionInfo.fashion.can_dyed == -1)
            {
                CommonDesigner.SetObjectVisable(theColors_parent, false);//有染色效果显示
                CommonDesigner.SetObjectVisable(noColors_parent, true);//无染色效果显示
                if (noColors_notice != null)
                {
                    // The notice text is set in the no-dye branch, where its parent is shown.
                    noColors_notice.text = CTools.GetTextByText("这件时装不可染色的提示文字ID");
                }
            }
            else
            {
                CommonDesigner.SetObjectVisable(theColors_parent, true);//有染色效果显示
                CommonDesigner.SetObjectVisable(noColors_parent, false);//无染色效果显示
                if (this.m_uiDragChangeUpItem != null)
                {
                    // Creates one swatch per pallette1_ID_n entry under the up strip.
                    // OnSetRaiseUpItem is called with each panel and its index to fill it.
                    ToolsForUI.AddPanelList<UiApperanceSettingColorItemPanel>(ref this.m_ltAppearanceRaiseUpItemPanel, this.m_iUiLogic, aFashionInfo.fashion.pallette1_ID_n.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_SurfaceWindow/SurfaceMainWindow2_colorpalette_model.prefab", this.m_uiDragChangeUpItem.transform, new NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiApperanceSettingColorItemPanel>(this.OnSetRaiseUpItem));
                }
                if (this.m_uiDragChangeDowmItem != null)
                {
                    // Same for the down strip, using pallette2_ID_n and OnSetRaiseDowmItem.
                    ToolsForUI.AddPanelList<UiApperanceSettingColorItemPanel>(ref this.m_ltAppearanceRaiseDowmItemPanel, this.m_iUiLogic, aFashionInfo.fashion.pallette2_ID_n.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_SurfaceWindow/SurfaceMainWindow2_colorpalette_model.prefab", this.m_uiDragChangeDowmItem.transform, new NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiApperanceSettingColorItemPanel>(this.OnSetRaiseDowmItem));
                }
            }
            // Slot selection runs before pricing, because SetColorState writes the logic ids and
            // m_nIndex that the cost methods depend on.
            SetColorInfo();
            SetRecommonedColor(aFashionInfo);
            if (this.m_uiModelAppreancePanel != null)
            {
                this.m_uiModelAppreancePanel.SetRaiseBtnState();
            }
            RefreshCostMatrials();
        }
        /// <summary>
        /// Total cost shown on the child panel: the up count plus the down count, where each side
        /// is 0 when IsPartSame matches. For example, up 3 unmatched and down 4 matched gives 3.
        /// Only the up tone's item is shown.
        /// </summary>
        private void SetCostColorInfo(TheColorData aUpColorInfo, TheColorData aDownColorInfo)
        {
            if (aUpColorInfo != null && aDownColorInfo != null && aUpColorInfo.tone_price != null && aUpColorInfo.tone_price.Length > 0 && aDownColorInfo.tone_price != null && aDownColorInfo.tone_price.Length > 0 && this.m_uiModelAppreancePanel != null)
            {
                PropertyCostTag aCost = new PropertyCostTag();
                aCost.itemBase = aUpColorInfo.tone_price[0].itemBase;
                int nUpCount = 0;
                int nDownCount = 0;
                bool bIsSame = false;
                // m_iUiLogic and m_aFashionInfo are dereferenced without checks, so this needs
                // Init and SetColorInfo to have run.
                bIsSame = this.m_iUiLogic.IsPartSame(m_aFashionInfo.fashion.iId, m_nIndex, aUpColorInfo.iId, E_FashionRaisePart.Up);
                if (!bIsSame)
                {
                    nUpCount = aUpColorInfo.tone_price[0].count;
                }
                bIsSame = this.m_iUiLogic.IsPartSame(m_aFashionInfo.fashion.iId, m_nIndex, aDownColorInfo.iId, E_FashionRaisePart.Down);
                if (!bIsSame)
                {
                    nDownCount = aDownColorInfo.tone_price[0].count;
                }
                aCost.count = nUpCount + nDownCount;
                this.costItemBase = aCost.itemBase;
                this.m_uiModelAppreancePanel.SetPropBtn(aCost);//哪里显示材料
                this.m_uiModelAppreancePanel.SetRaiseColorInfo(m_nIndex);//染色ui
            }

        }
        /// <summary>
        /// Reprices the selected slot from saved data, falling back to the outfit's initial tones.
        /// Without saved info it reprices only if tone_initial has exactly two entries.
        /// </summary>
        public void RefreshCostMatrials()
        {
            if (this.m_aFashionInfo != null)
            {
                if (this.m_aFashionInfo.info != null)
                {
                    // The slot's saved pair comes from the outfit's info, using the one-based
                    // m_nIndex.
                    ModelAppranceColorInfo aColorInfo = this.m_aFashionInfo.info.GetModelAppranceColorInfo(m_nIndex);
                    if (aColorInfo != null)
                    {
                        int nUpColorId = 0;
                        int nDownColorId = 0;
                        // A saved slot with up -1 and down -1 or 0 counts as never dyed, so the
                        // costs are priced from the outfit's initial tones. Any other pair is used
                        // as saved, with a lone -1 side falling back to its initial tone.
                        if ((aColorInfo.nUpColorId == -1 && aColorInfo.nDownColorId == -1) || (aColorInfo.nUpColorId == -1 && aColorInfo.nDownColorId == 0))
                        {
                            int[] tone_initial = this.m_aFashionInfo.fashion.tone_initial;
                            if (tone_initial != null && tone_initial.Length == 2)
                            {
                                nUpColorId = tone_initial[0];
                                nDownColorId = tone_initial[1];
                            }
                        }
                        else
                        {
                            // For example, saved (-1, 7) with tone_initial {11, 12} prices up 11
                            // and down 7.
                            nUpColorId = aColorInfo.nUpColorId;
                            nDownColorId = aColorInfo.nDownColorId;
                            int[] tone_initial = this.m_aFashionInfo.fashion.tone_initial;
                            if (tone_initial != null && tone_initial.Length == 2)
                            {
                                if (nUpColorId == -1)
                                {
                                    nUpColorId = tone_initial[0];
                                }
                                if (nDownColorId == -1)
                                {
                                    nDownColorId = tone_initial[1];
                                }
                            }
                        }
                        this.RefreshCostMatrials(nUpColorId, nDownColorId);
                    }
                }
                else
                {
                    // With no saved info, nothing is repriced unless both initial tones exist.
                    int[] tone_initial = this.m_aFashionInfo.fashion.tone_initial;
                    int nUpColorId = 0;
                    int nDownColorId = 0;
                    if (tone_initial != null && tone_initial.Length == 2)
                    {
                        nUpColorId = tone_initial[0];
                        nDownColorId = tone_initial[1];
                        this.RefreshCostMatrials(nUpColorId, nDownColorId);
                    }
                }
            }
        }
        /// <summary>
        /// Reprices from the logic's current pair. The total is set last, after both per-part
        /// panels are updated.
        /// </summary>
        public void RefreshTheCostMatrials()
        {
            TheColorData aindex1 = AData<TheColorData>.Dict[m_iUiLogic.m_nCurUpColorId];
            SetCostMatrial(m_uiCommonCost1, aindex1, E_FashionRaisePart.Up);
            SetCostColorInfo(aindex1, AData<TheColorData>.Dict[m_iUiLogic.m_nCurDowmColorId]);

            TheColorData aindex2 = AData<TheColorData>.Dict[m_iUiLogic.m_nCurDowmColorId];
            SetCostMatrial(m_uiCommonCost2, aindex2, E_FashionRaisePart.Down);
            SetCostColorInfo(aindex1, aindex2);
        }
        /// <summary>
        /// 染色时,刷新材料时用
        /// </summary>
        public void RefreshTheItem(ItemBaseData theData, int counts)
        {
            m_uiModelAppreancePanel.RefreshItemBase(theData, counts);
        }
        /// <summary>
        /// Both ids are looked up in TheColorData, then each part panel and the total are set.
        /// </summary>
        private void RefreshCostMatrials(int nUpColorId, int nDownColorId)
        {
            TheColorData aindex1 = AData<TheColorData>.Dict[nUpColorId];
            TheColorData aindex2 = AData<TheColorData>.Dict[nDownColorId];
            this.SetCostMatrial(this.m_uiCommonCost1, aindex1, E_FashionRaisePart.Up);
            this.SetCostMatrial(this.m_uiCommonCost2, aindex2, E_FashionRaisePart.Down);
            this.SetCostColorInfo(aindex1, aindex2);
        }
        /// <summary>
        /// Fills every saved slot panel and selects one. It always resets m_nIndex to 1 first, so
        /// pricing during the fill uses slot 1.
        /// </summary>
        private void SetColorInfo()
        {
            this.m_nIndex = 1;
            if (this.m_aFashionInfo != null && this.m_ltColorMatct != null)
            {
                int[] tone_initial = this.m_aFashionInfo.fashion.tone_initial;
                int nUpColorId = 0;
                int nDownColorId = 0;
                if (tone_initial != null && tone_initial.Length == 2)
                {
                    nUpColorId = tone_initial[0];
                    nDownColorId = tone_initial[1];
                }
                if (this.m_aFashionInfo.info == null)
                {
                    // With no saved info, every slot shows the initial pair, and slot 1 is
                    // selected below.
                    if (m_aFashionInfo.fashion != null && m_aFashionInfo.fashion.tone_initial != null && tone_initial != null && tone_initial.Length == 2)
                    {
                        for (int i = 0; i < this.m_ltColorMatct.Count; i++)
                        {
                            this.m_ltColorMatct[i].SetUpColorId(nUpColorId);
                            this.m_ltColorMatct[i].SetDownColorId(nDownColorId);
                            this.SetColorInfo(this.m_ltColorMatct[i], nUpColorId, nDownColorId);
                            // Assigned rather than added, so each slot panel calls back only into
                            // SetColorState.
                            this.m_ltColorMatct[i].EventSetColor = new UiColorMatchPanel.DelegateSetColor(this.SetColorState);
                            if (this.m_ltColorMatct[i].m_objCollider != null)
                            {
                                ToolsForUI.AddClickEvent(m_ltColorMatct[i].m_objCollider, m_ltColorMatct[i].OnClickColor);
                            }
                        }
                    }
                    // Runs even when tone_initial is unusable, reading whatever pair each slot
                    // panel already holds.
                    this.SetColorState(this.m_nIndex);
                }
                else
                {
                    // Saved data is applied only when it has exactly one entry per slot panel.
                    // Otherwise the panels keep their previous pairs, but a slot is still
                    // selected.
                    if (this.m_aFashionInfo.info.ltModelAppranceColorInfo != null && this.m_ltColorMatct.Count == this.m_aFashionInfo.info.ltModelAppranceColorInfo.Count)
                    {
                        for (int i = 0; i < this.m_aFashionInfo.info.ltModelAppranceColorInfo.Count; i++)
                        {
                            int nUpEachColorId = this.m_aFashionInfo.info.ltModelAppranceColorInfo[i].nUpColorId;
                            int nDownEachColorId = this.m_aFashionInfo.info.ltModelAppranceColorInfo[i].nDownColorId;
                            // A -1 side means no saved tone, so it falls back to the initial tone,
                            // or to 0 if there is none.
                            if (nUpEachColorId == -1)
                            {
                                nUpEachColorId = nUpColorId;
                            }
                            if (nDownEachColorId == -1)
                            {
                                nDownEachColorId = nDownColorId;
                            }
                            this.m_ltColorMatct[i].SetUpColorId(nUpEachColorId);
                            this.m_ltColorMatct[i].SetDownColorId(nDownEachColorId);
                            this.SetColorInfo(this.m_ltColorMatct[i], nUpEachColorId, nDownEachColorId);
                            this.m_ltColorMatct[i].EventSetColor = new UiColorMatchPanel.DelegateSetColor(this.SetColorState);
                            if (this.m_ltColorMatct[i].m_objCollider != null)
                            {
                                ToolsForUI.AddClickEvent(m_ltColorMatct[i].m_objCollider, m_ltColorMatct[i].OnClickColor);
                            }
                        }
                    }
                    // The selected slot comes from the logic rather than defaulting to 1.
                    int nIndex = this.m_iUiLogic.GetCurIndex();
                    this.SetColorState(nIndex);
                }
            }
        }
        /// <summary>
        /// False when there is no child panel. Otherwise it reports the child's bIsEnough.
        /// </summary>
        public bool Enough
        {
            get
            {
                if (m_uiModelAppreancePanel != null)
                {
                    return this.m_uiModelAppreancePanel.bIsEnough;
                }
                return false;
            }

        }
        /// <summary>
        /// The setter only stores the value. It does not move the marker, update the logic or
        /// notify the child panel the way SetColorState does.
        /// </summary>
        public int nIndex
        {
            get
            {
                return this.m_nIndex;
            }
            set
            {
                this.m_nIndex = value;
            }
        }
        /// <summary>
        /// Last saved-slot index chosen through SetColorState. It is 0 until one has been chosen,
        /// and it lets the recommended schemes keep the real slot index.
        /// </summary>
        private int TheCurRealIndex;
        /// <summary>
        /// Selects a scheme. Values of 0 or less become 1, 4 and 5 pick recommended schemes 0 and
        /// 1, and any other value is a one-based saved slot.
        /// </summary>
        public void SetColorState(int nIndex)
        {
            if (nIndex <= 0)
            {
                nIndex = 1;
            }
            int nUpColorId = 0;
            int nDownColorId = 0;
            if (nIndex == 4)
            {
                if (this.m_ltRecommendColorMatct != null && this.m_ltRecommendColorMatct.Count > 0)
                {
                    nUpColorId = this.m_ltRecommendColorMatct[0].m_nUpColorId;
                    nDownColorId = this.m_ltRecommendColorMatct[0].m_nDownColorId;
                }
                // For example, after slot 2, choosing 4 loads recommended[0]'s pair into the
                // logic, but m_nIndex and the child stay on slot 2. A missing recommended entry
                // leaves both ids 0.
                nIndex = TheCurRealIndex;
            }
            else if (nIndex == 5)
            {
                if (this.m_ltRecommendColorMatct != null && this.m_ltRecommendColorMatct.Count > 1)
                {
                    nUpColorId = this.m_ltRecommendColorMatct[1].m_nUpColorId;
                    nDownColorId = this.m_ltRecommendColorMatct[1].m_nDownColorId;
                }
                nIndex = TheCurRealIndex;
            }
            else
            {
                // Only saved-slot choices update the remembered slot, m_nIndex and the child
                // panel's index.
                TheCurRealIndex = nIndex;
                this.m_nIndex = nIndex;
                this.m_uiModelAppreancePanel.m_nIndex = nIndex;
                if (this.m_ltColorMatct != null && this.m_ltColorMatct.Count > nIndex - 1)
                {
                    nUpColorId = this.m_ltColorMatct[nIndex - 1].m_nUpColorId;
                    nDownColorId = this.m_ltColorMatct[nIndex - 1].m_nDownColorId;
                    if (this.m_objSelect != null && this.m_ltColorMatct[nIndex - 1].m_traSelectPos != null)
                    {
                        CommonDesigner.SetObjectVisable(this.m_ltColorMatct[nIndex - 1].m_traSelectPos.gameObject, true);
                        // Moves the shared selection marker under the chosen slot's marker
                        // position, at zero offset.
                        this.m_objSelect.transform.parent = this.m_ltColorMatct[nIndex - 1].m_traSelectPos;
                        this.m_objSelect.transform.localPosition = Vector3.zero;
                    }
                }
            }
            // The chosen pair becomes the logic's current pair, which the strip handlers and
            // RefreshTheCostMatrials read later.
            this.m_iUiLogic.m_nCurUpColorId = nUpColorId;
            this.m_iUiLogic.m_nCurDowmColorId = nDownColorId;
            this.SetGoIndex(nUpColorId, nDownColorId);
            if (this.m_uiModelAppreancePanel != null)
            {
                this.m_uiModelAppreancePanel.SetRaiseColorInfo(nIndex);
            }
        }
        /// <summary>
        /// Converts the pair into swatch indices through the logic and recentres each strip on its
        /// index.
        /// </summary>
        void SetGoIndex(int nUpColorId, int nDownColorId)
        {
            int upColorIndex = this.m_iUiLogic.GetUpColorIndex(this.m_aFashionInfo, nUpColorId);
            int downColorIndex = this.m_iUiLogic.GetDownColorIndex(this.m_aFashionInfo, nDownColorId);
            if (this.m_uiDragChangeUpItem != null)
            {
                this.m_uiDragChangeUpItem.InitSelf(upColorIndex, 53);
            }
            if (this.m_uiDragChangeDowmItem != null)
            {
                this.m_uiDragChangeDowmItem.InitSelf(downColorIndex, 53);
            }
        }
        /// <summary>
        /// Paints one scheme panel's two sprites with the given tones. It does nothing while no
        /// outfit is set.
        /// </summary>
        private void SetColorInfo(UiColorMatchPanel uiColorMatchPanel, int nUpColorId, int nDownColorId)
        {
            if (this.m_aFashionInfo != null)
            {
                TheColorData aUpTheColor = AData<TheColorData>.Dict[nUpColorId];
                TheColorData aDownTheColor = AData<TheColorData>.Dict[nDownColorId];
                if (uiColorMatchPanel.m_uiSpriteUp != null)
                {
                    if (m_aFashionInfo.fashion != null && m_aFashionInfo.fashion.A_value.Length > 0)
                    {
                        // A_value holds 0–255 alpha values, scaled to 0–1 here. For example, 128
                        // becomes about 0.50.
                        uiColorMatchPanel.m_uiSpriteUp.alpha = m_aFashionInfo.fashion.A_value[0] / 255.0f;
                    }

                    if (aUpTheColor != null)
                    {
                        uiColorMatchPanel.m_uiSpriteUp.color = aUpTheColor.tone_model;
                    }
                }
                if (uiColorMatchPanel.m_uiSpriteDown != null)
                {
                    if (m_aFashionInfo.fashion != null && m_aFashionInfo.fashion.A_value.Length > 1)
                    {
                        uiColorMatchPanel.m_uiSpriteDown.alpha = m_aFashionInfo.fashion.A_value[1] / 255.0f;
                    }

                    if (aUpTheColor != null)
                    {
                        uiColorMatchPanel.m_uiSpriteDown.color = aDownTheColor.tone_model;
                        // The down sprite stays active only when can_dyed is not 1. It is hidden
                        // when the up tone is missing.
                        uiColorMatchPanel.m_uiSpriteDown.gameObject.SetActive(!(m_aFashionInfo.fashion.can_dyed == 1));
                    }
                    else
                    {
                        uiColorMatchPanel.m_uiSpriteDown.gameObject.SetActive(false);
                    }
                }
            }
        }
        /// <summary>
        /// Fills the recommended panels from the outfit's tags, only when there is exactly one tag
        /// per panel. Otherwise the panels keep their previous colours, ids and handlers.
        /// </summary>
        private void SetRecommonedColor(ModelAppearanceLogic.FashionListItem aFashionInfo)
        {
            if (this.m_ltRecommendColorMatct != null)
            {
                global::RENLABEX.Data.FashionRecommonedTag[] arrFashionRecommedTag = aFashionInfo.fashion.arrFashionRecommedTag;
                if (arrFashionRecommedTag != null && arrFashionRecommedTag.Length == this.m_ltRecommendColorMatct.Count)
                {
                    for (int i = 0; i < arrFashionRecommedTag.Length; i++)
                    {
                        TheColorData aUpTheColor = AData<TheColorData>.Dict[arrFashionRecommedTag[i].m_nUpColorId];
                        if (aUpTheColor != null && this.m_ltRecommendColorMatct[i].m_uiSpriteUp != null && aFashionInfo.fashion.A_value.Length > 0)
                        {
                            this.m_ltRecommendColorMatct[i].m_uiSpriteUp.alpha = aFashionInfo.fashion.A_value[0] / 255.0f;
                            this.m_ltRecommendColorMatct[i].m_uiSpriteUp.color = aUpTheColor.tone_model;
                        }
                        TheColorData aDownTheColor = AData<TheColorData>.Dict[arrFashionRecommedTag[i].m_nDownColorId];
                        if (aDownTheColor != null && this.m_ltRecommendColorMatct[i].m_uiSpriteDown != null && aFashionInfo.fashion.A_value.Length > 1)
                        {
                            this.m_ltRecommendColorMatct[i].m_uiSpriteDown.alpha = aFashionInfo.fashion.A_value[1] / 255.0f;
                            this.m_ltRecommendColorMatct[i].m_uiSpriteDown.color = aDownTheColor.tone_model;
                            // Reads can_dyed from m_aFashionInfo, which SetColorInfo has already
                            // set to this same outfit.
                            this.m_ltRecommendColorMatct[i].m_uiSpriteDown.gameObject.SetActive(!(m_aFashionInfo.fashion.can_dyed == 1));
                        }
                        this.m_ltRecommendColorMatct[i].EventSetColor = new UiColorMatchPanel.DelegateSetColor(this.SetColorState);
                        // These stored ids are what SetColorState reads when option 4 or 5 is
                        // chosen.
                        this.m_ltRecommendColorMatct[i].SetUpColorId(arrFashionRecommedTag[i].m_nUpColorId);
                        this.m_ltRecommendColorMatct[i].SetDownColorId(arrFashionRecommedTag[i].m_nDownColorId);
                        if (this.m_ltRecommendColorMatct[i].m_objCollider != null)
                        {
                            ToolsForUI.AddClickEvent(m_ltRecommendColorMatct[i].m_objCollider, m_ltRecommendColorMatct[i].OnClickColor);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Update callback for each new up swatch. It initialises the panel, routes its click to
        /// SetOnUpClickGo, and loads the palette entry at nIndex when it is in range.
        /// </summary>
        private void OnSetRaiseUpItem(UiApperanceSettingColorItemPanel aPanel, int nIndex)
        {
            if (aPanel != null && this.m_aFashionInfo != null)
            {
                aPanel.UiLogic = base.UiLogic;
                aPanel.Init();
                aPanel.ClickNotice += SetOnUpClickGo;
                if (this.m_aFashionInfo.fashion != null && this.m_aFashionInfo.fashion.pallette1_ID_n != null && this.m_aFashionInfo.fashion.pallette1_ID_n.Length > nIndex)
                {
                    aPanel.InitItem(this.m_aFashionInfo.fashion.pallette1_ID_n[nIndex], nIndex, false, true);
                }
            }
        }
        /// <summary>
        /// A click on an up swatch moves the up strip to that swatch's index.
        /// </summary>
        void SetOnUpClickGo(int nGoIndex)
        {
            if (this.m_aFashionInfo != null && this.m_aFashionInfo.fashion.pallette1_ID_n != null && this.m_uiDragChangeUpItem != null)
            {
                this.m_uiDragChangeUpItem.SetThePointPos(nGoIndex);
            }
        }
        /// <summary>
        /// A click on a down swatch moves the down strip to that swatch's index.
        /// </summary>
        void SetOnDownClickGo(int nGoIndex)
        {
            if (this.m_aFashionInfo != null && this.m_aFashionInfo.fashion.pallette2_ID_n != null && this.m_uiDragChangeDowmItem != null)
            {
                this.m_uiDragChangeDowmItem.SetThePointPos(nGoIndex);
            }
        }
        /// <summary>
        /// Update callback for each new down swatch, like OnSetRaiseUpItem but reading
        /// pallette2_ID_n.
        /// </summary>
        private void OnSetRaiseDowmItem(UiApperanceSettingColorItemPanel aPanel, int nIndex)
        {
            if (aPanel != null && this.m_aFashionInfo != null)
            {
                aPanel.UiLogic = base.UiLogic;
                aPanel.Init();
                aPanel.ClickNotice += SetOnDownClickGo;
                if (this.m_aFashionInfo.fashion != null && this.m_aFashionInfo.fashion.pallette2_ID_n != null && this.m_aFashionInfo.fashion.pallette2_ID_n.Length > nIndex)
                {
                    // The only difference between the branches is the third InitItem argument,
                    // which is true only when can_dyed is 1.
                    if (this.m_aFashionInfo.fashion.can_dyed == 1)//"是否可染"0不可, 1:可染
                    {
                        aPanel.InitItem(this.m_aFashionInfo.fashion.pallette2_ID_n[nIndex], nIndex, true, false);
                    }
                    else
                    {
                        aPanel.InitItem(this.m_aFashionInfo.fashion.pallette2_ID_n[nIndex], nIndex, false, false);
                    }
                }
            }
        }
        /// <summary>
        /// Clears both swatch lists. This happens only while the logic is set; with no logic the
        /// lists are left as they are.
        /// </summary>
        private void RemoveItemList()
        {
            if (this.m_objSelect != null && this.m_traSelectRoot != null)
            {
                // Returns the marker to its neutral root so it does not stay under a slot from the
                // previous outfit. SetColorState re-parents it when a slot is chosen.
                this.m_objSelect.transform.parent = this.m_traSelectRoot;
            }
            if (this.m_iUiLogic != null)
            {
                if (this.m_ltAppearanceRaiseUpItemPanel != null)
                {
                    ToolsForUI.ClearPanelList<UiApperanceSettingColorItemPanel>(ref this.m_ltAppearanceRaiseUpItemPanel, this.m_iUiLogic);
                    this.m_ltAppearanceRaiseUpItemPanel = null;
                }
                if (this.m_ltAppearanceRaiseDowmItemPanel != null)
                {
                    ToolsForUI.ClearPanelList<UiApperanceSettingColorItemPanel>(ref this.m_ltAppearanceRaiseDowmItemPanel, this.m_iUiLogic);
                    this.m_ltAppearanceRaiseDowmItemPanel = null;
                }
            }
        }

        /// <summary>
        /// The swatch lists are cleared before m_iUiLogic is set to null, because RemoveItemList
        /// skips clearing without it.
        /// </summary>
        public override void Release()
        {
            this.RemoveItemList();
            RemoveEffectLoader();
            costItemBase = null;
            if (this.m_uiModelAppreancePanel != null)
            {
                this.m_uiModelAppreancePanel.Release();
            }
            if (this.m_uiDragChangeUpItem != null)
            {
                this.m_uiDragChangeUpItem.ReleaseSelf();
                // Removing a new delegate for the same method and target unsubscribes the one
                // added in Init, since delegates compare by target and method.
                this.m_uiDragChangeUpItem.CenterOnCallback -= new Action<int>(SetCurUpColorInfo);
            }
            if (this.m_uiDragChangeDowmItem != null)
            {
                this.m_uiDragChangeDowmItem.ReleaseSelf();
                this.m_uiDragChangeDowmItem.CenterOnCallback -= new Action<int>(SetCurDowmColorInfo);
            }

            this.EventSetPartColor = null;
            this.m_aFashionInfo = null;
            this.m_iUiLogic = null;
            base.Release();
        }

        /// <summary>
        /// As raised by this class, nIndex is the part (0 for up, 1 for down) and nColorId is that
        /// part's new tone.
        /// </summary>
        public delegate void DelegateSetPartColor(int nIndex, ModelAppearanceLogic.FashionListItem aFashionItemInfo, int nColorId);
    }
}
