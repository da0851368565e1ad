/*
 * Runs the start-up step before login. It waits for the loading window, resets data checking and
 * optionally runs a remote upgrade, then preloads data and resources and hands control to the
 * login module. Create subscribes LoadingOpenFinish and opens the window, and that handler
 * unsubscribes itself and calls Begin. Begin either registers OnUpgradeFinish with the upgrade
 * manager or calls it directly. Update and Release forward to the same upgrade manager, and
 * ADataConfig.UseDataFileCache stays off from Begin until OnUpgradeFinish turns it back on.
 */
using System;
using System.IO;
using LiteExtra;
using RENLABEX.Engine;

namespace RENLABEX.Game
{
    public class CMoudleInitGame : IMoudle
    {
        /// <summary>
        /// Master that supplies the loading-window event and closes the main-scene loading.
        /// </summary>
        CGameMaster m_iMaster;

        //处理游戏暂停,true为暂停，false为取消暂停
        public void OnApplicationPause(bool paused)
        {
        }

        public CMoudleInitGame(CGameMaster aMaster)
        {
            m_iMaster = aMaster;
        }

        private void OnUpgradeFinish()
        {
            // CheckList runs while the cache is still off from Begin; AfterPreloadData runs only
            // after the cache is switched back on.
            DataCheckManager.Instance.CheckList();
            ADataConfig.UseDataFileCache = true;

            DataCheckManager.Instance.AfterPreloadData();

            Expression express = new Expression();
            express.Performe("abc==1?123:(1==1?m[s]:10)");
            // The environment is assigned after Performe takes the expression text and before
            // Excute runs it.
            express.Env = new ExpressionEnvTmp();
            express.Excute();

            //载入主场景战斗用的角色，不释放
            ShadowManager.Instance.LoadShadowInstance();

            UnityEngine.Debug.Log("UpgradeFinish");

            //先校验所有包，然后在进行其它清理操作
            LiteCommon.Package.PackageLoader.ReloadManifest();

            //复位所有UI
            UnityEngine.Debug.Log("CloseAllLogic");
            UILogicManager.Instance.CloseAllLogic();

            //清理资源
            UnityEngine.Debug.Log("ClearResource");
            ResourceManager.Instance.ClearResource();
            UnityEngine.Debug.Log("ResetLoadedPreLoadGamePersistRes");
            AheadLoadManager.ResetLoadedPreLoadGamePersistRes();

            // Ends the start-up path, which is reached from either branch of Begin.
            CGameMaster.Instance.GoToLoginMoudle();
            
        }

        //创建该模块，登陆游戏时调用
        public void Create()
        {
            m_iMaster.EventLoadingUIOpenFinish += LoadingOpenFinish;
            m_iMaster.OpenLoadingWnd(0);
        }

        public void LoadingOpenFinish()
        {
            // Unsubscribing first means a later loading-window event will not run Begin again.
            m_iMaster.EventLoadingUIOpenFinish -= LoadingOpenFinish;
            Begin();
        }

        private void Begin()
        {
            // Disabled here and re-enabled in OnUpgradeFinish.
            ADataConfig.UseDataFileCache = false;

            DataCheckManager.Instance.Init();
            DataCheckManager.Instance.PreCopyList();

            try
            {
                // Recursive delete. A missing directory or a locked file throws; the exception is
                // logged and start-up continues.
                Directory.Delete(CLogicSocial.CloudVoicePath, true);
            }
            catch (Exception e)
            {
                LiteCommon.BLog.E(this, e.ToString());
            }

            m_iMaster.CloseMainSceneLoading();

            // The upgrade query runs only when the game info sets UPGRADE above zero outside the
            // Unity editor; otherwise start-up goes straight to the finish step.
            if (CGameMaster.Instance.DatGameInfo.UPGRADE > 0 && !UnityEngine.Application.isEditor)
            {
                // This assignment replaces any handler set earlier rather than adding another.
                MELRATRAUpgradeManager.GetInstance().EventUpgradeFinish = new MELRATRAUpgradeManager.DelegateUpgradeFinish(OnUpgradeFinish);
                MELRATRAUpgradeManager.GetInstance().QueryUpgrade();
            }
            else
            {
                OnUpgradeFinish();
            }
        }

        public void Release()
        {
            MELRATRAUpgradeManager.GetInstance().Release(true);
        }

        //当场景加载完成后调用
        public void OnLevelLoaded()
        {
        }

        public void Update(float fDeltaTime)
        {
            MELRATRAUpgradeManager.GetInstance().Update(fDeltaTime);
        }

        public void LateUpdate()
        {
        }

        public void HandleInput(InputData iInputData)
        {
        }

        /// <summary>
        /// Sends a HEAD request and reports whether the URL counts as present. An unparseable URL
        /// or a 404 gives false, while a 200 or any other HTTP error status gives true.
        /// </summary>
        static bool UrlIsExist(string url)
        {
            System.Uri uri = null;
            try
            {
                uri = new System.Uri(url);
            }
            catch
            {
                return false;
            }
            bool isExist = false;
            System.Net.HttpWebRequest req = System.Net.WebRequest.Create(uri) as System.Net.HttpWebRequest;
            req.Method = "HEAD";
            try
            {
                // A response that is not 200 and raises no exception leaves isExist false.
                System.Net.HttpWebResponse resp = req.GetResponse() as System.Net.HttpWebResponse;
                // 返回的响应状态码
                if (resp.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    isExist = true;
                }

            }
            catch (System.Net.WebException ex)
            {
                try
                {
                    System.Net.HttpWebResponse webResp = ex.Response as System.Net.HttpWebResponse;
                    // When the exception carries no HTTP response, webResp is null and this line
                    // throws, so the fallback below decides.
                    if (webResp.StatusCode == System.Net.HttpStatusCode.NotFound)
                    {
                        isExist = false;
                    }
                    else
                    {
                        isExist = true;
                    }
                }
                catch
                {
                    isExist = (ex.Status == System.Net.WebExceptionStatus.Success);
                }
            }
            return isExist;
        }

        /// <summary>
        /// 临时的空类，处理变量
        /// </summary>
        class ExpressionEnvTmp : ExpressionEnv
        {
            /// <summary>
            /// Returns 0 for every variable name and array index.
            /// </summary>
            public override object GetValue(string strVarible, int nArrayIndex)
            {
                return 0;
            }
        }
    }


}
