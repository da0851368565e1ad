// Stand-in of the game's servers: the wing window's use button (a wing the role opened is worn, the worn one taken off).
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
    }
}
