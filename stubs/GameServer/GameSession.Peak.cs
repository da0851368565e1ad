// Stand-in of the game's servers: the peak level. The server's levels are sealed at gameconfig's last seal_level (the
// peak seal, level 60) until the peak opens: a role's level stops there, and the roles that reach it are ranked by the
// time they took (the first one's announcement, 1119, is not sent: its window, UiTopGradeTipsLogic's, has no view in
// the source, and once open it would hold every later popup back). The peak opens when 100 roles reached it, or by itself
// PeakOpenDelay after the first (the console's "open peak" opens it now): a role at the seal is told (1486, 1487: the peak window with its Open) and opens its peak levels
// (1488), past which its levels rise again. The seal's state (1486) and the peak's info (1117) come on entering; the
// peak window's ranks (1124 -> 1118) and rewards: gameconfig's level60_rewards for a role at the seal, peakrank_rewards
// for the first five (1120 -> 116, 1137).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The roles the peak waits for; E_ServerLevelType's states: no seal, the peak seal, the role's peak levels open, its peak open to it.</summary>
        public const int PeakRoles = 100;
        static readonly TimeSpan PeakOpenDelay = TimeSpan.FromDays(3);
        const int NormalLevel = 1;
        const int PeakSeal = 3;
        const int PeakLevel = 4;
        const int PeakLevelOpen = 6;
        /// <summary>The rewards' requests and the kinds 1137 names them by (CLogicTopGrade.RewardReqType).</summary>
        const int TopRankReward = 3;
        const int FullLevelReward = 4;
        const int RankedRewards = 5;

        static int SealLevel
        {
            get
            {
                string[] seals = Tables.Rows("gameconfig")[0]["seal_level"].Split(',');
                return int.Parse(seals[seals.Length - 1]);
            }
        }

        /// <summary>Whether the role's level stops at the seal: until it opens its peak levels.</summary>
        bool Sealed
        {
            get { return !Role.PeakOpened; }
        }

        /// <summary>The seal's state for the role (E_ServerLevelType).</summary>
        int SealState()
        {
            if (Role.PeakOpened)
            {
                return PeakLevel;
            }
            return m_server.PeakOpen && Role.Info.level >= SealLevel ? PeakLevelOpen : (m_server.PeakOpen ? NormalLevel : PeakSeal);
        }

        /// <summary>The seal's state (the first time the role is in it, isFirst) and the peak's info.</summary>
        void EnteredPeak()
        {
            SendSealState();
        }

        void SendSealState()
        {
            int state = SealState();
            Send(1486, new SUpdateServerSealLevelMsg1486 { currServerSealLevel = SealLevel, realState = state, isFirst = Role.SealStateShown != state });
            Role.SealStateShown = state;
            SendPeakInfo();
        }

        /// <summary>The peak window's info: the server's days and level, the role's rewards, whether the peak is open.</summary>
        void SendPeakInfo()
        {
            var ret = new SPeakFunctionInfoMsg1117();
            ret.openDays = (int)(DateTimeOffset.UtcNow - m_server.Started).TotalDays + 1;
            ret.currServerLevel = m_server.PeakOpen ? Tables.Int(Tables.Rows("gameconfig")[0], "player_max_level") : SealLevel;
            ret.peakFunctionIsOpen = m_server.PeakOpen;
            lock (m_server.PeakRanks)
            {
                ret.peakOpenTime = m_server.PeakOpen || m_server.PeakRanks.Count == 0 ? 0 : (long)(m_server.Started + TimeSpan.FromSeconds(m_server.PeakRanks[0].PeakTime) + PeakOpenDelay - DateTimeOffset.UtcNow).TotalMilliseconds;
                int rank = m_server.PeakRanks.IndexOf(Role);
                ret.fullLevelState = rank < 0 ? 0 : (Role.PeakRewards.Contains(FullLevelReward) ? 2 : 1);
                ret.rankState = rank < 0 || rank >= RankedRewards ? 0 : (Role.PeakRewards.Contains(TopRankReward) ? 2 : 1);
            }
            Send(1117, ret);
        }

        /// <summary>A role that reached the seal is ranked (the first starts the peak's clock); the hundredth opens the peak; at the seal with the peak open, its Open is offered.</summary>
        void PeakLevelRaised(int old)
        {
            if (old >= SealLevel || Role.Info.level < SealLevel)
            {
                return;
            }
            int count;
            lock (m_server.PeakRanks)
            {
                m_server.PeakRanks.Add(Role);
                Role.PeakTime = (long)(DateTimeOffset.UtcNow - m_server.Started).TotalSeconds;
                count = m_server.PeakRanks.Count;
            }
            if (count == 1)
            {
                StandInServer server = m_server;
                server.PeakTimer = new System.Threading.Timer(state => server.Open("peak"), null, PeakOpenDelay, System.Threading.Timeout.InfiniteTimeSpan);
            }
            if (count == PeakRoles)
            {
                m_server.Open("peak");
            }
            else if (m_server.PeakOpen)
            {
                PeakOpened();
            }
            else
            {
                SendPeakInfo();
            }
        }

        /// <summary>The peak is open: a role at the seal is told, with the peak window; the others get the peak's info.</summary>
        public void PeakOpened()
        {
            if (Role.Info.level >= SealLevel && !Role.PeakOpened)
            {
                SendSealState();
                Send(1487, new SPeakLevelOpenUpdateMsg1487());
            }
            else
            {
                SendPeakInfo();
            }
        }

        /// <summary>The ranks: how many reached the seal, and the first five (ten for the peak window's own list).</summary>
        void OnPeakRanks(COpenPeakUIMsg1124 msg)
        {
            var ret = new SPeakRankInfoMsg1118();
            lock (m_server.PeakRanks)
            {
                ret.fullLevelCount = m_server.PeakRanks.Count;
                for (int i = 0; i < m_server.PeakRanks.Count && i < (msg.type == 3 ? 10 : 5); i++)
                {
                    LoginRoleInfo info = m_server.PeakRanks[i].Info;
                    ret.fiveRankInfo.Add(new PeakRankInfo { index = i + 1, roleid = info.roleId, roleName = info.roleName, career = info.careerId, time = m_server.PeakRanks[i].PeakTime });
                }
            }
            Send(1118, ret);
        }

        /// <summary>A reward the role may take (at the seal; among the first five) goes to its bag, once.</summary>
        void OnTakePeakAward(CTakePeakAwardMsg1120 msg)
        {
            bool taken;
            lock (m_server.PeakRanks)
            {
                int rank = m_server.PeakRanks.IndexOf(Role);
                taken = (msg.type == FullLevelReward && rank >= 0 || msg.type == TopRankReward && rank >= 0 && rank < RankedRewards) && Role.PeakRewards.Add(msg.type);
            }
            if (taken)
            {
                GiveItems(Tables.Rows("gameconfig")[0][msg.type == FullLevelReward ? "level60_rewards" : "peakrank_rewards"]);
            }
            Send(1137, new STakePeakAwardResultMsg1137 { result = taken, takeType = msg.type == FullLevelReward ? 2 : 1 });
        }

        /// <summary>The role at the seal opens its peak levels once the peak is open: its levels rise past the seal.</summary>
        void OnOpenPeakLevel(COpenPeakLevelMsg1488 msg)
        {
            if (SealState() == PeakLevelOpen)
            {
                Role.PeakOpened = true;
            }
            SendSealState();
        }
    }
}
