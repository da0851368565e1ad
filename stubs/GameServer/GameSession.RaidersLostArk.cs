// Stand-in of the game's servers: the treasure hunt (raiders of the lost ark) for a role (RaidersHunt keeps the
// server's). The window asks for the role's state (CRequestRaidersLostArkActMsg2658 -> SResponseRaidersLostArkActMsg2659:
// the state and when its phase ends), a sign-up (CStartSignRaidersLostArkMsg2629 -> SStartSignRaidersLostArkResultMsg2630)
// counts towards the line, and the automatic entry is kept (CAutoRaidersBattleOperateMsg2741,
// CGetAutoRaidersBattleStateMsg2742 -> SGetAutoRaidersBattleStateResult2743). A role signed up for the open line enters
// the hunt's first floor (CEnterRaidersLostArkWorldMsg2661: raidersconfig's first scene_id), where the line's battle state
// comes (SRaidersLostArkBattleMsg2631: the treasure the role carries, the line's end); each floor's guard holds its
// treasure, which its fall gives the role. With raiders_up_item of it the way up (CChangeRaidersLostArkWorldMsg2634) takes
// the role to the second floor (the second scene_id), and from there back down. As the line closes its roles in the
// floors get its end (SBattleStateChangeMsg2632), its roles by their treasure (SRaidersLostArkRankTopMsg2633) and their
// rank's reward_item (SRaidersLostArkRewardMsg2635); quitting (424) brings a role back.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The floors' guards (a sprite a floor after the first's), their monster row and the treasure each holds.</summary>
        public const int HuntGuardSprite = 764001;
        const int HuntGuard = 40000141;
        public const int GuardTreasure = 10;
        const int RaidersConfig = 76001001;

        static int[] HuntScenes()
        {
            return System.Array.ConvertAll(Tables.Row("raidersconfig", RaidersConfig)["scene_id"].Split(','), int.Parse);
        }

        /// <summary>A floor of the hunt (a scene of raidersconfig) as a fight: its guard, the line's state as the role stands there.</summary>
        AdventureFight HuntFloor(int floor, int lineEnd)
        {
            var hunt = new AdventureFight();
            hunt.MapId = HuntScenes()[floor];
            hunt.BossSprite = HuntGuardSprite + floor;
            hunt.BossMonster = HuntGuard;
            hunt.X = 55;
            hunt.Y = 55;
            hunt.MaxHp = MonsterMaxHp;
            hunt.Shown = session =>
            {
                // ERaidersLostArkStatus.Battle, until the line closes.
                var battle = new SRaidersLostArkBattleMsg2631();
                battle.currState = 2;
                battle.stateEndTime = lineEnd;
                battle.currValue = session.Role.RaidersTreasure;
                session.Send(2631, battle);
            };
            hunt.Won = session =>
            {
                session.Role.RaidersTreasure += GuardTreasure;
                hunt.Shown(session);
            };
            return hunt;
        }

        void OnRequestRaidersLostArkAct(CRequestRaidersLostArkActMsg2658 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SResponseRaidersLostArkActMsg2659();
            int phaseEnd;
            ret.actState = m_server.RaidersHunt.State(Role.Info.roleId, out phaseEnd);
            ret.lastTime = phaseEnd;
            Send(2659, ret);
        }

        void OnStartSignRaidersLostArk(CStartSignRaidersLostArkMsg2629 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SStartSignRaidersLostArkResultMsg2630();
            int lineStart;
            ret.result = m_server.RaidersHunt.SignUp(Role.Info.roleId, out lineStart);
            ret.beginPlayTime = lineStart;
            if (ret.result)
            {
                // A new line: no treasure yet, and its floors' guards stand again.
                Role.RaidersTreasure = 0;
                for (int floor = 0; floor < HuntScenes().Length; floor++)
                {
                    Role.Monsters.Remove(HuntGuardSprite + floor);
                }
            }
            // A sign-up refused (already signed up, or the line open) leaves the client's sign-up as the state says.
            if (ret.result)
            {
                Send(2630, ret);
            }
            OnRequestRaidersLostArkAct(null);
        }

        void OnEnterRaidersLostArkWorld(CEnterRaidersLostArkWorldMsg2661 msg)
        {
            int lineEnd;
            if (Role == null || Role.BossFight != null || m_server.RaidersHunt.State(Role.Info.roleId, out lineEnd) != 2)
            {
                return;
            }
            Role.BossFight = HuntFloor(0, lineEnd);
            Transfer(Role.BossFight.MapId);
        }

        /// <summary>
        /// The way between the floors (the client names the first scene either way): up from the first with raiders_up_item of
        /// treasure, back down from the second. Each floor's guard keeps its state for the line.
        /// </summary>
        void OnChangeRaidersLostArkWorld(CChangeRaidersLostArkWorldMsg2634 msg)
        {
            int lineEnd;
            int[] scenes = HuntScenes();
            int floor = Role == null || Role.BossFight == null ? -1 : System.Array.IndexOf(scenes, Role.BossFight.MapId);
            if (floor < 0 || System.Array.IndexOf(scenes, msg.changeWorldId) < 0 || m_server.RaidersHunt.State(Role.Info.roleId, out lineEnd) != 2
                || floor == 0 && (scenes.Length < 2 || Role.RaidersTreasure < Tables.Int(Tables.Row("raidersconfig", RaidersConfig), "raiders_up_item")))
            {
                return;
            }
            Role.BossFight = HuntFloor(floor == 0 ? 1 : 0, lineEnd);
            Transfer(Role.BossFight.MapId);
        }

        /// <summary>
        /// A line closed: its roles standing in the floors get its end, its roles by their treasure and each its rank's
        /// reward_item ("first,last,item:count|…;…") in the bag.
        /// </summary>
        public static void EndHuntLine(StandInServer server, List<int> roleIds)
        {
            List<RoleState> roles = roleIds.ConvertAll(server.FindRole).FindAll(role => role != null);
            roles.Sort((a, b) => b.RaidersTreasure - a.RaidersTreasure);
            var top = new SRaidersLostArkRankTopMsg2633();
            for (int i = 0; i < roles.Count; i++)
            {
                top.rankInfo.Add(new RaidersLostArkRank { rank = i + 1, roleId = roles[i].Info.roleId, roleName = roles[i].Info.roleName,
                    battleValue = roles[i].RaidersTreasure, carrer = roles[i].Info.careerId, level = roles[i].Info.level, battlePower = roles[i].Info.battlePower });
            }
            string[] rewards = Tables.Row("raidersconfig", RaidersConfig)["reward_item"].Split(';', System.StringSplitOptions.RemoveEmptyEntries);
            foreach (RoleState role in roles)
            {
                GameSession session = role.Session;
                if (session == null || role.BossFight == null || System.Array.IndexOf(HuntScenes(), role.BossFight.MapId) < 0)
                {
                    continue;
                }
                top.myRank = top.rankInfo[roles.IndexOf(role)];
                session.Send(2633, top);
                var reward = new SRaidersLostArkRewardMsg2635();
                reward.rankInfo.AddRange(top.rankInfo);
                reward.firstAvatar = roles[0].Info.avatar ?? new Avatar();
                reward.firstunionName = "";
                foreach (string tier in rewards)
                {
                    string[] parts = tier.Split(',');
                    if (int.Parse(parts[0]) <= top.myRank.rank && top.myRank.rank <= int.Parse(parts[1]))
                    {
                        foreach (int[] item in Tables.Costs(parts[2].Replace('|', ',')))
                        {
                            session.GiveItem(item[0], item[1]);
                            reward.rewardItems.Add(new ItemInfo { itemModelId = item[0], itemNum = item[1] });
                        }
                    }
                }
                session.Send(2635, reward);
                // ERaidersLostArkStatus.Result.
                var end = new SBattleStateChangeMsg2632();
                end.currState = 3;
                end.stateEndTime = (int)System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                session.Send(2632, end);
            }
        }

        void OnAutoRaidersBattleOperate(CAutoRaidersBattleOperateMsg2741 msg)
        {
            if (Role != null)
            {
                m_server.RaidersHunt.SetAutoEnter(Role.Info.roleId, msg.type == 1);
                OnGetAutoRaidersBattleState(null);
            }
        }

        void OnGetAutoRaidersBattleState(CGetAutoRaidersBattleStateMsg2742 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SGetAutoRaidersBattleStateResult2743();
            ret.code = m_server.RaidersHunt.AutoEnter(Role.Info.roleId) ? 1 : 2;
            Send(2743, ret);
        }
    }
}
