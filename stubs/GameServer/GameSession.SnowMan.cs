// Stand-in of the game's servers: the snowman (exchangeactiveday 93000001), each role building its own. The window asks
// for its state (CRequestSnowmanMsg2708 -> SResponseSnowmanMsg2709: the stage and the share of the next stage's
// stage_exp); snow handed in (CSubmitSnowMsg2706 -> SSubmitSnowResultMsg2707, then 2709) takes the kind's item of
// exchange_item ("item:snow" a kind) from the bag, adds its snow and gives the kind's exchange_N reward an item.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        public const int SnowManConfig = 93000001;

        void SendSnowMan()
        {
            string[] stages = Tables.Row("exchangeactiveday", SnowManConfig)["stage_exp"].Split(',');
            var ret = new SResponseSnowmanMsg2709();
            ret.currStage = Role.SnowManStage;
            ret.currPercent = Role.SnowManStage < stages.Length ? 100f * Role.SnowManSnow / int.Parse(stages[Role.SnowManStage]) : 100f;
            Send(2709, ret);
        }

        void OnRequestSnowman(CRequestSnowmanMsg2708 msg)
        {
            if (Role != null)
            {
                SendSnowMan();
            }
        }

        void OnSubmitSnow(CSubmitSnowMsg2706 msg)
        {
            Dictionary<string, string> config = Role == null ? null : Tables.Row("exchangeactiveday", SnowManConfig);
            List<int[]> kinds = config == null ? new List<int[]>() : Tables.Costs(config["exchange_item"]);
            var ret = new SSubmitSnowResultMsg2707();
            // 0 handed in; 1 not held (an unknown kind or too few of its item).
            ret.resultCode = msg.snowType >= 1 && msg.snowType <= kinds.Count && msg.num > 0 && Role.Count(kinds[msg.snowType - 1][0]) >= msg.num ? 0 : 1;
            if (ret.resultCode == 0)
            {
                int[] kind = kinds[msg.snowType - 1];
                TakeItem(kind[0], msg.num);
                Role.SnowManSnow += kind[1] * msg.num;
                string[] stages = config["stage_exp"].Split(',');
                while (Role.SnowManStage < stages.Length && Role.SnowManSnow >= int.Parse(stages[Role.SnowManStage]))
                {
                    Role.SnowManSnow -= int.Parse(stages[Role.SnowManStage]);
                    Role.SnowManStage++;
                }
                foreach (int[] reward in Tables.Costs(config["exchange_" + msg.snowType]))
                {
                    GiveItem(reward[0], reward[1] * msg.num);
                }
            }
            Send(2707, ret);
            if (ret.resultCode == 0)
            {
                SendSnowMan();
            }
        }
    }
}
