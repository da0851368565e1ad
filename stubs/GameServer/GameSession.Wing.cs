// Stand-in of the game's servers: the wing window's use button (a wing the role opened is worn, the worn one taken off)
// and its soul feathers.
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>
        /// The wing worn (1474 -> 1475): a wing the role opened is worn, 0 (the worn one chosen again) takes it off; the
        /// wing list gives it from then on. A wing the role has not opened is refused: nothing answers.
        /// </summary>
        void OnUseWing(CUseCurrWingMsg1474 msg)
        {
            if (msg.wingId != 0 && !Role.Wings.ContainsKey(msg.wingId))
            {
                return;
            }
            Role.WornWing = msg.wingId;
            Role.WornWingType = msg.wingType;
            var ret = new SUseCurrWingResultMsg1475();
            ret.wingId = msg.wingId;
            ret.wingType = msg.wingType;
            Send(1475, ret);
        }

        /// <summary>
        /// The role's soul feathers, asked with the wing list as the wing window opens (2645 -> 2646): none, as the soul
        /// feathers' table (back_decoration_hy) has no rows and nothing gives one.
        /// </summary>
        void OnWingSoulFeathers(CWingSoulFeather2645 msg)
        {
            Send(2646, new SWingSoulFeather2646());
        }
    }
}
