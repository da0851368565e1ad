// Stand-in of the game's servers: the union instance's levels (unioncopy_point), fought in their order: the first not
// killed is the one being fought (its boss at full hit points, as no member has entered its map), the later ones locked;
// a member has the day's fights of unioncopy_config, none used.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>
        /// A level's state as the client reads it (E_UnionInstanceLevelState): the list's being fought (7) and not open (6),
        /// the detail's open (4) and not open (3).
        /// </summary>
        static int InstanceState(int index, bool detail)
        {
            return index == 0 ? (detail ? 4 : 7) : (detail ? 3 : 6);
        }

        void OnUnionInstanceList(CReqUnionInstanceList1914 msg)
        {
            var ret = new SRspUnionInstanceList1915();
            List<Dictionary<string, string>> levels = Tables.Rows("unioncopy_point");
            for (int i = 0; Role.Union != null && i < levels.Count; i++)
            {
                var level = new SimpleUnionInstanceInfo();
                level.instanceId = Tables.Int(levels[i], "id");
                level.state = InstanceState(i, false);
                level.hpPercent = 1f;
                ret.simpleInfo.Add(level);
            }
            ret.openState = Role.Union != null ? 1 : 0;
            // The fights used today (the client shows and allows unioncopy_config's Fight_num less these): none, as no
            // fight is held here; and the day's end, when they come back.
            ret.process = 0;
            ret.remainTime = new DateTimeOffset(DateTime.Today.AddDays(1)).ToUnixTimeMilliseconds();
            Send(1915, ret);
        }

        void OnUnionInstanceDetail(CReqUnionInstanceDetail1916 msg)
        {
            int index = Tables.Rows("unioncopy_point").FindIndex(row => Tables.Int(row, "id") == msg.instanceId);
            if (Role.Union == null || index < 0)
            {
                return;
            }
            var ret = new SRspUnionInstanceDetail1917();
            ret.instanceId = msg.instanceId;
            ret.state = InstanceState(index, true);
            ret.hpPercent = 1f;
            Send(1917, ret);
        }
    }
}
