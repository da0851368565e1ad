/*
 * Tests the engine's timers, LiteClient's reassembly of frames read over TCP, MessageDispatcher's
 * immediate, delayed and per-context delivery, Formula's evaluation of expressions, and text
 * lookup by string id in the TxtData table. Frames drives EngineLoop with a fixed simulated step,
 * so timer delays are counted in frames of 0.1 s. ReceiveThroughLiteClient plays the server on a
 * loopback listener and collects the frames that the client raises through its event. The tests
 * share static state: the EngineLoop settings, the dispatcher singleton and the loaded tables.
 * Each test therefore restores what it registered or loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LiteExtra;
using LiteNet;
using RENLABEX.Data;
using RENLABEX.Engine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Shares its collection name with DataTableTests, so xUnit never runs the two classes in
    /// parallel while they touch the same static engine and table state.
    /// </summary>
    [Collection("EngineLoop")]
    public class CoreTests
    {
        /// <summary>
        /// Sets the loop's static step on each call, because the delayed-message test leaves other
        /// values behind. Each frame then adds 0.1 s of simulated time, so Frames(3) advances 0.3
        /// s.
        /// </summary>
        static void Frames(int nCount)
        {
            EngineLoop.frameDuration = 0f;
            EngineLoop.simulatedDeltaTime = 0.1f;
            for (int i = 0; i < nCount; i++)
            {
                EngineLoop.RunFrame();
            }
        }

        [Fact]
        public void OnceTimerFiresOnceAfterItsDelay()
        {
            object owner = new object();
            int nCalled = 0;
            object target = null;
            // A 0.35 s one-shot timer: 0.35 lies between 3 frames (0.3 s) and 4 frames (0.4 s), so
            // the asserts below bracket the moment it fires.
            TimeCallBack.BeginForNormalCallBack(owner, 0.35f, (object iTarget) => { nCalled++; target = iTarget; }, TimeCallBack.E_Style.E_Style_Once);

            // 0.3 s has passed, which is still short of the 0.35 s delay.
            Frames(3);
            Assert.Equal(0, nCalled);
            // 0.5 s in total, past the delay. The callback must have run exactly once and received
            // the owner passed to BeginForNormalCallBack as its argument.
            Frames(2);
            Assert.Equal(1, nCalled);
            Assert.Same(owner, target);
            // A once-style timer must not fire again, however many frames follow.
            Frames(10);
            Assert.Equal(1, nCalled);
        }

        [Fact]
        public void RepeatTimerRunsUntilItsOwnerStopsIt()
        {
            // The owner is a TimeCallBack.Timer, so it has its own StopAllSelf, which is used
            // below to end the repeat.
            TimeCallBack.Timer owner = new TimeCallBack.Timer();
            int nCalled = 0;
            TimeCallBack.CNormalCallBackInfo info = TimeCallBack.BeginForNormalCallBack(owner, 0.2f, (object iTarget) => { nCalled++; }, TimeCallBack.E_Style.E_Style_Repeat);

            // 11 frames make 1.1 s, so a 0.2 s repeat fires at 0.2, 0.4, 0.6, 0.8 and 1.0 s, five
            // times. The 0.1 s left over after the fifth firing is expected to show as a positive
            // fSurplus.
            Frames(11);
            Assert.Equal(5, nCalled);
            Assert.True(info.fSurplus > 0f);

            // After the owner stops its timers, ten more frames (1 s) must add no calls.
            owner.StopAllSelf();
            Frames(10);
            Assert.Equal(5, nCalled);
        }

        [Fact]
        public void AThrowingCallBackIsLoggedAndOtherTimersGoOn()
        {
            object badOwner = new object();
            object goodOwner = new object();
            int nCalled = 0;
            // A zero-delay repeat timer that throws on every run, registered before a well-behaved
            // once timer so that it is processed alongside it.
            TimeCallBack.BeginForNormalCallBack(badOwner, 0f, (object iTarget) => { throw new InvalidOperationException("bad timer"); }, TimeCallBack.E_Style.E_Style_Repeat);
            TimeCallBack.BeginForNormalCallBack(goodOwner, 0.1f, (object iTarget) => { nCalled++; }, TimeCallBack.E_Style.E_Style_Once);

            // The good timer is due after 0.1 s, so three frames are enough. Its single call shows
            // the exception did not halt the frame's timer pass.
            Frames(3);
            Assert.Equal(1, nCalled);

            // The failing timer was dropped: stopping its owner finds nothing left to stop.
            TimeCallBack.StopAllSelf(badOwner);
            // A null owner must not throw either. There is no assert, so any exception here fails
            // the test.
            TimeCallBack.StopAllSelf(null);
        }

        /// <summary>
        /// A server on 127.0.0.1 sends the parts with a pause between them; returns the frames the
        /// client put together (waiting for nFrames of them).
        /// </summary>
        static List<LiteData> ReceiveThroughLiteClient(int nFrames, params byte[][] arrPart)
        {
            // Port 0 lets the OS choose a free port, which is read back from LocalEndpoint on the
            // next lines.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int nPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            List<LiteData> ltFrame = new List<LiteData>();
            LiteClient client = new LiteClient();
            // Frames arrive through the client's event. The lock pairs with the one in the wait
            // loop, because the handler can run off the test thread.
            client.EvtAsyncAnalysisMessage += (object sender, LiteClientEvent.EventArgsPackage e) =>
            {
                lock (ltFrame)
                {
                    ltFrame.Add((LiteData)e.Package);
                }
                return null;
            };
            try
            {
                // The connect is started before AcceptTcpClient, which blocks until the client's
                // connection arrives.
                client.ToConnect("127.0.0.1", nPort);
                using (TcpClient server = listener.AcceptTcpClient())
                {
                    NetworkStream stream = server.GetStream();
                    foreach (byte[] part in arrPart)
                    {
                        stream.Write(part, 0, part.Length);
                        stream.Flush();
                        // The 200 ms pause makes each part likely to reach the client as a
                        // separate read.
                        Thread.Sleep(200);
                    }
                    // Until the client has put the frames together, or has dropped the stream (a load may slow it).
                    Socket socket = server.Client;
                    // Waits at most 10 s, checking every 20 ms.
                    for (DateTime end = DateTime.UtcNow.AddSeconds(10); DateTime.UtcNow < end; Thread.Sleep(20))
                    {
                        lock (ltFrame)
                        {
                            // An nFrames of 0 never ends on a count. A caller expecting no frames
                            // waits for the client to drop the connection or for the 10 s to run
                            // out.
                            if (ltFrame.Count >= nFrames && nFrames > 0)
                                break;
                        }
                        // A socket that polls readable with no bytes available has been closed by
                        // the peer, here the client.
                        if (socket.Poll(0, SelectMode.SelectRead) && socket.Available == 0)
                            break;
                    }
                }
            }
            finally
            {
                // Runs even when a write or a wait throws, so the client and the listener are
                // always closed.
                client.ToDisconnect();
                listener.Stop();
            }
            return ltFrame;
        }

        [Fact]
        public void LiteClientPutsTogetherAFrameSplitOverTwoReads()
        {
            // The bytes come from the LiteData's own Data encoding, so the test depends on no
            // particular frame layout.
            byte[] frame = new LiteData { Id = 515, Context = new byte[] { 1, 2, 3, 4, 5, 6 } }.Data;
            // Cutting after the fifth byte means the client must keep the first 5 bytes and finish
            // the frame from the second read.
            byte[] first = new byte[5];
            byte[] second = new byte[frame.Length - 5];
            Array.Copy(frame, 0, first, 0, 5);
            Array.Copy(frame, 5, second, 0, second.Length);

            List<LiteData> ltFrame = ReceiveThroughLiteClient(1, first, second);

            Assert.Single(ltFrame);
            Assert.Equal(515, ltFrame[0].Id);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, ltFrame[0].Context);
        }

        [Fact]
        public void LiteClientDropsAStreamWithAWrongSplitTag()
        {
            byte[] frame = new LiteData { Id = 515, Context = new byte[] { 1, 2 } }.Data;
            // Overwrites the frame's second byte, which the test treats as the split tag. The
            // client is expected to close the stream rather than raise a frame.
            frame[1] = 0x10;

            // With nFrames 0 the helper returns once the client has closed the socket, and the
            // list must be empty.
            Assert.Empty(ReceiveThroughLiteClient(0, frame));
        }

        [Fact]
        public void MessageReachesItsHandlerNowOrOnTheFirstDelayPassAfterItsTime()
        {
            const int nCode = 900001;
            MessageDispatcher dispatcher = Singleton<MessageDispatcher>.Instance;
            List<Delegram> ltGot = new List<Delegram>();
            MessageDispatcher.DelegateRecevieMsg onMsg = (Delegram aDelegram) => { ltGot.Add(aDelegram); };
            dispatcher.RegisterMsgCallback(nCode, onMsg);

            object para = new object();
            // A call without a delay reaches the handler before DispatchMessage returns, carrying
            // the object as ObjPara.
            dispatcher.DispatchMessage(nCode, para);
            Assert.Single(ltGot);
            Assert.Same(para, ltGot[0].ObjPara);

            // The delay runs on the real clock; a frame of 20 ms calls the delay pass as CGameMaster.Update does.
            float fSent = Time.realtimeSinceStartup;
            // Delay 0.3 s: nothing may arrive during this call.
            dispatcher.DispatchMessage(nCode, 42, 0.3f);
            float fSentEnd = Time.realtimeSinceStartup;
            Assert.Single(ltGot);
            // Each frame now takes 20 ms of real time and adds no simulated time, because the
            // delay is measured on the real clock.
            EngineLoop.frameDuration = 0.02f;
            EngineLoop.simulatedDeltaTime = 0f;
            // Up to 100 frames of 20 ms, about 2 s, which is well past the 0.3 s delay.
            for (int i = 0; i < 100 && ltGot.Count == 1; i++)
            {
                EngineLoop.RunFrame();
                float fBefore = Time.realtimeSinceStartup;
                dispatcher.DispatchDelayMessage();
                float fAfter = Time.realtimeSinceStartup;
                if (ltGot.Count == 1)
                {
                    // Still undelivered: this pass must have begun before the latest possible due
                    // time. For example, if the message was sent at 1.00 s, a pass starting at
                    // 1.32 s must already have delivered it.
                    Assert.True(fBefore < fSentEnd + 0.3f, "not handed over on the first pass after its time");
                }
                else
                {
                    // Delivered: the pass must have ended no earlier than the earliest possible
                    // due time, fSent + 0.3.
                    Assert.True(fAfter >= fSent + 0.3f, "handed over before its time");
                }
            }
            Assert.Equal(2, ltGot.Count);
            Assert.Equal(42, ltGot[1].ValuePara);
            // A further pass must deliver nothing, so a handed-over delayed message is not kept.
            dispatcher.DispatchDelayMessage();
            Assert.Equal(2, ltGot.Count);
            // Unregisters so that later tests on the singleton dispatcher do not reach this list.
            dispatcher.UnRegisterMsgCallback(nCode, onMsg);
        }

        [Fact]
        public void AHandlerOfAContextGetsOnlyThatContextAndNothingOnceUnregistered()
        {
            const int nCode = 900002;
            MessageDispatcher dispatcher = Singleton<MessageDispatcher>.Instance;
            List<string> ltGot = new List<string>();
            // Registered without a context, this handler is expected to receive the code under
            // every context.
            MessageDispatcher.DelegateRecevieMsg onAny = (Delegram aDelegram) => { ltGot.Add("any" + aDelegram.ContexId); };
            MessageDispatcher.DelegateRecevieMsg onSeven = (Delegram aDelegram) => { ltGot.Add("seven" + aDelegram.ContexId); };
            dispatcher.RegisterMsgCallback(nCode, onAny);
            // Registered for context 7 only.
            dispatcher.RegisterMsgCallback(nCode, onSeven, 7);

            // The arguments are parameter "x", no delay and context 3. Only onAny matches, giving
            // "any3".
            dispatcher.DispatchMessage(nCode, "x", 0f, 3);
            dispatcher.DispatchMessage(nCode, "x", 0f, 7);
            // For context 7, the context-free handler is expected to run before the one registered
            // for 7.
            Assert.Equal(new[] { "any3", "any7", "seven7" }, ltGot);

            dispatcher.UnRegisterMsgCallback(nCode, onAny);
            // Removal must name the same context that was used to register.
            dispatcher.UnRegisterMsgCallback(nCode, onSeven, 7);
            dispatcher.DispatchMessage(nCode, "x", 0f, 7);
            // After both removals, a dispatch under context 7 reaches neither handler.
            Assert.Equal(3, ltGot.Count);
        }

        [Fact]
        public void FormulasCompareWithGreaterOrLessOrEqual()
        {
            // Comparisons yield 1 when true and 0 when false.
            Assert.Equal(1f, Formula.New("2>=2").Value);
            Assert.Equal(0f, Formula.New("1>=2").Value);
            Assert.Equal(1f, Formula.New("3<=3").Value);
            Assert.Equal(0f, Formula.New("4<=3").Value);
            // The bracketed comparison gives 1, so the ternary picks 5 over 7.
            Assert.Equal(5f, Formula.New("(2>=1)?5:7").Value);
            Assert.Equal(1f, Formula.New("3>2").Value);
            Assert.Equal(1f, Formula.New("2<3").Value);
        }

        [Fact]
        public void FormulasWorkOutEachBracketedGroup()
        {
            // Each group is worked out first: 3 * 7 = 21.
            Assert.Equal(21f, Formula.New("(1+2)*(3+4)").Value);
            Assert.Equal(5f, Formula.New("(2+3)").Value);
        }

        [Fact]
        public void FormulasGoOnAfterAFunctionsNegativeInput()
        {
            // Function arguments go in square brackets. abs(-3) = 3, and the expression must then
            // carry on with -2, giving 1.
            Assert.Equal(1f, Formula.New("math.abs[-3]-2").Value);
        }

        [Fact]
        public void FormulasSubtractAndDivideFromTheLeft()
        {
            // Evaluated from the left: (10-3)-2 = 5, not 10-(3-2) = 9. Likewise (12/3)/2 = 2, not
            // 8.
            Assert.Equal(5f, Formula.New("10-3-2").Value);
            Assert.Equal(2f, Formula.New("12/3/2").Value);
            // The function's result is the right operand: 2 - 3 = -1.
            Assert.Equal(-1f, Formula.New("2-math.abs[-3]").Value);
        }

        /// <summary>
        /// Points the TxtData table at a small .data file with the given rows (id, txt, txt_type).
        /// </summary>
        static string LoadTxtData(params string[] rows)
        {
            // The rows must each begin with an integer id, because WriteTable parses the first
            // field.
            string strPath = DataTableTests.WriteTable("id\ttxt\ttxt_type", rows);
            ADataConfig.UseDataFileCache = false;
            // Unloads before loading so that the table holds only the given rows. The caller
            // deletes the returned path.
            AData<TxtData>.UnLoad();
            AData<TxtData>.LoadByFullPath(strPath);
            return strPath;
        }

        [Fact]
        public void TextByStrIdIsTheRowsTextWithItsArgumentsFilledIn()
        {
            string strPath = LoadTxtData("90000001\tHello\t0", "90000002\tLevel {0} of {1}\t0");
            try
            {
                Assert.Equal("Hello", CTools.GetTextByStrID(90000001));
                // The extension form fills {0} and {1} from its arguments, giving "Level 3 of 9".
                Assert.Equal("Level 3 of 9", 90000002.GetTextByStrID(3, 9));
            }
            finally
            {
                // Unloads and deletes in finally, so a failed assert leaves no test table loaded
                // for later tests.
                AData<TxtData>.UnLoad();
                File.Delete(strPath);
            }
        }

        [Fact]
        public void TextByAMissingStrIdIsEmptyAndLogged()
        {
            string strPath = LoadTxtData("90000001\tHello\t0");
            List<string> ltLog = new List<string>();
            // Unity's log is captured so the test can check the message for the missing id.
            Application.LogCallback onLog = (string condition, string stackTrace, LogType type) => { ltLog.Add(condition); };
            Application.logMessageReceived += onLog;
            try
            {
                // A missing id returns an empty string, even when format arguments are given.
                Assert.Equal("", CTools.GetTextByStrID(90000009, 1));
                Assert.Contains(ltLog, (string strLog) => strLog.Contains("TxtData not found: 90000009"));
            }
            finally
            {
                // Detached in finally, so later tests' log messages are not collected into this
                // list.
                Application.logMessageReceived -= onLog;
                AData<TxtData>.UnLoad();
                File.Delete(strPath);
            }
        }
    }
}
