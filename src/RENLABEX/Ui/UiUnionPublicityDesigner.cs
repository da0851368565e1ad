/*
 * Lets the player type a publicity message and publish it through the logic, while showing a
 * remaining-count label and a cooldown countdown. Init binds the publish and close click handlers
 * only when a logic is set. Each time the window is shown, ShowFinished resets the input, fills
 * the count and, while the cooldown is positive, starts a one-second loop timer keyed on this
 * window. RefreshCD redraws the countdown until the cooldown ends and then stops that loop;
 * Release also stops it, so no tick outlives the window.
 */
namespace RENLABEX.Ui {
    using RENLABEX.Data;
    using RENLABEX.Game;
    using UnityEngine;

    public class UiUnionPublicityDesigner : NGUIDesignerBase
    {
        [Tooltip("Input"), SerializeField]
        private UIInput m_aInput;
        [SerializeField, Tooltip("关闭")]
        public UnityEngine.GameObject m_objClose;
        [Tooltip("冷却时间"), SerializeField]
        private UILabel m_LabelCD;
        [SerializeField, Tooltip("冷却时间整体挂点")]
        private GameObject m_objCDRoot;
        [SerializeField, Tooltip("发布按钮")]
        private GameObject m_objPublish;
        [Tooltip("剩余次数"), SerializeField]
        private UILabel m_labelResidueNum;
        private UiUnionPublicityInputLogic m_uiUnionPublicityInputLogic = null;

        public override void Init()
        {
            if(null != UiLogic)
            {
                m_uiUnionPublicityInputLogic = (UiUnionPublicityInputLogic)UiLogic;
            }

            // Without this logic no click handlers are added and base.Init is skipped.
            if(null == m_uiUnionPublicityInputLogic)
            {
                return;
            }
            ToolsForUI.AddClickEvent(m_objPublish, OnClickPublish);
            ToolsForUI.AddClickEvent(m_objClose, OnClickCloseBtn);

            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            if (this.m_aInput != null)
            {
                this.m_aInput.defaultText = CTools.GetTextByStrID(0x55ebf4f);
                // The value is cleared on every show, so text typed before the window was last
                // closed is discarded and the placeholder appears again.
                this.m_aInput.value = string.Empty;
                // The typing limit comes from union config, so changing that config value changes
                // how long a message can be without touching this window.
                this.m_aInput.characterLimit = UnionConfigData.GetData().Propaganda_max_text;
            }

            // The count is written only when union info is loaded; otherwise the label keeps
            // whatever text it showed before.
            if(null != m_labelResidueNum && null != m_uiUnionPublicityInputLogic && null != m_uiUnionPublicityInputLogic.MoudlePlay.LogicUnion 
                && null != m_uiUnionPublicityInputLogic.MoudlePlay.LogicUnion.playerUnionInfo)
            {
                m_labelResidueNum.text = m_uiUnionPublicityInputLogic.MoudlePlay.LogicUnion.UnionPunlicityNum.ToString();
            }


            // The cooldown is checked again on every show, so a window reopened after the cooldown
            // ends hides the countdown and starts no timer.
            if(m_uiUnionPublicityInputLogic.GetCDTime() > 0)
            {
                if(null != m_objCDRoot)
                {
                    m_objCDRoot.SetActive(true);
                }
                if(null != m_LabelCD)
                {
                    // GetCDTime is cut to whole seconds and turned into milliseconds for the
                    // formatter, so 12.7 is shown as 12 seconds.
                    m_LabelCD.text = CTools.Get00_00TimeFormat((int)(m_uiUnionPublicityInputLogic.GetCDTime()) * 1000);
                }

                // Stop any earlier loop before starting a new one, so reopening does not run two
                // one-second ticks.
                TimeCallBack.StopAllSelf(this);
                TimeCallBack.BeginForNormalCallBack(this, 1, RefreshCD, TimeCallBack.E_Style.Loop);
            }
            else
            {
                if(null != m_objCDRoot)
                {
                    m_objCDRoot.SetActive(false);
                }
            }
        }

        private void OnClickPublish(GameObject go)
        {
            // Publishing needs a cooldown of zero or below; a positive cooldown shows the
            // notice.
            if(m_uiUnionPublicityInputLogic.GetCDTime() <= 0 && null != m_aInput)
            {
                // The text is passed exactly as typed; this window applies no length or emptiness
                // check beyond the input's character limit.
                m_uiUnionPublicityInputLogic.SendUnionPublicity(m_aInput.value);
            }
            else
            {
                m_uiUnionPublicityInputLogic.MoudlePlay.ShowNotice(0x55ebf36, 0);
            }
        }

        private void RefreshCD(object itarget)
        {
            // Each tick reads the cooldown fresh from the logic rather than counting down locally,
            // so the label follows whatever the logic reports.
            if(m_uiUnionPublicityInputLogic.GetCDTime() > 0)
            {
                if(null != m_LabelCD)
                {
                    m_LabelCD.text = CTools.Get00_00TimeFormat((int)(m_uiUnionPublicityInputLogic.GetCDTime()) * 1000);
                }
            }
            else
            {
                // The loop stops itself once the cooldown runs out and hides the countdown.
                TimeCallBack.StopAllSelf(this);
                if(null != m_objCDRoot)
                {
                    m_objCDRoot.SetActive(false);
                }
            }

        }

        private void OnClickCloseBtn(GameObject go)
        {
            if(null != m_uiUnionPublicityInputLogic)
            {
                m_uiUnionPublicityInputLogic.Close();
            }
        }

        public override void Release()
        {
            // Stopping the timers owned by this window before the base release keeps a pending
            // tick from writing into released labels.
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }
    }
}
