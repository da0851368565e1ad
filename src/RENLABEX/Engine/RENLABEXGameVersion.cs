/*
 * Tracks a five-part dot-separated game version, with the big, APK, DLL, resource and SQYX parts
 * at indexes 0 to 4, cached in m_strVersion and persisted through LocalSettingHelper. The
 * FullVersion getter loads it lazily, drops any stored value without exactly five parts, and
 * adopts Application.version on first run or when the installed app is newer, setting the
 * first-start flag. Part getters re-split FullVersion on each access, and the setters append the
 * current SQYX part to shorter strings. A separate stored integer tracks the DLL version, and a
 * text file in persistentDataPath can hold a copy of a version string.
 */
using System;
using System.IO;
using UnityEngine;

namespace RENLABEX.Engine
{
    public class RENLABEXGameVersion
    {
        #region 版本号分段Index
        public static int StartDllVersion
        {
            get
            {
                // -1 means no DLL version has been saved yet.
                return LocalSettingHelper.GetInt(STR_LASTRESTART_DLLVERSION, -1);
            }
        }

        public static void SaveStartDllVersion()
        {
            // With nothing stored, the installed app's DLL part is saved if it parses. After that,
            // the stored value is only raised to the current DllVersion. Example: stored 3 with
            // DllVersion 5 stores 5, while stored 7 stays 7.
            int nStartDllVersion = StartDllVersion;
            if (nStartDllVersion < 0)
            {
                if (int.TryParse(APPDllVersion, out nStartDllVersion))
                {
                    LocalSettingHelper.SetInt(STR_LASTRESTART_DLLVERSION, nStartDllVersion);
                    LocalSettingHelper.Save();
                }
            }
            else
            {
                int nDllVersion = int.Parse(DllVersion);
                if (nStartDllVersion < nDllVersion)
                {
                    LocalSettingHelper.SetInt(STR_LASTRESTART_DLLVERSION, nDllVersion);
                    LocalSettingHelper.Save();
                }
            }
        }

        public static bool CheckFirstStart()
        {
            // FullVersion is read first, so the lazy load has run and set m_bFirstStart before the
            // flag is tested.
            return !string.IsNullOrEmpty(FullVersion) && m_bFirstStart;
        }

        public const int BIG_VERSION_INDEX = 0;
        public const int APK_VERSION_INDEX = 1;
        public const int DLL_VERSION_INDEX = 2;
        public const int RES_VERSION_INDEX = 3;
        public const int SQYX_VERSION_INDEX = 4;
        public const int VERSION_LENGTH = 5;
        #endregion

        private const string STR_LOCAL_VERSION_KEY = "renlabex_game_version";
        public const string STR_FIRST_START_KEY = "renlabex_game_firststart";

        /// <summary>
        /// 去掉四位苹果审核版本后的版本
        /// </summary>
        public static string BundleVersion
        {
            get
            {
                if (FullVersion.Split(new char[] { '.' }).Length==5)
                {
                    return FullVersion.Substring(0, FullVersion.LastIndexOf('.'));
                }
                else
                {
                    return FullVersion;
                }
            }
            set // 设置bundle 
            {
                if (value.Split(new char[] { '.' }).Length< 5)
                {
                    FullVersion = value + "." + SQYXVersion;
                }
                
            }
        }

        /// <summary>
        /// 所有版本号集合
        /// </summary>
        public static string FullVersion
        {
            get
            {
                // An empty cache means the version is not yet loaded. Once a value is cached,
                // later calls return it without reading storage.
                if (string.IsNullOrEmpty(m_strVersion))
                {
                    m_strVersion = LocalSettingHelper.GetString(STR_LOCAL_VERSION_KEY, "");
                    Debug.Log("读取注册表中版本号=" + m_strVersion);
                    // A stored value must have exactly five parts to be kept.
                    if (m_strVersion.Split(new char[] { '.' }).Length != 5)
                    {
                        // Logging errors are swallowed so that version resolution continues.
                        try
                        {
                            LiteCommon.BLog.E(null, "FullVersion本地缓存版本号长度错误：" + m_strVersion);
                        }
                        catch (System.Exception) { }
                        m_strVersion = "";
                    }
                    //本地没有缓存，则使用当前APP版本
                    if (string.IsNullOrEmpty(m_strVersion))
                    {
                        // On first run, or when the stored value was rejected, the installed app's
                        // version is adopted and saved and the first-start flag is set.
                        m_strVersion = APPFullVersion;
                        m_bFirstStart = true;
                        LocalSettingHelper.SetBool(STR_FIRST_START_KEY, true);
                        LocalSettingHelper.SetString(STR_LOCAL_VERSION_KEY, m_strVersion);
                        LocalSettingHelper.Save();
                        Debug.Log("真正写入版本号3=" + m_strVersion);
                    }
                    else
                    {
                        Debug.Log("m_strVersion已经有值=" + m_strVersion);
                        // These sums only feed the log below. The decisions use the APK part and
                        // IsNewerVersion.
                        int nLocalVersionNum = 0;
                        string[] strLocalVersion = m_strVersion.Split(new char[] { '.' });
                        nLocalVersionNum += int.Parse(strLocalVersion[BIG_VERSION_INDEX]);
                        nLocalVersionNum += int.Parse(strLocalVersion[APK_VERSION_INDEX]);
                        nLocalVersionNum += int.Parse(strLocalVersion[DLL_VERSION_INDEX]);
                        nLocalVersionNum += int.Parse(strLocalVersion[RES_VERSION_INDEX]);
                        int nAppVersionNum = 0;

                        string[] strAppVersion = APPFullVersion.Split(new char[] { '.' });
                        nAppVersionNum += int.Parse(strAppVersion[BIG_VERSION_INDEX]);
                        nAppVersionNum += int.Parse(strAppVersion[APK_VERSION_INDEX]);
                        nAppVersionNum += int.Parse(strAppVersion[DLL_VERSION_INDEX]);
                        nAppVersionNum += int.Parse(strAppVersion[RES_VERSION_INDEX]);
                        int nLocalVersionApkNum = int.Parse(strLocalVersion[APK_VERSION_INDEX]);
                        int nAPPVersionApkNum = int.Parse(strAppVersion[APK_VERSION_INDEX]);
                        Debug.Log("localappnum=" + nLocalVersionApkNum + ",appnum=" + nAPPVersionApkNum);
                        // A higher APK part in the installed app marks a first start, but the
                        // stored version is replaced only if IsNewerVersion agrees.
                        if (nLocalVersionApkNum < nAPPVersionApkNum)
                        {
                            m_bFirstStart = true;
                            LocalSettingHelper.SetBool(STR_FIRST_START_KEY, true);
                            LocalSettingHelper.Save();
                        }
                        Debug.Log("nAppVersionNum=" + nAppVersionNum + ",nLocalVersionNum=" + nLocalVersionNum);
                        // A stored version at or above the app version is kept as is.
                        if (IsNewerVersion(strAppVersion, strLocalVersion))
                        {
                            Debug.Log("m_strVersion设置=" + APPFullVersion);
                            m_strVersion = APPFullVersion;
                            LocalSettingHelper.SetString(STR_LOCAL_VERSION_KEY, m_strVersion);
                            LocalSettingHelper.Save();
                            Debug.Log("真正写入版本号=" + m_strVersion);
                            Debug.Log("看看存上没?=" + LocalSettingHelper.GetString(STR_LOCAL_VERSION_KEY, ""));
                        }
                    }
                }
                return m_strVersion;
            }
            set
            {
                // Null is ignored. Appending SQYXVersion reads FullVersion, which can trigger the
                // lazy load first when the cache is empty.
                if (value != null)
                {
                    if (value.Split(new char[] { '.' }).Length < 5) {
                        m_strVersion =value + "." + SQYXVersion;
                    }
                    else {
                        m_strVersion = value;
                    }
                    LocalSettingHelper.SetString(STR_LOCAL_VERSION_KEY, m_strVersion);
                    LocalSettingHelper.Save();
                    Debug.Log("真正写入版本号2=" + m_strVersion);

                    Debug.Log("看看存上没?=" + LocalSettingHelper.GetString(STR_LOCAL_VERSION_KEY, ""));
                }
            }
        }

        private static bool IsNewerVersion(string[] strNew, string[] strOld)
        {
            int[] nIndices = { BIG_VERSION_INDEX, APK_VERSION_INDEX, DLL_VERSION_INDEX, RES_VERSION_INDEX };
            foreach (int nIndex in nIndices)
            {
                int nNew = int.Parse(strNew[nIndex]);
                int nOld = int.Parse(strOld[nIndex]);
                if (nNew != nOld)
                {
                    return nNew > nOld;
                }
            }
            return false;
        }

        public static void SaveLocalTxt(string strFullVersion)
        {
            string Path = Application.persistentDataPath + "/fullversion.txt";
            // Any old file is deleted first, so the file holds only the given string, with no line
            // break.
            if (File.Exists(Path))
            {
                File.Delete(Path);
            }
            FileStream fs = new FileStream(Path, FileMode.Create, FileAccess.ReadWrite);
            StreamWriter sw = new StreamWriter(fs);
            sw.Write(strFullVersion);
            sw.Close();
            fs.Close();
        }

        public static string GetLocalTxt()
        {
            string Path = Application.persistentDataPath + "/fullversion.txt";
            if (File.Exists(Path))
            {
                string strResult;
                using (StreamReader sr = new StreamReader(Path))
                {
                    // Only the first line is read; a missing file gives an empty string.
                    strResult = sr.ReadLine();
                }
                Debug.Log("本地文件中版本号=" + strResult);
                return strResult;
            }
            return "";
        }

        /// <summary>
        /// 本地游戏内SQYX版本号
        /// </summary>
        public static string SQYXVersion
        {
            get
            {
                // Indexes into the five-part FullVersion, re-splitting the string on each access.
                return FullVersion.Split(new char[] { '.' })[SQYX_VERSION_INDEX];
            }

        }

        /// <summary>
        /// 本地游戏内资源工程版本号
        /// </summary>
        public static string ResVersion
        {
            get
            {
                return FullVersion.Split(new char[] { '.' })[RES_VERSION_INDEX];
            }

        }

        /// <summary>
        /// 本地游戏内Csharp工程版本号
        /// </summary>
        public static string DllVersion
        {
            get
            {
                return FullVersion.Split(new char[] { '.' })[DLL_VERSION_INDEX];
            }

        }

        /// <summary>
        /// 本地游戏内APK工程版本号
        /// </summary>
        public static string APKVersion
        {
            get
            {
                return FullVersion.Split(new char[] { '.' })[APK_VERSION_INDEX];
            }
        }

        /// <summary>
        /// 当前安装包的完整游戏版本号
        /// </summary>
        public static string APPFullVersion { get { return Application.version; } }

        /// <summary>
        /// 当前安装包的游戏资源工程版本号
        /// </summary>
        public static string APPResVersion { get { return APPFullVersion.Split(new char[] { '.' })[RES_VERSION_INDEX]; } }

        /// <summary>
        /// 当前安装包的游戏Csharp工程版本号
        /// </summary>
        public static string APPDllVersion { get { return APPFullVersion.Split(new char[] { '.' })[DLL_VERSION_INDEX]; } }



        /// <summary>
        /// Cached full version; an empty value means the getter has yet to load it.
        /// </summary>
        private static string m_strVersion = "";
        /// <summary>
        /// Set only by the FullVersion getter when it detects a first start, and read by
        /// CheckFirstStart.
        /// </summary>
        private static bool m_bFirstStart = false;

        private static int m_nIOSDllVersion = -1;

        private const string STR_LASTRESTART_DLLVERSION = "renlabex_last_restart_dllversion";
        //本次启动程序加载的dll版本号
        private const string STR_CURR_RESTART_DLLVERSION= "renlabex_curr_restart_dllversion";

    }
}
