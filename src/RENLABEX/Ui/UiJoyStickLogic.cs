/*
 * Turns on-screen joystick input into movement commands for the player's own unit. OnJoyStick
 * takes an angle in degrees, where -1 means release. A release stops the unit; any other angle is
 * offset by the world camera's yaw, snapped by CRoamControllerTools.PerformAngle, and sent to
 * SelfController as a DriMove control through a reused one-element argument array. The class
 * tracks whether the stick is in use and raises EventStartJoyStick when the stick goes from idle
 * to moving. Open subscribes to full-screen window changes and the self death/relive event and
 * exposes KeepMove through MoveAsBefore; Close undoes these, stops automatic play and releases the
 * stick.
 */
using RENLABEX.Engine;
using RENLABEX.Game;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiJoyStickLogic : BomberUiLogicBase
    {
	            #region 常量

        											public										        const string       strPathUi = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_RockerWindow/ui_RockerWindow.prefab";

        #endregion


        #region 包含变量

        #region 引用

                                                                private         CMoudlePlay                     m_iMoudlePlay;

        #endregion

        /// <summary>
        /// -1 is the released value. Close resets JoyAngle to it, and AutoJoy sends this stored
        /// angle on each tick.
        /// </summary>
        private         float                           m_fAngle            =   -1;
        #region 外部引用
                                                        public       float               JoyAngle
                                                        {
                                                                get
                                                                {
                                                                        return m_fAngle;
        }

                                                                set
                                                                {
                                                                        m_fAngle        =       value;
                                                                }
                                                        }



                                                        public       CMoudlePlay     MoudlePlay
                                                        {
                                                                get
                                                                {
                                                                        return m_iMoudlePlay;
                                                                }
                                                        }

        #endregion

        #endregion


        #region 控制
                /// <summary>
                /// Position that Open restores the designer to when the window is already showing;
                /// this class keeps it at Vector3.zero as initialised.
                /// </summary>
                private         Vector3                     CurTransform_Pos    =   Vector3.zero;
                #endregion




        #region 事件定义

                                                        public delegate void DelegateReset();
                                                        public delegate void DelegateStartJoyStick();
                                                        public delegate void DelegateStopJoyStick();
                                                        public delegate void DelegateAddJoyEffect(int EffectID);
                                                        public delegate void DelegateShowOrHide(ShowOrHideLogicType type, bool key);
        #endregion

        #region 事件

                                                        public                      DelegateReset   OnResetHandler;
                                                        public                      DelegateStartJoyStick   EventStartJoyStick;
                                                        public                      DelegateStopJoyStick   EventStopJoyStick;
                                                        public                      DelegateAddJoyEffect   EventAddJoyEffect;
                                                        public                      DelegateShowOrHide   EvtShowOrHide;
                                                        public   enum ShowOrHideLogicType
                                                        {
                                                                enTeaching = 1,
                                                        }
                                                        /// <summary>
                                                        /// Passing true makes the designer
                                                        /// object active and false hides it. The flag is kept
                                                        /// so it can be applied once the designer exists.
                                                        /// </summary>
                                                        public void ShowTheDesigner(bool ShowKey)
                                                        {
                                                                m_bShowKey = ShowKey;
                                                                if (null != m_iDesigner)
                                                                {
                                                                        m_iDesigner.gameObject.SetActive(ShowKey);
                                                                }
                                                        }
        #endregion


        public              bool                        m_bShowKey          = true;

        #region 方法

        #region 自动弹摇杆 (for 微信UI自动化)

        /// <summary>
        /// Registers OnAutoJoy as a repeating timer callback owned by this object, with 0 as the
        /// time argument, so the stored JoyAngle is replayed until CancelAutoJoy runs.
        /// </summary>
        public void AutoJoy()
        {
                //开始自动玩摇杆
                                        TimeCallBack.BeginForNormalCallBack(this, 0, OnAutoJoy, TimeCallBack.E_Style.E_Style_Repeat);
                                }

        /// <summary>
        /// Sends a release first so the unit stops. It then removes every timer callback registered
        /// for this object and raises EventStopJoyStick, whether or not AutoJoy was running.
        /// </summary>
        public void CancelAutoJoy()
        {
                //停止自动玩摇杆
                                              OnJoyStick(-1);
                                      TimeCallBack.StopAllSelf(this);
                                      if (EventStopJoyStick != null)
                                      {
                EventStopJoyStick();
            }
        }

        void OnAutoJoy(object iTarget)
        {
                                      OnJoyStick(JoyAngle);
        }
        #endregion


        #region 播放移动

        /// <summary>
        /// Stops the player's own unit; OnJoyStick reaches this on a release.
        /// </summary>
        void OnMoveEnd()
        {
            //播放移动结束
            m_iMoudlePlay.World.Self.Stop();
        }


                                        ///  <summary>
                                        ///  重置遥控器
                                        ///  </summary>
                                        public void Reset()
                                {
                                        // Resetting only raises OnResetHandler; no state in this
                                        // class changes.
                                        if (OnResetHandler != null) OnResetHandler();
        }
        #endregion


        #endregion

        #region 构造析构
        public UiJoyStickLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay       =       iMoudlePlay;
        }
        #endregion

        #region 覆盖父类方法

        public                      override        E_UIWindow_Level    UIWindowLevel()
        {
            return              E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        public                      override        void                Open()
        {
            // A repeated Open on a visible window only moves the designer back to CurTransform_Pos
            // and returns, so the subscriptions are not added twice.
            if (IsShowing)
            {
                if ((null != m_iDesigner) && (m_iDesigner.transform.localPosition != CurTransform_Pos))
                {
                    m_iDesigner.transform.localPosition     =   CurTransform_Pos;
                    return;
                }
                return;
            }



            // MoveAsBefore is filled only when it is unset, so a delegate assigned from outside
            // before Open is kept.
            if (null == MoveAsBefore)
            {
                MoveAsBefore        =       KeepMove;
            }


            ///self执行移动的时候, 如果此时摇杆状态移动, 那么执行持续移动的动作

            UILogicManager.Instance.EventFullScreenWindowChange +=  HandleFullSceneWindow; 

            AddNeedResources(strPathUi, TUiResourceType.EUi);

            if (null            !=      m_iMoudlePlay.FightLogic)
            {
                                // Subscribed only when FightLogic exists; Close removes it under
                                // the same condition.
                                m_iMoudlePlay.FightLogic.EventSelfDeadOrRelive  +=    SetVisible;
            }

            base.Open();
        }

        public                      override        void                Close()
        {
            UILogicManager.Instance.EventFullScreenWindowChange     -=      HandleFullSceneWindow;


            if (null != m_iMoudlePlay.FightLogic)
            {
                m_iMoudlePlay.FightLogic.EventSelfDeadOrRelive   -=      SetVisible;
            }
            // JoyAngle returns to the released value before CancelAutoJoy releases the stick,
            // stops the unit and raises EventStopJoyStick.
            JoyAngle = -1;
            CancelAutoJoy();

            // Cleared so KeepMove can no longer be reached through MoveAsBefore while the window
            // is closed.
            MoveAsBefore        =       null;

            base.Close();
        }
        #endregion


        #region 状态-正在使用摇杆

        /// <summary>
        /// True from a non-negative angle until the next negative one; KeepMove and
        /// HandleFullSceneWindow read it.
        /// </summary>
        private bool m_bUsingJoyStick = false;

        public bool BeUsingJoyStick
        {
            get { return m_bUsingJoyStick; }
        }

        #endregion
        /// <summary>
        /// Last camera-adjusted, snapped angle sent to the controller; LastDir converts it to a
        /// direction vector.
        /// </summary>
        private float m_fAnglePerformed = 0.0f;

        public float AnglePerformed
        {
            get
            {
                return m_fAnglePerformed;
            }
        }


        public Vector3 LastDir
        {
            get { return CRoamControllerTools.GetV3DirByAngle(m_fAnglePerformed); }
        }

        private Vector3 m_v3LastDir = Vector3.zero;

        public void OnJoyStick(double degree)
        {
            // Returns without effect when any part of the play world it needs is missing, for
            // example before the world and camera exist.
            if (m_iMoudlePlay == null || m_iMoudlePlay.World == null || m_iMoudlePlay.World.Self == null || null == m_iMoudlePlay.World.Self.MechStatus || null == m_iMoudlePlay.World.MyLogicCamera)
            {
                return;
            }

            // A movement request is ignored while the unit is uncontrollable, but a release still
            // goes through so the unit can stop.
            if (degree != -1)
            {
                if (m_iMoudlePlay.World.Self.MechStatus.IsInUnControllableState())
                {
                    //  在非受控状态下, 不响应移动
                    return;
                }
            }

            // While either camera-animating secondary state is active, both movement and release
            // are ignored and the in-use flag stays unchanged.
            if (m_iMoudlePlay.World.Self.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_CameraAnimatingCanMove,
                                                                    CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_CameraAnimating))
            {
                return;
            }

            bool bOldState = m_bUsingJoyStick;
            // Any non-negative degree marks the stick as in use. The start event fires only on the
            // change from not in use to in use, so continuous input raises it once.
            if (degree >= 0)  // 移动GO
            {
                m_bUsingJoyStick = true;
            }
            else
            {
                m_bUsingJoyStick = false;
            }

            if (!bOldState && m_bUsingJoyStick && null != EventStartJoyStick)
            {
                EventStartJoyStick();
            }

            if (degree != -1)
            {
                float fAngle        =   0.0f;

                // The camera's yaw is added to the stick degrees: 30 on the stick with the camera
                // at yaw 90 gives 120 before snapping. Without a WorldCamera the call returns
                // after the in-use flag is set but before any move is sent.
                if (null !=     m_iMoudlePlay.World.WorldCamera)
                {
                    fAngle          =       (float)degree + m_iMoudlePlay.World.WorldCamera.transform.rotation.eulerAngles.y;
                }
                else
                {
                    return;
                }

                ///  摇杆应修正到最近的角度类型上(公测版本: 8方向)
                m_fAnglePerformed    =      CRoamControllerTools.PerformAngle(fAngle);

                // The same RefValueType instance stays in the one-element array. Updating it in
                // place hands the new angle to ApplyControl without a new array on each call, and
                // KeepMove relies on the array still holding the last angle.
                m_refAnglePer.Assign(m_fAnglePerformed);
                m_AnglePerformeds[0]    =       m_refAnglePer;

                if (null != m_iMoudlePlay.World.SelfController)
                {
                    m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.DriMove, m_AnglePerformeds);
                }
            }
            else
            {
                OnMoveEnd();
            }
        }


        private                         object[]                    m_AnglePerformeds   =   new object[1];
        private                         RefValueType<float>            m_refAnglePer 
                                                                                            =   new   RefValueType<float>();

        void HandleFullSceneWindow(bool bStatus)
        {
            // When a full-screen window opens while the stick is in use, the stick is reset;
            // closing a full-screen window does nothing.
            if (bStatus)
            {
                if (m_bUsingJoyStick)
                {
                    Reset();
                }
            }
        }


        /// <summary>
        /// Re-applies the last snapped angle, but only while the stick is in use.
        /// </summary>
        void KeepMove()
        {
            // 继续移动
            if (m_bUsingJoyStick)
            {
                                                      m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.DriMove, m_AnglePerformeds);
                                              }
        }

        /// <summary>
        /// Holds KeepMove while the window is open; Open sets it and Close clears it.
        /// </summary>
        public Action  MoveAsBefore;

        public                          override        Int32                           GetUIGroup()
        {
            // The bitwise OR adds flag 4 to the base group; if the base already includes it, the
            // value is unchanged.
            return base.GetUIGroup() | 4;
        }
    }
}
