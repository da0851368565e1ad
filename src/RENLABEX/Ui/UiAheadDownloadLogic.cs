/*
 * Logic for a popup that offers a download while the device is not on WiFi. Open registers the
 * panel and item prefabs, shows the popup and subscribes to network type changes, then closes the
 * popup at once if the device is already on WiFi. Any later switch to WiFi also closes it. The two
 * button callbacks forward to the game master's download start and stop calls.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiAheadDownloadLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 主面板
        /// </summary>
        public const string STR_MAIN = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ExtensionWindow/ui_ExtensionWindow.prefab";
        /// <summary>
        /// Item
        /// </summary>
        public const string STR_ITEM_PATH = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_BigItemModel.prefab";
        /// <summary>
        /// Places this window on the popup window level.
        /// </summary>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
        public override void Open()
        {
            AddNeedResources(STR_MAIN, TUiResourceType.EUi, false);
            AddNeedResources(STR_ITEM_PATH, TUiResourceType.EPanel, false);
            base.Open();

            //监听WIFI切换事件
            CGameMaster.Instance.OnChangeNetworkType += OnChangeNetworkType;

            if (CGameMaster.Instance.CHeckCurrentNetWorkIsWIFI())
            {
                Close();
            }
        }

        public override void Close()
        {
            //取消监听WIFI切换事件
            CGameMaster.Instance.OnChangeNetworkType -= OnChangeNetworkType;
            base.Close();
        }

        /// <summary>
        /// 通用网络变化代理函数
        /// </summary>
        private void OnChangeNetworkType()
        {
            // The popup only closes on a change to WiFi; changes to other network types leave it
            // open.
            if (CGameMaster.Instance.CHeckCurrentNetWorkIsWIFI())
            {
                Debug.Log("切换到WIFI模式，关闭当前界面");
                Close();
            }
        }
        /// <summary>
        /// Wifi网络条件下，自动下载的回调绑定
        /// </summary>
        public void OpenDownload()
        {
            CGameMaster.Instance.LebianOpenDownload();
        }
        /// <summary>
        /// 玩家手动关闭Wifi网络条件下极速下载（进行此操作是永久修改）
        /// </summary>
        public void StopDownload()
        {
            CGameMaster.Instance.LebianCloseDownload();
        }
    }
}
