/*
 * One reward box in the union instance reward preview. SetUp picks the box's award from the
 * level's box award list by index. The box shows opened when its type is in the received list,
 * closed with claim button and effect when progress reaches it, or closed only. Clicking the panel
 * opens item tips, the claim button sends a receive request, and the instance's receive-award
 * event re-runs SetUp with the stored index.
 */
using UnityEngine;
using System.Collections.Generic;

using RENLABEX.Game;
using RENLABEX.Data;
using static RENLABEX.Ui.CommonDesigner;
namespace RENLABEX.Ui
{
    //公会副本奖励预览面板
    public class UnionInstanceAwardPreviewPanel : NGUIPanelBase
    {
        //关闭宝箱
        [Header("关闭宝箱")]
        public GameObject m_uiBoxCloseStateObj;

        //打开宝箱
        [Header("打开宝箱")]
        public GameObject m_uiBoxOpenStateObj;

        //领奖按钮
        [Header("领奖按钮")]
        public GameObject m_uiGetAwardBtn;

        //宝箱特效
        [Header("宝箱特效")]
        public GameObject m_uiEffect;
       

        UnionCopyKillMasterAward RewardData;
        CSimpleUnionInstanceInfo uInstanceDetailInfo;
        /// <summary>
        /// Index into the level's box award list, kept so the receive-award refresh redraws the
        /// same box.
        /// </summary>
        int m_BoxId;

        UiUnionInstanceDetailLogic m_uiLogic;
        public override void Init()
        {
            base.Init();
            m_uiLogic = (UiLogic as UiUnionInstanceDetailLogic);
            ToolsForUI.AddClickEvent(m_uiGetAwardBtn, OnClickGetAward);
            ToolsForUI.AddClickEvent(gameObject, OnClickShowRewardDetial);
            m_uiLogic.MoudlePlay.LogicUnion.UnionInstance.RefreshCReceiveAward += RefreshCReceiveAward;
        }

        private void OnClickShowRewardDetial(GameObject go)
        {
            if (RewardData == null)
                return;
            CGameMaster.Instance.MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(RewardData.itemBaseData);
        }

        public void SetUp(CSimpleUnionInstanceInfo info, int index)
        {
            uInstanceDetailInfo = info;
            m_BoxId = index;
            // All four state objects are hidden first, so only those of the chosen state end up
            // visible.
            SetObjectVisable(m_uiBoxCloseStateObj, false);
            SetObjectVisable(m_uiBoxOpenStateObj, false);
            SetObjectVisable(m_uiGetAwardBtn, false);
            SetObjectVisable(m_uiEffect, false);
            List<UnionCopyKillMasterAward> awardInfolist = uInstanceDetailInfo.InstanceLevelData.m_ltBoxAward;
            if (awardInfolist == null)
            {
                LiteCommon.BLog.E("奖励有问题");
                return;
            }
            // index must be within the award list, or the list indexer throws.
            RewardData = awardInfolist[m_BoxId];

            //已领取
            bool IsReceived = uInstanceDetailInfo.m_ltReawardReceived.Contains(awardInfolist[m_BoxId].m_nType);
            if (IsReceived)
            {
                SetObjectVisable(m_uiBoxOpenStateObj, true);
            }
            else
            {
                // A box is claimable when its m_nType is at or below 1 minus Progress, taken as a
                // percent. Example: Progress 0.3 gives 70, so a box of type 50 shows the claim
                // button and effect, while type 80 stays a plain closed box.
                float progress = 1 - uInstanceDetailInfo.Progress;
                if (RewardData != null && RewardData.m_nType <= progress * 100)
                {
                    SetObjectVisable(m_uiBoxCloseStateObj, true);
                    SetObjectVisable(m_uiGetAwardBtn, true);
                    SetObjectVisable(m_uiEffect, true);
                }
                else
                {
                    SetObjectVisable(m_uiBoxCloseStateObj, true);
                }
            }
        }

        void RefreshCReceiveAward(CSimpleUnionInstanceInfo info)
        {
            SetUp(info, m_BoxId);
        }

        //领取奖励
        void OnClickGetAward(GameObject go)
        {
           
            // Sends the level id, 1 and the box type. The display changes only when the
            // receive-award event calls SetUp again.
            m_uiLogic.ReceiveUnionInstanceReward(uInstanceDetailInfo.InstanceLevelData.iId, 1, RewardData.m_nType);

        }

        public override void Release()
        {
            SetObjectVisable(m_uiBoxCloseStateObj, false);
            SetObjectVisable(m_uiBoxOpenStateObj, false);
            SetObjectVisable(m_uiGetAwardBtn, false);
            SetObjectVisable(m_uiEffect, false);
            RewardData = null;
            // Unsubscribes only when the whole chain to the instance logic is present.
            if (m_uiLogic != null && m_uiLogic.MoudlePlay != null && m_uiLogic.MoudlePlay.LogicUnion != null &&
                m_uiLogic.MoudlePlay.LogicUnion.UnionInstance != null)
            {
                m_uiLogic.MoudlePlay.LogicUnion.UnionInstance.RefreshCReceiveAward -= RefreshCReceiveAward;
            }
            
            uInstanceDetailInfo = null;
        }
    }
}
