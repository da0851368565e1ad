/*
 * Holds one pet-dispatch task slot for the UI. UpdateMsgInfo copies the slot's server state in
 * from a DispatchTaskInfo message. The slot's static config is looked up by id in the
 * PetDispatchData table each time dispatchRes is read, and the title helpers build their text from
 * that config's classification, name and star.
 */
using System;
using RENLABEX.Data;
using message;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class PetDispatchItemVO
    {
        public int id;
        public int unLockLevel;
        public bool isLock;
        public DispatchStatus status;
        /// <summary>
        /// Remaining time as received; it is stored together with surplusTimeStart, the
        /// realtimeSinceStartup value taken when the message was applied.
        /// </summary>
        public long surplusTime;
        public float surplusTimeStart;
        public List<string> dispatchingPets;
        public PetDispatchData dispatchRes
        {
            get
            {
                // Looks the config up again on each access; nothing is cached on the VO.
                return LiteExtra.AData<PetDispatchData>.Dict[id];
            }
        }

        public string GetTitleName()
        {
            return string.Format("{0}:{1}", dispatchRes.classification, dispatchRes.name);
        }

        public string GetColoredTitleName()
        {
            return TxtData.GetItemNameFormatedByQuality(dispatchRes.star, GetTitleName());
        }

        internal void UpdateMsgInfo(DispatchTaskInfo dispatchTaskInfo)
        {
            this.id = dispatchTaskInfo.taskId;
            this.status = (DispatchStatus)dispatchTaskInfo.status;
            this.surplusTime = dispatchTaskInfo.surplusTime;
            this.surplusTimeStart = Time.realtimeSinceStartup;
            // GetRange over the full count gives the VO its own list, so later edits to the
            // message's petIds do not change dispatchingPets.
            this.dispatchingPets = dispatchTaskInfo.petIds.GetRange(0, dispatchTaskInfo.petIds.Count);
        }
    }
}
