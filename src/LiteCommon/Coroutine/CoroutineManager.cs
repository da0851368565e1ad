/*
 * Runs Unity coroutines on one lazily created, shared MonoBehaviour and calls an optional callback
 * when they end. StartCoroutineSingle hands one enumerator to CallWrapper, and StartCoroutineQueue
 * hands a queue to CallWrapperQueue, which runs each enumerator to its end before it dequeues the
 * next. Both wrappers pass every yielded value to Unity unchanged, so waits such as WaitForSeconds
 * still apply, and they invoke the callback only after the last step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LiteCommon.Coroutine
{
    [UnConfuseAll]
    public class CoroutineManager : MonoBehaviour
    {
        public delegate void OnCoroutineFinish();

        private static CoroutineManager _instance;

        public static CoroutineManager Instance
        {
            get
            {
                // Unity's overloaded == also reports a destroyed component as null, so a new host
                // object is created in that case too.
                if (_instance == null)
                {
                    GameObject go = new GameObject("CoroutineManager");
                    // The host is kept across scene loads only in play mode.
                    if (Application.isPlaying)
                    {
                        DontDestroyOnLoad(go);
                    }
                    _instance = go.AddComponent<CoroutineManager>();
                }
                return _instance;
            }
        }

        public UnityEngine.Coroutine StartCoroutineSingle(IEnumerator _coroutine, OnCoroutineFinish cb = null)
        {
            return StartCoroutine(CallWrapper(_coroutine, cb));
        }

        public void StartCoroutineQueue(Queue<IEnumerator> queue, OnCoroutineFinish cb = null)
        {
            StartCoroutine(CallWrapperQueue(queue, cb));
        }

        private IEnumerator CallWrapper(IEnumerator _cor, OnCoroutineFinish cb)
        {
            // With a null enumerator the callback runs on the first step, which StartCoroutine
            // executes at once, so it fires before StartCoroutineSingle returns.
            if (_cor == null)
            {
                if (cb != null)
                {
                    cb();
                };
                yield break;
            };
            while (_cor.MoveNext())
            {
                yield return _cor.Current;
            };
            if (cb != null)
            {
                cb();
            };
        }

        private IEnumerator CallWrapperQueue(Queue<IEnumerator> queue, OnCoroutineFinish cb)
        {
            if (queue == null)
            {
                if (cb != null) cb();
                yield break;
            }
            // Count is read on every pass, so enumerators enqueued while the queue is running are
            // run too. An empty queue makes the callback fire at once.
            while (queue.Count > 0)
            {
                var _cor = queue.Dequeue();
                while (_cor.MoveNext())
                {
                    yield return _cor.Current;
                };
            }

            if (cb != null)
            {
                cb();
            }
        }
    }
}
