/*
 * Holds the client-side state of one new pet, mount or BingYong trial: its current state, reward
 * status, a start count, the trial type and its id. It also holds one config data object for each
 * of the three trial kinds, each exposed through a plain get/set property.
 */
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class NewPetOrMountsTrialInfos
    {
        public E_CurTrialState e_CurTrialState;

        public E_TrialRewardStaus e_CurTrialRewardStaus;

        public int nStartCount;

        /// <summary>
        /// The type reads as ExpTrial until a caller assigns another value.
        /// </summary>
        public E_NewTrialType e_newTrialType = E_NewTrialType.ExpTrial;

        public int nTrialID;

        /// <summary>
        /// Nothing in this class links which of the three data fields is filled to e_newTrialType.
        /// </summary>
        private NewPetTrialData newPetTrialData;

        private NewMountsTrialData newMountsTrialData;

        private NewBingYongTrialData newBingYongTrialData;

        public NewPetTrialData NewPetTrialDatas
        {
            get
            {
                return newPetTrialData;
            }
            set
            {
                newPetTrialData = value;
            }
        }

        public NewMountsTrialData NewMountsTrialDatas
        {
            get
            {
                return newMountsTrialData;
            }
            set
            {
                newMountsTrialData = value;
            }
        }

        public NewBingYongTrialData NewBingYongTrialDatas
        {
            get
            {
                return newBingYongTrialData;
            }
            set
            {
                newBingYongTrialData = value;
            }
        }
    }
}
