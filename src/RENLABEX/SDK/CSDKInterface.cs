/*
 * Defines the data handed to platform SDKs and a base SDK interface. The iOS role and pay info
 * classes turn their fields into JSON with LitJson, packing some fields into an "ext" object that
 * is itself serialized to a string before being stored. CSDKShareInfo only carries share fields.
 * CSDKInterface holds an optional Android activity and public result delegates, and each operation
 * is an empty virtual method, so on the base class every call does nothing until a subclass
 * overrides it.
 */
namespace RENLABEX.SDK
{
    using LitJson;
    using LiteCommon;
    using UnityEngine;

    public class CSDKiOSRoleInfo
    {
        public string strServerID = "";

        public string strRoleID = "";

        public string strRoleName = "";

        public string strRoleLevel = "";

        public string strMoney = "";

        public string strProductID = "";

        public string strVipLevel = "";

        /// <summary>
        /// Sent as "uploadtype" and stays "2" unless the caller sets another value.
        /// </summary>
        public string strUploadType = "2";

        public string strServerName = "";

        public string strCreateRoleTime = "";

        public string ToJson()
        {
            // An empty server id or name is filled from the current login info and written back
            // into the field, so later calls reuse that value even if the login changes.
            if (string.IsNullOrEmpty(this.strServerID))
            {
                this.strServerID = RENLABEX.Game.CGameMaster.Instance.Account.aLoginInfo.serverid.ToString();
            }
            if (string.IsNullOrEmpty(this.strServerName))
            {
                this.strServerName = RENLABEX.Game.CGameMaster.Instance.Account.aLoginInfo.servername.ToString();
            }
            JsonData jd = new JsonData();
            jd["uploadtype"] = strUploadType;
            jd["serverid"] = strServerID;
            jd["servername"] = strServerName;
            jd["roleid"] = strRoleID;
            jd["rolename"] = strRoleName;
            jd["rolelevel"] = strRoleLevel;
            jd["money"] = strMoney;
            jd["createroletime"] = strCreateRoleTime;

            JsonData extData = new JsonData();
            extData["dviplevel"] = strVipLevel;
            extData["prodctid"] = strProductID;
            // ext holds the JSON text of extData, so in the output ext is a quoted string such as
            // "ext":"{\"dviplevel\":\"3\",...}" rather than a nested object.
            jd["ext"] = extData.ToJson();

            return jd.ToJson();
        }
    }

    //ios平台支付
    public class CSDKiOSPayInfo
    {
        //商品id
        public string strProductID = "";

        //商品名
        public string strProductName = "";

        //商品价格
        public string strProductPrice = "";

        public string strOrderID = "";

        public string strServerID = "";

        public string strRoleID = "";

        public string strRoleName = "";

        public string strRoleLevel = "";

        public string strProuductDes = "";

        public string strServerName = "";

        public string strSDKUserID = "";

        public string ToJson()
        {
            JsonData jd = new JsonData();
            jd["productId"] = strProductID;
            jd["productName"] = strProductName;
            jd["productPrice"] = strProductPrice;
            jd["productDes"] = strProuductDes;
            jd["orderid"] = strOrderID;
            jd["serverid"] = strServerID;
            jd["sdkuserid"] = strSDKUserID;
            jd["servername"] = strServerName;

            JsonData extData = new JsonData();
            extData["drid"] = strRoleID;
            extData["drlevel"] = strRoleLevel;
            extData["drname"] = strRoleName;
            // As in the role info, the role id, level and name reach the output only inside the
            // string-encoded ext.
            jd["ext"] = extData.ToJson();

            return jd.ToJson();
        }
    }

    //分享数据结构 
    public class CSDKShareInfo
    {
        public int isharetype = 0;   //0图文分享 1网页分享

        public string stitle = "";

        public string sdesc = "";

        public string sweburl = "";

        public string simageurl = "";
    }

    public class CSDKInterface
    {
        public delegate void DelegateSDKLogin(bool _bSuc, params string[] _args);
        public delegate void DelegateSDKInit(bool _bSuc, string _msg);

        /// <summary>
        /// Stays null when the parameterless constructor is used. The one-argument constructor also
        /// keeps a null value and only calls BLog.E about it.
        /// </summary>
        protected AndroidJavaObject mainActivity = null;

        /// <summary>
        /// Public delegates assigned by callers. The base class never invokes them, so any
        /// invocation comes from an overriding subclass.
        /// </summary>
        public DelegateSDKLogin OnSdkLoginNotify = null;
        public DelegateSDKInit OnSdkInitSuccessNotify = null;

        public CSDKInterface(AndroidJavaObject _activity)
        {
            mainActivity = _activity;
            if (mainActivity == null)
            {
                BLog.E(this, "JMN:Get AndroidJavaObject is null");
            }
        }

        public CSDKInterface()
        {

        }

        public virtual void Init()
        {

        }

        // 调用SDK登陆，弹出SDK的登录界面
        public virtual void LoginIn()
        {

        }

        // 切换账号
        public virtual void ChangeAccount()
        {

        }

        // SDK登陆结果回调
        public virtual void LoginCallback(bool _bSuc, string _strLgoinInMsg)
        {

        }

        public virtual void InitSuccessCallback(bool _bSuc, string _strInitMsg)
        {

        }

        // 打开隐私协议界面
        public virtual void SQPersonal()
        {

        }

        // 设置服务器信息
        public virtual void SetSDKServerInfo(string _sid, string sname)
        {

        }

        /// <summary>
        /// The two SetSDKRoleInfo overloads, like the two Pay overloads, are chosen at compile time
        /// by the argument type, so a subclass must override the overload matching the info type
        /// its callers pass.
        /// </summary>
        public virtual void SetSDKRoleInfo(CSDKRoleInfo _roleinfo)
        {
            // 设置角色信息，用于上报等用途
        }
        public virtual void SetSDKRoleInfo(CSDKiOSRoleInfo _roleinfo)
        {
            // 设置角色信息，用于上报等用途
        }
        /// <summary>
        /// 发起充值请求
        /// </summary>
        public virtual void Pay(CSDKPayInfo _info)
        {
            // 发起充值请求，传参是充值的相关信息
        }
        /// <summary>
        /// ios平台 发起充值请求
        /// </summary>
        public virtual void Pay(CSDKiOSPayInfo _info)
        {
        }

        /// <summary>
        /// 分享到微信
        /// </summary>
        public virtual void ShareWX(CSDKShareInfo _info)
        {
        }

        /// <summary>
        /// 打开网页
        /// </summary>
        public virtual void OpenWeb(string _url)
        {
        }
        /// <summary>
        /// 打开个人中心
        /// </summary>
        public virtual void OpenUserCenter() { }

        /// <summary>
        /// AppsFlyer打点
        /// </summary>
        public virtual void AppsFlyerEvent(CSDKAppsFlyerInfo _info) { }

    }
}
