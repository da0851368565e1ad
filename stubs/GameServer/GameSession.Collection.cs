// Stand-in of the game's servers: the role's equipment collection (its suits), sent when it enters the world, from the
// game's suit table (equip_suitset) and the role's state. A piece of a suit (suit_equip) is collected when the role gets
// an equipment of it in play (a forged one); a suit's next property (suit_reward, "pieces:property;value,…") activates
// once the suit holds that many pieces.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The collection type of equipment (Collection_Type.Equip).</summary>
        const int EquipCollection = 1;

        /// <summary>The equipment collection: each suit of equip_suitset with its pieces, those the role collected unlocked.</summary>
        void EnteredCollection()
        {
            var collection = new AllEmboitements();
            collection.emboitementType = EquipCollection;
            foreach (Dictionary<string, string> row in Tables.Rows("equip_suitset"))
            {
                collection.emboitements.Add(Suit(row));
            }
            var ret = new SAllEmboitements2308();
            ret.allEmboitements.Add(collection);
            Send(2308, ret);
        }

        /// <summary>The suit of the row as the role holds it: its pieces and its properties activated.</summary>
        Emboitement Suit(Dictionary<string, string> row)
        {
            var suit = new Emboitement();
            suit.emboitemId = Tables.Int(row, "id");
            suit.emboitementType = EquipCollection;
            suit.currentPropertySchedule = Role.SuitProgress(suit.emboitemId);
            foreach (int piece in Pieces(row))
            {
                suit.Item.Add(new EmboitementItem { emboitementItemId = piece, isUnlock = Role.Collected.Contains(piece) });
            }
            return suit;
        }

        static List<int> Pieces(Dictionary<string, string> row)
        {
            return new List<string>(row["suit_equip"].Split(',')).ConvertAll(int.Parse);
        }

        /// <summary>The role got an equipment of the model: a piece of a suit it had not collected is collected now.</summary>
        void Collect(int modelId)
        {
            foreach (Dictionary<string, string> row in Tables.Rows("equip_suitset"))
            {
                if (Pieces(row).Contains(modelId) && Role.Collected.Add(modelId))
                {
                    var ret = new SEmboitementItem2304();
                    ret.item = new EmboitementItem { emboitementItemId = modelId, isUnlock = true };
                    ret.emboitementType = EquipCollection;
                    ret.emboitementItemId = modelId;
                    ret.emboitementId = Tables.Int(row, "id");
                    Send(2304, ret);
                }
            }
        }

        /// <summary>The suit's next property, when the role collected as many of its pieces as that property asks.</summary>
        void OnActivateSuitProperty(CActivateEmboitementProperty2311 msg)
        {
            Dictionary<string, string> row = Tables.Row("equip_suitset", msg.emboitementId);
            if (row == null)
            {
                return;
            }
            string[] rewards = row["suit_reward"].Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            int progress = Role.SuitProgress(msg.emboitementId);
            if (progress < rewards.Length && Pieces(row).FindAll(Role.Collected.Contains).Count >= int.Parse(rewards[progress].Split(':')[0]))
            {
                Role.SuitProgresses[msg.emboitementId] = progress + 1;
                var ret = new SActivateEmboitementProperty2312();
                ret.emboitement = Suit(row);
                Send(2312, ret);
            }
        }
    }
}
