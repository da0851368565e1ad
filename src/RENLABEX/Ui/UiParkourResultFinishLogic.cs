/*
 * Builds the parkour result model from the end-of-run server message and drives the parkour end
 * window. ParkourResultModel copies the win flag, used time, least time, remaining times and
 * activity id, builds the sorted award list, and loads the activity's run data on first access.
 * The window logic queues its prefabs, picks a victory effect from the first reward tier whose
 * time the run met, closes the in-combat window when quitting and sends a restart request.
 */
using UnityEngine;
using RENLABEX.Data;
using Game = RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    public class ParkourResultModel : ResultModelBase
    {
        ActivityRunData aData;

        public int nLeastTime { get; private set; }
        public int nParkourActivityId { get; private set; }
        public int nRemainTimes { get; private set; }

        public ActivityRunData TempLate
        {
            get 
            {
                // The lookup result is cached; a failed lookup leaves aData null, so the next read
                // tries again.
                if (aData == null)
                    LiteExtra.AData<ActivityRunData>.Dict.TryGetValue(nParkourActivityId, out aData);
                return aData;
            }
        }

        public ParkourResultModel(SParkourEndMsg20110 msg)
        {
            bWin = msg.result;
            nNowUseTime = msg.useTime;
            nLeastTime = msg.leastTime;
            nRemainTimes = msg.remainTimes;
            nParkourActivityId = msg.parkourActivityId;
            // Awards are built and sorted by the base class's InitAwardItem.
            InitAwardItem(msg.dropItems);
        }
    }

    public class UiParkourResultFinishLogic : UiResultFinishLogicBase<ParkourResultModel>
    {
        public const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ParkourWindow/ui_Parkour_EndWindow.prefab";
        public const string strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
        public UiParkourResultFinishLogic(Game.CMoudlePlay aMoudlePlay)
            :base(aMoudlePlay)
        {
        }

        public override void Open()
        {
            AddNeedResources(strPathUi, TUiResourceType.EUi, false);
            AddNeedResources(strItemPanelPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override int GetVictoryEffectId()
        {
            // Stays 0 when no tier matches, and GetVictoryEffectIdByGrade maps 0 to effect id 0.
            int grade = 0;
            for (int i = 0; i < ResultModel.TempLate.personal_reward.Length; i++)
            {
                // Tiers are scanned in array order and the first with time at least nNowUseTime
                // wins; for example, with tiers at 30 and 60 and a used time of 45, the 60 tier's
                // grade is taken.
                if (ResultModel.nNowUseTime <= ResultModel.TempLate.personal_reward[i].time)
                {
                    grade = ResultModel.TempLate.personal_reward[i].grade;
                    break;
                }
            }
            return GetVictoryEffectIdByGrade(grade);
        }

        /// <summary>
        /// 关闭副本对应的UI
        /// </summary>
        protected override void CloseInstanceUI()
        {
            // Runs from QuitInstance before the quit message is sent.
            MoudlePlay.LogicParkour.ParkourInCombatUiLogic.Close();
        }

        public override void OnClickRestart(int instanceId)
        {
            MoudlePlay.LogicParkour.SendCStartParkourInstanceMsg20107(instanceId);
        }
    }
}
