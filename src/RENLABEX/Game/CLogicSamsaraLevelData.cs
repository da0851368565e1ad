/*
 * Holds client-side state for the samsara mirror mode: per-level records with their daily
 * first-clear reward state, and a live combat record that server progress and boss messages keep
 * updated. Both classes look up their table row in AData<SamsaraLevelData> only on first access.
 * FindNextSamsaraPoint walks the player toward the nearest organ named in that row, turning
 * auto-fight off for the walk. OnFindPathEnd detaches itself and turns auto-fight back on only
 * while the combat record has not been released.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;
using LiteCommon;
using message;


namespace RENLABEX.Game
{
    /// <summary>
    /// 轮回镜层级数据  类型  第一次通关奖励已经领取
    /// </summary>
    public class SamsaraLevelModel
    {
        public ESamsaraLevelState eSamsaraType;                         //镜子类型，目前应该直接从表里读取

        public int nSamsaraLevelID;                                     //镜子ID

        public RENLABEX.Data.SamsaraLevelData Template
        {
            get 
            {
                // The table lookup runs only while aData is null. A missing key leaves it null, so
                // every later access tries the lookup again.
                if (aData == null)
                {
                    AData<SamsaraLevelData>.Dict.TryGetValue(nSamsaraLevelID, out aData);
                }
                return aData; 
            }          
        }

        SamsaraLevelData aData;

        /// <summary>
        /// True for NoReceive or CanReceive, so a level counts as having an award even before it
        /// can be claimed. None or any other state gives false.
        /// </summary>
        public bool BHasAward { get{ return eDayRewardState == EDayRewardState.NoReceive || eDayRewardState == EDayRewardState.CanReceive; } }

        public EDayRewardState eDayRewardState = EDayRewardState.None;  //今日首通是否已经过

        public SamsaraLevelModel(int _nSamsaraLevelID, ESamsaraLevelState eType)
        {
            this.nSamsaraLevelID = _nSamsaraLevelID;
            this.eSamsaraType = eType;
        }

        public SamsaraLevelModel(RENLABEX.Data.SamsaraLevelData _aData, ESamsaraLevelState eType, EDayRewardState _eDayRewardState)
        {
            // With a null row, nSamsaraLevelID stays 0 and aData stays null, so Template later
            // looks up key 0.
            if (_aData != null)
            {
                nSamsaraLevelID = _aData.iId;
            }

            this.aData = _aData;

            UpdateLevelParam(eType, _eDayRewardState);
        }

        public void UpdateLevelParam(ESamsaraLevelState eType, EDayRewardState _eDayRewardState)
        {
            this.eSamsaraType = eType;
            this.eDayRewardState = _eDayRewardState;
        }

        public void SetUpFirstRewardState(EDayRewardState eType)
        {
            eDayRewardState = eType;
        }
    }

    /// <summary>
    /// 轮回镜镜子数据
    /// </summary>
    public class SamsaraCombatModel
    {
        public int nSamsaraId { get; private set; }                     //轮回镜ID

        public int nResidueTime { get; private set; }                   //剩余时间

        public int nCurrPoint { get; private set; }                     //当前积分

        bool bInCombat = false;

        public RENLABEX.Data.SamsaraLevelData TempLate
        {
            get
            {
                if (aData == null)
                {
                    AData<SamsaraLevelData>.Dict.TryGetValue(nSamsaraId, out aData);
                }
                return aData;
            }
        }

        SamsaraLevelData aData;

        public int nBossId;                                              //boss ID

        public string strBossName;                                       //boss名字

        public delegate void DelegateUpdateProgress();

        public DelegateUpdateProgress EventUpdateProgress;

        CMoudlePlay aMoudlePlay;

        public SamsaraCombatModel(SUpdateMirrorInstanceProgressMsg965 msg)
        {
            nSamsaraId = msg.mirrorId;

            // No handler can be attached yet during construction, so EventUpdateProgress does not
            // fire for the first message.
            SetUp(msg);                   

            bInCombat = true;

            return;
        }

        public void Release()
        {
            bInCombat = false;
        }

        public void SetUp(SUpdateMirrorInstanceProgressMsg965 msg)
        {
            // Overwrites points, time and boss, then notifies listeners once all fields are set.
            nCurrPoint = msg.currPoint;

            nResidueTime = msg.lastTime;

            nBossId = msg.bossId;

            strBossName = msg.bossName;

            if (EventUpdateProgress != null)
                EventUpdateProgress();
        }

        public void SetUpBoss(SMirrorInstanceBossBornMsg966 msg)
        {
            // Updates only the boss fields and raises no EventUpdateProgress, so listeners see the
            // new boss at the next progress message.
            nBossId = msg.bossId;
            strBossName = msg.bossName;
        }

        public bool IsBoss()
        {
            // Both a nonzero id and a non-empty name are needed; either one alone gives false.
            if (nBossId != 0 && !string.IsNullOrEmpty(strBossName))
                return true;
            else
                return false;
        }

        //查找最近的副本机关点
        public bool FindNextSamsaraPoint(CMoudlePlay _aMoudlePlay)
        {
            // Kept so OnFindPathEnd can reach the world and auto-fight after the walk.
            aMoudlePlay = _aMoudlePlay;

            if (TempLate == null)
                return false;

            if (aMoudlePlay != null && aMoudlePlay.World != null && aMoudlePlay.World.Self != null && aMoudlePlay.World.SelfController != null)
            {
                CSprite organSprite = null;
                // Elite organs are tried in table order, and the first one present in the world
                // wins. Boss organs are used only if none is found.
                for (int i = 0; i < TempLate.arrEliteOrgan.Length; i++)
                {
                    organSprite = aMoudlePlay.World.GetOrganSpriteByModelId(TempLate.arrEliteOrgan[i], false);
                    if (organSprite != null)
                    {
                        break;
                    }
                }

                if (organSprite == null)
                {
                    if (TempLate.arrBossOrgan != null)
                    {
                        for (int i = 0; i < TempLate.arrBossOrgan.Length; i++)
                        {
                            organSprite = aMoudlePlay.World.GetOrganSpriteByModelId(TempLate.arrBossOrgan[i], false);
                            if (organSprite != null)
                            {
                                break;
                            }
                        }
                    }
                }

                if (organSprite != null)
                {
                    // The threshold is half the configured auto-fight distance. For example, a
                    // distance of 10 gives 5: at 4 the method returns true without walking.
                    if (Vector3.Distance(aMoudlePlay.World.Self.Position, organSprite.Position) < Data.GameConfigData.Get().auto_fight_distance * 0.5f)
                    {
                        return true;
                    }
                    else
                    {
                        // Auto-fight stays off while walking. OnFindPathEnd turns it back on.
                        aMoudlePlay.LogicAutoFight.FightAutoing = false;
                        CCPFindPath aPara = new CCPFindPath(0, E_FindPathLevel.User, organSprite.Position);
                        // Removing before adding leaves exactly one subscription of this handler,
                        // even if this method runs again before the last walk ends.
                        aMoudlePlay.World.SelfController.EventFindPathEnd -= OnFindPathEnd;
                        aMoudlePlay.World.Self.Stop();
                        aMoudlePlay.World.SelfController.EventFindPathEnd += OnFindPathEnd;
                        aMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, aPara);
                        // Returns true once the walk has started, before the player arrives.
                        return true;
                    }
                }
                else
                {
                    BLog.E("轮回镜里没有找到相应的机关点");
                }
            }

            // Also reached when the world, player or controller is not ready, with no log.
            return false;
        }

        void OnFindPathEnd(bool bArrive, CFindPathParaBase aFindPathPara)
        {
            // The handler is detached even after Release; auto-fight is not restored then, since
            // the run's end turned it off.
            if (aMoudlePlay.World.SelfController == null)
            {
                return;
            }
            aMoudlePlay.World.SelfController.EventFindPathEnd -= OnFindPathEnd;
            if (!bInCombat)
            {
                return;
            }

            // Runs whether or not bArrive is true, so auto-fight resumes even after a failed walk.
            aMoudlePlay.LogicAutoFight.FightAutoing = true;
        }
    }
}
