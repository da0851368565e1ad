/*
 * Shows the death-sneak relive window at death level with a time limit. Open sets an end tick
 * canlook_time seconds ahead, nSurplusTime reports the milliseconds left, and OnClickRelive sends
 * the battle-view request. Close resets the end tick.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiDeathSneakReliveLogic : BomberUiLogicBase
    {
        const string const_StrDesigner =
        "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_DeathWaitWindow/ui_Rank_DeathSneakReliveWindow.prefab";

        private CMoudlePlay m_aMoudlePlay;
        private int nEndTime = -1;
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }
        public UiDeathSneakReliveLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }
        //距离结束时间 ms
        public int nSurplusTime
        {
            // Goes negative once the end tick passes; after Close, nEndTime is -1, so the result
            // is negative too.
            get { return nEndTime - CTools.TickCount(); }
        }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            // canlook_time is in seconds; e.g. 10 at tick 50000 gives an end tick of 60000.
            nEndTime = CTools.TickCount() + GameConfigData.Get().canlook_time * 1000;
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi, false);
            base.Open();
        }
        public void OnClickRelive()
        {
            CReqBattleView1498 msg =new CReqBattleView1498();
            // Sent with no fields set and a null callback.
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame, null);
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_Death;
        }
        public override int GetUIGroup()
        {
            return -1;
        }
        public override bool FullScene()
        {
            return true;
        }
        public override void Close()
        {
            nEndTime = -1;
            base.Close();
        }

    }
}
