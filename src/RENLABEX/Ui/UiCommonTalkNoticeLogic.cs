/*
 * Queues talk notices parsed from pipe-separated strings and shows them one at a time on a single
 * shared timer. Open(string) stores the first string, and once the prefab loads,
 * DesignerLoadFinish passes it to AddTalkNotice. The head of the list is the notice on display.
 * PopShowDelyNotice raises EventPopNotice for it and schedules RemoveNotice. RemoveNotice drops
 * the head, raises EventRemoveNotice and calls PopShowDelyNotice again, so the chain runs until
 * the list is empty and the window closes itself.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Ui;

namespace RENLABEX.Ui
{
    public class UiCommonTalkNoticeInfo
    {//头像id|头像名称|头像职位|内容
        public int HeadIconId = 0;
        public string BadgeStr;
        public string NoticeNameStr;
        public string NoticeContentStr;
    }

    public class UiCommonTalkNoticeLogic : BomberUiLogicBase
    {
        public const string const_strDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DragonVein_CourseWindow/ui_DragonVein_CaptainPropagandaWindow.prefab";

        public delegate void DelegatePopNotice(UiCommonTalkNoticeInfo info);
		      
	    public	DelegatePopNotice		EventPopNotice; 
	      
	    public delegate void DelegateRemoveNotice();
		    
	    public	DelegateRemoveNotice		EventRemoveNotice;    
        
        private RENLABEX.Game.CMoudlePlay m_MoudlePlay;

        public RENLABEX.Game.CMoudlePlay MoudlePlay { get { return m_MoudlePlay; } }
        private List<UiCommonTalkNoticeInfo> m_lDelyShowNoticeInfoList;

        public List<UiCommonTalkNoticeInfo> DelyShowNoticeInfoList { get { return m_lDelyShowNoticeInfoList; } }
        
		/// <summary>
		/// Single timer shared by the pop/remove chain; Close and both empty-queue paths stop it so
		/// no RemoveNotice fires after the window is gone.
		/// </summary>
		private TimeCallBack.Timer m_timer = new TimeCallBack.Timer();

        public UiCommonTalkNoticeLogic(RENLABEX.Game.CMoudlePlay moudlePlay)
        {
          m_MoudlePlay = moudlePlay;  
        }

        public override void Open()
        {
            AddNeedResources(const_strDesigner, TUiResourceType.EUi, false);

            base.Open();
        }

        public override void Close()
        {
			// The chain is stopped before the list is cleared, so a pending RemoveNotice cannot
			// run against the emptied list.
			TimeCallBack.StopAllSelf(m_timer);
			if (m_lDelyShowNoticeInfoList != null)
			{
				m_lDelyShowNoticeInfoList.Clear();
			}
			base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        /// <summary>
        /// Precondition: m_strNotice must already be set through Open(string) before the prefab
        /// finishes loading, since it is parsed here.
        /// </summary>
        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
            this.AddTalkNotice(m_strNotice);
        }

        private string m_strNotice;
        public void	Open(string strNotice)
        {
            m_strNotice = strNotice;
            this.Open();
        }

        public void	AddTalkNotice(string	strNotice)
        {
            if (m_lDelyShowNoticeInfoList == null)
            {
                    m_lDelyShowNoticeInfoList = new List<UiCommonTalkNoticeInfo>();
            }

            string[] arrayStr;
        
            // RemoveEmptyEntries drops empty fields, so "7|Name|Badge|Text" gives HeadIconId 7,
            // name "Name", badge "Badge", content "Text". Fewer than four non-empty parts makes
            // the indexing below throw IndexOutOfRangeException, and a non-numeric first part
            // makes int.Parse throw.
            arrayStr = strNotice.Split("|".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);  
        
            UiCommonTalkNoticeInfo info = new UiCommonTalkNoticeInfo();
            info.HeadIconId = int.Parse(arrayStr[0]);
            // Field 2 goes to the name and field 3 to the badge.
            info.NoticeNameStr = arrayStr[1];
            info.BadgeStr = arrayStr[2];
            info.NoticeContentStr = arrayStr[3];
                
            m_lDelyShowNoticeInfoList.Add(info);

            // Only the notice that makes the list non-empty starts the chain; later ones wait
            // until RemoveNotice brings them to the head.
            if (1 == m_lDelyShowNoticeInfoList.Count)
            {
                this.PopShowDelyNotice();
            }
        }

        public void	PopShowDelyNotice()
		{
			// An empty list or a null head ends the chain by stopping the timer and closing the
			// window, and Close also clears the list.
			if (m_lDelyShowNoticeInfoList == null || m_lDelyShowNoticeInfoList.Count == 0 || m_lDelyShowNoticeInfoList[0] == null)
			{
				TimeCallBack.StopAllSelf(m_timer);
              
                this.Close();
				return;
			}

			if (EventPopNotice != null)
			{
				EventPopNotice(m_lDelyShowNoticeInfoList[0]);
			}

			// Display time depends on the queue: a lone notice stays 5, and one with others
			// waiting stays 2. For example, with A and B queued, A lasts 2 and then B, now alone,
			// lasts 5. The length is chosen when the head is shown, so notices added later do not
			// shorten it.
			int iTime = 0;
			if (1 == m_lDelyShowNoticeInfoList.Count)
			{
				iTime = 5;
			}
			else
			{
				iTime = 2 ;
			}

            TimeCallBack.BeginForNormalCallBack(m_timer, iTime, RemoveNotice, TimeCallBack.E_Style.E_Style_Once);            
		}

        private	void	RemoveNotice(object	obj)
		{
			if (m_lDelyShowNoticeInfoList == null || m_lDelyShowNoticeInfoList.Count == 0)
			{
				 TimeCallBack.StopAllSelf(m_timer);
                 
				 this.Close();
				 return;
			}

			// The head is the notice just displayed; removing it makes the next one the head
			// before PopShowDelyNotice runs.
			m_lDelyShowNoticeInfoList.RemoveAt(0);

			if (EventRemoveNotice != null)
			{
                EventRemoveNotice();
			}

            this.PopShowDelyNotice();
		}
    }
}
