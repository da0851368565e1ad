using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LiteNet;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("EngineLoop")]
    public class CoreTests
    {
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
            TimeCallBack.BeginForNormalCallBack(owner, 0.35f, (object iTarget) => { nCalled++; target = iTarget; }, TimeCallBack.E_Style.E_Style_Once);

            Frames(3);
            Assert.Equal(0, nCalled);
            Frames(2);
            Assert.Equal(1, nCalled);
            Assert.Same(owner, target);
            Frames(10);
            Assert.Equal(1, nCalled);
        }

        [Fact]
        public void RepeatTimerRunsUntilItsOwnerStopsIt()
        {
            TimeCallBack.Timer owner = new TimeCallBack.Timer();
            int nCalled = 0;
            TimeCallBack.CNormalCallBackInfo info = TimeCallBack.BeginForNormalCallBack(owner, 0.2f, (object iTarget) => { nCalled++; }, TimeCallBack.E_Style.E_Style_Repeat);

            Frames(11);
            Assert.Equal(5, nCalled);
            Assert.True(info.fSurplus > 0f);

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
            TimeCallBack.BeginForNormalCallBack(badOwner, 0f, (object iTarget) => { throw new InvalidOperationException("bad timer"); }, TimeCallBack.E_Style.E_Style_Repeat);
            TimeCallBack.BeginForNormalCallBack(goodOwner, 0.1f, (object iTarget) => { nCalled++; }, TimeCallBack.E_Style.E_Style_Once);

            Frames(3);
            Assert.Equal(1, nCalled);

            // The failing timer was dropped: stopping its owner finds nothing left to stop.
            TimeCallBack.StopAllSelf(badOwner);
            TimeCallBack.StopAllSelf(null);
        }

        /// <summary>
        /// A server on 127.0.0.1 sends the parts with a pause between them; returns the frames the
        /// client put together.
        /// </summary>
        static List<LiteData> ReceiveThroughLiteClient(params byte[][] arrPart)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int nPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            List<LiteData> ltFrame = new List<LiteData>();
            LiteClient client = new LiteClient();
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
                client.ToConnect("127.0.0.1", nPort);
                using (TcpClient server = listener.AcceptTcpClient())
                {
                    NetworkStream stream = server.GetStream();
                    foreach (byte[] part in arrPart)
                    {
                        stream.Write(part, 0, part.Length);
                        stream.Flush();
                        Thread.Sleep(200);
                    }
                    Thread.Sleep(300);
                }
            }
            finally
            {
                client.ToDisconnect();
                listener.Stop();
            }
            return ltFrame;
        }

        [Fact]
        public void LiteClientPutsTogetherAFrameSplitOverTwoReads()
        {
            byte[] frame = new LiteData { Id = 515, Context = new byte[] { 1, 2, 3, 4, 5, 6 } }.Data;
            byte[] first = new byte[5];
            byte[] second = new byte[frame.Length - 5];
            Array.Copy(frame, 0, first, 0, 5);
            Array.Copy(frame, 5, second, 0, second.Length);

            List<LiteData> ltFrame = ReceiveThroughLiteClient(first, second);

            Assert.Single(ltFrame);
            Assert.Equal(515, ltFrame[0].Id);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, ltFrame[0].Context);
        }

        [Fact]
        public void LiteClientDropsAStreamWithAWrongSplitTag()
        {
            byte[] frame = new LiteData { Id = 515, Context = new byte[] { 1, 2 } }.Data;
            frame[1] = 0x10;

            Assert.Empty(ReceiveThroughLiteClient(frame));
        }
    }
}
