/*
 * Keeps one ordered stack of open UI logic objects and derives each window's draw depth, light
 * ownership, 3D camera attachment and visibility from its position and window level. Windows enter
 * through AddUI, which may hold auto-pop windows in a queue while a hold count is raised, and
 * leave through RemoveUI. Both paths rebuild depths and lights and recompute the top full-scene
 * depth that VisibleByControlModel compares against. Visibility is also gated by global loading
 * and animation flags, a stack of group masks, and numbered temporary-hide records that raise and
 * lower each window's UnVisibleLock. The SDK namespace forwards platform SDK calls to an Android
 * activity by Java method name and defines plain holders for role and payment data.
 */
using UnityEngine;
using RENLABEX.Ui;
using System.Collections.Generic;
using RENLABEX.Engine;
using System.Linq;
using RENLABEX.SDK;
using RENLABEX.Game;
//------------------------------------------------------------------


namespace RENLABEX
{
    /// <summary>
    /// Reached through the lazily created Instance. The order of m_ltUILogicBase is the stacking
    /// order: RefreshDepth multiplies by position, so later entries get larger WindowDepth values
    /// than earlier entries of the same level.
    /// </summary>
    public class UILogicManager
    {
        /// <summary>
        /// Backing field for Instance; it is filled on first access and never cleared here, so
        /// Release leaves the same object in place.
        /// </summary>
        private static UILogicManager m_UIManager;
        /// <summary>
        /// Insertion keeps this list sorted by UIWindowLevel unless an insert anchor is given, and
        /// list position feeds depth, light, camera and top-window decisions.
        /// </summary>
        List<BomberUiLogicBase> m_ltUILogicBase = new List<BomberUiLogicBase>();

        /// <summary>
        /// Predicate for TempHide: it is called once per open window, and a true result hides that
        /// window under the new record.
        /// </summary>
        public delegate bool VerifyHide(BomberUiLogicBase aUiLogic);

        private int m_nMaxUiLogicLay = 6;
        private int m_nUiLogicNowShowLay = 0;

        public int UiLogicNowShowIndLay { get { return m_nUiLogicNowShowLay; } }

        public int CurrentWindowZ = 2;
        public int Current3DWindowDetph = 0;

        /// <summary>
        /// SetLoadingStatus and SetRpgAniStatus set these flags; if either of them or
        /// m_bSelfCenteredness is true, AllUIVisible reports false.
        /// </summary>
        bool m_bLoadingStatus = false;
        bool m_bRpgAniStatus = false;
        bool m_bFullScreenAndInvisibleStatus = false;
        bool m_bSelfCenteredness = false;

        /// <summary>
        /// Highest WindowDepth among open full-scene windows, or int.MinValue when there are none.
        /// It starts at 0 until the first open or remove recomputes it.
        /// </summary>
        int _fullSceneTopDepth;
        /// <summary>
        /// Full-scene windows in the order they were opened; RefreshVisible scans them in that
        /// order.
        /// </summary>
        List<BomberUiLogicBase> _fullscene = new List<BomberUiLogicBase>();
        /// <summary>
        /// Auto-pop windows waiting while _autoPopHiddenRef is above zero; AddUI rejects duplicates
        /// and RemoveUI drops closed ones.
        /// </summary>
        List<BomberUiLogicBase> _delay = new List<BomberUiLogicBase>();

        //current fullscreen window
		public BomberUiLogicBase CurShowingFullScreenWindow;

        /// <summary>
        /// True only when none of the loading, animation and self-centeredness flags is set.
        /// </summary>
        public bool AllUIVisible
        {
            get { return !m_bLoadingStatus && !m_bRpgAniStatus && !m_bSelfCenteredness; }
        }

        public bool FullScreenUIShowStatus { get { return m_bFullScreenAndInvisibleStatus; } }
        public bool SelfCenterednessStatus { get { return m_bSelfCenteredness; } }

        /// <summary>
        /// The setter writes the flag only, with no window refresh and no OnAllUIVisibleChange
        /// event, unlike SetLoadingStatus.
        /// </summary>
        public bool LoadingStatus { get { return m_bLoadingStatus; } set { m_bLoadingStatus = value; } }
        public bool RpgAniStatus { get { return m_bRpgAniStatus; } }

        /// <summary>
        /// Raised with true by SetFullScreenAndCloseOtherStatus; Release drops its subscribers.
        /// </summary>
        public event System.Action<bool> EventFullScreenWindowChange;
        /// <summary>
        /// Raised by SetLoadingStatus and SetRpgAniStatus with the combined AllUIVisible value, not
        /// the single flag just set.
        /// </summary>
        public event System.Action<bool> OnAllUIVisibleChange;
		/// <summary>
		/// Raised by RefreshVisible on every pass while HideAllOnFullscreen is on, even when the
		/// value has not changed.
		/// </summary>
		public event System.Action<bool> OnFullSceneShowingChanged;

        public class UIMessage
        {
            public enum E_MessageType
            {
                None,
                OpenStart,
                OpenFinish,
                Close
            }
            public enum E_DispatchType
            {
                None,
                UI_All,
                UI_Direct,
            }
            public E_DispatchType MessageType;
            public int UINo;
        }

        /// <summary>
        /// Maps each id returned by TempHide to the windows it locked, so ResetTempHide unlocks
        /// exactly those windows.
        /// </summary>
        Dictionary<int, List<BomberUiLogicBase>> m_DictHide = new Dictionary<int, List<BomberUiLogicBase>>();
        /// <summary>
        /// Incremented before each use, so the first id handed out is 1 and id 0 never names a
        /// record.
        /// </summary>
        int m_nId = 0;

        /// <summary>
        /// Registers OnDispatchMsg for message 100 with listener 0; Release unregisters that same
        /// triple.
        /// </summary>
        public UILogicManager()
        {
            MessageDispatcher.Instance.RegisterMsgCallback(100, OnDispatchMsg, 0);
        }

        /// <summary>
        /// The first access constructs the manager and so also performs the dispatcher
        /// registration.
        /// </summary>
        public static UILogicManager Instance
        {
            get
            {
                if (m_UIManager == null)
                {
                    m_UIManager = new UILogicManager();
                }
                return m_UIManager;
            }
        }
        void OnDispatchMsg(Delegram delegram)
        {
        }

        /// <summary>
        /// Only EventFullScreenWindowChange loses its subscribers; OnAllUIVisibleChange and
        /// OnFullSceneShowingChanged keep theirs.
        /// </summary>
        public void Release()
        {
            MessageDispatcher.Instance.UnRegisterMsgCallback(100, OnDispatchMsg, 0);
            EventFullScreenWindowChange = null;
        }

        // Update is called once per frame
        public void Update(float fDeltaTime)
        {
            // Forwards the frame delta to every window in stack order and skips null entries.
            for (int i = 0; i < m_ltUILogicBase.Count; i++)
            {
                if (m_ltUILogicBase[i] != null)
                    m_ltUILogicBase[i].Update(fDeltaTime);
            }
        }
        /// <summary>
        /// Like black_list_dba_system;it will be hide by temp.
		/// Once record's hide,while open otherUI will not hide recorded UI, to avoid some logic error.
		/// need clear recorded Window after.
        /// UI所有UI的高 normal，hightlight，选择,spotlight_models 仍然会显示在UI上。
        /// 显示这个列表的UI的时候必须使用此接口隐藏UI。 不然将会出现一些NGUI控件和3D模型重叠在一起的Bug
        /// </summary>
        public int TempHide(VerifyHide aVerify)
        {
            m_nId ++;

            List<BomberUiLogicBase> aRecord = new List<BomberUiLogicBase>();
            for (int i = 0 ;i< m_ltUILogicBase.Count;i++) {
                // The predicate is evaluated only at this moment; windows opened later are not
                // covered by this record.
                if(aVerify(m_ltUILogicBase[i])){
                    aRecord.Add(m_ltUILogicBase[i]);

                    // The lock is a counter, so records overlap. A window hidden by ids 3 and 4
                    // reaches a count of 2 and drops back to 0 only after both ids are reset.
                    m_ltUILogicBase[i].UnVisibleLock ++;
                    m_ltUILogicBase[i].RefreshVisible();
                }
            }
            // The record is stored even when empty, so the caller can still pass the id to
            // ResetTempHide and have it removed.
            m_DictHide[m_nId] = aRecord;

            return m_nId;
        }

        public void ResetTempHide(int nId)
        {
            // An unknown id or an id that was already reset is a no-op, so a second reset cannot
            // decrement any counter twice.
            if (!m_DictHide.ContainsKey(nId))
                return;
            List<BomberUiLogicBase> aLogic = m_DictHide[nId];
            for (int i = 0; i < aLogic.Count; i++)
            {
                BomberUiLogicBase aUi = aLogic[i];
                // Null entries are skipped. Windows no longer showing only have their counter
                // lowered, with no visibility refresh.
                if (aUi != null)
                {
                    aUi.UnVisibleLock--;
                    if(aUi.IsShowing)
                        aUi.RefreshVisible();
                }
            }

            m_DictHide.Remove(nId);
        }

        /// <summary>
        /// Used By BomUiLogic.RefreshVisible.Must check show group in setvisible.
        /// Group show是由在界面上显示的控制的。如果是一个需要隐藏的界面（比如群兽屯的正在攻击的界面） 这个界面同样要检查当前是否显示.
        /// </summary>
        public bool VisibleByControlModel(BomberUiLogicBase ui)
        {
            // Two tests, both required. Group -1 always passes the mask test; any other group must
            // share a bit with ShowGroup. Example: group 4 with ShowGroup 6 gives 4 & 6 = 4, which
            // passes; with ShowGroup 8 the result is 0 and the window is hidden. The default mask
            // -1 has every bit set.
            bool bResult = false;
            int nGroup = ui.UiGroup();
            if (nGroup == -1)
            {
                bResult = true;
            }
            else
            {
                bResult = (UILogicManager.Instance.ShowGroup & nGroup) > 0;
            }

            if (bResult)
            {
                // The window must also sit at or above the highest full-scene depth. The
                // full-scene window itself passes because the depths are equal, and with no
                // full-scene window int.MinValue lets every window pass.
                if (ui.WindowDepth >= _fullSceneTopDepth)
                {
                    bResult = true;
                }
                else
                {
                    bResult = false;
                }
            }

            return bResult;
        }
        /// <summary>
        /// Hold counter for auto-pop windows: each MarkAutoPopHidden needs a matching
        /// ReleaseAutoPopHidden before queued windows open.
        /// </summary>
        int _autoPopHiddenRef = 0;
        public void MarkAutoPopHidden()
        {
            ++_autoPopHiddenRef;
        }
        public void ReleaseAutoPopHidden()
        {
            --_autoPopHiddenRef;
            // Only the step down to exactly 0 flushes the queue. Queued windows open in request
            // order, and the queue is cleared afterwards.
            if (_autoPopHiddenRef == 0)
            {
                for (int i = 0; i < _delay.Count; ++i)
                {
                    // No insert anchor is passed, so each queued window is placed by window level.
                    _OpenOneUI(_delay[i]);
                }
                _delay.Clear();
            }
        }
        /// <summary>
        /// During a hold, only windows whose AutoPop() is true are queued; every other window opens
        /// at once with its anchor and placement.
        /// </summary>
        public void AddUI(BomberUiLogicBase _ui,BomberUiLogicBase _InsertUi = null, bool _after = false)
        {
            if (_autoPopHiddenRef > 0)
            {
                if (_ui.AutoPop())
                {
                    // Requesting a window that is already queued is ignored, so it opens only once
                    // on release.
                    if (_delay.IndexOf(_ui) >= 0)
                        return;
                    _delay.Add(_ui);
                    return;
                }
                _OpenOneUI(_ui, _InsertUi, _after);
                return;
            }
            _OpenOneUI(_ui, _InsertUi, _after);
        }
        /// <summary>
        /// Scans the full-scene list for the largest WindowDepth and returns int.MinValue for an
        /// empty list.
        /// </summary>
        int _CalcFullSceneTopDepth()
        {
            int tmp = int.MinValue;
            for (int i = 0; i < _fullscene.Count; ++i)
            {
                if (_fullscene[i].WindowDepth > tmp)
                    tmp = _fullscene[i].WindowDepth;
            }
            return tmp;
        }
        /// <summary>
        /// Chooses a slot in the stack, inserts the window, rebuilds depths and lights, opens the
        /// window, then updates full-scene tracking.
        /// </summary>
        void _OpenOneUI(BomberUiLogicBase _ui, BomberUiLogicBase _InsertUi = null, bool _after = false)
        {
            int idx = -1;
            if (_InsertUi != null)
                idx = m_ltUILogicBase.IndexOf(_InsertUi);
            // With no anchor, or an anchor that is not in the list, the window goes before the
            // first entry with a strictly higher level, so it lands after existing entries of its
            // own level. Example: levels [1,1,3] plus a new level-1 window gives [1,1,new,3].
            if(idx == -1)
            {
                for (int i = 0; i < m_ltUILogicBase.Count; i++)
                {
                    if ((int)m_ltUILogicBase[i].UIWindowLevel() > (int)_ui.UIWindowLevel())
                    {
                        idx = i;
                        break;
                    }
                }
            }

            if (idx >= 0)
            {
                // With _after, the index steps past the anchor; the equality check limits this to
                // the case where idx came from the anchor lookup.
                if (_InsertUi != null && _after == true && m_ltUILogicBase[idx] == _InsertUi)
                    ++idx;
                // If the anchor was the last entry and _after moved past it, the index equals
                // Count and the window is appended.
                if (idx >= m_ltUILogicBase.Count)
                    m_ltUILogicBase.Add(_ui);
                else
                    m_ltUILogicBase.Insert(idx, _ui);
            }
            else
                m_ltUILogicBase.Add(_ui);

			// Depths and light ownership are recomputed before DoOpen, so the new window already
			// has its stacked depth when it opens.
			RefreshDepth ();
			RefreshLight ();
            _ui.DoOpen();
            // FullScene() is read after DoOpen has run.
            bool isFullScene = _ui.FullScene();
            if (isFullScene)
                _fullscene.Add(_ui);
            // Recomputed on every open, because RefreshDepth may have shifted the depths of
            // existing full-scene windows; the full visibility pass runs only when the new window
            // is full-scene.
            _fullSceneTopDepth = _CalcFullSceneTopDepth();
            if (isFullScene)
                RefreshVisible();
        }

        /// <summary>
        /// Also removes the window from the auto-pop queue, so a window closed while queued does
        /// not open later.
        /// </summary>
        public void RemoveUI(BomberUiLogicBase _ui)
        {
            _delay.Remove(_ui);
            m_ltUILogicBase.Remove(_ui);
			RefreshDepth ();
			RefreshLight ();
			// Called after the window has left the stack, with bFromClose true, so every remaining
			// window reattaches its camera regardless of depth.
			RefreshOtherUICameraAttach (_ui,true);
            _fullscene.Remove(_ui);
            _fullSceneTopDepth = _CalcFullSceneTopDepth();
            // A full visibility pass always runs, because removing a full-scene window can reveal
            // the windows beneath it.
            RefreshVisible();
        }


        /// <summary>
        /// 吧前一个提示弹出框关闭
        /// </summary>
        public void CloseTopPopUi()
        {
            // Walks from the top of the stack and acts only on the first window at PopUI,
            // MainUIVirtual or Guide level.
            bool bCloseUi = false;
            if (m_ltUILogicBase != null)
            {
                for (int i = m_ltUILogicBase.Count - 1; i >= 0; i--)
                {
                    if (m_ltUILogicBase[i] != null && m_ltUILogicBase[i].UIWindowLevel() == BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI
                        || (m_ltUILogicBase[i] != null && m_ltUILogicBase[i].UIWindowLevel() == BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_MainUIVirtual)
                        || (m_ltUILogicBase[i] != null && m_ltUILogicBase[i].UIWindowLevel() == BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_Guide))
                    {
                        // The decision belongs to the root of that window's ParentLogic chain, not
                        // to the window itself.
                        var pNextLogic = GetUILogicParent(m_ltUILogicBase[i]);
                        // If the root refuses a back-close, nothing is closed and the walk ends,
                        // which leads to the exit-game prompt below.
                        if (pNextLogic == null || !pNextLogic.BackCanCloseUI())
                        {
                            break;
                        }

                        pNextLogic.DoBackLogic();

                        bCloseUi = true;
                        break;
                    }
                }
                // Also reached when no window of those three levels is open.
                if (!bCloseUi) // 执行返回退出游戏提示
                {
                    CGameMaster.Instance.BackToExitGame();
                }
            }
        }

        /// <summary>
        /// Recursively follows ParentLogic to the topmost ancestor; returns the input when it has
        /// no parent, and null for null.
        /// </summary>
        private BomberUiLogicBase GetUILogicParent(BomberUiLogicBase uiLogic)
        {
            if (uiLogic != null)
            {
                if (uiLogic.ParentLogic != null)
                    return GetUILogicParent(uiLogic.ParentLogic);
                else
                    return uiLogic;
            }

            return null;
        }

        /// <summary>
        /// 界面显示到最顶层
        /// </summary>
        /// <param name="_uiLogic"></param>
        public bool UiLogicIsShowTop(BomberUiLogicBase _uiLogic)
        {
            // True only if the window is the topmost PopUI-level entry; windows of other levels
            // above it are ignored. The result is false when no PopUI window is open or the
            // argument is null.
            if (_uiLogic != null)
            {
                for (int i = m_ltUILogicBase.Count - 1; i >= 0; i--)
                {
                    if (m_ltUILogicBase[i].UIWindowLevel() == BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI)
                        return m_ltUILogicBase[i] == _uiLogic;
                }
            }

            return false;

        }


        private void ReturnAgoUiLogic(int nRemoveAgoIndex)
        {
        }

        /// <summary>
        /// Closes the agoui logic.关闭置顶的PopUi 类型UI
        /// </summary>
        public void CloseAgoUiLogic()
        {
            // Closes every PopUI-level window, not just the top one.
            CloseAllPopUi();
        }

		private bool ShowUiLogicByShowLay(int nUiLogicShowLay){
			return true;
		}

		private void CloseShowUiLogic(int nUiLogicShowLay){

		}

        /// <summary>
        /// Matching windows are gathered first and closed afterwards, so the scan of
        /// m_ltUILogicBase finishes before any Close runs. An empty argument list closes nothing.
        /// </summary>
        public void CloseAllUi(params BomberUiLogicBase.E_UIWindow_Level[] eUiWindowLevel)
        {
            if (m_ltUILogicBase != null)
            {
                List<BomberUiLogicBase> ltClose = new List<BomberUiLogicBase>();
                for (int i = 0; i < m_ltUILogicBase.Count; i++)
                {
                    for (int j = 0; j < eUiWindowLevel.Length; j++ )
                    {
                        if (m_ltUILogicBase[i].UIWindowLevel() == eUiWindowLevel[j])
                        {
                            ltClose.Add(m_ltUILogicBase[i]);
                            break;
                        }
                    }
                }

                foreach (var item in ltClose)
                {
                    item.Close();
                }
            }
        }

        // 关闭PopUI类型的
        public void CloseAllPopUi()
        {
            if (m_ltUILogicBase != null)
            {

                // Same gather-then-close pattern as CloseAllUi, fixed to the PopUI level.
                List<BomberUiLogicBase> ltClose = new List<BomberUiLogicBase>();
                for (int i = 0; i < m_ltUILogicBase.Count; i++)
                {
                    if (m_ltUILogicBase[i].UIWindowLevel() == BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI)
                    {
                        ltClose.Add(m_ltUILogicBase[i]);
                    }

                }
                foreach (var item in ltClose)
                {
                    item.Close();
                }
            }
        }

        /// <summary>
        /// 全屏状态和关闭其他UI的状态设置
        /// </summary>
        /// <param name="nNowScrenenLay"></param>
        public void SetFullScreenAndCloseOtherStatus(BomberUiLogicBase aSelf, int nNowScrenenLay = -1)
        {


            // Raises EventFullScreenWindowChange with true if any handler is subscribed.
            if (EventFullScreenWindowChange != null)
            {
                EventFullScreenWindowChange(true);
            }

        }
		/// <summary>
		/// If use lua pop ui , inMain will return fales, and will change sctreen, 'bIsIngnore' to ignore record notice depose
		/// </summary>
		public bool InMain(bool bIsIngnore = false){

			// Returns false as soon as a showing, really visible PopUI or Upgrade window is found;
			// otherwise returns true only if at least one showing, really visible MainUI window
			// exists. Example: one visible MainUI plus a hidden PopUI gives true.
			int nMainUiCount = 0;

			for (int i = 0; i < m_ltUILogicBase.Count; i++) {
				BomberUiLogicBase.E_UIWindow_Level lvl = m_ltUILogicBase [i].UIWindowLevel ();
				if (lvl == (BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI)) 
				{

					if(m_ltUILogicBase[i].IsShowing &&  m_ltUILogicBase[i].IsRealVisible())
					{
						// With bIsIngnore, a visible RecordNotice window is skipped instead of
						// ending the check.
						if(bIsIngnore && (m_ltUILogicBase[i].UIType() == (E_UIForType.Ui_RecordNotice )))
							continue;
						return false;
					}
				}
				if (lvl == (BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_Upgrade) ) {
                    if (m_ltUILogicBase[i].IsShowing && m_ltUILogicBase[i].IsRealVisible())
                    {
                        if (bIsIngnore && (m_ltUILogicBase[i].UIType() == (E_UIForType.Ui_RecordNotice)))
                            continue;
						return false;
                    }
				}
				if (lvl == (BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_MainUI)) {
					
					if(m_ltUILogicBase[i].IsShowing &&  m_ltUILogicBase[i].IsRealVisible())
					{
						nMainUiCount ++;
					}
				}
			}

			return nMainUiCount > 0;
		}
        


        /// <summary>
        /// Sets the loading status.
        /// </summary>
        /// <param name="b">If set to <c>true</c> b.</param>
        public void SetLoadingStatus(bool b)
        {
            // The flag is set before the loop so each window's RefreshVisible sees the new value.
            // Example: loading set to false while the animation flag is true still sends false to
            // the event.
            m_bLoadingStatus = b;
            for (int i = 0; i < m_ltUILogicBase.Count; i++)
                m_ltUILogicBase[i].RefreshVisible();
            if (OnAllUIVisibleChange != null)
                OnAllUIVisibleChange(AllUIVisible);
        }

        /// <summary>
        /// Sets the rpg ani status.
        /// </summary>
        /// <param name="b">If set to <c>true</c> b.</param>
        public void SetRpgAniStatus(bool b)
        {
            // Same sequence as SetLoadingStatus, applied to the animation flag.
            m_bRpgAniStatus = b;
            for (int i = 0; i < m_ltUILogicBase.Count; i++)
                m_ltUILogicBase[i].RefreshVisible();
            if (OnAllUIVisibleChange != null)
                OnAllUIVisibleChange(AllUIVisible);
        }

        /// <summary>
        /// Linear search by reference; returns -1 when the window is not in the stack.
        /// </summary>
        int FindIndex(BomberUiLogicBase find)
        {
            for (int i = 0; i < m_ltUILogicBase.Count; i++)
            {
                if (m_ltUILogicBase[i] == find)
                    return i;
            }
            return -1;
        }

        public void RefreshDepth()
        {
            for (int i = 0; i < m_ltUILogicBase.Count; i++)
            {
                // Depth is one-based position times the level's numeric value; a window at index 3
                // with a level value of 2 gets 8.
                m_ltUILogicBase[i].WindowDepth = (i + 1) * (int)m_ltUILogicBase[i].UIWindowLevel();
            }
        }

        /// <summary>
        /// Refreshes the visible.
        /// </summary>
        void RefreshVisible()
        {
            // Every window refreshes first. With HideAllOnFullscreen, the earliest-opened
            // full-scene window that is really visible and hides the camera becomes
            // CurShowingFullScreenWindow; if none qualifies it is set to null.
            for (int i = 0; i < m_ltUILogicBase.Count; i++)
            {
                m_ltUILogicBase[i].RefreshVisible();
            }
            if (Main.Instance.HideAllOnFullscreen)
            {
                bool flag = false;
                for (int i = 0; i < _fullscene.Count; ++i)
                {
                    if (_fullscene[i].IsRealVisible() && _fullscene[i].FullScreenHideCamera())
                    {
                        flag = true;
                        CurShowingFullScreenWindow = _fullscene[i];
                        if (OnFullSceneShowingChanged != null)
                            OnFullSceneShowingChanged(true);
                        break;
                    }
                }
                if (!flag)
                {
                    CurShowingFullScreenWindow = null;
                    if (OnFullSceneShowingChanged != null)
                        OnFullSceneShowingChanged(false);
                }
            }
        }
		/// <summary>
		/// Exactly one window may own active lights. The first pass picks the deepest window with a
		/// non-empty light array, and the strict comparison lets the earlier list entry win ties.
		/// The second pass turns that window's lights on only if it IsVisible, and turns off every
		/// other window's lights.
		/// </summary>
		public void RefreshLight()
		{
			if (m_ltUILogicBase == null)
				return;
			BomberUiLogicBase pWin = null;
			// Starts at -1 so the first window with lights and a non-negative depth becomes the
			// candidate.
			int topDepth = -1;
			for (int i = 0; i < m_ltUILogicBase.Count; i++)
			{
				GameObject[] lights = m_ltUILogicBase [i].GetLights ();
				if (m_ltUILogicBase[i].WindowDepth > topDepth && lights != null && lights.Length > 0)
				{
					topDepth = m_ltUILogicBase[i].WindowDepth;
					pWin = m_ltUILogicBase[i];
				}

			}
			for (int i = 0; i < m_ltUILogicBase.Count; i++) {
				GameObject[] lights = m_ltUILogicBase [i].GetLights ();
				if (lights != null && lights.Length > 0) {
					if (m_ltUILogicBase [i].IsVisible () && pWin == m_ltUILogicBase[i]) {
						for (int j = 0; j < lights.Length; j++) {
							if (lights [j] != null)
								lights [j].SetActive (true);
						}
					} else {
						for (int j = 0; j < lights.Length; j++) {
							if (lights [j] != null)
								lights [j].SetActive (false);
						}
					}
				
				}
			}
		}
        /// <summary>
        /// 相机渲染层排序，在引导界面会关闭当前UI，需要将此UI传进来为Null
        /// </summary>
        public void RefreshOtherUICameraAttach(BomberUiLogicBase aWindow, bool bFromClose = false)
        {
            // Only a window that has a 3D model triggers any reattachment or refresh.
            if (aWindow == null)
                return;
            if (aWindow.IsHave3DModel)
            {
                //如果此UI被关闭造成刷新的UI也是UI3D，则把他设为false
                if (bFromClose)
                {
                    // On close, the closed window's own 3D flag is cleared.
                    aWindow.IsHave3DModel = false;
                }
                for (int i = 0; i < m_ltUILogicBase.Count; i++)
                {
                    // The window itself is skipped. On close, every other window reattaches its
                    // camera; otherwise only windows deeper than it do. All other windows refresh
                    // visibility either way.
                    if (m_ltUILogicBase[i] != aWindow)
                    {          
                        //如果是关闭的那个UI的话 不考虑深度
                        if (bFromClose)
                        {
                            m_ltUILogicBase[i].RefreshWindowCameraAttach();
                        }
                        else if (m_ltUILogicBase[i].WindowDepth > aWindow.WindowDepth)
                        {
                            m_ltUILogicBase[i].RefreshWindowCameraAttach();
                        }
                        m_ltUILogicBase[i].RefreshVisible();
                    }
                }
            }
        }

        /// <summary>
        /// Returns one more than the highest AttactCameraType among other 3D windows at or below
        /// this depth, or 0 if there are none. Example: types [0,2] give 1, then 3; types [2,0]
        /// give 3, then 0 fails the check, so the result is 3 either way.
        /// </summary>
        public int GetHave3DModleLogicCount(BomberUiLogicBase iUiLogic)
        {
            int nResult = 0;
            for (int i = 0; i < m_ltUILogicBase.Count; i++)
            {
                if (m_ltUILogicBase[i] != iUiLogic && m_ltUILogicBase[i].WindowDepth <= iUiLogic.WindowDepth && m_ltUILogicBase[i].IsHave3DModel && (int)m_ltUILogicBase[i].AttactCameraType >= nResult)
                {
                    nResult = (int)m_ltUILogicBase[i].AttactCameraType + 1;
                }
            }

            return nResult;
        }
        /// <summary>
        /// 重连刷新逻辑
        /// </summary>
        public void ReconnectRefreshLogic()
        {
            for (int i = 0; i < m_ltUILogicBase.Count; i++)
            {
                if (m_ltUILogicBase[i] != null)
                    m_ltUILogicBase[i].ReconnectRefresh();
            }
        }
		/// <summary>
		/// login failue
		/// </summary>
		public void CloseAllLogic()
		{
			// A reversed snapshot closes the top window first, and closing cannot disturb the
			// iteration. An exception from one window is logged and the loop moves on; the stack
			// is emptied at the end regardless.
			List<BomberUiLogicBase> aRecord = new List<BomberUiLogicBase>();
			for (int i = m_ltUILogicBase.Count - 1; i >= 0; i--)
			{
				aRecord.Add(m_ltUILogicBase[i]);
			}
			for (int i = 0; i < aRecord.Count; i++)
			{
				if (aRecord[i] != null)
				{
					try
					{
						aRecord[i].Close();
					}
					catch (System.Exception ex)
					{
						// Logs the stack trace first, then the message, as two error entries.
						LiteCommon.BLog.E(ex.StackTrace);	
						LiteCommon.BLog.E(ex.Message);	
					}
				}
			}
			aRecord.Clear();
			m_ltUILogicBase.Clear();
		}

        /// <summary>
        /// Closes only the first 3D window attached to the given camera type, then stops. For a
        /// UiFrameViewLogic, its ParentLogic is closed when one exists.
        /// </summary>
        public void CloseHave3DModelByCameraType(BomberUiManager.E_AttactCamera eType)
        {
            if (m_ltUILogicBase != null)
            {
                for (int i = 0; i < m_ltUILogicBase.Count; i++)
                {
                    if (m_ltUILogicBase[i] != null && m_ltUILogicBase[i].IsHave3DModel && m_ltUILogicBase[i].AttactCameraType == eType)
                    {
                        if (m_ltUILogicBase[i] is UiFrameViewLogic)
                        {
                            BomberUiLogicBase iParentLogic = (m_ltUILogicBase[i] as UiFrameViewLogic).ParentLogic;
                            if (iParentLogic != null)
                            {
                                iParentLogic.Close();
                            }
                            else
                            {
                                m_ltUILogicBase[i].Close();
                            }
                        }
                        else
                            m_ltUILogicBase[i].Close();
                        break;
                    }

                }
            }
        }



        #region  多组的UI控制
        /// <summary>
        /// Stack of group entries; the entry at nGroupIndex, normally the last one, supplies the
        /// active mask.
        /// </summary>
        List<UiGroudModel> m_ltGroup;

        /// <summary>
        /// -1 means no active entry, and ShowGroup then falls back to m_nShowGroupMask.
        /// </summary>
        int nGroupIndex = -1;

        /// <summary>
        /// -1 has every bit set, so with no pushed group every grouped window passes the mask test.
        /// </summary>
        int m_nShowGroupMask = -1;


        /// <summary>
        /// Any out-of-range index or empty list yields the fallback mask, which covers
        /// ClearAllGroup leaving nGroupIndex unchanged.
        /// </summary>
        public int ShowGroup
        {
            get
            {
                if (m_ltGroup == null || m_ltGroup.Count == 0 || nGroupIndex < 0 || nGroupIndex >= m_ltGroup.Count)
                    return m_nShowGroupMask;
                else
                    return m_ltGroup[nGroupIndex].nUiGroupNum;
            }
        }
        /// <summary>
        /// Pushes or re-raises a group entry, makes it active and refreshes every window. A null
        /// marking first purges all unmarked and null entries, so one unmarked entry remains
        /// afterwards.
        /// </summary>
        public void AddUiGroup(int _nGroupNum, object aGroudMarking)
        {
            if (m_ltGroup == null)
                m_ltGroup = new List<UiGroudModel>();


            int nIndAgoDyadGroud = -1;
            if (aGroudMarking == null)
            {
                for (int i = m_ltGroup.Count - 1; i >= 0; i--)
                {
                    if (m_ltGroup[i] == null)
                    {
                        m_ltGroup.RemoveAt(i);
                        continue;
                    }
                    if (m_ltGroup[i].aGroudMarking == null)
                    {
                        m_ltGroup.RemoveAt(i);
                        continue;
                    }
                }
            }
            else
            {
                for (int i = m_ltGroup.Count - 1; i >= 0; i--)
                {
                    // The marking is compared with == on object, which is reference equality, so
                    // two separately boxed equal values never match.
                    if (m_ltGroup[i].aGroudMarking == aGroudMarking && m_ltGroup[i].nUiGroupNum == _nGroupNum)
                    {
                        nIndAgoDyadGroud = i;
                        break;
                    }
                }
            }

            // A matching entry is moved to the top instead of being duplicated.
            if (nIndAgoDyadGroud == -1)
            {
                m_ltGroup.Add(new UiGroudModel(_nGroupNum, aGroudMarking));
            }
            else
            {
                UiGroudModel aTempUiModel = m_ltGroup[nIndAgoDyadGroud];
                m_ltGroup.RemoveAt(nIndAgoDyadGroud);
                m_ltGroup.Add(aTempUiModel);
            }
            // The new or moved entry becomes the active group.
            nGroupIndex = m_ltGroup.Count - 1;
            for (int i = 0; i < m_ltUILogicBase.Count; i++)
            {
                m_ltUILogicBase[i].RefreshVisible();
            }
        }
        /// <summary>
        /// 记得记得实现对象里的对象标记<see cref="object"/>属性G屡加UI组
        /// </summary>
        public void AddUiGroup(BomberUiLogicBase.E_UIGroup eGroupNum, object aGroudMarking)
        {
            // Converts the enum value to a single bit: value 3 becomes 1 << 3 = 8.
            int _nGroupNum = 1 << (int)eGroupNum;
            AddUiGroup(_nGroupNum, aGroudMarking);
        }

        public void ReturnAgoUiGroup(BomberUiLogicBase.E_UIGroup eGroupNum, object aGroudMarking)
        {
            // Uses the same bit conversion as AddUiGroup, so both calls name the same entry.
            int _nGroupNum = 1 << (int)eGroupNum;

            ReturnAgoUiGroup(_nGroupNum, aGroudMarking);
        }

        /// <summary>
        /// Removes the most recent entry with the same marking and number, and the last remaining
        /// entry becomes active. An empty stack leaves nGroupIndex at -1, and the mask falls back
        /// to all bits. Windows refresh even when nothing matched.
        /// </summary>
        public void ReturnAgoUiGroup(int eGroupNum, object aGroudMarking)
        {


            int nInGroupsQueueInd = -1;
            if (m_ltGroup == null)
                return;
            for (int i = m_ltGroup.Count - 1; i >= 0; i--)
            {
                if (m_ltGroup[i].aGroudMarking == aGroudMarking && m_ltGroup[i].nUiGroupNum == eGroupNum)
                {
                    nInGroupsQueueInd = i;
                    break;
                }
            }

            if (nInGroupsQueueInd != -1)
            {
                m_ltGroup.RemoveAt(nInGroupsQueueInd);
                nGroupIndex = m_ltGroup.Count - 1;
            }

            for (int i = 0; i < m_ltUILogicBase.Count; i++)
            {
                m_ltUILogicBase[i].RefreshVisible();
            }
        }

        /// <summary>
        /// Drops every group so ShowGroup falls back to the default mask, then refreshes all
        /// windows.
        /// </summary>
        public void ClearAllGroup()
        {
            if (m_ltGroup != null)
                m_ltGroup.Clear();
            for (int i = 0; i < m_ltUILogicBase.Count; i++)
            {
                m_ltUILogicBase[i].RefreshVisible();
            }
        }

        #endregion
        /// <summary>
        /// Pairs a group bit mask with the owner object that pushed it, so the same mask pushed by
        /// different owners stays as separate entries.
        /// </summary>
        private class UiGroudModel
        {
            public int nUiGroupNum;

            /// <summary>
            /// 相同组号是每个标记对应对  属于英雄详情中那个对象
            /// </summary>
            public object aGroudMarking;
            public UiGroudModel(int _nGroupNum, object _aGroudMarking = null)
            {
                nUiGroupNum = _nGroupNum;
                aGroudMarking = _aGroudMarking;
            }

            /// <summary>
            /// Replaces the owner marking and leaves the mask unchanged.
            /// </summary>
            public void SetUp(object _aGroudMarking)
            {
                aGroudMarking = _aGroudMarking;
            }
        }

		bool m_bInGuideModel = false;

		/// <summary>
		/// Id of the TempHide record made on entering guide mode.
		/// </summary>
		int m_nGuideHide = 0;

		public bool InGuideModel{get{return m_bInGuideModel;}}

		/// <summary>
		/// The flag guard keeps a repeated enter from creating a second hide record. Every window
		/// whose level compares above MainChick by underlying enum value is locked.
		/// </summary>
		public void EnterGuideModel(){
            if (m_bInGuideModel)
                return;

			m_bInGuideModel = true;

			m_nGuideHide = TempHide ((BomberUiLogicBase aUiLogic) => {
				return aUiLogic.UIWindowLevel() > BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_MainChick; });
		}
        /// <summary>
        /// Not guarded by the flag: a second exit passes an id that is already removed, and
        /// ResetTempHide ignores it. Before any enter the id is 0, which TempHide never issues.
        /// </summary>
        public void ExitGuideModel()
        {
            m_bInGuideModel = false;
			ResetTempHide (m_nGuideHide);
			// The extra pass refreshes windows that were not part of the guide hide record as
			// well.
			for (int i = 0; i < m_ltUILogicBase.Count; i++) 
			{
                m_ltUILogicBase[i].RefreshVisible();
			}
        }

        /// <summary>
        /// Searches from the top of the stack and returns the topmost really visible window of that
        /// type; hidden matches are skipped, and null is returned when none qualifies.
        /// </summary>
        public BomberUiLogicBase GetUiByType(E_UIForType type)
        {
            for (int i = m_ltUILogicBase.Count - 1; i >= 0; --i)
            {
                if (m_ltUILogicBase[i].UIType() == type && m_ltUILogicBase[i].IsRealVisible())
                    return m_ltUILogicBase[i];
            }
            return null;
        }
        /// <summary>
        /// Same top-down search, matched on Id.
        /// </summary>
        public BomberUiLogicBase GetUiByID(int id)
        {
            for (int i = m_ltUILogicBase.Count - 1; i >= 0; --i)
            {
                if (m_ltUILogicBase[i].Id == id && m_ltUILogicBase[i].IsRealVisible())
                    return m_ltUILogicBase[i];
            }
            return null;
        }
    }

    namespace SDK
    {
        /// <summary>
        /// Implements the SDK interface by calling named methods on mainActivity through
        /// AndroidJavaObject.Call. Every call is skipped when mainActivity is null.
        /// </summary>
        public class SDK_teltatix : CSDKInterface
        {
            /// <summary>
            /// Passes the activity to the base class; the parameterless constructor leaves
            /// mainActivity to the base default.
            /// </summary>
            public SDK_teltatix(AndroidJavaObject _activity)
                : base(_activity)
            {                
            }
            public SDK_teltatix()
            {

            }



            public override void Init()
            {
                if (mainActivity != null)
                {
                    mainActivity.Call("Init");
                }

            }

            /// <summary>
            /// The subscriber is notified first, then the base implementation runs.
            /// </summary>
            public override void InitSuccessCallback(bool _bSuc, string _strInitMsg)
            {
                if (OnSdkInitSuccessNotify != null)
                {
                    OnSdkInitSuccessNotify(_bSuc, _strInitMsg);
                }

                base.InitSuccessCallback(_bSuc, _strInitMsg);
            }


            public override void LoginIn()
            {
                if (mainActivity != null)
                {
                    mainActivity.Call("Login");
                }
            }
            public override void ChangeAccount()
            {
                if (mainActivity != null)
                {
                    mainActivity.Call("ChangeAccount");
                }
            }

            //token  userid time_stamp签名串  adolescent
            public override void LoginCallback(bool _bSuc, string _strLgoinInMsg)
            {
                // The message is parsed only when a listener exists; otherwise an error is logged.
                // A non-empty listener with an empty message produces no callback.
                if (OnSdkLoginNotify != null)
                {
                    if (!string.IsNullOrEmpty(_strLgoinInMsg))
                    {
                        Debug.Log("37LoginCallBack");
                        // Splits on ':' and drops empty pieces, so exactly five non-empty pieces
                        // are required. They are forwarded as pieces 2, 0, 3, 4 and piece 1 is
                        // dropped. Example: "a:b:c:d:e" becomes {c,a,d,e}, while "a::c:d:e" yields
                        // four pieces and is rejected.
                        string[] strArr = _strLgoinInMsg.Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                        if (strArr.Length == 5)
                        {
                            Debug.Log("loginCallback user" + strArr[0] + "timestamp" + strArr[3]);
                            OnSdkLoginNotify(_bSuc, new string[] { strArr[2], strArr[0], strArr[3], strArr[4] });
                        }
                        else
                        {
                            // With a wrong piece count the listener is not called at all; only the
                            // count is logged.
                            LiteCommon.BLog.E(this, "DEV:teltatix sdk登陆返回参数格式不正确_strLgoinInMsg count=" + strArr.Length);
                        }

                    }
                }
                else
                {
                    LiteCommon.BLog.E(this, "DEV:sdk  登陆回调，没有被监听");
                }

            }

            public override void SQPersonal()
            {
                if (mainActivity != null)
                {
                    mainActivity.Call("SQPersonal");
                }
            }

            public override void SetSDKServerInfo(string _sid, string _sname)
            {

                if (mainActivity != null)
                {
                    // Forwards the server id and name as two string arguments.
                    mainActivity.Call("SetServerInfo", _sid, _sname);
                }
            }

            public override void SetSDKRoleInfo(CSDKRoleInfo _roleinfo)
            {
                // Arguments are positional, so their order must match the Java method; iType and
                // uploadtype go as ints and the rest as strings.
                if (mainActivity != null && _roleinfo != null)
                {
                    mainActivity.Call("SetRoleInfo", _roleinfo.iType
                        , _roleinfo.sid, _roleinfo.sname
                        , _roleinfo.slevel, _roleinfo.smoney, _roleinfo.sunion
                        , _roleinfo.sviplevel, _roleinfo.sctime, _roleinfo.sleveluptime, _roleinfo.speaklevel, _roleinfo.uploadtype);
                }
            }

            public override void SetSDKRoleInfo(CSDKiOSRoleInfo _roleinfo)
            {

            }

            public override void Pay(CSDKPayInfo _info)
            {
                if (mainActivity != null && _info != null)
                {
                    // Positional argument list for the Java Pay method: strings and ints in
                    // declaration order, ending with sproductid.
                    mainActivity.Call("Pay", _info.spayid, _info.sitemname
                        , _info.smoneyname, _info.sexterncontent
                        , _info.sroleid, _info.srolename, _info.irolelevel
                        , _info.imoneynum, _info.iradio, _info.sproductid);
                }

            }
            public override void Pay(CSDKiOSPayInfo _info)
            {

            }



            public override void ShareWX(CSDKShareInfo _info)
            {
                if (mainActivity != null && _info != null)
                {
                    // Forwards the share fields in title, description, web URL, image URL, share
                    // type order.
                    mainActivity.Call("ShareWx", _info.stitle, _info.sdesc, _info.sweburl, _info.simageurl, _info.isharetype);
                }

            }

            public override void OpenWeb(string _url)
            {
                // An empty or null URL is not forwarded.
                if (mainActivity != null && !string.IsNullOrEmpty(_url))
                {
                    mainActivity.Call("OpenWeb", _url);
                }

            }

            public override void OpenUserCenter()
            {
                if (mainActivity != null)
                {
                    mainActivity.Call("OpenAccountCenter");
                }
            }
            public override void AppsFlyerEvent(CSDKAppsFlyerInfo _info)
            {
                if (mainActivity != null && _info != null)
                {
                    // Forwards the event name plus a single value key and value.
                    mainActivity.Call("AppsFlyerEvent", _info.strEventName, _info.strEventValuesKey, _info.strEventValuesValue);
                }
            }
        }

        /// <summary>
        /// String fields start non-null, so SetSDKRoleInfo never forwards a null string unless a
        /// caller assigns one.
        /// </summary>
        public class CSDKRoleInfo
        {
            public int iType;//角色行为类别 ，调用setRoleInfo传0，游戏开启传1，角色创建传2，角色升级传3

            public string sid = "";//角色所在服  务器的  服务器序号
            public string sname = "";//角色名字
            public string slevel = "1";//角色等级
            public string smoney = "0";
            public string sunion = "";//角色所在公会名
            public string sviplevel = "0";//角色VIP等级
            public string sctime = "";//角色创建时间
            public string sleveluptime = "-1";//升级时间秒级
            public string speaklevel = "-1";
            //uploadtype  ，自定义角色数据上传回调类型0（只有在用户进入游戏时才回调） 1（用户进入游戏回调,角色升级时回调）
            public int uploadtype = 2;//自定义角色数据上传回调类型0（全部上传） 1（用户进入游戏回调,角色升级时回调）2，任意传数据

            /// <summary>
            /// Builds one comma-separated line of every field.
            /// </summary>
            public override string ToString()
            {
                string _str = "type:" + iType + ", sid:" + sid + ",sname:" + sname + ",slevel:" + slevel + ",smoney:" + smoney
                    + ",sunion:" + sunion + ",sviplevel:" + sviplevel + ",sctime:" + sctime + ",sleveluptime: " + sleveluptime
                    + ",speaklevel:" + speaklevel + ",UploadType" + uploadtype;
                return _str;
            }


        }


        /// <summary>
        /// Field holder for SDK_teltatix.Pay; string fields start empty, not null.
        /// </summary>
        public class CSDKPayInfo
        {
            /// <summary>
            /// Lists every field on one line in the same order Pay forwards them.
            /// </summary>
            public override string ToString()
            {
                string _str = "spayid:" + spayid + ", sitemname:" + sitemname + ",smoneyname:" + smoneyname + ",sexterncontent:" + sexterncontent
                    + ",sroleid:" + sroleid + ",srolename:" + srolename + ",irolelevel: " + irolelevel
                    + ",imoneynum:" + imoneynum + ",iradio:" + iradio + ", sproductid:" + sproductid;
                return _str;
            }
            public string spayid = "";    //订单号  唯一，不可重复，uuid
            public string sitemname = ""; // 道具名称
            public string smoneyname = "";//付费单位的名称，货币名称，价格公章和*的比率 作用于显示界面效果 。不能为null
            public string sexterncontent = "";	    //订单备注，扩展信息，在该订单的相关通知中反馈给	CP
            public string sroleid = ""; //角色id  用户订单取消。
            public string srolename = "";  //角色名字

            /// <summary>
            /// The int fields are forwarded as Java ints in the Pay call.
            /// </summary>
            public int irolelevel = 1;   //角色等级
            public int imoneynum = 1;     //*号前面的数值
            //谷歌后台设定的价  格区间1---2000       满日上限为1--750
            public int iradio = 10; //价 * 比率    区间  1--1000(iradio不完全匹配 imoney，无需严格一致)  显示在订单上


            public string sproductid = ""; //cp当前上下文设置的1y值
        }

    }
}
