/*
 * Runs a patch-based self-update as a state machine that is polled once per frame. QueryUpgrade
 * removes leftover repair zips, creates the patch folder and opens the update UI.
 * ChangeUpdateState only records the requested state, and Update then dispatches it once through
 * CheckState. The main path asks the server for an ordered list of patches, downloads each zip
 * into the patchs folder, and unzips them in order on a worker thread, swapping in dlls and
 * writing BundleVersion after each one. CheckFileError then compares resinfo and the stored dll
 * MD5s with the disk, and any gap starts a repair pass: it queries, downloads, unzips and moves
 * the missing files into place. m_CurrTempVersionInfo is the cursor that every step shares; failed
 * HTTP queries record m_eRetryHttpState so that RequeryHttp can re-enter them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RENLABEX.Engine;
using RENLABEX.SDK;
using RENLABEX.Ui;
using LiteCommon;
using LiteCommon.Coroutine;
using LiteExtra;
using LitJson;
using UnityEngine;

namespace RENLABEX.Game
{
    /// <summary>
    /// Used as a single instance through GetInstance. All progress lives in instance fields, which
    /// Release resets between runs, and work only advances when a caller keeps invoking Update.
    /// </summary>
    public class MELRATRAUpgradeManager
    {
        /// <summary>
        /// Values of the "state" field in the version response. In QueryVersionInfo, 1 means a
        /// patch list follows, 0 means no update (an empty array) and 2 means error (null). In
        /// QueryRepairDllVersion, any value other than 2 reads the list.
        /// </summary>
        public const int HTTP_REQUEST_SUCC = 1;
        public const int HTTP_REQUEST_NEWEST = 0;
        public const int HTTP_REQUEST_ERROR = 2;

        /// <summary>
        /// Local-setting key whose value is the '|'-joined dll names. ReplaceDll writes it and
        /// CheckFileError reads it back to know which dlls to verify.
        /// </summary>
        private const string STR_DLL_IMAGELIST = "renlabex_dll_imagelist";
        /// <summary>
        /// Prefix for per-dll local-setting keys: prefix + dll name holds that dll's MD5, written
        /// by ReplaceDll from the dll's ".md5" sidecar and compared in CheckFileError.
        /// </summary>
        private const string STR_DLL_NAME = "renlabex_dll_name_";
        /// <summary>
        /// Lives in AppInternalPath. Its first line is the '|'-separated list of installed dll
        /// names, read by BackupDllFullNames.
        /// </summary>
        private const string IMAGE_LIST_FILENAME = "imagelist.txt";
        /// <summary>
        /// Lives in AppBasePath. Each line is "relative file name|version", and CheckFileError uses
        /// it to find resource files that should exist after patching.
        /// </summary>
        private const string STR_RESINFO_FILENAME = "resinfo";
        /// <summary>
        /// Repair zips are stored as AppBasePath + this prefix + clientversion + ".zip".
        /// QueryUpgrade deletes any .zip whose name contains the prefix, so partial repair
        /// downloads never carry over to a new run.
        /// </summary>
        private const string STR_REPAIR_ZIP_TEMPNAME = "RepairZip";


        /// <summary>
        /// Each folder segment has a separator on both sides so it can be appended straight to
        /// AppBasePath and followed by a file name, e.g. AppBasePath + "/patchs/" + "1.0.0.5.zip"
        /// on a platform whose separator is '/'.
        /// </summary>
        private string STR_PATCH_TEMPPATH
        {
            get { return Path.DirectorySeparatorChar + "patchs" + Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// Repair zips are unzipped here first; AsyncUnZipRepairCallback then moves individual
        /// files from here to their real place under AppBasePath.
        /// </summary>
        private string STR_PATCH_REPAIR
        {
            get { return Path.DirectorySeparatorChar + "repair" + Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// Extracting a patch that carries dlls creates this folder under AppBasePath. AsyncUnZip
        /// deletes it before each extraction, so its contents afterwards belong only to the patch
        /// just unzipped.
        /// </summary>
        private string STR_PATCH_DLLS
        {
            get { return Path.DirectorySeparatorChar + "dlls" + Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// Under AppInternalPath; BackupDll copies the currently listed dlls here before ReplaceDll
        /// overwrites them.
        /// </summary>
        private string STR_PATCH_BACKUP
        {
            get { return Path.DirectorySeparatorChar + "backup" + Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// The query state to re-enter when RequeryHttp is dispatched. Each query coroutine sets it
        /// on failure, and CheckState clears it before use so that a second failure has to set it
        /// again.
        /// </summary>
        private E_UpdateState m_eRetryHttpState = E_UpdateState.E_UpdateState_None;

        /// <summary>
        /// Patches still to apply, in server order, as filled by QueryVersionInfo. Null means an
        /// error or no answer, and an empty array means already up to date.
        /// </summary>
        private NewVersionInfo[] m_arrNewVersionInfo;
        /// <summary>
        /// Cursor for the package currently being downloaded or unzipped, either a normal patch
        /// from m_arrNewVersionInfo or a repair package from m_ltRepairVersionInfo.
        /// ExtractVersionInfo moves it along the patch array by reference.
        /// </summary>
        private NewVersionInfo m_CurrTempVersionInfo;
        private string m_strServerVersion = "";
        /// <summary>
        /// Cached result of BackupDllFullNames; it stays cached until a call with bReload set or
        /// ClearAllPatch sets it to null.
        /// </summary>
        private string[] m_strDllNameArr;
        private string m_strAppStoreUrl = "";
        /// <summary>
        /// Minimum dll version from the "mindllversion" response key. UpgradeFinish restarts the
        /// app when StartDllVersion is below it, and -1 stays in place if the server omits the key.
        /// </summary>
        private int m_nMinDllVersion = -1;

        private bool m_bNeedRestart = false;

        /// <summary>
        /// Sampling state for NetworkSpeed: the tick in milliseconds of the last sample, the byte
        /// count at that sample, and the last computed speed in bytes per second.
        /// </summary>
        private int m_nNetworkSpeedTick;
        private long m_nNetworkSpeedFlow;
        private int m_nNetworkSpeed;

        /// <summary>
        /// Repair packages returned by QueryRepairList; CheckDownloadRepairZip and
        /// CheckUnZipRepairRes look versions up in it by clientversion.
        /// </summary>
        private List<NewVersionInfo> m_ltRepairVersionInfo;
        /// <summary>
        /// The first entry from the repair=1 version query. When a repair package with this
        /// clientversion is unzipped, its dlls are installed as well.
        /// </summary>
        private NewVersionInfo m_RepairDllVersionInfo;
        /// <summary>
        /// Files from resinfo that were found missing, each tagged with the version whose repair
        /// package contains it. Entries are removed as the files are moved into place.
        /// </summary>
        private List<CErrorFileData> m_ltErrorFileData = new List<CErrorFileData>();
        /// <summary>
        /// Versions whose repair zip still has to be downloaded. Only index 0 is ever processed,
        /// and it moves to the unzip list after a successful download.
        /// </summary>
        private List<string> m_ltErrorVersionDownloadList = new List<string>();
        /// <summary>
        /// Versions downloaded and waiting to unzip; index 0 is processed and removed after each
        /// successful repair unzip.
        /// </summary>
        private List<string> m_ltErrorVersionUnzipList = new List<string>();


        /// <summary>
        /// m_eUpdateState is the requested state and m_eCurUpdateState is the one last dispatched.
        /// Update calls CheckState whenever they differ, which runs the handler exactly once per
        /// request.
        /// </summary>
        private E_UpdateState m_eUpdateState = E_UpdateState.E_UpdateState_None;
        private E_UpdateState m_eCurUpdateState = E_UpdateState.E_UpdateState_None;

        // 需要下载的所有补丁包总大小
        private long m_fNeedDownloadTotalSize = 0;

        // 已下载的所有补丁包总大小
        private long m_fLoadedTotalSize = 0;

        /// <summary>
        /// Created on first QueryUpgrade and kept across Release(false); only Release(true) closes
        /// it and drops the reference.
        /// </summary>
        private UiAutoUpdateLogic m_aUiAutoUpdate = null;

        /// <summary>
        /// CheckFileError stops with REPAIR_FAILED once this exceeds 1; Release puts it back to 0.
        /// </summary>
        private int m_bRepairCount = 0;

        public delegate void DelegateStateChange(E_UpdateState eCurUpdateState);

        public delegate void DelegateNoWifiWarn(float fNeedDownSize);


        /// <summary>
        /// Arguments are the overall fraction, the bytes done so far, the total bytes and the speed
        /// in bytes per second, all built in OnDownloadProcess or OnDownloadRepairProcess.
        /// </summary>
        public delegate void DelegateDownloadTotalProcessUpdate(
            float fProcess,
            float fLoadedSize,
            float fTotalSize,
            int nNetworkSpeed);


        public delegate void DelegateVersionInfo(string strCurVersion, string strServerVersion);

        /// <summary>
        /// strAllProcess is a "current/total" count such as "2/5", built in OnUnZipProcess.
        /// </summary>
        public delegate void DelegateUnZipProcessUpdate(float fProcess, string strCurrVersion, string strAllProcess);

        public delegate void DelegateUpgradeFinish();

        public delegate void DelegateShowErrorWindow(AUTO_UPDATE_ERROR_TYPE eType);

        public delegate void DelegateShowVersion();

        /// <summary>
        /// Raised from CheckState with the newly dispatched state, once per dispatch.
        /// </summary>
        public DelegateStateChange EventUpdateStateChange;

        public DelegateVersionInfo EventVersionInfo;

        /// <summary>
        /// Raised with the total download size instead of starting the download when the network is
        /// not Wi-Fi; the machine does not move on by itself after this.
        /// </summary>
        public DelegateNoWifiWarn EventNoWifiWarn;

        // 这个事件的作用，让两个地方都收到消息
        public DelegateDownloadTotalProcessUpdate EventDownloadTotalProcessUpdate;

        /// <summary>
        /// Same signature as the main download event, but fed from repair downloads, whose totals
        /// QueryRepairList resets.
        /// </summary>
        public DelegateDownloadTotalProcessUpdate EventDownloadRepairProcessUpdate;

        public DelegateUnZipProcessUpdate EventUnZipProcess;

        public DelegateUpgradeFinish EventUpgradeFinish;

        /// <summary>
        /// Raised with the failure type on HTTP, download, disk, unzip or repair errors. The
        /// machine is left where it stopped, so something has to request a new state to continue.
        /// </summary>
        public DelegateShowErrorWindow EvtShowErrorWindiow;

        public DelegateShowVersion EvtShowVersion;

        /// <summary>
        /// Built when the class is first used, so GetInstance never returns null.
        /// </summary>
        private static MELRATRAUpgradeManager _Instance = new MELRATRAUpgradeManager();

        /// <summary>
        /// 获取当前在运行的 MELRATRAUpgradeManager 实例
        /// </summary>
        /// <returns>MELRATRAUpgradeManager 实例</returns>
        public static MELRATRAUpgradeManager GetInstance()
        {
            return _Instance;
        }

        //AppsFlyer上报专用
        private bool _is30;
        private bool _is60;

        private bool _isUnZip30;
        private bool _isUnZip60;

        /// <summary>
        /// Repair zips downloaded in this run. OnUnZipProcess uses it as the total count when there
        /// is no normal patch array.
        /// </summary>
        private int m_nRepairUnzipCount;

        /// <summary>
        /// True when eState is either the pending requested state or the last dispatched one. Query
        /// callbacks use this right after their coroutine: a coroutine that just requested
        /// QueryHttpError matches here even before Update has dispatched it.
        /// </summary>
        public bool CheckState(E_UpdateState eState)
        {
            if (m_eUpdateState == eState || eState == m_eCurUpdateState)
            {
                return true;
            }

            return false;
        }

        public void QueryUpgrade()
        {
            // 清理上次运行下载的多余文件
            try
            {
                // Clears leftover repair zips from a previous run. Any IO error is only logged, so
                // start-up continues.
                DirectoryInfo dirInfo = new DirectoryInfo(APPPATH.AppBasePath);
                if (dirInfo != null && dirInfo.Exists)
                {
                    //首先获取该路径（tempFile)下所有文件
                    FileInfo[] files = dirInfo.GetFiles();
                    for (int i = 0; i < files.Length; i++)
                    {
                        if (files[i].Extension.Equals(".zip") && files[i].Name.Contains(STR_REPAIR_ZIP_TEMPNAME))
                        {
                            files[i].Delete();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                BLog.E(this, e.ToString());
            }


            LoadLocalVersion();

            //创建 update文件夹
            try
            {
                // Downloads are moved into this folder by OnDownloadResFinish, so it has to exist
                // before any patch download finishes.
                if (!Directory.Exists(APPPATH.AppBasePath + STR_PATCH_TEMPPATH))
                {
                    Directory.CreateDirectory(APPPATH.AppBasePath + STR_PATCH_TEMPPATH);
                }
            }
            catch (Exception e)
            {
                ShowLog(e.ToString());
            }

            try
            {
                // CheckVersion is only requested here when opening the UI throws. On the normal
                // path this method leaves the first state change to code outside it.
                if (m_aUiAutoUpdate == null)
                {
                    m_aUiAutoUpdate = new UiAutoUpdateLogic(this, CGameMaster.Instance);
                }

                m_aUiAutoUpdate.Open();
            }
            catch (Exception e)
            {
                ShowLog("打开更新界面时发生异常:" + e.ToString());
                ChangeUpdateState(E_UpdateState.E_UpdateState_CheckVersion);
            }
        }

        // 改变状态机状态
        public void ChangeUpdateState(E_UpdateState eState)
        {
            if (E_UpdateState.E_UpdateState_CheckFileError == eState)
            {
                ShowLog("AUTOUPDATE_切换状态,From=" + m_eUpdateState.ToString() + " To=" + eState.ToString());
            }

            ShowLog("AUTOUPDATE_切换状态,From=" + m_eUpdateState.ToString() + " To=" + eState.ToString());
            // Keeps the old requested state in the current slot so that Update sees a difference
            // and dispatches next frame. Two calls before one Update dispatch only the last state,
            // but CheckState(eState) still matches the previous one.
            m_eCurUpdateState = m_eUpdateState;

            m_eUpdateState = eState;

            // Analytics events are sent only for StartDownload, UnZipRes and Finish, and never in
            // the editor. UnZipRes is requested once per patch, so its two events repeat for every
            // patch unzipped.
            CSDKAppsFlyerInfo info = new CSDKAppsFlyerInfo();

            switch (eState)
            {
                case E_UpdateState.E_UpdateState_None:
                    break;
                case E_UpdateState.E_UpdateState_CheckVersion:
                    break;
                case E_UpdateState.E_UpdateState_ConfirmingUpgrade:
                    break;
                case E_UpdateState.E_UpdateState_StartDownload:

                    info.strEventName = "custom_loss";
                    info.strEventValuesKey = "resource_download_begin";

                    if (!Application.isEditor)
                        AndroidFunctionLinker.Instance.AppsFlyerEvent(info);


                    break;
                case E_UpdateState.E_UpdateState_CheckDownloadRes:
                    break;
                case E_UpdateState.E_UpdateState_DownloadingRes:
                    break;
                case E_UpdateState.E_UpdateState_UnZipRes:

                    info.strEventName = "custom_loss";
                    info.strEventValuesKey = "resource_download_end";

                    if (!Application.isEditor)
                        AndroidFunctionLinker.Instance.AppsFlyerEvent(info);


                    info.strEventName = "custom_loss";
                    info.strEventValuesKey = "resource_update_begin";

                    if (!Application.isEditor)
                        AndroidFunctionLinker.Instance.AppsFlyerEvent(info);


                    break;

                case E_UpdateState.E_UpdateState_DownloadingRepairZipRes:
                    break;
                case E_UpdateState.E_UpdateState_UnZipRepairRes:
                    break;
                case E_UpdateState.E_UpdateState_CheckUnZipRes:
                    break;
                case E_UpdateState.E_UpdateState_CheckUnZipRepairRes:
                    break;
                case E_UpdateState.E_UpdateState_CheckDownloadRepairZipRes:
                    break;

                case E_UpdateState.E_UpdateState_Finish:

                    info.strEventName = "custom_loss";
                    info.strEventValuesKey = "resource_update_end";

                    if (!Application.isEditor)
                        AndroidFunctionLinker.Instance.AppsFlyerEvent(info);


                    info.strEventName = "custom_loss";
                    info.strEventValuesKey = "resource_install_end";

                    if (!Application.isEditor)
                        AndroidFunctionLinker.Instance.AppsFlyerEvent(info);

                    break;

                case E_UpdateState.E_UpdateState_Restart:
                    break;
                case E_UpdateState.E_UpdateState_QueryHttpError:
                    break;
                case E_UpdateState.E_UpdateState_CheckFileError:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Has to be called every frame. It dispatches a pending state, and while an unzip state is
        /// active it polls the zip helper's progress for the UI.
        /// </summary>
        public void Update(float fDeltaTime)
        {
            if (m_eCurUpdateState != m_eUpdateState)
            {
                CheckState();
            }

            if (m_eCurUpdateState == E_UpdateState.E_UpdateState_UnZipRes ||
                m_eCurUpdateState == E_UpdateState.E_UpdateState_UnZipRepairRes)
            {
                RefreshUnZipProcess();
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="bCloseLogic"></param>
        public void Release(bool bCloseLogic)
        {
            // Returns every run field to its start value so that a following CheckVersion starts
            // from scratch. Event subscribers, m_nMinDllVersion, the analytics flags and
            // m_dCurrProcess are kept, and the UI is kept unless bCloseLogic is set.
            m_nRepairUnzipCount = 0;
            m_eRetryHttpState = E_UpdateState.E_UpdateState_None;

            m_arrNewVersionInfo = null;
            m_CurrTempVersionInfo = null;
            m_strServerVersion = "";

            m_strDllNameArr = null;

            m_bNeedRestart = false;

            m_nNetworkSpeedTick = 0;
            m_nNetworkSpeedFlow = 0;
            m_nNetworkSpeed = 0;

            m_ltRepairVersionInfo = null;
            m_RepairDllVersionInfo = null;
            m_ltErrorFileData.Clear();
            m_ltErrorVersionDownloadList.Clear();
            m_ltErrorVersionUnzipList.Clear();

            m_eUpdateState = E_UpdateState.E_UpdateState_None;
            m_eCurUpdateState = E_UpdateState.E_UpdateState_None;

            // 需要下载的所有补丁包总大小
            m_fNeedDownloadTotalSize = 0;

            // 已下载的所有补丁包总大小
            m_fLoadedTotalSize = 0;

            m_bRepairCount = 0;

            m_strAppStoreUrl = "";

            if (bCloseLogic)
            {
                if (m_aUiAutoUpdate != null)
                {
                    m_aUiAutoUpdate.Close();
                }

                m_aUiAutoUpdate = null;
            }
        }

        private void NetworkSpeed(int nTickCount, long nCurrDownloadTotalSize)
        {
            // 计算网速
            if (0 == nTickCount)
            {
                // A zero tick resets the baseline; callers otherwise pass CTools.TickCount().
                m_nNetworkSpeedTick = 0;
                m_nNetworkSpeedFlow = 0;
            }
            else
            {
                // Takes at most one sample per 1000 ms. The first sample after a reset only stores
                // the baseline. After that, speed = byte delta / ms delta, then ×1000: 600000
                // bytes over 1200 ms gives 600000/1200 = 500, ×1000 = 500000 bytes/s.
                if (nTickCount - m_nNetworkSpeedTick > 1000)
                {
                    if (m_nNetworkSpeedTick != 0)
                    {
                        m_nNetworkSpeed = (int) ((nCurrDownloadTotalSize - m_nNetworkSpeedFlow) /
                                                 (nTickCount - m_nNetworkSpeedTick))*1000;
                    }

                    m_nNetworkSpeedTick = nTickCount;
                    m_nNetworkSpeedFlow = nCurrDownloadTotalSize;

                    // A negative speed, which occurs when the byte count falls because the repair
                    // pass restarted its totals, is shown as 0.
                    if (m_nNetworkSpeed < 0)
                    {
                        m_nNetworkSpeed = 0;
                    }
                }
            }
        }

        private void Restart(System.Object iTarget)
        {
            // Signature matches the timer callback used in UpgradeFinish; the argument is ignored.
            AndroidFunctionLinker.Instance.Restart();
        }

        // 升级完成
        private void UpgradeFinish()
        {
            // Last step of every successful run. Dlls older than the server minimum force an app
            // restart through a timer. Otherwise static data is unloaded and EventUpgradeFinish is
            // raised.
            ShowLog("当前版本=" + RENLABEXGameVersion.BundleVersion);
            ShowLog("StartDllVersion=" + RENLABEXGameVersion.StartDllVersion + ",m_nMinDllVersion=" + m_nMinDllVersion);
            // 这里判断是否要退出现在的游戏循环，并重启
            if (RENLABEXGameVersion.StartDllVersion < m_nMinDllVersion)
            {
                // 重启app
                ShowLog("3000毫秒后重启app");
                // The timer is set up as one-shot with 3 as its argument, and Restart runs when it
                // fires.
                TimeCallBack.BeginForNormalCallBack(this, 3, Restart, TimeCallBack.E_Style.E_Style_Once);
            }
            else
            {
                ShowLog("不需要重启app");

                // A failure to unload is only logged, so EventUpgradeFinish is still raised.
                try
                {
                    ADataStatic.UnLoad();
                }
                catch (Exception e)
                {
                    BLog.E(this, "2222_" + e.ToString());
                }

                if (EventUpgradeFinish != null)
                {
                    EventUpgradeFinish();
                }
            }
        }

        // 状态改变回调
        private void CheckState()
        {
            // Syncs the current state first, so any ChangeUpdateState made inside a handler below
            // creates a new mismatch and is dispatched on the next Update rather than recursively.
            m_eCurUpdateState = m_eUpdateState;

            if (EventUpdateStateChange != null)
            {
                EventUpdateStateChange(m_eCurUpdateState);
            }


            // States that wait on a callback (ConfirmingUpgrade, DownloadingRes, UnZipRes, the
            // repair download/unzip states, QueryHttpError) do nothing here. Their progress comes
            // from download, thread or coroutine callbacks.
            switch (m_eUpdateState)
            {
                case E_UpdateState.E_UpdateState_None:
                    break;

                case E_UpdateState.E_UpdateState_CheckVersion:
                    CheckVersion();
                    break;

                case E_UpdateState.E_UpdateState_ConfirmingUpgrade:
                    break;

                case E_UpdateState.E_UpdateState_StartDownload:

                    // Continues only if WillStartDownload already chose a cursor, e.g. after the
                    // no-Wi-Fi warning was shown.
                    if (m_CurrTempVersionInfo != null)
                    {
                        ChangeUpdateState(E_UpdateState.E_UpdateState_CheckDownloadRes);
                    }
                    else
                    {
                        ShowLog("E_UpdateState_StartDownload 没有更新内容");
                    }

                    break;

                case E_UpdateState.E_UpdateState_CheckUnZipRes:
                    CheckUnZipRes();
                    break;

                case E_UpdateState.E_UpdateState_CheckUnZipRepairRes:
                    CheckUnZipRepairRes();
                    break;

                case E_UpdateState.E_UpdateState_CheckDownloadRes:
                    CheckDownloadRes();
                    break;

                case E_UpdateState.E_UpdateState_CheckFileError:
                    CheckFileError();
                    break;

                case E_UpdateState.E_UpdateState_CheckDownloadRepairZipRes:
                    CheckDownloadRepairZip();
                    break;

                case E_UpdateState.E_UpdateState_Finish:
                    UpgradeFinish();
                    break;

                case E_UpdateState.E_UpdataState_QueryRepairList:
                    CheckRepairList();
                    break;

                case E_UpdateState.E_UpdateState_QueryRepairVersion:
                    CheckRepairDllVersion();
                    break;

                case E_UpdateState.E_UpdateState_RequeryHttp:
                    // Re-enters the query that last failed, once. The field is cleared first so
                    // that a repeat failure has to record itself again.
                    E_UpdateState eReRequest = m_eRetryHttpState;
                    m_eRetryHttpState = E_UpdateState.E_UpdateState_None;
                    if (eReRequest != E_UpdateState.E_UpdateState_None)
                    {
                        ChangeUpdateState(eReRequest);
                    }

                    break;

                case E_UpdateState.E_UpdateState_Restart:
                    AndroidFunctionLinker.Instance.Restart();
                    break;
                case E_UpdateState.E_UpdateState_DownloadingRes:
                    break;
                case E_UpdateState.E_UpdateState_UnZipRes:
                    break;
                case E_UpdateState.E_UpdateState_DownloadingRepairZipRes:
                    break;
                case E_UpdateState.E_UpdateState_UnZipRepairRes:
                    break;
                case E_UpdateState.E_UpdateState_QueryHttpError:
                    break;
                default:
                    break;
            }
        }

        // 第一步 读取注册表中的版本，初始化版本
        private void LoadLocalVersion()
        {
            // Only logs the current BundleVersion; nothing is loaded here.
            ShowLog("AUTOUPDATE_读取注册表中的版本:" + RENLABEXGameVersion.BundleVersion);
        }

        // 第一步 检测版本
        private void CheckVersion()
        {
            // Runs the query coroutine and then calls QueryVersionFinish, which checks for a
            // failed request before reading m_arrNewVersionInfo.
            CoroutineManager.Instance.StartCoroutineSingle(QueryVersionInfo(), QueryVersionFinish);
        }

        // 第二步 获取修复列表
        private void CheckRepairList()
        {
            CoroutineManager.Instance.StartCoroutineSingle(QueryRepairList(), OnQueryRepairListFinish);
        }

        // 第三步,检查修复DLL列表
        private void CheckRepairDllVersion()
        {
            CoroutineManager.Instance.StartCoroutineSingle(QueryRepairDllVersion(), OnQueryRepairDllVersionFinish);
        }

        private void OnQueryRepairDllVersionFinish()
        {
            // The coroutine requested QueryHttpError and raised the error window, so this callback
            // stops.
            if (CheckState(E_UpdateState.E_UpdateState_QueryHttpError))
            {
                ShowLog("请求http失败");
                return;
            }

            if (m_RepairDllVersionInfo != null)
            {
                ShowLog("修复=" + m_RepairDllVersionInfo.clientversion);
                // Queues the dll repair version next to the missing-file versions so that one
                // repair list request covers both. The Contains check avoids a duplicate when
                // resinfo already flagged that version.
                if (!m_ltErrorVersionDownloadList.Contains(m_RepairDllVersionInfo.clientversion))
                {
                    m_ltErrorVersionDownloadList.Add(m_RepairDllVersionInfo.clientversion);
                }

                Repair();
            }
            else
            {
                ShowLog("无可修复信息!!!");
            }
        }

        private void OnQueryRepairListFinish()
        {
            if (CheckState(E_UpdateState.E_UpdateState_QueryHttpError))
            {
                ShowLog("请求http失败");
                return;
            }

            // A null list stalls the machine with only a log line; no error window is raised here.
            if (m_ltRepairVersionInfo != null)
            {
                ChangeUpdateState(E_UpdateState.E_UpdateState_CheckDownloadRepairZipRes);
            }
            else
            {
                ShowLog("请求到的修复列表为空!!!!");
            }
        }

        private bool CHeckCurrentNetWorkIsWIFI()
        {
            // Unity reports Wi-Fi or cable as ReachableViaLocalAreaNetwork; mobile data is treated
            // as non-Wi-Fi and triggers the warning.
            return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        // 外部接口,检查是否存在可下载资源
        private void CheckDownloadRes()
        {
            // 分析后续的版本信息，是否还有差分可下载
            if (m_CurrTempVersionInfo != null && (!RENLABEXGameVersion.BundleVersion.Equals(m_CurrTempVersionInfo.clientversion)))
            {
                // Downloads one patch per call: the cursor's. Each finished download advances the
                // cursor and comes back here. A null cursor, or one equal to BundleVersion, ends
                // the download phase and starts unzipping from the first entry.
                ShowLog("准备下载补丁包，Version=" + m_CurrTempVersionInfo.clientversion + "md5=" + m_CurrTempVersionInfo.md5);

                // 拆分出资源的文件名，创建资源下载请求
                int nPathIndex = m_CurrTempVersionInfo.cdnurl.LastIndexOf('/') + 1;
                string strFileName = m_CurrTempVersionInfo.cdnurl.Substring(nPathIndex,
                    m_CurrTempVersionInfo.cdnurl.Length - nPathIndex);
                string strUrl = m_CurrTempVersionInfo.cdnurl;
                ShowLog("开始下载补丁包\nURL=" + strUrl + "\nNAME=" + strFileName + "\nMD5=" + m_CurrTempVersionInfo.md5 +
                        "\nSIZE=" + m_CurrTempVersionInfo.capacity);

                // An empty hash never equals a real MD5, so a missing file always leads to a
                // download.
                string strTargetFileMD5 = "";
                if (File.Exists(APPPATH.AppBasePath + STR_PATCH_TEMPPATH + strFileName))
                {
                    strTargetFileMD5 =
                        WWWDownloader.GetVerifyStringBySingleFile(APPPATH.AppBasePath + STR_PATCH_TEMPPATH +
                                                                  strFileName);
                }

                // A file already in the patch folder with the same MD5 (compared
                // case-insensitively) counts as downloaded. Its size goes into the progress total
                // and the method recurses on the next patch without changing state.
                if (strTargetFileMD5.ToLower().Equals(m_CurrTempVersionInfo.md5.ToLower()))
                {
                    m_fLoadedTotalSize += long.Parse(m_CurrTempVersionInfo.capacity);

                    ShowLog("本地有完整下载好的补丁文件，直接跳过");
                    int nErrorCode = 0;
                    m_CurrTempVersionInfo = ExtractVersionInfo(m_arrNewVersionInfo, m_CurrTempVersionInfo, out nErrorCode);
                    if (nErrorCode != 0)
                    {
                        ShowLog("异常！nErrorCode=" + nErrorCode);
                        return;
                    }
                    CheckDownloadRes();
                }
                else
                {
                    // Resets the speed baseline byte count to 0 before the new file starts
                    // reporting progress.
                    NetworkSpeed(CTools.TickCount(), 0);

                    // A false return means no downloader was free. The state stays
                    // CheckDownloadRes and is not dispatched again, so nothing continues from
                    // here.
                    if (!DownloadManager.GetInstance().DownloadwithContinue(strUrl, strFileName,
                        m_CurrTempVersionInfo.md5,
                        long.Parse(m_CurrTempVersionInfo.capacity),
                        OnDownloadResFinish, OnDownloadProcess))
                    {
                        // 没有找到空闲下载器
                        ShowLog("ERROR 获取空闲下载器失败，请检查下载最大数量设置?");
                        return;
                    }

                    // Waits here until OnDownloadResFinish reports the result.
                    ChangeUpdateState(E_UpdateState.E_UpdateState_DownloadingRes);
                }
            }
            else
            {
                ShowLog("无需下载，检测是否需要解压");

                // 开始校验本地文件
                int nErrorCode = 0;
                // The unzip pass walks the array again from its first entry, so the cursor is
                // cleared before asking for the next one.
                m_CurrTempVersionInfo = null;
                m_CurrTempVersionInfo = ExtractVersionInfo(m_arrNewVersionInfo, m_CurrTempVersionInfo, out nErrorCode);
                if (nErrorCode != 0)
                {
                    ShowLog("异常！！！！！！！！！！！");
                    return;
                }

                // With at least one patch the unzip pass starts; with none it goes straight to the
                // file check.
                if (m_CurrTempVersionInfo != null)
                {
                    ChangeUpdateState(E_UpdateState.E_UpdateState_CheckUnZipRes);
                    return;
                }

                ChangeUpdateState(E_UpdateState.E_UpdateState_CheckFileError);
            }
        }

        // 外部接口,检查是否存在要解压的资源
        private void CheckUnZipRes()
        {
            // UnZipRes is requested before the worker starts, so Update polls unzip progress while
            // AsyncUnZip runs. AsyncUnZipCallback receives its return value in _Objs[1].
            ChangeUpdateState(E_UpdateState.E_UpdateState_UnZipRes);

            MELRATRAThreadManager.Instance.AsyncCallBack(AsyncUnZip, AsyncUnZipCallback);
        }

        private void CheckFileError()
        {
            // 检测版本号是否一致
            // 检测列表中的文件是否完整
            if (m_bRepairCount > 1)
            {
                // Stops with REPAIR_FAILED once the repair counter exceeds 1, so the check cannot
                // keep retrying repairs.
                if (EvtShowErrorWindiow != null)
                {
                    EvtShowErrorWindiow(AUTO_UPDATE_ERROR_TYPE.REPAIR_FAILED);
                }

                return;
            }

            string strResinfoPath = APPPATH.AppBasePath + STR_RESINFO_FILENAME;
            // 检测文件存在性
            if (File.Exists(strResinfoPath))
            {
                ShowLog("resinfo存在");
                StreamReader file = new StreamReader(strResinfoPath);
                string fileLine = "";
                while ((fileLine = file.ReadLine()) != null)
                {
                    string[] strVersionInfo = fileLine.Split(new string[] {"|"}, System.StringSplitOptions.None);
                    if (strVersionInfo != null && strVersionInfo.Length >= 2)
                    {
                        if (int.Parse(strVersionInfo[1].Split(new char[] {'.'})[3]) >
                            int.Parse(RENLABEXGameVersion.APPResVersion))
                        {
                            CErrorFileData errorData = new CErrorFileData();
                            errorData.strFileName = strVersionInfo[0];
                            errorData.strVersion = strVersionInfo[1];

                            // A missing file is queued together with its version, and each version
                            // is listed once for the repair download.
                            if (!File.Exists(APPPATH.AppBasePath + errorData.strFileName))
                            {
                                m_ltErrorFileData.Add(errorData);
                                if (!m_ltErrorVersionDownloadList.Contains(errorData.strVersion))
                                {
                                    m_ltErrorVersionDownloadList.Add(errorData.strVersion);
                                }

                                ShowLog("检测到文件不存在" + APPPATH.AppBasePath + errorData.strFileName);
                            }
                        }
                    }
                }


                file.Close();

                // Verifies each dll named under the image-list key against its stored MD5. A
                // missing file or a different MD5 sets bRepairDll and stops the scan. The first
                // name without a stored MD5 also stops the scan, with no dll repair.
                bool bRepairDll = false;
                string strImageList = LocalSettingHelper.GetString(STR_DLL_IMAGELIST, "");
                if (string.IsNullOrEmpty(strImageList))
                {
                    ShowLog("未更新过的客户端没有注册表重的dll名字是正常的，如果更新过，还没有，那就是BUG");
                }
                else
                {
                    // The stored list ends with '|', so the last split entry is empty and is
                    // skipped.
                    string[] strImageNameArr = strImageList.Split(new char[] {'|'});
                    for (int i = 0; i < strImageNameArr.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(strImageNameArr[i]))
                        {
                            string strDllNameMD5 = LocalSettingHelper.GetString(STR_DLL_NAME + strImageNameArr[i], "");
                            if (string.IsNullOrEmpty(strDllNameMD5))
                            {
                                ShowLog("没有MD5,标识不用修复!!文件名=" + STR_DLL_NAME + strImageNameArr[i]);
                                bRepairDll = false;
                                break;
                            }
                            else
                            {
                                string strFileName = APPPATH.AppInternalPath + Path.DirectorySeparatorChar +
                                                     strImageNameArr[i];
                                if (!File.Exists(strFileName))
                                {
                                    ShowLog("修复包!没有找到这个文件" + strFileName);
                                    bRepairDll = true;
                                    break;
                                }
                                else
                                {
                                    // 文件存在，检查md5值
                                    if (WWWDownloader.GetVerifyStringBySingleFile(strFileName).ToLower()
                                        .Equals(strDllNameMD5.ToLower()))
                                    {
                                        ShowLog("没有问题，下一个" + strFileName);
                                    }
                                    else
                                    {
                                        ShowLog("文件MD5不同，修复吧" + strFileName);
                                        bRepairDll = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                ShowLog("bRepairDll=" + bRepairDll);
                // A dll problem first asks the server for the dll repair version. Its callback
                // adds that version to the download list and then calls Repair.
                if (bRepairDll)
                {
                    ChangeUpdateState(E_UpdateState.E_UpdateState_QueryRepairVersion);
                    return;
                }

                // Only missing resource files, if any, decide whether a repair runs.
                Repair();
            }
            else
            {
                ShowLog("resinfo不存在");

                // Without resinfo there is nothing to verify. If the stored FullVersion differs
                // from the app's, it is overwritten, the run state is reset and the version check
                // runs again. Otherwise the run finishes.
                if (RENLABEXGameVersion.FullVersion != RENLABEXGameVersion.APPFullVersion)
                {
                    RENLABEXGameVersion.FullVersion = RENLABEXGameVersion.APPFullVersion;
                    Release(false);
                    ChangeUpdateState(E_UpdateState.E_UpdateState_CheckVersion);
                }
                else
                {
                    // 没有问题，完成所有业务
                    ChangeUpdateState(E_UpdateState.E_UpdateState_Finish);
                }
            }
        }

        private void Repair()
        {
            // A pending repair version leads to the repair list query; otherwise the run is
            // complete.
            if (m_ltErrorVersionDownloadList.Count > 0)
            {
                ChangeUpdateState(E_UpdateState.E_UpdataState_QueryRepairList);
            }
            else
            {
                // 没有问题，完成所有业务
                ChangeUpdateState(E_UpdateState.E_UpdateState_Finish);
            }
        }

        // 下载修复zip包
        private void CheckDownloadRepairZip()
        {
            // Handles index 0 of the download list on each pass. A successful download moves that
            // version to the unzip list and re-enters this state, so the loop runs until the list
            // is empty and then switches to unzipping.
            if (m_ltRepairVersionInfo == null)
            {
                ShowLog("开始下载修复补丁,m_ltRepairVersionInfo为空");
                return;
            }

            if (m_ltErrorVersionDownloadList.Count > 0)
            {
                ShowLog("有需要修复的内容");
                m_CurrTempVersionInfo = null;
                for (int i = 0; i < m_ltRepairVersionInfo.Count; i++)
                {
                    // Matches on clientversion text. A version the repair list lacks ends the
                    // repair with REPAIR_FAILED.
                    if (m_ltRepairVersionInfo[i].clientversion.Equals(m_ltErrorVersionDownloadList[0]))
                    {
                        m_CurrTempVersionInfo = m_ltRepairVersionInfo[i];
                        break;
                    }
                }

                if (m_CurrTempVersionInfo == null)
                {
                    ShowLog("修复列表中没有找到版本=" + m_ltErrorVersionDownloadList[0]);
                    if (EvtShowErrorWindiow != null)
                    {
                        EvtShowErrorWindiow(AUTO_UPDATE_ERROR_TYPE.REPAIR_FAILED);
                    }

                    return;
                }

                // 拆分出资源的文件名，创建资源下载请求
                int nPathIndex = m_CurrTempVersionInfo.cdnurl.LastIndexOf('/') + 1;
                string strFileName = m_CurrTempVersionInfo.cdnurl.Substring(nPathIndex,
                    m_CurrTempVersionInfo.cdnurl.Length - nPathIndex);
                string strUrl = m_CurrTempVersionInfo.cdnurl;
                ShowLog("开始下载补丁包\nURL=" + strUrl + "\nNAME=" + strFileName + "\nMD5=" + m_CurrTempVersionInfo.md5 +
                        "\nSIZE=" + m_CurrTempVersionInfo.capacity);

                NetworkSpeed(CTools.TickCount(), 0);

                // A false return means no downloader was free; the state is left unchanged and
                // only a log line is written.
                if (DownloadManager.GetInstance().DownloadwithContinue(strUrl, strFileName,
                    m_CurrTempVersionInfo.md5,
                    long.Parse(m_CurrTempVersionInfo.capacity),
                    OnDownloadRepairZipFinish, OnDownloadRepairProcess))
                {
                    ChangeUpdateState(E_UpdateState.E_UpdateState_DownloadingRepairZipRes);
                }
                else
                {
                    ShowLog("空闲下载器不足，导致不能下载补丁!!!");
                }
            }
            else
            {
                ChangeUpdateState(E_UpdateState.E_UpdateState_CheckUnZipRepairRes);
            }
        }

        // 解压修复资源包
        private void CheckUnZipRepairRes()
        {
            // 分析后续的版本信息，是否还有差分可下载

            if (m_ltErrorVersionUnzipList.Count > 0)
            {
                // Selects the repair package for the first version waiting to unzip and reports it
                // to the UI as the current version.
                for (int i = 0; i < m_ltRepairVersionInfo.Count; i++)
                {
                    if (m_ltRepairVersionInfo[i].clientversion.Equals(m_ltErrorVersionUnzipList[0]))
                    {
                        m_CurrTempVersionInfo = m_ltRepairVersionInfo[i];
                        break;
                    }
                }


                if (EventVersionInfo != null)
                {
                    EventVersionInfo(m_CurrTempVersionInfo.clientversion, m_strServerVersion);
                }

                // As with normal patches, the unzip state is requested before the worker starts so
                // that Update reports progress.
                ChangeUpdateState(E_UpdateState.E_UpdateState_UnZipRepairRes);

                MELRATRAThreadManager.Instance.AsyncCallBack(AsyncUnZipRepair, AsyncUnZipRepairCallback);
            }
            else
            {
                ChangeUpdateState(E_UpdateState.E_UpdateState_Finish);
            }
        }

        // 查找与当前version相邻的，未来version
        private NewVersionInfo ExtractVersionInfo(NewVersionInfo[] arrNewVersionInfo, NewVersionInfo currNewVersionInfo,
            out int nErrorCode)
        {
            // Returns the entry after currNewVersionInfo in m_arrNewVersionInfo, matched by
            // reference. A null current gives the first entry, and the last entry gives null with
            // error 0. An entry not found gives null with -1, and a missing or empty array gives
            // -2. With [A,B,C]: B gives C, and C gives null.
            NewVersionInfo nextNewVersionInfo = null;

            nErrorCode = 0;

            // 如果不存在当前使用version,直接返回差分数组中最小的version
            if (currNewVersionInfo == null)
            {
                if (m_arrNewVersionInfo != null && m_arrNewVersionInfo.Length > 0)
                {
                    if (m_arrNewVersionInfo.Length > 1)
                    {
                        nextNewVersionInfo = m_arrNewVersionInfo[0];
                    }
                    else
                    {
                        nextNewVersionInfo = m_arrNewVersionInfo[0];
                    }
                }
                else
                {
                    nextNewVersionInfo = null;
                }
            }
            else
            {
                // 查找当前在使用的version是否在差分数组中，如果存在，返回它的下一个version,否则返回异常

                if (m_arrNewVersionInfo != null && m_arrNewVersionInfo.Length > 0)
                {
                    bool bHasCurrent = false;

                    for (int i = 0; i < m_arrNewVersionInfo.Length; i++)
                    {
                        if (m_arrNewVersionInfo[i] == currNewVersionInfo)
                        {
                            bHasCurrent = true;

                            // 判断当前using了最新版本号，没必要继续向下走了

                            if (i + 1 < m_arrNewVersionInfo.Length)
                            {
                                nextNewVersionInfo = m_arrNewVersionInfo[i + 1];
                            }
                            else
                            {
                                nextNewVersionInfo = null;
                            }

                            break;
                        }
                    }

                    if (!bHasCurrent)
                    {
                        nextNewVersionInfo = null;
                        nErrorCode = -1;
                    }
                }
                else
                {
                    nextNewVersionInfo = null;
                    nErrorCode = -2;
                }
            }

            return nextNewVersionInfo;
        }

        // 请求版本信息
        private void QueryVersionFinish()
        {
            // The query coroutine already showed the error window, so this callback only logs and
            // stops.
            if (CheckState(E_UpdateState.E_UpdateState_QueryHttpError))
            {
                ShowLog("请求http失败!");
                return;
            }

            // The total is the sum of every patch's capacity, e.g. "1000" and "2500" give 3500.
            // Download progress is measured against this total, and a zero total skips downloading
            // entirely.
            m_fNeedDownloadTotalSize = 0;
            if (m_arrNewVersionInfo != null)
            {
                ShowLog("拿到最新版本号表，长度=" + m_arrNewVersionInfo.Length);

                if (m_arrNewVersionInfo != null && m_arrNewVersionInfo.Length > 0)
                {
                    for (int i = 0; i < m_arrNewVersionInfo.Length; i++)
                    {
                        m_fNeedDownloadTotalSize += long.Parse(m_arrNewVersionInfo[i].capacity);
                    }
                }

                ShowLog("获取更新补丁总大小=" + m_fNeedDownloadTotalSize);

                if (EventVersionInfo != null)
                {
                    if (m_arrNewVersionInfo != null && m_arrNewVersionInfo.Length > 0)
                    {
                        // The server version shown to the user is the last, and so newest, entry
                        // in the list.
                        m_strServerVersion = m_arrNewVersionInfo[m_arrNewVersionInfo.Length - 1].clientversion;
                    }

                    EventVersionInfo(RENLABEXGameVersion.BundleVersion, m_strServerVersion);
                }

                if (m_fNeedDownloadTotalSize > 0)
                {
                    WillStartDownload();
                }
                else
                {
                    ShowLog("开始检查资源文件丢失问题");
                    ChangeUpdateState(E_UpdateState.E_UpdateState_CheckFileError);
                }
            }
            else
            {
                // A null array, from state 2, stalls here with a log line only.
                ShowLog("拿到最新版本号表,m_arrNewVersionInfo为空");
            }
        }

        private void WillStartDownload()
        {
            int nErrorCode = 0;
            // Called with the cursor still null, so it picks the first patch to download.
            m_CurrTempVersionInfo = ExtractVersionInfo(m_arrNewVersionInfo, m_CurrTempVersionInfo, out nErrorCode);
            if (m_CurrTempVersionInfo != null)
            {
                ShowLog("准备更新，目标版本信息Size=" + m_CurrTempVersionInfo.capacity + ",Version=" +
                        m_CurrTempVersionInfo.clientversion + ",Url=" + m_CurrTempVersionInfo.cdnurl + ",MD5=" +
                        m_CurrTempVersionInfo.md5);
            }
            else
            {
                ShowLog("没有获取到所需更新版本信息!!");
            }

            if (nErrorCode != 0)
            {
                ShowLog("异常！！异常！！异常！！异常！！异常！！异常！！异常！！ERRORCODE=" + nErrorCode);
                return;
            }

            if (m_CurrTempVersionInfo != null)
            {
                // On Wi-Fi the download starts at once. Otherwise EventNoWifiWarn is raised with
                // the total size and the state is not changed.
                if (CHeckCurrentNetWorkIsWIFI())
                {
                    ShowLog("WIFI环境");
                    ChangeUpdateState(E_UpdateState.E_UpdateState_CheckDownloadRes);
                }
                else
                {
                    ShowLog("非WIFI环境，弹出提示信息，确认是否继续更新");
                    if (EventNoWifiWarn != null)
                    {
                        EventNoWifiWarn(m_fNeedDownloadTotalSize);
                    }
                }
            }
            else
            {
                // Only reached when the array is empty while the total size is positive, which
                // cannot happen through QueryVersionFinish. The run finishes without the file
                // check.
                ChangeUpdateState(E_UpdateState.E_UpdateState_Finish);
            }
        }

        // 一个资源下载完成
        private void OnDownloadRepairZipFinish(DownloadInfo _Info)
        {
            ShowLog("OnDownloadRepairZipFinish");
            // A message that contains the Error_Write name is reported as a full disk; any other
            // error is reported as a download error. The state stays DownloadingRepairZipRes
            // either way.
            if (!string.IsNullOrEmpty(_Info.m_Error))
            {
                if (_Info.m_Error.Contains(E_UpdateError.Error_Write.ToString()))
                {
                    if (EvtShowErrorWindiow != null)
                    {
                        EvtShowErrorWindiow(AUTO_UPDATE_ERROR_TYPE.DISK_FULL_ERROR);
                    }
                }
                else
                {
                    ShowLog("下载补丁包异常ERROR=" + _Info.m_Error);
                    if (EvtShowErrorWindiow != null)
                    {
                        EvtShowErrorWindiow(AUTO_UPDATE_ERROR_TYPE.DOWNLOAD_ERROR);
                    }
                }

                ShowLog(_Info.m_Error);
            }
            else
            {
                // The version is put into a file path below, so anything that is not a single
                // plain file name stops the repair with a download error.
                if (!IsPlainFileName(m_CurrTempVersionInfo.clientversion))
                {
                    ShowLog("补丁版本号不能作为文件名=" + m_CurrTempVersionInfo.clientversion);
                    if (EvtShowErrorWindiow != null)
                    {
                        EvtShowErrorWindiow(AUTO_UPDATE_ERROR_TYPE.DOWNLOAD_ERROR);
                    }

                    return;
                }

                m_fLoadedTotalSize += long.Parse(m_CurrTempVersionInfo.capacity);

                // The path matches the one AsyncUnZipRepair opens and the one QueryUpgrade cleans
                // up on the next run.
                string strFilePath = APPPATH.AppBasePath + STR_REPAIR_ZIP_TEMPNAME + m_CurrTempVersionInfo.clientversion +
                                     ".zip";
                ShowLog("写本地修复补丁=" + strFilePath);

                if (File.Exists(strFilePath))
                {
                    File.Delete(strFilePath);
                }

                File.Move(_Info.m_Path, strFilePath);

                // Removes the downloader's ".version" sidecar left next to the downloaded file.
                if (File.Exists(_Info.m_Path + ".version"))
                {
                    File.Delete(_Info.m_Path + ".version");
                }

                m_nRepairUnzipCount++;

                // Insert at 0 means repair zips unzip in reverse download order. For example,
                // downloading v1 then v2 leaves the unzip list as [v2, v1].
                m_ltErrorVersionUnzipList.Insert(0, m_ltErrorVersionDownloadList[0]);

                m_ltErrorVersionDownloadList.RemoveAt(0);

                ChangeUpdateState(E_UpdateState.E_UpdateState_CheckDownloadRepairZipRes);
            }
        }

        // download进度刷新
        private void OnDownloadProcess(float _Process)
        {
            if (EventDownloadTotalProcessUpdate != null)
            {
                // Bytes done = bytes of completed files + current file capacity × its fraction.
                // With 3000 done, a 2000-byte file at 0.5 and a total of 8000, this gives 4000
                // bytes and 0.5 overall.
                float _NeedSize = m_fLoadedTotalSize + long.Parse(m_CurrTempVersionInfo.capacity)*_Process;
                NetworkSpeed(CTools.TickCount(), (int) _NeedSize);

                EventDownloadTotalProcessUpdate(_NeedSize/m_fNeedDownloadTotalSize, _NeedSize, m_fNeedDownloadTotalSize,
                    m_nNetworkSpeed);


                // Analytics only run when a progress listener is attached, and they receive the
                // per-file fraction, not the overall one.
                AppsFlyerDownload(_Process);
            }
        }

        private void AppsFlyerDownload(float _process)
        {
            bool _isSend = false;

            CSDKAppsFlyerInfo info = new CSDKAppsFlyerInfo();

            info.strEventName = "custom_loss";

            // The else-if sends at most one event per call, so a jump straight past 0.6 sends the
            // 30% event now and the 60% event on the next call above 0.6.
            if (_process > 0.3f && !_is30)
            {
                _is30 = true;

                info.strEventValuesKey = "resource_download_30per";

                _isSend = true;
            }
            else if (_process > 0.6f && !_is60)
            {
                _is60 = true;

                info.strEventValuesKey = "resource_download_60per";

                _isSend = true;
            }

            if (_isSend && !Application.isEditor)
                AndroidFunctionLinker.Instance.AppsFlyerEvent(info);
        }

        // 修复download进度刷新
        private void OnDownloadRepairProcess(float _Process)
        {
            if (EventDownloadRepairProcessUpdate != null)
            {
                // Same formula as the main download, but the two size totals are the repair totals
                // set by QueryRepairList.
                float _NeedSize = m_fLoadedTotalSize + long.Parse(m_CurrTempVersionInfo.capacity)*_Process;
                NetworkSpeed(CTools.TickCount(), (int) _NeedSize);
                EventDownloadRepairProcessUpdate(_NeedSize/m_fNeedDownloadTotalSize, _NeedSize, m_fNeedDownloadTotalSize,
                    m_nNetworkSpeed);
            }
        }

        private void OnUnZipProcess(float fProcess)
        {
            if (EventUnZipProcess != null)
            {
                // The count shown is the cursor's one-based position in the patch array, e.g. the
                // third of 5 patches gives "3/5". With no patch array, or an empty one, the total
                // is the repair download count and the current count stays 1.
                int nCurrUnZipCount = 1;
                int nToalUnZipCount = 0;

                if (m_arrNewVersionInfo != null)
                {
                    nToalUnZipCount = m_arrNewVersionInfo.Length;
                    for (int i = 0; i < m_arrNewVersionInfo.Length; i++)
                    {
                        if (m_arrNewVersionInfo[i] == m_CurrTempVersionInfo)
                        {
                            nCurrUnZipCount += i;
                            break;
                        }
                    }
                }

                if (nToalUnZipCount == 0)
                {
                    nToalUnZipCount = m_nRepairUnzipCount;
                }

                if (m_CurrTempVersionInfo != null)
                {
                    EventUnZipProcess(fProcess, m_CurrTempVersionInfo.clientversion,
                        nCurrUnZipCount + "/" + nToalUnZipCount);
                }
                else
                {
                    EventUnZipProcess(fProcess, "...", nCurrUnZipCount + "/" + nToalUnZipCount);
                }


                // Analytics receive the count ratio, e.g. 2/5 = 0.4, which sends the 30% event
                // once.
                AppsFlyerUnZip((float) nCurrUnZipCount/nToalUnZipCount);
            }
        }

        private void AppsFlyerUnZip(float _process)
        {
            bool _isSend = false;

            CSDKAppsFlyerInfo info = new CSDKAppsFlyerInfo();

            info.strEventName = "custom_loss";

            if (_process > 0.3f && !_isUnZip30)
            {
                _isUnZip30 = true;

                info.strEventValuesKey = "resource_update_30per";

                _isSend = true;
            }
            else if (_process > 0.6f && !_isUnZip60)
            {
                _isUnZip60 = true;

                info.strEventValuesKey = "resource_update_60per";

                _isSend = true;
            }

            if (_isSend && !Application.isEditor)
                AndroidFunctionLinker.Instance.AppsFlyerEvent(info);
        }

        private void RefreshUnZipProcess()
        {
            // The zip helper's progress is a static value written by the worker thread. Reporting
            // happens only when it changes, and the -1 start value makes the first read always
            // report.
            if (MELRATRAToolZipHelper.progress != m_dCurrProcess)
            {
                m_dCurrProcess = MELRATRAToolZipHelper.progress;
                OnUnZipProcess((float) m_dCurrProcess);
            }
        }


        private double m_dCurrProcess = -1;


        // 线程中的解压
        private object AsyncUnZip(params object[] _Objs)
        {
            // Runs on the worker thread. The dlls folder is deleted first so that after extraction
            // it holds only dlls from this patch, which the callback then installs.
            if (Directory.Exists(APPPATH.AppBasePath + STR_PATCH_DLLS))
            {
                Directory.Delete(APPPATH.AppBasePath + STR_PATCH_DLLS, true);
            }

            if (!IsPlainFileName(m_CurrTempVersionInfo.clientversion))
            {
                return false;
            }

            // The same name OnDownloadResFinish moved the download to. The zip is deleted only
            // after a successful unzip, so a failed one can still be found on disk.
            string strFilePath = APPPATH.AppBasePath + STR_PATCH_TEMPPATH + m_CurrTempVersionInfo.clientversion + ".zip";

            if (!MELRATRAToolZipHelper.UnZip(strFilePath, APPPATH.AppBasePath, "", true, true))
            {
                return false;
            }

            if (File.Exists(strFilePath))
            {
                File.Delete(strFilePath);
            }

            return true;
        }

        // 线程中解压回调
        private object AsyncUnZipCallback(params object[] _Objs)
        {
            // _Objs[1] carries AsyncUnZip's return value. On failure the error window is shown and
            // the state stays UnZipRes.
            bool bResult = (bool) _Objs[1];

            if (!bResult)
            {
                if (EvtShowErrorWindiow != null)
                {
                    EvtShowErrorWindiow(AUTO_UPDATE_ERROR_TYPE.UPGRADE_UNZIP_ERROR);
                }

                return false;
            }

            // Current dlls are backed up before the patch's dlls replace them.
            if (Directory.Exists(APPPATH.AppBasePath + STR_PATCH_DLLS))
            {
                BackupDll();
                ReplaceDll(APPPATH.AppBasePath + STR_PATCH_DLLS);
            }

            // BundleVersion is written after every patch, so an interrupted run asks the server
            // for patches after the last one that was applied.
            RENLABEXGameVersion.BundleVersion = m_CurrTempVersionInfo.clientversion;
            ShowLog("写入注册表:" + RENLABEXGameVersion.BundleVersion);
            {
                if (EventVersionInfo != null)
                {
                    EventVersionInfo(RENLABEXGameVersion.BundleVersion, m_strServerVersion);
                }
            }


            // 解压完毕后，自动去查找下一个diff包
            int nErrorCode = 0;
            // Moves to the next patch in the array. Another patch unzips next, and after the last
            // one the file check runs.
            m_CurrTempVersionInfo = ExtractVersionInfo(m_arrNewVersionInfo, m_CurrTempVersionInfo, out nErrorCode);
            if (nErrorCode != 0)
            {
                ShowLog("提取下一个更新版本异常ERROR=" + nErrorCode);
                return false;
            }

            if (m_CurrTempVersionInfo != null)
            {
                ChangeUpdateState(E_UpdateState.E_UpdateState_CheckUnZipRes);
            }
            else
            {
                ChangeUpdateState(E_UpdateState.E_UpdateState_CheckFileError);
            }

            return true;
        }

        // 线程中的解压修复文件包 
        private object AsyncUnZipRepair(params object[] _Objs)
        {
            // Runs on the worker thread and extracts into the repair folder rather than over
            // AppBasePath, so only the files listed as missing are moved out later.
            if (!IsPlainFileName(m_CurrTempVersionInfo.clientversion))
            {
                return false;
            }

            string strFilePath = APPPATH.AppBasePath + STR_REPAIR_ZIP_TEMPNAME + m_CurrTempVersionInfo.clientversion +
                                 ".zip";

            if (!MELRATRAToolZipHelper.UnZip(strFilePath, APPPATH.AppBasePath + STR_PATCH_REPAIR, "", true, true))
            {
                return false;
            }

            if (File.Exists(strFilePath))
            {
                File.Delete(strFilePath);
            }

            return true;
        }

        // 线程中的解压修复文件包回调
        private object AsyncUnZipRepairCallback(params object[] _Objs)
        {
            // _Objs[1] carries AsyncUnZipRepair's return value. On failure the error window is
            // shown and the repair stops.
            bool bResult = (bool) _Objs[1];

            if (!bResult)
            {
                if (EvtShowErrorWindiow != null)
                {
                    EvtShowErrorWindiow(AUTO_UPDATE_ERROR_TYPE.REPAIR_UNZIP_ERROR);
                }

                return false;
            }

            ShowLog("解压成功");

            // Dlls are installed only from the package that the repair=1 query named.
            if (m_RepairDllVersionInfo != null && m_CurrTempVersionInfo.clientversion.Equals(m_RepairDllVersionInfo.clientversion))
            {
                ReplaceDll(APPPATH.AppBasePath + STR_PATCH_REPAIR + STR_PATCH_DLLS);
            }

            // Moves every missing file tagged with this version from the repair folder to
            // AppBasePath, creating folders and replacing any existing target. The index advances
            // only when nothing was removed, so no entry is skipped.
            int i = 0;
            while (i < m_ltErrorFileData.Count)
            {
                if (m_ltErrorFileData[i].strVersion.Equals(m_CurrTempVersionInfo.clientversion))
                {
                    string strSourcePath = APPPATH.AppBasePath + STR_PATCH_REPAIR + m_ltErrorFileData[i].strFileName;
                    string strTargetPath = APPPATH.AppBasePath + Path.DirectorySeparatorChar +
                                           m_ltErrorFileData[i].strFileName;
                    FileInfo fi = new FileInfo(strTargetPath);
                    if (!Directory.Exists(fi.Directory.FullName))
                    {
                        Directory.CreateDirectory(fi.Directory.FullName);
                    }

                    ShowLog("提取修复文件" + strSourcePath + "移动到" + strTargetPath);
                    if (File.Exists(strTargetPath))
                    {
                        File.Delete(strTargetPath);
                    }

                    File.Move(strSourcePath, strTargetPath);

                    m_ltErrorFileData.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }


            // Drops the version just handled and loops through CheckUnZipRepairRes until the unzip
            // list is empty, which ends in Finish.
            m_ltErrorVersionUnzipList.RemoveAt(0);

            ChangeUpdateState(E_UpdateState.E_UpdateState_CheckUnZipRepairRes);
            return null;
        }

        private void OnDownloadResFinish(DownloadInfo _Info)
        {
            // Reports a full disk or a download error as in the repair case. The state stays
            // DownloadingRes.
            if (!string.IsNullOrEmpty(_Info.m_Error))
            {
                if (_Info.m_Error.Contains(E_UpdateError.Error_Write.ToString()))
                {
                    if (EvtShowErrorWindiow != null)
                    {
                        EvtShowErrorWindiow(AUTO_UPDATE_ERROR_TYPE.DISK_FULL_ERROR);
                    }
                }
                else
                {
                    ShowLog("下载补丁包异常ERROR=" + _Info.m_Error);
                    if (EvtShowErrorWindiow != null)
                    {
                        EvtShowErrorWindiow(AUTO_UPDATE_ERROR_TYPE.DOWNLOAD_ERROR);
                    }
                }
            }
            else
            {
                if (!IsPlainFileName(m_CurrTempVersionInfo.clientversion))
                {
                    ShowLog("补丁版本号不能作为文件名=" + m_CurrTempVersionInfo.clientversion);
                    if (EvtShowErrorWindiow != null)
                    {
                        EvtShowErrorWindiow(AUTO_UPDATE_ERROR_TYPE.DOWNLOAD_ERROR);
                    }

                    return;
                }

                m_fLoadedTotalSize += long.Parse(m_CurrTempVersionInfo.capacity);

                int iTimeStart = CTools.TickCount();

                // Stored as clientversion + ".zip" in the patch folder, the exact path AsyncUnZip
                // opens later.
                string strFilePath = APPPATH.AppBasePath + STR_PATCH_TEMPPATH + m_CurrTempVersionInfo.clientversion +
                                     ".zip";
                ShowLog("下载完成zip,谢本地" + strFilePath);

                if (File.Exists(strFilePath))
                {
                    File.Delete(strFilePath);
                }

                File.Move(_Info.m_Path, strFilePath);

                if (File.Exists(_Info.m_Path + ".version"))
                {
                    File.Delete(_Info.m_Path + ".version");
                }

                ShowLog("写本地耗时 毫秒=" + (CTools.TickCount() - iTimeStart));

                int nErrorCode = 0;
                // Advances to the next patch and re-enters CheckDownloadRes. When the cursor
                // becomes null, that method switches to the unzip pass.
                m_CurrTempVersionInfo = ExtractVersionInfo(m_arrNewVersionInfo, m_CurrTempVersionInfo, out nErrorCode);
                if (nErrorCode != 0)
                {
                    ShowLog("异常！nErrorCode=" + nErrorCode);
                    return;
                }

                ChangeUpdateState(E_UpdateState.E_UpdateState_CheckDownloadRes);
            }
        }

        // 替换补丁包中的dll
        private void ReplaceDll(string strDllDirectoryPath)
        {
            // Replaces the installed dlls in three passes: new files are moved into
            // AppInternalPath as "<name>.temp", then the old listed dlls, their ".md5" files and
            // imagelist.txt are deleted, and finally the temp files are renamed to their real
            // names.
            m_bNeedRestart = true;
            // 开始处理DLL文件
            if (Directory.Exists(strDllDirectoryPath))
            {
                DirectoryInfo dllFolder = new DirectoryInfo(strDllDirectoryPath);
                FileInfo[] dllList = dllFolder.GetFiles();


                // The whole new set is staged under temp names first, so no new file is
                // overwritten by the deletion of an old file with the same name.
                string[] strDllTempPaths = new string[dllList.Length];

                for (int i = 0; i < dllList.Length; i++)
                {
                    strDllTempPaths[i] = APPPATH.AppInternalPath + Path.DirectorySeparatorChar +
                                         dllList[i].Name + ".temp";
                    if (File.Exists(strDllTempPaths[i]))
                    {
                        ShowLog("文件已经存在，立即删除!!（非正常现象）");
                        File.Delete(strDllTempPaths[i]);
                    }

                    dllList[i].MoveTo(strDllTempPaths[i]);

                    ShowLog("MoveFileTo=" + strDllTempPaths[i]);
                }

                // The old names come from the cached list, if cached, so they describe the dlls
                // installed before this patch.
                string[] strOldFullName = BackupDllFullNames(false);

                if (strOldFullName != null)
                {
                    for (int i = 0; i < strOldFullName.Length; i++)
                    {
                        string strDllPath = APPPATH.AppInternalPath + Path.DirectorySeparatorChar +
                                            strOldFullName[i];

                        if (File.Exists(strDllPath))
                        {
                            File.Delete(strDllPath);
                            ShowLog("Delete=" + strDllPath);
                        }

                        if (File.Exists(strDllPath + ".md5"))
                        {
                            File.Delete(strDllPath + ".md5");
                            ShowLog("Delete=" + strDllPath + ".md5");
                        }
                    }
                }

                // imagelist.txt is deleted so that after the rename pass only a copy shipped in
                // the patch, if any, remains.
                string strImageListPath = APPPATH.AppInternalPath + Path.DirectorySeparatorChar + IMAGE_LIST_FILENAME;
                if (File.Exists(strImageListPath))
                {
                    File.Delete(strImageListPath);
                    ShowLog("Delete=" + strImageListPath);
                }


                // Strips ".temp" from the full path, e.g. ".../a.dll.temp" becomes ".../a.dll",
                // and replaces any file already at that name.
                for (int i = 0; i < strDllTempPaths.Length; i++)
                {
                    FileInfo fi = new FileInfo(strDllTempPaths[i]);
                    string strDllPath = fi.FullName.Replace(".temp", "");
                    if (File.Exists(strDllPath))
                    {
                        ShowLog("（非正常现象）文件存在=" + strDllPath);
                        File.Delete(strDllPath);
                    }

                    fi.MoveTo(strDllPath);
                    ShowLog("MoveTo=" + strDllPath);
                }

                // Rereads imagelist.txt from disk, now the patch's copy. The new names and the MD5
                // from each "<name>.md5" are stored in local settings for CheckFileError.
                string[] strNewFullName = BackupDllFullNames(true);
                if (strNewFullName != null)
                {
                    string strImageList = "";
                    for (int i = 0; i < strNewFullName.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(strNewFullName[i]))
                        {
                            // The stored list gets a trailing '|', which CheckFileError skips as
                            // an empty entry.
                            strImageList = strImageList + strNewFullName[i] + "|";

                            string strPath = APPPATH.AppInternalPath + "/" + strNewFullName[i] + ".md5";

                            StreamReader md5File = new StreamReader(strPath);
                            string strMd5 = md5File.ReadLine();
                            md5File.Close();

                            if (!string.IsNullOrEmpty(strMd5))
                            {
                                ShowLog("写入注册表=" + STR_DLL_NAME + strNewFullName[i] + ",MD5=" + strMd5);
                                LocalSettingHelper.SetString(STR_DLL_NAME + strNewFullName[i], strMd5);
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(strImageList))
                    {
                        ShowLog("写入注册表=" + STR_DLL_IMAGELIST + ",dllnames=" + strImageList);
                        LocalSettingHelper.SetString(STR_DLL_IMAGELIST, strImageList);
                    }
                }
            }
        }

        // 备份dll
        private void BackupDll()
        {
            // Copies every listed dll that exists into the backup folder, overwriting earlier
            // backups; missing ones are only logged.
            string[] dllArr = BackupDllFullNames(false);

            if (dllArr != null)
            {
                for (int i = 0; i < dllArr.Length; i++)
                {
                    if (!string.IsNullOrEmpty(dllArr[i]))
                    {
                        string strSourcePath = APPPATH.AppInternalPath + dllArr[i];
                        if (File.Exists(strSourcePath))
                        {
                            string strTargetPath = APPPATH.AppInternalPath + STR_PATCH_BACKUP + dllArr[i];
                            if (!Directory.Exists(APPPATH.AppInternalPath + STR_PATCH_BACKUP))
                            {
                                Directory.CreateDirectory(APPPATH.AppInternalPath + STR_PATCH_BACKUP);
                            }

                            File.Copy(strSourcePath, strTargetPath, true);
                            ShowLog("拷贝DLL完成由" + strSourcePath + "到" + strTargetPath);
                        }
                        else
                        {
                            ShowLog("找不到DLL" + strSourcePath);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the cached names unless bReload is set; otherwise it reads the first line of
        /// imagelist.txt and splits on '|'. Returns null when the file is absent, and the array may
        /// contain empty entries from a trailing '|'.
        /// </summary>
        private string[] BackupDllFullNames(bool bReload)
        {
            if (bReload)
            {
                m_strDllNameArr = null;
            }

            if (m_strDllNameArr != null)
            {
                return m_strDllNameArr;
            }

            string strLstPath = APPPATH.AppInternalPath + Path.DirectorySeparatorChar + IMAGE_LIST_FILENAME;
            if (File.Exists(strLstPath))
            {
                StreamReader file = new StreamReader(strLstPath);
                string strFullDllNames = file.ReadLine();
                file.Close();

                m_strDllNameArr = strFullDllNames.Split(new char[] {'|'});

                return m_strDllNameArr;
            }

            return null;
        }

        // 第二步，检查是否有需要修复的内容
        
        // 第三步，检查是否有需要修复的Dll,没有Dll不修复
        
        // 1.获取修复版本号 vrepair
        
        // 2.获取修复版本列表 list
        
        // 3.下载修复包

        private IEnumerator QueryRepairDllVersion()
        {
            // The same version endpoint as QueryVersionInfo, but with repair=1. The device id is
            // only sent outside the editor.
            string strUUID = "";
            if (!Application.isEditor)
            {
                strUUID = AndroidFunctionLinker.Instance.IMEI;
            }

            var url = CGameMaster.Instance.DatGameInfo.iHttpUrl.VERSION_INFO_HTTP + "?version=" +
                  RENLABEXGameVersion.BundleVersion + "&pid=" + PID + "&gid=" + GID + "&repair=1&uuid=" + strUUID;
            ShowLog("请求DLL修复版本号"+url);

            var www = new WWW(url);
            yield return www;

            // On failure the state to retry is recorded and QueryHttpError is requested before the
            // error window shows, so OnQueryRepairDllVersionFinish sees the error and stops.
            if (www.error != null)
            {
                m_eRetryHttpState = E_UpdateState.E_UpdateState_QueryRepairVersion;

                ChangeUpdateState(E_UpdateState.E_UpdateState_QueryHttpError);

                if (EvtShowErrorWindiow != null)
                {
                    EvtShowErrorWindiow(AUTO_UPDATE_ERROR_TYPE.HTTP_REQUEST_ERROR);
                }

                ShowLog("request server list errror:" + www.error);
                yield break;
            }

            JsonData result = JsonMapper.ToObject(www.text);
            int _isSucess = int.Parse(result["state"].ToString());
            if (_isSucess != HTTP_REQUEST_ERROR)
            {
                NewVersionInfo[] _Arr = JsonMapper.ToObject<NewVersionInfo[]>(result["list"].ToJson());
                if (_Arr != null && _Arr.Length > 0)
                {
                    // Only the first entry is used; an empty list leaves m_RepairDllVersionInfo
                    // null, and the callback then logs that there is nothing to repair.
                    m_RepairDllVersionInfo = _Arr[0];
                }
                else
                {
                    ShowLog("没能获取到版本号，用于修复dll");
                }
            }

            ShowLog("state=" + _isSucess);
        }

        private IEnumerator QueryRepairList()
        {
            string url = CGameMaster.Instance.DatGameInfo.iHttpUrl.REPAIR_VERSION_HTTP + "?list=";
            for (int i = 0; i < m_ltErrorVersionDownloadList.Count; i++)
            {
                url += m_ltErrorVersionDownloadList[i] + "|";
            }

            ShowLog("修复列表发出" + url);

            var www = new WWW(url);
            yield return www;

            if (www.error != null)
            {
                m_eRetryHttpState = E_UpdateState.E_UpdataState_QueryRepairList;
                ChangeUpdateState(E_UpdateState.E_UpdateState_QueryHttpError);

                if (EvtShowErrorWindiow != null)
                {
                    EvtShowErrorWindiow(AUTO_UPDATE_ERROR_TYPE.HTTP_REQUEST_ERROR);
                }

                ShowLog("request server list errror:" + www.error);
                yield break;
            }

            // The progress totals restart from the repair packages, so repair download progress is
            // measured only against their summed capacity.
            m_ltRepairVersionInfo = new List<NewVersionInfo>(JsonMapper.ToObject<NewVersionInfo[]>(www.text));
            m_fLoadedTotalSize = 0;
            m_fNeedDownloadTotalSize = 0;
            url = "";
            for (int i = 0; i < m_ltRepairVersionInfo.Count; i++)
            {
                url = url + m_ltRepairVersionInfo[i].clientversion + "|";
                m_fNeedDownloadTotalSize += long.Parse(m_ltRepairVersionInfo[i].capacity);
            }

            ShowLog("收到版本信息," + url);
        }


        /// <summary>
        /// Falls back to "-1" when the login info has no pid; GID below does the same for gid.
        /// </summary>
        private string PID
        {
            get
            {
                if (!string.IsNullOrEmpty(CGameMaster.Instance.Account.aLoginInfo.pid))
                    return CGameMaster.Instance.Account.aLoginInfo.pid;
                else
                    return "-1";
            }
        }

        private string GID
        {
            get
            {
                if (!string.IsNullOrEmpty(CGameMaster.Instance.Account.aLoginInfo.gid))
                    return CGameMaster.Instance.Account.aLoginInfo.gid;
                else
                    return "-1";
            }
        }

        // 请求版本号
        private IEnumerator QueryVersionInfo()
        {
            string strUUID = "";

            if (!Application.isEditor)
            {
                strUUID = AndroidFunctionLinker.Instance.IMEI;
            }

            var url = CGameMaster.Instance.DatGameInfo.iHttpUrl.VERSION_INFO_HTTP + "?version=" +
                      RENLABEXGameVersion.BundleVersion + "&pid=" + PID + "&gid=" + GID + "&repair=0&uuid=" + strUUID;

            ShowLog(url);

            var www = new WWW(url);
            yield return www;

            if (www.error != null)
            {
                m_eRetryHttpState = E_UpdateState.E_UpdateState_CheckVersion;

                ChangeUpdateState(E_UpdateState.E_UpdateState_QueryHttpError);

                if (EvtShowErrorWindiow != null)
                {
                    EvtShowErrorWindiow(AUTO_UPDATE_ERROR_TYPE.HTTP_REQUEST_ERROR);
                }

                ShowLog("request server list errror:" + www.error);
                yield break;
            }

            try
            {
                JsonData result = JsonMapper.ToObject(www.text);
                int _isSucess = int.Parse(result["state"].ToString());

                // Both keys are optional, and an absent key leaves the earlier value in place.
                if (result.Keys.Contains("mindllversion"))
                {
                    m_nMinDllVersion = int.Parse(result["mindllversion"].ToString());
                }

                if (result.Keys.Contains("appstoreurl"))
                {
                    m_strAppStoreUrl = result["appstoreurl"].ToString();
                }

                if (_isSucess == HTTP_REQUEST_SUCC)
                {
                    ShowLog("有更新内容");
                    int nRemoveIndex = 0;
                    NewVersionInfo[] _Arr = JsonMapper.ToObject<NewVersionInfo[]>(result["list"].ToJson());

                    // 如果当前的版本比信息列表中的第一个版本低，则第一个版本(当前版本)需要跳过，否则从第一个开始
                    {
                        if (_Arr.Length > 1 && _Arr[0].clientversion.Equals(RENLABEXGameVersion.BundleVersion))
                        {
                            nRemoveIndex = 1;
                        }
                    }


                    m_arrNewVersionInfo = new NewVersionInfo[_Arr.Length - nRemoveIndex];
                    for (int i = nRemoveIndex; i < _Arr.Length; i++)
                    {
                        m_arrNewVersionInfo[i - nRemoveIndex] = _Arr[i];
                    }
                }
                else if (_isSucess == HTTP_REQUEST_ERROR)
                {
                    ShowLog("错误");
                    m_arrNewVersionInfo = null;
                }
                else if (_isSucess == HTTP_REQUEST_NEWEST)
                {
                    ShowLog("无需更新");
                    // An empty array makes the total size 0, which leads QueryVersionFinish to the
                    // file check. State values other than 0, 1 and 2 leave m_arrNewVersionInfo as
                    // it was.
                    m_arrNewVersionInfo = new NewVersionInfo[0];
                }
            }
            catch (Exception e)
            {
                // Any parse failure is handled like an HTTP error: no patch list, CheckVersion as
                // the retry state, and the error window.
                ShowLog("error:" + e);

                m_arrNewVersionInfo = null;
                m_eRetryHttpState = E_UpdateState.E_UpdateState_CheckVersion;

                ChangeUpdateState(E_UpdateState.E_UpdateState_QueryHttpError);

                if (EvtShowErrorWindiow != null)
                {
                    EvtShowErrorWindiow(AUTO_UPDATE_ERROR_TYPE.HTTP_REQUEST_ERROR);
                }
            }
        }

        // 根据版本号字符串获取版本号整数
        private int VersionToNumber(string strVersion)
        {
            string[] strVersionInfo = strVersion.Split(new char[] {'.'});
            int nNumber = 0;
            for (int i = 0; i < strVersionInfo.Length; i++)
            {
                int nCurr = 0;
                if (int.TryParse(strVersionInfo[i], out nCurr))
                {
                    nNumber += nCurr;
                }
            }
            return nNumber;
        }

        public void ClearAllPatch()
        {
            // Deletes the patch, repair and dll folders, several content folders and files under
            // AppBasePath, and the dll backup folder.
            DeleteDirectory(APPPATH.AppBasePath + Path.DirectorySeparatorChar + STR_PATCH_TEMPPATH);
            DeleteDirectory(APPPATH.AppBasePath + Path.DirectorySeparatorChar + STR_PATCH_REPAIR);
            DeleteDirectory(APPPATH.AppBasePath + Path.DirectorySeparatorChar + STR_PATCH_DLLS);
            DeleteDirectory(APPPATH.AppBasePath + Path.DirectorySeparatorChar + "Art");
            DeleteDirectory(APPPATH.AppBasePath + Path.DirectorySeparatorChar + "Data");
            DeleteDirectory(APPPATH.AppBasePath + Path.DirectorySeparatorChar + "GameInfo");

            DeleteDirectory(APPPATH.AppInternalPath + Path.DirectorySeparatorChar + STR_PATCH_BACKUP);

            // The dll names are read before imagelist.txt is deleted below, then the cache is
            // cleared so the next read goes to disk.
            var dllFullNames = BackupDllFullNames(false);
            m_strDllNameArr = null;
            if (dllFullNames != null)
            {
                foreach (var name in dllFullNames)
                {
                    DeleteFile(APPPATH.AppInternalPath + Path.DirectorySeparatorChar + name);
                }
            }

            DeleteFile(APPPATH.AppBasePath + Path.DirectorySeparatorChar + STR_RESINFO_FILENAME);
            DeleteFile(APPPATH.AppBasePath + Path.DirectorySeparatorChar + "Melratra_Logo.mp4");
            DeleteFile(APPPATH.AppBasePath + Path.DirectorySeparatorChar + "Cg.mp4");
            DeleteFile(APPPATH.AppBasePath + Path.DirectorySeparatorChar + "Cg1.mp4");
            DeleteFile(APPPATH.AppBasePath + Path.DirectorySeparatorChar + "FontTxt.txt");
            DeleteFile(APPPATH.AppInternalPath + Path.DirectorySeparatorChar + IMAGE_LIST_FILENAME);
        }

        private void DeleteFile(string strPath)
        {
            // A failed delete is only logged, so ClearAllPatch goes on with the remaining paths.
            try
            {
                if (File.Exists(strPath))
                {
                    ShowLog("DeleteFile删除文件:" + strPath);
                    File.Delete(strPath);
                }
            }
            catch (Exception e)
            {
                BLog.E(this, e.ToString());
            }
        }

        private void DeleteDirectory(string strPath)
        {
            // Deletes recursively; errors are logged and not rethrown.
            try
            {
                if (Directory.Exists(strPath))
                {
                    ShowLog("DeleteDirectory删除文件夹:" + strPath);
                    //true参数代表需要删除目录中包含的子目录
                    Directory.Delete(strPath, true);
                }
            }
            catch (Exception e)
            {
                BLog.E(this, e.ToString());
            }
        }

        private void ShowLog(string strLog)
        {
            // Every message gets the same prefix that ChangeUpdateState also writes, so all update
            // logs can be filtered together.
            Debug.Log("AUTOUPDATE_" + strLog);
        }

        // 判断字符串是否只是单个文件名，不含目录部分
        private bool IsPlainFileName(string strName)
        {
            return !string.IsNullOrEmpty(strName) && strName.IndexOf('/') < 0 && strName.IndexOf('\\') < 0 &&
                   strName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && Path.GetFileName(strName) == strName;
        }
    }
}
