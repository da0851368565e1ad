/*
 * RegisterNoticeInfo holds one '|'-separated string of titles and one of contents, and splits them
 * into paired CNoticeInfo entries. UiLoginNoticeLogic is the pop-up that shows such a list.
 * SetRegisterNotice stores a RegisterNoticeInfo and raises EventRefreshNotice. OpenRegisterNotice
 * later splits the stored info and passes the result to Open(list), which rejects null, closes a
 * window that is already showing, keeps the list and reopens. Close empties the kept list in place
 * before the base close.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui {
    //公告窗口
    public class RegisterNoticeInfo {
        public string strTitle;
        public string strContent;

        public RegisterNoticeInfo(string _strTitle, string _strContent) {
            strTitle = _strTitle;
            strContent = _strContent;
        }

        public List<CNoticeInfo> GetShowNoticeInfos() {
            return SplitNoticeList();
        }

        List<CNoticeInfo> SplitNoticeList() {
            // When both strings are empty, there is nothing to show and no list is built.
            if (string.IsNullOrEmpty(strTitle) && string.IsNullOrEmpty(strContent)) {
                return null;
            }
            List<CNoticeInfo> ltShowNoticeInfos = new List<CNoticeInfo>();
            // Empty pieces are dropped before pairing, e.g. titles "A|B" and contents "x||y"
            // become ["A","B"] and ["x","y"], giving the pairs A–x and B–y.
            string[] strTitleSplit = strTitle.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            string[] strContentSplit = strContent.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            // Titles and contents are paired by index, so a count mismatch returns null rather
            // than a partial list.
            if (strContentSplit.Length != strTitleSplit.Length) {
                Debug.LogError("公告标题和内容长度不匹配！！！");
                return null;
            }
            for (int i = 0; i < strTitleSplit.Length; i++) {
                CNoticeInfo noticeInfo = new CNoticeInfo(strTitleSplit[i], strContentSplit[i]);
                ltShowNoticeInfos.Add(noticeInfo);
            }
            return ltShowNoticeInfos;
        }
    }


    public class UiLoginNoticeLogic : BomberUiLogicBase {
        const string const_StrLoginNoticePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SystemAnnouncementWindow/ui_SystemAnnouncementWindow.prefab";
        public const string const_StrLoginNoticeListItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SystemAnnouncementWindow/SystemAnnouncement_notice.prefab";
        /// <summary>
        /// Starts as an empty list; Open(list) replaces it with the caller's list object.
        /// </summary>
        List<CNoticeInfo> m_ltLoginNotice = new List<CNoticeInfo>();
        RegisterNoticeInfo m_aRegisterNoticeInfo = null;
        public override void Open() {
            // Closing first makes a second Open rebuild the window instead of stacking on the
            // showing one.
            if (IsShowing) {
                Close();
            }
            AddNeedResources(const_StrLoginNoticePath, BomberUiLogicBase.TUiResourceType.EUi, false);
            AddNeedResources(const_StrLoginNoticeListItem, BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.Open();
        }

        public List<CNoticeInfo> ltLoginNotice {
            get {
                return m_ltLoginNotice;
            }
        }

        /// <summary>
        /// A null list is logged and ignored, and the window keeps whatever state it had.
        /// </summary>
        public void Open(List<CNoticeInfo> ltLoginNotice) {
            if (ltLoginNotice == null) {
                LiteCommon.BLog.E("公告内容为空");
                return;
            }
            if (IsShowing) {
                Close();
            }
            // The reference itself is kept, so the Clear in Close empties the same list object the
            // caller passed in.
            m_ltLoginNotice = ltLoginNotice;
            Open();
        }

        public override void Close() {
            // Clearing on close means a reopen through plain Open shows nothing until a new list
            // is passed.
            if (m_ltLoginNotice != null) {
                m_ltLoginNotice.Clear();
            }
            base.Close();
        }

        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel() {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public override bool AutoPop() {
            return true;
        }

        public void OpenRegisterNotice() {
            if (m_aRegisterNoticeInfo == null) {
                return;
            }
            // A null from GetShowNoticeInfos, from empty or mismatched strings, is turned away by
            // Open(list).
            Open(m_aRegisterNoticeInfo.GetShowNoticeInfos());
        }

        public Action EventRefreshNotice;

        /// <summary>
        /// Only stores the info and notifies listeners; the notice is not shown until
        /// OpenRegisterNotice is called.
        /// </summary>
        public void SetRegisterNotice(RegisterNoticeInfo aModel) {
            m_aRegisterNoticeInfo = aModel;
            if (EventRefreshNotice != null) {
                EventRefreshNotice();
            }
        }
    }
}
