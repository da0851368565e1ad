// Stand-in of the game's servers: the boss mirrors of transmigration (the personalmirror table): the role's progress,
// and a challenge, which takes the role to the mirror's world.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The role's boss mirrors: none passed yet (maxOpenMirrorId 0), none with a reward to take.</summary>
        void OnBossMirrors(CRequestMirrorBossInstanceMsg2034 msg)
        {
            Send(2035, new SResponseMirrorBossInstanceMsg2035());
        }

        /// <summary>
        /// A challenge of the first mirror the role has not passed (the first, as it passed none) whose level_need its level
        /// reaches: the result, then the role goes to the mirror's world (world_id). Else the result is false.
        /// </summary>
        void OnStartBossMirror(CStartMirrorBossInstanceMsg2038 msg)
        {
            Dictionary<string, string> row = Tables.Row("personalmirror", msg.mirrorId);
            var ret = new SStartMirrorBossInstanceResultMsg2039();
            ret.result = row != null && msg.mirrorId == int.Parse(Tables.Rows("personalmirror")[0]["id"]) && Role.Info.level >= Tables.Int(row, "level_need");
            Send(2039, ret);
            if (ret.result)
            {
                Transfer(Tables.Int(row, "world_id"));
            }
        }
    }
}
