// Stand-in of the game server's side of one client connection: LiteNet frames carrying the project's own messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using LiteNet;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        static readonly string[] s_names = { "Ash", "Brook", "Cedar", "Dune", "Ember", "Fern", "Gale", "Heath" };

        readonly StandInServer m_server;
        readonly TcpClient m_client;
        readonly NetworkStream m_stream;
        readonly Dictionary<int, Action<byte[]>> m_dicHandlers = new Dictionary<int, Action<byte[]>>();
        readonly Random m_random = new Random();
        StandInServer.Account m_account;
        string m_strUser;
        string m_strLoginKey;
        int m_nRoleId;

        public GameSession(StandInServer server, TcpClient client)
        {
            m_server = server;
            m_client = client;
            m_stream = client.GetStream();
            // Each method "On…(X msg)" of this class (one file a job) answers message X, whose id ends its name.
            foreach (MethodInfo method in typeof(GameSession).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                ParameterInfo[] parameters = method.GetParameters();
                Match id = parameters.Length == 1 ? Regex.Match(parameters[0].ParameterType.Name, "[0-9]+$") : Match.Empty;
                if (method.Name.StartsWith("On") && id.Success && parameters[0].ParameterType.Namespace == "message")
                {
                    Type type = parameters[0].ParameterType;
                    m_dicHandlers[int.Parse(id.Value)] = body => method.Invoke(this, new[] { ProtoBuf.Serializer.NonGeneric.Deserialize(type, new MemoryStream(body)) });
                }
            }
        }

        /// <summary>The role this session plays in the world, once it entered; null before.</summary>
        public RoleState Role { get; private set; }

        public void Run()
        {
            try
            {
                var head = new byte[8];
                while (ReadAll(head, 0, 8))
                {
                    uint size = (uint)(head[2] << 24 | head[3] << 16 | head[4] << 8 | head[5]);
                    var frame = new byte[6 + size];
                    Buffer.BlockCopy(head, 0, frame, 0, 8);
                    if (!ReadAll(frame, 8, (int)size - 2))
                    {
                        break;
                    }
                    var data = new LiteData();
                    data.Data = frame;
                    Action<byte[]> handler;
                    if (!Hung && m_dicHandlers.TryGetValue(data.Id, out handler))
                    {
                        Console.WriteLine("tcp <- " + data.Id);
                        try
                        {
                            handler(data.Context);
                            if (Role != null)
                            {
                                FollowPower();
                            }
                        }
                        catch (TargetInvocationException e)
                        {
                            throw e.InnerException;
                        }
                    }
                    else
                    {
                        Console.WriteLine("tcp <- " + data.Id + " (not answered)");
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("session closed: " + e.Message);
            }
            // A role that another session plays now (a battle server's) has left this one's map already.
            if (Role == null || Role.Session == this)
            {
                LeaveMap();
            }
            WentOffline();
            LeftWelfare();
            TeamLeaderWentOffline();
            m_server.Leave(this);
            m_client.Close();
        }

        bool ReadAll(byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                int n = m_stream.Read(buffer, offset, count);
                if (n <= 0)
                {
                    return false;
                }
                offset += n;
                count -= n;
            }
            return true;
        }

        public void Send(int id, object msg)
        {
            var body = new MemoryStream();
            ProtoBuf.Serializer.NonGeneric.Serialize(body, msg);
            var data = new LiteData();
            data.Id = (ushort)id;
            data.Context = body.ToArray();
            byte[] frame = data.Data;
            lock (m_stream)
            {
                try
                {
                    m_stream.Write(frame, 0, frame.Length);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    // The client has just closed this connection (another session's thread may send to it): nothing goes.
                    return;
                }
            }
            Console.WriteLine("tcp -> " + id);
        }

        void OnTimeSync(CTimeSyncMsg515 msg)
        {
            var ret = new STimeSyncMsg516();
            ret.time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            ret.utcTime = ret.time;
            Send(516, ret);
        }

        void OnPreLogin(CPreLogin1 msg)
        {
            m_strUser = msg.usr;
            var ret = new SPreLoginResult2();
            ret.preResult = 0;
            ret.usr = msg.usr;
            ret.gameToken = "token-" + msg.usr;
            Send(2, ret);
        }

        void OnLogin(CLoginMsg10 msg)
        {
            var ret = new SLoginMsg11();
            m_account = m_server.Login(msg.usr, msg.pwd);
            if (m_account == null)
            {
                ret.succ = false;
                ret.errMsg = "Wrong password";
                Send(11, ret);
                return;
            }
            m_strUser = msg.usr;
            m_strLoginKey = Guid.NewGuid().ToString("N");
            ret.succ = true;
            ret.accid = m_account.AccId;
            ret.vid = "";
            ret.loginKey = m_strLoginKey;
            ret.roles.AddRange(m_account.Roles);
            Send(11, ret);
        }

        void OnRandomName(CRandomName16 msg)
        {
            var ret = new SRandomName17();
            // A name that a role of the server has is drawn again: CreateRole refuses it.
            do
            {
                ret.name = s_names[m_random.Next(s_names.Length)] + m_random.Next(100, 1000);
            }
            while (m_server.Roles().Exists(r => r.roleName == ret.name));
            Send(17, ret);
        }

        void OnCreateRole(CCreateRoleMsg12 msg)
        {
            var ret = new SCreateRoleResultMsg13();
            var role = m_account != null ? m_server.CreateRole(m_account, msg.name, msg.sex, msg.careerId) : null;
            ret.success = role != null;
            ret.info = role;
            if (role == null)
            {
                // The text of a name that is taken or empty.
                ret.errorTxtId = NameTakenTxt;
            }
            Send(13, ret);
        }

        void OnEnterScene(CRequestEnterSceneMsg14 msg)
        {
            var ret = new SResponseRoleEnterSceneMsg15();
            var role = m_account != null ? m_account.Roles.Find(r => r.roleId == msg.roleId) : null;
            ret.success = role != null;
            ret.roleId = msg.roleId;
            if (role != null)
            {
                // The role enters where it is kept (a new role: the first map's entry).
                m_nRoleId = role.roleId;
                Role = m_server.Enter(this, role);
                ret.mapId = Role.MapId;
                ret.position = new Vector2Msg();
                ret.position.x = Role.X;
                ret.position.y = Role.Y;
            }
            Send(15, ret);
            if (role != null)
            {
                var init = new SRoleInitInfoMsg1533();
                init.roleId = role.roleId;
                init.headFrameId = Role.WornHeadFrame;
                init.chatPopId = Role.WornChatPop;
                Send(1533, init);
            }
        }

        void OnHeartBeat(CHeartBeatMsg400 msg)
        {
            Send(401, new SHeartBeatResultMsg401());
        }

        void OnFirstEnter(CFirstEnterOk22 msg)
        {
            ShowInMap();
            Send(23, new SFirstEnterEndMsg23());
            // What the server sends a role that entered the world: each method "Entered…()" (one file a job), the activity
            // list (639) first, as the client drops the states of activities it does not list yet (666).
            foreach (MethodInfo method in typeof(GameSession).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).OrderBy(m => m.Name != "EnteredActivities"))
            {
                if (method.Name.StartsWith("Entered") && method.GetParameters().Length == 0 && Role != null)
                {
                    method.Invoke(this, null);
                }
            }
        }

        void OnSelectCamp(CRoleSelectCampMsg444 msg)
        {
            var role = m_account != null ? m_account.Roles.Find(r => r.roleId == msg.roleId) : null;
            if (role != null)
            {
                role.camp = msg.camp;
            }
            var ret = new SRoleSelectCampResult445();
            ret.result = role != null;
            Send(445, ret);
        }

        void OnDeleteRole(CReqDeleteRoleMsg740 msg)
        {
            var ret = new SRespDeleteRoleResultMsg741();
            ret.roleId = msg.roleId;
            // Removed at once (state 2); a role the account does not hold is code 1.
            bool removed = m_account != null && m_account.Roles.RemoveAll(r => r.roleId == msg.roleId) > 0;
            ret.resultCode = removed ? 0 : 1;
            ret.state = removed ? 2 : 0;
            Send(741, ret);
        }

        void OnReconnect(CReconnectServerMsg329 msg)
        {
            var account = m_server.Find(msg.userName);
            var ret = new SReconnectResultMsg330();
            if (account != null && account.Roles.Exists(r => r.roleId == msg.roleId))
            {
                m_account = account;
                m_strUser = msg.userName;
                m_nRoleId = msg.roleId;
                Role = m_server.Enter(this, account.Roles.Find(r => r.roleId == msg.roleId));
                ret.result = 1;
            }
            Send(330, ret);
        }
    }
}
