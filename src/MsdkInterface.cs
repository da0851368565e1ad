/*
 * Abstract MonoBehaviour base that a platform component fills in for login, logout, nickname and
 * point queries, notice lists and friend data. Nickname results arrive as a string through
 * OnQueryNickName. OnGetPlatformPersonInfoNotify carries no data.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class MsdkInterface : MonoBehaviour
{
    //查询nickname成功
    public delegate void DelegateQueryNickName(string strName);
    public DelegateQueryNickName OnQueryNickName = null;

    //查询平台数据结果
    public delegate void DelegateGetPlatformPersonInfo();
    public DelegateGetPlatformPersonInfo OnGetPlatformPersonInfoNotify = null;

    public abstract void Login();
    public abstract void Logout();

    //获取nickname
    public abstract void QueryNickName();
    //获取点券
    public abstract void TackPoint();
    //获取公告内容
    public abstract List<CNoticeInfo> GetNoticeList(string strScene);
    //获取联系人信息
    public abstract void SaveFriendInfo(List<CPersonInfo> _ltInfo);
    public abstract bool GetFriendInfo(ref List<CPersonInfo> _refData);

}
