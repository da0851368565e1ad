/*
 * Drives the in-fight panel of a union instance boss: boss name, stage text, HP bar, remaining
 * time, and the inspire cost and bonus. Init subscribes to the instance's HP and inspire-count
 * events and to the inspire button. ShowFinished loads the boss data and draws everything once,
 * and Release removes the subscriptions and timers. Time is counted in whole seconds from the
 * window logic's end time against the server clock, and a shared countdown window opens when
 * eleven seconds or fewer remain.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using static RENLABEX.Ui.CommonDesigner;

namespace RENLABEX.Ui
{
    public class UiUnionInstanceUnderWayDesigner : NGUIDesignerBase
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
        /// 关卡数
        /// </summary>
        [SerializeField]
        [TooltipAttribute("关卡数")]
        private UILabel m_uiLevelNum;

        /// <summary>
        /// 鼓舞的按钮
        /// </summary>
        [SerializeField]
        [TooltipAttribute("鼓舞按钮")]
        private GameObject m_uiBtnWorldBossInspire;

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
        /// Window logic this panel reads from. Init sets it by casting UiLogic, and most methods
        /// use it without a null check, so UiLogic must be a UiUnionInstanceFightWndLogic.
        /// </summary>
        private UiUnionInstanceFightWndLogic m_iUiLogic;
        /// <summary>
        /// Boss data fetched in InitUi. It stays null until then, or when the logic has none, and
        /// while it is null BossHpChange and the inspire click do nothing.
        /// </summary>
        private UnionInstanceData m_instanceData;

        public override void Init()
        {
            m_iUiLogic = (UiLogic as UiUnionInstanceFightWndLogic);
            m_iUiLogic.MoudlePlay.LogicUnion.UnionInstance.RefreshBossHp += BossHpChange;
            m_iUiLogic.MoudlePlay.LogicUnion.UnionInstance.RefreshEmboldenCount += RefreshEmbolden;

            ToolsForUI.AddClickEvent(m_uiBtnWorldBossInspire, OnClickWorldBossInspire);
            // Clears any callbacks still registered under this owner before InitUi starts new
            // ones.
            TimeCallBack.StopAllSelf(this);
            base.Init();
        }

        public override void ShowFinished()
        {
            InitUi();
            base.ShowFinished();
        }

        public override void Release()
        {
            // Must mirror the two subscriptions made in Init, or the instance logic keeps calling
            // into a released panel.
            m_iUiLogic.MoudlePlay.LogicUnion.UnionInstance.RefreshBossHp -= BossHpChange;
            m_iUiLogic.MoudlePlay.LogicUnion.UnionInstance.RefreshEmboldenCount -= RefreshEmbolden;
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        private void InitUi()
        {
            // With no boss data the panel is left as it was: no name, HP, inspire or timer refresh
            // happens.
            m_instanceData = m_iUiLogic.GetBossData();
            if (m_instanceData == null)
            {
                return;
            }

            if (m_uiBossName != null)
            {
                m_uiBossName.text = m_instanceData.CopyMasterData.name;
            }
            
            if (m_uiLevelNum != null)
            {

                m_uiLevelNum.text = CTools.GetTextByStrID(m_instanceData.m_nCopyName);
            }

            // Pushes the current values through the same handlers the events use, so the panel is
            // correct before the first event arrives.
            BossHpChange(m_iUiLogic.MoudlePlay.LogicUnion.UnionInstance.BossHp);

            RefreshEmbolden(m_iUiLogic.MoudlePlay.LogicUnion.UnionInstance.EmboldenCount);

            if (m_uiBossSurplusTime != null)
            {
                m_uiBossSurplusTime.text = string.Empty;
                // Starts the per-second timer loop. It runs only when the time label exists,
                // because UpdateTime writes to the label without a check.
                UpdateTime(null);
            }

            // Seconds left until the end. Example: EndTime 1000 and server time 950 give 50, so
            // the countdown effect is scheduled 39 seconds later, at 11 seconds left. At 11 or
            // less it opens right away.
            int nTime = m_iUiLogic.EndTime;
            nTime = nTime - (int)(m_iUiLogic.MoudlePlay.Master.CurServerTime);
            if (nTime <= 11)
            {
                ShwoCountDownEffect(null);
            }
            else
            {
                TimeCallBack.BeginForNormalCallBack(this, nTime-11, ShwoCountDownEffect);
            }
        }

        private void UpdateTime(object iTarget)
        {
            LiteCommon.BLog.E(this, m_iUiLogic.EndTime.ToString());
            // While time remains, redraws the label and re-arms a one-second callback to itself.
            // Once the end time is reached, it clears the label, hides the title and stops all of
            // this owner's callbacks, which also drops a pending countdown callback.
            if (m_iUiLogic.EndTime > m_iUiLogic.MoudlePlay.Master.CurServerTime)
            {
                int nTime = m_iUiLogic.EndTime;
                nTime = nTime - (int)(m_iUiLogic.MoudlePlay.Master.CurServerTime);
                if (nTime < 0) { nTime = 0; }
                if (nTime > 60)
                {
                    m_uiBossSurplusTime.text = CTools.Get00_00TimeFormatBySeconds(nTime);
                }
                else
                {
                    // Under one minute the NGUI colour tag draws the text red: 75 seconds stays
                    // plain, 45 seconds turns red.
                    m_uiBossSurplusTime.text = "[ff0000]" + CTools.Get00_00TimeFormatBySeconds(nTime);
                }

                if (m_uiBossSurplusTimeLabel != null)
                {
                    m_uiBossSurplusTimeLabel.SetActive(true);
                }

                // A second path to the countdown window besides the scheduled one. The IsShowing
                // check keeps either path from reopening the window while it is up.
                if (nTime <= 11 && false == m_iUiLogic.MoudlePlay.UICountDownLogic.IsShowing)
                {
                    m_iUiLogic.MoudlePlay.UICountDownLogic.Open(nTime, E_CountDownType.Activity, 100, 0.7f);
                }

                TimeCallBack.BeginForNormalCallBack(this, 1, UpdateTime);
            }
            else
            {
                m_uiBossSurplusTime.text = string.Empty;
                if (m_uiBossSurplusTimeLabel != null)
                {
                    m_uiBossSurplusTimeLabel.SetActive(false);
                }

                TimeCallBack.StopAllSelf(this);
            }
        }

        /// <summary>
        /// Opens the shared countdown window with the seconds left now, unless it is already
        /// showing.
        /// </summary>
        private void ShwoCountDownEffect(object iTarget)
        {
            int nTime = m_iUiLogic.EndTime;
            nTime = nTime - (int)(m_iUiLogic.MoudlePlay.Master.CurServerTime);

            if (false == m_iUiLogic.MoudlePlay.UICountDownLogic.IsShowing)
            {
                m_iUiLogic.MoudlePlay.UICountDownLogic.Open(nTime, E_CountDownType.Activity, 100, 0.7f);
            }
        }

        /// <summary>
        /// fHp goes straight into the sprite fill, so it is a 0 to 1 fraction; 0.4567 shows 45.67%.
        /// </summary>
        private void BossHpChange(float fHp)
        {
            if (m_instanceData == null)
            {
                return;
            }

            if (m_uiBossHp != null)
            {
                m_uiBossHp.fillAmount = fHp;
            }

            if (m_uiBossHpPercentage != null)
            {
                m_uiBossHpPercentage.text = (fHp * 100).ToString("0.00") + "%";
            }
        }

        /// <summary>
        /// 刷新鼓舞的UI表现
        /// </summary>
        /// <param name="emboldenCount"></param>
        private void RefreshEmbolden(int emboldenCount)
        {
            // The passed count is not used; the info is re-read from the window logic.
            RefreshEmboldenInfo();
          
        }

        private void RefreshEmboldenInfo()
        {
            if (m_iUiLogic == null)
            {
                return;
            }


            // A null cost item means the inspire limit is reached: the max switch shows and the
            // not-max switch hides. Otherwise the reverse happens, and the cost icon and count are
            // filled in.
            ItemNeed needItem = m_iUiLogic.GetInspiresNeedItem();
            if (needItem!=null)
            {
                if(m_uiInspireNeedItemIcon != null && needItem.aItemData != null)
                {
                    SetIcon(m_uiInspireNeedItemIcon, needItem.aItemData.icon);
                }

                if (m_uiInspireNeedItemNum != null)
                {
                    m_uiInspireNeedItemNum.text = needItem.nNumber.ToString();
                }
            }
            if (m_uiInspireUpDetails != null)
            {
                // The bonus is the inspire count times the configured coefficient; 3 inspires with
                // a coefficient of 5 pass 15 into the text.
                m_uiInspireUpDetails.text = CTools.GetTextByStrID(90161382, m_iUiLogic.EmboldenCount * UnionInstanceConfigData.GetData().m_nEmboldenCoefficient);
            }

            SetObjectVisable(m_uiInsprieUpMaxSwitch, needItem == null);
            SetObjectVisable(m_uiUnInsprieUpMaxSwitch, needItem != null);
        }

        /// <summary>
        /// 点击World Boss 鼓舞按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnClickWorldBossInspire(GameObject go)
        {
            if (m_instanceData != null)
            {
                // The request carries the boss data id, so it is sent only after InitUi has loaded
                // that data.
                m_iUiLogic.RequestUnionInstanceEmbolden(m_instanceData.iId);
            }
        }
    }
}
