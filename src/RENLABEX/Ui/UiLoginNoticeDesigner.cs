/*
 * Shows the login notice window, building one notice panel per entry of the logic's ltLoginNotice.
 * Init casts the logic and wires both the close and confirm buttons to the same close handler.
 * ShowFinished then subscribes to EventRefreshNotice and builds the list once, and every later
 * refresh rebuilds the list from scratch. Release tears down the panels and unsubscribes, so Init
 * must have set the logic before ShowFinished or Release run, since both dereference it unchecked.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiLoginNoticeDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("关闭按钮")]
        private UIButton m_uiButtonClose;

        [SerializeField,Tooltip("确认")]
        private UIButton m_uiButtonSure;

        [SerializeField, Tooltip("公告table")]
        private UITable m_uiTableNotice;

        [SerializeField, Tooltip("公告scrollView")]
        private UIScrollView m_uiScrollViewNotice;

        private UiLoginNoticeLogic m_uiLoginNoticeLogic;
        /// <summary>
        /// Holds the notice panels created by SetupNotice, so they can be handed back on the next
        /// rebuild or on Release; it is null when nothing is built.
        /// </summary>
        private List<UiLoginNoticePanel> m_ltLoginNotice;
        public override void Init()
        {
            //逻辑赋值
            if(UiLogic != null)
                m_uiLoginNoticeLogic = (UiLoginNoticeLogic)UiLogic;
            if(m_uiButtonClose != null)
                UIEventListener.Get(m_uiButtonClose.gameObject).onClick = OnClickClose;
            if(m_uiButtonSure != null)
                UIEventListener.Get(m_uiButtonSure.gameObject).onClick = OnClickClose;
            // 基类初始化
            base.Init();
        }

        public override void ShowFinished()
        {
            m_uiLoginNoticeLogic.EventRefreshNotice += SetupNotice;
            SetupNotice();
            base.ShowFinished();
        }

        /// <summary>
        /// Rebuild order: clear old panels, create a prefab instance under the table for each
        /// notice, fill it with title and content, then lay out the table and reset the scroll
        /// view.
        /// </summary>
        void SetupNotice()
        {
            if(m_uiTableNotice != null && m_uiScrollViewNotice != null)
            {
                if (m_uiLoginNoticeLogic.ltLoginNotice != null)
                {
                    RemoveList();

                    // RemoveList leaves the list null, so a fresh list is made on every rebuild.
                    if (m_ltLoginNotice == null)
                        m_ltLoginNotice = new List<UiLoginNoticePanel>();

                    for (int i = 0; i < m_uiLoginNoticeLogic.ltLoginNotice.Count; ++i)
                    {
                        UiLoginNoticePanel them = null;

                        GameObject add = m_uiLoginNoticeLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_SystemAnnouncementWindow/SystemAnnouncement_notice.prefab", m_uiTableNotice.transform);
                        if(add != null)
                        {
                            them = add.GetComponent<UiLoginNoticePanel>();

                            // Panels whose prefab lacks UiLoginNoticePanel are not tracked, so
                            // RemoveList never passes them to ClearPanelList.
                            if(them != null)
                            {
                                them.Setup(m_uiLoginNoticeLogic.ltLoginNotice[i].strTitle,m_uiLoginNoticeLogic.ltLoginNotice[i].strContent);

                                m_ltLoginNotice.Add(them);
                            }
                        }
                    }
                }

                // Layout runs even when ltLoginNotice is null, in which case the table keeps
                // whatever children it already has.
                m_uiTableNotice.Reposition();
                m_uiScrollViewNotice.ResetPosition();
            }
        }

        void RemoveList()
        {
            if(m_ltLoginNotice != null)
            {
                // Passes the tracked panels with UiLogic to ToolsForUI.ClearPanelList, then nulls
                // the field so SetupNotice starts a new list.
                ToolsForUI.ClearPanelList<UiLoginNoticePanel>(ref m_ltLoginNotice,UiLogic);

                m_ltLoginNotice = null;
            }
        }
        public override void Release()
        {
            if (m_uiButtonClose != null)
                UIEventListener.Get(m_uiButtonClose.gameObject).onClick = null;

            RemoveList();

            // Matches the subscription made in ShowFinished; it must come before the field is
            // nulled.
            m_uiLoginNoticeLogic.EventRefreshNotice -= SetupNotice;
            m_uiLoginNoticeLogic = null;
            base.Release();
        }

        void OnClickClose(GameObject go)
        {
            if (m_uiLoginNoticeLogic != null)
                m_uiLoginNoticeLogic.Close();
        }
    }
}
