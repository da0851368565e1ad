// Stand-in of the game's servers: the dragon vein battle's leader vote, each side's own. A side's first member in the
// battle begins its vote: its candidates are the three members of its union signed up for the battle with the most battle
// power (the vote window's king and guards). A member entering the battle finds the vote's stage (498, SelectLeader) and
// its side's vote (484: the candidates, its own vote, the leader chosen, whom the client takes as the leader over 302's,
// the chairman till the vote chose one). It votes once (485; a second vote, a role not on the list or a member not in the
// battle changes nothing) and its window asks for the counts (487 -> 488). Once every member of the side signed up has
// voted, the candidate with the most votes (the first of them on a tie) leads the side: its members in the battle are told
// (486) and the battle's stage turns to Battle for them (498, which opens the leader's window), and one entering later
// finds both (484, 498).
using System;
using System.Collections.Generic;
using System.Linq;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>A side's leader vote in a battle: its candidates, each member's vote (the candidate voted for), and the leader
        /// chosen (null until then).</summary>
        public class DragonVeinVote
        {
            public readonly List<RoleState> Candidates = new List<RoleState>();
            public readonly Dictionary<RoleState, RoleState> Votes = new Dictionary<RoleState, RoleState>();
            public RoleState Leader;

            /// <summary>The votes for the candidate.</summary>
            public int VotesFor(RoleState candidate)
            {
                return Votes.Values.Count(voted => voted == candidate);
            }
        }

        /// <summary>The vote of the role's side in the territory's battle, which its first member in it begins (under SocialLock).</summary>
        DragonVeinVote DragonVeinVoteOf(int captureId)
        {
            DragonVeinVote vote;
            if (!m_server.DragonVeinVotes.TryGetValue((captureId, Role.Union), out vote))
            {
                vote = new DragonVeinVote();
                vote.Candidates.AddRange(DragonVeinSigned(captureId).OrderByDescending(member => member.Info.battlePower).Take(3));
                m_server.DragonVeinVotes[(captureId, Role.Union)] = vote;
            }
            return vote;
        }

        /// <summary>The leader of the role's side in the battle, chosen by its vote (null until then).</summary>
        RoleState DragonVeinLeader(int captureId)
        {
            lock (m_server.SocialLock)
            {
                return DragonVeinVoteOf(captureId).Leader;
            }
        }

        /// <summary>The role entering the battle finds the vote's stage and the vote.</summary>
        void FindDragonVeinVote()
        {
            var begin = new BBeginSelectLeaderMsg484();
            lock (m_server.SocialLock)
            {
                DragonVeinVote vote = DragonVeinVoteOf(Role.DragonVeinBattle);
                foreach (RoleState candidate in vote.Candidates)
                {
                    begin.selectInfo.Add(new DragonRoleInfo { roleId = candidate.Info.roleId, name = candidate.Info.roleName, career = candidate.Info.careerId,
                        camp = candidate.Info.camp, unionName = Role.Union.Name, compower = candidate.Info.battlePower, sex = candidate.Info.sex,
                        avatar = candidate.Info.avatar ?? new Avatar(), unionId = Role.Union.Id, beSelectNum = vote.VotesFor(candidate) });
                }
                RoleState mine;
                begin.selectRoleId = vote.Votes.TryGetValue(Role, out mine) ? mine.Info.roleId : 0;
                begin.leaderId = vote.Leader != null ? vote.Leader.Info.roleId : 0;
            }
            Send(484, begin);
        }

        void OnSelectDragonLeader(CSelectDragonLeaderMsg485 msg)
        {
            int captureId = Role.DragonVeinBattle;
            var chosen = new List<RoleState>();
            RoleState leader;
            lock (m_server.SocialLock)
            {
                if (!InDragonVeinBattle(Role))
                {
                    return;
                }
                DragonVeinVote vote = DragonVeinVoteOf(captureId);
                RoleState candidate = vote.Candidates.Find(member => member.Info.roleId == msg.roleId);
                if (candidate == null || vote.Votes.ContainsKey(Role) || vote.Leader != null)
                {
                    return;
                }
                vote.Votes[Role] = candidate;
                if (!DragonVeinSigned(captureId).All(vote.Votes.ContainsKey))
                {
                    return;
                }
                vote.Leader = leader = vote.Candidates.OrderByDescending(vote.VotesFor).First();
                chosen = Role.Union.Members.FindAll(member => member.DragonVeinBattle == captureId && InDragonVeinBattle(member));
            }
            DateTime end;
            DragonVeinStage(m_server, out end);
            foreach (RoleState member in chosen)
            {
                member.Session.Send(486, new BSelectDragonLeaderResult486 { hitRoleId = leader.Info.roleId });
                member.Session.Send(498, DragonVeinBattleStageOf(true, end));
            }
        }

        void OnRequestLeaderSelectCount(CRequestLeaderSelectCountMsg487 msg)
        {
            var ret = new SDragonLeaderSelectCountMsg488();
            lock (m_server.SocialLock)
            {
                if (InDragonVeinBattle(Role))
                {
                    DragonVeinVote vote = DragonVeinVoteOf(Role.DragonVeinBattle);
                    foreach (RoleState candidate in vote.Candidates)
                    {
                        ret.countInfo.Add(new LeaderSelectCount { roleId = candidate.Info.roleId, count = vote.VotesFor(candidate) });
                    }
                }
            }
            Send(488, ret);
        }
    }
}
