/*
 * Routes protobuf messages between game code and the LiteNet client by message ID. Callers
 * register typed handlers per ID in m_dicRegist; AsyncAnalysisMessage deserializes an incoming
 * package into the type recorded for its ID and returns a MesaageData, which ClientOnReceive then
 * hands to each registered handler through reflection. Outgoing messages take the other path:
 * SendToServer only queues them, and a background thread started in the constructor dequeues them,
 * looks up their protocol ID, serializes them and sends them through the queued client. The
 * singleton, the registration dictionary and the send queue are shared by these paths.
 */
using UnityEngine;
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using LiteNet;
using LiteCommon;


namespace RENLABEX.Net
{
    /// <summary>
    /// 事件消息
    /// </summary>
    public class CMsgEventInfo
    {
        /// <summary>
        /// 消息类型
        /// </summary>
        public System.Type msgType;

        /// <summary>
        /// 监听此消息事件列表
        /// </summary>
        public List<MulticastDelegate> ltEvent = new List<MulticastDelegate>();
    }

    /// <summary>
    /// 客户端消息处理类
    /// 1)消息的注册：按消息号注册回调
    /// 
    /// 2)消息的分发：客户端发送，收到后解析并分发给回调
    /// 
    /// 其他：消息的序列化与反序列化
    /// </summary>
    public class ATPackage
    {
        /// <summary>
        /// 单件实例
        /// </summary>
        private static ATPackage m_Instance = null;
        /// <summary>
        /// Creating the instance also starts the send thread, so the first read of this property is
        /// what begins queued sending.
        /// </summary>
        public static ATPackage Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new ATPackage();
                }

                return m_Instance;
            }
        }

        #region 消息注册
        /// <summary>
        /// The message type is fixed by the first registration for an ID, and later calls only
        /// append callbacks, so every handler on one ID has to take that same T or its reflective
        /// call fails and is logged. Registering the same delegate twice adds it twice, and it is
        /// then called twice per message.
        /// </summary>
        public void RegistResponseCallback<T>(int nMsgID, Action<T> callback)
            where T : ProtoBuf.IExtensible
        {
            if (!m_dicRegist.ContainsKey(nMsgID))
            {
                CMsgEventInfo _MsgEventInfo = new CMsgEventInfo();
                _MsgEventInfo.msgType = typeof(T);
                _MsgEventInfo.ltEvent.Add(callback);

                m_dicRegist.Add(nMsgID, _MsgEventInfo);
            }
            else
            {
                m_dicRegist[nMsgID].ltEvent.Add(callback);
            }
        }

        /// <summary>
        /// Removes one matching occurrence of the delegate; once an ID has no handlers left its
        /// entry is dropped, so AsyncAnalysisMessage stops deserializing that ID and reports it to
        /// OnReceiveMsg with null data.
        /// </summary>
        public void UnregistResponseCallBack<T>(int nMsgID, Action<T> callBack) where T : ProtoBuf.IExtensible
        {
            if (m_dicRegist.ContainsKey(nMsgID))
            {
                m_dicRegist[nMsgID].ltEvent.Remove(callBack);

                if (m_dicRegist[nMsgID].ltEvent.Count <= 0)
                {
                    // 清理列表内存
                    m_dicRegist[nMsgID] = null;

                    m_dicRegist.Remove(nMsgID);
                }
            }
        }
        #endregion

        // 对应消息的注册
        Dictionary<int, CMsgEventInfo> m_dicRegist = new Dictionary<int, CMsgEventInfo>();

        public ATPackage()
        {
            try
            {
                if (m_Thread != null)
                    m_Thread.Abort();
            }
            catch (System.Exception e)
            {
                LiteCommon.BLog.E(this, "ATPackage abort thread error :" + e.ToString());
            }

            // A background thread lets the process exit while the endless Run loop is still going.
            m_Thread = new Thread(Run);
            m_Thread.IsBackground = true;
            m_Thread.Start();
        }

        #region 消息协议解析和响应
        private static System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();
        /// <summary>
        /// 公共 收到数据，异步解析消息
        /// </summary>
        public LiteNet.MesaageData AsyncAnalysisMessage(object sender, LiteClientEvent.EventArgsPackage e)
        {
            // In test mode every package is ignored and OnReceiveMsg is not raised.
            if (Test)
            {
                return null;
            }

            if (e.Package == null)
            {
                return null;
            }

            // 异步解析数据
            int nMsgID = e.Package.Id;

            // Only IDs with a registered type are deserialized; unregistered IDs and packages that
            // fail to deserialize both fall through to the notification at the end with null
            // package and null data.
            if (m_dicRegist.ContainsKey(nMsgID))
            {
                CMsgEventInfo eventInfo = m_dicRegist[nMsgID];

                // An entry with no handlers returns null without raising OnReceiveMsg.
                if (eventInfo == null || null == eventInfo.ltEvent || eventInfo.ltEvent.Count <= 0)
                {
                    return null;
                }

                try
                {
                    MemoryStream ms = new MemoryStream(e.Package.Context);

                    LiteNet.MesaageData _MesaageData = new MesaageData();
                    // Context is deserialized into the Type saved at registration; this object
                    // later becomes the single argument passed to the handlers.
                    _MesaageData.m_GameData = ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, eventInfo.msgType);
                    _MesaageData.m_LiteData = e.Package;

                    if (OnReceiveMsg != null)
                    {
                        // The last argument is always 0 on both notification paths.
                        OnReceiveMsg(nMsgID, _MesaageData.m_LiteData, _MesaageData.m_GameData, 0);
                    }

                    return _MesaageData;
                }
                catch (Exception ex)
                {
                    LiteCommon.BLog.E(null, ex.ToString());
                }
            }

            if (OnReceiveMsg != null)
            {
                OnReceiveMsg(nMsgID, null, null, 0);
            }

            return null;
        }


        /// <summary>
        /// 执行消息响应
        /// </summary>
        public void ClientOnReceive(object sender, LiteNet.MesaageData _MessageData)
        {
            // Expects the MesaageData built by AsyncAnalysisMessage; its m_GameData is what the
            // handlers receive.
            if (_MessageData.m_LiteData == null)
            {
                return;
            }

            int nMsgID = _MessageData.m_LiteData.Id;

            // The do/while(false) block lets each check leave early with break.
            do
            {
                // 检查是否有对应消息
                if (!m_dicRegist.ContainsKey(nMsgID))
                {
                    break;
                }

                // 如果为空，说明没有注册该类型
                CMsgEventInfo eventInfo = m_dicRegist[nMsgID];

                if (eventInfo == null || null == eventInfo.ltEvent || eventInfo.ltEvent.Count <= 0)
                {
                    break;
                }

                // arrParas is one array reused for every dispatch, holding the single argument
                // that Method.Invoke passes to each Action<T>.
                arrParas[0] = _MessageData.m_GameData;

                List<MulticastDelegate> ltEvents = new List<MulticastDelegate>(eventInfo.ltEvent);

                // 这种情况是ltEvent已经为null 继续的话会报错
                if (ltEvents == null)
                {
                    break;
                }

                // The loop runs over a copy of the handler list. A callback that registers or
                // unregisters a handler therefore does not disturb this pass, and a newly added
                // handler is first called on the next message.
                for (int i = 0; i < ltEvents.Count; ++i)
                {
                    if (ltEvents[i] != null)
                    {
                        try
                        {
                            // Calling through MethodInfo lets handlers of different T share one
                            // list; an exception from one handler is logged and the loop moves on
                            // to the next.
                            ltEvents[i].Method.Invoke(ltEvents[i].Target, arrParas);
                        }
                        catch (Exception e)
                        {
                            LiteCommon.BLog.E(null, e.ToString());
                        }
                    }
                }

            } while (false);
        }
        #endregion

        #region 发送到服务器
        /// <summary>
        /// 协议发包 异步模式则不需要回调
        /// </summary>
        public bool SendToServer(ProtoBuf.IExtensible _GameData, Client netClient, LiteClientEvent.OnSend _Callback = null)
        {
            // Only enqueues under the queue lock and returns false; the send itself happens later
            // on the Run thread.
            SendMessageData temp = new SendMessageData();
            temp._message = _GameData;
            temp.netClient = netClient;
            lock (m_SendMessageQueue) m_SendMessageQueue.Enqueue(temp);
            return false;
        }

        /// <summary>
        /// 使用 protobuf 把消息对象序列化成网络通讯包
        /// </summary>
        public byte[] BuildNetworkPacket(object protobufObject)
        {
            // Null objects and serialization errors are both logged and turned into a null result,
            // which Run then assigns as the packet Context.
            if (protobufObject == null)
            {
                BLog.E("空的 protobuf 消息对象不能打包");
                return null;
            }

            byte[] serializedNetworkPacket = null;

            try
            {
                // 使用 protobuf 库把消息对象序列化成 byte[] 数组
                serializedNetworkPacket = Serialize(protobufObject);
            }
            catch (Exception ex)
            {
                BLog.E("序列化 protobuf 异常：" + ex);
                return null;
            }

            return serializedNetworkPacket;
        }

        public byte[] Serialize(object data)
        {
            byte[] message = null;
            using (MemoryStream ms = new MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(ms, data);
                // Rewinds so the copy starts at byte 0; the array length equals the whole
                // serialized size.
                ms.Position = 0;
                int length = (int)ms.Length;
                message = new byte[length];
                ms.Read(message, 0, length);
            }
            return message;
        }

        public object Deserialize(byte[] data, string messageName)
        {
            // An unknown name gives a null type, which is handed to the protobuf model as it is.
            Type type = GetTypeByMessageName(messageName);
            using (MemoryStream ms = new MemoryStream(data))
            {
                return ProtoBuf.Meta.RuntimeTypeModel.Default.Deserialize(ms, null, type);
            }
        }

        /// <summary>
        /// 反序列化 带返回有类型 string _ss = Deserialize<string>();
        /// </summary>
        public T DeSerialize<T>(byte[] msg) where T : class
        {
            // Any exception, including the NullReferenceException from a null msg, yields null
            // instead of propagating.
            try
            {
                using (var ms = new MemoryStream())
                {
                    ms.Write(msg, 0, msg.Length);
                    ms.Position = 0;
                    return ProtoBuf.Serializer.Deserialize<T>(ms);
                }
            }
            catch (System.Exception)
            {
                // 这里处理服务器报不认识的消息号
                return null;
            }
        }

        /// <summary>
        /// Lookup is by exact key in m_mapProtobufTypeDic; a missing name returns null.
        /// </summary>
        public Type GetTypeByMessageName(string messageName)
        {
            // 只能获取带namespace的消息
            if (m_mapProtobufTypeDic.ContainsKey(messageName))
            {
                return m_mapProtobufTypeDic[messageName];
            }
            return null;
        }
        #endregion

        /// <summary>
        /// 待发送的协议消息包
        /// </summary>
        class SendMessageData
        {
            public ProtoBuf.IExtensible _message;
            public Client netClient;
        };


        /// <summary>
        /// 是否测试环境
        /// </summary>
        public bool Test = false;

        /// <summary>
        /// 总消息接收的回掉
        /// </summary>
        public Action<int, LiteNet.ILiteData, object, double> OnReceiveMsg;

        /// <summary>
        /// 总消息发送的回掉
        /// </summary>
        public Action<int, ProtoBuf.IExtensible> OnSendMsg;

        // 协议消息注册回调参数区
        object[] arrParas = new object[1];

        // 协议pb消息类型字典
        Dictionary<string, Type> m_mapProtobufTypeDic;

        Thread m_Thread; 

        // 消息队列
        private Queue<SendMessageData> m_SendMessageQueue = new Queue<SendMessageData>();

        /// <summary>
        /// 主动发送线程
        /// </summary>
        void Run()
        {
            // At most one queued message is sent per 33 ms pass, so a backlog drains at roughly 30
            // messages per second.
            while (true)
            {
                // 30帧每秒
                Thread.Sleep(33);

                // 主动发
                SendMessageData temp = null;
                lock (m_SendMessageQueue)
                {
                    // continue releases the lock and goes back to the sleep, so an empty queue
                    // costs one check per pass.
                    if (m_SendMessageQueue.Count <= 0) continue;
                    temp = m_SendMessageQueue.Dequeue();
                }

                // 发送消息
                try
                {
                    // 这里因为proto中已经定义，我们仅需要序列化即可
                    UInt16 nProtoID = ProtocolId.Get(temp._message.GetType());

                    // io处理
                    LiteData lData = new LiteData();
                    lData.Id = nProtoID;
                    lData.Context = BuildNetworkPacket(temp._message);
                    // Each message goes out on the Client it was queued with.
                    temp.netClient.GetLiteNet().ToSend(lData, null);

                    // 调用消息回调
                    if (OnSendMsg != null) OnSendMsg((int)lData.Id, temp._message);
                }
                catch (Exception ex)
                {
                    // A failed send is logged by its message text only, and the message is not
                    // queued again.
                    BLog.E(ex.Message.ToString());
                }
            }
        }
    }
}
