/*
 * Fills one row of ladder level rewards with small item icons and, for season reward entries, a
 * claim button. One SetData overload builds icons from a list of camp rewards and lets the table
 * lay them out. The other builds them from a reward info model, places them by hand, shows the
 * claim state and wires the button to report the reward id to the given callback. Init must run
 * first, because it sets the logic used to create and clear the icon panels. Both overloads clear
 * the old icons before adding new ones, and Release clears them again.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui

{
    public class UiLadderlevelawardlistPanle:NGUIPanelBase
    {
        
        [SerializeField] [Tooltip("段位的图片")]private UITexture m_uiLadderLevel;
        [SerializeField] [Tooltip("段位标题")]public UILabel m_uilevelname;
        [SerializeField] [Tooltip("Table挂点")]public UITable m_uiAward;  // 奖励挂点
        [SerializeField] [Tooltip("领取")]private GameObject m_uiBtnGet;  // 领取
        [SerializeField] [Tooltip("已经领取")]private GameObject m_uiAlreadyGet;  // 已经领取
        [SerializeField] [Tooltip("不能领取")]private GameObject m_uiUnGet;  // 不能领取
        private UiLadderSeasonInfoWindowLogic m_Logic;
        
        private  System.Collections.Generic.List<UiCommonSmallItemPanel> m_SmallItemPanel;
        
        /// <summary>
        /// Kept so that AddSmallItem can read the reward at each index while the panels are
        /// created.
        /// </summary>
        System.Collections.Generic.List<LadderRewardsData.LadderCampReward> m_LadderCamp;
        private LanderTeamRewardInfo aRewardInfoModel;
        private System.Action<int> EventOnClick;

        public void SetData(System.Collections.Generic.List<LadderRewardsData.LadderCampReward> LadderCamp, string strName)
        {
            // Stored before AddPanelList, which calls AddSmallItem once per reward.
            m_LadderCamp = LadderCamp;
            
            if (m_uilevelname != null)
            {
                m_uilevelname.text = strName;
            }

            if (m_uiAward != null)
            {
                ToolsForUI.ClearPanelList(ref m_SmallItemPanel, m_Logic);
                ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref m_SmallItemPanel, m_Logic,
                    LadderCamp.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab", m_uiAward.transform,AddSmallItem);
                // Lets the table lay out the new icons, which AddSmallItem leaves at the origin.
                m_uiAward.Reposition();
            }
        }

        public void SetData(LanderTeamRewardInfo aModel,System.Action<int> _callBack)
        {
            // Null input returns before anything changes, leaving the previous callback, model and
            // icons in place.
            if (aModel == null || aModel.TempData == null)
            {
                return;
            }
            EventOnClick = _callBack;
            // Must be set before AddPanelList, because AddSmallNeedItem reads the award array from
            // it.
            aRewardInfoModel = aModel;
            if (m_uilevelname != null)
            {
                m_uilevelname.text = CTools.GetTextByStrID(aModel.TempData.nName);
            }

            if (m_uiAward != null)
            {
                // The table is disabled here, and AddSmallNeedItem positions each icon itself.
                m_uiAward.enabled = false;
                ToolsForUI.ClearPanelList(ref m_SmallItemPanel, m_Logic);
                ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref m_SmallItemPanel, m_Logic,
                    aModel.TempData.arrAward.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab", m_uiAward.transform, AddSmallNeedItem);
            }

            UpdateAwardState();
            if (m_uiBtnGet != null)
            {
                UIEventListener.Get(m_uiBtnGet).onClick = OnClickGetAward;
            }
        }

        private void OnClickGetAward(GameObject go)
        {
            if (EventOnClick != null)
            {
                // Reports the reward id of the model bound most recently, so the callback knows
                // which reward was clicked.
                EventOnClick.Invoke(aRewardInfoModel.nRewardId);
            }
        }

        public void UpdateAwardState()
        {
            if (aRewardInfoModel != null)
            {
                // Each state object is visible only when nRewardState equals its enum value; a
                // state matching none of the three shows none of them.
                CommonDesigner.SetObjectVisable(m_uiBtnGet,aRewardInfoModel.nRewardState == (int)E_Reward_State.E_Reward_State_AwardCanGet);
                CommonDesigner.SetObjectVisable(m_uiAlreadyGet,aRewardInfoModel.nRewardState == (int)E_Reward_State.E_Reward_State_AwardGeted);
                CommonDesigner.SetObjectVisable(m_uiUnGet,aRewardInfoModel.nRewardState == (int)E_Reward_State.E_Reward_State_Unreached);
            }
        }

        


        private void AddSmallItem(UiCommonSmallItemPanel aPanel,int nIndex)
        {
            if (m_Logic != null)
            {
                aPanel.UiLogic = m_Logic;
                aPanel.AddClickEvent(m_Logic.iMoudlePlay,m_Logic);
                
            }
            aPanel.transform.localPosition = Vector3.zero;
            aPanel.Init();
            // The displayed amount is the item count passed through GetItemStandardValue with
            // WeightValue.
            aPanel.SetData(AData<ItemBaseData>.Dict[m_LadderCamp[nIndex].nItemId],
                CGameMaster.Instance.MoudlePlay.GetItemStandardValue(E_WeightOrLevel.WeightValue, m_LadderCamp[nIndex].nItemId,
                    m_LadderCamp[nIndex].nItemNum), false);
        }
        
        
        private void AddSmallNeedItem(UiCommonSmallItemPanel aPanel,int nIndex)
        {
            if (m_Logic != null)
            {
                aPanel.UiLogic = m_Logic;
                aPanel.AddClickEvent(m_Logic.iMoudlePlay,m_Logic);
                
            }
            // Icons sit 76 units apart, starting at 38: index 0 is at 38 and index 2 is at 190.
            aPanel.transform.localPosition = new Vector3(38+nIndex*76, 0);
            aPanel.Init();
            ItemNeed aItem = aRewardInfoModel.TempData.arrAward[nIndex];
            aPanel.SetData(aItem.aItemData,
                CGameMaster.Instance.MoudlePlay.GetItemStandardValue(E_WeightOrLevel.WeightValue, aItem.nItemDataID,
                    aItem.nNumber), false);
        }
        
        public override void Init()
        {
            m_Logic = (UiLadderSeasonInfoWindowLogic)UiLogic;
            base.Init();
        }

        public override void Release()
        {
            if (UiLogic != null)
            {
                // Uses the base UiLogic rather than m_Logic, and skips clearing when UiLogic is
                // null.
                ToolsForUI.ClearPanelList(ref m_SmallItemPanel, UiLogic);
            }
            base.Release();
        }

    }
}
