/*
 * Runs the confirm dialog shown when a ladder team match is found. Init binds the logic object,
 * subscribes to its agree-count event and vibrates on mobile. When the window finishes showing,
 * SetUp builds one member panel per matched member, picks the button group, title art and target
 * text by ladder type, and starts a one-second repeating countdown. Clicking accept or refuse
 * forwards to the logic and swaps the before-click view for the after-click view. The agree-count
 * event re-initialises the existing member panels in order, and Release unsubscribes and clears
 * those panels.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiLadderTeamMatchingLoadingDesigner : NGUIDesignerBase
    {
        #region 属性
        [SerializeField, Tooltip("标题")]
        private UISprite m_uiTitleLabel;

        [SerializeField, Tooltip("进入目标文本")]
        private UILabel m_uiTargetLabel;

        [SerializeField, Tooltip("剩余时间")]
        private UILabel m_ResidueTime;

        [SerializeField, Tooltip("点击确认进度条")]
        private UIProgressBar m_uiProgressBar;

        [SerializeField, Tooltip("确认按钮")]
        private GameObject m_uiBtnEnter;

        [SerializeField, Tooltip("点击按钮前的界面")]
        private GameObject m_uiBeforeClickSwitch;

        [SerializeField, Tooltip("点击按钮后的界面")]
        private GameObject m_uiLaterClickSwitch;

        [SerializeField, Tooltip("3v3星星的挂点")]
        private UITable m_uiList3v3StarPoint;

        [SerializeField, Tooltip("5v5星星的挂点")]
        private UITable m_uiList5v5StarPoint;

        [SerializeField, Tooltip("PVP按钮组挂点")]
        private GameObject pvpButtonPart;

        [SerializeField, Tooltip("PVE按钮组挂点")]
        private GameObject pveButtonPart;

        [SerializeField, Tooltip("拒绝按钮")]
        private GameObject refuceBtn;

        [SerializeField, Tooltip("接受按钮")]
        private GameObject acceptBtn;

        [SerializeField, Tooltip("PVP接受按钮")] 
        private GameObject pvpAcceptBtn;
        #endregion

        #region 逻辑层变量
        /// <summary>
        /// 逻辑层
        /// </summary>
        UiLadderTeamMatchLoadingLogic m_iUilogic;
        /// <summary>
        /// 星星的显示控件
        /// </summary>
        private List<UiSmallTeamBattleInviteMemberPanel> m_uiListStar;
        /// <summary>
        /// 时间
        /// </summary>
        private int nTime;
        #endregion

        /// <summary>
        /// 初始化流程写在这里
        /// </summary>
        public override void Init()
        {
            //--------绑定逻辑层-----------------
            m_iUilogic = (UiLogic as UiLadderTeamMatchLoadingLogic);
            // If UiLogic is not this logic type, the cast yields null: no event is bound, and
            // SetUp later returns early, so the dialog keeps its designer defaults.
            if (m_iUilogic != null)
            {
                m_iUilogic.EventUpdateAgreeNumMsg += UpdateAgreeNumMag;
            }

            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // Vibration is limited to Android and iPhone players; every other platform,
                // including the editor, skips it.
                Handheld.Vibrate();
            }
            //--------end 绑定逻辑层-----------------
            base.Init();
        }

        /// <summary>
        /// 界面显示完毕 设置数据
        /// </summary>
        public override void ShowFinished()
        {
            // Data is filled here rather than in Init, so panels, handlers and the timer are
            // created each time the window finishes showing.
            SetUp();
            base.ShowFinished();
        }
        #region view--设置数据
        /// <summary>
        /// view--设置数据
        /// </summary>
        private void SetUp()
        {
            // Without bound logic nothing is set up, click handlers included, so the buttons do
            // nothing.
            if (m_iUilogic == null)
            {
                return;
            }

            // PVE and SayWar show the PVE button group; every other ladder type, including
            // unlisted ones, shows the PVP group.
            if (m_iUilogic.LadderType == ELadderType.Ladder_PVE || m_iUilogic.LadderType == ELadderType.Ladder_SayWar)
            {
                SetActive(pvpButtonPart, false);
                SetActive(pveButtonPart, true);
            }
            else
            {
                SetActive(pvpButtonPart, true);
                SetActive(pveButtonPart, false);
            }

            //状态机 切换按钮
            SetActive(m_uiBeforeClickSwitch, true);
            // Each setup resets to the before-click view, so a reshown window lets the player
            // choose again.
            SetActive(m_uiLaterClickSwitch, false);

            //显示“好友”对应的星星的挂点
            UITable starNumParent = null;
            // Only the 6V6 type uses the table named for 3v3; every other type, 3v3 itself
            // included, uses the 5v5 table.
            switch (m_iUilogic.LadderType)
            {
                case ELadderType.Ladder_6V6:
                    starNumParent = m_uiList3v3StarPoint;
                    break;
                default:
                    starNumParent = m_uiList5v5StarPoint;
                    break;
            }
            string starPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_TipsWindow/Rank10v10TipsWindow_Model.prefab";
            // The prefab choice is separate from the table choice: 3v3 and 10V10 use the
            // ready-model prefab and all others the default one, so for example 3v3 puts the
            // ready-model prefab into the 5v5 table.
            if (m_iUilogic.LadderType == ELadderType.Ladder_3v3 || m_iUilogic.LadderType == ELadderType.Ladder_10V10)
            {
                starPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_TipsWindow/3V3TipsWindow_readyModel.prefab";
            }

            if (starNumParent != null)
            {
                //获取数据
                CMatchResultMemberInfo[] aMatchInfo = m_iUilogic.GetMatchMembers();
                //1，清空界面
                ToolsForUI.ClearPanelList<UiSmallTeamBattleInviteMemberPanel>(ref m_uiListStar,m_iUilogic);
                //2，添加
                m_uiListStar = new List<UiSmallTeamBattleInviteMemberPanel>();

                GameObject objEquip = null;
                UiSmallTeamBattleInviteMemberPanel uiEquip = null;
                //遍历服务器发过来的数据
                for (int i = 0; i < aMatchInfo.Length; i++)
                {
                    // A panel that fails to load or lacks the member component is skipped, so
                    // m_uiListStar can end up shorter than aMatchInfo, with later members moved to
                    // earlier indices.
                    objEquip =
                        m_iUilogic.AddPanelWithPathAndLoacalData(starPath, starNumParent.transform);

                    if (objEquip != null)
                    {
                        uiEquip = objEquip.GetComponent<UiSmallTeamBattleInviteMemberPanel>();

                        if (uiEquip != null)
                        {
                            uiEquip.Init(aMatchInfo[i]);
                            //3,记录
                            m_uiListStar.Add(uiEquip);
                        }
                    }
                }

                // The layout pass is deferred to the table's next update, so all added panels are
                // positioned together.
                starNumParent.repositionNow = true;
            }

            //设置显示的标题图片
            if (m_uiTitleLabel != null)
            {
                // The title sprite depends on ladder type; unlisted types keep whatever sprite the
                // prefab already had.
                switch (m_iUilogic.LadderType)
                {
                    case ELadderType.Ladder_6V6:
                        SetIcon(m_uiTitleLabel, 91202576, null);
                        break;
                    case ELadderType.Ladder_10V10:
                    case ELadderType.Ladder_3v3:
                        SetIcon(m_uiTitleLabel, 91202577, null);
                        break;
                    case ELadderType.Ladder_PVE:
                    case ELadderType.Ladder_SayWar:
                        SetIcon(m_uiTitleLabel, 91203237, null);
                        break;
                    default:
                        break;
                }
            }
            //设置显示的目标文本
            if (m_uiTargetLabel != null)
            {
                string strTarget = m_iUilogic.TargetName;

                // Only null triggers the fallback, so an empty name from the logic shows as empty;
                // the fallback text exists only for 3v3 and 10V10, and other types end with an
                // empty label.
                if ( strTarget == null)
                {
                    switch (m_iUilogic.LadderType)
                    {
                        case ELadderType.Ladder_3v3:
                        case ELadderType.Ladder_10V10:
                            strTarget = CTools.GetTextByStrID(90160971);
                            break;
                        default:
                            break;
                    }
                }

                m_uiTargetLabel.text = (strTarget == null ? string.Empty : strTarget);
            }

            if (m_ResidueTime != null)
            {
                // Calling UpdateTime once before scheduling fills the label at once instead of
                // leaving it blank for the first second.
                UpdateTime(this);
                // The repeating callback is registered against this designer, which is what lets
                // UpdateTime stop it by owner when time runs out.
                TimeCallBack.BeginForNormalCallBack(this, 1, UpdateTime, TimeCallBack.E_Style.E_Style_Repeat);
            }

            if (m_uiBtnEnter != null)
            {
                // Assigning onClick replaces any earlier handler on this button, so repeated SetUp
                // calls don't stack clicks here.
                UIEventListener.Get(m_uiBtnEnter).onClick = OnClickEnter;
            }
            ToolsForUI.AddClickEvent(acceptBtn, OnClickEnter);
            ToolsForUI.AddClickEvent(pvpAcceptBtn, OnClickEnter);
            ToolsForUI.AddClickEvent(refuceBtn, OnClickRefuce);

        }

        /// <summary>
        /// 点击进入按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnClickEnter(GameObject go)
        {
            //按钮点击需要做两件事：
            //1 确认组队匹配
            //2 切换显示
            m_iUilogic.OnClickEnter();
            // The view swaps straight after the request, without waiting for any reply.
            SetActive(m_uiBeforeClickSwitch, false);
            SetActive(m_uiLaterClickSwitch, true);
        }
        /// <summary>
        /// 拒绝组队邀请
        /// </summary>
        /// <param name="go"></param>
        private void OnClickRefuce(GameObject go)
        {
            m_iUilogic.OnClickCancel();
            // Refusing also lands on the after-click view, the same as accepting.
            SetActive(m_uiBeforeClickSwitch, false);
            SetActive(m_uiLaterClickSwitch, true);
        }

        /// <summary>
        /// 利用按钮切换状态
        /// </summary>
        /// <param name="obj"></param>
        private void SetActive(GameObject obj, bool active)
        {
            // The null guard lets optional inspector references stay unassigned.
            if (obj != null)
            {
                obj.SetActive(active);
            }
        }

        /// <summary>
        /// 时间显示
        /// </summary>
        /// <param name="iTarget"></param>
        private void UpdateTime(object iTarget)
        {
            // Whole seconds left come from the logic's start tick plus show duration, both in
            // milliseconds, minus the current tick; integer division truncates, e.g. 14500 ms left
            // shows 14s, and -500 ms becomes 0.
            nTime = (m_iUilogic.StartTime + m_iUilogic.ShowTime - CTools.TickCount()) / 1000;

            if (nTime <= 0)
            {
                nTime = 0;
                // At zero every callback registered for this designer stops, so the label freezes
                // at 0s.
                TimeCallBack.StopAllSelf(this);
            }
            m_ResidueTime.text = nTime + "s";

            if (m_uiProgressBar != null)
            {
                // The fill uses the truncated seconds, so the bar steps once per second: with
                // ShowTime 20000 and 14 s left it reads 0.7.
                m_uiProgressBar.value = (nTime * 1000) / (float)m_iUilogic.ShowTime;
            }
        }

        #endregion
        public override void Release()
        {
            if (m_iUilogic != null)
            {
                // Unsubscribing before clearing keeps the event from re-initialising panels that
                // are being released.
                m_iUilogic.EventUpdateAgreeNumMsg -= UpdateAgreeNumMag;
            }

            //释放星星
            if (m_iUilogic != null)
            {
                //清除数据
                ToolsForUI.ClearPanelList<UiSmallTeamBattleInviteMemberPanel>(ref m_uiListStar, m_iUilogic);
            }

            base.Release();
        }

        /// <summary>
        /// 更新星星显示
        /// </summary>
        /// <param name="infos"></param>
        private void UpdateAgreeNumMag(CMatchResultMemberInfo[] infos)
        {
            if (m_uiListStar != null)
            {
                // Indexes m_uiListStar by the order of infos. Both lists must have the same order;
                // the loop stops at the shorter of the two.
                for (int i = 0; i < infos.Length && i < m_uiListStar.Count; i++)
                {
                    m_uiListStar[i].Init(infos[i]);
                }
            }
        }
    }
}
