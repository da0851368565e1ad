// Stand-in of the game's servers: exploring a map with a feng shui compass (the chapter page's exploration map). A map's
// places stand below (organs of model 93000010, the organ table's type 22, FindAcupointArea), each with its event of
// worldexplore_event; the feng shui master is the role itself (its feng shui level, GameSession.FengShui). The map asks
// for the role's exploration (CRequestExploreInfoMsg885 -> SResponseExploreInfoMsg886); a compass of the map (itembase
// type 13 whose world_limited holds it) starts one (CStartExploreMsg402 -> BStartExploreResult403: the compass leaves the
// bag, the places appear, 893 and 405 follow), the places are asked again (CGetExploreAreaMsg404 -> 405), a shown one is
// chosen (CSelectExplreAreaMsg406 -> BSelectExploreAreaResultMsg407, 893: the client walks there) and reached
// (CTriggerOrganMsg145, World): its event (409), its drop in the bag, the result (80), the places gone and the end (893,
// SExploreEndMsg687), whose return (CConfirmExChangeMapResultMsg688, result 2) takes the role to town. The master shows a
// hidden place once a minute (CRequestFengShuiHelpMsg887 -> SFengShuiHelpResultMsg888); a cancel (CCancelExploreMsg81)
// ends the exploration. A place whose event is shared (its share) is, once reached, a shared boss for every role
// (SUpdateExploreBossInfoMsg920), for its exsit_time (seconds) and share_times goes: one (CSelectExploreBossMsg889 ->
// SSelectExploreBossResultMsg890, 886 and 893) takes the role to its place, which gives its drop again.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        public class ExplorePoint
        {
            public int MapId;
            public int SpriteId;
            public int EventId;
            public int NameId;
            public int X;
            public int Y;
            public bool Hidden;
        }

        public class ExploreBoss
        {
            public string Id;
            public ExplorePoint Point;
            public string Creator;
            public int Left;
            public DateTime End;
        }

        public const int ExploreOrganModel = 93000010;
        public const int ExploreHelpSeconds = 60;

        public static readonly ExplorePoint[] ExplorePoints =
        {
            new ExplorePoint { MapId = 1001, SpriteId = 900101, EventId = 95000001, NameId = 90930431, X = 80, Y = 20 },
            new ExplorePoint { MapId = 1001, SpriteId = 900102, EventId = 95000002, NameId = 90930432, X = 20, Y = 80, Hidden = true },
            new ExplorePoint { MapId = 1001, SpriteId = 900103, EventId = 95000003, NameId = 90930438, X = 80, Y = 80 },
        };

        static List<ExplorePoint> ExplorePointsOf(int mapId)
        {
            return new List<ExplorePoint>(Array.FindAll(ExplorePoints, p => p.MapId == mapId));
        }

        int ExploreHelpLeft()
        {
            return Math.Max(0, (int)Math.Ceiling((Role.ExploreHelpAt - DateTime.UtcNow).TotalSeconds));
        }

        void OnRequestExploreInfo(CRequestExploreInfoMsg885 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SResponseExploreInfoMsg886();
            ret.haveFengShui = true;
            ret.fsName = Role.Info.roleName;
            ret.fsLevel = Role.FengShuiLevel;
            ret.fsSex = Role.Info.sex;
            ret.fsCarrer = Role.Info.careerId;
            ret.lastHelpTime = ExploreHelpLeft();
            ret.exploreInfo = new RoleExploreInfo();
            ret.exploreInfo.state = Role.ExploreState;
            ret.exploreInfo.worldId = Role.ExploreWorldId;
            ret.exploreInfo.areaOrganId.AddRange(Role.ExploreShown.Keys);
            ret.exploreInfo.currAreaOrganId = Role.ExploreAim;
            lock (m_server.SocialLock)
            {
                ret.exploreBoss.AddRange(m_server.ExploreBosses.FindAll(b => b.Left > 0 && b.End > DateTime.UtcNow).ConvertAll(BossInfo));
            }
            Send(886, ret);
        }

        static ExploreBossInfo BossInfo(ExploreBoss boss)
        {
            var info = new ExploreBossInfo();
            info.eventUUId = boss.Id;
            info.eventId = boss.Point.EventId;
            info.eventQuality = Tables.Int(Tables.Row("worldexplore_event", boss.Point.EventId), "event_quality");
            info.lastTime = Math.Max(0, (int)(boss.End - DateTime.UtcNow).TotalSeconds);
            info.lastCount = boss.Left;
            info.createName = boss.Creator;
            info.eventWorldId = boss.Point.MapId;
            return info;
        }

        /// <summary>A shared boss's change, told to every role played now.</summary>
        void SendBossToAll(ExploreBoss boss)
        {
            var update = new SUpdateExploreBossInfoMsg920();
            update.updateType = 1;
            update.bossInfo = BossInfo(boss);
            SendToEach(m_server.Online(), 920, update);
        }

        void ShowExplorePoint(ExplorePoint point)
        {
            var organ = new BOrganEnterMsg90();
            organ.id = point.SpriteId;
            organ.modelId = ExploreOrganModel;
            organ.curPos = new Vector3Msg();
            organ.curPos.x = point.X;
            organ.curPos.y = point.Y;
            organ.curPos.z = -10000;
            organ.currState = 3;
            organ.useType = 1;
            Send(90, organ);
        }

        void OnStartExplore(CStartExploreMsg402 msg)
        {
            if (Role == null)
            {
                return;
            }
            Dictionary<string, string> item = Tables.Row("itembase", msg.itemId);
            string worlds;
            bool ok = Role.ExploreState == 0 && Role.Count(msg.itemId) > 0 && item != null && Tables.Int(item, "type") == 13
                && item.TryGetValue("world_limited", out worlds) && Array.Exists(worlds.Split(','), w => w == "-1" || w == Role.MapId.ToString())
                && ExplorePointsOf(Role.MapId).Count > 0;
            var ret = new BStartExploreResult403();
            ret.result = ok;
            ret.itemModelId = msg.itemId;
            if (ok)
            {
                TakeItem(msg.itemId, 1);
                Role.ExploreState = 1;
                Role.ExploreWorldId = Role.MapId;
                foreach (ExplorePoint point in ExplorePointsOf(Role.MapId))
                {
                    Role.ExploreShown[point.SpriteId] = point.Hidden ? -1 : 0;
                    ShowExplorePoint(point);
                }
            }
            Send(403, ret);
            if (ok)
            {
                SendExploreState();
                OnGetExploreArea(null);
            }
        }

        void SendExploreState()
        {
            var state = new SUpdateExploreStateMsg893();
            state.state = Role.ExploreState;
            Send(893, state);
        }

        ExplorePointInfo ExplorePlace(ExplorePoint point)
        {
            var info = new ExplorePointInfo();
            info.eventOrganId = point.SpriteId;
            info.eventId = point.EventId;
            info.showState = Role.ExploreShown[point.SpriteId];
            info.eventQuility = Tables.Int(Tables.Row("worldexplore_event", point.EventId), "event_quality");
            info.organNameId = point.NameId;
            info.curPos = new Vector2Msg();
            info.curPos.x = point.X;
            info.curPos.y = point.Y;
            return info;
        }

        /// <summary>The places of the map explored, while an exploration goes on.</summary>
        void OnGetExploreArea(CGetExploreAreaMsg404 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new BGetExploreAreaResultMsg405();
            ret.result = Role.ExploreState != 0;
            if (ret.result)
            {
                ret.pointInfo.AddRange(ExplorePointsOf(Role.ExploreWorldId).ConvertAll(ExplorePlace));
            }
            Send(405, ret);
        }

        /// <summary>A shown place of the exploration is chosen: the role is on its way there.</summary>
        void OnSelectExplreArea(CSelectExplreAreaMsg406 msg)
        {
            int shown;
            if (Role == null)
            {
                return;
            }
            var ret = new BSelectExploreAreaResultMsg407();
            ret.organSpriteId = msg.organSpriteId;
            ret.result = Role.ExploreState != 0 && Role.ExploreShown.TryGetValue(msg.organSpriteId, out shown) && shown != -1;
            if (ret.result)
            {
                Role.ExploreAim = msg.organSpriteId;
                Role.ExploreState = 2;
                ret.pointInfo.Add(ExplorePlace(Array.Find(ExplorePoints, p => p.SpriteId == msg.organSpriteId)));
            }
            Send(407, ret);
            if (ret.result)
            {
                SendExploreState();
            }
        }

        /// <summary>The chosen place reached: its event, its drop, and the exploration's end.</summary>
        void TriggerExplorePoint(int organId)
        {
            if (Role == null || Role.ExploreState != 2 || organId != Role.ExploreAim)
            {
                return;
            }
            ExplorePoint point = Array.Find(ExplorePoints, p => p.SpriteId == organId);
            Dictionary<string, string> place = Tables.Row("worldexplore_event", point.EventId);
            var grade = new BDiscoveryExploreAreaGradeMsg409();
            grade.grade = Tables.Int(place, "event_quality");
            grade.eventId = point.EventId;
            Send(409, grade);
            foreach (string drop in place["show_drop"].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                GiveItem(int.Parse(drop), 1);
            }
            if (Role.ExploreBoss == null && Tables.Int(place, "share") == 1)
            {
                var boss = new ExploreBoss();
                boss.Point = point;
                boss.Creator = Role.Info.roleName;
                boss.Left = Tables.Int(place, "share_times");
                boss.End = DateTime.UtcNow.AddSeconds(Tables.Int(place, "exsit_time"));
                lock (m_server.SocialLock)
                {
                    boss.Id = "explore" + (m_server.ExploreBosses.Count + 1);
                    m_server.ExploreBosses.Add(boss);
                }
                SendBossToAll(boss);
            }
            var result = new BExploreResultMsg80();
            result.result = true;
            Send(80, result);
            EndExplore();
            Send(687, new SExploreEndMsg687());
        }

        void EndExplore()
        {
            foreach (int sprite in Role.ExploreShown.Keys)
            {
                var leave = new BSpriteLeaveMsg26();
                leave.spriteId = sprite;
                Send(26, leave);
            }
            Role.ExploreShown.Clear();
            Role.ExploreState = 0;
            Role.ExploreAim = 0;
            Role.ExploreBoss = null;
            SendExploreState();
        }

        void OnCancelExplore(CCancelExploreMsg81 msg)
        {
            if (Role != null && Role.ExploreState != 0)
            {
                EndExplore();
            }
        }

        /// <summary>The return after an exploration's end, accepted (2), takes the role to town; refused (1), it stays.</summary>
        void OnConfirmExChangeMapResult(CConfirmExChangeMapResultMsg688 msg)
        {
            if (Role != null && msg.result == 2)
            {
                Transfer(m_server.FirstMapId);
            }
        }

        /// <summary>The master shows the first hidden place, then rests a minute; resting, or with nothing hidden, it
        /// shows none.</summary>
        void OnRequestFengShuiHelp(CRequestFengShuiHelpMsg887 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SFengShuiHelpResultMsg888();
            ExplorePoint hidden = Array.Find(ExplorePoints, p => Role.ExploreShown.ContainsKey(p.SpriteId) && Role.ExploreShown[p.SpriteId] == -1);
            if (ExploreHelpLeft() == 0 && hidden != null)
            {
                Role.ExploreShown[hidden.SpriteId] = 0;
                Role.ExploreHelpAt = DateTime.UtcNow.AddSeconds(ExploreHelpSeconds);
                ret.pointInfo.Add(ExplorePlace(hidden));
            }
            ret.lastHelpTime = ExploreHelpLeft();
            Send(888, ret);
        }

        /// <summary>A shared boss with time and goes left, chosen by a role not exploring: one go less, and the role is
        /// on its way to its place.</summary>
        void OnSelectExploreBoss(CSelectExploreBossMsg889 msg)
        {
            if (Role == null)
            {
                return;
            }
            ExploreBoss boss;
            lock (m_server.SocialLock)
            {
                boss = m_server.ExploreBosses.Find(b => b.Id == msg.eventUUId && b.Left > 0 && b.End > DateTime.UtcNow);
                if (boss != null && Role.ExploreState == 0)
                {
                    boss.Left--;
                }
            }
            var ret = new SSelectExploreBossResultMsg890();
            ret.result = boss != null && Role.ExploreState == 0;
            if (ret.result)
            {
                Role.ExploreBoss = boss.Id;
                Role.ExploreState = 2;
                Role.ExploreWorldId = boss.Point.MapId;
                Role.ExploreShown[boss.Point.SpriteId] = 0;
                Role.ExploreAim = boss.Point.SpriteId;
                if (Role.MapId == boss.Point.MapId)
                {
                    ShowExplorePoint(boss.Point);
                }
                SendBossToAll(boss);
            }
            Send(890, ret);
            if (ret.result)
            {
                OnRequestExploreInfo(null);
                SendExploreState();
            }
        }
    }
}
