/*
 * Waits once for a dispatcher message. The constructor registers OnRecive with the
 * MessageDispatcher for a message code and context id, and stores the task in a static table under
 * a fresh id. When the message arrives, the finish delegate runs once, and Clear unregisters the
 * callback and removes the task from the table. Cancle by id runs the cancel delegate first and
 * then does the same cleanup. After Clear, Id is -1 and Pars is null.
 */
using System.Collections.Generic;

using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Game.Manager;

using UnityEngine;

namespace RENLABEX.Game
{
	#region delegatedefine
	public delegate void DelegateTaskFinish(CAsyncTask task,Delegram delegram);
	public delegate void DelegateTaskCancle(CAsyncTask task);

	#endregion


	public class CAsyncTask
	{
		public CAsyncTask(int contexId,int msgCode,DelegateTaskFinish recv,DelegateTaskCancle cancle , params object [] pars)
		{
			_code = msgCode;
			_recv = recv;
			_cancle = cancle;
			_id = _Key;
			_pars = pars;

			// A contexId of -1 makes the task use its own id as the context, so each such task
			// listens under its own context.
			if(contexId == -1)
			{
				_contexId = _id;
			}
			else
			{
				_contexId = contexId;	
			}


			
			Singleton<MessageDispatcher>.Instance.RegisterMsgCallback(_code,new MessageDispatcher.DelegateRecevieMsg(OnRecive),_contexId);
			_tasks[_id] = this;	
		}

		/// <summary>
		/// 根据id取消
		/// </summary>
		/// <remarks>
		///  同一item只能做一次
		/// </remarks>

		public static void Cancle(int id)
		{
			// An unknown id does nothing. Clear removes the task from the table, so a second call
			// with the same id is a no-op.
			if(_tasks.ContainsKey(id))
			{
				CAsyncTask task = _tasks[id];
				if(task != null)
				{
					task.Clear(true);
				}		
			}
		}


		public static CAsyncTask Get(int id)
		{
			if(_tasks.ContainsKey(id))
			{
				return _tasks[id];
			}
			return null;
		}


		public int Id
		{
			get
			{
				return _id;
			}
		}


		/// <summary>
		/// Pre-increments a shared static counter, so the first id handed out is 1.
		/// </summary>
		private static int _Key
		{
			get
			{
				_key ++;
				return _key;
			}
		}

		private static int _key = 0;
		private DelegateTaskFinish _recv;
		private DelegateTaskCancle _cancle;
		/// <summary>
		/// 任务的唯一标已
		/// </summary>

		private int _id;
		private int _code;
		
		private object [] _pars;

		
		public object[] Pars
		{
			get
			{
				return _pars;
			}
		}

		private int _contexId;
		public int ContextId
		{
			get
			{	
				return _contexId;
			}
		}

		private static Dictionary<int,CAsyncTask> _tasks = new Dictionary<int, CAsyncTask>();

		private void OnRecive(Delegram delegram)
		{
			// _recv is nulled before the call so a re-entrant receive cannot run the finish
			// delegate twice.
			DelegateTaskFinish del = _recv;
			_recv = null;
			if(del != null)
			{
				del.Invoke(this,delegram);
			}
			
			Clear();
		}

		private void Clear(bool cancle = false)
		{
			// The cancel delegate runs only on cancellation and is nulled first, so it fires at
			// most once.
			if(cancle)
			{
				DelegateTaskCancle del = _cancle;
				_cancle = null;
				if(del != null)
				{
					del(this);
				}
			}	

			if(_tasks.ContainsKey(_id))
			{
				_tasks.Remove(_id);
			}
			Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback(_code,new MessageDispatcher.DelegateRecevieMsg(OnRecive),_contexId);
		

			_recv = null;
			_id = -1;
			_pars = null;
			_cancle = null;

		}	




	}
}
