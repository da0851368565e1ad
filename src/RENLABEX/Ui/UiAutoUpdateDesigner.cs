/*
 * Drives the auto-update screen. Init casts UiLogic to UiAutoUpdateLogic and subscribes seven
 * handlers to its UpgradeManager events. Those handlers feed the progress bar, the progress,
 * check-version and version labels, the mobile-network warning window and the error window. Button
 * clicks forward to StartUpdate, Retry or Quit. ShowFinished looks up two labels in the scene by
 * path and writes the game version. Close, not Release, removes the seven subscriptions, and
 * m_eErrorType carries the error shown by ShowErrorWindow through to Retry.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{           
    public class UiAutoUpdateDesigner : NGUIDesignerBase
    {
        public UITexture m_BGTexture;
        public GameObject m_objWarnWindow;          // 警告窗口
        public GameObject m_objErrorWindow;         // 出错窗口

        public UIButton m_aBtnWarnYes;              // 继续按钮
        public UIButton m_aBtnWarnNo;               // 退出按钮
        public UIButton m_aBtnErrorQuit;            // 出错->退出按钮
        public UIButton m_aBtnErrorRetry;           // 出错->重试按钮

        public UILabel m_aLabelTitle;               // 出错->标题
        /// <summary>
        /// When the "NetworkDisconnection/title_notice" object exists, ShowFinished replaces this
        /// label with the one found there, even if a label was assigned in the inspector.
        /// </summary>
        public UILabel m_aLabelError;               // 出错->提示信息
        public UILabel m_aLabelWarn;                // 警告->提示信息

        public UIProgressBar m_aBar;                        // 下载进度条
        public UILabel m_aLabelCheckVersionTips;            // 检查版本提示
        public UILabel m_aLabelUpdateProcess;               // 更新进度条
        public UILabel m_aLabelVersion;                     // 当前版本->服务器版本

        /// <summary>
        /// If it is left unassigned, ShowFinished tries to fill it from "normal_tooltip/txt_num".
        /// </summary>
        public UILabel m_aCurrVersion;                     //当前游戏版本号

        /// <summary>
        /// Assigned only in Init when UiLogic is non-null and cleared in Close. Every click handler
        /// checks it, so clicks after Close do nothing.
        /// </summary>
        private UiAutoUpdateLogic m_iUiLogic;
        /// <summary>
        /// Remembers the last error type shown, so that Retry can be told which failure it is
        /// retrying. It is reset to None after a retry.
        /// </summary>
        private AUTO_UPDATE_ERROR_TYPE m_eErrorType;

        #region 错误处理
        /// <summary>
        /// Shows the error window with the caller's text and leaves the title label as it is.
        /// </summary>
        private void OnDiskFullError(string strError)
        {
            // 磁盘已满
            if (m_objErrorWindow != null)
            {
                CTools.SetActive(m_objErrorWindow, true);
            }
            if (m_aLabelError != null)
            {
                m_aLabelError.text = strError;
            }
        }
        /// <summary>
        /// Shows the error window with a fixed message and leaves the title label as it is.
        /// </summary>
        private void OnQuertHttpError()
        {
            // 查询更新信息错误
            if (m_objErrorWindow != null)
            {
                CTools.SetActive(m_objErrorWindow, true);
            }
            if (m_aLabelError != null)
            {
                m_aLabelError.text = CTools.GetTextByStrID(90190148);
            }
        }
        #endregion
        #region 重载函数
        public override void Init()
        {
            // base.Init runs before the events are hooked up.
            base.Init();
            if(UiLogic != null)
            {
                m_iUiLogic = (UiAutoUpdateLogic)UiLogic;
                // Handlers are only added here, so each Init needs a matching Close before the
                // next Init, or every event would reach its handler twice.
                m_iUiLogic.UpgradeManager.EventNoWifiWarn += OnNoWifiWarn;                                  // 获取net警告信息
                m_iUiLogic.UpgradeManager.EventDownloadTotalProcessUpdate += OnProcessUpdate;               // 头包更新
                m_iUiLogic.UpgradeManager.EventDownloadRepairProcessUpdate += OnRepairProcessUpdate;        // 资源修复
                m_iUiLogic.UpgradeManager.EventUnZipProcess += OnUnzipProcessUpdate;                        // 资源解压
                m_iUiLogic.UpgradeManager.EventUpdateStateChange += OnUpdateStateChange;                    // 状态改变
                m_iUiLogic.UpgradeManager.EventVersionInfo += OnVersionInfo;                                // 版本信息
                m_iUiLogic.UpgradeManager.EvtShowErrorWindiow += ShowErrorWindow;                           // 出错信息显示
            }

            if (m_aBtnWarnYes != null)
            {
                ToolsForUI.AddClickEvent( m_aBtnWarnYes.gameObject, OnClickYes);
            }

            if (m_aBtnWarnNo != null)
            {
                // The warning window's No button shares the quit handler with the error window's
                // Quit button.
                ToolsForUI.AddClickEvent( m_aBtnWarnNo.gameObject, OnClickErrorQuit);
            }

            if (m_aBtnErrorRetry != null)
            {
                ToolsForUI.AddClickEvent( m_aBtnErrorRetry.gameObject, OnCLickErrorRetry);
            }

            if (m_aBtnErrorQuit != null)
            {
                ToolsForUI.AddClickEvent(m_aBtnErrorQuit.gameObject, OnClickErrorQuit);
            }

            if (m_aLabelVersion != null)
            {
                // The version label starts hidden and is revealed by OnVersionInfo.
                CTools.SetActive(m_aLabelVersion.gameObject, false);
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            // GameObject.Find returns only active objects, so an inactive notice object leaves
            // m_aLabelError as it was.
            GameObject errorWindow = GameObject.Find("NetworkDisconnection/title_notice");
            if (errorWindow != null)
            {
                m_aLabelError = errorWindow.GetComponent<UILabel>();
            }

            if (m_aCurrVersion == null)
            {
                GameObject tmpGo = GameObject.Find("normal_tooltip/txt_num");
                if (tmpGo != null)
                {
                    m_aCurrVersion = tmpGo.GetComponent<UILabel>();
                }
            }

            if(m_aCurrVersion != null)
            {
                // Shows "ver:" followed by RENLABEXGameVersion.FullVersion whenever a label was
                // found or assigned.
                m_aCurrVersion.text = "ver:" + RENLABEXGameVersion.FullVersion;
            }
            
        }

        /// <summary>
        /// Removes all seven subscriptions added in Init and clears the logic reference. It must be
        /// called explicitly, because Release does not do this.
        /// </summary>
        public void Close()
        {
            if(m_iUiLogic != null)
            {
                m_iUiLogic.UpgradeManager.EventNoWifiWarn -= OnNoWifiWarn;                        // 获取net警告信息
                m_iUiLogic.UpgradeManager.EventDownloadTotalProcessUpdate -= OnProcessUpdate;     // 头包更新
                m_iUiLogic.UpgradeManager.EventDownloadRepairProcessUpdate -= OnRepairProcessUpdate;        // 资源修复
                m_iUiLogic.UpgradeManager.EventUnZipProcess -= OnUnzipProcessUpdate;              // 资源解压
                m_iUiLogic.UpgradeManager.EventUpdateStateChange -= OnUpdateStateChange;                  // 状态改变
                m_iUiLogic.UpgradeManager.EventVersionInfo -= OnVersionInfo;                      // 版本信息
                m_iUiLogic.UpgradeManager.EvtShowErrorWindiow -= ShowErrorWindow;              //出错信息显示
                m_iUiLogic = null;
            }
        }

        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// fSize is divided by 1,000,000 and shown with two decimals. For example, 52,430,000
        /// becomes "52.43MB", which is substituted into the {0} slot of the looked-up text.
        /// </summary>
        private void OnNoWifiWarn(float fSize)
        {
            //显示4G网络提示框
            if (m_objWarnWindow != null)
            {
                CTools.SetActive(m_objWarnWindow, true);
            }


            if (m_aLabelWarn != null)
            {
                string temp = CTools.GetTextByStrID(90192680);
                temp = string.Format(temp, (fSize/1000000f).ToString("F2") + "MB");

                m_aLabelWarn.text = temp;
            }
            

        }
        /// <summary>
        /// The bar takes fProcess directly, and the label shows it as a truncated percent. For
        /// example, 0.456 shows "45%", placed after strAllProcess and between two looked-up texts.
        /// </summary>
        private void OnUnzipProcessUpdate(float fProcess, string strCurrVersion, string strAllProcess)
        {
            if (m_aBar != null)
            {
                m_aBar.value = fProcess;
            }

            if (m_aLabelUpdateProcess != null)
            {
                CTools.SetActive(m_aLabelUpdateProcess.gameObject, true);
                m_aLabelUpdateProcess.text = StringBuilderEx.Instance.Clean().Append(CTools.GetTextByStrID(90190118)).Append(strAllProcess.ToString()).Append(CTools.GetTextByStrID(90190119)).Append((int)(fProcess * 100)).Append("%").Get();
            }
        }
        /// <summary>
        /// Reports resource repair progress. The sizes are converted to MB by dividing by
        /// 1,000,000, and the speed is shown in MB or KB depending on its size.
        /// </summary>
        private void OnRepairProcessUpdate(float fProcess, float fLoadedSize, float fTotalSize, int nNetworkSpeed)
        {
            if (m_aBar != null)
            {
                m_aBar.value = fProcess;
            }

            if (m_aLabelUpdateProcess != null)
            {
                CTools.SetActive(m_aLabelUpdateProcess.gameObject, true);
                float fLoadSize = fLoadedSize / 1000000;            // MB
                float fTotal = fTotalSize / 1000000;                // MB

                string unit = string.Empty;
                string speed = string.Empty;
                // A speed above 1,000,000 is shown in MB with two decimals, so 2,500,000 becomes
                // "2.50MB". Otherwise, integer division by 1000 gives KB, so 999,999 becomes
                // "999KB" and exactly 1,000,000 becomes "1000KB".
                if (nNetworkSpeed > 1000000)
                {
                    speed = (nNetworkSpeed * 1f /1000000).ToString("F2");
                    unit = "MB";
                }
                else
                {
                    speed = (nNetworkSpeed / 1000).ToString();
                    unit = "KB";
                }

                string str = string.Empty;
                // The percent is loaded over total, truncated; 30 MB of 120 MB gives "25%". A zero
                // total passes an empty percent so there is no division by zero.
                if (fTotal != 0)
                {
                    str = CTools.GetTextByStrID(90190120, StringBuilderEx.Instance.Clean().Append((int)(fLoadSize / fTotal * 100)).Append("%").Get(), speed + unit, "S");
                }
                else
                {
                    str = CTools.GetTextByStrID(90190120, string.Empty, speed + unit, "S");
                }
                m_aLabelUpdateProcess.text = str;
            }
        }
        /// <summary>
        /// Same computation as OnRepairProcessUpdate, but for the main download, formatted with a
        /// different text ID.
        /// </summary>
        private void OnProcessUpdate(float fProcess, float fLoadedSize, float fTotalSize, int nNetworkSpeed)
        {
            if (m_aBar != null)
            {
                m_aBar.value = fProcess;
            }

            if (m_aLabelUpdateProcess != null)
            {
                CTools.SetActive(m_aLabelUpdateProcess.gameObject, true);
                float fLoadSize = fLoadedSize / 1000000;            // MB
                float fTotal = fTotalSize / 1000000;                // MB

                string unit = string.Empty;
                string speed = string.Empty;
                if (nNetworkSpeed > 1000000)
                {
                    speed = (nNetworkSpeed * 1f / 1000000).ToString("F2");
                    unit = "MB";
                }
                else
                {
                    speed = (nNetworkSpeed / 1000).ToString();
                    unit = "KB";
                }

                string str = string.Empty;
                if (fTotal != 0)
                {
                    str = CTools.GetTextByStrID(90190269, StringBuilderEx.Instance.Clean().Append((int)(fLoadSize / fTotal * 100)).Append("%").Get(), speed + unit, "S");
                }
                else
                {
                    str = CTools.GetTextByStrID(90190269, string.Empty, speed + unit, "S");
                }
                m_aLabelUpdateProcess.text = str;
            }
        }
        private void OnUpdateStateChange(E_UpdateState eCurUpdateState)
        {
            if (m_aLabelCheckVersionTips != null)
            {
                // The check-version label is hidden for every state except CheckManifest, where it
                // is shown with its text.
                CTools.SetActive(m_aLabelCheckVersionTips.gameObject, false);
                if(eCurUpdateState == E_UpdateState.CheckManifest)
                {
                    CTools.SetActive(m_aLabelCheckVersionTips.gameObject, true);
                    m_aLabelCheckVersionTips.text = CTools.GetTextByStrID(90190149);
                }
            }
        }
        private void OnVersionInfo(string strCurVersion, string strServerVersion)
        {
            if (m_aLabelVersion != null)
            {
                CTools.SetActive(m_aLabelVersion.gameObject, true);
                // Shows the two versions as "current/server".
                string str = string.Format("{0}/{1}", strCurVersion, strServerVersion);
                m_aLabelVersion.text = str;
            }
        }
        private void ShowErrorWindow(AUTO_UPDATE_ERROR_TYPE eErrorType)
        {
            // Stored before anything else so that a later Retry passes this type.
            m_eErrorType = eErrorType;

            if (m_objErrorWindow != null)
            {
                CTools.SetActive(m_objErrorWindow, true);
            }

            // 设置显示消息
            if (m_aLabelTitle != null)
            {
                // GET_VERSION_ERROR and UPDATE_ERROR_CODE share a title but get different messages
                // below. Any type not listed, such as None, leaves both labels unchanged while the
                // window still opens.
                if (m_eErrorType == AUTO_UPDATE_ERROR_TYPE.WRITE_DISK_ERROR)
                {
                    m_aLabelTitle.text = CTools.GetTextByStrID(90190150);
                }
                else if (m_eErrorType == AUTO_UPDATE_ERROR_TYPE.NOT_ENOUGH_SPACE)
                {
                    m_aLabelTitle.text = CTools.GetTextByStrID(90190151);
                }
                else if (m_eErrorType == AUTO_UPDATE_ERROR_TYPE.NETWORK)
                {
                    m_aLabelTitle.text = CTools.GetTextByStrID(90190152);
                }
                else if (m_eErrorType == AUTO_UPDATE_ERROR_TYPE.GET_VERSION_ERROR || m_eErrorType == AUTO_UPDATE_ERROR_TYPE.UPDATE_ERROR_CODE )
                {
                    m_aLabelTitle.text = CTools.GetTextByStrID(90190153);
                }
                else if (m_eErrorType == AUTO_UPDATE_ERROR_TYPE.MD5_ERROR)
                {
                    m_aLabelTitle.text = CTools.GetTextByStrID(90190154);
                }
                else if (m_eErrorType == AUTO_UPDATE_ERROR_TYPE.UNZIP_ERROR)
                {
                    m_aLabelTitle.text = CTools.GetTextByStrID(90190155);
                }
            }

            if (m_aLabelError != null)
            {
                if (m_eErrorType == AUTO_UPDATE_ERROR_TYPE.WRITE_DISK_ERROR)
                {
                    m_aLabelError.text = CTools.GetTextByStrID(90190156);
                }
                else if (m_eErrorType == AUTO_UPDATE_ERROR_TYPE.NOT_ENOUGH_SPACE)
                {
                    m_aLabelError.text = CTools.GetTextByStrID(90190157);
                }
                else if (m_eErrorType == AUTO_UPDATE_ERROR_TYPE.NETWORK)
                {
                    m_aLabelError.text = CTools.GetTextByStrID(90190158);
                }
                else if (m_eErrorType == AUTO_UPDATE_ERROR_TYPE.GET_VERSION_ERROR)
                {
                    m_aLabelError.text = CTools.GetTextByStrID(90190159);
                }
                else if (m_eErrorType == AUTO_UPDATE_ERROR_TYPE.UPDATE_ERROR_CODE)
                {
                    m_aLabelError.text = CTools.GetTextByStrID(90190160);
                }
                else if (m_eErrorType == AUTO_UPDATE_ERROR_TYPE.MD5_ERROR)
                {
                    m_aLabelError.text = CTools.GetTextByStrID(90190161);
                }
                else if (m_eErrorType == AUTO_UPDATE_ERROR_TYPE.UNZIP_ERROR)
                {
                    m_aLabelError.text = CTools.GetTextByStrID(90190162);
                }
            }
        }
        /// <summary>
        /// Only opens the error window; it sets neither the title nor the message.
        /// </summary>
        private void OnError(string strError)
        {
            if (m_objErrorWindow != null)
            {
                CTools.SetActive(m_objErrorWindow, true);
            }
        }

        #endregion
        #region UI事件响应
        // 继续事件
        private void OnClickYes(GameObject aSender)
        {
            // 更新开始
            if (m_iUiLogic != null)
            {
                // The warning window is hidden whether or not the logic is still present.
                m_iUiLogic.StartUpdate();
            }
            // 警告窗口消息
            if (m_objWarnWindow != null)
            {
                CTools.SetActive(m_objWarnWindow, false);
            }
        }


        // 错误点击重试
        private void OnCLickErrorRetry(GameObject aSender)
        {
            // 重试
            if (m_iUiLogic != null)
            {
                // Retries with the remembered error type, then clears it and hides the error
                // window. After Close, nothing happens and the window stays open.
                m_iUiLogic.Retry(m_eErrorType);
                m_eErrorType = AUTO_UPDATE_ERROR_TYPE.None;
                if (m_objErrorWindow != null)
                {
                    CTools.SetActive(m_objErrorWindow, false);
                }
            }
        }

        // 错误点击退出
        private void OnClickErrorQuit(GameObject aSender)
        {
            // 退出
            if (m_iUiLogic != null)
            {
                // Only forwards to the logic; the window state is not touched here.
                m_iUiLogic.Quit();
            }
        }

        #endregion
    }
}
