/*
 * Drives the in-fight panel of the union invade boss contest: boss name and HP, remaining time,
 * the inspire skill cost and bonus, and a ranking table built from guard entries. Init casts the
 * window logic and calls InitTheEvent(true), which hooks the inspire button, the invade logic's
 * HP, skill and rank events, and the main window's little-map event. Release undoes these hooks
 * with InitTheEvent(false). ShowFinished draws everything once and starts a half-second repeating
 * timer that counts down in milliseconds to the battle's end point. Rank rows are pooled in
 * m_ltWorldBossRank and cleared on release.
 */
using System;
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;
using System.Collections.Generic;
using static RENLABEX.Ui.CommonDesigner;

namespace RENLABEX.Ui
{
    public class UiUnionInvadeBossContendFightDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Boss名字
        /// </summary>
        [SerializeField]
        [TooltipAttribute("Boss名字")]
        private UILabel m_uiBossName;

        /// <summary>
        /// Boss的血条进度
        /// </summary>
        [SerializeField]
        [TooltipAttribute("Boss的血条进度")]
        private UISprite m_uiBossHp;
        
        /// <summary>
        /// Boss的血条进度
        /// </summary>
        [SerializeField]
        [TooltipAttribute("Boss的血条进度文本")]
        private UILabel m_uiBossHpPercentage;
        
        /// <summary>
        /// 剩余时间
        /// </summary>
        [SerializeField]
        [TooltipAttribute("剩余时间")]
        private UILabel m_uiBossSurplusTime;
        
        /// <summary>
        /// 剩余时间的标题
        /// </summary>
        [SerializeField]
        [TooltipAttribute("剩余时间标题")]
        private GameObject m_uiBossSurplusTimeLabel;

        /// <summary>
        /// 鼓舞的按钮
        /// </summary>
        [SerializeField]
        [TooltipAttribute("鼓舞按钮")]
        private GameObject m_uiBtnBossInspire;

        /// <summary>
        /// 鼓舞花费物品Icon
        /// </summary>
        [SerializeField]
        [TooltipAttribute("鼓舞花费物品Icon")]
        private UISprite m_uiInspireNeedItemIcon;

        /// <summary>
        /// 鼓舞花费物品数量
        /// </summary>
        [SerializeField]
        [TooltipAttribute("鼓舞花费物品数量")]
        private UILabel m_uiInspireNeedItemNum;

        /// <summary>
        /// 鼓舞属性加成提示
        /// </summary>
        [SerializeField]
        [TooltipAttribute("鼓舞属性加成提示")]
        private UILabel m_uiInspireUpDetails;

        /// <summary>
        /// 鼓舞达到最大上限显示的开关
        /// </summary>
        [SerializeField]
        [TooltipAttribute("鼓舞达到最大上限显示的开关")]
        private GameObject m_uiInsprieUpMaxSwitch;

        /// <summary>
        /// 鼓舞未达到最大上限显示的开关
        /// </summary>
        [SerializeField]
        [TooltipAttribute("鼓舞未达到最大上限显示的开关")]
        private GameObject m_uiUnInsprieUpMaxSwitch;
        
        /// <summary>
        /// 排行挂点
        /// </summary>
        [SerializeField]
        [TooltipAttribute("Boss排名挂点")]
        private UITable m_uiUnionRankTable;
        
        /// <summary>
        /// Null when UiLogic is not a UiUnionInvadeBossContendFightLogic; Init, ShowFinished and
        /// Release then skip event wiring and drawing.
        /// </summary>
        private UiUnionInvadeBossContendFightLogic m_iUiLogic;
        //排行
        private List<UiUnionInvadeRankListItem> m_ltWorldBossRank;

        /// <summary>
        /// The battle's end point, in the same millisecond units as CTools.TickCount, or 0 without
        /// logic. UpdateTime reads it as this.nTime because its local variable has the same name.
        /// </summary>
        private int nTime
        {
            get
            {
                if (m_iUiLogic != null)
                    return m_iUiLogic.BossContendBattleInfo.nInvadeEndPoint;
                return 0;
            }
        }

        public override void Init()
        {
            m_iUiLogic = (UiLogic as UiUnionInvadeBossContendFightLogic);
            if (m_iUiLogic != null)
            {
                InitTheEvent(true);
            }

            base.Init();
        }

        /// <summary>
        /// One switch handles both wiring and unwiring, so the four event hooks stay paired.
        /// </summary>
        private void InitTheEvent(bool isListening)
        {
            if (isListening)
            {
                ToolsForUI.AddClickEvent(m_uiBtnBossInspire, OnClickInspire);
                m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeBossBloodRefresh += SetTheBossHp;
                m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeSkillRefresh += SetTheSkillValue;
                m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeRankRefresh += RefreshUnionRank;
                m_iUiLogic.MoudlePlay.UIMainWnd.EventLittleMapTypeChange += RefreshHideTipsbutton;
            }
            else
            {
                m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeBossBloodRefresh -= SetTheBossHp;
                m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeSkillRefresh -= SetTheSkillValue;
                m_iUiLogic.MoudlePlay.LogicUnion.UnionInvade.EventUnionInvadeRankRefresh -= RefreshUnionRank;
                m_iUiLogic.MoudlePlay.UIMainWnd.EventLittleMapTypeChange -= RefreshHideTipsbutton;
            }
        }

        /// <summary>
        /// key true hides the rank table. When the table becomes visible again it is repositioned.
        /// InitUi passes whether the detail map is showing, so an open detail map hides the
        /// ranking.
        /// </summary>
        private void RefreshHideTipsbutton(bool key)
        {
            if (m_uiUnionRankTable != null)
            {
                SetObjectVisable(m_uiUnionRankTable, !key);
                if (!key)
                {
                    m_uiUnionRankTable.Reposition();
                }
            }
        }
        #region UI的更新
        /// <summary>
        /// 鼓舞按钮  
        /// </summary>
        /// <param name="go"></param>
        private void OnClickInspire(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.SendUpBossContendInspire();
            }
        }

        /// <summary>
        /// 本身的进度
        /// </summary>
        private void SetTheBossHp()
        {
            // Reads aBossInfo without a check, and ShowFinished calls it only once aBossInfo is
            // set. The percent is rounded up: 0.423 shows 43%, and anything above 0.99 shows 100%.
            float hpPercent = m_iUiLogic.BossContendBattleInfo.aBossInfo.BloodPercent;
             
            if (m_uiBossHp != null)
            {
                m_uiBossHp.fillAmount = hpPercent;
            }

            if (m_uiBossHpPercentage != null)
            {
                m_uiBossHpPercentage.text = Mathf.Ceil(hpPercent * 100).ToString("0.##") + "%";
            }
        }

        public override void ShowFinished()
        {
            if (m_iUiLogic != null)
            {
                InitUi();
                // Boss HP is drawn only once boss info exists; later updates come through the
                // blood refresh event.
                if (m_iUiLogic.BossContendBattleInfo.aBossInfo != null)
                {
                    SetTheBossHp();
                }
                RefreshUnionRank();
                SetTheSkillValue();
            }
            base.ShowFinished();
        }

        /// <summary>
        /// 技能的表现
        /// </summary>
        private void SetTheSkillValue()
        {
            if (m_iUiLogic == null)
            {
                return;
            }

            // Nothing changes while skill info is missing. When every use is spent, the max switch
            // shows and the cost fields keep their old values. Otherwise the cost icon comes from
            // the configured item id and the count from the current price.
            if (m_iUiLogic.BossContendBattleInfo.aInvadeSkillInfo != null)
            {
                bool isAllUsed = m_iUiLogic.BossContendBattleInfo.aInvadeSkillInfo.bIsAllUsed;
                SetObjectVisable(m_uiInsprieUpMaxSwitch, isAllUsed);
                SetObjectVisable(m_uiUnInsprieUpMaxSwitch, !isAllUsed);

                if (!isAllUsed)
                {
                    int _inspiresItemID =  UnionInvadeConfigData.Get().boss_skill_cost_type;
                    ItemBaseData _inspireInfo = null;
                    // An item id missing from the item table leaves the icon unchanged, but the
                    // count is still filled.
                    if (ItemBaseData.Dict.TryGetValue(_inspiresItemID, out _inspireInfo))
                    {
                        SetIcon(m_uiInspireNeedItemIcon, _inspireInfo.icon.SourcePath, null);
                    }
                    
                    if (m_uiInspireNeedItemNum != null)
                    {
                        m_uiInspireNeedItemNum.text = m_iUiLogic.BossContendBattleInfo.aInvadeSkillInfo.cCurrPrice.ToString();
                    }
                }
                
                if (m_uiInspireUpDetails != null)
                {
                    // The bonus text gets the current use count times the configured ratio; 4 uses
                    // at ratio 5 pass 20.
                    m_uiInspireUpDetails.text = CTools.GetTextByStrID(90161382, m_iUiLogic.BossContendBattleInfo.aInvadeSkillInfo.nCurrTime * UnionInvadeConfigData.Get().boss_skill_ratio);
                }
            }
        }
        #endregion
        private void InitUi()
        {
            if (m_uiBossName != null && m_iUiLogic.BossContendBattleInfo.aBossInfo != null && m_iUiLogic.BossContendBattleInfo.aBossInfo.BossData != null)
            {
                m_uiBossName.text = m_iUiLogic.BossContendBattleInfo.aBossInfo.BossData.name;
            }

            if (m_uiBossSurplusTime != null)
            {
                // Stops earlier callbacks first, so a second ShowFinished does not stack another
                // repeating timer.
                TimeCallBack.StopAllSelf(this);
                // Draws once now, so the label is filled before the first half-second tick.
                UpdateTime(null);
                TimeCallBack.BeginForNormalCallBack(this, 0.5f, UpdateTime, TimeCallBack.E_Style.E_Style_Repeat);
            }

            RefreshHideTipsbutton(
                m_iUiLogic.MoudlePlay.UIDetialMap.IsShowing);
        }

        private void UpdateTime(object iTarget)
        {
            // Milliseconds left. Above 60000 the text is plain; at or below 60000 the NGUI red
            // colour tag is added, so 75000 stays plain and 45000 turns red.
            int nTime = this.nTime -CTools.TickCount();
            if (nTime > 0)
            {
                if (nTime > 60000)
                {
                    m_uiBossSurplusTime.text = CTools.Get00_00TimeFormat(nTime);
                }
                else
                {
                    m_uiBossSurplusTime.text = "[ff0000]" + CTools.Get00_00TimeFormat(nTime);
                }

                CTools.SetActive(m_uiBossSurplusTimeLabel, true);
                // Opens the countdown window only while more than 1 and at most 10 seconds are
                // left, passing seconds as a float: 7500 ms opens it with 7.5.
                if (nTime <= 10000 && nTime > 1000 && false == m_iUiLogic.MoudlePlay.UICountDownLogic.IsShowing)
                {
                    m_iUiLogic.MoudlePlay.UICountDownLogic.Open(nTime / 1000f, E_CountDownType.GuildBoss, 10, 0.7f);
                }
            }
            else
            {
                // At or past the end point, the repeating timer stops and the time label and its
                // title are cleared.
                TimeCallBack.StopAllSelf(this);
                m_uiBossSurplusTime.text = string.Empty;
                CTools.SetActive(m_uiBossSurplusTimeLabel, false);
            }
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            if (m_iUiLogic != null)
            {
                InitTheEvent(false);
            }
            // Hands the pooled rank rows to ClearPanelList with the window logic, the same call
            // RefreshUnionRank makes when data is missing.
            ToolsForUI.ClearPanelList(ref m_ltWorldBossRank, UiLogic);
            base.Release();
        }

        #region 排行相关
        /// <summary>
        /// 排行的刷新
        /// </summary>
        private void RefreshUnionRank()
        {
            // Without a table, logic or guard list, the pool is cleared rather than left showing
            // old rows.
            if (m_uiUnionRankTable == null || m_iUiLogic == null || m_iUiLogic.BossContendBattleInfo.ltGuardInfos == null)
            {
                ToolsForUI.ClearPanelList(ref m_ltWorldBossRank, UiLogic);
                return;
            }

            List<CUnionInvadeRankInfo> ltRankSource = m_iUiLogic.BossContendBattleInfo.ltGuardInfos;

            if (m_ltWorldBossRank == null)
            {
                m_ltWorldBossRank = new List<UiUnionInvadeRankListItem>();
            }

            UiUnionInvadeRankListItem aRankPanel = null;
            for (int i = 0; i < ltRankSource.Count; ++i)
            {
                // Rows are reused by index and created only when the list is longer than the pool;
                // extra rows from a longer earlier list are removed after the loop.
                if (i >= m_ltWorldBossRank.Count)
                {
                    // If the prefab fails to load or lacks the rank item component, the loop stops
                    // there. The pool then holds fewer rows than entries, so the trim loop below
                    // does not run.
                    GameObject go = UiLogic.AddPanelWithPathAndLoacalData(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/MainFightWindow_RankListmodel.prefab", m_uiUnionRankTable.transform);
                    if (go == null)
                    {
                        break;
                    }
                    aRankPanel = go.GetComponent<UiUnionInvadeRankListItem>();
                    if (aRankPanel == null)
                    {
                        UiLogic.RemovePanel(go);
                        break;
                    }
                    m_ltWorldBossRank.Add(aRankPanel);
                }
                else
                {
                    aRankPanel = m_ltWorldBossRank[i];
                }
                aRankPanel.SetData(ltRankSource[i], true);
            }
            // Trims surplus rows backwards so that RemoveAt does not shift rows still to be
            // visited. Example: 5 pooled rows and 3 entries remove row 4, then row 3.
            for (int i = m_ltWorldBossRank.Count - 1; i >= ltRankSource.Count; --i)
            {
                m_ltWorldBossRank[i].Release();
                UiLogic.RemovePanel(m_ltWorldBossRank[i].gameObject);
                m_ltWorldBossRank.RemoveAt(i);
            }
            // Re-lays out the table after rows were added, changed or removed.
            m_uiUnionRankTable.Reposition();
        }
        #endregion
    }
}
