/*
 * Shows the local player's own dragon vein result: a role slot, career name, point, rank, kill,
 * streak and assist counts, a rating icon chosen by point, and a table of reward items built from
 * ltItemNeeds. Init wires the rank and close buttons, hooks a one-shot handler to the position
 * tween's finish, sets the role slot to the owner info, and fills everything through SetUi. The
 * role model is loaded only when the tween started by Show finishes, and it is hidden while the
 * rank list is open. Release clears the reward panels and releases the role slot.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;
using LiteExtra;
using RENLABEX.DataTemplate;

namespace RENLABEX.Ui
{
    public class UiDragonVeinMvpSelfPanel : NGUIPanelBase
    {
        #region View

        [SerializeField]
        private UiDragonVeinMvpPanel m_aDragonVeinMvpSelfPanel;

        [SerializeField, Tooltip("职业名称")]
        private UILabel m_aCarrer;

        [SerializeField, Tooltip("杀戮值")]
        private UILabel m_aKillValue;

        [SerializeField, Tooltip("排名")]
        private UILabel m_aRankNum;

        [SerializeField, Tooltip("击杀数")]
        private UILabel m_aKillCount;

        [SerializeField, Tooltip("连杀")]
        private UILabel m_aKillContinueCount;

        [SerializeField, Tooltip("助攻数")]
        private UILabel m_aAssisKillCount;

        [SerializeField, Tooltip("评分等级")]
        private UITexture m_aPointLevel;

        [SerializeField, Tooltip("奖励物品的table")]
        private UITable m_aRewardTable;

        [SerializeField]
        private TweenPosition m_uiTweenPosition;

        [SerializeField,Tooltip("排行榜按钮")]
        private UIButton m_uiButtonRank;

        [SerializeField, Tooltip("关闭按钮")]
        private UIButton m_uiButtonClose;
        #endregion

        #region Data

        private UiDragonVeinMvpLogic m_aUiLogic;
        /// <summary>
        /// Called by the close button; the owner uses it to exit the view.
        /// </summary>
        private System.Action m_aButtonClickDelegate;
        /// <summary>
        /// Holds the reward panels built by SetUi. The list is passed to ToolsForUI.ClearPanelList
        /// before each rebuild and in Release.
        /// </summary>
        private System.Collections.Generic.List<UiCommonSmallItemPanel> m_lItemRewardList;
        /// <summary>
        /// Set to true by TweenFinish and reset by Release.
        /// </summary>
        private bool m_bIsTweenFinish = false;
        /// <summary>
        /// Kept so TweenFinish can remove this exact delegate from onFinished, which makes the
        /// handler run once per Init.
        /// </summary>
        private EventDelegate aEventDl;
        public System.Action ButtonClickDelegate
        {
            set
            {
                m_aButtonClickDelegate = value;
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// Unlike the list panel, this stores the logic argument itself. It assumes
        /// DragonVeinMvpInfo is not null when the role slot exists, because the setup below reads
        /// its owner info.
        /// </summary>
        public void Init(UiDragonVeinMvpLogic logic)                                                
        {  
            base.Init();
            m_aUiLogic = logic;

            if(null != m_uiButtonRank)
            {
                ToolsForUI.AddClickEvent(m_uiButtonRank.gameObject, OnClickRank);
            }
            if (null != m_uiButtonClose)
            {
                ToolsForUI.AddClickEvent(m_uiButtonClose.gameObject, OnClickCLose);
            }
            if (null != m_uiTweenPosition)
            {
                aEventDl = new EventDelegate(TweenFinish);
                // Added once per Init. After TweenFinish removes it, a later Show will not reload
                // the model until Init runs again.
                EventDelegate.Add(m_uiTweenPosition.onFinished, aEventDl);
            }
            if (null != m_aDragonVeinMvpSelfPanel)
            {
                m_aDragonVeinMvpSelfPanel.UiLogic = m_aUiLogic;
                m_aDragonVeinMvpSelfPanel.Init();
                // The slot gets the owner info here, but its model waits for TweenFinish so that
                // it loads after the slide-in.
                m_aDragonVeinMvpSelfPanel.Setup(m_aUiLogic.DragonVeinMvpInfo.m_OwnerInfo);
            }
            SetUi();
        }

        private void TweenFinish()
        {
            // Unhooking comes first so that later plays of the same tween do not run this again.
            EventDelegate.Remove(m_uiTweenPosition.onFinished, aEventDl);
            m_bIsTweenFinish = true;
            if (null != m_aDragonVeinMvpSelfPanel)
            {
                m_aDragonVeinMvpSelfPanel.SetLoadModel();
            }
            aEventDl = null;
        }

        public override void Release()
        {
            m_bIsTweenFinish = false;
            // Drops the stored delegate reference, so the handler can be rebuilt on the next Init.
            aEventDl = null;

            ToolsForUI.ClearPanelList(ref m_lItemRewardList, m_aUiLogic);
            if (null != m_aDragonVeinMvpSelfPanel)
            {
                m_aDragonVeinMvpSelfPanel.Release();
            }
            base.Release();
        }

        private void SetUi()
        {
            // With no owner info this returns before the labels and rewards, so no reward items
            // are built.
            CDragonRoleInfo aRoleInfo = m_aUiLogic.DragonVeinMvpInfo.m_OwnerInfo;
            if(aRoleInfo ==null)
            {
                return;
            }
            if (m_aCarrer != null)
            {
                // The career name comes from the RoleBase table. An unknown career leaves the
                // label text unchanged.
                if (AData<RoleBase>.Dict.ContainsKey(aRoleInfo.Career))
                {
                    m_aCarrer.text = AData<RoleBase>.Dict[aRoleInfo.Career].oName;
                }
            }
            if (null != m_aKillValue)
            {
                m_aKillValue.text = aRoleInfo.Point.ToString();
            }
            if (null != m_aRankNum)
            {
                m_aRankNum.text = aRoleInfo.Rank.ToString();
            }
            if (null != m_aKillCount)
            {
                m_aKillCount.text = aRoleInfo.KillNum.ToString();
            }
            if(null != m_aKillContinueCount)
            {
                m_aKillContinueCount.text = aRoleInfo.ContKillNum.ToString();
            }
            if (null != m_aAssisKillCount)
            {
                m_aAssisKillCount.text = aRoleInfo.HelpKillNum.ToString();
            }

            if(m_aPointLevel != null)
            {
                // The rating entry is chosen by the player's point, and a null result leaves the
                // current texture.
                DragonVeinRatingData aDataDragonVeinRatingData = m_aUiLogic.GetDragonVeinRatingDataByScore(aRoleInfo.Point);
                if (aDataDragonVeinRatingData != null)
                {
                    SetTexture(m_aPointLevel, aDataDragonVeinRatingData.battle_level_icon);

                }
            }

            // Clearing and then allocating a new list means a repeated SetUi replaces the rewards
            // instead of adding more.
            ToolsForUI.ClearPanelList(ref m_lItemRewardList, m_aUiLogic);
            m_lItemRewardList = new System.Collections.Generic.List<UiCommonSmallItemPanel>();
            if (m_aRewardTable != null)
            {
                if (m_aUiLogic.DragonVeinMvpInfo!=null && m_aUiLogic.DragonVeinMvpInfo.ltItemNeeds != null)
                {
                    int nPanelCount = m_aUiLogic.DragonVeinMvpInfo.ltItemNeeds.Count;
                    // Creates one small item prefab under the table for each non-null entry.
                    // Prefabs without a UiCommonSmallItemPanel stay in the table but are not
                    // tracked in the list.
                    for (int i = 0; i < nPanelCount; i++)
                    {
                        ItemNeed aItemNeed = m_aUiLogic.DragonVeinMvpInfo.ltItemNeeds[i];
                        if (aItemNeed == null)
                        {
                            continue;
                        }
                        GameObject objItemModel = m_aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_aRewardTable.transform);
                        if (objItemModel != null)
                        {
                            UiCommonSmallItemPanel aItemPanel = objItemModel.GetComponent<UiCommonSmallItemPanel>();
                            if (aItemPanel != null)
                            {
                                aItemPanel.SetData(aItemNeed.nItemDataID, aItemNeed.nNumber);
                                m_lItemRewardList.Add(aItemPanel);
                            }
                        }
                    }

                }
                // Lays out the table after the rebuild, even when no items were added.
                m_aRewardTable.Reposition();
            }

        }

        /// <summary>
        /// Restarts the slide-in, and its first finish after Init triggers TweenFinish and the
        /// model load.
        /// </summary>
        public void Show()
        {
            if (null != m_uiTweenPosition)
            {
                m_uiTweenPosition.ResetToBeginning();
                m_uiTweenPosition.PlayForward();
            }
        }
        #endregion

        #region Event

        private void OnClickRank(GameObject go)
        {
            // The rank list's open state comes back through the designer as OnRankListOpenChange.
            m_aUiLogic.OpenRank();
        }
        private void OnClickCLose(GameObject go)
        {
            if (m_aButtonClickDelegate != null)
            {
                m_aButtonClickDelegate.Invoke();
            }
        }

        public void OnRankListOpenChange(bool bIsOpen)
        {
            if (m_aDragonVeinMvpSelfPanel != null)
            {
                // Hides the role model while the rank list is open and shows it again when the
                // list closes.
                m_aDragonVeinMvpSelfPanel.SetModelActive(!bIsOpen);
            }
        }
        #endregion
    }
}
