/*
 * Shows one entry of the item list: its icon and name come from the FaQiEquipData row for the
 * item's ID, and a red point lights when the item or one of its skills can be upgraded with items
 * already held. Setup stores the item info, looks up its table row and then recomputes the red
 * point. The red-point checks fetch the live item again by ID from the main logic, so Init must
 * have stored the logic and Setup must have stored the item info before they run. A click passes
 * the item's ID and list index to the main logic's selection, and Release clears the cached data
 * so the cell can be reused.
 */
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Data;
using UnityEngine;
using LiteExtra;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiFaQiItemPanel : NGUIPanelBase
    {
        #region Member
        //item状态的panel
        private GameObject m_objItemStaus;

        //法器Icon
        [SerializeField] [Header("法器Icon")] private UISprite m_SprItemIcon;

        //法器名字
        [SerializeField] [Header("法器名字")] private UILabel m_labItemName;

        // 法器未激活锁挂点
        [SerializeField] [Header("法器未激活锁挂点")] private GameObject m_objItemLock;

        //法器红点
        [SerializeField] [Header("法器红点")] private GameObject m_ItemRedPoint;

        //点击挂点
        [SerializeField] [Header("点击挂点")] private GameObject m_objClick;
        
        //控制界面显示的index
        [SerializeField] [Header("uiToggle")] private UIToggle m_Toggle;

        //逻辑面板
        private UiFaQiMainLogic m_iLogic;

        //当前法器的信息数据
        private FaQiItemInfo itemInfo;
        //当前法器的基础数据
        private FaQiEquipData data;
        //法器等级表
        private FaQiEquipUpgradeData UpdateData;

        //对应法器索引
        private int m_nIndex = -1;


        #endregion

        #region Property

        /// <summary>
        /// Holds -1 until Setup receives non-null info, and goes back to -1 on Release.
        /// </summary>
        public int Index
        {
            get { return m_nIndex; }
        }

        /// <summary>
        /// Returns 0 when no item info is held, for example before Setup or after Release.
        /// </summary>
        public int FaQiItemId
        {
            get
            {
                if (itemInfo != null)
                {
                    return itemInfo.m_faqiID;
                }

                return 0;
            }
        }

        #endregion

        #region Function

        /// <summary>
        /// The cast is direct, so a logic object of another type throws here instead of leaving the
        /// field null.
        /// </summary>
        public override void Init()
        {
            m_iLogic = (UiFaQiMainLogic)UiLogic;
            //点击这个挂点跳转到左侧列表相应的选中
            ToolsForUI.AddClickEvent(m_objClick, OnClickItem);
            base.Init();
        }

        /// <summary>
        /// The index is reset after base.Release, so a recycled cell reports -1 until the next
        /// Setup.
        /// </summary>
        public override void Release()
        {
            UpdateData = null;
            data = null;
            itemInfo = null;
            base.Release();
            m_nIndex = -1;
        }

        /// <summary>
        /// Passes both the ID and this cell's index, so the main logic can select the item and the
        /// list can tell which cell to center.
        /// </summary>
        private void OnClickItem(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.SetSelectCurFaQi(itemInfo.m_faqiID, Index);
            }
        }

        /// <summary>
        /// Null info stores null and returns before the index changes, so the old index stays. A
        /// missing table row returns before the icon, name and red point are refreshed, so they
        /// keep whatever the previous item set.
        /// </summary>
        public void Setup(FaQiItemInfo info, int nIndex)
        {
            itemInfo = info;
            if (itemInfo == null)
            {
                return;
            }

            m_nIndex = nIndex;
            // Cleared first so that a failed lookup leaves data null and stops the setup.
            data = null;
            //从静态数据表中提取数据
            AData<FaQiEquipData>.Dict.TryGetValue(info.m_faqiID, out data);
            if (data == null)
            {
                return;
            }


            // Every item that has a table row gets its lock hidden here.
            if (m_objItemLock != null)
            {
                //未激活
                CTools.SetActive(m_objItemLock, false);
            }

            //设置左侧icon
            if (m_SprItemIcon != null)
            {
                SetIcon(m_SprItemIcon, data.fq_icon);
            }

            if (m_labItemName != null)
            {
                m_labItemName.text = CTools.GetTextByStrID(data.fq_name);
            }

            // Runs last because CheckFaQiUpdate returns false while data is still null.
            ReSetRedPoint();
        }

        //法器升级的红点
        public bool CheckFaQiUpdate()
        {
            // Returns true only when the upgrade row exists, lists at least one requirement, and
            // every required item count (bound items ignored) reaches its value. For example,
            // needs of (A,5) and (B,2) with 5 A and 1 B held give false, and an empty requirement
            // list also gives false.
            UpdateData = null;
            // The live item's m_faqiLevel is the key into the upgrade table, and the value from
            // GetFaQiItemByID is used without a null check.
            AData<FaQiEquipUpgradeData>.Dict.TryGetValue(m_iLogic.LogicFaQi.FaQimainInfo.GetFaQiItemByID(itemInfo.m_faqiID).m_faqiLevel, out UpdateData);
            if (data != null && UpdateData != null)
            {
                bool flag = true;
                List<IdAndIntValue> reqIdCount = UpdateData.lt_UpNeed;
                if (reqIdCount != null && reqIdCount.Count > 0)
                {
                    // A shortfall does not break the loop; it only sets the flag to false, and
                    // nothing sets it back to true.
                    for (int i = 0; i < reqIdCount.Count; i++)
                    {
                        int nCount = m_iLogic.LogicFaQi.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(reqIdCount[i].nID);
                        if (nCount < reqIdCount[i].nValue)
                        {
                            //所需东西不足
                            flag = false;
                        }
                        else
                        {
                            //所需东西足够
                        }
                    }
                }
                else
                {
                    //没有东西可以升级
                    flag = false;
                }
                reqIdCount = null;
                // Cleared so that the field does not keep the row between calls.
                UpdateData = null;
                return flag;
            }
            UpdateData = null;
            return false;
        }

        //法器技能强化的红点
        public bool CheckFaQiSkillUpdate()
        {
            //该法器装备的所有技能
            var dicSkill = m_iLogic.LogicFaQi.FaQimainInfo.GetFaQiItemByID(itemInfo.m_faqiID).m_faqiSkills;
            // Each entry's value indexes lt_skillNeeds and is passed to SkillUpdateData. Skills
            // with no table row, or whose value is not below the array length, are skipped.
            foreach (var itemSkill in dicSkill)
            {
                FaQiSkillData Skill;
                AData<FaQiSkillData>.Dict.TryGetValue(itemSkill.Key, out Skill);
                if (Skill != null && Skill.lt_skillNeeds.Length > itemSkill.Value)
                {
                    bool flag = true;
                    UpdateData = null;
                    AData<FaQiEquipUpgradeData>.Dict.TryGetValue(m_iLogic.LogicFaQi.FaQimainInfo.GetFaQiItemByID(itemInfo.m_faqiID).m_faqiLevel,out UpdateData);
                    // The gate compares the upgrade row's level minus one with the skill's need.
                    // With level 5 (giving 4), a need of 6 skips the skill and a need of 4 lets it
                    // through. With no upgrade row the gate does not apply.
                    if (UpdateData != null && UpdateData.level-1 < Skill.lt_skillNeeds[itemSkill.Value])
                    {
                        continue;
                    }
                    // Unlike CheckFaQiUpdate, an empty requirement list keeps the flag true, so
                    // that skill counts as upgradable.
                    List<IdAndIntValue> reqIdCount = Skill.SkillUpdateData(itemSkill.Value);
                    for (int i = 0; i < reqIdCount.Count; i++)
                    {
                        int nCount = m_iLogic.LogicFaQi.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(reqIdCount[i].nID);
                        if (nCount < reqIdCount[i].nValue)
                        {
                            //所需东西不足
                            flag = false;
                            // This only skips the empty else branch; the remaining requirements
                            // are still checked.
                            continue;
                        }
                        else
                        {
                            //所需东西足够
                        }
                    }
                    reqIdCount = null;
                    // Returns true for the first eligible skill that has all its items; otherwise
                    // the next skill is checked.
                    if (flag)
                    {
                        dicSkill = null;
                        return flag;
                    }

                }
            }
            dicSkill = null;
            return false;
        }

        //是否需要升级
        public void ReSetRedPoint()
        {
            // The || short-circuits, so the skill scan runs only when the item-level check fails.
            bool flag = (CheckFaQiUpdate() || CheckFaQiSkillUpdate());
            CTools.SetActive(m_ItemRedPoint, flag);
        }

        public void SetSelectState(bool state)
        {
        }
        #endregion
    }
}
