// 描 述：组队副本准备、结果等倒计时。
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Shows a countdown whose values the logic pushes one tick at a time through
    /// EventUpdateLadderStartCountDown. In union-war mode each tick swaps in an effect chosen by
    /// GetEffectId. Otherwise the label shows the text from ProcessContent, and its tweens restart.
    /// </summary>
    public class UiCountDownDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("倒计时的文本")]
        private UILabel m_uiLadderStartCountDown = null;
        
        [SerializeField,Tooltip("倒计时的动画")]
        private List<UITweener> m_UiCountDownTime = null;
        [SerializeField, Tooltip("公会战倒计时特效挂点")]
        private UiEffectLoadPanel m_uiUnionWarCountDownEffect;
        private UiCountDownLogic m_iUiLogic = null;
        /// <summary>
        /// Set by the first ProcessContent call and cleared in Release, so each showing begins with
        /// the first-show text.
        /// </summary>
        private bool bFirstShowed = false;//第一次显示

        /// <summary>
        /// Delay given to each tween on every tick except the one at zero, which uses the logic's
        /// fLastEffectTime instead.
        /// </summary>
        [SerializeField]
        [Header("Tween动画Delay时间（除最后一次外）")]
        private float m_NormalCountdownDelayTime=0.7f;
        public override void Init()
        {
            // The event is hooked only when the cast logic exists. The label starts hidden until a
            // tick shows it.
            m_iUiLogic = (UiCountDownLogic)UiLogic;
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventUpdateLadderStartCountDown += UpdateLadderStartContDown;
            }
            base.Init();
            CommonDesigner.SetObjectVisable(m_uiLadderStartCountDown, false);
        }
      
        private void UpdateLadderStartContDown(int nCountDownTime)
        {
            
            // Union-war mode hides the label and uses the effect instead.
            if (m_iUiLogic.IsUnionWarCountDown)
            {
                if (m_uiLadderStartCountDown != null)
                    CTools.SetActive(m_uiLadderStartCountDown.gameObject, false);
                
                // Visible while the count lies in the range from 0 up to nMaxContinueTime,
                // excluding nMaxContinueTime. Example: with a maximum of 10, ticks 9 down to 0
                // show and 10 does not.
                bool bIsShow = nCountDownTime < m_iUiLogic.nMaxContinueTime && nCountDownTime >= 0;

                // Breach countdowns hide the effect at zero; trial countdowns hide it on every
                // tick.
                if ((bIsShow && nCountDownTime == 0 &&
                     m_iUiLogic.eCountDownType == E_CountDownType.BreachCountDown) ||
                    m_iUiLogic.eCountDownType == E_CountDownType.TrialCountDown)
                {
                    bIsShow = false;
                }
                if (m_uiUnionWarCountDownEffect != null)
                {
                    // The effect is set on every tick, even hidden ones. Counts outside 0 to 10
                    // get ID 0 from GetEffectId.
                    m_uiUnionWarCountDownEffect.SetEffectIdAndParent(GetEffectId(nCountDownTime),null,true);
                    m_uiUnionWarCountDownEffect.SetActive(bIsShow);
                }
               
            }
            else
            {
                if (m_uiLadderStartCountDown != null)
                {
                    // Once the label is hidden, a tick at or below zero does not bring it back.
                    if (!m_uiLadderStartCountDown.gameObject.activeSelf && nCountDownTime <= 0)
                        return;
                    bool bShow = nCountDownTime < m_iUiLogic.nMaxContinueTime && nCountDownTime >= 0;
                    // At zero, trial and breach countdowns hide the label instead of showing end
                    // text.
                    if (bShow && nCountDownTime == 0)
                    {
                        if (m_iUiLogic.eCountDownType == E_CountDownType.TrialCountDown
                            || m_iUiLogic.eCountDownType == E_CountDownType.BreachCountDown)
                        {
                            bShow = false;
                        }
                    }

                    // ProcessContent runs even when the label will be hidden, so the first-show
                    // flag advances on the first tick that gets past the check above.
                    string strCountDownTime = ProcessContent(nCountDownTime);
                    CommonDesigner.SetObjectVisable(m_uiLadderStartCountDown.gameObject, bShow);
                    m_uiLadderStartCountDown.text = strCountDownTime;

                    if (m_UiCountDownTime != null)
                    {
                        for (int i = 0; i < m_UiCountDownTime.Count; i++)
                        {
                            if (m_UiCountDownTime[i] != null)
                            {
                                if (nCountDownTime == 0)
                                {
                                    //9.26倒计时Tween动画优化，展示最后一次数字展示后等待时间与战斗开始时间一致
                                    m_UiCountDownTime[i].delay = m_iUiLogic.fLastEffectTime;
                                }
                                else
                                {
                                    //10.17倒计时Tween动画优化需求改为0.7秒每次
                                    m_UiCountDownTime[i].delay = m_NormalCountdownDelayTime;
                                }
                                // Resetting before Play restarts the tween for the new number even
                                // if the previous one is still running.
                                m_UiCountDownTime[i].ResetToBeginning();
                                m_UiCountDownTime[i].Play();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the label text in three tiers. The first call returns the first-show text and
        /// sets bFirstShowed. If that text is empty, the same call falls through to the end text at
        /// zero, then to the plain number. Example: a PkCountDown first ticked at 3 has no
        /// first-show text, so it shows 3, and at 0 it shows its end text. A TrialCountDown shows G
        /// on its first tick, then numbers.
        /// </summary>
        private string ProcessContent(int nCountDownTime)
        {
            string strContent = string.Empty;

            if (string.IsNullOrEmpty(strContent))
            {
                if (!bFirstShowed)
                {
                    strContent = OnFirstShow();
                    bFirstShowed = true;
                }
            }

            if (string.IsNullOrEmpty(strContent))
            {
                if (bFirstShowed)
                {
                    if (nCountDownTime == 0)
                    {
                        strContent = OnEndShow();
                    }
                }
            }

            if (string.IsNullOrEmpty(strContent))
            {
                if (bFirstShowed)
                {
                    strContent = OnTimeShow(nCountDownTime);
                }
            }

            return strContent;
        }

        /// <summary>
        /// Only three types have first-show text; the rest return empty and fall through to the
        /// later tiers.
        /// </summary>
        private string OnFirstShow()
        {
            switch (m_iUiLogic.eCountDownType)
            {
                case E_CountDownType.GetHangCountDown:
                    {
                        return CTools.GetTextByStrID(90175385); //"挂机收益准备中..."
                    }
                case E_CountDownType.GetDestinyCountDown:
                    {
                        return CTools.GetTextByStrID(90175387);  //"命定收益准备中..."
                    }
                case E_CountDownType.TrialCountDown:
                    {
                        return "G";
                    }
                default:
                    break;
            }

            return string.Empty;
        }
        /// <summary>
        /// Text shown when the count reaches zero. Types not listed return empty, so ProcessContent
        /// shows 0 instead. MaxContinueTimeCountDown shows nMaxContinueTime itself.
        /// </summary>
        private string OnEndShow()
        {
            switch (m_iUiLogic.eCountDownType)
            {
                case E_CountDownType.PkCountDown:
                    {
                        return CTools.GetTextByStrID(90175384);        //"砸个稀巴烂！" 
                    }
                case E_CountDownType.TeamFBForceCountDown:  //5人强制退本倒计时 也显示"开始战斗！"
                case E_CountDownType.TeamFBStartCountDown:
                    {
                        return CTools.GetTextByStrID(90175383);   //"开始战斗" 
                    }
                case E_CountDownType.GetHangCountDown:
                case E_CountDownType.GetDestinyCountDown:
                    {
                        return CTools.GetTextByStrID(90175386);  //"收益为0,时间过短"
                    }
                case E_CountDownType.StroyCountDown:
                    {
                        return CTools.GetTextByStrID(90175388);  // "剧情开始"
                    }
                // The union-war types share one text ID and differ only in the index passed to it,
                // from 1 to 10.
                case E_CountDownType.UnionWarShortPrepare:
                    {
                        return CTools.GetTextByStrID(90191299,1);//"战斗开始"
                    }
                case E_CountDownType.UnionWarShortAssult:
                    {
                        return CTools.GetTextByStrID(90191299, 2);//"战斗开始"
                    }
                case E_CountDownType.UnionWarShortClash:
                    {
                        return CTools.GetTextByStrID(90191299, 3);//"战斗开始"
                    }
                case E_CountDownType.UnionWarShortSenjou:
                    {
                        return CTools.GetTextByStrID(90191299, 4);//"战斗开始"
                    }
                case E_CountDownType.UnionWarShortExtremitySenjou:
                    {
                        return CTools.GetTextByStrID(90191299, 5);//"战斗开始"
                    }
                case E_CountDownType.UnionWarAnimation:
                    {
                        return CTools.GetTextByStrID(90191299, 6);//"战斗开始"
                    }
                case E_CountDownType.UnionWarAnimationAssult:
                    {
                        return CTools.GetTextByStrID(90191299, 7);//"战斗开始"
                    }
                case E_CountDownType.UnionWarAnimationClash:
                    {
                        return CTools.GetTextByStrID(90191299, 8);//"战斗开始"
                    }
                case E_CountDownType.UnionWarAnimationSenjou:
                    {
                        return CTools.GetTextByStrID(90191299, 9);//"战斗开始"
                    }
                case E_CountDownType.UnionWarAnimationExtremitySenjou:
                    {
                        return CTools.GetTextByStrID(90191299, 10);//"战斗开始"
                    }
                case E_CountDownType.MaxContinueTimeCountDown:
                    {
                        return m_iUiLogic.nMaxContinueTime.ToString();
                    }
                default:
                    break;
            }

            return string.Empty;
        }
        /// <summary>
        /// Trial countdowns show G for 11 and above and the number below that; other types always
        /// show the number.
        /// </summary>
        private string OnTimeShow(int time)
        {
            switch (m_iUiLogic.eCountDownType)
            {
                case E_CountDownType.TrialCountDown:
                    if (time >= 11)
                    {
                        return "G";
                    }
                    else
                    {
                        return time.ToString();
                    }
                default:
                    return time.ToString();
            }
        }

        /// <summary>
        /// Maps each count from 1 to 10 to its own effect ID, with higher counts getting lower IDs.
        /// Zero has an effect only for PkCountDown and TrialEffectCountDown; every other case
        /// returns 0.
        /// </summary>
        private int GetEffectId(int time)
        {
            int nEffectId = 0;
            switch (time)
            {
                case 0:
                    if (m_iUiLogic.eCountDownType == E_CountDownType.PkCountDown)
                    {
                        nEffectId = 91101377;//ok光效
                    }
                    else if (m_iUiLogic.eCountDownType == E_CountDownType.TrialEffectCountDown)
                    {
                        nEffectId = 91101414;
                    }
                    
                    break;
                case 1:
                    nEffectId = 91101376;
                    break;
                case 2:
                    nEffectId = 91101375;
                    break;
                case 3:
                    nEffectId = 91101374;
                    break;
                case 4:
                    nEffectId = 91101373;
                    break;
                case 5:
                    nEffectId = 91101372;
                    break;
                case 6:
                    nEffectId = 91101371;
                    break;
                case 7:
                    nEffectId = 91101370;
                    break;
                case 8:
                    nEffectId = 91101369;
                    break;
                case 9:
                    nEffectId = 91101368;
                    break;
                case 10:
                    nEffectId = 91101367;
                    break;
                default:
                    break;
            }
            return nEffectId;
        }

        public override void ShowFinished()
        {
            // Pushes the current LeftTime once so the display is set before the logic's next tick.
            UpdateLadderStartContDown(m_iUiLogic.LeftTime);
            base.ShowFinished();
        }

        public override void Release()
        {
            // Reset so the next showing starts with the first-show text again.
            bFirstShowed = false;
            if (m_uiUnionWarCountDownEffect != null)
            {
                m_uiUnionWarCountDownEffect.Release();
            }
            if (m_iUiLogic != null)
            {
                // Unsubscribing stops a released designer from receiving further ticks.
                m_iUiLogic.EventUpdateLadderStartCountDown -= UpdateLadderStartContDown;
            }
            
            base.Release();
        }
    }
}
