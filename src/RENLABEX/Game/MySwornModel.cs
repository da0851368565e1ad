/*
 * Holds the player's sworn-brotherhood state: the team and personal sworn states, the sworn title,
 * the member list, and flags for free renaming and eligibility. SetUp fills it from a sworn info
 * message, and AddSwornPlayers merges later member updates into the same list; both keep the list
 * ordered by SwornPlayerSort. While a ceremony is in progress, PlayerSwornCreateModel creates a
 * SwornCreateModel on demand, and setting BSwornProceed back to false drops it.
 */
using System;
using System.Collections.Generic;
using message;

namespace RENLABEX.Game
{
    /// <summary>
    /// 玩家结拜数据
    /// </summary>
    public class MySwornModel
    {
        //跨服小队状态
        private ETeamSwornStateType eTeamSwornStateType;
        //结拜状态
        private ESwornStateType eSwornStateType;
        //结拜名
        private string strSwornName;
        //结拜玩家列表
        private List<SwornPlayerModel> ltSwornPlayers;

        //玩家是否在结拜之中
        private bool bSwornProceed;//结拜变为开始时初始化 收到库时设置
        //玩家创建结拜等相关数据  结拜变为开始时初始化 收到库时设置
        private SwornCreateModel aSwornCreateModel;


        //本周改命名是否是免费的
        private bool bGratisSetTitleName;

        //是否满足结拜条件
        private bool bConditionSatisfy;
        public bool BConditionSatisfy
        {
            get { return bConditionSatisfy; }
        }

        public bool BGratisSetTitleName
        {
            get { return bGratisSetTitleName; }
        }
        /// <summary>
        /// 玩家是否处于结拜之中 表示正在结拜中
        /// </summary>
        public bool BSwornProceed
        {
            get { return bSwornProceed; }
            set
            {
                // Only a change from true to false discards the creation model, so the next read
                // of PlayerSwornCreateModel starts from a new one; setting the same value again
                // keeps it.
                if (bSwornProceed != value && (!value))
                {
                    aSwornCreateModel = null;
                }
                bSwornProceed = value;
            }
        }
        /// <summary>
        /// 玩家结拜创建状态
        /// </summary>
        public SwornCreateModel PlayerSwornCreateModel
        {
            get
            {
                // Created on demand, so this property never returns null, and reading it outside a
                // ceremony also creates one.
                if (aSwornCreateModel == null)
                {
                    aSwornCreateModel = new SwornCreateModel();
                }
                return aSwornCreateModel;
            }
        }

        /// <summary>
        /// 跨服小队结拜状态
        /// </summary>
        public ETeamSwornStateType TeamSwornStateType
        {
            get { return eTeamSwornStateType; }
        }
        /// <summary>
        /// 玩家自己结拜状态
        /// </summary>
        public ESwornStateType SwornStateType
        {
            get { return eSwornStateType; }
        }
        /// <summary>
        /// 结义名
        /// </summary>
        public string SwornName
        {
            get { return strSwornName; }
            set { strSwornName = value; }
        }

        /// <summary>
        /// 是否结拜时间
        /// </summary>
        public bool BInCreateSworning
            //是否在结拜中
        {
            get
            {
                // True only when both the team state and the player's own state are InSworn.
                if (SwornStateType == ESwornStateType.InSworn &&
                    TeamSwornStateType == ETeamSwornStateType.InSworn)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// 玩家结拜玩家列表
        /// </summary>
        public List<SwornPlayerModel> ArrSwornPlayers
        {
            get { return ltSwornPlayers; }
        }

        public MySwornModel(SwornTasbInfo msg)
        {
            SetUp(msg);
        }


        public MySwornModel()
        {

        }


        public void SetUp(SwornTasbInfo msg)
        {
            eTeamSwornStateType = (ETeamSwornStateType)msg.swornState;
            eSwornStateType = (ESwornStateType)msg.selfswornState;
            bGratisSetTitleName = msg.canFreeModifyTitle;
            bConditionSatisfy = msg.canJoinSworn;
            // SetUp can switch BSwornProceed on but never off; turning it off happens only through
            // the setter.
            if (ESwornStateType.InSworn == eSwornStateType)
            {
                BSwornProceed = true;
            }
            // Without UI info, the title and the member list are both set to null, so
            // ArrSwornPlayers can be null after SetUp.
            if (msg.swornUiInfo != null)
            {
                strSwornName = msg.swornUiInfo.swornTitle;
                InitLtSwornPlayers(msg.swornUiInfo.swornMemInfo);
            }
            else
            {
                strSwornName = null;
                ltSwornPlayers = null;
            }
        }

        private void InitLtSwornPlayers(List<SwornMemberSimpleInfo> ltMsgMembersimpleInfo)
        {
            // The list object is reused and cleared, and every member gets a new SwornPlayerModel
            // with FirstLoad off.
            if (ltSwornPlayers == null)
            {
                ltSwornPlayers = new List<SwornPlayerModel>();
            }
            else
            {
                ltSwornPlayers.Clear();
            }

            for (int i = 0; i < ltMsgMembersimpleInfo.Count; i++)
            {
                ltSwornPlayers.Add(new SwornPlayerModel(ltMsgMembersimpleInfo[i]));
            }
            ltSwornPlayers.Sort(SwornPlayerSort);
        }

        /// <summary>
        /// 添加跨服玩家
        /// </summary>
        /// <param name="ltMsgMembersimpleInfo"></param>
        public void AddSwornPlayers(List<SwornMemberSimpleInfo> ltMsgMembersimpleInfo)
        {
            // Expects ltSwornPlayers to exist, which requires an earlier SetUp with UI info. Known
            // role ids are updated in place and unknown ones appended; for current members [A, B]
            // and incoming [B, C], B is refreshed and C is added, giving three entries before the
            // sort.
            bool bHasFind = false;
            for (int i = 0; i < ltMsgMembersimpleInfo.Count; i++)
            {
                bHasFind = false;
                for (int j = 0; j < ltSwornPlayers.Count; j++)
                {
                    if (ltSwornPlayers[j].nRoleId == ltMsgMembersimpleInfo[i].roleId)
                    {
                        bHasFind = true;
                        ltSwornPlayers[j].UpdateParam(ltMsgMembersimpleInfo[i]);
                        break;
                    }
                }
                if (!bHasFind)
                {
                    ltSwornPlayers.Add(new SwornPlayerModel(ltMsgMembersimpleInfo[i], false));
                }
            }
            ltSwornPlayers.Sort(SwornPlayerSort);
        }

        /// <summary>
        /// 玩家跨服服信息排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private int SwornPlayerSort(SwornPlayerModel x, SwornPlayerModel y)
        {
            // Sorts by ascending sworn ranking, so unranked members (0) come first here, then by
            // ascending join index; members equal on both keys compare as equal.
            if (x.nSwornRanking < y.nSwornRanking)
            {
                return -1;
            }
            else if (x.nSwornRanking > y.nSwornRanking)
            {
                return 1;

            }
            else
            {
                if (x.nJoinIndex > y.nJoinIndex) return 1;
                else if (x.nJoinIndex < y.nJoinIndex) return -1;
            }
            return 0;
        }
    }
}
