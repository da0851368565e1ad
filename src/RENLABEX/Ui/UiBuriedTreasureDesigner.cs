/*
 * Builds and drives the buried-treasure window: a bottom row of treasure items, plus a detail area
 * showing the selected treasure's stars, grade, description, properties, 3D model and one action
 * section picked by its state. ShowFinished loads all treasures from the module, picks the first
 * as the default selection when none is set, fills the list, then renders the detail.
 * RefreshBuriedTreasureDetailInfo is the central redraw. It runs on show, when an item is
 * selected, and when the module raises its update event, and it stores the chosen treasure in the
 * logic object's current selection. The item, property, condition and consume callbacks read that
 * selection and the lists it fills. Release undoes the event subscription and frees pooled panels,
 * effects and the model.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    public class UiBuriedTreasureDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// 下方藏宝列表
        /// </summary>
        [SerializeField, Tooltip("下方藏宝列表")]
        UITable m_aBuriedTreasureTable;

        /// <summary>
        /// 战力
        /// </summary>
        [SerializeField, Tooltip("战力")]
        UILabel m_aBuriedTreasurePowerLabel;

        /// <summary>
        /// 品级
        /// </summary>
        [SerializeField, Tooltip("品级")]
        UILabel m_aBuriedTreasureLevelLabel;

        /// <summary>
        /// 模型放置点
        /// </summary>
        [SerializeField, Tooltip("模型挂点")]
        GameObject m_aModelPoint;

        /// <summary>
        /// 藏宝星级
        /// </summary>
        [SerializeField, Tooltip("藏宝星级")]
        RenlabexUISprite[] m_arrStars;

        /// <summary>
        /// 藏宝星级特效
        /// </summary>
        [SerializeField, Tooltip("藏宝星级特效")]
        UiEffectLoadPanel m_aUpStarEffect;

        /// <summary>
        /// 激活星级特效
        /// </summary>
        [SerializeField, Tooltip("激活星级特效")]
        UiEffectLoadPanel m_aActiveEffect;

        /// <summary>
        /// 铸造特效
        /// </summary>
        [SerializeField, Tooltip("铸造特效")]
        UiEffectLoadPanel m_aRecastEffect;

        /// <summary>
        /// 切换特效
        /// </summary>
        [SerializeField, Tooltip("切换特效")]
        UiEffectLoadPanel m_aChangeTreasrueEffect;

        /// <summary>
        /// 帮助
        /// </summary>
        [SerializeField, Tooltip("帮助")]
        GameObject m_aHelpBtn;

        /// <summary>
        /// 增加的属性
        /// </summary>
        [SerializeField, Tooltip("增加的属性")]
        UILabel m_aBuriedTreasureAddProp;

        /// <summary>
        /// 上方名字
        /// </summary>
        [SerializeField, Tooltip("上方名字")]
        UILabel m_aBuriedTreasureTopName;

        /// <summary>
        /// 名字
        /// </summary>
        [SerializeField, Tooltip("名字")]
        UILabel m_aBuriedTreasureName;
        
        /// <summary>
        /// 藏宝描述
        /// </summary>
        [SerializeField, Tooltip("藏宝描述")]
        UILabel m_aBuriedTreasureDesc;
        
        /// <summary>
        /// 藏宝Icon
        /// </summary>
        [SerializeField, Tooltip("藏宝Icon")]
        UISprite m_aBuriedTreasureIcon;

        /// <summary>
        /// 藏宝锁定
        /// </summary>
        [SerializeField, Tooltip("藏宝锁定")]
        GameObject m_aBuriedTreasureLocking;

        /// <summary>
        /// 藏宝属性Table
        /// </summary>
        [SerializeField, Tooltip("藏宝属性Table")]
        UITable m_aBuriedTreasurePropTabel;

        /// <summary>
        /// 解锁需要条件根节点
        /// </summary>
        [SerializeField, Tooltip("解锁需要条件根节点")]
        GameObject m_aDeblockingRoot;

        /// <summary>
        /// 解锁需要条件
        /// </summary>
        [SerializeField, Tooltip("解锁需要条件")]
        UITable m_aDeblockingConditionsTable;

        /// <summary>
        /// 激活条件根节点
        /// </summary>
        [SerializeField, Tooltip("激活条件根节点")]
        GameObject m_aActivRoot;
        
        /// <summary>
        /// 激活消耗物品Table
        /// </summary>
        [SerializeField, Tooltip("激活消耗物品Table")]
        UITable m_aActivateTable;
        
        /// <summary>
        /// 激活按钮
        /// </summary>
        [SerializeField, Tooltip("激活按钮")]
        GameObject m_aActivatedBtn;
        
        /// <summary>
        /// 激活按钮红点
        /// </summary>
        [SerializeField, Tooltip("激活按钮红点")]
        GameObject m_aActivatedRedPoint;
        
        /// <summary>
        /// 熔炼根节点
        /// </summary>
        [SerializeField, Tooltip("熔炼根节点")]
        GameObject m_aDevourRoot;
       
        /// <summary>
        /// 熔炼按钮
        /// </summary>
        [SerializeField, Tooltip("熔炼按钮")]
        GameObject m_aDevourBtn;
        
        /// <summary>
        /// 熔炼按钮红点
        /// </summary>
        [SerializeField, Tooltip("熔炼按钮红点")]
        GameObject m_aDevourRedPoint;
        
        /// <summary>
        /// 熔炼进度
        /// </summary>
        [SerializeField, Tooltip("熔炼进度")]
        UILabel m_aDevourProgressLabel;
       
        /// <summary>
        /// 熔炼进度条
        /// </summary>
        [SerializeField, Tooltip("熔炼进度条")]
        UIProgressBar m_aDevourProgressBar;

        /// <summary>
        /// 铸造根节点
        /// </summary>
        [SerializeField, Tooltip("铸造根节点")]
        GameObject m_aRecastConsumRoot;

        /// <summary>
        /// 铸造消耗物品Item Table
        /// </summary>
        [SerializeField, Tooltip("铸造消耗物品Item Table")]
        UITable m_aRecastConsumItemTable;

        /// <summary>
        /// 铸造按钮
        /// </summary>
        [SerializeField, Tooltip("铸造按钮")]
        GameObject m_aRecastBtn;

        /// <summary>
        /// 铸造按钮红点
        /// </summary>
        [SerializeField, Tooltip("铸造按钮红点")]
        GameObject m_aRecastRedPoint;
        
        /// <summary>
        /// 最大等级根节点
        /// </summary>
        [SerializeField, Tooltip("最大等级根节点")]
        GameObject m_aMaxLevelRoot;

        /// <summary>
        /// Scratch value reused by SetBuriedTreasureProp: it is reset to zero for every property
        /// row and then holds the increment found for that row's property id.
        /// </summary>
        int nAddValue;

        /// <summary>
        /// 是否达到藏宝最大等级
        /// </summary>
        bool bIsMaxLevel;

        /// <summary>
        /// Increments shown next to each property: the full property values while the treasure is
        /// locked or activatable, otherwise the next level's properties.
        /// </summary>
        List<IdAndIntValue> ltAddProp;
        /// <summary>
        /// Properties of the selected treasure; one property row panel is created per entry, and
        /// SetBuriedTreasureProp indexes this list by panel index.
        /// </summary>
        List<CBuriedTreasurePropInfo> ltProp;
        /// <summary>
        /// ui逻辑代码
        /// </summary>
        UiBuriedTreasureLogic m_iLogic;

        /// <summary>
        /// 所有的藏宝
        /// </summary>
        List<BuriedTreasureInfo> ltBuriedTreasureInfo;

        /// <summary>
        /// 升级消耗列表
        /// </summary>
        List<ItemNeed> ltUpgradeItemNeed;

        /// <summary>
        /// 激活消耗列表
        /// </summary>
        List<IdAndIntValue> ltActiveConsume;

        /// <summary>
        /// 铸造消耗
        /// </summary>
        List<UiCommonSmallItemPanel> ltRecastConsume;
        /// <summary>
        /// Pooled item panels for the activation cost, rebuilt from ltActiveConsume each time a
        /// CanActive treasure is shown.
        /// </summary>
        List<UiCommonSmallItemPanel> ltActiveConsumeItem;

        /// <summary>
        /// One panel per treasure in ltBuriedTreasureInfo, in the same order, so selection and red
        /// points can be synced by type id.
        /// </summary>
        List<UiBuriedTreasureItemPanel> ltUiBuriedTreasureItemPanel;
        List<UiHideTreasurePropItemPanel> ltUiHideTreasurePropItemPanel;
        List<UiBuriedTreasureDeblockingConditionPanel> ltUiBuriedTreasureDeblockingConditionPanel;
        
        /// <summary>
        /// The single 3D model currently attached to m_aModelPoint; ReleaseModel destroys it before
        /// a new one is created and when the window is released.
        /// </summary>
        CSpriteModel m_aModel;
       
        /// <summary>
        /// Casts the generic UI logic to the buried-treasure logic, wires the four buttons, and
        /// subscribes the detail redraw to the module's treasure update event. Everything after the
        /// cast dereferences m_iLogic, so the window depends on its logic being a
        /// UiBuriedTreasureLogic.
        /// </summary>
        public override void Init()
        {
            if (UiLogic != null)
            {
                m_iLogic = UiLogic as UiBuriedTreasureLogic;
            }

            ToolsForUI.AddClickEvent(m_aActivatedBtn, ActiveBuriedTreasure);
            ToolsForUI.AddClickEvent(m_aRecastBtn, RecastBuriedTreasure);
            ToolsForUI.AddClickEvent(m_aDevourBtn, DevourBuriedTreasure);
            ToolsForUI.AddClickEvent(m_aHelpBtn, OnClickHelp);
            // The handler is removed again in Release; without that pairing the module would keep
            // calling into a released window.
            m_iLogic.MoudlePlay.BuriedTreasure.EventUpdateBuriedTreasureInfo += RefreshBuriedTreasureDetailInfo;
            
            base.Init();
        }

        public override void ShowFinished()
        {
            // Fetches the full treasure list on every show. When it is null or empty the method
            // returns before base.ShowFinished, leaving the list and detail area unbuilt.
            ltBuriedTreasureInfo = m_iLogic.MoudlePlay.BuriedTreasureLogic.GetAllBuriedTreasureInfoList();
            if (ltBuriedTreasureInfo == null || ltBuriedTreasureInfo.Count == 0)
            {
                return;
            }

            // A selection kept from an earlier opening is reused; otherwise the first treasure
            // becomes the default.
            if (m_iLogic.CurrDefautlSelectBuriedTreasureInfo == null)
            {
                m_iLogic.CurrDefautlSelectBuriedTreasureInfo = ltBuriedTreasureInfo[0];
            }

            // The list must be built before the detail redraw, because the redraw's
            // CheckItemListRedPoint walks the panels created here.
            SetUpBuriedTreasureList();
            // The final true argument turns on the switch effect for the first display; the
            // up-star and activate effects stay off.
            RefreshBuriedTreasureDetailInfo(m_iLogic.CurrDefautlSelectBuriedTreasureInfo, false, false, true);
            base.ShowFinished();
        }

        /// <summary>
        /// Tears down in roughly the reverse order of setup: event handler first, then the four
        /// effect panels, every pooled panel list, and finally the 3D model.
        /// </summary>
        public override void Release()
        {
            m_iLogic.MoudlePlay.BuriedTreasure.EventUpdateBuriedTreasureInfo -= RefreshBuriedTreasureDetailInfo;
            
            if (m_aUpStarEffect != null)
            {
                m_aUpStarEffect.Release();
            }
            if (m_aActiveEffect != null)
            {
                m_aActiveEffect.Release();
            }
            if (m_aRecastEffect != null)
            {
                m_aRecastEffect.Release();
            }
            if (m_aChangeTreasrueEffect != null)
            {
                m_aChangeTreasrueEffect.Release();
            }
            ToolsForUI.ClearPanelList(ref ltRecastConsume, m_iLogic);
            ToolsForUI.ClearPanelList(ref ltActiveConsumeItem, m_iLogic);
            ToolsForUI.ClearPanelList(ref ltUiBuriedTreasureItemPanel, m_iLogic);
            ToolsForUI.ClearPanelList(ref ltUiHideTreasurePropItemPanel, m_iLogic);
            ToolsForUI.ClearPanelList(ref ltUiBuriedTreasureDeblockingConditionPanel, m_iLogic);

            ReleaseModel();
            base.Release();
        }

        /// <summary>
        /// 生成下方藏宝列表
        /// </summary>
        void SetUpBuriedTreasureList()
        {
            // Clears any panels from a previous show before adding one list-item prefab per
            // treasure; SetBuriedTreasureItem fills each one, and Reposition lays the table out
            // again.
            if (m_aBuriedTreasureTable != null && ltBuriedTreasureInfo != null)
            {
                ToolsForUI.ClearPanelList(ref ltUiBuriedTreasureItemPanel, m_iLogic);
                ToolsForUI.AddPanelList(ref ltUiBuriedTreasureItemPanel, m_iLogic, ltBuriedTreasureInfo.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CollectTreasureWindow/CollectTreasureWindow_AntiqueModel.prefab", m_aBuriedTreasureTable.transform, SetBuriedTreasureItem);
                m_aBuriedTreasureTable.Reposition();
            }
        }

        /// <summary>
        /// 设置藏宝Item显示
        /// </summary>
        void SetBuriedTreasureItem(UiBuriedTreasureItemPanel aPanel, int nIndex)
        {
            // nIndex is the panel's position, so it indexes ltBuriedTreasureInfo directly and
            // relies on the panel count equalling the list count.
            List<BuriedTreasureInfo> aList = ltBuriedTreasureInfo;
            if (aList != null)
            {
                if (aPanel.UiLogic == null)
                {
                    aPanel.UiLogic = m_iLogic;
                }
                // Marks the panel whose treasure type matches the current selection. Other panels
                // are not explicitly deselected here; CheckItemListRedPoint does that during the
                // detail redraw.
                if (aList[nIndex].BuriedTreasureTypeID == m_iLogic.CurrDefautlSelectBuriedTreasureInfo.BuriedTreasureTypeID)
                {
                    aPanel.DefaultSelect(true);
                }

                aPanel.SetInfo(aList[nIndex]);
                // Selecting an item routes straight into the detail redraw with default flags, so
                // no effects play except those the redraw clears.
                aPanel.EventOnSelectItem += RefreshBuriedTreasureDetailInfo;
            }
        }

        /// <summary>
        /// Re-syncs every list item with the current selection by type id: the matching item is
        /// selected and shows the red point of the selection object, and every other item is
        /// deselected and shows its own red point.
        /// </summary>
        void CheckItemListRedPoint()
        {
            if (ltUiBuriedTreasureItemPanel != null)
            {
                for (int i = 0; i < ltUiBuriedTreasureItemPanel.Count; i++)
                {
                    if (ltUiBuriedTreasureItemPanel[i] != null)
                    {
                        if (ltUiBuriedTreasureItemPanel[i].m_aBuriedTreasureInfo.BuriedTreasureTypeID == m_iLogic.CurrDefautlSelectBuriedTreasureInfo.BuriedTreasureTypeID)
                        {
                            ltUiBuriedTreasureItemPanel[i].DefaultSelect(true);
                            ltUiBuriedTreasureItemPanel[i].SetRedPoint(m_iLogic.CurrDefautlSelectBuriedTreasureInfo.RedPointShow);
                        }
                        else
                        {
                            ltUiBuriedTreasureItemPanel[i].DefaultSelect(false);
                            ltUiBuriedTreasureItemPanel[i].SetRedPoint(ltUiBuriedTreasureItemPanel[i].m_aBuriedTreasureInfo.RedPointShow);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// 设置藏宝的详细信息
        /// </summary>
        void RefreshBuriedTreasureDetailInfo(BuriedTreasureInfo info, bool isUpStar = false, bool isActive = false, bool isChange = false)
        {
            // Both null checks return before the selection changes, so a treasure without type
            // data leaves the previous one on screen.
            if (info == null)
            {
                return;
            }
            if (info.CollectionType == null)
            {
                return;
            }

            m_iLogic.CurrDefautlSelectBuriedTreasureInfo = info;

            // The lock overlay is hidden up front; only the Locked branch below turns it back on.
            if (m_aBuriedTreasureLocking != null)
            {
                CTools.SetActive(m_aBuriedTreasureLocking, false);
            }

            if (m_aBuriedTreasureName != null)
            {
                // The name comes from the logic object rather than from info. It is read after the
                // selection changes, so it reflects the new treasure.
                m_aBuriedTreasureName.text = m_iLogic.GetCurrTreasureSkillName();
            }
            CheckItemListRedPoint();
            SetIcon(m_aBuriedTreasureIcon, info.GetCollectionLevelDatas.collecting_skill_icon);
          
            // Stars are drawn before the state switch. The Locked, CanActive and Max branches then
            // hide every star again, so stars stay visible only for CanRefine and CanUpgrade.
            SetStar(info.CurrLevel, isUpStar);

            if (m_aActiveEffect != null)
            {
                m_aActiveEffect.SetActive(isActive);
            }

            if (m_aRecastEffect != null)
            {
                // The recast effect shares the isUpStar flag with the star effect, so both play
                // together after an upgrade.
                m_aRecastEffect.SetActive(isUpStar);
            }
            
            if (m_aChangeTreasrueEffect != null)
            {
                m_aChangeTreasrueEffect.SetActive(isChange);
            }

            if (m_aBuriedTreasureTopName != null)
            {
                m_aBuriedTreasureTopName.text = info.CollectionType.name.GetTextByStrID();
            }
            // Picks the action section by state. Each branch sets every section root explicitly,
            // so switching between treasures in different states never leaves a stale section
            // visible.
            switch (info.BuriedTreasureState)
            {
                case E_BuriedTreasureState.Locked:
                    if (m_aActivRoot != null)
                    {
                        CTools.SetActive(m_aActivRoot, false);
                    }
                    if (m_aDeblockingRoot != null)
                    {
                        CTools.SetActive(m_aDeblockingRoot, true);
                    }
                    if (m_aDevourRoot != null)
                    {
                        CTools.SetActive(m_aDevourRoot, false);
                    }
                    if (m_aRecastConsumRoot != null)
                    {
                        CTools.SetActive(m_aRecastConsumRoot, false);
                    }

                    if (m_aMaxLevelRoot != null)
                    {
                        CTools.SetActive(m_aMaxLevelRoot, false);
                    }

                    if (m_aBuriedTreasureLocking != null)
                    {
                        CTools.SetActive(m_aBuriedTreasureLocking, true);
                    }
                    if (m_arrStars != null)
                    {
                        for (int i = 0; i < m_arrStars.Length; i++)
                        {
                            if (m_arrStars[i] != null)
                            {
                                CTools.SetActive(m_arrStars[i].gameObject, false);
                            }
                        }
                    }
                    // When the treasure has no condition list, this return leaves the whole
                    // refresh. The add-property label, grade, description, power, property rows
                    // and model then keep the previous treasure's values.
                    if (m_aDeblockingConditionsTable != null)
                    {
                        if (info.LtBuriedTreasureDeblockCondition == null)
                        {
                            return;
                        }
                        ToolsForUI.ClearPanelList(ref ltUiBuriedTreasureDeblockingConditionPanel, m_iLogic);
                        // One condition panel per unlock condition;
                        // SetBuriedTreasureDeLockingCondition reads the condition and stage text
                        // through the current selection, which was set above.
                        ToolsForUI.AddPanelList(ref ltUiBuriedTreasureDeblockingConditionPanel, m_iLogic, info.LtBuriedTreasureDeblockCondition.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CollectTreasureWindow/CollectTreasureWindow_LockModel.prefab", m_aDeblockingConditionsTable.transform, SetBuriedTreasureDeLockingCondition);
                        m_aDeblockingConditionsTable.Reposition();
                    }
                    break;
                case E_BuriedTreasureState.CanActive:
                    if (m_aActivRoot != null)
                    {
                        CTools.SetActive(m_aActivRoot, true);
                    }
                    if (m_aDeblockingRoot != null)
                    {
                        CTools.SetActive(m_aDeblockingRoot, false);
                    }
                    if (m_aDevourRoot != null)
                    {
                        CTools.SetActive(m_aDevourRoot, false);
                    }
                    if (m_aRecastConsumRoot != null)
                    {
                        CTools.SetActive(m_aRecastConsumRoot, false);
                    }

                    if (m_aMaxLevelRoot != null)
                    {
                        CTools.SetActive(m_aMaxLevelRoot, false);
                    }

                    if (m_arrStars != null)
                    {
                        for (int i = 0; i < m_arrStars.Length; i++)
                        {
                            if (m_arrStars[i] != null)
                            {
                                CTools.SetActive(m_arrStars[i].gameObject, false);
                            }
                        }
                    }
                    if (m_aActivatedRedPoint != null)
                    {
                        CTools.SetActive(m_aActivatedRedPoint, info.RedPointShow);
                    }
                    if (m_aActivateTable != null)
                    {
                        // The activation cost comes straight from the type data and is stored so
                        // SetActiveConSume can index it per panel.
                        ltActiveConsume = info.CollectionType.activation;
                        ToolsForUI.ClearPanelList(ref ltActiveConsumeItem, m_iLogic);
                        ToolsForUI.AddPanelList(ref ltActiveConsumeItem, m_iLogic, ltActiveConsume.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab", m_aActivateTable.transform, SetActiveConSume);
                        m_aActivateTable.Reposition();
                    }
                    break;
                case E_BuriedTreasureState.CanRefine:
                    if (m_aActivRoot != null)
                    {
                        CTools.SetActive(m_aActivRoot, false);
                    }
                    if (m_aDeblockingRoot != null)
                    {
                        CTools.SetActive(m_aDeblockingRoot, false);
                    }
                    if (m_aDevourRoot != null)
                    {
                        CTools.SetActive(m_aDevourRoot, true);
                    }
                    if (m_aRecastConsumRoot != null)
                    {
                        CTools.SetActive(m_aRecastConsumRoot, false);
                    }

                    if (m_aMaxLevelRoot != null)
                    {
                        CTools.SetActive(m_aMaxLevelRoot, false);
                    }

                    if (m_aDevourRedPoint != null)
                    {
                        CTools.SetActive(m_aDevourRedPoint, info.RedPointShow);
                    }
                    if (m_aDevourProgressBar != null)
                    {
                        // Fill ratio is current experience over the experience needed at the
                        // current level, e.g. CurrExp 30 with collection_exp[CurrLevel] = 120
                        // gives 0.25 and the label reads "30/120". CurrLevel indexes
                        // collection_exp directly.
                        m_aDevourProgressBar.value = info.CurrExp / (float)info.GetCollectionLevelDatas.collection_exp[info.CurrLevel];
                    }
                    if (m_aDevourProgressLabel != null)
                    {
                        m_aDevourProgressLabel.text = string.Format("{0}/{1}", info.CurrExp, info.GetCollectionLevelDatas.collection_exp[info.CurrLevel]);
                    }
                    break;
                case E_BuriedTreasureState.CanUpgrade:
                    if (m_aActivRoot != null)
                    {
                        CTools.SetActive(m_aActivRoot, false);
                    }
                    if (m_aDeblockingRoot != null)
                    {
                        CTools.SetActive(m_aDeblockingRoot, false);
                    }
                    if (m_aDevourRoot != null)
                    {
                        CTools.SetActive(m_aDevourRoot, false);
                    }
                    if (m_aRecastConsumRoot != null)
                    {
                        CTools.SetActive(m_aRecastConsumRoot, true);
                    }
                    if (m_aRecastRedPoint != null)
                    {
                        CTools.SetActive(m_aRecastRedPoint, info.RedPointShow);
                    }
                    if (m_aMaxLevelRoot != null)
                    {
                        CTools.SetActive(m_aMaxLevelRoot, false);
                    }

                    if (m_aRecastConsumItemTable != null)
                    {
                        // The cost shown is the one for reaching CurrLevel + 1, i.e. the next
                        // level, not the current one.
                        ltUpgradeItemNeed = info.GetCollectionLevelDatas.GetUpgradeOrAdvanceConsume(info.CurrLevel + 1);
                        ToolsForUI.ClearPanelList(ref ltRecastConsume, m_iLogic);
                        ToolsForUI.AddPanelList(ref ltRecastConsume, m_iLogic, ltUpgradeItemNeed.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab", m_aRecastConsumItemTable.transform, SetRecastConSume);
                        m_aRecastConsumItemTable.Reposition();
                    }
                    break;
                case E_BuriedTreasureState.Max:
                    if (m_aActivRoot != null)
                    {
                        CTools.SetActive(m_aActivRoot, false);
                    }
                    if (m_aDeblockingRoot != null)
                    {
                        CTools.SetActive(m_aDeblockingRoot, false);
                    }
                    if (m_aDevourRoot != null)
                    {
                        CTools.SetActive(m_aDevourRoot, false);
                    }
                    if (m_aRecastConsumRoot != null)
                    {
                        CTools.SetActive(m_aRecastConsumRoot, false);
                    }
                    if (m_aMaxLevelRoot != null)
                    {
                        CTools.SetActive(m_aMaxLevelRoot, true);
                    }
                    if (m_arrStars != null)
                    {
                        for (int i = 0; i < m_arrStars.Length; i++)
                        {
                            if (m_arrStars[i] != null)
                            {
                                CTools.SetActive(m_arrStars[i].gameObject, false);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
            if (m_aBuriedTreasureAddProp != null)
            {
                // Only the first entry of the logic's current property list is shown, formatted as
                // "name +value". If that property id has no PropertyData entry, the label is set
                // to an empty string.
                if (m_iLogic.CurrBuriedTreasureProp() != null)
                {
                    int count = m_iLogic.CurrBuriedTreasureProp().Count;
                    List<CBuriedTreasurePropInfo> ltCurrProp = m_iLogic.CurrBuriedTreasureProp();
                    PropertyData propData = null;                    
                    string strValue = string.Empty;
                    if (ltCurrProp[0] != null && PropertyData.Dict.TryGetValue(ltCurrProp[0].nPropId, out propData))
                    {
                        strValue = string.Format("{0} +{1}", propData.clt_show, ltCurrProp[0].nPropValue);
                    }
                    m_aBuriedTreasureAddProp.text = strValue;
                }
            }
            if (m_aBuriedTreasureLevelLabel != null)
            {
                // Integer division groups levels in tens to pick a grade text, e.g. CurrLevel 23
                // gives index 2 and collection_state[2]; levels 0 to 9 use index 0.
                int levelChangeId = info.CurrLevel / 10;
                int levelStateId = GameConfigData.Get().collection_state[levelChangeId];
                m_aBuriedTreasureLevelLabel.text = levelStateId.GetTextByStrID();
            }
            if (m_aBuriedTreasureDesc != null && info.GetCollectionLevelDatas != null)
            {
                m_aBuriedTreasureDesc.text = info.GetCollectionLevelDatas.collection_skill_des.GetTextByStrID();
            }

            // Cached for SetBuriedTreasureProp, which passes it to every property row built below.
            bIsMaxLevel = (info.BuriedTreasureState == E_BuriedTreasureState.Max) ? true : false;
            if (m_aBuriedTreasurePowerLabel != null)
            {
                // Shows the player's combat power for the collection category as a whole, not a
                // value of the selected treasure.
                m_aBuriedTreasurePowerLabel.text = m_iLogic.MoudlePlay.RoleInfo.GetSelfFightByType(CRoleInfo.EGSType._collection).ToString();
            }
            // The old list is cleared before GetAllProps supplies the new one.
            if (ltProp != null)
            {
                ltProp.Clear();
            }

            // Before activation nothing is owned yet, so the increments are built from the
            // treasure's own property values. Each row then shows 0 plus the full value, e.g. a
            // property worth 50 displays as 0 with +50.
            if (info.BuriedTreasureState == E_BuriedTreasureState.CanActive || info.BuriedTreasureState == E_BuriedTreasureState.Locked)
            {
                ltProp = m_iLogic.MoudlePlay.BuriedTreasureLogic.GetAllProps(info);
                ltAddProp = new List<IdAndIntValue>();
                for (int i = 0; i < ltProp.Count; i++)
                {
                    if (ltProp[i] != null)
                    {
                        IdAndIntValue infoTest = new IdAndIntValue();
                        infoTest.nID = ltProp[i].nPropId;
                        infoTest.nValue = ltProp[i].nPropValue;
                        ltAddProp.Add(infoTest);
                    }
                }
            }
            else
            {
                ltProp = m_iLogic.MoudlePlay.BuriedTreasureLogic.GetAllProps(info);
                // After activation the increment list is the property set of the next level,
                // matched to current properties by id in SetBuriedTreasureProp.
                ltAddProp = info.GetCollectionLevelDatas.GetProperties(info.CurrLevel + 1);
            }
            
            if (m_aBuriedTreasurePropTabel != null)
            {
                ToolsForUI.ClearPanelList(ref ltUiHideTreasurePropItemPanel, m_iLogic);
                // The property row count follows ltProp, which must already be rebuilt above
                // because SetBuriedTreasureProp indexes it during AddPanelList.
                ToolsForUI.AddPanelList(ref ltUiHideTreasurePropItemPanel, m_iLogic, ltProp.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CollectTreasureWindow/CollectTreasureWindow_AntiquePropModel.prefab", m_aBuriedTreasurePropTabel.transform, SetBuriedTreasureProp);
                m_aBuriedTreasurePropTabel.Reposition();
            }
            if (m_aModelPoint != null)
            {
                LoadHideTreasureModel(info);
            }
        }

        /// <summary>
        /// Places and scales the model anchor from the level and type data, then replaces the
        /// displayed model. A model id of 0 returns first, so the previous model stays attached in
        /// that case.
        /// </summary>
        void LoadHideTreasureModel(BuriedTreasureInfo info)
        {            
            if (info.GetCollectionLevelDatas.model == 0)
            {
                return;
            }
            int nModelID = info.GetCollectionLevelDatas.model;

            
            if (m_aModelPoint == null)
            {
                return;
            }
            float fScale = info.GetCollectionLevelDatas.model_size;
            // Only the anchor's Y changes, set to the type's model_high; X and Z keep their layout
            // values.
            m_aModelPoint.transform.localPosition = new UnityEngine.Vector3(m_aModelPoint.transform.localPosition.x,info.CollectionType.model_high, m_aModelPoint.transform.localPosition.z);
            // model_size is applied uniformly on all three axes.
            m_aModelPoint.transform.localScale = new UnityEngine.Vector3(fScale, fScale, fScale);

            // The old model is destroyed before the SourceData lookup. If the id has no entry, the
            // anchor ends up empty.
            ReleaseModel();

            SourceData sourceDataUpName = null;
            if (SourceData.Dict.TryGetValue(nModelID, out sourceDataUpName) && sourceDataUpName != null)
            {
                // The model is created with a UI-scoped persist type and attached under the anchor
                // through the UI manager, so it follows the anchor's position and scale set above.
                m_aModel = new CSpriteModel(null);
                m_aModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.BoomUi;
                m_aModel.Create("hideTreasruemodel", sourceDataUpName.SourcePath, true, 0);
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aModel, m_aModelPoint.transform);
            }
        }

        /// <summary>
        /// 释放模型
        /// </summary>
        void ReleaseModel()
        {
            if (m_aModel != null)
            {
                m_aModel.Destroy();
                m_aModel = null;
            }
            
        }
      
        /// <summary>
        /// 激活消耗
        /// </summary>
        void SetActiveConSume(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            // Indexed by panel position into the activation cost list stored by the CanActive
            // branch. Entries whose item id has no ItemBaseData leave the panel unfilled.
            List<IdAndIntValue> aList = ltActiveConsume;
            ItemBaseData aData = null;
            ItemBaseData.Dict.TryGetValue(aList[nIndex].nID, out aData);
            if (aData != null)
            {
                if (aPanel.UiLogic == null)
                {
                    aPanel.UiLogic = m_iLogic;
                }
                aPanel.SetItemData(aData, aList[nIndex].nValue, true);
            }
        }

        /// <summary>
        /// 铸造消耗
        /// </summary>
        void SetRecastConSume(UiCommonSmallItemPanel aPanel, int nIndex)
        {           
            // Same pattern as SetActiveConSume, but reads the next-level upgrade cost and its item
            // id and count fields.
            List<ItemNeed> aList = ltUpgradeItemNeed;
            ItemBaseData aData = null;
            ItemBaseData.Dict.TryGetValue(aList[nIndex].nItemDataID, out aData);
            if (aData != null)
            {
                if (aPanel.UiLogic == null)
                {
                    aPanel.UiLogic = m_iLogic;
                }
                aPanel.SetItemData(aData, aList[nIndex].nNumber, true);
            }            
        }

        /// <summary>
        /// 设置解锁需要条件信息
        /// </summary>
        void SetBuriedTreasureDeLockingCondition(UiBuriedTreasureDeblockingConditionPanel aPanel, int nIndex)
        {
            // Pairs the panel at nIndex with condition nIndex and stage text nIndex. When the
            // stage array and the condition list differ in length, the panel is left without a
            // description.
            if (m_iLogic.CurrDefautlSelectBuriedTreasureInfo != null)
            {
                if (m_iLogic.CurrDefautlSelectBuriedTreasureInfo.CollectionType.collection_stage.Length != m_iLogic.CurrDefautlSelectBuriedTreasureInfo.LtBuriedTreasureDeblockCondition.Count)
                {
                    return;
                }
                // The loop only serves to find i equal to nIndex; exactly one iteration calls
                // SetDesc.
                for (int i = 0; i < m_iLogic.CurrDefautlSelectBuriedTreasureInfo.CollectionType.collection_stage.Length; i++)
                {
                    if (i == nIndex)
                    {
                        aPanel.SetDesc(m_iLogic.CurrDefautlSelectBuriedTreasureInfo.LtBuriedTreasureDeblockCondition[i].bIsDeblock, m_iLogic.CurrDefautlSelectBuriedTreasureInfo.CollectionType.collection_stage[i]);
                    }
                }
            }
        }

        /// <summary>
        /// 设置属性值
        /// </summary>
        void SetBuriedTreasureProp(UiHideTreasurePropItemPanel aPanel, int nIndex)
        {
            // Fills one property row: name from PropertyData, current value, increment and the
            // max-level flag. The increment is the first ltAddProp entry with the same property
            // id, or 0 when none matches.
            if (aPanel != null)
            {
                if (aPanel.UiLogic == null)
                {
                    aPanel.UiLogic = m_iLogic;
                }
                CBuriedTreasurePropInfo currProp = ltProp[nIndex];
                nAddValue = 0;
                if (currProp != null)
                {
                    //先遍历计算当前藏宝属性的加成
                    if (ltAddProp != null)
                    {
                        for (int i = 0; i < ltAddProp.Count; i++)
                        {
                            if (ltAddProp[i].nID == currProp.nPropId)
                            {
                                nAddValue = ltAddProp[i].nValue;
                                break;
                            }
                        }
                    }
                    // propName stays null when the property id has no PropertyData entry; the row
                    // is still filled with the values.
                    string propName = null;
                    PropertyData propValue = null;
                    if (PropertyData.Dict.TryGetValue(currProp.nPropId, out propValue))
                    {
                        propName = propValue.clt_show;
                    }
                    if (m_iLogic.CurrDefautlSelectBuriedTreasureInfo != null)
                    {
                        // Before activation the current value is forced to 0 so the row shows only
                        // the value the treasure would grant.
                        if (m_iLogic.CurrDefautlSelectBuriedTreasureInfo.BuriedTreasureState == E_BuriedTreasureState.CanActive || m_iLogic.CurrDefautlSelectBuriedTreasureInfo.BuriedTreasureState == E_BuriedTreasureState.Locked)
                        {
                            aPanel.SetUpProp(propName, 0, nAddValue, bIsMaxLevel);
                        }
                        else
                        {
                            aPanel.SetUpProp(propName, currProp.nPropValue, nAddValue, bIsMaxLevel);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 设置藏宝星级
        /// </summary>
        public void SetStar(int nStarNum, bool isUpStart)
        {
            if (m_arrStars == null)
            {
                return;
            }

            int starNum = m_arrStars.Length;
            if (nStarNum == 0 || nStarNum % 10 == 0)
            {
                for (int i = 0; i < m_arrStars.Length; i++)
                {
                    if (m_arrStars[i] != null)
                    {
                        CTools.SetActive(m_arrStars[i].gameObject, true);
                        m_arrStars[i].gray = true;
                    }
                }
            }
            else
            {
                for (int i = 0; i < m_arrStars.Length; i++)
                {
                    if (m_arrStars[i] != null)
                    {
                        // starNum is the array length, so this condition holds for every index and
                        // every star becomes visible.
                        m_arrStars[i].gameObject.SetActive(i < starNum);
                        // Star i (0-based) is gray when its 1-based position exceeds the last
                        // digit, e.g. with 23 stars at index 0 to 2 are lit.
                        m_arrStars[i].gray = (i + 1 > nStarNum % 10);
                    }
                }
            }
            // The up-star effect is moved onto the newest lit star, e.g. level 23 places it on
            // m_arrStars[2]. At a multiple of ten no star is lit, so the effect is turned off
            // instead.
            if (isUpStart && nStarNum % 10 != 0)
            {
                if (m_aUpStarEffect != null)
                {
                    int starValue = nStarNum % 10;
                    if (m_arrStars != null && m_arrStars[starValue - 1] != null)
                    {
                        m_aUpStarEffect.gameObject.transform.localPosition = m_arrStars[starValue - 1].gameObject.transform.localPosition;
                        m_aUpStarEffect.SetActive(true);
                    }
                }
            }
            else if (m_aUpStarEffect != null)
            {
                m_aUpStarEffect.SetActive(false);
            }
        }

        /// <summary>
        /// 激活藏宝
        /// </summary>
        private void ActiveBuriedTreasure(GameObject go)
        {
            m_iLogic.OnClickActive();
        }

        /// <summary>
        /// 藏宝熔炼
        /// </summary>
        private void DevourBuriedTreasure(GameObject go)
        {
            m_iLogic.OnClickOpenDevorPanel();
        }

        /// <summary>
        /// 藏宝铸造
        /// </summary>
        private void RecastBuriedTreasure(GameObject go)
        {
            m_iLogic.OnClickRceast();
        }

        /// <summary>
        /// 点击说明
        /// </summary>
        void OnClickHelp(GameObject go)
        {
            // Opens the shared help panel with this window's help entry.
            m_iLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.III_7);
        }
    }
}
