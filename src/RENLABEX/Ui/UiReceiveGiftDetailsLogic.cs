/*
 * Logic for the window that shows the first pending received gift from the social logic. Open
 * refuses to open, and closes an open window, when no gift is pending; otherwise it subscribes to
 * the social logic's refresh event. Refreshes for big gifts or all gifts either close the window
 * when the list is empty or pass the new first entry to EventRefreshShowReceiveGift. Close
 * unsubscribes.
 */
using System;
using RENLABEX.Game;
using RENLABEX.Net;
using message;

namespace RENLABEX.Ui
{
    public class UiReceiveGiftDetailsLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 查看收到礼物详情UI预设件的路径
        /// </summary>
        private const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GiftSendWindow/ui_GiftReceiveWindow.prefab";

        #region 成员变量

        /// <summary>
        /// 游戏上下文
        /// </summary>
        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        public delegate void DelegateRefreshShowReceiveGift(ReceiveGiftInfo info);
        public DelegateRefreshShowReceiveGift EventRefreshShowReceiveGift;
        #endregion

        /// <summary>
        /// 设置模型数据
        /// </summary>
        /// <param name="aMoudlePlay"></param>
        public UiReceiveGiftDetailsLogic(CMoudlePlay aMoudlePlay)
        {
            this.m_aMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// 获得收到礼物的信息
        /// </summary>
        public ReceiveGiftInfo aReceiveGiftInfo
        {
            get
            {
                if (!IsHasReceiveGift())
                    return null;
                // Always the list's first entry; null when the list is null or empty.
                return this.MoudlePlay.SocialLogic.ArrReceiveGiftInfo[0];
            }
        }

        public override void Open()
        {
            if (!IsHasReceiveGift())
            {
                if (IsShowing)
                    Close();
                return;
            }

            AddNeedResources(UiReceiveGiftDetailsLogic.const_StrDesigner, TUiResourceType.EUi, false);
            // Removing before adding keeps a single subscription when Open runs more than once.
            this.MoudlePlay.SocialLogic.EventRefreshReceiveGift -= RefreshReceiveGift;
            this.MoudlePlay.SocialLogic.EventRefreshReceiveGift += RefreshReceiveGift;

            base.Open();
        }

        /// <summary>
        /// 刷新收到的礼物
        /// </summary>
        private void RefreshReceiveGift(CLogicSocial.E_ReceiveGiftType eType)
        {
            // Other refresh types are ignored.
            switch (eType)
            {
                case CLogicSocial.E_ReceiveGiftType.BigGift:
                case CLogicSocial.E_ReceiveGiftType.All:
                    if (!IsHasReceiveGift())
                    {
                        Close();
                        return;
                    }
                    if (EventRefreshShowReceiveGift != null)
                        EventRefreshShowReceiveGift(aReceiveGiftInfo);
                    break;
            }
        }

        private bool IsHasReceiveGift()
        {
            // A null list and an empty list both count as having no gift.
            if (this.MoudlePlay.SocialLogic.ArrReceiveGiftInfo == null || this.MoudlePlay.SocialLogic.ArrReceiveGiftInfo.Count <= 0)
                return false;
            return true;
        }

        /// <summary>
        /// 请求领取礼物
        /// </summary>
        public void SendGetReceiveGift(string strThankTalk)
        {
            // Claims whatever is currently the first gift, passing null when none is pending,
            // together with the thank-you text.
            MoudlePlay.SocialLogic.SendGetReceiveGift(aReceiveGiftInfo, strThankTalk);
        }

        public override void Close()
        {
            // Unsubscribing here stops refreshes from reaching a closed window.
            this.MoudlePlay.SocialLogic.EventRefreshReceiveGift -= RefreshReceiveGift;
            base.Close();
        }
    }
}
