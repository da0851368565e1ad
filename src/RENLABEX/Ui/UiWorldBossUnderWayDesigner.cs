/*
 * Drives the in-battle world-boss panel: boss name and health bar, a countdown, the front damage
 * ranking list, and the inspire button with its cost and bonus. Init subscribes to health and
 * inspire events on UiWorldBossUnderWayLogic, to ranking updates on the world-boss logic and to
 * the main window's hide-tips event, then paints the health bar once. Release removes the same
 * four handlers and clears the ranking rows. ShowFinished sets the name, starts a repeating
 * half-second timer for the countdown, and draws the ranking and inspire state. The countdown end
 * is stored as an absolute tick value, so each timer call only subtracts the current tick count.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiWorldBossUnderWayDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("Boss名字")]
        UILabel m_uiBossName;

        [SerializeField]
        [Tooltip("Boss的血条进度")]
        UISprite m_uiBossHp;

        [SerializeField]
        [Tooltip("Boss的血条进度文本")]
        UILabel m_uiBossHpPercentage;

        [SerializeField]
        [Tooltip("剩余时间")]
        UILabel m_uiBossSurplusTime;

        [SerializeField]
        [Tooltip("剩余时间标题")]
        GameObject m_uiBossSurplusTimeLabel;

        [SerializeField]
        [Tooltip("世界Boss排名挂点")]
        UITable m_uiWorldBossRankTable;

        [SerializeField]
        [Tooltip("世界Boss伤害排名按钮")]
        UIToggle m_uiBtnWorldBossRank;

        [SerializeField]
        [Tooltip("鼓舞按钮")]
        GameObject m_uiBtnWorldBossInspire;

        [SerializeField]
        [Tooltip("鼓舞花费物品Icon")]
        UISprite m_uiInspireNeedItemIcon;

        [SerializeField]
        [Tooltip("鼓舞花费物品数量")]
        UILabel m_uiInspireNeedItemNum;

        [SerializeField]
        [Tooltip("鼓舞属性加成提示")]
        UILabel m_uiInspireUpDetails;

        [SerializeField]
        [Tooltip("鼓舞达到最大上限显示的开关")]
        GameObject m_uiInsprieUpMaxSwitch;

        [SerializeField]
        [Tooltip("鼓舞未达到最大上限显示的开关")]
        GameObject m_uiUnInsprieUpMaxSwitch;


        #region 实现的逻辑
        /// <summary>
        /// Typed view of UiLogic set in Init; ShowFinished, the inspire click and both refresh
        /// methods check it for null before use.
        /// </summary>
        UiWorldBossUnderWayLogic m_iUiLogic = null;


        /// <summary>
        /// Rank rows kept in the same order as the front ranking list, so
        /// RefreshWorldBossConbatRank can reuse them by index.
        /// </summary>
        List<UiWorldBossRankPanel> m_ltWorldBossRank = null;
        #endregion

        /// <summary>
        /// Tick count at which the countdown reaches zero; LastTime is multiplied by 1000 before
        /// the current tick count is added to it.
        /// </summary>
        int nTime = 0;
        bool m_bBossEffectKey = false;

        public override void Init()
        {
            m_iUiLogic = UiLogic as UiWorldBossUnderWayLogic;
            if (m_iUiLogic != null)
            {
                // Each handler added here must be removed in Release, or the event would still
                // call into this panel after release.
                m_iUiLogic.EvenUpdateBossHp += UpdateBossParam;
                m_iUiLogic.EventRefreshWorldBossInspire += RefreshWorldBossInspire;

                CLogicWorldBoss aWorldBoss = m_iUiLogic.MoudlePlay.LogicWorldBoss;
                aWorldBoss.EventRefreshWorldBossConbatRank += RefreshWorldBossConbatRank;

                UiMainWndLogic uiMainWnd = m_iUiLogic.MoudlePlay.UIMainWnd;

                uiMainWnd.EventHideTipsbutton += RefreshHideTipsbutton;
                
                // Paints the health bar at once without waiting for the first health event; the
                // sprite argument is not read by the handler.
                UpdateBossParam(m_iUiLogic.BossSprite);    
            }

            if (m_uiBtnWorldBossInspire != null)
            {
                UIEventListener.Get(m_uiBtnWorldBossInspire).onClick = OnClickWorldBossInspire;
            }

            base.Init();
        }

        /// <summary>
        /// 刷新隐藏和显示按钮
        /// </summary>
        void RefreshHideTipsbutton(bool key, bool direct)
        {
            if (m_uiWorldBossRankTable != null)
            {
                // key shows or hides the ranking table, and the table is laid out again each time
                // it is shown; the second argument is not used.
                CommonDesigner.SetObjectVisable(m_uiWorldBossRankTable, key);
                if (key == true)
                {
                    m_uiWorldBossRankTable.Reposition();
                }
            }
        }

        void OnClickWorldBossInspire(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                // The button only sends the request; cost and bonus are redrawn by
                // RefreshWorldBossInspire when the logic raises its inspire event.
                m_iUiLogic.SendUpWorldBossInspireCount();
            }
        }

        void UpdateBossParam(CSprite csp)
        {
            // The ratio fills the sprite directly and is scaled by 100 for the text with at most
            // two decimals, so 0.4567 shows as 45.67% and 0.5 as 50%.
            float nNowHpRatio = m_iUiLogic.nNowHpRatio;
            if (m_uiBossHp != null)
            {
                m_uiBossHp.fillAmount = nNowHpRatio;
            }

            if (m_uiBossHpPercentage != null)
            {
				m_uiBossHpPercentage.text = (nNowHpRatio * 100).ToString("0.##") + "%";
            }
        }


        public override void ShowFinished()
        {
            if (m_iUiLogic != null)
            {
                InitUi();
                RefreshWorldBossConbatRank();
                RefreshWorldBossInspire();          
            }
            base.ShowFinished();
        }

        void RefreshWorldBossInspire()
        {
            if (m_iUiLogic == null)
            {
                return;
            }

            // A null cost leaves the icon and number as they were and switches to the max-reached
            // object below.
            ItemNeed itemNeed  = m_iUiLogic.GetInspiresNeedItem();


            if (itemNeed != null)
            {
                //赋值
                if (m_uiInspireNeedItemIcon != null && itemNeed.aItemData != null)
                {
                    SetIcon(m_uiInspireNeedItemIcon, itemNeed.aItemData.icon);
                }

                if (m_uiInspireNeedItemNum != null)
                {
                    m_uiInspireNeedItemNum.text = itemNeed.nNumber.ToString();
                }
            }


            //鼓舞增益

            if (m_uiInspireUpDetails != null)
            {
                // The bonus passed to the text is the inspire count times the per-inspire bonus
                // from config, so 3 inspires at 5 each pass 15.
                m_uiInspireUpDetails.text = CTools.GetTextByStrID(90161382, m_iUiLogic.nInspiresCount * WorldBossConfigData.Get().nWorldBossInspirePropertyUp);
            }

            // Both objects are toggled on the same null test with opposite values, so exactly one
            // of them shows.
            CommonDesigner.SetObjectVisable(m_uiInsprieUpMaxSwitch, itemNeed == null);
            CommonDesigner.SetObjectVisable(m_uiUnInsprieUpMaxSwitch, itemNeed != null);
            
        }

        void InitUi()
        {
            if (m_uiBossName != null)
            {
                m_uiBossName.text = m_iUiLogic.BossName;
            }

            // With LastTime 90 and a tick count of 1000, the end is 91000; a call at tick 31000
            // then leaves 60000 to show.
            nTime = m_iUiLogic.LastTime * 1000 + CTools.TickCount();

            if (m_uiBossSurplusTime != null)
            {
                // Draws the time once right away so the label is filled before the first timer
                // call.
                UpdateTime(null);

                /// 开启更新剩余时间的计时器
                TimeCallBack.BeginForNormalCallBack(this, 0.5f, UpdateTime, TimeCallBack.E_Style.Loop);
            }
            
        }


        void UpdateTime(object iTarget)
        {
            // LastTime is read again on every call; at 0 or below, the label is emptied and its
            // title hidden, with no countdown shown.
            if (m_iUiLogic.LastTime > 0)
            {
                int nTimeCount = nTime - CTools.TickCount();

                // Clamped so a call after the end tick shows zero, not a negative time.
                if (nTimeCount < 0)
                {
                    nTimeCount = 0;
                }

                // More than one minute left shows in the label's own color; exactly 60000 or less
                // gets the color prefix, so the 60000 case traced above is already colored.
                if (nTimeCount > 60 * 1000)
                {
                    m_uiBossSurplusTime.text = CTools.Get00_00TimeFormat(nTimeCount);
                }
                else
                {
                    m_uiBossSurplusTime.text = "[ff0000]" + CTools.Get00_00TimeFormat(nTimeCount);
                }


                if (m_uiBossSurplusTimeLabel != null)
                {
                    m_uiBossSurplusTimeLabel.SetActive(true);
                }

            }
            else
            {
                m_uiBossSurplusTime.text = string.Empty;
               
                if (m_uiBossSurplusTimeLabel != null)
                {
                    m_uiBossSurplusTimeLabel.SetActive(false);
                }
            }

        }

        

        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EvenUpdateBossHp -= UpdateBossParam;
                m_iUiLogic.EventRefreshWorldBossInspire -= RefreshWorldBossInspire;

                CLogicWorldBoss aWorldBoss = m_iUiLogic.MoudlePlay.LogicWorldBoss;
                aWorldBoss.EventRefreshWorldBossConbatRank -= RefreshWorldBossConbatRank;
                
                UiMainWndLogic uiMainWnd = m_iUiLogic.MoudlePlay.UIMainWnd;
                uiMainWnd.EventHideTipsbutton -= RefreshHideTipsbutton;
                
                
            }

            // Rows are cleared only after the handlers are gone, so no ranking event can rebuild
            // them during release.
            ToolsForUI.ClearPanelList<UiWorldBossRankPanel>(ref m_ltWorldBossRank, UiLogic);


            base.Release();
        }

        void RefreshWorldBossConbatRank()
        {
            // Any missing piece clears every row so an old ranking is not left on screen.
            if (m_uiWorldBossRankTable == null || m_iUiLogic == null || m_iUiLogic.aWorldBossCombatInfo == null || m_iUiLogic.aWorldBossCombatInfo.ltPlayerRankFrontList == null)
            {
                ToolsForUI.ClearPanelList<UiWorldBossRankPanel>(ref m_ltWorldBossRank, UiLogic);
                return;
            }

            List<WorldBossRankInfo> worldBossRankInfo = m_iUiLogic.aWorldBossCombatInfo.ltPlayerRankFrontList;


            if (m_ltWorldBossRank == null)
            {
                m_ltWorldBossRank = new List<UiWorldBossRankPanel>();
            }

            UiWorldBossRankPanel aWorldBossRankPanel = null;

            // Rows are reused by index and new ones made only when needed; rows beyond the new
            // count are removed.
            for (int nLoop = 0; nLoop < worldBossRankInfo.Count; nLoop++)
            {
                if (nLoop >= m_ltWorldBossRank.Count)
                {
                    GameObject aGameObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_WorldBossWindow/MainFightWindow_RankListmodel.prefab", m_uiWorldBossRankTable.transform);


                    if (aGameObj == null)
                    {
                        // A failed load or a missing component stops the loop; rows built so far
                        // stay, and the trim below only removes rows past the ranking's length.
                        break;
                    }

                    aWorldBossRankPanel = aGameObj.GetComponent<UiWorldBossRankPanel>();

                    if (aWorldBossRankPanel == null)
                    {
                        UiLogic.RemovePanel(aGameObj);
                        break;
                    }

                    m_ltWorldBossRank.Add(aWorldBossRankPanel);
                }
                else
                {
                    aWorldBossRankPanel = m_ltWorldBossRank[nLoop];
                }

                // nLoop also serves as the alternate-row index, so rows 0, 2 and 4 turn that
                // object on.
                aWorldBossRankPanel.SetUpByFront(worldBossRankInfo[nLoop], nLoop);
            }

            // Trimming works from the end: going from 10 rows to 7 releases and removes indices 9,
            // 8 and 7 in that order.
            while (m_ltWorldBossRank.Count > worldBossRankInfo.Count)
            {
                int nLast = m_ltWorldBossRank.Count - 1;
                if (m_ltWorldBossRank[nLast] != null)
                {
                    m_ltWorldBossRank[nLast].Release();
                    UiLogic.RemovePanel(m_ltWorldBossRank[nLast].gameObject);
                }
                m_ltWorldBossRank.RemoveAt(nLast);
            }

            // Laid out at once with Reposition, where the reward table only sets repositionNow and
            // waits for its next update.
            m_uiWorldBossRankTable.Reposition();
        }

    }
}
