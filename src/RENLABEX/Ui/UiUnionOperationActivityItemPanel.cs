/*
 * Displays one entry of a union operation activity list and reports clicks on it. SetUp stores the
 * state info, fills the image and three text labels from its activity data, and turns on exactly
 * one of four state objects. OnClickItem later hands that same stored info to
 * EventOnActiveItemClick. Init binds the click, and Release detaches it and drops both the
 * subscriber and the info.
 */
using System;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 公会运营活动的一项：图片、标题、说明、开放时间和按状态显示的按钮，点击后通知
    /// </summary>
    public class UiUnionOperationActivityItemPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("活动图片")]
        private UITexture m_uiTexture = null;
        [SerializeField, Tooltip("标题")]
        private UILabel m_uiLabelTitle = null;
        [SerializeField, Tooltip("说明")]
        private UILabel m_uiLabelDesc = null;
        [SerializeField, Tooltip("开放时间")]
        private UILabel m_uiLabelOpenTime = null;
        [SerializeField, Tooltip("按钮")]
        private GameObject m_objButton = null;
        [SerializeField, Tooltip("前往")]
        private GameObject m_objGo = null;
        [SerializeField, Tooltip("领奖")]
        private GameObject m_objReward = null;
        [SerializeField, Tooltip("已领奖")]
        private GameObject m_objRewarded = null;
        [SerializeField, Tooltip("未开启或已结束")]
        private GameObject m_objClosed = null;

        /// <summary>
        /// 点击活动
        /// </summary>
        public Action<UnionOperationActivityStateInfo> EventOnActiveItemClick;

        private UnionOperationActivityStateInfo m_aActivityInfo;

        public override void Init()
        {
            base.Init();
            // The click goes to the button when one is assigned and otherwise to the whole item,
            // so the item can be tapped even without a separate button.
            UIEventListener.Get(m_objButton != null ? m_objButton : gameObject).onClick = OnClickItem;
        }

        public override void Release()
        {
            // Uses the same fallback as Init, so the listener cleared here is the one that was
            // set.
            UIEventListener.Get(m_objButton != null ? m_objButton : gameObject).onClick = null;
            EventOnActiveItemClick = null;
            m_aActivityInfo = null;
            base.Release();
        }

        public void SetUp(UnionOperationActivityStateInfo aActivityInfo)
        {
            m_aActivityInfo = aActivityInfo;
            // A null info is still stored before returning, so later clicks are dropped, but the
            // labels and markers keep what the previous setup showed.
            if (aActivityInfo == null)
            {
                return;
            }
            UnionActivityData aData = aActivityInfo.m_UnionActivityData;
            // Missing activity data skips the image and texts but still applies the state markers
            // below.
            if (aData != null)
            {
                SetTexture(m_uiTexture, aData.n_image_id);
                if (m_uiLabelTitle != null)
                {
                    m_uiLabelTitle.text = CTools.GetTextByStrID(aData.side_title);
                }
                if (m_uiLabelDesc != null)
                {
                    m_uiLabelDesc.text = CTools.GetTextByStrID(aData.operationDesc);
                }
                if (m_uiLabelOpenTime != null)
                {
                    m_uiLabelOpenTime.text = CTools.GetTextByStrID(aData.operationOpenTime);
                }
            }
            UnionOperationActivityState eState = aActivityInfo.ActiveState;
            CommonDesigner.SetObjectVisable(m_objGo, eState == UnionOperationActivityState.Atc_go_go_go);
            CommonDesigner.SetObjectVisable(m_objReward, eState == UnionOperationActivityState.Atc_reward);
            CommonDesigner.SetObjectVisable(m_objRewarded, eState == UnionOperationActivityState.Atc_rewarded);
            // Any state value other than go, reward and rewarded shows the closed marker, so
            // exactly one of the four objects is visible.
            CommonDesigner.SetObjectVisable(m_objClosed, eState != UnionOperationActivityState.Atc_go_go_go
                && eState != UnionOperationActivityState.Atc_reward && eState != UnionOperationActivityState.Atc_rewarded);
        }

        private void OnClickItem(GameObject go)
        {
            // Clicks before SetUp, after a null SetUp, or with no subscriber are dropped.
            if (m_aActivityInfo != null && EventOnActiveItemClick != null)
            {
                EventOnActiveItemClick(m_aActivityInfo);
            }
        }
    }
}
