namespace RENLABEX.Game
{
    /// <summary>
    /// Local login checkpoints are spaced by 10 in flow order, from SDK result to the MSG=10 send.
    /// </summary>
    public enum ELOCAL_KEYPOINT
    {        
        /// <summary>
        /// SDK登录失败
        /// </summary>
        SDK_LOGIN_FAILED = 10,

        /// <summary>
        /// SDK登录成功
        /// </summary>
        SDK_LOGIN_SUCCESS = 20,

        /// <summary>
        /// 接收到推荐服务器列表信息
        /// </summary>
        ONRECIEVE_RECOMMENDSERVER = 30,

        /// <summary>
        /// 点击重新登录按钮
        /// </summary>
        ONCLICK_RELOGININ = 40,

        /// <summary>
        /// 点击登录按钮
        /// </summary>
        ONCLICK_LOGINBTN = 50,

        /// <summary>
        /// 接收到登录服务器返回信息
        /// </summary>
        ONRECIEVE_LOGINSERVER = 60,

        /// <summary>
        /// 连接服务器成功
        /// </summary>
        CONNECT_SERVER_SUC = 70,

        /// <summary>
        /// 发送MSG=1
        /// </summary>
        SEND_MSG1 = 80,

        /// <summary>
        /// 是否接收到login MSG=2
        /// </summary>
        ONRECIEVE_LOGINMSG2 = 90,

        /// <summary>
        /// 发送MSG=10
        /// </summary>
        SEND_LOGINMSG10 = 100,
    }
}
