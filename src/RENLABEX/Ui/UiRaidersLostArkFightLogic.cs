/*
 * Drives the lost ark floor battle window. Open shows the floor window and closes any union war
 * exit window that is already up. SetData stores the run info and opens that exit window with a
 * callback that sends the quit instance message. StartCountDown starts a pre-battle countdown only
 * while the stored status is Ready, and a one-second repeating timer stops itself once the
 * deadline has passed.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiRaidersLostArkFightLogic : BomberUiLogicBase
    {
        public const string strMainUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TreasureWindow/ui_Treasure_FloorWindow.prefab";
        CMoudlePlay m_iMoudlePlay;
        RaidersLostArkInfo mRaidersLostArkInfo;
        const int countDownTime = 5; //秒
        
      
        int curTime;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiRaidersLostArkFightLogic(CMoudlePlay _iMoudle)
            : base()
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            if (IsShowing) { Close(); }

            AddNeedResources(strMainUi, TUiResourceType.EUi);

            if (MoudlePlay.LogicUnionWar.UnionWarExitLogic.IsShowing)
            {
                MoudlePlay.LogicUnionWar.UnionWarExitLogic.Close();
            }
            base.Open();
        }

        public override void Close()
        {
            mRaidersLostArkInfo = null;
            curTime = 0;
            base.Close();
        }

        public void SetData(RaidersLostArkInfo raidersLostArkInfo)
        {
            mRaidersLostArkInfo = raidersLostArkInfo;

            MoudlePlay.LogicUnionWar.UnionWarExitLogic.Open(0, () =>
            {
                m_iMoudlePlay.InstanceLogic.SendQuitInstanceMsg();
            });
       }

        public void StartCountDown()
        {
            if (mRaidersLostArkInfo != null && mRaidersLostArkInfo.CurStatus == ERaidersLostArkStatus.Ready)
            {
                // countDownTime is in seconds, so it is scaled by 1000 to tick units. If the tick
                // count reads 10000 now, the deadline is 15000.
                curTime = countDownTime * 1000 + CTools.TickCount();
                TimeCallBack.BeginForNormalCallBack(this, 1.0f, UpdateCountDown, TimeCallBack.E_Style.E_Style_Repeat);
                m_iMoudlePlay.UICountDownLogic.Open(5, E_CountDownType.StartBattle, 5, 0.7f);
            }
        }

        private void UpdateCountDown(object iTarget)
        {
            // Integer division truncates toward zero. At tick 15500 the result is 0 and the timer
            // keeps running; only at 16000 does it reach -1 and stop.
            int nTime = (curTime - CTools.TickCount()) / 1000;

            if (nTime < 0)
            {
                TimeCallBack.StopAllSelf(this); 
            }
            
        }

        public void OnClickHelpButton()
        {
            MoudlePlay.UICommonExplainLogic.Open(95000161);
        }
    }

}
