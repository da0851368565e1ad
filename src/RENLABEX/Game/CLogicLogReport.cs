/*
 * Sends one-time report and key-point messages to the game server, and one-time login key points
 * over HTTP. Server sends are deduplicated by a local setting key built from channel type, login
 * token, enum value and, when role info exists, role id; the flag is set to 1 right after sending.
 * Login key points are gated by a Main flag and a per-key-point local bool. They run through a
 * coroutine that issues a WWW GET to a URL read from game info, and the bool is set as soon as the
 * coroutine starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LiteCommon.Coroutine;
using UnityEngine;
namespace RENLABEX.Game
{
    public class CLogicLogReport
    {

        private CGameMaster _Master;
        private string strLocalLogKey = "";

        private string strLocalKeyPointKey = "";

        public CLogicLogReport(CGameMaster _master)
        {
            _Master = _master;
            // Prefixes are built once from the token held at construction, so every later key uses
            // that token.
            strLocalLogKey = _master.Account.aLoginInfo.ChannelType() + "logreport_" + _master.Account.aLoginInfo.token;
            strLocalKeyPointKey = _master.Account.aLoginInfo.ChannelType() + "keypoint_" + _master.Account.aLoginInfo.token;
        }
        public void CheckSendLogReport(ELogReportType _type, String[] _msg = null,bool _Check = true)
        {
            // Until role info is loaded the key ends in "_roleid_" with no id, so sends made
            // before that share one flag across all roles.
            string strKey = strLocalLogKey + "_type_" + (int)_type + "_roleid_";
            if(_Master.MoudlePlay != null && _Master.MoudlePlay.RoleInfo != null)
            {
                strKey += _Master.MoudlePlay.RoleInfo.RoleId;
            }
            if(_Check)
            {
                // A stored 0 (the default) means never sent; the flag is set to 1 whether or not
                // the server handles the message, so the report is never repeated for this key.
                if (RENLABEX.Engine.LocalSettingHelper.GetInt(strKey, 0) == 0)
                {
                    //上发协议
                    SendLogReport(_type, _msg);
                    //本地保存
                    RENLABEX.Engine.LocalSettingHelper.SetInt(strKey, 1);
                }
            }
            else
            {
                // With the check off, the message goes out on every call and the stored flag is
                // neither read nor written.
                SendLogReport(_type, _msg);
            }
        }

        private void SendLogReport(ELogReportType _type,String[] _msg = null)
        {
            message.CLogReportMsg1202 log = new message.CLogReportMsg1202();
            log.type = (int)_type;
            // A null or empty _msg leaves paramList empty.
            if(_msg != null && _msg.Length > 0)
            {
                log.paramList.AddRange(_msg);
            }
            Net.ATPackage.Instance.SendToServer(log, _Master.NetGame, null);
        }

        public void CheckSendKeyPoint(EKeyPoint _type,bool _bCheck = true)
        {
            // Same key scheme as the reports, but with the key-point prefix so the two kinds never
            // share a flag.
            string strKey = strLocalKeyPointKey + "_type_" + (int)_type + "_roleid_";
            if (_Master.MoudlePlay != null && _Master.MoudlePlay.RoleInfo != null)
            {
                strKey += _Master.MoudlePlay.RoleInfo.RoleId;
            }
            if(_bCheck)
            {
                if (RENLABEX.Engine.LocalSettingHelper.GetInt(strKey, 0) == 0)
                {
                    SendKeyPoint((int)_type);
                    RENLABEX.Engine.LocalSettingHelper.SetInt(strKey, 1);
                }
            }
            else
            {
                SendKeyPoint((int)_type);
            }
            
        }

        private void SendKeyPoint(int _keypoint)
        {
            message.CDottingMsg683 msg = new message.CDottingMsg683();
            msg.dottingId = _keypoint;
            Net.ATPackage.Instance.SendToServer(msg, _Master.NetGame, null);
        }

        /// <summary>
        /// Filled lazily from game info on the first call; if the lookup yields an empty string it
        /// is queried again on each call.
        /// </summary>
        private string strSendUrl = "";
        public void SendLoginLocalKeyPoint(ELOCAL_KEYPOINT _keypoint, String _param)
        {
            if(Main.Instance.bSendLoginKPNewClient)
            {
                if(string.IsNullOrEmpty(strSendUrl))
                {
                    strSendUrl = CGameMaster.GameInfo.GetData("loginkeypointhttp", "", "");
                }
                string saveKey = "loginkeypoint_" + _keypoint.ToString();
                // This flag is keyed only by the key-point name, not by token or role, and is set
                // before the request finishes, so a failed request is not retried.
                if (!RENLABEX.Engine.LocalSettingHelper.GetBool(saveKey, false))
                {
                    CoroutineManager.Instance.StartCoroutine(WWWSendLog(_keypoint,_param));
                    RENLABEX.Engine.LocalSettingHelper.SetBool(saveKey, true);
                }
            }
        }

        private IEnumerator WWWSendLog(ELOCAL_KEYPOINT _keypoint, String _param)
        {
            // "-1" stands in for a pid or gid that is empty in the login info.
            string strPid = "-1";
            string strGId = "-1";
            if(!string.IsNullOrEmpty(_Master.Account.aLoginInfo.pid))
            {
                strPid = _Master.Account.aLoginInfo.pid;
            }
            if (!string.IsNullOrEmpty(_Master.Account.aLoginInfo.gid))
            {
                strGId = _Master.Account.aLoginInfo.gid;
            }
            string imid = "bushiandroidwaiwang";//测试用
            if(!Application.isEditor)
            {
                imid = AndroidFunctionLinker.Instance.IMEI;
            }
            // The query is appended directly, so the configured URL must already end with "?" or
            // "&"; all values are concatenated as they are.
            string strSend = strSendUrl + "imid=" + imid + "&pid=" + strPid + "&gid="+ strGId +"&step=" + (int)_keypoint + "&note=" + _param;

            WWW responseData = new WWW(strSend);
            yield return responseData;
            // The response is disposed on both the error path and the success path.
            if (responseData.error != null)
            {
                LiteCommon.BLog.E("request loginlog errror:" + responseData.error);
                responseData.Dispose();
                yield break;
            }
            responseData.Dispose();
            Debug.LogError("_keypoint=" + _keypoint);

           
        }
    }
}
