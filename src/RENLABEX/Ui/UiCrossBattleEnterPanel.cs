/*
 * Shows either a normal effect or a celebration effect on a main-window function button, depending
 * on whether the celebration boss refresh is open. Init subscribes SetupEffectState to the
 * celebration refresh and close events, Release unsubscribes, and SetDataAfter re-evaluates. While
 * the celebration is open, a one-shot timer re-runs the check just after the activity end time, so
 * the effects switch back even if no event arrives.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    public class UiCrossBattleEnterPanel
        : UiMainWndFuncButtonPanle
    {
        #region 属性
        [SerializeField]
        [Header("常态特效挂点")]
        private GameObject m_objEffect;
        [SerializeField]
        [Header("活动态特效挂点")]
        private GameObject m_objEffectActivity;
        #endregion

        #region Unity3D
        #endregion

        #region 方法
        public override void Init()
        {
            base.Init();
            // Each handler is removed before it is added, so calling Init again still leaves
            // exactly one subscription per event.
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.EventCelebrationInfoRefresh -= SetupEffectState;
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.EventCelebrationInfoRefresh += SetupEffectState;
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.EventCloseCelebration -= SetupEffectState;
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.EventCloseCelebration += SetupEffectState;
            SetupEffectState();
        }
        public override void Release()
        {
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.EventCelebrationInfoRefresh -= SetupEffectState;
            CGameMaster.Instance.MoudlePlay.LogicOperateActivity.EventCloseCelebration -= SetupEffectState;
            base.Release();
        }

        public override void SetDataAfter()
        {
            base.SetDataAfter();
            SetupEffectState();
        }

        private void SetupEffectState()
        {
            bool bActivity = CGameMaster.Instance.MoudlePlay.LogicOperateActivity.IsCelebrationBossRefreshOpen;
            // The two anchors are always set to opposite states, so exactly one effect shows when
            // both are assigned.
            CTools.SetActive(m_objEffect, !bActivity);
            CTools.SetActive(m_objEffectActivity, bActivity);
            if (bActivity)
            {
                long lnEndTime = CGameMaster.Instance.MoudlePlay.LogicOperateActivity.FireworkCelebrationInfo.CelebrationBossRefreshInfo.ActivityEndTime;
                // The end time is in seconds and server time in milliseconds, so integer division
                // aligns them and the extra 1 moves the check past the end. For example, end 1000
                // and server time 995500 ms give 1000 - 995 + 1 = 6 seconds.
                int nEnd = (int)(lnEndTime - CGameMaster.Instance.CurServerTimeMS / 1000) + 1;
                if(nEnd > 0)
                {
                    // Earlier timers are cleared so only one pending re-check exists for this
                    // panel.
                    TimeCallBack.StopAllSelf(this);
                    TimeCallBack.BeginForNormalCallBack(this, nEnd, RefreshState, TimeCallBack.E_Style.E_Style_Once);
                }
            }
        }

        private void RefreshState(object iTarget)
        {
            SetupEffectState();
        }
        #endregion

    }
}
