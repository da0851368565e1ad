// Stand-in of the game's servers: the pop-up adverts, the rows of the operator's advertising table (stubs/GameServer/
// Operation/advertising.data), which the client downloads from the server's cdn and shows by their own rules. The fraud
// warning, which the chat window opens while the role has one to read (631's lieTipsNum), is read once shown (2692).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnAdvertisingList(CReqAdvertisingList1534 msg)
        {
            var ret = new SRspAdvertisingList1535();
            ret.cdn = OperationFiles.Cdn(m_server.HttpPort);
            ret.version = OperationFiles.Version;
            foreach (Dictionary<string, string> row in OperationFiles.Rows("advertising"))
            {
                ret.advertising.Add(Tables.Int(row, "id"));
            }
            Send(1535, ret);
        }

        /// <summary>A fraud warning shown: one fewer to read (no answer).</summary>
        void OnLieTipsRead(CLieTipsReadMsg2692 msg)
        {
            Role.FraudWarnings = System.Math.Max(0, Role.FraudWarnings - 1);
        }
    }
}
