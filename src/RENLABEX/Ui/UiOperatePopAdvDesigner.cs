/*
 * Shows a popup that cycles through the advertisement entries held by UiOperatePopAdvLogic in one
 * texture, or shows a single prevention notice image in that same texture. Init subscribes to the
 * logic's two events and Release unsubscribes from them, so the logic decides when an image is
 * shown. ShowFinished resets the entry index, wires the three click targets, and reveals the close
 * button after half a second. Each close or blank-area click advances to the next entry through
 * DownloadTexture, and the popup closes once the list runs out. Clicking the image opens an
 * in-game UI or a URL for the entry currently shown.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiOperatePopAdvDesigner : NGUIDesignerBase
    {
        public override void Release()
        {
            // Unsubscribing mirrors Init, so a released designer is no longer invoked when the
            // logic raises its events; StopAllSelf cancels the pending timer that would show the
            // close button.
            this.mLogic.EventShowTexture -= new Action(this.DownloadTexture);
            this.mLogic.EventShowShowPreventionNotice -= new Action(this.ShowPreventionTexture);
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        public override void Init()
        {
            this.mLogic = (base.UiLogic as UiOperatePopAdvLogic);
            this.mLogic.EventShowTexture += new Action(this.DownloadTexture);
            this.mLogic.EventShowShowPreventionNotice += new Action(this.ShowPreventionTexture);
            base.Init();
            // The close button starts hidden; ShowFinished shows it again after 0.5 seconds, and
            // DownloadTexture or ShowPreventionTexture show it at once.
            ToolsForUI.FastSetActive(this.CloseBtn, false);
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // Reset before any entry is shown, so every showing of the popup starts from the first
            // entry of ltData.
            this.nAdvIndex = 0;
            ToolsForUI.AddClickEvent(this.CloseBtn, new UIEventListener.VoidDelegate(this.ClickOK));
            ToolsForUI.AddClickEvent(this.ShieldAreaObj, new UIEventListener.VoidDelegate(this.ClickOK));
            ToolsForUI.AddClickEvent(this.AdvClick, new UIEventListener.VoidDelegate(this.ClickAdv));
            TimeCallBack.BeginForNormalCallBack(this, 0.5f, delegate(object obj)
            {
                ToolsForUI.FastSetActive(this.CloseBtn, true);
            }, TimeCallBack.E_Style.E_Style_Once);
        }

        /// <summary>
        /// Each call uses up one entry: with three entries, calls one to three show indices 0, 1
        /// and 2, and the fourth call closes the popup. A bundled texture id (sourcepic non-zero)
        /// takes precedence over urlpic. A urlpic that is empty or "0" only logs an error and
        /// leaves the previous texture in place.
        /// </summary>
        private void DownloadTexture()
        {
            if (this.mLogic.ltData == null || this.mLogic.ltData.Count == 0)
            {
                base.UiLogic.Close();
                return;
            }
            if (this.nAdvIndex >= this.mLogic.ltData.Count)
            {
                base.UiLogic.Close();
                return;
            }
            ToolsForUI.FastSetActive(this.CloseBtn, true);
            this.curData = this.mLogic.ltData[this.nAdvIndex];
            // The index is incremented before the null check, so a null entry is passed over but
            // leaves curData null, and ClickAdv then does nothing.
            this.nAdvIndex++;
            if (this.curData != null)
            {
                if (this.curData.sourcepic != 0)
                {
                    base.SetTexture(this.theTexture, this.curData.sourcepic, false);
                    return;
                }
                if (string.IsNullOrEmpty(this.curData.urlpic) || this.curData.urlpic.CompareTo("0") == 0)
                {
                    BLog.E(this, "DEVA:广告图网络图不存在");
                    return;
                }
                base.DownLoadTheTexture(this.theTexture, this.curData.urlpic, false);
            }
        }

        private void ShowPreventionTexture()
        {
            ToolsForUI.FastSetActive(this.CloseBtn, true);
            if (string.IsNullOrEmpty("http://res.example/operation/tu_pian/guang_gao/2019.11.25/fangpiantishi.png"))
            {
                BLog.E(this, "DEVB:广告图网络图不存在");
            }
            else
            {
                base.DownLoadTheTexture(this.theTexture, "http://res.example/operation/tu_pian/guang_gao/2019.11.25/fangpiantishi.png", false);
            }
            // The logic is notified after the download is requested, whichever branch above was
            // taken.
            this.mLogic.ShowPreventOk();
        }

        /// <summary>
        /// In prevention mode a click closes the popup outright; otherwise it shows the next
        /// advertisement, which closes the popup after the last one.
        /// </summary>
        private void ClickOK(GameObject go)
        {
            if (this.mLogic.IsOpen_Prevention)
            {
                base.UiLogic.Close();
                return;
            }
            this.DownloadTexture();
        }

        private void ClickAdv(GameObject go)
        {
            if (this.mLogic.IsOpen_Prevention)
            {
                return;
            }
            if (this.curData == null)
            {
                return;
            }
            // jump_ui takes precedence over jump_url, and a jump_url of "0" is treated the same as
            // an empty one.
            if (this.curData.jump_ui != null)
            {
                CGameMaster.Instance.MoudlePlay.OpenUiForType((E_UIForType)this.curData.jump_ui.nUIType, this.curData.jump_ui.nUIParam1, this.curData.jump_ui.nUIParam2, string.Empty, new object[0]);
                return;
            }
            if (!string.IsNullOrEmpty(this.curData.jump_url) && this.curData.jump_url.CompareTo("0") != 0)
            {
                Application.OpenURL(this.curData.jump_url);
            }
        }

        [SerializeField]
        [Header("广告图")]
        private UITexture theTexture;

        [SerializeField]
        [Header("广告图点击")]
        private GameObject AdvClick;

        [SerializeField]
        [Header("关闭按钮")]
        private GameObject CloseBtn;

        [SerializeField]
        [Header("空白处点击事件")]
        private GameObject ShieldAreaObj;

        private UiOperatePopAdvLogic mLogic;

        /// <summary>
        /// Index of the next ltData entry to show, one past the entry currently displayed.
        /// </summary>
        private int nAdvIndex;

        private TheOperatePopAdvData curData;
    }
}
