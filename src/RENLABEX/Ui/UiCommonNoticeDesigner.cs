/*
 * Routes notice text raised by the notice logic's events to on-screen panels chosen by position,
 * and shows timed achievement and stamp popups. ShowNotice drops a text already recorded in
 * ltStrNotice (when overlapping is checked) or while RpgAniStatus is set. Otherwise it reuses one
 * persistent panel for the S, M and A areas, hands E-area text to the logic, or feeds the B and F
 * stacked queues. Each queue keeps at most QUENEMAX live panels 45 units apart, parks surplus text
 * in a pending list, and refills from it in the panels' move-end and removal callbacks. Init
 * subscribes the four logic events and Release unsubscribes them and frees every panel it holds.
 */
using RENLABEX;
using RENLABEX.Game;
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiCommonNoticeDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Parent transforms for each area; the B parent also hosts the achievement and stamp
        /// popups, not only the B queue.
        /// </summary>
        public UnityEngine.Transform m_trsSAreaParent;
        public UnityEngine.Transform m_trsMAreaParent;
        public UnityEngine.Transform m_trsAAreaParent;
        public UnityEngine.Transform m_trsBAreaParent;
        public UnityEngine.Transform m_trsEAreaParent;
        public UnityEngine.Transform m_trsFAreaParent;

        /// <summary>
        /// Set in Init by casting UiLogic; every event subscription and callback in this class goes
        /// through it.
        /// </summary>
        private UiCommonNoticeLogic m_uiNoticeLogic;
        [SerializeField, Tooltip("m_trsSAreaParent的走马灯显示")]
        UiCommonNoticeSMAreaPanel m_aSAreaPanel;
        [SerializeField, Tooltip("m_trsMAreaParent的走马灯显示")]
        UiCommonNoticeSMAreaPanel m_aMAreaPanel;
        /// <summary>
        /// Created lazily in ShowNotice from the A-area prefab path; the E panel below uses the
        /// same prefab under the E parent.
        /// </summary>
        UiCommonNoticeAAreaPanel m_aAAreaPanel;
        UiCommonNoticeAAreaPanel m_aEAreaPanel;
        /// <summary>
        /// At most one achievement popup is held; ShowAchievement removes the previous one before
        /// creating the next.
        /// </summary>
        UiAchiievementFinshPanel m_aAchievementFinshPanel;

        /// <summary>
        /// Caps the live panels per B or F queue and sets the row layout y = (QUENEMAX - i - 1) *
        /// 45, so with 3 the rows sit at 90, 45 and 0.
        /// </summary>
        private static int QUENEMAX = 3;
        /// <summary>
        /// B texts waiting for a free slot while bFirstShowBarea is set; created on first use and
        /// consumed from the front.
        /// </summary>
        private List<string> m_ltBAreaText;
        List<UiCommonNoticeBAreaPanel> m_ltBArea = new List<UiCommonNoticeBAreaPanel>();
        /// <summary>
        /// True once a B panel has been spawned; while true, new texts are queued instead of
        /// spawning a panel directly.
        /// </summary>
        private bool bFirstShowBarea = false;

        //F区域
        private List<string> m_ltFAreaText;
        List<UiCommonNoticeFAreaPanel> m_ltFArea = new List<UiCommonNoticeFAreaPanel>();
        private bool bFirstShowFarea = false;

        /// <summary>
        /// Texts currently requested or on screen, used by ShowNotice to reject duplicates; each
        /// area removes its text at a different point.
        /// </summary>
        List<string> ltStrNotice = new List<string>();
        /// <summary>
        /// Owner key for the achievement timer so Release can cancel it with StopAllSelf; the stamp
        /// timer is keyed on this instead.
        /// </summary>
        private object objAchievement = new object();

        #region 生命周期管理
        public override void Init()
        {
            base.Init();
            // A direct cast, so an InvalidCastException is thrown if the assigned logic is not a
            // UiCommonNoticeLogic.
            m_uiNoticeLogic = (UiCommonNoticeLogic)UiLogic;
            //实列化方法
            m_uiNoticeLogic.EventShowNotice += ShowNotice;

            m_uiNoticeLogic.EventEAreaNoticeChange += OnShowEAreaNotice;// 更改区域

            m_uiNoticeLogic.EventShowAchievement += ShowAchievement;
            m_uiNoticeLogic.EventPlayStampFinsh += ShowPlayStampFinsh;

            if (m_aMAreaPanel != null)
            {
                // The serialized marquee panels exist from the start, so they are hidden until
                // ShowNotice calls Init on them.
                m_aMAreaPanel.ConcealGameObject();//默认的走马灯是开始就创建了，只是隐藏了
            }
            if (m_aSAreaPanel != null)
            {
                m_aSAreaPanel.ConcealGameObject();//默认的走马灯是开始就创建了，只是隐藏了
            }
            // The field initializer already creates the list; this only guards against it having
            // been set to null.
            if (m_ltBArea == null)
            {
                m_ltBArea = new List<UiCommonNoticeBAreaPanel>();
            }
        }

        public override void Release()
        {

            // The achievement popup is released and removed before its timer is stopped, and the
            // field is cleared so the timer callback's identity check fails.
            if (m_aAchievementFinshPanel != null)
            {
                m_aAchievementFinshPanel.Release();
                UiLogic.RemovePanel(m_aAchievementFinshPanel.gameObject);
                m_aAchievementFinshPanel = null;
            }
            // Cancels a pending three-second achievement close so its callback does not run
            // against a released designer.
            TimeCallBack.StopAllSelf(objAchievement);
            // Events are detached before panels are freed so no notice arriving during teardown
            // creates new panels.
            m_uiNoticeLogic.EventShowNotice -= ShowNotice;
            m_uiNoticeLogic.EventEAreaNoticeChange -= OnShowEAreaNotice;
            m_uiNoticeLogic.EventShowAchievement -= ShowAchievement;
            m_uiNoticeLogic.EventPlayStampFinsh -= ShowPlayStampFinsh;
            if (m_aMAreaPanel != null)
            {
                m_aMAreaPanel.Release();
            }
            if (m_aSAreaPanel != null)
            {
                m_aSAreaPanel.Release();
            }
            if (m_ltBArea != null && UiLogic != null)
            {
                ToolsForUI.ClearPanelList<UiCommonNoticeBAreaPanel>(ref m_ltBArea, UiLogic);
            }
            ClearFareaItemPanelList();
            if (m_aAAreaPanel != null)
            {
                m_aAAreaPanel.Release();
                UiLogic.RemovePanel(m_aAAreaPanel.gameObject);
            }
            if (m_aEAreaPanel != null)
            {
                m_aEAreaPanel.Release();
                UiLogic.RemovePanel(m_aEAreaPanel.gameObject);
            }
            // Clears the duplicate record so nothing carries over if the designer is initialised
            // again.
            ltStrNotice.Clear();
            // The base release runs last, after every panel has been removed through UiLogic.
            base.Release();
        }
        #endregion

        #region 显示信息
        /// <summary>
        /// Entry point for B-area text; while the finding-acupoint tips are showing, the text is
        /// dropped and unrecorded so the same text can be sent again later.
        /// </summary>
        void NewShowNotice(string strNotice)//这是爽快点的方法
        {
            // Each link of the chain is null-checked in order before IsShowing is read.
            if (m_uiNoticeLogic.GameMaster.MoudlePlay != null &&
                m_uiNoticeLogic.GameMaster.MoudlePlay.FindAcupointLogic != null &&
                m_uiNoticeLogic.GameMaster.MoudlePlay.FindAcupointLogic.UIFindingAcupointTips != null &&
                m_uiNoticeLogic.GameMaster.MoudlePlay.FindAcupointLogic.UIFindingAcupointTips.IsShowing)
            {
                ltStrNotice.Remove(strNotice);
                return;
            }

            if (m_ltBArea == null)
            {
                m_ltBArea = new List<UiCommonNoticeBAreaPanel>();
            }
            // After the first spawn, later texts go to the pending list and are pulled by the
            // panels' callbacks.
            if (bFirstShowBarea)
            {
                if (m_ltBAreaText == null)
                {
                    m_ltBAreaText = new List<string>();
                }
                m_ltBAreaText.Add(strNotice);
            }
            else
            {
                AddBAreaNoticePanel(strNotice);
            }
        }

        /// <summary>
        /// Callback-shaped overload; the null argument binds to the string overload because string
        /// is more specific than object, so this pulls the next pending text rather than recursing.
        /// </summary>
        void AddBAreaNoticePanel(object iTarget)
        {
            AddBAreaNoticePanel(null);
        }
        /// <summary>
        /// A null or empty argument means take the next pending text; with nothing pending it
        /// clears the flag only if fewer than QUENEMAX panels are live, then re-lays out the rows
        /// with the default time.
        /// </summary>
        void AddBAreaNoticePanel(string strNotice = null)
        {
            if (string.IsNullOrEmpty(strNotice))
            {
                if (m_ltBAreaText == null || m_ltBAreaText.Count <= 0)
                {
                    if (m_ltBArea.Count < QUENEMAX)
                    {
                        bFirstShowBarea = false;
                    }
                    UpdateBAreaNoticeMove(-1);
                    return;
                }
                // Pending ["a", "b"] with a null argument shows "a" and leaves ["b"].
                strNotice = m_ltBAreaText[0];
                m_ltBAreaText.RemoveAt(0);
            }
            // Set before the panel is created so any notice arriving during its animation is
            // queued.
            bFirstShowBarea = true;
            // Unrecorded once it is on screen, so the duplicate check in ShowNotice no longer
            // blocks the same text.
            ltStrNotice.Remove(strNotice);

            UiCommonNoticeBAreaPanel tmpNoticeBAreaPanel = CreateBAreaNoticePanel();
            // Fallback tween time used when the panel could not be created; otherwise the panel's
            // own start tween time is used.
            float fStartTime = 0.3f;
            if (tmpNoticeBAreaPanel != null)
            {
                tmpNoticeBAreaPanel.UiLogic = UiLogic;
                // The panel gets RemoveBAreaPanel to call when it finishes and GetBAreaTextNum to
                // read the live plus pending count.
                tmpNoticeBAreaPanel.Init(strNotice, RemoveBAreaPanel, GetBAreaTextNum);//进来先挤走前一个再播动画

                m_ltBArea.Add(tmpNoticeBAreaPanel);
                fStartTime = tmpNoticeBAreaPanel.m_fPlayStartTweenerTime;
                // With Count now n the panel starts at (QUENEMAX - n) * 45, the same slot
                // UpdateBAreaNoticeMove gives index n - 1, e.g. 90 for the first panel with a cap
                // of 3.
                tmpNoticeBAreaPanel.transform.localPosition = new Vector3(0, (QUENEMAX - m_ltBArea.Count) * 45, 0);
                // AddBAreaPanelMoveEnd is passed as the completion callback, which is how pending
                // text is chained in.
                tmpNoticeBAreaPanel.StartExecute(AddBAreaPanelMoveEnd);

            }
            UpdateBAreaNoticeMove(fStartTime);
        }

        /// <summary>
        /// Moves each live panel to its row by list index, oldest first at the top; -1 is passed
        /// when no new panel supplied a tween time.
        /// </summary>
        void UpdateBAreaNoticeMove(float fTime = -1)
        {
            Vector3 v3Target = Vector3.zero;
            for (int i = 0; i < m_ltBArea.Count; ++i)
            {
                v3Target = new Vector3(0, (QUENEMAX - i - 1) * 45, 0);
                m_ltBArea[i].Move(v3Target, fTime);
                if (i == 0)
                {
                    // Only the oldest panel is allowed to end; when it is removed the next one
                    // becomes index 0 and gets this on the following layout pass.
                    m_ltBArea[i].SetCanEnd();
                }
            }
        }

        /// <summary>
        /// Live panels plus pending texts, e.g. 3 live and 2 pending gives 5.
        /// </summary>
        int GetBAreaTextNum()
        {
            int nNum = m_ltBArea.Count;
            nNum += m_ltBAreaText != null ? m_ltBAreaText.Count : 0;
            return nNum;
        }


        /// <summary>
        /// Spawns another pending text while below the cap; with a cap of 3 and five pending texts
        /// this chains three spawns, and the other two wait for RemoveBAreaPanel.
        /// </summary>
        void AddBAreaPanelMoveEnd()
        {
            if (m_ltBArea.Count < QUENEMAX)
            {
                AddBAreaNoticePanel();
            }
        }


        /// <summary>
        /// Returns null when the prefab fails to load or lacks the component; callers then skip
        /// placement but still re-lay out the rows.
        /// </summary>
        UiCommonNoticeBAreaPanel CreateBAreaNoticePanel()
        {
            GameObject newObj = UiLogic.AddPanelWithPathAndLoacalData(UiCommonNoticeLogic.const_StrNoticeBAreaPath, m_trsBAreaParent);
            if (newObj != null)
            {
                UiCommonNoticeBAreaPanel tmpNoticeBAreaPanel = newObj.GetComponent<UiCommonNoticeBAreaPanel>();
                if (tmpNoticeBAreaPanel != null)
                {
                    tmpNoticeBAreaPanel.transform.localPosition = Vector3.zero;
                    tmpNoticeBAreaPanel.UiLogic = UiLogic;
                    return tmpNoticeBAreaPanel;
                }
            }
            return null;
        }

        /// <summary>
        /// Called by a B panel when it finishes; releases it, unrecords its text and pulls the next
        /// pending text.
        /// </summary>
        void RemoveBAreaPanel(UiCommonNoticeBAreaPanel panel, string strNotice)
        {
            if (panel != null)
            {
                panel.Release();
                m_ltBArea.Remove(panel);
            }
            ltStrNotice.Remove(strNotice);
            // The flag is cleared only when nothing is live or pending, so the next ShowNotice
            // spawns directly instead of queueing.
            if (m_ltBArea.Count == 0)
            {
                if (m_ltBAreaText == null || m_ltBAreaText.Count == 0)
                {
                    bFirstShowBarea = false;
                }
            }
            AddBAreaNoticePanel();
        }

        /// <summary>
        /// Releases every live B panel through ToolsForUI, which takes the list by ref.
        /// </summary>
        void ClearBareaItemPanelList()
        {
            if (m_ltBArea != null && UiLogic != null)
            {
                ToolsForUI.ClearPanelList<UiCommonNoticeBAreaPanel>(ref m_ltBArea, UiLogic);
            }
        }
        #endregion
        #region F区域
        /// <summary>
        /// Same queueing scheme as NewShowNotice, without the finding-acupoint check.
        /// </summary>
        void ShowFAreaNoticeItem(string strNotice)
        {
            if (m_ltFArea == null)
            {
                m_ltFArea = new List<UiCommonNoticeFAreaPanel>();
            }
            if (bFirstShowFarea)
            {
                if (m_ltFAreaText == null)
                {
                    m_ltFAreaText = new List<string>();
                }
                m_ltFAreaText.Add(strNotice);
            }
            else
            {
                AddFAreaNoticePanel(strNotice);
            }
        }

        /// <summary>
        /// Callback-shaped overload; the empty call can only bind to the string overload through
        /// its default, so it pulls the next pending text.
        /// </summary>
        void AddFAreaNoticePanel(object iTarget)
        {
            AddFAreaNoticePanel();
        }
        /// <summary>
        /// Mirrors the B version except the text is not unrecorded at spawn, so ShowNotice keeps
        /// rejecting duplicates until RemoveFAreaPanel runs.
        /// </summary>
        void AddFAreaNoticePanel(string strNotice = null)
        {
            if (string.IsNullOrEmpty(strNotice))
            {
                if (m_ltFAreaText == null || m_ltFAreaText.Count <= 0)
                {
                    if (m_ltFArea.Count < QUENEMAX)
                    {
                        bFirstShowFarea = false;
                    }
                    UpdateFAreaNoticeMove(-1);
                    return;
                }
                strNotice = m_ltFAreaText[0];
                m_ltFAreaText.RemoveAt(0);
            }
            bFirstShowFarea = true;
            UiCommonNoticeFAreaPanel tmpNoticeFAreaPanel = CreateFAreaNoticePanel();
            float fStartTime = 0.3f;
            if (tmpNoticeFAreaPanel != null)
            {
                tmpNoticeFAreaPanel.UiLogic = UiLogic;
                tmpNoticeFAreaPanel.Init(strNotice, RemoveFAreaPanel,GetFAreaTextNum);

                m_ltFArea.Add(tmpNoticeFAreaPanel);
                fStartTime = tmpNoticeFAreaPanel.m_fPlayStartTweenerTime;
                // Places the new panel in the slot UpdateFAreaNoticeMove gives it, as in the B
                // queue.
                tmpNoticeFAreaPanel.transform.localPosition = new Vector3(0, (QUENEMAX - m_ltFArea.Count) * 45, 0);
                tmpNoticeFAreaPanel.StartExecute(AddFAreaPanelMoveEnd);
            }
            UpdateFAreaNoticeMove(fStartTime);
        }

        /// <summary>
        /// Same row layout as the B queue: index 0 at (QUENEMAX - 1) * 45 and only index 0 may end.
        /// </summary>
        void UpdateFAreaNoticeMove(float fTime = -1)
        {
            Vector3 v3Target = Vector3.zero;
            for (int i = 0; i < m_ltFArea.Count; ++i)
            {
                v3Target = new Vector3(0, (QUENEMAX - i - 1) * 45, 0);
                m_ltFArea[i].Move(v3Target, fTime);
                if (i == 0)
                {
                    m_ltFArea[i].SetCanEnd();
                }
            }
        }

        /// <summary>
        /// Live F panels plus pending F texts.
        /// </summary>
        int GetFAreaTextNum()
        {
            int nNum = m_ltFArea.Count;
            nNum += m_ltFAreaText != null ? m_ltFAreaText.Count : 0;
            return nNum;
        }


        /// <summary>
        /// Chains the next pending F text while fewer than QUENEMAX panels are live.
        /// </summary>
        void AddFAreaPanelMoveEnd()
        {
            if (m_ltFArea.Count < QUENEMAX)
            {
                AddFAreaNoticePanel();
            }
        }


        /// <summary>
        /// Returns null when the F prefab fails to load or lacks the component.
        /// </summary>
        UiCommonNoticeFAreaPanel CreateFAreaNoticePanel()
        {
            GameObject newObj = UiLogic.AddPanelWithPathAndLoacalData(UiCommonNoticeLogic.const_StrNoticeFAreaPath, m_trsFAreaParent);
            if (newObj != null)
            {
                UiCommonNoticeFAreaPanel tmpNoticeFAreaPanel = newObj.GetComponent<UiCommonNoticeFAreaPanel>();
                if (tmpNoticeFAreaPanel != null)
                {
                    tmpNoticeFAreaPanel.transform.localPosition = Vector3.zero;
                    tmpNoticeFAreaPanel.UiLogic = UiLogic;
                    return tmpNoticeFAreaPanel;
                }
            }
            return null;
        }

        /// <summary>
        /// Called by an F panel when it finishes; this is where an F text is finally unrecorded
        /// before the next pending text is pulled.
        /// </summary>
        void RemoveFAreaPanel(UiCommonNoticeFAreaPanel panel, string strNotice)
        {
            if (panel != null)
            {
                panel.Release();
                m_ltFArea.Remove(panel);
            }
            ltStrNotice.Remove(strNotice);
            if (m_ltFArea.Count == 0)
            {
                if (m_ltFAreaText == null || m_ltFAreaText.Count == 0)
                {
                    bFirstShowFarea = false;
                }
            }
            AddFAreaNoticePanel();
        }

        /// <summary>
        /// Called from Release to free every live F panel.
        /// </summary>
        void ClearFareaItemPanelList()
        {
            if (m_ltFArea != null && UiLogic != null)
            {
                ToolsForUI.ClearPanelList<UiCommonNoticeFAreaPanel>(ref m_ltFArea, UiLogic);
            }
        }
        #endregion
        /// <summary>
        /// Builds a B-area panel under any given parent instead of the B-area parent.
        /// </summary>
        UiCommonNoticeBAreaPanel CreateBAreaPanel(Transform _parent)
        {
            GameObject newObj = UiLogic.AddPanelWithPathAndLoacalData(UiCommonNoticeLogic.const_StrNoticeBAreaPath, _parent);
            if (newObj != null)
            {
                UiCommonNoticeBAreaPanel tmpNoticeBAreaPanel = newObj.GetComponent<UiCommonNoticeBAreaPanel>();
                if (tmpNoticeBAreaPanel != null)
                {
                    tmpNoticeBAreaPanel.transform.localPosition = Vector3.zero;
                    tmpNoticeBAreaPanel.UiLogic = UiLogic;
                    return tmpNoticeBAreaPanel;
                }
            }
            return null;
        }

        /// <summary>
        /// With boverlapping true a text already in ltStrNotice is rejected; passing false skips
        /// the check and allows duplicates.
        /// </summary>
        void ShowNotice(string strNotice, UiCommonNoticeLogic.E_NoticePosition type, bool boverlapping = true)
        {
            if (boverlapping)
            {
                for (int i = 0; i < ltStrNotice.Count; i++)
                {
                    if (ltStrNotice[i] == strNotice)
                    {
                        return;
                    }
                }
            }

            // Every notice is dropped while this status is set, and nothing is recorded, so it is
            // not replayed later.
            if (UILogicManager.Instance.RpgAniStatus)
            {
                return;
            }

            GameObject newObj = null;
            // The text is recorded only in the cases below that remove it again once it is shown.
            switch (type)
            {
                // S and M each reuse one panel, created on first use when the serialized field is
                // empty; calling Init again replaces the displayed text.
                case UiCommonNoticeLogic.E_NoticePosition.S_AreaSm:
                    if (m_aSAreaPanel == null)
                    {
                        newObj = UiLogic.AddPanelWithPathAndLoacalData(UiCommonNoticeLogic.const_StrNoticeSMAreaPath, m_trsSAreaParent);
                        m_aSAreaPanel = newObj.GetComponent<UiCommonNoticeSMAreaPanel>();
                    }
                    m_aSAreaPanel.UiLogic = UiLogic;
                    m_aSAreaPanel.Init(strNotice);
                    break;
                case UiCommonNoticeLogic.E_NoticePosition.M_AreaSm:
                    if (m_aMAreaPanel == null)
                    {
                        newObj = UiLogic.AddPanelWithPathAndLoacalData(UiCommonNoticeLogic.const_StrNoticeSMAreaPath, m_trsMAreaParent);
                        m_aMAreaPanel = newObj.GetComponent<UiCommonNoticeSMAreaPanel>();
                    }
                    m_aMAreaPanel.UiLogic = UiLogic;
                    m_aMAreaPanel.Init(strNotice);
                    break;
                // The A panel is likewise created once and re-initialised with each text, and its
                // text is never recorded.
                case UiCommonNoticeLogic.E_NoticePosition.AArea:
                    if (m_aAAreaPanel == null)
                    {
                        newObj = UiLogic.AddPanelWithPathAndLoacalData(UiCommonNoticeLogic.const_StrNoticeAAreaPath, m_trsAAreaParent);
                        m_aAAreaPanel = newObj.GetComponent<UiCommonNoticeAAreaPanel>();
                    }
                    m_aAAreaPanel.UiLogic = UiLogic;
                    m_aAAreaPanel.Init(strNotice);
                    break;
                // The E area is skipped without a parent; the panel is never set up here, and the
                // text reaches it only through EventEAreaNoticeChange, handled by
                // OnShowEAreaNotice.
                case UiCommonNoticeLogic.E_NoticePosition.E_Area:
                    if (m_trsEAreaParent == null)
                    {
                        return;
                    }
                    if (m_aEAreaPanel == null)
                    {
                        newObj = UiLogic.AddPanelWithPathAndLoacalData(UiCommonNoticeLogic.const_StrNoticeAAreaPath, m_trsEAreaParent);
                        m_aEAreaPanel = newObj.GetComponent<UiCommonNoticeAAreaPanel>();
                    }
                    m_aEAreaPanel.UiLogic = UiLogic;
                    ltStrNotice.Add(strNotice);
                    m_uiNoticeLogic.ShowEAreaNotice();
                    break;
                // Recorded first so ShowNotice rejects the same text until its F panel is removed.
                case UiCommonNoticeLogic.E_NoticePosition.FArea:
                    ltStrNotice.Add(strNotice);
                    ShowFAreaNoticeItem(strNotice);
                    break;
                // Every other position, the B area included, goes to the B queue.
                default:
                    ltStrNotice.Add(strNotice);
                    NewShowNotice(strNotice);
                    break;
            }
        }

        /// <summary>
        /// With a panel and non-empty text, the text is shown and unrecorded; any other case falls
        /// back to ShowFalseNotice.
        /// </summary>
        void OnShowEAreaNotice(string strNotice)
        {
            if (m_aEAreaPanel != null && !string.IsNullOrEmpty(strNotice))
            {
                m_aEAreaPanel.Setup(strNotice);
                if (ltStrNotice != null)
                {
                    ltStrNotice.Remove(strNotice);
                }
            }
            else
            {
                ShowFalseNotice();
            }
        }

        /// <summary>
        /// Re-shows the E panel's last notice and clears the logic's own ltStrNotice list, a
        /// different list from this class's field; does nothing without a panel.
        /// </summary>
        void ShowFalseNotice()
        {
            if (m_aEAreaPanel != null)
            {
                m_aEAreaPanel.ShowLastNotice();

                if (m_uiNoticeLogic.ltStrNotice != null)
                {
                    if (m_uiNoticeLogic.ltStrNotice.Count > 0)
                    {
                        m_uiNoticeLogic.ltStrNotice.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Shows one achievement popup under the B parent at a time; each failure path calls
        /// EndAchievementFinish straight away.
        /// </summary>
        void ShowAchievement(CAchievementBase model, int index)
        {
            if (m_aAchievementFinshPanel != null)
            {
                m_uiNoticeLogic.RemovePanel(m_aAchievementFinshPanel.gameObject);
                m_aAchievementFinshPanel = null;
            }
            GameObject newObj = UiLogic.AddPanelWithPathAndLoacalData(UiCommonNoticeLogic.const_StrAchievementFinish, m_trsBAreaParent);
            if (newObj == null)
            {
                m_uiNoticeLogic.EndAchievementFinish();
                return;
            }

            m_aAchievementFinshPanel = newObj.GetComponent<UiAchiievementFinshPanel>();
            if (m_aAchievementFinshPanel == null)
            {
                m_uiNoticeLogic.EndAchievementFinish();
                return;
            }

            // Runs three seconds later; clears the field only if it still holds this popup, since
            // a newer ShowAchievement may have replaced it.
            TimeCallBack.DelegateNormalCallBack callback = delegate (object a)
            {
                if (m_uiNoticeLogic != null)
                {
                    if (m_aAchievementFinshPanel != null && m_aAchievementFinshPanel.gameObject == newObj)
                    {
                        m_aAchievementFinshPanel.Release();
                        m_aAchievementFinshPanel = null;
                    }
                    if (newObj != null)
                    {
                        m_uiNoticeLogic.RemovePanel(newObj);
                    }

                    m_uiNoticeLogic.EndAchievementFinish();
                }
            };

            TimeCallBack.BeginForNormalCallBack(objAchievement, 3f, callback);
            m_aAchievementFinshPanel.UiLogic = UiLogic;
            m_aAchievementFinshPanel.Init();
            m_aAchievementFinshPanel.SetUp(model, m_uiNoticeLogic);
            // Rows are 80 units apart from a base of 20, e.g. index 2 gives y = 180.
            m_aAchievementFinshPanel.transform.localPosition = new Vector3(0, (index * 80 + 20), 0);

            // Assignment rather than +=, so the popup has exactly this click handler, which opens
            // the achievement view through the logic.
            m_aAchievementFinshPanel.EventAchievementFinshPanel = OnClickFinshPanel;
        }

        void OnClickFinshPanel(CAchievementBase _model)
        {
            m_uiNoticeLogic.OpenAchievementFinshPanel(_model);

        }

        /// <summary>
        /// Unlike achievements, no reference is kept; each call spawns its own popup that its own
        /// timer removes after three seconds.
        /// </summary>
        void ShowPlayStampFinsh(Stamp model)
        {
            GameObject newObj = UiLogic.AddPanelWithPathAndLoacalData(UiCommonNoticeLogic.const_StrStampFinish, m_trsBAreaParent);
            if (newObj == null)
            {
                m_uiNoticeLogic.EndStampFinsh();
                return;
            }

            UiStampFinshPanel cmpt = newObj.GetComponent<UiStampFinshPanel>();
            if (cmpt == null)
            {
                m_uiNoticeLogic.EndStampFinsh();
                return;
            }

            TimeCallBack.DelegateNormalCallBack callback = delegate (object a)
            {
                m_uiNoticeLogic.RemovePanel(newObj);

                m_uiNoticeLogic.EndStampFinsh();
            };

            // 延迟关闭掉
            TimeCallBack.BeginForNormalCallBack(this, 3f, callback);
            // Set up with the play module so the popup can read the stamp against it.
            cmpt.SetUp(model, m_uiNoticeLogic.GameMaster.MoudlePlay);

        }
    }


    #region 特效
    /// <summary>
    /// Effect designer that only forwards Init and Release to the base class.
    /// </summary>
    public class UiCommonNoticeEffect : NGUIDesignerBase
    {
        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }
    }
    #endregion
}
