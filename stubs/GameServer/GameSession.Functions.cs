// Stand-in of the game's servers: the functions of the main menu open to the role, sent as it enters the world.
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The menu functions open to every role: its id (a row of the menu table) and the window it opens.</summary>
        static readonly int[][] s_functions =
        {
            new[] { 79000016, 16 },     // mail: E_UIForType.UI_Mail
        };

        void SendFunctions()
        {
            var ret = new SFunctionOpenedMsg436();
            foreach (int[] function in s_functions)
            {
                var data = new FunctionData();
                data.functionId = function[0];
                data.gotoId = function[1];
                data.flag = true;
                data.levelFlag = true;
                data.interestFlag = true;
                data.taskFlag = true;
                ret.functionData.Add(data);
            }
            Send(436, ret);
        }
    }
}
