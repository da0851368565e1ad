/*
 * Drives the three union war leader skill buttons and their cooldown display. Init gets the
 * UiUnionWarLeaderSkillLogic, subscribes to the union war logic's leader-skill-used event, and
 * routes each button's click to OnClickLeaderSkill with its skill type. ShowFinished replays the
 * stored LeaderSkillsInfos through the same handler as the event, so a reopened window shows
 * running cooldowns. Each LeaderSkillPanel keeps its own timer, which updates the mask fill and
 * the seconds label and re-enables the click collider when the cooldown ends.
 */
using RENLABEX.Game;
using System;
using UnityEngine;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 联盟战会长技能
    /// </summary>
    [BomberUiPanelEditor()]
    public class UiUnionWarLeaderSkillDesigner : NGUIDesignerBase
    {
        #region ui组件

        /// <summary>
        /// 会长技能root挂点
        /// </summary>
        [Header("会长技能")]
        [SerializeField]
        [Tooltip("会长技能的挂点root")]
        private GameObject m_aLeaderSkillRoot = null;

        /// <summary>
        /// 会长技能1（呼叫小伙伴）
        /// </summary>
        [SerializeField]
        [Tooltip("会长技能1")]
        private LeaderSkillPanel m_aSkillOne = null;

        /// <summary>
        /// 会长技能2（增加攻击）
        /// </summary>
        [SerializeField]
        [Tooltip("会长技能2")]
        private LeaderSkillPanel m_aSkillTwo = null;

        /// <summary>
        /// 会长技能3（增加气血）
        /// </summary>
        [SerializeField]
        [Tooltip("会长技能3")]
        private LeaderSkillPanel m_aSkillTree = null;

        #endregion

        #region 数据变量

        private UiUnionWarLeaderSkillLogic m_uiLogic = null;

        #endregion

        #region 公共方法

        public override void Init()
        {
            // If the logic is not a UiUnionWarLeaderSkillLogic, Init returns early, leaving no
            // click handlers and skipping base.Init.
            m_uiLogic = UiLogic as UiUnionWarLeaderSkillLogic;
            if (m_uiLogic == null)
            {
                return;
            }

            CLogicUnionWar _logic = m_uiLogic.m_iMoudlePlay.LogicUnionWar;
            _logic.EventUnionWarLeaderSkillUsed += OnLeaderSkillUsed;

            if(m_aSkillOne != null)
            {
                ToolsForUI.AddClickEvent(m_aSkillOne.m_aClickObj,OnClickSkillCallGather);
            }
            if(m_aSkillTwo != null)
            {
                ToolsForUI.AddClickEvent(m_aSkillTwo.m_aClickObj,OnClickSkillAddAttack);
            }
            if (m_aSkillTree != null)
            {
                ToolsForUI.AddClickEvent(m_aSkillTree.m_aClickObj, OnClickSkillAddBlood);
            }
            base.Init();
        }

        public override void Release()
        {
            if (m_aSkillOne != null)
            {
                m_aSkillOne.Release();
            }
            if (m_aSkillTwo != null)
            {
                m_aSkillTwo.Release();
            }
            if (m_aSkillTree != null)
            {
                m_aSkillTree.Release();
            }

            // Removes the handler added in Init after every panel timer has been stopped.
            CLogicUnionWar _logic = m_uiLogic.m_iMoudlePlay.LogicUnionWar;
            _logic.EventUnionWarLeaderSkillUsed -= OnLeaderSkillUsed;
            base.Release();
        }

        public override void ShowFinished()
        {
           // InitShow runs before base.ShowFinished and uses the logic's LeaderSkillsInfos as they
           // are when the window finishes showing.
           InitShow();
           base.ShowFinished();
        }

        #endregion
        #region Event

        void OnLeaderSkillUsed(int useSkillIndex, int useCd)
        {
            // Skill indexes 1, 2 and 3 select the first, second and third panel; any other index
            // is ignored.
            if (useSkillIndex == 1)
            {
                if (m_aSkillOne != null)
                {
                    m_aSkillOne.CDCounting(useCd);
                }
            }
            else if (useSkillIndex == 2)
            {
                if (m_aSkillTwo != null)
                {
                    m_aSkillTwo.CDCounting(useCd);
                }
            }
            else if (useSkillIndex == 3)
            {
                if (m_aSkillTree != null)
                {
                    m_aSkillTree.CDCounting(useCd);
                }
            }
        }

        #endregion

        #region Private
        //打开窗口刷新CD
        void InitShow()
        {
            if (m_uiLogic.LeaderSkillsInfos != null && m_uiLogic.LeaderSkillsInfos.Count > 0)
            {
                int ncount = m_uiLogic.LeaderSkillsInfos.Count;
                for (int i = 0; i < ncount; i++)
                {
                    // Each stored entry gives a skill index and a cooldown end value; a value of
                    // zero or less clears that skill's cooldown display.
                    OnLeaderSkillUsed(m_uiLogic.LeaderSkillsInfos[i].UseIndex, m_uiLogic.LeaderSkillsInfos[i].UseCd);
                }
            }

        }

        /// <summary>
        ///增加攻击力技能点击
        /// </summary>
        private void OnClickSkillAddAttack(GameObject go)
        {
            m_uiLogic.OnClickLeaderSkill(E_UnionWarLeaderSkillType.AttackAdd);
        }

        /// <summary>
        ///增加血量技能点击
        /// </summary>
        private void OnClickSkillAddBlood(GameObject go)
        {
            m_uiLogic.OnClickLeaderSkill(E_UnionWarLeaderSkillType.AddBlood);
        }

        /// <summary>
        ///召集伙伴技能点击
        /// </summary>
        private void OnClickSkillCallGather(GameObject go)
        {
            m_uiLogic.OnClickLeaderSkill(E_UnionWarLeaderSkillType.CallGather);
        }
        #endregion
        #region partialclass

        /// <summary>
        /// 会长技能权限面板
        /// </summary>
        [Serializable]
        public class LeaderSkillPanel
        {
            /// <summary>
            /// 点击的collider
            /// </summary>
            [SerializeField]
            [Tooltip("点击collider")]
            public GameObject m_aClickObj = null;

            /// <summary>
            /// CDCover
            /// </summary>
            [SerializeField]
            [Tooltip("CD遮罩Icon")]
            public UISprite uiSpriteIconCD;

            /// <summary>
            /// CD时间
            /// </summary>
            [SerializeField]
            [Tooltip("CD时间")]
            public UILabel uiLabelCD;

            //CD时间
            float cdTime1;
            //CD时间器
            float comeon_cd1;

            /// <summary>
            /// There is one timer per panel, so restarting a cooldown on one skill leaves the
            /// others running.
            /// </summary>
            TimeCallBack.Timer m_Timer1 = new TimeCallBack.Timer();

            /// <summary>
            /// CD时间
            /// </summary>
            public void CDCounting(int useCd)
            {
                // A positive useCd starts a cooldown; zero or a negative value hides the mask and
                // label and re-enables the collider.
                if (useCd > 0)
                {
                    // useCd is read as an end time in CTools.TickCount units and the difference is
                    // divided by 1000, so an end 5000 ticks ahead gives cdTime1 5 and the label 5;
                    // Math.Round rounds halves to even, so 2.5 shows as 2.
                    cdTime1 = (useCd - CTools.TickCount()) / 1000f;
                    if (uiSpriteIconCD != null)
                    {
                        CTools.SetActive(uiSpriteIconCD.gameObject, true);
                    }
                    if (uiLabelCD != null)
                    {
                        CTools.SetActive(uiLabelCD.gameObject, true);
                        uiLabelCD.text = Math.Round(cdTime1).ToString();
                    }

                    // Disabling the BoxCollider blocks clicks on the skill while the cooldown
                    // runs.
                    if (m_aClickObj != null && m_aClickObj.GetComponent<BoxCollider>() != null)
                    {
                        m_aClickObj.GetComponent<BoxCollider>().enabled = false;
                    }

                    // comeon_cd1 is the divisor for the mask fill in RefreshCd and is set to 300
                    // on each start.
                    comeon_cd1 = 300;
                    // Stopping the previous callbacks first keeps a repeated use from running two
                    // refresh callbacks on the same timer.
                    TimeCallBack.StopAllSelf(m_Timer1);
                    TimeCallBack.BeginForTotalConsumeTimeCallBack(m_Timer1, RefreshCd);
                }
                else
                {
                    cdTime1 = 0;
                    if (uiSpriteIconCD != null)
                    {
                        CTools.SetActive(uiSpriteIconCD.gameObject, false);
                    }
                    if (uiLabelCD != null)
                    {
                        CTools.SetActive(uiLabelCD.gameObject, false);
                    }

                    if (m_aClickObj != null && m_aClickObj.GetComponent<BoxCollider>() != null)
                    {
                        m_aClickObj.GetComponent<BoxCollider>().enabled = true;
                    }
                }
            }

            /// <summary>
            /// 刷新CD时间
            /// </summary>
            void RefreshCd(TimeCallBack.CCallBackInfo atime, object itarget, float ftotalconsumetime)
            {
                if (uiSpriteIconCD != null)
                {
                    if (cdTime1 > 0)
                    {
                        // ftotalconsumetime is subtracted as elapsed time: with cdTime1 150 and 30
                        // elapsed, the fill is 120 divided by 300, which is 0.4.
                        uiSpriteIconCD.fillAmount = (cdTime1 - ftotalconsumetime) / comeon_cd1;
                    }
                }
                if (uiLabelCD != null)
                {
                    float _curTime = cdTime1 - ftotalconsumetime;
                    // The label shows the remaining time, cdTime1 minus elapsed, rounded to a
                    // whole number.
                    double _time = Math.Round(_curTime);
                    uiLabelCD.text = _time.ToString();
                }
                // Once elapsed time reaches cdTime1 the cooldown ends: the mask and label are
                // hidden, the collider is enabled again and the timer's callbacks are stopped.
                if (ftotalconsumetime >= cdTime1)
                {
                    //Cd时间过了
                    cdTime1 = 0;
                    if (uiSpriteIconCD != null)
                    {
                        CTools.SetActive(uiSpriteIconCD.gameObject, false);
                    }
                    if (uiLabelCD != null)
                    {
                        CTools.SetActive(uiLabelCD.gameObject, false);
                    }
                    if (m_aClickObj != null && m_aClickObj.GetComponent<BoxCollider>() != null)
                    {
                        m_aClickObj.GetComponent<BoxCollider>().enabled = true;
                    }

                    TimeCallBack.StopAllSelf(m_Timer1);
                }
            }

            public void Release()
            {
                // Resets both cooldown values and stops the timer, so no callback updates the
                // panel after release.
                cdTime1 = 0;
                comeon_cd1 = 0;
                TimeCallBack.StopAllSelf(m_Timer1);
            }
        }
        #endregion
    }
}
