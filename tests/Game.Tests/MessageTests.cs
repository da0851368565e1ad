/*
 * Tests the game's message path over a loopback TCP socket. A Client connects to a TcpListener.
 * Requests sent through ATPackage.SendToServer are read back off the server socket as LiteNet
 * frames and decoded with protobuf. Frames the test writes from the server side reach registered
 * callbacks only while TickUntil drives Client.Tick. Callbacks and OnReceiveMsg live on the
 * ATPackage singleton, so each test restores them in its finally block.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LiteNet;
using message;
using RENLABEX.Game;
using RENLABEX.Net;
using Xunit;

namespace Game.Tests
{
    // Client.ToConnect starts LiteNet's timeout coroutine on the engine stand-in.
    [Collection("EngineLoop")]
    public class MessageTests
    {
        /// <summary>
        /// Bounds the connect wait, every socket read and each TickUntil loop.
        /// </summary>
        const int TimeoutMs = 5000;

        // Opens a server on 127.0.0.1, connects a game Client to it the way the game does and returns the server's socket.
        static Socket Connect(TcpListener listener, Client client)
        {
            var connected = new ManualResetEventSlim();
            // The listener is bound to port 0, so the port the system picked is read back from
            // LocalEndpoint.
            client.ToConnect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, ok => connected.Set());
            // AcceptSocket blocks until the client's connection arrives, so the accept happens
            // before the wait on the connect callback.
            Socket server = listener.AcceptSocket();
            // With a receive timeout, ReadFrame throws instead of hanging when the client never
            // sends.
            server.ReceiveTimeout = TimeoutMs;
            // The callback having fired is not enough; the client must also report Connected.
            Assert.True(connected.Wait(TimeoutMs) && client.Connected);
            return server;
        }

        static byte[] Frame(ushort id, byte[] body)
        {
            // Reading Data gives the wire bytes for this Id and body, the layout ReadFrame parses.
            return new LiteData { Id = id, Context = body }.Data;
        }

        static byte[] Encode(object msg)
        {
            var ms = new MemoryStream();
            ProtoBuf.Serializer.Serialize(ms, msg);
            return ms.ToArray();
        }

        // Reads one LiteNet frame off the server's socket: 8-byte head, then Size - 2 body bytes.
        static LiteData ReadFrame(Socket server)
        {
            var stream = new NetworkStream(server);
            var head = new byte[8];
            stream.ReadExactly(head);
            // Size is big-endian in head bytes 2 to 5 and counts everything after byte 5. For
            // example, bytes 00 00 00 0A give 10, a 16-byte frame.
            int size = (head[2] << 24) | (head[3] << 16) | (head[4] << 8) | head[5];
            var frame = new byte[6 + size];
            head.CopyTo(frame, 0);
            // Bytes 6 and 7 arrived with the head, so size - 2 remain. In the 16-byte example that
            // is 8 more.
            stream.ReadExactly(frame, 8, size - 2);
            return new LiteData { Data = frame };
        }

        // Ticks the client as CGameMaster does each frame until the condition holds or the timeout passes.
        static bool TickUntil(Client client, Func<bool> condition)
        {
            var clock = Stopwatch.StartNew();
            // The condition is checked before each tick, so a condition already true costs no
            // tick.
            while (!condition() && clock.ElapsedMilliseconds < TimeoutMs)
            {
                // A 33 ms frame delta, about 30 frames a second.
                client.Tick(0.033f);
                Thread.Sleep(5);
            }
            // Re-evaluated so a condition that turns true just as time runs out still counts.
            return condition();
        }

        static SCreateRoleResultMsg13 CreatedReply(int nRoleId)
        {
            return new SCreateRoleResultMsg13
            {
                success = true,
                info = new LoginRoleInfo { roleId = nRoleId, roleName = "张三丰", careerId = 3, sex = 1, level = 1, camp = 2 },
            };
        }

        [Fact]
        public void CreateRoleRequestLeavesAsOneFrameAndTheReplyReachesItsHandlerOnTick()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var client = new Client();
            SCreateRoleResultMsg13 received = null;
            int nHandlerThread = 0;
            Action<SCreateRoleResultMsg13> handler = msg => { received = msg; nHandlerThread = Environment.CurrentManagedThreadId; };
            // Registered on the shared singleton and removed in finally, so later tests never see
            // this handler.
            ATPackage.Instance.RegistResponseCallback<SCreateRoleResultMsg13>((int)ProtocolId.Server.SCreateRoleResultMsg13, handler);
            try
            {
                Socket server = Connect(listener, client);

                var request = new CCreateRoleMsg12 { careerId = 3, name = "张三丰", sex = 1 };
                request.newColorInfo.Add(new NewColorInfo { avatarId = 101, type = 1, upColor = 5, downColor = 7 });
                request.newColorInfo.Add(new NewColorInfo { avatarId = 102, type = 2, upColor = 0, downColor = 9 });
                ATPackage.Instance.SendToServer(request, client);

                LiteData frame = ReadFrame(server);
                // 0x7F is the frame's leading Keep byte.
                Assert.Equal(0x7F, frame.Keep);
                // The id looked up from the message type and the enum value must agree.
                Assert.Equal(ProtocolId.Get(typeof(CCreateRoleMsg12)), frame.Id);
                Assert.Equal((ushort)ProtocolId.Client.CCreateRoleMsg12, frame.Id);
                var decoded = ProtoBuf.Serializer.Deserialize<CCreateRoleMsg12>(new MemoryStream(frame.Context));
                Assert.Equal((3, "张三丰", 1), (decoded.careerId, decoded.name, decoded.sex));
                Assert.Equal(new[] { (101, 1, 5, 7), (102, 2, 0, 9) },
                    decoded.newColorInfo.Select(c => (c.avatarId, c.type, c.upColor, c.downColor)));

                server.Send(Frame((ushort)ProtocolId.Server.SCreateRoleResultMsg13, Encode(CreatedReply(9001))));
                // Handlers run only inside Tick, so without ticking, received stays null even
                // after the bytes arrive.
                Assert.True(TickUntil(client, () => received != null));
                // The handler ran on the thread that called Tick, not on a socket thread.
                Assert.Equal(Environment.CurrentManagedThreadId, nHandlerThread);
                Assert.True(received.success);
                Assert.Equal((9001, "张三丰", 3, 1, 1, 2),
                    (received.info.roleId, received.info.roleName, received.info.careerId, received.info.sex, received.info.level, received.info.camp));
            }
            finally
            {
                ATPackage.Instance.UnregistResponseCallBack<SCreateRoleResultMsg13>((int)ProtocolId.Server.SCreateRoleResultMsg13, handler);
                client.GetLiteNet().ToDisconnect();
                listener.Stop();
            }
        }

        [Fact]
        public void UnregisteredIdAndUndecodableBodyReachNoHandlerAndTheNextReplyStillDoes()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var client = new Client();
            var handled = new ConcurrentQueue<int>();
            var seen = new ConcurrentQueue<(int, object)>();
            Action<SCreateRoleResultMsg13> handler = msg => handled.Enqueue(msg.info.roleId);
            ATPackage.Instance.RegistResponseCallback<SCreateRoleResultMsg13>((int)ProtocolId.Server.SCreateRoleResultMsg13, handler);
            // Kept so finally can put the singleton's hook back.
            var previous = ATPackage.Instance.OnReceiveMsg;
            // Records every frame dispatched, with its decoded object or null, whether or not a
            // handler exists.
            ATPackage.Instance.OnReceiveMsg = (id, data, game, t) => seen.Enqueue((id, game));
            try
            {
                Socket server = Connect(listener, client);

                // Id 60000 has no handler; 0x0F is field 1 with wire type 7, which protobuf cannot read.
                ushort nId = (ushort)ProtocolId.Server.SCreateRoleResultMsg13;
                // All three frames go in one Send, so the client must split them out of a single
                // stream read.
                server.Send(Frame(60000, Encode(CreatedReply(1)))
                    .Concat(Frame(nId, new byte[] { 0x0F }))
                    .Concat(Frame(nId, Encode(CreatedReply(2)))).ToArray());

                Assert.True(TickUntil(client, () => handled.Count > 0));
                // Only the last, valid frame reaches the handler: roleId 2, never 1.
                Assert.Equal(new[] { 2 }, handled);
                var calls = seen.ToArray();
                Assert.Equal(3, calls.Length);
                // The unknown id and the undecodable body are each still reported, with null for
                // the object.
                Assert.Equal(new[] { (60000, (object)null), ((int)nId, null) }, calls.Take(2));
                Assert.IsType<SCreateRoleResultMsg13>(calls[2].Item2);
            }
            finally
            {
                ATPackage.Instance.OnReceiveMsg = previous;
                ATPackage.Instance.UnregistResponseCallBack<SCreateRoleResultMsg13>((int)ProtocolId.Server.SCreateRoleResultMsg13, handler);
                client.GetLiteNet().ToDisconnect();
                listener.Stop();
            }
        }

        [Fact]
        public void StampLogicReleasedAsThePlayModuleReleasesItLeavesNoHandlerForItsReplies()
        {
            // Create then Release, the order in which the play module drives the stamp logic.
            var stamp = new CLogicStamp(null);
            stamp.Create();
            stamp.Release();

            // A registered id is decoded and handed on; an id with no handler left gives nothing.
            var package = new LiteClientEvent.EventArgsPackage(new LiteData { Id = (ushort)ProtocolId.Server.SupdateStampsMsg566, Context = new byte[0] });
            // With the handler gone, a registered-looking id decodes to nothing, so null comes
            // back.
            Assert.Null(ATPackage.Instance.AsyncAnalysisMessage(null, package));
        }
    }
}
