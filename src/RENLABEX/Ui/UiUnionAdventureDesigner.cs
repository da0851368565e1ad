/*
 * Drives a union adventure panel. When the panel is shown, it reads the logic's nLastTime and does
 * one of two things: it shows a tip with the Go button usable, or it starts a countdown with Go
 * greyed and unclickable. While counting, Update refreshes the remaining-time label roughly every
 * 1000 ticks. Once the deadline passes, the panel swaps to the tip, rechecks the union red point
 * and makes Go usable again. The three buttons forward to the logic object cast in Init, and
 * Release clears the countdown state.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionAdventureDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("提示label")]
        UILabel m_uiLabelTipsTxt;

        [SerializeField]
        [Tooltip("倒计时label")]
        UILabel m_uiLabelDownCount;

        [SerializeField]
        [Tooltip("查看求助按钮")]
        UIButton m_uiBtnCheckHelp;

        [SerializeField]
        [Tooltip("前往按钮")]
        UIButton m_uiBtnGo;

        [SerializeField]
        [Tooltip("前往按钮红点")]
        RenlabexUISprite m_uiSpriteGoRedPoint;

        [SerializeField]
        [Tooltip("前往按钮dg")]
        RenlabexUISprite m_uiSpriteGoBg;
        
        [SerializeField]
        [Tooltip("关闭按钮")]
        UIButton m_uiBtnClose;

        [SerializeField]
        [Tooltip("倒计时root")]
        Transform m_traDownCountRoot;

        [SerializeField]
        [Tooltip("冷却文字label")]
        UILabel m_uiLabelCoolCount;

        [SerializeField]
        [Tooltip("倒计时table")]
        UITable m_uiTableDownCount;

        //逻辑。
        UiUnionAdventureLogic m_iUiLogic;
        //开始时倒计时
        int m_nOrderStartDownCount;
        /// <summary>
        /// Tick of the latest label refresh, from which Update measures its interval. Only
        /// SetOrderStartDownCount writes it, and Release zeroes it; Setup leaves it untouched.
        /// </summary>
        int m_nOrerStartTickCount;
        /// <summary>
        /// Gates Update. It is true only from a Setup that found a positive deadline until the
        /// refresh that finds the deadline expired.
        /// </summary>
        bool IsCountingDown = false;

        TimeCallBack.Timer m_uiTimer = new TimeCallBack.Timer();

        public override void Init()
        {
            if (UiLogic != null)
            {
                // Direct cast, so a UiLogic of another type throws here. If UiLogic is null,
                // m_iUiLogic stays null and every click handler below does nothing.
                m_iUiLogic = (UiUnionAdventureLogic)UiLogic;
            }

            //查看求助按钮
            if (m_uiBtnCheckHelp != null)
            {
                ToolsForUI.AddClickEvent(m_uiBtnCheckHelp.gameObject, OnClickCheckHelp);
            }
            //前往
            if (m_uiBtnGo != null)
            {
                ToolsForUI.AddClickEvent(m_uiBtnGo.gameObject, OnClickGo);
            }

            //关闭。
            if (m_uiBtnClose != null)
            {
                ToolsForUI.AddClickEvent(m_uiBtnClose.gameObject, OnClickClose);
            }

            if (m_traDownCountRoot != null)
            {
                // The countdown block and the tip both start hidden. Setup decides which one to
                // show each time the panel finishes showing.
                m_traDownCountRoot.gameObject.SetActive(false);
            }

            if (m_uiLabelTipsTxt != null)
            {
                m_uiLabelTipsTxt.gameObject.SetActive(false);
            }

            base.Init();
        }


        public override void ShowFinished()
        {
            Setup();
            base.ShowFinished();
        }

        void Setup()
        {
            if (m_iUiLogic != null)
            {
                // Everything is reset first, so showing the panel again after an earlier countdown
                // starts from a clean state.
                IsCountingDown = false;
                if (m_traDownCountRoot != null)
                {
                    m_traDownCountRoot.gameObject.SetActive(false);
                }
                if (m_uiLabelTipsTxt != null)
                {
                    m_uiLabelTipsTxt.gameObject.SetActive(false);
                }
                m_nOrderStartDownCount = m_iUiLogic.nLastTime;

                if (m_nOrderStartDownCount <= 0)//未开启
                {
                    //冷却
                    if (m_uiLabelTipsTxt != null)
                    {
                        m_uiLabelTipsTxt.gameObject.SetActive(true);
                        m_uiLabelTipsTxt.text = CTools.GetTextByStrID(90097171);
                    }
                }
                else
                {
                    IsCountingDown = true;
                    if (m_traDownCountRoot != null)
                    {
                        m_traDownCountRoot.gameObject.SetActive(true);
                    }
                    if (m_uiLabelCoolCount != null)
                    {
                        m_uiLabelCoolCount.text = CTools.GetTextByStrID(90097172);
                    }
                    if (m_uiTableDownCount != null)
                    {
                        // Re-lays out the table after the cool-down label text changes, so its
                        // children are positioned for the new content.
                        m_uiTableDownCount.Reposition();
                    }
                }

                // Go is usable only when there is no countdown. For example, nLastTime 0 gives
                // true (clickable, red point shown), while nLastTime 50000 gives false (greyed,
                // collider off).
                bool IsTrue = this.m_nOrderStartDownCount <= 0;
                SetBtnBgGray(IsTrue);

            }
        }

        //设置开始时倒计时。
        void SetOrderStartDownCount()
        {
            // This refresh's tick is recorded first, so the expiry test and the displayed
            // remainder use the same reading and Update waits another 1000 ticks from here.
            m_nOrerStartTickCount = CTools.TickCount();
            //时间耗尽
            if (m_nOrderStartDownCount - m_nOrerStartTickCount <= 0)
            {
                if (m_traDownCountRoot != null)
                {
                    m_traDownCountRoot.gameObject.SetActive(false);
                }
                if (m_uiLabelTipsTxt != null)
                {
                    m_uiLabelTipsTxt.gameObject.SetActive(true);
                    m_uiLabelTipsTxt.text = CTools.GetTextByStrID(90097171);
                }

                //检查一下公会红点
                this.m_iUiLogic.MoudlePlay.LogicUnion.CheckUnionRedPoint();

                SetBtnBgGray(true);
                IsCountingDown = false;
            }
            else
            {
                if (this.m_uiLabelDownCount != null)
                {
                    var strTime = CTools.Get00_00_00TimeFormat(this.m_nOrderStartDownCount - this.m_nOrerStartTickCount);

                    m_uiLabelDownCount.text = strTime;
                }
            }
        }

        void Update()
        {
            if (!IsCountingDown)
                return;

            // The label refreshes once more than 1000 ticks have passed since its latest refresh.
            if (CTools.TickCount() - this.m_nOrerStartTickCount > 1000)
            {
                this.SetOrderStartDownCount();
            }
        }

        /// <summary>
        /// IsTrue means Go is available: the background is un-greyed, the red point shown and the
        /// button's collider enabled so clicks register. False reverses all three.
        /// </summary>
        void SetBtnBgGray(bool IsTrue)
        {
            if (m_uiSpriteGoBg != null)
            {
                m_uiSpriteGoBg.gray = !IsTrue;
            }
            if (m_uiSpriteGoRedPoint != null)
            {
                m_uiSpriteGoRedPoint.gameObject.SetActive(IsTrue);
            }
            if (m_uiBtnGo != null)
            {
                var cCollider = m_uiBtnGo.GetComponent<Collider>();
                if (cCollider != null)
                {
                    cCollider.enabled = IsTrue;
                }
            }
        }

        /// <summary>
        /// 查看求助
        /// </summary>
        void OnClickCheckHelp(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.SendHelpListMsg();
            }
        }

        /// <summary>
        /// 前往
        /// </summary>
        void OnClickGo(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.FindPath();
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        void OnClickClose(GameObject go)
        {
            if(m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }

        public override void Release()
        {
            // Stops any callbacks registered under this panel's timer before the countdown fields
            // are cleared.
            TimeCallBack.StopAllSelf(this.m_uiTimer);

            m_nOrderStartDownCount = 0;
            m_nOrerStartTickCount = 0;
            IsCountingDown = false;

            // Dropping the logic reference turns the click handlers into no-ops until Init runs
            // again.
            m_iUiLogic = null;

            base.Release();
        }
    }
}
