/*
 * Shows one union member as a detailed row: avatar, name, position, weekly activity icons, total
 * and weekly activity, join age, own-row background, honor and VIP icon. SetData takes the owning
 * UiUnionMemberListLogic from UiLogic and fills the row, so the popup menu and icon clicks respond
 * only after SetData. Weekly activities fill a fixed array of UnionMemberItemActiveSmallIcon
 * slots; each slot stores its activity and calls back into OnClickSmallActiveIcon to show that
 * activity's hint text. Release clears the member and resets every slot's data and callback.
 */
using System;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 工会详细信息ItempPanel
    /// </summary>
    public class UiUnionMemberDetailListItemPanel : MemberListBasePanel
    {
        [Tooltip("整条点击区域")]
        public GameObject m_objClickArea;
        [Tooltip("头像")]
        public RenlabexUISprite m_uiSpriteIcon;
        [Tooltip("名字")]
        public UILabel m_uiLabelName;
        [SerializeField][Tooltip("头衔")]
        public UISprite m_uispriteHonor;
        [Tooltip("职位")]
        public UILabel m_uiLabelPosition;
        [Tooltip("刷新活动的Tabel")]
        public UITable m_uiActiveTabel;
        /// <summary>
        /// A fixed set of icon slots; weekly activities beyond its length are not shown.
        /// </summary>
        [Tooltip("活动图")]
        public UnionMemberItemActiveSmallIcon[] m_uiActivieItemObj;

        [Tooltip("总活跃数")]
        public UILabel m_uiActiveNum;
        [Tooltip("周活跃度")]
        public UILabel m_uiWeekActiveNum;
        [Tooltip("加入时间")]
        public UILabel m_uiJoinTime;

        [Tooltip("自己的背景")]
        public GameObject m_uiSelfBg;
        [Tooltip("他人的背景")]
        public GameObject m_uiOtherMemberBg;
        private CUnionMemberInfo m_cUnionMemberInfo;
        /// <summary>
        /// Read-only access to the member last passed to SetData; it is null before that and after
        /// Release.
        /// </summary>
        public CUnionMemberInfo MemberInfo { get { return m_cUnionMemberInfo; } }
        /// <summary>
        /// Assigned in SetData, not in Init, so the handlers check it for null.
        /// </summary>
        UiUnionMemberListLogic m_uiLogic;

        //vip图标
        [SerializeField]
        [Header("Vip图标")]
        private UISprite m_spVip;

        public override void Init()
        {
            base.Init();
            ToolsForUI.AddClickEvent(m_objClickArea, OnPopUpMenuList);
            // Init on each slot hooks its click and hides its sprite; the elements are used
            // without a null check, so every slot must be assigned.
            if (m_uiActivieItemObj != null)
            {
                for (int i = 0; i < m_uiActivieItemObj.Length; i++)
                {
                    m_uiActivieItemObj[i].Init();
                }
            }
        }

        /// <summary>
        /// 设置ui数据
        /// </summary>
        /// <param name="cUnionMemberInfo"></param>
        /// <param name="bIsSelfGuild"></param>
        public void SetData(CUnionMemberInfo cUnionMemberInfo, bool bIsSelfGuild = true)
        {
            // A null member returns early and leaves the previous content in place.
            if (cUnionMemberInfo == null)
            {
                return;
            }

            m_cUnionMemberInfo = cUnionMemberInfo;
            // UiLogic must be a UiUnionMemberListLogic by the time SetData runs.
            m_uiLogic = (UiUnionMemberListLogic)UiLogic;

            //   头像
            if (m_uiSpriteIcon != null)
            {
                // An unknown career keeps the current avatar, but graying by online state is still
                // applied.
                if (AData<RoleBase>.Dict.ContainsKey(cUnionMemberInfo.RoleCareer))
                {
                    RoleBase tempRoleBase;
                    if (AData<RoleBase>.Dict.TryGetValue(cUnionMemberInfo.RoleCareer, out tempRoleBase))
                    {
                        SetIcon(m_uiSpriteIcon, tempRoleBase.GetHeadIconBySex((E_Sex)cUnionMemberInfo.RoleSex), null);
                    }
                }
                m_uiSpriteIcon.gray = !cUnionMemberInfo.RoleIsOnLine;
            }

            // 名字
            if (m_uiLabelName != null)
            {
                m_uiLabelName.text = cUnionMemberInfo.RoleName;
            }

            //  职位
            UpdateMemberPositionDisPlay(m_cUnionMemberInfo);

            // 活动类型
            if (m_uiActivieItemObj != null)
            {
                // index counts only activities that are found and displayed, so hidden or unknown
                // ids don't take a slot; for example, participation [A, B, C] with B hidden puts A
                // in slot 0 and C in slot 1.
                int index = 0;
                for (int i = 0; i < cUnionMemberInfo.LtWeekParticipation.Count; i++)
                {
                    UnionActivityData unionActivityData = null;
                    if (AData<UnionActivityData>.Dict.TryGetValue(cUnionMemberInfo.LtWeekParticipation[i], out unionActivityData))
                    {
                        //活动为隐藏状态  则不显示
                        if (unionActivityData.display == 0) continue;
                        // Displayed activities past the last slot still advance index but are
                        // dropped. Slots after the last filled one are not hidden here; only Init
                        // hides them.
                        if (m_uiActivieItemObj.Length > index)
                        {
                            if (m_uiActivieItemObj[index] != null)
                            {
                                if (m_uiActivieItemObj[index].m_uiActivieItem != null)
                                {
                                    CommonDesigner.SetObjectVisable(m_uiActivieItemObj[index].m_uiActivieItem.gameObject, true);
                                    SetIcon(m_uiActivieItemObj[index].m_uiActivieItem, unionActivityData.member_list_icon);
                                }
                                // The slot stores the activity and reports it back on click, even
                                // when its sprite field is missing.
                                m_uiActivieItemObj[index].SetUp(unionActivityData, OnClickSmallActiveIcon);
                            }
                        }
                        index++;
                    }
                }
            }
            // 贡献
            if (m_uiActiveNum != null)
            {
                m_uiActiveNum.text = cUnionMemberInfo.NActiveNum.ToString();
            }
            // 周贡献
            if (m_uiWeekActiveNum != null)
            {
                m_uiWeekActiveNum.text = cUnionMemberInfo.NWeekActiveNum.ToString();
            }
            // 加入时间
            if (m_uiJoinTime != null)
            {
                // Counts whole days between server time and join time by dividing the difference
                // by 86400 and flooring it; for example, a difference of 200000 gives 2.31, shown
                // as 2.
                float dayCount = Mathf.Floor((CGameMaster.Instance.CurServerTime - cUnionMemberInfo.NJoinTime) / (24f * 60f * 60f));
                //表示当前时间超过入会时间超过一天等于1天
                if (dayCount < 1)
                {
                    //新入会成员
                    m_uiJoinTime.text = CTools.GetTextByStrID(90095399);
                }
                else
                {
                    // dayCount is passed as the format argument for this text id.
                    m_uiJoinTime.text = CTools.GetTextByStrID(90090409, dayCount);
                }
            }

            if (m_uiSelfBg != null && m_uiOtherMemberBg != null)
            {
                // Here the own row is detected by RoleInfo.RoleId, while the popup menu checks
                // World.Self.SpriteId.
                if (cUnionMemberInfo.RoleId == m_uiLogic.MoudlePlay.RoleInfo.RoleId)
                {
                    m_uiSelfBg.SetActive(true);
                    m_uiOtherMemberBg.SetActive(false);
                }
                else
                {
                    m_uiSelfBg.SetActive(false);
                    m_uiOtherMemberBg.SetActive(true);
                }
            }

            //头衔
            if (m_uispriteHonor != null)
            {
                m_uispriteHonor.FastSetActive(true);
                if (!SetHonorIconByID(m_uispriteHonor, cUnionMemberInfo.HonorLevel, cUnionMemberInfo.RoleCareer))
                {
                    m_uispriteHonor.FastSetActive(false);
                }
            }

            //设置vip
            if (m_spVip != null)
            {
                int iconid = VipData.GetIconIdByVipLv(cUnionMemberInfo.RoleVip);
                if (iconid > 0)
                {
                    m_spVip.gameObject.SetActive(true);
                    SetIcon(m_spVip, iconid);
                }
                else
                {
                    m_spVip.gameObject.SetActive(false);
                }
            }
        }

        private void OnPopUpMenuList(GameObject go)
        {
            if (m_uiLogic != null && m_cUnionMemberInfo != null)
            {
                // The menu opens only for other members, never for the local player's own row.
                if (m_uiLogic.EventShowMenuList != null && m_uiLogic.MoudlePlay.World.Self.SpriteId != m_cUnionMemberInfo.RoleId)
                {
                    m_uiLogic.EventShowMenuList(m_cUnionMemberInfo);
                }
            }
        }

        private void OnClickSmallActiveIcon(UnionActivityData unionActivityData)
        {
            // Clicks that arrive before SetData, or without a module, are ignored.
            if (m_uiLogic == null || m_uiLogic.MoudlePlay == null)
                return;

            // Shows the activity's own hint text, looked up by its text id.
            m_uiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(unionActivityData.member_list_icon_text));
        }

        /// <summary>
        /// 更新成员职位显示
        /// </summary>
        public void UpdateMemberPositionDisPlay(CUnionMemberInfo memberInfo)
        {
            // Left unchanged while the label or the logic chain is missing, for example when
            // called before SetData.
            if (m_uiLabelPosition != null && m_uiLogic != null && m_uiLogic.MoudlePlay != null)
            {
                m_uiLabelPosition.text =
                    m_uiLogic.MoudlePlay.LogicUnion.GetUnionPositionString((E_UnionPositionType)memberInfo.RolePosition);
            }
        }
        public override int GetObjUiType()
        {
            // Marks this row as the detail kind, so list code can tell it apart from the basic
            // row.
            return (int) BigMemberType.Detail; 
        }

        public override void Release()
        {
            m_cUnionMemberInfo = null;
            if (m_uiActivieItemObj != null)
            {
                // Each slot's data and callback are reset, but its sprite stays as last shown
                // until the next SetData or Init.
                for (int i = 0; i < m_uiActivieItemObj.Length; i++)
                {
                    m_uiActivieItemObj[i].Reset();
                }
            }
            base.Release();
        }
    }
    /// <summary>
    /// A plain serializable class filled in the inspector as part of the row, not a component; its
    /// owning row drives Init, SetUp and Reset.
    /// </summary>
    [Serializable]
    public class UnionMemberItemActiveSmallIcon
    {
        [SerializeField][Tooltip("活动图可点击")]
        public GameObject m_uiActivieItemObj;
        [SerializeField][Tooltip("活动图")]
        public UISprite m_uiActivieItem;

        /// <summary>
        /// The callback and data are set by SetUp and cleared by Reset; a click between Reset and
        /// the next SetUp does nothing.
        /// </summary>
        private Action<UnionActivityData> OnClickItem;
        private UnionActivityData _activityData; 
        public void Init()
        {
            // Must run before clicks are expected; it also starts the slot with its sprite hidden.
            ToolsForUI.AddClickEvent(m_uiActivieItemObj, OnClickItemIcon);
            if (m_uiActivieItem != null)
            {
                CommonDesigner.SetObjectVisable(m_uiActivieItem.gameObject, false);
            }
        }

        private void OnClickItemIcon(GameObject go)
        {
            if (OnClickItem != null)
            {
                OnClickItem(_activityData);
            }
        }

        public void SetUp(UnionActivityData data, Action<UnionActivityData> OnClickAction)
        {
            _activityData = data;
            OnClickItem = OnClickAction;
        }

        public  void Reset()
        {
            _activityData = null;
            OnClickItem = null;
        }
    }

}
