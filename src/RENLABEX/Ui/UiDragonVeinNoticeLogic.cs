/*
 * Shows kill notices from BDragonKillMsg442 messages one after another, opening its window on
 * demand and closing it after a quiet period. AddKillNotice opens the window first when it is
 * hidden and enqueues through EventOpenFinish once loading ends. AddKillNotice1 appends a
 * CDragonVeinNoticeInfo snapshot and, when the list was empty, starts a repeating timer. Each
 * PopNotice tick drops the head and raises EventAddDragonVeinNotice for the next one. Once the
 * list is empty, RemoveNotice raises the event with null and arms a delayed Close. All steps share
 * one timer, so each stage replaces the previous callback, and a finished map change closes the
 * window.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Copies the fields of one kill message, so the queue holds these values rather than the
    /// message; both sex fields are cast from ints to E_Sex.
    /// </summary>
    public class CDragonVeinNoticeInfo
    {
        private int m_nTxtId;
        private string m_strKillerName;                     
        private int m_nKillerCareer;                
        private int m_nKillerCampId;           
        private E_Sex m_eKillerSexType;            
        private string m_strBekillerName;                     
        private int m_nBekillerCareer;                
        private int m_nBekillerCampId;           
        private E_Sex m_eBeKillerSexType;          
        /// <summary>
        /// Kept as raw ints; only IsOnePerson (killType 2) and IsOwnKill (killState 1) interpret
        /// them, and neither has another accessor.
        /// </summary>
        private int m_eKillType;                      
        private int m_eKillState; 	

        public CDragonVeinNoticeInfo(message.BDragonKillMsg442 msg)
        {
            m_nTxtId = msg.txtId;
            m_strKillerName = msg.killerName;
            m_nKillerCareer = msg.killerCareer;
            m_nKillerCampId = msg.killerCampId;
            m_eKillerSexType = (E_Sex)msg.killerSex;
            m_strBekillerName = msg.bekillerName;
            m_nBekillerCareer = msg.bekillerCareer;
            m_nBekillerCampId = msg.bekillerCampId;
            m_eBeKillerSexType = (E_Sex)msg.bekillerSex;
            m_eKillType = msg.killType;
            m_eKillState = msg.killState;
        }

        public bool IsOwnKill
        {
            get { return m_eKillState == 1; }
        }

        public bool IsOnePerson
        {
            get { return m_eKillType == 2; }
        }
       
        public int TxtId
        {
            get { return m_nTxtId; }
        }
        public string KillerName
        {
            get { return m_strKillerName; }
        }
        public int KillerCareer
        {
            get { return m_nKillerCareer; }
        }
        public int KillerCampId
        {
            get { return m_nKillerCampId; }
        }
        public E_Sex KillerSex
        {
            get { return m_eKillerSexType; }
        }
        public string BekillerName
        {
            get { return m_strBekillerName; }
        }
        public int BekillerCareer
        {
            get { return m_nBekillerCareer; }
        }
        public int BekillerCampId
        {
            get { return m_nBekillerCampId; }
        }
        public E_Sex BeKillerSexType
        {
            get { return m_eBeKillerSexType; }
        }
    }

    public class UiDragonVeinNoticeLogic : BomberUiLogicBase
    {
         private const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_KillAndKillWindow/ui_KillAndKillWindow.prefab";
         private RENLABEX.Game.CMoudlePlay m_iMoudlePlay;
         /// <summary>
         /// Queue whose head is the notice on screen; ClearDragonVeinNotice sets it to null and
         /// AddKillNotice1 recreates it on demand.
         /// </summary>
         private	List<CDragonVeinNoticeInfo> m_iDragonVeinNoticeInfoList;

         public delegate void DelegateAddDragonVeinNotice(CDragonVeinNoticeInfo info);

         public DelegateAddDragonVeinNotice EventAddDragonVeinNotice;

         public	RENLABEX.Game.CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }
         public	List<CDragonVeinNoticeInfo> DragonVeinNoticeInfoList { get { return m_iDragonVeinNoticeInfoList; } }
         private	TimeCallBack.Timer m_timer = new TimeCallBack.Timer();

         public UiDragonVeinNoticeLogic(RENLABEX.Game.CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }
        
         public override void Open()
        {
            // Removing before adding keeps exactly one OnChangeMap handler even when Open runs
            // while already subscribed.
            MoudlePlay.EventChangingMapFinish -= OnChangeMap;
            MoudlePlay.EventChangingMapFinish += OnChangeMap;
            
            AddNeedResources(strPath, TUiResourceType.EUi, false);
            base.Open();
        }
             
		 public override void Close()
         {
              MoudlePlay.EventChangingMapFinish -= OnChangeMap;
              // Dropping the list and stopping the timer here means a notice queued later starts a
              // fresh chain in AddKillNotice1.
              ClearDragonVeinNotice();
	          TimeCallBack.StopAllSelf(m_timer);
              
              base.Close(); 
         }
		 
         public void ClearDragonVeinNotice()
         {
            if(m_iDragonVeinNoticeInfoList != null)
            {
                m_iDragonVeinNoticeInfoList.Clear();
                m_iDragonVeinNoticeInfoList = null;
            }
         }   
 
         public override E_UIWindow_Level UIWindowLevel()
        {
             return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
		
        public override void InitLogic()
        {
            base.InitLogic();
        }

        public override void ReconnectRefresh()
        {
            base.ReconnectRefresh();
        }			
		
		 public void	AddKillNotice(message.BDragonKillMsg442 msg)
         {
            if(!IsShowing)
            {
                 // One-shot: the delegate clears EventOpenFinish before enqueueing so it does not
                 // run again on a later open, and the message is handled only after the window has
                 // finished opening.
                 EventOpenFinish = delegate()
                 {  
                     EventOpenFinish = null;
                     AddKillNotice1(msg);
                 };  
                 Open();

                 return;
            }
            else
            {
                AddKillNotice1(msg);
            }
            
         }
               
         private	void AddKillNotice1(message.BDragonKillMsg442 msg)
         {
            CDragonVeinNoticeInfo info = new CDragonVeinNoticeInfo(msg);
            if(info == null)return;
        
            if(m_iDragonVeinNoticeInfoList == null)
            {
                m_iDragonVeinNoticeInfoList = new List<CDragonVeinNoticeInfo>();
            }

            m_iDragonVeinNoticeInfoList.Add(info);

	        // A count of 1 means the queue was empty and no tick chain is running. Stopping first
	        // also cancels a pending RemoveNotice or delayed Close from the previous burst, so a
	        // kill arriving 10 into the 30 wait keeps the window open.
	        if (1 == m_iDragonVeinNoticeInfoList.Count)
	        {
    	         TimeCallBack.StopAllSelf(m_timer);

                 // Repeating interval of 1: every tick advances the queue by one notice.
                 TimeCallBack.BeginForNormalCallBack(m_timer, 1, PopNotice, TimeCallBack.E_Style.E_Style_Repeat);

                 // Only the first notice of a burst is raised here; later ones are raised by
                 // PopNotice when they reach the head.
                 if (EventAddDragonVeinNotice != null)
                 {
                     EventAddDragonVeinNotice(info);
                 }
 	        }
         }

         private	void PopNotice(object obj)
         {
             if (m_iDragonVeinNoticeInfoList == null || m_iDragonVeinNoticeInfoList.Count == 0)
             {
                 TimeCallBack.StopAllSelf(m_timer);
                 return;
             }

             // The head has been on screen for one tick. With A and B queued: tick 1 drops A and
             // raises B, tick 2 drops B and switches to RemoveNotice, and tick 3 raises null and
             // arms Close for 30 later.
             m_iDragonVeinNoticeInfoList.RemoveAt(0);

             if (m_iDragonVeinNoticeInfoList.Count > 0)
             {
                 if (EventAddDragonVeinNotice != null)
                 {
                     EventAddDragonVeinNotice(m_iDragonVeinNoticeInfoList[0]);
                 }
             }
             else
             {
                 TimeCallBack.StopAllSelf(m_timer);  
                 TimeCallBack.BeginForNormalCallBack(m_timer, 1, RemoveNotice, TimeCallBack.E_Style.E_Style_Repeat);
             }
         }

         private void RemoveNotice(object obj)
         {
             TimeCallBack.StopAllSelf(m_timer);

             if (EventAddDragonVeinNotice != null)
             {
                 // Null tells listeners there is no notice to show.
                 EventAddDragonVeinNotice(null);
             }

             // One-shot delayed close; a new notice before it fires restarts the chain through
             // AddKillNotice1, which stops this timer.
             TimeCallBack.BeginForNormalCallBack(m_timer, 30, Close, TimeCallBack.E_Style.E_Style_Once);
         }
         /// <summary>
         /// Adapter matching the timer callback signature; the argument is ignored.
         /// </summary>
         private	void Close(object iTarget)
         {
             this.Close();
         }

         /// <summary>
         /// Close also unsubscribes this handler, so it runs at most once per Open.
         /// </summary>
         private	void OnChangeMap()
         {  
             Close();
         }
  
    }

}
