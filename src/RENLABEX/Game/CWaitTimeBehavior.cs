/*
 * Waits a given number of seconds, counting down by Time.deltaTime on each unpaused frame. It then
 * replaces itself with a new CTaskGuideBehavior through CTaskAutoSystem, so the task dispatch runs
 * again. Entering always succeeds.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Game
{
    public class CWaitTimeBehavior : CTaskDoBehavior
    {
        private float m_fTime;

        private bool m_bPause;

        public CWaitTimeBehavior(float fTime)
        {
            m_fTime = fTime;
        }

        protected override bool Enter()
        {
            return true;
        }

        protected override void Exit()
        {
            m_fTime = 0f;
        }

        protected override void Pause()
        {
            m_bPause = true;
        }

        protected override void Resume()
        {
            m_bPause = false;
        }

        protected override void Update()
        {
            if (m_bPause)
            {
                return;
            }

            m_fTime -= Time.deltaTime;

            // The check is at or below zero, so a zero or negative time switches on the first
            // unpaused update.
            if (m_fTime <= 0)
            {
                CTaskGuideBehavior aBehavior = new CTaskGuideBehavior();
                RENLABEX.Engine.Singleton<CTaskAutoSystem>.Instance.ChangeBehavior(aBehavior);
            }
        }
    }
}
