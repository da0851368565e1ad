/*
 * Shows one camp reward row: a progress label, item slots for the season or week rewards, and the
 * state buttons chosen from nRewardState. Init casts UiLogic into m_Logic, which supplies the
 * module for the item slots and sends the claim by reward id, so Init must run before SetData.
 * IsLadderAward matches a row by reward id, and UpdateCampResult then switches its claim and
 * received buttons without rebuilding the row.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 寻仙积分的
    /// </summary>
    public class UiLadderAwardlistPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("左边类型图标")]
        RenlabexUISprite m_uiIcon = null;
        [SerializeField, Tooltip("左边目标数量")]
        UILabel m_uiLabel = null;
        [SerializeField, Tooltip("奖励物品挂点")]
        UITable m_uiAward = null;
        [SerializeField, Tooltip("领取按钮")]
        GameObject m_uiGetBtn = null;
        [SerializeField, Tooltip("已经领取按钮")]
        GameObject m_uiReceivedBtn = null;
        [SerializeField, Tooltip("不可领取按钮")]
        GameObject m_uiCantgetBtn = null;

        LanderCampRewardInfo m_aLanderCampRewardInfo = null;
        UiLadderCampArenaAwardLogic m_Logic;
        /// <summary>
        /// Set in SetData before the item slots are requested, because AddSmallItem reads it by
        /// slot index.
        /// </summary>
        List<LadderRewardsData.LadderCampReward> ltReward = null;
        List<UiCommonSmallItemPanel> m_SmallItemPanel = new List<UiCommonSmallItemPanel>();

        /// <summary>
        /// 设置界面数据
        /// </summary>
        public void SetData(int Nember,LanderCampRewardInfo aLanderCampRewardInfo, SeasonOrWeek aSeasonOrWeek)
        {
            m_aLanderCampRewardInfo = aLanderCampRewardInfo;

            if (m_uiLabel != null && m_aLanderCampRewardInfo.TempData != null)
            {
                // Shows Nember over the template's iId; for example, Nember 3 and iId 10 give
                // "3/10".
                m_uiLabel.text = Nember.ToString() + "/" + m_aLanderCampRewardInfo.TempData.iId.ToString();
            }

            // All three buttons are hidden first; then at most one is shown, and a state that
            // matches none of the three leaves every button hidden.
            if(m_uiGetBtn !=null )
            {
                m_uiGetBtn.SetActive(false);
                UIEventListener.Get(m_uiGetBtn).onClick = OnClickGet;
            }
            if( m_uiReceivedBtn != null )
            {
                m_uiReceivedBtn.SetActive(false);
            }
            if( m_uiCantgetBtn != null )
            {
                m_uiCantgetBtn.SetActive(false);
            }
            m_uiGetBtn.SetObjectVisable(aLanderCampRewardInfo.nRewardState == (int)ERanewardState.eTIS_Obtainable);
            m_uiCantgetBtn.SetObjectVisable(aLanderCampRewardInfo.nRewardState == (int)ERanewardState.eTIS_Unfinished);
            m_uiReceivedBtn.SetObjectVisable(aLanderCampRewardInfo.nRewardState == (int)ERanewardState.eTIS_Obtained);

            if (aLanderCampRewardInfo.TempData != null)
            {
                // A value other than season or week leaves ltReward as a previous call set it.
                switch (aSeasonOrWeek)
                {
                    case SeasonOrWeek.eSeason:
                        ltReward = aLanderCampRewardInfo.TempData.ltSeasonReward;
                        break;
                    case SeasonOrWeek.eWeek:
                        ltReward = aLanderCampRewardInfo.TempData.ltWeekReward;
                        break;
                    default:
                        break;
                }
                if (m_uiAward != null)
                {
                    // ToolsForUI.AddPanelList is asked for ltReward.Count panels from the item
                    // prefab under m_uiAward, with AddSmallItem as the per-index callback;
                    // Reposition then lays out the table.
                    ToolsForUI.AddPanelList(ref m_SmallItemPanel, m_Logic,ltReward.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiAward.transform, AddSmallItem);
                    m_uiAward.Reposition();
                }
            }
           
        }

        /// <summary>
        /// 是否为当前生命周期可领取
        /// </summary>
        /// <param name="campReward"></param>
        /// <returns></returns>
        public bool IsLadderAward(int campReward)
        {
            // True only when reward info has been set and its reward id equals the given one.
            if (m_aLanderCampRewardInfo != null && m_aLanderCampRewardInfo.nRewardId == campReward)
            {
                return true;
             }
            return false;
        }

        /// <summary>
        /// 更新结算结果返回处理
        /// </summary>
        /// <param name="nResultId"></param>
        public void UpdateCampResult(int nResultId,int nResultState)
        {
            if (m_uiGetBtn != null)
            {
                // The Obtained state hides the claim button and clears its handler so a second
                // claim cannot be sent; any other state shows the claim button and leaves the
                // cannot-claim button untouched.
                m_uiGetBtn.SetActive(nResultState != (int)ERanewardState.eTIS_Obtained);
                if (nResultState == (int)ERanewardState.eTIS_Obtained)
                {
                    UIEventListener.Get(m_uiGetBtn).onClick = null;
                }
            }
            if (m_uiReceivedBtn != null)
            {
                m_uiReceivedBtn.SetActive(nResultState == (int)ERanewardState.eTIS_Obtained);
            }
        }

        /// <summary>
        /// 领取物品
        /// </summary>
        /// <param name="go"></param>
        private void OnClickGet(GameObject go)
        {
            if( m_Logic != null )
            {
                // Claims by the stored reward id; the row's buttons change only when
                // UpdateCampResult is called.
                m_Logic.GetAwark(m_aLanderCampRewardInfo.nRewardId);
            }
            
        }

        /// <summary>
        /// 设置奖励物品
        /// </summary>
        /// <param name="aPanel"></param>
        /// <param name="nIndex"></param>
        private void AddSmallItem(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            ItemBaseData aItemBaseData = null;
            // An unknown item id leaves aItemBaseData null, and it is still passed to SetData.
            ItemBaseData.Dict.TryGetValue(ltReward[nIndex].nItemId, out aItemBaseData);
            if (m_Logic != null)
            {
                // The logic is attached and the click event registered before aPanel.Init.
                aPanel.UiLogic = m_Logic;
                aPanel.AddClickEvent(m_Logic.iMoudlePlay, m_Logic, null, false, BomberUiLogicBase.E_UIWindow_Level.eUWL_Main);
            }
            aPanel.Init();
            // The value comes from GetItemStandardValue, using the Level weighting, the item id
            // and the item count.
            aPanel.SetData(aItemBaseData, m_Logic.iMoudlePlay.GetItemStandardValue(E_WeightOrLevel.Level, ltReward[nIndex].nItemId, ltReward[nIndex].nItemNum), false, false);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // The as-cast leaves m_Logic null when UiLogic is another type, and OnClickGet then
            // does nothing.
            m_Logic = UiLogic as UiLadderCampArenaAwardLogic;
            base.Init();
        }
        public override void Release()
        {
            base.Release();
        }
    }

    
}
