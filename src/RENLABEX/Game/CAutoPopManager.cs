/*
 * Shows a server-chosen sequence of pop-up screens after entering the game, one at a time.
 * StartInit asks UILogicManager to keep auto pops hidden. StartPop sends the request once per
 * session. The server reply, handled in _HandleResponsePopUI, stores the id list and starts Pop.
 * Pop opens each screen and waits for its close event before moving on, then lifts the hidden mark
 * when the list is used up.
 */
using RENLABEX.Engine;
using RENLABEX.Net;
using message;
using RENLABEX.Ui;
using RENLABEX.Data;
using RENLABEX.Game.Manager;

namespace RENLABEX.Game
{
	/// <summary>
	/// 自动弹出框管理器
	/// </summary>
	public class CAutoPopManager : Singleton<CAutoPopManager>
	{
		private int[] m_arrPops;

		private int m_nIndex;

		/// <summary>
		/// Set once the request is sent. It blocks StartInit and StartPop until ResetPoped clears
		/// it.
		/// </summary>
		private bool m_bPoped;

		public override void Init ()
		{
			base.Init ();


			ATPackage.Instance.RegistResponseCallback<SResponsePopUIMsg1297>(
			 (int)ProtocolId.Server.SResponsePopUIMsg1297,
			 new System.Action<SResponsePopUIMsg1297>(_HandleResponsePopUI)
			 );
		}

		private void Pop()
		{
			// Reached after the last id. For example, the list [5, 7] ends here when m_nIndex
			// becomes 2.
			if(m_nIndex >= m_arrPops.Length)
			{
				UILogicManager.Instance.ReleaseAutoPopHidden();
				m_arrPops = null;
				m_nIndex = 0;
				return;
			}
	            LoginProcessData login = null;
			if(LoginProcessData.Dict.TryGetValue(m_arrPops[m_nIndex], out login))
			{
				GotoUI aGotoUi = login.Interface;
				if(aGotoUi != null)
				{
					BomberUiLogicBase aUi = CGameMaster.Instance.MoudlePlay.OpenUiForType(aGotoUi.eType, aGotoUi.nPara1, aGotoUi.nPara2);
					// Only a screen that is actually showing makes the sequence wait. Ids with no
					// data, no target screen, or a screen that is not showing are skipped at once
					// by recursing to the next id.
					if(aUi != null && aUi.IsShowing)
					{
						BomberUiLogicBase.DelegateClose dl = null;
						// This captured reference lets the close handler ignore screens from an
						// older list once a new reply has replaced m_arrPops.
						int[] arrPops = m_arrPops;
						dl = ()=>
						{
							aUi.EventClose -= dl;
							if(arrPops == m_arrPops)
								Pop();
						};

						aUi.EventClose += dl;
						m_nIndex++;
					}
					else
					{
						m_nIndex++;
						Pop();
					}
				}
				else
				{
					m_nIndex++;
					Pop();
				}
			}
			else
			{
				m_nIndex++;
				Pop();
			}
		}

	    private void _HandleResponsePopUI(SResponsePopUIMsg1297 obj)
	    {
			m_arrPops = obj.ids.ToArray();
			m_nIndex = 0;
	        Pop();
	    }
		

		/// <summary>
		/// 当再次进入游戏时,应调用此方法重置为没弹过一次
		/// </summary>
		public void ResetPoped()
		{
			m_bPoped = false;
		}

		/// <summary>
		/// 隐藏
		/// </summary>
		public void StartInit()
		{
			if(m_bPoped)
				return;
			UILogicManager.Instance.MarkAutoPopHidden();

		}

	    public void StartPop()
	    {
	        if (m_bPoped)
	        {
	            return;
	        }
	        // On the review server the hidden mark is lifted immediately and nothing is requested.
	        if (CGameMaster.Instance.BeIosReviewSvr)
	        {
	            UILogicManager.Instance.ReleaseAutoPopHidden();
	            return;
	        }

	        //请求自动弹出的东东
	        CRequestPopUIMsg1296 obj = new CRequestPopUIMsg1296();
	        ATPackage.Instance.SendToServer(obj, CGameMaster.Instance.NetGame);

	        m_bPoped = true;
	    }
	}
}
