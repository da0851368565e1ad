/*
 * Caches, per system id, the template functions the server reports (strengthen, inlay and
 * devour/swallow entries), sends the upgrade requests for them and passes each server reply to the
 * UI through the public Refresh actions. Create registers one handler per response id (2001, 2003,
 * 2005, 2007, 2009, 2010), and Release removes them after dropping the cache, so Create must run
 * before any reply can arrive. The system cache stays null until the first 2009 reply builds it.
 * OpenBySystemID and HandleTempSystemInfoMsg work as a pair around TestNeedRequest: the first
 * sends a request, and the reply fills the cache and calls back into it to open the screen.
 */
using LiteCommon;
using LiteExtra;
using System;
using System.Collections.Generic;

namespace RENLABEX.Game
{
    /// <summary>
    /// 网络逻辑
    /// </summary>
    public class CLogicTemplateSystem : CLogicBase
    {

        #region 内部封装数据类
        /// <summary>
        /// 强化, 升阶数据
        /// </summary>

        Dictionary<int, CTempletSysInfo> m_dicSystemInfo = null;


        /// <summary>
        /// Invoked after a strengthen/grade reply with the server's result flag and the strengthen
        /// info from that reply, on failure as well as success.
        /// </summary>
        public Action<bool, message.TempletStrengthenInfo> RefreshStrengthenAction;

        /// <summary>
        /// The first argument is true only for a real swallow (request type 1) and false for a
        /// preview. Then come the server result and the cached devour entry, already refreshed from
        /// the reply.
        /// </summary>
        public Action<bool, bool, CTemplateDevourFunctionInfo> RefreshDevourAction;

        /// <summary>
        /// Receives the server result, the hole id from the reply and the cached inlay entry after
        /// it has been refreshed.
        /// </summary>
        public Action<bool, int, CTemplateInlayFunctionInfo> RefreshInlayAction;

        /// <summary>
        /// Receives the server result and the inlay info carried by the upgrade reply.
        /// </summary>
        public Action<bool, message.TempletInlayInfo> RefreshInlayUpGradeAction;


        /// <summary>
        /// 内部使用逻辑
        /// </summary>
        private RENLABEX.Ui.UiFuncInlayListLogic m_aUiFuncInlayListLogic = null;
        /// <summary>
        /// Both UI logic objects stay null until their property is first read, and are then built
        /// once with the play module.
        /// </summary>
        private RENLABEX.Ui.UiFuncDevourSelectWndLogic m_aUiFuncDevourSelectWndLogic = null;
        #endregion



        // 模块逻辑
        public CMoudlePlay aMoudlePlay { get { return m_iMoudlePlay; } }

        /// <summary>
        /// The owning play module. It supplies the network connection for every send, the red point
        /// logic and the UI opener.
        /// </summary>
        CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// True while no open is waiting on data. OpenBySystemID sets it false when it sends a
        /// request, which tells the 2009 handler to reopen the screen, and the completed open sets
        /// it back to true. Since it is true whenever no open is pending, a call to OpenBySystemID
        /// from outside always sends a request first.
        /// </summary>
        bool TestNeedRequest = true;

        public CLogicTemplateSystem(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        /// <summary>
        /// Registers the handlers by message id. Each id and handler here must match the pair
        /// passed to UnregistResponseCallBack in Release.
        /// </summary>
        public override void Create()
        {
            base.Create();
            Net.ATPackage.Instance.RegistResponseCallback<message.STempletSysInfoListMsg2009>(2009, HandleTempSystemInfoMsg);
            Net.ATPackage.Instance.RegistResponseCallback<message.STempletStrengthenOrGradeResultMsg2001>(2001, HandleSTempletStrengthenOrGradeResultMsg);
            Net.ATPackage.Instance.RegistResponseCallback<message.STempletSwallowResultMsg2003>(2003, HandleSTempletSwallowResultMsg);
            Net.ATPackage.Instance.RegistResponseCallback<message.STempletInlayResultMsg2005>(2005, HandleSTempletInlayResultMsg);
            Net.ATPackage.Instance.RegistResponseCallback<message.STempletInlayUpGradeResultMsg2007>(2007, HandleSTempletInlayUpGradeResultMsg);
            Net.ATPackage.Instance.RegistResponseCallback<message.STempletSysFunctionInfoMsg2010>(2010, HandleSTempletSysFunctionInfoMsg);

        }

        /// <summary>
        /// Drops all cached system data, then removes the same six handlers that Create registered.
        /// </summary>
        public override void Release()
        {
            ReleaseDynamicData();

            Net.ATPackage.Instance.UnregistResponseCallBack<message.STempletSysInfoListMsg2009>(2009, HandleTempSystemInfoMsg);
            Net.ATPackage.Instance.UnregistResponseCallBack<message.STempletStrengthenOrGradeResultMsg2001>(2001, HandleSTempletStrengthenOrGradeResultMsg);
            Net.ATPackage.Instance.UnregistResponseCallBack<message.STempletSwallowResultMsg2003>(2003, HandleSTempletSwallowResultMsg);
            Net.ATPackage.Instance.UnregistResponseCallBack<message.STempletInlayResultMsg2005>(2005, HandleSTempletInlayResultMsg);
            Net.ATPackage.Instance.UnregistResponseCallBack<message.STempletInlayUpGradeResultMsg2007>(2007, HandleSTempletInlayUpGradeResultMsg);
            Net.ATPackage.Instance.UnregistResponseCallBack<message.STempletSysFunctionInfoMsg2010>(2010, HandleSTempletSysFunctionInfoMsg);

            base.Release();
        }


        // 镶嵌
        public RENLABEX.Ui.UiFuncInlayListLogic UiFunctionInlayListLogic
        {
            // Created on first read and reused afterwards, so every caller shares one instance.
            get
            {
                if (m_aUiFuncInlayListLogic == null)
                {
                    m_aUiFuncInlayListLogic = new Ui.UiFuncInlayListLogic(m_iMoudlePlay);
                }
                return m_aUiFuncInlayListLogic;
            }
        }

        // 吞噬
        public RENLABEX.Ui.UiFuncDevourSelectWndLogic UiFunctionDevourSelectWndLogic
        {
            // Same lazy creation as the inlay logic above.
            get
            {
                if (m_aUiFuncDevourSelectWndLogic == null)
                {
                    m_aUiFuncDevourSelectWndLogic = new Ui.UiFuncDevourSelectWndLogic(m_iMoudlePlay);
                }
                return m_aUiFuncDevourSelectWndLogic;
            }
        }
        #region 网络动态数据
        /// <summary>
        /// Calls Release on each non-null cached system, then clears the dictionary and sets it to
        /// null. After that, GetSystemInfoById reports every id as missing until a 2009 reply
        /// rebuilds the cache. Calling it again while the cache is null returns at once.
        /// </summary>
        private void ReleaseDynamicData()
        {
            if (m_dicSystemInfo == null)
            {
                return;
            }
            foreach (var item in m_dicSystemInfo)
            {
                if (item.Value != null)
                {
                    item.Value.Release();
                }

            }
            m_dicSystemInfo.Clear();
            m_dicSystemInfo = null;
        }
        #endregion

        #region 打开界面
        /// <summary>
        /// Opens the template function screen for a system, going through the server when needed.
        /// Trace for system 5 called from outside: TestNeedRequest is true, so a 2008 request goes
        /// out, the flag drops to false and the method returns. The 2009 reply then fills the cache
        /// and calls this again; with the flag false and fresh data for 5, the screen opens and the
        /// flag returns to true.
        /// </summary>
        public void OpenBySystemID(int systemId)
        {

            // 打开界面前， 请求Red点刷新
            RENLABEX.Data.MeunButtonData _data;
            // The red point is switched off only when the system id has a row in the menu button
            // table; that row's temp_redPoint value is cast to the red point type.
            if (AData<RENLABEX.Data.MeunButtonData>.Dict.TryGetValue(systemId, out _data))
            {
                m_iMoudlePlay.LogicRedPoint.ChangeRedPointState((RedPointFunctionType)_data.temp_redPoint, false, false);
            }

            // The checks run left to right, so the dictionary is indexed only after it is known to
            // be non-null and to hold the id. Data marked NeedRefreshSystemDynamicData also forces
            // a new request.
            if (TestNeedRequest || m_dicSystemInfo == null || !m_dicSystemInfo.ContainsKey(systemId) ||m_dicSystemInfo[systemId].NeedRefreshSystemDynamicData)
            {
                RequestCTempletSysInfoMsg(systemId);
                TestNeedRequest = false;
                return;
            }

            // The UI argument list starts with the system id, followed by the open function ids in
            // the order the last reply gave them. For example, system 3 with functions 101 and 205
            // gives {3, 101, 205}.
            List<int> _lsTemp = new List<int>() { systemId };
            _lsTemp.AddRange(m_dicSystemInfo[systemId].OpenFunctionId);

            m_iMoudlePlay.OpenUiForType(E_UIForType.UI_TEMPLATE_FUNC, 0, 0, "", _lsTemp);
            TestNeedRequest = true;
        }

        #endregion

        #region 剥离代码
        /// <summary>
        /// 请求获取系统数据
        /// </summary>
        /// <param name="sysId"></param>
        public void RequestCTempletSysInfoMsg(int sysId)
        {
            // Asks the server for one system's data; the answer arrives as message 2009 in
            // HandleTempSystemInfoMsg.
            message.CTempletSysInfoMsg2008 _msg = new message.CTempletSysInfoMsg2008();
            _msg.sysId = sysId;
            Net.ATPackage.Instance.SendToServer(_msg, m_iMoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// Builds or updates the cached entry for the reply's system. Existing system and function
        /// entries are reused and refreshed in place, and new ones are created from the function
        /// id. OpenFunctionId is emptied first and refilled with each non-null function in the
        /// order strengthen, inlay, swallow, so it lists only what this reply contains.
        /// </summary>
        private void HandleTempSystemInfoMsg(message.STempletSysInfoListMsg2009 obj)
        {
            if (obj == null)
            {
                BLog.E("recv msg error: STempletSysInfoListMsg2009");
                return;
            }


            if (m_dicSystemInfo == null)
            {
                m_dicSystemInfo = new Dictionary<int, CTempletSysInfo>();
            }

            CTempletSysInfo _tempSysInfo = null;

            if (m_dicSystemInfo.ContainsKey(obj.sysId))
            {
                _tempSysInfo = m_dicSystemInfo[obj.sysId];
            }
            else
            {
                _tempSysInfo = new CTempletSysInfo();
            }
            _tempSysInfo.nId = obj.sysId;
            _tempSysInfo.OpenFunctionId.Clear();

            // Clearing this flag lets the next OpenBySystemID pass the refresh check for this
            // system.
            _tempSysInfo.NeedRefreshSystemDynamicData = false;// 网络数据更新后， 系统数据不再需要刷新

            // 强化
            for (int i = 0; i < obj.templetStrengthenFunctionInfo.Count; i++)
            {
                // Null entries in the reply lists are skipped and left out of OpenFunctionId.
                if (obj.templetStrengthenFunctionInfo[i] != null)
                {
                    CTemplateStrengthenFunctionInfo _tempFuncInfo = null;
                    if (_tempSysInfo.TempletStrengthenFunction.ContainsKey(obj.templetStrengthenFunctionInfo[i].functionId))
                    {
                        _tempFuncInfo = _tempSysInfo.TempletStrengthenFunction[obj.templetStrengthenFunctionInfo[i].functionId];
                    }
                    else
                    {
                        _tempFuncInfo = new CTemplateStrengthenFunctionInfo(obj.templetStrengthenFunctionInfo[i].functionId);
                    }
                    _tempFuncInfo.SetupStrengthenInfo(obj.templetStrengthenFunctionInfo[i]);
                    _tempSysInfo.AddFuncInfo(_tempFuncInfo);
                    _tempSysInfo.OpenFunctionId.Add(obj.templetStrengthenFunctionInfo[i].functionId);
                }
            }
            // 镶嵌
            for (int i = 0; i < obj.templetInlayFunctionInfo.Count; i++)
            {
                if (obj.templetInlayFunctionInfo[i] != null)
                {
                    CTemplateInlayFunctionInfo _tempFuncInfo = null;
                    if (_tempSysInfo.TempletInlayFunction.ContainsKey(obj.templetInlayFunctionInfo[i].functionId))
                    {
                        _tempFuncInfo = _tempSysInfo.TempletInlayFunction[obj.templetInlayFunctionInfo[i].functionId];
                    }
                    else
                    {
                        _tempFuncInfo = new CTemplateInlayFunctionInfo(obj.templetInlayFunctionInfo[i].functionId);
                    }
                    _tempFuncInfo.SetupInlayInfo(obj.templetInlayFunctionInfo[i]);
                    _tempSysInfo.AddFuncInfo(_tempFuncInfo);
                    _tempSysInfo.OpenFunctionId.Add(obj.templetInlayFunctionInfo[i].functionId);
                }
            }
            // 吞噬
            for (int i = 0; i < obj.templetSwallowFunctionInfo.Count; i++)
            {
                if (obj.templetSwallowFunctionInfo[i] != null)
                {
                    CTemplateDevourFunctionInfo _tempFuncInfo = null;
                    if (_tempSysInfo.TempletDevourFunction.ContainsKey(obj.templetSwallowFunctionInfo[i].functionId))
                    {
                        _tempFuncInfo = _tempSysInfo.TempletDevourFunction[obj.templetSwallowFunctionInfo[i].functionId];
                    }
                    else
                    {
                        _tempFuncInfo = new CTemplateDevourFunctionInfo(obj.templetSwallowFunctionInfo[i].functionId);
                    }
                    _tempFuncInfo.SetupDevourInfo(obj.templetSwallowFunctionInfo[i]);
                    _tempSysInfo.AddFuncInfo(_tempFuncInfo);
                    _tempSysInfo.OpenFunctionId.Add(obj.templetSwallowFunctionInfo[i].functionId);
                }
            }

            // A new system entry joins the cache only after all its functions are filled in; a
            // reused entry is already there.
            if (!m_dicSystemInfo.ContainsKey(obj.sysId))
            {
                m_dicSystemInfo.Add(obj.sysId, _tempSysInfo);
            }

            // 传递打开对应的界面接口
            if (!TestNeedRequest)
            {
                // The reopen finds TestNeedRequest false, so it opens the screen instead of
                // requesting again.
                OpenBySystemID(obj.sysId);
            }

        }

        /// <summary>
        /// 请求强化 / 升阶
        /// </summary>
        public void ReuqestTempStrengthenOrGradeMsg(int sysId, int functionId, int moduleId)
        {
            // Sends message 2000; the reply comes back as 2001 in
            // HandleSTempletStrengthenOrGradeResultMsg.
            message.CTempletStrengthenOrGradeMsg2000 _msg = new message.CTempletStrengthenOrGradeMsg2000();
            _msg.sysId = sysId;
            _msg.functionId = functionId;
            _msg.moduleId = moduleId;

            Net.ATPackage.Instance.SendToServer(_msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// Looks up the strengthen entry by system id and function id. An unknown id of either kind
        /// is logged and the reply is dropped before the action runs. Otherwise the entry is
        /// refreshed from the reply, and the action gets the result and the info.
        /// </summary>
        public void HandleSTempletStrengthenOrGradeResultMsg(message.STempletStrengthenOrGradeResultMsg2001 msg)
        {
            CTemplateStrengthenFunctionInfo _sysInfo = null;
            if (m_dicSystemInfo.ContainsKey(msg.sysId))
            {
                Dictionary<int, CTemplateStrengthenFunctionInfo> _funcDic = m_dicSystemInfo[msg.sysId].TempletStrengthenFunction;
                if (_funcDic.ContainsKey(msg.functionId))
                {
                    _sysInfo = _funcDic[msg.functionId];
                }
                else
                {
                    BLog.E(string.Format("system id: {0}  not contains functionId:{1}", msg.sysId, msg.functionId));
                    return;
                }
            }
            else
            {
                BLog.E("system not contains id" + msg.sysId);
                return;
            }

            if (_sysInfo != null)
            {
                _sysInfo.RefreshInfo(msg.templetStrengthenInfo);
            }
            if (RefreshStrengthenAction != null)
            {
                RefreshStrengthenAction(msg.result, msg.templetStrengthenInfo);
            }
        }


        /// <summary>
        /// 向服务器发送吞噬请求
        /// </summary>
        public void RequestCTempletDevourMsg(int sysId, int funcId, message.ReqTempletSwallowInfo DevourInfos, int upGradeType)
        {
            // Sends message 2002; the reply arrives as 2003.
            message.CTempletSwallowMsg2002 _msg = new message.CTempletSwallowMsg2002();
            _msg.sysId = sysId;
            _msg.functionId = funcId;
            _msg.reqTempletSwallowInfo = DevourInfos;
            _msg.type = upGradeType;//0表示吞噬预览，1表示吞噬

            Net.ATPackage.Instance.SendToServer(_msg, m_iMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// A reply without swallow info is dropped without a log. On a match, the devour entry
        /// takes the new swallow info and the reply's swallowExp as OverflowExp before the action
        /// runs.
        /// </summary>
        private void HandleSTempletSwallowResultMsg(message.STempletSwallowResultMsg2003 msg)
        {
            if (msg.templetSwallowInfo == null)
            {
                return;
            }

            CTemplateDevourFunctionInfo _sysInfo = null;
            if (m_dicSystemInfo.ContainsKey(msg.sysId))
            {
                Dictionary<int, CTemplateDevourFunctionInfo> _funcDic = m_dicSystemInfo[msg.sysId].TempletDevourFunction;
                if (_funcDic.ContainsKey(msg.functionId))
                {
                    _sysInfo = _funcDic[msg.functionId];
                }
                else
                {
                    BLog.E(string.Format("system id: {0}  not contains functionId:{1}", msg.sysId, msg.functionId));
                    return;
                }
            }
            else
            {
                BLog.E("system not contains id" + msg.sysId);
                return;
            }

            if (_sysInfo != null)
            {
                _sysInfo.RefreshSwallowInfo(msg.templetSwallowInfo);
                // swallowExp is stored as given, for previews (type 0) as well as real swallows.
                _sysInfo.OverflowExp = msg.swallowExp;
            }
            if (RefreshDevourAction != null)
            {
                RefreshDevourAction(msg.type == 1, msg.result, _sysInfo);
            }
        }


        public void RequestCTempletInlayMsg(int sysId, int funcId, message.ReqTempletInlayInfo ltInlayInfos)
        {
            // Sends message 2004; the reply arrives as 2005 with a hole id that is passed on to
            // RefreshInlayAction.
            message.CTempletInlayMsg2004 _msg = new message.CTempletInlayMsg2004();
            _msg.sysId = sysId;
            _msg.functionId = funcId;
            _msg.reqTempletInlayInfo = ltInlayInfos;

            Net.ATPackage.Instance.SendToServer(_msg, m_iMoudlePlay.Master.NetGame);


        }

        private void HandleSTempletInlayResultMsg(message.STempletInlayResultMsg2005 msg)
        {
            // A reply without inlay info is dropped before any lookup; a failed result still
            // reaches RefreshInlayAction.
            if (msg.templetInlayInfo == null)
            {
                return;
            }
            // The lookup follows the same pattern as the other result handlers: an unknown system
            // id or function id is logged and the reply ends there.
            CTemplateInlayFunctionInfo _sysInfo = null;
            if (m_dicSystemInfo.ContainsKey(msg.sysId))
            {
                Dictionary<int, CTemplateInlayFunctionInfo> _funcDic = m_dicSystemInfo[msg.sysId].TempletInlayFunction;
                if (_funcDic.ContainsKey(msg.functionId))
                {
                    _sysInfo = _funcDic[msg.functionId];
                }
                else
                {
                    BLog.E(string.Format("system id: {0}  not contains functionId:{1}", msg.sysId, msg.functionId));
                    return;
                }
            }
            else
            {
                BLog.E("system not contains id" + msg.sysId);
                return;
            }

            if (_sysInfo != null)
            {
                _sysInfo.RefreshInlayInfo(msg.templetInlayInfo);

            }
            if (RefreshInlayAction != null)
            {
                RefreshInlayAction(msg.result, msg.holeId, _sysInfo);
            }
        }

        public void RequestCTempletInlayUpGradeMsg(int sysId, int functionId, int moduleId)
        {
            // Sends message 2006; the reply arrives as 2007.
            message.CTempletInlayUpGradeMsg2006 _msg = new message.CTempletInlayUpGradeMsg2006();
            _msg.sysId = sysId;
            _msg.functionId = functionId;
            _msg.moduleId = moduleId;

            Net.ATPackage.Instance.SendToServer(_msg, m_iMoudlePlay.Master.NetGame);


        }

        /// <summary>
        /// Refreshes the inlay entry from the upgrade reply the same way as an inlay result, then
        /// handles the fail counter.
        /// </summary>
        private void HandleSTempletInlayUpGradeResultMsg(message.STempletInlayUpGradeResultMsg2007 msg)
        {

            if (msg.templetInlayInfo == null)
            {
                return;
            }
            CTemplateInlayFunctionInfo _sysInfo = null;
            if (m_dicSystemInfo.ContainsKey(msg.sysId))
            {
                Dictionary<int, CTemplateInlayFunctionInfo> _funcDic = m_dicSystemInfo[msg.sysId].TempletInlayFunction;
                if (_funcDic.ContainsKey(msg.functionId))
                {
                    _sysInfo = _funcDic[msg.functionId];
                }
                else
                {
                    BLog.E(string.Format("system id: {0}  not contains functionId:{1}", msg.sysId, msg.functionId));
                    return;
                }
            }
            else
            {
                BLog.E("system not contains id" + msg.sysId);
                return;
            }

            if (_sysInfo != null)
            {
                _sysInfo.RefreshInlayInfo(msg.templetInlayInfo);
            }

            // A successful upgrade resets the component's FailNum to 0; a failed one leaves
            // FailNum untouched here.
            if (msg.result)
            {
                _sysInfo.TempInlayComp.FailNum = 0;
            }

            if (RefreshInlayUpGradeAction != null)
            {
                RefreshInlayUpGradeAction(msg.result, msg.templetInlayInfo);
            }

        }

        /// <summary>
        /// 系统开放
        /// </summary>
        /// <param name="obj"></param>
        private void HandleSTempletSysFunctionInfoMsg(message.STempletSysFunctionInfoMsg2010 obj)
        {
            // When the server announces a system opening, this only re-requests its data. The
            // reply handler opens the screen only while an open is waiting for that data.
            RequestCTempletSysInfoMsg(obj.sysId);
        }

        #endregion
        #region 提供接口

        /// <summary>
        /// Returns the cached system, or null with a logged error when the cache is empty or lacks
        /// the id. Callers must handle null, for example before the first 2009 reply.
        /// </summary>
        public CTempletSysInfo GetSystemInfoById(int _nSystemId)
        {
            if (m_dicSystemInfo == null || !m_dicSystemInfo.ContainsKey(_nSystemId))
            {
                BLog.E("get funcTemplateSystemInfo error, with System Id: " + _nSystemId);

                return null;
            }
            return m_dicSystemInfo[_nSystemId];
        }

        /// <summary>
        /// A null from the system lookup is passed straight back; otherwise the function lookup is
        /// left to the system entry.
        /// </summary>
        public TempFuncBase GetFuncInfoById(int _nSystemId, int _nFuncId)
        {
            CTempletSysInfo _systemInfo = GetSystemInfoById(_nSystemId);
            if (_systemInfo == null)
            {
                return null;
            }

            return _systemInfo.GetFuncInfoById(_nFuncId);
        }



        #endregion

    }
}
