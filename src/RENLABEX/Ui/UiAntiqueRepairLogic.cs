/*
 * Drives a popup for repairing one antique. Open(info) stores the antique and computes the
 * percentage floMission from its repair count and collection-level data. The parameterless Open
 * then queues the window prefab and subscribes to the antique logic's repair-result event. That
 * event is relayed through this class's own EventRepairAntiqueResult. SendAntiqueRepairMsg
 * forwards the stored antique to the antique logic, and Close drops the subscription.
 */
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiAntiqueRepairLogic : BomberUiLogicBase
    {
        public delegate void DelegateRepairAntiqueResult(bool bIsSccess, int nNewIntegrity/*文物当前完整度*/);
        public  DelegateRepairAntiqueResult EventRepairAntiqueResult = null;

        private const string constr_StrAntiquePairWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_RepairWindow/ui_Antique_RepairWindow .prefab";

        private RENLABEX.Game.CMoudlePlay m_iMoudlePlay;

        private RENLABEX.Game.CAntiqueItemInfo m_aAntqiqueItemInfo;
        public RENLABEX.Game.CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        public RENLABEX.Game.CAntiqueItemInfo aAntqiqueItemInfos
        {
            get { return m_aAntqiqueItemInfo; }
        }

        public double floMission;


        public UiAntiqueRepairLogic(RENLABEX.Game.CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }


        public override void Open()
        {
            AddNeedResources(constr_StrAntiquePairWindowPath, BomberUiLogicBase.TUiResourceType.EUi);
            // Removing before adding keeps exactly one subscription when Open runs again while the
            // handler is still attached.
            m_iMoudlePlay.LogicAntique.EventRepairAntiqueResult -= OnRefreshAntiqueInterity;
            m_iMoudlePlay.LogicAntique.EventRepairAntiqueResult += OnRefreshAntiqueInterity;
            base.Open();
        }

        public  void Open(RENLABEX.Game.CAntiqueItemInfo aAntqiqueItemInfo)
        {
            // A null argument skips the calculation but still opens the window, keeping the
            // antique and floMission from the previous call.
            if (aAntqiqueItemInfo!=null)
            {
                m_aAntqiqueItemInfo = aAntqiqueItemInfo;

                int a = aAntqiqueItemInfo.VisibleInfo.m_nRepairCount;
                // The value falls as the repair count grows: a count of 0 gives 1/0.2 = 5, and a
                // count of 2 gives 1/2.2 ≈ 0.4545.
                double b = 1.00000 / (a + .2);
                CollectorlevelData c = AData<CollectorlevelData>.Dict[aAntqiqueItemInfo.VisibleInfo.m_nCollectionLevel];
                if (c !=null)
                {
                    // The level's repair_rateadd scales the value. A count of 2 with
                    // repair_rateadd 1.1 gives 0.4545 × 1.1 × 100 = 50.
                    floMission = b * c.repair_rateadd * 100;
                }
                else
                {
                    // Without level data the count alone decides. A count of 0 gives 500 here,
                    // which the cap below lowers to 100.
                    floMission = b * 100;
                }
                if (floMission >= 100)
                {
                    floMission = 100;
                }
            }
            Open();
        }


        public void OnRefreshAntiqueInterity(bool bIsSuccess, int nNewIntegrity)
        {
            if (EventRepairAntiqueResult != null)
            {
                EventRepairAntiqueResult(bIsSuccess, nNewIntegrity);
            }
        }
        public void SendAntiqueRepairMsg()
        {
            if (m_aAntqiqueItemInfo !=null)
            {
                // Does nothing until Open(info) has stored a non-null antique.
                m_iMoudlePlay.LogicAntique.SendAntiqueRepairMsg(m_aAntqiqueItemInfo);
            }
           
        }

        public override void Close()
        {
           m_iMoudlePlay.LogicAntique.EventRepairAntiqueResult -= OnRefreshAntiqueInterity;
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
