/*
 * Pairs an animation event and its extended event info with an integer reference count that AddRef
 * raises and SubRef lowers.
 */
using UnityEngine;

/***
 * 动画事件的引用计数，由于同一时间同一动作列表，应该只有一个回调processRef存在着
 * 为了保证对引用事件拥有者（目前只传ST_PLAY_ACTION_COMM_INFO）的句柄一直存在，所以加了引用计数
 * **/
public class AniEvtRef
{
    private int m_nRef = 0;
    public int Ref
    {
        get { return m_nRef; }
    }

    public void AddRef()
    {
        m_nRef++;
    }

    public void SubRef()
    {
        m_nRef--;
    }

    // 扩充动画事件数据结构
    public AnimationEvent evt;
    public ST_EVT_INFO_NEW stEvtInfo;

}
