// Stand-in of the game's servers: the role's functions (the function menu's rows), open by the role's level.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>
        /// Every row of the game's function table (construction) with its state: open when the role's level reaches
        /// the row's open_level; gotoId is the window type of the row's go_serial ("type:para1:para2").
        /// </summary>
        void EnteredFunctions()
        {
            var ret = new SFunctionOpenedMsg436();
            foreach (Dictionary<string, string> row in Tables.Rows("construction"))
            {
                var function = new FunctionData();
                function.functionId = Tables.Int(row, "id");
                function.levelFlag = Role.Info.level >= Tables.Int(row, "open_level");
                function.flag = function.levelFlag;
                function.interestFlag = true;
                function.taskFlag = true;
                string serial;
                int gotoId;
                if (row.TryGetValue("go_serial", out serial) && int.TryParse(serial.Split(':')[0], out gotoId))
                {
                    function.gotoId = gotoId;
                }
                ret.functionData.Add(function);
            }
            Send(436, ret);
        }
    }
}
