/*
 * Observable model base for UI code. Views subscribe to EventUpdate and EventCustomNotify, and
 * ChangeNotify and CustomNotify raise these events only when someone is listening. Commands are
 * registered per message id with BindCommand and run by Dispatch, which passes the model itself
 * plus the call's arguments to the command.
 */
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Ui数据模型基类
    /// 用于做监听
    /// Ui创建时需要调用:EventUpdate = this.OnUpdate;
    /// Ui关闭时需要注销:EventUpdate = null;
    /// </summary>
    public class DataModel
    {
        /// <summary>
        /// Created on the first bind. Reset drops all bindings but keeps the event subscribers.
        /// </summary>
        private Dictionary<int, Command> m_dictCommandBind = null;

        public delegate void DelegateUpdate(params object[] pars);
        public event DelegateUpdate EventUpdate;

        public delegate void DelegateCustomNotify(int notifyId, params object[] pars);
        public event DelegateCustomNotify EventCustomNotify;

        public void ChangeNotify(params object[] pars)
        {
            if (EventUpdate != null)
            {
                EventUpdate(pars);
            }
        }

        /// <summary> 自定义消息 </summary>
        public void CustomNotify(int notifyId, params object[] pars)
        {
            if (EventCustomNotify != null)
            {
                EventCustomNotify(notifyId, pars);
            }
        }

        /// <summary> 清楚数据 </summary>
        public virtual void Reset()
        {
            m_dictCommandBind = null;
        }

        /// <summary> 绑定command </summary>
        public void BindCommand(int msgId, Command command)
        {
            if (m_dictCommandBind == null)
            {
                m_dictCommandBind = new Dictionary<int, Command>();
            }

            // A duplicate id is reported through the assert, and the indexer store then replaces
            // the earlier command instead of throwing, as Dictionary.Add would.
            CTools.Assert(!m_dictCommandBind.ContainsKey(msgId), "This Key Already Exist in The Binder");
            m_dictCommandBind[msgId] = command;
        }

        /// <summary> 派发 </summary>
        public void Dispatch(int msgId, params object[] pars)
        {
            // Ids with no binding are ignored silently. For a bound entry, the command runs only
            // when the assert confirms it is not null.
            if (m_dictCommandBind != null && m_dictCommandBind.ContainsKey(msgId))
            {
                if (CTools.Assert(m_dictCommandBind[msgId] != null, "command handler is null:" + msgId))
                {
                    m_dictCommandBind[msgId].Excute(this, pars);
                }
            }
        }
    }

    /// <summary> 接口 command </summary>
    public abstract class Command
    {
        /// <summary> 执行消息 </summary>
        public abstract void Excute(DataModel model, params object[] pars);
    }

    /// <summary> command 参数列表 </summary>
    public class CommandPars
    {
        /// <summary>
        /// Wraps the argument array so it can be passed as a single object.
        /// </summary>
        public object[] pars;
    }
}
