// Stand-in of the game's servers: the pets' dispatches. The list (2019 -> 2020) is each pet_mission row, open to
// dispatch or on its way with the role's pets sent; a dispatch (2023 -> 2022) sends the role's own pets that are on no
// other dispatch, as many as the row's mission_minimum to mission_number, for its mission_time in minutes. Its end
// (rewards, 2025) and its waiving (2027) are not answered.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int DispatchOnItsWay = 4;
        const int DispatchDone = 2;

        void OnPetDispatchList(CGhostPetDispatchUI2019 msg)
        {
            var ret = new SGhostPetDispatchUI2020();
            // The list is the day's: the client asks again at midnight.
            ret.nextRefreshTime = (long)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
            foreach (Dictionary<string, string> row in Tables.Rows("pet_mission"))
            {
                ret.info.Add(DispatchTask(row));
            }
            Send(2020, ret);
        }

        void OnPetDispatchAccept(CAcceptDispatch2023 msg)
        {
            Dictionary<string, string> row = Tables.Row("pet_mission", msg.taskId);
            var pets = new List<string> { Role.PetId };
            for (int i = 0; i < Role.CompoundPets.Count; i++)
            {
                pets.Add(CompoundPet(i).id);
            }
            foreach (KeyValuePair<List<string>, DateTime> dispatch in Role.PetDispatches.Values)
            {
                pets.RemoveAll(dispatch.Key.Contains);
            }
            bool free = msg.ghostPetId.TrueForAll(pets.Contains);
            if (row == null || Role.PetDispatches.ContainsKey(msg.taskId) || !free
                || msg.ghostPetId.Count < Tables.Int(row, "mission_minimum") || msg.ghostPetId.Count > Tables.Int(row, "mission_number"))
            {
                return;
            }
            Role.PetDispatches[msg.taskId] = new KeyValuePair<List<string>, DateTime>(new List<string>(msg.ghostPetId), DateTime.Now);
            var ret = new SDispatchTaskInfo2022();
            ret.info = DispatchTask(row);
            Send(2022, ret);
        }

        /// <summary>A pet_mission row's state for the role: open, or its pets on their way and the seconds left.</summary>
        DispatchTaskInfo DispatchTask(Dictionary<string, string> row)
        {
            var task = new DispatchTaskInfo();
            task.taskId = Tables.Int(row, "id");
            KeyValuePair<List<string>, DateTime> dispatch;
            if (Role.PetDispatches.TryGetValue(task.taskId, out dispatch))
            {
                task.petIds.AddRange(dispatch.Key);
                task.surplusTime = Math.Max(0, Tables.Int(row, "mission_time") * 60 - (long)(DateTime.Now - dispatch.Value).TotalSeconds);
                task.status = task.surplusTime > 0 ? DispatchOnItsWay : DispatchDone;
            }
            return task;
        }
    }
}
