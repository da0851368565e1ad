/*
 * Supplies the data for the month-card advancement window. The current level id comes from
 * NewMouthCardMianInfo, and every lookup uses the NewMouthCardUpgradeData table keyed by level id.
 * HandRefreshUpgrade compares the current level's properties with the level below and raises
 * EventRefreshUpgrate, and GetUpdateAddValueByID reads the stored differences. CheckEnough
 * compares the current row's needs with item counts, and GetPowerValue fills DicAllProperty and
 * turns it into a power figure. gradeData, Itemdata and PowerValue are scratch fields reset at the
 * start of each method that uses them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using message;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 新月卡进阶界面
    /// </summary>
    public class UiNewMouthCardUpradeLogic : UiFrameViewLogic
    {
        private CMoudlePlay m_iMoudlePlay;
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MonthlyCardWindow/ui_MonthlyCard_StrengthenWindow.prefab";//月卡进阶
        public const string const_strCommonItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MonthlyCardWindow/MonthlyCard_Strengthen_ItemModel.prefab";//月卡进阶物品item
        public const string const_strStarItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MonthlyCardWindow/MonthlyCard_Strengthen_StarModel.prefab";//月卡进阶星星item
        public const string const_strUpgradePropPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MonthlyCardWindow/MonthlyCard_Strengthen_List.prefab";//月卡进阶属性item

        /// <summary>
        /// 重设进阶界面回调
        /// </summary>
        public Action<bool> EventRefreshUpgrate;

        /// <summary>
        /// 月卡模块逻辑
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        /// <summary>
        /// 用来存储 当下进阶 比 上一个进阶  增加的属性
        /// </summary>
        private Dictionary<int, int> dic_UpdateProps = new Dictionary<int, int>();

        /// <summary>
        /// 界面参数
        /// </summary>
        public Dictionary<int, float> DicAllProperty = new Dictionary<int, float>();

        public UiNewMouthCardUpradeLogic(CMoudlePlay _iMoudle)
            : base()
        {
            m_iMoudlePlay = _iMoudle;
        }

        /// <summary>
        /// 当前进阶等级
        /// </summary>
        public int CurLevelID
        {
            get
            {
                // Read live from NewMouthCardMianInfo on every access, so every method below works
                // on the current level.
                return MoudlePlay.LogicNewMouthCard.NewMouthCardMianInfo.MouthCardDevelopLevelID;
            }
        }

        /// <summary>
        /// 当前战力
        /// </summary>
        public float CurPowerValue
        {
            get
            {
                // Nothing is cached here: each read runs GetPowerValue, which also clears and
                // refills DicAllProperty.
                return GetPowerValue();
            }
        }

        /// <summary>
        /// 加载界面
        /// </summary>
        public override void Open()
        {
            // Unlike the other month-card windows, this Open does not close a showing window
            // first; it registers the window and its three item prefabs and then calls base.Open.
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strCommonItemPath, TUiResourceType.EPanel);
            AddNeedResources(const_strStarItemPath, TUiResourceType.EPanel);
            AddNeedResources(const_strUpgradePropPath, TUiResourceType.EPanel);
            base.Open();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
            // Drops the property differences and the scratch row, so the next open starts without
            // data from this one.
            dic_UpdateProps.Clear();
            gradeData = null;
            base.Close();
        }



        /// <summary>
        /// Scratch row shared by HandRefreshUpgrade, CheckEnough and GetCurProp. Each of them
        /// resets it before its own lookup, so its value between calls is not meaningful.
        /// </summary>
        private NewMouthCardUpgradeData gradeData = null;

        /// <summary>
        /// 刷新属性
        /// </summary>
        public void HandRefreshUpgrade()
        {
            // Precondition: the table has a row for CurLevelID, because that row's lt_Porps is
            // read directly below.
            gradeData = null;
            //获得当前进阶数据
            LiteExtra.AData<NewMouthCardUpgradeData>.Dict.TryGetValue(CurLevelID, out gradeData);
            List<IdAndIntValue> curList = gradeData.lt_Porps;

            //获取上一层进阶数据
            gradeData = null;
            // For the lowest level there is no row at CurLevelID - 1, so gradeData stays null, the
            // loop body never runs and lastList stays empty.
            LiteExtra.AData<NewMouthCardUpgradeData>.Dict.TryGetValue(CurLevelID - 1, out gradeData);
            Dictionary<int, int> lastList = new Dictionary<int, int>();

            for (int i = 0; gradeData != null && i < gradeData.lt_Porps.Count; i++)
            {
                // Add throws if a level lists the same property id twice, so property ids within
                // one row must be unique.
                lastList.Add(gradeData.lt_Porps[i].nID, gradeData.lt_Porps[i].nValue);
            }

            dic_UpdateProps.Clear();
            //数据安全检测，检测比较
            if (curList != null && lastList != null && curList.Count > 0 && lastList.Count > 0)
            {
                // Differences are stored only when both levels have entries. With an empty
                // previous level the dictionary stays empty, and every GetUpdateAddValueByID call
                // returns 0.
                foreach (var item in curList)
                {
                    if (lastList.ContainsKey(item.nID))
                    {
                        int mAttriKey = item.nID;
                        // For example, current {1: 120, 2: 40} against previous {1: 100} gives {1:
                        // 20, 2: 40}; ids that are new at this level keep their full value.
                        int mAttriValue = item.nValue - lastList[item.nID];

                        dic_UpdateProps.Add(mAttriKey, mAttriValue);
                    }
                    else
                    {
                        dic_UpdateProps.Add(item.nID, item.nValue);
                    }

                }
            }



            // Raised with true after every refresh, whether or not any differences were stored.
            if (EventRefreshUpgrate != null)
            {
                EventRefreshUpgrate(true);
            }
        }

        /// <summary>
        /// 获取通过id获取变化的加成值
        /// </summary>
        /// <param name="id"></param>
        public int GetUpdateAddValueByID(int id)
        {
            // Ids missing from the stored differences read as 0, and so does every id before the
            // first HandRefreshUpgrade.
            if (dic_UpdateProps.ContainsKey(id))
            {
                return dic_UpdateProps[id];
            }
            else
            {
                return 0;
            }
        }


        /// <summary>
        /// 是否有下一个进阶
        /// </summary>
        /// <returns></returns>
        public bool IsFullLevel()
        {
            // Only the id exactly one higher is checked. For example, level 10 with no row 11
            // returns true, and a gap in the level ids also reads as full.
            int nextLevelID = CurLevelID + 1;
            if (LiteExtra.AData<NewMouthCardUpgradeData>.Dict.ContainsKey(nextLevelID))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检测足够数量
        /// </summary>
        /// <returns></returns>
        public bool CheckEnough()
        {
            gradeData = null;
            // A missing row for the current level returns false; a row with an empty needs list
            // returns true.
            if (LiteExtra.AData<NewMouthCardUpgradeData>.Dict.TryGetValue(CurLevelID, out gradeData))
            {
                for (int i = 0; i < (gradeData.lt_Needs).Count; i++)
                {
                    // Item counts come from GetItemCountIgnoreBind. For example, needing 3 while
                    // holding 2 returns false at once, without checking the remaining needs.
                    if (MoudlePlay.ItemLogic.GetItemCountIgnoreBind(gradeData.lt_Needs[i].nID) < gradeData.lt_Needs[i].nValue)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取当前的 属性值
        /// </summary>
        public List<IdAndIntValue> GetCurProp()
        {
            gradeData = null;
            LiteExtra.AData<NewMouthCardUpgradeData>.Dict.TryGetValue(CurLevelID, out gradeData);
            if (gradeData != null)
            {
                // Returns the table row's own list, so changes made by a caller alter the table
                // data; a missing row gives a new empty list.
                return gradeData.lt_Porps;
            }
            return new List<IdAndIntValue>();
        }

        /// <summary>
        /// Scratch fields for GetPowerValue, reset at the start of each call.
        /// </summary>
        private NewMouthCardUpgradeData Itemdata = null;
        private float PowerValue = 0;
        /// <summary>
        /// 获取战力
        /// </summary>
        /// <returns></returns>
        public float GetPowerValue()
        {
            Itemdata = null;
            PowerValue = 0;
            // Cleared first so DicAllProperty holds only the current level's properties. It stays
            // empty when the level has no row, and the method then returns 0.
            DicAllProperty.Clear();
            if (LiteExtra.AData<NewMouthCardUpgradeData>.Dict.TryGetValue(CurLevelID, out Itemdata))
            {
                for (int i = 0; i < Itemdata.lt_Porps.Count; i++)
                {
                    // Add throws on a repeated property id, as in HandRefreshUpgrade.
                    DicAllProperty.Add(Itemdata.lt_Porps[i].nID, Itemdata.lt_Porps[i].nValue);
                }
                //开始计算战力
                PowerValue = (int)CTools.GetGsValueByProperty(DicAllProperty, this.MoudlePlay.RoleInfo.CareerType);
                // The value from GetGsValueByProperty, computed with the role's career type, was
                // cut to a whole number above (1234.8 becomes 1234), although the method returns
                // float.
                return PowerValue;
            }
            return 0;
        }



        /// <summary>
        /// 发送进阶消息
        /// </summary>
        public void SendUpdateMsg()
        {
            // Only sends the advance request; nothing here updates the level or calls
            // HandRefreshUpgrade.
            MoudlePlay.LogicNewMouthCard.SendCUpgradeMonthCardMsg2694();
        }

    }

}
