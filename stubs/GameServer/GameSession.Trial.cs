// Stand-in of the game's servers: the trials (proveconfig). The role's challenges left of each trial type (a type not yet
// fought has its challenge_time), all open, and its trial points (of TrialPointsMax) are sent as it enters the world and
// as they change (SUpdateTrialNumMsg1176), and those of the new trials' experience trial (45000005, of the old trials'
// first type) with them (SGetNormalTranscriptResultMsg2329, with the mount, pet and soldier trials: GameSession.NewTrial.cs). A trial
// entered (CEnterTrialMsg1154) by a role of its level_need with a challenge left is matched at once with the role alone
// (STrialEnterMsg1173); its agreement (CMemberAgreeMsg1172) is counted (STrialUpdateAgreeNumMsg1174) and takes a
// challenge: the role goes to the trials' map with one wave, a monster (a fight, GameSession.Adventure.cs), where the
// trial starts by its kind (1158, 1160, 1165, 1166); the wave killed ends it (STrialEndMsg1157: its drop_list into the
// bag and the trial points earned); quitting (424) brings the role back. A refusal closes the panel
// (SCancelAgreePanelMsg1175). A trial key used from the bag (CRoleUseItem142, the bag part) is one challenge more of the
// experience trial's type (SBuyNormalTranscriptResultMsg2333, which the new trials' window counts). The full trial points
// boost the trials' ratio to 2 (COpenDoubleRatioMsg1372 -> 1176, SOpenDoubleRatioResultMsg1373), which the list shows.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The trial points that fill the gauge, and those a trial passed earns (guesses: no table names them).</summary>
        const int TrialPointsMax = 100;
        const int TrialPointsEarned = 25;
        /// <summary>The trials' map (world_type 11, E_World_Trial), the sprite and the monster row of its wave.</summary>
        public const int TrialMap = 3045;
        public const int TrialWaveSprite = 750001;
        const int TrialWaveMonster = 40000001;
        /// <summary>How long (s) a trial runs, and how long after its end the result window leaves.</summary>
        const int TrialTime = 600;
        const int TrialLeaveTime = 300;
        /// <summary>The trial key (UiNewExpTrialInfoPanel's nTrialKeyID).</summary>
        public const int TrialKey = 50000195;

        void EnteredTrials()
        {
            SendTrials();
        }

        /// <summary>The challenges left of the trial type.</summary>
        int TrialsLeft(int type)
        {
            int left;
            if (!Role.TrialsLeft.TryGetValue(type, out left))
            {
                left = Role.TrialsLeft[type] = Tables.Int(Tables.Rows("proveconfig").Find(r => Tables.Int(r, "type") == type), "challenge_time");
            }
            return left;
        }

        void SendTrials()
        {
            var ret = new SUpdateTrialNumMsg1176();
            foreach (Dictionary<string, string> row in Tables.Rows("proveconfig"))
            {
                int type = Tables.Int(row, "type");
                if (!ret.trialNumInfo.Exists(info => info.type == type))
                {
                    ret.trialNumInfo.Add(new TrialNumInfo { type = type, num = TrialsLeft(type), isOpen = true, ratio = Role.TrialRatio });
                }
            }
            ret.isFirst = true;
            ret.activeCurrValue = Role.TrialPoints;
            ret.activeMaxValue = TrialPointsMax;
            Send(1176, ret);
            Dictionary<string, string> exp = Tables.Row("proveconfig", NewExpTrial);
            var trials = new SGetNormalTranscriptResultMsg2329();
            trials.info.Add(new GetNormalTranscriptResultInfo { type = Tables.Int(exp, "type"), currentTralId = NewExpTrial, todayleft = TrialsLeft(Tables.Int(exp, "type")) });
            AddNewTrials(trials);
            Send(2329, trials);
        }

        /// <summary>The new trials' experience trial (CLogicTrial.TrialGrottoesNewId).</summary>
        const int NewExpTrial = 45000005;

        void OnEnterTrial(CEnterTrialMsg1154 msg)
        {
            Dictionary<string, string> row = Role == null ? null : Tables.Rows("proveconfig").Find(r => Tables.Int(r, "type") == msg.type);
            if (row == null || Role.Info.level < Tables.Int(row, "level_need") || TrialsLeft(msg.type) <= 0)
            {
                return;
            }
            Role.TrialMatched = Tables.Int(row, "id");
            var ret = new STrialEnterMsg1173();
            ret.type = msg.type;
            ret.num = 1;
            ret.member.Add(new MatchResultMemberInfo { roleId = Role.Info.roleId, careerId = Role.Info.careerId, sex = Role.Info.sex, name = Role.Info.roleName });
            Send(1173, ret);
        }

        void OnMemberAgree(CMemberAgreeMsg1172 msg)
        {
            if (Role == null || Role.TrialMatched == 0)
            {
                return;
            }
            Dictionary<string, string> row = Tables.Row("proveconfig", Role.TrialMatched);
            Role.TrialMatched = 0;
            if (!msg.result)
            {
                Send(1175, new SCancelAgreePanelMsg1175());
                return;
            }
            Send(1174, new STrialUpdateAgreeNumMsg1174 { num = 1, agreeRoleId = Role.Info.roleId });
            int type = Tables.Int(row, "type");
            Role.TrialsLeft[type] = TrialsLeft(type) - 1;
            SendTrials();
            long start = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            bool started = false;
            var fight = new AdventureFight();
            fight.MapId = TrialMap;
            fight.BossSprite = TrialWaveSprite;
            fight.BossMonster = TrialWaveMonster;
            fight.X = 55;
            fight.Y = 55;
            fight.MaxHp = MonsterMaxHp;
            fight.Shown = session =>
            {
                if (!started)
                {
                    started = true;
                    session.StartTrial(row, (int)(start / 1000) + TrialTime);
                }
            };
            fight.Won = session => session.EndTrial(row, start);
            EnterFight(fight);
        }

        /// <summary>The trial's start by its kind: its one wave running, no countdown before it, its end time (s).</summary>
        void StartTrial(Dictionary<string, string> row, int end)
        {
            switch (Tables.Int(row, "type"))
            {
                case 1:
                    Send(1158, new STrialOneStartMsg1158 { instanceId = Tables.Int(row, "id"), currTime = 1, surplusTime = end, ratio = Role.TrialRatio });
                    break;
                case 2:
                    Send(1160, new STrialTwoStartMsg1160 { currTime = 1, surplusTime = end });
                    break;
                case 3:
                    Send(1165, new STrialThreeStartMsg1165 { currTime = 1, surplusTime = end });
                    break;
                case 4:
                    Send(1166, new STrialFourStartMsg1166 { surplusTime = end });
                    break;
            }
        }

        /// <summary>The wave killed: its one wave cleared, the time used, the drop_list (one each) and the points earned.</summary>
        void EndTrial(Dictionary<string, string> row, long start)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            Role.TrialPoints = Math.Min(TrialPointsMax, Role.TrialPoints + TrialPointsEarned);
            var end = new STrialEndMsg1157();
            end.currTime = 1;
            end.endDate = (int)(now - start);
            end.leaveCountDown = now / 1000 + TrialLeaveTime;
            end.param = TrialPointsEarned.ToString();
            end.reward.AddRange(DropReward(string.Join(",", Array.ConvertAll(row["drop_list"].Split(','), item => item + ":1"))));
            Send(1157, end);
            SendTrials();
        }

        /// <summary>The full trial points spent on the ratio 2 of every trial (the client asks only then, none boosted).</summary>
        void OnOpenDoubleRatio(COpenDoubleRatioMsg1372 msg)
        {
            bool boosted = Role.TrialPoints >= TrialPointsMax && Role.TrialRatio == 1;
            if (boosted)
            {
                Role.TrialPoints = 0;
                Role.TrialRatio = 2;
                SendTrials();
            }
            Send(1373, new SOpenDoubleRatioResultMsg1373 { result = boosted });
        }

        /// <summary>Trial keys used: as many challenges more of the experience trial's type.</summary>
        void UseTrialKeys(int count)
        {
            int type = Tables.Int(Tables.Row("proveconfig", NewExpTrial), "type");
            Role.TrialsLeft[type] = TrialsLeft(type) + count;
            Send(2333, new SBuyNormalTranscriptResultMsg2333 { type = type, result = 1, lastTimes = Role.TrialsLeft[type] });
            SendTrials();
        }
    }
}
