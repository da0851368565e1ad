/*
 * Loads prefabs and scenes out of Unity asset bundles and reference-counts every bundle so it can
 * be unloaded once nothing depends on it. A request enters through LoadResource, which returns a
 * cached result, joins a running task for the same path, queues the request when the async limit
 * is reached, or creates a LoadResourceTask and starts it. The task asks the manifest for the
 * package and all its dependencies, takes a reference on each bundle found in the static loaded or
 * loading maps, and loads the missing ones synchronously or in a coroutine. Once every dependency
 * is in the loaded map, the asset is read and the callbacks run. Finished prefabs stay in
 * m_mapLoadedGOInfoByPath until UnLoadResource drops their bundle references, and OnTaskFinish
 * starts the next queued task.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using LiteCommon.Coroutine;
using LiteCommon.String;
using LiteCommon;

namespace LiteCommon.Package
{
	public class PackageLoader
	{
		/// <summary>
		/// Global progress hook: RefreshLoadResourceProgress raises it only for scene tasks,
		/// passing the resource type cast to int as nLoadType.
		/// </summary>
		public delegate void DelegateLoadProgress( int nCur, int nTotal, int nLoadType );
		/// <summary>
		/// LoadResource returns at once when called on any other instance, and the static
		/// UnLoadResource works on this one's task lists.
		/// </summary>
		public static PackageLoader Instance = new PackageLoader();
		public static DelegateLoadProgress EventLoadProgress = null;

		public enum TResourceType
		{
			Prefab		= 10,
			Scene		= 100,
		}
		/// <summary>
		/// One bundle that is loaded or loading: its package name, the AssetBundle handle, and a
		/// count of tasks and cached resources that hold it. Each task listing the package as a
		/// dependency raises the count. Stop, UnLoadResource or a scene load lowers it, and at zero
		/// or below the bundle may be unloaded.
		/// </summary>
		public class AssetBundleInfo
		{
			public delegate void OnAssetBundleLoaded( string strPackageName, AssetBundleInfo info );

            public string strPackageName = "";

			public TResourceType resType;

			private AssetBundle	bundle;
			private int nRef;
			public bool bShowLogError = true;

			/// <summary>
			/// When set, the flagged AddRef/SubRef overloads and GetDepPackageNames write warning
			/// logs.
			/// </summary>
			public static bool logResourceRef = false;



			/// <summary>
			/// Tasks subscribe OnSingleDepPackageLoaded here. It is raised once when the bundle
			/// enters m_mapBundleLoaded, then cleared so no handler fires twice.
			/// </summary>
			public event OnAssetBundleLoaded EvtAssetBundleLoaded = null;

			public void AddRef()
			{
				nRef ++;
			}

			/// <summary>
			/// Same count change as AddRef(), plus a log when logResourceRef is set. The name falls
			/// back from package name to bundle name to instance id to "null", and flag appears
			/// only in the message.
			/// </summary>
			public void AddRef( int flag )
			{
				nRef ++;

				if( logResourceRef )
				{
					string strName = strPackageName;

					if ( string.IsNullOrEmpty( strName ) && null != bundle )
					{
						strName = bundle.name;
					}

					if ( string.IsNullOrEmpty( strName ) )
					{
						if ( null != bundle )
							strName = "bundle InsID:" + bundle.GetInstanceID();
						else
							strName = "null";
					}

					Debug.LogWarning( "[Load ]liteBundle " + flag  + " ]] " + strName + " is addref to [" + nRef + "] fr:" + Time.frameCount );
				}
			}

			public void SubRef()
			{
				nRef --;
			}

			/// <summary>
			/// Mirror of AddRef(int): lowers the count and logs the new value under the same name
			/// fallback.
			/// </summary>
			public void SubRef( int flag )
			{
				nRef --;

				if( logResourceRef )
				{
					string strName = strPackageName;

					if ( string.IsNullOrEmpty( strName ) && null != bundle )
					{
						strName = bundle.name;
					}

					if ( string.IsNullOrEmpty( strName ) )
					{
						if ( null != bundle )
							strName = "bundle InsID:" + bundle.GetInstanceID();
						else
							strName = "null";
					}

					Debug.LogWarning( "[Load ]liteBundle " + flag  + "]] " + strName + " is subref to [" + nRef + "] fr:" + Time.frameCount );
				}
			}

			public int Ref
			{
				get
				{
					return nRef;
				}
			}

			public AssetBundle Bundle
			{
				get
				{
					return bundle;
				}

				set
				{
					bundle = value;
				}
			}

			/// <summary>
			/// Set from Environment.TickCount when OnGetDepInfo creates the info; DichotomyInsert
			/// uses it to order entries with equal Ref.
			/// </summary>
			public int Timestamp
			{
				get;
				set;
			}



			/// <summary>
			/// Blocking load from the path PackageLoaderTools builds from the package name.
			/// Dictionary.Add throws if the name is already in m_mapBundleLoaded, so OnGetDepInfo
			/// calls this only for names in neither map.
			/// </summary>
			public void StartToLoadAssetBundleSync( string strPackName)
			{
				strPackageName = strPackName;
				string strPackagePath = PackageLoaderTools.GetPackagePathBundle( strPackName + ".jpg" );
                AssetBundle temp = null;

                temp = AssetBundle.LoadFromFile( strPackagePath );
			
				bundle = temp;

				if( null == bundle && bShowLogError )
				{
					BLog.E( null, "失败:" + strPackagePath );
				}

				// Registered even when the load failed and bundle is null, so waiting tasks still
				// proceed; DoRealLoadResource then reports a null asset.
				PackageLoader.m_mapBundleLoaded.Add( strPackName, this );

				if( null != EvtAssetBundleLoaded )
				{
					EvtAssetBundleLoaded(strPackName, this);
					EvtAssetBundleLoaded = null;
				}
			}


			/// <summary>
			/// Async counterpart. The entry goes into m_mapBundleLoading before the request, so
			/// other tasks asking for the same package meanwhile join it instead of starting a
			/// second load.
			/// </summary>
			public IEnumerator StartToLoadAssetBundle( string strPackName )
			{
				strPackageName = strPackName;

				PackageLoader.m_mapBundleLoading.Add( strPackName, this );

				string strPackagePath = PackageLoaderTools.GetPackagePathBundle( strPackName + ".jpg" );

				AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync( strPackagePath );

				yield return request;
				
				if( PackageLoader.m_mapBundleLoading.ContainsKey( strPackageName ) )
				{
					bundle = request.assetBundle;

					if( null == bundle && bShowLogError )
					{
						BLog.E( null, "失败:" + strPackagePath );
					}

					// Ref 0 means every task that wanted this package was stopped during the load.
					// Stop frees only packs already in the loaded map, so the new bundle is
					// unloaded here and never published.
					if( PackageLoader.m_mapBundleLoading[strPackageName].Ref == 0 )
					{
						PackageLoader.m_mapBundleLoading.Remove( strPackageName );

						if( null != bundle )
						{
							bundle.Unload( true );
						}

						bundle = null;
					}
					else
					{
						// At least one holder remains: the info moves from the loading map to the
						// loaded map, then subscribers are told and cleared.
						PackageLoader.m_mapBundleLoading.Remove( strPackName );

						PackageLoader.m_mapBundleLoaded.Add( strPackName, this );

						if( null != EvtAssetBundleLoaded )
						{
							EvtAssetBundleLoaded( strPackName, this );
							EvtAssetBundleLoaded = null;
						}
					}
				}
			}
		}

		/// <summary>
		/// One request for a prefab or scene, shared by every caller asking for the same path while
		/// it runs. Start resolves dependencies and takes references; DoRealLoadResource reads the
		/// asset once all are loaded, and AssetsLoadFinish invokes and clears the callbacks.
		/// </summary>
		public class LoadResourceTask
		{
			public delegate void OnLoadResourceProgress( int nCur, int nTotal );
			public delegate void OnTaskFinish( string strResourcePath );

			/// <summary>
			/// Cur counts dependencies found loaded or reported loaded; Total is the number of
			/// package names including the package itself.
			/// </summary>
			private int nLoadResourceProgressCur = 0;
			private int nLoadResourceProgressTotal = 0;

			/// <summary>
			/// Holds the path, the resulting object and every AssetBundleInfo this task took a
			/// reference on; for prefabs it becomes the cache entry.
			/// </summary>
			private LoadedGOInfo iLoadedGoInfo;

			/// <summary>
			/// Chooses coroutine or blocking loads for bundles and the asset; LoadResource
			/// overwrites it when a later caller joins a running task.
			/// </summary>
			public bool bAsync = false;
			private bool m_bDestroy = false;

			private AsyncLoader aAsyncLoader = null;

			public event OnLoadResourceProgress onLoadResourceProgress = null;
			public event OnResourceLoaded cbResourceLoaded = null;
			public event OnTaskFinish cbTaskFinish = null;

			public string strResourcePath = "";
			private string strPackageName = "";
			private List<string> ltDepPackageName = new List<string>();
			private TResourceType typeResource = TResourceType.Prefab;

			private bool bShowLogError = true;

			/// <summary>
			/// Derives the package name from the path and type. When it is empty, or the type is
			/// neither Prefab nor Scene, it reports failure at once with a null object and progress
			/// 1/1 and returns null. onTaskFinish is not called then, so callers must check the
			/// result.
			/// </summary>
			public static LoadResourceTask CreateTask( TResourceType type, string strResPath, OnResourceLoaded cb, OnLoadResourceProgress onProgress = null, OnTaskFinish onTaskFinish = null, bool boolShowLogError = true )
			{
				string strPackName = "";

				if( TResourceType.Prefab == type )
				{
					strPackName = PackageLoaderTools.GetPackageName( strResPath, false );
				}
				else if( TResourceType.Scene == type )
				{
					strPackName = PackageLoaderTools.GetSceneName( strResPath, false );
				}

				// Lowercased here and in the constructor so both derive the same map key from the
				// same path.
				strPackName = strPackName.ToLower();

				if( string.IsNullOrEmpty( strPackName ) )
				{
					BLog.E( "can`t get packageName with path: " + strResPath );

					if( null != cb )
					{
						cb( strResPath, null );
					}

					if( null != onProgress )
					{
						onProgress( 1, 1 );
					}

					return null;
				}
				else
				{
					return new LoadResourceTask( type, strResPath, cb, onProgress, onTaskFinish, boolShowLogError );
				}
			}

			/// <summary>
			/// Reached only through CreateTask, which has already checked that the package name is
			/// not empty.
			/// </summary>
			private LoadResourceTask( TResourceType type, string strResPath, OnResourceLoaded cb, OnLoadResourceProgress onProgress = null, OnTaskFinish onTaskFinish = null, bool boolShowLogError = true )
			{
				typeResource = type;
				strResourcePath = strResPath;
				onLoadResourceProgress += onProgress;
				bShowLogError = boolShowLogError;
				cbTaskFinish += onTaskFinish;

				switch( typeResource )
				{
					case TResourceType.Prefab:
					{
						strPackageName = PackageLoaderTools.GetPackageName( strResourcePath, false ).ToLower();
						iLoadedGoInfo = new LoadedGOInfo();
						iLoadedGoInfo.strPath = strResPath;
						break;
					}
					case TResourceType.Scene:
					{
						strPackageName = PackageLoaderTools.GetSceneName( strResourcePath, false ).ToLower();
						iLoadedGoInfo = new LoadedGOInfo();
						iLoadedGoInfo.strPath = strResPath;
						break;
					}
				}

				cbResourceLoaded += cb;
			}

			/// <summary>
			/// Fills ltDepPackageName with the package itself followed by its manifest
			/// dependencies, then acquires them.
			/// </summary>
			public void Start()
			{
				PackageLoader.GetDepPackageNames( ltDepPackageName, strPackageName, typeResource );

				OnGetDepInfo();
			}

			/// <summary>
			/// Cancels a pending async asset load, drops this task's references and unsubscribes
			/// from every bundle. Callbacks are cleared afterwards so no caller is notified.
			/// </summary>
			public void Stop()
			{
				m_bDestroy = true;

				if( null != aAsyncLoader )
				{
					aAsyncLoader.Stop();
				}

				if( null != iLoadedGoInfo.ltDepAssetBundleInfo && iLoadedGoInfo.ltDepAssetBundleInfo.Count > 0 )
				{
					AssetBundleInfo iAbInfo = null;

					for( int i = 0; i < iLoadedGoInfo.ltDepAssetBundleInfo.Count; ++ i )
					{
						iAbInfo = iLoadedGoInfo.ltDepAssetBundleInfo[i];

						if( null != iAbInfo )
						{
							iAbInfo.SubRef();

							iAbInfo.EvtAssetBundleLoaded -= OnSingleDepPackageLoaded;

							// Only packs already in the loaded map are freed here; a pack still
							// loading is left to the Ref check in StartToLoadAssetBundle.
							if( 0 == iAbInfo.Ref && PackageLoader.m_mapBundleLoaded.ContainsKey( iAbInfo.strPackageName ) )
							{
								if( null != iAbInfo.Bundle )
								{
									iAbInfo.Bundle.Unload( true );
									iAbInfo.Bundle = null;
								}

								PackageLoader.m_mapBundleLoaded.Remove( iAbInfo.strPackageName );
							}
						}
					}
				}

				cbResourceLoaded = null;
				cbTaskFinish = null;
			}

			/// <summary>
			/// Runs when one of this task's bundles lands in the loaded map. Example: 3 names with
			/// 2 already loaded at start gives 2/3; this event makes 3/3, every name is now found,
			/// and the asset load begins. In the sync path it fires inside OnGetDepInfo's loading
			/// loop.
			/// </summary>
			public void OnSingleDepPackageLoaded( string strPackageName, AssetBundleInfo info )
			{
				++ nLoadResourceProgressCur;
				RefreshLoadResourceProgress();

				for( int i = 0; i < ltDepPackageName.Count; ++ i )
				{
					if ( !PackageLoader.m_mapBundleLoaded.ContainsKey( ltDepPackageName[i] ) )
					{
						return;
					}
				}

				DoRealLoadResource();
			}

			/// <summary>
			/// Puts each dependency into one of three cases: already loaded, loading elsewhere, or
			/// missing. It takes one reference per dependency for this task.
			/// </summary>
			private void OnGetDepInfo()
			{
				if( m_bDestroy )
				{
					return;
				}

				bool isAllDepPackageLoaded = true;
				nLoadResourceProgressCur = 0;
				nLoadResourceProgressTotal = ltDepPackageName.Count;

				List<string> ltNeedToLoadPackages = null;

				for( int i = 0; null != ltDepPackageName && i < ltDepPackageName.Count; ++ i )
				{
					if( PackageLoader.m_mapBundleLoaded.ContainsKey( ltDepPackageName[i] ) )
					{
						// Already loaded: take a reference and count it as done right away.
						PackageLoader.m_mapBundleLoaded[ltDepPackageName[i]].AddRef();
						iLoadedGoInfo.ltDepAssetBundleInfo.Add( PackageLoader.m_mapBundleLoaded[ltDepPackageName[i]] );
						++ nLoadResourceProgressCur;
						RefreshLoadResourceProgress();
					}
					else if( PackageLoader.m_mapBundleLoading.ContainsKey( ltDepPackageName[i] ) )
					{
						// Loading in another task's coroutine: share that info and wait for its
						// event.
						PackageLoader.m_mapBundleLoading[ltDepPackageName[i]].AddRef();
						iLoadedGoInfo.ltDepAssetBundleInfo.Add( PackageLoader.m_mapBundleLoading[ltDepPackageName[i]] );
						isAllDepPackageLoaded = false;
						PackageLoader.m_mapBundleLoading[ltDepPackageName[i]].EvtAssetBundleLoaded += OnSingleDepPackageLoaded;
					}
					else
					{
						// Missing: collected and loaded after the scan so the map checks above
						// stay consistent.
						isAllDepPackageLoaded = false;

						if( null == ltNeedToLoadPackages )
						{
							ltNeedToLoadPackages = new List<string>();
						}

						ltNeedToLoadPackages.Add( ltDepPackageName[i] );
					}
				}

				// ltDepPackageName always holds at least the package itself, so this path means
				// every bundle was already resident.
				if( isAllDepPackageLoaded )
				{
					DoRealLoadResource();
				}

				// Each missing package gets a new info with Ref 1 for this task. The handler is
				// subscribed before the load, because the sync load raises the event inside
				// StartToLoadAssetBundleSync.
				if( null != ltNeedToLoadPackages )
				{
					for( int i = 0; i < ltNeedToLoadPackages.Count; ++ i )
					{
						AssetBundleInfo info = new AssetBundleInfo();
						info.resType = typeResource;
						info.Timestamp = Environment.TickCount;
						info.EvtAssetBundleLoaded += OnSingleDepPackageLoaded;
						info.strPackageName = ltNeedToLoadPackages[i];
						info.bShowLogError = bShowLogError;
						// Must precede the load: the async coroutine discards the bundle if it
						// finds Ref 0 on completion.
						info.AddRef();
						iLoadedGoInfo.ltDepAssetBundleInfo.Add(info);

						if( bAsync )
						{
							CoroutineManager.Instance.StartCoroutineSingle( info.StartToLoadAssetBundle( ltNeedToLoadPackages[i] ) );
						}
						else
						{
							info.StartToLoadAssetBundleSync(ltNeedToLoadPackages[i]);
						}
					}

					ltNeedToLoadPackages.Clear();
					ltNeedToLoadPackages = null;
				}
			}

			/// <summary>
			/// For prefabs, reads the asset from the task's own package bundle. For scenes, hands
			/// off to SceneManager. A missing package entry ends the task with a null object.
			/// </summary>
			private void DoRealLoadResource()
			{
				switch( typeResource )
				{
					case TResourceType.Prefab:
					{
						if( !PackageLoader.m_mapBundleLoaded.ContainsKey( strPackageName ) )
						{
							BLog.E( "can`t find bundle: " + strPackageName );

							if( null != cbResourceLoaded )
							{
								cbResourceLoaded( strResourcePath, null );
								cbResourceLoaded = null;
							}

							if( null != cbTaskFinish )
							{
								cbTaskFinish( strResourcePath );
								cbTaskFinish = null;
							}

							break;
						}

						// May be null when the bundle file failed to load, since failed loads are
						// still registered.
						AssetBundle obj = PackageLoader.m_mapBundleLoaded[strPackageName].Bundle;

						if( bAsync )
						{
							if( null != obj )
							{
								aAsyncLoader = new AsyncLoader();
								aAsyncLoader.StartLoad( obj, strResourcePath.ToLower(), AssetsLoadFinish );
							}
							else
							{
								if( bShowLogError )
								{
									BLog.E( "加载资源失败： " + strResourcePath );
								}

								AssetsLoadFinish( strResourcePath, null );
							}
						}
						else
						{
							UnityEngine.Object asset = null;

							if( null != obj )
							{
								asset = obj.LoadAsset( strResourcePath.ToLower(), typeof(UnityEngine.Object) );
							}
							else if( bShowLogError )
							{
								BLog.E( "ab null" );
							}

							AssetsLoadFinish( strResourcePath, asset );
						}

						break;
					}
					// Drops this task's bundle references before the scene load, leaving them at
					// zero for UnLoadUnUsedAssetBundles. This branch does not invoke
					// cbResourceLoaded or cbTaskFinish.
					case TResourceType.Scene:
					{
						for( int i = 0; i < iLoadedGoInfo.ltDepAssetBundleInfo.Count; ++ i )
						{
							iLoadedGoInfo.ltDepAssetBundleInfo[i].SubRef();
						}

                        SceneManager.LoadScene( PackageLoaderTools.GetSceneName( strResourcePath, false ), LoadSceneMode.Single );
						break;
					}
				}
			}

			/// <summary>
			/// Stores the object, which may be null, and caches prefabs under the path as given. It
			/// then invokes and clears both callbacks. For LoadResource tasks cbTaskFinish is
			/// PackageLoader.OnTaskFinish, which releases this task and may start a queued one.
			/// </summary>
			private void AssetsLoadFinish( string strName, UnityEngine.Object obj )
			{
				if( null == obj )
				{
					if( bShowLogError )
					{
						BLog.E( "AssetBundle 中的资源是空： " + strName );
					}
				}

				iLoadedGoInfo.iObj = obj;

				if( typeResource == TResourceType.Prefab && !m_mapLoadedGOInfoByPath.ContainsKey( iLoadedGoInfo.strPath ) )
				{
					m_mapLoadedGOInfoByPath.Add( iLoadedGoInfo.strPath, iLoadedGoInfo );
				}

				if( null != cbResourceLoaded )
				{
					cbResourceLoaded( strResourcePath, obj );
					cbResourceLoaded = null;
				}

				if( null != cbTaskFinish )
				{
					cbTaskFinish( strResourcePath );
					cbTaskFinish = null;
				}
			}

			private void RefreshLoadResourceProgress()
			{
				if( null != onLoadResourceProgress )
				{
					onLoadResourceProgress( nLoadResourceProgressCur, nLoadResourceProgressTotal );
				}

				if( typeResource == TResourceType.Scene && null != PackageLoader.EventLoadProgress )
				{
					PackageLoader.EventLoadProgress( nLoadResourceProgressCur, nLoadResourceProgressTotal, (int)typeResource );
				}
			}

			/// <summary>
			/// Drops callbacks and the name list after the task ends; iLoadedGoInfo is kept because
			/// the prefab cache refers to it.
			/// </summary>
			public void Release()
			{
				cbResourceLoaded = null;
				onLoadResourceProgress = null;
				cbTaskFinish = null;
				strResourcePath = "";
				strPackageName = "";
				ltDepPackageName.Clear();
				ltDepPackageName = null;
			}
		}

		/// <summary>
		/// Async requests are queued once m_dirTask holds this many tasks; sync requests and
		/// dequeued tasks are started regardless.
		/// </summary>
		const int CONST_MAX_PRE_LOAD_TASK_COUNT = 2;

		/// <summary>
		/// Async requests waiting for a free slot, started first-in first-out by OnTaskFinish.
		/// </summary>
		private List<LoadResourceTask> m_ltDelayLoadTask = new List<LoadResourceTask>();
		/// <summary>
		/// Running tasks keyed by the exact resource path string.
		/// </summary>
		private Dictionary<string, LoadResourceTask> m_dirTask = new Dictionary<string, LoadResourceTask>();

		public delegate void OnResourceLoaded( string strResourcePath, UnityEngine.Object objResource );

		/// <summary>
		/// Handles four cases in order: cached result, running task, async over the limit, start
		/// now.
		/// </summary>
		public void LoadResource( string strResourcePath, OnResourceLoaded onLoaded, LoadResourceTask.OnLoadResourceProgress onProgress = null, bool bAsync = true, bool bShowLogError = true )
		{
			if( this != Instance )
			{
				return;
			}

			// Cached: the callback runs at once, and progress is reported as complete with the
			// dependency count as both values.
			if( m_mapLoadedGOInfoByPath.ContainsKey( strResourcePath ) )
			{
				if( null != onLoaded )
				{
					onLoaded( strResourcePath, m_mapLoadedGOInfoByPath[strResourcePath].iObj );
				}

				if ( null != onProgress && null != m_mapLoadedGOInfoByPath[strResourcePath].ltDepAssetBundleInfo)
				{
					onProgress(m_mapLoadedGOInfoByPath[strResourcePath].ltDepAssetBundleInfo.Count, m_mapLoadedGOInfoByPath[strResourcePath].ltDepAssetBundleInfo.Count );
				}

				return;
			}
			else if( m_dirTask.ContainsKey( strResourcePath ) )
			{
				m_dirTask[strResourcePath].bAsync = bAsync;
				m_dirTask[strResourcePath].cbResourceLoaded += onLoaded;
				m_dirTask[strResourcePath].onLoadResourceProgress += onProgress;
				return;
			}
			else if( bAsync && m_dirTask.Count >= CONST_MAX_PRE_LOAD_TASK_COUNT )
			{
				bool bHaveSameTask = false;

				for( int i = 0; i < m_ltDelayLoadTask.Count; ++ i )
				{
					if( m_ltDelayLoadTask[i].strResourcePath.Equals( strResourcePath ) )
					{
						bHaveSameTask = true;
						m_ltDelayLoadTask[i].cbResourceLoaded += onLoaded;
						m_ltDelayLoadTask[i].onLoadResourceProgress += onProgress;
						break;
					}
				}

				if( !bHaveSameTask )
				{
					LoadResourceTask task = LoadResourceTask.CreateTask( TResourceType.Prefab, strResourcePath, onLoaded, onProgress, OnTaskFinish, bShowLogError );

					if( null != task )
					{
						task.bAsync = bAsync;
						m_ltDelayLoadTask.Add( task );
					}
				}
			}
			else
			{
				// A queued task for this path is promoted, so a sync request for it starts now
				// even above the limit; otherwise a new task is created.
				LoadResourceTask task = null;

				for( int i = 0; i < m_ltDelayLoadTask.Count; ++ i )
				{
					if( m_ltDelayLoadTask[i].strResourcePath.Equals( strResourcePath ) )
					{
						task = m_ltDelayLoadTask[i];
						m_ltDelayLoadTask.Remove( task );
						break;
					}
				}

				if( null == task )
				{
					task = LoadResourceTask.CreateTask( TResourceType.Prefab, strResourcePath, onLoaded, onProgress, OnTaskFinish, bShowLogError );
					
					if( null != task )
					{
						task.bAsync = bAsync;
					}
				}

				if( null != task )
				{
					m_dirTask.Add( strResourcePath, task );

					task.Start();
				}
			}
		}

		/// <summary>
		/// Called through cbTaskFinish when a task ends and by UnLoadResource after Stop. In the
		/// second case the key is already gone. It then fills a free slot from the head of the
		/// queue.
		/// </summary>
		private void OnTaskFinish( string strResourcePath )
		{
			if( m_dirTask.ContainsKey( strResourcePath ) )
			{
				m_dirTask[strResourcePath].Release();
				m_dirTask[strResourcePath] = null;
				m_dirTask.Remove( strResourcePath );
			}

			if( m_dirTask.Count < CONST_MAX_PRE_LOAD_TASK_COUNT && m_ltDelayLoadTask.Count > 0 )
			{
				LoadResourceTask task = m_ltDelayLoadTask[0];
				m_ltDelayLoadTask.RemoveAt( 0 );
				m_dirTask.Add( task.strResourcePath, task );
				task.Start();
			}
		}

		public delegate void OnSceneLoadProgress( int nCur, int nTotal );

		/// <summary>
		/// Bypasses m_dirTask and the queue, so scene loads never count toward the limit; bundles
		/// always load through coroutines.
		/// </summary>
		public void LoadScene( string strResourcePath, OnResourceLoaded cb = null, LoadResourceTask.OnLoadResourceProgress onProgress = null, LoadResourceTask.OnTaskFinish onTaskFinish = null )
		{
			LoadResourceTask task = LoadResourceTask.CreateTask( TResourceType.Scene, strResourcePath, cb, onProgress, onTaskFinish );

			if( null != task )
			{
				task.bAsync = true;
				task.Start();
			}
		}

		public delegate void GCCallback();

		/// <summary>
		/// Blocking: unloads unreferenced Unity assets, then runs a managed collection.
		/// </summary>
		public static void SystemGC()
		{
			Resources.UnloadUnusedAssets();
			GC.Collect();
		}

		public static void AsyncSystemGC( GCCallback cb = null )
		{
			CoroutineManager.Instance.StartCoroutine( DoUnloadUnusedAssets( cb ) );
		}

		/// <summary>
		/// Waits for the unload operation to complete before collecting and calling back.
		/// </summary>
		static IEnumerator DoUnloadUnusedAssets( GCCallback _cb )
		{
			yield return Resources.UnloadUnusedAssets();
			GC.Collect();

			if( null != _cb )
			{
				_cb();
			}
		}

		/// <summary>
		/// Counts bundles unloaded by UnLoadResource(string).
		/// </summary>
		public static int static_FreeAbCount = 0;

		public static Dictionary<string, AssetBundleInfo> m_mapBundleLoaded = new Dictionary<string, AssetBundleInfo>();
		public static Dictionary<string, AssetBundleInfo> m_mapBundleLoading = new Dictionary<string, AssetBundleInfo>();
		public static Dictionary<string, LoadedGOInfo>m_mapLoadedGOInfoByPath = new Dictionary<string, LoadedGOInfo>();

		/// <summary>
		/// Scratch lists, so the loaded map is changed only after its enumeration ends.
		/// </summary>
		static List<AssetBundleInfo> m_ltDelAssetBundle = new List<AssetBundleInfo>();
		static List<string> m_ltDelAssetBundlePath = new List<string>();

		/// <summary>
		/// Removes every loaded bundle whose count is zero or below. Prefab bundles unload with
		/// true, which also destroys objects loaded from them. Scene bundles unload with false,
		/// which leaves objects already in the scene.
		/// </summary>
		public static void UnLoadUnUsedAssetBundles()
		{
			using( Dictionary<string, AssetBundleInfo>.Enumerator iter = m_mapBundleLoaded.GetEnumerator() )
			{
				while( iter.MoveNext() )
				{
					if( null != iter.Current.Value )
					{
						if( iter.Current.Value.Ref <= 0 )
						{
							m_ltDelAssetBundle.Add( iter.Current.Value );
							m_ltDelAssetBundlePath.Add( iter.Current.Key );
						}
					}
				}
			}

			for( int i = 0; i < m_ltDelAssetBundlePath.Count; ++ i )
			{
				m_mapBundleLoaded.Remove( m_ltDelAssetBundlePath[i] );
			}

			for( int i = 0; i < m_ltDelAssetBundle.Count; ++ i )
			{
				if( null != m_ltDelAssetBundle[i].Bundle )
				{
					m_ltDelAssetBundle[i].Bundle.Unload( TResourceType.Prefab == m_ltDelAssetBundle[i].resType );
					m_ltDelAssetBundle[i].Bundle = null;
				}
			}

			m_ltDelAssetBundle.Clear();
			m_ltDelAssetBundlePath.Clear();
		}

		/// <summary>
		/// Linear reverse lookup: returns the first cached path whose object equals obj, or "" when
		/// none does.
		/// </summary>
		private static string GetNameByObj( Dictionary<string, LoadedGOInfo> dic, UnityEngine.Object obj )
		{
			string strName = "";

			using( Dictionary<string, LoadedGOInfo>.KeyCollection.Enumerator iter = dic.Keys.GetEnumerator() )
			{
				while( iter.MoveNext() )
				{
					if ( dic[iter.Current].iObj == obj )
					{
						strName = iter.Current;

						break;
					}
				}
			}

			return strName;
		}

		/// <summary>
		/// Has no effect for an object not in the prefab cache.
		/// </summary>
		public static void UnLoadResource( UnityEngine.Object obj )
		{
			string strName = "";
			strName = GetNameByObj( m_mapLoadedGOInfoByPath, obj );

			if( !string.IsNullOrEmpty( strName ) )
			{
				UnLoadResource( strName );
			}
		}

		/// <summary>
		/// Cancels queued and running tasks for the path, then releases the cached resource's
		/// references, unloading with true every bundle that drops to zero or below.
		/// </summary>
		public static void UnLoadResource( string strResourcePath )
		{
			// Walks backwards so RemoveAt does not skip the next entry.
			for( int i = Instance.m_ltDelayLoadTask.Count - 1; i >= 0; -- i )
			{
				if( Instance.m_ltDelayLoadTask[i].strResourcePath.Equals( strResourcePath ) )
				{
					Instance.m_ltDelayLoadTask[i].Stop();
					Instance.m_ltDelayLoadTask.RemoveAt( i );
				}
			}

			// Stop releases the references taken so far; OnTaskFinish then hands the freed slot to
			// a queued task.
			if( Instance.m_dirTask.ContainsKey( strResourcePath ) )
			{
				Instance.m_dirTask[strResourcePath].Stop();
				Instance.m_dirTask.Remove( strResourcePath );
				Instance.OnTaskFinish( strResourcePath );
			}

			if( m_mapLoadedGOInfoByPath.ContainsKey( strResourcePath ) )
			{
				for( int i = 0; i < m_mapLoadedGOInfoByPath[strResourcePath].ltDepAssetBundleInfo.Count; ++ i )
				{
					AssetBundleInfo info = m_mapLoadedGOInfoByPath[strResourcePath].ltDepAssetBundleInfo[i];
					info.SubRef();

					if( info.Ref <= 0 )
					{
						if( null != info.Bundle )
						{
							++static_FreeAbCount;
							info.Bundle.Unload( true );
							info.Bundle = null;
						}

						m_mapBundleLoaded.Remove( info.strPackageName );
					}
				}

				m_mapLoadedGOInfoByPath.Remove( strResourcePath );
			}
		}

		public class LoadedGOInfo
		{
			private TResourceType type;
			public string strPath;
			public UnityEngine.Object iObj;

			/// <summary>
			/// Every bundle this resource holds one reference on, including its own package.
			/// </summary>
			public List<AssetBundleInfo> ltDepAssetBundleInfo = new List<AssetBundleInfo>();

            public LoadedGOInfo()
            {

            }
        }

		static StringBuilder sb = new StringBuilder();

		/// <summary>
		/// Wraps LoadAssetAsync in a coroutine and exposes its progress. Stop only suppresses the
		/// callback; the Unity request still runs to completion.
		/// </summary>
		public class AsyncLoader
		{
			private float m_fProgress;
			public float Progress
			{
				get
				{
					return m_fProgress;
				}
			}

			private AssetBundleRequest m_cRequest;
			private bool m_bStop = false;

			public delegate void FINISH_CALLBACK( string name, UnityEngine.Object obj );

			public void StartLoad( AssetBundle asset, string resName, FINISH_CALLBACK finish_callback )
			{
				CoroutineManager.Instance.StartCoroutineSingle( GoLoader( asset, resName, finish_callback ) );
			}

			public void Stop()
			{
				m_bStop = true;
			}

			/// <summary>
			/// Polls the request once per frame. m_bStop is checked only after the request is done.
			/// </summary>
			IEnumerator GoLoader( AssetBundle asset, string resName, FINISH_CALLBACK finish_callback )
			{
				m_fProgress = 0;
				m_cRequest = asset.LoadAssetAsync( resName , typeof( UnityEngine.Object ));
				
				while( !m_cRequest.isDone )
				{
					m_fProgress = m_cRequest.progress;
					yield return null;
				}
				
				m_fProgress = 1;
				
				if( m_bStop )
				{
					yield break;
				}

				if( null != finish_callback )
				{
					finish_callback( resName, m_cRequest.asset );
				}
			}
		}

		/// <summary>
		/// Loaded on first use by GetDepPackageNames and reset by ReloadManifest.
		/// </summary>
		static AssetBundleManifest manifest = null;
		static AssetBundle manifestAssetbundle = null;
		static string m_cManifestPath = null;
		static List<string> static_ltAssetBundleInfos = new List<string>();

		/// <summary>
		/// Scans linearly and inserts strPath before the first entry with a higher Ref, or with
		/// equal Ref and an older Timestamp. Example: listed Refs 1 and 3 with a new Ref of 2 gives
		/// 1, 2, 3. Every listed path must be a key of m_mapBundleLoaded or the lookup throws.
		/// </summary>
		static void DichotomyInsert( string strPath, AssetBundleInfo ab )
		{
			for( int i = 0; i < static_ltAssetBundleInfos.Count; ++ i )
			{
				if( ab.Ref < m_mapBundleLoaded[static_ltAssetBundleInfos[i]].Ref )
				{
					static_ltAssetBundleInfos.Insert( i, strPath );
					return;
				}
				else if( ab.Ref == m_mapBundleLoaded[static_ltAssetBundleInfos[i]].Ref && ab.Timestamp > m_mapBundleLoaded[static_ltAssetBundleInfos[i]].Timestamp )
				{
					static_ltAssetBundleInfos.Insert( i, strPath );
					return;
				}
			}

			static_ltAssetBundleInfos.Add( strPath );
		}

		/// <summary>
		/// Loads the manifest on first use or after ReloadManifest. It appends the package name,
		/// then every direct and indirect dependency, without clearing the list. Without a manifest
		/// it logs an error, and only the package itself is listed.
		/// </summary>
		public static void GetDepPackageNames( List<string> ltDepPackageName, string strPackageName, TResourceType typeResource )
		{
			if( null == manifest )
			{
				if ( string.IsNullOrEmpty( m_cManifestPath ) )
				{
					m_cManifestPath = PackageLoaderTools.GetPackagePath( "assetbundle.jpg" );
				}

				manifestAssetbundle = AssetBundle.LoadFromFile( m_cManifestPath );

				if( null != manifestAssetbundle )
				{
					manifest = (AssetBundleManifest)manifestAssetbundle.LoadAsset("AssetBundleManifest");
				}
			}

			// The package itself is listed first, so its own bundle is counted and loaded like any
			// dependency.
			ltDepPackageName.Add( strPackageName );

			string[] list = null;

			if( null != manifest )
			{
				list = manifest.GetAllDependencies( strPackageName );
			}
			else
			{
				BLog.E( "Can not get AssetBundleManifest!!" );
				list = new string[]{};
			}

			ltDepPackageName.AddRange( list );

			if( AssetBundleInfo.logResourceRef )
			{
				if ( null == list )
				{
					Debug.LogWarning( "GetDepPackageNames for " + strPackageName + " can not find" );
				}
				else 
				{
					if ( list.Length == 0 )
					{
						Debug.LogWarning( "GetDepPackageNames for " + strPackageName + " is empty" );
					}

					StringBuilderEx.Instance.Clean();
					StringBuilderEx.Instance.Append( "GetDepPackageNames for " ).Append( strPackageName ).Append( " " ).Append( ltDepPackageName.Count ).Append( " fr:" ).Append( Time.frameCount ).Append( "\n" );
					for ( int j = 0; j < ltDepPackageName.Count ; ++ j )
					{
						StringBuilderEx.Instance.Append( "[" ).Append( j.ToString() ).Append( "]" ).Append( ltDepPackageName[j] ).Append( ";\n" );
					}	
					Debug.LogWarning( StringBuilderEx.Instance.Get() );
				}
			}
		}

		/// <summary>
		/// Clears the cached path and manifest so the next GetDepPackageNames reloads them.
		/// Unload(false) frees the bundle but leaves objects already loaded from it.
		/// </summary>
		public static void ReloadManifest()
		{
			Debug.Log ("ReloadManifest");
			m_cManifestPath = null;
			manifest = null;

			if( null != manifestAssetbundle )
			{
				manifestAssetbundle.Unload(false);
			}
		}
	}

}
