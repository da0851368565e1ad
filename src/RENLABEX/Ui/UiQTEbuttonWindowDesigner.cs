/*
 * Shows a QTE button for the logic's task. A press plays the logic's sound if one is set, sends a
 * commit-task message with the task id, and registers a handler for result message 328 that closes
 * the window. In the first world, Update also presses the button automatically every 3 seconds.
 * Each frame, Update steps the child particle systems with unscaled time.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    /// <summary>
    /// qte BUTTON
    /// </summary>
    public class UiQTEbuttonWindowDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("QTEButton")]
        private UIButton m_QTE;
        [SerializeField]
        [Tooltip("按钮图片")]
        private GameObject m_ButtonBG;

        private bool ButtonEffectKey;
        private UiQTEbuttonWindowLogic    m_uiLogic;

        private ParticleSystem[] m_arrParticleSystem;

        private float m_fTime = 3;
 
        public override void Init()
        {
            // The countdown restarts at 3 seconds on each Init.
            m_fTime = 3;
            m_uiLogic = (UiQTEbuttonWindowLogic)UiLogic;

            // Without the typed logic, nothing is wired and base.Init is not called.
            if(m_uiLogic == null)
                return;

            if (m_QTE != null) {
                UIEventListener.Get(m_QTE.gameObject).onClick = this.QTE;
            }

            // Task 7000340 hides the button image; any other task shows it.
            if(m_uiLogic.m_nTaskID == 7000340) {
                if(m_ButtonBG != null) {
                    m_ButtonBG.SetActive(false);
                }
            }
            else if(m_ButtonBG != null) {
                m_ButtonBG.SetActive(true);
            }

            if (m_QTE != null) {
                // ButtonEffectKey receives the effect key that Release uses to remove the effect.
                LoadUiEffect(91101319, m_QTE.transform, ref this.ButtonEffectKey);
            }


            base.Init();
        }

        /// <summary>
        /// Called with the clicked object, or with null from the countdown in Update; go is not
        /// used.
        /// </summary>
        private void QTE(GameObject go)
        {
            //播放按下QTE音效
            if (m_uiLogic.m_nMusicID != 0)
            {
                m_uiLogic.m_aMoudlePlay.Master.AudioPlay.Play(m_uiLogic.m_nMusicID, CLogicAudioPlay.AudioType.OneShot_V);
            }

            // 向服务器发送提交任务信息
            message.CCommitTaskMsg327 iCCommitTaskMsg327 = new message.CCommitTaskMsg327();
            iCCommitTaskMsg327.taskId = m_uiLogic.m_nTaskID;
            ATPackage.Instance.SendToServer(iCCommitTaskMsg327, CGameMaster.Instance.NetGame,null);

            // 注册提交任务返回
            ATPackage.Instance.RegistResponseCallback<message.SCommitTaskResultMsg328>(328, this.OnCommitResult); 
        }

        public void Update()
        {
            if(m_uiLogic == null)
                return;

            // The particle systems are fetched on first use, and fetched again each frame while
            // none are found.
            if(m_arrParticleSystem == null || m_arrParticleSystem.Length <= 0)
            {
                m_arrParticleSystem = this.gameObject.GetComponentsInChildren<ParticleSystem>();
            }
            if (m_arrParticleSystem != null)
            {
                for (int i = 0; i < m_arrParticleSystem.Length; i++)
                {
                    // Unscaled time keeps the effects moving when the time scale is slowed or
                    // zero; restart false continues each system from its current state.
                    m_arrParticleSystem[i].Simulate(Time.unscaledDeltaTime, true, false);
                }
            }

            if(CGameMaster.Instance.MoudlePlay != null && CGameMaster.Instance.MoudlePlay.World != null && CGameMaster.Instance.MoudlePlay.World.IsFirstWorld())
            {
                // The countdown uses scaled time, unlike the particles.
                m_fTime -= Time.deltaTime;
                if (m_fTime <= 0)
                {
                    // The countdown is reset after it runs out, so QTE sends a commit at most once
                    // per countdown until the reply closes the panel.
                    m_fTime = 3;
                    QTE(null);
                }
            }
        }

        /// <summary>
        /// Any 328 result closes the window; its content is not read.
        /// </summary>
        private void OnCommitResult(message.SCommitTaskResultMsg328 obj)
        {
            if (m_uiLogic != null)
            {
                m_uiLogic.Close();
            }
        }

        /// <summary>
        /// Removes the loaded button effect after the base release.
        /// </summary>
        public override void Release()
        {
            base.Release();
            if (m_QTE != null)
            {
                RemoveUiEffect(91101319, m_QTE.transform, ref this.ButtonEffectKey);
            }
        }
    }
}
