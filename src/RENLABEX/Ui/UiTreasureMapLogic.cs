/*
 * Opens the treasure map window only after fresh data arrives. Open resets the recovery state,
 * subscribes to the activity's treasure info event and sends a request. The first refresh that
 * comes while the window is hidden loads the prefabs and shows it. The remaining methods act on
 * that data: opening the configured exchange screen, offering to restore a fragment with either
 * the fragment itself or the universal fragment, using a clue item, and claiming the recovery
 * reward, each through a request to the operate-activity logic.
 */
using UnityEngine;
using RENLABEX.Game;
using LiteExtra;
using RENLABEX.Data;
using System;
using LiteCommon;

namespace RENLABEX.Ui
{
    public class UiTreasureMapLogic : BomberUiLogicBase
    {
        #region 变量属性
        public const string strUiPath = GameConfigPath.Source_Prefab_Path + "package_ui_TreasureMapWindow/ui_TreasureMap_MainWindow" + GameConfigPath.EXTERN_PREFAB;
        public const string strUiRankItemPanelPath = GameConfigPath.Source_Prefab_Path + "package_ui_TreasureMapWindow/RankingWindow_Model" + GameConfigPath.EXTERN_PREFAB;

        public CMoudlePlay MoudlePlay { get; private set; }
        public CLogicOperateActivity.CTreasureMapInfo TreasureMapInfo { get { return MoudlePlay.LogicOperateActivity.TreasureMapInfo; } }

        /// <summary>
        /// Index last passed to UsePuzzleDebris, or -1 when there is none. Reset on Open and on
        /// Close.
        /// </summary>
        public int RecoverDebrisId { get; set; }
        /// <summary>
        /// Set when the recovery reward is requested. Reset on Open and on Close.
        /// </summary>
        public bool BRecoverRequest { get; set; }
        public UiTreasureMapLogic(CMoudlePlay aMoudlePlay)
        {
            MoudlePlay = aMoudlePlay;
        }
        #endregion

        #region 外部接口

        /// <summary>
        /// Refreshes that arrive while the window is showing are ignored here; only a hidden window
        /// is opened.
        /// </summary>
        private void OnTreasureMapInfoRefresh()
        {
            if (IsShowing)
            {
                return;
            }
            _RealOpen();
        }

        public void _RealOpen()
        {
            this.AddNeedResources(strUiPath, TUiResourceType.EUi, false);
            this.AddNeedResources(strUiRankItemPanelPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }

            // Removing before adding keeps the handler registered once, however often Open runs.
            MoudlePlay.LogicOperateActivity.EventTreasureInfoRefresh -= OnTreasureMapInfoRefresh;
            MoudlePlay.LogicOperateActivity.EventTreasureInfoRefresh += OnTreasureMapInfoRefresh;
            RecoverDebrisId = -1;
            BRecoverRequest = false;
            RequestTreasureMap();
        }

        /// <summary>
        /// Unsubscribing means a late refresh cannot reopen the window after it is closed.
        /// </summary>
        public override void Close()
        {
            MoudlePlay.LogicOperateActivity.EventTreasureInfoRefresh -= OnTreasureMapInfoRefresh;
            RecoverDebrisId = -1;
            BRecoverRequest = false;
            base.Close();
        }

        private void RequestTreasureMap()
        {
            MoudlePlay.LogicOperateActivity.RequestTreasureMapInfo();
        }

        /// <summary>
        /// Reads treasure_UI as a UI id, then '#', then tab ':' child; for example "15#2:3" opens
        /// UI 15 with tab 2 and child 3. A missing part or a bad UI id returns silently, and a tab
        /// or child that fails to parse becomes 0.
        /// </summary>
        public void ConversionDebris()
        {
            string cost = GameConfigData.Get().treasure_UI;
            if (!string.IsNullOrEmpty(cost))
            {
                string[] arrCost = cost.Split(("#").ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (arrCost == null || arrCost.Length < 2)
                {
                    return;
                }

                int targetUIId = 0;
                if (!int.TryParse(arrCost[0], out targetUIId))
                {
                    return;
                }
                string[] arrTmp = arrCost[1].Split((":").ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (arrTmp == null || arrTmp.Length < 2)
                {
                    return;
                }

                int tab, child;
                int.TryParse(arrTmp[0], out tab);
                int.TryParse(arrTmp[1], out child);

                MoudlePlay.OpenFunction((E_UIForType)targetUIId, new int[] { tab, child });
            }
        }

        /// <summary>
        /// Counts are read once when the box opens, so the buttons act on those snapshots. The left
        /// button restores with the fragment itself and the right button with the universal
        /// fragment. Both pass itemId as the index, and each shows a notice when its count was
        /// zero.
        /// </summary>
        public void OpenRecoverMessageBox(int itemId)
        {
            UiMessageBoxLogic box = new UiMessageBoxLogic();
            ItemBaseData itemBase = null;
            if (!AData<ItemBaseData>.Dict.TryGetValue(itemId, out itemBase))
            {
                BLog.E("藏宝图碎片道具为空 itemId:" + itemId);
                return;
            }

            int debrisIdCount = MoudlePlay.ItemLogic.GetItemCount(itemId);
            int allPowerfulDebrisIdCount = MoudlePlay.ItemLogic.GetItemCount(TreasureMapInfo.AllPowerfulDebrisId);

            string str = string.Format(CTools.GetTextByStrID(90174760), debrisIdCount, itemBase.name, allPowerfulDebrisIdCount);

            UiMessageBoxLogic.DelegateBtnCallBack left = () =>
            {
                if (debrisIdCount > 0)
                {
                    UsePuzzleDebris(itemId, itemId);
                }
                else
                {
                    MoudlePlay.ShowNotice(90174804);
                }
            };

            UiMessageBoxLogic.DelegateBtnCallBack right = () =>
            {
                if (allPowerfulDebrisIdCount > 0)
                {
                    UsePuzzleDebris(TreasureMapInfo.AllPowerfulDebrisId, itemId);
                }
                else
                {
                    MoudlePlay.ShowNotice(90174804);
                }
            };

            box.OpenForLeftAndRightBtn(
                CTools.GetTextByStrID(90174759)/*恢复进度条*/
                , str
                , CTools.GetTextByStrID(90174761) /*合成恢复*/
                , CTools.GetTextByStrID(90174762) /*取消*/
                , left
                , right
                , true
                , false);
        }

        /// <summary>
        /// On a battle server the clue is blocked unless its id is in DicBattleServerCanUse; when
        /// that dictionary is null there is no check. Otherwise one clue is used if the player
        /// holds any.
        /// </summary>
        public void UseClew()
        {
            if (MoudlePlay != null && MoudlePlay.ItemLogic != null)
            {
                if (MoudlePlay.bInBattleServer && GameConfigData.Get().DicBattleServerCanUse != null && !GameConfigData.Get().DicBattleServerCanUse.ContainsKey(TreasureMapInfo.ClewItemId))
                {
                    MoudlePlay.ShowNotice(90099269); /*战场服禁用*/
                    return;
                }
                if (MoudlePlay.ItemLogic.GetItemCount(TreasureMapInfo.ClewItemId) > 0)
                {
                    MoudlePlay.ItemLogic.UseNormalItem(TreasureMapInfo.ClewItemId, 1);
                }
                else
                {
                    MoudlePlay.ShowNotice(90174831);
                }
            }
        }

        public void GetRecoverReward()
        {
            BRecoverRequest = true;
            MoudlePlay.LogicOperateActivity.RequestGetRecoverReward();
        }

        public void UsePuzzleDebris(int itemId, int index)
        {
            RecoverDebrisId = index;
            MoudlePlay.LogicOperateActivity.RequeseUsePuzzleDebris(itemId, index);
        }
        #endregion
    }
}
