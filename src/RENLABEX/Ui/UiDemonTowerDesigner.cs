/*
 * Lists the tower floors from AData<DemonTowerData> in a recycling list, marks the floor
 * recommended for the player's level plus peak level, shows the activity state with a countdown,
 * and shows bonus experience progress. Init fills dataList. ShowFinished then subscribes to role
 * level events, dispatcher messages 220 to 222 and network message 1142, sizes the list, picks the
 * selection and draws every display. Release removes those subscriptions and releases the pooled
 * cells. CreateObject is the list's cell setup callback: it reuses or loads a cell, records its
 * UiFloorModel in compList, and initializes it. compList is then used for selection and team flag
 * updates. ShowFinished reads dataList and m_aUiLogic, so Init must run first.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using message;
using RENLABEX.Net;

using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiDemonTowerDesigner : NGUIDesignerBase
    {
        #region SerializeField

        [SerializeField]
        [Header("左侧图片")]
        private UITexture leftPic;

        [SerializeField]
        [Header("左侧下方描述")]
        private UILabel explain;

        [SerializeField]
        [Header("左侧中间公告文字")]
        private UILabel notice;

        [SerializeField]
        [Header("倒计时")]
        private UITimer TimerTxt;

        [SerializeField]
        [Header("立即前往文字")]
        private UILabel notice2;

        [SerializeField]
        [Header("左侧双排文字提示的table")]
        private UITable noticeTable;

        [SerializeField]
        [Header("双倍经验值")]
        private UILabel valueTxt;

        [SerializeField]
        [Header("双倍经验条")]
        private UISlider experienceBar;

        [SerializeField]
        [Header("加号按钮")]
        private UIButton button;

        [SerializeField]
        [Header("双倍经验按钮")]
        private UIButton doubleExpButton;

        /// <summary>
        /// Recycling list whose cells are built by CreateObject. Its GotoIndex positions match
        /// dataList indexes.
        /// </summary>
        [SerializeField]
        [Tooltip("无限列表")]
        private RENLABEXListControl renlabexListControl;

        [SerializeField]
        [Header("无限列表控件的Table")]
        private UITable table;

        [SerializeField]
        [Header("经验条Slider")]
        private UISlider m_ExpSlider;

        [SerializeField]
        [Header("经验显示的文本")]
        private UILabel m_DoubleExpValue;

        [SerializeField]
        [Header("双倍经验和按钮的table")]
        private UITable doubleTable;

        /// <summary>
        /// The same transform is passed to every SetSelect call, both for the cell that is selected
        /// and for cells that are not.
        /// </summary>
        [SerializeField]
        [Header("选中效果")]
        private Transform selectObject;
        [Header("新增")]
        [SerializeField]
        [Tooltip("经验上限的文本")]
        private UILabel m_DoubleExpLimit;

        [SerializeField]
        [Tooltip("帮助按钮")]
        private GameObject m_BtnHelp;

        #endregion SerializeField


        /// <summary>
        /// UiLogic cast in Init. ShowFinished, RefreshPanelTxt and the click handlers use it
        /// directly, so they depend on Init having run with a UiDemonTowerLogic.
        /// </summary>
        private UiDemonTowerLogic m_aUiLogic;
        /// <summary>
        /// Floors in the order the dictionary enumerates them. Index i here is the cell index that
        /// CreateObject receives and that GotoIndex scrolls to.
        /// </summary>
        private List<DemonTowerData> dataList = new List<DemonTowerData>();//保存数据

        /// <summary>
        /// Holds one entry per distinct cell object, not one per floor, because cells are recycled.
        /// Selection and flag updates therefore reach only cells that exist.
        /// </summary>
        private List<UiFloorModel> compList = new List<UiFloorModel>();

        /// <summary>
        /// iId of the selected floor, or -1 before any choice. CreateObject checks it so that a
        /// recycled cell scrolled back into view shows the right selection state.
        /// </summary>
        private int m_nSelectDataID = -1;

        public override void Init()
        {
            base.Init();

            m_aUiLogic = UiLogic as UiDemonTowerLogic;
            // Cleared first so that a repeated Init does not add the floors twice.
            dataList.Clear();
            // The floor order is whatever order AData's Dict.Values gives, and every index-based
            // lookup below uses that same order.
            foreach (DemonTowerData _data in AData<DemonTowerData>.Dict.Values)
            {
                dataList.Add(_data);
            }
            compList.Clear();

            if (null != m_BtnHelp)
            {
                UIEventListener.Get(m_BtnHelp).onClick = OnClickHelp;
            }
        }

        /// <summary>
        /// Opens the shared explanation window with the DemonTower entry. Nothing happens if the
        /// logic is missing.
        /// </summary>
        private void OnClickHelp(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.DemonTower);
            }
        }

        /// <summary>
        /// Finds the first floor in list order that passes CheckRecommendLevel and scrolls it two
        /// rows below the top, clamped at 0. A recommendation at index 5 gives GotoIndex(3), and
        /// one at index 1 gives 0. It does not change m_nSelectDataID, and callers ignore the
        /// returned floor.
        /// </summary>
        private DemonTowerData AutoSelectRecommend()
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                if (CheckRecommendLevel(dataList[i].world_level))
                {
                    int pos = i - 2;
                    if(pos<0)
                    {
                        pos = 0;
                    }
                    renlabexListControl.GotoIndex(pos);
                    return dataList[i];
                }
            }
            return null;
        }
        
        /// <summary>
        /// The level and experience arguments are ignored. Since the recommendation depends on
        /// level, the list is refreshed and scrolled again, but only while the screen is showing.
        /// </summary>
        void OnLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
        {
            if (UiLogic != null && UiLogic.IsShowing)
            {
                renlabexListControl.Refresh();
                AutoSelectRecommend();
            }
        }

        void OnSDemonTowerCountdown(SDemonTowerCountdown1142 _Msg)
        {
            // The end time is stored as a tick value: lastSec is in seconds, so it is multiplied
            // by 1000 and added to the current tick count.
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.LogicActivity.DemonTowerOverTime = _Msg.lastSec * 1000 + CTools.TickCount();
            RefreshPanelTxt();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // Both the plain and peak level events feed the same handler, because
            // CheckRecommendLevel adds the two levels together.
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate += OnLevelUpdate;
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.EventRolePeakExpOrLevelUpdate += OnLevelUpdate;
            MessageDispatcher.Instance.RegisterMsgCallback(220, OnRecv);
            MessageDispatcher.Instance.RegisterMsgCallback(221, OnRecv);
            MessageDispatcher.Instance.RegisterMsgCallback(222, OnRecv);

            // Unregistering before registering stops the handler from being added twice if the
            // screen is shown again.
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SDemonTowerCountdown1142>(1142, OnSDemonTowerCountdown);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SDemonTowerCountdown1142>(1142, OnSDemonTowerCountdown);

            // Unlike AutoSelectRecommend, this loop does not stop at a match. If several floors
            // carry the recommended world_level, the last one becomes the selection.
            for (int i = 0; i < dataList.Count; i++)
            {
                if (CheckRecommendLevel(dataList[i].world_level))
                {
                    m_nSelectDataID = dataList[i].iId;
                }
            }

            // Uses UnityEngine.Object's implicit bool, which is false for a null or destroyed
            // component.
            if ((renlabexListControl))
            {
                renlabexListControl.EventSetupObj += CreateObject;
                // CreateObject indexes dataList with the cell index, so the cell count has to
                // equal dataList.Count.
                renlabexListControl.RefreshCellCount(dataList.Count, true);
            }
            
            // Runs after the cell count is set, so the GotoIndex target is within the list.
            AutoSelectRecommend();
            OnRefreshDoubleExpInfo();
            m_aUiLogic.RefreshUseResult += OnRefreshDoubleExpInfo;
            // Plain assignment replaces any earlier handler, unlike the += on RefreshUseResult.
            m_aUiLogic.RefreshDemonTowerData = RefreshDemonTowerData;
            // If tower data already arrived before the screen opened, the team flags are applied
            // at once instead of waiting for the logic's callback.
            if (m_aUiLogic.demonTowerDataList != null && m_aUiLogic.demonTowerDataList.Count > 0)
            {
                RefreshDemonTowerData();
            }
            RefreshPanelTxt();
            if (explain != null)
            {
                explain.text = CTools.GetTextByStrID(90161240);
            }
        }

        /// <summary>
        /// The message content is not read. Any of messages 220 to 222 only redraws the state
        /// texts.
        /// </summary>
        void OnRecv(Delegram delegram)
        {
            RefreshPanelTxt();
        }

        /// <summary>
        /// Picks one of three displays. Start counts down to DemonTowerOverTime. A start time still
        /// in the future counts down to opening. End shows the closed text and hides both the timer
        /// and the go-now text.
        /// </summary>
        private void RefreshPanelTxt()
        {
            var state = m_aUiLogic.GetDemonTowerState();
            if (state == E_UnionActivityState.Start)
            {
                if (notice != null)
                {
                    notice.text = CTools.GetTextByStrID(90098100);
                }
                if (TimerTxt != null)
                {
                    CTools.SetActive(TimerTxt.gameObject, true);
                    // Remaining ticks to the end time. If that time has passed, d is negative and
                    // the timer starts at 0.
                    int d = CGameMaster.Instance.MoudlePlay.LogicActivity.DemonTowerOverTime - CTools.TickCount();
                    TimerTxt.Begin(d < 0 ? 0 : d);
                }
                if (notice2 != null)
                {
                    CTools.SetActive(notice2.gameObject, true);
                    notice2.text = CTools.GetTextByStrID(90098101);
                }
            }
            else
            {
                // A start time that is still in the future shows the countdown to opening.
                // Otherwise the ended text appears only in the End state, and any other state
                // leaves the widgets as they were.
                if (CTools.TickCount() - m_aUiLogic.DemonTowerOpenCountTown < 0)
                {
                    if (TimerTxt != null)
                    {
                        CTools.SetActive(TimerTxt.gameObject, true);
                        // This branch is reached only when the opening time is still ahead, so the
                        // value passed is positive.
                        TimerTxt.Begin(m_aUiLogic.DemonTowerOpenCountTown - CTools.TickCount());
                    }
                    if (notice2 != null)
                    {
                        CTools.SetActive(notice2.gameObject, false);
                    }
                    if (notice != null)
                    {
                        notice.text = CTools.GetTextByStrID(90098099);
                    }
                }
                else if (state == E_UnionActivityState.End)
                {
                    if (notice != null)
                    {
                        notice.text = CTools.GetTextByStrID(90098102);
                    }

                    if (TimerTxt != null)
                    {
                        CTools.SetActive(TimerTxt.gameObject, false);
                    }

                    if (notice2 != null)
                    {
                        CTools.SetActive(notice2.gameObject, false);
                    }
                }
            }

            if (noticeTable != null)
            {
                // The table is laid out again because the code above may have shown or hidden its
                // children.
                noticeTable.Reposition();
            }
        }

        /// <summary>
        /// Sets each existing cell's team flag from GetFlagLevel. Cells built later get the flag
        /// through the Init call in CreateObject.
        /// </summary>
        void RefreshDemonTowerData()
        {
            if (UiLogic != null && UiLogic.IsShowing)
            {
                for (int i = 0; i < compList.Count; i++)
                {
                    compList[i].SetTeamFlag(m_aUiLogic.GetFlagLevel(compList[i].m_nDemonTowerId) > 0);
                }
            }
        }

        private void RefreshExpLimit()
        {
            if (m_DoubleExpLimit != null)
            {
                // Shows the limit as current/maximum, each part formatted by ShowWPipecesOver.
                m_DoubleExpLimit.text = CTools.ShowWPipecesOver(m_aUiLogic.nNowExpLimit) + "/" + CTools.ShowWPipecesOver(m_aUiLogic.nNowMaxExpLimit);
            }
        }

        /// <summary>
        /// 刷新双倍经验条
        /// </summary>
        private void OnRefreshDoubleExpInfo()
        {
            if (UiLogic == null)
            {
                return;
            }

            RefreshExpLimit();
            if (m_ExpSlider != null)
            {
                // If DoubleExpLimit is 0 this is a float division, so it gives Infinity or NaN
                // rather than throwing.
                m_ExpSlider.value = (float)m_aUiLogic.CurDoubleExp / (float)m_aUiLogic.DoubleExpLimit;
            }

            if (m_DoubleExpValue != null)
            {
                int cur = m_aUiLogic.CurDoubleExp;
                int ct = m_aUiLogic.DoubleExpLimit;

                // Values of 100000 and above are shown in units of 10000 through a text template.
                // For example, 250000 becomes 25 with integer truncation.
                string szCur = cur >= 100000 ? CTools.GetTextByStrID(90097433, cur / 10000) : cur.ToString();
                string szCt = ct >= 100000 ? CTools.GetTextByStrID(90097433, ct / 10000) : ct.ToString();

                m_DoubleExpValue.text = szCur + "/" + szCt;
            }
            if (doubleTable != null)
            {
                doubleTable.Reposition();
            }
        }

        /// <summary>
        /// Removes each subscription that ShowFinished added, so a later show does not receive
        /// events twice.
        /// </summary>
        public override void Release()
        {
            RENLABEX.Net.ATPackage.Instance.UnregistResponseCallBack<message.SDemonTowerCountdown1142>(1142, OnSDemonTowerCountdown);

            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate -= OnLevelUpdate;
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.EventRolePeakExpOrLevelUpdate -= OnLevelUpdate;
            MessageDispatcher.Instance.UnRegisterMsgCallback(220, OnRecv);
            MessageDispatcher.Instance.UnRegisterMsgCallback(221, OnRecv);
            MessageDispatcher.Instance.UnRegisterMsgCallback(222, OnRecv);
            if (UiLogic != null)
            {
                m_aUiLogic.RefreshUseResult -= OnRefreshDoubleExpInfo;
            }
            if(renlabexListControl != null)
            {
                // Each pooled cell is released and then returned to UiLogic.RemovePanel.
                renlabexListControl.Release(
                    (_Panel) =>
                    {
                        var item = _Panel.GetComponent<UiFloorModel>();
                        if(item != null)
                        {
                            item.Release();
                        }

                        // Every pooled cell, after its own Release, goes back to
                        // UiLogic.RemovePanel.
                        UiLogic.RemovePanel(_Panel);
                    }
                    );
            }
            base.Release();
        }

        /// <summary>
        /// 倍经验增加按钮
        /// </summary>
        [BomberUiMethodEditor]
        public void OnClickPlusSign()
        {
            // Opens the same window as OnClickDoubleButton.
            m_aUiLogic.OpenDoubleExpWindow();
        }

        /// <summary>
        /// 关闭当前窗口
        /// </summary>
        [BomberUiMethodEditor]
        private void OnClickClose()
        {
            if (UiLogic != null)
            {
                UiLogic.Close();
            }
        }
        /// <summary>
        /// 双倍经验条的按钮
        /// </summary>
        [BomberUiMethodEditor]
        public void OnClickDoubleButton()
        {
            m_aUiLogic.OpenDoubleExpWindow();
        }

        /// <summary>
        /// selfLevel is the plain level plus the peak level, where a peak level of -1 counts as 0.
        /// A world_level above 1000000 is read as an offset from the plain level, so 1000005 with
        /// level 80 gives 85. Floors more than offsetLevel above selfLevel are skipped. Among the
        /// rest, the smallest absolute gap wins, and a tie keeps the earlier floor. Example:
        /// selfLevel 100, offset 5, floors 90, 98, 104, 110. Floor 110 is skipped, 98 has a gap of
        /// 2, so it wins. The raw world_level is compared, so every floor sharing that value
        /// returns true.
        /// </summary>
        bool CheckRecommendLevel(int _Level)
        {
            int level = m_aUiLogic.GetSelfLevel();
            int levelsum = m_aUiLogic.GetSelfSummitLevel();
            int selfLevel = level + (levelsum == -1 ? 0 : levelsum);
            int diff = Int32.MaxValue;
            int recommendVar = 0;

            var offsetLevel = GameConfigData.Get().nDemonTowerOffsetLevel; 
            for (int i = 0; i < dataList.Count; i++)
            {
                int var = dataList[i].world_level;
                if (dataList[i].world_level > 1000000)
                {
                    var = dataList[i].world_level - 1000000 + level;
                }

                int varDiff = var - selfLevel;
                if(varDiff > offsetLevel)
                {
                    continue;
                }
                varDiff = Math.Abs(varDiff);
                if (varDiff < diff)
                {
                    recommendVar = dataList[i].world_level;
                    diff = varDiff;
                }
            }
            // If every floor is skipped, recommendVar stays 0, so only a floor with world_level 0
            // would match.
            return _Level == recommendVar;
        }

        public GameObject CreateObject(int index)
        {
            GameObject flag = null;
            if ((renlabexListControl))
            {
                // A cell from the pool is reused when one is queued. Otherwise a new prefab is
                // loaded.
                if (renlabexListControl.CellQueue.Count > 0)
                    flag = renlabexListControl.CellQueue.Dequeue();
                // No queued cell was available, so a new floor prefab is loaded under the list's
                // transform.
                if (flag == null)
                    flag = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_DemonTowerWindow/DemonTowerWindow_FloorModel.prefab", renlabexListControl.transform);
            }
            if (flag != null)
            {
                UiFloorModel comp = flag.GetComponent<UiFloorModel>();
                // Pooled cells come back with each scroll, so the list is only added to when a
                // cell is new. A cell that is reused keeps its place in the list.
                if (!compList.Contains(comp))
                {
                    compList.Add(comp);
                }
                // The reused cell is released before Init so that no state from the floor it
                // showed before carries over.
                comp.Release();
                // Each call rescans every floor, so the recommendation always reflects the current
                // level.
                var isRecommend = CheckRecommendLevel(dataList[index].world_level);
                // Passes the floor id, the logic, whether GetFlagLevel is above 0 (the team flag),
                // and whether the floor is recommended.
                comp.Init(dataList[index].iId, m_aUiLogic, m_aUiLogic.GetFlagLevel(dataList[index].iId) > 0, isRecommend);
                // The handlers are assigned with = on every setup, so a recycled cell never ends
                // up with two of them.
                comp.OnSelectEvt = OnSelectEvt;
                comp.OnCliekEnterEvt = OnClickEnter;
                if (m_nSelectDataID == comp.m_nDemonTowerId)
                {
                    comp.SetSelect(true,selectObject);
                }
                else
                {
                    comp.SetSelect(false, selectObject);
                }
            }

            return flag;
        }

        /// <summary>
        /// Records the chosen id, then sets every tracked cell to unselected except the one that
        /// raised the event.
        /// </summary>
        private void OnSelectEvt(UiFloorModel _Obj)
        {
            if (_Obj != null)
            {
                m_nSelectDataID = _Obj.m_nDemonTowerId;
                for (int i = 0; i < compList.Count; i++)
                {
                    if (compList[i] != _Obj)
                    {
                        compList[i].SetSelect(false,selectObject);
                    }
                    else
                    {
                        compList[i].SetSelect(true, selectObject);
                    }
                }                
            }
        }

        private void OnClickEnter(int _DemonTowerId)
        {
            // Forwards the floor id from the cell's enter button to the logic.
            m_aUiLogic.EnterScene(_DemonTowerId);
        }

        /// <summary>
        /// Starts at 0, so the first poll happens once Time.time passes one second.
        /// </summary>
        float m_fLastTime;

        void Update()
        {
            // The bonus-experience display is polled about once a second, in addition to the
            // RefreshUseResult event.
            if (Time.time - m_fLastTime > 1.0f)
            {
                m_fLastTime = Time.time;
                OnRefreshDoubleExpInfo();
            }
        }
    }
}
