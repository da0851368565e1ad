/*
 * Tracks a sworn ceremony in progress: the current creation stage and its remaining time, the
 * participating players, and the next order number to hand out. Player lists from the server
 * arrive through AddSwornPlayer and order broadcasts through SetSwornSort. Each change re-sorts
 * the players and notifies listeners through three delegates: EventUpdateCreate on a stage change,
 * EventUpdateCreateRole after each re-sort, and EventUpdateCreateRoleParam with a role id, or -1
 * for a bulk update. The state starts at Aplly with next order 1.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using message;

namespace RENLABEX.Game
 {
     /// <summary>
     /// 结拜创建数据
     /// </summary>
     public class SwornCreateModel
     {
         /// <summary>
         /// 结拜创建状态类型
         /// </summary>
         public ESwornCreateType SwornCreateType
         {
             get { return m_eSwornCreateType; }
         }

         /// <summary>
         /// 结拜排序列表
         /// </summary>
         public List<SwornPlayerModel> ltSwornCreatePlayers;

         public int SwornSortPos
         {
            get { return nSwornSortPos; } 
         }

         private ESwornCreateType m_eSwornCreateType = ESwornCreateType.Aplly;

         //排列下一个数字
         private int nSwornSortPos = 1;

         //当前阶段剩余时间
         public int nStepResidueTime = 0;

         //添加跨服玩家数据
         public void AddSwornPlayer(SwornMemberSimpleInfo msgInfo, bool bUnRefresh = false, bool bFirstLoad = false)
         {
             // An existing role id is updated in place; otherwise a new model is appended. The new
             // model is marked FirstLoad only when bFirstLoad is set and the stage is still Aplly.
             // bUnRefresh lets a batch caller skip the sort and the event until everything has
             // been added.
             if (ltSwornCreatePlayers == null)
             {
                 ltSwornCreatePlayers = new List<SwornPlayerModel>();
             }
             for (int i = 0; i < ltSwornCreatePlayers.Count; i++)
             {
                 if (ltSwornCreatePlayers[i].nRoleId == msgInfo.roleId)
                 {
                     ltSwornCreatePlayers[i].UpdateParam(msgInfo);
                     if (!bUnRefresh)
                     {
                         SetUpCreatePlayer();
                     }
                     return;
                 }
             }
             ltSwornCreatePlayers.Add(new SwornPlayerModel(msgInfo, bFirstLoad && SwornCreateType == ESwornCreateType.Aplly));
             if (!bUnRefresh)
             {
                 SetUpCreatePlayer();
             }
         }

         public void AddSwornPlayer(List<SwornMemberSimpleInfo> ltMsgInfo)
         {
             // New ids are collected before the list is cleared, because after Clear every player
             // would look new; when there is no list yet, every incoming id counts as new.
             List<int> ltAdd = new List<int>();
             for (int i = 0; i < ltMsgInfo.Count; i++)
             {
                 if (ltSwornCreatePlayers == null || GetSwornPlayerModelByRoleID(ltMsgInfo[i].roleId) == null)
                 {
                     ltAdd.Add(ltMsgInfo[i].roleId);
                 }
             }
             if (ltSwornCreatePlayers != null)
             {
                 ltSwornCreatePlayers.Clear();
             }
             // The next order becomes the largest swornOrder plus one: orders 0, 2 and 1 give 3,
             // while all zeros give 1.
             nSwornSortPos = 0;
             for (int i = 0; i < ltMsgInfo.Count; i++)
             {
                 if (ltMsgInfo[i].swornOrder > nSwornSortPos)
                 {
                     nSwornSortPos = ltMsgInfo[i].swornOrder;
                 }
                 // bUnRefresh is true for each player, so sorting and EventUpdateCreateRole happen
                 // once below instead of once per player.
                 AddSwornPlayer(ltMsgInfo[i], true, ltAdd.IndexOf(ltMsgInfo[i].roleId) != -1);
             }
             nSwornSortPos++;
             SetUpCreatePlayer();

             // The -1 notification fires only when at least one incoming player already had an
             // order.
             if (nSwornSortPos > 1 && EventUpdateCreateRoleParam != null)
             {
                 EventUpdateCreateRoleParam.Invoke(-1);
             }
         }

         /// <summary>
         /// 移除跨服玩家数据
         /// </summary>
         /// <param name="nRoleID"></param>
         public void RemoveSwornPlayer(int nRoleID)
         {
             if (ltSwornCreatePlayers == null) return;
             for (int i = 0; i < ltSwornCreatePlayers.Count; i++)
             {
                 if (ltSwornCreatePlayers[i].nRoleId == nRoleID)
                 {
                     // Removing a player does not lower nSwornSortPos, so order numbers already
                     // handed out stay taken.
                     ltSwornCreatePlayers.RemoveAt(i);
                     SetUpCreatePlayer();
                     return;
                 }
             }
         }

         private void SetUpCreatePlayer()
         {
             if (ltSwornCreatePlayers != null)
             {
                 ltSwornCreatePlayers.Sort(SwornCreatePlayersSort);
             }
             if (EventUpdateCreateRole != null)
             {
                 EventUpdateCreateRole.Invoke();
             }
         }

         /// <summary>
         /// 排列顺序
         /// </summary>
         /// <param name="x"></param>
         /// <param name="y"></param>
         /// <returns></returns>
         private int SwornCreatePlayersSort(SwornPlayerModel x, SwornPlayerModel y)
         {
             // Ranked players come first in ascending order and unranked ones (0) come last, with
             // ties broken by ascending join index; for example, rankings 0, 2 and 1 sort as 1, 2,
             // 0. MySwornModel's sort differs, putting 0 first.
             int num = 1;
             if (x.nSwornRanking != y.nSwornRanking)
             {
                 if (x.nSwornRanking == 0)
                     return num;
                 else if (y.nSwornRanking == 0)
                     return -num;
                 else
                 {
                     if (x.nSwornRanking < y.nSwornRanking)
                         return -num;
                     else
                         return num;
                 }
             }
             else
             {
                 if (x.nJoinIndex > y.nJoinIndex) return 1;
                 else if (x.nJoinIndex < y.nJoinIndex) return -1;
             }
             return 0;
         }

         /// <summary>
         /// 设置跨服类型
         /// </summary>
         /// <param name="eType"></param>
         /// <param name="nTime"></param>
         public void SetSwornCreateType(ESwornCreateType eType, int nTime)
         {
             // Setting the current stage again does nothing, so nTime is stored only when the
             // stage actually changes.
             if (m_eSwornCreateType == eType) return;

             nStepResidueTime = nTime;
             m_eSwornCreateType = eType;
             if (EventUpdateCreate != null)
             {
                 EventUpdateCreate.Invoke();
             }
         }
         public void SetSwornSort(SBroadCastSwornOrder906 msg)
         {
             SwornPlayerModel aModel = GetSwornPlayerModelByRoleID(msg.roleId);
             if (aModel != null)
             {
                 // The next order is taken from this broadcast rather than incremented; an unknown
                 // role id changes nothing.
                 aModel.SetRanking(msg.orderId);
                 nSwornSortPos = msg.orderId + 1;
                 SetUpCreatePlayer();
             }
         }

         /// <summary>
         /// 根据角色Id获取数据
         /// </summary>
         /// <param name="nRoleId"></param>
         /// <returns></returns>
         public SwornPlayerModel GetSwornPlayerModelByRoleID(int nRoleId)
         {
             if (ltSwornCreatePlayers == null) return null;
             for (int i = 0; i < ltSwornCreatePlayers.Count; i++)
             {//找到数据
                 if (ltSwornCreatePlayers[i].nRoleId == nRoleId)
                 {
                     return ltSwornCreatePlayers[i];
                 }
             }
             return null;

         }
         /// <summary>
         /// 获取跨服的位置
         /// </summary>
         /// <returns></returns>
         public string GetNowSortPlayerPost()
         {
             // The text id is the fixed base plus nSwornSortPos minus one, so position 1 uses the
             // base id itself, and position 0 yields an empty string.
             if (nSwornSortPos == 0) return "";
             return CTools.GetTextByStrID(90095772 + nSwornSortPos - 1);
         }

         /// <summary>
         /// 排序人数是否已经满了
         /// </summary>
         public bool BSortSwornPlayerBeMax
         {
             get
             {
                 // True once the next order exceeds the player count, for example 3 players with
                 // next order 4; false while the list is null.
                 if (ltSwornCreatePlayers != null && ltSwornCreatePlayers.Count < nSwornSortPos)
                 {
                     return true;
                 }
                 return false;
             }
         }


         /// <summary>
         /// 设置跨服称号
         /// </summary>
         /// <param name="nRoleId"></param>
         /// <param name="strTitle"></param>
         public void SetSwornTitle(int nRoleId, string strTitle)
         {
             SwornPlayerModel aModel = GetSwornPlayerModelByRoleID(nRoleId);
             if (aModel != null)
             {
                 // A title change raises only the role-specific event and does not re-sort the
                 // list.
                 aModel.strTitle = strTitle;
                 if (EventUpdateCreateRoleParam != null)
                 {
                     EventUpdateCreateRoleParam.Invoke(nRoleId);
                 }
             }
         }

         public delegate void DelegateUpdateCreate();

         public DelegateUpdateCreate EventUpdateCreate;

         public DelegateUpdateCreateRoleSort EventUpdateCreateRoleParam;


         public delegate void DelegateUpdateCreateRole();

         public DelegateUpdateCreateRole EventUpdateCreateRole;

         public delegate void DelegateUpdateCreateRoleSort(int nRoleID);

     }
}
