/*
 * Door organ that turns its collider off while in Work status and back on once it leaves Work. On
 * entering Work or Stand it recomputes IsNeedTrigger from the template data, so an opened or
 * closed door can stop being triggerable.
 */
using System; 
namespace RENLABEX.Game
{
	///门
	public class COrganSpriteDoor : COrganSpriteSendMsgFunctionBase
	{
		public COrganSpriteDoor(CMoudlePlay moudlePlay) : base(moudlePlay)
        {
        }
        public override void OnUpdate(float fDeltaTime)
        {
            
        }
        protected override void Work()
        {
            base.Work();
            // The collider goes off here and comes back on only in AfterLeaveSecondaryStatus, so
            // it stays off for as long as the status is Work.
            ColliderEnable(false);
            ResetTrigger();
        }
        protected override void Stand()
        {
            base.Stand();
            ResetTrigger();
        }
        protected override void AfterLeaveSecondaryStatus(E_Organ_SecondaryStatus leaveStatus, E_Organ_SecondaryStatus enterStatus)
        {
            base.AfterLeaveSecondaryStatus(leaveStatus, enterStatus);
            if (leaveStatus == E_Organ_SecondaryStatus.Work)
            {
                ColliderEnable(true);
            }
        }
        private void ResetTrigger()
        {
            if (TemplateData != null)
            {
                // An empty or "0" para1 is the only case where the door can become
                // non-triggerable; any other para1 keeps it triggerable in every status.
                if (String.IsNullOrEmpty(TemplateData.para1) || TemplateData.para1 == "0")
                {
                    E_Organ_SecondaryStatus aCheckStatus = E_Organ_SecondaryStatus.Stand;
                    // para4 picks which status disables triggering: para4 = 0 means Work, anything
                    // else means Stand. For example, para4 = 0 while in Work gives IsNeedTrigger
                    // false, and Stand then gives true.
                    if(TemplateData.para4 == 0)
                    {
                        aCheckStatus = E_Organ_SecondaryStatus.Work;
                    }
                    if(aCheckStatus == ESecondaryStatus)
                    {
                        IsNeedTrigger = false;
                        return;
                    }
                }
            }
            // Also reached when TemplateData is null.
            IsNeedTrigger = true;
        }

        public override void Update(float fDeltaTime, int _UpdateType)
        {
            base.Update(fDeltaTime, _UpdateType);
        }
    }
}
