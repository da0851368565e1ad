/*
 * Main interest window. It reads the role's interest records through the play module and returns
 * null when the module or its role data is missing. On request it opens the detail window or the
 * advancement popup as new instances. While open, it forwards every successful upgrade result, for
 * any interest id, to EventInterestUpgradeSuccess, and Close stops that. AnalyseParas lets a
 * caller that passes a nonzero first parameter go straight to the detail window for that id.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using message;
using RENLABEX.Net;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiInterestLogic:UiFrameViewLogic
    {
        const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondaryJobWindow/ui_SecondaryJobWindow.prefab";
        public const string const_secJobPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondaryJobWindow/secondaryjob.prefab";
        public const string const_simpleDetialFuncBtnPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondaryJobWindow/secondaryjob_downbutton.prefab";

        CMoudlePlay m_aMoudlePlay;
        public delegate void DelegateInterestUpgradeSuccess(int nInterestId);
        public DelegateInterestUpgradeSuccess EventInterestUpgradeSuccess;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }
        
        public UiInterestLogic(CMoudlePlay aMoudlePlay):base()
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_secJobPanelPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_simpleDetialFuncBtnPanelPath, TUiResourceType.EPanel, false);

            // Paired with the removal in Close, so forwarding only happens while this window is
            // open.
            ATPackage.Instance.RegistResponseCallback<SInterestUpgradeResultMsg242>((int)ProtocolId.Server.SInterestUpgradeResultMsg242, HandleInterestUpgrade);

            base.Open();
        }

        
        public override void Close()
        {
            ATPackage.Instance.UnregistResponseCallBack<SInterestUpgradeResultMsg242>((int)ProtocolId.Server.SInterestUpgradeResultMsg242, HandleInterestUpgrade);

            base.Close();
        }


        void HandleInterestUpgrade(SInterestUpgradeResultMsg242 msg)
        {
            // Unlike the detail window, no interest id filter applies here; only a result of 1 is
            // forwarded.
            if (msg.result == 1)
            {
                if (EventInterestUpgradeSuccess != null)
                {
                    EventInterestUpgradeSuccess.Invoke(msg.interestId);
                }
            }
        }


        public List<CInterestInfo> InterestInfoList
        {
            get
            {
                if (m_aMoudlePlay == null || m_aMoudlePlay.RoleInfo == null)
                {
                    return null;
                }

                return m_aMoudlePlay.RoleInfo.InterestInfoList;
            }
        }


        public CInterestInfo GetInterestInfoById(int nInterestId)
        {
            if (m_aMoudlePlay == null || m_aMoudlePlay.RoleInfo == null)
            {
                return null;
            }

            return m_aMoudlePlay.RoleInfo.GetInterestInfoById(nInterestId);
        }

        public void OpenDetial(int nInterestId)
        {
            // A new detail logic is created per call. For an id InterestData has no positive key
            // for, that instance keeps id 0, and its Open only logs an error.
            UiInterestDetialLogic aLogic = new UiInterestDetialLogic(m_aMoudlePlay);
            aLogic.OpenWithInterestId(nInterestId);
        }

        public void OpenAdvLogic(CInterestInfo aIntersetInfo)
        {
            // Skipped for a null record or when every level is already maxed, so the popup is only
            // built for an interest that can still advance.
            if (aIntersetInfo != null && aIntersetInfo.IsAllLevelMax() == false)
            {
                UiInterestAdvLogic aLogic = new UiInterestAdvLogic(m_aMoudlePlay);
                aLogic.OpenByInterestId(aIntersetInfo.nID);
            }
        }

        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);
            // nPara1 is read as an interest id, and 0 means no detail window is requested. nPara2
            // is only passed on to the base.
            if (nPara1 != 0)
            {
                OpenDetial(nPara1);
            }
        }
    }

}
