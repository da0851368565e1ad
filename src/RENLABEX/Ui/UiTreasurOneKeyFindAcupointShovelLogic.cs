/*
 * Drives the one-key find-acupoint or shovel window. It lists the worlds reachable through open
 * chapters and runs a chain of checks before a run, then sends request 2032 and handles response
 * 2033. A run is a small state machine in OneKeyStatus: Prepare becomes Doing on a click that
 * passes every check. Doing becomes Pause on the next click or when CalMaxDisposeCount reaches
 * zero, and Pause returns to Prepare on a click or a map click. Each successful response updates
 * the daily sweep count in LogicTreasure, appends a reward entry to listItemInfo and raises
 * UpdateTreasureRewardItemEvent, and DoNextOperation sends the next request while the state stays
 * Doing. The TreasureDataType set through SetDataInfo picks the config values, costs and notices
 * throughout.
 */
using RENLABEX.Net;
using LiteExtra;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiTreasurOneKeyFindAcupointShovelLogic : BomberUiLogicBase
    {
        #region 成员变量
        /// <summary>
        /// The main window prefab is loaded as EUi; the four prefabs below and the antique-model
        /// prefab added in Open are loaded as EPanel resources.
        /// </summary>
        public const string strUiMainWindowUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/ui_DianxueOneKeyWindow.prefab";
        public const string strUiOneKeyModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueOneKeyWindow_OneKeyModel.prefab";
        public const string strUiToggleModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueOneKeyWindow_ToggleModel.prefab";
        public const string strUiOneKeyModeleItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueOneKeyWindow_OneKeyModel_ItemModel.prefab";
        public const string strUiOnekeyConsumeItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueOneKeyWindow_dianxueitemModel.prefab";

        //--------------------------------
        #region Logic 变量
        private Game.CMoudlePlay m_iMoudlePlay = null;
        /// <summary>
        /// 模块
        /// </summary>
        public Game.CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        private int[] mapIDs;
        /// <summary>
        /// 当前界面显示的数据类型
        /// </summary>
        private Data.TreasureDataType m_iTreasureDataType;

        /// <summary>
        /// 当前选中的材料
        /// </summary>
        public int SelectionItemID = 0;

        /// <summary>
        /// Null means no world is selected; CurrentWorldMapID then reads 0, which makes
        /// ChooseMeterial return early and keeps OnClickOneKey from sending.
        /// </summary>
        private Data.WorldData m_iWorldData = null;
        /// <summary>
        /// 当前选中的大地图
        /// </summary>
        public Data.WorldData CurentWorldData { get { return m_iWorldData; } }

        /// <summary>
        /// 当前选中的大地图ID
        /// </summary>
        private int CurrentWorldMapID
        {
            get { return CurentWorldData != null ? CurentWorldData.iId : 0; }
        }

        /// <summary>
        /// 点击地图条目触发
        /// </summary>
        public Action<Data.WorldData> OnClickChapterItemAction;

        /// <summary>
        /// Open writes this field directly instead of using the property, so reopening resets the
        /// state to Prepare without firing OnOneKeyStatusChanged.
        /// </summary>
        private E_OneKeyStatus m_eOnekeyStatus = E_OneKeyStatus.E_Prepare;

        /// <summary>
        /// 取消一键操作
        /// </summary>
        public Action CanCelOnekeyAction;

        /// <summary>
        /// 一键状态发生改变
        /// </summary>
        public Action OnOneKeyStatusChanged;

        /// <summary>
        /// 当前选中的指南针
        /// </summary>
        public Data.ItemBaseData CurrChooseCompass = null;

        /// <summary>
        /// 当前选择的指南针
        /// </summary>
        private Game.CItemBaseInfo m_aCurrChooseCompass = null;
        #endregion

        private List<WorldBelongChapterData> m_ltWorldBelongChapter;

        /// <summary>
        /// 当前世界地图下的章节列表
        /// </summary>
        public List<WorldBelongChapterData> WorldBelongChapterList
        {
            get
            {
                return m_ltWorldBelongChapter;
            }
        }
        
        public Data.TreasureDataType GetTreasureDataType
        {
            get
            {
                return m_iTreasureDataType;
            }
        }

        /// <summary>
        /// 扫荡空提示数组
        /// </summary>
        private int[] m_arrSweepNullTips = new int[] { 90171454, 90171455, 90171456, 90171457, 90171458, 90171459 };

        /// <summary>
        /// Holds one entry per successful 2033 response, in arrival order; Close and
        /// ClearSweepResult empty it.
        /// </summary>
        public List<TreasureRewardItemListInfo> listItemInfo = new List<TreasureRewardItemListInfo>();

        public Action UpdateTreasureRewardItemEvent;
        #endregion

        /// <summary>
        /// 一键状态
        /// </summary>
        public E_OneKeyStatus OneKeyStatus
        {
            get
            {
                return m_eOnekeyStatus;
            }
            set
            {
                // Only a real change fires OnOneKeyStatusChanged, so setting Doing while already
                // Doing notifies no one.
                if (m_eOnekeyStatus != value)
                {
                    m_eOnekeyStatus = value;

                    if (OnOneKeyStatusChanged != null)
                    {
                        OnOneKeyStatusChanged();
                    }
                }
            }
        }

        #region 逻辑方法

        public UiTreasurOneKeyFindAcupointShovelLogic(Game.CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        /// <summary>
        /// 设置地图和类型
        /// </summary>
        /// <param name="worldData"></param>
        /// <param name="treasureDataType"></param>
        public void SetDataInfo (Data.WorldData worldData, Data.TreasureDataType treasureDataType,int[] mapIDs = null)
        {
            // Only stores the values and reloads nothing, so lists built earlier keep their old
            // content until they are built again.
            m_iWorldData = worldData;
            m_iTreasureDataType = treasureDataType;
            this.mapIDs = mapIDs;
        }

        /// <summary>
        /// 窗口打开
        /// </summary>
        public override void Open()
        {
            // Closing first unregisters the 2033 handler, so reopening a window that is already
            // showing leaves a single registration after the one below.
            if (IsShowing)
                Close();

            // 一键操作状态
            m_eOnekeyStatus = E_OneKeyStatus.E_Prepare;

            //ui.
            AddNeedResources(strUiMainWindowUiPath, TUiResourceType.EUi, false);
            AddNeedResources(strUiOneKeyModelPath, TUiResourceType.EPanel, false);
            AddNeedResources(strUiToggleModelPath, TUiResourceType.EPanel, false);
            AddNeedResources(strUiOneKeyModeleItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(strUiOnekeyConsumeItemPath, TUiResourceType.EPanel, false);
            AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxuMapWindow_AntiqueModel.prefab", TUiResourceType.EPanel, false);

            // 监听协议
            ATPackage.Instance.RegistResponseCallback<message.SOneKeyExploreResultMsg2033>(2033, OnOneKeyExploreResultCallBack);

            // From here until Close, responses of type 2033 reach OnOneKeyExploreResultCallBack.
            base.Open();
        }
        #region  必 重写函数

        public override void ReconnectRefresh()
        {
            // Goes through the property so listeners hear of the reset; a run in progress stops
            // because DoNextOperation only sends while Doing.
            OneKeyStatus = E_OneKeyStatus.E_Prepare;
        }

        /// <summary>
        /// 结构 层级
        /// </summary>
        /// <returns></returns>
        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            //300
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>
        /// 加载完成，回调函数
        /// </summary>
        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public override void Close()
        {
            // Unregisters the response handler and clears results, the cancel listener, map ids
            // and the selection. OneKeyStatus is left as it is until the next Open resets it, and
            // the status and chapter-click listeners are dropped only after base.Close().
            ATPackage.Instance.UnregistResponseCallBack<message.SOneKeyExploreResultMsg2033>(2033, OnOneKeyExploreResultCallBack);

            listItemInfo.Clear();

            CanCelOnekeyAction = null;
            mapIDs = null;
            SelectionItemID = 0;
            base.Close();
            OnOneKeyStatusChanged = null;
            OnClickChapterItemAction = null;
        }
        #endregion

        #region 数据接口

        /// <summary>
        /// 加载当前世界地图下包含当前类型的章节列表
        /// </summary>
        public void LoadWorldBelongChapterList()
        {
            // Rebuilds the list in place from every TreasureData row of the current type whose
            // chapter is open. Each row's para1 is split on commas, and every id found in the
            // WorldData table becomes one entry paired with that chapter. Example: para1
            // "101,,102" gives ids 101 and 102 because empty pieces are dropped; if only 101
            // exists in WorldData, one entry is added. A world named by several rows appears once
            // per row.
            if (m_ltWorldBelongChapter == null)
            {
                m_ltWorldBelongChapter = new List<WorldBelongChapterData>();
            }
            m_ltWorldBelongChapter.Clear();// 清除所有
            var a_dictTreasureDataTable = AData<Data.TreasureData>.Dict.GetRawDict();
            List<int> a_listWorldMapId = new List<int>();
            foreach (KeyValuePair<int, Data.TreasureData> item in a_dictTreasureDataTable)
            {
                var a_iTreasureData = item.Value;
                if (a_iTreasureData != null && a_iTreasureData.type == (int)m_iTreasureDataType)
                {
                    int a_nChapterId = a_iTreasureData.chapter_id;// 当前条目的章节id
                    bool a_bIsOpen = MoudlePlay.LogicTreasure.IsOpenChapterById(a_nChapterId); // 章节是否开放
                    if (a_bIsOpen)
                    {
                        // Cleared for each row so ids from an earlier row are not reused. If the
                        // chapter lookup below fails, the list stays empty and iChapter is never
                        // read.
                        a_listWorldMapId.Clear();
                        // 添加世界地图ID 到 lis
                        Data.ChapterData iChapter;
                        if (AData<Data.ChapterData>.Dict.TryGetValue(a_nChapterId, out iChapter))
                        {
                            //将相关世界地图数据从Para转为list
                            string[] p_listPara = a_iTreasureData.para1.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            for (int i = 0; i < p_listPara.Length; i++)
                            {
                                int p_intTemp = 0;
                                // A piece that fails to parse becomes id 0 and only yields an
                                // entry if world 0 exists in WorldData.
                                int.TryParse(p_listPara[i], out p_intTemp);
                                a_listWorldMapId.Add(p_intTemp);
                            }
                        }
                        for (int i = 0; i < a_listWorldMapId.Count; i++)
                        {
                            Data.WorldData iTempWorldData = null;
                            if (AData<Data.WorldData>.Dict.TryGetValue(a_listWorldMapId[i], out iTempWorldData))
                            {
                                WorldBelongChapterData aTempWorldBelongChapter = new WorldBelongChapterData();
                                aTempWorldBelongChapter.iWorldData = iTempWorldData;
                                aTempWorldBelongChapter.iChapterData = iChapter;
                               
                                m_ltWorldBelongChapter.Add(aTempWorldBelongChapter);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 计算本次操作扫荡的数量
        /// </summary>
        /// <returns></returns>
        public int CalMaxDisposeCount()
        {
            // Returns how many runs the player can afford right now: the minimum of runs paid by
            // currency, runs paid by stamina and the selected item count, all using integer
            // division. Example: 10 currency at 3 per run gives 3, 50 stamina at 20 per run gives
            // 2, and 5 compasses give 5, so the result is 2. With no selection or no world the
            // result is 0, which makes DoNextOperation pause.
            if (SelectionItemID <= 0 || CurentWorldData == null )
            {
                return 0;
            }

            int m_nCurrentItemCount = MoudlePlay.ItemLogic.GetItemCount(SelectionItemID, false);//当前道具的个数
            int m_nConsumeCurrencyID = 0;
            int m_nConsumeCount = 0;
            if (GetTreasureDataType == Data.TreasureDataType.FindAcupoint)//寻穴
            {
                m_nConsumeCurrencyID = Data.GameConfigData.Get().Sweep_explore_useDic.Key;
                m_nConsumeCount = Data.GameConfigData.Get().Sweep_explore_useDic.Value;
            }
            else//铲子
            {
                m_nConsumeCurrencyID = Data.GameConfigData.Get().Sweep_treasure_useDic.Key;
                m_nConsumeCount = Data.GameConfigData.Get().Sweep_treasure_useDic.Value;
            }

            int m_nCurrencyItemCount = GetItemCountByID(m_nConsumeCurrencyID);// 消耗的货币（道具，虚拟货币）
            int m_nNeedCurrencyCount = m_nCurrencyItemCount / m_nConsumeCount;//货币可以次数

            int m_nRolePhysical = MoudlePlay.RoleInfo.Physical; // 体力
            int m_nConsumePhysical = GetPhysicalConsume();//每次消耗体力
            int m_nPhysicalNeedCount = m_nRolePhysical/ m_nConsumePhysical;//体力可以次数

            return Math.Min(Math.Min(m_nNeedCurrencyCount, m_nPhysicalNeedCount), m_nCurrentItemCount);
        
        }
        /// <summary>
        /// 获取一键寻穴或铲子的货币类型ID
        /// </summary>
        /// <returns></returns>
        public int GetCurrencyItemID()
        {
            // Any type other than FindAcupoint uses the Sweep_treasure pair. The pair's Key is the
            // currency or item id, and its Value is the amount used per run (see
            // GetCurrencyConsume).
            int m_nConsumeCurrencyID = 0;
            if (GetTreasureDataType == Data.TreasureDataType.FindAcupoint)//寻穴
            {
                m_nConsumeCurrencyID = Data.GameConfigData.Get().Sweep_explore_useDic.Key;
            }
            else//铲子
            {
                m_nConsumeCurrencyID = Data.GameConfigData.Get().Sweep_treasure_useDic.Key;
            }
            return m_nConsumeCurrencyID;
        }
        /// <summary>
        /// 获取 一键寻穴或铲子 的一次消耗道具数量
        /// </summary>
        /// <returns></returns>
        public int GetCurrencyConsume()
        {
            int m_nConsumeCount = 0;

            if (GetTreasureDataType == Data.TreasureDataType.FindAcupoint)//寻穴
            {
                m_nConsumeCount = Data.GameConfigData.Get().Sweep_explore_useDic.Value;
            }
            else//铲子
            {
                m_nConsumeCount = Data.GameConfigData.Get().Sweep_treasure_useDic.Value;
            }
            return m_nConsumeCount;
        }
        /// <summary>
        /// 获取一键寻穴或铲子一次消耗的体力值
        /// </summary>
        /// <returns></returns>
        public int GetPhysicalConsume()
        {
            // FindAcupoint stamina comes from the selected world and is 0 when no world is set;
            // every other type uses the global wabao_tili value whatever the world.
            var m_nPhysicalConsume = 0;
            if (GetTreasureDataType == Data.TreasureDataType.FindAcupoint)
            {
                if (CurentWorldData != null)
                {
                    m_nPhysicalConsume = CurentWorldData.nFindAcupointNeedPhysical;
                }
            }
            else
            {
                m_nPhysicalConsume = Data.GameConfigData.Get().wabao_tili;
            }
            return m_nPhysicalConsume;
        }
        #endregion

        #region 操作接口

        /// <summary>
        /// 点击一键操作
        /// </summary>
        public void OnClickOneKey(bool isFirst = true)
        {
            // In Prepare, the checks run in this order and stop at the first failure with a notice
            // or dialog: active find-acupoint state, feng shui level for the world, VIP level and
            // daily count, stamina, currency, compass selection, compass count. If all pass and
            // both a world and an item are set, the state becomes Doing and the first request is
            // sent. In Doing a click pauses the run; in Pause it returns to Prepare.
            if (m_eOnekeyStatus == E_OneKeyStatus.E_Prepare)
            {
                // 寻穴是否已经激活
                if (GetTreasureDataType == Data.TreasureDataType.FindAcupoint && MoudlePlay.FindAcupointLogic.FindAcupointInfo.State != default(Game.E_FindAcupointState))
                {
                    // Only blocks FindAcupoint mode, and only when FindAcupointInfo.State holds
                    // anything but its default value.
                    MoudlePlay.ShowNotice(CTools.GetTextByStrID(90172094), 0, true, false);
                    return;
                }
                // 派系等级判断
                if (CurentWorldData != null)
                {
                    // The required level stays 0 for a type that is neither FindAcupoint nor
                    // Shovel, so that type always passes; with no world the whole check is
                    // skipped.
                    int m_nConditionFengShuiLevel = 0;
                    if (GetTreasureDataType == Data.TreasureDataType.FindAcupoint)
                    {
                        m_nConditionFengShuiLevel = CurentWorldData.fjdx_fengshui;
                    }
                    else if (GetTreasureDataType == Data.TreasureDataType.Shovel)
                    {
                        m_nConditionFengShuiLevel = CurentWorldData.wb_fengshui;
                    }
                    if (MoudlePlay.RoleInfo.FengShuiLevel < m_nConditionFengShuiLevel)
                    {
                        MoudlePlay.ShowNotice(CTools.GetTextByStrID(90099300), 0, true, false);
                        return;
                    }
                }
                // vip判断
                if (!CheckVipLevelAndCount())
                {
                    return;
                }

                // 体力判断
                if (MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Physical, true) < GetPhysicalConsume())
                {
                    // When stamina is short, a quick-use stamina item found in the bag is
                    // preferred, and a confirm box opens that item's view. Otherwise a confirm box
                    // offers the purchase screen through EnSureToBuyTili. Both paths end the click
                    // without sending.
                    int m_nItemid = 0;

                    if (CTools.GetHasFastUseItem(Data.GameConfigData.Get().arrFastUseItemPhysicalStrength, out m_nItemid))
                    {
                        if (m_nItemid != 0)
                        {
                            Game.CGameMaster.Instance.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90200024, new UiMessageBoxLogic.DelegateBtnCallBack(() =>
                                {
                                    EnShowUseBagItemTili(m_nItemid);

                                }),
                                ""
                                );
                            return;
                        }

                    }
                    MoudlePlay.UiMessageBoxLogic.OpenAskBox(90161216, EnSureToBuyTili);
                    return;
                }
                //货币要求判断
                var m_nCurrencyItemID = GetCurrencyItemID();
                var m_nCurrencyItemCount = GetItemCountByID(m_nCurrencyItemID);//当前货币的个数
                var m_nCurrencyConsume = GetCurrencyConsume();//消耗的个数
                Data.ItemBaseData aCurrentItemData;
                AData<Data.ItemBaseData>.Dict.TryGetValue(m_nCurrencyItemID, out aCurrentItemData);
                // Compares against the cost of one run only. The notice appears only when the
                // currency has an ItemBaseData entry, but the click stops either way.
                if (m_nCurrencyItemCount < m_nCurrencyConsume)
                {
                    if (GetTreasureDataType == Data.TreasureDataType.FindAcupoint)
                    {
                        if (aCurrentItemData != null)
                        {
                            MoudlePlay.ShowNotice(CTools.GetTextByStrID(90171830, aCurrentItemData.name), 0, true, false);
                        }
                    }
                    else
                    {
                        {
                            if (aCurrentItemData != null)
                            {
                                MoudlePlay.ShowNotice(CTools.GetTextByStrID(90171831, aCurrentItemData.name), 0, true, false);
                            }
                        }
                    }
                    return;
                }

                // 判断是否可以使用
                if (SelectionItemID == 0)
                {
                    MoudlePlay.ShowNotice(90171981);  //您还没有选择指南针，请选择指南针！
                    return;
                }

                // 材料物品数量判断
                // 道具个数
                var m_nSelectItemNum = MoudlePlay.ItemLogic.GetItemCount(SelectionItemID, false);
                // Only a count of exactly 0 stops here. The notice text depends on the mode and is
                // shown only when the item exists in ItemBaseData.
                if (m_nSelectItemNum == 0)
                {
                    Data.ItemBaseData iItemData;
                    if (AData<Data.ItemBaseData>.Dict.TryGetValue(SelectionItemID, out iItemData))
                    {
                        if (GetTreasureDataType == Data.TreasureDataType.FindAcupoint)
                        {
                            if (iItemData != null)
                            {
                                MoudlePlay.ShowNotice(CTools.GetTextByStrID(90171830, iItemData.name), 0, true, false);
                            }
                        }
                        else
                        {
                            {
                                if (iItemData != null)
                                {
                                    MoudlePlay.ShowNotice(CTools.GetTextByStrID(90171831, iItemData.name), 0, true, false);
                                }
                            }
                        }
                    }
                    return;
                }

                // World and item are checked again so a run never starts with id 0; if no world is
                // set, the click ends silently and the state stays Prepare.
                if (CurrentWorldMapID != 0 && SelectionItemID != 0)
                {
                    OneKeyStatus = E_OneKeyStatus.E_Doing;
                    SendOneKeyFindAcupointShovelMsg(CurrentWorldMapID, SelectionItemID, GetTreasureDataType);
                }
            }
            else if (m_eOnekeyStatus == E_OneKeyStatus.E_Doing)
            {
                OneKeyStatus = E_OneKeyStatus.E_Pause;
            }
            else
            {
                OneKeyStatus = E_OneKeyStatus.E_Prepare;
            }
        }

        /// <summary>
        /// Opens the bag item view for the quick-use stamina item picked in OnClickOneKey, looked
        /// up by its model id.
        /// </summary>
        private void EnShowUseBagItemTili(int itemid)
        {
            var m_Item = Game.CGameMaster.Instance.MoudlePlay.ItemLogic.GetNormalItemByModelId(itemid);
            Game.CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic.OpenWithItemInfo(m_Item, true, false, false, m_Item.aModelData.CanSell,true,true);
        }

        /// <summary>
        /// Opens the screen named by the configured aUiGoToTili entry; nothing happens when the
        /// config has none.
        /// </summary>
        private void EnSureToBuyTili()
        {
            Data.GotoUI aGoToTili = Data.GameConfigData.Get().aUiGoToTili; //体力不足购买道具
            if (aGoToTili != null)
            {
                MoudlePlay.OpenUiForType(aGoToTili.eType, aGoToTili.nPara1, aGoToTili.nPara2);
            }
        }
        /// <summary>
        /// 检查vip等级及剩余次数，前置提示
        /// </summary>
        /// <returns></returns>
        private bool CheckVipLevelAndCount()
        {
            // For each mode, the VIP level must first reach that mode's open level. Then the limit
            // for the exact VIP level minus today's recorded count must stay above 0; the count is
            // taken as 0 when none is recorded. Example: a limit of 10 with 10 runs recorded
            // leaves 0, so the notice shows and false is returned. Types other than the two modes
            // return true.
            var m_nVipLevel = MoudlePlay.RoleInfo.VipLevel;
            if (GetTreasureDataType == Data.TreasureDataType.FindAcupoint)
            {
                if (m_nVipLevel < Data.GameConfigData.Get().SweepExploreOpen)
                {
                    MoudlePlay.ShowNotice(CTools.GetTextByStrID(90171829, Data.GameConfigData.Get().SweepExploreOpen), 0, true, false);
                    return false;
                }
                int m_nHasSweepCount = 0;
                if (MoudlePlay.LogicTreasure.IndexTreasureDataTypeSweepTimesDic.ContainsKey(GetTreasureDataType))
                {
                    m_nHasSweepCount = MoudlePlay.LogicTreasure.IndexTreasureDataTypeSweepTimesDic[GetTreasureDataType];
                }
               
                if (GetSweepMaxLimitCount(m_nVipLevel) - m_nHasSweepCount <= 0)
                {
                    MoudlePlay.ShowNotice(CTools.GetTextByStrID(90172065), 0, true, false); 
                    return false;
                }
            }
            else if (GetTreasureDataType == Data.TreasureDataType.Shovel)
            {
                if (m_nVipLevel < Data.GameConfigData.Get().SweepTreasureOpenLevel)
                {
                    MoudlePlay.ShowNotice(CTools.GetTextByStrID(90171829, Data.GameConfigData.Get().SweepTreasureOpenLevel), 0, true, false);
                    return false;
                }

                int m_nHasSweepCount = 0;
                if (MoudlePlay.LogicTreasure.IndexTreasureDataTypeSweepTimesDic.ContainsKey(GetTreasureDataType))
                {
                    m_nHasSweepCount = MoudlePlay.LogicTreasure.IndexTreasureDataTypeSweepTimesDic[GetTreasureDataType];
                }
                
                if (GetSweepMaxLimitCount(m_nVipLevel) - m_nHasSweepCount <= 0)
                {
                    MoudlePlay.ShowNotice(CTools.GetTextByStrID(90172066), 0, true, false); //已达扫荡上限
                    return false;
                }
            }
            return true;

        }
        /// <summary>
        /// 点击界面地图条目
        /// </summary>
        /// <param name="worldData"></param>
        public void OnClickChapterMapItem(Data.WorldData worldData)
        {
            // A paused run resets to Prepare even when the same world is clicked again. A
            // different world replaces the selection and notifies OnClickChapterItemAction, while
            // SelectionItemID is kept as it is.
            if (m_eOnekeyStatus == E_OneKeyStatus.E_Pause)
            {
                OneKeyStatus = E_OneKeyStatus.E_Prepare;
            }
            if (m_iWorldData == worldData)
            {
                return;
            }
            m_iWorldData = worldData;
            if (OnClickChapterItemAction != null)
            {
                OnClickChapterItemAction(worldData);
            }
        }
        /// <summary>
        /// 判断指南针是否可用
        /// </summary>
        /// <param name="aInfo"></param>
        /// <returns></returns>
        public int IsCompassCanUse(Game.CItemBaseInfo aInfo)
        {
            // Returns 0 when the compass fits the current world or aInfo is null, otherwise the
            // text id of the reason, which ChooseMeterial shows as a notice.
            int nCannotUseReason = 0;
            if (aInfo != null && !aInfo.aModelData.CheckWorldCanUse(CurrentWorldMapID))
            {
                // “不适用当前地区”
                nCannotUseReason = 90091146;
            }
            return nCannotUseReason;
        }

        /// <summary>
        /// 选择材料
        /// </summary>
        public void ChooseMeterial(Game.CItemBaseInfo aItemInfo = null)
        {
            // Without a world, the current selection stays unchanged. A null item clears the
            // selection to 0, and an item that does not fit the world keeps the previous selection
            // and shows the reason.
            if (CurrentWorldMapID == 0)
            {
                return;
            }
            // 如果选择为null 
            if (aItemInfo != null && m_iMoudlePlay != null && m_iMoudlePlay.FindAcupointLogic != null )             
            {
                int nReasonId = IsCompassCanUse(aItemInfo);
                if (nReasonId != 0)
                {
                    m_iMoudlePlay.ShowNotice(nReasonId);
                    //不能选，给个提示
                    return;
                }
                SelectionItemID = aItemInfo.nModelId;
            }
            else
            {
                SelectionItemID = 0;
            }
        }

        /// <summary>
        /// 获得寻穴指南针列表
        /// </summary>
        /// <returns></returns>
        public List<Game.CItemBaseInfo> GetFindAcupointCompassList(bool bOnlyCanUse)
        {
            // Passes the current world id, which is 0 when no world is selected.
            return m_iMoudlePlay.FindAcupointLogic.GetFindAcupointCompassList(CurrentWorldMapID, bOnlyCanUse);
        }
        /// <summary>
        /// 做下一步操作
        /// </summary>
        public void DoNextOperation()
        {
            // One step of the run. While Doing, another request is sent if CalMaxDisposeCount
            // still allows at least one run; otherwise the state switches to Pause and fires
            // OnOneKeyStatusChanged. Outside Doing nothing happens, which is how a pause click
            // stops the loop.
            if (OneKeyStatus == E_OneKeyStatus.E_Doing)
            {
                if (CalMaxDisposeCount() > 0)
                {
                    SendOneKeyFindAcupointShovelMsg(CurrentWorldMapID, SelectionItemID, GetTreasureDataType);
                }
                else//消费完毕
                {
                    OneKeyStatus = E_OneKeyStatus.E_Pause;
                }
            }
        }

        /// <summary>
        /// 清除扫荡结果集的变量数据
        /// </summary>
        public void ClearSweepResult()
        {
            if (listItemInfo != null)
            {
                listItemInfo.Clear();
            }
        }
        /// <summary>
        /// 根据vip等级获得扫荡上限
        /// </summary>
        /// <param name="nVipLevel"></param>
        /// <returns></returns>
        public int GetSweepMaxLimitCount(int nVipLevel)
        {
            // Scans the mode's config list for the entry whose nID equals the VIP level exactly
            // and returns its nValue. The first match wins, and a level with no entry gives 0,
            // which CheckVipLevelAndCount treats as no runs left.
            int m_nSweepMaxLimitCount = 0;
            if (GetTreasureDataType == Data.TreasureDataType.FindAcupoint)
            {
                foreach (var sweepExploreVip in Data.GameConfigData.Get().ltSweepExploreVipNum)
                {
                    if (sweepExploreVip.nID == nVipLevel)
                    {
                        m_nSweepMaxLimitCount = sweepExploreVip.nValue;
                        break;
                    }
                }
            }
            else
            {
                foreach (var sweepExploreVip in Data.GameConfigData.Get().ltSweepTreasurVipeNum)
                {
                    if (sweepExploreVip.nID == nVipLevel)
                    {
                        m_nSweepMaxLimitCount = sweepExploreVip.nValue;
                        break;
                    }
                }
            }
            return m_nSweepMaxLimitCount;
        }

        /// <summary>
        /// 获取货币或道具的数量
        /// </summary>
        /// <param name="itemID"></param>
        /// <returns></returns>
        private int GetItemCountByID(int itemID)
        {
            // An id that CTools maps to a currency type is read from the role's currencies; any
            // other id is counted as bag items.
            int m_nCount = 0;
            E_CoinType m_eCoinType = CTools.GetCurrencyType(itemID);
            if (m_eCoinType != E_CoinType.None)
            {
                m_nCount = MoudlePlay.RoleInfo.GetCurrencyNum(m_eCoinType, true);
            }
            else
            {
                m_nCount = MoudlePlay.ItemLogic.GetItemCount(itemID, false);
            }
            return m_nCount;
        }
        #endregion


        #region 协议数据处理

        /// <summary>
        /// 一键寻穴和一键挖宝的协议返回
        /// </summary>
        /// <param name="msg"></param>
        private void OnOneKeyExploreResultCallBack(message.SOneKeyExploreResultMsg2033 msg)
        {
            // 判断是否需要处理返回
            if (msg.wordId != CurrentWorldMapID)
            {
                // Responses for a world other than the one currently selected are dropped without
                // any effect.
                return;
            }
            // 操作结果
            if (!msg.result)
            {
                // On a failed result the cancel listener is told and nothing is recorded, so
                // listItemInfo and the daily count stay unchanged.
                Debug.LogError("取消发送信息");
                if (CanCelOnekeyAction != null)
                {
                    CanCelOnekeyAction();
                }
                return;
            }
            // 1寻穴  2挖宝
            switch (msg.type)
            {
                // Types 1 and 2 match the values SendOneKeyFindAcupointShovelMsg writes. todayNum
                // overwrites the stored daily count that CheckVipLevelAndCount compares with the
                // limit; any other type updates no count but still adds a result entry.
                case 1:
                    MoudlePlay.LogicTreasure.IndexTreasureDataTypeSweepTimesDic[Data.TreasureDataType.FindAcupoint] = msg.todayNum;

                    break;
                case 2:
                    MoudlePlay.LogicTreasure.IndexTreasureDataTypeSweepTimesDic[Data.TreasureDataType.Shovel] = msg.todayNum;
                    break;
            }

            TreasureRewardItemListInfo aItemListInfo = new TreasureRewardItemListInfo();
            // Holds the server's daily count after this run, not the number of rewards.
            aItemListInfo.nCount = msg.todayNum;
            aItemListInfo.ltRewardItem = TreasureRewardItemInfo.Parese(msg.rewards);
            // Random.Range with ints excludes the upper bound, so the index runs from 0 to 5
            // across the six tip ids.
            var m_nTempIndex = UnityEngine.Random.Range(0, m_arrSweepNullTips.Length);
            aItemListInfo.nSweepNullTipsID = m_arrSweepNullTips[m_nTempIndex];
            listItemInfo.Add(aItemListInfo);
            if (UpdateTreasureRewardItemEvent != null)
            {
                UpdateTreasureRewardItemEvent();
            }
        }

        /// <summary>
        /// 发送一键寻穴 和一键挖宝协
        /// </summary>
        /// <param name="nWorldID"></param>
        /// <param name="nItemID"></param>
        /// <param name="eDataType"></param>
        private void SendOneKeyFindAcupointShovelMsg(int nWorldID, int nItemID, Data.TreasureDataType eDataType)
        {
            message.COneKeyExploreMsg2032 msg = new message.COneKeyExploreMsg2032();
            // The reply is processed only if its wordId still equals CurrentWorldMapID, and every
            // type other than FindAcupoint is sent as 2.
            msg.wordId = nWorldID;
            msg.itemId = nItemID;
            // type: 1寻穴  2挖宝
            msg.type = eDataType == Data.TreasureDataType.FindAcupoint ? 1 : 2;
            // Sent over the master's NetGame connection; the answer arrives as 2033 in
            // OnOneKeyExploreResultCallBack.
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// 扫荡结果集
    /// </summary>
    public class TreasureRewardItemListInfo
    {
        /// <summary>
        /// Rewards of one run, filled by TreasureRewardItemInfo.Parese from the server's item list.
        /// </summary>
        public List<TreasureRewardItemInfo> ltRewardItem;
        public int nCount;
         //本次扫荡是否已初始化
        public bool bInit;
        //随机提示语 extraid
        public int nSweepNullTipsID = 0;
        /// <summary>
        /// Every new entry starts with bInit false; no code in this class sets it to true.
        /// </summary>
        public TreasureRewardItemListInfo()
        { 
            //次数据需要初始化
            bInit = false;
        }
    }
    /// <summary>
    /// 扫荡奖励物品单个item信息
    /// </summary>
    public class TreasureRewardItemInfo
    {
        public int ID;
        public int Count;
        /// <summary>
        /// Copies each server item's model id and count into a new list, keeping their order; an
        /// empty input gives an empty list.
        /// </summary>
        public static List<TreasureRewardItemInfo> Parese(List<message.ItemInfo> itemListInfo)
        {
            List<TreasureRewardItemInfo> m_ltTreasureRewardItemInfo = new List<TreasureRewardItemInfo>();
            for (int i = 0; i < itemListInfo.Count; i++)
            {
                TreasureRewardItemInfo item = new TreasureRewardItemInfo();
                item.ID = itemListInfo[i].itemModelId;
                item.Count = itemListInfo[i].itemNum;
                m_ltTreasureRewardItemInfo.Add(item);
            }
            return m_ltTreasureRewardItemInfo;
        }
    }
}
