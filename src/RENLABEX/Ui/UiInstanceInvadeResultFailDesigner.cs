/*
 * Failure result panel for an invade instance: its quit button asks the instance logic to leave,
 * and once shown it fills a description from the text table and counts down the remaining instance
 * time. Init must run first, since it casts the panel's logic and hooks the button; ShowFinished
 * starts a one-second repeating timer owned by this panel, which RefreshInstanceCDInfo stops at
 * zero and Release stops on teardown.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using LiteExtra;
    using UnityEngine;

    [BomberUiPanelEditor]
    public class UiInstanceInvadeResultFailDesigner : NGUIDesignerBase
    {
        [SerializeField]
        private UILabel m_aInstanceCDLabel;
        [SerializeField]
        private UILabel m_aInstanceFinishDesLabel;
        [SerializeField]
        private UIButton m_aInstanceQuitBtn;
        private UiInstanceInvadeResultFailLogic m_iUiLogic;

        public override void Init()
        {
            base.Init();
            // A direct cast throws if the base logic is another type; a null logic stays null,
            // which the click handler checks.
            this.m_iUiLogic = (UiInstanceInvadeResultFailLogic) base.UiLogic;
            if (null != this.m_aInstanceQuitBtn)
            {
                UIEventListener.Get(this.m_aInstanceQuitBtn.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickQuitInstanceBtn);
            }
        }

        private void OnClickQuitInstanceBtn(GameObject go)
        {
            if (this.m_iUiLogic != null)
            {
                this.m_iUiLogic.MoudlePlay.InstanceLogic.SendQuitInstanceMsg();
            }
        }

        public override void Release()
        {
            if (null != this.m_aInstanceQuitBtn)
            {
                // Removing a fresh delegate works because delegates compare equal by target and
                // method.
                UIEventListener.Get(this.m_aInstanceQuitBtn.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnClickQuitInstanceBtn);
            }
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // If the text id is missing, the label keeps its previous text.
            if (AData<TxtData>.Dict.ContainsKey(90050530))
            {
                this.m_aInstanceFinishDesLabel.text = AData<TxtData>.Dict[90050530].Txt;
            }
            if (null != this.m_aInstanceCDLabel)
            {
                // Filled now so the label is not blank before the first timer tick.
                this.m_aInstanceCDLabel.text = CTools.Get00_00TimeFormat(this.m_iUiLogic.MoudlePlay.InstanceLogic.InstanceLastCDTime);
            }
            // Clearing first stops repeated shows from stacking several repeat timers.
            TimeCallBack.StopAllSelf(this);
            TimeCallBack.BeginForNormalCallBack(this, 1f, new TimeCallBack.DelegateNormalCallBack(this.RefreshInstanceCDInfo), TimeCallBack.E_Style.E_Style_Repeat);
        }

        private void RefreshInstanceCDInfo(object iTarget)
        {
            // At zero or below, the label shows "0" and the repeating timer is stopped.
            if (this.m_iUiLogic.MoudlePlay.InstanceLogic.InstanceLastCDTime > 0)
            {
                if (null != this.m_aInstanceCDLabel)
                {
                    this.m_aInstanceCDLabel.text = CTools.Get00_00TimeFormat(this.m_iUiLogic.MoudlePlay.InstanceLogic.InstanceLastCDTime);
                }
            }
            else
            {
                if (null != this.m_aInstanceCDLabel)
                {
                    this.m_aInstanceCDLabel.text = "0";
                }
                TimeCallBack.StopAllSelf(this);
            }
        }
    }
}
