// Stand-in of the game's servers: the union's operating activity: the union's activities (unionactivity) in their state
// (3, go: an activity of activebase; 2: not open), whether the member signed up and how many members did; a member
// signs up once.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnUnionOperationState(CRequestUnionActiveStateMsg1411 msg)
        {
            var ret = new SUnionActiveStateInfoMsg1412();
            lock (m_server.SocialLock)
            {
                if (Role.Union != null)
                {
                    foreach (Dictionary<string, string> row in Tables.Rows("unionactivity"))
                    {
                        var info = new UnionActiveStateInfo();
                        info.activeId = Tables.Int(row, "id");
                        info.activeState = Tables.Row("activebase", Tables.Int(row, "para_2")) != null ? 3 : 2;
                        ret.info.Add(info);
                    }
                    ret.isJoin = Role.Union.OperationSignUps.Contains(Role);
                    ret.joinNum = Role.Union.OperationSignUps.Count;
                }
            }
            Send(1412, ret);
        }

        void OnUnionOperationSignUp(CBeforeJoinMsg1415 msg)
        {
            var ret = new SUpdateBeforeJoinMsg1416();
            lock (m_server.SocialLock)
            {
                if (Role.Union == null || Role.Union.OperationSignUps.Contains(Role))
                {
                    return;
                }
                Role.Union.OperationSignUps.Add(Role);
                ret.joinNum = Role.Union.OperationSignUps.Count;
            }
            Send(1416, ret);
        }
    }
}
