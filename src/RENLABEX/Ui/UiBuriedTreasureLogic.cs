/*
 * Keeps the treasure-seeking device screen's data in step with the shared device list held by
 * MoudlePlay.BuriedTreasure. Each fetch of that list recomputes every device's red-point flag from
 * its state and the player's items, then sorts the list by type id. Property lists are built by
 * merging base and per-level values by id through CBuriedTreasureProp, and skill lists follow the
 * level in steps of ten. Activate, recast and feed requests are forwarded to the BuriedTreasure
 * module for the device in CurrDefautlSelectBuriedTreasureInfo, which callers must set before
 * using the click handlers or the skill and property methods. Feeding goes through the relic
 * choose window, which calls back into OnClickDevoreTreasure.
 */
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Data;
using RENLABEX.Game;


namespace RENLABEX.Ui
{
    /// <summary>
    /// One property id with its summed value.
    /// </summary>
    public class CBuriedTreasurePropInfo
    {
        public int nPropId;
        /// <summary>
        /// Running total for this id; AddBuriedTreasureInfo adds to it in place instead of creating
        /// a second entry.
        /// </summary>
        public int nPropValue;
        public CBuriedTreasurePropInfo(int propId, int propValue)
        {
            nPropId = propId;
            nPropValue = propValue;
        }
    }
    /// <summary>
    /// Collects property values so that each id appears once, in the order its id was first added.
    /// </summary>
    public class CBuriedTreasureProp
    {
        /// <summary>
        /// GetAllProps and CurrBuriedTreasureProp return this list itself, so callers get the
        /// accumulator's own entries.
        /// </summary>
        public List<CBuriedTreasurePropInfo> m_ltBuriedTreasurePropInfo = new List<CBuriedTreasurePropInfo>();
        /// <summary>
        /// 合并属性
        /// </summary>
        /// <param name="nPropid"></param>
        /// <param name="nPropValue"></param>
        public void AddBuriedTreasureInfo(int nPropid, int nPropValue)
        {
            // Merging example: adding (5, 10) and then (5, 3) leaves a single entry (5, 13), while
            // a new id such as (7, 2) is appended as its own entry.
            if (IsExist(nPropid) == false)
            {
                CBuriedTreasurePropInfo info = new CBuriedTreasurePropInfo(nPropid, nPropValue);
                m_ltBuriedTreasurePropInfo.Add(info);
            }
            else//已经存在
            {
                // Entries added only through this method never share an id, so this loop updates
                // the one matching entry.
                for (int i = 0; i < m_ltBuriedTreasurePropInfo.Count; i++)
                {
                    if (m_ltBuriedTreasurePropInfo[i].nPropId == nPropid)
                    {
                        m_ltBuriedTreasurePropInfo[i].nPropValue += nPropValue;
                    }
                }
            }
        }

        /// <summary>
        /// Linear search by id that stops at the first match.
        /// </summary>
        private bool IsExist(int nPropId)
        {
            for (int i = 0; i < m_ltBuriedTreasurePropInfo.Count; i++)
            {
                if (m_ltBuriedTreasurePropInfo[i].nPropId == nPropId)
                {
                    return true;
                }
            }
            return false;
        }
    }
    /// <summary>
    /// Main screen for the treasure-seeking device: red points, property and skill totals, and the
    /// requests for activate, recast and feed.
    /// </summary>
    public class UiBuriedTreasureLogic : UiFrameViewLogic
    {
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CollectTreasureWindow/ui_Antique_CollectTreasureWindow_New.prefab";
        public const string strRightBuriedTreasureItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CollectTreasureWindow/CollectTreasureWindow_AntiqueModel.prefab";
        public const string strCommonItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab";
        public const string strPorpItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CollectTreasureWindow/CollectTreasureWindow_AntiquePropModel.prefab";
        public const string strDeblockingConditionPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CollectTreasureWindow/CollectTreasureWindow_LockModel.prefab";
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }
        public UiBuriedTreasureLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        #region 数据区域
        //需要重新打开寻宝系统定位到哪个类型
        private BuriedTreasureInfo CurrDefaultBuriedTreasureData;
        /// <summary>
        /// The device that recast, activate, feed and the skill and property methods act on;
        /// nothing in this class sets it, so the caller has to.
        /// </summary>
        public BuriedTreasureInfo CurrDefautlSelectBuriedTreasureInfo
        {
            get
            {
                return CurrDefaultBuriedTreasureData;
            }
            set
            {
                CurrDefaultBuriedTreasureData = value;
            }
        }
        public override void Open()
        {
            // Reopening while visible goes through Close first, before the resources are queued
            // again.
            if (IsShowing)
            {
                Close();
            }
            // The window prefab is queued as a UI resource and the four item models as panel
            // templates that the view can instantiate.
            AddNeedResources(strPath, TUiResourceType.EUi, false);
            AddNeedResources(strRightBuriedTreasureItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(strCommonItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(strPorpItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(strDeblockingConditionPath, TUiResourceType.EPanel, false);
            base.Open();
        }
        /// <summary>
        /// Only the base close runs, so the selected device is kept and is still set when the
        /// screen is reopened.
        /// </summary>
        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// 检测寻宝系统是否有红点
        /// </summary>
        /// <returns></returns>
        public bool CheckBuriedTreasureRedPoint()
        {
            // Fetching the list also refreshes every red-point flag, so this check uses the item
            // counts at the time of the call.
            List<BuriedTreasureInfo> BuriedTreasureInfoist = GetAllBuriedTreasureInfoList();
            if (BuriedTreasureInfoist == null || BuriedTreasureInfoist.Count == 0)
                return false;
            for (int i = 0; i < BuriedTreasureInfoist.Count; i++)
            {
                // Null entries are skipped, and the first flagged device is enough to return true.
                if (BuriedTreasureInfoist[i] == null)
                    continue;
                if (BuriedTreasureInfoist[i].RedPointShow)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// 获取所有寻宝信息
        /// </summary>
        /// <returns></returns>
        public List<BuriedTreasureInfo> GetAllBuriedTreasureInfoList()
        {
            // The red-point flag is recomputed on every call and written back onto the shared
            // data; the shared list is also sorted in place by type id.
            if (MoudlePlay.BuriedTreasure.LtBuriedTreasureDatas != null)
            {
                int nLength = MoudlePlay.BuriedTreasure.LtBuriedTreasureDatas.Count();
                for (int i = 0; i < nLength; i++)
                {
                    if (MoudlePlay.BuriedTreasure.LtBuriedTreasureDatas[i] == null)
                        continue;
                    // What the red point means depends on the state: CanActive asks whether the
                    // activation cost is affordable, Smelt whether any relic can be fed, Recast
                    // whether the next upgrade is affordable, and MaxLevel turns it off.
                    E_BuriedTreasureState buriedTreasureState = MoudlePlay.BuriedTreasure.LtBuriedTreasureDatas[i].BuriedTreasureState;
                    switch (buriedTreasureState)
                    {
                        case E_BuriedTreasureState.CanActive:
                            // A device with no type config is skipped and keeps its previous
                            // red-point flag.
                            if (MoudlePlay.BuriedTreasure.LtBuriedTreasureDatas[i].CollectionType == null)
                                continue;
                            MoudlePlay.BuriedTreasure.LtBuriedTreasureDatas[i].RedPointShow = MoudlePlay.BuriedTreasure.IsItemEnough(MoudlePlay.BuriedTreasure.LtBuriedTreasureDatas[i].CollectionType.activation);
                            break;
                        case E_BuriedTreasureState.Smelt:
                            MoudlePlay.BuriedTreasure.LtBuriedTreasureDatas[i].RedPointShow = MoudlePlay.BuriedTreasure.IsHaveRealAntique();
                            break;
                        case E_BuriedTreasureState.Recast:
                            // A device with no level data is skipped in the Recast state and keeps
                            // its earlier flag.
                            if (MoudlePlay.BuriedTreasure.LtBuriedTreasureDatas[i].GetCollectionLevelDatas == null)
                                continue;
                            List<ItemNeed> itemNeeds = new List<ItemNeed>();
                            // The red point for upgrading looks at the cost of the next level,
                            // CurrLevel + 1.
                            itemNeeds = MoudlePlay.BuriedTreasure.LtBuriedTreasureDatas[i].GetCollectionLevelDatas.GetUpgradeOrAdvanceConsume(MoudlePlay.BuriedTreasure.LtBuriedTreasureDatas[i].CurrLevel + 1);
                            MoudlePlay.BuriedTreasure.LtBuriedTreasureDatas[i].RedPointShow =  MoudlePlay.BuriedTreasure.IsItemEnough(itemNeeds);
                            break;
                        case E_BuriedTreasureState.MaxLevel:
                            MoudlePlay.BuriedTreasure.LtBuriedTreasureDatas[i].RedPointShow = false;
                            break;
                    }
                }
                // Sorts ascending by type id, so devices with ids 3, 1, 2 are returned as 1, 2, 3.
                MoudlePlay.BuriedTreasure.LtBuriedTreasureDatas.Sort(delegate (BuriedTreasureInfo left, BuriedTreasureInfo right)
                {
                    if (left.BuriedTreasureTypeID > right.BuriedTreasureTypeID)
                        return 1;
                    else if (left.BuriedTreasureTypeID == right.BuriedTreasureTypeID)
                        return 0;
                    else
                        return -1;
                });
                // The module's own list is returned, so callers share its order and flags with
                // every other user of that list.
                return MoudlePlay.BuriedTreasure.LtBuriedTreasureDatas;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region 加载数据区域



        /// <summary>
        /// 根据寻宝品阶当前属性
        /// </summary>
        /// <param name="info"></param>
        public List<CBuriedTreasurePropInfo> GetAllProps(BuriedTreasureInfo info)
        {
            if (info != null)
            {
                // A new accumulator is created on each call, so repeated calls do not add values
                // onto earlier results.
                CBuriedTreasureProp proplist = new CBuriedTreasureProp();
                // Level 0 means the device is not active yet, so only the base properties from
                // zero_prop are shown.
                if (info.CurrLevel == 0)//说明当前寻宝设备没有激活，所以没有寻宝等级。
                {
                    if (info.CollectionType != null && info.CollectionType.zero_prop != null)
                    {
                        for (int i = 0; i < info.CollectionType.zero_prop.Count; i++)
                        {
                            proplist.AddBuriedTreasureInfo(info.CollectionType.zero_prop[i].nID, info.CollectionType.zero_prop[i].nValue);
                        }
                    }
                }
                else
                {
                    // The base properties are added in both branches, and matching ids are merged;
                    // for example, zero_prop attack 10 plus 5 at level 1 and 5 at level 2 gives
                    // attack 20.
                    if (info.CollectionType != null && info.CollectionType.zero_prop != null)
                    {
                        for (int i = 0; i < info.CollectionType.zero_prop.Count; i++)
                        {
                            proplist.AddBuriedTreasureInfo(info.CollectionType.zero_prop[i].nID, info.CollectionType.zero_prop[i].nValue);
                        }
                    }
                    // Active devices add the per-level properties for levels 1 through CurrLevel
                    // on top of the base, so level 3 adds levels 1, 2 and 3.
                    for (int i = 0; i < info.CurrLevel; i++)
                    {
                        // Levels are passed starting from 1, a level with no property list adds
                        // nothing, and level data must be present whenever CurrLevel is above
                        // zero.
                        List<IdAndIntValue> list = info.GetCollectionLevelDatas.GetProperties(i + 1);
                        if (list != null)
                        {
                            for (int j = 0; j < list.Count; j++)
                            {
                                proplist.AddBuriedTreasureInfo(list[j].nID, list[j].nValue);
                            }
                        }
                    }
                }
                return proplist.m_ltBuriedTreasurePropInfo;
            }
            // A null device gives null rather than an empty list.
            return null;
        }

        #endregion

        #region 逻辑区域



        public void OnClickItem(ItemBaseData data)
        {
            // Opens the item tip for the clicked item data with no extra argument.
            m_iMoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(data, null);
        }



        /// <summary>
        /// 得到所有的文物列表 供文物兑换用
        /// </summary>
        /// <returns></returns>
        public List<CAntiqueCollectionStageInfo> GetAllAntiqueList()
        {
            if (MoudlePlay != null)
            {
                // Stages are listed theme by theme in stage order, and null stages are left out;
                // with no theme list the result is empty, and it is null only when MoudlePlay is
                // null.
                List<CAntiqueCollectionStageInfo> list = new List<CAntiqueCollectionStageInfo>();
                if (MoudlePlay.LogicAntique.ltCAntiqueCollectionThemeList != null)
                {
                    for (int i = 0; i < MoudlePlay.LogicAntique.ltCAntiqueCollectionThemeList.Count; i++)
                    {
                        if (MoudlePlay.LogicAntique.ltCAntiqueCollectionThemeList[i].ltAntiqueCollectStageInfo != null)
                        {
                            for (int j = 0; j < MoudlePlay.LogicAntique.ltCAntiqueCollectionThemeList[i].ltAntiqueCollectStageInfo.Count; j++)
                            {
                                if (MoudlePlay.LogicAntique.ltCAntiqueCollectionThemeList[i].ltAntiqueCollectStageInfo[j] != null)
                                {
                                    list.Add(MoudlePlay.LogicAntique.ltCAntiqueCollectionThemeList[i].ltAntiqueCollectStageInfo[j]);
                                }
                            }
                        }
                    }
                }
                return list;
            }
            return null;
        }



        /// <summary>
        /// 当前寻宝设备增加的属性
        /// </summary>
        /// <returns></returns>
        public List<CBuriedTreasurePropInfo> CurrBuriedTreasureProp()
        {
            // With no selected device there is nothing to list, so null is returned.
            if (CurrDefaultBuriedTreasureData == null)
            {
                return null;
            }
            // Skills unlock every 10 levels: level 25 gives 2, so the first two skills are
            // counted.
            int nLevel = CurrDefaultBuriedTreasureData.CurrLevel / 10;
            CBuriedTreasureProp proplist = new CBuriedTreasureProp();
            if (nLevel == 0)//没有解锁技能
            {
                // Below level 10 the first skill is still listed, which needs collecting_skill to
                // hold at least one entry.
                proplist.AddBuriedTreasureInfo(CurrDefaultBuriedTreasureData.GetCollectionLevelDatas.collecting_skill[0].nID, CurrDefaultBuriedTreasureData.GetCollectionLevelDatas.collecting_skill[0].nValue);
            }
            else
            {
                // Takes the first nLevel skills; with 5 skills and level 25 the first two are
                // listed, and once nLevel exceeds the skill count every skill is listed.
                for (int i = 0; i < CurrDefaultBuriedTreasureData.GetCollectionLevelDatas.collecting_skill.Count; i++)
                {
                    if (i + 1 <= nLevel)
                        proplist.AddBuriedTreasureInfo(CurrDefaultBuriedTreasureData.GetCollectionLevelDatas.collecting_skill[i].nID, CurrDefaultBuriedTreasureData.GetCollectionLevelDatas.collecting_skill[i].nValue);
                }
            }
            return proplist.m_ltBuriedTreasurePropInfo;
        }
        /// <summary>
        /// 获取寻宝器解锁技能的名字
        /// </summary>
        /// <returns></returns>
        public string GetCurrTreasureSkillName()
        {
            // Returns null when no device is selected, in the same way as the property methods.
            if (CurrDefaultBuriedTreasureData == null)
            {
                return null;
            }
            int nLevel = CurrDefaultBuriedTreasureData.CurrLevel / 10;
            // The name table is indexed by tier starting from 0, so it needs one more entry than
            // the number of unlocked skills; level 25 reads index 2.
            return CTools.GetTextByStrID(CurrDefaultBuriedTreasureData.GetCollectionLevelDatas.collecting_skill_name[nLevel]);
        }

        /// <summary>
        /// 请求洗练寻宝系统
        /// </summary>
        public void OnClickRceast()
        {
            // Recast is requested by the selected device's type id, so
            // CurrDefautlSelectBuriedTreasureInfo must be set before this runs.
            MoudlePlay.BuriedTreasure.OnClickRecastTreasure(CurrDefaultBuriedTreasureData.BuriedTreasureTypeID);
        }



        /// <summary>
        /// 请求熔炉
        /// </summary>
        /// <param name="nBuriedTreasureID">寻宝系统ID</param>
        /// <param name="ltDevoreTreasureID">文物列表</param>
        public void OnClickDevoreTreasure(int nBuriedTreasureID, List<string> ltDevoreTreasureID)
        {
            // Forwards the device id and the chosen ids unchanged; the choose window fills that
            // list with item uids, or with the model id when an item has an empty uid.
            MoudlePlay.BuriedTreasure.OnClickDevourTreasure(nBuriedTreasureID, ltDevoreTreasureID);
        }

        /// <summary>
        /// 请求激活
        /// </summary>
        public void OnClickActive()
        {
            // Activation is requested by type id for the currently selected device, in the same
            // way as recast.
            MoudlePlay.BuriedTreasure.OnClickActivatedTreasure(CurrDefaultBuriedTreasureData.BuriedTreasureTypeID);
        }

        /// <summary>
        /// The selected device is passed on, so the choose window takes its current experience and
        /// cap from this device.
        /// </summary>
        public void OnClickOpenDevorPanel()
        {
            // The choose window reports back through OnClickDevoreTreasure, which sends the feed
            // request with the chosen relic ids.
            MoudlePlay.UiBuriedTreasureChooseAntiqueLogic.Open(CurrDefaultBuriedTreasureData, OnClickDevoreTreasure);
        }

        public override E_UIForType UIType()
        {
            // Identifies this screen to the frame view base as the treasure-seeking window.
            return E_UIForType.UI_HideTreasure;
        }




        #endregion
    }
}
