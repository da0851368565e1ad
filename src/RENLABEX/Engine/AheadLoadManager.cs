/*
 * Collects resource paths to load ahead of a game phase, loads them through ResourceManager, and
 * reports progress and a single completion callback. Callers queue items with AddAheadLoadItem,
 * either directly, through PerformPlayer or PreloadUiSource, or through the phase handlers that
 * Action dispatches to. Action then calls StartLoad and switches to ONLOAD. Every ResourceManager
 * callback lands in LoadResourceComplate, which counts finished items, preloads spawn instances,
 * raises OnProcessDelegate and, once the count reaches the queue size, moves to COMPLATE. Entering
 * COMPLATE clears the queue, the counters and Complate before invoking the saved callback, so
 * Complate must be assigned before Action and fires once per batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;

namespace RENLABEX.Engine
{
    public class AheadLoadManager
    {
        /// <summary>
        /// COMPLATE is only passed through: SwitchState calls Release on entering it, which puts
        /// the state back to NONE before the Complate callback runs, so CurState never reads
        /// COMPLATE from outside.
        /// </summary>
        public enum ELOAD_STATE
        {
            NONE,
            ONLOAD,
            COMPLATE
        }

        public enum E_HeadLoadType
        {
            None,
            BeforeLogin,
            Login,
            LoginStep2AndCreateRoleAll,
            Play,
            Map
        }

        public enum E_NeedDownloadType
        {
            E_None,
            E_Game,
            E_Ui,
        }

        /// <summary>
        /// One queued resource, keyed by source_path in m_AheadLoadDic; when a path is queued
        /// again, AddAheadLoadItem updates the existing entry instead of replacing it.
        /// </summary>
        private class AheadLoadData
        {
            public ResourceManager.E_ResourcePersistType PersistType = ResourceManager.E_ResourcePersistType.PersistMoudle;
            public string source_path;
            public bool complate = false;
            public E_NeedDownloadType type;
            public ResourceManager.E_ResourceTag eTag;
            /// <summary>
            /// When greater than zero, LoadResourceComplate asks ResourceManager.Preload for this
            /// many instances once the asset has loaded; zero means the asset is only loaded.
            /// </summary>
            public int nSpawnCount; //预加载实例化数量
            public bool bAsync; //是否异步加载
        }

        public enum E_AvatarLoadType
        {
            Game_Low,
            Game_Height,
            UI_Game,
            UI_Login
        }

        /// <summary>
        /// Created eagerly when the class is first used, and returned by GetInstance, so all
        /// callers share one queue and one set of callbacks.
        /// </summary>
        private static AheadLoadManager m_Instance = new AheadLoadManager();

        public delegate void ProcessDelegate(float _Process);

        public delegate void VoidDelegate();

        /// <summary>
        /// Holds the same keys as m_SourcePathList; both are filled together in AddAheadLoadItem
        /// and cleared together in Release and Stop.
        /// </summary>
        private Dictionary<string, AheadLoadData> m_AheadLoadDic = new Dictionary<string, AheadLoadData>();

        private IList<string> m_SourcePathList = new List<string>();
        private ELOAD_STATE m_eCurrState = ELOAD_STATE.NONE;

        /// <summary>
        /// Receives a fraction in the range (0, 1] after each finished load, and 1 when a batch
        /// starts with nothing queued.
        /// </summary>
        public ProcessDelegate OnProcessDelegate;

        /// <summary>
        /// Cleared by Release at the end of each batch, so it has to be set again before each
        /// Action call.
        /// </summary>
        public VoidDelegate Complate;

        public AheadLoadManager.ELOAD_STATE CurState
        {
            get { return m_eCurrState; }
        }

        /// <summary>
        /// Guard for PreloadGamePersisitResources so that the persistent set is queued only once
        /// until ResetLoadedPreLoadGamePersistRes clears it.
        /// </summary>
        public static bool m_stcLoadedPreLoadGamePersistRes = false;
        public static bool m_stcPreloadState = false;
        public static int PreLoadStartSecond = 0;

        private float m_nAheadLoadProcess = 0;
        /// <summary>
        /// Counts every load callback, including callbacks for paths no longer in m_AheadLoadDic,
        /// and is compared against the dictionary size to decide completion.
        /// </summary>
        private int m_nAheadLoadComplateNum = 0;

        public static AheadLoadManager GetInstance()
        {
            return m_Instance;
        }

        /// <summary>
        /// Null or empty paths are ignored. A new path creates an entry; a repeated path keeps its
        /// first type, tag and persist type but sums the spawn counts and ORs the async flag, e.g.
        /// two calls with nSpawnCount 1, one of them async, leave a single entry with count 2
        /// loaded asynchronously.
        /// </summary>
        public void AddAheadLoadItem(string _SourcePath, E_NeedDownloadType _Type,
            ResourceManager.E_ResourcePersistType ePersistType,
            ResourceManager.E_ResourceTag eTag = ResourceManager.E_ResourceTag.None,
            int nSpawnCount = 0, bool bAsync = false)
        {
            if (string.IsNullOrEmpty(_SourcePath))
                return;
            if (!m_SourcePathList.Contains(_SourcePath))
            {
                if (_SourcePath.GetType() != (typeof(string)))
                {
                    BLog.E("Type:" + _SourcePath.GetType());
                }

                m_SourcePathList.Add(_SourcePath);

                var data = new AheadLoadData();
                data.source_path = _SourcePath;
                data.type = _Type;
                data.eTag = eTag;
                data.nSpawnCount = nSpawnCount;
                data.bAsync = bAsync;
                data.PersistType = ePersistType;

                m_AheadLoadDic.Add(data.source_path, data);
            }
            else
            {
                AheadLoadData tempData = m_AheadLoadDic[_SourcePath];
                tempData.nSpawnCount += nSpawnCount;
                tempData.bAsync = tempData.bAsync || bAsync;
            }
        }

        private void LoadResourceComplate(string _SourcePath, UnityEngine.Object _Obj)
        {
            // Counted before the dictionary lookup, so callbacks arriving after Stop or Release
            // still advance the counter.
            m_nAheadLoadComplateNum += 1;

            if (m_AheadLoadDic.ContainsKey(_SourcePath))
            {
                m_AheadLoadDic[_SourcePath].complate = true;

                if (m_AheadLoadDic[_SourcePath].nSpawnCount > 0)
                {
                    ResourceManager.Instance.Preload(_SourcePath, m_AheadLoadDic[_SourcePath].eTag, m_AheadLoadDic[_SourcePath].nSpawnCount);
                }
            }

            if (m_AheadLoadDic.Count != 0)
            {
                // The equal case is set to exactly 1 rather than divided, so the final report is
                // not subject to float rounding; otherwise, e.g. 3 of 4 done gives 0.75.
                if (m_nAheadLoadComplateNum == m_AheadLoadDic.Count)
                {
                    m_nAheadLoadProcess = 1;
                }
                else
                {
                    m_nAheadLoadProcess = (float)m_nAheadLoadComplateNum / (float)m_AheadLoadDic.Count;
                }
            }
            else
            {
                m_nAheadLoadProcess = 1;
            }

            if (OnProcessDelegate != null && m_nAheadLoadProcess != 0)
            {
                OnProcessDelegate(m_nAheadLoadProcess);
            }

            // Only checks completion while ONLOAD. Callbacks that arrive during StartLoad, before
            // Action switches state, are just counted, and the CheckComplate run on entering
            // ONLOAD picks them up.
            if (m_eCurrState == ELOAD_STATE.ONLOAD)
            {
                CheckComplate();
            }
        }

        private bool CheckComplate()
        {
            // An empty batch still reports full progress and completes at once, so callers waiting
            // on Complate are not left hanging when nothing was queued.
            if (m_AheadLoadDic.Count == 0)
            {
                if (OnProcessDelegate != null)
                {
                    OnProcessDelegate(1);
                }

                SwitchState(ELOAD_STATE.COMPLATE);
                return true;
            }

            // Uses >= rather than == so that extra callbacks counted beyond the queue size still
            // end the batch.
            if (m_nAheadLoadComplateNum >= m_AheadLoadDic.Count)
            {
                SwitchState(ELOAD_STATE.COMPLATE);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Resets everything a batch uses, including the Complate callback, but leaves
        /// OnProcessDelegate attached for the next batch.
        /// </summary>
        private void Release()
        {
            Complate = null;
            m_eCurrState = ELOAD_STATE.NONE;
            m_nAheadLoadComplateNum = 0;
            m_nAheadLoadProcess = 0;
            m_AheadLoadDic.Clear();
            m_SourcePathList.Clear();
        }

        private void SwitchState(ELOAD_STATE _State)
        {
            m_eCurrState = _State;

            switch (m_eCurrState)
            {
                case ELOAD_STATE.ONLOAD:
                    // Needed because loads that finished synchronously inside StartLoad were
                    // counted while the state was still NONE and so never triggered a completion
                    // check.
                    CheckComplate();
                    break;
                case ELOAD_STATE.COMPLATE:
                    // Complate is copied before Release nulls it; the callback then runs with the
                    // manager already idle, so it may queue and start a new batch itself.
                    var complate = Complate;
                    Release();
                    if (complate != null)
                    {
                        complate();
                    }
                    break;
            }
        }

        private void StartLoad()
        {
            // The values are copied into a list first because a load that completes synchronously
            // can reach Release through the callback and clear m_AheadLoadDic while it is being
            // iterated.
            Dictionary<string, AheadLoadData>.ValueCollection.Enumerator _em = m_AheadLoadDic.Values.GetEnumerator();
            List<AheadLoadData> _transferList = new List<AheadLoadData>();
            while (_em.MoveNext())
            {
                _transferList.Add(_em.Current);
            }

            for (int i = 0; i < _transferList.Count; i++)
            {
                var temp = _transferList[i];
                // Every item goes in at PreLoad priority, with the same LoadResourceComplate
                // callback, and relies on the path argument to tell items apart.
                ResourceManager.Instance.LoadResource(temp.source_path, temp.PersistType, LoadResourceComplate, null,
                    temp.bAsync, ResourceManager.E_LoadPRI.PreLoad);
            }
        }

        /// <summary>
        /// Clears only the queued items; the state, completion counter, progress and callbacks keep
        /// their current values.
        /// </summary>
        public void Stop()
        {
            m_SourcePathList.Clear();
            m_AheadLoadDic.Clear();
        }

        private string GetPathForMathValue(MathValue aMathValue)
        {
            SourceData aSourceData = null;
            if (SourceData.Dict.TryGetValue(aMathValue.ToInt(0), out aSourceData))
            {
                return aSourceData.SourcePath;
            }
            else
            {
                return "";
            }
        }

        private void LoadItem(string strPath, ResourceManager.E_ResourcePersistType ePersistType)
        {
            // Skips null, empty and the literal "0" path, then queues the rest as Effect with one
            // spawn instance.
            if (string.IsNullOrEmpty(strPath) || strPath == "0")
            {
                return;
            }

            AddAheadLoadItem(strPath, E_NeedDownloadType.E_Game, ePersistType, ResourceManager.E_ResourceTag.Effect,
                1);
        }

        public static void ResetLoadedPreLoadGamePersistRes()
        {
            m_stcLoadedPreLoadGamePersistRes = false;
        }

        private void PreloadGamePersisitResources()
        {
            // The flag is set before anything is queued, so a second BeforeLogin action in the
            // same run adds nothing from this method.
            if (m_stcLoadedPreLoadGamePersistRes)
            {
                return;
            }

            m_stcLoadedPreLoadGamePersistRes = true;

            PreloadUiSource(E_PreloadLevel.PreLoadAndNoReload, E_PreloadLevel.PreLoadAndReload,
                E_PreloadLevel.PreloadAndNoRelease);

            //红点
            SourceData aSorurceData = null;
            if (SourceData.Dict.TryGetValue(91100010, out aSorurceData))
            {
                AddAheadLoadItem(aSorurceData.SourcePath, E_NeedDownloadType.E_Ui,
                    ResourceManager.E_ResourcePersistType.PersistGame, ResourceManager.E_ResourceTag.Effect, 1, true);
            }
        }

        public void PreloadUiSource(params E_PreloadLevel[] PreLoadType)
        {
            PreloadUiSource(0, PreLoadType);
        }

        /// <summary>
        /// Queues every PreloadData entry whose PreloadLevel is among the given levels, as
        /// persistent game UI with one async spawn. PreLoadStartSecond is backdated by
        /// WaitAccelerateSecond in whatever units CTools.TickCount returns, and m_stcPreloadState
        /// is set to true.
        /// </summary>
        public void PreloadUiSource(int WaitAccelerateSecond, params E_PreloadLevel[] PreLoadType)
        {
            m_stcPreloadState = true;
            PreLoadStartSecond = CTools.TickCount() - WaitAccelerateSecond;
            var preloadDataIterator = PreloadData.Dict.GetEnumerator();
            PreloadData preloadData = null;
            while (preloadDataIterator.MoveNext())
            {
                preloadData = preloadDataIterator.Current.Value;
                // The cast compares the table's numeric level against the enum values, so a level
                // matching none of the requested values is skipped.
                if (preloadData != null && PreLoadType.Contains((E_PreloadLevel)preloadData.PreloadLevel))
                {
                    AddAheadLoadItem(preloadData.strPath, E_NeedDownloadType.E_Game,
                        ResourceManager.E_ResourcePersistType.PersistGame, ResourceManager.E_ResourceTag.UI, 1, true);
                }
            }
        }

        /// <summary>
        /// Looks up each table entry by its fixed key and queues what exists with scene
        /// persistence; missing keys are skipped silently. The last two effects use spawn count 0,
        /// so they are loaded but not instanced.
        /// </summary>
        private void PreloadNewPlayerInstanceMovie()
        {
            SourceData sd = null;
            if (SourceData.Dict.TryGetValue(91900776, out sd))
            {
                AddAheadLoadItem(sd.SourcePath, E_NeedDownloadType.E_Ui,
                    ResourceManager.E_ResourcePersistType.PersistScene, ResourceManager.E_ResourceTag.Effect,
                    1, true);
            }

            NpcData npc = null;
            if (NpcData.Dict.TryGetValue(38000517, out npc))
            {
                // The NPC's nMod field is itself a SourceData key, so each NPC model needs two
                // successful lookups before it is queued.
                if (SourceData.Dict.TryGetValue(npc.nMod, out sd))
                {
                    AddAheadLoadItem(sd.SourcePath, E_NeedDownloadType.E_Ui,
                        ResourceManager.E_ResourcePersistType.PersistScene, ResourceManager.E_ResourceTag.Npc, 1, true);
                }
            }

            if (NpcData.Dict.TryGetValue(38000515, out npc))
            {
                if (SourceData.Dict.TryGetValue(npc.nMod, out sd))
                {
                    AddAheadLoadItem(sd.SourcePath, E_NeedDownloadType.E_Ui,
                        ResourceManager.E_ResourcePersistType.PersistScene, ResourceManager.E_ResourceTag.Npc, 1, true);
                }
            }

            if (SourceData.Dict.TryGetValue(91900353, out sd))
            {
                AddAheadLoadItem(sd.SourcePath, E_NeedDownloadType.E_Ui,
                    ResourceManager.E_ResourcePersistType.PersistScene, ResourceManager.E_ResourceTag.Effect, 0, true);
            }

            if (SourceData.Dict.TryGetValue(91900782, out sd))
            {
                AddAheadLoadItem(sd.SourcePath, E_NeedDownloadType.E_Ui,
                    ResourceManager.E_ResourcePersistType.PersistScene, ResourceManager.E_ResourceTag.Effect, 0, true);
            }
        }

        private void PreloadGameMoudleResources(CMoudlePlay aMoudelPlay, WorldData aWorldData)
        {
            SourceData sd = null;

            // Below level 3 (e.g. level 2) up to three extra items are queued on top of the two
            // guide prefabs added for every level; from level 3 upward only those two are queued.
            if (aMoudelPlay.RoleInfo.RoleLevel < 3)
            {
                if (SourceData.Dict.TryGetValue(91901036, out sd))
                {
                    AddAheadLoadItem(sd.SourcePath, E_NeedDownloadType.E_Ui,
                        ResourceManager.E_ResourcePersistType.PersistScene, ResourceManager.E_ResourceTag.Effect, 1,
                        true);
                }

                if (SourceData.Dict.TryGetValue(91100970, out sd))
                {
                    AddAheadLoadItem(sd.SourcePath, E_NeedDownloadType.E_Ui,
                        ResourceManager.E_ResourcePersistType.PersistScene, ResourceManager.E_ResourceTag.UI, 0, true);
                }

                AddAheadLoadItem("Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterPlotWindow/ui_ChapterPlotWindow.prefab", E_NeedDownloadType.E_Game,
                    ResourceManager.E_ResourcePersistType.PersistMoudle, ResourceManager.E_ResourceTag.UI, 1, true);
            }

            AddAheadLoadItem("Assets/Source_UI/UISource/Source_Prefab/package_ui_GreenhandWindow/ui_GreenhandWindow.prefab", E_NeedDownloadType.E_Game,
                ResourceManager.E_ResourcePersistType.PersistMoudle,
                ResourceManager.E_ResourceTag.UI, 1, true);
            AddAheadLoadItem("Assets/Source_UI/UISource/Source_Prefab/package_ui_GreenhandWindow/Effect/Prefab/ui_Yindao_Effect.prefab", E_NeedDownloadType.E_Game,
                ResourceManager.E_ResourcePersistType.PersistMoudle,
                ResourceManager.E_ResourceTag.UI, 1, true);

            return;
        }

        private void LoadMapRes(CMoudlePlay aMoudelPlay, WorldData aWorldData)
        {
            // The branch reads the world from CGameMaster rather than from the parameters passed
            // in; aMoudelPlay and aWorldData are only forwarded to the non-first-world path.
            if (CGameMaster.Instance.MoudlePlay.World.IsFirstWorld())
            {
                PreloadNewPlayerInstanceMovie();
            }
            else
            {
                PreloadGameMoudleResources(aMoudelPlay, aWorldData);
            }
        }

        /// <summary>
        /// Picks one of four model arrays on the part by eType and queues every path in it with one
        /// spawn instance. The two Game types use the Player tag and the two UI types use the UI
        /// tag; a null part or null array queues nothing.
        /// </summary>
        void AddAvatarPart(CAvatarPart aPart, E_AvatarLoadType eType = E_AvatarLoadType.Game_Low, bool bAsync = false)
        {
            if (aPart == null)
            {
                return;
            }

            if (eType == E_AvatarLoadType.Game_Low)
            {
                if (aPart.aSourceDataLowModel != null)
                {
                    for (int i = 0; i < aPart.aSourceDataLowModel.Length; i++)
                    {
                        AddAheadLoadItem(aPart.aSourceDataLowModel[i], E_NeedDownloadType.E_Game,
                            ResourceManager.E_ResourcePersistType.PersistMoudle,
                            ResourceManager.E_ResourceTag.Player, 1,
                            bAsync);
                    }
                }
            }
            else if (eType == E_AvatarLoadType.Game_Height)
            {
                if (aPart.aSourceDataHighModel != null)
                {
                    for (int i = 0; i < aPart.aSourceDataHighModel.Length; i++)
                    {
                        AddAheadLoadItem(aPart.aSourceDataHighModel[i], E_NeedDownloadType.E_Game,
                            ResourceManager.E_ResourcePersistType.PersistMoudle,
                            ResourceManager.E_ResourceTag.Player, 1,
                            bAsync);
                    }
                }
            }
            else if (eType == E_AvatarLoadType.UI_Game)
            {
                if (aPart.aSourceDataGameMenuHighModel != null)
                {
                    for (int i = 0; i < aPart.aSourceDataGameMenuHighModel.Length; i++)
                    {
                        AddAheadLoadItem(aPart.aSourceDataGameMenuHighModel[i], E_NeedDownloadType.E_Game,
                            ResourceManager.E_ResourcePersistType.PersistMoudle, ResourceManager.E_ResourceTag.UI, 1,
                            bAsync);
                    }
                }
            }
            else if (eType == E_AvatarLoadType.UI_Login)
            {
                if (aPart.aSourceDataHeroMenuHighModel != null)
                {
                    for (int i = 0; i < aPart.aSourceDataHeroMenuHighModel.Length; i++)
                    {
                        AddAheadLoadItem(aPart.aSourceDataHeroMenuHighModel[i], E_NeedDownloadType.E_Game,
                            ResourceManager.E_ResourcePersistType.PersistMoudle, ResourceManager.E_ResourceTag.UI, 1,
                            bAsync);
                    }
                }
            }
        }

        public void PerformPlayer(message.Avatar aAvatarMsg, E_AvatarLoadType eType = E_AvatarLoadType.Game_Low,
            bool bAsync = false)
        {
            if (aAvatarMsg != null)
            {
                // A fresh CAvatar is filled from the message only to read its part paths; body and
                // wing are passed without a null check because AddAvatarPart returns on null.
                CAvatar _Avatar = new CAvatar();
                _Avatar.GetAvatarListByMessage(aAvatarMsg);
                AddAvatarPart(_Avatar.aBody, eType, bAsync);
                AddAvatarPart(_Avatar.aWing, eType, bAsync);
                if (_Avatar.ltWeapons != null)
                {
                    AddAvatarPart(_Avatar.ltWeapons, eType, bAsync);
                }
            }
        }

        private void AddLoginUI()
        {
            AddAheadLoadItem("Assets/Source_UI/UISource/Source_Prefab/package_ui_selectrolewindow/ui_selectrolewindow_new.prefab", E_NeedDownloadType.E_Ui,
                ResourceManager.E_ResourcePersistType.PersistMoudle, ResourceManager.E_ResourceTag.UI);
        }

        private void LoadLoginModel(CMoudleLogin aMoudleLogin)
        {
            if (aMoudleLogin.LtRoleInfo == null)
            {
                return;
            }

            // Defaults to the first role when no role matches the last selected id stored under
            // "Laskt_Select_RoleID".
            int nTempIndex = 0;
            int nLaskRoleID = LocalSettingHelper.GetInt("Laskt_Select_RoleID");
            for (int i = 0; i < aMoudleLogin.LtRoleInfo.Count; i++)
            {
                if (nLaskRoleID == aMoudleLogin.LtRoleInfo[i].roleId)
                {
                    nTempIndex = i;
                }
            }

            // This test fails only when the list is empty (index 0 and count 0), and in that case
            // the create-role models are queued instead of a login avatar.
            if (aMoudleLogin.LtRoleInfo.Count > nTempIndex)
            {
                PerformPlayer(aMoudleLogin.LtRoleInfo[nTempIndex].avatar, E_AvatarLoadType.UI_Login, true);
            }
            else
            {
                LoadCreateRoleAll(aMoudleLogin, true);
            }
        }

        private static bool static_selectSt2 = false;

        private void LoadLoginModelStep2(CMoudleLogin aMoudleLogin, bool bAsync)
        {
            if (static_selectSt2)
            {
                return;
            }

            // The flag is set before the null check, so this method does its work at most once per
            // run even if the first call found no role list.
            static_selectSt2 = true;
            if (aMoudleLogin.LtRoleInfo == null)
            {
                return;
            }

            if (aMoudleLogin.LtRoleInfo.Count > 0)
            {
                int nLaskRoleID = LocalSettingHelper.GetInt("Laskt_Select_RoleID");
                for (int i = 0; i < aMoudleLogin.LtRoleInfo.Count; i++)
                {
                    // Skips the last selected role, whose avatar the Login action loads; every
                    // other role's login avatar is queued.
                    if (nLaskRoleID != aMoudleLogin.LtRoleInfo[i].roleId)
                    {
                        PerformPlayer(aMoudleLogin.LtRoleInfo[i].avatar, E_AvatarLoadType.UI_Login, bAsync);
                    }
                }
            }
        }

        private static bool static_create = false;

        private void LoadCreateRoleAll(CMoudleLogin aMoudleLogin, bool bAsync)
        {
            if (static_create)
            {
                return;
            }

            // Runs at most once per run; LoadLoginModel and the LoginStep2AndCreateRoleAll action
            // both call it, and whichever comes first does the work.
            static_create = true;
            RoleBase rolebase = null;
            // Reads the three consecutive RoleBase keys 10000001, 10000002 and 10000003 and queues
            // both create models of each one found.
            for (int i = 0; i < 3; i++)
            {
                if (RoleBase.Dict.TryGetValue(10000001 + i, out rolebase))
                {
                    AddAheadLoadItem(rolebase.aModelCreate1, E_NeedDownloadType.E_Game,
                        ResourceManager.E_ResourcePersistType.PersistMoudle, ResourceManager.E_ResourceTag.UI, 1,
                        bAsync);
                    AddAheadLoadItem(rolebase.aModelCreate2, E_NeedDownloadType.E_Game,
                        ResourceManager.E_ResourcePersistType.PersistMoudle, ResourceManager.E_ResourceTag.UI, 1,
                        bAsync);
                }
            }

            AddAheadLoadItem("Assets/Source_UI/UISource/Source_Prefab/package_ui_WaitingWindow/ui_WaitingWindow.prefab", E_NeedDownloadType.E_Ui,
                ResourceManager.E_ResourcePersistType.PersistMoudle, ResourceManager.E_ResourceTag.UI, 0, bAsync);
        }

        public void StopAction()
        {
        }

        /// <summary>
        /// Queues the items for eType and starts loading them together with anything queued
        /// earlier; None and Play have no case, so they only start the existing queue. The Map type
        /// requires arrParas[0] to be a WorldData, and the Login types expect aCurModle to be a
        /// CMoudleLogin.
        /// </summary>
        public void Action(E_HeadLoadType eType, IMoudle aCurModle, params object[] arrParas)
        {
            switch (eType)
            {
                case E_HeadLoadType.BeforeLogin:
                    PreloadGamePersisitResources();
                    break;
                case E_HeadLoadType.Login:
                    LoadLoginModel(aCurModle as CMoudleLogin);
                    break;
                case E_HeadLoadType.LoginStep2AndCreateRoleAll:
                    if (aCurModle is CMoudleLogin)
                    {
                        LoadLoginModelStep2(aCurModle as CMoudleLogin, true);
                        LoadCreateRoleAll(aCurModle as CMoudleLogin, true);
                    }

                    break;
                case E_HeadLoadType.Map:
                    LoadMapRes(aCurModle as CMoudlePlay, (WorldData)arrParas[0]);
                    break;
            }

            // Loading starts before the state change on purpose; SwitchState(ONLOAD) then runs
            // CheckComplate to account for loads that already finished or an empty queue.
            StartLoad();

            SwitchState(ELOAD_STATE.ONLOAD);
        }
    }
}
