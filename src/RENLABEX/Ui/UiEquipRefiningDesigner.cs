/*
 * Drives the equipment refining window. The left pane shows the selected equipment, its property
 * slots, a before and after preview of the chosen property one refining step up, and the item and
 * silver costs. The right pane lists every equipment in a recycled scroll list. Init subscribes to
 * refine results, bag updates and coin changes, and binds the list. ShowFinished and
 * ReconnectRefresh then select the first equipment and its first property. All refresh methods
 * share the selection fields `curEquip`, `curPropIndex` and `curPropId`, and Release undoes the
 * subscriptions made in Init.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;
using LiteCommon;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Overrides Init, ShowFinished, ReconnectRefresh and Release, and each override calls the base
    /// method last.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiEquipRefiningDesigner : NGUIDesignerBase
    {
        #region 左侧页面

        [Header("左侧页面")]
        [SerializeField]
        [Tooltip("炼化目标装备图标")]
        RenlabexUISprite equipIcon;
        [SerializeField]
        [Tooltip("炼化目标装备品质框")]
        RenlabexUISprite equipQuality;
        [SerializeField]
        [Tooltip("炼化目标装备名称")]
        UILabel equipName;

        [SerializeField]
        [Tooltip("炼化目标装备等阶Tag")]
        RenlabexUISprite m_equipTagIocn;

        [SerializeField]
        [Tooltip("提示选择属性进行强化")]
        GameObject equipPropSelectNotice;
        /// <summary>
        /// Slots are filled by index from ltPropAdd, so a slot index equals a property index and
        /// `curPropIndex`. Slots past the property count are cleared in RefreshBeforeProps.
        /// </summary>
        [SerializeField]
        [Tooltip("炼化前属性列表")]
        UiEquipRefiningPropertyItem[] equipBeforeProps;
        [SerializeField]
        [Tooltip("炼化前属性")]
        UiEquipRefiningPropertyItem beforePropItem;
        [SerializeField]
        [Tooltip("炼化后属性")]
        UiEquipRefiningPropertyItem afterPropItem;
        [SerializeField]
        [Tooltip("炼化消耗道具Table")]
        UITable consumeTable;
        [SerializeField]
        [Tooltip("消耗银币数量")]
        UILabel silverConsumeLabel;

        /// <summary>
        /// RefreshAfterProps shows exactly one of `levelNotMaxObj` and `levelMaxObj`, depending on
        /// whether another refining step remains.
        /// </summary>
        [SerializeField]
        [Tooltip("炼化未满级父节点")]
        GameObject levelNotMaxObj;
        [SerializeField]
        [Tooltip("炼化已满级父节点")]
        GameObject levelMaxObj;

        /// <summary>
        /// Pooled cost rows created from the item-model prefab under `consumeTable`.
        /// RefreshCostItems resizes it to the number of cost entries, and each new row gets
        /// OnClickConsume through OnConsumeItemInited.
        /// </summary>
        DynamicTable<UIConsumeItemPanel> consumeList;

        #endregion

        #region 右侧装备列表
        [Header("右侧装备列表")]
        [SerializeField]
        [Tooltip("右侧装备列表Table")]
        UITable equipListTable;
        [SerializeField]
        [Tooltip("右侧装备列表GCDListControl")]
        RENLABEXListControl equipListControl;
        [SerializeField]
        [Tooltip("右侧装备列表滚动区域")]
        UIScrollView equipListScroll;

        [SerializeField]
        [Tooltip("炼化等级上升特效")]
        private GameObject levelUpEffect;
        [SerializeField]
        [Tooltip("炼化品质上升特效")]
        private GameObject qualityUpEffect;
        /// <summary>
        /// These flags are passed by ref to LoadUiEffect and RemoveUiEffect with the same effect id
        /// each time, so each effect holder keeps one load state.
        /// </summary>
        bool levelUpEffectKey = false;
        bool qualityUpEffectKey = false;
        [SerializeField]
        [Tooltip("new-炼化绑定的提示")]
        private UILabel ToBindEuipTip;
        #endregion

        /// <summary>
        /// At most one bind-warning dialog is kept; it is closed before a new one opens and again
        /// in Release.
        /// </summary>
        UiRefiningWarningBindTipLogic TipLogic;

        #region unity callback

        private UiRefiningLogic m_logic;

        /// <summary>
        /// Assigned only in Init. Its indices are the list cell indices used by SetupEquipListObjs
        /// and OnClickEquip.
        /// </summary>
        List<CEquipItemInfo> allEquips = new List<CEquipItemInfo>();
        /// <summary>
        /// 当前选中装备
        /// </summary>
        CEquipItemInfo curEquip = null;
        /// <summary>
        /// 当前选中属性
        /// </summary>
        int curPropIndex = -1;
        /// <summary>
        /// 当前选中属性
        /// </summary>
        int curPropId = -1;
        UiItemTipsLogic m_aItemTipsLogic;
        /// <summary>
        /// The selected property's quality and refining value are snapshotted just before Refine is
        /// sent. A successful result compares against them to choose which effect plays.
        /// </summary>
        int cacheLastQuality = 0;
        int cacheLastQualityLevel = 0;
        /// <summary>
        /// When true, a new refine request first stops this object's timer callbacks and runs the
        /// result refresh, then sends.
        /// </summary>
        bool bPlayEffect = false;
        

        public override void Init()
        {
            // When UiLogic is not a UiRefiningLogic, the cast yields null and the event
            // subscriptions below are skipped.
            m_logic = UiLogic as UiRefiningLogic;
            // Cost rows are instantiated under the table's transform, and OnConsumeItemInited runs
            // for each created row.
            consumeList = new DynamicTable<UIConsumeItemPanel>(UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Equipment_RefiningWindow/Equipment_RefiningWindow_itemModel.prefab", consumeTable.transform, OnConsumeItemInited);
            if (m_logic != null)
            {
                m_logic.OnEquipRefiningResult += OnRefiningResult;

                m_logic.MoudlePlay.ItemLogic.EventOnBagUpdate += UpdateItem;              
                m_logic.MoudlePlay.EventCoinNumChanged += OnConsumeItemsChanged;
            }
            // Starts with nothing selected; ShowFinished picks the first equipment afterwards.
            ResetEquipInfo();
            if (equipListControl != null)
            {
                // Forces the list control enabled before configuring it.
                if (!equipListControl.enabled)
                {
                    equipListControl.enabled = true;
                }

                equipListControl.m_uiScrollView = equipListScroll;
                // The list control calls this factory for each cell index it needs to show.
                equipListControl.EventSetupObj = SetupEquipListObjs;
                // Starts with zero cells; RefreshEquipList sets the real count from `allEquips`.
                equipListControl.RefreshCellCount(0, true, true);
                equipListControl.Refresh();
            }

            for (int i = 0; i < equipBeforeProps.Length; i++)
            {
                // Slot clicks route to OnClickProp, and Release removes the same handler.
                equipBeforeProps[i].OnClickItemEvt += OnClickProp;
            }
            allEquips = m_logic.GetAllEquip();
            // Lets the item logic trigger RefreshBeforeProps; Release clears it.
            m_logic.MoudlePlay.ItemLogic.finingRedPoint = RefreshBeforeProps;

            if (ToBindEuipTip != null)
            {
                string TipStr = CTools.GetTextByStrID(90162338);
                // The bind tip stays hidden when the text lookup returns null or empty.
                if (string.IsNullOrEmpty(TipStr))
                {
                    ToBindEuipTip.gameObject.SetActive(false);
                }
                else
                {
                    ToBindEuipTip.text = TipStr;
                    ToBindEuipTip.gameObject.SetActive(true);
                }
            }
            base.Init();
        }

        /// <summary>
        /// Updates for bags other than BagType 3 are ignored, while a null bag passes through. Only
        /// Init, Add and Remove updates refresh cost counts, because owned item counts may have
        /// changed.
        /// </summary>
        void UpdateItem(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            if (bagInfo != null && bagInfo.BagType != 3)
            {
                return;
            }
            if (eType == E_BagUpdateType.Init || eType == E_BagUpdateType.Remove || eType == E_BagUpdateType.Add)
            {
                RefreshCostItems();
            } 
        }

        void ResetEquipInfo()
        {
            curEquip = null;
            curPropIndex = -1;
            curPropId = -1;
        }

        void OnConsumeItemInited(UIConsumeItemPanel item)
        {
            item.OnClickEvent += OnClickConsume;
        }

        public override void ShowFinished()
        {
            // With an empty list `curEquip` keeps its current value, and OnClickEquip(0) below
            // does nothing because its bounds check fails.
            if (allEquips != null && allEquips.Count > 0)
            {
                curEquip = allEquips[0];
            }

            RefreshEquipInfo();
            RefreshEquipList();
            // Reselects index 0 through the click path so the first property becomes selected.
            // Because OnClickEquip sets `curPropIndex` to -1, the index changes to 0 and the
            // effects are hidden.
            OnClickEquip(0);
            if(equipListScroll != null)
                equipListScroll.ResetPosition();

            if (levelUpEffect != null)
                levelUpEffect.SetActive(false);
            if (qualityUpEffect != null)
                qualityUpEffect.SetActive(false);
            

            base.ShowFinished();
        }

        void RefreshEquipList()
        {
            // The cell count follows `allEquips`, so each cell index is valid for
            // `allEquips[nIndex]` in SetupEquipListObjs.
            equipListControl.RefreshCellCount(allEquips.Count, true, true);
            equipListControl.Refresh();
        }

        /// <summary>
        /// Reuses a queued cell when one exists; otherwise it instantiates the equipment prefab
        /// under the list. The item is reset with Desitory and set up for the index. Its toggle is
        /// on only when the entry is the same reference as `curEquip`. Throws when no GameObject
        /// was obtained.
        /// </summary>
        GameObject SetupEquipListObjs(int nIndex)
        {
            GameObject go = null;
            if (equipListControl.CellQueue.Count > 0)
            {
                go = equipListControl.CellQueue.Dequeue();
            }
            else
            {
                go = UiLogic.AddPanelWithPathAndLoacalData(
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_Equipment_RefiningWindow/Equipment_RefiningWindow_equipmentModel.prefab", equipListControl.transform);
            }
            if (go != null)
            {
                UiEquipRefiningEquipItem item = go.GetComponent<UiEquipRefiningEquipItem>();
                if (item != null && m_logic != null)
                {
                    item.UiLogic = m_logic;
                    item.Desitory();
                    item.Setup(nIndex, allEquips[nIndex]);
                    if (allEquips[nIndex] == curEquip)
                    {
                        item.toggle.Set(true);
                    }
                    else
                    {
                        item.toggle.Set(false);
                    }
                    // Clicking a cell passes its index to OnClickEquip.
                    item.OnClickItemEvt += OnClickEquip;
                    item.SetDragScrollView(equipListScroll);
                }
                return go;
            }
            else
            {
                throw new Exception(("Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_MyCollectionWindow/ui_Antique_MyCollectionWindow.prefab" + "not found!!!"));
            }
        }

        /// <summary>
        /// The parameterless overload always selects the first property slot.
        /// </summary>
        void OnClickProp()
        {
            OnClickProp(0);
        }

        /// <summary>
        /// Switching to a different property hides both effects, while re-clicking the same index
        /// leaves them playing. Requires `curEquip` to be set and `index` to lie within ltPropAdd.
        /// `curPropId` is taken from that property and later sent with Refine.
        /// </summary>
        void OnClickProp(int index)
        {
            if (curPropIndex != index)
            {
                if (levelUpEffect != null)
                    levelUpEffect.SetActive(false);
                if (qualityUpEffect != null)
                    qualityUpEffect.SetActive(false);
            }
                
            curPropIndex = index;
            curPropId = curEquip.ltPropAdd[curPropIndex].nPropId;

            RefreshAfterProps();
            RefreshCostItems();
        }

        /// <summary>
        /// Forwards the item id and quick-buy count to the logic's acquisition path.
        /// </summary>
        void OnClickConsume(int itemId, int _quickbuynum)
        {
            m_logic.ToGetCostItem(itemId, _quickbuynum);
        }

        void OnClickEquip(int index)
        {
            if (allEquips != null && index >= 0 && index < allEquips.Count)
            {
                curEquip = allEquips[index];
                curPropIndex = -1;
                OnClickProp();
                RefreshEquipInfo();
            }
        }
        #region button event

        [BomberUiMethodEditor]
        void OnClickShowEquipTips()
        {
            // The tips logic is created once and reused; Release closes it.
            if (m_aItemTipsLogic == null)
            {
                m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
            }
            m_aItemTipsLogic.OpenWithItemInfo(curEquip, UiLogic);
        }

        [BomberUiMethodEditor]
        void OnClickGetSilver()
        {
            // Uses the same item id that is counted as silver in OnClickRefining and UpdateSliver.
            m_logic.ToGetCostItem(50000001, 1);
        }

        [BomberUiMethodEditor]
        void OnClickRefining()
        {
            if (curEquip == null) return;
            if (curPropIndex < 0 || curPropIndex >= curEquip.ltPropAdd.Count) return;
            CEquipItemPropInfo prop = curEquip.ltPropAdd[curPropIndex];
            EquipBaseData data = curEquip.GetItemBaseInfo().aModelData.equip;
            ItemNeed[] needs = data.GetRefiningCost(prop.nPropRefining);
            if (needs == null) return;

            // 检查资源
            int silver = 0;
            silver = m_logic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000001);

            int level = data.GetRefiningLevel(prop.nPropRefining);
            // The silver cost is indexed by refining level. A negative or out-of-range level, or a
            // null entry, gives cost 0; for example, a level of 3 with a silverCost length of 3
            // costs nothing.
            int fcost = data.silverCost != null && data.silverCost.Length > level && level >= 0 && data.silverCost[level] != null ? 
                data.silverCost[level].nNumber: 0;
            if (fcost > silver)
            {
                // For silver the whole cost, not the missing amount, is passed as the count.
                m_logic.ToGetCostItem(50000001, fcost);
                return;
            }

            for (int i = 0; i < needs.Length; i++)
            {
                int count = 0;
                count = m_logic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(needs[i].nItemDataID);
                int cCount = needs[i].nNumber;
                // Only the first short item is handled. For example, needing 5 with 2 owned
                // requests 3 of that item.
                if (cCount > count)
                {
                    m_logic.ToGetCostItem(needs[i].nItemDataID, cCount - count);
                    return;
                }
            }
			if(TipLogic!=null)
			{
				TipLogic.Close();
				TipLogic=null;
			}
            // Unbound equipment, when the module flag is set, needs confirmation first. The
            // deferred request reads `curEquip`, `curPropIndex` and `curPropId` when OK is chosen,
            // not at click time.
            if (curEquip.bIsBind == false && CGameMaster.Instance.MoudlePlay.bShowEquipRefineWarningBindTip)
            {
                TipLogic = new UiRefiningWarningBindTipLogic();
                UiRefiningWarningBindTipLogic.DelegateSelectOk endFunc =
                () =>
            {
                //发送请求
                cacheLastQuality = prop.nPropQuility;
                cacheLastQualityLevel = prop.nPropRefining;
                // The snapshot is taken even when the interval check rejects the click, so only
                // the request itself is throttled.
                if (CTimeInterval.Interval(E_TIME_INTERVAL_TYPE.E_TIME_INTERVAL_BUTTON, 500))
                {
                    if (bPlayEffect)//特效播放中按钮再次被点击需要
                    {
                        TimeCallBack.StopAllSelf(this);
                        OnRefiningResult(null);
                    }
                    m_logic.Refine(curEquip, curPropIndex, curPropId);
                }
            };
                TipLogic.Open(endFunc);
                return;
            }
            //发送请求
            cacheLastQuality = prop.nPropQuility;
            cacheLastQualityLevel = prop.nPropRefining;
            // Same send path as the confirmation callback above, used when no bind warning is
            // needed.
            if (CTimeInterval.Interval(E_TIME_INTERVAL_TYPE.E_TIME_INTERVAL_BUTTON, 500))
            {
                if (bPlayEffect)//特效播放中按钮再次被点击需要
                {
                    TimeCallBack.StopAllSelf(this);
                    OnRefiningResult(null);
                }
                m_logic.Refine(curEquip, curPropIndex, curPropId);
            }
        }

        /// <summary>
        /// Only a result of 1 is handled. The equipment is marked bound locally because refining
        /// binds it. A quality change takes priority: with cached quality 2 and refining 4, a
        /// result of quality 3 and refining 5 plays only the quality effect.
        /// </summary>
        void OnRefiningResult(int result)
        {
            if (result == 1)
            {
                
                if (curEquip != null && curPropIndex >= 0 && curPropIndex < curEquip.ltPropAdd.Count)
                {
                    if (curEquip.bIsBind == false)
                    {
                        curEquip.bIsBind = true;
                    }

                    CEquipItemPropInfo iP = curEquip.ltPropAdd[curPropIndex];
                    if (iP.nPropQuility != cacheLastQuality)//品质提升
                    {
                        //播放品质特效
                        if (levelUpEffect != null)
                            levelUpEffect.SetActive(false);
                        if (qualityUpEffect != null)
                        {
                            // Deactivating before loading and reactivating restarts the effect
                            // object even if it was already active.
                            qualityUpEffect.SetActive(false);
                            LoadUiEffect(91101064, qualityUpEffect.transform, ref qualityUpEffectKey);
                            qualityUpEffect.SetActive(true);
                        }
                        

                    }
                    else if (iP.nPropRefining != cacheLastQualityLevel)
                    {
                        //播放等级特效
                        if (levelUpEffect != null)
                        {
                            levelUpEffect.SetActive(false);
                            // The level effect plays only when quality is unchanged but the
                            // refining value moved.
                            LoadUiEffect(91101063, levelUpEffect.transform, ref levelUpEffectKey);
                            levelUpEffect.SetActive(true);
                        }
                        if (qualityUpEffect != null)
                            qualityUpEffect.SetActive(false);

                    }
                }
                OnRefiningResult();
            }
        }
        /// <summary>
        /// Clears `bPlayEffect` before the shared refresh; OnClickRefining calls it with null to
        /// finish a pending result early.
        /// </summary>
        void OnRefiningResult(object iTarget)
        {
            bPlayEffect = false;
            OnRefiningResult();
        }
        /// <summary>
        /// Redraws the equipment from its updated property data and plays the refine effect on
        /// whichever slot is marked Selected.
        /// </summary>
        void OnRefiningResult()
        {
            RefreshEquipInfo();
            for (int i = 0; i < equipBeforeProps.Length; i++)
            {
                if(equipBeforeProps[i].Selected == true)
                    equipBeforeProps[i].PlayRefineEffect();
            }        
        }
        #endregion button event

        void RefreshEquipInfo()
        {
            // Does nothing when no equipment is selected or its model data is missing. The tag is
            // set only when the icon widget exists.
            if (curEquip != null && curEquip.GetItemBaseInfo().aModelData != null)
            {
                if (equipIcon != null)
                {
                    SetIcon(equipIcon, curEquip.GetItemBaseInfo().aModelData.icon);
                    SetEquipTag(m_equipTagIocn,curEquip.GetItemBaseInfo().aModelData);
                }
                    
                if (equipQuality != null)
                    SetQualityIcon(equipQuality, curEquip.GetItemBaseInfo().aModelData.quality);
                if (equipName != null)
                    equipName.text = curEquip.GetName();
            
                RefreshBeforeProps();
                RefreshAfterProps();
                RefreshCostItems();
            }
        }

        /// <summary>
        /// The equipment list cells are refreshed even when nothing is selected. For example, with
        /// 4 slots and 2 properties, slots 0 and 1 are set up and slots 2 and 3 are cleared.
        /// </summary>
        void RefreshBeforeProps()
        {
            if (equipListControl != null)
            {
                equipListControl.Refresh(false);
            }
            if (curEquip == null) return;
            for (int i = 0; i < equipBeforeProps.Length; i++)
            {
                if (i >= 0 && i < curEquip.ltPropAdd.Count)
                {
                    equipBeforeProps[i].Setup(i, curEquip, curEquip.ltPropAdd[i]);
                    if (i == curPropIndex)
                    {
                        equipBeforeProps[i].Selected = true;
                    }
                    else
                    {
                        equipBeforeProps[i].Selected = false;
                    }
                }
                else
                {
                    equipBeforeProps[i].Clear();
                }
            }
        }

        void RefreshAfterProps()
        {
            // The index is checked against the slot count, not against ltPropAdd.
            if (curPropIndex < 0 || curPropIndex >= equipBeforeProps.Length)
            {
                if (beforePropItem != null)
                {
                    beforePropItem.gameObject.SetActive(false);
                }
                if (afterPropItem != null)
                {
                    afterPropItem.gameObject.SetActive(false);
                }
                return;
            }
            //非选中状态取消掉，对应需求是一直保持一个属性不同时显示
            for (int i = 0; i < equipBeforeProps.Length; i++)
            {
                if (i == curPropIndex)
                {
                    equipBeforeProps[i].Selected = true;
                }
                else
                {
                    equipBeforeProps[i].Selected = false;
                }
            }

            if (beforePropItem != null)
            {
                this.beforePropItem.gameObject.SetActive(true);
            }
            if (afterPropItem != null)
            {
                this.afterPropItem.gameObject.SetActive(true);
            }
            CEquipItemPropInfo itemData = curEquip.ltPropAdd[curPropIndex];

            if (beforePropItem != null)
                this.beforePropItem.Setup(curPropIndex, curEquip, itemData);
            //这里是炼化等级+1，但是精炼数值不变的版本。由于精炼数值暂时和 等级-1一样 所以复制了一份
            var tempPropInfo = new CEquipItemPropInfo(itemData);
            // The preview copy gets refining + 1 so the after-item shows the next level, while
            // `itemData` stays unchanged.
            tempPropInfo.nPropRefining = itemData.nPropRefining + 1;//等级+1后显示

            // Another step is possible only while the refining value is below
            // refining_color_level_count and random range data exists; otherwise the max-level
            // node is shown.
            if (itemData.nPropRefining < curEquip.GetItemBaseInfo().aModelData.equip.refining_color_level_count && tempPropInfo.randData != null)
            {
                if (levelNotMaxObj != null)
                {
                    levelNotMaxObj.SetActive(true);
                }
                if (levelMaxObj != null)
                {
                    levelMaxObj.SetActive(false);
                }

                //calculate value of prop after calling 'refining strengthen'
                int level = curEquip.GetItemBaseInfo().aModelData.equip.GetRefiningLevel(tempPropInfo.nPropRefining);
                int numberOfRefiningLevel = curEquip.GetItemBaseInfo().aModelData.equip.refining_color_level[level];

                // The value gain is the property's random range divided by that level's step
                // count. For example, a max of 100, a min of 20 and a count of 8 add 10.
                tempPropInfo.fPropValue += Mathf.RoundToInt((tempPropInfo.randData.propMax - tempPropInfo.randData.propMin) / numberOfRefiningLevel);
                if (afterPropItem != null)
                {
                    this.afterPropItem.gameObject.SetActive(true);
                    
                }
                if(afterPropItem != null)
                    this.afterPropItem.Setup(curPropIndex, curEquip, tempPropInfo);
            }
            else
            {
                //不可精炼
                if (levelNotMaxObj != null)
                {
                    levelNotMaxObj.SetActive(false);
                }
                if (levelMaxObj != null)
                {
                    levelMaxObj.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Requires a valid selection. When no cost table exists, an error is logged and the rows
        /// keep their previous contents. Each row receives the item id, the owned count (bound
        /// items included) and the needed count. Silver is updated last.
        /// </summary>
        void RefreshCostItems()
        {
            if (curEquip == null) return;
            if (curPropIndex < 0 || curPropIndex >= curEquip.ltPropAdd.Count) return;
            CEquipItemPropInfo prop = curEquip.ltPropAdd[curPropIndex];
            EquipBaseData data = curEquip.GetItemBaseInfo().aModelData.equip;
            ItemNeed[] needs = data.GetRefiningCost(prop.nPropRefining);
            if (needs != null)
            {
                consumeList.Resize(needs.Length, true);
            }
            else
            {
                BLog.E("炼化消耗道具为空 ");
            }
            for (int i = 0; needs != null && i < needs.Length; i++)
            {
                int count = 0;
                count = m_logic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(needs[i].nItemDataID);
                consumeList[i].SetItems(needs[i].nItemDataID, count, needs[i].nNumber);
            }
            if (consumeTable != null)
            {
                // Repositions the table so resized rows lay out correctly.
                consumeTable.Reposition();
            }
            //刷新银币数值
            UpdateSliver();
        }

        void UpdateSliver()
        {
            if (silverConsumeLabel != null)
            {
                // Relies on curEquip and curPropIndex having been validated by the caller;
                // OnConsumeItemsChanged checks them before calling.
                EquipBaseData data = curEquip.GetItemBaseInfo().aModelData.equip;
                CEquipItemPropInfo prop = curEquip.ltPropAdd[curPropIndex];
                int silver = 0;
                silver = m_logic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000001);

                int level = data.GetRefiningLevel(prop.nPropRefining);
                // A negative level is logged but not fatal; the cost then falls back to 0.
                if (level < 0)
                {
                    BLog.E("炼化属性ID的品质出现错误" + prop.nPropId);
                }
                int cost = data.silverCost != null && data.silverCost.Length > level && level >= 0 && data.silverCost[level] != null ?
                    data.silverCost[level].nNumber : 0;
                // An affordable cost shows as the plain number; otherwise it goes through the
                // formatted text entry. For example, a cost of 1200 with 800 silver uses the
                // formatted form.
                bool colorState = cost <= silver ? true : false;
                if (colorState)
                {
                    silverConsumeLabel.text = cost + string.Empty;
                }
                else
                {
                    silverConsumeLabel.text = CTools.GetTextByStrID(
                        90095078, ((cost + string.Empty)));
                }
            }
        }

        void OnConsumeItemsChanged(E_CoinType coinType, int lastValue, int newValue)
        {
            // Only Coin changes update the label, and only when the selection is valid, which
            // UpdateSliver depends on.
            if (coinType == E_CoinType.Coin && curEquip != null && curPropIndex >= 0 && curPropIndex < curEquip.ltPropAdd.Count)
            {
                UpdateSliver();
            }
        }

        /// <summary>
        /// Because the selection is reset first, RefreshEquipInfo does nothing until
        /// OnClickEquip(0) selects the first equipment and property. Unlike Init, `allEquips` is
        /// not re-read here.
        /// </summary>
        public override void ReconnectRefresh()
        {
            ResetEquipInfo();
            RefreshEquipList();
            RefreshEquipInfo();
            OnClickEquip(0);
            if (equipListScroll != null)
                equipListScroll.ResetPosition();

            if (levelUpEffect != null)
                levelUpEffect.SetActive(false);
            if (qualityUpEffect != null)
                qualityUpEffect.SetActive(false);

            base.ReconnectRefresh();
        }

        public override void Release()
        {
			// Shuts down in order: closes the dialog, stops timers, unloads both effects with the
			// ids and keys used to load them, unsubscribes the logic events, and returns list
			// cells through RemovePanel.
			if(TipLogic!=null)
			{
				TipLogic.Close();
				TipLogic=null;
			}
            TimeCallBack.StopAllSelf(this);
            if (qualityUpEffect != null)
                RemoveUiEffect(91101064, qualityUpEffect.transform, ref qualityUpEffectKey);
            if (levelUpEffect != null)
                RemoveUiEffect(91101063, levelUpEffect.transform, ref levelUpEffectKey);

            if (m_logic != null)
            {
                m_logic.OnEquipRefiningResult -= OnRefiningResult;
                m_logic.MoudlePlay.ItemLogic.EventOnBagUpdate -= UpdateItem;               
                
                m_logic.MoudlePlay.EventCoinNumChanged -= OnConsumeItemsChanged;
            }         
            if (equipListControl != null)
            {
                RENLABEXListControl.DelegateReleaseOne releaseFunc =
                    delegate(GameObject go)
                    {
                        UiLogic.RemovePanel(go);
                    };
                equipListControl.Release(releaseFunc);
            }
            // Removes the slot click handlers added in Init.
            for (int i = 0; i < equipBeforeProps.Length; i++)
            {
                equipBeforeProps[i].OnClickItemEvt -= OnClickProp;
            }

            if (consumeList != null)
            {
                consumeList.Clear();
                consumeList = null;
            }
            if (m_aItemTipsLogic != null)
            {
                m_aItemTipsLogic.Close();
                m_aItemTipsLogic = null;
            }
            // Clears the callback so the item logic stops calling into this released designer.
            m_logic.MoudlePlay.ItemLogic.finingRedPoint = null;
            base.Release();
        }
        #endregion unity callback
    }
}
