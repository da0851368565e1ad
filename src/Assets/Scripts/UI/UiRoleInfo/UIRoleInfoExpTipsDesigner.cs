using UnityEngine;
using LiteExtra;

#if UNITY_EDITOR
using UnityEditor;
#endif
using LiteCommon.Package;
using RENLABEX.Data;
using RENLABEX.Ui;

namespace Assets.Scripts.UI.UiRoleInfo
{
    [BomberUiPanelEditor]
    public class UIRoleInfoExpTipsDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("经验值显示")]
        private UILabel m_ExpValue;
        [SerializeField]
        [Header("本周剩余双倍经验值显示")]
        private UILabel m_WeekLastExp;
        [SerializeField]
        [Header("效率值显示")]
        private UILabel m_Efficiency;

        UIRoleInfoExpTipsLogic RoleExpLogic;

        public override void Init()
        {
            RoleExpLogic = UiLogic as UIRoleInfoExpTipsLogic;

            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            InitUI();
        }

        public override void Release()
        {
            base.Release();
        }

        private void InitUI()
        {
            if(m_ExpValue == null || m_WeekLastExp == null || m_Efficiency == null)
            {
                return;
            }

            m_Efficiency.text = (RoleExpLogic.MoudlePlay.RoleInfo.ExpType + "%" + "+" + "VIP" + "+" + CTools.GetVipPrivilege().doubleexp_bonus * 100 + "%").ToString();

            int iDoubleExpItem = RoleExpLogic.MoudlePlay.RoleInfo.GetDoubleExpLimitItem() - RoleExpLogic.MoudlePlay.RoleInfo.DayUsedDoubleExpItem;

            m_WeekLastExp.text = string.Format(CTools.GetTextByStrID(90160563), iDoubleExpItem, RoleExpLogic.MoudlePlay.RoleInfo.GetDayDoubleExpLeft());

            int excExlim = 0;
            int exp_value = 0;

            if (RoleExpLogic.MoudlePlay.RoleInfo.RoleLevel < GameConfigData.Get().player_max_level)
            {
                exp_value = RoleExpLogic.MoudlePlay.RoleInfo.RoleExp;
                excExlim = PlayerLevelData.GetExpByLevel(RoleExpLogic.MoudlePlay.RoleInfo.RoleLevel);
            }
            else
            {
                exp_value = RoleExpLogic.MoudlePlay.RoleInfo.RolePeakExp;
                excExlim = PlayerPeakLevelData.GetExpByLevel(RoleExpLogic.MoudlePlay.RoleInfo.RolePeakLevel);
            }


            m_ExpValue.text = exp_value + "/" + excExlim;
        }

        [BomberUiMethodEditor]
        private void CloseDesigner()
        {
            RoleExpLogic.Close();
        }
    }
}
