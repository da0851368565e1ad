/*
 * Fills a share-picture window with the player's server name, role name, level and, for two share
 * kinds, an invite or return code, then lets the player share it as a screenshot to FB or Line, or
 * close it. Init wires the buttons and subscribes to MoudlePlay's screen-capture callback. A share
 * click hides every object in m_closeRoot and asks MoudlePlay for a capture on the chosen channel;
 * the capture callback shows those objects again. Release must run to drop the capture
 * subscription.
 */
using System;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX
{
    namespace Ui
    {
        public class UiSharePicDesigner : NGUIDesignerBase
        {
            [SerializeField][Header("等级")]
            public UILabel m_levelL;
            [SerializeField][Header("区服")]
            public UILabel m_serverName;
            [SerializeField][Header("角色名")]
            public UILabel m_roleName;
            [SerializeField][Header("邀请码")]
            public UILabel m_InviteCode;
            [SerializeField][Header("Tabel")]
            public UITable m_table;
            [SerializeField][Header("FB分享按钮")]
            public GameObject m_shareFB;
            [SerializeField][Header("Line分享按钮")]
            public GameObject m_shareLine;
            [SerializeField][Header("关闭按钮")]
            public GameObject m_closeBtn;
            [SerializeField][Header("关闭组 截图时需屏蔽关闭按钮，分享到文字 和按钮")]
            public GameObject[] m_closeRoot;

            private UiSharePicLogic m_iLogic;

            public override void Init()
            {
                // The cast uses as, so a logic of another type leaves m_iLogic null and Init
                // returns after base.Init with no events, buttons or labels set up.
                m_iLogic = UiLogic as UiSharePicLogic;
                base.Init();

                if (m_iLogic == null)
                {
                    return;
                }

                //监听截图功能的关闭事件
                m_iLogic.MoudlePlay.EventScreenCaptureCallBack -= ScreenCaptureFinish;
                // Removing before adding keeps a single subscription if Init runs more than once
                // on the same designer.
                m_iLogic.MoudlePlay.EventScreenCaptureCallBack += ScreenCaptureFinish;

                // The Line button is deactivated here even though its click handler is wired
                // below, so that handler only fires if the button is shown again.
                CTools.SetActive(m_shareLine, false);

                if (m_shareFB != null)
                {
                    UIEventListener.Get(m_shareFB).onClick = OnShareFBBtnClick;
                }
                if (m_shareLine != null)
                {
                    UIEventListener.Get(m_shareLine).onClick = OnShareLineBtnClick;
                }
                if (m_closeBtn != null)
                {
                    UIEventListener.Get(m_closeBtn).onClick = OnCloseBtnClick;
                }
                SetInfo();
            }

            private void SetInfo()
            {
                if (m_serverName != null)
                {
                    m_serverName.text = CGameMaster.Instance.Account.aLoginInfo.servername;
                }
                if (m_roleName != null)
                {
                    m_roleName.text = CGameMaster.Instance.MoudlePlay.RoleInfo.RoleName;
                }
                // Only the E_1v1 and Backflow kinds write a code, each read from a different
                // source but shown through the same format text; any other kind leaves the invite
                // label unchanged.
                switch (m_iLogic.e_sharePicUI)
                {
                    case UiSharePicLogic.E_SharePicUI.E_1v1:
                        if (m_InviteCode != null)
                        {
                            m_InviteCode.text = String.Format(CTools.GetTextByStrID(90192907), 
                                m_iLogic.MoudlePlay.LogicWelfare.WelfareState.mInviteFriendsInfo.InviteCode);
                        }
                        break;
                    case UiSharePicLogic.E_SharePicUI.Backflow:
                        if (m_InviteCode != null)
                        {
                            m_InviteCode.text = String.Format(CTools.GetTextByStrID(90192907),
                               m_iLogic.MoudlePlay.LogicOperateActivity.BackflowReturnInfo.Code);
                        }
                        break;
                    default:
                        break;
                }
                // GetOtherPlayerLevel writes the level to display into peakLevel; both branches
                // show that number, and only the peak case prepends a localized prefix.
                int peakLevel = 0;
                bool isPeak = CommonLogicDesigner.GetOtherPlayerLevel(m_iLogic.MoudlePlay.RoleInfo.RoleLevel, m_iLogic.MoudlePlay.RoleInfo.RolePeakLevel, ref peakLevel);
                if (m_levelL != null)
                {
                    if (isPeak)
                    {
                        m_levelL.text = CTools.GetTextByStrID(90190127) + peakLevel;
                    }
                    else
                    {
                        m_levelL.text = peakLevel.ToString();
                    }
                }
                // The labels change width with their new text, so the table is repositioned after
                // all of them are set; m_table has no null check and must be assigned.
                m_table.Reposition();
            }

            public override void Release()
            {
                // Pairs with the subscription in Init; without it the capture callback would keep
                // calling into this window after it is released.
                m_iLogic.MoudlePlay.EventScreenCaptureCallBack -= ScreenCaptureFinish;
                base.Release();
            }

            //点击分享FB按钮
            private void OnShareFBBtnClick(GameObject go)
            {
                // Hiding happens before the capture request so the close button and share controls
                // are left out of the screenshot.
                HideInfo(true);
                m_iLogic.MoudlePlay.ScreenCapture(CMoudlePlay.E_ShareChannel.FB);
            }

            //点击分享Line按钮
            private void OnShareLineBtnClick(GameObject go)
            {
                HideInfo(true);
                m_iLogic.MoudlePlay.ScreenCapture(CMoudlePlay.E_ShareChannel.Line);
            }

            //截图完成
            private void ScreenCaptureFinish()
            {
                // Restores everything HideInfo(true) hid, whichever channel started the capture.
                HideInfo(false);
            }

            private void HideInfo(bool hide)
            {
                for (int i = 0; i < m_closeRoot.Length; i++)
                {
                    CTools.SetActive(m_closeRoot[i], !hide);
                }
            }

            private void OnCloseBtnClick(GameObject go)
            {
                m_iLogic.Close();
            }
        }
    }
}
