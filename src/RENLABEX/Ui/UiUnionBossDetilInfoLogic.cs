/*
 * Drives the union boss main window. Open queues the window prefab and two panel prefabs before
 * base.Open, NextOpenTime works out when the boss can next be called, and OnClickTheGoto sends the
 * player's character to the boss position. All of its state is read from
 * CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager; the class keeps no fields of its
 * own.
 */
using System;
using RENLABEX.Game;
using RENLABEX.Ui;
using RENLABEX.Data;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiUnionBossDetilInfoLogic:UiFrameViewLogic
    {
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/ui_GuildBoss_MainWindow.prefab";
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/GuildBossMain_RewardModel.prefab";
        public const string strItemStarPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/GuildBossMain_StarTableModel.prefab";
        #region 初始化管理
        public override void Open()
        {
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi,false);
            AddNeedResources(strItemPath, TUiResourceType.EPanel,false);
            AddNeedResources(strItemStarPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void InitLogic()
        {
            base.InitLogic();
        }
        public override void Close()
        {
            base.Close();
        }
        #endregion

        #region 属性
        /// <summary>
        /// 下次开启时间;
        /// </summary>
        public DateTime NextOpenTime
        {
            get {
                // Two cases look up the activity row whose id is the union activity's
                // ActivityData.para_2 and return LogicActivity.GetNextOpen for it. The first is a
                // boss already called today; the second is an activity that is not Open with no
                // fight running. A null activity info, a failed lookup or any other case returns
                // the current time.
                if (CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.UnionActivityInfo != null)
                {
                    if (CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.UnionActivityInfo != null && !CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.IsCanCallBossToday)
                    {
                        //今天已经召唤过boss了,计算下次召唤时间;
                        int nId = CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.UnionActivityInfo.ActivityData.para_2;
                        ActiveBaseData activeBase;
                        if(AData<ActiveBaseData>.Dict.TryGetValue(nId, out activeBase))
                        {
                            return CGameMaster.Instance.MoudlePlay.LogicActivity.GetNextOpen(activeBase);
                        }
                    }
                    // Also reached when the first case's lookup fails. It uses the same para_2 id,
                    // so that lookup fails again and the property falls through to DateTime.Now.
                    if(CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.UnionActivityInfo != null && CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.UnionActivityInfo.ActiveState != E_UnionActivityState.Open && !CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.isFinghting)
                    {
                        //今开今天没有召唤过boss且没有开启召唤boss的活动
                        int nid = CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.UnionActivityInfo.ActivityData.para_2;
                        ActiveBaseData activeData;
                        if (AData<ActiveBaseData>.Dict.TryGetValue(nid, out activeData))
                        {
                            return CGameMaster.Instance.MoudlePlay.LogicActivity.GetNextOpen(activeData);
                        }
                    }
                }
                return DateTime.Now;
            }
        }
        #endregion

        public void OnClickTheGoto()
        {
            UnionBossManager aUnionBossManager = CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager;
            if (aUnionBossManager.BossState == UnionBossManager.UnionBossState.Not_Open_Level)
            {
                // Below the union or player level limit, a notice with both limits from the
                // activity's OpenCondition is shown, and nothing else happens.
                CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90098203, aUnionBossManager.UnionActivityInfo.ActivityData.OpenCondition.UnionLimitLevel,aUnionBossManager.UnionActivityInfo.ActivityData.OpenCondition.PlayerLimitLevel));
                return;
            }
            if (aUnionBossManager.BossState == UnionBossManager.UnionBossState.Not_Open_Time)
            {
                // Outside the open time, only a notice is shown.
                CGameMaster.Instance.MoudlePlay.ShowNotice(90095329);
                return;
            }
            // The path targets the configured the_boss_pos. It is handed to the player's own
            // controller as a FindPath control.
            CUnionFindPath Path = new CUnionFindPath(E_FindPathLevel.User);//创建寻路对象
            Path.BSvPos = true;
            Path.V3Set = UnionConfigData.GetData().the_boss_pos;

            CGameMaster.Instance.MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, Path);
            // Once the path is applied, this window and the union main frame window both close.
            Close();
            CGameMaster.Instance.MoudlePlay.CloseUiMainFrameLogic(E_UIForType.UI_Union);
        }

    }
}
