/*
 * Instance-entrance organ that adds a team check before triggering. If the instance in para3 has
 * belong_type 1 and the player is in a team, the trigger is blocked and a two-button box is shown.
 * Its right button leaves the team and waits for the quit-team response (message 64). When that
 * response names the local player, the organ triggers itself. The callback unregisters itself once
 * it runs, and Destroy also unregisters it.
 */
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Net;

namespace RENLABEX.Game
{
    /// <summary>
    /// 副本入口
    /// </summary>
    public class COrganSpriteInstanceEntry : COrganSpriteSendMsgFunctionBase
    {
        public COrganSpriteInstanceEntry(CMoudlePlay iMoudlePlay)
            : base(iMoudlePlay)
        {
        }

        public override void OnUpdate(float fDeltaTime)
        {

        }

        public override bool CheckTriggerMore()
        {
            if(!base.CheckTriggerMore())
            {
                return false;
            }
            // para3 holds the instance ID. If the ID is not in InstanceSimpleData, this falls
            // through and allows the trigger.
            int instancedId = m_aOrganData.para3;
            Data.InstanceSimpleData instanceData;
            if(LiteExtra.AData<Data.InstanceSimpleData>.Dict.TryGetValue(instancedId, out instanceData))
            {
                if(instanceData.belong_type == 1 && MoudlePlay.TeamLogic.IsHaveTeam())
                {
                    UiMessageBoxLogic msgBox = new UiMessageBoxLogic();

                    // The left button only closes the box, so the trigger stays blocked.
                    UiMessageBoxLogic.DelegateBtnCallBack leftDele = () => {
                    };
                    UiMessageBoxLogic.DelegateBtnCallBack rightDele = () => {
                        MoudlePlay.TeamLogic.ExitTeam();
                        // The callback is registered after ExitTeam is called, and the trigger
                        // waits for the server's quit message instead of firing at once.
                        ATPackage.Instance.RegistResponseCallback<message.BQuitTeamMsg64>(64, DelayTriggerOrganWhenExitTeam);
                    };
                    msgBox.HoldTop = true;
                    msgBox.OpenForLeftAndRightBtn(90095928, 90095927, 90090047, 90090046, leftDele, rightDele, true);
                    // Blocks this trigger attempt whatever the player chooses; any later trigger
                    // comes from DelayTriggerOrganWhenExitTeam.
                    return false;
                }
            }

            return true;
        }

        public override void Destroy()
        {
            // Prevents the quit-team callback from reaching a destroyed organ.
            ATPackage.Instance.UnregistResponseCallBack<message.BQuitTeamMsg64>(64, DelayTriggerOrganWhenExitTeam);
            base.Destroy();
        }
        private void DelayTriggerOrganWhenExitTeam(message.BQuitTeamMsg64 msg)
        {
            // Unregisters first, so one quit message causes at most one trigger attempt.
            ATPackage.Instance.UnregistResponseCallBack<message.BQuitTeamMsg64>(64, DelayTriggerOrganWhenExitTeam);
            if (m_iMoudlePlay == null || m_iMoudlePlay.World == null || m_iMoudlePlay.World.Self == null)
            {
                return;
            }
            // Quit messages about other team members are ignored.
            if (msg.spriteId == m_iMoudlePlay.World.Self.SpriteId)
            {
                TriggerOrgan();
            }
        }
    }
}
