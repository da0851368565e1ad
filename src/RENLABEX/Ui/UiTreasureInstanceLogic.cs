/*
 * Drives a chapter instance-select frame: it lists instance groups, shows currencies from one menu
 * entry, and starts instance or invade matching after physical power checks. While open it listens
 * to two InstanceLogic events. A successful match closes the parent frame, and incoming difficulty
 * info opens the instance info window. Close unhooks both events. RequestInstanceDifficultInfo
 * sends the request whose reply raises the second event.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiTreasureInstanceLogic : UiFrameViewLogic
    {
        private const string const_StrWndPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterWindow/ui_CopySelectWindow_New.prefab";
        private const string const_StrInstanceItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterWindow/CopySelectWindow_CopyModel_New.prefab";

        public const string const_strCurrencyPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab";

        public string StrInstanceItem
        {
            get { return const_StrInstanceItem; }
        }

        /// <summary>
        /// 游戏逻辑扮演组件
        /// </summary>
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        { get { return m_iMoudlePlay; } }

        /// <summary>
        /// Starts as an empty list, so GetInstanceGroups returns this empty list until it is
        /// replaced or until Close sets it to null.
        /// </summary>
        private List<CInvadeSwitchModel> instanceList = new List<CInvadeSwitchModel>();

        public UiTreasureInstanceLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public void OpenByInstanceList(List<CInvadeSwitchModel> instanceList)
        {
            // Passing null makes GetInstanceGroups fall back to the module's open instance list.
            this.instanceList = instanceList;
            Open();
        }

        /// <summary>
        /// 游戏视图打开
        /// </summary>
        public override void Open()
        {
            AddNeedResources(const_StrWndPath, TUiResourceType.EUi);
            AddNeedResources(const_StrInstanceItem, TUiResourceType.EPanel);

            AddNeedResources(const_strCurrencyPanel, TUiResourceType.EPanel);


            // A successful match closes the whole parent frame, not only this view.
            if (ParentLogic != null)
            {
                m_iMoudlePlay.InstanceLogic.EventRefreshInstanceMatchingOK -= ParentLogic.Close;
                m_iMoudlePlay.InstanceLogic.EventRefreshInstanceMatchingOK += ParentLogic.Close;
            }

            // Each Open removes any earlier copy before adding handlers, so repeated opens hook
            // each handler once; Close removes them.
            m_iMoudlePlay.InstanceLogic.EventRefreshMatchDifficultyInfo -= OpenInstanceDifficultSelect;
            m_iMoudlePlay.InstanceLogic.EventRefreshMatchDifficultyInfo += OpenInstanceDifficultSelect;

            base.Open();
        }

        /// <summary>
        /// 关闭面板回调
        /// </summary>
        public override void Close()
        {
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
            // Nulled so that a later plain Open lists the module's open instances instead of the
            // previous list.
            instanceList = null;

            // Emptied here; GetShowCurrency refills it when called.
            m_UiShowCurrency.Clear();
            base.Close();
        }
        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }

        List<E_CoinType> m_UiShowCurrency = new List<E_CoinType>();
        /// <summary>
        /// Rebuilds the reused list from the ltCurrency of the menu entry looked up below and drops
        /// entries that map to None; it returns an empty list when the entry is missing or has no
        /// currencies.
        /// </summary>
        public List<E_CoinType> GetShowCurrency()
        {
            m_UiShowCurrency.Clear();

            MeunButtonData aData;//主菜单的数据 
            if (MeunButtonData.Dict.TryGetValue(79000021, out aData))
            {
                if (aData.ltCurrency == null)
                {
                    return m_UiShowCurrency;
                }

                for (int i = 0; i < aData.ltCurrency.Length; i++)
                {
                    E_CoinType ret = CTools.GetCurrencyType(aData.ltCurrency[i]);

                    if (ret != E_CoinType.None)
                    {
                        m_UiShowCurrency.Add(ret);
                    }

                }
            }
            return m_UiShowCurrency;
        }


        public List<CInvadeSwitchModel> GetInstanceGroups()
        {
            if (instanceList == null)
            {
                return MoudlePlay.InstanceLogic.OpenInstanceIdList;
            }
            else
            {
                return instanceList;
            }
        }

        /// <summary>
        /// Handles the difficulty info event; the group id from the reply goes straight to the
        /// instance info window.
        /// </summary>
        public void OpenInstanceDifficultSelect(int nInstanceGroupID)
        {
            if (m_iMoudlePlay != null)
            {
                m_iMoudlePlay.UIInstanceInfo.OpenWithInstanceId(nInstanceGroupID);
            }
        }

        /// <summary>
        /// Only sends the request; the window opens later through OpenInstanceDifficultSelect when
        /// the reply event fires, and only while this view is hooked.
        /// </summary>
        public void RequestInstanceDifficultInfo(int nInstanceGroupID)
        {
            m_iMoudlePlay.InstanceLogic.SendInstanceGroupMatchDifficultyMsg(nInstanceGroupID);
        }

        private void OpenInstanceInfo(int instanceId)
        {
            if (m_iMoudlePlay.UiCommonSelectWindowLogic.IsShowing)
            {
                m_iMoudlePlay.UiCommonSelectWindowLogic.Close();
            }

            // A player who is in a team but is not its leader gets a notice and no window.
            if (m_iMoudlePlay.TeamLogic != null && m_iMoudlePlay.TeamLogic.MyTeamInfo != null && !m_iMoudlePlay.TeamLogic.SelfIsLeader())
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
            // At least one open instance is required; otherwise a notice is shown and no selector
            // opens.
            if (m_iMoudlePlay.InstanceLogic.OpenInstanceIdList == null || m_iMoudlePlay.InstanceLogic.OpenInstanceIdList.Count == 0)
            {
                m_iMoudlePlay.ShowNotice(90090782);
                return;
            }

            // With no configured costs the check is skipped; otherwise at least one cost must fit
            // the current physical power, e.g. costs 10 and 20 with 15 power passes on 10.
            if (GameConfigData.Get().worldcopy_difficulty_physicalpower != null)
            {
                bool bCanEnter = false;
                foreach (int physical in GameConfigData.Get().worldcopy_difficulty_physicalpower)
                {
                    if (physical <= m_iMoudlePlay.RoleInfo.Physical)
                    {
                        bCanEnter = true;
                        break;
                    }
                }
                if (!bCanEnter)
                {
                    m_iMoudlePlay.ShowNotice(90090727);
                    return;
                }
            }

            // The chosen difficulty comes back through OnClickDifficultDelegate.
            m_iMoudlePlay.UiCommonSelectWindowLogic.OpenCommonSelectWindow(0, E_SelectType.SelectQuickMatchDifficulty, OnClickDifficultDelegate);
        }

        public void StartInvadeMatch()
        {
            // Invade matching needs physical power at least equal to the configured invade cost,
            // e.g. a cost of 20 passes with 20 power and fails with 19.
            if (m_iMoudlePlay.RoleInfo.Physical < GameConfigData.Get().invade_difficulty_physicalpower)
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

        private void OnClickDifficultDelegate(int diffId)
        {
            // Closes the selector before sending the match start for the chosen difficulty.
            if (m_iMoudlePlay.UiCommonSelectWindowLogic.IsShowing)
            {
                m_iMoudlePlay.UiCommonSelectWindowLogic.Close();
            }
            m_iMoudlePlay.InstanceLogic.SendStartMatchInstanceMsg(E_MatchTargetType.Fam, 0, diffId, false);
        }
    }
}
