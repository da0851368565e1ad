// Stand-in of the game's servers: a fashion's dye schemes (the fashion window's dye tab). A fashion the role has holds three
// schemes, undyed (-1) until dyed: a scheme dyed takes the tone_price of each colour that differs from the scheme's
// (1134 -> 121, 1135), a scheme chosen is worn (1136 -> 1133). The role's fashions with their schemes come on entering
// the world (624).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The schemes a fashion holds (the fashion window's three).</summary>
        const int FashionSchemeCount = 3;

        void EnteredFashions()
        {
            var ret = new SSendBackWingInfoMsg624();
            foreach (int fashion in Role.Fashions)
            {
                ret.fasionInfo.Add(FashionInfo(fashion));
            }
            Send(624, ret);
        }

        /// <summary>A fashion the role has (level 1, no time limit) with its schemes and the one worn.</summary>
        BackWingInfo FashionInfo(int fashion)
        {
            var info = new BackWingInfo { backId = fashion, level = 1, limitTime = -1, isCurr = Role.WornFashion == fashion };
            int worn;
            Role.FashionSchemeWorn.TryGetValue(fashion, out worn);
            info.currColorId = worn;
            int[][] schemes = FashionSchemes(fashion);
            for (int i = 0; i < schemes.Length; i++)
            {
                info.fasionColorInfo.Add(new FasionColorInfo { id = i + 1, upColorId = schemes[i][0], downColorId = schemes[i][1] });
            }
            return info;
        }

        int[][] FashionSchemes(int fashion)
        {
            int[][] schemes;
            if (!Role.FashionSchemes.TryGetValue(fashion, out schemes))
            {
                schemes = new int[FashionSchemeCount][];
                for (int i = 0; i < schemes.Length; i++)
                {
                    schemes[i] = new[] { -1, -1 };
                }
                Role.FashionSchemes[fashion] = schemes;
            }
            return schemes;
        }

        /// <summary>
        /// A scheme dyed (1134 -> 121, 1135): a fashion the role has, a scheme of its three, colours of the row's palettes
        /// (pallette1_ID up, pallette2_ID down); each colour that differs from the scheme's (an undyed one's: toner_initial)
        /// takes its color row's tone_price. Anything else, or too few items, is refused: nothing answers.
        /// </summary>
        void OnDyeFashion(CCreateFasionColorMsg1134 msg)
        {
            Dictionary<string, string> row = msg.type == FashionLook ? Tables.Row("fashionbase", msg.fasionId) : null;
            FasionColorInfo color = msg.fasionColorInfo;
            if (row == null || color == null || !Role.Fashions.Contains(msg.fasionId) || color.id < 1 || color.id > FashionSchemeCount
                || !(Cell(row, "pallette1_ID") + ",").Contains(color.upColorId + ",") || !(Cell(row, "pallette2_ID") + ",").Contains(color.downColorId + ","))
            {
                return;
            }
            int[] scheme = FashionSchemes(msg.fasionId)[color.id - 1];
            string[] initial = Cell(row, "toner_initial").Split(',');
            var costs = new List<int[]>();
            int[] colors = { color.upColorId, color.downColorId };
            for (int part = 0; part < 2; part++)
            {
                if (colors[part] != (scheme[part] == -1 ? int.Parse(initial[part]) : scheme[part]))
                {
                    costs.AddRange(Tables.Costs(Cell(Tables.Row("color", colors[part]), "tone_price")));
                }
            }
            if (!TakeItems(costs))
            {
                return;
            }
            scheme[0] = color.upColorId;
            scheme[1] = color.downColorId;
            var ret = new SUpdateFasionColorMsg1135();
            ret.fasionId = msg.fasionId;
            ret.type = msg.type;
            ret.fasionColorInfo = color;
            Send(1135, ret);
        }

        /// <summary>A scheme of a fashion the role has worn (1136 -> 1133; 0 the fashion's own colours); another is refused.</summary>
        void OnWearFashionScheme(CCutFasionColorMsg1136 msg)
        {
            var ret = new SCutFasionColorResultMsg1133();
            ret.id = msg.id;
            ret.type = msg.type;
            ret.colorId = msg.colorId;
            ret.result = msg.type == FashionLook && Role.Fashions.Contains(msg.id) && msg.colorId >= 0 && msg.colorId <= FashionSchemeCount;
            if (ret.result)
            {
                Role.FashionSchemeWorn[msg.id] = msg.colorId;
            }
            Send(1133, ret);
        }
    }
}
