// Stand-in of the game's servers: the union escort. The escort windows ask for the escort teams (1446 -> 1447:
// the teams made escort teams, with their leader and size) and for the role's escort (1456 -> 1477, and the escort
// master's service, 572: the cart it takes, its escorts and paid refreshes of the day); making the role's team an escort
// team (1448, a team of its own made first when it has none: 53) tells its members (1453), and back to a plain team
// (1454) too; a role that asks to join an escort team (59) joins it at once (98, 62 and 63 to the members, as an
// invitation answered; another team's application waits for its leader: TeamPlatform); the team's publicity goes out
// as its sender's world line (1478 -> 288). A new cart (1054 -> 1055) is another of the table's for
// unionconfig's escort_refresh_spend, or the best for its escort_orange_consuming. The escort's activity
// (escort_activebase_id) can be entered in its activebase hours (666 with the role's escort). The leader of an escort
// team in the union territory starts it (1023 -> 1024 to the members, its day counted for each): the team's cart
// appears at the escort master (1022, the members' own) and the stand-in moves it to the delivery point
// (escort_delivery_of_goods_locating) each second (1072 to the roles there; 1152, a client's cart put back in place, is
// answered with the cart's way on, 20); there it tells the members (1029), and a member's delivery (1030) ends it with
// each member's reward (1031: the cart's, or unionconfig's escort_basic_reward past escort_day_time), the cart gone
// (26); its time up first, it fails (1053). Finding the cart (1026 -> 1032) and following it (1056 -> 1057) are
// answered while it runs. A role of another team hits the cart with its casts (29): its health falls (1025 to the team,
// 1027 while hits come, its owner asked to call the union for help at the first, 1058, whose link sends 1060 -> 1061,
// where the cart is); at none left it is robbed (1028 to the team: its robbers and their take, the cart's
// escort_Jiebiao_reward, which each robber gets, 1062) and goes on broken, delivered for its escort_fail_reward.
using System;
using System.Collections.Generic;
using System.Threading;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The team target an escort team is made with (E_TeamTargetSmall.All, the client's default target).</summary>
        const int EscortTeamTarget = 59000001;

        void OnEscortTeams(CDartTeamListMsg1446 msg)
        {
            var ret = new SDartTeamListResultMsg1447();
            lock (m_server.SocialLock)
            {
                foreach (TeamState team in m_server.Teams.Values)
                {
                    if (team.Escort && team.Members.Count > 0)
                    {
                        TeamListItemInfo row = TeamRowOf(team);
                        row.carModelId = EscortCart();
                        row.type = EscortTeamTarget;
                        ret.dartTeamInfo.Add(row);
                    }
                }
            }
            Send(1447, ret);
        }

        /// <summary>The cart an escort team takes: the first of the union escort's carts.</summary>
        static int EscortCart()
        {
            List<Dictionary<string, string>> carts = Tables.Rows("union_escort_tabel");
            return carts.Count > 0 ? Tables.Int(carts[0], "id") : 0;
        }

        void OnEscortInfo(CGetTeamDartInfoMsg1456 msg)
        {
            if (Role != null)
            {
                EscortActivityState();
                Send(1477, new STeamDartInfoResultMsg1477 { theDartServiceInfo = EscortInfo() });
            }
        }

        /// <summary>The role's escort: the cart it takes, its escorts and paid refreshes of the day (no refresh is free).</summary>
        TheDartServiceInfo EscortInfo()
        {
            if (Role.EscortDay != Today())
            {
                Role.EscortDay = Today();
                Role.Escorts = 0;
                Role.EscortRefreshes = 0;
            }
            return new TheDartServiceInfo { currModelId = Role.EscortCart != 0 ? Role.EscortCart : EscortCart(), theDartTimes = Role.Escorts, costMoneyTimes = Role.EscortRefreshes };
        }

        /// <summary>The escort master's service: the role's escort, which opens its escort team window.</summary>
        void EscortService(CClickNpcServiceMsg571 msg)
        {
            var ret = new SNpcServiceInfoResultMsg572();
            ret.npcSpriteId = EscortMasterSprite;
            ret.serviceId = msg.serviceId;
            ret.nocModelId = EscortMaster;
            ret.theDartServiceInfo = EscortInfo();
            EscortActivityState();
            Send(572, ret);
        }

        /// <summary>The escort's activity, enterable in its activebase hours of the day: sent with the role's escort.</summary>
        void EscortActivityState()
        {
            int activity = UnionConfigInt("escort_activebase_id");
            TimeSpan now = DateTime.Now.TimeOfDay;
            var ret = new SUpdateActCanEnterMsg666();
            ret.actStateInfo.Add(new UpdateActCanEnterInfo { actId = activity, updateState = ActivityTime(activity, "open_time") <= now && now < ActivityTime(activity, "end_time") });
            Send(666, ret);
        }

        static int UnionConfigInt(string column)
        {
            return Tables.Int(Tables.Row("unionconfig", UnionConfigId), column);
        }

        /// <summary>A new cart before the escort: another of the table's for the day's next refresh price, or with the items of
        /// escort_orange_consuming the best; the role's cart is unchanged when it lacks the price.</summary>
        void OnNewEscortCart(CRandomDartCarMsg1054 msg)
        {
            if (Role == null)
            {
                return;
            }
            Dictionary<string, string> config = Tables.Row("unionconfig", UnionConfigId);
            TheDartServiceInfo info = EscortInfo();
            // A copy: the table's rows, which every session reads, stay as they are.
            var carts = new List<Dictionary<string, string>>(Tables.Rows("union_escort_tabel"));
            if (msg.useItem)
            {
                if (TakeItems(Tables.Costs(config["escort_orange_consuming"])))
                {
                    carts.Sort((a, b) => Tables.Int(b, "escort_quality").CompareTo(Tables.Int(a, "escort_quality")));
                    Role.EscortCart = Tables.Int(carts[0], "id");
                }
            }
            else
            {
                List<int[]> prices = Tables.Costs(config["escort_refresh_spend"]);
                int[] price = prices[Math.Min(info.costMoneyTimes, prices.Count - 1)];
                int coinType = Tables.Int(Tables.Row("itembase", price[0]), "subtype");
                carts.RemoveAll(cart => Tables.Int(cart, "id") == info.currModelId);
                if (carts.Count > 0 && Role.Coin(coinType) >= price[1])
                {
                    AddCoin(coinType, -price[1]);
                    Role.EscortRefreshes++;
                    Role.EscortCart = Tables.Int(carts[m_random.Next(carts.Count)], "id");
                }
            }
            info = EscortInfo();
            Send(1055, new SRandomDartCarResultMsg1055 { dartCarModelId = info.currModelId, freeUpdareTimes = info.freeUpdareTimes, costMoneyTimes = info.costMoneyTimes });
        }

        /// <summary>Back to a plain team: the leader's escort team, before its escort.</summary>
        void OnEscortTeamToPlain(CDissolveDartTeamMsg1454 msg)
        {
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                if (Role == null || Role.Team == null || Role.Team.Members[0] != Role || !Role.Team.Escort || Role.Team.Cart != null)
                {
                    return;
                }
                Role.Team.Escort = false;
                members = new List<RoleState>(Role.Team.Members);
            }
            SendToEach(members, 1453, new SUpdateTeamDartStateMsg1453 { result = false });
        }

        /// <summary>The escort master (npcdata 30000004, unionconfig's escort_start_npc_id) and his service (npcservice 3003,
        /// of type UnionEscort), where the carts start.</summary>
        public const int EscortMaster = 30000004;
        public const int EscortMasterSprite = 500005;
        const int EscortMasterService = 3003;
        const float EscortMasterX = 44;
        const float EscortMasterY = 50;
        /// <summary>A cart's time (seconds), health and steps a second (server units).</summary>
        const int EscortTime = 600;
        const int CartHealth = 100;
        const float CartSpeed = 1;
        /// <summary>Seconds without a hit after which a cart is no more under attack.</summary>
        const int CartQuiet = 5;
        /// <summary>E_BattleRelation.Me, the relation of a cart to its team's members (its other roles: Friend).</summary>
        const int OwnCart = 4;
        static int s_carts;

        /// <summary>The leader starts its escort team's escort in the union territory while the escort's activity is open.</summary>
        void OnStartEscort(CStartTheDartMsg1023 msg)
        {
            int activity = UnionConfigInt("escort_activebase_id");
            TimeSpan now = DateTime.Now.TimeOfDay;
            var run = new EscortRun();
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                TeamState team = Role == null ? null : Role.Team;
                if (team == null || !team.Escort || team.Members[0] != Role || team.Cart != null || Role.MapId != UnionMapId
                    || now < ActivityTime(activity, "open_time") || now >= ActivityTime(activity, "end_time"))
                {
                    return;
                }
                run.SpriteId = 800000 + Interlocked.Increment(ref s_carts);
                run.ModelId = EscortInfo().currModelId;
                run.Owner = Role;
                run.X = EscortMasterX;
                run.Y = EscortMasterY;
                run.End = Now() + EscortTime;
                run.Health = CartHealth;
                team.Cart = run;
                members = new List<RoleState>(team.Members);
                members = members.FindAll(member => member.Session != null);
                foreach (RoleState member in members)
                {
                    member.Session.EscortInfo();
                    member.Escorts++;
                }
            }
            SendToEach(members, 1024, new SStartTheDartResultMsg1024 { maxHealth = CartHealth, currHealth = CartHealth, surplusTime = run.End });
            foreach (RoleState role in RolesInTerritory())
            {
                role.Session.ShowCart(run);
            }
            run.Mover = new Timer(state => MoveCart(run), null, 1000, 1000);
        }

        /// <summary>The roles played now in the union territory.</summary>
        List<RoleState> RolesInTerritory()
        {
            return m_server.Online().FindAll(r => r.InMap && r.MapId == UnionMapId && r.Session != null);
        }

        /// <summary>The carts on their way in the role's map, as it appears there.</summary>
        void ShowCarts()
        {
            if (Role.MapId != UnionMapId)
            {
                return;
            }
            var runs = new List<EscortRun>();
            lock (m_server.SocialLock)
            {
                foreach (TeamState team in m_server.Teams.Values)
                {
                    if (team.Cart != null)
                    {
                        runs.Add(team.Cart);
                    }
                }
            }
            runs.ForEach(ShowCart);
        }

        /// <summary>A cart as it appears to the role: its team's own, or another's.</summary>
        void ShowCart(EscortRun run)
        {
            var cart = new BDartCarEnterMsg1022();
            cart.id = run.SpriteId;
            cart.modelId = run.ModelId;
            cart.ownerId = run.Owner.Info.roleId;
            cart.ownerName = run.Owner.Info.roleName;
            cart.unionName = run.Owner.Union != null ? run.Owner.Union.Name : "";
            cart.level = run.Owner.Info.level;
            cart.curPos = new Vector2Msg { x = run.X, y = run.Y };
            // E_Active.
            cart.currState = 3;
            cart.battleRelation = Role.Team != null && Role.Team.Cart == run ? OwnCart : 1;
            cart.isBad = run.Robbed;
            cart.props.Add(RoleState.Prop(RoleState.PropMaxHp, CartHealth));
            cart.props.Add(RoleState.Prop(RoleState.PropHp, run.Health));
            Send(1022, cart);
        }

        /// <summary>A second of the cart's way: a step to the delivery point, which it reaches once; its time up, it fails.</summary>
        void MoveCart(EscortRun run)
        {
            List<RoleState> members;
            bool arrived = false;
            bool quiet = false;
            lock (m_server.SocialLock)
            {
                TeamState team = run.Owner.Team;
                if (team == null || team.Cart != run)
                {
                    run.Mover.Dispose();
                    return;
                }
                members = new List<RoleState>(team.Members);
                if (Now() >= run.End)
                {
                    EndEscort(team);
                    SendToEach(members, 1053, new STheDartFailMsg1053 { type = 1 });
                    return;
                }
                float[] to = DeliveryPoint();
                float dx = to[0] - run.X;
                float dy = to[1] - run.Y;
                float way = (float)Math.Sqrt(dx * dx + dy * dy);
                if (!run.Arrived)
                {
                    float step = Math.Min(CartSpeed, way);
                    run.X += way > 0 ? dx / way * step : 0;
                    run.Y += way > 0 ? dy / way * step : 0;
                    run.Arrived = arrived = step == way;
                }
                if (run.UnderAttack && Now() - run.LastHit >= CartQuiet)
                {
                    run.UnderAttack = false;
                    quiet = true;
                }
            }
            if (quiet)
            {
                SendToEach(members, 1027, new SDartCarBeAttackMsg1027 { beAttack = false });
            }
            SendToEach(RolesInTerritory(), 1072, new SSyncDartCarPosMsg1072 { dartCarId = run.SpriteId, pos = new Vector2Msg { x = run.X, y = run.Y } });
            if (arrived)
            {
                SendToEach(members, 1029, new SDartCarEndPointMsg1029());
            }
        }

        /// <summary>The delivery point's x and y (unionconfig's escort_delivery_of_goods_locating "x,height,y").</summary>
        static float[] DeliveryPoint()
        {
            string[] point = Tables.Row("unionconfig", UnionConfigId)["escort_delivery_of_goods_locating"].Split(',');
            return new[] { float.Parse(point[0]), float.Parse(point[2]) };
        }

        /// <summary>The cart leaves the team and the map (under SocialLock).</summary>
        void EndEscort(TeamState team)
        {
            EscortRun run = team.Cart;
            team.Cart = null;
            run.Mover.Dispose();
            SendToEach(RolesInTerritory(), 26, new BSpriteLeaveMsg26 { spriteId = run.SpriteId });
        }

        /// <summary>A client that put the team's cart back at its synced place (1072) gets the cart's way on to the delivery point.</summary>
        void OnEscortCartPlaced(CDartCarUpdateMsg1152 msg)
        {
            EscortRun run = null;
            lock (m_server.SocialLock)
            {
                RoleState owner = m_server.FindRole(msg.roleId);
                if (owner != null && owner.Team != null && owner.Team.Cart != null && !owner.Team.Cart.Arrived)
                {
                    run = owner.Team.Cart;
                }
            }
            if (run != null)
            {
                float[] to = DeliveryPoint();
                var move = new BMoveSynMsg20 { spriteId = run.SpriteId };
                move.posList.Add(new Vector2Msg { x = to[0], y = to[1] });
                Send(20, move);
            }
        }

        /// <summary>Where the team's cart is.</summary>
        void OnFindEscortCart(CPathfindingDartCarMsg1026 msg)
        {
            EscortRun run = Role != null && Role.Team != null ? Role.Team.Cart : null;
            if (run != null)
            {
                Send(1032, new SPathfindingDartCarResultMsg1032 { worldId = UnionMapId, position = new Vector2Msg { x = run.X, y = run.Y } });
            }
        }

        /// <summary>Following the team's cart, or no more.</summary>
        void OnFollowEscortCart(CCancelFollowMsg1056 msg)
        {
            if (Role != null && Role.Team != null && Role.Team.Cart != null)
            {
                Send(1057, new SCancelFollowMsgMsg1057 { followState = msg.followState });
            }
        }

        /// <summary>A member delivers the cart that reached the delivery point: each member takes its reward, the cart's (its
        /// escort_fail_reward once robbed) while its escorts of the day are within escort_day_time, else the basic one.</summary>
        void OnDeliverEscortCart(CTheDartEndMsg1030 msg)
        {
            List<RoleState> members;
            EscortRun run;
            lock (m_server.SocialLock)
            {
                TeamState team = Role == null ? null : Role.Team;
                if (team == null || team.Cart == null || !team.Cart.Arrived)
                {
                    return;
                }
                run = team.Cart;
                members = team.Members.FindAll(member => member.Session != null);
                EndEscort(team);
            }
            string reward = Tables.Row("union_escort_tabel", run.ModelId)[run.Robbed ? "escort_fail_reward" : "escort_success_reward_exhibition"];
            foreach (RoleState member in members)
            {
                int escorts = member.Session.EscortInfo().theDartTimes;
                member.Session.GiveItems(escorts <= UnionConfigInt("escort_day_time") ? reward : Tables.Row("unionconfig", UnionConfigId)["escort_basic_reward"]);
                member.Session.Send(1031, new STheDartEndRewardMsg1031 { result = !run.Robbed, dartCarModelId = run.ModelId, dartTimes = escorts, hasReward = true });
            }
        }

        /// <summary>A cast of a role in the union territory at a cart of another team (the cart aimed at, or for a cast around the
        /// role the nearest within reach): the hit takes the cart's health, which its team is told of (1025; 1027 at the first
        /// hit of a spell, and 1058 to its owner at the first of all); at none left the cart is robbed by those that hit it.</summary>
        void HitCart(CUseSkillMsg29 msg)
        {
            if (Role == null || Role.Hp <= 0 || Role.MapId != UnionMapId)
            {
                return;
            }
            EscortRun run = null;
            double distance = MonsterReach;
            List<RoleState> members;
            bool attacked;
            bool help;
            lock (m_server.SocialLock)
            {
                foreach (TeamState team in m_server.Teams.Values)
                {
                    EscortRun cart = team.Cart;
                    if (cart == null || team == Role.Team || cart.Robbed)
                    {
                        continue;
                    }
                    double d = msg.targetPos == null ? distance + 1 : Math.Sqrt(Math.Pow(cart.X - msg.targetPos.x, 2) + Math.Pow(cart.Y - msg.targetPos.y, 2));
                    if (cart.SpriteId == msg.targetId || (msg.targetId == Role.Info.roleId && d <= distance))
                    {
                        run = cart;
                        distance = cart.SpriteId == msg.targetId ? -1 : d;
                    }
                }
                if (run == null)
                {
                    return;
                }
                run.Health = Math.Max(0, run.Health - RoleHit);
                run.LastHit = Now();
                attacked = !run.UnderAttack;
                run.UnderAttack = true;
                help = !run.HelpCalled;
                run.HelpCalled = true;
                if (!run.Attackers.Contains(Role))
                {
                    run.Attackers.Add(Role);
                }
                members = run.Owner.Team.Members.FindAll(member => member.Session != null);
            }
            foreach (RoleState role in RolesInTerritory())
            {
                role.Session.Damage(Role.Info.roleId, run.SpriteId, RoleHit, run.Health);
            }
            SendToEach(members, 1025, new SDartCarHealthUpdateMsg1025 { currHealth = run.Health, maxHealth = CartHealth });
            if (attacked)
            {
                SendToEach(members, 1027, new SDartCarBeAttackMsg1027 { beAttack = true });
            }
            if (help && run.Owner.Session != null)
            {
                run.Owner.Session.Send(1058, new SDartCarHelpMsg1058 { roleId = run.Owner.Info.roleId, roleName = run.Owner.Info.roleName });
            }
            if (run.Robbed)
            {
                RobCart(run, members);
            }
        }

        /// <summary>The robbed cart: its team learns who robbed it and what they took (the cart's escort_Jiebiao_reward), which
        /// each robber gets.</summary>
        void RobCart(EscortRun run, List<RoleState> members)
        {
            string take = Tables.Row("union_escort_tabel", run.ModelId)["escort_Jiebiao_reward"];
            var robbed = new SDartCarBeGarbMsg1028 { dartCarModelId = run.ModelId };
            foreach (int[] item in Tables.Costs(take))
            {
                robbed.dartRewardInfo.Add(new AtInstanceDropItems { itemId = item[0], num = item[1] });
            }
            foreach (RoleState robber in run.Attackers)
            {
                robbed.graberInfo.Add(new GraberInfo
                {
                    graberId = robber.Info.roleId, graberName = robber.Info.roleName, level = robber.Info.level, career = robber.Info.careerId,
                    sex = robber.Info.sex, combatPower = robber.Info.battlePower, unionName = robber.Union != null ? robber.Union.Name : "",
                    teamId = robber.Team != null ? robber.Team.Id : 0,
                });
                if (robber.Session != null)
                {
                    robber.Session.GiveItems(take);
                    robber.Session.Send(1062, new SGrabDartSuccessMsg1062());
                }
            }
            SendToEach(members, 1028, robbed);
        }

        /// <summary>The link of a call for help (1058's union line): where the cart of that role's team is.</summary>
        void OnHelpCart(CGoToHelpDartCarMsg1060 msg)
        {
            EscortRun run;
            lock (m_server.SocialLock)
            {
                RoleState owner = m_server.FindRole(msg.roleId);
                run = owner != null && owner.Team != null ? owner.Team.Cart : null;
            }
            if (run != null)
            {
                Send(1061, new SDartTargetPosMsg1061 { worldId = UnionMapId, position = new Vector2Msg { x = run.X, y = run.Y } });
            }
        }

        void OnMakeEscortTeam(CTeamToDartMsg1448 msg)
        {
            if (Role == null)
            {
                return;
            }
            List<RoleState> members;
            TeamState made = null;
            lock (m_server.SocialLock)
            {
                if (Role.Team == null)
                {
                    // A team of its own first, an escort team from the start (its client opens the escort team's window).
                    made = new TeamState { Id = m_server.NextTeamId++, Target = EscortTeamTarget, Escort = true };
                    made.Members.Add(Role);
                    m_server.Teams.Add(made.Id, made);
                    Role.Team = made;
                    Role.TeamInvites.Clear();
                }
                else if (Role.Team.Members[0] != Role || Role.Team.Escort)
                {
                    return;
                }
                Role.Team.Escort = true;
                members = new List<RoleState>(Role.Team.Members);
            }
            if (made != null)
            {
                Send(53, new SCreateTeamResultMsg53 { result = true, teamInfo = TeamInfoOf(made) });
            }
            SendToEach(members, 1453, new SUpdateTeamDartStateMsg1453 { result = true });
        }

        /// <summary>The text the client made (the cart, the team's size and a link that asks to join the team).</summary>
        void OnPublishEscortTeam(CDartTeamIssueMsg1478 msg)
        {
            if (!string.IsNullOrEmpty(msg.dartIssueInfo))
            {
                OnChatAdd(new CChatAddMsg287 { ctype = WorldChannel, content = msg.dartIssueInfo });
            }
        }

        void OnApplyToTeam(CApplyJoinTeamMsg59 msg)
        {
            TeamState team;
            List<RoleState> others;
            var ret = new SApplyInviteResult98 { teamId = msg.nTeamID, spriteId = Role != null ? Role.Info.roleId : 0 };
            lock (m_server.SocialLock)
            {
                if (Role == null || Role.Team != null || !m_server.Teams.TryGetValue(msg.nTeamID, out team))
                {
                    Send(98, ret);
                    return;
                }
                if (!team.Escort)
                {
                    // Another team: the application waits for its leader (TeamPlatform).
                    ApplyToTeam(team);
                    return;
                }
                others = AddToTeam(team);
            }
            SendJoined(team, others, ret);
        }
    }
}
