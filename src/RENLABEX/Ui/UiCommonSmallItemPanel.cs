/*
 * Fills one small item slot (icon, quality frame, name, count label, overlays and an optional
 * effect) from several kinds of input: an item id, an item record, a black-market entry, display
 * info, an archive entry or an item config. Most setters pass through SetItem and SetNumText, and
 * a null input falls back to SetupDefault. Init must run first, because it attaches the click and
 * press listeners and hides the overlays; Release detaches the listeners and clears the stored
 * data and callbacks. The config setters keep the config, show state and level or weight, so the
 * parameterless RefreshData can later recount against the bag. A click runs one handler, in
 * priority order: the GameObject delegate, then the panel delegate, then the item tips.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 通用物品小框：图标、品质、数量，点击打开物品Tips
    /// </summary>
    [BomberUiPanelEditor]
    public class UiCommonSmallItemPanel : UiItemCommonPanelBase
    {
        /// <summary>
        /// Callback type for click, press and release. It receives this panel, so a handler can
        /// read ItemData or IsShowRedPoint.
        /// </summary>
        public delegate void DelegateOnClickItem(UiCommonSmallItemPanel panel);

        [SerializeField, Tooltip("物品图标")]
        public RenlabexUISprite m_aSpriteIcon = null;
        [SerializeField, Tooltip("物品品质框")]
        public UISprite m_aSpriteQuality = null;
        [SerializeField, Tooltip("物品数量")]
        public UILabel m_LabelNumber = null;
        [SerializeField, Tooltip("物品名字")]
        public UILabel m_LabelName = null;
        [SerializeField, Tooltip("选中")]
        public UIToggle m_uiToggleSelect = null;
        [SerializeField, Tooltip("选中图片")]
        public UISprite m_uiSelectSprite = null;
        [SerializeField, Tooltip("左上角标签")]
        public UISprite lefttopsprite = null;
        [SerializeField, Tooltip("红点")]
        GameObject m_objRedPoint = null;
        [SerializeField, Tooltip("已领取")]
        GameObject m_objObtain = null;
        [SerializeField, Tooltip("问号")]
        GameObject m_objQueMarke = null;
        [SerializeField, Tooltip("默认底图")]
        GameObject m_objDefault = null;
        [SerializeField, Tooltip("特效挂点")]
        UiEffectLoadPanel m_aEffectLoad = null;

        // 物品数据
        ItemBaseData m_aItemData = null;
        /// <summary>
        /// This is null after SetupDefault and after the archive overload. OnClickItem opens tips
        /// only while it is non-null.
        /// </summary>
        public ItemBaseData ItemData { get { return m_aItemData; } }

        // 数量足够时显示红点
        bool m_bShowRedPoint = false;
        /// <summary>
        /// This is set as owned &gt;= needed by the display-info setter, RefreshData and
        /// SetItemCount. It does not toggle m_objRedPoint itself; only SetRedPoint and Init change
        /// that object's visibility.
        /// </summary>
        public bool IsShowRedPoint { get { return m_bShowRedPoint; } }

        // 点击Tips
        CMoudlePlay m_iMoudlePlay = null;
        /// <summary>
        /// These are stored by the tips overload of AddClickEvent and passed unchanged to
        /// OpenWithItemData when the slot is clicked.
        /// </summary>
        BomberUiLogicBase m_iLogic = null;
        Transform m_transRoot = null;
        bool m_bEnableTips = false;

        // 自定义点击
        DelegateOnClickItem m_dlOnClick = null;
        DelegateOnClickItem m_dlOnPress = null;
        DelegateOnClickItem m_dlOnLoosen = null;
        /// <summary>
        /// This handler has the highest priority, and while it is set the panel delegate and the
        /// tips are skipped. The archive SetData and SetItemData assign it, and SetItemData with a
        /// null onClick clears it.
        /// </summary>
        UIEventListener.VoidDelegate m_dlOnClickGo = null;

        // RefreshData 使用的配置
        UiItemConfig m_aItemConfig = null;
        /// <summary>
        /// The show state and level or weight are remembered so the parameterless RefreshData can
        /// repeat the last standard-value conversion.
        /// </summary>
        E_WeightOrLevel m_eShowState = E_WeightOrLevel.None;
        int m_nLevelOrWeight = 0;

        public override void Init()
        {
            base.Init();
            // The handlers are assigned with = rather than +=, so any handler set on this listener
            // before is replaced and cannot fire twice.
            UIEventListener aListener = UIEventListener.Get(gameObject);
            aListener.onClick = OnClickItem;
            aListener.onPress = OnPressItem;
            // The overlays start hidden so a reused slot shows none of its earlier red point,
            // obtained mark or question mark.
            CommonDesigner.SetObjectVisable(m_objRedPoint, false);
            CommonDesigner.SetObjectVisable(m_objObtain, false);
            CommonDesigner.SetObjectVisable(m_objQueMarke, false);
            if (m_aEffectLoad != null)
            {
                // The effect loader gets this panel's UiLogic before its own Init, so SetLogic has
                // to be called before Init if the loader needs it. The effect stays off until a
                // setter with bShowEffect, ShowQualityEffect or SetOrderRewardsItemEffect turns it
                // on.
                m_aEffectLoad.UiLogic = UiLogic;
                m_aEffectLoad.Init();
                m_aEffectLoad.SetUpEffectShowSwitch(false);
            }
        }

        public override void Release()
        {
            // The listener handlers are nulled so clicks on a pooled object no longer reach this
            // released panel.
            UIEventListener aListener = UIEventListener.Get(gameObject);
            aListener.onClick = null;
            aListener.onPress = null;
            if (m_aEffectLoad != null)
            {
                m_aEffectLoad.Release();
            }
            m_aItemData = null;
            m_aItemConfig = null;
            m_bShowRedPoint = false;
            m_iMoudlePlay = null;
            m_iLogic = null;
            m_transRoot = null;
            m_dlOnClick = null;
            m_dlOnPress = null;
            m_dlOnLoosen = null;
            m_dlOnClickGo = null;
            // The base Release runs last, after this panel has cleared its own state.
            base.Release();
        }

        /// <summary>
        /// Only UiLogic is assigned here. Init copies UiLogic into the effect loader, so calling
        /// this after Init does not reach the loader.
        /// </summary>
        public void SetLogic(BomberUiLogicBase iLogic)
        {
            UiLogic = iLogic;
        }

        #region 设置数据

        public void SetData(int nItemId, int nNum)
        {
            ItemBaseData aItemData = null;
            // An unknown id leaves aItemData null, and the next overload then shows the default
            // empty slot.
            AData<ItemBaseData>.Dict.TryGetValue(nItemId, out aItemData);
            SetData(aItemData, nNum);
        }

        /// <summary>
        /// bShowEffect 为 true 时在图标上加载特效 nEffectId
        /// </summary>
        public void SetData(int nItemId, int nNum, bool bShowEffect, int nEffectId)
        {
            SetData(nItemId, nNum);
            if (m_aEffectLoad != null)
            {
                if (bShowEffect)
                {
                    m_aEffectLoad.SetEffectIdAndParent(nEffectId);
                }
                // The switch is called even when bShowEffect is false, so an effect left from
                // earlier data is hidden.
                m_aEffectLoad.SetUpEffectShowSwitch(bShowEffect);
            }
        }

        public void SetData(ItemBaseData aItemData)
        {
            // A count of 0 goes through SetItemNum, which hides the count label.
            SetData(aItemData, 0);
        }

        /// <summary>
        /// 数量为0时不显示数量；bSelect 设置选中，bClick 为 false 时选中框不响应点击
        /// </summary>
        public void SetData(ItemBaseData aItemData, int nNum, bool bSelect = false, bool bClick = true)
        {
            SetItem(aItemData);
            // A null item has already been reset by SetItem through SetupDefault, so the count is
            // skipped.
            if (aItemData != null)
            {
                SetItemNum(nNum);
            }
            // The toggle is applied even for a null item. bClick false disables the UIToggle
            // component, so the selection stays as set.
            if (m_uiToggleSelect != null)
            {
                m_uiToggleSelect.value = bSelect;
                m_uiToggleSelect.enabled = bClick;
            }
        }

        /// <summary>
        /// 黑市商品：显示商品的道具和数量
        /// </summary>
        public void SetData(UiBlackMarketLogic.CBlackMarketItemInfo aInfo)
        {
            if (aInfo == null || aInfo.m_aNormalItemInfo == null)
            {
                SetupDefault();
                return;
            }
            // The black-market entry is reduced to its model item and count and shown like a plain
            // item.
            SetData(aInfo.m_aNormalItemInfo.aModelData, aInfo.m_aNormalItemInfo.nCount);
        }

        /// <summary>
        /// 按显示类型设置数量：使用数、拥有数或 拥有/使用
        /// </summary>
        public void SetData(UiMessageBoxWithItemLogic.ItemDisplayInfo itemInfo)
        {
            if (itemInfo == null)
            {
                SetupDefault();
                return;
            }
            // The default case shows only the needed count; the OnlyOwnNum case shows only the
            // owned count.
            SetItem(itemInfo.aItem);
            switch (itemInfo.eShowType)
            {
                case UiMessageBoxWithItemLogic.EItemShowType.E_ShowType_None:
                    SetNumText(string.Empty);
                    break;
                case UiMessageBoxWithItemLogic.EItemShowType.E_ShowType_OnlyOwnNum:
                    SetNumText(ToolsForUI.GetOverCount(itemInfo.nOwn));
                    break;
                case UiMessageBoxWithItemLogic.EItemShowType.E_ShowType_BothUseOwn:
                    SetNumText(ToolsForUI.GetItemCount(itemInfo.nNeed, itemInfo.nOwn));
                    break;
                default:
                    SetNumText(ToolsForUI.GetOverCount(itemInfo.nNeed));
                    break;
            }
            // The red point flag compares owned with needed whatever the show type is; for
            // example, own 3 and need 5 gives false.
            m_bShowRedPoint = itemInfo.nOwn >= itemInfo.nNeed;
            if (m_aSpriteIcon != null)
            {
                // The icon is grayed only when the info asks for gray and the owned count falls
                // short; for example, bGray true with own 5 and need 5 leaves it in colour.
                m_aSpriteIcon.gray = itemInfo.bGray && !m_bShowRedPoint;
            }
        }

        /// <summary>
        /// 图鉴条目：图标、品质、置灰和红点取自条目，点击调用条目的 OnClickMe
        /// </summary>
        public void SetData(ArchiveModel aArchive)
        {
            if (aArchive == null)
            {
                SetupDefault();
                return;
            }
            // An archive entry has no item data, so tips never open for it and clicks go only to
            // the delegate set below.
            m_aItemData = null;
            CommonDesigner.SetObjectVisable(m_objDefault, false);
            if (m_aSpriteIcon != null)
            {
                CommonDesigner.SetObjectVisable(m_aSpriteIcon, true);
                SetIcon(m_aSpriteIcon, aArchive.GetIconID());
                m_aSpriteIcon.gray = aArchive.IsGray();
            }
            if (m_aSpriteQuality != null)
            {
                CommonDesigner.SetObjectVisable(m_aSpriteQuality, true);
                SetQualityIcon(m_aSpriteQuality, aArchive.GetQuality());
            }
            SetNumText(string.Empty);
            // Unlike the count-based setters, this overload toggles the red point object directly
            // and leaves m_bShowRedPoint as it was.
            SetRedPoint(aArchive.IsRedPoint());
            // The closure captures aArchive and stays as the click handler until something
            // reassigns m_dlOnClickGo or Release runs.
            m_dlOnClickGo = delegate (GameObject go) { aArchive.OnClickMe(); };
        }

        /// <summary>
        /// 按显示信息设置，同 SetData(ItemDisplayInfo)
        /// </summary>
        public void SetData(UiMessageBoxWithItemLogic.ItemDisplayInfo aInfo, CMoudlePlay iMoudlePlay)
        {
            SetData(aInfo);
        }

        /// <summary>
        /// 按配置设置：数量来自配置的使用数和背包拥有数；标准值物品按重量或等级换算
        /// </summary>
        public void SetData(UiItemConfig aConfig, CMoudlePlay iMoudlePlay, int nLevelOrWeight = 0, E_WeightOrLevel curShowState = E_WeightOrLevel.None, bool IsShowBottomDescObj = true)
        {
            // The config is stored so RefreshData can rebuild the slot later without the caller
            // passing it again.
            m_aItemConfig = aConfig;
            m_eShowState = curShowState;
            m_nLevelOrWeight = nLevelOrWeight;
            RefreshData(curShowState, iMoudlePlay, nLevelOrWeight, IsShowBottomDescObj);
        }

        public void SetRewardData(UiItemConfig aConfig, CMoudlePlay iMoudlePlay, int nLevelOrWeight, E_WeightOrLevel curShowState, bool IsShowBottomDescObj = true)
        {
            SetData(aConfig, iMoudlePlay, nLevelOrWeight, curShowState, IsShowBottomDescObj);
        }

        public void RefreshData()
        {
            // If no module was stored by AddClickEvent, the global MoudlePlay is used.
            // IsShowBottomDescObj is not passed here, so its default true makes the name label
            // visible again.
            RefreshData(m_eShowState, m_iMoudlePlay != null ? m_iMoudlePlay : CGameMaster.Instance.MoudlePlay, m_nLevelOrWeight);
        }

        public void RefreshData(E_WeightOrLevel curShowState, CMoudlePlay iMoudlePlay, int nLevelOrWeight, bool IsShowBottomDescObj = true)
        {
            m_eShowState = curShowState;
            m_nLevelOrWeight = nLevelOrWeight;
            // The state and value are saved before the null check, so a later refresh uses them
            // even if this call fell back to the default slot.
            if (m_aItemConfig == null || m_aItemConfig.aItemData == null)
            {
                SetupDefault();
                return;
            }
            ItemBaseData aItemData = m_aItemConfig.aItemData;
            SetItem(aItemData);
            CommonDesigner.SetObjectVisable(m_LabelName, IsShowBottomDescObj);

            int nUseNum = m_aItemConfig.nUseNum;
            // The standard-value conversion runs only when a module and a show state are given.
            // For example, a use count of 2 with a standard value of 50 becomes 100.
            if (iMoudlePlay != null && curShowState != E_WeightOrLevel.None)
            {
                nUseNum = GetStandardNum(curShowState, nLevelOrWeight, aItemData, nUseNum);
            }
            // Without a module the owned count is 0, so the red point flag is true only when
            // nUseNum is 0 or less.
            int nOwnNum = iMoudlePlay != null ? iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(aItemData.iId) : 0;
            switch (m_aItemConfig.eShowType)
            {
                case EItemShowType.E_ShowType_None:
                    SetNumText(string.Empty);
                    break;
                case EItemShowType.E_ShowType_OnlyOwnNum:
                    SetNumText(ToolsForUI.GetOverCount(nOwnNum));
                    break;
                case EItemShowType.E_ShowType_BothUseOwn:
                    SetNumText(ToolsForUI.GetItemCount(nUseNum, nOwnNum));
                    break;
                default:
                    // SetItemNum hides the label when the use count is 0 or less.
                    SetItemNum(nUseNum);
                    break;
            }
            m_bShowRedPoint = nOwnNum >= nUseNum;
        }

        /// <summary>
        /// 设置物品与数量，onClick 不为空时点击调用它
        /// </summary>
        public void SetItemData(ItemBaseData aItemData, int nNum = 0, bool bUseCurrencyIcon = false, UIEventListener.VoidDelegate onClick = null)
        {
            SetData(aItemData, nNum);
            // onClick is assigned even when it is null, which clears a handler from earlier data.
            m_dlOnClickGo = onClick;
        }

        /// <summary>
        /// 只显示物品，bShowNum 为 false 时不显示数量
        /// </summary>
        public void SetItemData(ItemBaseData aItemData, bool bShowNum)
        {
            SetData(aItemData, 0);
            // This overrides the label visibility that SetNumText set from the empty text, so
            // bShowNum true shows an empty label.
            CommonDesigner.SetObjectVisable(m_LabelNumber, bShowNum);
        }

        public void SetupData(int nItemId)
        {
            SetData(nItemId, 0);
        }

        /// <summary>
        /// bShowEffect 为 true 时在图标上加载特效 nEffectId
        /// </summary>
        public void SetupData(int nItemId, bool bShowEffect, int nEffectId)
        {
            SetupData(nItemId);
            if (m_aEffectLoad != null)
            {
                if (bShowEffect)
                {
                    m_aEffectLoad.SetEffectIdAndParent(nEffectId);
                }
                m_aEffectLoad.SetUpEffectShowSwitch(bShowEffect);
            }
        }

        public void SetupData(ItemBaseData aItemData, string strName)
        {
            SetData(aItemData, 0);
            if (m_LabelName != null)
            {
                // The given name replaces the item name that SetItem wrote.
                m_LabelName.text = strName;
            }
        }

        /// <summary>
        /// 无数据时的显示：隐藏图标、品质和数量
        /// </summary>
        public void SetupDefault()
        {
            // The item is cleared so a click cannot open tips for stale data. The name text is
            // emptied but the label stays visible, and the red point and obtained objects are not
            // touched.
            m_aItemData = null;
            m_bShowRedPoint = false;
            CommonDesigner.SetObjectVisable(m_aSpriteIcon, false);
            CommonDesigner.SetObjectVisable(m_aSpriteQuality, false);
            CommonDesigner.SetObjectVisable(m_LabelNumber, false);
            CommonDesigner.SetObjectVisable(m_objQueMarke, false);
            CommonDesigner.SetObjectVisable(m_objDefault, true);
            if (m_LabelName != null)
            {
                m_LabelName.text = string.Empty;
            }
        }

        #endregion

        #region 数量

        public void SetItemNum(int nNum)
        {
            // Zero and negative counts hide the label through the empty-text path of SetNumText.
            if (nNum > 0)
            {
                SetNumText(ToolsForUI.GetOverCount(nNum));
            }
            else
            {
                SetNumText(string.Empty);
            }
        }

        /// <summary>
        /// 显示 背包拥有/需要；nNeedNum 为0时只显示拥有数
        /// </summary>
        public void SetItemCount(CMoudlePlay iMoudlePlay, int nItemId, int nNeedNum = 0)
        {
            if (iMoudlePlay == null)
            {
                return;
            }
            // The item is reloaded only when a different id or no item is shown, so the existing
            // icon and name are kept otherwise.
            if (m_aItemData == null || m_aItemData.iId != nItemId)
            {
                SetData(nItemId, 0);
            }
            int nOwnNum = iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemId);
            if (nNeedNum > 0)
            {
                SetNumText(ToolsForUI.GetItemCount(nNeedNum, nOwnNum));
            }
            else
            {
                SetNumText(ToolsForUI.GetOverCount(nOwnNum));
            }
            // When nNeedNum is 0, the flag is true for any non-negative owned count.
            m_bShowRedPoint = nOwnNum >= nNeedNum;
        }

        /// <summary>
        /// 标准值物品的数量按重量或等级换算后显示
        /// </summary>
        public void SetNomalItemNums(E_WeightOrLevel eWeightOrLevel, int nLevelOrWeight, ItemBaseData aItemData, int nNum)
        {
            SetItem(aItemData);
            SetItemNum(GetStandardNum(eWeightOrLevel, nLevelOrWeight, aItemData, nNum));
        }

        int GetStandardNum(E_WeightOrLevel eWeightOrLevel, int nLevelOrWeight, ItemBaseData aItemData, int nNum)
        {
            // 标准值物品（type 100，见 CMoudlePlay.GetItemStandardValue）
            if (aItemData == null || aItemData.type != 100 || CGameMaster.Instance.MoudlePlay == null)
            {
                return nNum;
            }
            int nStandType = 0;
            // If para2 does not parse, nStandType stays 0 and is passed on as standard type 0.
            int.TryParse(aItemData.para2, out nStandType);
            int nValue = CGameMaster.Instance.MoudlePlay.GetStandardTypeInfo(eWeightOrLevel, nLevelOrWeight, (E_StandardType)nStandType);
            // A result of 0 means no conversion. For example, value 50 and count 3 gives 150,
            // while value 0 and count 3 gives 3.
            return nValue != 0 ? nValue * nNum : nNum;
        }

        void SetNumText(string strNum)
        {
            if (m_LabelNumber == null)
            {
                return;
            }
            // Visibility follows the text, so an empty string hides the label and any text shows
            // it.
            CommonDesigner.SetObjectVisable(m_LabelNumber, !string.IsNullOrEmpty(strNum));
            m_LabelNumber.text = strNum;
        }

        #endregion

        #region 显示

        void SetItem(ItemBaseData aItemData)
        {
            // The item is stored before the null check, and SetupDefault then resets it to null
            // for a null item.
            m_aItemData = aItemData;
            if (aItemData == null)
            {
                SetupDefault();
                return;
            }
            CommonDesigner.SetObjectVisable(m_objDefault, false);
            CommonDesigner.SetObjectVisable(m_objQueMarke, false);
            if (m_aSpriteIcon != null)
            {
                CommonDesigner.SetObjectVisable(m_aSpriteIcon, true);
                // Gray is reset so a reused slot does not keep the gray from an archive or
                // display-info setter; the display-info overload applies gray again after this
                // call.
                m_aSpriteIcon.gray = false;
                SetIcon(m_aSpriteIcon, aItemData.icon);
            }
            if (m_aSpriteQuality != null)
            {
                CommonDesigner.SetObjectVisable(m_aSpriteQuality, true);
                SetQualityIcon(m_aSpriteQuality, aItemData.quality);
            }
            if (m_LabelName != null)
            {
                m_LabelName.text = aItemData.name;
            }
            SetTag(aItemData);
        }

        public void SetUpObtainSwitch(bool bObtain)
        {
            CommonDesigner.SetObjectVisable(m_objObtain, bObtain);
        }

        public void SetRedPoint(bool bShow)
        {
            CommonDesigner.SetObjectVisable(m_objRedPoint, bShow);
        }

        /// <summary>
        /// 未揭晓的物品显示问号
        /// </summary>
        public void SetItemQueMarke()
        {
            // SetupDefault clears the slot first, and then the default background is swapped for
            // the question mark.
            SetupDefault();
            CommonDesigner.SetObjectVisable(m_objDefault, false);
            CommonDesigner.SetObjectVisable(m_objQueMarke, true);
        }

        /// <summary>
        /// 揭晓奖励时播放特效
        /// </summary>
        public void SetOrderRewardsItemEffect()
        {
            if (m_aEffectLoad != null)
            {
                // This only switches the effect on, using whatever effect id the loader was last
                // given.
                m_aEffectLoad.SetUpEffectShowSwitch(true);
            }
        }

        /// <summary>
        /// 按品质显示特效：品质5~8各有特效，其余不显示
        /// </summary>
        public void ShowQualityEffect(int nQuality)
        {
            if (m_aEffectLoad == null)
            {
                return;
            }
            // -1 means no effect, so qualities outside 5 to 8 turn the switch off.
            int nEffectId = -1;
            switch (nQuality)
            {
                case 5:
                    nEffectId = 91102183;
                    break;
                case 6:
                    nEffectId = 91102184;
                    break;
                case 7:
                    nEffectId = 91102185;
                    break;
                case 8:
                    nEffectId = 91102186;
                    break;
                default:
                    break;
            }
            if (nEffectId > 0)
            {
                m_aEffectLoad.SetEffectIdAndParent(nEffectId);
            }
            // The switch is called even when no id was chosen, so an effect from a higher quality
            // shown earlier is hidden.
            m_aEffectLoad.SetUpEffectShowSwitch(nEffectId > 0);
        }

        #endregion

        #region 点击

        /// <summary>
        /// 点击打开物品Tips；eLevel 不保存
        /// </summary>
        public void AddClickEvent(CMoudlePlay iMoudlePlay, BomberUiLogicBase iLogic = null, Transform transRoot = null, bool bEnableTips = false,
            BomberUiLogicBase.E_UIWindow_Level eLevel = BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI)
        {
            // The values are only stored here; the listeners were already registered in Init.
            // Release clears the module, logic and root but not the tips flag.
            m_iMoudlePlay = iMoudlePlay;
            m_iLogic = iLogic;
            m_transRoot = transRoot;
            m_bEnableTips = bEnableTips;
        }

        /// <summary>
        /// 点击、按下、松开时回调
        /// </summary>
        public void AddClickEvent(DelegateOnClickItem onClick, DelegateOnClickItem onPress = null, DelegateOnClickItem onLoosen = null)
        {
            // All three callbacks are replaced, so passing only onClick clears any earlier press
            // and release handlers.
            m_dlOnClick = onClick;
            m_dlOnPress = onPress;
            m_dlOnLoosen = onLoosen;
        }

        void OnClickItem(GameObject go)
        {
            // Only one handler runs per click, because each branch returns before the next one is
            // checked.
            if (m_dlOnClickGo != null)
            {
                m_dlOnClickGo(go);
                return;
            }
            if (m_dlOnClick != null)
            {
                m_dlOnClick(this);
                return;
            }
            // Tips need both a module and a real item, so the default slot and archive entries
            // open nothing.
            if (m_iMoudlePlay != null && m_aItemData != null)
            {
                m_iMoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(m_aItemData, m_iLogic, m_transRoot, false, true, m_bEnableTips);
            }
        }

        /// <summary>
        /// The listener calls this with true on press and false on release, so one method serves
        /// both callbacks.
        /// </summary>
        void OnPressItem(GameObject go, bool bPress)
        {
            if (bPress)
            {
                if (m_dlOnPress != null)
                {
                    m_dlOnPress(this);
                }
            }
            else if (m_dlOnLoosen != null)
            {
                m_dlOnLoosen(this);
            }
        }

        #endregion
    }
}
