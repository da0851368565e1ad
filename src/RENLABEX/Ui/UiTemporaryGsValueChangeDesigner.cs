/*
 * Pops up a short-lived display of a power change. ShowFinished compares the logic's old and
 * current values and closes at once when they are equal. Otherwise it calls RefreshRoleGsValue,
 * which Init also subscribes to the role's change event. That method shows the rise or fall node,
 * writes the size of the change, counts the number labels from the old value to the new one over
 * one second and schedules a close after three seconds. Release stops both timers and
 * unsubscribes.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiTemporaryGsValueChangeDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("战力")]
        UILabel[] m_uiLabelGsValue;
        [SerializeField]
        [Tooltip("移动动画")]
        UIPlayTween m_playTween;
        [Header("上升下降要显示的节点")]
        public GameObject m_ShowRiseNode;
        public GameObject m_ShowFallNode;

        [SerializeField]
        [Tooltip("总战力数Table")]
        UITable m_uiTableAdd;
        [SerializeField]
        [Tooltip("增加战力数label")]
        UILabel m_uiLabelASameGSNum;
        [SerializeField]
        [Tooltip("减少战力数label")]
        UILabel m_uiLabelReduceSameGSNum;
        [SerializeField]
        [Tooltip("增加战力数Table")]
        UITable m_uiTableAnchor;

        UiTemporaryGsValueChangeLogic m_iUiLogic;
        int m_nOldValue;
        int m_nNowGsValue;

        /// <summary>
        /// Each timer object is the key for its own StopAllSelf call, so the close delay and the
        /// count-up can be stopped separately.
        /// </summary>
        private TimeCallBack.Timer m_GsTimer = new TimeCallBack.Timer();
        /// <summary>
        /// Drives the count-up between the old and new values.
        /// </summary>
        private TimeCallBack.Timer m_GsValueChange = new TimeCallBack.Timer();

        public override void Init()
        {
            m_iUiLogic = UiLogic as UiTemporaryGsValueChangeLogic;
            RENLABEX.Game.CRoleInfo role = m_iUiLogic.MoudlePlay.RoleInfo;
            role.EventRefreshGsValueForNewUnionWar += RefreshRoleGsValue;
            base.Init();
        }

        public override void ShowFinished()
        {
            if (m_iUiLogic.OldBattleValue != m_iUiLogic.CurBattleValue)
            {
                RefreshRoleGsValue(m_iUiLogic.OldBattleValue, m_iUiLogic.CurBattleValue);
            }
            else
            {
                m_iUiLogic.Close();
            }
            base.ShowFinished();
        }

        private void RefreshRoleGsValue(int nOldValue, int nNowGsValue)
        {
            if(m_ShowRiseNode!=null)
            {
                // Equal values hide both the rise and the fall node.
                m_ShowRiseNode.SetActive(nNowGsValue>nOldValue);
            }
            if (m_ShowFallNode != null)
            {
                m_ShowFallNode.SetActive(nNowGsValue<nOldValue);
            }
            m_nOldValue = nOldValue;
            m_nNowGsValue = nNowGsValue;
            // Both branches show the size of the change. For example, an old value of 1200 and a
            // new one of 1150 give 50, shown with the fall node.
            int _changeNum = nNowGsValue - nOldValue;
            if (_changeNum > 0)
            {
                for (int i = 0; i < m_uiLabelGsValue.Length; i++)
                {
                    if (m_uiLabelGsValue[i] != null)
                    {
                        m_uiLabelGsValue[i].text = _changeNum.ToString();
                    }
                }
            }
            else
            {
                for (int i = 0; i < m_uiLabelGsValue.Length; i++)
                {
                    if (m_uiLabelGsValue[i] != null)
                    {
                        m_uiLabelGsValue[i].text = Mathf.Abs(_changeNum).ToString();
                    }
                }
            }
            
            if (m_uiTableAdd != null)
            {
                m_uiTableAdd.Reposition();
            }
            PlayTween(nNowGsValue > nOldValue);
            // Calling this again on a new event restarts the one-second count-up on the same
            // timer.
            TimeCallBack.BeginForFactorCallBack(m_GsValueChange, 1.0f, GsAnimationCallBack);
        }

        private void GsAnimationCallBack(object itarget, float ffactor)
        {
            // Interpolates linearly and truncates: old 1000, new 1200 and factor 0.5 give 1100,
            // written to both labels.
            float _time = m_nOldValue + (m_nNowGsValue - m_nOldValue) * ffactor;
            if(m_uiLabelASameGSNum!=null)
            {
                m_uiLabelASameGSNum.text=((int)_time).ToString();
            }
            if(m_uiLabelReduceSameGSNum!=null)
            {
                m_uiLabelReduceSameGSNum.text=((int)_time).ToString();
            }
        }

        private void PlayTween(bool raise)
        {
            if (m_playTween != null)
            {
                // The three-second close is scheduled only here, so it runs only when m_playTween
                // is set.
                TimeCallBack.BeginForNormalCallBack(m_GsTimer, 3.0f, CloseGs, TimeCallBack.E_Style.E_Style_Once);
                m_playTween.resetOnPlay = true;

                m_playTween.Play(true);
            }
        }

        public override void Release()
        {
            // Both timers stop before the event is removed, so neither calls back into a released
            // designer.
            TimeCallBack.StopAllSelf(m_GsTimer);
            TimeCallBack.StopAllSelf(m_GsValueChange);
            RENLABEX.Game.CRoleInfo role = m_iUiLogic.MoudlePlay.RoleInfo;
            role.EventRefreshGsValueForNewUnionWar -= RefreshRoleGsValue;
            base.Release();
        }

        private void CloseGs(object iTarget)
        {
            // Also stops the count-up so the labels stop changing as the window closes.
            TimeCallBack.StopAllSelf(m_GsTimer);
            TimeCallBack.StopAllSelf(m_GsValueChange);
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }

    }
}
