/*
 * Turns the server's dragon-vein rank response into entries for a popup rank list.
 * DragonVeinRankRoleInfo copies one DragonRolePoint message into read-only fields.
 * UiDragonVeinRankListLogic.Open registers the handler for response 305, tells LogicDragonVein
 * that the list is open and then opens the window. SendMesOfDragonVeinRankList sends request 304.
 * The handler stores the player's own entry, appends the other entries to the stored list and
 * raises EventReceiveDragonVeinRankRoleInfo with only the new batch. Close unregisters the
 * handler, signals that the list is closed and drops the stored data, so responses that arrive
 * while the window is closed never reach this handler.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using message;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    /// <summary>
    /// An immutable snapshot of one rank-list entry. Every value is fixed when the object is built
    /// from the message and is exposed through a getter only.
    /// </summary>
    public class DragonVeinRankRoleInfo
    {
        // 排名
	    private int m_rank;
        // 角色 id
        private int m_roleId;
        // 角色名字
        private string m_roleName;
        // 得分
        private int m_point;
        // pvp 实力评分
        private int m_power;
        // pvp 段位评分
        private int m_weight;
        // pvp 最高段位
        private int m_peakLevel;
        // 击杀数
        private int m_killNum;
        // 角色头像 id = 职业 +  性别 
        private int m_career;
        // 阵营
        private int m_campId;
        // 等级
        private int m_Level;
        // 死亡数
        private int m_deadNum;
        // 助攻数
        private int m_helpKillNum;
        // 实力排名
        private int m_powerRankLevel;
        // 军团id
        private int m_unionId;

        /// <summary>
        /// Copies each message field one to one. The argument is dereferenced directly, so passing
        /// null throws; the response handler filters out null entries before calling this.
        /// </summary>
        public DragonVeinRankRoleInfo(message.DragonRolePoint rankRoleInfo)
        {
            m_rank = rankRoleInfo.rank;
            m_roleId = rankRoleInfo.roleId;
            m_roleName = rankRoleInfo.roleName;
            m_point = rankRoleInfo.point;
            m_power = rankRoleInfo.power;
            m_weight = rankRoleInfo.weight;
            m_peakLevel = rankRoleInfo.peakLevel;
            m_killNum = rankRoleInfo.killNum;
            m_career = rankRoleInfo.career;
            m_campId = rankRoleInfo.campId;
            m_Level = rankRoleInfo.level;
            m_deadNum = rankRoleInfo.deadNum;       
            m_helpKillNum = rankRoleInfo.helpKillNum;
            m_powerRankLevel = rankRoleInfo.powerRankLevel;
            m_unionId = rankRoleInfo.unionId;
        }

        public int rank { get { return m_rank; } }
        public int roleId { get { return m_roleId; } }
        public string roleName { get { return m_roleName; } }
        public int point { get { return m_point; } }
        public int power { get { return m_power; } }
        public int weight { get { return m_weight; } }
        public int peakLevel { get { return m_peakLevel; } }
        public int killNum { get { return m_killNum; } }
        public int career { get { return m_career; } }
        public int campId { get { return m_campId; } }
        public int level { get { return m_Level; } }
        public int deadNum { get { return m_deadNum; } }
        public int helpKillNum { get { return m_helpKillNum; } }
        public int powerRankLevel { get { return m_powerRankLevel; } }
        public int unionId { get { return m_unionId; } }
    }

    public class UiDragonVeinRankListLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Subscribers receive only the entries built from the latest response, not the accumulated
        /// list.
        /// </summary>
        public delegate void DelegateReceiveDragonVeinRankRoleInfo(List<DragonVeinRankRoleInfo> list);
        public event DelegateReceiveDragonVeinRankRoleInfo EventReceiveDragonVeinRankRoleInfo;

        /// <summary>
        /// 界面路径
        /// </summary>
        private const string m_strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DragonVein_RankListWindow/ui_DragonVein_RankListWindow.prefab";
        /// <summary>
        /// 列表项路径
        /// </summary>
        public string strItemPanelPath
        {
            get { return m_strItemPanelPath; }
        }
        private const string m_strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DragonVein_RankListWindow/DragonVein_RankListWindow_RankListModel.prefab";
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        /// <summary>
        /// 玩家排行榜信息
        /// </summary>
        private DragonVeinRankRoleInfo m_mydragonVeinRankRoleInfo;
        /// <summary>
        /// Despite the name, this holds a single entry: the player's own entry from the latest
        /// valid response. It is null before the first response and after Close.
        /// </summary>
        public DragonVeinRankRoleInfo myDragonVeinRankRoleInfoList
        {
            get { return m_mydragonVeinRankRoleInfo; }
        }
        /// <summary>
        /// 玩家排行榜信息列表
        /// </summary>
        private List<DragonVeinRankRoleInfo> m_lDragonVeinRankRoleInfoList;
        /// <summary>
        /// Collects entries from every valid response since it was created. It is null until the
        /// first valid response and is set back to null on Close.
        /// </summary>
        public List<DragonVeinRankRoleInfo> dragonVeinRankRoleInfoList
        {
            get { return m_lDragonVeinRankRoleInfoList; }
        }

        public UiDragonVeinRankListLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }
        public override void Open()
        {   
            if (IsShowing == true)
            {
                Close();
            }
            AddNeedResources(m_strPath, TUiResourceType.EUi);
            AddNeedResources(m_strItemPanelPath, TUiResourceType.EPanel);
            // This registration is paired with the unregister in Close using the same id and
            // handler, so the handler is attached only while the window is open.
            ATPackage.Instance.RegistResponseCallback<SResponsePointListMsg305>((int)ProtocolId.Server.SResponsePointListMsg305, ReceiveMesOfDragonVeinRankList);
            // LogicDragonVein is notified before base.Open, and its subscribers get true here and
            // false from Close.
            OpenOrCloseRankList(true);
            base.Open();
        }
        public override void Close()
        {//注销钢印排行榜的消息回调委托
            ATPackage.Instance.UnregistResponseCallBack<SResponsePointListMsg305>((int)ProtocolId.Server.SResponsePointListMsg305, ReceiveMesOfDragonVeinRankList);
            OpenOrCloseRankList(false);
            // Both stored values are reset, so the next opening starts with no entries and does
            // not keep appending to the old list.
            m_mydragonVeinRankRoleInfo = null;
            m_lDragonVeinRankRoleInfoList = null;
            base.Close();
        }
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
        public override void InitLogic()
        {
            base.InitLogic();
        }

        /// <summary>
        /// 发送钢印排行请求消息
        /// </summary>
        public void SendMesOfDragonVeinRankList()
        {
            CRequestPointsListMsg304 aMsg = new CRequestPointsListMsg304();
            // Sends the request over the master's NetGame connection. No fields are set on the
            // message here, and null is passed as the third argument.
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame, null);
        }
        /// <summary>
        /// 收到钢印排行服务器返回消息
        /// </summary>
        private void ReceiveMesOfDragonVeinRankList(SResponsePointListMsg305 msg)
        {
            // If either the player's own entry or the list is missing, the whole message is
            // ignored: the stored data is unchanged and no event fires.
            if (msg.myPoint == null || msg.pointList == null)
            {
                return;
            }
            // The list is created only once and is not cleared for each response. For example, two
            // responses with 10 entries each leave 20 entries here, while the event receives 10
            // entries each time.
            if (m_lDragonVeinRankRoleInfoList == null)
            {
                m_lDragonVeinRankRoleInfoList = new List<DragonVeinRankRoleInfo>();
            }
            //玩家自身的钢印排行信息
            m_mydragonVeinRankRoleInfo = new DragonVeinRankRoleInfo(msg.myPoint);
            //排行榜上面的玩家钢印排行信息(除开我自己)
            List<DragonVeinRankRoleInfo> refalshList = new List<DragonVeinRankRoleInfo>();
            for (int i = 0; i < msg.pointList.Count; i++)
            {
                DragonVeinRankRoleInfo temp;
                DragonRolePoint pointInfo = msg.pointList[i];
                // Null entries are skipped. For example, 5 server entries with one null give 4
                // entries in both the batch and the stored list.
                if (pointInfo == null)
                {
                    temp = null;
                }
                else
                {
                    temp = new DragonVeinRankRoleInfo(pointInfo);
                }
                if (temp != null)
                {
                    refalshList.Add(temp);
                    m_lDragonVeinRankRoleInfoList.Add(temp);
                }
            }
            // The test is on the server count, not on the built batch. If every server entry is
            // null, the event still fires, with an empty list.
            if (msg.pointList.Count > 0)
                if (EventReceiveDragonVeinRankRoleInfo != null)
                    EventReceiveDragonVeinRankRoleInfo(refalshList);

        }

        /// <summary>
        /// Forwards the open state through LogicDragonVein's delegate. The null check avoids
        /// throwing when nothing is subscribed.
        /// </summary>
        private void OpenOrCloseRankList(bool bIsOpen)
        {
            if(m_iMoudlePlay.LogicDragonVein.EventDragonVeinOpenMVPListChange != null)
            {
                m_iMoudlePlay.LogicDragonVein.EventDragonVeinOpenMVPListChange(bIsOpen);
            }
        }
    }
}
