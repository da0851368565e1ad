// Stand-in of the game server's side of one client connection: a connection that the server drops or stops answering.
namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The account's user name, once it logged in or reconnected.</summary>
        public string User { get { return m_strUser; } }

        /// <summary>While set, the session reads the client's messages and answers none (a server that stopped).</summary>
        public volatile bool Hung;

        /// <summary>Closes the connection: the client sees it lost, and this session ends.</summary>
        public void Close()
        {
            m_client.Close();
        }
    }
}
