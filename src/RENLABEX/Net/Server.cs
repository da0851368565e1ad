/*
 * Wraps the LiteNet server singleton with an on/off switch: the static instance turns itself on
 * when the class initializes, subscribing OnStart to the server's start event, and TurnOff removes
 * that subscription. Tick forwards each frame's tick to the server.
 */
using LiteNet;
using System;
using UnityEngine;

namespace RENLABEX.Net
{
    public class Server
    {
        #region 存在接口
        /// <summary>
        /// 单件实现：先创建对象 再保证对象只有一份：其他模块对该模块操作才一致
        /// </summary>
        public static Server Instance = new Server();

        /// <summary>
        /// 构造函数
        /// 1)默认就打开了
        /// </summary>
        protected Server()
        {
            TurnOn();
        }

        /// <summary>
        /// 开启
        /// </summary>
        public void TurnOn()
        {
            // The m_IsOn guard keeps repeated TurnOn calls from subscribing OnStart more than
            // once.
            if (m_IsOn)
            {
                return;
            }

            m_IsOn = true;
            LiteNet.LiteServer.Instance.EvtOnStart += OnStart;
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void TurnOff()
        {
            if (!m_IsOn)
            {
                return;
            }

            m_IsOn = false;
            LiteNet.LiteServer.Instance.EvtOnStart -= OnStart;
        }

        /// <summary>
        /// _DeltaTime is not passed on; the server's Tick is called with no arguments.
        /// </summary>
        public void Tick(float _DeltaTime)
        {
            LiteNet.LiteServer.Instance.Tick();
        }
        #endregion

        #region 存在实现
        /// <summary>
        /// 是否已经开启了
        /// </summary>
        private bool m_IsOn = false;

        /// <summary>
        /// 启动之后
        /// </summary>
        void OnStart(object sender, System.EventArgs e)
        {
        }
        #endregion
    }
}
