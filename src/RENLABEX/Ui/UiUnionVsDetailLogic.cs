/*
 * Backs the detail tips window for one territory stored by Open(info). During InitLogic it
 * subscribes to the dragon vein logic's EventOwnDragonVeinInfoChange and relays each change to its
 * own EventSignDragonBattleResult; Close unsubscribes. Its buttons send enter, sign-up and auto
 * sign-up requests for the stored territory, or open the stay window for it.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionVsDetailLogic : BomberUiLogicBase
    {
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/ui_Union_TerritoryTipsWindow.prefab";

        /// <summary>
        /// 事件定义
        /// </summary>
        public delegate void DelegateSignDragonBattleResult(COwnDragonVeinInfo info);
        public DelegateSignDragonBattleResult EventSignDragonBattleResult;

        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }
        
        public UiUnionVsDetailLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        private CUnionTerritoyInfo m_aTerritoyDetailInfo;
        public CUnionTerritoyInfo TerritoyDetailInfo
        {
            get { return m_aTerritoyDetailInfo; }
        }

        public COwnDragonVeinInfo OwnDragonVeinInfo
        {
            get { return m_aMoudlePlay.LogicUnionDragonVein.OwnDragonVeinInfo; }
        }

        public E_DragonVeinActivityStage ActivityStage
        {
            get { return m_aMoudlePlay.LogicUnionDragonVein.OwnDragonVeinInfo.eActivityStage; }
        }

        public int CountDown
        {
            // Gives end time minus server time cast to int, for example 3600 - 3000 = 600 seconds.
            // The value goes negative after the stage ends.
            get { return m_aMoudlePlay.LogicUnionDragonVein.OwnDragonVeinInfo.nCurrentStageEndTime - (int)m_aMoudlePlay.Master.CurServerTime; }
        }


        public void Open(CUnionTerritoyInfo info)
        {
            m_aTerritoyDetailInfo = info;
            // There is no IsShowing check, and Close does not clear the record, so the stored
            // territory stays set after closing.
            Open();
        }

        public override void Open()
        {
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi);
            base.Open();
        }


        public override void InitLogic()
        {
            SetTheMessage(true);

            base.InitLogic();
        }

        public override void Close()
        {
            SetTheMessage(false);
            base.Close();
        }

        private void SetTheMessage(bool IsListen)
        {
            if (IsListen)
            {
                // The handler is added in InitLogic and removed in Close; without the removal, the
                // dragon vein logic would keep calling this window's handler after it closes.
                m_aMoudlePlay.LogicUnionDragonVein.EventOwnDragonVeinInfoChange += SignDragonBattleResult;                
            }
            else
            {
                m_aMoudlePlay.LogicUnionDragonVein.EventOwnDragonVeinInfoChange -= SignDragonBattleResult;
            }
        }

        private void SignDragonBattleResult(COwnDragonVeinInfo info)
        {
            // When the view has attached no handler, the relay is skipped and the change is
            // dropped.
            if(EventSignDragonBattleResult != null)
            {
                EventSignDragonBattleResult.Invoke(info);
            }
        }

        //***** UI button 回调逻辑 *****//

        public void OnClickEnterBattle()
        {
            // On a territory other than the signed one, the notice is shown and no enter request
            // is sent.
            if (OwnDragonVeinInfo.nSignCaptureId != m_aTerritoyDetailInfo.captureId)
            {
               MoudlePlay.ShowNotice(90162476);
               return;
            }
            
            // The request is sent before Close, and the window closes only on this path.
            m_aMoudlePlay.LogicUnionDragonVein.SendEnterDragonBattleMsg(m_aTerritoyDetailInfo.captureId);
            Close();
        }

        public void OnClickStay()
        {
            // The stay window receives the same record, and it closes itself first if it is
            // already showing.
            m_aMoudlePlay.LogicUnionDragonVein.UnionDragonVeinTerritoryStayLogic.Open(m_aTerritoyDetailInfo);
           
        }

        public void OnClickSignUpBattle()
        {
            // This is the same request as auto sign-up, but with 1 as the second argument;
            // OnClickAutoSignUp passes 2.
            MoudlePlay.LogicUnionDragonVein.SendSignDragonBattleMsg(m_aTerritoyDetailInfo.captureId,1);
        }

        public void OnClickAutoSignUp()
        {
            MoudlePlay.LogicUnionDragonVein.SendSignDragonBattleMsg(m_aTerritoyDetailInfo.captureId,2);
        }


        public void OnClickSignUpControl()
        {
            LiteCommon.BLog.E("打开报名管理页面");
        }
    }

}
