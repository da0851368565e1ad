/*
 * Logic for the main-level escort station window shown during a union escort. Open queues the
 * window prefab and subscribes UpdateDoingEscortState to the escort start and state-update
 * dispatcher messages. Each message's payload is passed on as a DartCar to
 * RefreshDartCarStateInfo, and Close removes both subscriptions. The other members read escort
 * state from the union escort module for the view and format the remaining escort time. They also
 * forward player actions: walking to the delivery point, following the car, and cancelling the
 * follow.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Engine;
using RENLABEX.Data;
using RENLABEX.Map;

namespace RENLABEX.Ui
{ 
    public class UiUnionEscortingLogic : BomberUiLogicBase
    {
        public delegate void RefreshDartCarState(DartCar dartCar);

        public const string const_strDesignerPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Union_EscortWindow/UI_Union_EscortStationWindow.prefab";
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay 
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        /// <summary>
        /// Set by the view. It receives the car from each start or state-update message.
        /// </summary>
        public RefreshDartCarState RefreshDartCarStateInfo;
        public UiUnionEscortingLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        /// <summary>
        /// Null when the play module or its union escort is missing. The guarded methods below
        /// check this and return a default or do nothing.
        /// </summary>
        public CUnionEscort UnionEscort
        {
            get
            {
                if (m_iMoudlePlay != null && m_iMoudlePlay.LogicUnion.UnionEscort != null)
                {
                    return m_iMoudlePlay.LogicUnion.UnionEscort;
                }
                return null;
            }
        }

        private CTeamInfo m_aTeamInfo;
        public CTeamInfo TeamInfo
        {
            get { return m_aTeamInfo; }
        }


        public override void Open()
        {
            // Closing first also unregisters both dispatcher callbacks, so each is registered once
            // per showing rather than stacking up.
            if (this.IsShowing)
            {
                this.Close();
            }

            AddNeedResources(const_strDesignerPanel, TUiResourceType.EUi);
            Singleton<MessageDispatcher>.Instance.RegisterMsgCallback((int)E_DISPATCHMSG.Function_Union_Escort_Start, UpdateDoingEscortState);
            Singleton<MessageDispatcher>.Instance.RegisterMsgCallback((int)E_DISPATCHMSG.Function_Union_Escort_UpdateState, UpdateDoingEscortState);

            base.Open();
        }

        void UnionEscortEnd(Delegram delegram)
        {
            if (this.IsShowing)
            {
                this.Close();
            }
        }

        public void UpdateDoingEscortState(Delegram delegram)
        {
            if (RefreshDartCarStateInfo != null)
            {
                // The as-cast yields null when the payload is not a DartCar, and the subscriber
                // receives that null.
                RefreshDartCarStateInfo(delegram.ObjPara as DartCar);
            }
        }

        public EscortPlayerState GetSelfPlayerState()
        {
            return m_iMoudlePlay.LogicUnion.UnionEscort.SelfEscortPlayerState;
        }

        public string GetEscortRemainingTime()
        {
            if (m_iMoudlePlay.LogicUnion.UnionEscort.SelfDartCarInfo != null)
            {
                // Remaining time is SurplusTime minus the current server time, multiplied by 1000.
                // For example, SurplusTime 1000 at server time 940 gives 60000.
                int commondistime = (m_iMoudlePlay.LogicUnion.UnionEscort.SelfDartCarInfo.SurplusTime - (int)CGameMaster.Instance.CurServerTime) * 1000;
                // A deadline that has already passed falls through to the empty string, the same
                // result as having no car info.
                if (commondistime >= 0)
                {
                    return CTools.Get00_00TimeFormat(commondistime);
                }
            }
            return "";
        }

        public DartCarBeAttackedState GetDartCarBeAttackedState()
        {
            // Without the escort module, the car is reported as not under attack.
            if (UnionEscort == null)
            {
                return DartCarBeAttackedState.None;
            }

            return UnionEscort.DartCarBeAttackState;
        }

        public void PaymentDartCar()
        {
            if (UnionEscort == null)
            {
                return;
            }

            Vector3 pos = Vector3.zero;
            // Only x and z of the configured delivery point are used, with y fixed at 0. MapConfig
            // then converts the point to client coordinates and writes the result into pos.
            Vector3 unionPos = new Vector3(UnionConfigData.GetData().escort_delivery_of_goods_locating.x, 0f, UnionConfigData.GetData().escort_delivery_of_goods_locating.z);
            MapConfig.Instance.ToClient(unionPos, ref pos);

            //申请寻路            
            CCPFindPath newfindpath = new CCPFindPath(UnionConfigData.GetData().escort_delivery_of_goods_world_id, E_FindPathLevel.User, pos);
            // Removing the handler before adding it keeps it attached only once, however many
            // times PaymentDartCar is called.
            MoudlePlay.World.SelfController.EventFindPathEnd -= PaymentDartCarFindPathEnd;
            MoudlePlay.World.SelfController.EventFindPathEnd += PaymentDartCarFindPathEnd;
            // The path request also carries the configured delivery world id, so the target can be
            // in another world.
            MoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath, new object[] { newfindpath });

        }

        void PaymentDartCarFindPathEnd(bool barrive, CFindPathParaBase afindpathpara)
        { 
        
        }

        public void FollowCar()
        {
            if (UnionEscort == null)
            {
                return;
            }
            UnionEscort.FollowCarMsg();
        }

        public void CancelFollow()
        {
            if (UnionEscort == null)
            {
                return;
            }

            UnionEscort.CancleFollowMsg();
        }

        public override void Close()
        {
            // These calls mirror the two registrations in Open, so no dispatcher callback outlives
            // the window.
            Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback((int)E_DISPATCHMSG.Function_Union_Escort_Start, UpdateDoingEscortState);
            Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback((int)E_DISPATCHMSG.Function_Union_Escort_UpdateState, UpdateDoingEscortState);

            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            // The main-UI level sets this window apart from the other escort windows here, which
            // are pop-ups.
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }
    }

}
