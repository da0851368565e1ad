// Stand-in of the game's web servers: the server list, the notice and the role list, answered in JSON on 127.0.0.1.
using System;
using System.Net;
using System.Text;
using LitJson;

namespace GameServer
{
    public class HttpFront
    {
        readonly StandInServer m_server;
        readonly HttpListener m_listener = new HttpListener();

        public HttpFront(StandInServer server, int port)
        {
            m_server = server;
            m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            m_listener.Start();
            m_listener.BeginGetContext(OnContext, null);
        }

        public void Stop()
        {
            try
            {
                m_listener.Close();
            }
            catch (Exception)
            {
            }
        }

        void OnContext(IAsyncResult ar)
        {
            HttpListenerContext context;
            try
            {
                context = m_listener.EndGetContext(ar);
                m_listener.BeginGetContext(OnContext, null);
            }
            catch (Exception)
            {
                return;
            }
            string body;
            try
            {
                body = Answer(context.Request.Url.AbsolutePath, context.Request.QueryString);
            }
            catch (Exception e)
            {
                Console.WriteLine("http error: " + e.Message);
                body = "";
            }
            Console.WriteLine("http " + context.Request.Url.PathAndQuery);
            byte[] bytes = OperationFiles.Read(context.Request.Url.AbsolutePath) ?? Encoding.UTF8.GetBytes(body);
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.OutputStream.Close();
        }

        string Answer(string path, System.Collections.Specialized.NameValueCollection query)
        {
            var data = new JsonData();
            // The server list: the one server, with the game server's address.
            if (path.EndsWith("/login/newgetserverinfo"))
            {
                data["msgstate"] = 1;
                data["serverId"] = StandInServer.ServerId;
                data["name"] = StandInServer.ServerName;
                data["stateId"] = 1;
                data["serverIp"] = "127.0.0.1";
                data["serverPort"] = m_server.TcpPort;
                data["europeAmerica"] = 0;
                data["ipContinent"] = "";
                return data.ToJson();
            }
            // The notice shown before login.
            if (path.EndsWith("/notice"))
            {
                data["ggtitle"] = "Notice";
                data["ggcontext"] = "Local stand-in server.";
                return data.ToJson();
            }
            // The servers where the user has roles: the address ends with "uid=", the user follows.
            if (path.EndsWith("/login/getrolelist"))
            {
                data.SetJsonType(JsonType.Array);
                var account = m_server.Find(query["uid"]);
                if (account != null)
                {
                    foreach (var role in account.Roles)
                    {
                        var info = new JsonData();
                        info["openid"] = account.User;
                        info["roleId"] = role.roleId;
                        info["sex"] = role.sex;
                        info["serverId"] = StandInServer.ServerId;
                        info["lastLoginTime"] = (long)role.roleCTime;
                        info["roleName"] = role.roleName;
                        info["roleLevel"] = role.level;
                        info["job"] = role.careerId;
                        info["peakLevel"] = role.peakLevel;
                        var item = new JsonData();
                        item["roleInfo"] = info;
                        data.Add(item);
                    }
                }
                return data.ToJson();
            }
            return "";
        }
    }
}
