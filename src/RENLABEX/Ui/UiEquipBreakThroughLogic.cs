/*
 * Provides the data side of the equipment advancement window: Open queues the main prefab and its
 * panel prefabs, and the other methods read the player's equipment through the play module's item
 * logic and the EquipBaseData table. GetCanUseBreakThroughEquip builds the pool of gear that can
 * be fed to a target, OnKeyAddCanUseEatEquip takes from that sorted pool until the missing exp is
 * covered, and CheckRedPoint and GetAllEquipByTypeAndCanBreakthrough apply the same
 * full-exp-then-materials or not-full-then-food test. Exp caps, material stages and property rows
 * are all picked by the item's devour level used as an index into table arrays.
 * GetAllEquipByTypeAndCanBreakthrough also writes nIsCanBreakThrough onto the shared item objects
 * it inspects, so a later read of that flag reflects the last listing call. Eat and advance
 * requests are passed on unchanged to the module's LogicEquipBreakThrough.
 */
using System.Collections.Generic;

using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using message;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 装备进阶
    /// </summary>
    public class UiEquipBreakThroughLogic : UiFrameViewLogic
    {
        #region 私有变量
        /// <summary>
        /// Play module passed in from outside; the item and advancement lookups all go through it.
        /// </summary>
        private CMoudlePlay m_aMoudlePlay;
        #endregion

        #region 公有变量
        /// <summary>
        /// 装备进阶界面界面路径
        /// </summary>
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BreakThroughWindow/ui_Equipment_BreakThroughWindow.prefab";
        /// <summary>
        /// 装备进阶部位分页路径
        /// </summary>
        public const string const_strEquipPartsPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BreakThroughWindow/BreakThroughWindow_EquitmentpartModel.prefab";
        /// <summary>
        /// 装备进阶材料消耗分页路径
        /// </summary>
        public const string const_strEquipMaterialPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BreakThroughWindow/BreakThroughWindow_MaterialModel.prefab";
        /// <summary>
        /// 装备进阶属性
        /// </summary>
        public const string const_strEquipProptyPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BreakThroughWindow/BreakThroughWindow_propertyModel.prefab";
        /// <summary>
        /// 装备进阶消耗
        /// </summary>
        public const string const_strEquipMaterialConsume = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Equip_PourSoulWindow/Equip_PourSoulWindow_itemModel.prefab";
        /// <summary>
        /// 装备是否是进阶最大等级
        ///</summary>
        public bool m_aIsBreakThroughMaxLevel;
        #endregion

        #region 公有属性
        /// <summary>
        /// 建模模块
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            // Read-only; the constructor is the only place in this class that sets the backing
            // field.
            get { return m_aMoudlePlay; }
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="moudlePlay">建模模块</param>
        public UiEquipBreakThroughLogic(CMoudlePlay moudlePlay)
        {
            // Kept for the window's lifetime; every bag, count and send call in this class goes
            // through this module.
            m_aMoudlePlay = moudlePlay;
        }

        /// <summary>
        /// 重写界面打开
        /// </summary>
        public override void Open()//打开界面，强制UI布局的函数
        {
            // The main window is loaded as EUi, while the four prefabs after it are EPanel models,
            // such as a slot tab, a material cell, a property row and a consume cell.
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strEquipPartsPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strEquipMaterialPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strEquipProptyPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strEquipMaterialConsume, TUiResourceType.EPanel, false);

            // All resources are queued before base.Open, the same order the other window logics in
            // this folder follow.
            base.Open();
        }

        /// <summary>
        /// 装备栏对应的枚举
        /// </summary>
        private List<string> m_ALLEquipTypes;
        /// <summary>
        /// Built once on first read from the text table; the order of the strings is the order of
        /// the slot tabs.
        /// </summary>
        public List<string> ALLEquipTypes
        {
            // Lazy getter: the list is created on the first read and not rebuilt after that.
            get
            {
                // Because of this null check the text lookups run once, so text that changes later
                // is not reflected until the logic object is recreated.
                if (m_ALLEquipTypes == null)
                    m_ALLEquipTypes = new List<string> { CTools.GetTextByStrID(90173354), CTools.GetTextByStrID(90173356), CTools.GetTextByStrID(90173357), CTools.GetTextByStrID(90173358), CTools.GetTextByStrID(90173359), CTools.GetTextByStrID(90173360), CTools.GetTextByStrID(90173361), CTools.GetTextByStrID(90173362), CTools.GetTextByStrID(90173363) };
                // The same list instance is returned on every read, so a caller that edits it
                // changes the tabs for every other caller too.
                return m_ALLEquipTypes;
            }
        }

        /// <summary>
        /// 获取能够吃的装备【按优先级排序】
        /// </summary>
        /// <param name="equipItem">装备</param>
        /// <returns>能吞噬的装备列表</returns>
        public List<CEquipItemInfo> GetCanUseBreakThroughEquip(CEquipItemInfo equipItem)
        {
            // Here and in the two other early exits the result is null rather than an empty list,
            // so a caller must check for null before reading Count.
            if (equipItem == null)
            {
                return null;
            }

            // GetEquipInfoById logs an error and returns null when the id is not in the
            // EquipBaseData table.
            EquipBaseData tEquipInfo = GetEquipInfoById(equipItem.aModelData.equip_id);
            // An equipment entry that gives no devour value cannot take part in advancement.
            if (tEquipInfo.devour <= 0)
            {
                return null;
            }
            // The target's devour value becomes the key that every candidate is compared against
            // below.
            int tDevour = 0;
            tDevour = tEquipInfo.devour;
            // When the module or its item logic is missing, the loop is skipped and null is
            // returned at the end.
            if (m_aMoudlePlay != null && m_aMoudlePlay.ItemLogic != null)
            {
                // The returned array can hold null cells, which the loop skips.
                CItemBaseCell[] aAllEquip = m_aMoudlePlay.ItemLogic.GetAllEquip();
                CItemBaseInfo aEquipInfo = null;
                List<CEquipItemInfo> tLeftUseableEquipList = new List<CEquipItemInfo>();
                for (int i = 0; i < aAllEquip.Length; i++)
                {
                    if (aAllEquip[i] != null)
                    {
                        // Meta holds the item info attached to the bag cell; a cell without it is
                        // skipped.
                        aEquipInfo = aAllEquip[i].Meta;
                        if (aEquipInfo != null)
                        {
                            CEquipItemInfo tInfo = aEquipInfo as CEquipItemInfo;
                            // Each candidate is looked up in the table by its own equip id so its
                            // devour value can be compared with the target's.
                            EquipBaseData mEquipInfo = GetEquipInfoById(tInfo.aModelData.equip_id);
                            // Only gear with exactly the same devour value can be consumed, so
                            // each devour value forms its own pool.
                            bool tDevourFilter = tDevour == mEquipInfo.devour;
                            // Identity is decided by strUid, so another copy of the same equipment
                            // model with a different uid still counts as food.
                            bool isNotSelf = tInfo.strUid != equipItem.strUid;
                            // Worn gear and the target item itself are never offered as food.
                            if (tDevourFilter && !tInfo.bIsEquiped && isNotSelf)
                            {
                                // Candidates are added in bag order and only put in priority order
                                // by the sort below.
                                tLeftUseableEquipList.Add(tInfo);
                            }
                        }
                    }
                }
                // Sorted with Comparer, so the preferred food comes first when it is picked one by
                // one.
                tLeftUseableEquipList.Sort(Comparer.Instance);
                // Example: a target with devour 50 and a bag holding unworn items with devour 50,
                // 50 and 30 plus a worn item with devour 50 gives a list of the two unworn 50
                // items.
                return tLeftUseableEquipList;
            }
            return null;
        }

        /// <summary>
        /// Picks food in sorted order until the gained exp covers what is missing. For example,
        /// with max 100, current 40 and food worth 30 each, it picks two items, 30 then 60, and
        /// stops once 60 reaches the needed 60.
        /// </summary>
        public List<CEquipItemInfo> OnKeyAddCanUseEatEquip(CEquipItemInfo aEquip)
        {
            // Starts empty and is returned even when no food qualifies, so an empty list means
            // nothing to add.
            List<CEquipItemInfo> aResultList = new List<CEquipItemInfo>();
            // This is the sorted pool from GetCanUseBreakThroughEquip, so the picks follow
            // Comparer order.
            List<CEquipItemInfo> tLeftCanUseEquip = GetCanUseBreakThroughEquip(aEquip);
            // Running total of the exp given by the items picked so far.
            int nTotlaDevourExp = 0;
            for (int i = 0; i < tLeftCanUseEquip.Count; i++)
            {
                // Only food that has not been advanced itself (devour level 0) is picked
                // automatically.
                if (tLeftCanUseEquip[i] != null && tLeftCanUseEquip[i].nDevourLevel == 0)
                {
                    // The cap comes from the breakthrough entry at the target's current devour
                    // level, and 0 is returned when the level is past the table.
                    int maxExp = GetCurrBreakThroughLevelMaxExp(aEquip);
                    int currentExp = aEquip.nDevourExp;
                    // The target does not change inside the loop, so needExp is the same on every
                    // pass.
                    int needExp = maxExp - currentExp;
                    // For food at devour level 0, GetEquipBreakDevourExp gives the food's base
                    // devour value.
                    nTotlaDevourExp += GetEquipBreakDevourExp(tLeftCanUseEquip[i]);
                    // The last item is still added even if it overshoots the needed exp.
                    if (nTotlaDevourExp >= needExp)
                    {
                        aResultList.Add(tLeftCanUseEquip[i]);
                        // The loop ends as soon as the total is enough, so the rest of the pool is
                        // left alone.
                        break;
                    }
                    else
                    {
                        // Food that does not yet cover the need is kept and the loop moves on.
                        aResultList.Add(tLeftCanUseEquip[i]);
                    }

                }
            }
            // When exp is already full, needExp is 0, so the first eligible item is still added:
            // with max 100 and current 100, one item worth 30 gives 30 >= 0 and is returned alone.
            return aResultList;
        }

        /// <summary>
        /// 检查所有装备是否有红点
        /// </summary>
        public bool CheckRedPoint()
        {
            // Items are collected only so that the count can be checked at the end.
            List<CEquipItemInfo> tList = new List<CEquipItemInfo>();
            if (m_aMoudlePlay != null && m_aMoudlePlay.ItemLogic != null)
            {
                CItemBaseCell[] aAllEquip = m_aMoudlePlay.ItemLogic.GetAllEquip();
                CItemBaseInfo aEquipInfo = null;
                // An empty or missing equipment array means no hint.
                if (aAllEquip == null || aAllEquip.Length == 0)
                {
                    return false;
                }
                for (int i = 0; i < aAllEquip.Length; i++)
                {
                    if (aAllEquip[i] != null)
                    {
                        aEquipInfo = aAllEquip[i].Meta;
                        if (aEquipInfo != null)
                        {
                            CEquipItemInfo tInfo = aEquipInfo as CEquipItemInfo;
                            EquipBaseData tEquip = null;
                            // Uses the equip data attached to the model data instead of the table
                            // lookup by id that the other methods use.
                            tEquip = tInfo.aModelData.equip;
                            // Skips gear that has reached the last advancement level, which is
                            // when the devour level equals the number of material stages.
                            if (tInfo.bIsEquiped && tEquip.devour > 0 && tEquip != null && tEquip.break_material != null && tInfo.nDevourLevel != tEquip.break_material.Count)
                            {
                                // Cap for the current devour level, or 0 when the breakthrough
                                // table is empty or the level is past it.
                                int maxExp = GetCurrEquipBreakThroughExp(tInfo);

                                List<CEquipItemInfo> tLeftCanUseEquip = new List<CEquipItemInfo>();
                                tLeftCanUseEquip = GetCanUseBreakThroughEquip(tInfo);
                                // When exp is full the hint depends on materials; otherwise it
                                // depends on whether there is any food.
                                if (tInfo.nDevourExp == maxExp)
                                {
                                    // At full exp the item only counts when every material of the
                                    // current stage is owned in the needed amount.
                                    if (IsCurrBreakThroughMaterialEnough(tInfo))
                                    {
                                        // Only worn items reach this point, so the hint covers
                                        // gear in use and not spare gear in the bag.
                                        tList.Add(tInfo);
                                    }
                                }
                                else
                                {
                                    // Below full exp any available food is enough to show the
                                    // hint.
                                    if (tLeftCanUseEquip.Count > 0)
                                    {
                                        // Food is the pool of unworn, same-devour gear from
                                        // GetCanUseBreakThroughEquip.
                                        tList.Add(tInfo);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // True when at least one worn item could be advanced or fed right now.
            return tList.Count > 0;
        }

        /// <summary>
        /// 更具装备类型获取全部装备
        /// </summary>
        /// <param name="type">装备种类</param>
        /// <param name="isBreakThrough">是否是进阶tab</param>
        public List<CEquipItemInfo> GetAllEquipByTypeAndCanBreakthrough(int type, bool isBreakThrough = false)
        {
            // An empty list, not null, is returned when nothing matches or the module is missing.
            List<CEquipItemInfo> tEquipList = new List<CEquipItemInfo>();
            if (m_aMoudlePlay != null && m_aMoudlePlay.ItemLogic != null)
            {
                // Every equipment cell in the bag is read, worn or not.
                CItemBaseCell[] aAllEquip = m_aMoudlePlay.ItemLogic.GetAllEquip();
                CItemBaseInfo aEquipInfo = null;
                if (aAllEquip == null || aAllEquip.Length == 0)
                {
                    // An empty bag returns the empty list before the sort.
                    return tEquipList;
                }
                for (int i = 0; i < aAllEquip.Length; i++)
                {
                    if (aAllEquip[i] != null)
                    {
                        aEquipInfo = aAllEquip[i].Meta;
                        if (aEquipInfo != null)
                        {
                            CEquipItemInfo tInfo = aEquipInfo as CEquipItemInfo;
                            EquipBaseData tEquip = null;
                            // Each branch below uses this attached equip data for stage counts and
                            // the table lookup for the breakthrough check.
                            tEquip = tInfo.aModelData.equip;
                            // Every item seen here gets nIsCanBreakThrough set as a side effect,
                            // even if it is not returned.
                            if (tEquip.devour > 0)
                            {
                                // The tab matches on the item's equip part; type 0 is handled by
                                // the else branch as a tab for all parts.
                                if (tInfo.EquipPart == type)
                                {
                                    // On the advancement tab only items that can act right now are
                                    // returned.
                                    if (isBreakThrough)
                                    {
                                        if (tEquip != null && tEquip.break_material != null)
                                        {
                                            // At the last stage the item is flagged as unable to
                                            // advance and is not added to the list.
                                            if (tInfo.nDevourLevel == tEquip.break_material.Count)
                                            {
                                                tInfo.nIsCanBreakThrough = false;
                                            }
                                            else
                                            {
                                                // Current-level cap, compared below with the item's
                                                // exp.
                                                int maxExp = GetCurrEquipBreakThroughExp(tInfo);

                                                List<CEquipItemInfo> tLeftCanUseEquip = new List<CEquipItemInfo>();
                                                tLeftCanUseEquip = GetCanUseBreakThroughEquip(tInfo);
                                                // Full exp moves the test to materials, and anything
                                                // less moves it to food.
                                                if (tInfo.nDevourExp == maxExp)
                                                {
                                                    if (IsCurrBreakThroughMaterialEnough(tInfo))
                                                    {
                                                        // Full exp with enough materials is the only
                                                        // full-exp case that enters this tab.
                                                        tEquipList.Add(tInfo);
                                                        // The flag is written onto the shared item object,
                                                        // so other views that read it see this result.
                                                        tInfo.nIsCanBreakThrough = true;
                                                    }
                                                    else
                                                    {
                                                        // Not added; only the flag is cleared.
                                                        tInfo.nIsCanBreakThrough = false;
                                                    }
                                                }
                                                else
                                                {
                                                    // Not full, so it enters the tab only when there is
                                                    // some food for it.
                                                    if (tLeftCanUseEquip.Count > 0)
                                                    {
                                                        tEquipList.Add(tInfo);
                                                        // Flag written together with the add.
                                                        tInfo.nIsCanBreakThrough = true;
                                                    }
                                                    else
                                                    {
                                                        // No food, so the item stays off this tab with its
                                                        // flag cleared.
                                                        tInfo.nIsCanBreakThrough = false;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Items with no breakthrough exp table are left out of the
                                        // non-advancement tab.
                                        if (GetEquipInfoById(tInfo.aModelData.equip_id).breakthrough == null || GetEquipInfoById(tInfo.aModelData.equip_id).breakthrough.Length == 0)
                                        {
                                            // Skips the item entirely, so its flag keeps whatever
                                            // value it had before this call.
                                            continue;
                                        }

                                        // On the plain tab every item is added, maxed ones
                                        // included, and the flag only tells whether it can act.
                                        if (tInfo.nDevourLevel == tEquip.break_material.Count)
                                        {
                                            tEquipList.Add(tInfo);
                                            // Maxed items are listed but marked as unable to
                                            // advance.
                                            tInfo.nIsCanBreakThrough = false;
                                        }
                                        else
                                        {
                                            // Same cap lookup as on the advancement tab.
                                            int maxExp = GetCurrEquipBreakThroughExp(tInfo);

                                            List<CEquipItemInfo> tLeftCanUseEquip = new List<CEquipItemInfo>();
                                            tLeftCanUseEquip = GetCanUseBreakThroughEquip(tInfo);
                                            // Same full-exp test as above, but the result only
                                            // sets the flag.
                                            if (tInfo.nDevourExp == maxExp)
                                            {
                                                if (IsCurrBreakThroughMaterialEnough(tInfo))
                                                {
                                                    // Full exp with enough materials.
                                                    tInfo.nIsCanBreakThrough = true;
                                                }
                                                else
                                                {
                                                    // Full exp but short of materials.
                                                    tInfo.nIsCanBreakThrough = false;
                                                }
                                            }
                                            else
                                            {
                                                if (tLeftCanUseEquip.Count > 0)
                                                {
                                                    // Not full and food is available.
                                                    tInfo.nIsCanBreakThrough = true;
                                                }
                                                else
                                                {
                                                    // Not full and no food.
                                                    tInfo.nIsCanBreakThrough = false;
                                                }
                                            }
                                            // Added whatever the flag turned out to be.
                                            tEquipList.Add(tInfo);
                                        }
                                    }
                                }
                                else if (type == 0)
                                {
                                    // Same advancement-tab test as the typed branch, applied to
                                    // items of every part.
                                    if (isBreakThrough)
                                    {
                                        if (tEquip != null && tEquip.break_material != null)
                                        {
                                            // At the last stage: flag cleared and not added.
                                            if (tInfo.nDevourLevel == tEquip.break_material.Count)
                                            {
                                                tInfo.nIsCanBreakThrough = false;
                                            }
                                            else
                                            {
                                                int maxExp = GetCurrEquipBreakThroughExp(tInfo);

                                                List<CEquipItemInfo> tLeftCanUseEquip = new List<CEquipItemInfo>();
                                                tLeftCanUseEquip = GetCanUseBreakThroughEquip(tInfo);
                                                // Full-exp test for the all-parts tab.
                                                if (tInfo.nDevourExp == maxExp)
                                                {
                                                    if (IsCurrBreakThroughMaterialEnough(tInfo))
                                                    {
                                                        // Full exp with enough materials: listed and
                                                        // flagged.
                                                        tEquipList.Add(tInfo);
                                                        tInfo.nIsCanBreakThrough = true;
                                                    }
                                                    else
                                                    {
                                                        // Full exp without materials: left off.
                                                        tInfo.nIsCanBreakThrough = false;
                                                    }
                                                }
                                                else
                                                {
                                                    // Not full: listed only when there is food.
                                                    if (tLeftCanUseEquip.Count > 0)
                                                    {
                                                        tEquipList.Add(tInfo);
                                                        tInfo.nIsCanBreakThrough = true;
                                                    }
                                                    else
                                                    {
                                                        // Not full and no food: left off.
                                                        tInfo.nIsCanBreakThrough = false;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Items without a breakthrough table are skipped here too,
                                        // leaving their flag unchanged.
                                        if (GetEquipInfoById(tInfo.aModelData.equip_id).breakthrough == null || GetEquipInfoById(tInfo.aModelData.equip_id).breakthrough.Length == 0)
                                        {
                                            continue;
                                        }

                                        // In this branch the stage list is checked for null before
                                        // the last-stage test, and an item without it is not
                                        // added.
                                        if (tEquip != null && tEquip.break_material != null)
                                        {
                                            // Maxed items are listed with the flag cleared.
                                            if (tInfo.nDevourLevel == tEquip.break_material.Count)
                                            {
                                                tEquipList.Add(tInfo);
                                                tInfo.nIsCanBreakThrough = false;
                                            }
                                            else
                                            {
                                                // Cap for the current level, used in the full-exp
                                                // test just below.
                                                int maxExp = GetCurrEquipBreakThroughExp(tInfo);

                                                List<CEquipItemInfo> tLeftCanUseEquip = new List<CEquipItemInfo>();
                                                tLeftCanUseEquip = GetCanUseBreakThroughEquip(tInfo);
                                                if (tInfo.nDevourExp == maxExp)
                                                {
                                                    if (IsCurrBreakThroughMaterialEnough(tInfo))
                                                    {
                                                        // Full exp with enough materials.
                                                        tInfo.nIsCanBreakThrough = true;

                                                    }
                                                    else
                                                    {
                                                        // Full exp but short of materials.
                                                        tInfo.nIsCanBreakThrough = false;
                                                    }
                                                }
                                                else
                                                {
                                                    if (tLeftCanUseEquip.Count > 0)
                                                    {
                                                        // Not full with food available.
                                                        tInfo.nIsCanBreakThrough = true;

                                                    }
                                                    else
                                                    {
                                                        // Not full and no food.
                                                        tInfo.nIsCanBreakThrough = false;
                                                    }
                                                }
                                                // Added whatever the flag turned out to be.
                                                tEquipList.Add(tInfo);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The final order uses the same Comparer: worn gear first, then slot, weight,
                // quality and progress.
                tEquipList.Sort(Comparer.Instance);
            }
            // Example: on tab 3 with isBreakThrough true, an item at devour level 1 of 2 stages
            // with exp 80 of a cap of 80 and all materials owned is returned with its flag set to
            // true.
            return tEquipList;
        }

        /// <summary>
        /// 是否是最大上限了
        /// </summary>
        /// <param name="equipItem">当前装备</param>
        public bool IsBreakThroughMaxLevel(CEquipItemInfo equipItem)
        {
            // No item, so it is not at the last level.
            if (equipItem == null)
            {
                return false;
            }

            // A missing table entry gives null, which the check below treats as not maxed.
            EquipBaseData tEquipBaase = GetEquipInfoById(equipItem.aModelData.equip_id);
            if (equipItem == null)
            {
                return false;
            }

            // Gear without any material stage is never reported as maxed.
            if (tEquipBaase == null || tEquipBaase.break_material == null || tEquipBaase.break_material.Count <= 0)
            {
                return false;
            }
            // Example: with 3 material stages, devour level 3 gives true and level 2 gives false.
            return (equipItem.nDevourLevel == tEquipBaase.break_material.Count);
        }

        /// <summary>
        /// 是否可以进阶
        /// </summary>
        /// <returns>是否可进阶</returns>
        public bool IsCanBreakThrough(CEquipItemInfo equipItem)
        {
            if (equipItem == null)
            {
                return false;
            }

            EquipBaseData tEquipBase = GetEquipInfoById(equipItem.aModelData.equip_id);
            if (tEquipBase == null)
            {
                return false;
            }

            // Materials are not checked here; only the exp must equal the cap exactly, so with a
            // cap of 80, exp 80 gives true and exp 79 gives false.
            return (!IsBreakThroughMaxLevel(equipItem) && equipItem.nDevourExp == GetCurrBreakThroughLevelMaxExp(equipItem));
        }

        /// <summary>
        /// 获取当前进阶等级上限经验值
        /// </summary>
        /// <returns>当前进阶等级上限经验值</returns>
        public int GetCurrBreakThroughLevelMaxExp(CEquipItemInfo equipItem)
        {
            if (equipItem == null)
            {
                return 0;
            }

            EquipBaseData tEquipBase = GetEquipInfoById(equipItem.aModelData.equip_id);
            if (tEquipBase == null && tEquipBase.break_material.Count <= 0)
            {
                return 0;
            }
            // Scans for the index equal to the devour level, so the result is
            // breakthrough[nDevourLevel] when that index exists.
            for (int i = 0; i < tEquipBase.breakthrough.Length; i++)
            {
                if (equipItem.nDevourLevel == i)
                {
                    // The table stores the cap as text; int.Parse throws FormatException if the
                    // entry is not a number.
                    return int.Parse(tEquipBase.breakthrough[i]);
                }
            }
            // A devour level past the end of the breakthrough table gives 0.
            return 0;
        }

        /// <summary>
        /// 当前材料是否足够
        /// </summary>
        /// <returns>材料是否足够</returns>
        public bool IsCurrBreakThroughMaterialEnough(CEquipItemInfo equipItem)
        {
            if (equipItem == null)
            {
                return false;
            }

            EquipBaseData tEquipBase = GetEquipInfoById(equipItem.aModelData.equip_id);
            if (tEquipBase == null && tEquipBase.break_material.Count <= 0)
            {
                return false;
            }
            // Replaced below by the stage list for the current devour level, if one exists.
            List<IdAndIntValue> tMaterial = new List<IdAndIntValue>();
            for (int i = 0; i < tEquipBase.break_material.Count; i++)
            {
                // The stage is chosen by index, so material stage i belongs to devour level i.
                if (equipItem.nDevourLevel == i)
                {
                    tMaterial = tEquipBase.break_material[i];
                }
            }

            // No stage at this level, or an empty stage, means not enough.
            if (tMaterial == null || tMaterial.Count <= 0)
            {
                return false;
            }
            bool isEnough = false;
            // Every material of the stage must be covered; the loop stops at the first one that
            // falls short.
            for (int i = 0; i < tMaterial.Count; i++)
            {
                // Compares the item logic's count for this material id with the amount the stage
                // requires.
                if (m_aMoudlePlay.ItemLogic.GetItemCountIgnoreBind(tMaterial[i].nID, true) >= tMaterial[i].nValue)
                {
                    isEnough = true;
                }
                else
                {
                    isEnough = false;
                    break;
                }
            }
            // Example: a stage needing 5 of one material and 2 of another, with 5 and 1 owned,
            // gives false at the second entry.
            return isEnough;
        }

        /// <summary>
        /// 获取当前装备的进阶材料
        /// </summary>
        /// <param name="equipItem">装备</param>
        /// <returns>材料列表</returns>
        public List<IdAndIntValue> GetCurrBreakThroughMaterial(CEquipItemInfo equipItem)
        {
            if (equipItem == null)
            {
                return null;
            }

            EquipBaseData tEquipBase = GetEquipInfoById(equipItem.aModelData.equip_id);
            if (tEquipBase == null && tEquipBase.break_material.Count <= 0)
            {
                return null;
            }
            // Replaced by the table's own stage list when the level matches, so the caller
            // receives that list itself and edits to it change the table data.
            List<IdAndIntValue> tMaterial = new List<IdAndIntValue>();
            for (int i = 0; i < tEquipBase.break_material.Count; i++)
            {
                if (equipItem.nDevourLevel == i)
                {
                    tMaterial = tEquipBase.break_material[i];
                }
            }
            // A devour level with no stage gives a new empty list.
            return tMaterial;
        }

        /// <summary>
        /// 获取当前装备的属性
        /// </summary>
        /// <param name="aEquip">装备</param>
        /// <param name="nLevel">进阶等级</param>
        /// <returns>属性列表</returns>
        public List<PropertyRndData> GetEquipPropty(CEquipItemInfo aEquip, int nLevel)
        {
            // Flattens every property box of the chosen level into its property entries, box by
            // box and in table order.
            List<PropertyRndData> listData = new List<PropertyRndData>();
            List<PropertyBoxData> listBox = new List<PropertyBoxData>();
            // Boxes come from the basic slots for level 0 and from the break rows for higher
            // levels.
            listBox = GetProptyList(aEquip, nLevel);
            if (listBox != null && listBox.Count > 0)
            {
                for (int j = 0; j < listBox.Count; j++)
                {
                    if (listBox[j].arrPropRnds != null && listBox[j].arrPropRnds.Length > 0)
                    {
                        for (int i = 0; i < listBox[j].arrPropRnds.Length; i++)
                        {
                            PropertyRndData property = null;
                            // A missing property id leaves null, which is still added, so the
                            // result can hold null entries.
                            AData<PropertyRndData>.Dict.TryGetValue(listBox[j].arrPropRnds[i], out property);
                            listData.Add(property);
                        }
                    }
                }
            }
            // Empty when the level has no boxes.
            return listData;
        }

        /// <summary>
        /// 获取属性盒子
        /// </summary>
        public List<PropertyBoxData> GetProptyList(CEquipItemInfo aEquip, int aEquipBreakThroughLevel)
        {
            List<PropertyBoxData> tListBox = new List<PropertyBoxData>();
            // The table lookup can return null, which the level-0 path below reads without a
            // check.
            EquipBaseData tEquipBase = GetEquipInfoById(aEquip.aModelData.equip_id);
            // Level 0 uses up to three basic boxes, skipping any slot whose id is 0.
            if (aEquipBreakThroughLevel == 0)
            {
                if (tEquipBase.basic_prop_rndbox1 != 0)
                {
                    PropertyBoxData property = null;
                    AData<PropertyBoxData>.Dict.TryGetValue(tEquipBase.basic_prop_rndbox1, out property);
                    // A box id not found in the table adds null to the list.
                    tListBox.Add(property);

                }
                if (tEquipBase.basic_prop_rndbox2 != 0)
                {
                    PropertyBoxData property = null;
                    AData<PropertyBoxData>.Dict.TryGetValue(tEquipBase.basic_prop_rndbox2, out property);
                    tListBox.Add(property);
                }
                if (tEquipBase.basic_prop_rndbox3 != 0)
                {
                    PropertyBoxData property = null;
                    AData<PropertyBoxData>.Dict.TryGetValue(tEquipBase.basic_prop_rndbox3, out property);
                    tListBox.Add(property);
                }
                return tListBox;
            }
            // Levels above 0 read break_basic; with no rows the result is empty.
            if (tEquipBase == null || tEquipBase.break_basic == null || tEquipBase.break_basic.Length == 0)
            {
                return tListBox;
            }
            // Level n reads row n - 1, and any level past the table reads the last row: with 3
            // rows, level 2 gives row 1 and level 5 gives row 2.
            for (int i = 0; i < tEquipBase.break_basic.Length; i++)
            {
                // This test does not depend on i, so it is decided on the first pass.
                if (aEquipBreakThroughLevel >= tEquipBase.break_basic.Length)
                {
                    // A null last row ends the loop with an empty list.
                    if (tEquipBase.break_basic[tEquipBase.break_basic.Length - 1] == null)
                    {
                        break;
                    }
                    // Boxes of the last row, used for every level at or beyond the row count.
                    int[] tListLong = tEquipBase.break_basic[tEquipBase.break_basic.Length - 1];
                    for (int j = 0; j < tListLong.Length; j++)
                    {
                        PropertyBoxData property = null;
                        AData<PropertyBoxData>.Dict.TryGetValue(tListLong[j], out property);
                        tListBox.Add(property);
                    }
                    break;
                }
                // Matches the row for the level, because break levels start at 1 and rows start at
                // 0.
                if (aEquipBreakThroughLevel - 1 == i)
                {
                    if (tEquipBase.break_basic[i] == null)
                    {
                        // A null row moves the loop on, but no later index can match, so the list
                        // stays empty.
                        continue;
                    }
                    int[] tListLong = tEquipBase.break_basic[i];
                    for (int j = 0; j < tListLong.Length; j++)
                    {
                        PropertyBoxData property = null;
                        AData<PropertyBoxData>.Dict.TryGetValue(tListLong[j], out property);
                        tListBox.Add(property);
                    }
                    break;
                }
            }
            // Holds the boxes of at most one row.
            return tListBox;
        }

        /// <summary>
        /// 根据装备Id获取装备基础信息
        /// </summary>
        /// <param name="id">装备Id</param>
        /// <returns>基础信息</returns>
        public EquipBaseData GetEquipInfoById(int id)
        {
            EquipBaseData equip = null;
            // Central lookup used by every method in this class that reads equipment table data.
            if (AData<EquipBaseData>.Dict.TryGetValue(id, out equip))
            {
                return equip;
            }
            else
            {
                // A missing id is logged with the id and gives null to the caller.
                BLog.E(" GetEquipInfoById id + " + id);
                return equip;
            }
        }

        /// <summary>
        /// 当前装备的进阶所需要经验值
        /// </summary>
        public int GetCurrEquipBreakThroughExp(CEquipItemInfo aEquip)
        {
            // Gives 0 when there is no breakthrough table or the level is past it.
            int num = 0;
            EquipBaseData tEquipBase = GetEquipInfoById(aEquip.aModelData.equip_id);
            // Unlike GetCurrBreakThroughLevelMaxExp, an empty or missing breakthrough table is
            // checked for before the loop.
            if (tEquipBase.breakthrough == null || tEquipBase.breakthrough.Length == 0)
            {
                return num;
            }
            for (int i = 0; i < tEquipBase.breakthrough.Length; i++)
            {
                if (i == aEquip.nDevourLevel)
                {
                    // Parsed from the table's text entry, just like the cap in
                    // GetCurrBreakThroughLevelMaxExp.
                    num = int.Parse(tEquipBase.breakthrough[i]);
                    break;
                }
            }
            return num;
        }

        /// <summary>
        /// 当前装备的进阶提供的经验值
        /// </summary>
        public int GetEquipBreakDevourExp(CEquipItemInfo aEquip)
        {
            // Exp that this item gives when eaten, which depends on how far it has itself been
            // advanced.
            int num = 0;
            EquipBaseData tEquipBase = GetEquipInfoById(aEquip.aModelData.equip_id);
            // Without a breakthrough table the item gives its base devour value when positive, and
            // 0 otherwise.
            if (tEquipBase.breakthrough == null || tEquipBase.breakthrough.Length == 0)
            {
                if (tEquipBase.devour > 0)
                {
                    return tEquipBase.devour;
                }
            }
            if (tEquipBase.breakthrough != null && tEquipBase.breakthrough.Length != 0)
            {
                for (int i = 0; i < tEquipBase.breakthrough.Length; i++)
                {
                    // An item at level 0 gives its base devour value.
                    if (aEquip.nDevourLevel == 0)
                    {
                        num = tEquipBase.devour;
                        break;
                    }
                    // An item at level n gives break_devour[n - 1], so level 2 gives
                    // break_devour[1]; a level whose n - 1 is past the breakthrough table gives 0.
                    if (i == aEquip.nDevourLevel - 1)
                    {
                        num = int.Parse(tEquipBase.break_devour[i]);
                        break;
                    }
                }
            }
            // 0 when none of the cases above matched.
            return num;
        }

        /// <summary>
        /// 装备属性是否超过已装备穿戴装备属性(只根据战斗力大小比较)
        /// </summary>
        /// <param name="aEquipInfo">选择装备信息</param>
        /// <returns>超过true</returns>
        public bool ComparePowerWithEquiped(CEquipItemInfo aEquipInfo)
        {
            // Passed on to the item logic, which decides the comparison.
            return MoudlePlay.ItemLogic.ComparePowerWithEquiped(aEquipInfo);
        }

        /// <summary>
        /// 吃装备
        /// </summary>
        public void SendEatEqip(string equipID, List<string> materialEqipIDList)
        {
            // Sends the target's uid and the uids of the food to eat; no check is done here.
            MoudlePlay.LogicEquipBreakThrough.SendEatEqip(equipID, materialEqipIDList);
        }

        /// <summary>
        /// 发送装备进阶
        /// </summary>
        public void SendEqiupBreakThrough(CEquipItemInfo aEquip)
        {
            // Sends the advance request for the given item through the module's advancement logic.
            MoudlePlay.LogicEquipBreakThrough.SendEqiupBreakThrough(aEquip);
        }

        /// <summary>
        /// Order: worn before unworn, then lower subtype first, then higher weight, higher quality,
        /// higher devour level and higher exp first, with unbound before bound to break ties.
        /// </summary>
        public class Comparer : IComparer<CEquipItemInfo>
        {
            /// <summary>
            /// One shared instance with no state, used by both sorts in this class.
            /// </summary>
            public static Comparer Instance = new Comparer();

            /// <summary>
            /// Negative puts x first, positive puts y first.
            /// </summary>
            public int Compare(CEquipItemInfo x, CEquipItemInfo y)
            {
                // Null items or null data compare as equal, so where they end up in the sorted
                // list is not fixed.
                if (x == null || y == null)
                {
                    return 0;
                }
                // The same object compares equal to itself.
                if (ReferenceEquals(x, y))
                {
                    return 0;
                }
                ItemBaseData xdata = x.aModelData;
                ItemBaseData ydata = y.aModelData;
                if (xdata == null || ydata == null)
                {
                    return 0;
                }
                // When both items have the same worn state the fields below decide; otherwise the
                // worn one wins.
                if ((x.bIsEquiped && y.bIsEquiped) || (!x.bIsEquiped && !y.bIsEquiped))
                {
                    if (xdata.subtype != ydata.subtype)
                    {
                        // Lower subtype sorts first: subtype 2 against 5 gives -1, so x comes
                        // first.
                        return xdata.subtype - ydata.subtype > 0 ? 1 : -1;
                    }
                    else if (xdata.equip.weight != ydata.equip.weight)
                    {
                        // Higher weight sorts first: weight 5 against 3 gives -1, so x comes
                        // first.
                        return xdata.equip.weight - ydata.equip.weight > 0 ? -1 : 1;
                    }
                    else if (xdata.quality != ydata.quality)
                    {
                        // Higher quality first.
                        return xdata.quality - ydata.quality > 0 ? -1 : 1;
                    }
                    else if (x.nDevourLevel != y.nDevourLevel)
                    {
                        // The more advanced item comes first.
                        return x.nDevourLevel - y.nDevourLevel > 0 ? -1 : 1;
                    }
                    else if (x.nDevourExp != y.nDevourExp)
                    {
                        // Higher exp first when levels are equal.
                        return x.nDevourExp - y.nDevourExp > 0 ? -1 : 1;
                    }

                    else
                    {
                        // Two bound items with every field equal compare as equal.
                        if (x.bIsBind && y.bIsBind)
                        {
                            return 0;
                        }
                        else if (x.bIsBind)
                        {
                            // A bound x goes after an unbound y.
                            return 1;
                        }
                        else if (y.bIsBind)
                        {
                            // A bound y goes after an unbound x.
                            return -1;
                        }
                    }
                }
                else
                {
                    if (x.bIsEquiped)
                    {
                        // The worn item goes first whatever its other fields are.
                        return -1;
                    }
                    if (y.bIsEquiped)
                    {
                        return 1;
                    }
                }
                // Reached when every field matches and neither item is bound, so the two compare
                // as equal.
                return 0;
            }
        }
    }
}
