// Stand-in of the Tencent GME voice SDK: the engine context, an engine that reaches no voice service and joins no room.
using System.Collections.Generic;

namespace TencentMobileGaming
{
	public delegate void QAVEnterRoomComplete(int result, string error_info);
	public delegate void QAVExitRoomComplete();
	public delegate void QAVRoomDisconnect(int result, string error_info);

	public class ITMGContext
	{
		static ITMGContext s_Instance;

		public event QAVEnterRoomComplete OnEnterRoomCompleteEvent;
		public event QAVExitRoomComplete OnExitRoomCompleteEvent;
		public event QAVRoomDisconnect OnRoomDisconnectEvent;

		readonly ITMGPTT m_Ptt = new ITMGPTT();
		readonly ITMGAudioCtrl m_AudioCtrl = new ITMGAudioCtrl();
		readonly Queue<string> m_FailedEnters = new Queue<string>();
		bool m_Initialised;

		public static ITMGContext GetInstance()
		{
			if (s_Instance == null)
				s_Instance = new ITMGContext();
			return s_Instance;
		}

		public int Init(string sdkAppId, string openId)
		{
			m_Initialised = true;
			return QAVError.OK;
		}

		public int Uninit()
		{
			m_Initialised = false;
			m_FailedEnters.Clear();
			return QAVError.OK;
		}

		/// <summary>Delivers the pending results: each EnterRoom is answered with a failure.</summary>
		public void Poll()
		{
			while (m_FailedEnters.Count > 0)
			{
				string roomId = m_FailedEnters.Dequeue();
				if (OnEnterRoomCompleteEvent != null)
					OnEnterRoomCompleteEvent(QAVError.NoService, "no voice service: room " + roomId + " not entered");
			}
		}

		public int Pause()
		{
			return QAVError.OK;
		}

		public int Resume()
		{
			return QAVError.OK;
		}

		/// <summary>
		/// Never enters a room: it returns NoService and, after Init, queues a failure that Poll
		/// reports through OnEnterRoomCompleteEvent, while the real SDK joins the room through its
		/// voice service.
		/// </summary>
		public int EnterRoom(string roomId, ITMGRoomType roomType, byte[] authBuffer)
		{
			if (m_Initialised)
				m_FailedEnters.Enqueue(roomId);
			return QAVError.NoService;
		}

		public int ExitRoom()
		{
			return QAVError.NoService;
		}

		public ITMGPTT GetPttCtrl()
		{
			return m_Ptt;
		}

		public ITMGAudioCtrl GetAudioCtrl()
		{
			return m_AudioCtrl;
		}
	}
}
