/*
 * Shows the detail view for one selected appearance: its name, type label, validity line, base and
 * next-level property rows, starred property rows, and the activation or cost area. There are four
 * entry points: one for each of the wing, fashion and weapon list items, and one for CWingInfo.
 * Each stores its item in a field and then calls SetCostItemInfo. SetCostItemInfo branches on the
 * logic's CurSelectedType, so that type has to match the Setup overload just called. It builds a
 * SetupParams through MakeSetupParsms, caches it for CurShowParam, and hands it to the star,
 * condition, cost and star-state helpers, while pooled property rows are cleared in Init and
 * Release.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
using static RENLABEX.Game.CLogicBackWing;
using static RENLABEX.Game.CLogicWing;

namespace RENLABEX.Ui {
    /// <summary>
    /// Init must run before any Setup call. It assigns m_UILogic, and SetCostItemInfo returns early
    /// while m_UILogic is null.
    /// </summary>
    public class UiModelApperianceDetailPanel : UiItemCommonPanelBase {
        [SerializeField]
        [Tooltip("name")]
        UILabel m_uiLabelName;
        /// <summary>
        /// SetStarState feeds this the star list for the current layer. PlayDetailPanelStarEffect
        /// switches its open effect on, and SetCostItemInfo switches it off before refreshing.
        /// </summary>
        [SerializeField]
        [Tooltip("星星组件相关")]
        AppearanceStarLevelCompnent m_uiAppearanceStarLevelCom;
        [SerializeField]
        [Tooltip("有效期")]
        UILabel m_uiLabelValidPeriod;
        [SerializeField]
        [Tooltip("属性列表信息")]
        public AppearanceStarLevelCompnent[] starComponts;
        [SerializeField]
        [Tooltip("外观类型label")]
        UILabel m_uiLabelModelApprance;
        /// <summary>
        /// SetActiveCondition writes this only when it shows the activated node. Otherwise the
        /// label keeps whatever text it had before.
        /// </summary>
        [Tooltip("不能激活时的提示")]
        public UILabel reasonTip;
        /// <summary>
        /// activeNode and activedNode are always toggled to opposite states by SetActiveCondition.
        /// </summary>
        [Header("激活节点")]
        public GameObject activeNode;
        [Header("已激活节点")]
        public GameObject activedNode;
        [SerializeField]
        [Tooltip("所需材料信息")]
        UiModelAppranceActivePanel m_uiModelAppreancePanel;
        /// <summary>
        /// Repositioned after any of the base, next or star tables changes, so the sections stack
        /// again with their new heights.
        /// </summary>
        [Header("新增-属性整体布局table")]
        public UITable PropertyLayoutTable;
        [Header("新增-基础属性table")]
        public UITable BasePropertyTable;
        [Header("新增-基础属性table")]
        public UIScrollView PropertyScrollView;
        [SerializeField]
        [Header("新增-带星星的属性table")]
        UITable m_uiStarPropertyTable;
        [Header("魂器皮肤扩展")]
        [SerializeField]
        [Header("当前阶数")]
        UILabel m_uiRankLabel;
        [SerializeField]
        [Tooltip("附加属性（初始）label")]
        UILabel m_uiLabelPropAdd;
        [SerializeField]
        [Tooltip("附加属性（下级）label")]
        UILabel m_uiLabelPropAddNext;
        /// <summary>
        /// Holds the next-level property rows. SetNextProperty fills it only when a non-empty list
        /// is passed.
        /// </summary>
        [SerializeField]
        [Tooltip("下级属性table")]
        UITable m_NextPropertyTable;
        /// <summary>
        /// Set in Init by casting UiLogic and nulled in Release. While null, SetCostItemInfo does
        /// nothing.
        /// </summary>
        ModelAppearanceLogic m_UILogic;
        #region 显示信息部分
        /// <summary>
        /// Only the field matching CurSelectedType is read. A Setup for one type does not clear the
        /// fields of the other types.
        /// </summary>
        ModelAppearanceLogic.BackEquipListItem m_aWingInfo;
        ModelAppearanceLogic.FashionListItem m_aFashionInfo;
        ModelAppearanceLogic.WeaponListItem m_aWeaponInfo;
        /// <summary>
        /// Pooled row lists created through ToolsForUI. Each one is cleared before being refilled
        /// so that old rows never mix with new ones.
        /// </summary>
        List<AppearanceBasePropertyItemPanel> ltBasePropertyItem;
        List<AppearanceBasePropertyItemPanel> ltNextPropertyItem;
        List<AppearanceStarLevelCompnent> ltStarPropertyItems;
        int nMinLevel = 0;
        public ItemBaseData costItemBase = null;
        /// <summary>
        /// Minimum number of star property rows shown, even when the acted layer is lower. The
        /// property count can still cap it.
        /// </summary>
        public const int cost_DefaultShowStarCount = 3;
        #endregion
        /// <summary>
        /// Used when CurSelectedType is E_REALBACKWING. Setup(CWingInfo) sets it.
        /// </summary>
        CWingInfo m_realWingInfo;//解耦外观信息

		public override void Init () {
			// An explicit cast, so a UiLogic that is not a ModelAppearanceLogic throws here
			// instead of failing later.
			m_UILogic = (ModelAppearanceLogic)UiLogic;
			if(m_uiModelAppreancePanel != null)
			{
				// Each child gets the same logic before its own Init runs. The cost panel also
				// gets its SetActiveState call straight after Init.
				m_uiModelAppreancePanel.UiLogic = UiLogic;
				m_uiModelAppreancePanel.Init();
				m_uiModelAppreancePanel.SetActiveState();
			}
			if(m_uiAppearanceStarLevelCom != null)
			{
				m_uiAppearanceStarLevelCom.UiLogic = UiLogic;
				m_uiAppearanceStarLevelCom.Init();
			}

            // Clearing the pooled lists here means a reused panel starts with no rows left from an
            // earlier show.
            ToolsForUI.ClearPanelList<AppearanceBasePropertyItemPanel>(ref ltBasePropertyItem, UiLogic);
            ToolsForUI.ClearPanelList<AppearanceBasePropertyItemPanel>(ref ltNextPropertyItem, UiLogic);
            ToolsForUI.ClearPanelList<AppearanceStarLevelCompnent>(ref ltStarPropertyItems, UiLogic);

            base.Init();
		}

        #region 三种类型外观条目
        public void Setup(ModelAppearanceLogic.BackEquipListItem aWingInfo)
        {
            // When the entry or its wing template is null, nothing changes, not even the stored
            // item.
            if (aWingInfo != null && aWingInfo.wing != null)
            {
                m_aWingInfo = aWingInfo;
                SetName(aWingInfo.wing.wing_name, aWingInfo.wing.quality);

                bool bLimit = false;
                // For an item that is not yet usable, the limit flag comes from the first
                // main-cost item: a non-zero disconnect_limitedtime marks it as limited. With no
                // main cost or a null item base, the flag stays false. For a usable item, the
                // entry itself answers through IsLimitTimeUse.
                if(aWingInfo.IsCanUse() == false)
                {
                    if(aWingInfo.wing.mainCost != null && aWingInfo.wing.mainCost.Length > 0)
                    {
                        ItemBaseData aItemData = aWingInfo.wing.mainCost[0].itemBase;
                        if(aItemData != null)
                            bLimit = (aItemData.disconnect_limitedtime != 0);
                    }
                }
                else
                {
                    bLimit = aWingInfo.IsLimitTimeUse();//永久和限时
                }

                SetModelTypeName(CTools.GetTextByStrID(90192637), bLimit);
                // Must come after m_aWingInfo is stored, because SetCostItemInfo and SetCostInfo
                // read that field for E_BACKEQUIP.
                SetCostItemInfo();
                // Wings pass an empty string, so the base property table is only cleared and
                // repositioned and gets no rows.
                SetBaseProperty(string.Empty, aWingInfo.IsCanUse());
                SetNextProperty(null);
            }
        }

        public void SetCostItemInfo()
        {
            if (m_UILogic == null)
                return;

            if (m_uiAppearanceStarLevelCom != null)  //防止打开详情隐藏动画
                m_uiAppearanceStarLevelCom.RefreshOpenEffect(false);
            // The validity line for the three list types comes from the item's info. A null info
            // leaves the deadline at 0, and GetAppearanceState then yields NonActivated.
            switch (m_UILogic.CurSelectedType)
            {
                case eModelAppearanceType.E_BACKEQUIP:
                    if (m_aWingInfo != null)
                    {
                        long deadline = 0;
                        if (m_aWingInfo.info != null)
                        {
                            deadline = m_aWingInfo.info.limitTime;
                        }
                        SetAppearanceState(ModeAppearanceDesigner.GetAppearanceState(m_aWingInfo.info), deadline);
                    }
                    break;
                case eModelAppearanceType.E_FASHION:
                    if (m_aFashionInfo != null)
                    {
                        long deadline = 0;
                        if (m_aFashionInfo.info != null)
                        {
                            deadline = m_aFashionInfo.info.limitTime;
                        }
                        SetAppearanceState(ModeAppearanceDesigner.GetAppearanceState(m_aFashionInfo.info), deadline);
                    }
                    break;
                case eModelAppearanceType.E_WEAPON:
                    if (m_aWeaponInfo != null)
                    {
                        long deadline = 0;
                        if (m_aWeaponInfo.info != null)
                        {
                            deadline = m_aWeaponInfo.info.limitTime;
                        }
                        SetAppearanceState(ModeAppearanceDesigner.GetAppearanceState(m_aWeaponInfo.info), deadline);
                    }
                    break;
                // The real wing type uses the CWingInfo overload of GetAppearanceState and its own
                // LimitTime.
                case eModelAppearanceType.E_REALBACKWING://解耦的翅膀类型
                    if (m_realWingInfo != null)
                    {
                        SetAppearanceState(GetAppearanceState(m_realWingInfo), m_realWingInfo.LimitTime);
                    }
                    break;
            }
            // All four helpers below read the same params object. MakeSetupParsms also caches that
            // object as CurShowParam.
            SetupParams objPs = MakeSetupParsms(m_UILogic.GetSelectItemId());
            SetStarPropertyItems(objPs);
            SetActiveCondition(objPs);
            SetCostInfo(objPs);
            SetStarState(objPs);

            // Rank text appears only for a rank above 0. A real wing at rank 0 gets an empty rank
            // label.
            if (m_UILogic.CurSelectedType == eModelAppearanceType.E_REALBACKWING && objPs.aRealWingInfo != null)
            {
                int iLevel = objPs.aRealWingInfo.GetCurLevelRank();
                if (m_uiRankLabel != null)
                    m_uiRankLabel.text = (iLevel > 0) ? CTools.GetTextByStrID(90095959, iLevel) : string.Empty;
                if (m_uiLabelPropAdd != null)
                {
                    // The first text id is used when the wing can still upgrade or already has a
                    // surface level above 0; the second is used otherwise.
                    m_uiLabelPropAdd.text = CTools.GetTextByStrID((objPs.aRealWingInfo.IsCurCanUpgrade() || objPs.aRealWingInfo.SurfaceLevel > 0) ? 90174673 : 90174672);
                }
                // For a real wing, base and next rows come from its current and next surface
                // props. Next rows exist only while an upgrade is possible.
                SetBaseProperty(objPs.aRealWingInfo.GetCurSerfaceProps(), objPs.aRealWingInfo.IsOpen);
                SetNextProperty(objPs.aRealWingInfo.IsCurCanUpgrade() ? objPs.aRealWingInfo.GetNextSerfaceProps() : null);
            }
            else
            {
                // For the other types, the rank is blanked, the heading is reset and next rows are
                // dropped. Their base rows are built by the Setup overload that called this
                // method.
                if (m_uiRankLabel != null)
                {
                    m_uiRankLabel.text = string.Empty;
                }
                if (m_uiLabelPropAdd != null)
                {
                    m_uiLabelPropAdd.text = CTools.GetTextByStrID(90174672);
                }
                SetNextProperty(null);
            }
        }

        public void PlayPropEffect(int nLayer)
        {
            // nLayer is one-based. Layer 1 plays the effect on star row 0, while layer 0 or a
            // layer past the built rows does nothing. For example, with 3 rows built, layer 4
            // gives index 3 and is ignored.
            int nIndex = nLayer - 1;
            if(nIndex >= 0 && ltStarPropertyItems != null && ltStarPropertyItems.Count > nIndex)
            {
                ltStarPropertyItems[nIndex].RefreshOpenEffect(true);
                PlayDetailPanelStarEffect();
            }
        }

        public void PlayDetailPanelStarEffect()
        {
            if (m_uiAppearanceStarLevelCom != null)   //特效部分
                m_uiAppearanceStarLevelCom.RefreshOpenEffect(true);
        }

        public void Setup(ModelAppearanceLogic.FashionListItem aFashionInfo)
        {
            // Same guard as the wing overload: a null entry or null template leaves the panel
            // unchanged.
            if (aFashionInfo != null && aFashionInfo.fashion != null)
            {
                m_aFashionInfo = aFashionInfo;
                SetName(aFashionInfo.fashion.wing_name, aFashionInfo.fashion.quality);
                bool bLimit = false;
                // The limit flag is chosen the same way as for wings: from the first main-cost
                // item while the item is not usable, otherwise from the entry.
                if (aFashionInfo.IsCanUse() == false)
                {
                    if (aFashionInfo.fashion.mainCost != null && aFashionInfo.fashion.mainCost.Length > 0)
                    {
                        ItemBaseData aItemData = aFashionInfo.fashion.mainCost[0].itemBase;
                        if(aItemData != null)
                            bLimit = (aItemData.disconnect_limitedtime != 0);
                    }
                }
                else
                {
                    bLimit = aFashionInfo.IsLimitTimeUse();//永久和限时
                }
                
                SetModelTypeName(CTools.GetTextByStrID(90192635), bLimit);
                SetCostItemInfo();
                // Unlike wings, fashions pass their initialProps string, which SetBaseProperty
                // parses into rows. Usability is passed along and reaches each row as its inverse.
                SetBaseProperty(aFashionInfo.fashion.initialProps, aFashionInfo.IsCanUse());
                SetNextProperty(null);
            }
        }
        public void Setup(ModelAppearanceLogic.WeaponListItem aWeaponInfo)
        {
            // Mirrors the fashion overload, using the weapon template and its own type text id.
            if (aWeaponInfo != null && aWeaponInfo.weapon != null)
            {
                m_aWeaponInfo = aWeaponInfo;
                SetName(aWeaponInfo.weapon.wing_name, aWeaponInfo.weapon.quality);
                bool bLimit = false;
                if (aWeaponInfo.IsCanUse() == false)
                {
                    if (aWeaponInfo.weapon.mainCost != null && aWeaponInfo.weapon.mainCost.Length > 0)
                    {
                        ItemBaseData aItemData = aWeaponInfo.weapon.mainCost[0].itemBase;
                        if (aItemData != null)
                            bLimit = (aItemData.disconnect_limitedtime != 0);
                    }
                }
                else
                {
                    bLimit = aWeaponInfo.IsLimitTimeUse();//永久和限时
                }
                SetModelTypeName(CTools.GetTextByStrID(90192636), bLimit);
                SetCostItemInfo();
                // Weapons also parse initialProps into base rows after SetCostItemInfo has run.
                SetBaseProperty(aWeaponInfo.weapon.initialProps, aWeaponInfo.IsCanUse());
                SetNextProperty(null);
            }
        }
        /// <summary>
        /// 替换解析后的外观数据
        /// </summary>
        /// <param name="info"></param>
        public void Setup(CWingInfo info)
        {
            if (info != null)
            {
                // Stored before SetCostItemInfo, which reads it for the validity line and the
                // activate button.
                m_realWingInfo = info;
                if (m_uiLabelName != null)
                {
                    // Uses the template name directly, with no quality formatting as SetName
                    // applies.
                    m_uiLabelName.text = info.GetTemplateData().Name;
                }
                if (m_uiLabelModelApprance != null)
                {
                    m_uiLabelModelApprance.text = string.Empty;
                }
                // The type label is hidden for real wings; SetModelTypeName shows it again for the
                // other types.
                CommonDesigner.SetObjectVisable(m_uiLabelModelApprance, false);
                SetCostItemInfo();
                // When the selection is this same wing, this repeats the base and next rows that
                // SetCostItemInfo just built, and the result is the same because both read the
                // same data.
                SetBaseProperty(info.GetCurSerfaceProps(), info.IsOpen);
                SetNextProperty(info.IsCurCanUpgrade() ? info.GetNextSerfaceProps() : null);
            }
        }
        #endregion

        #region 表格设置
        /// <summary>
        /// 名字的设置
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="nQuality"></param>
        void SetName(string strName, int nQuality)
        {
            if (m_uiLabelName != null)
            {
                // The quality value picks how the name is formatted.
                m_uiLabelName.text = TxtData.GetItemNameFormatedByQuality(nQuality, strName);
            }
        }

        /// <summary>
        /// 基础列表数据设置
        /// </summary>
        /// <param name="_baseProperty"></param>
        /// <param name="_bCanUse"></param>
        void SetBaseProperty(string _baseProperty, bool _bCanUse)
        {
            // Cleared first, so an empty string or a missing table still leaves no old rows
            // behind.
            ToolsForUI.ClearPanelList<AppearanceBasePropertyItemPanel>(ref ltBasePropertyItem, UiLogic);
            if (BasePropertyTable != null)
            {
                if (string.IsNullOrEmpty(_baseProperty) == false)
                {
                    List<IdAndIntValue> ltvalue = new List<IdAndIntValue>();
                    // Expects comma-separated id:value pairs. For example, "101:50,102:30" yields
                    // (101,50) and (102,30), and empty pieces such as a trailing comma are
                    // dropped.
                    string[] array = _baseProperty.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    if (array.Length > 0)
                    {
                        for (int k = 0; k < array.Length; k++)
                        {
                            string[] propertys = array[k].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                            // A piece without both parts is skipped. A part that is not numeric
                            // parses to 0, because TryParse sets its out value to 0 on failure.
                            if (propertys.Length > 1)
                            {
                                IdAndIntValue idv = new IdAndIntValue();
                                int.TryParse(propertys[0], out idv.nID);
                                int.TryParse(propertys[1], out idv.nValue);
                                ltvalue.Add(idv);
                            }
                        }

                        // Fills each row by index. An id not found in the PropertyData table
                        // leaves that row unset. The third argument is true when the item is not
                        // usable.
                        NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<AppearanceBasePropertyItemPanel> callback = (AppearanceBasePropertyItemPanel _Panel, int _index) =>
                        {
                            if (_Panel != null && _index < ltvalue.Count)
                            {
                                PropertyData aPropertyData = null;
                                if (AData<PropertyData>.Dict.TryGetValue(ltvalue[_index].nID, out aPropertyData))
                                {                                 
                                    _Panel.SetProperty(aPropertyData, ltvalue[_index].nValue, !_bCanUse);
                                }
                            }
                        };
                        // Requests one row per parsed pair from the property row prefab, placed
                        // under the base table, with the callback filling each row.
                        ToolsForUI.AddPanelList<AppearanceBasePropertyItemPanel>(ref ltBasePropertyItem, UiLogic, ltvalue.Count,
                            "Assets/Source_UI/UISource/Source_Prefab/package_ui_SurfaceWindow/SurfaceMainWindow2_initialModel.prefab", BasePropertyTable.transform, callback);
                    }
                }
                // Repositioned even when no rows were added, so an emptied table collapses.
                BasePropertyTable.Reposition();
            }
            if(PropertyLayoutTable != null)
            {
                // The outer layout is repositioned after the inner table, so it sees the inner
                // table's final size.
                PropertyLayoutTable.Reposition();
            }
            if (PropertyScrollView != null)
            {
                // Keeps the clipped property list's panel one depth above the window and resets
                // its scroll position.
                PropertyScrollView.panel.depth = UiLogic.WindowDepth  + 1;
                PropertyScrollView.ResetPosition();
            }
            
        }

        /// <summary>
        /// Same as the string overload, but takes an already parsed list, such as real-wing surface
        /// props. Here the base table is repositioned only when rows were added.
        /// </summary>
        void SetBaseProperty(List<IdAndIntValue> ltvalue ,bool _bCanUse)
        {
            ToolsForUI.ClearPanelList<AppearanceBasePropertyItemPanel>(ref ltBasePropertyItem, UiLogic);
            if (BasePropertyTable != null)
            {
                if (ltvalue != null && ltvalue.Count > 0)
                {
                    NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<AppearanceBasePropertyItemPanel> callback = (AppearanceBasePropertyItemPanel _Panel, int _index) =>
                    {
                        if (_Panel != null && _index < ltvalue.Count)
                        {
                            PropertyData aPropertyData = null;
                            if (AData<PropertyData>.Dict.TryGetValue(ltvalue[_index].nID, out aPropertyData))
                            {
                                _Panel.SetProperty(aPropertyData, ltvalue[_index].nValue, !_bCanUse);
                            }
                        }
                    };
                    ToolsForUI.AddPanelList<AppearanceBasePropertyItemPanel>(ref ltBasePropertyItem, UiLogic, ltvalue.Count,
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_SurfaceWindow/SurfaceMainWindow2_initialModel.prefab", BasePropertyTable.transform, callback);
                    BasePropertyTable.Reposition();
                }                
            }
            if (PropertyLayoutTable != null)
            {
                PropertyLayoutTable.Reposition();
            }
            if (PropertyScrollView != null)
            {
                PropertyScrollView.panel.depth = UiLogic.WindowDepth + 1;
                PropertyScrollView.ResetPosition();
            }
        }

        void SetNextProperty(List<IdAndIntValue> ltvalue)
        {
            // A null or empty list clears the next rows and blanks the next heading label.
            ToolsForUI.ClearPanelList<AppearanceBasePropertyItemPanel>(ref ltNextPropertyItem, UiLogic);
            bool bNext = false;
            if (m_NextPropertyTable != null)
            {
                if (ltvalue != null && ltvalue.Count > 0)
                {
                    bNext = true;
                    NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<AppearanceBasePropertyItemPanel> callback = (AppearanceBasePropertyItemPanel _Panel, int _index) =>
                    {
                        if (_Panel != null && _index < ltvalue.Count)
                        {
                            PropertyData aPropertyData = null;
                            if (AData<PropertyData>.Dict.TryGetValue(ltvalue[_index].nID, out aPropertyData))
                            {
                                // Next-level rows always pass false as the third argument, unlike
                                // base rows, which pass the inverse of usability.
                                _Panel.SetProperty(aPropertyData, ltvalue[_index].nValue, false);
                            }
                        }
                    };
                    ToolsForUI.AddPanelList<AppearanceBasePropertyItemPanel>(ref ltNextPropertyItem, UiLogic, ltvalue.Count,
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_SurfaceWindow/SurfaceMainWindow2_initialModel.prefab", m_NextPropertyTable.transform, callback);
                    m_NextPropertyTable.Reposition();
                }
            }
            if (m_uiLabelPropAddNext != null)
            {
                // The heading shows only when at least one next row was built. A missing next
                // table also blanks it.
                m_uiLabelPropAddNext.text = bNext ? CTools.GetTextByStrID(90174674) : string.Empty;
            }
            if (PropertyLayoutTable != null)
            {
                PropertyLayoutTable.Reposition();
            }
            if (PropertyScrollView != null)
            {
                PropertyScrollView.panel.depth = UiLogic.WindowDepth + 1;
                PropertyScrollView.ResetPosition();
            }
        }

        public void RefreshBaseProperty(bool _bGray)
        {
            // Reapplies SetUsingColor to the existing base rows without rebuilding them.
            if (ltBasePropertyItem != null)
            {
                for (int i = 0; i < ltBasePropertyItem.Count; i++)
                {
                    ltBasePropertyItem[i].SetUsingColor(_bGray);
                }
            }
        }

        public override void SetWindowDepth(int nDepth)
        {
            // Runs after base.SetWindowDepth and reads UiLogic.WindowDepth rather than nDepth,
            // keeping the scroll panel one depth above.
            base.SetWindowDepth(nDepth);
            if (PropertyScrollView != null)
            {
                PropertyScrollView.panel.depth = UiLogic.WindowDepth + 1;
            }
        }

        /// <summary>
        /// 界面的条件设置
        /// </summary>
        /// <param name="param"></param>
        void SetCostInfo(SetupParams param)
        {
            // Nothing happens when the cost panel or the params are missing.
            if (m_uiModelAppreancePanel != null && param != null)
            {
                m_uiModelAppreancePanel.SetParam(param);
                // costItemBase is updated only when a main cost exists; otherwise it keeps its
                // previous value.
                if(param.mainCost != null)
                {
                    costItemBase = param.mainCost.itemBase;
                    m_uiModelAppreancePanel.SetPropBtn(param.mainCost);
                }
                // Reads the stored item for the current type without a null check, so the matching
                // Setup must have stored it first. For the three list types the button is enabled
                // only while the item has no info. For a real wing it is enabled while the wing is
                // closed or time-limited.
                switch (m_UILogic.CurSelectedType)
                {
                    case eModelAppearanceType.E_BACKEQUIP:    //翅膀是可以激活的
                        m_uiModelAppreancePanel.SetActiveBtn(m_aWingInfo.info == null);
                        break;
                    case eModelAppearanceType.E_FASHION:
                        m_uiModelAppreancePanel.SetActiveBtn(m_aFashionInfo.info == null);
                        break;
                    case eModelAppearanceType.E_WEAPON:
                        m_uiModelAppreancePanel.SetActiveBtn(m_aWeaponInfo.info == null);
                        break;
                    case eModelAppearanceType.E_REALBACKWING:
                        m_uiModelAppreancePanel.SetActiveBtn(m_realWingInfo.IsOpen == false || m_realWingInfo.IsLimitTimeUse);//解耦外观，聊天增加一个扩展条件
                        break;
                }
            }
        }

        void SetModelTypeName(string atrType, bool IsLimit)
        {
            // Always made visible, because Setup(CWingInfo) hides it and the list-type overloads
            // need it back.
            CommonDesigner.SetObjectVisable(m_uiLabelModelApprance, true);
            if (m_uiLabelModelApprance != null)
            {
                string strLimit = null;
                // The limited or permanent suffix text is chosen by IsLimit.
                if (IsLimit)
                {
                    strLimit = CTools.GetTextByStrID(90095899);
                }
                else
                {
                    strLimit = CTools.GetTextByStrID(90090917);
                }
                // The shared builder is cleaned first. The result is atrType followed by the limit
                // text in parentheses.
                m_uiLabelModelApprance.text = StringBuilderEx.Instance.Clean().Append(atrType).Append("(").Append(strLimit).Append(")").Get();
            }        
        }

        void SetAppearanceState(eModelAppearanceState state, long deadline = 0)
        {
            // Without the validity label there is nothing to show, so the state is ignored.
            if (m_uiLabelValidPeriod == null)
                return;

            switch (state)
            {
                case eModelAppearanceState.Enabled:
                    m_uiLabelValidPeriod.text = ToolsForUI.AddColorCode(Color.green, CTools.GetTextByStrID(90097131));
                    break;
                case eModelAppearanceState.OutTime:
                    string strTime = string.Empty;
                    
                    // deadline is in milliseconds and becomes whole seconds through integer
                    // division; for example, 90,500 becomes 90. It is formatted with the invariant
                    // culture, so the output does not depend on the device locale.
                    strTime = CTools.ConvertIntDateTime((int)(deadline / 1000)).ToString("yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
                    strTime = ToolsForUI.AddColorCode(Color.yellow, CTools.GetTextByStrID(90097133) + strTime);
                    m_uiLabelValidPeriod.text = strTime;
                    break;
                // States not listed here leave the label text unchanged.
                case eModelAppearanceState.NonActivated:
                    m_uiLabelValidPeriod.text = CTools.GetTextByStrID(90097132);
                    break;
            }
        }
        #endregion

        #region 设置参数
        /// <summary>
        /// Replaced on every MakeSetupParsms call and nulled in Release.
        /// </summary>
        SetupParams curShowParams;//对外暴露，记录当前界面显示参数
        public SetupParams CurShowParam
        {
            get
            {
                return curShowParams;
            }
        }
        public SetupParams MakeSetupParsms(int id)
        {
            // Always returns a new object. When no item matches the selection, its fields keep
            // their defaults and its state is the default enum value.
            SetupParams param = new SetupParams();
            if (m_UILogic.CurSelectedType == eModelAppearanceType.E_BACKEQUIP)
            {
                // The lookup uses m_UILogic.GetSelectItemId() rather than the id argument. The
                // lambda dereferences i.wing, so every list entry needs a template.
                ModelAppearanceLogic.BackEquipListItem item = m_UILogic.BackEquipList.Find(i => i.wing.iId == m_UILogic.GetSelectItemId());
                if (item != null)
                {
                    param.desc = item.wing.des;
                    param.properties = item.wing.propertiesNew;
                    param.propertyStars = item.wing.spend_xing;
                    param.propertyCost = item.wing.propertiesCostNew;
                    // An item with no info takes the first main cost, which is indexed without a
                    // length check. An owned item takes propertiesCostNew at activeLayer - 1; for
                    // example, layer 2 gives index 1. If the array is too short, mainCost stays
                    // null.
                    if (item.info == null)
                    {
                        param.mainCost = item.wing.mainCost[0];
                    }
                    else
                    {
                        int i_LimtTimeLayer = item.info.activeLayer;
                        if (item.wing.propertiesCostNew != null && item.wing.propertiesCostNew.Length > i_LimtTimeLayer - 1)
                        {
                            param.mainCost = item.wing.propertiesCostNew[i_LimtTimeLayer - 1];
                        }
                    }
                    // Only a permanent item, with limitTime -1, reports its layer. A timed or
                    // unowned item reports 0; for example, permanent layer 3 gives 3, while timed
                    // layer 3 gives 0.
                    param.selectedItemActedLayer = (item.info == null || item.info.limitTime != -1) ? 0 : item.info.activeLayer;
                    param.selectedItemState = GetAppearanceState(item.info);
                }
            }
            else if (m_UILogic.CurSelectedType == eModelAppearanceType.E_FASHION)
            {
                ModelAppearanceLogic.FashionListItem item = m_UILogic.FashionList.Find(i => i.fashion.iId == m_UILogic.GetSelectItemId());
                if (item != null)
                {
                    param.desc = item.fashion.des;
                    param.properties = item.fashion.propertiesNew;
                    param.propertyStars = item.fashion.spend_xing;
                    param.propertyCost = item.fashion.propertiesCostNew;
                    // For fashions, an info whose limitTime is not -1 also takes the first main
                    // cost, so only permanent fashions use a per-layer cost.
                    if (item.info == null || item.info.limitTime != -1)
                    {
                        param.mainCost = item.fashion.mainCost[0];
                    }
                    else
                    {
                        int i_LimtTimeLayer = item.info.activeLayer;
                        if (item.fashion.propertiesCostNew != null && item.fashion.propertiesCostNew.Length > i_LimtTimeLayer - 1)
                        {
                            param.mainCost = item.fashion.propertiesCostNew[i_LimtTimeLayer - 1];
                        }
                    }
                    param.selectedItemActedLayer = (item.info == null || item.info.limitTime != -1) ? 0 : item.info.activeLayer;
                    param.selectedItemState = GetAppearanceState(item.info);
                }
            }
            else if (m_UILogic.CurSelectedType == eModelAppearanceType.E_WEAPON)
            {
                // Weapons follow the same steps as wings, reading from the weapon list and
                // template.
                ModelAppearanceLogic.WeaponListItem item = m_UILogic.WeaponList.Find(i => i.weapon.iId == m_UILogic.GetSelectItemId());
                if (item != null)
                {
                    param.desc = item.weapon.des;
                    param.properties = item.weapon.propertiesNew;
                    param.propertyStars = item.weapon.spend_xing;
                    param.propertyCost = item.weapon.propertiesCostNew;
                    if (item.info == null)
                    {
                        param.mainCost = item.weapon.mainCost[0];
                    }
                    else
                    {
                        int i_LimtTimeLayer = item.info.activeLayer;
                        if (item.weapon.propertiesCostNew != null && item.weapon.propertiesCostNew.Length > i_LimtTimeLayer - 1)
                        {
                            param.mainCost = item.weapon.propertiesCostNew[i_LimtTimeLayer - 1];
                        }
                    }
                    param.selectedItemActedLayer = (item.info == null || item.info.limitTime != -1) ? 0 : item.info.activeLayer;
                    param.selectedItemState = GetAppearanceState(item.info);
                }
            }
            else if (m_UILogic.CurSelectedType == eModelAppearanceType.E_REALBACKWING)
            {
                // Real wings come from the wing logic's appearance list. The result is stored even
                // when null, which SetStarState and SetCostItemInfo use to tell the two paths
                // apart.
                CWingInfo wing = m_UILogic.MoudlePlay.LogicWing.LtAppearanceWings.Find(i => i.Id == m_UILogic.GetSelectItemId());
                param.aRealWingInfo = wing;
                if (wing != null)
                {
                    WingsData temp = wing.GetTemplateData();
                    param.desc = temp.Desc;
                    param.properties = null;
                    param.propertyStars = null;
                    param.propertyCost = null;
                    bool bUnlockCost = false;
                    // A closed or time-limited wing uses the first unlock consume entry as its
                    // cost.
                    if (wing.IsOpen == false || wing.IsLimitTimeUse)
                    {
                        if (temp.UnlockConsume != null && temp.UnlockConsume.Length > 0)
                        {
                            param.mainCost = new PropertyCostTag();
                            param.mainCost.itemBase = temp.UnlockConsume[0].aItemData;
                            param.mainCost.count = temp.UnlockConsume[0].nNumber;
                            bUnlockCost = true;
                        }
                    }
                    // If no unlock cost was set, including a closed wing with no unlock consume,
                    // the first level-up need becomes the cost while an upgrade is possible. At
                    // the top level, no cost is set.
                    if (bUnlockCost == false)
                    {
                        if (wing.IsCurCanUpgrade())
                        {
                            ItemNeed[] items = wing.GetLevelItemNeeds();
                            if (items != null && items.Length > 0)
                            {
                                ItemNeed item = items[0];
                                param.mainCost = new PropertyCostTag();
                                param.mainCost.itemBase = item.aItemData;
                                param.mainCost.count = item.nNumber;
                            }
                        }
                        else
                        {
                            param.mainCost = null;
                        }
                    }
                    // An open wing counts as layer 1 and a closed one as layer 0. The star rows
                    // stay empty here because properties is null.
                    param.selectedItemActedLayer = wing.IsOpen ? 1 : 0;
                    param.selectedItemState = GetAppearanceState(wing);
                }
            }
            curShowParams = param;
            return param;
        }
        public static eModelAppearanceState GetAppearanceState(ModelAppearanceInfo info)
        {
            if (info != null)
            {
                // With server time at 1,000,000 ms, limitTime 1,500,000 gives OutTime, which
                // SetAppearanceState shows with its deadline. limitTime 900,000 gives
                // NonActivated, and a limit equal to the current time also gives OutTime.
                if (info.limitTime > 0)
                {
                    if (info.limitTime >= CGameMaster.Instance.CurServerTimeMS)
                    {
                        return eModelAppearanceState.OutTime;
                    }
                    else
                    {
                        return eModelAppearanceState.NonActivated;
                    }
                }
                else if (info.limitTime == -1)
                {
                    return eModelAppearanceState.Enabled;
                }
            }
            return eModelAppearanceState.NonActivated;
        }
        public static eModelAppearanceState GetAppearanceState(CWingInfo info)
        {
            if (info != null)
            {
                // An open, time-limited wing gives OutTime, an open wing gives Enabled, and a
                // closed or null wing gives NonActivated.
                if (info.IsOpen)
                {
                    if (info.IsLimitTimeUse)
                    {
                        return eModelAppearanceState.OutTime;
                    }
                    else
                    {
                        return eModelAppearanceState.Enabled;
                    }
                }
                else
                {
                    return eModelAppearanceState.NonActivated;
                }
            }
            return eModelAppearanceState.NonActivated;
        }
        #endregion

        public override void Release()
        {
            // Rows are cleared and the children released before the references are dropped. With
            // m_UILogic null, any later SetCostItemInfo call does nothing. base.Release runs last.
            ToolsForUI.ClearPanelList<AppearanceBasePropertyItemPanel>(ref ltBasePropertyItem, UiLogic);
            ToolsForUI.ClearPanelList<AppearanceBasePropertyItemPanel>(ref ltNextPropertyItem, UiLogic);
            ToolsForUI.ClearPanelList<AppearanceStarLevelCompnent>(ref ltStarPropertyItems, UiLogic);
            costItemBase = null;
            if (m_uiModelAppreancePanel != null)
            {
                m_uiModelAppreancePanel.Release();
            }
            if (m_uiAppearanceStarLevelCom != null)
            {
                m_uiAppearanceStarLevelCom.Release();
            }
            m_aWingInfo = null;
            m_aFashionInfo = null;
            m_aWeaponInfo = null;
            m_realWingInfo = null;
            curShowParams = null;
            m_UILogic = null;
            base.Release();
        }

        void SetStarPropertyItems(SetupParams param)
        {
            // With no star table, the method returns before clearing or repositioning anything.
            if (m_uiStarPropertyTable == null)
                return;
            ToolsForUI.ClearPanelList<AppearanceStarLevelCompnent>(ref ltStarPropertyItems, UiLogic);
            if (param != null)
            {
                // Rows are built only when properties and propertyStars have equal length. Real
                // wings pass null for both, so they get no star rows.
                if (param.properties != null && 
                    param.propertyStars != null && 
                    param.properties.Length == param.propertyStars.Count)
                {
                    PropertyTag[] props = param.properties;
                    int nCurrentLevel = param.selectedItemActedLayer;
                    eModelAppearanceState modelState = param.selectedItemState;
                    int nCount = 0;
                    // The row count is the larger of the acted layer and 3, capped at the property
                    // count. For example, layer 5 with 8 properties gives 5 rows, layer 2 gives 3,
                    // and only 2 properties give 2.
                    if (nCurrentLevel - cost_DefaultShowStarCount <= 0)
                    {
                        nCount = cost_DefaultShowStarCount;
                    }
                    else
                    {
                        nCount = nCurrentLevel;
                    }
                    if (nCount > props.Length)
                    {
                        nCount = props.Length;
                    }
                    int nNextIndex = -1;
                    // An OutTime item marks no next row. Otherwise, layers 0 and 1 mark row 0, and
                    // layer n marks row n - 1.
                    if (modelState != eModelAppearanceState.OutTime )
                    {
                        if(nCurrentLevel <= 1)
                        {
                            nNextIndex = 0;
                        }
                        else
                        {
                            nNextIndex = nCurrentLevel - 1;
                        }
                    }
                    NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<AppearanceStarLevelCompnent> callback = delegate(AppearanceStarLevelCompnent vPanel, int index)
                    {
                        if (vPanel != null)
                        {
                            vPanel.UiLogic = UiLogic;
                            // Each row gets the logic and is re-inited before SetData.
                            vPanel.Init();
                            // Rows below layer - 1 count as current. At layer 3, rows 0 and 1 are
                            // current and row 2 is the next one.
                            bool isCurrentTag = nCurrentLevel-1 > index;
                            vPanel.SetData(props[index], isCurrentTag, nNextIndex == index, param.propertyStars[index]);
                        }
                    };
                    ToolsForUI.AddPanelList<AppearanceStarLevelCompnent>(ref ltStarPropertyItems, UiLogic, nCount,
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_SurfaceWindow/ShuxingModel_PropertyStarModel_New.prefab",
                        m_uiStarPropertyTable.transform, callback);
                }
            }
            if (m_uiStarPropertyTable != null)
            {
                m_uiStarPropertyTable.Reposition();
            }
            if (PropertyLayoutTable != null)
            {
                PropertyLayoutTable.Reposition();
            }
            if (PropertyScrollView != null)
            {
                // Calls UpdatePosition here, whereas the property setters call ResetPosition.
                PropertyScrollView.UpdatePosition();
            }
        }

        public void SetStarState(SetupParams param)
        {
            List<IdAndIntValue> props = null;
            if (param != null)
            {
                // A real wing supplies its own star data. For the other types, the stars come from
                // propertyStars.
                if (param.aRealWingInfo != null)
                {
                    props = param.aRealWingInfo.GetCurStarShowData();
                }
                else
                {
                    // Layer n reads entry n - 2; for example, layer 2 reads entry 0 and layer 4
                    // reads entry 2. Layers below 2, or past the list, pass null.
                    if (param.selectedItemActedLayer >= 2)
                    {
                        int index = param.selectedItemActedLayer - 2;
                        if (param.propertyStars.Count > index)
                        {
                            props = param.propertyStars[index];
                        }
                    }
                }
            }
            if (m_uiAppearanceStarLevelCom != null)
            {
                m_uiAppearanceStarLevelCom.SetOnlyStars(props);
            }
        }

        #region 提示
        void SetActiveCondition(SetupParams param)//不能激活
        {
            bool bNeedActive = false;
            string reason = string.Empty;
            // true means the activated node and the reason are shown instead of the activation
            // node. OutTime shows a reason unless this is a time-limited real wing, which can be
            // activated again.
            if (param.selectedItemState == eModelAppearanceState.OutTime)
            {
                if (param.aRealWingInfo != null && param.aRealWingInfo.IsLimitTimeUse)
                {
                    //解耦外观，限制时间,可以继续激活
                }
                else
                {
                    bNeedActive = true;
                    reason = CTools.GetTextByStrID(90097137);
                }

            }
            else if (param.selectedItemState == eModelAppearanceState.Enabled)
            {
                // An enabled real wing shows a reason only when it can no longer upgrade. The text
                // id depends on whether it has a top surface level above 0.
                if (param.aRealWingInfo != null)
                {
                    if (param.aRealWingInfo.IsCurCanUpgrade() == false)
                    {
                        bNeedActive = true;
                        reason = CTools.GetTextByStrID(param.aRealWingInfo.GetSurfaceTopLevel() > 0 ? 90174675 : 90097136);
                    }
                    else
                    {
                        //解耦外观,作用可以继续激活
                    }
                }
                else if (param.properties == null || 
                    ( param.properties != null && param.selectedItemActedLayer > param.properties.Length))
                {
                    // An enabled list item counts as finished when it has no properties or its
                    // layer exceeds them; for example, 5 properties at layer 6. NonActivated items
                    // always keep the activation node.
                    bNeedActive = true;
                    reason = CTools.GetTextByStrID(90097136);
                }
            }
            if (activeNode != null)
            {
                activeNode.SetActive(!bNeedActive);
            }
            if (activedNode != null)
            {
                activedNode.SetActive(bNeedActive);
            }
            // Not checked against null, but MakeSetupParsms never returns null.
            if (bNeedActive && reasonTip != null)
            {
                reasonTip.text = reason;
            }
        }
        PropertyCostTag GetItemCostInfo(SetupParams param)//获取当前外观等级信息
        {
            if (param == null)
            {
                return null;
            }
            PropertyCostTag tag = null;
            // Layer 0 or below uses the main cost. Layer n uses propertyCost[n - 1]; for example,
            // layer 2 with 3 costs uses index 1. Layer 4 with 3 costs returns null.
            if (param.selectedItemActedLayer <= 0)
            {
                tag = param.mainCost;
            }
            else if (param.selectedItemActedLayer - 1 < param.propertyCost.Length)
            {
                tag = param.propertyCost[param.selectedItemActedLayer - 1];
            }
            

            return tag;
        }
        #endregion
    }
}
