// Stand-in of the game's servers: the trials (proveconfig). The role's challenges left of each trial type (all of its
// challenge_time: no trial is fought here), all open, and its trial points (none of TrialPointsMax) are sent as it
// enters the world (SUpdateTrialNumMsg1176), and those of the new trials' experience trial (45000005, of the old trials'
// first type) with them (SGetNormalTranscriptResultMsg2329; the mount, pet and soldier trials have no rows). A trial
// entered (CEnterTrialMsg1154) by a role of its level_need is matched at once with the role alone (STrialEnterMsg1173);
// its agreement (CMemberAgreeMsg1172) is counted (STrialUpdateAgreeNumMsg1174), a refusal closes the panel
// (SCancelAgreePanelMsg1175). The trial's map and waves are not served.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The trial points that fill the gauge (a guess: no table names it).</summary>
        const int TrialPointsMax = 100;

        void EnteredTrials()
        {
            var ret = new SUpdateTrialNumMsg1176();
            foreach (Dictionary<string, string> row in Tables.Rows("proveconfig"))
            {
                int type = Tables.Int(row, "type");
                if (!ret.trialNumInfo.Exists(info => info.type == type))
                {
                    ret.trialNumInfo.Add(new TrialNumInfo { type = type, num = Tables.Int(row, "challenge_time"), isOpen = true, ratio = 1 });
                }
            }
            ret.isFirst = true;
            ret.activeMaxValue = TrialPointsMax;
            Send(1176, ret);
            Dictionary<string, string> exp = Tables.Row("proveconfig", NewExpTrial);
            var trials = new SGetNormalTranscriptResultMsg2329();
            trials.info.Add(new GetNormalTranscriptResultInfo { type = Tables.Int(exp, "type"), currentTralId = NewExpTrial, todayleft = Tables.Int(exp, "challenge_time") });
            Send(2329, trials);
        }

        /// <summary>The new trials' experience trial (CLogicTrial.TrialGrottoesNewId).</summary>
        const int NewExpTrial = 45000005;

        void OnEnterTrial(CEnterTrialMsg1154 msg)
        {
            Dictionary<string, string> row = Role == null ? null : Tables.Rows("proveconfig").Find(r => Tables.Int(r, "type") == msg.type);
            if (row == null || Role.Info.level < Tables.Int(row, "level_need"))
            {
                return;
            }
            var ret = new STrialEnterMsg1173();
            ret.type = msg.type;
            ret.num = 1;
            ret.member.Add(new MatchResultMemberInfo { roleId = Role.Info.roleId, careerId = Role.Info.careerId, sex = Role.Info.sex, name = Role.Info.roleName });
            Send(1173, ret);
        }

        void OnMemberAgree(CMemberAgreeMsg1172 msg)
        {
            if (Role == null)
            {
                return;
            }
            if (msg.result)
            {
                Send(1174, new STrialUpdateAgreeNumMsg1174 { num = 1, agreeRoleId = Role.Info.roleId });
            }
            else
            {
                Send(1175, new SCancelAgreePanelMsg1175());
            }
        }
    }
}
