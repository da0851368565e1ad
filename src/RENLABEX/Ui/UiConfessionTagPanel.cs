/*
 * Renders one confession tag card and forwards clicks on its two buttons. SetUp stores the tag
 * info and the owner's click callback, fills the labels and sets the like state. The activity
 * logic's like-state event re-runs that display from the stored info. The like button passes the
 * tag's UUId to the wall logic, while the tag button hands the whole info back to the owner's
 * callback.
 */
using System;
using UnityEngine;
using static RENLABEX.Game.CLogicOperateActivity;

namespace RENLABEX.Ui
{
    public class UiConfessionTagPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("角色名字")]
        private UILabel m_uiPlayerNameLabel = null;

        [SerializeField]
        [Header("表白页签内容")]
        private UILabel m_uiConfessionContentLabel = null;

        [SerializeField]
        [Header("几人觉得很赞")]
        private UILabel m_uiGiveALikeCount = null;

        [SerializeField]
        [Header("未点赞显示根节点")]
        private GameObject m_uiUnGiveALikeRoot = null;

        [SerializeField]
        [Header("已点赞显示根节点")]
        private GameObject m_uiGiveALikeRoot = null;
        
        [SerializeField]
        [Header("点赞按钮")]
        private GameObject m_uiBtnGiveALike = null;

        [SerializeField]
        [Header("页签按钮，点击查看详情")]
        private GameObject m_uiBtnTag = null;

        private UiConfessionWallLogic m_uiLogic = null;

        private CConfessionTagInfo m_ConfessionTagInfo = null;

        private Action<CConfessionTagInfo> EventTagBtnClick;

        public override void Init()
        {
            base.Init();

            m_uiLogic = (UiConfessionWallLogic) UiLogic;
            // Removing before adding keeps a single subscription when Init runs again on a pooled
            // card.
            m_uiLogic.MoudlePlay.LogicOperateActivity.EventRefreshConfessionTagGiveALikeState -=
                SetGiveALikeUI;
            m_uiLogic.MoudlePlay.LogicOperateActivity.EventRefreshConfessionTagGiveALikeState += SetGiveALikeUI;
            ToolsForUI.AddClickEvent(m_uiBtnGiveALike, OnGiveALikeBtnClick);
            ToolsForUI.AddClickEvent(m_uiBtnTag, OnTagBtnClick);
        }

        public override void Release()
        {
            // The null check covers a Release without a prior Init, when no logic was cached.
            if (m_uiLogic != null)
            {
                m_uiLogic.MoudlePlay.LogicOperateActivity.EventRefreshConfessionTagGiveALikeState -=
                    SetGiveALikeUI;
            }

            base.Release();
        }

        public void SetUp(CConfessionTagInfo info, Action<CConfessionTagInfo> eventTagBtnClick)
        {
            // A null info returns early, leaving any earlier data and callback in place.
            if (info == null)
                return;

            m_ConfessionTagInfo = info;

            EventTagBtnClick = eventTagBtnClick;

            if (m_uiPlayerNameLabel != null)
            {
                m_uiPlayerNameLabel.text = info.FromPlayerInfo.RoleName;
            }

            if (m_uiConfessionContentLabel != null)
            {
                m_uiConfessionContentLabel.text = CTools.GetTextByStrID(info.TxtId);
            }

            if (m_uiGiveALikeCount != null)
            {
                // The count is formatted into a localized text rather than shown as a bare number.
                m_uiGiveALikeCount.text = CTools.GetTextByStrID(90300275, info.GiveALikeCount);
            }

            SetGiveALikeUI();
        }

        /// <summary>
        /// Reads IsGiveALike from the stored info each time, so an event handler call shows
        /// whatever state the info holds at that moment. Exactly one of the two roots is active
        /// afterwards.
        /// </summary>
        private void SetGiveALikeUI()
        {
            CTools.SetActive(m_uiUnGiveALikeRoot, !m_ConfessionTagInfo.IsGiveALike);
            CTools.SetActive(m_uiGiveALikeRoot, m_ConfessionTagInfo.IsGiveALike);
        }

        private void OnGiveALikeBtnClick(GameObject go)
        {
            if (m_uiLogic != null)
            {
                // Only the UUId is sent; the card's look changes when the logic raises the
                // like-state event.
                m_uiLogic.GiveALike(m_ConfessionTagInfo.UUId);
            }
        }

        private void OnTagBtnClick(GameObject go)
        {
            if (EventTagBtnClick != null)
            {
                EventTagBtnClick(m_ConfessionTagInfo);
            }
        }
    }
}
