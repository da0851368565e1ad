/*
 * Wraps calls into an Android Java object for XG push features: the token, tags, local
 * notifications and account registration. Every method does nothing when that object is null. In
 * that case GetToken returns only a token given through SetToken, and AddLocalNotification returns
 * 0.
 */
namespace RENLABEX.SDK
{
    using UnityEngine;
    using LiteCommon;
  
    public class XGSDK
    {

        AndroidJavaObject jo;
        /// <summary>
        /// Cached token. SetToken overwrites it, and GetToken asks the Java side only while the
        /// cache is empty.
        /// </summary>
        string strToken = "";

        public XGSDK(AndroidJavaObject _main)
        {
            jo = _main;
            if (jo == null)
            {
                LiteCommon.BLog.E(this, "JMN:AndroidJavaObject is null!");
            }
        }

        /// <summary>
        /// 进去SDK优先存储SDK的Token
        /// </summary>
        /// <param name="_Token"></param>
        public void SetToken(string _Token)
        {
            this.strToken = _Token;
        }

        /// <summary>
        /// Android平台 信鸽推送配置接口
        /// 1、获取信鸽推送的token
        /// </summary>
        /// <returns></returns>
        public string GetToken()
        {
            if (string.IsNullOrEmpty(this.strToken))
            {
                if (jo != null)
                {
                    // If the Java side returns an empty token, nothing is cached and the next call
                    // asks again.
                    this.strToken = jo.Call<string>("GetXGToken");
                }
            }
            return this.strToken;
        }

        /// <summary>
        /// Android平台 信鸽推送配置接口
        /// 2、添加Tag
        /// </summary>
        /// <param name="_strTag"></param>
        public void SetTag(string _strTag)
        {
            if (jo != null)
            {
                jo.Call("SetTag", _strTag);
            }

        }

        /// <summary>
        /// Android平台 信鸽推送配置接口
        /// 3、删除Tag
        /// </summary>
        /// <param name="_strTag"></param>
        public void DeleteTag(string _strTag)
        {
            if (jo != null)
            {
                jo.Call("RemoveTag", _strTag);
            }
        }

        /// <summary>
        /// Android平台 信鸽推送配置接口
        /// 4、添加本地通知
        /// </summary>
        /// <param name="_msg"></param>
        /// <returns></returns>
        public long AddLocalNotification(CXGLocalNotification _msg)
        {
            if (jo != null)
            {
                // Date, hour and minute are passed all or nothing, so if any of them is empty all
                // three are sent as empty strings. Entries built by CGameNotifyData leave them
                // empty, since it sets only NofityDateTime.
                if (string.IsNullOrEmpty(_msg.strDate) || string.IsNullOrEmpty(_msg.strHour) || string.IsNullOrEmpty(_msg.strMin))
                {
                    return jo.Call<long>("AddXGLocalNotification", _msg.strTitle, _msg.strContent, "", "", "");
                }
                else
                {
                    return jo.Call<long>("AddXGLocalNotification", _msg.strTitle, _msg.strContent, _msg.strDate, _msg.strHour, _msg.strMin);
                }                
            }
            // 0 is returned without a Java call. Otherwise the long comes straight from the Java
            // method.
            return 0;
        }

        /// <summary>
        /// Android平台 信鸽推送配置接口
        /// 5、清除本地通知消息
        /// </summary>
        public void ClearAllLocalNotification()
        {
            if (jo != null)
            {
                jo.Call("ClearLocalNotification");
            }
        }

        /// <summary>
        /// Android平台 信鸽推送配置接口
        /// 6、正常注册
        /// </summary>
        /// <param name="_account"></param>
        public void RegisterWithAccount(string _account)
        {
            if (jo != null)
            {
                jo.Call("RegisterWithAccount", _account);
            }
        }
    }
}
