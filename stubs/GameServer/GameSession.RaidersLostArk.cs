// Stand-in of the game's servers: the treasure hunt (raiders of the lost ark) for a role (RaidersHunt keeps the
// server's). The window asks for the role's state (CRequestRaidersLostArkActMsg2658 -> SResponseRaidersLostArkActMsg2659:
// the state and when its phase ends), a sign-up (CStartSignRaidersLostArkMsg2629 -> SStartSignRaidersLostArkResultMsg2630)
// counts towards the line, and the automatic entry is kept (CAutoRaidersBattleOperateMsg2741,
// CGetAutoRaidersBattleStateMsg2742 -> SGetAutoRaidersBattleStateResult2743). A role signed up for the open line enters
// the hunt's first floor (CEnterRaidersLostArkWorldMsg2661: raidersconfig's first scene_id) as a fight with no boss, where
// the line's battle state comes (SRaidersLostArkBattleMsg2631: no treasure yet, the line's end); quitting (424) brings it
// back. The treasure the floors hold, and so the way up, are not served.
using message;

namespace GameServer
{
    public partial class GameSession
    {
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
            var hunt = new AdventureFight();
            hunt.MapId = int.Parse(Tables.Row("raidersconfig", 76001001)["scene_id"].Split(',')[0]);
            hunt.Shown = session =>
            {
                // ERaidersLostArkStatus.Battle, until the line closes.
                var battle = new SRaidersLostArkBattleMsg2631();
                battle.currState = 2;
                battle.stateEndTime = lineEnd;
                session.Send(2631, battle);
            };
            EnterFight(hunt);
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
