// Stand-in of the game's servers: the expedition (expedtion_config 55000001). Its ladder is the server's roles by battle
// power (CExpedition2InfoMsg2400 -> SExpedition2ResultInfoMsg2401, with the role's challenges left and wins in a row);
// a quick challenge of a role on the ladder (CExpeditionQuickMsg2808 -> SExpeditionQuickResultMsg2809) costs a challenge,
// is won by the stronger or equal, and a win gives the config's win_reward into the bag. A fought challenge
// (CStartExpedition2Msg2410 -> SStartExpedition2ResultMsg2411) of a role played now, asked to check, is refused (the client
// asks whether to fight anyway); else it costs a challenge and sends the role to the expedition's world with the foe's copy
// (SExpeditionInstanceBeforeMsg1463), whose fall is the win (SExpeditionInstanceEndMsg1462). Always in the fighting time of
// the first expedtion_season row, whose rank_reward tiers the role's place on the ladder reaches (CGetWinExpedition2RewardMsg2408
// type 1 -> SGetWinExpedition2RewardResultMsg2409). The window's ranks are the ladder (CRequestExpedition2RankListMsg2402 ->
// SRespExpedition2RankListMsg2403), its records the role's challenges, made or met (CRequestExpedition2RecordListMsg2404 ->
// SRespExpedition2RecordListMsg2405), and a challenge more is bought for fight_num_buy's cost of that buy
// (CBuyNumExpedition2Msg2406 -> SBuyNumExpedition2ResultMsg2407).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        public const int ExpeditionConfig = 55000001;
        /// <summary>The world of a fought challenge (world type 13, E_World_Expedition).</summary>
        public const int ExpeditionMap = 3013;

        int ExpeditionChallenges()
        {
            if (Role.ExpeditionChallenges < 0)
            {
                Role.ExpeditionChallenges = Tables.Int(Tables.Row("expedtion_config", ExpeditionConfig), "challenge_num");
            }
            return Role.ExpeditionChallenges;
        }

        /// <summary>The server's roles by battle power, the strongest first (rank 1).</summary>
        List<LoginRoleInfo> ExpeditionLadder()
        {
            List<LoginRoleInfo> ladder = m_server.Roles();
            ladder.Sort((a, b) => b.battlePower != a.battlePower ? b.battlePower.CompareTo(a.battlePower) : a.roleId.CompareTo(b.roleId));
            return ladder;
        }

        void OnExpeditionInfo(CExpedition2InfoMsg2400 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SExpedition2ResultInfoMsg2401();
            ret.type = msg.type;
            ret.challengeNum = ExpeditionChallenges();
            ret.winning = Role.ExpeditionWins;
            ret.hasBuyNum = Role.ExpeditionBought;
            ret.isShowQuick = true;
            ret.seasonId = Tables.Int(Tables.Rows("expedtion_season")[0], "id");
            ret.getSeasonRewardList.AddRange(Role.ExpeditionSeasonRewards);
            ret.lastRefreshTime = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            List<LoginRoleInfo> ladder = ExpeditionLadder();
            for (int i = 0; i < ladder.Count; i++)
            {
                var entry = new ExpeditionRoleIndexNoInfo();
                entry.indexNo = i + 1;
                entry.info = new RoleShowInfo();
                entry.info.spriteId = ladder[i].roleId;
                entry.info.roleName = ladder[i].roleName;
                entry.info.careerId = ladder[i].careerId;
                entry.info.sex = ladder[i].sex;
                entry.info.level = ladder[i].level;
                entry.info.battlePower = ladder[i].battlePower;
                entry.info.avatar = ladder[i].avatar ?? new Avatar();
                ret.info.Add(entry);
            }
            Send(2401, ret);
        }

        void OnExpeditionQuick(CExpeditionQuickMsg2808 msg)
        {
            LoginRoleInfo foe = Role == null ? null : ExpeditionLadder().Find(r => r.roleId == msg.roleId);
            if (foe == null || foe.roleId == Role.Info.roleId || ExpeditionChallenges() <= 0)
            {
                return;
            }
            Role.ExpeditionChallenges--;
            var ret = new SExpeditionQuickResultMsg2809();
            ret.result = Role.Info.battlePower >= foe.battlePower;
            ret.IndexNo = msg.rank;
            Role.ExpeditionWins = ret.result ? Role.ExpeditionWins + 1 : 0;
            ret.winning = Role.ExpeditionWins;
            if (ret.result)
            {
                ret.dropItems.Add(ExpeditionWinReward());
            }
            RecordExpedition(foe, ret.result);
            Send(2809, ret);
        }

        /// <summary>A win's reward into the bag: of win_reward "points:item,number;…|…", the first item of the first chest.</summary>
        openBoxItem ExpeditionWinReward()
        {
            string[] reward = Tables.Row("expedtion_config", ExpeditionConfig)["win_reward"].Split('|')[0].Split(':')[1].Split(';')[0].Split(',');
            var item = new openBoxItem();
            item.itemId = int.Parse(reward[0]);
            item.num = int.Parse(reward[1]);
            GiveItem(item.itemId, item.num);
            return item;
        }

        /// <summary>
        /// A season reward (type 1, by its tier's end rank): a tier of rank_reward "start,end,item:num|…;…" that the role's
        /// place on the ladder reaches (at or above its end), not yet taken, puts its items into the bag; else result false.
        /// The day's chest (type 2) is not served: no win count reaches it here.
        /// </summary>
        void OnExpeditionReward(CGetWinExpedition2RewardMsg2408 msg)
        {
            if (Role == null || msg.type != 1)
            {
                return;
            }
            var ret = new SGetWinExpedition2RewardResultMsg2409 { type = 1, winNum = msg.indexNoOrWinNun };
            int rank = ExpeditionLadder().FindIndex(r => r.roleId == Role.Info.roleId) + 1;
            foreach (string tier in Tables.Rows("expedtion_season")[0]["rank_reward"].Split(';', System.StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = tier.Split(',');
                if (int.Parse(parts[1]) == msg.indexNoOrWinNun && rank > 0 && rank <= msg.indexNoOrWinNun && !Role.ExpeditionSeasonRewards.Contains(msg.indexNoOrWinNun))
                {
                    foreach (string item in parts[2].Split('|'))
                    {
                        GiveItem(int.Parse(item.Split(':')[0]), int.Parse(item.Split(':')[1]));
                    }
                    Role.ExpeditionSeasonRewards.Add(msg.indexNoOrWinNun);
                    ret.result = true;
                }
            }
            Send(2409, ret);
        }

        void OnStartExpedition(CStartExpedition2Msg2410 msg)
        {
            LoginRoleInfo foe = Role == null || Role.BossFight != null ? null : ExpeditionLadder().Find(r => r.roleId == msg.roleId);
            if (foe == null || foe.roleId == Role.Info.roleId || ExpeditionChallenges() <= 0)
            {
                return;
            }
            var ret = new SStartExpedition2ResultMsg2411();
            ret.rank = msg.rank;
            ret.roleId = msg.roleId;
            ret.result = !msg.isCheck || !m_server.Online().Exists(r => r.Info.roleId == foe.roleId);
            Send(2411, ret);
            if (!ret.result)
            {
                return;
            }
            Role.ExpeditionChallenges--;
            var fight = new AdventureFight();
            fight.MapId = ExpeditionMap;
            fight.BossSprite = foe.roleId;
            fight.Rival = foe;
            fight.X = 55;
            fight.Y = 55;
            fight.MaxHp = RoleState.RoleMaxHp;
            bool told = false;
            fight.Shown = session =>
            {
                if (!told)
                {
                    told = true;
                    var before = new SExpeditionInstanceBeforeMsg1463();
                    before.closeTime = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
                        + 1000L * Tables.Int(Tables.Row("expedtion_config", ExpeditionConfig), "close_time");
                    session.Send(1463, before);
                }
            };
            fight.Won = session =>
            {
                var end = new SExpeditionInstanceEndMsg1462();
                end.result = true;
                end.IndexNo = msg.rank;
                end.winning = ++session.Role.ExpeditionWins;
                end.dropItems.Add(session.ExpeditionWinReward());
                session.RecordExpedition(foe, true);
                session.Send(1462, end);
            };
            EnterFight(fight);
        }

        static Expedition2RoleInfo ExpeditionRole(LoginRoleInfo role)
        {
            return new Expedition2RoleInfo { roleId = role.roleId, name = role.roleName, carrer = role.careerId, power = role.battlePower, sex = role.sex };
        }

        /// <summary>A challenge of the foe, kept in the records of both: its time, the challenger's place on the ladder (which
        /// power, not a fight, sets) and whether the challenger won.</summary>
        void RecordExpedition(LoginRoleInfo foe, bool won)
        {
            int rank = ExpeditionLadder().FindIndex(r => r.roleId == Role.Info.roleId) + 1;
            var record = new Expedition2Info { roleInfo = ExpeditionRole(Role.Info), targetInfo = ExpeditionRole(foe), battleTime = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), oldRoleRank = rank, newRoleRank = rank, iswin = won };
            lock (m_server.SocialLock)
            {
                Role.ExpeditionRecords.Add(record);
                RoleState other = m_server.FindRole(foe.roleId);
                if (other != null)
                {
                    other.ExpeditionRecords.Add(record);
                }
            }
        }

        void OnExpeditionRanks(CRequestExpedition2RankListMsg2402 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SRespExpedition2RankListMsg2403();
            List<LoginRoleInfo> ladder = ExpeditionLadder();
            for (int i = 0; i < ladder.Count; i++)
            {
                var rank = new RoleRankDataInfo { rank = i + 1, rankPara = ladder[i].battlePower, name = ladder[i].roleName, sex = ladder[i].sex, peakLevel = ladder[i].peakLevel,
                    carrer = ladder[i].careerId, unionName = "", roleId = ladder[i].roleId, power = ladder[i].battlePower, level = ladder[i].level, avatar = ladder[i].avatar ?? new Avatar() };
                ret.roleRankData.Add(rank);
                if (ladder[i].roleId == Role.Info.roleId)
                {
                    ret.ownerRankData = rank;
                }
            }
            Send(2403, ret);
        }

        void OnExpeditionRecords(CRequestExpedition2RecordListMsg2404 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SRespExpedition2RecordListMsg2405();
            lock (m_server.SocialLock)
            {
                ret.expedition2Infos.AddRange(Role.ExpeditionRecords);
            }
            Send(2405, ret);
        }

        /// <summary>The next buy (startBuyIndex, the role's buys and one) of one challenge, for the cost of fight_num_buy's tier
        /// of that buy ("buy:item,count;…|…", else its last tier); a buy past the last tier or unpaid is refused.</summary>
        void OnBuyExpeditionChallenge(CBuyNumExpedition2Msg2406 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SBuyNumExpedition2ResultMsg2407 { startBuyIndex = msg.startBuyIndex, buyNum = 1 };
            string[] tiers = Tables.Row("expedtion_config", ExpeditionConfig)["fight_num_buy"].Split('|', System.StringSplitOptions.RemoveEmptyEntries);
            string tier = System.Array.Find(tiers, t => int.Parse(t.Split(':')[0]) == msg.startBuyIndex) ?? (tiers.Length > 0 ? tiers[tiers.Length - 1] : null);
            ret.result = tier != null && msg.startBuyIndex == Role.ExpeditionBought + 1 && msg.startBuyIndex <= int.Parse(tiers[tiers.Length - 1].Split(':')[0])
                && TakeCosts(tier.Split(':')[1].Replace(',', ':').Replace(';', ','));
            if (ret.result)
            {
                Role.ExpeditionBought++;
                Role.ExpeditionChallenges = ExpeditionChallenges() + 1;
            }
            Send(2407, ret);
        }
    }
}
