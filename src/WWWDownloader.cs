/*
 * Runs one HTTP download at a time as a coroutine on this component and reports the result through
 * a DownLoadFinish callback. Download fetches a URL in a single request and hands back its bytes.
 * DownloadWithContinue fetches a file in ranged chunks into a .temp file under the app base path.
 * It resumes an earlier attempt when the MD5 recorded in a sidecar file matches, retries failed
 * chunks and then switches to a backup URL, and finally checks the file's MD5. m_bFree guards both
 * entry points and is set back by the code that delivers the result. Update forwards Progress to
 * the progress callback each frame while one is set.
 */
using UnityEngine;
using System;
using LiteCommon;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Cryptography;

//自定义的WWW类，可以处理HTTPS的网络请求
public class WWWDownloader : MonoBehaviour
{
    //下载Complete回调
    public delegate void DownLoadFinish(DownloadInfo _Info);

    public delegate void RequestFinish(byte[] bytes, string fileName, bool isBreakpointResume, bool bUsedBackUpUrl);

    public RequestFinish OnRequestFinishCallBack = null;

    //下载Complete回调
    DownLoadFinish OnLoadFinish = null;

    public delegate void DelegateChangeProcess(float _Process);
    //下载进度改变回调
    DelegateChangeProcess OnChangeProcess = null;

    public bool Free
    {
        get
        {
            return m_bFree;
        }
    }

    /// <summary>
    /// Returns the fraction complete, from 0 to 1, for whichever mode is running, and 0 when no
    /// request exists, including between chunks.
    /// </summary>
    public float Progress
    {
        get
        {
            if (m_iWWW == null)
            {
                return 0;
            }

            // In chunk mode this adds the bytes already written to the finished share of the
            // current chunk. For example, with 20 MiB written, a 5 MiB last chunk at half progress
            // and 25 MiB in total, the result is (20971520 + 2621440) / 26214400 = 0.9.
            if (m_bContinue)
            {
                // Guards the division before the total is known, which is the case just after a
                // chunked download starts.
                if (m_nContinueTotal <= 0)
                {
                    return 0;
                }
                float nProcess = (float)m_nChunk * m_iWWW.progress;
                return (m_nContinueDownloaded + nProcess) / m_nContinueTotal;
            }
            else
            {
                return m_iWWW.progress;
            }
        }
    }
    [SerializeField]
    private bool m_bFree = true;
    /// <summary>
    /// Number of failed attempts allowed on one URL before the download switches to the backup URL
    /// or gives up.
    /// </summary>
    const int MAX_ERROR_COUNT = 3;
    /// <summary>
    /// Size of each ranged request: 10485760 bytes.
    /// </summary>
    const int CHUNK_SIZE = 1024 * 1024 * 10;
    /// <summary>
    /// Number of seconds a chunk request may go without any progress before it counts as failed.
    /// </summary>
    const float REQUEST_TIMEOUT = 10.0f;
    private WWW m_iWWW;

    //是否断点续传
    private bool m_bContinue = false;

    /// <summary>
    /// Expected byte count of the current chunk request, which Progress uses to scale the request's
    /// own progress.
    /// </summary>
    private long m_nChunk = 0;
    private long m_nContinueTotal = 0;
    private long m_nContinueDownloaded = 0;

    /// <summary>
    /// Download
    /// </summary>
    /// <param name="_Path"></param>
    /// <param name="_Callback"></param>
    /// <param name="_ChangeProcess"></param>
    public bool Download(string _Path, DownLoadFinish _Callback, DelegateChangeProcess _ChangeProcess = null)
    {
        // A busy downloader returns false and queues nothing, so the caller must try again later.
        if (!m_bFree)
        {
            return false;
        }
        OnLoadFinish = _Callback;
        OnChangeProcess = _ChangeProcess;

        // StartCoroutine runs Run up to its first yield immediately, so m_bFree is already false
        // when this returns true.
        StartCoroutine(Run(_Path));
        return true;
    }


    /// <summary>
    /// 带断点续传和分块下载的下载接口
    /// </summary>
    /// <param name="_Path"></param>
    /// <param name="strBackupUrl"></param>
    /// <param name="strFileName"></param>
    /// <param name="strMD5"></param>
    /// <param name="nFileSize"></param>
    /// <param name="_Callback"></param>
    /// <param name="_ChangeProcess"></param>
    /// <returns></returns>
    public bool DownloadWithContinue(string _Path, string strBackupUrl, string strFileName, string strMD5, long nFileSize, DownLoadFinish _Callback, DelegateChangeProcess _ChangeProcess = null)
    {
        if (!m_bFree)
        {
            return false;
        }
        OnLoadFinish = _Callback;
        OnChangeProcess = _ChangeProcess;

        StartCoroutine(RunWithContinue(_Path, strBackupUrl, strFileName, strMD5, nFileSize));
        return true;
    }

    //普通的下载接口
    IEnumerator Run(string strUrl)
    {
        m_bFree = false;
        m_bContinue = false;
        // Clearing m_bContinue makes Progress report this single request's own progress.
        m_iWWW = new WWW(strUrl);
        yield return m_iWWW;
        // The bytes are copied only when there is no error; the URL and the error are copied in
        // every case.
        if (m_iWWW.isDone == true)
        {
            DownloadInfo _Info = new DownloadInfo();
            if (m_iWWW.error == null)
            {
                _Info.m_Data = m_iWWW.bytes;
            }
            _Info.m_Url = m_iWWW.url;
            _Info.m_Error = m_iWWW.error;

            // An exception thrown by the callback is logged, so the cleanup below still runs.
            try
            {
                if (OnLoadFinish != null)
                {
                    OnLoadFinish(_Info);
                }
            }
            catch (Exception ex)
            {
                BLog.E(this, ex.Message);
            }
            // The reset happens after the callback, so a Download call made from inside the
            // callback returns false.
            m_iWWW.Dispose();
            m_iWWW = null;
            m_bFree = true;
            OnChangeProcess = null;
            OnLoadFinish = null;
        }
    }

    //带断点续传和分块下载的接口
    IEnumerator RunWithContinue(string strUrl, string strBackUpUrl, string strFileName, string strMD5, long nFileSize)
    {

        m_bFree = false;
        m_nContinueDownloaded = 0;
        m_nContinueTotal = 0;
        m_iWWW = null;
        // Switches Progress and Update to whole-file mode. Nothing in this method clears it again;
        // Run clears it for plain downloads.
        m_bContinue = true;

        long nFileTotalLength = nFileSize;
        // Backslashes become forward slashes in all three strings. strBackUpUrl must therefore be
        // non-null, even when there is no backup URL.
        strUrl = strUrl.Replace("\\", "/");
        strBackUpUrl = strBackUpUrl.Replace("\\", "/");
        strFileName = strFileName.Replace("\\", "/");

        // The data goes to the .temp file, and the .temp.version sidecar holds the MD5 that the
        // data belongs to.
        string tempFile = APPPATH.AppBasePath + "/" + strFileName + ".temp";
        string tempVersionFile = APPPATH.AppBasePath + "/" + strFileName + ".temp.version";

        int startPos = 0;
        {
            FileStream fsTmpFile = null;

            startPos = 0;

            /**
             *  初始化ftempFile
             */
            try
            {
                /**
                 * 回话有效，可续传，获取起始位置，
                 * 回话无效，重新建立，起始位置为0
                 */
                bool isSessionValid = false;

                // A session can be resumed only if the sidecar's first line equals strMD5,
                // ignoring case.
                if (File.Exists(tempVersionFile))
                {
                    StreamReader fr = new StreamReader(tempVersionFile);
                    string lastMD5 = fr.ReadLine();
                    fr.Close();
                    if (string.Equals(strMD5, lastMD5, StringComparison.OrdinalIgnoreCase))
                    {
                        isSessionValid = true;
                    }
                }


                if (isSessionValid)
                {
                    if (fsTmpFile != null)
                    {
                        fsTmpFile.Close();
                    }
                    if (File.Exists(tempFile) == false)
                    {
                        fsTmpFile = new FileStream(tempFile, FileMode.Create);
                    }
                    else
                    {
                        // Resuming opens the file in append mode and starts at its current length;
                        // for example, 30 MiB already on disk makes the next range start at
                        // 31457280.
                        fsTmpFile = File.Open(tempFile, System.IO.FileMode.Append);
                        startPos = (int)fsTmpFile.Length;
                    }

                    // A temp file longer than the expected size cannot be part of this file, so it
                    // is truncated and the download restarts from zero.
                    if (startPos > nFileTotalLength)
                    {
                        fsTmpFile.Close();
                        fsTmpFile = File.Create(tempFile);
                        startPos = 0;
                    }
                }
                else
                {
                    // A new session first ensures the sidecar's directory exists, so file names
                    // with subfolders work; the temp file lives in the same directory.
                    int nLastIndex = tempVersionFile.LastIndexOf("/");
                    string strDir = "";
                    if (nLastIndex >= 0)
                    {
                        strDir = tempVersionFile.Substring(0, nLastIndex);
                        if (!Directory.Exists(strDir))
                        {
                            Directory.CreateDirectory(strDir);
                        }
                    }

                    // The sidecar is created before the old temp data is deleted, and the MD5 is
                    // written into it, so a later call can resume this new session.
                    FileStream tmpfs = File.Create(tempVersionFile);
                    if (File.Exists(tempFile))
                    {
                        File.Delete(tempFile);
                    }
                    fsTmpFile = File.Create(tempFile);

                    StreamWriter sw = new StreamWriter(tmpfs);
                    sw.WriteLine(strMD5);
                    sw.Close();
                    tmpfs.Close();

                }
            }
            catch (Exception e)
            {
                // Any file error here is reported as Error_File_Opra_Exception and ends the
                // download; MakeCallBackInfo marks the downloader free.
                LiteCommon.BLog.E(strFileName + " operation tempversion file fail " + e.Message + e.StackTrace);
                MakeCallBackInfo(null, strUrl, E_UpdateError.Error_File_Opra_Exception.ToString() + strFileName, tempFile);
                m_iWWW = null;
                yield break;
            }


            // The resumed offset seeds Progress, so a resumed download starts at its true fraction
            // rather than at 0.
            m_nContinueDownloaded = startPos;
            m_nContinueTotal = nFileTotalLength;

            bool bUseBackup = false;
            {
                int nErrorCount = 0;
                // Each pass sends one ranged request and appends its body to the file, until the
                // offset reaches the expected size.
                while (nFileTotalLength > startPos)
                {
                    string _url = strUrl;
                    if (bUseBackup)
                    {
                        _url = strBackUpUrl;
                    }
                    Dictionary<string, string> headers = new Dictionary<string, string>();
                    {
                        // The first chunk sends "bytes=0-10485760". m_nChunk is capped at the
                        // bytes still needed; for example, offset 20 MiB of 25 MiB gives 5242880.
                        headers.Add("Range", "bytes=" + startPos + "-" + (startPos + CHUNK_SIZE));
                        if (startPos + CHUNK_SIZE > nFileTotalLength)
                        {
                            m_nChunk = nFileTotalLength - startPos;
                        }
                        else
                        {
                            m_nChunk = CHUNK_SIZE;
                        }
                        m_iWWW = null;

                        m_iWWW = new WWW(_url, null, headers);

                        // The helper can return while the request is still unfinished, and the
                        // next check counts that case as a failure.
                        yield return StartCoroutine(WaitForWWWWithTimeOut(m_iWWW, REQUEST_TIMEOUT));
                        bool HasError = false;
                        // A chunk fails when the request did not finish in time or returned a
                        // non-empty error.
                        if (!m_iWWW.isDone || (m_iWWW.error != null && m_iWWW.error.Length > 0))
                        {
                            string strWWWError = m_iWWW.error;
                            m_iWWW.Dispose();
                            m_iWWW = null;

                            HasError = true;

                            nErrorCount++;
                            // The first two failures retry the same URL after 0.5 seconds. The
                            // third failure switches to the backup URL if one is set and resets
                            // the count. The backup stays in use for every later chunk. Three
                            // failures with no backup left report Error_Request and leave the
                            // loop.
                            if (nErrorCount < MAX_ERROR_COUNT)
                            {
                                //等待0.5秒，网络可能会临时抖动，造成TIME_OUT，可以等待后重试.
                                yield return new WaitForSeconds(0.5f);
                                continue;
                            }
                            else if (bUseBackup == false && strBackUpUrl.Length > 0)
                            {
                                //等待0.5秒，网络可能会临时抖动，造成TIME_OUT，可以等待后重试.
                                yield return new WaitForSeconds(0.5f);
                                bUseBackup = true;
                                nErrorCount = 0;
                                continue;
                            }
                            else
                            {
                                if (strWWWError != null && strWWWError.Contains("java.net.SocketException"))
                                {
                                    //这里用一种特殊的方式，不是报错，让他直接断掉.
                                    yield break;
                                }

                                LiteCommon.BLog.E("WWW Request url error: " + _url);
                                MakeCallBackInfo(null, _url, E_UpdateError.Error_Request.ToString() + strFileName, tempFile);
                                break;
                            }
                        }
                        else
                        {
                            HasError = false;
                        }

                        //如不是错误,则把刚下载的文件段写入temp文件.
                        if (HasError == false)
                        {
                            //设置nErrorCount = 0;解决当下载进度为100%，但温度文件超出要下载大导致文件写失败的异常 
                            nErrorCount = 0;

                            try
                            {
                                // The whole response body is appended, whatever its length.
                                fsTmpFile.Write(m_iWWW.bytes, 0, m_iWWW.bytes.Length);
                            }
                            catch (System.Exception e)
                            {
                                LiteCommon.BLog.E(strFileName + " write tmp file error " + e.Message + e.StackTrace);
                                /**
                                 * 一旦BYTE数生成，立刻写入，所以失败的概率很小，主要抛出异常，因为以下的MD5校验一定出错.
                                 * 也有可能写入一半？
                                 */
                                MakeCallBackInfo(null, _url, E_UpdateError.Error_Write.ToString() + strFileName, tempFile);
                                m_iWWW = null;
                                break;
                            }

                            // The offset advances by the bytes actually received, not by the size
                            // requested.
                            startPos += m_iWWW.bytes.Length;
                            m_nContinueDownloaded = startPos;
                        }

                        m_iWWW.Dispose();
                        m_iWWW = null;
                    }
                }
                // The file is closed before hashing so that the MD5 pass can reopen it for
                // reading.
                fsTmpFile.Close();

                // A short count was already reported inside the loop; more bytes than expected,
                // for example when the server sent more than was asked for, is reported below.
                if (startPos == nFileTotalLength)
                {
                    /**
                     * 校验MD5
                     */
                    try
                    {
                        m_nChunk = 0;
                        string strMD5Check = GetVerifyStringBySingleFile(tempFile);
                        // An empty or null strMD5 skips the check and counts as success. On a
                        // mismatch the sidecar is deleted, so the next attempt starts a new
                        // session instead of resuming the bad data.
                        if (strMD5 != null && strMD5.Length > 0 && !strMD5Check.ToLower().Equals(strMD5.ToLower(), StringComparison.OrdinalIgnoreCase))
                        {
                            File.Delete(tempVersionFile);
                            MakeCallBackInfo(null, strUrl, E_UpdateError.Error_MD5_Faile.ToString() + strFileName, tempFile);
                            yield break;
                        }
                        else
                        {
                            // Success is signalled by an empty error string with null data; the
                            // caller reads the finished file from m_Path.
                            MakeCallBackInfo(null, strUrl, "", tempFile);
                            yield break;
                        }

                    }
                    catch (Exception e)
                    {
                        LiteCommon.BLog.E(strFileName + " opera tmp file error: " + e.Message + e.StackTrace);
                        MakeCallBackInfo(null, strUrl, E_UpdateError.Error_File_Opra_Exception.ToString() + strFileName, tempFile);
                        yield break;
                    }
                }
                else if (startPos > nFileTotalLength)
                {
                    // The sidecar is kept here, so the next call resumes the session, finds the
                    // temp file longer than expected and restarts from zero.
                    MakeCallBackInfo(null, strUrl, E_UpdateError.Error_Request.ToString() + strFileName, tempFile);
                }
            }
        }
    }

    /// <summary>
    /// Delivers the result, then frees the downloader and clears both callbacks, even if the
    /// callback threw.
    /// </summary>
    private void MakeCallBackInfo(byte[] bytes, string strUrl, string strError, string strPath)
    {
        DownloadInfo _Info = new DownloadInfo();
        {
            _Info.m_Path = strPath;
            _Info.m_Data = bytes;
            _Info.m_Url = strUrl;
            _Info.m_Error = strError;

            try
            {
                if (OnLoadFinish != null)
                {
                    OnLoadFinish(_Info);
                }
            }
            catch (Exception ex)
            {
                BLog.E(this, ex.Message);
            }
        }

        m_bFree = true;
        OnChangeProcess = null;
        OnLoadFinish = null;
    }

    /// <summary>
    /// Polls every 0.1 seconds and resets the wait whenever progress grows. It therefore stops
    /// after more than fTimeOut seconds with no progress, or when the request is done, whichever
    /// comes first.
    /// </summary>
    private IEnumerator WaitForWWWWithTimeOut(WWW iWWW, float fTimeOut)
    {
        float fWait = 0;
        float fProgress = 0;
        while (true)
        {
            if (iWWW.isDone == true)
            {
                break;
            }

            yield return new WaitForSeconds(0.1f);
            fWait += 0.1f;
            if (fWait > fTimeOut)
            {
                break;
            }

            if (m_iWWW.progress > fProgress)
            {
                fProgress = m_iWWW.progress;
                fWait = 0;
            }
        }
    }

    /// <summary>
    /// Returns the file's MD5 as 32 uppercase hex characters.
    /// </summary>
    public static string GetVerifyStringBySingleFile(string strPath)
    {
        return getMD5ByHashAlgorithm(strPath);
    }

    /// <summary>
    /// 计算文件MD5值(效率最高)
    /// </summary>
    /// <param name="path">文件存储路径</param>
    /// <returns>md5字符串</returns>
    public static string getMD5ByHashAlgorithm(string path)
    {
        // A missing file throws ArgumentException; inside RunWithContinue's try this becomes an
        // Error_File_Opra_Exception report.
        if (!File.Exists(path))
        {
            throw new ArgumentException(string.Format("<{0}>, 不存在", path));
        }

        int bufferSize = 1024 * 16;//自定义缓冲区大小16K
        byte[] buffer = new byte[bufferSize];
        Stream inputStream = File.Open(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
        HashAlgorithm hashAlgorithm = new MD5CryptoServiceProvider();
        int readLength = 0;//每次读取长度
        var output = new byte[bufferSize];
        // Hashing 16 KiB blocks keeps memory use flat regardless of file size.
        while ((readLength = inputStream.Read(buffer, 0, buffer.Length)) > 0)
        {
            //计算MD5
            hashAlgorithm.TransformBlock(buffer, 0, readLength, output, 0);
        }
        //完成最后计算，必须调用(由于上一部循环已经完成所有运算，所以调用此方法时后面的两个参数都为0)
        hashAlgorithm.TransformFinalBlock(buffer, 0, 0);
        // BitConverter gives uppercase pairs joined by dashes, and removing the dashes leaves
        // plain hex.
        string md5 = BitConverter.ToString(hashAlgorithm.Hash);
        hashAlgorithm.Clear();
        inputStream.Close();
        md5 = md5.Replace("-", "");
        return md5;
    }

    /// <summary>
    /// Returns "" for null or empty input; otherwise it returns lowercase hex, so compare it with
    /// the file form ignoring case.
    /// </summary>
    public static string GetVerifyStringByBytes(byte[] bytes)
    {
        if (bytes == null || bytes.Length == 0)
        {
            return "";
        }

        MD5 md5 = MD5.Create();
        return HashToString(md5.ComputeHash(bytes));
    }

    public static string HashToString(byte[] hash)
    {
        var output = new StringBuilder();

        for (int i = 0; i < hash.Length; i++)
        {
            // "x2" writes each byte as two lowercase hex digits; for example, 10 becomes "0a".
            output.Append(hash[i].ToString("x2"));
        }
        return output.ToString();
    }

    /// <summary>
    /// Pushes Progress once per frame while a progress callback is set; the callbacks are cleared
    /// when a result is delivered, which stops the pushes.
    /// </summary>
    void Update()
    {
        if (m_bContinue)
        {
            if (OnChangeProcess != null)
            {
                OnChangeProcess(Progress);
            }
        }
        else
        {
            if (OnChangeProcess != null)
            {
                OnChangeProcess(Progress);
            }
        }
    }

}
