/*
 * Drives an on-screen joystick: pressing the background moves the touchable area under the finger,
 * and while the press lasts each frame turns the tracked finger into a clamped knob offset, an
 * arrow rotation and a heading sent to UiJoyStickLogic. Init wires the logic events, the press
 * handler and the mount events, and Release removes them. The knob travel radius is computed in
 * ShowFinished and stays zero until then. Headings are throttled by a countdown, and a small dead
 * zone around the centre turns into a stop only after the finger rests there for 0.2 seconds. A
 * bitmask of hide requests and the mount state decide what is shown.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

/// <summary>
/// 摇杆
/// </summary>

namespace RENLABEX.Ui
{
	public class UiJoyStickDesigner : NGUIDesignerBase
	{
		public GameObject m_iFrontground;
		public GameObject m_iBackground;
		public UISprite m_spBackground;
		public UISprite m_spFrontGround;
		public Transform m_transArrow;

        UiJoyStickLogic m_iUILogic;
		UIEventListener m_iEvent = null;
		UIRoot m_iRoot = null;
		/// <summary>
		/// Knob travel radius: half the background width minus half the knob width, e.g. widths 200
		/// and 80 give 100 - 40 = 60.
		/// </summary>
		float m_fRadius;

		Transform m_trsEffect = null;
		/// <summary>
		/// Path of the most recently requested halo; the load callback ignores results for any
		/// other path.
		/// </summary>
		string m_strEffectPath = string.Empty;

        /****摇杆的事件*/
        UIEventListener theSetJoyStivckPos_Event;
        [SerializeField]
        [Header("摇杆默认位置")]
        private Vector3 m_defaultPos = new Vector3(-82, -50, 0);
        [SerializeField]
        [Header("摇杆活动区域的右上顶点")]
        private Vector3 m_rightTop_Pos = new Vector3(250, 250, 0);
        [SerializeField]
        [Header("摇杆活动区域的左下顶点")]
        private Vector3 m_leftBotton_Pos = new Vector3(-150, -150, 0);
        [SerializeField]
        [Header("摇杆底盘移动速度")]
        private float speedOfTheJoyStick = 0.0005f;
        [SerializeField]
        [Header("摇杆底盘半径的倍数，超过该倍数，摇杆底盘可移动")]
        private float theTimesOf_theJoyStick = 1.5f;
        [SerializeField]
        [Header("参数----调整该参数可设置移动触发的灵敏度")]
        private float theTimesOf_Radius = 0.1f;

        /// <summary>
        /// Touch id of the press being tracked; every frame of the drag reads this finger.
        /// </summary>
        int theFingerID = -1;
        public float theValue = 30;
        [SerializeField]
        private Transform mTouchableArea;   //拖动的区域
        #region 显示状态图片根据变化
        GameObject theSmallSprite_haveMount;
        GameObject theSmallSprite_NoMount;
        GameObject theSmallSprite_OnDrag;
        #endregion
        bool isInDraging = false;
        /// <summary>
        /// True from press to release; a second press during that time is ignored.
        /// </summary>
        bool isHaveSetting = false;
        /// <summary>
        /// True while a SetStop call is scheduled, so at most one is pending.
        /// </summary>
        bool haveInvoke = false;
        int counts = 0;
        Vector3 LastOffset = Vector3.zero;

        #region 测试参数
        private string CurShowInfo = string.Empty;
        private CurShowType curType = CurShowType.Speed;
        private enum CurShowType
        {
            None = 0,
            Speed,
            Move,
            Sensitivity,
            DelaySet,
        }
        /// <summary>
        /// Countdown until the next heading may be sent; Init replaces this 0.3 with theInvokeTime.
        /// </summary>
        private float the_changeTime = 0.3f;
        string detailStr = string.Empty;
        float detail = -1;
        #endregion

        float clickTime = 0;

        Transform theFrontGroundTs = null;

        //测试时间获取偏移值的时间
        bool isNeedStop = false;
        /// <summary>
        /// When true, reaching the dead zone stops movement at once; set on press and by SetStop.
        /// </summary>
        bool isRealStop = false;
        bool isStartChange = false;   //开始移动底盘
        float changeValue;   //改上的值
        /// <summary>
        /// Minimum gap in seconds between headings sent during a drag.
        /// </summary>
        public float theInvokeTime = 0.2f;
        enum TheState : int
        {
            None = 0,
            Init_haveMount_on = 1,
            Init_NoMount = 2,
            Init_haveMount_no = 3,
        }

		public override void Init()
		{
            
            theFrontGroundTs = this.m_iFrontground.transform;
            // Starts the send countdown at the configured interval.
            the_changeTime = theInvokeTime;
			base.Init();

			// An explicit cast: a UiLogic of another type throws, while null passes through and
			// skips the subscriptions below.
			m_iUILogic = (UiJoyStickLogic)UiLogic;
			if (m_iUILogic!=null)
			{
				// Every handler added here must be removed in Release. Release removes
				// EventAddJoyEffect as well.
				m_iUILogic.EvtShowOrHide += (UiJoyStickLogic.DelegateShowOrHide)ShowOrHideByOperaBtnLogic;
				m_iUILogic.OnResetHandler += HandleReset;
                m_iUILogic.EventAddJoyEffect += AddJoyEffect;
                m_iUILogic.MoudlePlay.LogicUi.ChangeTheMountState += SetTheHaveMountState;
            }

			if (null!=m_iBackground)
			{
				m_iEvent = AddEvent( m_iBackground.gameObject );
				if (null != m_iEvent)
				{
					// BeginDrag handles both the press and the release of the background.
					m_iEvent.onPress = BeginDrag;
				}
            }

			//***** 坐骑倒计时 *****//
			RegiestMount( true );
            // Clears every hide request so the bitmask starts in the shown state.
            m_bSceneTweenState = 0;
            curState = TheState.None;
            InitJoyPng();
		}
        /// <summary>
        /// 释放光圈
        /// </summary>
        private void ReleaseEffect()
        {
            // Acts only when a path and an attached instance both exist; it drops the resource
            // reference, returns the instance to the pool and clears m_trsEffect, keeping the
            // path.
            if (!string.IsNullOrEmpty(m_strEffectPath) && null != m_trsEffect)
            {
                RENLABEX.Engine.ResourceManager.Instance.ReleaseResource(m_strEffectPath);
                RENLABEX.Engine.ResourceManager.Instance.ReleasePooled(RENLABEX.Engine.ResourceManager.E_ResourceTag.UI, m_trsEffect);
                m_trsEffect = null;
            }
        }

        /// <summary>
        /// 添加光圈
        /// </summary>
        /// <param name="EffectID"></param>
        void AddJoyEffect(int EffectID)
        {
            //清理光圈
            if (EffectID == 0)
            {
                ReleaseEffect();
                return;
            }

            // Only one halo at a time: a request while one is attached is ignored, not swapped.
            if (null != m_trsEffect)
            {
                return;
            }

            SourceData Data = null;
            if (SourceData.Dict.TryGetValue(EffectID, out Data) && Data != null)
            {
                // Recorded before loading so the callback can drop results of superseded requests.
                m_strEffectPath = Data.SourcePath;
                RENLABEX.Engine.ResourceManager.DelegateResourceLoaded DelegateLoaded = (strResourcePath, objResource) =>
                {
                    if (strResourcePath != m_strEffectPath)
                    {
                        return;
                    }
                    // Keeps a second completion from attaching another instance.
                    if (null != m_trsEffect)
                    {
                        return;
                    }
                    if (null == objResource)
                    {
                        return;
                    }

                    // Takes a pooled instance under the background; ReleaseEffect later returns it
                    // with the same UI tag.
                    m_trsEffect = RENLABEX.Engine.ResourceManager.Instance.GetPooled(strResourcePath, RENLABEX.Engine.ResourceManager.E_ResourceTag.UI,
                       Vector3.zero, Quaternion.Euler(Vector3.zero),
                     m_spBackground.transform);

                    if (null == m_trsEffect)
                    {
                        return;
                    }
                    if (null != m_spBackground)
                    {
                        m_trsEffect.parent = m_spBackground.transform;
                    }
                    m_trsEffect.localPosition = Vector3.zero;
                    m_trsEffect.localScale = Vector3.one;
                };

                // Until the callback has run, m_trsEffect is still null, so a repeated request
                // starts another load.
                RENLABEX.Engine.ResourceManager.Instance.LoadResource(Data.SourcePath, RENLABEX.Engine.ResourceManager.E_ResourcePersistType.NPC,
                    DelegateLoaded, null, false, RENLABEX.Engine.ResourceManager.E_LoadPRI.LOW);
            }

        }

		public override void ShowFinished()
		{
			base.ShowFinished();

            if (null != m_spBackground)
            {
                m_fRadius = m_spBackground.width / 2f;
			}

            if (null != m_spFrontGround)
			{
				m_fRadius -= m_spFrontGround.width / 2f;
			}
			m_iRoot = NGUITools.FindInParents<UIRoot>( m_iBackground.transform.parent );

			if( m_transArrow != null )
				m_transArrow.gameObject.SetActive(false);

			//***** 坐骑倒计时 *****//
			ShowMountInfo();

			if (null != m_iUILogic)
			{
			    // Final visibility follows the logic's m_bShowKey, whatever the show did.
			    gameObject.SetActive(m_iUILogic.m_bShowKey);
			}
		}

		public override void Release()
		{
			RegiestMount(false);

			//trans & release
			ReleaseEffect();

			// Drops a pending SetStop so it cannot run after release.
			CancelInvoke("SetStop");
			if (null != m_iUILogic)
			{
				m_iUILogic.EvtShowOrHide -= ShowOrHideByOperaBtnLogic;
				m_iUILogic.OnResetHandler -= HandleReset;
				m_iUILogic.EventAddJoyEffect -= AddJoyEffect;
				m_iUILogic.MoudlePlay.LogicUi.ChangeTheMountState -= SetTheHaveMountState;
			}

			base.Release();
		}

        // 拖动开始时
        void BeginDrag(GameObject go, bool bPressed)
        {
            if (bPressed == true)
            {
                // 如果有物体正在被拖动，则返回
                if( isHaveSetting ) return;
                isHaveSetting = true;
                theFingerID = UICamera.currentTouch.touchID;

                // 将当前物体设置为被拖动物体
                theFingerID = UICamera.currentTouch.touchID;
                isInDraging = true;
                clickTime = Time.time;

                // Moves the touchable area under the finger, clamped to the rectangle.
                SetTheJoyStickPos();

                // Inside the shrunk rectangle the knob starts centred and a stop (-1) is sent;
                // otherwise the knob is set on the rim in the direction of the touch.
                if (CalculateThePosAboutFinger())
                {
                    theFrontGroundTs.localPosition = Vector3.zero;
                    if (m_transArrow != null)
                        m_transArrow.gameObject.SetActive(false);
                    m_iUILogic.OnJoyStick(-1);
                }
                else
                {
                    theFrontGroundTs.localPosition = GetThePosOfJoyStickNeedAppear().normalized * m_fRadius;
                }

                // Marks the press as stopped, so a touch that starts in the dead zone sends -1 at
                // once; SetTheSmallOffset then places the knob under the finger.
                isRealStop = true;
                SetTheSmallOffset();
            }

            else
            {
                // Release path: allows the next press, then EndDrag resets the area, the knob and
                // the arrow.
                isHaveSetting = false;
                if (Vector3.Distance(mTouchableArea.localPosition,m_defaultPos) < theValue)
                {
                    if (clickTime > -0.01f && clickTime < 0.001f)
                    { }
                    else if (Time.time - clickTime <= 1)
                    {
                    }
                }
                clickTime = 0;

                EndDrag();
            }
        }

        void DoDrag(GameObject go, Vector2 delta)
        {
            SetOffset();
        }

        void EndDrag()
        {
            RecertJoyStickPos();
            isInDraging = false;
            if (m_iEvent != null)
            {
                m_iEvent.onDrag = null;
            }
            m_iFrontground.transform.localPosition = Vector3.zero;
            m_iUILogic.CancelAutoJoy();
            if (m_transArrow != null)
                m_transArrow.gameObject.SetActive(false);
        }

        void SetOffset()
        {
            isInDraging = true;

        }
        /// <summary>
        /// 小本图标移动
        /// </summary>
        void SetTheSmallOffset()
        {
            // Counts down before the camera check, so frames without a camera still use up the
            // send interval.
            the_changeTime -= Time.deltaTime;
            Vector3 CalOffset = Vector3.zero;
            Vector3 SpriteOffset = Vector3.zero;
            if (UICamera.currentCamera == null)
            {
                return;
            }

            // Reads the tracked finger rather than the current touch, so other fingers do not
            // steer the stick.
            var curMousePos = UICamera.currentCamera.ScreenToWorldPoint(UICamera.GetTouch(theFingerID).pos);
            SpriteOffset = m_spBackground.transform.worldToLocalMatrix.MultiplyPoint(curMousePos);
            // Clamps the knob to the travel radius: a finger 100 units out with radius 60 leaves
            // the knob at 60 in the same direction.
            if (SpriteOffset.magnitude > m_fRadius)
            {
                SpriteOffset = SpriteOffset.normalized * m_fRadius;
            }

            theFrontGroundTs.localPosition = SpriteOffset;
            // Vector3.Angle gives 0 to 180, so points below the x axis are mapped to 360 minus
            // that, giving a counterclockwise angle from +x.
            float angle = Vector3.Angle(Vector3.right, SpriteOffset);
            if (SpriteOffset.y < 0)
            {
                angle = 360.0f - angle;
            }

            if (m_transArrow != null && !m_transArrow.gameObject.activeInHierarchy)
                m_transArrow.gameObject.SetActive(true);

            if (m_transArrow != null)
                m_transArrow.localEulerAngles = new Vector3(0.0f, 0.0f, angle);

            //旋转90度
            angle = angle - 90.0f;
            // These steps turn the counterclockwise angle from +x into a clockwise angle from up:
            // right 0 goes -90, 450, 90; up 90 goes 0, 360, 0; down 270 goes 180, 180, 180.
            angle = 360.0f - angle;
            angle = angle % 360.0f;
            m_iUILogic.JoyAngle = angle;

            //测试的代码
            if (SpriteOffset.magnitude < theTimesOf_Radius * m_fRadius)
            {
                // In the dead zone while stopped: send -1 and recentre the knob.
                if (isRealStop)
                {
                    if (m_transArrow != null)
                        m_transArrow.gameObject.SetActive(false);
                    m_iUILogic.OnJoyStick(-1);
                    theFrontGroundTs.localPosition = Vector3.zero;
                }
                else
                {
                    // Just entered the dead zone: keep sending the heading and schedule SetStop,
                    // which turns this into a stop if the finger is still here 0.2 seconds later.
                    isNeedStop = true;
                    if (the_changeTime <= 0)
                    {
                        the_changeTime = theInvokeTime;
                        m_iUILogic.OnJoyStick(angle);
                    }
                    if (!haveInvoke)
                    {
                        haveInvoke = true;
                        //测试函数的作用，在0.2S秒后，触发，停止发送再内容
                        Invoke("SetStop", 0.2f);
                    }
                }
            }
            else
            {

                // Leaving the dead zone clears both stop flags, so the next entry starts the delay
                // again.
                isNeedStop = false;
                isRealStop = false;
                if (the_changeTime <= 0)
                {
                    the_changeTime = theInvokeTime;
                    m_iUILogic.OnJoyStick(angle);
                }

            }

            // The converted angle lies in [0, 360), so each call that reaches this point releases
            // the halo added by AddJoyEffect.
            if (angle >= 0)
            {
                ReleaseEffect();
            }
        }

        void HandleReset()
        {
            EndDrag();
        }
        void SetStop()
        {
            haveInvoke = false;
            // isNeedStop still true means the finger stayed in the dead zone, so the next frame
            // there sends -1.
            if (isNeedStop)
            {
                CancelInvoke("SetStop");
                isRealStop = true;
            }
        }

        // 根据手指位置确定遥控杆应该出现的位置
        private Vector3 SetTheJoyStickPos(Vector3 _Pos = default(Vector3))
        {
            // Clamps a target into the rectangle: with no argument it uses the current touch and
            // also moves mTouchableArea; with an argument it only returns the clamped value. It
            // returns zero when mTouchableArea is unset.
            Vector3 nowPos = Vector3.zero;
            if (mTouchableArea != null)
            {
                Vector3 theTargetPos;
                theTargetPos = default(Vector3);
                // An explicit Vector3.zero counts as no argument and falls back to the touch.
                if (_Pos != default(Vector3))
                {
                    theTargetPos = _Pos;
                }
                else
                {
                    theTargetPos = GetThePosOfJoyStickNeedAppear();
                }
                //矫正位置
                if (!isInTheRightArea(theTargetPos))
                {
                    // Each axis is clamped on its own: with the default corners, (300, -200)
                    // becomes (250, -150).
                    if (theTargetPos.x > this.m_rightTop_Pos.x)
                    {
                        theTargetPos.x = m_rightTop_Pos.x;
                    }
                    if (theTargetPos.x < this.m_leftBotton_Pos.x)
                    {
                        theTargetPos.x = m_leftBotton_Pos.x;
                    }
                    if (theTargetPos.y > this.m_rightTop_Pos.y)
                    {
                        theTargetPos.y = m_rightTop_Pos.y;
                    }
                    if (theTargetPos.y < m_leftBotton_Pos.y)
                    {
                        theTargetPos.y = m_leftBotton_Pos.y;
                    }
                }

                if (_Pos == default(Vector3))
                {
                    mTouchableArea.localPosition = theTargetPos;
                }

                return theTargetPos;
            }
            return Vector3.zero;

        }
        //判断是否在区域内
        private bool isInTheRightArea(Vector3 _nowPos, float theCorrectionValue = 0.0f)
        {
            // Bounds are inclusive; a correction moves every side inward by that amount, e.g. 54
            // turns the x range -150..250 into -96..196.
            Vector3 rightTop = m_rightTop_Pos;
            Vector3 leftBottom = m_leftBotton_Pos;
            if (theCorrectionValue != 0f)
            {
                rightTop.x -= theCorrectionValue;
                rightTop.y -= theCorrectionValue;
                leftBottom.x += theCorrectionValue;
                leftBottom.y += theCorrectionValue;
            }
            if (_nowPos.x <= rightTop.x && _nowPos.x >= leftBottom.x && _nowPos.y <= rightTop.y && _nowPos.y >= leftBottom.y)
            {
                return true;
            }
            return false;
        }
        //获取手指的位置转换成拖动区域内要显示的位置
        private Vector2 GetThePosOfJoyStickNeedAppear()
        {
            if (UICamera.currentTouch == null)
            {
                // Without a current touch this logs and returns zero.
                LiteCommon.BLog.E("UICamera.currentTouch == null");
                return Vector2.zero;
            }

            // The Vector2 return type drops z from the converted point.
            return ScreenPointToJoystickPoint(UICamera.currentTouch.pos);
        }
        //屏幕坐标转换成摇杆的坐标
        Vector3 ScreenPointToJoystickPoint(Vector3 screenPos)
        {
            //手指触摸点_世界坐标
            Vector3 worldPoint = UICamera.currentCamera.ScreenToWorldPoint(screenPos);

            // The result is in m_iBackground's local space; without a background the world point
            // is returned as it is.
            if (m_iBackground != null)
            {
                //手指触摸点_相对于摇杆的本地坐标
                worldPoint = m_iBackground.transform.InverseTransformPoint(worldPoint);
            }
            else
            {
                LiteCommon.BLog.E("mTouchableArea is null");
            }

            return worldPoint;
        }
        //校正摇杆位置
        private void RecertJoyStickPos()
        {
            if (mTouchableArea.localPosition != m_defaultPos)
            {
                mTouchableArea.localPosition = m_defaultPos;
            }
        }
        //根据手指的位置确定摇杆拖动区域要显示的位置
        private bool CalculateThePosAboutFinger()
        {
            // True when the touch lies inside the rectangle shrunk on every side by m_fRadius
            // minus the dead-zone radius.
            Vector3 theTargetPos = GetThePosOfJoyStickNeedAppear();
            if (isInTheRightArea(theTargetPos, m_fRadius - theTimesOf_Radius * m_fRadius))
            {
                return true;
            }
            return false;
        }

        private void Update()
        {
            if (mTouchableArea != null && UICamera.currentCamera != null && isInDraging)
            {
                Vector3 theMousePosPointAboutScreen = Input.mousePosition;
                //测试时现在带的是鼠标
                theMousePosPointAboutScreen = UICamera.GetTouch(theFingerID).pos;

                // The finger is converted into m_iBackground's local space and compared with
                // mTouchableArea's local position.
                Vector3 theMousePosPointAboutWorld = UICamera.currentCamera.ScreenToWorldPoint(theMousePosPointAboutScreen);
                theMousePosPointAboutWorld = m_iBackground.transform.worldToLocalMatrix.MultiplyPoint(theMousePosPointAboutWorld);
                Vector3 theOffset = theMousePosPointAboutWorld - mTouchableArea.localPosition;
                // Beyond two radii (120 with radius 60) the area creeps toward the finger; within
                // that it stays put.
                if (theOffset.magnitude > m_fRadius * 2f)
                {
                    isStartChange = true;
                }
                else
                {
                    isStartChange = false;
                }
                if (isStartChange)
                {
                    theOffset = theOffset.normalized * speedOfTheJoyStick;
                    if (isInTheRightArea(mTouchableArea.localPosition + theOffset))
                    {
                        // A unit-length step is used when the stepped area lands within one radius
                        // of the finger; otherwise the step scaled by speedOfTheJoyStick.
                        if ((mTouchableArea.localPosition + theOffset - theMousePosPointAboutWorld).magnitude <= m_fRadius * 1f)
                        {
                            mTouchableArea.localPosition += theOffset.normalized;
                        }
                        else
                        {
                            mTouchableArea.localPosition += theOffset;
                        }
                    }
                    else
                    {
                        // A step that leaves the rectangle is clamped; the form with an argument
                        // only returns the value, so it is assigned here.
                        mTouchableArea.localPosition = SetTheJoyStickPos(mTouchableArea.localPosition + theOffset);
                    }
                }

                // Knob, arrow and heading are refreshed on every frame of the drag, even when the
                // area does not move.
                SetTheSmallOffset();
            }
        }

        void Awake()
        {
            detailStr = speedOfTheJoyStick.ToString();
            curType = CurShowType.Speed;
        }

        #region 挂载状态改变时的调用函数
        void OnMountPutOnStateChange(bool bIsMount)
        {
            // Ignores the flag and rereads the mount state in InitJoyPng.
            InitJoyPng();
        }
        #endregion

        #region--- 注册相关函数 ---

        void RegiestMount( bool _bool )
		{
			// Called with true in Init and false in Release; each add has a matching remove, so
			// both lists must change together.
			if (_bool)
			{
				m_iUILogic.MoudlePlay.LogicMount.EventPutOnMountSuccess += OnMountPutOnStateChange;
				
				m_iUILogic.MoudlePlay.LogicUi.EventMountSystemStateChange += ShowMountInfo;
				
				m_iUILogic.MoudlePlay.World.EventSelfEnterScene += ShowMountInfo;
				
				m_iUILogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo.EventStageChange += ShowMountInfo;
				m_iUILogic.MoudlePlay.EventChangingMap += ShowMountInfo;
            }
            else
            {
                m_iUILogic.MoudlePlay.LogicMount.EventPutOnMountSuccess -= OnMountPutOnStateChange;

                m_iUILogic.MoudlePlay.LogicUi.EventMountSystemStateChange -= ShowMountInfo;

                m_iUILogic.MoudlePlay.World.EventSelfEnterScene -= ShowMountInfo;

                m_iUILogic.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo.EventStageChange -= ShowMountInfo;
                m_iUILogic.MoudlePlay.EventChangingMap -= ShowMountInfo;
                

            }
        }
		#endregion

        //坐骑按钮
        [SerializeField]
        [Tooltip("坐骑按钮")]
        GameObject m_objMountBtn;
        //上车label
        [SerializeField]
        [Tooltip("上车label")]
        UILabel m_uiMountLabel;
        //下车label
        [SerializeField]
        [Tooltip("下车label")]
        UILabel m_uiMountOffLabel;

        void ShowMountInfo()
        {
            // Does nothing unless the button and both labels are assigned.
            if (m_objMountBtn != null && m_uiMountLabel != null && m_uiMountOffLabel != null && m_objMountBtn != null)
            {
                // Both labels are hidden first, so exactly one shows when the mount system is open
                // and none when it is closed.
                m_uiMountOffLabel.gameObject.SetActive(false);
                m_uiMountLabel.gameObject.SetActive(false);

                if (m_iUILogic.MoudlePlay.LogicMount.bIsOpenMount())
                {
                    m_objMountBtn.gameObject.SetActive(true);
                    
                    // A null mount info counts as not mounted and shows the mount-on label.
                    if (m_iUILogic.MoudlePlay.LogicMount.aMountInfo != null && m_iUILogic.MoudlePlay.LogicMount.aMountInfo.bIsInMount)
                    {
                        m_uiMountOffLabel.gameObject.SetActive(true);
                    }
                    else
                    {
                        m_uiMountLabel.gameObject.SetActive(true);
                    }
                }
                else
                {
                    m_objMountBtn.gameObject.SetActive(false);
                }
            }
        }


		void ShowOrHideByOperaBtnLogic(UiJoyStickLogic.ShowOrHideLogicType type,bool key)
		{
			// The stick and its scene tween are shown only while no hide bit is set.
			SetShowOrHideState((int)type,key);
			SetActive(m_bSceneTweenState == 0);
			SetHideSceneTween(m_bSceneTweenState == 0);
		}

		void SetShowOrHideState(int _index,bool key)
		{
			// key true clears the type's bit and false sets it: hiding types 2 and 0 gives 5, and
			// showing type 2 then leaves 1, still hidden. C# uses only the low five bits of the
			// shift count, so indices of 32 and above reuse low bits.
			if (key)
			{
				m_bSceneTweenState = (~(1 << _index)) & m_bSceneTweenState;
			}
			else
			{
				m_bSceneTweenState = (1 << _index) | m_bSceneTweenState;
			}
		}

		public override void OnSelfEnterScene ()
		{
			// The enter tween plays only when nothing has asked to hide the stick.
			if (m_bSceneTweenState == 0)
			{
				PlayEnterSceneTween (true);
			}
		}
            /// <summary>
            /// Last state passed to SetTheJoyPng; Init sets None just before InitJoyPng replaces
            /// it.
            /// </summary>
            TheState curState;
        private void SetTheJoyPng(TheState _thestate)
        {
            curState = _thestate;

            // Each sprite gets true only for its own state: the haveMount sprite for
            // Init_haveMount_no, NoMount for Init_NoMount and OnDrag for Init_haveMount_on; None
            // gives true to none of them.
            CTools.SetActive(this.theSmallSprite_haveMount, _thestate == TheState.Init_haveMount_no);

            CTools.SetActive(theSmallSprite_NoMount, _thestate == TheState.Init_NoMount);

            CTools.SetActive(theSmallSprite_OnDrag, _thestate == TheState.Init_haveMount_on);
            
        }
        private void SetTheHaveMountState()
        {
            InitJoyPng();
            
         
        }
        private void InitJoyPng()
        {
           
            
            // Mount system open and mounted gives Init_haveMount_on, open but not mounted
            // Init_haveMount_no, and closed Init_NoMount.
            if (CGameMaster.Instance.MoudlePlay.LogicMount.bIsOpenMount())
            {
                if (m_iUILogic.MoudlePlay.LogicMount.aMountInfo.bIsInMount)
                {
                    SetTheJoyPng(TheState.Init_haveMount_on);
                    return;
                }

                SetTheJoyPng(TheState.Init_haveMount_no);
                
                return;
            }
            SetTheJoyPng(TheState.Init_NoMount);
            
        }

        /// <summary>
        /// Bitmask of hide requests indexed by ShowOrHideLogicType; zero means shown.
        /// </summary>
        private int m_bSceneTweenState;//场景转换时的显示状态(根据操作按钮逻辑里的状态来显示武器植入,二进制计算)
    }
}
