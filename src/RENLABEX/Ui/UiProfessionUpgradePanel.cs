/*
 * Shows the level-up part of a profession detail window: the current level's property values
 * beside what the level-up gives, the reward descriptions, the experience item and how many
 * upgrades remain. All data is read from m_logic.professionInfo each time RefreshPanel runs. That
 * happens on Show, when the profession info changes and after an experience item is used, while
 * bag and coin changes refresh only the cost item and count. Init creates the row tables and
 * subscribes four events, so it must run before Show, and Release removes the same four handlers.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiProfessionUpgradePanel : NGUIDesignerBase
    {
        [SerializeField, Tooltip("升级奖励描述")]
        UILabel upgradeDesc;
        [SerializeField, Tooltip("道具剩余次数")]
        UILabel itemUseTimesLabel;
        [SerializeField, Tooltip("属性Table")]
        UITable upgradePropTable;
        [SerializeField, Tooltip("奖励Table")]
        UITable upgradeRewardTable;
        [SerializeField, Tooltip("升级消耗物品")]
        UiCommonSmallItemPanel itemPanel;
        [SerializeField, Tooltip("满级显示部分")]
        GameObject[] fullLevelObjs;
        [SerializeField, Tooltip("未满级显示部分")]
        GameObject[] notFullLevelObjs;
        [Header("事件挂点"), SerializeField, Tooltip("升级按钮事件")]
        GameObject upgradeBtn;
        [SerializeField, Tooltip("一键升级事件")]
        GameObject oneKeyUpgradeBtn;
        [Header("特效挂点"), SerializeField, Tooltip("物品使用特效")]
        private UiEffectLoadPanel expItemUseEffect;
        /// <summary>
        /// Set from UiLogic in Init by a cast, so UiLogic must be a UiProfessionDetailLogic.
        /// </summary>
        private UiProfessionDetailLogic m_logic;
        public Action<ProfessionInfo> OnClickEvent;
        /// <summary>
        /// Row pools built in Init from fixed prefab paths under the two table transforms; Resize
        /// sets how many rows exist.
        /// </summary>
        private DynamicTable<UiProfessionUpgradePropPanel> propItems;
        private DynamicTable<UiProfessionUpgradeRewardPanel> rewardItems;
        /// <summary>
        /// Maps a property ID to a pair in which slot 0 holds the current level's value and slot 1
        /// the level-up value; reused between refreshes.
        /// </summary>
        Dictionary<int, int[]> caculatedPropChangedDic;
        public override void Init()
        {
            m_logic =(UiProfessionDetailLogic)base.UiLogic;
            m_logic.OnProfessionInfoChanged += OnProfessionInfoChanged;
            m_logic.MoudlePlay.ProfessionLogic.OnExpItemUsed += OnExpItemUsed;
            m_logic.MoudlePlay.ItemLogic.EventOnBagUpdate += OnBagUpdate;
            m_logic.MoudlePlay.EventCoinNumChanged += OnConsumeItemsChanged;
            // Button clicks go straight to the logic's send methods at the bottom of the class.
            ToolsForUI.AddClickEvent(upgradeBtn, OnClickUpgradeBtn);
            ToolsForUI.AddClickEvent(oneKeyUpgradeBtn, OnClickOneKeyUpgrade);
            if (itemPanel!=null)
            {
                // The item panel is given this window's logic before its click handling is
                // attached.
                itemPanel.UiLogic = base.UiLogic;
                itemPanel.AddClickEvent(m_logic.MoudlePlay, m_logic, null);
            }
            // Both table transforms are read here without a null check, so the tables must be
            // assigned; later checks guard only Reposition.
            propItems = new DynamicTable<UiProfessionUpgradePropPanel>(base.UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_MajorMainWindow/UpgradeWindow_AttributeModel.prefab", upgradePropTable.transform, null, false);
            rewardItems = new DynamicTable<UiProfessionUpgradeRewardPanel>(base.UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_MajorMainWindow/UpgradeWindow_RewardModel.prefab", upgradeRewardTable.transform, null, false);
            if (expItemUseEffect!=null)
            {
                expItemUseEffect.UiLogic = base.UiLogic;
                expItemUseEffect.Init();
            }
            base.Init();
        }

        /// <summary>
        /// The effect is switched on before the values are refreshed.
        /// </summary>
        private void OnExpItemUsed()
        {
            ShowUseItemEffect();
            RefreshPanel();
        }

        private void OnProfessionInfoChanged()
        {
            RefreshPanel();
        }

        /// <summary>
        /// 显示使用物品特效
        /// </summary>
        private void ShowUseItemEffect()
        {
            if (expItemUseEffect != null)
            {
                expItemUseEffect.SetUpEffectShowSwitch(true);
            }
        }

        public override void Release()
        {
            Hide();
            m_logic.OnProfessionInfoChanged -= OnProfessionInfoChanged;
            m_logic.MoudlePlay.ProfessionLogic.OnExpItemUsed -= OnExpItemUsed;
            m_logic.MoudlePlay.ItemLogic.EventOnBagUpdate -= OnBagUpdate;
            m_logic.MoudlePlay.EventCoinNumChanged -= OnConsumeItemsChanged;
            // Rows are cleared and the pools dropped, so no refresh may run after Release.
            if (propItems != null)
            {
                propItems.Clear();
                propItems = null;
            }
            if (rewardItems != null)
            {
                rewardItems.Clear();
                rewardItems = null;
            }
            if (expItemUseEffect != null)
            {
                expItemUseEffect.Release();
            }
            base.Release();
        }

        /// <summary>
        /// Coin and bag changes refresh only the cost item and count; the tables are left as they
        /// are.
        /// </summary>
        private void OnConsumeItemsChanged(E_CoinType coinType, int lastValue, int newValue)
        {
            RefreshCostItems();
        }

        private void OnBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            RefreshCostItems();
        }

        /// 显示
        public void Show()
        {
            // The effect is switched off on each Show so an earlier use's effect does not carry
            // over, and then everything is refreshed.
            gameObject.SetActive(true);
           
            if (expItemUseEffect != null)
            {
                expItemUseEffect.SetUpEffectShowSwitch(false);
            }
            RefreshPanel();
        }

        private void RefreshPanel()
        {
            RefreshPropTable();
            RefreshRewardTable();
            if (fullLevelObjs!=null)
            {
                for (int i = 0; i < fullLevelObjs.Length; i++)
                {
                    // A level at or above max_level shows the full-level parts and hides the
                    // others, so exactly one group is visible; entries are not null-checked, so
                    // every slot must be filled.
                    fullLevelObjs[i].SetActive(m_logic.professionInfo.level >= m_logic.professionInfo.Template.max_level);
                }
            }
            if (notFullLevelObjs != null)
            {
                for (int i = 0; i < notFullLevelObjs.Length; i++)
                {
                    notFullLevelObjs[i].SetActive(m_logic.professionInfo.level < m_logic.professionInfo.Template.max_level);
                }
            }
            RefreshCostItems();
        }

        private void RefreshCostItems()
        {
            ItemBaseData itemData;
            // When the experience item ID has no entry in the table, the panel keeps whatever item
            // it showed before.
            if (itemPanel!=null&&AData<ItemBaseData>.Dict.TryGetValue(m_logic.professionInfo.Template.exp_book, out itemData))
            {
                itemPanel.SetItemData(itemData);
            }
            if (itemUseTimesLabel!=null)
            {
                // The remaining count goes into a text looked up by ID.
                itemUseTimesLabel.text = CTools.GetTextByStrID(90098541, m_logic.professionInfo.canUpgradeCount);
            }
        }

        private void RefreshPropTable()
        {
            ProfessionLevelData tmpDatas = m_logic.professionInfo.LevelTemplate;
            // A null level template leaves the property rows as they were.
            if (tmpDatas!=null)
            {
                if (caculatedPropChangedDic == null)
                {
                    caculatedPropChangedDic = new Dictionary<int, int[]>();
                }
                else
                {
                    caculatedPropChangedDic.Clear();
                }
                // Property values fill slot 0 and Levelup_pro fills slot 1, with 0 for a side that
                // lacks the ID. For example, property (1,100),(2,50) and Levelup_pro (2,60),(3,10)
                // give 1→[100,0], 2→[50,60] and 3→[0,10]. An ID repeated in one list keeps its
                // last value.
                for (int i = 0; i < tmpDatas.property.Length; i++)
                {
                    int propId = tmpDatas.property[i].Key;
                    int curValue = tmpDatas.property[i].Value;
                    if (!caculatedPropChangedDic.ContainsKey(propId))
                    {
                        caculatedPropChangedDic.Add(propId, new int[] { curValue, 0 });
                    }
                    else
                    {
                        caculatedPropChangedDic[propId][0] = curValue;
                    }
                }
                for (int i = 0; i < tmpDatas.Levelup_pro.Length; i++)
                {
                    int propId = tmpDatas.Levelup_pro[i].Key;
                    int Value = tmpDatas.Levelup_pro[i].Value;
                    if (!caculatedPropChangedDic.ContainsKey(propId))
                    {
                        caculatedPropChangedDic.Add(propId, new int[] { 0, Value });
                    }
                    else
                    {
                        caculatedPropChangedDic[propId][1] = Value;
                    }
                }
                // One row per distinct ID, in the dictionary's enumeration order.
                propItems.Resize(caculatedPropChangedDic.Count, true);
                int j = 0;
                foreach (var item in caculatedPropChangedDic)
                {
                    int myPropId = item.Key;
                    PropertyData propdata = null;
                    AData<PropertyData>.Dict.TryGetValue(myPropId, out propdata);
                    // An ID with no PropertyData leaves row j as it was, but j still advances so
                    // the other rows keep their places.
                    if (propdata != null)
                    {
                        propItems[j].InitItem(
                            propdata.n_icon_id,
                            propdata.clt_show,
                            item.Value[0],
                            item.Value[1]
                            );
                    }
                    j++;
                }
                if (upgradePropTable!=null)
                {
                    upgradePropTable.Reposition();
                }

            }
        }
        private void RefreshRewardTable()
        {
            // A null level template leaves the reward rows as they were.
            ProfessionLevelData tmpDatas = m_logic.professionInfo.LevelTemplate;
            if (tmpDatas!=null)
            {
                // One row per description ID; each ID is resolved to text before it is set.
                rewardItems.Resize(tmpDatas.levelup_des.Length, true);
                for (int i = 0; i < tmpDatas.levelup_des.Length; i++)
                {
                    rewardItems[i].SetItem(CTools.GetTextByStrID(tmpDatas.levelup_des[i]));
                }
                if (upgradeRewardTable!=null)
                {
                    upgradeRewardTable.Reposition();
                }
            }
        }
        /// 隐藏
        public void Hide()
        {
            gameObject.SetActive(false);
        }

        void OnClickUpgradeBtn(GameObject go)
        {
            // Only forwards to the logic; the panel changes nothing itself here.
            m_logic.SendUpgrade();
        }
        void OnClickOneKeyUpgrade(GameObject go)
        {
            m_logic.SendOneKeyUpgrade();
        }
    }
}
