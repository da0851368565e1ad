/*
 * Displays the demon tower kill ranking for the whole server or the player's union, plus the
 * player's own row and the activity countdown. While the player is in the demon tower scene and
 * the activity is open, Update sends a CDemonTowerKillList1139 request for the current tab every
 * 1500 ticks, or on the next frame after a tab change. OnDemonTowerKillList drops replies for
 * other tabs, copies the entries into a cached BattleInfo list and passes it to RefreshRankInfo,
 * which fills up to four pooled row items. The countdown reply stores an absolute end tick that
 * SetCountdown turns into the UITimer's remaining time. Init must run before rows are created, and
 * Show registers the callbacks that Hide removes.
 */
namespace RENLABEX.Ui
{
    using message;
    using System;
    using System.Collections.Generic;
    using RENLABEX;
    using RENLABEX.Engine;
    using RENLABEX.Game;
    using RENLABEX.Net;
    using UnityEngine;

    /// <summary>
    /// Left-side sub panel with two tabs, All and Union; the active tab is held in m_eState and is
    /// sent to the server as the list type.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiMainDemonTowerRankListPanel : UiMainWndLeftSubPanel
    {
        /// <summary>
        /// Hidden by SetCountdown once the stored end tick has passed.
        /// </summary>
        public UITimer countdown;
        public UIToggle unionToggle;
        public UIToggle allToggle;
        public UITable rankList;
        /// <summary>
        /// Separate row for the local player, fed from selfInfo rather than from the pooled rows.
        /// </summary>
        public UiMainDemonTowerRankListItem myRankInfo;
        private UiMainWndLeftLogic m_Logic;
        /// <summary>
        /// Pool of row items under rankList, created lazily by GetItem and destroyed by Release;
        /// rows are hidden, not destroyed, when a reply is shorter.
        /// </summary>
        private List<UiMainDemonTowerRankListItem> itemList = new List<UiMainDemonTowerRankListItem>();
        /// <summary>
        /// Tick of the last list request; Update compares it with the current tick to pace polling.
        /// </summary>
        private int m_nLastTick;
        /// <summary>
        /// Starts as None, so the first SwitchState(All) counts as a change and forces an immediate
        /// request.
        /// </summary>
        private E_PanelState m_eState = E_PanelState.None;
        /// <summary>
        /// Set by SwitchState on a tab change so Update requests the new list without waiting for
        /// the polling interval.
        /// </summary>
        private bool m_bQuick;
        /// <summary>
        /// Cached entries for each tab, overwritten in place by each matching reply.
        /// </summary>
        private List<BattleInfo> allPInfoList = new List<BattleInfo>();
        private List<BattleInfo> unionInfoList = new List<BattleInfo>();
        /// <summary>
        /// Set to null when a reply has no myself entry, which clears the own-rank row.
        /// </summary>
        private BattleInfo selfInfo = new BattleInfo();

        public bool IsShowing
        {
            get
            {
                return base.gameObject.activeSelf;
            }
        }

        [BomberUiMethodEditor]
        private void OnClickAll()
        {
            this.SwitchState(E_PanelState.All);
            if (this.allToggle != null)
            {
                this.allToggle.Set(true);
            }
        }

        [BomberUiMethodEditor]
        private void OnClickUnion()
        {
            this.SwitchState(E_PanelState.Union);
            if (this.unionToggle != null)
            {
                this.unionToggle.Set(true);
            }
        }

        /// <summary>
        /// Applies a kill list reply to the matching cache, redraws the rows, then updates or
        /// clears the own-rank row.
        /// </summary>
        private void OnDemonTowerKillList(SDemonTowerKillList1140 _Message)
        {
            // Replies that arrive while the panel is inactive are dropped entirely, including the
            // own-rank part.
            if (!base.gameObject.activeSelf)
            {
                return;
            }
            
            // A reply for the other tab is discarded. A Self reply passes this check, but the
            // switch below has no Self case, so only the own-rank update at the end runs, using
            // whatever selfInfo already holds.
            E_PanelState state = (E_PanelState) _Message.listType;
            if ((state != this.m_eState) && (state != E_PanelState.Self))
            {
                return;
            }
            switch (((E_PanelState) _Message.listType))
            {
                case E_PanelState.All:
                {
                    // Entries past the reply's length are dropped, so RefreshRankInfo only shows
                    // entries from this reply.
                    if (this.allPInfoList.Count > _Message.killInfos.Count)
                    {
                        this.allPInfoList.RemoveRange(_Message.killInfos.Count, this.allPInfoList.Count - _Message.killInfos.Count);
                    }
                    // Existing BattleInfo objects are reused and grown on demand.
                    for (int i = 0; i < _Message.killInfos.Count; i++)
                    {
                        if (this.allPInfoList.Count <= i)
                        {
                            this.allPInfoList.Add(new BattleInfo());
                        }
                        this.allPInfoList[i].RoleId = _Message.killInfos[i].roleId;
                        this.allPInfoList[i].RoleName = _Message.killInfos[i].roleName;
                        this.allPInfoList[i].Num1 = _Message.killInfos[i].num1;
                        this.allPInfoList[i].Rank = _Message.killInfos[i].rank;
                    }
                    // selfInfo is replaced with a new object instead of being overwritten, because
                    // the previous one may have been set to null.
                    if (_Message.myself != null)
                    {
                        this.selfInfo = new BattleInfo();
                        this.selfInfo.RoleId = _Message.myself.roleId;
                        this.selfInfo.RoleName = _Message.myself.roleName;
                        this.selfInfo.Num1 = _Message.myself.num1;
                        this.selfInfo.Rank = _Message.myself.rank;
                    }
                    else
                    {
                        this.selfInfo = null;
                    }
                    this.RefreshRankInfo(this.allPInfoList);
                    break;
                }
                // Same steps as the All case, applied to unionInfoList.
                case E_PanelState.Union:
                {
                    if (this.unionInfoList.Count > _Message.killInfos.Count)
                    {
                        this.unionInfoList.RemoveRange(_Message.killInfos.Count, this.unionInfoList.Count - _Message.killInfos.Count);
                    }
                    for (int i = 0; i < _Message.killInfos.Count; i++)
                    {
                        if (this.unionInfoList.Count <= i)
                        {
                            this.unionInfoList.Add(new BattleInfo());
                        }
                        this.unionInfoList[i].RoleId = _Message.killInfos[i].roleId;
                        this.unionInfoList[i].RoleName = _Message.killInfos[i].roleName;
                        this.unionInfoList[i].Num1 = _Message.killInfos[i].num1;
                        this.unionInfoList[i].Rank = _Message.killInfos[i].rank;
                    }
                    if (_Message.myself != null)
                    {
                        this.selfInfo = new BattleInfo();
                        this.selfInfo.RoleId = _Message.myself.roleId;
                        this.selfInfo.RoleName = _Message.myself.roleName;
                        this.selfInfo.Num1 = _Message.myself.num1;
                        this.selfInfo.Rank = _Message.myself.rank;
                    }
                    else
                    {
                        this.selfInfo = null;
                    }
                    this.RefreshRankInfo(this.unionInfoList);
                    break;
                }
            }
            // Runs after either case, so the own-rank row always matches the selfInfo of the last
            // applied reply.
            if (this.myRankInfo != null)
            {
                if (this.selfInfo != null)
                {
                    this.myRankInfo.SetData(this.selfInfo.RoleId, this.selfInfo.RoleName, this.selfInfo.Rank, this.selfInfo.Num1);
                }
                else
                {
                    this.myRankInfo.Release();
                }
            }
        }

        /// <summary>
        /// Removes the network and dispatcher callbacks so that a hidden panel no longer reacts to
        /// kill list, countdown or dispatcher messages.
        /// </summary>
        public override void Hide()
        {
            base.Hide();
            ATPackage.Instance.UnregistResponseCallBack<SDemonTowerKillList1140>((int)ProtocolId.Server.SDemonTowerKillList1140, new Action<SDemonTowerKillList1140>(this.OnDemonTowerKillList));
            ATPackage.Instance.UnregistResponseCallBack<SDemonTowerCountdown1142>((int)ProtocolId.Server.SDemonTowerCountdown1142, new Action<SDemonTowerCountdown1142>(this.OnSDemonTowerCountdown));
            Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback(0xdd, new MessageDispatcher.DelegateRecevieMsg(this.OnRecv), 0);
            Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback(0xde, new MessageDispatcher.DelegateRecevieMsg(this.OnRecv), 0);
        }

        /// <summary>
        /// Caches the owning logic. GetItem needs it to create rows, so Init has to run before any
        /// reply is shown.
        /// </summary>
        public override void Init()
        {
            base.Init();
            this.m_Logic = (UiMainWndLeftLogic) base.UiLogic;
        }

        /// <summary>
        /// Grows the pool until the requested index exists, then returns that row. For example,
        /// _Index 2 with an empty pool creates three rows from the prefab under rankList, each with
        /// position and scale reset and Init called.
        /// </summary>
        public UiMainDemonTowerRankListItem GetItem(int _Index)
        {
            while (this.itemList.Count < (_Index + 1))
            {
                GameObject gameObject = this.m_Logic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_demonTower_listModle.prefab", this.rankList.transform);
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.transform.localScale = Vector3.one;
                UiMainDemonTowerRankListItem component = gameObject.GetComponent<UiMainDemonTowerRankListItem>();
                component.Init();
                this.itemList.Add(component);
            }
            return this.itemList[_Index];
        }

        /// <summary>
        /// Destroys every pooled row through the owning logic and empties the pool, so the next
        /// GetItem builds new rows.
        /// </summary>
        public override void Release()
        {
            base.Release();
            for (int i = 0; i < this.itemList.Count; i++)
            {
                if (this.m_Logic != null)
                {
                    this.m_Logic.RemovePanel(this.itemList[i].gameObject);
                }
            }
            this.itemList.Clear();
        }

        /// <summary>
        /// Dispatcher message 0xdd only causes the countdown to be recomputed from the stored end
        /// tick.
        /// </summary>
        private void OnRecv(Delegram delegram)
        {
            this.SetCountdown();
        }

        private void OnSDemonTowerCountdown(SDemonTowerCountdown1142 _Msg)
        {
            // lastSec is multiplied by 1000 (0x3e8) and added to the current tick count, so the
            // stored value is an absolute tick. For example, lastSec 30 at tick 5000 stores 35000.
            CGameMaster.Instance.MoudlePlay.LogicActivity.DemonTowerOverTime = (_Msg.lastSec * 0x3e8) + CTools.TickCount();
            this.SetCountdown();
        }

        /// <summary>
        /// Shows at most four rows. With two entries and four pooled rows, rows 0 and 1 are filled
        /// and shown and rows 2 and 3 are hidden. With six entries only the first four are shown.
        /// </summary>
        private void RefreshRankInfo(List<BattleInfo> _List)
        {
            for (int i = 0; i < 4; i++)
            {
                if (i < _List.Count)
                {
                    UiMainDemonTowerRankListItem item = this.GetItem(i);
                    item.Show();
                    item.SetData(_List[i].RoleId, _List[i].RoleName, _List[i].Rank, _List[i].Num1);
                }
                else if (i < this.itemList.Count)
                {
                    // i is already below the pool size here, so GetItem returns an existing row
                    // and never creates one just to hide it.
                    UiMainDemonTowerRankListItem item = this.GetItem(i);
                    item.Hide();
                }
            }
            // Lays the table out again so that hidden rows leave no gaps.
            this.rankList.Reposition();
        }

        /// <summary>
        /// Each Show resets to the All tab and clears the own-rank row until the next reply
        /// arrives. The countdown is only started while the activity is open.
        /// </summary>
        public override void Show()
        {
            base.Show();
            this.SwitchState(E_PanelState.All);
            if (this.myRankInfo != null)
            {
                this.myRankInfo.Release();
            }
            if (CGameMaster.Instance.MoudlePlay.DemontowerLogic.GetActivityState() == Ui.UiDemonTowerLogic.E_DemonTowerState.Opened)
            {
                this.SetCountdown();
            }
            // Each callback is unregistered before it is registered, so showing the panel twice
            // does not add a duplicate handler.
            ATPackage.Instance.UnregistResponseCallBack<SDemonTowerKillList1140>((int)ProtocolId.Server.SDemonTowerKillList1140, new Action<SDemonTowerKillList1140>(this.OnDemonTowerKillList));
            ATPackage.Instance.RegistResponseCallback<SDemonTowerKillList1140>((int)ProtocolId.Server.SDemonTowerKillList1140, new Action<SDemonTowerKillList1140>(this.OnDemonTowerKillList));
            ATPackage.Instance.UnregistResponseCallBack<SDemonTowerCountdown1142>((int)ProtocolId.Server.SDemonTowerCountdown1142, new Action<SDemonTowerCountdown1142>(this.OnSDemonTowerCountdown));
            ATPackage.Instance.RegistResponseCallback<SDemonTowerCountdown1142>((int)ProtocolId.Server.SDemonTowerCountdown1142, new Action<SDemonTowerCountdown1142>(this.OnSDemonTowerCountdown));
            Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback(0xdd, new MessageDispatcher.DelegateRecevieMsg(this.OnRecv), 0);
            Singleton<MessageDispatcher>.Instance.RegisterMsgCallback(0xdd, new MessageDispatcher.DelegateRecevieMsg(this.OnRecv), 0);
        }

        /// <summary>
        /// Remaining time is the stored end tick minus the current tick. With an end tick of 35000
        /// at tick 20000, the timer starts at 15000. At zero or below, the timer is hidden instead.
        /// </summary>
        private void SetCountdown()
        {
            if (this.countdown != null)
            {
                int timeRemain = CGameMaster.Instance.MoudlePlay.LogicActivity.DemonTowerOverTime - CTools.TickCount();
                if (timeRemain <= 0)
                {
                    this.countdown.gameObject.SetActive(false);
                }
                else
                {
                    this.countdown.gameObject.SetActive(true);
                    this.countdown.Begin(timeRemain);
                }
            }
        }

        /// <summary>
        /// Only a real change of tab sets m_bQuick, so clicking the tab that is already active does
        /// not force an extra request.
        /// </summary>
        private void SwitchState(E_PanelState _State)
        {
            if (this.m_eState != _State)
            {
                this.m_bQuick = true;
            }
            this.m_eState = _State;
            if (this.m_eState == E_PanelState.Union)
            {
                if (this.unionToggle != null)
                {
                    this.unionToggle.Set(true);
                }
            }
            else if ((this.m_eState == E_PanelState.All) && (this.allToggle != null))
            {
                this.allToggle.Set(true);
            }
        }

        /// <summary>
        /// Polling stops outside the demon tower scene and whenever the activity is not open, so
        /// cached lists keep their last contents.
        /// </summary>
        private void Update()
        {
            if (!CGameMaster.Instance.MoudlePlay.DemontowerLogic.CheckInDemonTowerScene())
            {
                return;
            }
            if (CGameMaster.Instance.MoudlePlay.DemontowerLogic.GetActivityState() != Ui.UiDemonTowerLogic.E_DemonTowerState.Opened)
            {
                return;
            }
            // 0x5dc is 1500 ticks between requests. m_nLastTick starts at 0, so the first check
            // compares against the full current tick count.
            if ((CTools.TickCount() - this.m_nLastTick > 0x5dc) || this.m_bQuick)
            {
                this.m_bQuick = false;
                this.m_nLastTick = CTools.TickCount();
                CDemonTowerKillList1139 request = new CDemonTowerKillList1139();
                // The enum value is sent as the list type, and replies echo it back, so the
                // numbers of E_PanelState have to stay aligned with the server's list types.
                request.listType = (int) this.m_eState;
                ATPackage.Instance.SendToServer(request, CGameMaster.Instance.MoudlePlay.Master.NetGame, null);
            }
        }

        /// <summary>
        /// All and Union select the tab. None is the value before the first switch, and Self is
        /// only ever read from a reply.
        /// </summary>
        public enum E_PanelState
        {
            None = -1,
            All = 0,
            Union = 1,
            Self = 2
        }

        /// <summary>
        /// Entry of one rank row. Each setter sets change when the new value differs from the
        /// stored one, and nothing in this class sets it back to false.
        /// </summary>
        public class BattleInfo
        {
            private int rank;
            private int roleId;
            private string roleName;
            private int num1;
            public bool change;

            public int Rank
            {
                get
                {
                    return this.rank;
                }
                set
                {
                    if (this.rank != value)
                    {
                        this.change = true;
                    }
                    this.rank = value;
                }
            }

            public int RoleId
            {
                get
                {
                    return this.roleId;
                }
                set
                {
                    if (this.roleId != value)
                    {
                        this.change = true;
                    }
                    this.roleId = value;
                }
            }

            public string RoleName
            {
                get
                {
                    return this.roleName;
                }
                set
                {
                    // String values are compared by content here, so assigning an equal name does
                    // not set change.
                    if (this.roleName != value)
                    {
                        this.change = true;
                    }
                    this.roleName = value;
                }
            }

            public int Num1
            {
                get
                {
                    return this.num1;
                }
                set
                {
                    if (this.num1 != value)
                    {
                        this.change = true;
                    }
                    this.num1 = value;
                }
            }
        }
    }
}
