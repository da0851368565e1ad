/*
 * Wraps one team task: its id, a level, and a local status mapped from the server's numeric
 * status. The task template is looked up lazily from the TaskTemplate table, and SetFinish forces
 * the status to submitted locally.
 */
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Game
{
    public class DragonTeamTaskModel
    {
        public int nTaskId;

        public E_TaskStatus eTaskState;

        RENLABEX.Data.TaskTemplate aTempLate;
        public RENLABEX.Data.TaskTemplate TempLate
        {
            get
            {
                // A failed lookup leaves the cache null, so the table is queried again on every
                // read until the id is found.
                if (aTempLate == null)
                {
                    AData<RENLABEX.Data.TaskTemplate>.Dict.TryGetValue(nTaskId, out aTempLate);
                }

                return aTempLate;
            }
        }
        public int nTaskLevel = -1;

        public DragonTeamTaskModel(int _nTaskID, int _nTaskState, int _nTaskLevel)
        {
            nTaskId = _nTaskID;
            nTaskLevel = _nTaskLevel;
            SetUpState(_nTaskState);
        }


        /// <summary>
        /// Server values 1 and 2 map to Handing, 3 to CanSubmit, and 4 and 5 to Submited; any other
        /// value leaves eTaskState at its default.
        /// </summary>
        void SetUpState(int _nTaskState)
        {
            //本地状态 由服务器任务状态而定
            switch (_nTaskState)
            {
                case 1:
                case 2:
                    eTaskState = E_TaskStatus.Handing;
                    break;
                case 3:
                    eTaskState = E_TaskStatus.CanSubmit;
                    break;
                case 4:
                case 5:
                    eTaskState = E_TaskStatus.Submited;
                    break;
            }

        }
        public void SetFinish()
        {
            eTaskState = E_TaskStatus.Submited;
        }
    }

    public class CDataSmallTeamGlory
    {
        private int nGloryScore;//总分
        private int nNeedFightCount;//达到此等级的对战次数
        private int nTeamLevel;//跨服小队等级
    }
}
