/*
 * Runs engine pieces in this process: a queue of coroutines stepped by the simulated frame loop,
 * the 2D box collider's raycasts, and a movie player pausing and resuming its animation.
 * EngineLoop's timing is shared state, so the coroutine test sets the frame duration and the
 * simulated delta time before it queues anything. Each collider and movie test builds its own
 * GameObject and destroys it at the end, so the object does not stay in the shared scene.
 */
using System.Collections;
using System.Collections.Generic;
using LiteCommon.Coroutine;
using RENLABEX.Engine;
using RENLABEX.Engine.Movie;
using UnityEngine;
using Xunit;

// The engine stand-in's scene and frame loop, and the game's tables, are global: the tests that run the game in this
// process run one at a time (collection EngineLoop); the test classes that run Player processes run beside them.
namespace Game.Tests
{
    [Collection("EngineLoop")]
    public class EngineTests
    {
        /// <summary>
        /// Logs its start, waits fWait seconds of loop time, then logs its end, so the log's order
        /// shows whether queued coroutines overlapped.
        /// </summary>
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
            // Each frame advances time by 0.1 s, so a's 0.3 s wait lasts about three frames.
            EngineLoop.simulatedDeltaTime = 0.1f;
            var log = new List<string>();
            var queue = new Queue<IEnumerator>();
            queue.Enqueue(Step(log, "a", 0.3f));
            queue.Enqueue(Step(log, "b", 0.1f));
            CoroutineManager.Instance.StartCoroutineQueue(queue, () => log.Add("done"));

            // Two frames are too few for a's wait, so only "a begins" is logged.
            EngineLoop.Run(2);
            Assert.Equal(new[] { "a begins" }, log);
            // RunUntil returns false if "done" is not logged within its bound of 20, which fails
            // the test instead of letting it hang.
            Assert.True(EngineLoop.RunUntil(() => log.Contains("done"), 20));
            // b begins only after a ends, and the callback comes after the last coroutine.
            Assert.Equal(new[] { "a begins", "a ends", "b begins", "b ends", "done" }, log);
        }

        [Fact]
        public void BoxColliderGivesTheHitEdgesOutwardNormalForRaysAlongAnAxisAsForSlantedOnes()
        {
            // A 2 by 4 box at the origin spans x from -1 to 1 and z from -2 to 2, as the hit
            // points below show.
            Simple2DBoxCollider box = new Simple2DBoxCollider { Size = new Vector2(2f, 4f), TransParent = new GameObject("Box").transform };
            RaycastHit hit;

            Assert.True(box.Raycast(new Vector3(0f, 0f, -5f), new Vector3(0f, 0f, 1f), out hit, 10f));
            // The ray from z = -5 along +z meets the near edge z = -2 after 3 units.
            Assert.Equal(new Vector3(0f, 0f, -2f), hit.point);
            Assert.Equal(new Vector3(0f, 0f, -1f), hit.normal);
            // Off-centre at x = 0.5, coming down from z = 5, it meets the far edge z = 2, whose
            // normal points +z.
            Assert.True(box.Raycast(new Vector3(0.5f, 0f, 5f), new Vector3(0f, 0f, -1f), out hit, 10f));
            Assert.Equal(new Vector3(0f, 0f, 1f), hit.normal);
            Assert.True(box.Raycast(new Vector3(-5f, 0f, 0f), new Vector3(1f, 0f, 0f), out hit, 10f));
            Assert.Equal(new Vector3(-1f, 0f, 0f), hit.normal);
            Assert.True(box.Raycast(new Vector3(5f, 0f, 1f), new Vector3(-1f, 0f, 0f), out hit, 10f));
            Assert.Equal(new Vector3(1f, 0f, 0f), hit.normal);
            // A slanted ray onto the same left edge (from (-3, -2) along (1, 1), met at z = 0).
            Assert.True(box.Raycast(new Vector3(-3f, 0f, -2f), new Vector3(1f, 0f, 1f), out hit, 10f));
            Assert.Equal(new Vector3(-1f, 0f, 0f), hit.normal);
            // Destroyed here so the box does not stay in the shared scene.
            Object.DestroyImmediate(box.TransParent.gameObject);
        }

        [Fact]
        public void BoxColliderAboveTheGroundGivesTheDistanceAlongTheGround()
        {
            Simple2DBoxCollider box = new Simple2DBoxCollider { Size = new Vector2(2f, 2f), TransParent = new GameObject("Box").transform };
            // Raised to y = 3, the 2-wide box spans x from 4 to 6.
            box.TransParent.position = new Vector3(5f, 3f, 0f);
            RaycastHit hit;

            Assert.True(box.Raycast(new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 0f), out hit, 10f));
            // The ray at y = 0 along +x meets x = 4, and the distance is 4 (checked to four
            // decimal places), so the box's height does not count.
            Assert.Equal(4f, hit.distance, 4);
            Object.DestroyImmediate(box.TransParent.gameObject);
        }

        [Fact]
        public void AMoviePlayedOnScreenPausesAndResumesItsAnimation()
        {
            GameObject go = new GameObject("Movie");
            Animation animation = go.AddComponent<Animation>();
            animation.AddClip(new AnimationClip(), "idle");
            MoviePlayer player = go.AddComponent<MoviePlayer>();
            Assert.True(player.Play(E_PlayType.SINGLE, null));

            // Pause returns 0 right after Play and sets the clip's speed to 0. Resume then sets it
            // back to 1.
            Assert.Equal(0f, player.Pause());
            Assert.Equal(0f, animation["idle"].speed);
            player.Resume();
            Assert.Equal(1f, animation["idle"].speed);
            Object.DestroyImmediate(go);
        }
    }
}
