/*
 * Drives the result window shown after a battle in one of several modes. Open(combatType, delay)
 * stores the mode and the timeout and then calls Open. Open registers the resources, works out
 * Result from the mode's own logic in InitInfo, records the opening tick, and restarts a timer
 * that calls DelayCloseLogic when the delay runs out. ClickConfirm serves both the confirm button
 * and that timeout. It stops the timer, ignores calls that come within m_nIntervalTime ticks of
 * opening, and then moves on to the next step for the current mode. The back key can't close this
 * window.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;


namespace RENLABEX.Ui
{
    public class UiDragonVeinResultLogic : BomberUiLogicBase
    {
        const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DragonVein_ClearingWindow/ui_DragonVein_ClearingWindow.prefab";
        /// <summary>
        /// 物品项路径
        /// </summary>
        public string strItemPanelPath
        {
            get { return m_strItemPanelPath; }
        }
        private const string m_strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";


        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Set only by Open(ECombatResult, float); the parameterless Open reuses whatever value was
        /// stored last.
        /// </summary>
        private ECombatResult m_eCombatResult;
        /// <summary>
        /// The CTools.TickCount value at the last opening. ClickConfirm compares against it, so
        /// confirms that come within 2000 ticks of it are ignored.
        /// </summary>
        int m_nTimer;
        int m_nIntervalTime = 2000;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        public E_Result Result { get; private set; }
        TimeCallBack.Timer m_tmpTimer = new TimeCallBack.Timer();
        /// <summary>
        /// Every call to Open(ECombatResult, float) overwrites this value, and leaving out the
        /// second argument resets it to 30.
        /// </summary>
        float m_fDelyTime = 30f;
        public UiDragonVeinResultLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            AddNeedResources(strPath, TUiResourceType.EUi);
            AddNeedResources(m_strItemPanelPath, TUiResourceType.EPanel);

            // Result is computed before base.Open runs.
            InitInfo();
            m_nTimer = CTools.TickCount();
            // Any countdown that is still running is stopped before a new one starts, so opening
            // the window again leaves only one pending timeout.
            TimeCallBack.StopAllSelf(m_tmpTimer);
            TimeCallBack.BeginForNormalCallBack(m_tmpTimer, m_fDelyTime, DelayCloseLogic);
            base.Open();
        }
        public override void Close()
        {
            TimeCallBack.StopAllSelf(m_tmpTimer);
            base.Close();
        }
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
        public override void InitLogic()
        {
            base.InitLogic();
        }
        private void InitInfo()
        {
            // DragonVein counts as a win only when isWin equals 1. Ladder treats a null
            // LadderResult as a failure. UnionWar copies an E_Result directly. FlagCapture leaves
            // Result at its previous value.
            switch (m_eCombatResult)
            {
                case ECombatResult.DragonVein:
                    Result = m_iMoudlePlay.LogicDragonVein.DragonVeinMvpInfo.isWin == 1 ? E_Result.Success : E_Result.Faild;
                    break;
                case ECombatResult.Ladder:
                    if(m_iMoudlePlay.LogicLadder.LadderResult != null && true == m_iMoudlePlay.LogicLadder.LadderResult.bIsWin)
                    {
                        Result = E_Result.Success;
                    }else
                    {
                        Result = E_Result.Faild;
                    }
                    break;
                case ECombatResult.UnionWar:
                    Result = m_iMoudlePlay.LogicUnionWar.UnionWarBattleInfo.IsUnionWarWin;
                    break;
                case ECombatResult.Expedition:
                    Result = m_iMoudlePlay.LogicExpedition.ExpeditionLevelResultInfo.IsLevelWin ? E_Result.Success : E_Result.Faild;
                    break;

                case ECombatResult.SoloWar:
                    Result = m_iMoudlePlay.LogicSoloWar.BattleResult ? E_Result.Success : E_Result.Faild;
                    break;
                case ECombatResult.QuickExPedition:
                    Result = m_iMoudlePlay.LogicExpedition.ExpeditionLevelResultInfo.IsLevelWin ? E_Result.Success : E_Result.Faild;
                    break;
                case ECombatResult.FlagCapture:
                    break;
            }
        }
        public override int GetUIGroup()
        {
            return base.GetUIGroup();
        }
        public void Open(ECombatResult combatType, float delyTime = 30f)
        {
            m_eCombatResult = combatType;
            m_fDelyTime = delyTime;
            Open();
        }
        public void ClickConfirm()
        {
            TimeCallBack.StopAllSelf(m_tmpTimer);
            // The countdown is stopped before this guard. Any call, including one the guard
            // ignores, therefore ends the automatic timeout.
            if (CTools.TickCount() - m_nTimer < m_nIntervalTime)
                return;
            switch (m_eCombatResult)
            {
                case ECombatResult.DragonVein:
                    m_iMoudlePlay.LogicDragonVein.UiDragonVeinMvpLogic.Open();
                    Close();
                    break;

                // Unlike most of the other branches, Ladder hands off to LogicLadder without
                // closing this window.
                case ECombatResult.Ladder:                    
                    m_iMoudlePlay.LogicLadder.OpenNextLadderResultScene();
                    break;

                case ECombatResult.UnionWar:
                    UnionBattleEndInfo aUnionBattleEndInfo = m_iMoudlePlay.LogicUnionWar.UnionBattleEndResultInfo;
                    // If there is no end info, the method returns without closing, so the window
                    // stays open.
                    if (aUnionBattleEndInfo == null)
                        return;
                    // The MVP tips window opens when the player is MVP or can advance. It receives
                    // both flags, the MVP count (0 when MvpInfo is null) and OpenUnionWarMvp as
                    // its callback. Otherwise the MVP window opens directly.
                    if (aUnionBattleEndInfo.SelfIsMvp() || aUnionBattleEndInfo.CanAdvancement())
                    {
                        m_iMoudlePlay.UnionBattlefieldMVPTipsWindowLogic.Open(aUnionBattleEndInfo.SelfIsMvp(),
                            aUnionBattleEndInfo.CanAdvancement(), OpenUnionWarMvp,
                            aUnionBattleEndInfo.MvpInfo != null ? aUnionBattleEndInfo.MvpInfo.MvpCount : 0);
                    }
                    else
                    {
                        m_iMoudlePlay.UnionWarMVPWndLogic.Open();
                    }
                    Close();
                    break;
                // The window closes before the expedition is exited and the quit-instance message
                // is sent.
                case ECombatResult.Expedition:
                    {
                        Close();
                        m_iMoudlePlay.LogicExpedition.ExitExpeditionInstance();
                        m_iMoudlePlay.InstanceLogic.SendQuitInstanceMsg();
                    }
                    break;
                case ECombatResult.SoloWar:
                    {
                        Close();
                        m_iMoudlePlay.InstanceLogic.SendQuitInstanceMsg();
                    }
                    break;
                case ECombatResult.QuickExPedition:
                        Close();
                        m_iMoudlePlay.LogicExpedition.OpenGetRewardWnd();
                        break;
                // FlagCapture does nothing here, so the window stays open.
                case ECombatResult.FlagCapture:
                        break;
            }
        }
       
        void OpenUnionWarMvp()
        {
            m_iMoudlePlay.UnionWarMVPWndLogic.Open();
        }
        /// <summary>
        /// Timer callback: the argument is ignored, and the timeout follows the same path as a
        /// confirm click, including the interval guard.
        /// </summary>
        private void DelayCloseLogic(object obj)
        {
            ClickConfirm();
        }
        /// <summary>
        /// Returning false keeps the back key from closing the result window.
        /// </summary>
        public override bool BackCanCloseUI()
        {
            return false;
        }
    }
}
