/*
 * Runs a two-step skip confirmation: the skip button reveals the confirm group, cancel hides it
 * again, and confirm releases AGodData, sends a task commit to the server and closes the panel.
 * Init wires the three click handlers, so no button responds until it has run.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    public class UiJumpOverDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("按钮")]
        private GameObject m_JumpOver;
        [SerializeField]
        [Tooltip("跳过总挂点")]
        private GameObject m_JumpRoot;
        [SerializeField]
        [Tooltip("取消")]
        private GameObject m_JumpBack;
        [SerializeField]
        [Tooltip("确定")]
        private GameObject m_JumpOk;


        private UiJumpOverLogic    m_uiLogic;

        public override void Init()
        {
            // A direct cast, so a UiLogic of any other type throws here instead of yielding null.
            m_uiLogic = (UiJumpOverLogic)UiLogic;

            // Each button field is optional; a null one just leaves that button without a handler.
            if(m_JumpOver != null)
            {
                UIEventListener.Get(m_JumpOver.gameObject).onClick = this.JumpOver;
            }

            if (m_JumpBack != null) {
                UIEventListener.Get(m_JumpBack.gameObject).onClick = this.JumpBack;
            }

            if (m_JumpOk != null) {
                UIEventListener.Get(m_JumpOk.gameObject).onClick = this.JumpOk;
            }

            // The confirm group starts hidden; the skip button only reveals it, and the cancel
            // button hides it again.
            if (m_JumpRoot != null) {
                m_JumpRoot.SetActive(false);
            }

            base.Init();
        }

        private void JumpOk(GameObject go)
        {
            // 清楚AG
            AGodData.aAGodData.Release();

            message.CCommitTaskMsg327 iCCommitTaskMsg327 = new message.CCommitTaskMsg327();
            // The skip always commits this fixed task, whatever task opened the panel.
            iCCommitTaskMsg327.taskId = 7000351;
            ATPackage.Instance.SendToServer(iCCommitTaskMsg327, CGameMaster.Instance.NetGame,null);
            // The panel closes straight after sending, without waiting for any server reply.
            UiLogic.Close();
        }

        private void JumpBack(GameObject go)
        {
            if (m_JumpRoot != null) {
                m_JumpRoot.SetActive(false);
            }
        }

        /// <summary>
        /// The clicked object is ignored; only the confirm group's visibility changes.
        /// </summary>
        private void JumpOver(GameObject go)
        {
            if (m_JumpRoot != null) {
                m_JumpRoot.SetActive(true);
            }
        }

        public override void Release()
        {
            base.Release();
        }
    }
}
