/*
 * Holds the server-selection window logic and two data types for server lists. UiServerListLogic
 * closes any showing copy, then on Open registers the window and three item prefabs. It passes a
 * clicked server to the UiSelectLoginLogic given at construction. Close removes all
 * EventRefreshServerInfo subscribers. CServerViewInfo groups CServerInfo entries under one name
 * with a flag for the new-server recommendation entry, and CServerRoleInfo is a plain record of an
 * existing role on one server.
 */
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    //服务器信息显示界面
    public class UiServerListLogic : BomberUiLogicBase
    {
        #region 属性

        /// <summary>
        /// 界面资源路径
        /// </summary>
        private const string m_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_selectseverwindow/ui_selectseverwindow.prefab";

        /// <summary>
        /// 服务器项目的资源路径
        /// </summary>
        public const string m_strServerItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_selectseverwindow/selectseverwindow_severModel.prefab";

        /// <summary>
        /// 大区列表item资源路径 
        /// </summary>
        public const string m_strServerAreaItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_selectseverwindow/selectseverwindow_serverlist_model.prefab";

        /// <summary>
        /// 已有角色服务器模型item资源路径
        /// </summary>
        public const string m_strHaveRoleServerItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_selectseverwindow/ExistingRolewindow_severModel.prefab";
        #endregion

        #region 代理

        /// <summary>
        /// Subscribers receive a server ID and a server name.
        /// </summary>
        public delegate void DelegateRefreshServerInfo(int nServerId,string strServerName);

        public DelegateRefreshServerInfo EventRefreshServerInfo;

        #endregion

        #region 方法

        public UiServerListLogic(UiSelectLoginLogic aServerLogic)
        {
            m_aServerSelectLogic = aServerLogic;
        }

        public UiLoginLogic UiLogin
        {
            set { m_logicLogin = value; }
        }


        public override void Open()
        {
            // Closing a showing window first lets Open register the resources again and show
            // fresh.
            if (IsShowing)
            {
                Close();
            }

            AddNeedResources(m_strUiPath, TUiResourceType.EUi, false);
            AddNeedResources(m_strServerItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(m_strServerAreaItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(m_strHaveRoleServerItemPath, TUiResourceType.EPanel, false);

            base.Open();
        }

        /// <summary>
        /// 点击服务器信息设置
        /// </summary>
        /// <param name="aServerInfo"></param>
        public void SelectServer(CServerInfo aServerInfo)
        {
            // Forwards the choice without closing, so the window stays open.
            m_aServerSelectLogic.SetupSelectServer(aServerInfo);

        }

        /// <summary>
        /// This overload only closes the window.
        /// </summary>
        public void SelectServer(int nServerId)
        {
            Close();
        }

        public override void Close()
        {
            // Removes every subscriber, so each opening starts with none.
            EventRefreshServerInfo = null;

            base.Close();
        }
        #endregion

        #region field
        /// <summary>
        /// 登陆逻辑
        /// </summary>
        private UiLoginLogic m_logicLogin;

        /// <summary>
        /// 服务器选择信息display
        /// </summary>
        private UiSelectLoginLogic m_aServerSelectLogic;
        #endregion
    }

    /// <summary>
    /// 服务器相关信息
    /// </summary>
    public class CServerViewInfo
    {
        private string m_strName;

        public string strName
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        /// <summary>
        /// Starts as an empty list; the setter may replace it, even with null.
        /// </summary>
        private List<CServerInfo> m_ltServerInfo = new List<CServerInfo>();

        public List<CServerInfo> ltServerInfo
        {
            get { return m_ltServerInfo; }
            set { m_ltServerInfo = value; }
        }

        /// <summary>
        /// 添加一个服务器信息
        /// </summary>
        public void AddServerInfo(CServerInfo serverInfo)
        {
            // Because the setter accepts null, the list is recreated here before adding.
            if (m_ltServerInfo == null)
            {
                m_ltServerInfo = new List<CServerInfo>();
            }

            // Servers are added in call order, and nothing stops the same server from being added
            // twice.
            m_ltServerInfo.Add(serverInfo);
        }

        /// <summary>
        /// Defaults to false until a caller sets it.
        /// </summary>
        private bool bIsNewPanelItem = false;

        //判断是否是新服推荐按钮
        public bool IsNewPanelItem
        {
            get { return bIsNewPanelItem; }
            set { bIsNewPanelItem = value; }
        }
    }

    /// <summary>
    /// 服务器已有角色信息
    /// </summary>
    public class CServerRoleInfo
    {
        /// <summary>
        /// The string fields start as empty strings rather than null.
        /// </summary>
        public string openid = "";

        /// <summary>
        /// 服务器ID
        /// </summary>
        public int serverId;

        /// <summary>
        /// 角色Id
        /// </summary>
        public int roleId;

        /// <summary>
        /// 性别
        /// </summary>
        public int sex;

        /// <summary>
        /// 服务器名称
        /// </summary>
        public string serverName = "";

        /// <summary>
        /// 上一次登陆时间
        /// </summary>
        public long lastLoginTime;

        /// <summary>
        /// VIPTbl
        /// </summary>
        public int vipLevel;

        /// <summary>
        /// 大区名称
        /// </summary>
        public string areaName = "";

        /// <summary>
        /// 大区ID
        /// </summary>
        public int areaId;

        /// <summary>
        /// 角色名称
        /// </summary>
        public string roleName = "";

        /// <summary>
        /// 角色等级
        /// </summary>
        public int roleLevel;

        /// <summary>
        /// 角色职业
        /// </summary>
        public int job;

        /// <summary>
        /// 角色巅峰等级
        /// </summary>
        public int peakLevel;
    }
}
