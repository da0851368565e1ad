/*
 * Shows one answer slot of a prize quiz: the reward item's icon, a right or wrong mark, and a
 * highlight for the question now in play. SetData stores the slot's LogicGMPartyInfo, then calls
 * RefrshResult and RefrshLight with the current Order read from the logic's GMPartyInfo. Init must
 * run before SetData, because the logic reference it sets is read there. Release clears the stored
 * data, so any later refresh hides the mark and the highlight.
 */
using System.Linq;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 公会有奖竞答答案
    /// </summary>
    public class UiGMPartyAnswer : NGUIPanelBase
    {
        #region control

        /// <summary>
        /// 显示对错
        /// </summary>
        [SerializeField, Header("显示对错")]
        RenlabexUISprite m_uiSprResult;

        /// <summary>
        /// 奖励物品
        /// </summary>
        [SerializeField, Header("奖励物品")]
        RenlabexUISprite m_uiSprReward;

        /// <summary>
        /// 高亮显示/
        /// </summary>
        [SerializeField, Header("高亮显示")]
        GameObject m_uiObjLightBG;

        #endregion

        #region data

        /// <summary>
        /// 数据
        /// </summary>
        private LogicGMPartyInfo m_PartyData;

        /// <summary>
        /// 逻辑
        /// </summary>
        UiGMPartyMainLogic m_logic;

        #endregion

        #region NGUIPanelBase

        /// <summary>
        /// 初始化之前的事务
        /// </summary>
        public override void Init()
        {
            base.Init();

            // A direct cast, so this throws if UiLogic is some other logic type; a null UiLogic
            // stays null.
            m_logic = (UiGMPartyMainLogic)UiLogic;
        }

        /// <summary>
        /// 释放之后的事务
        /// </summary>
        public override void Release()
        {
            // Cleared before the base release, so the null checks in RefrshResult and RefrshLight
            // hide both indicators if this slot is refreshed again.
            m_PartyData = null;

            base.Release();
        }

        #endregion

        #region method

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="data"></param>
        public void SetData(LogicGMPartyInfo data)
        {
            /*赋值数据*/
            m_PartyData = data;
            ItemBaseData itemData;
            // If the reward ID is not in the item table, the reward sprite keeps whatever icon it
            // showed for earlier data.
            if (ItemBaseData.Dict.TryGetValue(m_PartyData.rewardID, out itemData))
            {
                SetIcon(m_uiSprReward, itemData.icon);
            }

            // Both refreshes compare against the live question order held by the logic, not
            // against anything stored in this slot.
            RefrshResult(m_logic.LogicGMParty.GMPartyInfo.Order, m_PartyData.titleState);
            RefrshLight(m_logic.LogicGMParty.GMPartyInfo.Order);
        }

        /// <summary>
        /// 刷新结果
        /// </summary>
        public void RefrshResult(int order, int result)
        {
            if (m_PartyData != null)
            {
                // A question whose order is below the current one is finished and always shows its
                // mark. For example, Order 3 and orderID 2 shows the mark.
                if (order > m_PartyData.orderID)
                {
                    /*表示当前已经过去了*/
                    m_uiSprResult.FastSetActive(true);

                    /*0 未作答，1 正确，2 错误*/
                    switch (result)
                    {
                        case 1:
                            // Only result 1 gets this sprite. Results 0 and 2 share the other one,
                            // and any other value leaves the sprite unchanged but visible.
                            SetIcon(m_uiSprResult, 91206245);
                            break;
                        case 2:
                        case 0:
                            SetIcon(m_uiSprResult, 91206246);
                            break;
                    }
                }
                //这个是特殊的地方，虽然我导致order变化了，但是实际上我还是需要显示正确的或者错误的结果
                else if (order == m_PartyData.orderID && m_logic.LogicGMParty.GMPartyInfo.CurPartyQuestion == null)
                {
                    // The slot equal to the current order shows its mark only once no question is
                    // active. This covers the gap after a question closes and before the order
                    // moves on.
                    m_uiSprResult.FastSetActive(true);
                    switch (result)
                    {
                        case 1:
                            SetIcon(m_uiSprResult, 91206245);
                            break;
                        case 2:
                        case 0:
                            SetIcon(m_uiSprResult, 91206246);
                            break;
                    }
                }
                else
                {
                    /*未作答或者未开始显示即为不显示*/
                    m_uiSprResult.FastSetActive(false);
                }
            }
            else
            {
                /*未作答或者未开始显示即为不显示*/
                m_uiSprResult.FastSetActive(false);
            }
        }

        /// <summary>
        /// 刷新高亮
        /// </summary>
        public void RefrshLight(int id)
        {
            /*当前序列等于他的索引ID显示*/
            if (m_PartyData != null && m_uiObjLightBG != null && id == m_PartyData.orderID)
            {
                // Only the slot whose orderID equals the current order is highlighted; every other
                // slot is switched off.
                m_uiObjLightBG.FastSetActive(true);
            }
            else
            {
                m_uiObjLightBG.FastSetActive(false);
            }
        }

        #endregion
    }
}
