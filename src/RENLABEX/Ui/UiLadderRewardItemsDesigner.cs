/*
 * Builds the ladder reward window: a title icon chosen by the result, the remaining reward count,
 * one reward row per result item parameter, and a continue button that hands control back to the
 * logic. Init caches the typed logic and ShowFinished runs SetUp only when that logic is present.
 * The created row objects are tracked in a list that is cleared through the logic before each
 * rebuild.
 */
using LiteExtra;
using UnityEngine;
using RENLABEX.Game;
using System.Collections.Generic;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiLadderRewardItemsDesigner : NGUIDesignerBase
    {
        #region 事件
        #endregion

        #region 序列化变量
        [SerializeField, Tooltip("奖励物品的挂点")]
        UITable m_uiRewardItemPoint;
        [SerializeField, Tooltip("继续按钮")]
        GameObject m_uiBtnNext;
        [SerializeField, Tooltip("奖励物品的次数")]
        UILabel m_uiRewardItemNum;
        [SerializeField, Tooltip("胜利或失败的图片")]
        UISprite m_uiTitleReward;
        #endregion

        #region 成员属性
        private UiLadderRewardItemsLogic m_iUiLogic;
        /// <summary>
        /// Rows created by the last SetUp; cleared through ToolsForUI before rebuilding so that
        /// showing the window again does not duplicate rows.
        /// </summary>
        private List<GameObject> m_ltRewardItemList;
        #endregion

        #region 方法
        public override void Init()
        {
            m_iUiLogic = UiLogic as UiLadderRewardItemsLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            if (null != m_iUiLogic)
            {
                SetUp();
            }
            base.ShowFinished();
        }

        private void SetUp()
        {
            LadderResultBase aResult = m_iUiLogic.LadderResult;

            if (null != aResult)
            {
                // 胜利失败标题显示
                if (null != m_uiTitleReward)
                {
                    SetIcon(m_uiTitleReward, aResult.GetRewardIconID());
                }

                // 奖励次数
                if (null != m_uiRewardItemNum)
                {
                    // Shows remaining over maximum: a maximum of 5 with 2 used shows 3/5, and more
                    // uses than the maximum, such as 7, clamp to 0/5.
                    int nMaxCount = aResult.nMaxBattleRewardCount;
                    int nCurCount = nMaxCount - aResult.nBattleRewardCount;

                    nCurCount = nCurCount < 0 ? 0 : nCurCount;

                    m_uiRewardItemNum.text = string.Format("{0}/{1}",
                    nCurCount, nMaxCount);
                }

                if (null != aResult.ResultItemParam && null != m_uiRewardItemPoint)
                {
                    GameObject objectItem = null;
                    UiLadderRewardItemPanel PanelScript = null;

                    ToolsForUI.ClearObjList(ref m_ltRewardItemList, m_iUiLogic);
                    m_ltRewardItemList = new List<GameObject>();

                    for (int i = 0; i < aResult.ResultItemParam.Count; i++)
                    {
                        // Each row is instantiated from the prefab under the table; a null object
                        // is still added, so list positions match parameter indices.
                        objectItem = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Rank_RewardWindow/RewardWindow_RewardModel.prefab", m_uiRewardItemPoint.transform);
                        if (null != objectItem)
                        {
                            // The prefab must carry UiLadderRewardItemPanel; the result is passed
                            // along for the win flag used by the special item row.
                            PanelScript = objectItem.GetComponent<UiLadderRewardItemPanel>();
                            PanelScript.SetUp(aResult, aResult.ResultItemParam[i]);
                        }
                        m_ltRewardItemList.Add(objectItem);
                    }
                    // Lays the new rows out in the table once all of them have been added.
                    m_uiRewardItemPoint.Reposition();
                }
            }

            // The button is wired even when the result is null, so the window can still be left.
            if (null != m_uiBtnNext)
            {
                // Assigning onClick replaces any earlier handler, so repeated SetUp calls do not
                // stack clicks.
                UIEventListener.Get(m_uiBtnNext).onClick = OnClickNextWindow;
            }
        }


        private void OnClickNextWindow(GameObject go)
        {
            // The logic is non-null here because the handler is only attached by SetUp, which runs
            // only when the logic exists.
            m_iUiLogic.OnClickNext();
        }

        public override void Release()
        {
            base.Release();
        }
        #endregion

        #region 回调函数
        #endregion

        #region 消息处理
        #endregion
    }
} 
