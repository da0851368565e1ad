/*
 * Turns the server's operation-activity message into three sorted activity lists, using two CSV
 * tables that are downloaded and checked by MD5. It also opens the activity panel and tracks
 * draw-card and seven-day-target state. DownloadFile skips the network when the file on disk still
 * hashes to the MD5 cached for its name and version. Otherwise it chains RequestMD5, Callback,
 * RequestDownloadData, DownloadDataCallback and WriteToFile on coroutines, and each path ends in
 * one success or failure callback. When every file in theAllFile_NeedDownload has succeeded,
 * OnDownloadCSVCallback saves the version and UpdateCSVFinish reloads the tables, then calls
 * InitThedynamicOperateActivityData, which consumes theCurMessage once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;
using System.Security.Cryptography;
using System.Linq;
using LiteExtra;
using LiteCommon.Coroutine;
using message;

namespace RENLABEX.Game
{
    public partial class CLogicOperateActivity : CLogicBase
    {
        /// <summary>
        /// 排序
        /// </summary>
        /// <returns></returns>
	    private int SortTheList(OperationActivityInfo a , OperationActivityInfo b)
	    {
            // Equal orders return 0. List.Sort is not stable, so ties may still end up in any
            // order.
            if (a.theOrder == b.theOrder)
            {
                return 0;
            }
            // A negative result puts a first, so the lists end up in ascending theOrder; e.g.
            // orders 3, 1, 2 sort to 1, 2, 3.
            if (a.theOrder < b.theOrder)
		    {
			    return -1;
		    }

		    return 1;
	    }

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitThedynamicOperateActivityData()
        {
            // Consumes theCurMessage once: it is set to null at the end, so a later call without a
            // new message returns here and leaves the three lists untouched.
            if (theCurMessage == null)
            {
                return;
            }
            
            //重置  运营活动
            LT_RegularOperateInfo.Clear();
            // All three lists are cleared before refilling, so each message replaces the previous
            // activities instead of adding to them.
            LT_ServerOpenOperateInfo.Clear();
            LT_ServerMergeOperateInfo.Clear();

            //添加  运营活动
            if (theCurMessage.operateList != null && theCurMessage.operateList.Count > 0)
            {
                for (int i = 0; i < theCurMessage.operateList.Count; i++)
                {
                    //取数据表中的基本数据
                    Data.TheOperateAcivityData dbaseInfo;
                    // Null entries and entries whose operation id has no row in the
                    // TheOperateAcivityData table are skipped without a log, so the table must be
                    // loaded (see UpdateCSVFinish) before this runs.
                    if (theCurMessage.operateList[i] != null && AData<RENLABEX.Data.TheOperateAcivityData>.Dict.TryGetValue(theCurMessage.operateList[i].operation, out dbaseInfo))
                    {
                        //初始化 活动基本数据				
                        OperationActivityInfo aInfo  = new OperationActivityInfo()
                        {
                            activityLeftTime             = theCurMessage.operateList[i].remainTime,
                            ActivityDataID               = dbaseInfo.iId,
                            ActivityTabId                = theCurMessage.operateList[i].activityTabId,
                            theUIMark                    = dbaseInfo.activity_mark,
                            theType                      = (E_Operate_Activity_Type)dbaseInfo.activity_form,
                            theOrder                     = dbaseInfo.figure,
                            isOpen                       = theCurMessage.operateList[i].isOpen,
                            isGetTheDaliyReward          = theCurMessage.operateList[i].dailyReward == 1,

                            //图片
                            TheTitleUrl                  = dbaseInfo.tab_URLpic,
                            TheBg_title_Url              = dbaseInfo.title_URLpic,
                            TheTitleUrl_select           = dbaseInfo.tab_URLpic2,
                            TheBgUrl                     = dbaseInfo.detail_URLpic,
                            theTitleDes                  = dbaseInfo.tab_title,
                            button_function              = dbaseInfo.button_function,
                            button_function_type         = dbaseInfo.button_function_type,
                            //数据
                            dic_theActivityLabIds        = new Dictionary<int, CActivityUITypeInfo>(),
                            activityAutoRefreshTime      = theCurMessage.operateList[i].lastRefreshTime,
                            
                            //功能使用的数据
                            nBigActivityPara             = theCurMessage.operateList[i].operationAddPram,

                            //商店遍历刷新价格处理
                            shopRefreshCost             = theCurMessage.operateList[i].kvv == null ? null : new Data.IdAndIntValue() { nID = theCurMessage.operateList[i].kvv.key, nValue = theCurMessage.operateList[i].kvv.value },
                        };

                        //子活动数据
                        int nmaxCount = 0;
                        // Sub-activity entries are read only when the activity row has a
                        // library_id; otherwise dic_theActivityLabIds stays empty and theCurValue
                        // stays 0.
                        if (dbaseInfo.library_id != null)
                        {
                            for (int j = 0; j < theCurMessage.operateList[i].libList.Count; j++)
                            {
                                Data.TheOperateActivityLibData smallLibData;
                                // This info is kept only when the lib id is found in the
                                // TheOperateActivityLibData table; unmatched entries are dropped
                                // and do not affect the maximum count.
                                theOperationActivityLabInfo tInfo = new theOperationActivityLabInfo();
                                if (AData<Data.TheOperateActivityLibData>.Dict.TryGetValue(theCurMessage.operateList[i].libList[j].operationLib, out smallLibData))
                                {
                                    tInfo.ThesmalLibData = smallLibData;
                                    tInfo.theCount       = theCurMessage.operateList[i].libList[j].count;
                                    tInfo.theLeftCount   = theCurMessage.operateList[i].libList[j].leftCount;

                                    // theCurValue ends as the largest count among matched entries;
                                    // e.g. counts 3, 7 and 5 give 7.
                                    if (nmaxCount < theCurMessage.operateList[i].libList[j].count)
                                    {
                                        nmaxCount = theCurMessage.operateList[i].libList[j].count;
                                    }
                                    
                                    // canGet is cast straight to the enum, so the server's numbers
                                    // must match TheSmallOperate_Activity_Type values.
                                    tInfo.theState       = (TheSmallOperate_Activity_Type)(theCurMessage.operateList[i].libList[j].canGet);

                                    #region 新UI分页 处理数据结构
                                    // Entries with no cUIType still count toward the maximum above
                                    // but are put on no UI page.
                                    if (smallLibData.cUIType != null)  //UI Type  
                                    {
                                        // Pages are keyed by cUIType.nType; the first entry of a
                                        // type creates its page with an empty list, later entries
                                        // of that type append to it.
                                        if (!aInfo.dic_theActivityLabIds.ContainsKey(smallLibData.cUIType.nType))
                                        {
											aInfo.dic_theActivityLabIds.Add(smallLibData.cUIType.nType, new CActivityUITypeInfo(){ltLabInfo = new List<theOperationActivityLabInfo>()});
                                        }
                                        aInfo.dic_theActivityLabIds[smallLibData.cUIType.nType].ltLabInfo.Add(tInfo);
                                        // nRedPointCount counts the page's entries in the CanGet
                                        // state; e.g. two claimable entries on page 3 give that
                                        // page 2.
                                        if (tInfo.theState == TheSmallOperate_Activity_Type.CanGet)
                                        {
                                            aInfo.dic_theActivityLabIds[smallLibData.cUIType.nType].nRedPointCount++;
                                        }

                                    }
                                    #endregion
                                }
                            }

                            //排序UI分页数据
                            aInfo.dic_theActivityLabIds = aInfo.dic_theActivityLabIds
                                                                .OrderBy(p=>p.Key)
                                                                .ToDictionary(o=>o.Key,p=>p.Value);

                            //子活动UI分页数据
                            var enumerator = aInfo.dic_theActivityLabIds.GetEnumerator();
                            // After the pages are rebuilt by inserting them in ascending type
                            // order, each page's list is sorted in place with SortTheLibIDs.
                            while (enumerator.MoveNext())
                            {
                                enumerator.Current.Value.ltLabInfo.Sort(SortTheLibIDs);
                            }

                        }

                        // Assigned even when no sub-activity was read, in which case it is 0.
                        aInfo.theCurValue = nmaxCount;

                        //判断活动分类（根据不同分类添加到不同容器里）
                        if (dbaseInfo.classification == 1)
                        {
                            // classification 1, 3 and 2 choose the list; a row with any other
                            // value is built but added to none of them.
                            LT_ServerOpenOperateInfo.Add(aInfo);
                        }
                        else if (dbaseInfo.classification == 3)
                        {
                            LT_ServerMergeOperateInfo.Add(aInfo);
                        }
                        else if (dbaseInfo.classification == 2)
                        {
                            LT_RegularOperateInfo.Add(aInfo);
                        }                       
                    }
                }
                // Each list is sorted once, after every entry is added, by theOrder through
                // SortTheList.
                LT_ServerOpenOperateInfo.Sort(SortTheList);
                LT_ServerMergeOperateInfo.Sort(SortTheList);
                LT_RegularOperateInfo.Sort(SortTheList);
            }
            else
            {
                // An empty or missing operateList closes the activity panel; the lists have
                // already been cleared at this point.
                moudlePlay.OperateActivityLogic.Close();
            }
            theCurMessage = null;
            // Computed after the lists were refilled or cleared, so it reflects the message just
            // consumed.
            BHaveRegularOperateActivity = (LT_RegularOperateInfo.Count > 0);
            moudlePlay.LogicUi.ChangeRegularOperateActivityFuncBtn(null);
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <returns></returns>
        private int SortTheLibIDs(theOperationActivityLabInfo a, theOperationActivityLabInfo b)
        {
            // Entries not in HaveGet come before HaveGet ones, and ids ascend within each group;
            // e.g. (HaveGet, 2), (CanGet, 5), (CanGet, 3) sorts to 3, 5, 2.
            if (a.theState == TheSmallOperate_Activity_Type.HaveGet && b.theState == TheSmallOperate_Activity_Type.HaveGet)
            {
                //都领取
                if (a.ThesmalLibData.iId > b.ThesmalLibData.iId)
                {
                    return 1;
                }
                else if (a.ThesmalLibData.iId == b.ThesmalLibData.iId)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }

            }
            else if (a.theState != TheSmallOperate_Activity_Type.HaveGet && b.theState == TheSmallOperate_Activity_Type.HaveGet)
            {
                //已领取靠后 A排在B后
                return -1;
            }
            else if (a.theState == TheSmallOperate_Activity_Type.HaveGet && b.theState != TheSmallOperate_Activity_Type.HaveGet)
            {
                //B排在A后
                return 1;
            }
            else if (a.theState != TheSmallOperate_Activity_Type.HaveGet && b.theState != TheSmallOperate_Activity_Type.HaveGet)
            {
                //都是 非领取
                if (a.ThesmalLibData.iId > b.ThesmalLibData.iId)
                {
                    return 1;
                }
                else if (a.ThesmalLibData.iId == b.ThesmalLibData.iId)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }

            }

            //其他情况
            return 0;
        }
        #region 当前版本信息
        /// <summary>
        /// Reads and writes the stored activity data version through a local setting keyed with the
        /// RoleId, so each role keeps its own version and an unset one reads as empty.
        /// </summary>
        public string ActiveVerion
        {
            get
            {
                return GetTheCurOperateActivityVersion();
            }
            set
            {
                SetTheCurOperateActivityVersion(value);
            }
        }

        #endregion

        #region 下载文件
        
        /// <summary>
        /// Downloads both activity CSV tables from _url + "/" + version + "/" + file name into
        /// theCSVSaveFilePath, with OnDownloadCSVCallback collecting the results. Both names go
        /// into the pending list before either download starts because DownloadFile can report a
        /// cached file's success synchronously. The callback treats an empty list as all done, so
        /// adding names one at a time could finish after only the first file.
        /// </summary>
        private void GetTheFullDownloadPath(string _url, string _theveion)
        {
            theAllFile_NeedDownload.Clear();       //重置

            //添加下载文件
            theAllFile_NeedDownload.Add(theActivityCSVData);           
            theAllFile_NeedDownload.Add(theActivityLibCSVData);

            //开始下载运营活动数据表
            string url                  = _url + "/" + _theveion + "/" + theActivityCSVData;
            string FullFilePath         = theCSVSaveFilePath + theActivityCSVData;
            // The 5 retries are one budget shared by this download's MD5 request and its file
            // request; see RequestMD5.
            DownloadFile(url, FullFilePath, theActivityCSVData, 5, _theveion, OnDownloadCSVCallback);

            url                         = _url + "/" + _theveion + "/" + theActivityLibCSVData;
            FullFilePath                = theCSVSaveFilePath + theActivityLibCSVData;
            DownloadFile(url, FullFilePath, theActivityLibCSVData, 5, _theveion, OnDownloadCSVCallback);
        }

        /// <summary>
        /// 获取渠道资源服务器URL
        /// </summary>
        /// <param name="_thePoinType"></param>
        /// <returns></returns>
        private string GetTheUrlPathOfThechannel(E_Operate_ChannelType _thePoinType)
        {
            // Returns a fixed base URL only for the inspect channel; every other channel gets an
            // empty string.
            string      tStr = "";
            if (_thePoinType == E_Operate_ChannelType.inspect)    //测试渠道需要的运营活动数据存放目录
            {
                tStr = "http://builder@203.0.113.41/";
            }
            return tStr;
        }

        /// <summary>
        /// 获取不同渠道资源所在的位置
        /// </summary>
        /// <param name="_thePoinType"></param>
        /// <returns></returns>
        private string GetThePathOfTheFile(E_Operate_ChannelType _thePoinType)
        {
            // Returns the test activity sub-directory for the inspect channel and an empty string
            // for every other channel.
            string      tStr = "" ;
            if (_thePoinType == E_Operate_ChannelType.inspect)    //测试渠道需要的运营活动数据存放目录
            {           
                tStr        = "/test_activity";
            }
            return tStr;
        }

        /// <summary>  下载文件
        /// _Url : 下载URL路径
        /// _SaveFilePath : 保存到本地的路径
        /// _FileName : 文件名
        /// _RetryCount : 重试n次，比如 3次重连
        /// _Version : 文件版本
        /// _Callback : 下载回调
        /// </summary>
        public void DownloadFile(string _Url, string _SaveFilePath, string _FileName, int _RetryCount, string _Version, Action<bool, string> _Callback)
        {
            // The expected MD5 comes from the same URL with .md5 appended; this info object
            // carries the retry budget, the target path and the callback through every later
            // coroutine.
            DownLondContentInfo tInfo =     new DownLondContentInfo() { url = _Url, md5Url = _Url + ".md5",
                                                                        saveFilePath = _SaveFilePath, 
                                                                        retryCount = _RetryCount,
                                                                        fileName      = _FileName,
                                                                        call          = _Callback,
                                                                        version       = _Version,
                                                                        };
            //先检查 本地存不存在
            if (CheckLocalFile(tInfo.saveFilePath, tInfo.fileName, tInfo.version) == true)
            {
                // A local file that matches the cached MD5 completes synchronously, before this
                // method returns, with no network request.
                tInfo.call.Invoke(true, tInfo.fileName);
                return;
            }


            CoroutineManager.Instance.StartCoroutine(RequestMD5(tInfo));
        }

        /// <summary> 校验文件
        /// _MD5 : 这个是web端获取到的md5， 
        /// _Info: 是下载文件的基本配置
        /// </summary>
        private void Callback(string _MD5, DownLondContentInfo _Info)
        {
            // A null MD5 comes only from RequestMD5 running out of retries and is reported as
            // failure.
            if (_MD5 != null)
            {
                _Info.md5 = _MD5;
                // The new MD5 is cached before the file is downloaded, so if the download or the
                // write then fails, the old file will not match it and the next DownloadFile
                // fetches again.
                SetCacheMD5ByFileNameAndVersion(_Info.fileName, _Info.version, _MD5);
                CoroutineManager.Instance.StartCoroutine(RequestDownloadData(_Info));
            }
            else
            {
                _Info.call.Invoke(false, _Info.fileName);
            }
        }

        /// <summary>  下载数据经行对比
        /// fileData : 文件数据
        /// _Info: 是下载文件的基本配置
        /// </summary>
        private void DownloadDataCallback(byte[] bytes, DownLondContentInfo _Info)
        {
            // Null bytes mean the download ran out of retries; otherwise success depends on the
            // write and MD5 check in WriteToFile.
            if (bytes != null)
            {
                if (WriteToFile(bytes, _Info) == true)
                {
                    _Info.call.Invoke(true, _Info.fileName);
                }
                else
                {
                    _Info.call.Invoke(false, _Info.fileName);
                }
            }
            else
            {
                _Info.call.Invoke(false, _Info.fileName);
            }            
        }

        /// <summary>
        /// 请求 MD5 校验。
        /// </summary>
        /// <param name="_Info"></param>
        /// <returns></returns>
        IEnumerator RequestMD5(DownLondContentInfo _Info)
        {
            // The response text is used as the expected hash as it stands and compared later
            // without regard to case.
            WWW ret = new WWW(_Info.md5Url);
            yield return ret;
            if (string.IsNullOrEmpty(ret.error))
            {
                Callback(ret.text, _Info);
            }
            else
            {
                // On error a new coroutine retries while retryCount is still at least 0,
                // decrementing first. Starting from 5, this allows 6 retries and 7 attempts in
                // all, and retries spent here are no longer available to RequestDownloadData.
                if (_Info.retryCount >= 0)
                {
                    _Info.retryCount--;
                    CoroutineManager.Instance.StartCoroutine(RequestMD5(_Info));
                }
                else
                {
                    Callback(null, _Info);
                }
            }
        }

        /// <summary>
        /// 请求下载文件
        /// </summary>
        /// <param name="_Info"></param>
        /// <returns></returns>
        IEnumerator RequestDownloadData(DownLondContentInfo _Info)
        {
            WWW ret = new WWW(_Info.url);
            yield return ret;
            if (string.IsNullOrEmpty(ret.error))
            {
                DownloadDataCallback(ret.bytes, _Info);
            }
            else
            {
                // Same retry rule as RequestMD5, continuing from the retryCount the MD5 step left;
                // e.g. if the MD5 step used 2 retries, 3 remains and 4 more attempts follow the
                // first failure here.
                if (_Info.retryCount >= 0)
                {
                    _Info.retryCount--;
                    CoroutineManager.Instance.StartCoroutine(RequestDownloadData(_Info));
                }
                else
                {
                    DownloadDataCallback(null, _Info);
                }
            }
        }



        /// <summary>
        /// 写入到本地文件。
        /// </summary>
        /// <param name="_Data"></param>
        /// <param name="_Info"></param>
        /// <returns></returns>
        private bool WriteToFile(byte[] _Data, DownLondContentInfo _Info)
        {
            try
            {
                string saveFilePath = _Info.saveFilePath;
                // The directory is found by removing the file name from the full path and is
                // created if missing.
                if (!Directory.Exists(saveFilePath.Replace(_Info.fileName, "")))
                {
                    Directory.CreateDirectory(saveFilePath.Replace(_Info.fileName, ""));
                }

                // FileMode.Create truncates any existing file, so if the check below fails, the
                // new unverified bytes stay on disk.
                using (FileStream fileStream = new FileStream(saveFilePath, FileMode.Create, FileAccess.ReadWrite))
                {
                    fileStream.Write(_Data, 0, _Data.Length);
                    fileStream.Close();
                }
                //校验本地文件的md5值
                return GetMD5(saveFilePath).ToLower().Equals(_Info.md5.ToLower());
            }
            catch (Exception e)
            {
                // Any IO or hashing exception is logged and reported as failure.
                LiteCommon.BLog.E(this, e.ToString());
                return false;
            }
        }

        /// <summary>
        /// 本地获取MD5.
        /// </summary>
        /// <param name="_ImageFullName"></param>
        /// <returns></returns>
        public string GetMD5(string _ImageFullName)
        {
            // A missing file gives an empty string, which fails the comparison against the
            // non-empty cached MD5 in CheckLocalFile.
            if (!File.Exists(_ImageFullName))
            {
                return "";
            }


            byte[] btFile;
            using (MD5CryptoServiceProvider fileToMD5 = new MD5CryptoServiceProvider())
            using (FileStream fs = new FileStream(_ImageFullName, FileMode.Open))
            {
                btFile = fileToMD5.ComputeHash(fs);
            }

            // The shared stringBuilder is reset before use, so this result must be read before the
            // next GetMD5 call. Each hash byte becomes two lowercase hex digits, 32 characters for
            // an MD5.
            stringBuilder.Length = 0;
            for (int i = 0; i < btFile.Length; i++)
            {
                stringBuilder.Append(btFile[i].ToString("x2"));
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// 检查本地文件的md5值
        /// </summary>
        /// <param name="_FullPath"></param>
        /// <param name="_FileName"></param>
        /// <param name="_Version"></param>
        /// <returns></returns>
        private bool CheckLocalFile(string _FullPath, string _FileName, string _Version)
        {
            // With no cached MD5 for this name and version the method returns false, so
            // DownloadFile goes to the network.
            string tMd5Val = GetCacheMD5ByFileNameAndVersion(_FileName, _Version);
            if (String.IsNullOrEmpty(tMd5Val) == true)
            {
                return false;
            }
            else
            {
                return GetMD5(_FullPath).ToLower().Equals(tMd5Val.ToLower());
            }
        }

        /// <summary>
        /// 根据文件名和版本号取MD5配置文件里的值
        /// </summary>
        private string GetCacheMD5ByFileNameAndVersion(string _FileName, string _Version)
        {
            // The key joins file name and version; e.g. a.csv at version 3 uses
            // FileName_a.csv_Version_3, so every version has its own cached MD5.
            return RENLABEX.Engine.LocalSettingHelper.GetString("FileName_" + _FileName + "_Version_" + _Version, "");
        }

        /// <summary>
        /// 根据文件名和版本号设置MD5配置文件里的值
        /// </summary>
        /// <param name="_FileName"></param>
        /// <param name="_Version"></param>
        /// <param name="_MD5"></param>
        private void SetCacheMD5ByFileNameAndVersion(string _FileName, string _Version, string _MD5)
        {
            RENLABEX.Engine.LocalSettingHelper.SetString("FileName_" + _FileName + "_Version_" + _Version, _MD5);
        }
        #endregion

        #region  本地缓存相关
        /// <summary>
        /// 设置运营活动跟新版本
        /// </summary>
        /// <param name="version"></param>
        private void SetTheCurOperateActivityVersion(string version)
        {
            RENLABEX.Engine.LocalSettingHelper.SetString("YLCS_OperateActivity_Version" + moudlePlay.RoleInfo.RoleId, version);
        }

        /// <summary>
        /// 获取本地运营活动的版本号
        /// </summary>
        /// <returns></returns>
        private string GetTheCurOperateActivityVersion()
        {
            return RENLABEX.Engine.LocalSettingHelper.GetString("YLCS_OperateActivity_Version" + moudlePlay.RoleInfo.RoleId, "");
        }
        #endregion
        #region 打开
        /// <summary>
        /// 开启运营活动
        /// </summary> 
        /// <param name="_type"></param>
        public void OpenTheOperateDesigner(int _type = 1, E_OperationalType _classification = E_OperationalType.REGULARITY)
        {
            // On a battle server the panel is not opened and a notice is shown instead.
            if (!moudlePlay.bInBattleServer)
            {
                
                CurOperationalType = _classification;
                    
                moudlePlay.OperateActivityLogic.OpenType(_type);
                // The award check timer is reset and StartCheckAwardTimer is hooked to the panel's
                // close event, so checking resumes once the panel is closed.
                bNeedCheck          = false;
                fCheckTimerTime     = fConstTimerTime;
                moudlePlay.OperateActivityLogic.EventClose                  += StartCheckAwardTimer;

                //红点处理
                //清除红点标签
                if (CurOperationalType == E_OperationalType.SERVEROPEN)
                {
                    // Only the award flag of the opened classification is cleared; the notice is
                    // added back below if another flag is still set.
                    bHaveServerOpenAward              = false;
                }
                else if (CurOperationalType == E_OperationalType.SERVERMERGE)
                {
                    bHaveServerMergeAward             = false;
                }
                else if (CurOperationalType == E_OperationalType.REGULARITY)
                {
                    bHaveRegularityAward              = false;
                }

                // The toolbar notice is removed whenever the type is not the enum's zero value,
                // then added again only if some award flag remains true.
                if (CurOperationalType != default(E_OperationalType))
                {
                    //重置工具栏里的提示
                    moudlePlay.UiMainNoticeLogic.RemoveNotice(RENLABEX.Ui.NoticType.OperationActivityAward);                
                }

                if (bHaveServerOpenAward || bHaveServerMergeAward || bHaveRegularityAward)
                {
                    AddOperationNotice();
                }

                // The seven-day request gets 1 for REGULARITY and 0 for every other
                // classification.
                int nRealType = (_classification == E_OperationalType.REGULARITY) ? 1 : 0;
                RequestSevenDayTargetData(nRealType);

                //请求抽卡数据
                AskDrawInfo();

                SendOperateLog(0);

            }
            else
            {
                moudlePlay.ShowNotice(90098884, 0);
            }
        }
        #endregion

        #region 文件资源下载

        /// <summary>
        /// Each success removes that file from the pending list; when the last one succeeds,
        /// theActiveVerion_cache is saved as the version and the tables are reloaded. A failure
        /// logs the file name and closes the panel without saving the version.
        /// </summary>
        private void OnDownloadCSVCallback(bool _Succ, string _FileName)
        {
            if (_Succ)
            {
                theAllFile_NeedDownload.Remove(_FileName);
                if (theAllFile_NeedDownload.Count <= 0)
                {
                    //记录当前运营活动数据版本
                    ActiveVerion = theActiveVerion_cache;
                    //重新加载一遍运营活动数据表
                    UpdateCSVFinish(ActiveVerion, false);
                }
            }
            else
            {
                LiteCommon.BLog.E(this, "下载Data文件异常:" + _FileName);
                moudlePlay.OperateActivityLogic.Close();
            }
        }
        /// <summary>
        /// 数据文件加载回调
        /// </summary>
        /// <param name="_Version"></param>
        /// <param name="isCacheTheData"></param>
        private void UpdateCSVFinish(string _Version, bool isCacheTheData = false)
        {
            //resset 重新加载
            if (!isCacheTheData || !m_bHaveFirstLoadOperatData)
            {
                //卸载已有数据
                AData<RENLABEX.Data.TheOperateActivityLibData>.UnLoad();
                // The tables are reloaded unless isCacheTheData is true and a first load has
                // already happened; the download path passes false, so it always reloads. Both
                // tables are unloaded before either is loaded again from theCSVSaveFilePath.
                AData<RENLABEX.Data.TheOperateAcivityData>.UnLoad();


                //重新加在数据表
                AData<RENLABEX.Data.TheOperateAcivityData>.LoadByFullPath(theCSVSaveFilePath + theActivityCSVData);
                AData<RENLABEX.Data.TheOperateActivityLibData>.LoadByFullPath(theCSVSaveFilePath + theActivityLibCSVData);
                
                m_bHaveFirstLoadOperatData = true;
            }
            
            //初始化运营活动的数据
            InitThedynamicOperateActivityData();
            // Raised with true after InitThedynamicOperateActivityData, even when theCurMessage
            // was null and nothing was rebuilt.
            if (theDataLoadFinish != null)
            {
                theDataLoadFinish(true);
            }

        }    
        #endregion

        #region 抽卡活动
        /// <summary>
        /// Created on first access and reused afterward.
        /// </summary>
        public Ui.UiDrawResultLogic DrawResultLogic
        {
            get
            {
                if(mDrawResultLogic == null)
                {
                    mDrawResultLogic = new Ui.UiDrawResultLogic();
                }
                return mDrawResultLogic;
            }
        }
        
        /// <summary>
        /// Stays null until the first draw-info reply reaches OnSetDrawInfo; OnDrawResult,
        /// OnActiveResult, UpdateDrawCD and ReSetDrawRedPoint check it before use.
        /// </summary>
        public CDrawInfo mDrawInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// Sends the draw-info request; OnSetDrawInfo handles the reply.
        /// </summary>
        public void AskDrawInfo()
        {
            CReqDrawInfoMsg1549 msg = new CReqDrawInfoMsg1549();
            RENLABEX.Net.ATPackage.Instance.SendToServer(msg, moudlePlay.Master.NetGame, null);	 // 请求抽卡数据
        }
        
        /// <summary>
        /// The first reply creates mDrawInfo and fills its base data from the DrawData row
        /// DrawDataId when that row exists. Left draws are total minus drawCount; e.g. 10 total and
        /// 3 drawn leave 7. The countdown starts only when remainTime is above 0, and listeners are
        /// notified with 0.
        /// </summary>
        public void OnSetDrawInfo(SDrawInfo1269 _msg)
        {
            if(mDrawInfo == null)
            {
                mDrawInfo = new CDrawInfo();
                Data.DrawData tDrawData;
                if (AData<Data.DrawData>.Dict.TryGetValue(DrawDataId, out tDrawData))
                {
                    mDrawInfo.SetDrawBaseInfo(tDrawData);
                }
            }
            fCDTime = 0f;
            mDrawInfo.MSRemainTime = _msg.remainTime;
            mDrawInfo.nCurLeftDrawTime = mDrawInfo.nTotalDrawTimes - _msg.drawCount;
            mDrawInfo.bDayAwardState = (_msg.dailyReward == 1);

            if (_msg.remainTime > 0)
            {
                bNeedUpdateDrawCD = true;
            }

            if(RefreshDrawNoity != null)
            {
                RefreshDrawNoity(0);
            }
            if(RedPointAction != null)
            {
                RedPointAction();
            }

            //刷新红点状态
            ReSetDrawRedPoint();
        }
        
        /// <summary>
        /// On rst 0, updates left draws and passes the award at index drawCount - 1 and drawLevel
        /// to the result window, then notifies with 1; e.g. the first draw (drawCount 1) reads
        /// index 0. Any other rst is only logged.
        /// </summary>
        private void OnDrawResult(SDoDrawRst1273 _msg)
        {
            if (_msg.rst == 0)
            {
                if (mDrawInfo != null)
                {
                    mDrawInfo.nCurLeftDrawTime = mDrawInfo.nTotalDrawTimes - _msg.drawCount;
                    DrawResultLogic.SetData(mDrawInfo.GetDrawAwardNum((_msg.drawCount - 1), _msg.drawLevel), _msg.drawLevel);
                    if (RefreshDrawNoity != null)
                    {
                        RefreshDrawNoity(1);
                    }
                    //刷新红点状态
                    ReSetDrawRedPoint();
                }
            }
            else
            {
                LiteCommon.BLog.E(this, "DBG:error :" + _msg.rst);
            }
        }
        
        /// <summary>
        /// On rst 0, updates left draws and remaining time, notifies with 2 and restarts the
        /// countdown from a fresh second; any other rst is only logged.
        /// </summary>
        private void OnActiveResult(SBuyDrawRst1271 _msg)
        {
            if (_msg.rst == 0)
            {
                if (mDrawInfo != null)
                {
                    mDrawInfo.nCurLeftDrawTime = mDrawInfo.nTotalDrawTimes - _msg.drawCount;
                    mDrawInfo.MSRemainTime = _msg.remainTime;
                }
                if (RefreshDrawNoity != null)
                {
                    RefreshDrawNoity(2);
                }

                bNeedUpdateDrawCD = true;
                fCDTime = 0f;
            }
            else
            {
                LiteCommon.BLog.E(this, "DBG:error :" + _msg.rst);
            }
        }
        
        /// <summary>
        /// On rst 0, marks the daily award as taken and notifies with 0 and RedPointAction; any
        /// other rst is only logged.
        /// </summary>
        private void OnGetDayAward(SReceiveDrawDailyReward1275 _msg)
        {
            if (_msg.rst == 0)
            {
                mDrawInfo.bDayAwardState = true;
                if (RefreshDrawNoity != null)
                {
                    RefreshDrawNoity(0);
                }
                if (RedPointAction != null)
                {
                    RedPointAction();
                }
            }
            else
            {
                LiteCommon.BLog.E(this, "DBG:error :" + _msg.rst);
            }
        }
        
        public void OpenDrawResultWindow()
        {
            DrawResultLogic.Open();
        }

        /// <summary>
        /// Counts MSRemainTime down by 1000 ms at most once per call, while the countdown flag is
        /// set and draws remain. Leftover time carries over in fCDTime; e.g. 0.4 s frames give 0.4,
        /// 0.8, 1.2, then 1000 ms is subtracted and 0.2 kept. When MSRemainTime is 0 or below, the
        /// call clamps it to 0, stops the countdown and raises OnDrawCDEndNofity.
        /// </summary>
        private void UpdateDrawCD(float fDeltaTime)
        {
            if (bNeedUpdateDrawCD && mDrawInfo != null && mDrawInfo.nCurLeftDrawTime > 0)
            {
                if (mDrawInfo.MSRemainTime > 0)
                {
                    fCDTime += fDeltaTime;
                    if (fCDTime >= 1)
                    {
                        fCDTime -= 1f;
                        mDrawInfo.MSRemainTime -= 1000;
                    }
                }
                else
                {
                    mDrawInfo.MSRemainTime = 0;
                    fCDTime = 0f;
                    bNeedUpdateDrawCD = false;
                    if (OnDrawCDEndNofity != null)
                    {
                        OnDrawCDEndNofity();
                    }
                }
            }
        }
        #endregion

        #region 重置 抽卡功能的 红点逻辑
        /// <summary>
        /// 重置 抽卡功能的 红点逻辑
        /// </summary>
        public void ReSetDrawRedPoint()
        {
            // Does nothing until draw info has arrived; after that the flag follows GetCanDraw and
            // is pushed to the DarwPanel red point.
            if (mDrawInfo == null)
            {
                return;
            }
            bShowDrawRedPoint = mDrawInfo.GetCanDraw();                                 //满足条件 出现红点
            CGameMaster.Instance.MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.DarwPanel, bShowDrawRedPoint);
        }

        #endregion

        #region ====================== 7天福利 ======================//
        /// <summary>
        /// True as soon as any day's CheckRedPoint returns true; null or empty day data gives
        /// false.
        /// </summary>
        public bool bSevenDayTargetTitleRedPoint
        {
            get
            {
                bool tShowRedPoint = false;
                if (dic_7DaysTarget != null)
                {
                    var pnm = dic_7DaysTarget.GetEnumerator();
                    while (pnm.MoveNext())
                    {
                        tShowRedPoint = pnm.Current.Value.CheckRedPoint();
                        if (tShowRedPoint)
                        {
                            break;
                        }
                    }
                }
                return tShowRedPoint;
            }
        }
        public int nCurDay
        {
            get;
            private set;
        }
        public int nCurPercent
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Clears the contents but keeps dic_7DaysTarget non-null, so the early return in
        /// PraseCSVData still applies after this runs.
        /// </summary>
        void RleaseSevenDayTarget()
        {
            if (dic_7DaysTarget != null)
            {
                dic_7DaysTarget.Clear();
            }
            if(lt7DaysGift != null)
            {
                lt7DaysGift.Clear();
            }
            nCurDay = 0;
            nCurPercent = 0;
        }
        /// <summary>
        /// Builds the day table once from DailyTargetData, grouping rows by nDay. Targets are added
        /// once per id with progress 0 and state -1. nDay and nRedPointType come from the last row
        /// of a day, and DailyGift takes the first row's iId. E.g. rows 11 (day 1, targets 1, 2)
        /// and 12 (day 1, targets 2, 3) give day 1 targets 1, 2, 3 and gift 11, with first and last
        /// following the table's enumeration order.
        /// </summary>
        void PraseCSVData()
        {
            if (dic_7DaysTarget != null)
            {
                return;
            }
            dic_7DaysTarget = new Dictionary<int, CDailyTargetInfo>();
            nCurDay = 0;
            var pmn = AData<Data.DailyTargetData>.Dict.Values.GetEnumerator();
            while (pmn.MoveNext())
            {
                var config = pmn.Current;
                if (config != null)
                {
                    CDailyTargetInfo tDailyInfo;
                    if (!dic_7DaysTarget.ContainsKey(config.nDay))
                    {
                        tDailyInfo = new CDailyTargetInfo();
                        dic_7DaysTarget.Add(config.nDay, tDailyInfo); 
                    }
                    else
                    {
                        tDailyInfo = dic_7DaysTarget[config.nDay];
                    }

                    tDailyInfo.nDay = config.nDay;
                    tDailyInfo.nRedPointType = config.nRedPointID;

                    if (tDailyInfo.lt_TodayTarget == null)
                    {
                        tDailyInfo.lt_TodayTarget = new List<CSingleTargerInfo>();
                    }
                    CSingleTargerInfo tTargetInfo;                    
                    for (int i = 0; i < config.arrDailyTargetId.Length; i++)
                    {
                        tTargetInfo = tDailyInfo.lt_TodayTarget.Find(p => p.nID == config.arrDailyTargetId[i]);
                        if (tTargetInfo == null)
                        {
                            tTargetInfo = new CSingleTargerInfo();
                            tTargetInfo.nID = config.arrDailyTargetId[i];
                            tTargetInfo.nProgress = 0;
                            tTargetInfo.nState = -1;
                            tDailyInfo.lt_TodayTarget.Add(tTargetInfo);
                        }
                    }

                    if (tDailyInfo.lt_GrowTarget == null)
                    {
                        tDailyInfo.lt_GrowTarget = new List<CSingleTargerInfo>();
                    }
                    CSingleTargerInfo tGrowInfo;
                    for (int i = 0; i < config.arrGrowTargetId.Length; i++)
                    {
                        tGrowInfo = tDailyInfo.lt_GrowTarget.Find(p => p.nID == config.arrGrowTargetId[i]);
                        if (tGrowInfo == null)
                        {
                            tGrowInfo = new CSingleTargerInfo();
                            tGrowInfo.nID = config.arrGrowTargetId[i];
                            tGrowInfo.nProgress = 0;
                            tGrowInfo.nState = -1;
                            tDailyInfo.lt_GrowTarget.Add(tGrowInfo);
                        }
                    }

                    if(tDailyInfo.DailyGift == null)
                    {
                        tDailyInfo.DailyGift = new CTargetGiftInfo();
                        tDailyInfo.DailyGift.nID = pmn.Current.iId;
                        tDailyInfo.DailyGift.nState = -1;
                    }
                }
            }
        }

        #endregion
    }
}
