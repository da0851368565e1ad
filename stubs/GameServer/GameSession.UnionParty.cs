// Stand-in of the game's servers: the union party (unionactivity 6), held at the bonfire of the union territory (unionconfig's
// party_fire_pos). The chairman or a vice-chairman standing there starts it (829): its members get its end, party_time on (815). A member at the
// bonfire asks for its bonfires (856 -> 819) and lights a free one for party_fire_price Gold (818: its cooldown to all, 819, and
// the members' part in the party, 817, which 816 asks for too). At its end the members get its list (821) and its close (922);
// the list is the last party's (853 -> 854). From unionconfig's party_question_first on, every party_question_length and
// party_question_interval, the party asks its members a question of the question table's party rows (820; 856 asks for the
// one under way); a member's line in the union chat is its answer (855: right when it is one of the row's answers), a right
// one its part's question and the row's score.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The party's activity (unionactivity); a bonfire's cooldown once lit (s) and the active points a fire gives.</summary>
        const int PartyActivity = 6;
        const int PartyFireCooldown = 60;
        const int PartyFirePoints = 10;
        /// <summary>The question table's rows (question_type1) that the party asks.</summary>
        const int PartyQuestionType = 4;

        /// <summary>The chairman or a vice-chairman starts the party; one under way stays.</summary>
        void OnOpenUnionParty(COpenUnionPartyMsg829 msg)
        {
            UnionState union = Role.Union;
            var open = new BOpenUnionPartyMsg815();
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                if (union == null || UnionJob(union, Role) != UnionChairman && UnionJob(union, Role) != UnionViceChairman || union.PartyEnd > Now())
                {
                    return;
                }
                union.PartyEnd = open.partyResidueTime = Now() + Tables.Int(UnionConfig(), "party_time") / 1000;
                union.PartyActive.Clear();
                union.PartyQuestionEnd = 0;
                System.Array.Clear(union.PartyFires, 0, union.PartyFires.Length);
                members = union.Members.FindAll(member => member.Session != null);
            }
            SendToEach(members, 815, open);
            System.Threading.Tasks.Task.Delay((open.partyResidueTime - Now()) * 1000).ContinueWith(done => EndParty(union));
            // The questions start party_question_first after the start, each party_question_length long, the next one
            // party_question_interval after its end, while the party lasts (as the client counts them, CUnionPartyBuildInfo).
            Dictionary<string, string> config = UnionConfig();
            int length = Tables.Int(config, "party_question_length") / 1000;
            int cycle = length + Tables.Int(config, "party_question_interval") / 1000;
            for (int ask = Now() + Tables.Int(config, "party_question_first") / 1000, n = 0; cycle > 0 && ask < open.partyResidueTime; ask += cycle, n++)
            {
                int question = n;
                int end = ask + length;
                System.Threading.Tasks.Task.Delay((ask - Now()) * 1000).ContinueWith(done => AskPartyQuestion(union, open.partyResidueTime, question, end));
            }
        }

        /// <summary>The party's n-th question (its party rows in turn) to its members, where that party still goes on.</summary>
        void AskPartyQuestion(UnionState union, int partyEnd, int n, int end)
        {
            List<Dictionary<string, string>> questions = Tables.Rows("question").FindAll(row => Tables.Int(row, "question_type1") == PartyQuestionType);
            var ask = new SUnionPartyQuestionMsg820();
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                if (union.PartyEnd != partyEnd || questions.Count == 0)
                {
                    return;
                }
                union.PartyQuestion = ask.questionId = Tables.Int(questions[n % questions.Count], "id");
                union.PartyQuestionEnd = ask.endTime = end;
                union.PartyAnswered.Clear();
                members = union.Members.FindAll(member => member.Session != null);
            }
            SendToEach(members, 820, ask);
        }

        /// <summary>
        /// A member's line in the union chat while a question of the party is asked: right where it is one of the row's
        /// answers (as written, any case), which adds the row's score to its part once; a wrong one is told so.
        /// </summary>
        void AnswerPartyQuestion(string line)
        {
            UnionState union = Role.Union;
            var result = new SPartyQuestionResultMsg855();
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                if (union == null || union.PartyQuestionEnd <= Now() || union.PartyAnswered.Contains(Role.Info.roleId))
                {
                    return;
                }
                Dictionary<string, string> question = Tables.Row("question", union.PartyQuestion);
                result.result = System.Array.Exists(question["answers"].Split(','),
                    answer => string.Equals(question["answer" + answer].Trim(), line.Trim(), System.StringComparison.OrdinalIgnoreCase));
                if (result.result)
                {
                    union.PartyAnswered.Add(Role.Info.roleId);
                    UnionPartyActiveInfo part = PartyPart(union);
                    part.activeNum += int.Parse(question["score"].Split(',')[0]);
                    part.questionNum++;
                }
                members = union.Members.FindAll(member => member.Session != null);
            }
            Send(855, result);
            if (result.result)
            {
                SendToEach(members, 817, PartyActive(union));
            }
        }

        /// <summary>The party over: its members get its list and its end; the list is the last party's.</summary>
        void EndParty(UnionState union)
        {
            var end = new SEndPartyMsg821();
            var close = new SUnionActiveEndMsg922();
            close.unionActiveId = PartyActivity;
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                end.unionPartyActiveInfo.AddRange(union.PartyActive);
                union.LastParty.Clear();
                union.LastParty.AddRange(union.PartyActive);
                union.LastParty.Sort((a, b) => b.activeNum - a.activeNum);
                members = union.Members.FindAll(member => member.Session != null);
            }
            SendToEach(members, 821, end);
            SendToEach(members, 922, close);
        }

        /// <summary>The party's bonfires: each one's cooldown end (the client asks for them with state 1 or 0).</summary>
        SUpdateBonfireInfoMsg819 PartyFires(UnionState union)
        {
            var fires = new SUpdateBonfireInfoMsg819();
            for (int i = 0; i < union.PartyFires.Length; i++)
            {
                var fire = new FireCD();
                fire.index = i;
                fire.fireCD = union.PartyFires[i];
                fires.fireCD.Add(fire);
            }
            return fires;
        }

        void OnPartyInfo(CPartyInfoMsg856 msg)
        {
            UnionState union = Role.Union;
            if (union == null || union.PartyEnd <= Now())
            {
                return;
            }
            if (msg.state != 2)
            {
                Send(819, PartyFires(union));
            }
            // State 2 or 0: the question under way.
            if (msg.state != 1 && union.PartyQuestionEnd > Now())
            {
                var ask = new SUnionPartyQuestionMsg820();
                ask.questionId = union.PartyQuestion;
                ask.endTime = union.PartyQuestionEnd;
                Send(820, ask);
            }
        }

        SUnionPartyActiveListMsg817 PartyActive(UnionState union)
        {
            var list = new SUnionPartyActiveListMsg817();
            list.unionPartyActiveInfo.AddRange(union.PartyActive);
            return list;
        }

        void OnPartyActive(CUnionPartyActiveListMsg816 msg)
        {
            if (Role.Union != null)
            {
                Send(817, PartyActive(Role.Union));
            }
        }

        /// <summary>A member lights a free bonfire of the party for its Gold: the fire's points and count are its part in the party.</summary>
        void OnAddPartyFire(CAdditionFireMsg818 msg)
        {
            UnionState union = Role.Union;
            int price = Tables.Int(UnionConfig(), "party_fire_price");
            int fire = union == null ? -1 : System.Array.FindIndex(union.PartyFires, end => end <= Now());
            if (fire < 0 || union.PartyEnd <= Now() || Role.Coin(Gold) < price)
            {
                return;
            }
            AddCoin(Gold, -price);
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                union.PartyFires[fire] = Now() + PartyFireCooldown;
                UnionPartyActiveInfo part = PartyPart(union);
                part.activeNum += PartyFirePoints;
                part.fireNum++;
                members = union.Members.FindAll(member => member.Session != null);
            }
            SendToEach(members, 819, PartyFires(union));
            SendToEach(members, 817, PartyActive(union));
        }

        /// <summary>The role's part in the party (under SocialLock), new at its first fire or answer.</summary>
        UnionPartyActiveInfo PartyPart(UnionState union)
        {
            UnionPartyActiveInfo part = union.PartyActive.Find(p => p.roleId == Role.Info.roleId);
            if (part == null)
            {
                part = new UnionPartyActiveInfo();
                part.roleId = Role.Info.roleId;
                part.roleName = Role.Info.roleName;
                union.PartyActive.Add(part);
            }
            return part;
        }

        /// <summary>The last party's members by their active points.</summary>
        void OnLastPartyActive(CLastPartyActiveListMsg853 msg)
        {
            var ret = new SLastPartyActiveResultListMsg854();
            foreach (UnionPartyActiveInfo part in Role.Union != null ? Role.Union.LastParty : new List<UnionPartyActiveInfo>())
            {
                var rank = new LastPartyActiveRankInfo();
                rank.roleName = part.roleName;
                rank.activeNum = part.activeNum;
                ret.lastPartyActiveRankInfo.Add(rank);
            }
            Send(854, ret);
        }
    }
}
