/*
 * Runs the dungeon-progress entry of a side task list, which has a details tab and a ranking tab.
 * SetData builds one reward row per union reward entry from the dungeon logic and subscribes to
 * ranking updates. It then opens the details tab, refreshes once and starts a repeating one-second
 * timer. Each tick reads the shared dungeon logic and updates the progress label, percentage, bar,
 * countdown, per-event-point effects and reward rows. The ranking tab rebuilds up to five rank
 * rows plus a self row, but only while its root is visible. Release stops the timer, removes
 * effects and instantiated rows, and unsubscribes.
 */
using System;
using RENLABEX.Game;
using RENLABEX.Ui;
using System.Collections.Generic;
using static TimeCallBack;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Reports itself to the side task list as SmallTaskType.Dungeon.
    /// </summary>
    public class UiDungeonProgressItemPanel : UiSmallTaskPanelParent
    {
        [SerializeField, Header("神墓按钮")]            private UIToggle DetailsButton;
        [SerializeField, Header("排行按钮")]            private UIToggle RankingButton;

        [SerializeField, Header("神墓隐藏挂点")]        private GameObject DetailsRoot;
        [SerializeField, Header("排行隐藏挂点")]        private GameObject RankingRoot;
        [SerializeField, Header("当前地宫进度条")]      private UIProgressBar theProgressBar;
        [SerializeField, Header("事件特效")]            private GameObject[] m_arrProgressEffect;
        [SerializeField, Header("倒计时")]              private UILabel TiemDown;
        [SerializeField, Header("当前进度")]            private UILabel theCurProgress;
        [SerializeField, Header("进度百分比")]          private UILabel theProgressPercentage;

        [SerializeField, Header("奖励挂点")]            private UITable RewardHangingPoint;
        [SerializeField, Header("排行挂点")]            private UITable RankingTable;
        [SerializeField, Header("我自己的排行挂点")]    private UiUnionDungeonRankPanel RankingMySelf;
        [SerializeField, Header("点击碰撞")] private GameObject m_objCollider;
        [SerializeField, Header("背景图")] private UIWidget m_aBGWidget;

        /// <summary>
        /// Reward rows instantiated through UiLogic. They are removed with UiLogic.RemovePanel
        /// before each rebuild and in Release.
        /// </summary>
        private List<UiUnionDungeonRewardPanel> m_arrDungeonRewardPanel     = new List<UiUnionDungeonRewardPanel>();
        /// <summary>
        /// Rank rows, rebuilt from scratch on every visible ranking refresh.
        /// </summary>
        private List<UiUnionDungeonRankPanel> m_arrDungeonRankPanel         = new List<UiUnionDungeonRankPanel>();

        /// <summary>
        /// One flag per m_arrProgressEffect slot, passed by ref to LoadUiEffect and RemoveUiEffect
        /// to track whether that slot's effect is loaded.
        /// </summary>
        private bool[] arrProgressEffectKey                                 = null;
        private UiSmallTaskPanel.TaskDungeon m_aTaskDungeon = null;

        /// <summary>
        /// Handle of the repeating one-second refresh. It is stopped before a new one starts, when
        /// dungeon data is missing, and in Release.
        /// </summary>
        private CNormalCallBackInfo m_aCNormalCallBackInfo = null;


        #region 玩法数据初始化
        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="_curProgress">当前进度</param>
        /// <param name="NextProgress">下减多少</param>
        public void SetData(float _curProgress, float NextProgress, UiSmallTaskPanel.TaskDungeon aTaskDungeon)
        {
            if (arrProgressEffectKey == null)
            {
                // Allocated only on the first call, sized to the effect array. Later calls keep
                // the flags, so effects loaded earlier stay tracked for removal.
                arrProgressEffectKey = new bool[m_arrProgressEffect.Length];
                for (int i = 0; i < arrProgressEffectKey.Length; i++)
                {
                    arrProgressEffectKey[i] = false;
                }
            }

            //保存一份指针数据
            m_aTaskDungeon = aTaskDungeon;

            if (DetailsButton != null)
            {
                // Setting onClick replaces any earlier handler, so repeated SetData calls do not
                // stack clicks.
                UIEventListener.Get(DetailsButton.gameObject).onClick = DetailsButtonDown;
                DetailsButton.Set(true);
            }

            if (RankingButton != null)
            {
                UIEventListener.Get(RankingButton.gameObject).onClick = RankingButtonDown;
            }

            if (UiLogic == null)
            {
                return;
            }


            #region 神墓挂点的奖励
            // Rows from an earlier SetData are removed first, so calling again does not duplicate
            // reward rows.
            if (m_arrDungeonRewardPanel != null)
            {
                for (int i = 0; i < m_arrDungeonRewardPanel.Count; i++)
                {
                    if (m_arrDungeonRewardPanel[i] != null)
                    {
                        UiLogic.RemovePanel(m_arrDungeonRewardPanel[i].gameObject);
                    }
                }
                m_arrDungeonRewardPanel.Clear();
            }
            else
            {
                m_arrDungeonRewardPanel = new List<UiUnionDungeonRewardPanel>();
            }

            if (RewardHangingPoint != null)
            {
                // The table is disabled and each row is placed by hand 25 units below the last.
                // Row 0 sits at y -14.7 and row 2 at y -64.7.
                RewardHangingPoint.enabled = false;
                List<UnionRewardInfo> _arrUnionRewardInfo = CGameMaster.Instance.MoudlePlay.LogicDungeon.GetUnionRewardInfo();
                for (int i = 0; i < _arrUnionRewardInfo.Count; i++)
                {
                    GameObject _OBJ = UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_DigongAwardModel.prefab", RewardHangingPoint.transform);
                    if (_OBJ != null)
                    {
                        _OBJ.transform.localPosition = new Vector3(37, -14.7f - (25 * i));
                        _OBJ.transform.localScale = Vector3.one;
                        UiUnionDungeonRewardPanel _Script = _OBJ.GetComponent<UiUnionDungeonRewardPanel>();
                        if (_Script != null)
                        {
                            _Script.UiLogic = UiLogic;
                            _Script.Init();
                            _Script.SetData(_arrUnionRewardInfo[i]);
                            m_arrDungeonRewardPanel.Add(_Script);
                        }
                    }
                }
            }
            #endregion

            CLogicDungeon _CLogicDungeon = CGameMaster.Instance.MoudlePlay.LogicDungeon;
            // Subscribes to ranking updates. Release removes this handler. Any earlier subscription
            // is removed first, so repeated SetData calls add the handler only once.
            _CLogicDungeon.EventUnionDungeonFoundInfoUpdate -= UpDataDungeonRank;
            _CLogicDungeon.EventUnionDungeonFoundInfoUpdate += UpDataDungeonRank;
            // Opens the details tab and fills all values at once, instead of leaving them empty
            // until the first timer tick a second later.
            DetailsButtonDown(null);
            UpdateTaskData(null);
            //设置定时刷新
            if (m_aCNormalCallBackInfo != null)
            {
                // Stopping the old handle keeps exactly one repeating refresh running.
                m_aCNormalCallBackInfo.Stop();
                m_aCNormalCallBackInfo = null;
            }
            m_aCNormalCallBackInfo = TimeCallBack.BeginForNormalCallBack(this, 1f, new TimeCallBack.DelegateNormalCallBack(UpdateTaskData), TimeCallBack.E_Style.E_Style_Repeat);
        }

        /// <summary>
        /// 更新排行榜信息
        /// </summary>
        public void UpDataDungeonRank()
        {
            if (UiLogic == null)
            {
                return;
            }

            if (RankingRoot != null && !RankingRoot.activeSelf)
            {
                return;
            }
                

            #region 排行榜挂点
            if (RankingTable != null)
            {
                if (m_arrDungeonRankPanel != null)
                {
                    for (int i = 0; i < m_arrDungeonRankPanel.Count; i++)
                    {
                        UiLogic.RemovePanel(m_arrDungeonRankPanel[i].gameObject);
                    }
                    m_arrDungeonRankPanel.Clear();
                }
                else
                {
                    m_arrDungeonRankPanel = new List<UiUnionDungeonRankPanel>();
                }

                List<RENLABEX.Game.UnionDungeonFoundInfo> _arrUnionDungeonRankInfo = CGameMaster.Instance.MoudlePlay.LogicDungeon.m_arrUnionDungeonFoundInfo;
                bool HaveSelf = false;
                if (_arrUnionDungeonRankInfo != null)
                {
                    int _LoopCount = 0;
                    // Shows at most five rows: eight entries give five rows, and three entries
                    // give three.
                    if (_arrUnionDungeonRankInfo.Count >= 5)
                    {
                        _LoopCount = 5;
                    }
                    else
                    {
                        _LoopCount = _arrUnionDungeonRankInfo.Count;
                    }

                    for (int i = 0; i < _LoopCount; i++)
                    {
                        GameObject _OBJ = UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_mainLeftListwindow/mainLeftListwindow_Digong_RankModel.prefab", RankingTable.transform);
                        if (_OBJ != null)
                        {
                            _OBJ.transform.localPosition = Vector3.zero;
                            _OBJ.transform.localScale = Vector3.one;
                            UiUnionDungeonRankPanel _Script = _OBJ.GetComponent<UiUnionDungeonRankPanel>();
                            if (_Script != null)
                            {
                                _Script.UiLogic = UiLogic;
                                _Script.Init();
                                _Script.SetData(_arrUnionDungeonRankInfo[i]);
                                m_arrDungeonRankPanel.Add(_Script);
                            }
                        }
                        // If the local role appears in the first five entries, the self row shows
                        // that entry.
                        if (_arrUnionDungeonRankInfo[i].m_roleId == CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId && RankingMySelf != null)
                        {
                            HaveSelf = true;
                            RankingMySelf.SetData(_arrUnionDungeonRankInfo[i]);
                        }
                    }
                    // With more than five entries, the self row is filled with the sixth entry
                    // (index 5), replacing any match from the loop.
                    if (_arrUnionDungeonRankInfo.Count > 5 && RankingMySelf != null)
                    {
                        HaveSelf = true;
                        RankingMySelf.SetData(_arrUnionDungeonRankInfo[5]);
                    }
                    // When the self row was not set above, it is given null.
                    if (!HaveSelf)
                    {
                        RankingMySelf.SetData(null);
                    }
                }
                RankingTable.Reposition();
            }
            #endregion

        }
        #endregion
        #region 界面初始化
        /// <summary>
        /// Does nothing; setup happens in SetData.
        /// </summary>
        public override void ShowFinished()
        {

        }
        #endregion
        #region 界面点击事件
        /// <summary>
        /// Switches to the ranking tab and then rebuilds, because UpDataDungeonRank returns early
        /// while the root is still hidden.
        /// </summary>
        private void RankingButtonDown(GameObject go)
        {
            RankingButton.Set(true);
            if (DetailsRoot != null)
            {
                DetailsRoot.SetActive(false);
            }
            if (RankingRoot != null)
            {
                RankingRoot.SetActive(true);
            }
            UpDataDungeonRank();
        }
        /// <summary>
        /// Only switches visibility. The details values stay current through the one-second timer.
        /// </summary>
        private void DetailsButtonDown(GameObject go)
        {
            DetailsButton.Set(true);
            if (DetailsRoot != null)
            {
                DetailsRoot.SetActive(true);
            }
            if (RankingRoot != null)
            {
                RankingRoot.SetActive(false);
            }
        }
        #endregion
        #region 刷新
        /// <summary>
        /// Timer callback, also called once directly from SetData. If the play module, dungeon
        /// logic or dungeon info is missing, it stops its own timer, so refreshes resume only after
        /// another SetData.
        /// </summary>
        private void UpdateTaskData(object iTarget)
        {
            if (CGameMaster.Instance.MoudlePlay == null
                || CGameMaster.Instance.MoudlePlay.LogicDungeon == null
                || CGameMaster.Instance.MoudlePlay.LogicDungeon.DungeonInfo == null)
            {
                if (m_aCNormalCallBackInfo != null)
                {
                    m_aCNormalCallBackInfo.Stop();
                    m_aCNormalCallBackInfo = null;
                }
                return;
            }

            // Passes the background widget to the base-class field on every tick.
            m_uiBgSize = m_aBGWidget;

            if (CGameMaster.Instance.MoudlePlay.LogicDungeon.DungeonInfo == null)
            {
                return;
            }
            float progress = CGameMaster.Instance.MoudlePlay.LogicDungeon.GetDungeonSchedule();
            SetUIlabel(theCurProgress, CGameMaster.Instance.MoudlePlay.LogicDungeon.Progress.ToString());
            if (theProgressPercentage != null)
            {
                // The float cast avoids integer division. Progress 45 with score_totle 120 gives
                // "37.5%".
                theProgressPercentage.text = ((float)CGameMaster.Instance.MoudlePlay.LogicDungeon.Progress / CGameMaster.Instance.MoudlePlay.LogicDungeon.DungeonInfo.aDungeonData.score_totle * 100).ToString("0.0") + "%";
            }
            if (theProgressBar != null)
            {
                // The bar is filled with the complement of the schedule, so a schedule of 0.25
                // shows 0.75.
                theProgressBar.value = 1 - progress;
            }

            if (TiemDown != null)
            {
                // The close time is truncated to an int and multiplied by 1000 for the formatter.
                // For example, 90 becomes 90000.
                int totalTime = (int)CGameMaster.Instance.MoudlePlay.LogicDungeon.m_CloseDungeonTime;

                TiemDown.text = CTools.Get00_00TimeFormat(totalTime * 1000);
            }

            // Slot i matches dungeon event point i + 1. Slot 0 gets the effect when any event has
            // EnevtPoint 1, and otherwise the effect is removed.
            for (int i = 0; i < m_arrProgressEffect.Length; i++)
            {
                if (m_arrProgressEffect[i] != null)
                {
                    // The slot object is always activated; only the effect on it is loaded or
                    // removed.
                    m_arrProgressEffect[i].SetActive(true);
                    if (CGameMaster.Instance.MoudlePlay.LogicDungeon != null && CGameMaster.Instance.MoudlePlay.LogicDungeon.DungeonInfo != null)
                    {
                        bool effectStatus = false;
                        if (CGameMaster.Instance.MoudlePlay.LogicDungeon.DungeonInfo.m_arrDungeonEvent != null)
                        {
                            for (int j = 0; j < CGameMaster.Instance.MoudlePlay.LogicDungeon.DungeonInfo.m_arrDungeonEvent.Count; j++)
                            {
                                if (CGameMaster.Instance.MoudlePlay.LogicDungeon.DungeonInfo.m_arrDungeonEvent[j].EnevtPoint == i + 1)
                                {
                                    effectStatus = true;
                                }
                            }
                        }

                        if (effectStatus)
                        {
                            LoadUiEffect(91101052, m_arrProgressEffect[i].transform, ref arrProgressEffectKey[i]);
                        }
                        else
                        {
                            RemoveUiEffect(91101052, m_arrProgressEffect[i].transform, ref arrProgressEffectKey[i]);
                        }
                    }
                }
            }

            #region 挂点信息刷新
            // Rows are updated in place. Rewards beyond the number of rows built in SetData get no
            // row until SetData runs again.
            if (RewardHangingPoint != null)
            {
                List<UnionRewardInfo> _arrUnionRewardInfo = CGameMaster.Instance.MoudlePlay.LogicDungeon.GetUnionRewardInfo();
                for (int i = 0; i < _arrUnionRewardInfo.Count; i++)
                {
                    if (m_arrDungeonRewardPanel.Count > i)
                    {
                        m_arrDungeonRewardPanel[i].Init();
                        m_arrDungeonRewardPanel[i].SetData(_arrUnionRewardInfo[i]);
                    }
                }
            }
            #endregion

            //添加玩法界面点击事件
            if (m_objCollider != null)
            {
                // Reassigned every tick, but assignment replaces the handler, so the click stays
                // single.
                UIEventListener.Get(m_objCollider).onClick = ProgressClick;
            }
        }
        #endregion
        #region 释放
        /// <summary>
        /// The timer is stopped first so no refresh runs during teardown. Effects, reward rows, the
        /// event subscription and rank rows are then removed.
        /// </summary>
        public override void Release()
        {
            if (m_aCNormalCallBackInfo != null)
            {
                m_aCNormalCallBackInfo.Stop();
                m_aCNormalCallBackInfo = null;
            }

            for (int i = 0; i < m_arrProgressEffect.Length; i++)
            {
                if (m_arrProgressEffect[i] != null)
                {
                    RemoveUiEffect(91101052, m_arrProgressEffect[i].transform, ref arrProgressEffectKey[i]);
                }
            }

            if (m_arrDungeonRewardPanel != null)
            {
                for (int i = 0; i < m_arrDungeonRewardPanel.Count; i++)
                {
                    UiLogic.RemovePanel(m_arrDungeonRewardPanel[i].gameObject);
                }
                m_arrDungeonRewardPanel.Clear();
            }
            else
            {
                m_arrDungeonRewardPanel = new List<UiUnionDungeonRewardPanel>();
            }
            CLogicDungeon _CLogicDungeon = CGameMaster.Instance.MoudlePlay.LogicDungeon;
            // Matches the subscription made in SetData.
            _CLogicDungeon.EventUnionDungeonFoundInfoUpdate -= UpDataDungeonRank;
            if (m_arrDungeonRankPanel != null)
            {
                for (int i = 0; i < m_arrDungeonRankPanel.Count; i++)
                {
                    UiLogic.RemovePanel(m_arrDungeonRankPanel[i].gameObject);
                }
                m_arrDungeonRankPanel.Clear();
            }
            base.Release();
        }
        #endregion
        #region 小玩法
        /// <summary>
        /// Clicking the progress area opens the dungeon UI.
        /// </summary>
        private void ProgressClick(GameObject go)
        {
            CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.UGUIDungeon);
        }
        #endregion
        #region 进度释放
        public void ReleaseItem()
        {
            
        }
        #endregion
        #region tool
        /// <summary>
        /// 数值转换
        /// </summary>
        /// <param name="_numbers">当前进度</param>
        private int ConvertTheProgress(float _numbers)
        {
            if (_numbers < 0)
            {
                _numbers = 0;
            }
            return (int)(_numbers * 100);
        }
        /// <summary>
        /// A null label or null message leaves the current text unchanged.
        /// </summary>
        private void SetUIlabel(UILabel m_label, string _msg)
        {
            if (m_label != null)
            {
                if (_msg != null)
                    m_label.text = _msg;
            }
        }
        #endregion
        public override SmallTaskType GetSmallTaskType()
        {
            return SmallTaskType.Dungeon;
        }
    }
}
