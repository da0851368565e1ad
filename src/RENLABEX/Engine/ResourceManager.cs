/*
 * Caches loaded assets by path with reference counts and time-based release, and spawns pooled
 * instances from them. LoadResource either reuses a cached ResourceInfo, adding a reference and a
 * callback, or creates a new one and loads it through Resources.Load, a direct PackageLoader call,
 * or a queued ResourceLoadTask. Queued tasks are kept sorted by priority, and Update starts no
 * more than ResourceTaskMax of them at once. A finished load queues a ResourceInstanceTask that
 * fires the stored callbacks. Update also unloads unreferenced entries whose persist type allows
 * it once their release time passes, and requests a GC at intervals.
 */
using System;
using System.Collections.Generic;
using LiteCommon.Package;
using RENLABEX.Data;
using LiteExtra;
using UnityEngine;
using RENLABEX;
using LiteCommon;
using PathologicalGames;

namespace RENLABEX.Engine
{
    public class ResourceManager
    {
        private static ResourceManager m_aInstance;


        /// <summary>
        /// When set, CanbeUnLoadResource also allows the other Persist types to be unloaded, and
        /// new release deadlines use the shorter low-memory delay.
        /// </summary>
        private bool m_bLowMemory;
        /// <summary>
        /// Tick of the last low-memory warning that was handled. Warnings that arrive within 30000
        /// ticks of it are ignored.
        /// </summary>
        private int m_nLowMemorySpacing;

        /// <summary>
        /// Forces a GC request at the next periodic check and is cleared once used.
        /// </summary>
        public bool BeForceGC;

        /// <summary>
        /// Counts entries unloaded by Update's timer. Only ClearResource resets it.
        /// </summary>
        private int _nReleaseCount;
        /// <summary>
        /// Tick after which Update requests the next GC. It holds a future deadline, not the time
        /// of the last check.
        /// </summary>
        private int _nLastCheckReleaseTime;
        public int _nCheckReleaseTimeSpace = 600000;

        /// <summary>
        /// How long after preload starts DepthRelease may drop the preloaded entries, in
        /// CTools.TickCount units.
        /// </summary>
        private const int m_nPreloadWaitReleaseSecond = 180000;

        public static ResourceManager Instance
        {
            get
            {
                if (m_aInstance == null)
                {
                    m_aInstance = new ResourceManager();
                }
                return m_aInstance;
            }
        }

        /// <summary>
        /// Records which tag's SpawnPool a resource was spawned through and the prefab pool made
        /// for it there, so ClearPool can destroy that prefab pool later.
        /// </summary>
        public class PoolConfig
        {
            public E_ResourceTag ResourceTag;
            public PrefabPool Pool;
        }

        /// <summary>
        /// Cache entry for one path: the loaded object, the reference count, the release deadline,
        /// pending load callbacks and the pools it was spawned into.
        /// </summary>
        public class ResourceInfo
        {
            /// <summary>
            /// When true, the asset is loaded at once with Resources.Load instead of through
            /// PackageLoader.
            /// </summary>
            public bool bIsFromResouces;
            public string strPath;
            public UnityEngine.Object obj;
            public E_ResourcePersistType ResourcePersistType;
            private DelegateResourceLoaded EventResourceLoaded;
            /// <summary>
            /// Holds callbacks added while BroadcastLoaded is running. BroadcastLoaded moves them
            /// to the main event afterwards, so the current broadcast neither calls them nor drops
            /// them.
            /// </summary>
            private DelegateResourceLoaded EventResourceLoadedDelay;

            private int m_nRef;
            /// <summary>
            /// Tick after which an unreferenced entry may be unloaded. Update moves it forward on
            /// every pass while Ref &gt; 0, so the countdown starts from the last pass that found
            /// the entry still referenced.
            /// </summary>
            private int m_nReleaseTime;
            public const int CONST_RELEASE_MAX_TIME = 180000;
            public const int CONST_LOW_MEMORY_RELEASE_MAX_TIME = 120000;

            public List<PoolConfig> Pools;

            /// <summary>
            /// Larger values are placed earlier by AddToList. LoadResource only ever raises this
            /// value.
            /// </summary>
            public E_LoadPRI PRI = E_LoadPRI.Default;

            public void AddLoadedCallback(DelegateResourceLoaded cb)
            {
                if (cb != null)
                {
                    // During BroadcastLoaded the main event is called and then set to null, so a
                    // callback added to it now would be lost. It goes to the delay list instead.
                    if(_Broadcasting){
                        EventResourceLoadedDelay += cb;
                    }else{
                        EventResourceLoaded += cb;
                    }
                }
            }

            public int Ref
            {
                get { return m_nRef; }
            }

            public void AddRef()
            {
                m_nRef ++;

                if (PackageLoader.AssetBundleInfo.logResourceRef)
                {
                    string _name = strPath;

                    // The log label uses the path, then the object's name, then its instance id.
                    if (string.IsNullOrEmpty(_name))
                    {
                        _name = obj.name;
                    }
                    if (string.IsNullOrEmpty(_name))
                    {
                        if(obj != null)
                            _name = "InsID:" + obj.GetInstanceID();
                        else
                            _name = "null";
                    }
                    Debug.LogWarning("[Load ]" + _name  + "is addref to [" + m_nRef + "] fr:"+Time.frameCount);
                }

            }

            public void SubRef()
            {
                // The count is not held at zero: extra releases make it negative, and Update and
                // MustRelease still treat the entry as unreferenced (Ref <= 0).
                m_nRef --;
                if (PackageLoader.AssetBundleInfo.logResourceRef)
                {
                    string _name = strPath;

                    if (string.IsNullOrEmpty(_name))
                    {
                        _name = obj.name;
                    }
                    if (string.IsNullOrEmpty(_name))
                    {
                        if(obj != null)
                            _name = "InsID:" + obj.GetInstanceID();
                        else
                            _name = "null";
                    }
                    Debug.LogWarning("[Load ]" + _name  + "is subref to [" + m_nRef + "] fr:"+Time.frameCount);
                }
            }

            public int ReleaseTime
            {
                get { return m_nReleaseTime;}
            }

            /// <summary>
            /// Sets the deadline from the current tick. For example, at tick 1000 a normal entry
            /// gets 181000 and a low-memory entry gets 121000.
            /// </summary>
            public void UpdateReleaseTime(bool bLowMemory)
            {
                if (bLowMemory == true)
                {
                    m_nReleaseTime = CTools.TickCount() + CONST_LOW_MEMORY_RELEASE_MAX_TIME;
                }
                else
                {
                    m_nReleaseTime = CTools.TickCount() + CONST_RELEASE_MAX_TIME;
                }
            }

            /// <summary>
            /// True when any recorded prefab pool still has spawned instances out.
            /// </summary>
            public bool HaveSpawnItem()
            {
                if (Pools == null)
                {
                    return false;
                }
                for (int i = 0; i < Pools.Count; ++i)
                {
                    if (Pools[i] != null && Pools[i].Pool.spawned != null && Pools[i].Pool.spawned.Count > 0)
                    {
                        return true;
                    }
                }
                return false;
            }

            private bool _Broadcasting = false;

            /// <summary>
            /// Calls each stored callback once with the path and object, then clears them.
            /// Callbacks registered during this call are kept for the next broadcast instead of
            /// being called now. For example, a callback that requests the same path asynchronously
            /// is served by a later instance task.
            /// </summary>
            public void BroadcastLoaded()
            {
                _Broadcasting = true;
                if (EventResourceLoaded != null)
                {
                    EventResourceLoaded(strPath, obj);
                }
                EventResourceLoaded = null;
                _Broadcasting = false;

                if (EventResourceLoadedDelay != null)
                {
                    EventResourceLoaded = EventResourceLoadedDelay;
                    EventResourceLoadedDelay = null;
                }
            }
        }

        public delegate void DelegateLoadResourceProgress(int nCur, int nTotal);
        public delegate void DelegateResourceLoaded(string strPath, UnityEngine.Object obj);

        /// <summary>
        /// CanbeUnLoadResource looks only at the first five values. When one path is requested with
        /// two types, LoadResource keeps the numerically larger one, so the order of values
        /// matters.
        /// </summary>
        public enum E_ResourcePersistType
        {
            PersistSceneAutoRelease = 0,
            PersistOverSceneAutoRelease,
            PersistScene,
            PersistMoudle,
            PersistGame,
            Temp = 5,
            Temporary = 6,
            Scene = 7,
            NPC = 8,
            NotRetain = 9,
            Use = 10,
            Auto = 11,
            RESIDENT = 12,
            Finish = 13,
            Persist = 14,
            OnlyUse = 15,
            Retain = 16,
            Normal = 17,
            Persistent = 18,
            Permanent = 19,
            SceneChangeNotRelease = 20,
            Level = 21,
            OnceForAll = 22,
            PersistantLv2 = 23,
            CurrentScene = 24,
            FixedAndPooled = 25,
            ePersist_Time = 26,
            PersistNoCollect = 27,
            Discard = 28,
            Low = 29,
            PERSIST_SCRIPT = 30,
            FORCED = 31,
            Steady = 32,
            RemainMemory = 33,
            Last = 34,
            Perpetual = 35,
            INSTANCE = 36,
            Long = 37,
            Forever = 38,
            Never = 39,
            ELongPersistPrefab = 40,
            BoomUi = 41,
            Battle = 42,
            Session = 43,
            Common = 44,
            Pooled = 45,
            AutoByRefCnt = 46,
            UIPanel = 47,
            NormalCache = 48,
            LifeCycleBattle = 49,
            Res = 50,
            Role = 51,
            NeverRelease = 52,
            Default = 53,
            PersistType_Persist = 54,
            Dynamic = 55,
            JustUseOneTimes = 56,
            LEVEL_PERSIST = 57,
        }

        /// <summary>
        /// Compared as numbers: larger values are started earlier from the task queue.
        /// </summary>
        public enum E_LoadPRI
        {
            PreLoad = 0,
            Default = 1,
            SceneItem = 2,
            SelfSceneItem = 3,
            UI= 4,
            LOW = 5,
            NORMAL = 6,
            Mid = 7,
            First = 8,
            PRI_IMMEDIATE = 9,
            PRI_13 = 10,
            High_1 = 11,
        }

        public enum E_ResourceTag
        {
            None = 0,
            Player = 1,
            Effect = 2,
            Item = 3,
            Monster = 4,
            Npc = 5,
            Organ = 6,
            UI = 7,
            Effects = 8,
            UISCENE_EFFECT = 9,
            Temporary = 10,
            NeverAutoClean = 11,
            OnOpenDestory = 12,
            Effect_UI = 13,
            Voice = 14,
            TowerDefend = 15,
            FlashEffect = 16,
            TAG_EFFECT = 17,
            UILocal = 18,
            Battle_Battle = 19,
            BattleScene = 20,
            PreciousResource = 21,
            UiModel = 22,
            Engine = 23,
            EM_PVPResource = 24,
        }

        /// <summary>
        /// Main cache from path to entry. An entry is added before its load completes, so it can
        /// exist while obj is still null.
        /// </summary>
        private Dictionary<String, ResourceInfo> m_dictResources = new Dictionary<string, ResourceInfo>();
        /// <summary>
        /// Reverse lookup from a loaded object to its entry. It is filled when a load succeeds and
        /// cleared by UnLoadResource.
        /// </summary>
        private Dictionary<UnityEngine.Object, ResourceInfo> m_dictResourcesIndex = new Dictionary<UnityEngine.Object, ResourceInfo>();

        /// <summary>
        /// Normally only the two AutoRelease types can be unloaded. In low-memory mode PersistGame,
        /// PersistScene and PersistMoudle can be unloaded too. Update and MustRelease never unload
        /// any other type; only ClearResource, ClearResourceByType or a direct UnLoadResource
        /// remove those.
        /// </summary>
        private bool CanbeUnLoadResource(E_ResourcePersistType eType)
        {
            if (m_bLowMemory)
            {
                if (eType == E_ResourcePersistType.PersistGame
                    || eType == E_ResourcePersistType.PersistScene
                    || eType == E_ResourcePersistType.PersistMoudle
                    || eType == E_ResourcePersistType.PersistSceneAutoRelease
                    || eType == E_ResourcePersistType.PersistOverSceneAutoRelease
                    )
                {
                    return true;
                }
            }
            else
            {
                if (eType == E_ResourcePersistType.PersistSceneAutoRelease
                    || eType == E_ResourcePersistType.PersistOverSceneAutoRelease
                    )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Paths collected while enumerating and unloaded afterwards. UnLoadResource removes from
        /// m_dictResources, and changing the dictionary during enumeration would invalidate the
        /// enumerator.
        /// </summary>
        private List<String> m_ltRm = new List<string>();

        public ResourceManager()
        {
            PackageLoader.AssetBundleInfo.logResourceRef = false;
            // The task limit comes from device performance settings, and the setter turns 0 or
            // less into no limit. The first GC check is scheduled one interval after construction.
            ResourceTaskMax = PerformanceDeviceManager.GetInstance().GetTotalFrameCountResourceTask();
			
			_nCheckReleaseTimeSpace = 600000;
            _nLastCheckReleaseTime = CTools.TickCount() + _nCheckReleaseTimeSpace;
        }

        //
        //  Use this function with caution
        //
        //  You have to ensure that, when this function invoking, no other libraries referencing any objects in time
        //
        public void Update()
        {
            // First pass: collect entries that may be unloaded, have no references and are past
            // their deadline. The unloading happens after the loop.
            m_ltRm.Clear();
            Dictionary<String, ResourceInfo>.Enumerator ie = m_dictResources.GetEnumerator();
            ResourceInfo _resource = null;
            while (ie.MoveNext())
            {
                if (ie.Current.Value == null)
                {
                    continue;
                }
                _resource = ie.Current.Value;
                if (_resource == null)
                {
                    continue;
                }
                if (!CanbeUnLoadResource(_resource.ResourcePersistType))
                {
                    continue;
                }
                // A referenced entry keeps pushing its deadline forward, so it expires only after
                // Ref has stayed at or below zero for the full delay.
                if (_resource.Ref <= 0)
                {
                    if (_resource.ReleaseTime <= CTools.TickCount())
                    {
                        m_ltRm.Add(_resource.strPath);
                        _nReleaseCount ++;
                    }
                }
                else
                {
                    _resource.UpdateReleaseTime(m_bLowMemory);
                }
            }

            for (int i = 0; i < m_ltRm.Count; i++)
            {
                UnLoadResource(m_ltRm[i]);
            }
            m_ltRm.Clear();

            // True once the current tick passes the stored deadline. The next deadline is then set
            // one interval ahead, 600000 by default.
            if (CTools.TickCount()-_nLastCheckReleaseTime>0)
            {
                _nLastCheckReleaseTime = CTools.TickCount() + _nCheckReleaseTimeSpace;
                if(_nReleaseCount>=0 || BeForceGC)
                {
                    BeForceGC = false;
                    PackageLoader.AsyncSystemGC(null);
                }
            }

            // Moves tasks from the head of the queue into the running list up to the limit. For
            // example, with a limit of 2, one task running and five queued, _Can is 1 and only the
            // highest-priority task starts. Each task is added to _taskdos before Start, so a task
            // that finishes inside Start is already there for _RemoveTask to remove.
            if(_tasks!=null && _tasks.Count>0 && _taskdos.Count<ResourceTaskMax){
                int _Can = ResourceTaskMax - _taskdos.Count;
                _Can = Math.Min(_Can,_tasks.Count);
                if(_Can>0){
                    for(int k=0;k<_Can;++k){
                        _tmpTsk.Add(_tasks[k]);
                    }
                    _tasks.RemoveRange(0,_Can);
                }
                for(int j=0;j<_tmpTsk.Count;++j){
                    _taskdos.Add(_tmpTsk[j]);
                    _tmpTsk[j].Start();
                }
                _tmpTsk.Clear();
            }
        }

        public void ResetTheCheckReleaseTime()
        {
            // Pushes the next periodic GC one full interval away.
            _nLastCheckReleaseTime = CTools.TickCount() + _nCheckReleaseTimeSpace;
        }

        //
        //  Use this function with caution
        //
        //  You have to ensure that, when this function invoking, no other libraries referencing any objects in time
        //
        public void MustRelease()
        {
            // Unlike Update, this ignores release deadlines: every unloadable entry with Ref <= 0
            // is unloaded at once, then unused bundles are unloaded and a GC is requested. The GC
            // timer is reset because this method requests the GC itself.
            ResetTheCheckReleaseTime();
            m_ltRm.Clear();
            Dictionary<String, ResourceInfo>.Enumerator ie = m_dictResources.GetEnumerator();
            ResourceInfo _resource = null;
            while (ie.MoveNext())
            {
                if (ie.Current.Value == null)
                {
                    continue;
                }
                _resource = ie.Current.Value;
                if (_resource == null)
                {
                    continue;
                }
                if (!CanbeUnLoadResource(_resource.ResourcePersistType))
                {
                    continue;
                }
                if (_resource.Ref <= 0)
                {
                    m_ltRm.Add(_resource.strPath);
                }
            }

            for (int i = 0; i < m_ltRm.Count; i++)
            {
                UnLoadResource(m_ltRm[i]);
            }
            m_ltRm.Clear();
            PackageLoader.UnLoadUnUsedAssetBundles();
            PackageLoader.AsyncSystemGC(null);
        }

        public void DepthRelease()
        {
            // Runs only while the preload flag is set and more than 180000 ticks have passed since
            // preload began. It drops one reference from each preload entry whose PreloadLevel is
            // not 2 and clears the flag, so this happens once. MustRelease then frees any of them
            // that reached zero.
            if (AheadLoadManager.m_stcPreloadState && CTools.TickCount() - AheadLoadManager.PreLoadStartSecond > m_nPreloadWaitReleaseSecond)
            {
                IEnumerator<KeyValuePair<int, PreloadData>> ie = AData<PreloadData>.Dict.GetEnumerator();
                PreloadData _data = null;
                while (ie.MoveNext())
                {
                    _data = ie.Current.Value;
                    if (_data != null && _data.PreloadLevel != 2)
                    {
                        ReleaseResource(_data.strPath);
                    }
                }
                AheadLoadManager.m_stcPreloadState = false;
            }
            MustRelease();
        }

        public bool IsLowMemory
        {
            set { m_bLowMemory = value; }
            get { return m_bLowMemory; }
        }

        public void OnLowMemoryWarning(int nLevel)
        {
            // Handles at most one warning per 30000 ticks. The timestamp is updated before the
            // level check, so an out-of-range level still uses up the window.
            if(CTools.TickCount()-m_nLowMemorySpacing<30000){
                return;
            }
            m_nLowMemorySpacing = CTools.TickCount();
            
            Debug.Log("==========memory warning : " + nLevel + "==================");
            // Only levels 1 to 19 are handled, and only 10 and above lead to action. For example,
            // level 12 on a Fastest device turns on low-memory mode and calls DepthRelease; on
            // Normal or Best it calls DepthRelease without low-memory mode; Middle does nothing.
            if (nLevel <= 0 || nLevel >= 20)
            {
                return;
            }
            switch(PerformanceDeviceManager.GetInstance().AndroidAdaptation()){
            case E_GraphicsType.Fastest:
                if (nLevel >= 10)
                {
                    m_bLowMemory = true;
                    DepthRelease();
                }
                break;
            case E_GraphicsType.Normal:
            case E_GraphicsType.Best:
                if (nLevel >= 10)
                {
                    Debug.Log("==========must release : " + nLevel + "==================");
                    DepthRelease();
                }
                break;
            case E_GraphicsType.Middle:
                break;
            }
        }

        public bool IsResourceLoaded(string strPath)
        {
            // False for an entry that is still loading or whose object is null.
            return m_dictResources.ContainsKey(strPath)
                && m_dictResources[strPath] !=null
                    && m_dictResources[strPath].obj != null;
        }

        /// <summary>
        /// _tasks holds waiting tasks sorted by descending PRI; _taskdos holds tasks that were
        /// started and have not finished.
        /// </summary>
        private List<ResourceTask> _tasks = new List<ResourceTask>();
        private List<ResourceTask> _taskdos = new List<ResourceTask>();

        /// <summary>
        /// Limit used until the constructor sets it from the device settings.
        /// </summary>
        private int _resourceTaskMax = 2;
        public int ResourceTaskMax{
            get{return _resourceTaskMax;}
            set{
                _resourceTaskMax = value;
                if(_resourceTaskMax<=0){
                    _resourceTaskMax = int.MaxValue;
                }
            }
        }
        private List<ResourceTask> _tmpTsk = new List<ResourceTask>();

        private void AddToList(ResourceTask _task){
            // Scans from the tail for the last task with a priority greater than or equal to the
            // new one and inserts right after it. This keeps descending order and first-come order
            // among equal priorities. For example, with priorities [8,6,6,1], a new 6 goes to
            // index 3.
            int _p = _tasks.Count-1;
            for(;_p>=0;--_p){
                if(_task.Resource.PRI <= _tasks[_p].Resource.PRI){
                    break;
                }
            }
            _tasks.Insert(_p+1,_task);
        }

        private void _AddLoadTask(ResourceInfo task){
            AddToList(new ResourceLoadTask(task));
        }

        private void _AddInstanceTask(ResourceInfo task){
            AddToList(new ResourceInstanceTask(task));
        }

        /// <summary>
        /// Removes the task from both lists, because the task may finish while still waiting or
        /// after it was started.
        /// </summary>
        private void _RemoveTask(ResourceTask task){
            if(task == null){
                throw new Exception("Task can not be null!");
            }
            _taskdos.Remove(task);
            _tasks.Remove(task);
        }

        private void _RemoveTaskByResource(ResourceInfo info){
            // Drops both waiting and running tasks for an entry that is being unloaded. The loops
            // run backwards so RemoveAt does not skip elements.
            for(int k=_tasks.Count-1;k>=0;--k){
                if(_tasks[k].Resource == info){
                    _tasks.RemoveAt(k);
                }
            }
            for(int k=_taskdos.Count-1;k>=0;--k){
                if(_taskdos[k].Resource == info){
                    _taskdos.RemoveAt(k);
                }
            }
        }

        public void LoadResource(string strPath,E_ResourcePersistType ePersistType, DelegateResourceLoaded onLoaded = null, PackageLoader.LoadResourceTask.OnLoadResourceProgress onLoadProgress = null, bool bAsync = false,E_LoadPRI pri = E_LoadPRI.Default, bool bIsFromResources = false)
        {
            ResourceInfo _resource = null;

            // Every call adds one reference, which the caller balances with ReleaseResource. On a
            // cache hit, the persist type and priority are only raised, never lowered.
            if (m_dictResources.ContainsKey(strPath))
            {
                _resource = m_dictResources[strPath];
                if (_resource != null)
                {
                    _resource.AddRef();
                    if (ePersistType > _resource.ResourcePersistType)
                    {
                        _resource.ResourcePersistType = ePersistType;
                    }
                    if (pri > _resource.PRI)
                    {
                        _resource.PRI = pri;
                    }
                    // A synchronous hit calls the callback at once if the object is loaded, and
                    // otherwise stores it until the load finishes. An asynchronous hit always
                    // stores the callback; if the object is already loaded, an instance task
                    // delivers it through the queue.
                    if(!bAsync){
                        if (_resource.obj != null)
                        {
                            if (onLoaded != null)
                            {
                                onLoaded(_resource.strPath, _resource.obj);
                            }
                            return;
                        }
                        else
                        {
                            _resource.AddLoadedCallback(onLoaded);
                            return;
                        }
                    }else{
                        _resource.AddLoadedCallback(onLoaded);
                        if(_resource.obj != null){
                            _AddInstanceTask(_resource);
                        }
                    }
                    return;
                }
            }

            // The new entry is registered before its load starts, so a load that completes at once
            // still finds it in OnResourceLoaded.
            _resource = new ResourceInfo();
            _resource.bIsFromResouces = bIsFromResources;
            _resource.strPath = strPath;
            _resource.PRI = pri;
            _resource.AddRef();
            _resource.UpdateReleaseTime(m_bLowMemory);
            _resource.ResourcePersistType = ePersistType;
            _resource.AddLoadedCallback(onLoaded);
            m_dictResources[strPath] = _resource;

            if (_resource.bIsFromResouces)
            {
                // Resources loads are synchronous and complete before LoadResource returns.
                UnityEngine.Object obj = Resources.Load(_resource.strPath);
                OnResourceLoaded(_resource.strPath, obj);
            }
            else
            {
                if (!bAsync)
                {
                    PackageLoader.Instance.LoadResource(strPath,OnResourceLoaded,onLoadProgress);
                }else{
                    // Asynchronous loads wait in the priority queue until Update starts them.
                    _AddLoadTask(_resource);
                }
            }
        }

        private void OnResourceLoaded(string strResourcePath, UnityEngine.Object objResource)
        {
            // A result for a path that is no longer cached is ignored, and its callbacks are not
            // fired.
            if (m_dictResources.ContainsKey(strResourcePath))
            {
                ResourceInfo _resource = m_dictResources[strResourcePath];
                if (_resource != null)
                {
                    // A failed load removes the entry so a later LoadResource tries again, but the
                    // stored callbacks still fire, with a null object.
                    if (objResource == null)
                    {
                        m_dictResources.Remove(strResourcePath);
                    }
                    else
                    {
                        m_dictResourcesIndex[objResource] = _resource;
                    }
                    _resource.obj = objResource;
                    _resource.BroadcastLoaded();
                }
            }
        }

        /// <summary>
        /// Completion of a queued load. A failure removes the entry and fires the callbacks with
        /// null. A success indexes the object and queues an instance task, which fires the
        /// callbacks later at the entry's priority.
        /// </summary>
        public void OnResourceLoadTaskFinish(ResourceTask task){
            if(task == null){
                throw new Exception("Task cannot be null!");
            }
            _RemoveTask(task);
            ResourceInfo _resource = task.Resource;
            if(_resource==null){
                throw new Exception("Resource in Task cannot be null!");
            }
            // If the path was unloaded while the load was running, nothing more happens and the
            // callbacks are not fired.
            if(m_dictResources.ContainsKey(_resource.strPath)){
                if (_resource.obj == null)
                {
                    m_dictResources.Remove(_resource.strPath);
                    _resource.BroadcastLoaded();
                    return;
                }
                else
                {
                    m_dictResourcesIndex[_resource.obj] = _resource;
                }
                _AddInstanceTask(_resource);
            }
        }

        public void FinishInstanceTask(ResourceTask task){
            _RemoveTask(task);
        }

        /// <summary>
        /// Only lowers the count. The actual unload waits for Update's timer or for MustRelease. An
        /// empty or unknown path is ignored.
        /// </summary>
        public void ReleaseResource(string strPath)
        {
            if (string.IsNullOrEmpty(strPath))
            {
                return;
            }
            if (m_dictResources.ContainsKey(strPath))
            {
                ResourceInfo _resource = m_dictResources[strPath];
                if (_resource != null)
                {
                    _resource.SubRef();
                }
            }
        }

        /// <summary>
        /// Returns null when the path is not cached or not loaded yet. It does not add a reference.
        /// </summary>
        public Transform GetPooled(string strPath, E_ResourceTag eTag,Vector3 v3Position=default(Vector3),Quaternion quaternion=default(Quaternion), Transform trsParent = null, SpawnPool.ActionBeforeSpawn actionBefore = null)
        {
            if (m_dictResources.ContainsKey(strPath))
            {
                ResourceInfo _resource = m_dictResources[strPath];
                if (_resource != null && _resource.obj != null)
                {
                    return GetResource(_resource, eTag, v3Position, quaternion, trsParent, actionBefore);
                }
            }
            return null;
        }

        /// <summary>
        /// Spawns nCount instances and despawns each one at once, so the tag's pool keeps them
        /// ready. Nothing happens for a path that is not loaded.
        /// </summary>
        public void Preload(string strPath, E_ResourceTag eTag, int nCount)
        {
            SpawnPool _pool = GetPoolByTag(eTag);
            if (_pool != null)
            {
                for (int i = 0; i < nCount; ++i)
                {
                    Transform trs = GetPooled(strPath, eTag);
                    if (trs != null)
                    {
                        _pool.Despawn(trs);
                    }
                }
            }
        }

        /// <summary>
        /// A null transform is ignored. The tag must match the tag used to spawn the instance,
        /// because it selects the pool.
        /// </summary>
        public void ReleasePooled(E_ResourceTag eTag, Transform trs)
        {
            if (trs == null)
            {
                return;
            }
            SpawnPool _pool = GetPoolByTag(eTag);
            if (_pool != null)
            {
                _pool.Despawn(trs);
            }
        }
        /// <summary>
        /// Unloads no matter what Ref is. It cancels the entry's tasks, removes both map entries,
        /// destroys its prefab pools and unloads the asset from the package. Stored callbacks are
        /// not fired.
        /// </summary>
        public void UnLoadResource(string strPath)
        {
            if (m_dictResources.ContainsKey(strPath))
            {
                ResourceInfo _resource = m_dictResources[strPath];
                if (_resource != null)
                {
                    _RemoveTaskByResource(_resource);
                    if (_resource.obj != null)
                    {
                        if (m_dictResourcesIndex.ContainsKey(_resource.obj))
                        {
                            m_dictResourcesIndex.Remove(_resource.obj);
                        }
                    }
                    m_dictResources.Remove(strPath);
                    ClearPool(_resource);
                    PackageLoader.UnLoadResource(_resource.strPath);
                }
            }
        }

		/// <summary>
		/// Unloads every entry of exactly this persist type, ignoring references and deadlines.
		/// </summary>
		public void ClearResourceByType(E_ResourcePersistType eType)
		{
			m_ltRm.Clear();
			Dictionary<String, ResourceInfo>.Enumerator ie = m_dictResources.GetEnumerator();
			ResourceInfo _resource = null;
			while(ie.MoveNext())
			{
				if(ie.Current.Value == null)
				{
					continue;
				}
				_resource = ie.Current.Value;
				if(_resource == null)
				{
					continue;
				}
				if(_resource.ResourcePersistType == eType)
				{
					m_ltRm.Add(_resource.strPath);
				}
			}
			for (int i = 0; i < m_ltRm.Count; i++)
			{
				UnLoadResource(m_ltRm[i]);
			}
			m_ltRm.Clear();			
		}
		
        /// <summary>
        /// Unloads every entry, resets the GC counters and requests a GC.
        /// </summary>
        public void ClearResource()
        {
            m_ltRm.Clear();
            Dictionary<String, ResourceInfo>.Enumerator ie = m_dictResources.GetEnumerator();
            ResourceInfo _resource = null;
            while (ie.MoveNext())
            {
                if (ie.Current.Value == null)
                {
                    continue;
                }
                _resource = ie.Current.Value;
                if (_resource == null)
                {
                    continue;
                }
                m_ltRm.Add(_resource.strPath);
            }

            for (int i = 0; i < m_ltRm.Count; i++)
            {
                UnLoadResource(m_ltRm[i]);
            }
            m_ltRm.Clear();
            BeForceGC = false;
            _nReleaseCount = 0;
            PackageLoader.AsyncSystemGC(null);
        }

        public void ClearResourceByTag()
        {

        }

        /// <summary>
        /// Destroys the prefab pools of a cached entry but keeps the entry and its object loaded.
        /// </summary>
        public void ClearPool(string strPath)
        {
            if (m_dictResources.ContainsKey(strPath))
            {
                ResourceInfo _resource = m_dictResources[strPath];
                ClearPool(_resource);
            }
        }

        /// <summary>
        /// Acts only while the object is still set. It destroys each recorded prefab pool in its
        /// SpawnPool and then drops the list, so the next GetResource builds new PoolConfig
        /// entries.
        /// </summary>
        private void ClearPool(ResourceInfo resource)
        {
            if (resource != null)
            {
                if (resource.obj != null)
                {
                    if (resource.Pools != null)
                    {
                        for (int i = 0; i < resource.Pools.Count; i++)
                        {
                            if (resource.Pools[i] != null)
                            {
                                if (resource.Pools[i].Pool != null)
                                {
                                    if (resource.Pools[i].Pool.spawnPool != null)
                                    {
                                        resource.Pools[i].Pool.spawnPool.DestroyPrefabPool(resource.Pools[i].Pool.prefab);
                                    }
                                    resource.Pools[i].Pool = null;
                                }
                            }
                        }
                        resource.Pools.Clear();
                        resource.Pools = null;
                    }
                }
            }
        }

        private SpawnPool GetPoolByTag(E_ResourceTag eTag)
        {
            // Npc and Organ share the monster pool. Any tag not listed falls back to the player
            // pool.
            switch (eTag)
            {
                case E_ResourceTag.Player:
                    return PoolFactory.PoolPlayer;
                case E_ResourceTag.Effect:
                    return PoolFactory.PoolEffect;
                case E_ResourceTag.Item:
                    return PoolFactory.PoolItem;
                case E_ResourceTag.Monster:
                    return PoolFactory.PoolMonster;
                case E_ResourceTag.Npc:
                    return PoolFactory.PoolMonster;
                case E_ResourceTag.Organ:
                    return PoolFactory.PoolMonster;
                case E_ResourceTag.UI:
                    return PoolFactory.PoolUi;
            }
            return PoolFactory.PoolPlayer;
        }

        /// <summary>
        /// Only GameObject assets can be spawned; any other asset type returns null. The PoolConfig
        /// for the tag is reused or added, and its PrefabPool is read after Spawn so that the pool
        /// exists by then.
        /// </summary>
        private Transform GetResource(ResourceInfo info, E_ResourceTag tag, Vector3 v3Position, Quaternion quaternion, Transform trsParent, SpawnPool.ActionBeforeSpawn actionBefore)
        {
            Transform trs = null;
            GameObject obj = info.obj as GameObject;
            if (obj != null)
            {
                SpawnPool _pool = GetPoolByTag(tag);
                trs = _pool.Spawn(obj.transform, v3Position, quaternion, trsParent, actionBefore);
                if (info.Pools == null)
                {
                    info.Pools = new List<PoolConfig>();
                }
                PoolConfig _config = null;
                for (int i = 0; i < info.Pools.Count; i++)
                {
                    if (info.Pools[i] != null && info.Pools[i].ResourceTag == tag)
                    {
                        _config = info.Pools[i];
                    }
                }
                if (_config == null)
                {
                    _config = new PoolConfig();
                    _config.ResourceTag = tag;
                    info.Pools.Add(_config);
                }

                if (_config.Pool == null)
                {
                    _config.Pool = _pool.GetPrefabPool(obj);
                }
            }
            return trs;
        }

        /// <summary>
        /// Unit of work in the manager's queue. Start begins the work, and the finish handlers take
        /// the task out of both lists.
        /// </summary>
        public abstract class ResourceTask{
            public abstract void Start();
            private  ResourceInfo _resource;
            public ResourceInfo Resource{
                get{return _resource;}
            }
            public ResourceTask(ResourceInfo resource){
                if(resource == null){
                    throw new Exception("ResourceInfo can not be null!");
                }
                _resource = resource;
            }
        }
        public class ResourceLoadTask : ResourceTask{
            public ResourceLoadTask(ResourceInfo resource):base(resource){}
            public override void Start(){
                // Loads asynchronously. _OnFinish stores the object, which is null on failure, and
                // then reports to the manager.
                PackageLoader.Instance.LoadResource(Resource.strPath,_OnFinish,null,true);
            }
            private void _OnFinish(string strResourcePath,UnityEngine.Object objResource){
                Resource.obj = objResource;
                ResourceManager.Instance.OnResourceLoadTaskFinish(this);
            }
        }
        /// <summary>
        /// Delivers the stored callbacks through the queue. It reports progress 1 of 1, broadcasts,
        /// and removes itself, all inside Start, so it leaves _taskdos during the same Update.
        /// </summary>
        public class ResourceInstanceTask : ResourceTask{
            public ResourceInstanceTask(ResourceInfo resource):base(resource){}
            public override void Start(){
                if(PackageLoader.EventLoadProgress!=null){
                    PackageLoader.EventLoadProgress(1,1,10);
                }
                Resource.BroadcastLoaded();
                ResourceManager.Instance.FinishInstanceTask(this);
            }
        }
    }

    /// <summary>
    /// On first access, creates T with its parameterless constructor and calls Init once; later
    /// accesses return the same instance.
    /// </summary>
    public class Singleton<T> : Initable where T : Initable, new()
    {
        // static instance of our template class
        private static T static_instance;

        protected Singleton() { }

        public virtual void Init() { }

        public static T Instance
        {
            get
            {
                if (static_instance == null)
                {
                    static_instance = new T();
                    static_instance.Init();
                }
                return static_instance;
            }
        }
    }
}
