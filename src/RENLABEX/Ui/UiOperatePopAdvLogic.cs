/*
 * Runs the operational pop-up ad window. Open registers for the 1535 reply and loads the window
 * prefab; once the prefab has loaded, a 1534 request goes out with the login gid and pid. The
 * reply carries ad ids, a version and a CDN base. If the version matches the one stored for this
 * role and the data file is on disk, the file is loaded directly. Otherwise "advertising.data" is
 * downloaded from the version folder: a ".md5" file is fetched first, then the data, and the
 * written file's hash is checked against it. The reloaded table is filtered by role level and
 * per-ad show rules, sorted by weight, and announced through EventShowTexture.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteCommon;
using LiteCommon.Coroutine;
using LiteExtra;
using message;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiOperatePopAdvLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Holds one download's parameters through the MD5 and data coroutines. The same instance
        /// is passed on every retry, so all attempts share and decrement one retryCount.
        /// </summary>
        public class DownLondContentInfo
        {
            public string url;

            public string md5Url;

            public string saveFilePath;

            public int retryCount;

            public string version;

            public string fileName;

            public string md5;

            public Action<bool, string> call;
        }

        /// <summary>
        /// Version from the latest server reply. It is held until the download succeeds and then
        /// written to LocalAdvVersion. The constructor sets it to -1 and Close resets it to 0.
        /// </summary>
        private int theAdvVerion_cache;

        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Operate_PopWindow/ui_Operate_PopWindow.prefab";

        public const string str_PreventionNotice = "http://res.example/operation/tu_pian/guang_gao/2019.11.25/fangpiantishi.png";

        /// <summary>
        /// When true, Open does not register for the 1535 reply, so no ad list is handled in this
        /// mode.
        /// </summary>
        private bool m_isOpen_Prevention;

        private const string theActivityCSVData = "advertising.data";

        /// <summary>
        /// Ends with a directory separator, so file names are appended directly.
        /// </summary>
        private string theCSVSaveFilePath;

        /// <summary>
        /// Reused buffer for hex MD5 strings; GetMD5 clears it before each use.
        /// </summary>
        private StringBuilder stringBuilder;

        private SRspAdvertisingList1535 PopAdvMsg;

        public List<TheOperatePopAdvData> ltData;

        public Action EventShowTexture;

        public Action EventShowShowPreventionNotice;

        private string _strLocalHelpBase;

        /// <summary>
        /// The key includes the role id, so each role on the device tracks its own downloaded ad
        /// version. It reads 0 when unset.
        /// </summary>
        private int LocalAdvVersion
        {
            get
            {
                return LocalSettingHelper.GetInt("YLCS_OperatePopAdv_Version_" + CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId.ToString(), 0);
            }
            set
            {
                LocalSettingHelper.SetInt("YLCS_OperatePopAdv_Version_" + CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId.ToString(), value);
            }
        }

        public bool IsOpen_Prevention
        {
            get
            {
                return this.m_isOpen_Prevention;
            }
        }

        private CMoudlePlay MoudlePlay
        {
            get
            {
                return CGameMaster.Instance.MoudlePlay;
            }
        }

        /// <summary>
        /// Reverses Open: removes the chat handler and the 1535 callback and clears the shown list.
        /// The 1535 callback is removed even when Open skipped registering it.
        /// </summary>
        public override void Close()
        {
            this.theAdvVerion_cache = 0;
            this.MoudlePlay.UIMiniChat.EventOpenPrevention -= new Action(this.ShowPrevention);
            this.m_isOpen_Prevention = false;
            if (this.ltData != null)
            {
                this.ltData.Clear();
            }
            ATPackage.Instance.UnregistResponseCallBack<SRspAdvertisingList1535>(1535, new Action<SRspAdvertisingList1535>(this.OnReciveTheMsgCallback));
            base.Close();
        }

        /// <summary>
        /// The flag is set before Open because Open reads it to decide whether to listen for the ad
        /// list.
        /// </summary>
        public void Open(bool isPrevention)
        {
            this.m_isOpen_Prevention = isPrevention;
            this.Open();
        }

        public override void Open()
        {
            this.MoudlePlay.UIMiniChat.EventOpenPrevention += new Action(this.ShowPrevention);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_Operate_PopWindow/ui_Operate_PopWindow.prefab", BomberUiLogicBase.TUiResourceType.EUi, false);
            if (!this.m_isOpen_Prevention)
            {
                ATPackage.Instance.RegistResponseCallback<SRspAdvertisingList1535>(1535, new Action<SRspAdvertisingList1535>(this.OnReciveTheMsgCallback));
            }
            base.Open();
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
            // The ad list is requested only after the window's prefab has finished loading.
            this.CRequestAdvVersion();
        }

        private void CRequestAdvVersion()
        {
            CReqAdvertisingList1534 cReqAdvertisingList1534 = new CReqAdvertisingList1534();
            cReqAdvertisingList1534.gid = CGameMaster.Instance.Account.aLoginInfo.gid;
            cReqAdvertisingList1534.pid = CGameMaster.Instance.Account.aLoginInfo.pid;
            // The reply arrives as message 1535 through OnReciveTheMsgCallback, when that callback
            // is registered.
            ATPackage.Instance.SendToServer(cReqAdvertisingList1534, CGameMaster.Instance.MoudlePlay.Master.NetGame, null);
        }

        private void OnReciveTheMsgCallback(SRspAdvertisingList1535 theMsg)
        {
            // An empty ad list closes the window, since there is nothing to show.
            if (theMsg.advertising.Count == 0)
            {
                this.Close();
            }
            else
            {
                this.PopAdvMsg = theMsg;
                // Example: stored 7, reply 7 and the file exists, so the data loads from disk with
                // no network use. Stored 7, reply 8, so the file is fetched from the version 8
                // folder.
                if (this.LocalAdvVersion == theMsg.version)
                {
                    if (this.isHaveTheDataFile())
                    {
                        this.UpdateCSVFinish(true);
                        return;
                    }
                    // Cached so OnDownloadCSVCallback can commit the version once the download
                    // succeeds.
                    this.theAdvVerion_cache = theMsg.version;
                    this.GetTheFullDownloadPath(theMsg.cdn, theMsg.version.ToString());
                }
                else
                {
                    this.theAdvVerion_cache = theMsg.version;
                    this.GetTheFullDownloadPath(theMsg.cdn, theMsg.version.ToString());
                }
            }
        }

        private bool isHaveTheDataFile()
        {
            return File.Exists(this.theCSVSaveFilePath + "advertising.data");
        }

        private void GetTheFullDownloadPath(string _url, string _theveion)
        {
            // For a CDN base B and version 8 this builds B/8/advertising.data. The MD5 URL adds
            // ".md5" to it. Five retries are allowed.
            string url = _url + "/" + _theveion + "/" + "advertising.data";
            string saveFilePath = this.theCSVSaveFilePath + "advertising.data";
            this.DownloadFile(url, saveFilePath, "advertising.data", 5, _theveion, new Action<bool, string>(this.OnDownloadCSVCallback));
        }

        public void DownloadFile(string _Url, string _SaveFilePath, string _FileName, int _RetryCount, string _Version, Action<bool, string> _Callback)
        {
            UiOperatePopAdvLogic.DownLondContentInfo downLondContentInfo = new UiOperatePopAdvLogic.DownLondContentInfo();
            downLondContentInfo.url = _Url;
            downLondContentInfo.md5Url = _Url + ".md5";
            downLondContentInfo.saveFilePath = _SaveFilePath;
            downLondContentInfo.retryCount = _RetryCount;
            downLondContentInfo.fileName = _FileName;
            downLondContentInfo.call = _Callback;
            downLondContentInfo.version = _Version;
            // A file whose hash equals the MD5 stored for this name and version skips the network.
            // The callback then runs synchronously, before DownloadFile returns.
            if (this.CheckLocalFile(downLondContentInfo.saveFilePath, downLondContentInfo.fileName, downLondContentInfo.version))
            {
                downLondContentInfo.call(true, downLondContentInfo.fileName);
            }
            else
            {
                CoroutineManager.Instance.StartCoroutine(this.RequestMD5(downLondContentInfo));
            }
        }

        /// <summary>
        /// A null MD5 means the MD5 fetch used up its retries. A good MD5 is stored before the data
        /// download, so a later CheckLocalFile can match the file.
        /// </summary>
        private void Callback(string _MD5, UiOperatePopAdvLogic.DownLondContentInfo _Info)
        {
            if (_MD5 != null)
            {
                _Info.md5 = _MD5;
                this.SetCacheMD5ByFileNameAndVersion(_Info.fileName, _Info.version, _MD5);
                CoroutineManager.Instance.StartCoroutine(this.RequestDownloadData(_Info));
            }
            else
            {
                _Info.call(false, _Info.fileName);
            }
        }

        /// <summary>
        /// Reports success only when bytes arrived, were written and hash to the expected MD5.
        /// </summary>
        private void DownloadDataCallback(byte[] bytes, UiOperatePopAdvLogic.DownLondContentInfo _Info)
        {
            if (bytes != null)
            {
                if (this.WriteToFile(bytes, _Info))
                {
                    _Info.call(true, _Info.fileName);
                }
                else
                {
                    _Info.call(false, _Info.fileName);
                }
            }
            else
            {
                _Info.call(false, _Info.fileName);
            }
        }

        private IEnumerator RequestMD5(UiOperatePopAdvLogic.DownLondContentInfo _Info)
        {
            WWW ret = new WWW(_Info.md5Url);
            yield return ret;
            if (string.IsNullOrEmpty(ret.error))
            {
                this.Callback(ret.text, _Info);
            }
            else if (_Info.retryCount >= 0)
            {
                _Info.retryCount--;
                CoroutineManager.Instance.StartCoroutine(this.RequestMD5(_Info));
            }
            else
            {
                this.Callback(null, _Info);
            }
            yield break;
        }

        private IEnumerator RequestDownloadData(UiOperatePopAdvLogic.DownLondContentInfo _Info)
        {
            WWW ret = new WWW(_Info.url);
            yield return ret;
            if (string.IsNullOrEmpty(ret.error))
            {
                this.DownloadDataCallback(ret.bytes, _Info);
            }
            else if (_Info.retryCount >= 0)
            {
                _Info.retryCount--;
                CoroutineManager.Instance.StartCoroutine(this.RequestDownloadData(_Info));
            }
            else
            {
                this.DownloadDataCallback(null, _Info);
            }
            yield break;
        }

        private bool WriteToFile(byte[] _Data, UiOperatePopAdvLogic.DownLondContentInfo _Info)
        {
            bool result;
            try
            {
                string text = _Info.saveFilePath;
                // The parent directory is found by removing the file name from the save path.
                if (!Directory.Exists(text.Replace(_Info.fileName, "")))
                {
                    Directory.CreateDirectory(text.Replace(_Info.fileName, ""));
                }
                // FileMode.Create truncates any existing file, so a stale file is fully replaced.
                FileStream fileStream = new FileStream(text, FileMode.Create, FileAccess.ReadWrite);
                fileStream.Write(_Data, 0, _Data.Length);
                fileStream.Close();
                string mD = this.GetMD5(text);
                // Both hashes are lower-cased before comparing. A mismatch returns false, and the
                // file stays on disk.
                result = mD.ToLower().Equals(_Info.md5.ToLower());
            }
            catch (Exception ex)
            {
                BLog.E(this, ex.ToString());
                result = false;
            }
            return result;
        }

        /// <summary>
        /// A missing file yields an empty string, which never equals a non-empty cached hash.
        /// </summary>
        public string GetMD5(string _ImageFullName)
        {
            string result;
            if (!File.Exists(_ImageFullName))
            {
                result = "";
            }
            else
            {
                byte[] array;
                using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
                using (FileStream fileStream = new FileStream(_ImageFullName, FileMode.Open))
                {
                    array = md5.ComputeHash(fileStream);
                    fileStream.Close();
                }
                this.stringBuilder.Length = 0;
                for (int i = 0; i < array.Length; i++)
                {
                    // Each byte becomes two lowercase hex digits, so a 16-byte MD5 gives 32
                    // characters.
                    this.stringBuilder.Append(array[i].ToString("x2"));
                }
                result = this.stringBuilder.ToString();
            }
            return result;
        }

        private bool CheckLocalFile(string _FullPath, string _FileName, string _Version)
        {
            string cacheMD5ByFileNameAndVersion = this.GetCacheMD5ByFileNameAndVersion(_FileName, _Version);
            // An empty cached MD5 means nothing was recorded for this version, so the local file
            // is treated as unusable.
            return !string.IsNullOrEmpty(cacheMD5ByFileNameAndVersion) && this.GetMD5(_FullPath).ToLower().Equals(cacheMD5ByFileNameAndVersion.ToLower());
        }

        private string GetCacheMD5ByFileNameAndVersion(string _FileName, string _Version)
        {
            // Keyed by file name and version, so a new version never reuses an old version's hash.
            return LocalSettingHelper.GetString("FileName_" + _FileName + "_Version_" + _Version, "");
        }

        private void SetCacheMD5ByFileNameAndVersion(string _FileName, string _Version, string _MD5)
        {
            LocalSettingHelper.SetString("FileName_" + _FileName + "_Version_" + _Version, _MD5);
        }

        private void OnDownloadCSVCallback(bool _Succ, string _FileName)
        {
            if (_Succ)
            {
                // The version is written only on success, so a failed download is attempted again
                // on the next reply.
                this.LocalAdvVersion = this.theAdvVerion_cache;
            }
            // Failure closes the window through UpdateCSVFinish.
            this.UpdateCSVFinish(_Succ);
        }

        private void UpdateCSVFinish(bool suc)
        {
            if (suc)
            {
                // The table is unloaded first so rows from an earlier load are not kept.
                AData<TheOperatePopAdvData>.UnLoad();
                AData<TheOperatePopAdvData>.LoadByFullPath(this.theCSVSaveFilePath + "advertising.data");
                this.InitShowData();
                if (this.EventShowTexture != null)
                {
                    this.EventShowTexture();
                }
            }
            else
            {
                this.Close();
            }
        }

        private void InitShowData()
        {
            if (this.ltData != null)
            {
                this.ltData.Clear();
            }
            else
            {
                this.ltData = new List<TheOperatePopAdvData>();
            }
            if (this.PopAdvMsg == null)
            {
                this.Close();
            }
            // Only ids present in the loaded table that pass CheckCanShow are kept, in server
            // order until the sort.
            for (int i = 0; i < this.PopAdvMsg.advertising.Count; i++)
            {
                if (AData<TheOperatePopAdvData>.Dict.Keys.Contains(this.PopAdvMsg.advertising[i]))
                {
                    TheOperatePopAdvData theOperatePopAdvData = AData<TheOperatePopAdvData>.Dict[this.PopAdvMsg.advertising[i]];
                    if (this.CheckCanShow(theOperatePopAdvData))
                    {
                        this.ltData.Add(theOperatePopAdvData);
                    }
                }
            }
            this.ltData.Sort(new Comparison<TheOperatePopAdvData>(this.com));
        }

        private int com(TheOperatePopAdvData a, TheOperatePopAdvData b)
        {
            int result;
            if (a == null)
            {
                result = 0;
            }
            else if (b == null)
            {
                result = 1;
            }
            else
            {
                // Sorts by descending weight: with a.weight 10 and b.weight 3 the result is -7, so
                // a comes first.
                result = b.weight - a.weight;
            }
            return result;
        }

        private string strLocalHelpBase
        {
            get 
            {
                // Built once from pid and role id, so show-rule keys are separate per account and
                // role.
                if (string.IsNullOrEmpty(this._strLocalHelpBase))
                    this._strLocalHelpBase = this.MoudlePlay.Master.Account.aLoginInfo.pid + "_" + MoudlePlay.RoleInfo.RoleId + "_popadv_";
                
                return this._strLocalHelpBase;
            }
        }

        private bool CheckCanShow(TheOperatePopAdvData _data)
        {
            bool result = false;
            if (_data != null)
            {
                // Reads the first comma-separated entry of limit_level as "min:max". "10:30"
                // allows levels 10 to 30. "10" leaves the max at 0, which means no upper bound.
                string[] array = _data.limit_level.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (array.Length != 0)
                {
                    int num = 0;
                    int num2 = 0;
                    int.TryParse(array[0], out num);
                    if (array.Length > 1)
                    {
                        int.TryParse(array[1], out num2);
                    }
                    if (this.MoudlePlay.RoleInfo.RoleLevel >= num && (this.MoudlePlay.RoleInfo.RoleLevel <= num2 || num2 == 0))
                    {
                        // Rule 1 shows once per calendar day by storing today's date when shown,
                        // so a second check that day returns false. Rule 2 always shows. Rule 3
                        // shows once ever. Other values never show. The stored marks are written
                        // during this check, before anything is displayed.
                        if (_data.showrules == 1)
                        {
                            string @string = LocalSettingHelper.GetString(this.strLocalHelpBase + "daily" + _data.iId, "");
                            DateTime now = DateTime.Now;
                            string text = now.ToString("yyyy-MM-dd");
                            if (@string.CompareTo(text) != 0)
                            {
                                LocalSettingHelper.SetString(this.strLocalHelpBase + "daily" + _data.iId, text);
                                result = true;
                            }
                        }
                        else
                        {
                            if (_data.showrules == 2)
                            {
                                result = true;
                            }
                            else if (_data.showrules == 3 && LocalSettingHelper.GetInt(this.strLocalHelpBase + "forever" + _data.iId, 0) == 0)
                            {
                                LocalSettingHelper.SetInt(this.strLocalHelpBase + "forever" + _data.iId, 1);
                                result = true;
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Asks for the ad list again after a reconnect.
        /// </summary>
        public override void ReconnectRefresh()
        {
            this.CRequestAdvVersion();
            base.ReconnectRefresh();
        }

        /// <summary>
        /// Subscribed in Open to the chat module's EventOpenPrevention, and forwarded to the view.
        /// </summary>
        private void ShowPrevention()
        {
            if (this.EventShowShowPreventionNotice != null)
            {
                this.EventShowShowPreventionNotice();
            }
        }

        /// <summary>
        /// Lowers the welfare prevention-panel count by one and sends message 2692. Nothing happens
        /// when WelfareState is null.
        /// </summary>
        public void ShowPreventOk()
        {
            if (this.MoudlePlay.LogicWelfare.WelfareState != null)
            {
                int preventPanelCount = this.MoudlePlay.LogicWelfare.WelfareState.PreventPanelCount;
                this.MoudlePlay.LogicWelfare.WelfareState.SetPreventCount(preventPanelCount - 1);
                CLieTipsReadMsg2692 msg = new CLieTipsReadMsg2692();
                ATPackage.Instance.SendToServer(msg, this.MoudlePlay.Master.NetGame, null);
            }
        }

        public UiOperatePopAdvLogic()
        {
            this.theAdvVerion_cache = -1;
            // Files are stored in an OperatePopAdv folder under Unity's persistent data path.
            this.theCSVSaveFilePath = Application.persistentDataPath + Path.DirectorySeparatorChar + "OperatePopAdv" + Path.DirectorySeparatorChar;
            this.stringBuilder = new StringBuilder();
            this._strLocalHelpBase = "";
        }
    }
}
