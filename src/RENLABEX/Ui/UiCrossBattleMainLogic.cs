/*
 * Holds the selection state of the full-screen cross-server battle window: the entry list for one
 * difficulty, the selected entry and the selected boss. Data arrives through Open(list), which
 * selects the last entry, or through AnalyseParas with a map id, which loads that difficulty's
 * list and selects the map's layer. Both paths set the fields directly, while the HieronInfo and
 * CurSelectHieronBossInfo setters notify the view through their events. Close clears all of this
 * state, including the event subscribers. OnClickAddNumBtn checks materials and the purchase cap
 * before asking to spend an item for more attempts.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiCrossBattleMainLogic : BomberUiLogicBase
    {
        const string strCrossBattlePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ServiceBattleWindow/ui_ServiceBattleMainWindow.prefab";
        public const string strCrossBattleBossPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ServiceBattleWindow/ServiceBattleMainWindow_GuMulistModel.prefab";
        public const string strCrossBattleRewardItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ServiceBattleWindow/ServiceBattleMainWindow_RewardModel.prefab";
        public const string strCrossBattleButtonItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ServiceBattleWindow/ServiceBattleMainWindow_LevelTitleModel.prefab";

        public delegate void DelegateUpDataSelectedHieronBossInfo();
        public delegate void DelegateUpDataSelectedHieronInfo();

        private CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; }}

        public DelegateUpDataSelectedHieronBossInfo EventUpDataSelectedHieronBossInfo;//更新BOSS信息
        public DelegateUpDataSelectedHieronInfo EventUpDataSelectedHieronInfo;//更新描述信息

        /// <summary>
        /// Set only by AnalyseParas when its first parameter is positive; Close resets it to 0.
        /// </summary>
        private int currentHieronId;            //进入面板的地图ID()

        private List<CHieronInfo> m_ltHieronInfo;
        public List<CHieronInfo> HieronInfoList 
        {
            get { return m_ltHieronInfo;}
            set {m_ltHieronInfo = value; }
        }

        private CHieronInfo m_hieronInfo;
        public CHieronInfo HieronInfo
       {
           get { return m_hieronInfo; }
           set 
           { 
               m_hieronInfo = value;
               // Only assignments through this setter notify the view; Open(list) and AnalyseParas
               // write the field directly and raise nothing.
               if (EventUpDataSelectedHieronInfo != null)
               {
                   EventUpDataSelectedHieronInfo();
               }
           }
       }

        private CHieronBossInfo m_aCurSelectBossInfo;
        public CHieronBossInfo CurSelectHieronBossInfo
        {
            get { return m_aCurSelectBossInfo; }
            set
            {
                m_aCurSelectBossInfo = value;
                if (EventUpDataSelectedHieronBossInfo != null)
                {
                    EventUpDataSelectedHieronBossInfo();
                }
            }
        }

        public UiCrossBattleMainLogic(CMoudlePlay aCMoudlePlay)
        {
            m_aMoudlePlay = aCMoudlePlay;
        }

        public void Open(List<CHieronInfo> ltInfo)
        {
            // A null list leaves the window closed.
            if (ltInfo==null)
            {
                return;
            }
            this.m_ltHieronInfo = ltInfo;
            // Selects the last entry; an empty list throws here because the index is -1.
            this.m_hieronInfo = ltInfo[ltInfo.Count - 1];
            Open();
        }

        public override void Open()
        {
            // When the window is already showing, nothing is queued or reopened; only the fields
            // the caller set have changed.
            if (IsShowing==false)
            {
                AddNeedResources(strCrossBattlePath, TUiResourceType.EUi, false);
                AddNeedResources(strCrossBattleBossPanel, TUiResourceType.EPanel, false);
                AddNeedResources(strCrossBattleRewardItem, TUiResourceType.EPanel, false);
                AddNeedResources(strCrossBattleButtonItem, TUiResourceType.EPanel, false);
                base.Open();
            }
        }

        /// <summary>
        /// 全屏幕窗口（隐藏底层窗口，默认为false）
        /// </summary>
        public override bool FullScene()
        {
            return true;
        }

        /// <summary>
        /// 全屏窗口,清除底层摄像机
        /// </summary>
        /// <returns></returns>
        public override bool FullScreenHideCamera()
        {
            return true;
        }

        public override void Close()
        {
            if (m_ltHieronInfo != null)
            {
                // Clear empties the list instance itself, so a caller that passed its own list to
                // Open(list) sees that list emptied too.
                m_ltHieronInfo.Clear();
            }
            m_ltHieronInfo = null;
            m_hieronInfo = null;
            m_aCurSelectBossInfo = null;
            currentHieronId = 0;
            // Dropping the subscribers means a view must subscribe again after the next Open.
            EventUpDataSelectedHieronBossInfo = null;
            EventUpDataSelectedHieronInfo = null;
            base.Close();
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_CrossBattle;
        }

        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);
            // Only a positive first parameter is read, as a map id; other values leave the
            // selection unchanged.
            if (nPara1>0)
            {
                currentHieronId = nPara1;
                CrossBattleMapData cMapData = null;
                if (AData<CrossBattleMapData>.Dict.TryGetValue(currentHieronId,out cMapData))
                {
                    bool blf = false;
                    // The map must appear among the entries held by the cross-battle logic before
                    // its difficulty list is used.
                    for (int i = 0; i < MoudlePlay.LogicCrossBattle.AllHieronInfo.HieronInfoList.Count; i++)
                    {
                        if (MoudlePlay.LogicCrossBattle.AllHieronInfo.HieronInfoList[i].CrossBattleMapData.iId == currentHieronId)
                        {
                            blf = true;
                            break;
                        }
                    }
                    if (blf)
                    {
                        m_ltHieronInfo = MoudlePlay.LogicCrossBattle.AllHieronInfo.GetHieronInfoListByDifficulty(cMapData.difficulty);
                        // belong_layer is 1-based: layer 3 selects index 2 of the difficulty's
                        // list.
                        m_hieronInfo = m_ltHieronInfo[cMapData.belong_layer - 1];
                    }
                }
            }
        }

        /// <summary>
        /// 点击增加次数
        /// </summary>
        /// <param name="info"></param>
        public void OnClickAddNumBtn(CHieronInfo info)
        {
            // An entry whose map lists no cost items cannot buy attempts.
            ItemNeed[] ltCost = info.CrossBattleMapData.CostItemNeed;
            if (ltCost == null || ltCost.Length == 0)
            {
                return;
            }
            ItemNeed costItem = ltCost[0];
            // 材料不足
            if (!MoudlePlay.ItemLogic.CheckConsumeItemEnough(ltCost))
            {
                MoudlePlay.ShowNotice(CTools.GetTextByStrID(90091077, new object[] { costItem.aItemData.name }), 0);
                return;
            }
            // 已达购买上限
            if (info.CrossBattleMapData.GetAddNumMax(MoudlePlay.RoleInfo.VipLevel) <= info.nHaveBuyCount)
            {
                MoudlePlay.ShowNotice(90175063, 0);
                return;
            }
            MoudlePlay.UiMessageBoxLogic.OpenAskBox(
                CTools.GetTextByStrID(90175064, new object[] { costItem.aItemData.name, info.CrossBattleMapData.belong_layer }),
                () =>
                {
                    // Runs only after the player confirms. It sends the first cost item and its
                    // count, with the entry's map id as the extra parameter.
                    MoudlePlay.ItemLogic.SendUseItemToServer(costItem.aItemData, costItem.nNumber, -1, new int[] { info.MapId });
                }, "");
        }

    }
}
