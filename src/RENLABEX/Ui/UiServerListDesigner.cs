/*
 * Runs the server selection window. Init starts a web request for the server list and parses the
 * JSON reply into tabs of servers. It puts recent and recommended tabs in front, then starts a
 * second request for the account's existing roles and inserts a tab for servers that hold roles.
 * Each finished request rebuilds the tab column from m_ltServerViewInfo and shows the first tab.
 * Choosing a tab swaps the visible scroll view and tells the matching list control its row count;
 * the controls call SetUpObj or SetUpSeverAreaObj to build or recycle rows. SelectServer only
 * accepts servers from the tab being shown, and CloseSeverList stops both requests before closing
 * the window.
 */
using System;
using LiteCommon;
using System.Collections;
using System.Collections.Generic;
using LiteCommon.Coroutine;
using LiteExtra;
using LitJson;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    

    [BomberUiPanelEditor]
    /// <summary>
    /// 请在Designer中编辑UI的显示效果,编辑完成后点击工具条的AssetBundle进行编译
    /// </summary>
    public class UiServerListDesigner : NGUIDesignerBase
    {
        #region 设计变量

        /// <summary>
        /// Scroll view for ordinary tabs; Init hands it to m_uiServerAreaControl, and SetServerList
        /// shows it whenever the chosen tab is not the role tab.
        /// </summary>
        [SerializeField]
        [Tooltip("服务器scrollView")]
        private UIScrollView m_uiScrollViewServerList;

        [SerializeField]
        [Tooltip("区服table")]
        private UITable m_uiTableServerArea;

        [SerializeField]
        [Tooltip("区服ScrollView")]
        private UIScrollView m_uiScrollViewServerArea;
        
        /// <summary>
        /// Scroll view for the role tab; it is shown only while a tab with IsNewPanelItem set is
        /// chosen, and Init hands it to m_uiRoleServerTable.
        /// </summary>
        [SerializeField]
        [Tooltip("已有角色区服ScrollView")]
        private UIScrollView m_uiScrollViewHaveRole;

        [SerializeField]
        [Tooltip("已有角色ListControl")]
        private RENLABEXListControl m_uiRoleServerTable;
        
        [SerializeField]
        [Tooltip("区服的ListControl")]
        private RENLABEXListControl m_uiServerAreaControl;
        
        #endregion
        #region 变量
        /// <summary>
        /// Handles kept so CloseSeverList can stop the list request and the role request before the
        /// window closes.
        /// </summary>
        private Coroutine m_aRequestCoroutine;
        private Coroutine m_aRequestCoroutineRoles;

        /// <summary>
        /// Server list of the tab being shown. SetServerList assigns the tab's own list object, not
        /// a copy, and SetUpSeverAreaObj indexes it by row.
        /// </summary>
        private List<CServerInfo> m_ltServerInfo = new List<CServerInfo>();
        private List<UiServerListItemPanel> m_ltItem = new List<UiServerListItemPanel>();
        /// <summary>
        /// Tab panels in display order, rebuilt by SetServerAreaList; index 0 is the tab
        /// SetSelectOne picks.
        /// </summary>
        private List<UiServerListAreaItemPanel> m_ltServerListAreaPanel;
        /// <summary>
        /// Every parsed server keyed by ServerId from the last list reply; the role request looks
        /// roles up here, so this must be filled before it runs.
        /// </summary>
        private Dictionary<int, CServerInfo> m_dicServerInfo;
        /// <summary>
        /// Servers holding at least one role, one entry per server id no matter how many roles it
        /// has.
        /// </summary>
        private Dictionary<int, CServerInfo> m_dicHaveRoleServerInfo;
        /// <summary>
        /// Tabs in display order: the areas come in reply order, and the recent, recommended and
        /// role tabs are inserted at the front positions.
        /// </summary>
        private List<CServerViewInfo> m_ltServerViewInfo = new List<CServerViewInfo>();
        /// <summary>
        /// Tab currently shown; SelectServer searches only its servers.
        /// </summary>
        private CServerViewInfo m_aServerViewInfo;
        
        /// <summary>
        /// Backing list of the role tab, filled in dictionary enumeration order; SetUpObj indexes
        /// it directly.
        /// </summary>
        private List<CServerInfo> m_ltHaveRoleServer = new List<CServerInfo>();

        //推荐服务器
        private List<CServerInfo> m_ltRecommendServer = new List<CServerInfo>() ;
        #endregion
        #region 方法
        /// <summary>
        /// Starts the list request, then points each list control at its scroll view and gives it
        /// the callback that builds the row for a given index.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_aRequestCoroutine = CoroutineManager.Instance.StartCoroutine(RequestServerList());
            if (m_uiRoleServerTable != null)
            {
                m_uiRoleServerTable.m_uiScrollView = m_uiScrollViewHaveRole;
                m_uiRoleServerTable.EventSetupObj = SetUpObj;
            }
            if (m_uiServerAreaControl != null)
            {
                m_uiServerAreaControl.m_uiScrollView = m_uiScrollViewServerList;
                m_uiServerAreaControl.EventSetupObj = SetUpSeverAreaObj;
            }
        }
            
        /// <summary>
        /// Builds the request URL from the build type and login data, waits for the reply, and
        /// parses it into m_ltServerViewInfo, m_dicServerInfo and m_ltRecommendServer. Then it adds
        /// the recent and recommended tabs, starts the role request and builds the tabs. A failed
        /// request, an empty body or a parse error opens the login result tip; a missing URL just
        /// stops.
        /// </summary>
        private IEnumerator RequestServerList()
        {
            string strServerArea = "";
            string strServerpublicUrl = "";
            E_SelectBaleType m_eSelectBaleType = CGameMaster.Instance.SelectBaleType;

            if (CGameMaster.Instance.Account != null 
                && CGameMaster.Instance.Account.aLoginInfo != null)
            {
                // Only the listed build types set both strings. Any other type, or a missing
                // account or login info, leaves them empty and the coroutine stops at the check
                // below.
                switch (m_eSelectBaleType)
                {
                    //dev debug
                    case E_SelectBaleType.eBT_Debug:
                    case E_SelectBaleType.eBT_DCOKER_Debug:
                        strServerArea = "arealistDEBUG";
                        strServerpublicUrl = CGameMaster.Instance.DatGameInfo.iHttpUrl.SERVERLISTHTTPDEBUG;
                        break;

                    //release
                    case E_SelectBaleType.eBT_Publick:
                    case E_SelectBaleType.eBT_Publick_Review:
                    case E_SelectBaleType.eBT_Infient:
                        strServerArea = "arealistDEBUG";
                        strServerpublicUrl = CGameMaster.Instance.DatGameInfo.iHttpUrl.SERVERLISTHTTP;
	                    break;
                }
            }

            // Getting past this check means Account and aLoginInfo were non-null, since only that
            // branch fills the strings; the dereferences below rely on it.
            if (string.IsNullOrEmpty(strServerpublicUrl)
                || string.IsNullOrEmpty(strServerArea))
            {
                
                yield break;
            }

            // pid stays -1 only when the login pid is empty, because a non-numeric pid makes
            // TryParse write 0; gid falls back to the text -1.
            int pid = -1;
            string gid = "-1";

            if (!string.IsNullOrEmpty(CGameMaster.Instance.Account.aLoginInfo.pid))
            {
                int.TryParse(CGameMaster.Instance.Account.aLoginInfo.pid, out pid);
            }
            if (!string.IsNullOrEmpty(CGameMaster.Instance.Account.aLoginInfo.gid))
            {
                gid = CGameMaster.Instance.Account.aLoginInfo.gid;
            }
            // The IMEI is read only outside the editor; in the editor the parameter is sent empty.
            string strIMEI = string.Empty;
            if (!Application.isEditor)
            {
                strIMEI = AndroidFunctionLinker.Instance.IMEI;
            }
            // Example: a login pid of "12" and an empty gid put &pid=12&gid=-1 into the query,
            // followed by the bundle version, IMEI and user.
            string strUrl = strServerpublicUrl + @"/login" + @"/" + strServerArea + @"?" + @"tencentId=" + 2
                +@"&pid=" + pid 
                + @"&gid=" + gid
                + @"&clientversion=" + RENLABEXGameVersion.BundleVersion
                + @"&imei=" + strIMEI 
                + @"&uid=" + CGameMaster.Instance.Account.aLoginInfo.user;
            WWW www = new WWW(strUrl);

            yield return www;

            // A transport error opens the login result tip and nothing is parsed or built; an
            // empty body below is handled the same way.
            if (www.error != null)
            {
                CGameMaster.Instance.MoudleLogin.LoginResultTipLogic.Open();
                BLog.E("request server list errror:" + www.error);
                yield break;
            }

            if (string.IsNullOrEmpty(www.text))
            {
                BLog.E("request server list is null:");
                CGameMaster.Instance.MoudleLogin.LoginResultTipLogic.Open();
                yield break;
            }

            // The reply is read as an array of areas, each with areaName and a list of servers;
            // reading an absent field or one of another type inside the try throws and ends in the
            // catch.
            JsonData jsdArray = JsonMapper.ToObject(www.text);

            // Earlier results are cleared before parsing; if parsing fails partway, the partly
            // filled lists stay as they are and no tabs are rebuilt.
            if (m_ltServerViewInfo != null)
            {
                m_ltServerViewInfo.Clear();
            }

            if (m_ltRecommendServer != null)
            {
                m_ltRecommendServer.Clear();
            }
            else
            {
                m_ltRecommendServer = new List<CServerInfo>();
            }
            if (m_dicServerInfo == null)
            {
                m_dicServerInfo = new Dictionary<int, CServerInfo>();
            }
            else
            {
                m_dicServerInfo.Clear();
            }

            try
            {
                for (int i = 0; i < jsdArray.Count; i++)
                {
                    CServerViewInfo aInfo = new CServerViewInfo();

                    JsonData item = jsdArray[i];
                    aInfo.strName = (string)item["areaName"];

                    JsonData areaarray = item["list"];

                    //解析区服参数
                    if (i == 0)
                    {
                        // The area-wide fields are read once, from the first area of the reply.
                        // A missing field is logged and skipped, so the server list
                        // still loads.
                        try
                        {   
                            try
                            {
                                CGameMaster.Instance.AreaInfo.europeAmerica = (int)item["europeAmerica"];
                            }
                            catch (Exception )
                            {
                                BLog.E("parse areaInfo fail!!! field:europeAmerica");
                            }
                            try
                            {
                                CGameMaster.Instance.AreaInfo.ipContinent = (string)item["ipContinent"];
                            }
                            catch (Exception ) 
                            {
                                BLog.E("parse areaInfo  fail!!! field:ipContinent");
                            }
                            
                            BLog.E("ServerList 欧美服标记：" + CGameMaster.Instance.AreaInfo.europeAmerica);
                        }
                        catch (Exception )
                        {
                            BLog.E("parse areaInfo fail!!!");
                        }
                    }

                    if (areaarray != null)
                    {
                        for (int j = 0; j < areaarray.Count; j++)
                        {
                            JsonData areaStructs = areaarray[j];
                            if (areaStructs != null)
                            {
                                // msg is read only when msgstate is not 1, matching SelectServer,
                                // which accepts only state 1 and otherwise shows that message.
                                int itemMsgstate = (int)areaStructs["msgstate"];
                                CServerInfo aServerInfo = new CServerInfo();
                                aServerInfo.ServerId = (int)areaStructs["serverId"];
                                aServerInfo.strServerName = (string)areaStructs["name"];
                                aServerInfo.StateId = (int)areaStructs["stateId"];
                                int nFlag = (int)areaStructs["flag"];
                                // Recommended servers are the same objects that stay in their own
                                // area, so one server can appear in two tabs.
                                if (nFlag == 1)
                                {
                                    m_ltRecommendServer.Add(aServerInfo);
                                }
                                
                                aServerInfo.ServerMsgState = itemMsgstate;
                                if (itemMsgstate != 1)
                                {
                                    aServerInfo.strServerTipsMsg = (string)areaStructs["msg"];
                                }
                                
                                aInfo.AddServerInfo(aServerInfo);

                                // A serverId repeated across areas keeps both objects in their
                                // tabs, but the dictionary keeps only the last one, so roles
                                // attach to that one.
                                m_dicServerInfo[aServerInfo.ServerId] = aServerInfo;
                            }
                        }
                    }
                    

                    // An area is added even when its server list is missing or empty.
                    m_ltServerViewInfo.Add(aInfo);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("error:" + ex.Message);
                CGameMaster.Instance.MoudleLogin.LoginResultTipLogic.Open();
                yield break;
            }

            // 显示最近操作过的服务器列表
            string strRecentlyServerList = string.Empty;
            // Recent servers are stored locally as comma-separated ids; for example "5,,12" gives
            // ids 5 and 12, since empty entries are dropped.
            strRecentlyServerList = LocalSettingHelper.GetString("recentlyServerList", strRecentlyServerList);
            List<CServerInfo> ltCRecentlyServerInfo = new List<CServerInfo>();
            if (!string.IsNullOrEmpty(strRecentlyServerList))
            {
                char[] splitor = ",".ToCharArray();
                string[] sArray = strRecentlyServerList.Split(splitor, StringSplitOptions.RemoveEmptyEntries);
                if (sArray != null)
                {
                    for (int i = 0; i < sArray.Length; i++)
                    {
                        int nSid = -1;
                        // An id that fails to parse becomes 0. The search takes the first server
                        // with that id across all areas and stops there; ids not in the reply are
                        // skipped, and the stored order is kept.
                        int.TryParse(sArray[i], out nSid);
                        bool bIFfind = false;
                        for (int j = 0; j < m_ltServerViewInfo.Count; j++)
                        {
                            if (m_ltServerViewInfo[j].ltServerInfo != null)
                            {
                                for (int k = 0; k < m_ltServerViewInfo[j].ltServerInfo.Count; k++)
                                {
                                    if (m_ltServerViewInfo[j].ltServerInfo[k].ServerId == nSid)
                                    {
                                        ltCRecentlyServerInfo.Add(m_ltServerViewInfo[j].ltServerInfo[k]);
                                        bIFfind = true;
                                        break;
                                    }
                                }
                                if (bIFfind)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    // Tab order then becomes recent, recommended if any, then areas. When the
                    // stored string is non-empty but nothing matches, neither tab is added,
                    // because the recommended branch below runs only for an empty string.
                    if (ltCRecentlyServerInfo != null && ltCRecentlyServerInfo.Count > 0)
                    {
                        CServerViewInfo aInfo = new CServerViewInfo();
                        aInfo.strName = CTools.GetTextByStrID(90190187);
                        aInfo.ltServerInfo = ltCRecentlyServerInfo;
                        m_ltServerViewInfo.Insert(0, aInfo);
                        if (m_ltRecommendServer != null && m_ltRecommendServer.Count > 0)
                        {
                            CServerViewInfo aInfo2 = new CServerViewInfo();
                            aInfo2.strName = CTools.GetTextByStrID(90190188);
                            aInfo2.ltServerInfo = m_ltRecommendServer;
                            m_ltServerViewInfo.Insert(1, aInfo2);
                        }
                    }
                }
            }
            else if (m_ltRecommendServer != null && m_ltRecommendServer.Count > 0)
            {
                CServerViewInfo aInfo = new CServerViewInfo();
                aInfo.strName = CTools.GetTextByStrID(90190188);
                aInfo.ltServerInfo = m_ltRecommendServer;
                m_ltServerViewInfo.Insert(0, aInfo); 
            }
         

            // The role request starts only after m_dicServerInfo is filled, since it attaches
            // roles to those same server objects.
            m_aRequestCoroutineRoles = CoroutineManager.Instance.StartCoroutine(RequestServerListRoles());
            
            // The tabs are built now and built again when the role reply inserts its tab.
            if (m_ltServerViewInfo != null && m_ltServerViewInfo.Count > 0)
            {
                SetServerAreaList();
                SetSelectOne();
            }
        }

        /// <summary>
        /// Requests the account's roles and attaches each one to its server from m_dicServerInfo.
        /// Servers with roles go into a role tab inserted at position 1, then the tabs are rebuilt
        /// and the first is reselected. Errors are only logged, so the tabs already shown stay.
        /// </summary>
        private IEnumerator RequestServerListRoles()
        {
            string strServerIp = string.Empty;
            E_SelectBaleType m_eSelectBaleType = CGameMaster.Instance.SelectBaleType;

            if (CGameMaster.Instance.Account != null 
                && CGameMaster.Instance.Account.aLoginInfo != null)
            {
                // Only the debug and public build types set a URL; any other type ends the
                // coroutine with no request.
                switch (m_eSelectBaleType)
                {
                    //dev debug
                    case E_SelectBaleType.eBT_Debug:
                    case E_SelectBaleType.eBT_DCOKER_Debug:
                        strServerIp = CGameMaster.Instance.DatGameInfo.iHttpUrl.ServerRole_INFO_HTTP_Debug;
                        break;

                    //release
                    case E_SelectBaleType.eBT_Publick:
                    case E_SelectBaleType.eBT_Publick_Review:
                        strServerIp = CGameMaster.Instance.DatGameInfo.iHttpUrl.ServerRole_INFO_HTTP;
                        break;
                }
            }

            if (string.IsNullOrEmpty(strServerIp))
            {
                yield break;
            }

            int pid = -1;
            string gid = "-1";

            if (!string.IsNullOrEmpty(CGameMaster.Instance.Account.aLoginInfo.pid))
            {
                int.TryParse(CGameMaster.Instance.Account.aLoginInfo.pid, out pid);
            }
            if (!string.IsNullOrEmpty(CGameMaster.Instance.Account.aLoginInfo.gid))
            {
                gid = CGameMaster.Instance.Account.aLoginInfo.gid;
            }

            string strName = CGameMaster.Instance.Account.aLoginInfo.user;

            // The configured base is followed directly by the user name, then the same pid, gid
            // and version parameters as the list request.
            string strUrl = strServerIp + strName + @"&pid=" + pid + @"&gid=" + gid + @"&clientversion=" + RENLABEXGameVersion.BundleVersion;
            BLog.E("RequestServerListRoles url:" + strUrl);
            WWW www = new WWW(strUrl);

            yield return www;

            if (www.error != null)
            {
                BLog.E("获取已有角色服务器列表errror:" + www.error);
                yield break;
            }

            if (string.IsNullOrEmpty(www.text))
            {
                BLog.E("获取已有角色服务器列表null:");
                yield break;
            }

            JsonData jsdArray = JsonMapper.ToObject(www.text);
            if (m_dicHaveRoleServerInfo == null)
            {
                m_dicHaveRoleServerInfo = new Dictionary<int, CServerInfo>();
            }
            else
            {
                m_dicHaveRoleServerInfo.Clear();
            }
            m_ltHaveRoleServer.Clear();
            try
            {
                for (int i = 0; i < jsdArray.Count; i++)
                {

                    JsonData item = jsdArray[i];
                    JsonData roleinfo = item["roleInfo"];
                    if (roleinfo != null)
                    {
                        CServerRoleInfo aRoleInfo = new CServerRoleInfo();
                        aRoleInfo.openid = (string)roleinfo["openid"];
                        aRoleInfo.roleId = (int)roleinfo["roleId"];
                        aRoleInfo.sex = (int)roleinfo["sex"];
                        aRoleInfo.serverId = (int)roleinfo["serverId"];
                        aRoleInfo.lastLoginTime = (long)roleinfo["lastLoginTime"];
                        aRoleInfo.roleName = (string)roleinfo["roleName"];
                        aRoleInfo.roleLevel = (int)roleinfo["roleLevel"];
                        aRoleInfo.job = (int)roleinfo["job"];
                        aRoleInfo.peakLevel = (int)roleinfo["peakLevel"];

                        if (m_dicServerInfo != null)
                        {
                            CServerInfo aCServerInfo = null;
                            // Roles whose server is not in the last list reply are dropped. Two
                            // roles on server 7 give one dictionary entry whose ltRolsInfos holds
                            // both.
                            if (m_dicServerInfo.TryGetValue(aRoleInfo.serverId, out aCServerInfo))
                            {
                                if (aCServerInfo.ltRolsInfos == null)
                                {
                                    aCServerInfo.ltRolsInfos = new List<CServerRoleInfo>();
                                }
                                aCServerInfo.ltRolsInfos.Add(aRoleInfo);
                                if (!m_dicHaveRoleServerInfo.ContainsKey(aCServerInfo.ServerId))
                                {
                                    m_dicHaveRoleServerInfo.Add(aCServerInfo.ServerId, aCServerInfo);
                                }
                            }
                        }

                    }
                }
                // The role tab lists servers in dictionary enumeration order, one per server.
                if (m_dicHaveRoleServerInfo.Count > 0)
                {
                    Dictionary<int, CServerInfo>.Enumerator notNeedEach = m_dicHaveRoleServerInfo.GetEnumerator();
                    while (notNeedEach.MoveNext())
                    {
                        m_ltHaveRoleServer.Add(notNeedEach.Current.Value);
                    }
                }

                if (m_ltHaveRoleServer != null && m_ltHaveRoleServer.Count > 0)
                {
                    CServerViewInfo aHaveRoleInfo = new CServerViewInfo();
                    aHaveRoleInfo.strName = CTools.GetTextByStrID(90162861);
                    aHaveRoleInfo.IsNewPanelItem = true;
                    aHaveRoleInfo.ltServerInfo = m_ltHaveRoleServer;
                    // Position 1 puts the role tab right after the first tab, whether that is the
                    // recent tab, the recommended tab or the first area.
                    m_ltServerViewInfo.Insert(1, aHaveRoleInfo);
                }
            }
            catch (Exception ex)
            {
                // Roles attached before the error stay on their servers, but no role tab is added
                // and the rebuild is skipped.
                Debug.LogError("error:" + ex);
                yield break;
            }
            
            if (m_ltServerViewInfo != null && m_ltServerViewInfo.Count > 0)
            {
                SetServerAreaList();
                SetSelectOne();
            }
        }

        /// <summary>
        /// nIndex is compared with ServerId, not used as a list position, and only the servers of
        /// the tab being shown are searched. A server with ServerMsgState 1 goes to the logic and
        /// the window closes; any other state shows its message; an id not found does nothing.
        /// </summary>
        [BomberUiMethodEditor]
        public void SelectServer(int nIndex)
        {
            if (m_aServerViewInfo != null)
            {
                if (m_aServerViewInfo.ltServerInfo != null)
                {
                    for (int i = 0; i < m_aServerViewInfo.ltServerInfo.Count; i++)
                    {
                        CServerInfo item = m_aServerViewInfo.ltServerInfo[i];
                        if (item.ServerId == nIndex)
                        {
                            if (item.ServerMsgState == 1)
                            {
                                ((UiServerListLogic)UiLogic).SelectServer(item);
                                CloseSeverList();
                            }
                            else
                            {
                                CGameMaster.Instance.UICommonNotice.ShowNotice(item.strServerTipsMsg);
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stops both requests first, so neither can go on to rebuild tabs after the logic is
        /// closed.
        /// </summary>
        [BomberUiMethodEditor]
        public void CloseSeverList()
        {
            if (m_aRequestCoroutine != null)
            {
                CoroutineManager.Instance.StopCoroutine(m_aRequestCoroutine);
            }
            if (m_aRequestCoroutineRoles != null)
            {
                CoroutineManager.Instance.StopCoroutine(m_aRequestCoroutineRoles);
            }

            if (this.UiLogic != null)
            {
                UiLogic.Close();
            }
        }

        /// <summary>
        /// Shows the first tab's servers and sets that tab's toggle; nothing happens when no tab
        /// panel was created.
        /// </summary>
        private void SetSelectOne()
        {
            if (m_ltServerListAreaPanel != null && m_ltServerListAreaPanel.Count > 0)
            {
                OnClickToggle(m_ltServerListAreaPanel[0]);
                m_ltServerListAreaPanel[0].SetToggle();
            }
        }

        /// <summary>
        /// Shows the role scroll view for a role tab and the ordinary one otherwise, records the
        /// tab and passes its server count to the matching list control. The role control's rows
        /// come from m_ltHaveRoleServer, which is the same list as m_ltServerInfo only while the
        /// role tab is chosen.
        /// </summary>
        private void SetServerList(CServerViewInfo info)
        {
            if (info != null)
            {
                CommonDesigner.SetObjectVisable(m_uiScrollViewServerList, !info.IsNewPanelItem);
                CommonDesigner.SetObjectVisable(m_uiScrollViewHaveRole, info.IsNewPanelItem);
                m_aServerViewInfo = info;
                m_ltServerInfo = info.ltServerInfo;
                if (info.IsNewPanelItem)
                {
                    if (m_uiRoleServerTable != null && m_ltServerInfo != null)
                    {
                        m_uiRoleServerTable.RefreshCellCount(m_ltServerInfo.Count);
                    }
                }
                else
                {
                    if (m_uiServerAreaControl != null && m_ltServerInfo != null)
                    {
                        m_uiServerAreaControl.RefreshCellCount(m_ltServerInfo.Count);
                    }
                   
                    // Only the ordinary view is scrolled back to its start on each tab change.
                    if (m_uiScrollViewServerList != null)
                    {
                        m_uiScrollViewServerList.ResetPosition();
                    }
                }

                
            }
        }

        /// <summary>
        /// Removes the old tab panels, creates one prefab per entry of m_ltServerViewInfo under the
        /// table, and lays the table out. All four references must be set or nothing is rebuilt.
        /// Prefabs that fail to load or lack the panel component are skipped, so panel indexes can
        /// differ from tab indexes.
        /// </summary>
        private void SetServerAreaList()
        {
            //绑定区服信息
            if (m_uiTableServerArea != null && m_uiScrollViewServerArea != null && this.UiLogic != null && m_ltServerViewInfo != null)
            {
                RemoveServerAreaList();

                m_ltServerListAreaPanel = new List<UiServerListAreaItemPanel>();

                for (int i = 0; i < m_ltServerViewInfo.Count; i++)
                {
                    GameObject one = this.UiLogic.AddPanelWithPathAndLoacalData(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_selectseverwindow/selectseverwindow_serverlist_model.prefab", m_uiTableServerArea.transform);
                    if (one != null)
                    {
                        UiServerListAreaItemPanel aPanel = null;

                        aPanel = one.GetComponent<UiServerListAreaItemPanel>();
                        if (aPanel != null)
                        {
                            aPanel.Setup(m_ltServerViewInfo[i]);
                            aPanel.EventOnClickServerArea = OnClickToggle;
                            m_ltServerListAreaPanel.Add(aPanel);
                        }
                    }
                }
                m_uiTableServerArea.Reposition();
                m_uiScrollViewServerArea.ResetPosition();
            }
        }

        /// <summary>
        /// Tab click handler; a panel without ServerAreaInfo is ignored.
        /// </summary>
        private void OnClickToggle(UiServerListAreaItemPanel panel)
        {
            if (panel != null)
            {
                if (panel.ServerAreaInfo != null)
                {
                    SetServerList(panel.ServerAreaInfo);
                }
            }
        }

        /// <summary>
        /// Builds the role row for nIndex: it recycles a queued cell or adds a new prefab, removes
        /// an object lacking the row component, and fills the row from m_ltHaveRoleServer.
        /// </summary>
        private GameObject SetUpObj(int nIndex)
        {
            GameObject aParent = null; 
            bool isnew = false;
            if (m_uiRoleServerTable.CellQueue.Count > 0)
            {
                aParent = m_uiRoleServerTable.CellQueue.Dequeue();
            }
            else
            {
                aParent = UiLogic.AddPanelWithPathAndLoacalData(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_selectseverwindow/ExistingRolewindow_severModel.prefab", m_uiRoleServerTable.transform);
                isnew = true;
            }

            if (aParent == null)
            {
                return null;
            }

            var item = aParent.GetComponent<UiServerListItemWithRolesPanel>();
            if (item == null)
            {
                UiLogic.RemovePanel(aParent);
                return null;
            }
            // Only a recycled cell is given UiLogic and Init here; a newly added one is used as
            // returned.
            if (!isnew)
            {
                item.UiLogic = UiLogic;
                item.Init();
            }

            // The mask depth sits 10 above the scroll view's panel, so depth 5 gives 15; it stays
            // 0 when there is no panel.
            int nMaskDepth = 0;

            if (m_uiRoleServerTable.m_uiScrollView != null && m_uiRoleServerTable.m_uiScrollView.panel != null)
            {
                nMaskDepth = m_uiRoleServerTable.m_uiScrollView.panel.depth + 10;
            }


            item.SetInfo(m_ltHaveRoleServer[nIndex], nMaskDepth);
            // Row clicks go to SelectServer, which searches the tab being shown.
            item.EventSelectIndex = SelectServer;
            item.transform.localPosition = Vector3.zero;
            return aParent;
        }

        /// <summary>
        /// Same recycle-or-create steps for an ordinary server row, filled from m_ltServerInfo at
        /// nIndex.
        /// </summary>
        private GameObject SetUpSeverAreaObj(int nIndex)
        {
            GameObject aParent = null;
            bool isnew = false;
            if (m_uiServerAreaControl.CellQueue.Count > 0)
            {
                aParent = m_uiServerAreaControl.CellQueue.Dequeue();
            }
            else
            {
                aParent = UiLogic.AddPanelWithPathAndLoacalData(@"Assets/Source_UI/UISource/Source_Prefab/package_ui_selectseverwindow/selectseverwindow_severModel.prefab", m_uiServerAreaControl.transform);
                isnew = true;
            }

            if (aParent == null)
            {
                return null;
            }

            var item = aParent.GetComponent<UiServerListItemPanel>();
            if (item == null)
            {
                UiLogic.RemovePanel(aParent);
                return null;
            }
            if (!isnew)
            {
                item.UiLogic = UiLogic;
                item.Init();
            }
            item.SetInfo(m_ltServerInfo[nIndex]);

            return aParent;
        }

        private void RemoveServerAreaList()
        {
            if (m_ltServerListAreaPanel != null)
            {
                ToolsForUI.ClearPanelList(ref m_ltServerListAreaPanel, UiLogic);
            }
        }

        /// <summary>
        /// Releases each row in m_ltItem, removes its object through the logic, then empties the
        /// list.
        /// </summary>
        private void RemoveServerList()
        {
            if (m_ltItem != null)
            {
                for (int i = 0; i < m_ltItem.Count; i++)
                {
                    m_ltItem[i].Release();
                    UiLogic.RemovePanel(m_ltItem[i].gameObject);
                }
                m_ltItem.Clear();
            }
        }

        

        /// <summary>
        /// Tears down the rows, the tabs and both list controls and detaches their callbacks;
        /// base.Release runs last. m_ltServerInfo is the shown tab's own list, so clearing it
        /// empties that tab's list too, for example m_ltHaveRoleServer while the role tab is shown.
        /// </summary>
        public override void Release()
        {
            RemoveServerList();
            RemoveServerAreaList();
            m_ltServerInfo.Clear();
            if (m_uiRoleServerTable != null)
            {
                m_uiRoleServerTable.Release(UiLogic);
                m_uiRoleServerTable.EventSetupObj = null;
            }

            if (m_uiServerAreaControl != null)
            {
                m_uiServerAreaControl.Release(UiLogic);
                m_uiServerAreaControl.EventSetupObj = null;
            }
            // The dictionaries are set to null; the request methods create new ones if they run
            // again.
            m_dicServerInfo = null;
            m_dicHaveRoleServerInfo = null;
            if (m_ltHaveRoleServer != null)
            {
                m_ltHaveRoleServer.Clear();
            }
            base.Release();
        }
        #endregion
    }
}
