/*
 * Backs a combat-power change popup shown at roll-message level, holding the old and current
 * values and passing each change to the EventRefreshGsValue subscribers. Open closes a visible
 * popup, registers its prefab and then runs the base open. Rank and transcend ratio are read from
 * the game master's role info.
 */
using RENLABEX.Net;
using RENLABEX.Game;
using RENLABEX.Data;

using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Combat-power change popup at roll-message level. Subscribers receive the old and new values.
    /// </summary>
    public class UiGsChangeLogic : BomberUiLogicBase
    {
        private const string const_strGsValueChnagePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MainWindow_PropertyChangeWindow/ui_MainWindow_FightPointChangeWindow.prefab";

        public UiGsChangeLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public delegate void DelegateSuspend();

        //刷新战力
        public delegate void DelegateGsValueRefresh(int nOldValue, int nNowGsValue);
        /// <summary>
        /// The suspend events share one parameterless delegate type, so both start and end handlers
        /// take no arguments.
        /// </summary>
        public DelegateGsValueRefresh EventRefreshGsValue;
        public DelegateSuspend EventStartSuspend;
        public DelegateSuspend EventEndSuspend;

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

        /// <summary>
        /// Assigned only in the constructor; GetGsRank and GetCurLocationByGs read
        /// CGameMaster.Instance.MoudlePlay instead of this field.
        /// </summary>
        CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        /// <summary>
        /// Closing first lets a new change restart the popup.
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_strGsValueChnagePath, TUiResourceType.EUi, false);
            

            base.Open();
        }
        public override void Close()
        {
            base.Close();
        }

        private void OnUpdateRoleGs(int nOldValue, int nNowGsValue)
        {
            // The null check avoids a NullReferenceException when nothing has subscribed.
            if (EventRefreshGsValue != null)
            {
                EventRefreshGsValue(nOldValue, nNowGsValue);
            }
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_RollMsg;
        }

        //获取战斗力排名
        public int GetGsRank()
        {
            // A null RoleInfo gives rank 0, so callers cannot tell a missing role from a rank
            // stored as 0.
            if (CGameMaster.Instance.MoudlePlay.RoleInfo != null)
            {
                return CGameMaster.Instance.MoudlePlay.RoleInfo.nGsRankNum;
            }
            return 0;
        }

        //获取超越比例
        public float GetCurLocationByGs()
        {
            if (CGameMaster.Instance.MoudlePlay.RoleInfo != null)
            {
                return CGameMaster.Instance.MoudlePlay.RoleInfo.floGsTranscendNum;
            }
            // Returns 0 when role info is null.
            return 0;
        }
    }
}
