/*
 * Runs the instance-group selection window. Open loads its prefabs and attaches InstanceLogic
 * handlers, and Close detaches them. The view calls the public actions to request difficulty info,
 * start quick instance matching or invade matching, or cancel matching. Quick matching passes an
 * open-instance check and a physical-power check, then opens the common select window, whose
 * callback sends the match request. A matching-OK event closes the parent frame.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiInstanceGroupListLogic : UiFrameViewLogic
    {
        private const string const_StrWndPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CopySelectWindow/ui_CopySelectWindow.prefab";
        private const string const_StrInstanceItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CopySelectWindow/CopySelectWindow_CopyModel.prefab";
        public const string const_strCurrencyPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab";
        public string StrInstanceItem
        {
            get
            {
                return const_StrInstanceItem;
            }
        }

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public UiInstanceGroupListLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(const_StrWndPath, TUiResourceType.EUi, false);
            AddNeedResources(const_StrInstanceItem, TUiResourceType.EPanel, false);
            AddNeedResources(const_strCurrencyPanel, TUiResourceType.EPanel, false);
            // Each handler is removed before it is added, so repeated Open calls leave exactly one
            // subscription.
            if (ParentLogic != null)
            {
                m_iMoudlePlay.InstanceLogic.EventRefreshInstanceMatchingOK -= ParentLogic.Close;
                // When InstanceLogic reports matching OK, the parent frame closes directly.
                m_iMoudlePlay.InstanceLogic.EventRefreshInstanceMatchingOK += ParentLogic.Close;
            }
            m_iMoudlePlay.InstanceLogic.EventRefreshMatchDifficultyInfo -= OpenInstanceDifficultSelect;
            m_iMoudlePlay.InstanceLogic.EventRefreshMatchDifficultyInfo += OpenInstanceDifficultSelect;
            base.Open();
        }

        public override void Close()
        {
            // The checks guard the removal when the module or InstanceLogic is already gone.
            if (m_iMoudlePlay != null && m_iMoudlePlay.InstanceLogic != null)
            {
                if (m_iMoudlePlay.InstanceLogic.EventRefreshInstanceMatchingOK != null && ParentLogic != null)
                {
                    m_iMoudlePlay.InstanceLogic.EventRefreshInstanceMatchingOK -= ParentLogic.Close;
                }
                if (m_iMoudlePlay.InstanceLogic.EventRefreshMatchDifficultyInfo != null)
                {
                    m_iMoudlePlay.InstanceLogic.EventRefreshMatchDifficultyInfo -= OpenInstanceDifficultSelect;
                }
            }
            // GetShowCurrency returns this same list, so any list a caller still holds is emptied
            // here too.
            m_UiShowCurrency.Clear();
            base.Close();
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }

        private List<E_CoinType> m_UiShowCurrency = new List<E_CoinType>();

        /// <summary>
        /// Rebuilds the shared list on every call from the ltCurrency entries of the menu-button
        /// record 79000021, keeping only entries that CTools maps to a coin type other than None. A
        /// missing record or a null ltCurrency yields an empty list.
        /// </summary>
        public List<E_CoinType> GetShowCurrency()
        {
            m_UiShowCurrency.Clear();
            MeunButtonData aMeunButtonData;
            if (LiteExtra.AData<MeunButtonData>.Dict.TryGetValue(79000021, out aMeunButtonData))
            {
                if (aMeunButtonData.ltCurrency == null)
                {
                    return m_UiShowCurrency;
                }
                for (int i = 0; i < aMeunButtonData.ltCurrency.Length; i++)
                {
                    E_CoinType type = CTools.GetCurrencyType(aMeunButtonData.ltCurrency[i]);
                    if (type != E_CoinType.None)
                    {
                        m_UiShowCurrency.Add(type);
                    }

                }
            }
            return m_UiShowCurrency;
        }

        /// <summary>
        /// Handler for EventRefreshMatchDifficultyInfo; it opens the instance info window for the
        /// given group id.
        /// </summary>
        public void OpenInstanceDifficultSelect(int nInstanceGroupID)
        {
            if (m_iMoudlePlay != null)
            {
                m_iMoudlePlay.UIInstanceInfo.OpenWithInstanceId(nInstanceGroupID);
            }
        }

        public void RequestInstanceDifficultInfo(int nInstanceGroupID)
        {
            m_iMoudlePlay.InstanceLogic.SendInstanceGroupMatchDifficultyMsg(nInstanceGroupID);
        }

        void OpenInstanceInfo(int instanceId)
        {
            if(m_iMoudlePlay.UiCommonSelectWindowLogic.IsShowing == true)
            {
                m_iMoudlePlay.UiCommonSelectWindowLogic.Close();
            }

            //如果正在组队且自己不是队长 则不可以请求匹配副本
            if (m_iMoudlePlay.TeamLogic != null &&
                  m_iMoudlePlay.TeamLogic.MyTeamInfo != null &&
                  !m_iMoudlePlay.TeamLogic.SelfIsLeader())
            {
                m_iMoudlePlay.ShowNotice(90091307);

                return;
            }
            if (m_iMoudlePlay != null)
            {
                m_iMoudlePlay.UIInstanceInfo.OpenWithInstanceId(instanceId);
            }
        }

        public void StartInstaceMatch()
        {
            // A null or empty open-instance list shows a notice and stops before any
            // physical-power check.
            if(m_iMoudlePlay.InstanceLogic.OpenInstanceIdList == null ||
                m_iMoudlePlay.InstanceLogic.OpenInstanceIdList.Count == 0)
            {
                m_iMoudlePlay.ShowNotice(90090782);
                return;
            }

            // A null cost list skips the check. Otherwise at least one cost must be affordable:
            // with costs 10, 20 and 30, a physical value of 15 passes on 10, and a value of 5
            // fails and shows a notice.
            if (GameConfigData.Get().worldcopy_difficulty_physicalpower != null)
            {
                bool bStart = false;
                foreach (int nPhysical in GameConfigData.Get().worldcopy_difficulty_physicalpower)
                {
                    if (nPhysical <= m_iMoudlePlay.RoleInfo.Physical)
                    {
                        bStart = true;
                        break;
                    }
                }
                if (bStart == false)
                {
                    m_iMoudlePlay.ShowNotice(90090727);
                    return;
                }
            }

            m_iMoudlePlay.UiCommonSelectWindowLogic.OpenCommonSelectWindow(0, E_SelectType.SelectQuickMatchDifficulty, OnClickDifficultDelegate);
        }

        public void StartInvadeMatch()
        {
            // Invade matching needs physical power of at least the configured invade cost; a lower
            // value shows a notice instead of opening the invade mode selector.
            if(m_iMoudlePlay.RoleInfo.Physical < GameConfigData.Get().invade_difficulty_physicalpower)
            {
                m_iMoudlePlay.ShowNotice(90090725);
                return;
            }

            m_iMoudlePlay.UiInvadeSelectModelLogic.Open();
        }

        public void CancelMatch()
        {
            m_iMoudlePlay.InstanceLogic.SendCancelMatchMsg();
        }

        /// <summary>
        /// The select window closes before the match request is sent with the chosen difficulty id.
        /// </summary>
        private void OnClickDifficultDelegate(int diffId)
        {
            if (m_iMoudlePlay.UiCommonSelectWindowLogic.IsShowing == true)
            {
                m_iMoudlePlay.UiCommonSelectWindowLogic.Close();
            }

            m_iMoudlePlay.InstanceLogic.SendStartMatchInstanceMsg(E_MatchTargetType.Fam, 0, diffId, false);
        }

    }
}
