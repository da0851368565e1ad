/*
 * Popup for advancing one interest. OpenByInterestId stores the id and calls Open. Open refuses to
 * show when the id is unset. When role data is present, it also refuses when the role has no
 * record for that interest. While open, the popup listens for the server's upgrade result.
 * Advanced sends the upgrade request; a success reply plays an effect and closes the popup, while
 * any other reply plays a different effect and leaves it open. Close drops the cached record and
 * stops listening, but keeps the id.
 */
using UnityEngine;
using message;
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiInterestAdvLogic:BomberUiLogicBase
    {
        const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondaryJobWindow/ui_AdvancementWindow.prefab";

        public const string const_strCommonSmallItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
        CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// Zero means unset, and Open rejects any value of zero or below. Close does not clear it,
        /// so a later plain Open reuses the last id.
        /// </summary>
        int m_nInterestId = 0;
        CInterestInfo m_aInterestInfo;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public CInterestInfo InterestInfo
        {
            get { return m_aInterestInfo; }
        }

        public int InterestId
        {
            get { return m_nInterestId; }
        }

        public UiInterestAdvLogic(CMoudlePlay aMoudlePlay)
            : base()
        {
            m_aMoudlePlay = aMoudlePlay;

        }

        public override void Open()
        {
            if (m_nInterestId <= 0)
            {
                LiteCommon.BLog.E("副职业ID未设置");
                return;
            }

            // When the play module or its role data is missing, this lookup is skipped and the
            // popup opens with InterestInfo left null.
            if (m_aMoudlePlay != null && m_aMoudlePlay.RoleInfo != null)
            {
                m_aInterestInfo = m_aMoudlePlay.RoleInfo.GetInterestInfoById(m_nInterestId);
                if (m_aInterestInfo == null)
                {
                    //未开启该副职业
                    return;
                }
            }

            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strCommonSmallItem, TUiResourceType.EPanel, false);

            // Registered on each Open that passes the checks and removed in Close, so
            // HandleInterestUpgrade only runs while the popup is open.
            ATPackage.Instance.RegistResponseCallback<SInterestUpgradeResultMsg242>((int)ProtocolId.Server.SInterestUpgradeResultMsg242, HandleInterestUpgrade);

            base.Open();
        }

        void HandleInterestUpgrade(SInterestUpgradeResultMsg242 msg)
        {
            // Only a result of 1 counts as success; every other value takes the failure branch.
            if (msg.result == 1)//成功
            {
                m_aMoudlePlay.UICommonNotice.PlayEffect(91101846, 2.0f, Vector3.zero);
                Close();
            }
            else//失败
            {
                m_aMoudlePlay.UICommonNotice.PlayEffect(91100791, 2.0f, Vector3.zero);
            }
        }

        public override void Close()
        {
            m_aInterestInfo = null;
            ATPackage.Instance.UnregistResponseCallBack<SInterestUpgradeResultMsg242>((int)ProtocolId.Server.SInterestUpgradeResultMsg242, HandleInterestUpgrade);

            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }



        public void OpenByInterestId(int nInterestId)
        {
            m_nInterestId = nInterestId;
            Open();
        }

        public void Advanced()
        {
            // Nothing is sent while the id is zero or negative. The reply reaches
            // HandleInterestUpgrade only if Open registered the callback.
            if (m_nInterestId > 0)
            {
                CInterestUpgradeMsg241 aMsd = new CInterestUpgradeMsg241();
                aMsd.interestId = m_nInterestId;
                ATPackage.Instance.SendToServer(aMsd, m_aMoudlePlay.Master.NetGame, null);
            }
        }
    }
}
