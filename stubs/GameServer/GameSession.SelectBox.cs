// Stand-in of the game's servers: the select box, a chest (itembase type 128, CyclicCombination) that opens the choice of
// its items (its row's para1, "item:count" pairs); used with one of them chosen, the chest leaves the bag for the choice.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        const int SelectBoxType = 128;

        /// <summary>The chest's choices (2257 -> 2258); no chest of the kind, or not a select box: result 0.</summary>
        void OnSelectBox(CBSelectBoxMsg2257 msg)
        {
            var ret = new SBSelectBoxResultMsg2258();
            ret.boxid = msg.boxid;
            List<int[]> choices = SelectBoxChoices(msg.boxid);
            ret.result = choices != null ? 1 : 0;
            foreach (int[] choice in choices ?? new List<int[]>())
            {
                ret.items.Add(new IntIntKeyVal { key = choice[0], value = choice[1] });
            }
            Send(2258, ret);
        }

        /// <summary>A chest used (it left the bag) with the item chosen: the choice's count of it is in the bag.</summary>
        void OpenedSelectBox(CRoleUseItem142 msg)
        {
            List<int[]> choices = SelectBoxChoices(msg.itemId);
            int[] choice = choices == null || msg.mParams.Count == 0 ? null : choices.Find(c => c[0] == msg.mParams[0]);
            if (choice != null)
            {
                GiveItem(choice[0], choice[1] * msg.itemNum);
            }
        }

        static List<int[]> SelectBoxChoices(int boxId)
        {
            Dictionary<string, string> box = Tables.Row("itembase", boxId);
            return box != null && Tables.Int(box, "type") == SelectBoxType ? Tables.Costs(box["para1"]) : null;
        }
    }
}
