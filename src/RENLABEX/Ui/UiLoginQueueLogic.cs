/*
 * Pop-up shown while the player waits in a login queue. On Open it subscribes to the login
 * module's queue-refresh event. It keeps the latest non-null queue info and passes it on through
 * its own EventOnRefreshLoginQueueInfo. Close removes the subscription, and SendQuitQueue asks the
 * login module to cancel the queue before closing.
 */
namespace RENLABEX.Ui {
    public class UiLoginQueueLogic : BomberUiLogicBase {
        const string const_StrLoginListPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_loginwindow/ui_LoginQueueWindow.prefab";
        /// <summary>
        /// Kind of queue wait that the login module's EventOpenQueue reports, with the queue position.
        /// </summary>
        public enum QueueWaitType
        {
        }
        private RENLABEX.Game.CGameMaster m_iMaster;
        public RENLABEX.Game.CGameMaster Master {
            get {
                return m_iMaster;
            }
        }

        public UiLoginQueueLogic(RENLABEX.Game.CGameMaster m_iGameMaster) {
            m_iMaster = m_iGameMaster;
        }
		private CLoginQueueInfo m_aLoginQueueInfo;
		public CLoginQueueInfo aLoginQueueInfo {
			get{
				return m_aLoginQueueInfo;
			}
		}

        public string strLastServerName;

		
		public delegate void OnRefreshLloginQueueInfo (CLoginQueueInfo aLoginQueueInfo);
		public OnRefreshLloginQueueInfo EventOnRefreshLoginQueueInfo;
		
		public string StrServerName {
			get{
				// Returns an empty string while the login logic has no server info yet.
				if(m_iMaster.MoudleLogin.UiLogicLogic.ServerInfo!=null){
					return m_iMaster.MoudleLogin.UiLogicLogic.ServerInfo.name;
				}
				return "";
			}
		}
		public override void  Open ()
		{

			// The early return keeps a second Open from adding HandleSLoginQueue to the module
			// event a second time.
			if (IsShowing) {
				return;
			}
			AddNeedResources (const_StrLoginListPath,BomberUiLogicBase.TUiResourceType.EUi,false);
			// A fresh delegate is subscribed here. Delegate equality compares target and method,
			// so the fresh delegate built in Close removes this one.
			m_iMaster.MoudleLogin.EventOnRefreshLoginQueueInfo+=new RENLABEX.Game.CMoudleLogin.OnRefreshLloginQueueInfo (HandleSLoginQueue);
			base.Open ();
		}
		/// <summary>
		/// 当前玩家正在排队，将排队信息通知客户端
		/// </summary>
		/// <param name="aLoginQueueInfo">排队信息.</param>
		private void HandleSLoginQueue(CLoginQueueInfo aLoginQueueInfo){
			// A null update is ignored, so aLoginQueueInfo keeps the last real value.
			if (aLoginQueueInfo != null) {
				m_aLoginQueueInfo=aLoginQueueInfo;
				//回调
				if (EventOnRefreshLoginQueueInfo != null) {
					EventOnRefreshLoginQueueInfo ( aLoginQueueInfo);
				}
			}               
		}

		/// <summary>
		/// Sends the quit queue.
		/// ***********************************************************
		/// 退出排队
		/// </summary>
		public  void  SendQuitQueue(){
			//发送退出排队
			m_iMaster.MoudleLogin.CancelQueue();
			Close();
		}
		
        public override void Close()
        {
			// Unsubscribing on every Close stops a closed window from still receiving queue
			// updates.
			m_iMaster.MoudleLogin.EventOnRefreshLoginQueueInfo-=new RENLABEX.Game.CMoudleLogin.OnRefreshLloginQueueInfo (HandleSLoginQueue);
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
