using System.Collections;
using System.Collections.Generic;
using LiteCommon.Coroutine;
using UnityEngine;
using Xunit;

// The engine stand-in's scene and frame loop, and the game's tables, are global: the tests that run the game in this
// process run one at a time (collection EngineLoop); the test classes that run Player processes run beside them.
namespace Game.Tests
{
    [Collection("EngineLoop")]
    public class EngineTests
    {
        static IEnumerator Step(List<string> log, string name, float fWait)
        {
            log.Add(name + " begins");
            yield return new WaitForSeconds(fWait);
            log.Add(name + " ends");
        }

        [Fact]
        public void CoroutineQueueRunsInOrderOnTheFrameLoopThenCallsBack()
        {
            EngineLoop.frameDuration = 0f;
            EngineLoop.simulatedDeltaTime = 0.1f;
            var log = new List<string>();
            var queue = new Queue<IEnumerator>();
            queue.Enqueue(Step(log, "a", 0.3f));
            queue.Enqueue(Step(log, "b", 0.1f));
            CoroutineManager.Instance.StartCoroutineQueue(queue, () => log.Add("done"));

            EngineLoop.Run(2);
            Assert.Equal(new[] { "a begins" }, log);
            Assert.True(EngineLoop.RunUntil(() => log.Contains("done"), 20));
            Assert.Equal(new[] { "a begins", "a ends", "b begins", "b ends", "done" }, log);
        }
    }
}
