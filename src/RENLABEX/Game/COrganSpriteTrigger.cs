/*
 * Trigger organ that recomputes IsNeedTrigger on entering Work or Stand. It becomes
 * non-triggerable only in Work, and only when para1 is empty or "0"; any other para1 lets it
 * trigger again.
 */
using System; 
namespace RENLABEX.Game
{
    //触发物件
    public class COrganSpriteTrigger : COrganSpriteSendMsgFunctionBase
    {
        public COrganSpriteTrigger(CMoudlePlay moudlePlay) : base(moudlePlay)
        {
        }
        public override void OnUpdate(float fDeltaTime)
        {

        }

        protected override void Work()
        {
            base.Work();
            ResetTrigger();
        }
        protected override void Stand()
        {
            base.Stand();
            ResetTrigger();
        }

        private void ResetTrigger()
        {
            if (TemplateData != null)
            {
                if (String.IsNullOrEmpty(TemplateData.para1) || TemplateData.para1 == "0")
                {
                    // Unlike the door, the status checked here is fixed to Work and does not
                    // depend on para4.
                    if (E_Organ_SecondaryStatus.Work == ESecondaryStatus)
                    {
                        IsNeedTrigger = false;
                        return;
                    }
                }
            }
            IsNeedTrigger = true;
        }
    }
}
