// Stand-in of the game's servers: the pets' dispatches. The list (2019 -> 2020) is each pet_mission row, open to
// dispatch or on its way with the role's pets sent; a dispatch (2023 -> 2022) sends the role's own pets that are on no
// other dispatch, as many as the row's mission_minimum to mission_number, for its mission_time in minutes. Once that
// time has run its rewards are taken (2025 -> 2022), and it is done for the day; on its way it is waived (2027 -> 2022).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int DispatchOnItsWay = 4;
        const int DispatchDone = 2;
        /// <summary>A dispatch whose rewards were taken (the window greys its rewards button).</summary>
        const int DispatchTaken = 3;
        /// <summary>The window's results of a dispatch: its rewards taken on a success; waived, its end.</summary>
        const int DispatchSucceeded = 1;
        const int DispatchEnded = 3;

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
            if (row == null || Role.PetDispatches.ContainsKey(msg.taskId) || TakenToday(msg.taskId) || !free
                || msg.ghostPetId.Count < Tables.Int(row, "mission_minimum") || msg.ghostPetId.Count > Tables.Int(row, "mission_number"))
            {
                return;
            }
            Role.PetDispatches[msg.taskId] = new KeyValuePair<List<string>, DateTime>(new List<string>(msg.ghostPetId), DateTime.Now);
            var ret = new SDispatchTaskInfo2022();
            ret.info = DispatchTask(row);
            Send(2022, ret);
        }

        /// <summary>
        /// The rewards of a dispatch whose time has run: the row's mission_reward ("item,count;…") into the bag, its pets back
        /// and the dispatch done for the day. Its pets met the row's hard condition when they went: a success.
        /// </summary>
        void OnGetDispatchReward(CGetDispatchReward2025 msg)
        {
            Dictionary<string, string> row = Tables.Row("pet_mission", msg.taskId);
            if (row == null || !Role.PetDispatches.ContainsKey(msg.taskId) || DispatchTask(row).status != DispatchDone)
            {
                return;
            }
            Role.PetDispatches.Remove(msg.taskId);
            Role.PetDispatchRewards[msg.taskId] = Today();
            foreach (string reward in row["mission_reward"].Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] item = reward.Split(',');
                GiveItem(int.Parse(item[0]), int.Parse(item[1]));
            }
            var ret = new SDispatchTaskInfo2022();
            ret.info = DispatchTask(row);
            ret.info.dispatchResult = DispatchSucceeded;
            Send(2022, ret);
        }

        /// <summary>A dispatch on its way is waived: its pets are back and it is open again.</summary>
        void OnDispatchWaive(CDispatchWaive2027 msg)
        {
            Dictionary<string, string> row = Tables.Row("pet_mission", msg.taskId);
            if (row == null || !Role.PetDispatches.ContainsKey(msg.taskId) || DispatchTask(row).status != DispatchOnItsWay)
            {
                return;
            }
            Role.PetDispatches.Remove(msg.taskId);
            var ret = new SDispatchTaskInfo2022();
            ret.info = DispatchTask(row);
            ret.info.dispatchResult = DispatchEnded;
            Send(2022, ret);
        }

        bool TakenToday(int taskId)
        {
            int day;
            return Role.PetDispatchRewards.TryGetValue(taskId, out day) && day == Today();
        }

        /// <summary>A pet_mission row's state for the role: open, its pets on their way and the seconds left, or its rewards taken today.</summary>
        DispatchTaskInfo DispatchTask(Dictionary<string, string> row)
        {
            var task = new DispatchTaskInfo();
            task.taskId = Tables.Int(row, "id");
            KeyValuePair<List<string>, DateTime> dispatch;
            if (TakenToday(task.taskId))
            {
                task.status = DispatchTaken;
            }
            else if (Role.PetDispatches.TryGetValue(task.taskId, out dispatch))
            {
                task.petIds.AddRange(dispatch.Key);
                task.surplusTime = Math.Max(0, Tables.Int(row, "mission_time") * 60 - (long)(DateTime.Now - dispatch.Value).TotalSeconds);
                task.status = task.surplusTime > 0 ? DispatchOnItsWay : DispatchDone;
            }
            return task;
        }
    }
}
