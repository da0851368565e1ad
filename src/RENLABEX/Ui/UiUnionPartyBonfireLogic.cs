/*
 * Runs the popup for the union party bonfire activity. Open takes the party build from the union
 * logic; when there is none, it returns before loading anything. Otherwise Open requests the
 * current vitality info, registers callbacks for two dispatcher messages and queues the window and
 * list prefabs. Close unregisters the same callbacks. The callbacks only re-raise
 * EventVitalityUpdate and EventBonfireCDUpdate. The properties read party info with null
 * fallbacks, and AddFire passes through to the party build.
 */
using RENLABEX.Engine;
using RENLABEX.Data;
using message;
using RENLABEX.Game;
using RENLABEX.Net;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionPartyBonfireLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath =
            "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildPartyWindow/ui_GuildParty_AcitvityRankWindow.prefab";

        public const string const_strListPanel =
            "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildPartyWindow/testandfire_listModel.prefab";
        //宴会信息
        private CUnionPartyBuild m_aPartyBuild;
        //活力值更新
        public DelegateVitalityUpdate EventVitalityUpdate;
        //添柴 CD 更新
        public DelegateBonfireCDUpdate EventBonfireCDUpdate;

        public delegate void DelegateBonfireCDUpdate();

        public delegate void DelegateVitalityUpdate();

        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public override void Open()
        {
            m_aPartyBuild = CGameMaster.Instance.MoudlePlay.LogicUnion.PartyBuild;

            // When there is no party build, base.Open is never called, no callbacks are registered
            // and the window does not open.
            if (m_aPartyBuild == null)
                return;
            m_aPartyBuild.RequestPartyCurVitalityInfo();

            // Each registration passes the same id, method and third argument as its unregister
            // call in Close, so any change must be made in both places.
            Singleton<MessageDispatcher>.Instance.RegisterMsgCallback(203, OnVitalityUpdate, 0);
            Singleton<MessageDispatcher>.Instance.RegisterMsgCallback(208, OnBorfireCDUpdate, 0);
            AddNeedResources(const_strDesignerPath, BomberUiLogicBase.TUiResourceType.EUi,false);
            AddNeedResources(const_strListPanel, BomberUiLogicBase.TUiResourceType.EPanel, false);

            base.Open();
        }

        public override void Close()
        {
            // Close unregisters both callbacks even when Open returned early without registering
            // them.
            Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback(203, OnVitalityUpdate, 0);
            Singleton<MessageDispatcher>.Instance.UnRegisterMsgCallback(208, OnBorfireCDUpdate, 0);
            base.Close();
        }

        public CUnionPartyBuildInfo.CVitalityInfo CurVitalityInfo
        {
            get
            {
                // The result is null when there is no party build or no party info yet, for
                // example before the requested vitality info has filled PartyInfo.
                if (m_aPartyBuild == null || m_aPartyBuild.PartyInfo == null)
                    return null;
                return m_aPartyBuild.PartyInfo.CurVitalityInfo;
            }
        }

        private void OnVitalityUpdate(Delegram delegram)
        {
            if (EventVitalityUpdate != null)
                EventVitalityUpdate();
        }

        private void OnBorfireCDUpdate(Delegram delegram)
        {
            if (EventBonfireCDUpdate != null)
                EventBonfireCDUpdate();
        }

        public int MinFireTime
        {
            get
            {
                if (m_aPartyBuild == null || m_aPartyBuild.PartyInfo == null)
                    return 0;
                // The result is 0 when party data is missing.
                return m_aPartyBuild.PartyInfo.GetMinBonfiresTime();
            }
        }

        public int AddFireCost
        {
            get
            {
                // The price comes from the union config and does not depend on the party build.
                return UnionConfigData.GetData().nFirePrice;
            }
        }

        public void AddFire()
        {
            // m_aPartyBuild is set only in Open and is not cleared by Close, so this uses the
            // party build from the last Open.
            if (m_aPartyBuild != null)
                m_aPartyBuild.AddFire();
        }
    }
}
