/*
 * Summon organ that recomputes IsNeedTrigger on entering Work or Stand. Triggering is switched off
 * only when para10 is 0 and the status is Work.
 */
namespace RENLABEX.Game
{
    public class COrganSpriteSummon : COrganSpriteSendMsgFunctionBase
    {
        public COrganSpriteSummon(CMoudlePlay moudlePlay) : base(moudlePlay)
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
            // A nonzero para10, or missing template data, keeps it triggerable in every status.
            if (TemplateData != null && TemplateData.para10 == 0)
            {
                if (E_Organ_SecondaryStatus.Work == ESecondaryStatus)
                {
                    IsNeedTrigger = false;
                    return;
                }
            }
            IsNeedTrigger = true;
        }
    }
}
