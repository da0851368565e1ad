/*
 * Holds one draw category's free-draw state from GhostPetDrawClassifyInfo. The countdown is stored
 * as a TickCount deadline (seconds times 1000), and nNextFreeResidueTime turns it back into
 * seconds on each read. StartTimer registers a TimeCallBack for that many seconds, whose handler
 * asks the pet logic to RefreshPetDrawParam once the deadline passes.
 */
namespace RENLABEX.Game {
    using LiteCommon;
    using RENLABEX.Data;
    using message;


    public class PetJqueryrotate {
        public E_PetJqueryrotateType ePetJqueryrotateType { get; private set; }
        public int nFreeResidueCount { get; private set; }
        private int nNextFreeStartTime { get; set; }
        /// <summary>
        /// Deadline 65000 at tick 60500 gives 4500 * 0.001 = 4.5, cast to 4; the cast truncates
        /// toward zero, so the value reads 0 until a full second past the deadline.
        /// </summary>
        public int nNextFreeResidueTime { get { return (int)((nNextFreeStartTime - CTools.TickCount()) * 0.001f); } }
        public int nNextGetPreciousCount { get; private set; }


        public PetJqueryrotate() {

        }

        public void SetUp(int _nNextFreeStartTime) {
            nNextFreeStartTime = _nNextFreeStartTime * 1000 + CTools.TickCount();
            StartTimer();
        }

        public void SetUp(GhostPetDrawClassifyInfo info) {
            ePetJqueryrotateType = ((E_PetJqueryrotateType)info.tyep);
            nFreeResidueCount = info.canFreeNum;
            nNextFreeStartTime = info.nextFreeCountTime * 1000 + CTools.TickCount();
            nNextGetPreciousCount = info.difNumMustPurperPet;
            // Callbacks registered earlier for this object are stopped before a new one starts;
            // the int overload above does not do this.
            TimeCallBack.StopAllSelf(this);
            StartTimer();
        }

        public bool BRedPoint() {
            return nNextFreeResidueTime <= 0 && nFreeResidueCount > 0;
        }

        public int GetIsHadCount()
        {
            PetParamModel aPetParamModel = PetConfigData.Get().GetPeJqueryrotate(ePetJqueryrotateType, false);
            if (aPetParamModel != null)
            {
                return CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aPetParamModel.nId,false);
            }
            return 0;
        }

        private void StartTimer() {

            if (nNextFreeResidueTime > 0) {
                TimeCallBack.BeginOrUpdateTargetForTotalConsumeTimeCallBack(this, nNextFreeResidueTime, PetJqueryrotateRedPoint);
            } else {
                // The direct call passes nulls, which the handler's checks reject, so only a fired
                // timer triggers the refresh.
                PetJqueryrotateRedPoint(null, null, 0);
            }
        }

        private void PetJqueryrotateRedPoint(TimeCallBack.CCallBackInfo aTime, object iTarget, float fTotalConsumeTime) {
            if (nNextFreeResidueTime <= 0 && aTime != null && iTarget != null) {
                CGameMaster.Instance.MoudlePlay.PetLogic.RefreshPetDrawParam();
            }
        }

        public void Release() {
            TimeCallBack.StopAllSelf(this);
        }
    }
}
