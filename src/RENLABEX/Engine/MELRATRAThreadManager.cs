/*
 * Runs queued work on one background thread and hands each result back to Unity's main thread.
 * AsyncCallBack adds a FunctionData to a locked pending list and starts the worker on the first
 * call. Run takes items oldest first, calls the background delegate, and moves each item that
 * succeeded to a second locked list. Update, called by Unity each frame, empties that list without
 * blocking and calls the main-thread delegates, then logs any error the worker recorded. The
 * instance is created on first use through Instance and is kept across scene loads.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using LiteCommon;

namespace RENLABEX.Engine
{
    public class MELRATRAThreadManager : MonoBehaviour
    {
        /// <summary>
        /// Last exception text from the worker thread: Run writes it, and Update logs and clears it
        /// on the main thread. Only one message is held, so a second failure before the next Update
        /// overwrites the first.
        /// </summary>
        private string m_cErrors;

        void Awake()
        {
            // Keeps the host GameObject across scene loads so that finished work is still
            // delivered after a scene change.
            DontDestroyOnLoad(this.gameObject);
        }

        private Thread m_Thread;
        /// <summary>
        /// Both delegates of a FunctionData use this signature. The background one receives the
        /// caller's argument array, and the main-thread one receives a two-element array.
        /// </summary>
        public delegate object DelegateFunction(params object[] _Objs);
        public class FunctionData
        {
            private DelegateFunction asyncFunction;
            private DelegateFunction syncFunction;
            private object[] objs;

            /// <summary>
            /// Set by CallAsyncFunction on the worker thread and read by CallSyncFunction on the
            /// main thread. It stays null when there is no background delegate.
            /// </summary>
            private object backValue;
            public FunctionData(DelegateFunction _Func, DelegateFunction _Func2, params object[] _Objs)
            { 
                asyncFunction = _Func; 
                syncFunction = _Func2; 
                objs = _Objs; 
            }

            public void CallAsyncFunction()
            {
                if (asyncFunction != null)
                    backValue = asyncFunction(objs); 
            }

            /// <summary>
            /// The main-thread delegate gets index 0 as the original argument array and index 1 as
            /// the background result. For example, AsyncCallBack(f, g, 5) calls g with { {5}, f's
            /// return value }.
            /// </summary>
            public void CallSyncFunction() 
            { 
                if (syncFunction != null)
                    syncFunction(new object[] { objs, backValue }); 
            }
        }

        /// <summary>
        /// Pending background work in first-in, first-out order. It is shared with the worker
        /// thread and guarded by locking the list itself.
        /// </summary>
        private List<FunctionData> m_lAsyncFunctionList = new List<FunctionData>();
        /// <summary>
        /// Items whose background step finished and that wait for the main thread. Run and Update
        /// share this list under a lock on the list.
        /// </summary>
        private List<FunctionData> m_lMainThreadFunctionList = new List<FunctionData>();

        public void AsyncCallBack(DelegateFunction _Func, DelegateFunction _MainThreadFunc, params object[] _Objs)
        {
            List<FunctionData> _List = m_lAsyncFunctionList;
            lock (_List)
            {
                m_lAsyncFunctionList.Add(new FunctionData(_Func, _MainThreadFunc, _Objs));
            }

            // The thread is created only once; later calls just add to the queue.
            if (m_Thread == null)
            {
                m_Thread = new Thread(Run);
                m_Thread.Start();
            }
        }

        /// <summary>
        /// Worker loop. The delegate runs outside the lock so callers can keep adding work. When
        /// the queue is empty the loop sleeps 66 ms. The loop ends once OnDestroy sets m_Thread to
        /// null.
        /// </summary>
        private void Run()
        {
            const int nW = 66;
            while (m_Thread != null)
            {
                FunctionData _FunctionData = null;

                List<FunctionData> _List = m_lAsyncFunctionList;
                lock (_List)
                {
                    if (m_lAsyncFunctionList.Count > 0)
                    {
                        _FunctionData = m_lAsyncFunctionList[0];
                        m_lAsyncFunctionList.RemoveAt(0);
                    }
                }

                if (_FunctionData != null)
                {
                    bool bBack = true;
                    try
                    {
                        _FunctionData.CallAsyncFunction();
                    }
                    catch (Exception e)
                    {
                        m_cErrors = e.ToString();
                        // A throwing background delegate drops its item, so its main-thread
                        // delegate is not called; only the exception text is kept for logging.
                        bBack = false;
                    }
                    if (bBack)
                    {
                        _List = m_lMainThreadFunctionList;
                        lock (_List)
                        {
                            m_lMainThreadFunctionList.Add(_FunctionData);
                        }
                    }
                }
                else {
                    Thread.Sleep(nW);
                }
            }
        }

        /// <summary>
        /// Scratch list on the main thread, so the delegates run after the shared list's lock is
        /// released.
        /// </summary>
        private List<FunctionData> m_ltWillCall = new List<FunctionData>();
        void Update()
        {

            // TryEnter is used instead of lock so a frame never waits on the worker. If the lock
            // is busy, the items are picked up on a later frame.
            if(Monitor.TryEnter(m_lMainThreadFunctionList)){
                try{
                    if (m_lMainThreadFunctionList.Count > 0)
                    {
                        m_ltWillCall.AddRange(m_lMainThreadFunctionList);
                        m_lMainThreadFunctionList.Clear();
                    }
                }finally{
                    Monitor.Exit(m_lMainThreadFunctionList);
                }
            }

            for (int i = 0; i < m_ltWillCall.Count;++i )
            {
                // Each callback is guarded on its own, so one failure is logged and the rest still
                // run.
                try
                {
                    m_ltWillCall[i].CallSyncFunction();
                }catch(Exception e){
                    BLog.E(this,e.ToString());
                }
            }
            m_ltWillCall.Clear();

            if (!string.IsNullOrEmpty(m_cErrors))
            {
                BLog.E(this, m_cErrors);
                m_cErrors = null;
            }
        }

        void OnDestroy()
        {
            BLog.E(this, "...");
            // Clearing the field makes Run's loop condition false, so the worker stops after its
            // current item or sleep.
            m_Thread = null;
        }

        private static MELRATRAThreadManager _Instance;
        /// <summary>
        /// On first access, creates a new GameObject that carries this component.
        /// </summary>
        public static MELRATRAThreadManager Instance
        {
            get
            {
                if (_Instance == null)
                {
                    Create();
                }
                return _Instance;
            }
        }

        private static void Create()
        {
            _Instance = (MELRATRAThreadManager)new GameObject("MELRATRAThreadManager").AddComponent(typeof(MELRATRAThreadManager));
        }
    }
}
