/*
 * Drives the dungeon main window by switching its layout between the closed, open and tips states
 * that the logic object reports. It builds one event row and one reward row from prefabs under two
 * tables. A repeating one-second timer refreshes the countdown, the progress bar, the event
 * markers and the reward data. Init subscribes to the logic's events and the buttons, and Release
 * undoes those subscriptions and removes every spawned row. ShowFinished, reconnects, dungeon
 * updates and the first switch to the open state all go through _Init, which sets up the map from
 * the current dungeon info.
 */
namespace RENLABEX.Ui
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using RENLABEX.Data;
    using RENLABEX.Game;

    [BomberUiPanelEditor()]
    public class UiDungeonMainDesigner : NGUIDesignerBase
    {
        /* 子面板 */
        public UiDungeonMapPanel	    m_aMapPanel;

        /* Ui控件 */
        public UIScrollView				m_uiScrollViewDesc;				            
        public UIWidget					m_uiWidgetScoreEvent;

        public UILabel					m_uiLabelNextTimeClose;
        public UILabel                  m_uiLabelNextTimeOpen;

        public UIButton					m_uiButtonClose;
        public UIButton					m_btnGameplay;
        public UIButton					m_btnOpenDungeon;
        public UIButton					m_btnCloseDungeon;

        public GameObject               m_objOffDungeon;
        public GameObject               m_objOpenTime;
        public GameObject               m_objOffTime;

        public UILabel                  m_lGamPlayParam;

        /// <summary>
        /// Holds the base UiLogic cast in Init; most handlers and the timer callback read dungeon
        /// data through it.
        /// </summary>
        public UiDungeonMainLogic       m_iUiLogic;
        [Tooltip("事件地宫按钮")]
        public GameObject m_objEventCollider;
        [Tooltip("bg地宫collider")]
        public Transform m_traDungeonBgCollider;

        [SerializeField]
        [HeaderAttribute("地宫进度条")]
        private UIProgressBar theCurProgressBar;

        [SerializeField]
        [HeaderAttribute("进度条事件")]
        private List<GameObject> theEvent_Pos;

        [SerializeField]
        [HeaderAttribute("事件挂点")]
        private UITable theEvent_UITable;

        [SerializeField]
        [HeaderAttribute("事件View")]
        private UIScrollView theEvent_ScrollView;

        [SerializeField]
        [HeaderAttribute("无事件隐藏挂点")]
        private GameObject EventRoot;

        [SerializeField]
        [HeaderAttribute("无事件显示挂点")]
        private GameObject noEventRoot;

        [SerializeField]
        [HeaderAttribute("倒计时")]
        private UILabel TiemDown;

        [SerializeField]
        [HeaderAttribute("当前进度")]
        private UILabel theCurProgress;

        [SerializeField]
        [HeaderAttribute("进度百分比")]
        private UILabel theProgressPercentage;

        [SerializeField]
        [HeaderAttribute("奖励挂点")]
        private UITable RewardHangingPoint;

        /// <summary>
        /// One flag per marker in theEvent_Pos, passed by ref to LoadUiEffect and RemoveUiEffect so
        /// the effect state of each marker is kept between timer ticks.
        /// </summary>
        private bool[] arrProgressEffectKey;

        /// <summary>
        /// Makes SetUpOpenOn run _Init only on the first switch to the open state after Init.
        /// </summary>
        private bool m_bLoadOpenUi;

        /// <summary>
        /// Handle of the repeating one-second refresh timer; it is stopped before it is replaced
        /// and again in Release.
        /// </summary>
        private TimeCallBack.CNormalCallBackInfo m_aCNormalCallBackInfo;

        /// <summary>
        /// Event rows spawned by DungeonEventUpdate; this window owns them and removes them through
        /// the logic object.
        /// </summary>
        private List<UiUnionDungeonEventPanel> m_arrDungeonEventPanel = new List<UiUnionDungeonEventPanel>();

        /// <summary>
        /// Reward rows spawned in Init; OnNextTimeUpdate refreshes them in place by index.
        /// </summary>
        private List<UiUnionDungeonRewardPanel> m_arrDungeonRewardPanel = new List<UiUnionDungeonRewardPanel>();

        public override void Init()
        {
            base.Init();

            // Reset so that the next open state runs _Init again.
            m_bLoadOpenUi = false;

            // The flags are created only once per instance, so a later Init keeps the existing
            // flags; for example, three markers give three false flags.
            if (arrProgressEffectKey == null && theEvent_Pos != null)
            {
                arrProgressEffectKey = new bool[theEvent_Pos.Count];
                for (int i = 0; i < arrProgressEffectKey.Length; i++)
                    arrProgressEffectKey[i] = false;
            }

            // If UiLogic is not a UiDungeonMainLogic, m_iUiLogic is null and the subscription
            // block below is skipped.
            m_iUiLogic = UiLogic as UiDungeonMainLogic;
            if (m_aMapPanel != null)
            {
                m_aMapPanel.UiLogic = UiLogic;
                m_aMapPanel.Init();
            }
            if (m_iUiLogic != null)
            {
                // Each subscription here is removed in Release, so every Init needs a matching
                // Release, or the handlers stack up.
                m_iUiLogic.EventDungeonMainState += InitUi;
                m_iUiLogic.m_MoudlePlay.LogicDungeon.EventDungeonUpdate += OnDungeonUpdate;
                m_iUiLogic.m_MoudlePlay.LogicDungeon.EventDungeonEventUpdate += DungeonEventUpdate;
                // Applies the current state now instead of waiting for the next
                // EventDungeonMainState.
                InitUi(m_iUiLogic.State);
            }

            // Builds the event rows at once; DungeonEventUpdate does not use its node id argument.
            DungeonEventUpdate(0);

            ///* Ui事件 */
            if (m_uiButtonClose != null)
            {
                // OnClickClose is shared by the close button, the close-dungeon button and the
                // background collider.
                UIEventListener.Get(m_uiButtonClose.gameObject).onClick += OnClickClose;
            }
            if (m_btnCloseDungeon != null)
            {
                UIEventListener.Get(m_btnCloseDungeon.gameObject).onClick += OnClickClose;
            }
            if (m_btnOpenDungeon != null)
            {
                UIEventListener.Get(m_btnOpenDungeon.gameObject).onClick += OnClickOpenDungeon;
            }
            if (m_btnGameplay != null)
            {
                UIEventListener.Get(m_btnGameplay.gameObject).onClick += OpenGamePlayerParam;
            }
            if (m_objEventCollider != null)
            {
                m_objEventCollider.SetActive(false);
            }
            if(m_traDungeonBgCollider!=null)
            {
                UIEventListener.Get(m_traDungeonBgCollider.gameObject).onClick += OnClickClose;
            }
            
            // Removes reward rows left by an earlier Init before creating new ones, so a repeated
            // Init does not add duplicate rows.
            if (m_arrDungeonRewardPanel != null)
            {
                for (int i = 0; i < m_arrDungeonRewardPanel.Count; i++)
                {
                    (m_iUiLogic).RemovePanel(m_arrDungeonRewardPanel[i].gameObject);
                }
                m_arrDungeonRewardPanel.Clear();
            }
            else
            {
                m_arrDungeonRewardPanel = new List<UiUnionDungeonRewardPanel>();
            }

            // Reward rows are built only while the dungeon is open, one row for each
            // UnionRewardInfo.
            if (RewardHangingPoint != null && m_iUiLogic.m_MoudlePlay.LogicDungeon.DungeonInfo != null && m_iUiLogic.m_MoudlePlay.LogicDungeon.DungeonInfo.IsOpen)
            {
                List<UnionRewardInfo> theRewArr = m_iUiLogic.m_MoudlePlay.LogicDungeon.GetUnionRewardInfo();
                for (int i = 0; i < theRewArr.Count; i++)
                {
                    GameObject theRewdPaner = (m_iUiLogic).AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongMainWindow/DigongMainWindow_AwardModel.prefab", RewardHangingPoint.transform);
                    if (theRewdPaner != null)
                    {
                        // Local position and scale are reset so that the table's Reposition lays
                        // out the rows from the anchor.
                        theRewdPaner.transform.localPosition = Vector3.zero;
                        theRewdPaner.transform.localScale = Vector3.one;
                        UiUnionDungeonRewardPanel theScrip = theRewdPaner.GetComponent<UiUnionDungeonRewardPanel>();
                        if (theScrip != null)
                        {
                            theScrip.UiLogic = base.UiLogic;
                            theScrip.Init();
                            theScrip.SetData(theRewArr[i]);
                            m_arrDungeonRewardPanel.Add(theScrip);
                        }
                    }
                }
                // Reposition runs once, after all rows have been added.
                RewardHangingPoint.Reposition();
                if (theEvent_ScrollView != null)
                {
                    theEvent_ScrollView.ResetPosition();
                }
            }

            // Fills the labels at once so that they are not empty until the first tick one second
            // later.
            OnNextTimeUpdate(null);
            // Stops any earlier timer so that only one repeating refresh runs.
            if (m_aCNormalCallBackInfo != null)
            {
                m_aCNormalCallBackInfo.Stop();
                m_aCNormalCallBackInfo = null;
            }
            // Calls OnNextTimeUpdate every 1.0 second with this window as the owner, which lets
            // TimeCallBack.StopAllSelf find it in Release.
            m_aCNormalCallBackInfo = TimeCallBack.BeginForNormalCallBack(this,
                                                                        1.0f,
                                                                        OnNextTimeUpdate,
                                                                        TimeCallBack.E_Style.E_Style_Repeat);

            if (m_uiLabelNextTimeClose != null)
            {
                // The close-time label is hidden at the end of Init, but OnNextTimeUpdate still
                // writes its text in the OpenOff state.
                m_uiLabelNextTimeClose.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Rebuilds the event rows from scratch: every existing row is released and removed, then
        /// one row is spawned for each CDungeonEvent if the dungeon is open. The int parameter only
        /// matches the signature of EventDungeonEventUpdate.
        /// </summary>
        private void DungeonEventUpdate(int nNodeId)
        {
            if (theEvent_UITable == null)
                return;
            if (m_arrDungeonEventPanel == null)
            {
                m_arrDungeonEventPanel = new List<UiUnionDungeonEventPanel>();
            }

            // Each row is released before its GameObject is removed through the logic object.
            for (int i = 0; i < m_arrDungeonEventPanel.Count; i++)
            {
                m_arrDungeonEventPanel[i].Release();
                (m_iUiLogic).RemovePanel(m_arrDungeonEventPanel[i].gameObject);
            }
            m_arrDungeonEventPanel.Clear();

            // The old rows are cleared before this check, so a missing or closed dungeon leaves
            // the table empty.
            if (m_iUiLogic.m_MoudlePlay.LogicDungeon == null || m_iUiLogic.m_MoudlePlay.LogicDungeon.DungeonInfo == null)
            {
                return;
            }
            if (!m_iUiLogic.m_MoudlePlay.LogicDungeon.DungeonInfo.IsOpen)
            {
                return;
            }
                

            List<CDungeonEvent> theArrEvent = m_iUiLogic.m_MoudlePlay.LogicDungeon.DungeonInfo.m_arrDungeonEvent;
            if (theArrEvent != null)
            {
                // Rows follow list order; for example, two events give two rows, the first for
                // event 0.
                for (int i = 0; i < theArrEvent.Count; i++)
                {
                    GameObject theEventPaner = (m_iUiLogic).AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongMainWindow/DigongMainWindow_EventModel.prefab", theEvent_UITable.transform);
                    if (theEventPaner != null)
                    {
                        theEventPaner.transform.localPosition = Vector3.zero;
                        theEventPaner.transform.localScale = Vector3.one;
                        UiUnionDungeonEventPanel theScrip = theEventPaner.GetComponent<UiUnionDungeonEventPanel>();
                        if (theScrip != null)
                        {
                            theScrip.UiLogic = base.UiLogic;
                            theScrip.Init();
                            theScrip.SetData(theArrEvent[i]);
                            m_arrDungeonEventPanel.Add(theScrip);
                        }
                    }
                }
                theEvent_UITable.Reposition();
                if(theEvent_ScrollView!=null)
                {
                    theEvent_ScrollView.ResetPosition();
                }
            }
        }

        private void OnClickEventTask(GameObject go)
        {
        }

        /// <summary>
        /// Maps a state to a layout. Tips reuses the closed layout and then hides the off-time
        /// group, and any other state value leaves the layout unchanged.
        /// </summary>
        public void InitUi(DungeonState _State)
        {
            switch (_State)
            { 
                case DungeonState.OpenOff:
                    SetUpOpenOff();
                    break;
                case DungeonState.OpenOn:
                    SetUpOpenOn();
                    break;
                case DungeonState.Tips:
                    {
                        SetUpOpenOff();
                        SetActive(m_objOffTime, false);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Closed layout: shows the closed-dungeon group and off-time group, hides the open-time
        /// group, close button and description, and rebuilds the event rows. When there is no
        /// config, it returns after the toggles, so the gameplay label keeps its old text.
        /// </summary>
        private void SetUpOpenOff()
        {
            SetActive(m_objOffDungeon, true);
            DungeonEventUpdate(0);
            SetActive(m_objOffTime, true);
            SetActive(m_objOpenTime, false);
            if (m_uiButtonClose != null)
            {
                SetActive(m_uiButtonClose.gameObject, false);
            }
                
            if (m_uiScrollViewDesc != null)
            {
                SetActive(m_uiScrollViewDesc.gameObject, false);
            }

            DungeonConfigData theDungeonConfigData = DungeonConfigData.Get();
            if (theDungeonConfigData == null)
            {
                return;
            }
            if (m_lGamPlayParam != null && theDungeonConfigData.desc != null)
            {
                // The config desc is turned into display text through CTools.GetTextByTxtData.
                m_lGamPlayParam.text = CTools.GetTextByTxtData(theDungeonConfigData.desc);
            }
                
        }

        /// <summary>
        /// Open layout: the reverse of the closed toggles, plus the first-time _Init guarded by
        /// m_bLoadOpenUi.
        /// </summary>
        private void SetUpOpenOn()
        {
            SetActive(m_objOffDungeon, false);
            SetActive(m_objOffTime, false);
            SetActive(m_objOpenTime, true);

            if (m_uiButtonClose != null)
            {
                SetActive(m_uiButtonClose.gameObject, true);
            }

            if (m_uiScrollViewDesc != null)
            {
                SetActive(m_uiScrollViewDesc.gameObject, true);
            }
            if (!m_bLoadOpenUi)
            {
                _Init();
                m_bLoadOpenUi = true;
            }
        }

        private void OnClickOpenDungeon(GameObject go)
        {
            m_iUiLogic.OpenEnterLogic();
        }

        /// <summary>
        /// Only sets the logic state to Tips; this method does not change the layout itself.
        /// </summary>
        private void OpenGamePlayerParam(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.SetState(DungeonState.Tips);
            }
        }

        private void OnClickClose(GameObject go)
        {
            m_iUiLogic.OnClickClose();
        }

        private void SetActive(GameObject obj, bool isActive)
        {
            if (obj != null)
            {
                obj.SetActive(isActive);
            }
        }

        /// <summary>
        /// Timer callback; it ignores its argument. It writes the countdown, progress bar, event
        /// markers, progress labels and reward rows.
        /// </summary>
        private void OnNextTimeUpdate(object iTarget)
        {
            if (m_iUiLogic != null)
            {
                // m_CloseDungeonTime is truncated to an int and multiplied by 1000 before
                // formatting; for example, 90 gives 90000 passed to Get00_00TimeFormat.
                int theTime = (int)m_iUiLogic.m_MoudlePlay.LogicDungeon.m_CloseDungeonTime;
                string theStr = CTools.Get00_00TimeFormat(theTime*1000);
                // In OpenOff the countdown goes to the close-time label; in OpenOn and Tips it
                // goes to TiemDown.
                switch (m_iUiLogic.State)
                {
                    case DungeonState.OpenOff:
                        if (m_uiLabelNextTimeClose != null)
                            m_uiLabelNextTimeClose.text = theStr;
                        break;
                    case DungeonState.OpenOn:
                        if (TiemDown != null)
                            TiemDown.text = theStr;
                        break;
                    case DungeonState.Tips:
                        if (TiemDown != null)
                            TiemDown.text = theStr;
                        break;
                    default:
                        break;
                }

                float theCurProgress_float = m_iUiLogic.m_MoudlePlay.LogicDungeon.GetDungeonSchedule();
                if (theCurProgressBar != null)
                    theCurProgressBar.value = 1 - theCurProgress_float;
                // Every marker is activated. A marker gets the effect when any dungeon event has
                // EnevtPoint equal to its index plus one; for example, with four markers and
                // events at points 1 and 3, markers 0 and 2 load the effect and markers 1 and 3
                // remove it.
                for (int i = 0; i < theEvent_Pos.Count; i++)
                {
                    theEvent_Pos[i].SetActive(true);
                    // This check reads the dungeon through CGameMaster.Instance, not through
                    // m_iUiLogic; without dungeon info the marker is shown and its effect flag is
                    // left as it is.
                    if (CGameMaster.Instance.MoudlePlay.LogicDungeon != null && CGameMaster.Instance.MoudlePlay.LogicDungeon.DungeonInfo != null)
                    {

                        bool theIsSuccess = false;
                        if (CGameMaster.Instance.MoudlePlay.LogicDungeon.DungeonInfo.m_arrDungeonEvent!=null)
                        {
                            // The scan does not stop at the first match; one match is enough to
                            // set the flag.
                            for (int j = 0; j < CGameMaster.Instance.MoudlePlay.LogicDungeon.DungeonInfo.m_arrDungeonEvent.Count; j++)
                            {
                                if (CGameMaster.Instance.MoudlePlay.LogicDungeon.DungeonInfo.m_arrDungeonEvent[j].EnevtPoint == (i + 1))
                                {
                                    theIsSuccess = true;
                                }
                            }
                        }
                        if (theIsSuccess)
                        {
                            LoadUiEffect(91101441, theEvent_Pos[i].transform, ref arrProgressEffectKey[i]);
                        }
                        else
                        {
                            RemoveUiEffect(91101441, theEvent_Pos[i].transform, ref arrProgressEffectKey[i]);
                        }

                    }
                }
                if (theCurProgress != null)
                {
                    if (m_iUiLogic.m_MoudlePlay.LogicDungeon.DungeonInfo != null)
                    {
                        theCurProgress.text = m_iUiLogic.m_MoudlePlay.LogicDungeon.Progress.ToString();
                        if (theProgressPercentage != null)
                        {
                            // Percentage is Progress divided by score_totle times 100 with one
                            // decimal place; for example, 45 of 300 gives "15.0%".
                            theProgressPercentage.text = ((float)m_iUiLogic.m_MoudlePlay.LogicDungeon.Progress / (float)(m_iUiLogic.m_MoudlePlay.LogicDungeon.DungeonInfo.aDungeonData.score_totle) * 100.0f).ToString("0.0") + "%";
                        }
                    }
                    else
                    {
                        // Without dungeon info both labels show zero.
                        theCurProgress.text = "0";
                        if (theProgressPercentage != null)
                        {
                            theProgressPercentage.text = "0%";
                        }
                    }

                }
                // Updates the reward rows built in Init by index; reward entries beyond the number
                // of rows are skipped, and no new rows are added here.
                if (RewardHangingPoint != null && m_iUiLogic.m_MoudlePlay.LogicDungeon.DungeonInfo != null && m_iUiLogic.m_MoudlePlay.LogicDungeon.DungeonInfo.IsOpen)
                {
                    List<UnionRewardInfo> theRewArr = m_iUiLogic.m_MoudlePlay.LogicDungeon.GetUnionRewardInfo();
                    for (int i = 0; i < theRewArr.Count; i++)
                    {
                        if (m_arrDungeonRewardPanel.Count>i)
                        {
                            m_arrDungeonRewardPanel[i].Init();
                            m_arrDungeonRewardPanel[i].SetData(theRewArr[i]);
                        }

                    }
                    RewardHangingPoint.Reposition();
                }
            }
        }

        /// <summary>
        /// Sets up the map from the current dungeon info, resets the description scroll view and
        /// calls Foucus(-1, true) on the map. It is reached from ShowFinished, ReconnectRefresh,
        /// OnDungeonUpdate, EventDungeonMainUpData and the first open layout.
        /// </summary>
        private void _Init()
        {
            if (m_iUiLogic != null && m_iUiLogic.m_MoudlePlay.LogicDungeon.DungeonInfo != null)
            {
                _OnDungeonUpdate(m_iUiLogic.m_MoudlePlay.LogicDungeon.DungeonInfo);	
            }

            if( m_uiScrollViewDesc != null )
            {
                m_uiScrollViewDesc.ResetPosition();
            }
            
            if( m_aMapPanel != null )
            {
                m_aMapPanel.Foucus( -1, true );
            }
        }

	    /// <summary>
	    /// Applies the current state again, then runs _Init. In the open state with m_bLoadOpenUi
	    /// still false, InitUi has already run _Init once before the direct call below.
	    /// </summary>
	    public override void ShowFinished()
	    {
		    base.ShowFinished();

		    if( m_iUiLogic != null )
		    {
			    InitUi(m_iUiLogic.State);
		    }

            // Any earlier subscription is dropped first so each show keeps a single call to _Init.
            m_iUiLogic.EventDungeonMainUpData -= _Init;
            m_iUiLogic.EventDungeonMainUpData += _Init;

            _Init();
	    }
            /// <summary>
            /// After a reconnect, _Init sets up the map again from the current dungeon info.
            /// </summary>
            public override void ReconnectRefresh()
            {
                base.ReconnectRefresh();

                _Init();
            }
	    /// <summary>
	    /// Undoes Init in order: stops the timer, removes the button and logic handlers, and
	    /// removes the spawned rows. Then it stops the remaining timers owned by this window and
	    /// releases the map panel, and base.Release runs last.
	    /// </summary>
	    public override void Release()
	    {
		    if( m_aCNormalCallBackInfo != null )
		    {
			    m_aCNormalCallBackInfo.Stop();
			    m_aCNormalCallBackInfo = null;
		    }

		    if( m_uiButtonClose != null )
		    {
			    UIEventListener.Get( m_uiButtonClose.gameObject ).onClick -= OnClickClose;
		    }

            if (m_btnCloseDungeon != null)
            {
                UIEventListener.Get(m_btnCloseDungeon.gameObject).onClick -= OnClickClose;
            }
            if (m_btnOpenDungeon != null)
            {
                UIEventListener.Get(m_btnOpenDungeon.gameObject).onClick -= OnClickOpenDungeon;
            }
            if (m_btnGameplay != null)
            {
                UIEventListener.Get(m_btnGameplay.gameObject).onClick -= OpenGamePlayerParam;
            }
            if (m_traDungeonBgCollider != null)
            {
                UIEventListener.Get(m_traDungeonBgCollider.gameObject).onClick -= OnClickClose;
            }
            if (m_objEventCollider != null)
            {
                // Assigning null clears every click handler on this collider, not only handlers
                // added by this class.
                UIEventListener.Get(m_objEventCollider.gameObject).onClick = null;
            }

            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventDungeonMainState -= InitUi;
                m_iUiLogic.m_MoudlePlay.LogicDungeon.EventDungeonUpdate -= OnDungeonUpdate;
                m_iUiLogic.m_MoudlePlay.LogicDungeon.EventDungeonEventUpdate -= DungeonEventUpdate;
            }
            if (m_arrDungeonEventPanel != null)
            {
                for (int i = 0; i < m_arrDungeonEventPanel.Count; i++)
                {
                    m_arrDungeonEventPanel[i].Release();
                    (m_iUiLogic).RemovePanel(m_arrDungeonEventPanel[i].gameObject);
                }
                m_arrDungeonEventPanel.Clear();
            }
            if (m_arrDungeonRewardPanel != null)
            {
                for (int i = 0; i < m_arrDungeonRewardPanel.Count; i++)
                {
                    (m_iUiLogic).RemovePanel(m_arrDungeonRewardPanel[i].gameObject);
                }
                m_arrDungeonRewardPanel.Clear();
            }
            m_iUiLogic.EventDungeonMainUpData -= _Init;
            // Stops any other TimeCallBack callbacks registered with this window as owner.
            TimeCallBack.StopAllSelf(this);
            if (m_aMapPanel != null)
            {
                m_aMapPanel.Release();
            }
            base.Release();
	    }


	    /// <summary>
	    /// Ignores the info it receives; _Init reads the current info from the logic object again.
	    /// </summary>
	    private void OnDungeonUpdate( CDungeonInfo aDungeonInfo )
	    {
		    _Init();
	    }

        /// <summary>
        /// Null info leaves the map as it is. The task callback is set by assignment, so repeated
        /// setups replace the handler instead of stacking it.
        /// </summary>
        private void _OnDungeonUpdate(CDungeonInfo aDungeonInfo)
	    {
            if (aDungeonInfo == null)
            {
                return;
            }
		    if( m_aMapPanel != null )
		    {
			    m_aMapPanel.Setup( aDungeonInfo );
				m_aMapPanel.EventOnOpenEventTask = OnOpenEventTask;
		    }
	    }

        private void OnOpenEventTask(DungeonEventData aDungeonEventData)
	    {

	    }

	    [BomberUiMethodEditor()]
	    private void OnClickIntoBig()
	    {

	    }

	    [BomberUiMethodEditor()]
	    private void OnClickIntoSmall()
	    {
		    if( m_aMapPanel != null )
		    {
			    // Switches the map panel to its thumbnail display; without a map panel nothing
			    // happens.
			    m_aMapPanel.ChangeToTheThumbnailShow();
		    }
		    else
		    {

		    }
	    }
        /// <summary>
        /// Returns the Data of the first event on the node whose nEventType equals 100; returns
        /// null for a null node, a node without events, or when no event matches.
        /// </summary>
        public DungeonEventData IsEventTask(CDungeonNodeInfo m_aDungeonNodeInfo)
        {
            if (m_aDungeonNodeInfo != null && m_aDungeonNodeInfo.Events!=null && m_aDungeonNodeInfo.Events.Count>0)
            {
                for (int i = 0; i < m_aDungeonNodeInfo.Events.Count;i++)
                {
                    if (m_aDungeonNodeInfo.Events[i].Data != null && m_aDungeonNodeInfo.Events[i].Data.nEventType == 100)
                    {
                        return m_aDungeonNodeInfo.Events[i].Data;
                    }
                }
            }
            return null;
        }
    }
}
