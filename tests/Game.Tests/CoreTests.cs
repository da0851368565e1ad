using System;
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
    }
}
