/*
 * Registers a callback for message number 1 with the MessageDispatcher singleton, logs the time at
 * start and at each callback, and pumps delayed messages every frame from Update.
 */
using UnityEngine;

using LiteExtra;
using RENLABEX.Engine;
using LitJson;

public class MessageDispatcherTest : MonoBehaviour
{
    void Start()
    {
        Singleton<MessageDispatcher>.Instance.RegisterMsgCallback(1, OnCallback);
        Debug.Log("raise:" + Time.realtimeSinceStartup);
    }

    void OnCallback(Delegram delegram)
    {
        Debug.Log("callback:" + Time.realtimeSinceStartup);
        Debug.Log(delegram.MsgNo + " " + delegram.ObjPara);
    }

    void Update()
    {
        Singleton<MessageDispatcher>.Instance.DispatchDelayMessage();
    }

    public class TestPara
    {

    }
}
