/*
 * Detail window for one interest, with stepping to the neighbouring interest ids. _SetCurInterest
 * is the one place that changes the shown interest. It accepts only ids that InterestData maps to
 * a positive key, reloads the role's record for that id and raises EventDetialSetup so the view
 * can redraw. OpenWithInterestId runs it before Open, so the setup event fires before the window's
 * resources are requested. While open, successful upgrade results for the shown interest are
 * forwarded through EventInterestUpgradeSuccess, and OpenAdvLogic hands off to a new advancement
 * popup.
 */
using UnityEngine;
using RENLABEX.Data;
using message;
using RENLABEX.Net;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiInterestDetialLogic:BomberUiLogicBase
    {
        const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondaryJob_DetailsWindow/ui_SecondaryJobDetailsWindow.prefab";
        public const string const_strPropPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondaryJob_DetailsWindow/attribute.prefab";
        public const string const_strLevelDescLockPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondaryJob_DetailsWindow/unlock_low.prefab";
        public const string const_strLevelDescUnLockPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondaryJob_DetailsWindow/unlock_high.prefab";
        public const string const_strFuncBtnPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondaryJob_DetailsWindow/DetailsWindow_skill.prefab";
        public const string const_strUpgradeBtnPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondaryJob_DetailsWindow/DetailsWindow_button.prefab";
        public delegate void DelegateDetialSetup();
        /// <summary>
        /// Raised by _SetCurInterest after every accepted change of interest, including the first
        /// one made by OpenWithInterestId.
        /// </summary>
        public DelegateDetialSetup EventDetialSetup;
        public delegate void DelegateInterestUpgradeSuccess(int nInterestId);
        public DelegateInterestUpgradeSuccess EventInterestUpgradeSuccess;

        int m_nIntersetId;
        CInterestInfo m_aIntersetInfo;
        CMoudlePlay m_aMoudlePlay;

        public UiInterestDetialLogic(CMoudlePlay aMoudlePlay)
            :base()
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public int IntersetId
        {
            get { return m_nIntersetId; }
        }

        public CInterestInfo IntersetInfo
        {
            get { return m_aIntersetInfo; }
        }

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public override void Open()
        {
            // Close resets the id to 0, so after closing, only OpenWithInterestId (or an accepted
            // Pre/Next) makes Open work again.
            if (m_nIntersetId <= 0)
            {
                LiteCommon.BLog.E("未设置副职业id");
                return;
            }

            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strPropPanelPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strLevelDescLockPanelPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strLevelDescUnLockPanelPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strFuncBtnPanelPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strUpgradeBtnPanelPath, TUiResourceType.EPanel, false);

            ATPackage.Instance.RegistResponseCallback<SInterestUpgradeResultMsg242>((int)ProtocolId.Server.SInterestUpgradeResultMsg242, HandleInterestUpgrade);

            base.Open();
        }

        public void OpenWithInterestId(int nInterestId)
        {
            _SetCurInterest(nInterestId);
            Open();
        }

        void HandleInterestUpgrade(SInterestUpgradeResultMsg242 msg)
        {
            // Results with any value other than 1, or for any other interest id, are ignored.
            if (msg.result == 1 && msg.interestId == m_nIntersetId)
            {
                if (EventInterestUpgradeSuccess != null)
                {
                    EventInterestUpgradeSuccess.Invoke(msg.interestId);
                }
            }

        }

        public override void Close()
        {
            m_nIntersetId = 0;
            ATPackage.Instance.UnregistResponseCallBack<SInterestUpgradeResultMsg242>((int)ProtocolId.Server.SInterestUpgradeResultMsg242, HandleInterestUpgrade);

            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        //返回当前的累加属性列表
        public IdAndIntValue[] GetCurPropAddCount()
        {
            // The record is null when the role has no entry for this interest or role data was
            // unavailable; callers then get null instead of a property list.
            if (m_aIntersetInfo == null)
            {
                return null;
            }
            return InterestLevelData.GetPropAddCountByLevel(m_nIntersetId, m_aIntersetInfo.nLevel);
        }

        void _SetCurInterest(int nCurInterest)
        {
            // An id without a positive key is dropped with no log. The current id, record and view
            // stay as they were, and no event fires.
            if (InterestData.GetKeyByInterestId(nCurInterest) > 0)
            {
                //通知可以打开之前已经打开  则 刷新
                m_nIntersetId = nCurInterest;
                // Cleared first so that missing play module or role data leaves the record null
                // instead of keeping the previous interest's record.
                m_aIntersetInfo = null;
                if (m_aMoudlePlay != null && m_aMoudlePlay.RoleInfo != null)
                {
                    m_aIntersetInfo = m_aMoudlePlay.RoleInfo.GetInterestInfoById(m_nIntersetId);
                }

                if (EventDetialSetup != null)
                {
                    EventDetialSetup.Invoke();
                }
            }
        }

        //上一个
        public bool Pre()
        {
            // The return value looks one step beyond the updated id, telling whether Pre can be
            // pressed again. For example, with valid ids 1 to 6 and current id 2, Pre moves to 1
            // and returns false because 0 has no key. From id 1, Pre changes nothing and also
            // returns false.
            _SetCurInterest(m_nIntersetId - 1);
            return InterestData.GetKeyByInterestId(m_nIntersetId - 1) > 0;
        }

        //下一个
        public bool Next()
        {
            // Same rule as Pre in the other direction. With valid ids 1 to 6, from id 5 Next moves
            // to 6 and returns false, since 7 has no key.
            _SetCurInterest(m_nIntersetId + 1);
            return InterestData.GetKeyByInterestId(m_nIntersetId + 1) > 0;
        }

        //是否有前一个和后一个
        public void HavePreAndNext(out bool bHavePre, out bool bHaveNext)
        {
            bHavePre = InterestData.GetKeyByInterestId(m_nIntersetId - 1) > 0;
            bHaveNext = InterestData.GetKeyByInterestId(m_nIntersetId + 1) > 0;
        }

        public void OpenAdvLogic()
        {
            // Nothing opens when the role has no record for this interest or every level is
            // already at max. Each call builds a new popup instance.
            if (m_aIntersetInfo != null && m_aIntersetInfo.IsAllLevelMax() == false)
            {
                UiInterestAdvLogic aLogic = new UiInterestAdvLogic(m_aMoudlePlay);
                aLogic.OpenByInterestId(m_nIntersetId);
            }
        }
    }

}
