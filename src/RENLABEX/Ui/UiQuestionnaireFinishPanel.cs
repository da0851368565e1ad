/*
 * Shows the end of the questionnaire according to the server's JoinStage. Setup turns on the
 * mObjQun and mObjRewards nodes and, in the JoinQun and JoinQunSuccess stages, fills the reward
 * rows from the operations_question_linkrewards config. A switch then sets the button text and may
 * hide nodes again. Setup reruns on message 224, and the join button hands the action to the
 * logic's JoinCommandByStage. UiLogic must be assigned before Init, which captures it as _logic,
 * and Setup does nothing until that has happened.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Engine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiQuestionnaireFinishPanel : NGUIPanelBase
    {
        [SerializeField][Header("感谢参与节点")] private GameObject mObjPartake;
        [SerializeField][Header("奖励的节点")] private GameObject mObjRewards;
        [SerializeField][Header("加群的节点")] private GameObject mObjQun;
        [SerializeField][Header("奖励组")] private UITable mRewardsRoot;
        [SerializeField][Header("前往按钮")] private GameObject mJoin;
        [SerializeField][Header("按钮文字")] private UILabel mBtnLabel;

        /// <summary>
        /// Null before Init and after Release; Setup and OnClickJoin read through it.
        /// </summary>
        private UiQuestionnaireLogic _logic;
        private List<UiCommonSmallItemPanel> _rewards;

        public override void Init()
        {
            base.Init();

            _logic = UiLogic as UiQuestionnaireLogic;

            Singleton<MessageDispatcher>.Instance.RegisterMsgCallback(
                224, OnRecv);

            if (mJoin != null)
            {
                ToolsForUI.AddClickEvent(mJoin, OnClickJoin);
            }
        }


        public override void Release()
        {
            // Clearing _logic first makes any later Setup return early.
            _logic = null;

            Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback(224, OnRecv);

            base.Release();
        }

        private void OnClickJoin(GameObject go)
        {
            _logic.JoinCommandByStage();
        }

        private void OnRecv(Delegram delegram)
        {
            Setup();
        }

        public void Setup()
        {
            // Returns here when Init has not run or Release has already cleared _logic.
            if (_logic == null)
            {
                return;
            }

            AnswerServerData aData = _logic.ServerAnswerData;
            if (aData != null)
            {
                // Both nodes start visible; the switch below hides both for Unknown and hides the
                // rewards for Finish.
                if (mObjQun != null)
                {
                    mObjQun.SetActive(true);
                }

                if (mObjRewards != null)
                {
                    mObjRewards.SetActive(true);
                }

                if (aData.JoinStage == AnswerServerData.E_JoinStage.JoinQun || aData.JoinStage == AnswerServerData.E_JoinStage.JoinQunSuccess)
                {
                    if (mRewardsRoot != null)
                    {
                        var rewards = GameConfigData.Get().operations_question_linkrewards;
                        if (rewards != null && rewards.Count > 0)
                        {
                            // The callback receives each row with its index into rewards, so row
                            // idx shows rewards[idx] with its nValue as the count.
                            ToolsForUI.AddPanelList(ref _rewards, UiLogic, rewards.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", mRewardsRoot.transform,
                                (item, idx) =>
                                {
                                    item.AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic);
                                    var reward = rewards[idx];

                                    ItemBaseData data;
                                    // A reward id missing from the item table leaves that row
                                    // without item data instead of throwing.
                                    if (AData<ItemBaseData>.Dict.TryGetValue(reward.nID, out data))
                                    {
                                        item.SetItemData(data, reward.nValue);
                                    }
                                });

                            // Reposition lays out the table again after the rows have been added.
                            mRewardsRoot.Reposition();
                        }
                    }
                }

                switch (aData.JoinStage)
                {
                    // Unknown hides both the group node and the reward node.
                    case AnswerServerData.E_JoinStage.Unknown:
                        if (mObjQun != null)
                        {
                            mObjQun.SetActive(false);
                        }
                        if (mObjRewards != null)
                        {
                            mObjRewards.SetActive(false);
                        }
                        break;
                    case AnswerServerData.E_JoinStage.JoinQun:
                        if (mBtnLabel != null)
                        {
                            // JoinQun and Finish use the same button text id; JoinQunSuccess uses
                            // another.
                            mBtnLabel.text = CTools.GetTextByStrID(90098175);
                        }
                        break;
                    case AnswerServerData.E_JoinStage.JoinQunSuccess:
                        if (mBtnLabel != null)
                        {
                            mBtnLabel.text = CTools.GetTextByStrID(90098174);
                        }
                        break;
                    // Finish shows the group node but hides the rewards, which are only built for
                    // the two join stages.
                    case AnswerServerData.E_JoinStage.Finish:
                        if (mBtnLabel != null)
                        {
                            mBtnLabel.text = CTools.GetTextByStrID(90098175);
                        }
                        if (mObjQun != null)
                        {
                            mObjQun.SetActive(true);
                        }
                        if (mObjRewards != null)
                        {
                            mObjRewards.SetActive(false);
                        }
                        break;
                }
            }
        }
    }
}
