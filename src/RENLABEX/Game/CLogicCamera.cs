/*
 * Drives the play module's world camera as a per-frame logic object: free move-and-rotate
 * animations toward a computed pose, zoom and rotation adjustments, and a reset that hands the
 * camera back to world follow. CameraAnimation, CameraAnimationTwo or RestCameraReverse start a
 * free animation by recording the start pose and calling CreateAnimation. Update then interpolates
 * to the end pose, and CameraAniEnd runs the info's callback, which becomes RestCamera when a
 * delay is set without one. Zoom and rotation requests made during a free animation are held as
 * pending flags, and Update applies them only once the camera counts as reset. Create and Release
 * pair up, subscribing and unsubscribing the full-screen UI handler and registering with the base
 * logic list.
 */
using UnityEngine;

namespace RENLABEX.Game
{
    public class CLogicCamera : CLogicBase
    {
        /// <summary>
        /// Describes one free animation: CreateAnimation reads type and fixedParamater, and
        /// CameraAniEnd reads delayTime and EventCallback.
        /// </summary>
        public class CameraAnimationInfo
        {
            public enum AnimationType
            {
                /// <summary>
                /// With None, CreateAnimation sets up no motion, yet it still turns world camera
                /// follow off.
                /// </summary>
                None = -1,
                Blink = 0,
                /// <summary>
                /// fixedParamater is the duration in seconds.
                /// </summary>
                TimeFixed = 1,
                /// <summary>
                /// fixedParamater is a speed in world units per second, and the duration is the
                /// start-to-end distance divided by it.
                /// </summary>
                VelocityFixed = 2,
            }

            public enum DelayType
            {
                None = 0,
                Timing = 1,
            }

            public AnimationType type = AnimationType.None;
            public float fixedParamater;
            public DelayType delayType;
            /// <summary>
            /// Seconds CameraAniEnd waits after arrival before running EventCallback; zero or less
            /// runs it at once.
            /// </summary>
            public float delayTime;
            /// <summary>
            /// Called with this camera logic when the animation ends; CameraAniEnd, when delayed,
            /// and RestCameraReverse fill in AfterReverse when it is null.
            /// </summary>
            public DelegateCameraAnimationCallback EventCallback;
        }
        
        public delegate void DelegateCameraAnimationCallback(CLogicCamera aCameraLogic);

        /// <summary> 远近变化枚举 </summary>
        public enum DepthAnimationType
        {
            None = 0,
            /// <summary>
            /// In the depth animation, Smooth sets the speed to the remaining local-z gap divided
            /// by 0.8 s, so it slows near the target, while Constant uses a fixed 20 units per
            /// second.
            /// </summary>
            Smooth = 1,
            Constant = 2,
        }

        private int m_nTag;
        private CMoudlePlay m_aMoudlePlay;
        private Camera m_worldCamera;
        private Transform m_trsWorldCamera;
        /// <summary>
        /// World position the free animation ends at; together with m_rotEnd it is applied exactly
        /// on the final frame.
        /// </summary>
        private Vector3 m_v3EndPoint;
        private Quaternion m_rotEnd;
        /// <summary>
        /// Rotation at animation start and the Lerp origin: local for CameraAnimation and
        /// RestCameraReverse, world with roll set to zero for CameraAnimationTwo.
        /// </summary>
        private Quaternion m_rotBackup;
        /// <summary> 在动画中的移位值 </summary>
        private Vector3 m_v3Backup = Vector3.zero;
        /// <summary> 摄像机原始位置 </summary>
        private Vector3 m_v3LocalBackup = Vector3.zero;
        /// <summary> 表示动画正在进行 </summary>
        private bool m_bFreeAnimating;
        /// <summary>
        /// Set from CreateAnimation's keyTwo; when true the animation writes world rotation instead
        /// of local rotation. Only RestCamera or a later CreateAnimation without keyTwo clears it.
        /// </summary>
        private bool m_bFreeAnimatingTwo;
        /// <summary> 摄像机动画计时 </summary>
        private float m_fFreeAniTiming;
        /// <summary> 摄像机动画计时需要的时间 </summary>
        private float m_fFreeAniTimeBackup;
        /// <summary>
        /// Info of the latest animation; CameraAniEnd and the timed callback read it when the
        /// animation finishes, and RestCamera clears it.
        /// </summary>
        private CameraAnimationInfo m_aCameraAnamtionInfo;
        /// <summary> 表示摄像机已复位 </summary>
        private bool m_bIsReseted = true;
        /// <summary> 视野倍率-使用者设置 </summary>
        private float m_fDepthView = 1f;
        /// <summary> 视野倍率-UI 缩放设置 </summary>
        private float m_fBaseDepthFator = 1f;
        /// <summary> 视野倍率修正目标 </summary>
        private float m_fTargetZ;
        /// <summary>
        /// True while Update eases local z toward m_fTargetZ.
        /// </summary>
        private bool m_bDepthAni;
        private DepthAnimationType m_eDepthAniType;
        /// <summary>
        /// Set when DepthView changes during a free animation; Update applies the zoom once the
        /// camera is reset.
        /// </summary>
        private bool m_bDepthAniShoudle;

        // 旋转
        private Vector3 m_RotationView = Vector3.zero;
        /// <summary>
        /// Set when RotationView changes during a free animation; Update starts the rotation once
        /// the camera is reset.
        /// </summary>
        private bool m_bRotationAniShoudle;
        /// <summary>
        /// True while Update turns the local rotation toward m_v3TargetRotaion.
        /// </summary>
        private bool m_bRtationAni;
        private DepthAnimationType m_eRotationAniType;
        private Vector3 m_v3RotationBackup = Vector3.zero;
        /// <summary>
        /// RotationView mapped into [-180,180) per axis, the end of the rotation-view animation.
        /// </summary>
        private Vector3 m_v3TargetRotaion = Vector3.zero;
        //相机单轴旋转
        private Vector3 m_RotSpeed = Vector3.zero;
        /// <summary>
        /// Seconds a RotationView turn takes: its speed is the starting gap divided by this, so 30
        /// degrees over 1.5 s gives 20 degrees per second.
        /// </summary>
        private float m_nRotationTime = 1.5f;
        /// <summary>
        /// Target local Euler angles of the CameraRot turn.
        /// </summary>
        private Vector3 m_v3RotTarget = Vector3.zero;
        /// <summary>
        /// Set when CameraRot is called during a free animation; Update starts the turn once the
        /// camera is reset.
        /// </summary>
        private bool m_bRotAniShoudle;
        /// <summary>
        /// True while Update turns toward m_v3RotTarget; CameraRot calls made meanwhile are
        /// ignored.
        /// </summary>
        private bool m_bRotAning;

        /// <summary> UI 缩放系数最小值 </summary>
        public const float const_floatDepthMin = 0.8f;

        /// <summary> UI 缩放系数最大值 </summary>
        public const float const_floatDepthMax = 1.2f;

        /// <summary>
        /// Dereferences the module, its World and the world camera at once, so all of them must
        /// exist when this is constructed.
        /// </summary>
        public CLogicCamera(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
            m_worldCamera = m_aMoudlePlay.World.WorldCamera;
            m_trsWorldCamera = m_worldCamera.transform;
        }

        public override void Create()
        {
            // Release removes this handler again, so each Create needs a matching Release to leave
            // no subscription behind.
            UILogicManager.Instance.OnFullSceneShowingChanged += OnUIFullScreenWindowChange;
            base.Create();
        }

        private void OnUIFullScreenWindowChange(bool showing)
        {
            if (m_worldCamera != null)
            {
                // Hides the whole camera object while a full-scene UI window is showing and shows
                // it again when that window closes.
                m_worldCamera.gameObject.SetActive(!showing);
            }
        }

        public override void Release()
        {
            UILogicManager.Instance.OnFullSceneShowingChanged -= OnUIFullScreenWindowChange;

            base.Release();
        }

        /// <summary>
        /// Stays true after a CameraAnimationTwo ends, because m_bFreeAnimatingTwo is cleared only
        /// by RestCamera or by a later animation without keyTwo.
        /// </summary>
        public bool Animating { get { return this.m_bFreeAnimating || this.m_bFreeAnimatingTwo; } }

        public bool CameraIsReseted { get { return this.m_bIsReseted; } }

        /// <summary> 根据旋转角获取移动目标坐标 </summary>
        private Vector3 GetEndPoint(Vector3 lookAtPoint, float rangeVisible, Quaternion xuanzhuan)
        {
            // Places the point rangeVisible units behind lookAtPoint along the rotation's forward
            // axis.
            return (lookAtPoint - xuanzhuan * new Vector3(0f, 0f, rangeVisible));
        }

        /// <summary> 根据方向获取移动目标坐标 </summary>
        private Vector3 GetEndPoint(Vector3 lookAtPoint, float rangeVisible, Vector3 v3Dir)
        {
            if (v3Dir != Vector3.zero)
            {
                // A given direction points from lookAtPoint toward the camera, so the result is
                // lookAtPoint plus the unit direction times rangeVisible.
                v3Dir.Normalize();
                return lookAtPoint + v3Dir * rangeVisible;
            }

            // With no direction, the world supplies a camera position for the target. When
            // rangeVisible is zero or less that position is returned unchanged; otherwise it is
            // moved along the same line to rangeVisible from lookAtPoint. For example, origin,
            // world position (0,10,-10) and range 5 give about (0,3.54,-3.54).
            Vector3 v3Tmp = m_aMoudlePlay.World.GetCameraTarget(lookAtPoint);
            Vector3 v3Target = lookAtPoint - v3Tmp;
            if (rangeVisible > 0)
            {
                v3Target.Normalize();
                v3Target = v3Target * rangeVisible;
            }

            return (lookAtPoint - v3Target);
        }

        /// <summary> 根据偏离坐标轴的角度获取旋转目标角度 </summary>
        private Quaternion GetEndRotation(float xAxisSkew, float yAxisSkew)
        {
            // Only one axis survives: when x is not negative, y is dropped, and otherwise x is
            // dropped. For example, (30,45) gives Euler(30,0,0) and (-1,45) gives Euler(0,45,0);
            // with neither above zero, as with the -1 defaults, the result is identity.
            if ((xAxisSkew > 0f) || (yAxisSkew > 0f))
            {
                if (xAxisSkew < 0f)
                {
                    xAxisSkew = 0;
                }
                else
                {
                    yAxisSkew = 0;
                }

                return (Quaternion.Euler(new Vector3(xAxisSkew, yAxisSkew, 0f)));
            }

            return (Quaternion.identity);
        }

        private float ConvertVelocityToTime(Vector3 v3Start, Vector3 v3End, float velocity)
        {
            // Example: 10 units at speed 4 takes 2.5 seconds.
            return (Mathf.Abs(Vector3.Distance(v3End, v3Start)) / velocity);
        }

        /// <summary> 复位动画结束 </summary>
        public void CameraAniEnd (bool bImmediate = false)
        {
            if (m_aCameraAnamtionInfo != null)
            {
                // A positive delay runs the callback once through TimeCallBack after delayTime
                // seconds, and installs AfterReverse first when no callback is set so the camera
                // resets after waiting. bImmediate or no delay runs the callback now; with no info
                // nothing happens.
                if (m_aCameraAnamtionInfo.delayTime > 0f && !bImmediate)
                {
                    if (m_aCameraAnamtionInfo.EventCallback == null)
                    {
                        m_aCameraAnamtionInfo.EventCallback = AfterReverse;
                    }

                    TimeCallBack.BeginForNormalCallBack(this, m_aCameraAnamtionInfo.delayTime, _CameraAniEnd, TimeCallBack.E_Style.E_Style_Once);
                }
                else
                {
                    _CameraAniEnd(this);
                }
            }
        }
        
        void _CameraAniEnd(object iTarget)
        {
            // Reads the info when it fires, so if a newer animation replaced it during the delay
            // the newer callback runs, and after RestCamera nothing runs.
            if (m_aCameraAnamtionInfo != null && m_aCameraAnamtionInfo.EventCallback != null)
            {
                m_aCameraAnamtionInfo.EventCallback(this);
            }
        }

        /// <summary> 
        /// 动画创建 
        /// 传入摄像机结束位置和目标旋转角度
        /// </summary>
        private void CreateAnimation(CameraAnimationInfo animationInfo, Vector3 v3EndPoint, Quaternion rotEnd, bool keyTwo = false)
        {
            m_bFreeAnimatingTwo = keyTwo;
            // Follow is turned off for every type, so the world stops moving the camera until
            // RestCamera turns it back on.
            if (m_aMoudlePlay != null && m_aMoudlePlay.World != null)
            {
                m_aMoudlePlay.World.CameraFollow = false;
            }

            // Blink applies the end pose immediately and ends through CameraAniEnd within this
            // call, so an undelayed callback runs before the caller gets control back.
            if (animationInfo.type == CameraAnimationInfo.AnimationType.Blink)
            {
                if (m_bFreeAnimatingTwo)
                {
                    m_trsWorldCamera.position = v3EndPoint;
                    m_trsWorldCamera.rotation = rotEnd;
                }
                else
                {
                    m_trsWorldCamera.position = v3EndPoint;
                    m_trsWorldCamera.localRotation = rotEnd;
                }

                m_bFreeAnimating = false;
                this.CameraAniEnd();
            }
            else if (animationInfo.type == CameraAnimationInfo.AnimationType.TimeFixed)
            {
                m_v3EndPoint = v3EndPoint;
                m_rotEnd = rotEnd;

                m_fFreeAniTiming = 0;
                m_fFreeAniTimeBackup = animationInfo.fixedParamater;
                m_bFreeAnimating = true;
            }
            else if (animationInfo.type == CameraAnimationInfo.AnimationType.VelocityFixed)
            {
                m_v3EndPoint = v3EndPoint;
                m_rotEnd = rotEnd;

                Mathf.Abs(Vector3.Distance(m_v3EndPoint, m_v3Backup));

                m_fFreeAniTiming = 0;
                // The duration is measured from m_v3Backup, so callers must store the start
                // position there before calling.
                m_fFreeAniTimeBackup = this.ConvertVelocityToTime(m_v3Backup, m_v3EndPoint, animationInfo.fixedParamater);
                m_bFreeAnimating = true;
            }
        }

        /// <summary>
        /// Moves the camera to lookAtPoint itself and turns its world rotation toward
        /// Euler(xAxisSkew, yAxisSkew, 0), starting from the current world pitch and yaw with roll
        /// zero. Unlike CameraAnimation it does not enter the E_CameraAnimating state, and it
        /// returns false only when there is no camera transform.
        /// </summary>
        public bool CameraAnimationTwo(Vector3 lookAtPoint, CameraAnimationInfo animationInfo, float rangeVisible = -1f, float xAxisSkew = -1f, float yAxisSkew = -1f)
        {
            if (m_trsWorldCamera == null)
            {
                return (false);
            }

            m_bIsReseted = false;
            m_aCameraAnamtionInfo = animationInfo;

            m_v3Backup = m_trsWorldCamera.position;
            m_rotBackup = Quaternion.Euler(m_trsWorldCamera.rotation.eulerAngles.x, m_trsWorldCamera.rotation.eulerAngles.y, 0f);
            m_rotEnd = Quaternion.Euler(new Vector3(xAxisSkew, yAxisSkew, 0f));

            m_v3EndPoint = lookAtPoint;
            CreateAnimation(animationInfo, m_v3EndPoint, m_rotEnd, true);

            return (true);
        }

        public bool CameraAnimation(Vector3 lookAtPoint, CameraAnimationInfo animationInfo, 
            float rangeVisible = -1f, float xAxisSkew = -1f, float yAxisSkew = -1f)
        {
            return this.CameraAnimation(lookAtPoint, animationInfo, Vector3.zero, rangeVisible, xAxisSkew, yAxisSkew);
        }

        /// <summary>
        ///  初始的移动和旋转动画
        ///  当动画到达预定终点之后相机保持不动不再移动
        /// </summary>
        /// <param name="animationInfo">动画类型</param>
        /// <param name="lookAtPoint">相机看向的目标</param>
        /// <param name="rangeVisible">焦点与目标的距离</param>
        /// <param name="v3Dir">相机位置到目标的方向</param>
        public bool CameraAnimation(Vector3 lookAtPoint, CameraAnimationInfo animationInfo, Vector3 v3Dir,
            float rangeVisible = -1f, float xAxisSkew = -1f, float yAxisSkew = -1f)
        {
            // Clearing the reset flag pauses the zoom and rotation work in Update and the
            // local-pose reset in LateUpdate until RestCamera runs.
            m_bIsReseted = false;

            if ((m_aMoudlePlay != null) && (m_aMoudlePlay.World != null) && (m_aMoudlePlay.World.Self != null) && (m_aMoudlePlay.World.Self.MechStatus != null))
            {
                // RestCamera leaves this secondary state again.
                m_aMoudlePlay.World.Self.MechStatus.ChangeSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_CameraAnimating);
            }

            m_aCameraAnamtionInfo = animationInfo;
            
            // Reset
            m_v3Backup = m_trsWorldCamera.position;
            // Start position is in world space but the start rotation is local, matching the local
            // rotation the animation without keyTwo writes.
            m_rotBackup = m_trsWorldCamera.localRotation;
            m_rotEnd = GetEndRotation(xAxisSkew, yAxisSkew);

            m_v3EndPoint = GetEndPoint(lookAtPoint, rangeVisible, Vector3.zero);

            CreateAnimation(animationInfo, m_v3EndPoint, m_rotEnd);

            return (true);
        }

        /// <summary> 亲复位 </summary>
        public void RestCamera()
        {
            // Reset
            if (m_trsWorldCamera != null)
            {
                // A zero local pose puts the camera exactly on its parent pivot.
                m_trsWorldCamera.localPosition = Vector3.zero;
                m_trsWorldCamera.localRotation = Quaternion.Euler(Vector3.zero);
            }

            // Clearing the flags and the info stops Update's interpolation, and a timed
            // _CameraAniEnd still pending finds no info.
            m_bFreeAnimating = false;
            m_bFreeAnimatingTwo = false;
            m_fFreeAniTiming = 0;
            m_bIsReseted = true;

            m_aCameraAnamtionInfo = null;

            if ((m_aMoudlePlay != null) && (m_aMoudlePlay.World != null) && (m_aMoudlePlay.World.Self != null) && (m_aMoudlePlay.World.Self.MechStatus != null))
            {
                // Only when the player and its status exist does the world get control back:
                // camera position reset, follow on, and both camera secondary states left.
                m_aMoudlePlay.World.ResetCameraPosition();

                m_aMoudlePlay.World.CameraFollow = true;

                m_aMoudlePlay.World.Self.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_CameraAnimating);
                m_aMoudlePlay.World.Self.MechStatus.LeaveSecondaryState(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_CameraAnimatingCanMove);
            }
        }

        /// <summary>
        /// Matches DelegateCameraAnimationCallback so RestCamera can serve as an animation-end
        /// callback; the argument is ignored.
        /// </summary>
        void AfterReverse(CLogicCamera aCameraLogic)
        {
            RestCamera();
        }

        /// <summary> 反向动画复位 </summary>
        public void RestCameraReverse(CameraAnimationInfo animationInfo = null)
        {
            if (m_aMoudlePlay == null || m_aMoudlePlay.World == null)
            {
                return;
            }

            // Without an explicit info, the last animation's info is reused and changed in place
            // to end with no delay and reset the camera; with none stored, nothing happens. That
            // object is the earlier caller's, so the caller sees these changes.
            if (animationInfo == null)
            {
                animationInfo = m_aCameraAnamtionInfo;
                
                if (animationInfo == null)
                {
                    return;
                }
                
                animationInfo.delayType = CameraAnimationInfo.DelayType.None;
                animationInfo.delayTime = 0f;
                animationInfo.EventCallback = AfterReverse;
            }

            if (animationInfo.EventCallback == null)
            {
                animationInfo.EventCallback = AfterReverse;
            }

            m_aCameraAnamtionInfo = animationInfo;
            m_v3Backup = m_trsWorldCamera.position;
            m_rotBackup = m_trsWorldCamera.localRotation;

            // Animates back to the parent pivot with zero local rotation, using the info's type
            // and duration or speed. The callback, AfterReverse by default, then resets the
            // camera.
            CreateAnimation(animationInfo, m_trsWorldCamera.parent.position, Quaternion.Euler(Vector3.zero));
        }

        private void SetupDepthView(bool bAni = false, DepthAnimationType aniType = DepthAnimationType.Smooth)
        {
            if (m_trsWorldCamera == null)
            {
                return;
            }

            m_bDepthAni = bAni;

            // Holds the world position so that an animated zoom can restore it
            // and ease in from there.
            Vector3 v3BackupWorldPos = m_trsWorldCamera.position;
            // Zeroing the local position first measures the distance from the parent pivot.
            m_trsWorldCamera.localPosition = Vector3.zero;

            //修改相机的远近 远近 = m_fInitalDepth * m_fDepthView 的距离关系
            Vector3 offset = m_trsWorldCamera.position - m_aMoudlePlay.World.Self.Position;
            offset.Normalize();
            // Keeps the camera on its line to the player and scales the pivot-to-player distance
            // by both factors. For example, distance 10 with DepthView 1.2 and factor 1 puts it 12
            // units from the player.
            offset *= (m_fDepthView * m_fBaseDepthFator * Vector3.Distance(m_trsWorldCamera.position, m_aMoudlePlay.World.Self.Position));
            //这个地方修正相机的位置！
            m_trsWorldCamera.position = m_aMoudlePlay.World.Self.Position + offset;

            m_v3LocalBackup = m_trsWorldCamera.localPosition;

            // Only local z becomes the target, and the animated zoom in Update writes (0,0,z),
            // setting local x and y to zero.
            m_fTargetZ = m_trsWorldCamera.localPosition.z;

            // When animated, the camera returns to its prior world position and Update eases
            // toward m_fTargetZ; otherwise it stays at the new position.
            if (m_bDepthAni)
            {
                m_trsWorldCamera.position = v3BackupWorldPos;
                m_eDepthAniType = aniType;
            }
        }

        /// <summary>
        /// Clamp range for values given to the BaseDepthFator setter; CheckAndRestrict uses the
        /// tighter 0.8 to 1.2.
        /// </summary>
        public const float const_floatDepthZoomMin = 0.7f;
        public const float const_floatDepthZoomMax = 1.3f;

        public float BaseDepthFator
        {
            get { return (this.m_fBaseDepthFator); }
            set
            {
                // The value is dropped here, not deferred the way DepthView defers it.
                if (m_bFreeAnimating || m_bDepthAni)
                {
                    //正在过渡到/从安全区过程中不考虑UI（安全区动画优先）
                    return;
                }

                // Zero or less becomes 1, then the clamp applies: 1.5 gives 1.3 and 0.5 gives 0.7.
                if (value <= 0)
                {
                    value = 1f;
                }

                if (value > const_floatDepthZoomMax)
                {
                    value = const_floatDepthZoomMax;
                }
                if (value < const_floatDepthZoomMin)
                {
                    value = const_floatDepthZoomMin;
                }

                if (m_fBaseDepthFator == value)
                {
                    return;
                }

                m_fBaseDepthFator = value;

                Debug.Log(m_fBaseDepthFator);

                // Applied immediately without animation.
                this.SetupDepthView(false,DepthAnimationType.Smooth);
            }
        }

        private void SetupRotationView(bool bAnim = false, DepthAnimationType aniType = DepthAnimationType.Smooth)
        {
            m_bRtationAni = bAnim;
            // Backup and target both get RotationView mapped into [-180,180) per axis.
            m_v3RotationBackup = this.GetNormalizeRotation(m_RotationView);
            m_v3TargetRotaion = this.GetNormalizeRotation(m_RotationView);
            if (m_bRtationAni)
            {
                m_eRotationAniType = aniType;
            }
        }

        /// <summary> 相机视野距离 </summary>
        public float DepthView
        {
            get { return (this.m_fDepthView); }
            set
            {
                // Zero or less means 1.
                if (value <= 0)
                {
                    value = 1f;
                }

                if (m_fDepthView == value)
                {
                    return;
                }

                m_fDepthView = value;

                // The value is already stored, so the deferred zoom in Update uses it.
                if (m_bFreeAnimating)
                {
                    //正在过渡到/从安全区过程中不考虑使用者（安全区动画优先）
                    m_bDepthAniShoudle = true;
                    return;
                }

                // Smooth animated zoom from the current position.
                this.SetupDepthView(true,DepthAnimationType.Smooth);
                m_bDepthAniShoudle = false;
            }
        }
        
        /// <summary> 相机视野旋转角度  </summary>
        public Vector3 RotationView
        {
            get { return (this.m_RotationView); }
            set
            {
                // No range check here; SetupRotationView normalizes the angles.
                if (m_RotationView == value)
                {
                    return;
                }

                m_RotationView = value;

                if (m_bFreeAnimating)
                {
                    //正在过渡到/从安全区过程中不考虑使用者（安全区动画优先）
                    m_bRotationAniShoudle = true;
                    return;
                }

                this.SetupRotationView(true, DepthAnimationType.Smooth);
                m_bRotationAniShoudle = false;
            }
        }

        /// <summary>
        /// 相机单轴旋转
        /// </summary>
        public void CameraRot(Vector3 v3RotTarget)
        {
            // A new target while a turn runs is discarded, not queued.
            if (m_bRotAning == true)
            {
                return;
            }
            m_v3RotTarget = v3RotTarget;
            if (m_bFreeAnimating)
            {
                //正在过渡到/从安全区过程中不考虑使用者（安全区动画优先）
                m_bRotAniShoudle = true;
                return;
            }

            m_bRotAning = true;
        }

        /// <summary>
        /// 检查相机限距参数
        /// </summary>
        public void CheckAndRestrict()
        {
            // Pulls the factor into 0.8 to 1.2 with a constant-speed zoom, so 1.3 becomes 1.2;
            // inside that range nothing changes. It writes the field directly, so the setter's
            // animation guard does not apply.
            if (m_fBaseDepthFator > const_floatDepthMax)
            {
                m_fBaseDepthFator = const_floatDepthMax;
                this.SetupDepthView(true,DepthAnimationType.Constant);
            }
            else if (m_fBaseDepthFator < const_floatDepthMin)
            {
                m_fBaseDepthFator = const_floatDepthMin;
                this.SetupDepthView(true,DepthAnimationType.Constant);
            }
        }

        private Vector3 GetNormalizeRotation(Vector3 rotation)
        {
            // Maps angles in [0,360), such as eulerAngles, onto [-180,180): 90 stays 90, 190
            // becomes -170 and 270 becomes -90.
            rotation.x = rotation.x - (int)((rotation.x + 180.0f) / 360.0f) * 360.0f;
            rotation.y = rotation.y - (int)((rotation.y + 180.0f) / 360.0f) * 360.0f;
            rotation.z = rotation.z - (int)((rotation.z + 180.0f) / 360.0f) * 360.0f;
            return rotation;
        }

        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);

            // 移动旋转动画
            if (m_bFreeAnimating)
            {
                m_fFreeAniTiming += fDeltaTime;
                // For example, 0.5 seconds into a 2-second move gives 0.25. The final frame skips
                // interpolation and places the camera at the end pose directly.
                float ratio = m_fFreeAniTiming / m_fFreeAniTimeBackup;
                if (ratio >= 1f)
                {
                    ratio = 1f;
                    m_bFreeAnimating = false;
                    if (m_trsWorldCamera != null)
                    {
                        m_trsWorldCamera.position = m_v3EndPoint;
                        if (m_bFreeAnimatingTwo)
                        {
                            m_trsWorldCamera.rotation = m_rotEnd;
                        }
                        else
                        {
                            m_trsWorldCamera.localRotation = m_rotEnd;
                        }
                    }
                    // Runs after the end pose is placed, so a callback that calls RestCamera
                    // starts from the arrived camera.
                    CameraAniEnd();
                }
                else
                {
                    // Position is interpolated in world space in both branches; only the rotation
                    // space differs.
                    if (m_bFreeAnimatingTwo)
                    {
                        if (m_trsWorldCamera != null)
                        {
                            m_trsWorldCamera.position = Vector3.Lerp(m_v3Backup, m_v3EndPoint, ratio);
                            m_trsWorldCamera.rotation = Quaternion.Lerp(m_rotBackup, m_rotEnd, ratio);
                        }
                    }
                    else
                    {
                        if (m_trsWorldCamera != null)
                        {
                            m_trsWorldCamera.position = Vector3.Lerp(m_v3Backup, m_v3EndPoint, ratio);
                            m_trsWorldCamera.localRotation = Quaternion.Lerp(m_rotBackup, m_rotEnd, ratio);
                        }
                    }
                }
            }

            // 缩放旋转动画
            if (m_bIsReseted)//不处于动画状态下实施(原本动画状态下，指示器显示)
            {
                // Requests deferred during a free animation start here, once RestCamera has marked
                // the camera reset.
                if (m_bDepthAniShoudle)
                {
                    this.SetupDepthView(true,DepthAnimationType.Smooth);
                    m_bDepthAniShoudle = false;
                }

                if (m_bRotationAniShoudle)
                {
                    this.SetupRotationView(true, DepthAnimationType.Smooth);
                    m_bRotationAniShoudle = false;
                }

                if (m_bDepthAni)
                {
                    if (m_trsWorldCamera.localPosition.z != m_fTargetZ)
                    {
                        float deltaZ = m_fTargetZ - m_trsWorldCamera.localPosition.z;

                        float velocity = 20f;
                        if (deltaZ < 0)
                        {
                            velocity = -velocity;
                        }

                        // Smooth speed deltaZ/0.8 covers 1/0.8 of the gap per second, so a gap of
                        // 4 with a 0.1 s frame steps 0.5; Constant keeps 20 units per second with
                        // the gap's sign.
                        if (m_eDepthAniType == DepthAnimationType.Smooth)
                        {
                            velocity = deltaZ / 2f / 0.4f;
                        }

                        float deltaDist = velocity * fDeltaTime;
                        // Snaps to the target when this step would overshoot or no longer moves
                        // the camera, which ends the animation.
                        if (Mathf.Abs(deltaDist) > Mathf.Abs(deltaZ) || (deltaDist != 0f && m_trsWorldCamera.localPosition.z + deltaDist == m_trsWorldCamera.localPosition.z))
                        {
                            m_trsWorldCamera.localPosition = new Vector3(0f, 0f, m_fTargetZ);
                            m_bDepthAni = false;
                        }
                        else
                        {
                            m_trsWorldCamera.localPosition = new Vector3(0f, 0f, m_trsWorldCamera.localPosition.z + deltaDist);
                        }
                    }
                    else
                    {
                        m_bDepthAni = false;
                    }

                }

                //旋转
                if (m_bRtationAni)
                {
                    Vector3 rotationOne = this.GetNormalizeRotation(m_trsWorldCamera.localRotation.eulerAngles);
                    if (rotationOne != m_v3TargetRotaion)
                    {
                        // The speed is fixed on the first frame from the gap at that moment and
                        // reused until the turn ends, so a turn takes about m_nRotationTime.
                        if(m_RotSpeed == Vector3.zero)
                        {
                            Vector3 rotationDis = m_v3TargetRotaion - rotationOne;
                            m_RotSpeed = rotationDis / m_nRotationTime;
                        }

                        Vector3 delta = m_RotSpeed * fDeltaTime;

                        m_trsWorldCamera.localRotation = Quaternion.Euler(delta + rotationOne);

                        Vector3 rotationTwo = this.GetNormalizeRotation(m_trsWorldCamera.localRotation.eulerAngles);

                        Vector3 tangent = m_v3TargetRotaion - rotationTwo;

                        // A remaining gap that points against the speed means this step passed the
                        // target, so the rotation snaps to it and the speed is cleared for the
                        // next turn.
                        if (Vector3.Dot(this.m_RotSpeed.normalized, tangent.normalized) < 0)
                        {
                            m_trsWorldCamera.localRotation = Quaternion.Euler(m_v3TargetRotaion);
                            m_RotSpeed = Vector3.zero;
                            m_bRtationAni = false;
                        }
                    }
                }
                else
                {
                    m_bRtationAni = false;
                }

                // A CameraRot deferred during a free animation starts here.
                if (m_bRotAniShoudle)
                {
                    m_bRotAning = true;
                    m_bRotAniShoudle = false;
                }
                if (m_bRotAning)
                {
                    float fAngle = Vector3.Distance(this.m_trsWorldCamera.localEulerAngles, m_v3RotTarget);
                    // Fraction of the remaining Euler-space distance that gives 30 degrees per
                    // second: 15 degrees left with a 0.02 s frame gives 0.04, a 0.6 degree step.
                    // At distance zero the rate is infinite and the turn ends.
                    float fRate = fDeltaTime * 30f / fAngle;
                    if (fRate >= 1f)
                    {
                        m_trsWorldCamera.localEulerAngles = m_v3RotTarget;
                        m_bRotAning = false;

                        // Returning here ends Update, which has no work after this block.
                        return;
                    }

                    m_trsWorldCamera.localEulerAngles = Vector3.Lerp(m_trsWorldCamera.localEulerAngles, m_v3RotTarget, fRate);
                }
            }
        }

        public override void LateUpdate()
        {
            // While reset, the local pose is forced back to zero after every Update, keeping the
            // camera on its parent pivot.
            if (m_bIsReseted)
            {
                if (m_trsWorldCamera != null)
                {
                    m_trsWorldCamera.localPosition = Vector3.zero;
                    m_trsWorldCamera.localRotation = Quaternion.Euler(Vector3.zero);
                }
            }
        }
    }

}
