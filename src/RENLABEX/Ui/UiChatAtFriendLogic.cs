/*
 * Collects the players the local role can @-mention in chat from a 2727 response and keeps them in
 * one shared list that the picker filters, selects from and reports back. Open(msg) closes a
 * window that is already showing, merges recent-chat, friend and guild entries into the list, and
 * then registers the window prefab and the list panel resources before the base open. The list is
 * created lazily when first read and dropped on Close, which also discards every selection flag.
 * Selection state lives in each entry's bIsSelect, which UpdateSelect sets and RevertSelect
 * clears.
 */
using LiteCommon;
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.UI;
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Logic for the chat @-mention picker. It merges recent-chat, friend and guild players from
    /// message 2727 into one list without duplicates.
    /// </summary>
    public class UiChatAtFriendLogic : BomberUiLogicBase
    {
        private const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/ui_BigChat_CheckWindow.prefab";
        public const string strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/BigChat_Check_List.prefab";
        private CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// Raised by GetAtRolesCallBack before the selected ids are handed to SocialLogic. A null
        /// value is skipped.
        /// </summary>
        public DelegateGetAtRoles EventGetAtRoles;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public UiChatAtFriendLogic(CMoudlePlay aMoudleplay)
        {
            m_aMoudlePlay = aMoudleplay;
        }

        /// <summary>
        /// Backing list. It is null until first read through LtAtRoleInfos and again after Close.
        /// Code in this class reads it through the property, so it is recreated when needed.
        /// </summary>
        List<CAtRoleInfo> m_LtAtRoleInfos;

        /// <summary>
        /// This is never null for callers: a fresh empty list is created after Close has cleared
        /// it.
        /// </summary>
        public List<CAtRoleInfo> LtAtRoleInfos
        {
            get
            {
                // Lazy creation here lets Close set the field to null while every other method
                // reads the property without its own null check.
                if (m_LtAtRoleInfos == null)
                {
                    m_LtAtRoleInfos = new List<CAtRoleInfo>();
                }

                return m_LtAtRoleInfos;
            }
        }

        public override void Open()
        {
            // A window that is already showing is closed first, so its list is discarded before
            // the new data is applied.
            if (IsShowing)
            {
                Close();
            }

            // The window prefab is registered as the UI and the list row prefab as a panel. Both
            // are registered again on every Open, including after a Close.
            AddNeedResources(strPath, TUiResourceType.EUi);
            AddNeedResources(strPanelPath, TUiResourceType.EPanel);

            base.Open();
        }

        public override void Close()
        {
            // Dropping the list means neither entries nor selections carry over. The next read of
            // LtAtRoleInfos starts with an empty list.
            m_LtAtRoleInfos = null;
            base.Close();
        }

        /// <summary>
        /// A window that is already showing is closed first, because Close sets the list to null.
        /// The data is then merged into a fresh list before Open.
        /// </summary>
        public void Open(SResponseAssignRoleListResult2727 msg)
        {
            if (IsShowing)
            {
                Close();
            }

            // The merge runs while the window is closed, so the list is complete before Open
            // registers resources and calls the base open.
            DataDeduplication(msg);
            Open();
        }

        /// <summary>
        /// Sets the flag on every entry whose id matches. DataDeduplication adds at most one entry
        /// per id, so at most one of those entries changes. An unknown id changes nothing. The
        /// property never returns null, so only the Count check can skip the loop.
        /// </summary>
        public void UpdateSelect(int roleId, bool bSelect)
        {
            if (LtAtRoleInfos != null && LtAtRoleInfos.Count > 0)
            {
                for (int i = 0; i < LtAtRoleInfos.Count; i++)
                {
                    if (roleId == LtAtRoleInfos[i].nRoleId)
                    {
                        LtAtRoleInfos[i].bIsSelect = bSelect;
                    }
                }
            }
        }

        /// <summary>
        /// Clears every selection flag but keeps the entries, so GetSelectAtRoleInfos afterwards
        /// returns an empty list and GetFormatSelectAtRoleName formats no names.
        /// </summary>
        public void RevertSelect()
        {
            if (LtAtRoleInfos != null && LtAtRoleInfos.Count > 0)
            {
                for (int i = 0; i < LtAtRoleInfos.Count; i++)
                {
                    LtAtRoleInfos[i].bIsSelect = false;
                }
            }
        }

        /// <summary>
        /// 输入角色名字
        /// </summary>
        /// <param name="inputStr"></param>
        /// <returns></returns>
        public List<CAtRoleInfo> GetAtRoleInfosByStr(string inputStr = "")
        {

            // A new list is returned on every call, but it holds the same CAtRoleInfo objects, so
            // setting bIsSelect on a returned entry also changes the shared list.
            List<CAtRoleInfo> newRoleList = new List<CAtRoleInfo>();
            if (string.IsNullOrEmpty(inputStr))
            {
                // AddRange copies only references, so the caller can reorder or shorten the
                // returned list without affecting LtAtRoleInfos.
                newRoleList.AddRange(LtAtRoleInfos);
            }
            else
            {
                for (int i = 0; i < LtAtRoleInfos.Count; i++)
                {
                    // The match is a case-sensitive substring match on the role name. An empty or
                    // null input returns a copy of every entry.
                    if (LtAtRoleInfos[i].strName.Contains(inputStr))
                    {
                        newRoleList.Add(LtAtRoleInfos[i]);
                    }
                }
            }

            return newRoleList;
        }

        /// <summary>
        /// The external handler runs first. Then each selected role id is passed to SocialLogic.
        /// </summary>
        public void GetAtRolesCallBack()
        {
            if (EventGetAtRoles != null)
            {
                EventGetAtRoles();
            }

            // Only entries with bIsSelect set are passed on. With no selection, SocialLogic is not
            // called at all.
            List<CAtRoleInfo> ltAtRoleInfo = GetSelectAtRoleInfos();
            if (ltAtRoleInfo != null && ltAtRoleInfo.Count > 0)
            {
                //储存本次@的角色
                for (int i = 0; i < ltAtRoleInfo.Count; i++)
                {
                    MoudlePlay.SocialLogic.GetSelectRoldId(ltAtRoleInfo[i].nRoleId);
                }
            }
        }

        /// <summary>
        /// The result keeps the shared list's order, which after DataDeduplication is the type
        /// order from its sort. It is empty, never null, when nothing is selected.
        /// </summary>
        public List<CAtRoleInfo> GetSelectAtRoleInfos()
        {
            List<CAtRoleInfo> newRoleList = new List<CAtRoleInfo>();

            // This guard only skips the loop. An empty list is still returned.
            if (LtAtRoleInfos.Count > 0)
            {
                for (int i = 0; i < LtAtRoleInfos.Count; i++)
                {
                    if (LtAtRoleInfos[i].bIsSelect)
                    {
                        newRoleList.Add(LtAtRoleInfos[i]);
                    }
                }
            }
            return newRoleList;
        }

        /// <summary>
        /// Selected names are gathered in list order and handed to SocialLogic for formatting. With
        /// no selection an empty list is still passed, so the call always happens.
        /// </summary>
        public string GetFormatSelectAtRoleName()
        {
            List<string> newRoleName = new List<string>();
            if (LtAtRoleInfos.Count > 0)
            {
                for (int i = 0; i < LtAtRoleInfos.Count; i++)
                {
                    if (LtAtRoleInfos[i].bIsSelect)
                    {
                        newRoleName.Add(LtAtRoleInfos[i].strName);
                    }
                }
            }
            return MoudlePlay.SocialLogic.GetFormatAtNameString(newRoleName);
        }

        /// <summary>
        /// 处理数据，添加到List中
        /// </summary>
        /// <param name="msg"></param>
        private void DataDeduplication(SResponseAssignRoleListResult2727 msg)
        {
            // With no world or no self sprite, nothing is added, but the sort below still runs
            // over whatever the list already holds.
            if (MoudlePlay.World != null && MoudlePlay.World.Self != null)
            {
                // myId is compared in all three passes, so the local player is never added from
                // any source.
                int myId = MoudlePlay.World.Self.SpriteId;//自己的id，去除自己
                                                          //附近
                if (msg.lastChatRoles != null && msg.lastChatRoles.Count > 0)
                {

                    // The flags and roleInfo are declared once outside the loop and reset for each
                    // recent player before the scans.
                    bool bFirend = false;
                    bool bUnion = false;
                    CAtRoleInfo roleInfo = null;
                    for (int i = 0; i < msg.lastChatRoles.Count; i++)
                    {
                        // A recent player also listed as guild is typed Union. One also listed as
                        // friend (and not guild) is typed Friend. Any other is typed Near. Note
                        // that bFirend marks a guild match and bUnion marks a friend match.
                        if (myId != msg.lastChatRoles[i].spriteId)
                        {
                            bFirend = false;
                            bUnion = false;
                            // unionRoles and friendRoles are read here without a null check,
                            // unlike the guarded loops further below.
                            for (int j = 0; j < msg.unionRoles.Count; j++)
                            {
                                if (msg.unionRoles[j].spriteId == msg.lastChatRoles[i].spriteId)
                                {
                                    bFirend = true;
                                    break;
                                }
                            }

                            for (int j = 0; j < msg.friendRoles.Count; j++)
                            {
                                if (msg.friendRoles[j].spriteId == msg.lastChatRoles[i].spriteId && !bFirend)
                                {
                                    bUnion = true;
                                    break;
                                }
                            }

                            // The three branches differ only in eAtRoleType. Every other field is
                            // copied from the recent-chat entry.
                            if (bFirend)
                            {
                                roleInfo = new CAtRoleInfo
                                {
                                    nRoleId = msg.lastChatRoles[i].spriteId,
                                    strName = msg.lastChatRoles[i].roleName,
                                    nCareer = msg.lastChatRoles[i].careerId,
                                    m_nSex = (E_Sex)msg.lastChatRoles[i].sex,
                                    nLevel = msg.lastChatRoles[i].level,
                                    battlePower = msg.lastChatRoles[i].battlePower,
                                    nPeakLevel = msg.lastChatRoles[i].peakLevel,
                                    eAtRoleType = EAtRoleType.Union,
                                    bIsSelect = false,
                                    unionName = msg.lastChatRoles[i].unionName,
                                };
                            }

                            else if (bUnion)
                            {
                                roleInfo = new CAtRoleInfo
                                {
                                    nRoleId = msg.lastChatRoles[i].spriteId,
                                    strName = msg.lastChatRoles[i].roleName,
                                    nCareer = msg.lastChatRoles[i].careerId,
                                    m_nSex = (E_Sex)msg.lastChatRoles[i].sex,
                                    nLevel = msg.lastChatRoles[i].level,
                                    battlePower = msg.lastChatRoles[i].battlePower,
                                    nPeakLevel = msg.lastChatRoles[i].peakLevel,
                                    eAtRoleType = EAtRoleType.Friend,
                                    bIsSelect = false,
                                    unionName = msg.lastChatRoles[i].unionName,
                                };
                            }

                            else
                            {
                                roleInfo = new CAtRoleInfo
                                {
                                    nRoleId = msg.lastChatRoles[i].spriteId,
                                    strName = msg.lastChatRoles[i].roleName,
                                    nCareer = msg.lastChatRoles[i].careerId,
                                    m_nSex = (E_Sex)msg.lastChatRoles[i].sex,
                                    nLevel = msg.lastChatRoles[i].level,
                                    battlePower = msg.lastChatRoles[i].battlePower,
                                    nPeakLevel = msg.lastChatRoles[i].peakLevel,
                                    eAtRoleType = EAtRoleType.Near,
                                    bIsSelect = false,
                                    unionName = msg.lastChatRoles[i].unionName,
                                };
                            }

                            // Recent players are added first, so an id that also appears among
                            // friends or guild members keeps the type chosen here, and the later
                            // passes add only ids not yet present. Example: id 7 in both
                            // lastChatRoles and unionRoles is added here as Union, and the guild
                            // pass then finds 7 through BContain and skips it.
                            if (!BContain(roleInfo))
                            {
                                LtAtRoleInfos.Add(roleInfo);
                            }
                        }
                    }
                }

                // Friends who were not in recent chat are added next. A friend who is also in the
                // guild list is typed Union, otherwise Friend.
                if (msg.friendRoles != null && msg.friendRoles.Count > 0)
                {
                    bool bUnion = false;
                    CAtRoleInfo roleInfo = null;
                    for (int i = 0; i < msg.friendRoles.Count; i++)
                    {
                        if (myId != msg.friendRoles[i].spriteId)
                        {
                            // Reset for each friend, so one guild match does not carry over to the
                            // next friend.
                            bUnion = false;
                            //工会和好友，显示工会名字
                            for (int j = 0; j < msg.unionRoles.Count; j++)
                            {
                                if (msg.unionRoles[j].spriteId == msg.friendRoles[i].spriteId)
                                {
                                    bUnion = true;
                                    break;
                                }
                            }

                            if (bUnion)
                            {
                                roleInfo = new CAtRoleInfo
                                {
                                    nRoleId = msg.friendRoles[i].spriteId,
                                    strName = msg.friendRoles[i].roleName,
                                    nCareer = msg.friendRoles[i].careerId,
                                    m_nSex = (E_Sex)msg.friendRoles[i].sex,
                                    nLevel = msg.friendRoles[i].level,
                                    battlePower = msg.friendRoles[i].battlePower,
                                    nPeakLevel = msg.friendRoles[i].peakLevel,
                                    eAtRoleType = EAtRoleType.Union,
                                    bIsSelect = false,
                                    unionName = msg.friendRoles[i].unionName,
                                };
                            }
                            else
                            {
                                roleInfo = new CAtRoleInfo
                                {
                                    nRoleId = msg.friendRoles[i].spriteId,
                                    strName = msg.friendRoles[i].roleName,
                                    nCareer = msg.friendRoles[i].careerId,
                                    m_nSex = (E_Sex)msg.friendRoles[i].sex,
                                    nLevel = msg.friendRoles[i].level,
                                    battlePower = msg.friendRoles[i].battlePower,
                                    nPeakLevel = msg.friendRoles[i].peakLevel,
                                    eAtRoleType = EAtRoleType.Friend,
                                    bIsSelect = false,
                                    unionName = msg.friendRoles[i].unionName,
                                };
                            }

                            if (!BContain(roleInfo))
                            {
                                LtAtRoleInfos.Add(roleInfo);
                            }
                        }
                    }
                }

                // Guild members left after both earlier passes are typed Union without any further
                // check.
                if (msg.unionRoles != null && msg.unionRoles.Count > 0)
                {
                    for (int i = 0; i < msg.unionRoles.Count; i++)
                    {
                        if (myId != msg.unionRoles[i].spriteId)
                        {
                            // An id already added as Friend or Near in an earlier pass keeps that
                            // type, because BContain below rejects the guild copy.
                            CAtRoleInfo roleInfo = new CAtRoleInfo
                            {
                                nRoleId = msg.unionRoles[i].spriteId,
                                strName = msg.unionRoles[i].roleName,
                                nCareer = msg.unionRoles[i].careerId,
                                m_nSex = (E_Sex)msg.unionRoles[i].sex,
                                nLevel = msg.unionRoles[i].level,
                                battlePower = msg.unionRoles[i].battlePower,
                                nPeakLevel = msg.unionRoles[i].peakLevel,
                                eAtRoleType = EAtRoleType.Union,
                                bIsSelect = false,
                                unionName = msg.unionRoles[i].unionName,
                            };

                            if (!BContain(roleInfo))
                            {
                                LtAtRoleInfos.Add(roleInfo);
                            }
                        }
                    }
                }
            }

            // The list is sorted by descending EAtRoleType value. List.Sort is not stable, so the
            // order within one type is not kept.
            if (LtAtRoleInfos.Count > 0)
            {
                //排序
                LtAtRoleInfos.Sort(delegate (CAtRoleInfo a, CAtRoleInfo b)
                {
                    // Comparing b to a, rather than a to b, gives the descending order. Which of
                    // Union, Friend and Near comes first depends on their numeric enum values.
                    return ((int)b.eAtRoleType).CompareTo((int)a.eAtRoleType);
                });
            }

        }

        /// <summary>
        /// 是否包含CAtRoleInfo
        /// </summary>
        /// <param name="atRoleInfo"></param>
        /// <returns></returns>
        private bool BContain(CAtRoleInfo atRoleInfo)
        {
            // A linear scan that matches on nRoleId only, ignoring type and name. Each insertion
            // scans the whole list, so the merge grows quadratically with the number of roles.
            for (int i = 0; i < LtAtRoleInfos.Count; i++)
            {
                if (LtAtRoleInfos[i].nRoleId == atRoleInfo.nRoleId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The delegate takes no arguments, so handlers get no selection data from the call itself.
        /// </summary>
        public delegate void DelegateGetAtRoles();
    }

    /// <summary>
    /// 聊天艾特角色信息类
    /// </summary>
    public class CAtRoleInfo
    {
        /// <summary>
        /// 艾特角色id
        /// </summary>
        public int nRoleId;
        /// <summary>
        /// 职业
        /// </summary>
        public int nCareer;
        /// <summary>
        /// 性
        /// </summary>
        public E_Sex m_nSex;
        /// <summary>
        /// 等级
        /// </summary>
        public int nLevel;
        /// <summary>
        /// 战斗力
        /// </summary>
        public int battlePower;
        /// <summary>
        /// 巅峰值
        /// </summary>
        public int nPeakLevel;
        /// <summary>
        /// 名字
        /// </summary>
        public string strName = "";
        /// <summary>
        /// @角色类型
        /// </summary>
        public EAtRoleType eAtRoleType = EAtRoleType.Friend;
        /// <summary>
        /// 当前选中的角色
        /// </summary>
        public bool bIsSelect;
        /// <summary>
        /// 工会名
        /// </summary>
        public string unionName = "";
        /// <summary>
        /// 艾特类型
        /// </summary>
        public EAtChatType eAtChatType;

        /// <summary>
        /// Leaves every field at its declared default. The object initializers in DataDeduplication
        /// use this constructor and then set the fields.
        /// </summary>
        public CAtRoleInfo()
        {

        }

        /// <summary>
        /// This constructor leaves battlePower, unionName, bIsSelect and eAtRoleType at their
        /// defaults (0, "", false, Friend).
        /// </summary>
        public CAtRoleInfo(int _nRoleId, string _strName, int _nCareer, E_Sex _m_nSex, int _nLevel,
            int _nPeakLevel, EAtChatType _eAtChatType)
        {
            nRoleId = _nRoleId;
            strName = _strName;
            nCareer = _nCareer;
            m_nSex = _m_nSex;
            nLevel = _nLevel;
            nPeakLevel = _nPeakLevel;
            // eAtChatType is set only by this constructor. The object initializers in
            // DataDeduplication leave it at its default.
            eAtChatType = _eAtChatType;
        }
    }
}
