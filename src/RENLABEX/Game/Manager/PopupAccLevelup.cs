/*
 * Popup that opens the self level-up screen for ToLevel when it starts, and stops itself once that
 * screen is no longer showing. On stop, it closes the screen if it is still open. If a battle
 * value change was recorded through SetGsChange, it also opens a UiGsChangeLogic with the old and
 * new values and resets both.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteExtra;

namespace RENLABEX.Game.Manager
{
    public class PopupAccLevelup : PopupBase
    {
        public int OldBattleValue
        {
            get;
            set;
        }
        public int CurBattleValue
        {
            get;
            set;
        }


        int m_toLevel;
        public int ToLevel
        {
            get
            {
                return m_toLevel;
            }
            set
            {
                m_toLevel = value;
            }
        }

        protected override void Start()
        {
            base.Start();

            CGameMaster.Instance.MoudlePlay.SelfLevelUpLogic.Open(m_toLevel);
        }

        protected override void Stop()
        {
            if (CurBattleValue != 0)
            {
                UiGsChangeLogic temp = new UiGsChangeLogic(CGameMaster.Instance.MoudlePlay);
                temp.OldBattleValue = OldBattleValue;
                temp.CurBattleValue = CurBattleValue;
                temp.Open();

                OldBattleValue = 0;
                CurBattleValue = 0;
            }

            if (CGameMaster.Instance.MoudlePlay.SelfLevelUpLogic.IsShowing)
            {
                CGameMaster.Instance.MoudlePlay.SelfLevelUpLogic.Close();
            }
        }

        public override void Update()
        {
            base.Update();
            // The closed level-up screen stops the popup only while Status is Runing.
            if (Status == E_STATUS.Runing && CGameMaster.Instance.MoudlePlay.SelfLevelUpLogic.IsShowing == false)
            {
                this.StopRun();
            }
        }

        /// <summary>
        /// An old value of 0 counts as unset, so the first old value is kept until the next stop,
        /// while the current value follows the latest call. Example: SetGsChange(100,120) then
        /// SetGsChange(120,150) leaves old 100 and current 150.
        /// </summary>
        public void SetGsChange(int nOldValue,int nCurValue)
        {
            if(OldBattleValue == 0)
            {
                OldBattleValue = nOldValue;
            }
            CurBattleValue = nCurValue;
        }
    }
}
