/*
 * Shows the matching status while InstanceLogic has a match target. Init subscribes to
 * EventRefreshMatchState and to the main window's hide-tips event, and asks the main window to
 * hide its tips button. ShowFinished and every refresh event rebuild the target and detail labels,
 * then restart a one-second repeating timer that shows the elapsed matching time. When that time
 * reaches the configured limit, the timer stops and a cancel message is sent. The cancel button
 * opens a confirmation box whose callback is CancelMatch. Release undoes the subscriptions,
 * restores the tips button and stops the timer.
 */
using System.Text;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;


namespace RENLABEX.Ui
{
    /// <summary>  
    /// 副本匹配界面  
    /// </summary>  
    [BomberUiPanelEditor]
    public class UiMainInstanceMatchingDesigner : NGUIDesignerBase
    {
        /// <summary>  
        /// 取消匹配按钮  
        /// </summary>  
        [SerializeField]
        private UIButton m_aCancelMatchingBtn;

        /// <summary>  
        /// 匹配目标类型  
        /// </summary>  
        [SerializeField]
        private UILabel m_aMatchingTargetLabel;

        /// <summary>  
        /// 匹配详细描述  
        /// </summary>  
        [SerializeField]
        private UILabel m_aMatchingDetailLabel;

        /// <summary>  
        /// 匹配冷却时间  
        /// </summary>  
        [SerializeField]
        private UILabel m_aMatchingCDLabel;

        /// <summary>
        /// 动画按钮
        /// </summary>
        [SerializeField, Tooltip("动画按钮")]
        private TweenPosition m_uiTipsbuttonTween;
 
        private UiMainInstanceMatchingLogic m_iUiLogic;
        /// <summary>
        /// Used only as the owner key for TimeCallBack, so StopAllSelf(m_timer) cancels this
        /// countdown and nothing else the designer owns.
        /// </summary>
        private TimeCallBack.Timer m_timer = new TimeCallBack.Timer();

        public override void Init()
        {
            base.Init();

            m_iUiLogic = (UiMainInstanceMatchingLogic)UiLogic;

            // Removed again in Release, so refreshes stop reaching this designer after it is
            // released.
            m_iUiLogic.MoudlePlay.InstanceLogic.EventRefreshMatchState += RefreshMatchState;

            if (null != m_aCancelMatchingBtn)
            {
                UIEventListener.Get(m_aCancelMatchingBtn.gameObject).onClick += OnClickCancelMatchingBtn;
            }

            if (null != m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive)
            {
                // Passing (false, false) here is undone by (true, false) in Release and in
                // CancelMatch.
                m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive(false,false);
            }

            if (null != m_iUiLogic.MoudlePlay.UIMainWnd)
            {
                m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbutton += HideTipsbutton;
            }
        }

        public override void Release()
        {
            m_iUiLogic.MoudlePlay.InstanceLogic.EventRefreshMatchState -= RefreshMatchState;

            if (null != m_aCancelMatchingBtn)
            {
                UIEventListener.Get(m_aCancelMatchingBtn.gameObject).onClick -= OnClickCancelMatchingBtn;
            }

            if (null != m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive)
            {
                m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive(true, false);
            }
            if (null != m_iUiLogic.MoudlePlay.UIMainWnd && null != m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbutton)
            {
                m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbutton -= HideTipsbutton;
            }

            // Without this, the repeating callback would keep running after release.
            TimeCallBack.StopAllSelf(m_timer);

            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // This is the first fill of the labels and the first start of the countdown once the
            // window is visible.
            RefreshMatchState();
        }

        private void RefreshMatchState()
        {
            // With no target, the window closes itself and no timer is started.
            if (m_iUiLogic.MoudlePlay.InstanceLogic.CurMatchTargetType == E_MatchTargetType.None)
            {
                m_iUiLogic.Close();
                return;
            }

            switch (m_iUiLogic.MoudlePlay.InstanceLogic.CurMatchTargetType)
            {
                case E_MatchTargetType.Instance:
                    {
                        if (null != m_aMatchingTargetLabel && TxtData.Dict.ContainsKey(90091149))
                        {
                            m_aMatchingTargetLabel.text = TxtData.Dict[90091149].Txt;
                        }

                        // Instance id 0 builds the detail from a fixed text plus a difficulty text
                        // chosen by MatchingDiffId 0 to 4. Any other diff id appends no difficulty
                        // text, so only the parentheses appear.
                        if (0 == m_iUiLogic.MoudlePlay.InstanceLogic.MatchingInstanceId)
                        {
                            StringBuilder instanceDiffName = new StringBuilder();
                            if (TxtData.Dict.ContainsKey(90091151))
                            {
                                instanceDiffName.Append(TxtData.Dict[90091151].Txt).Append("(");
                            }

                            if (0 == m_iUiLogic.MoudlePlay.InstanceLogic.MatchingDiffId && TxtData.Dict.ContainsKey(90090015))
                            {
                                instanceDiffName.Append(TxtData.Dict[90090015].Txt);
                            }
                            else if (1 == m_iUiLogic.MoudlePlay.InstanceLogic.MatchingDiffId && TxtData.Dict.ContainsKey(90090016))
                            {
                                instanceDiffName.Append(TxtData.Dict[90090016].Txt);
                            }
                            else if (2 == m_iUiLogic.MoudlePlay.InstanceLogic.MatchingDiffId && TxtData.Dict.ContainsKey(90090017))
                            {
                                instanceDiffName.Append(TxtData.Dict[90090017].Txt);
                            }
                            else if (3 == m_iUiLogic.MoudlePlay.InstanceLogic.MatchingDiffId && TxtData.Dict.ContainsKey(90090018))
                            {
                                instanceDiffName.Append(TxtData.Dict[90090018].Txt);
                            }
                            else if (4 == m_iUiLogic.MoudlePlay.InstanceLogic.MatchingDiffId && TxtData.Dict.ContainsKey(90090019))
                            {
                                instanceDiffName.Append(TxtData.Dict[90090019].Txt);
                            }
                            instanceDiffName.Append(")");

                            if (null != m_aMatchingDetailLabel)
                            {
                                m_aMatchingDetailLabel.text = instanceDiffName.ToString();
                            }
                        }
                        else
                        {
                            StringBuilder instanceDiffName = new StringBuilder();
                            // A nonzero id shows the group name and the difficulty name as
                            // "name(difficulty)". If the instance or group table lacks the key,
                            // the detail label keeps its previous text.
                            if (InstanceData.Dict.ContainsKey(m_iUiLogic.MoudlePlay.InstanceLogic.MatchingInstanceId))
                            {
                                InstanceData insData = InstanceData.Dict[m_iUiLogic.MoudlePlay.InstanceLogic.MatchingInstanceId];
                                if (InstanceGroupData.Dict.ContainsKey(insData.belong_group_id))
                                {
                                    InstanceGroupData groupData = InstanceGroupData.Dict[insData.belong_group_id];
                                    //  名字 +（ 难度名字 ）  
                                    instanceDiffName.Append(CTools.GetTextByStrID(groupData.instance_group_name)).Append("(")
                                                    .Append(CTools.GetTextByStrID(insData.difficulty_name)).Append(")");
                                    if (null != m_aMatchingDetailLabel)
                                    {
                                        m_aMatchingDetailLabel.text = instanceDiffName.ToString();
                                    }
                                }
                            }
                        }
                    }
                    break;
                case E_MatchTargetType.Invade:
                    {
                        if (null != m_aMatchingTargetLabel && TxtData.Dict.ContainsKey(90091150))
                        {
                            m_aMatchingTargetLabel.text = TxtData.Dict[90091150].Txt;
                        }
                        if (null != m_aMatchingDetailLabel)
                        {
                            // The detail text depends on whether the invade is passive or active.
                            // Any other invade type leaves the label unchanged.
                            if (m_iUiLogic.MoudlePlay.InstanceLogic.InvadeType == E_InvadeType.E_InvadeType_Passive && TxtData.Dict.ContainsKey(90091152))
                           {
                               m_aMatchingDetailLabel.text = TxtData.Dict[90091152].Txt;
                           }
                           else if (m_iUiLogic.MoudlePlay.InstanceLogic.InvadeType == E_InvadeType.E_InvadeType_Active && TxtData.Dict.ContainsKey(90091153))
                           {
                               m_aMatchingDetailLabel.text = TxtData.Dict[90091153].Txt;
                           }
                        }
                        
                    }
                    break;
                default:
                    break;
            }

            // Stopping first keeps repeated refresh events from stacking timers. The direct call
            // shows the time at once instead of a second later.
            TimeCallBack.StopAllSelf(m_timer);
            refreshMatchingCDTime(m_timer);
            TimeCallBack.BeginForNormalCallBack(m_timer, 1.0f, refreshMatchingCDTime, TimeCallBack.E_Style.E_Style_Repeat);
        }

        private void refreshMatchingCDTime(object iTarget)
        {
            // The config value is multiplied by 1000 before it is compared with
            // MatchingPassCDTime. For example, a value of 60 gives a threshold of 60000.
            if (m_iUiLogic.MoudlePlay.InstanceLogic.MatchingPassCDTime >= GameConfigData.Get().worldcopy_match_time * 1000)
            {
                TimeCallBack.StopAllSelf(m_timer);
                // The timer is stopped before the cancel message is sent, so the message goes out
                // only once per countdown.
                m_iUiLogic.MoudlePlay.InstanceLogic.SendCancelMatchMsg();
            }
            else
            {
                if (null != m_aMatchingCDLabel)
                {
                    // Below the limit, the label shows the elapsed time formatted by
                    // Get00_00TimeFormat.
                    m_aMatchingCDLabel.text = CTools.Get00_00TimeFormat(m_iUiLogic.MoudlePlay.InstanceLogic.MatchingPassCDTime);
                }
            }
        }

        private void OnClickCancelMatchingBtn(GameObject go)
        {
            if (null != m_iUiLogic)
            {
                // Each target type gets its own confirmation text, both leading to CancelMatch.
                // With no target, no box opens.
                if (m_iUiLogic.MoudlePlay.InstanceLogic.CurMatchTargetType == E_MatchTargetType.Instance)
                {
                    m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90090729, CancelMatch, string.Empty);
                }
                else if (m_iUiLogic.MoudlePlay.InstanceLogic.CurMatchTargetType == E_MatchTargetType.Invade)
                {
                   m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90090724, CancelMatch, string.Empty);
                }      
            }
        }

        private void CancelMatch()
        {       
            m_iUiLogic.CancelMatch();         
            if (null != m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive)
            {
                // After cancelling, the tips button is shown again the same way Release does it.
                m_iUiLogic.MoudlePlay.UIMainWnd.EventHideTipsbuttonActive(true, false);
            }          
        }

        /// <summary>
        /// When key is true, the button is activated and, unless direct is set, tweens forward.
        /// With key false and direct true, it is deactivated at once. With key false and direct
        /// false, it stays active and the tween plays in reverse.
        /// </summary>
        void HideTipsbutton(bool key, bool direct)
        {
            if (m_uiTipsbuttonTween != null)
            {
                if (direct || key)
                {
                    m_uiTipsbuttonTween.gameObject.SetActive(key);
                }
                if (!direct)
                {
                    if (!key)
                    {
                        m_uiTipsbuttonTween.PlayReverse();
                    }
                    else
                    {
                        m_uiTipsbuttonTween.PlayForward();
                    }
                }
            } 
        }
    }
}
