using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Designer for the emblem fuse window (UiSkillArmFuseLogic): the role's star trays, one UiSkillArmStarTrayPanel each
    /// in the order of their ids; a tray clicked opens the pay window on it with the cost of lighting every unlit tray.
    /// </summary>
    public class UiSkillArmFuseDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("星盘")]
        private List<UiSkillArmStarTrayPanel> m_ltStarTrays = new List<UiSkillArmStarTrayPanel>();

        private UiSkillArmFuseLogic m_iLogic;

        public override void Init()
        {
            base.Init();
            m_iLogic = UiLogic as UiSkillArmFuseLogic;
            for (int i = 0; i < m_ltStarTrays.Count; ++i)
            {
                m_ltStarTrays[i].UiLogic = UiLogic;
                m_ltStarTrays[i].Init();
                m_ltStarTrays[i].EventClickStarTray = OnClickStarTray;
            }
            m_iLogic.MoudlePlay.EventStarTrayInfoUpdate += RefreshStarTrays;
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            RefreshStarTrays(m_iLogic.MoudlePlay.RoleInfo.SkillInfo.AllArmInfo.ltStarTrayInfo);
        }

        public override void Release()
        {
            m_iLogic.MoudlePlay.EventStarTrayInfoUpdate -= RefreshStarTrays;
            for (int i = 0; i < m_ltStarTrays.Count; ++i)
            {
                m_ltStarTrays[i].Release();
            }
            base.Release();
        }

        /// <summary>
        /// 刷新星盘
        /// </summary>
        private void RefreshStarTrays(List<CStarTrayInfo> ltInfo)
        {
            for (int i = 0; i < m_ltStarTrays.Count && i < ltInfo.Count; ++i)
            {
                m_ltStarTrays[i].SetUp(ltInfo[i]);
            }
        }

        /// <summary>
        /// 点击星盘：打开点亮界面
        /// </summary>
        private void OnClickStarTray(CStarTrayInfo info)
        {
            int totalCost = 0;
            List<CStarTrayInfo> ltInfo = m_iLogic.MoudlePlay.RoleInfo.SkillInfo.AllArmInfo.ltStarTrayInfo;
            for (int i = 0; i < ltInfo.Count; ++i)
            {
                if (ltInfo[i].starTrayNum == 0)
                {
                    totalCost += ltInfo[i].ArmGadAstrolabe.itemCost[0].nValue;
                }
            }
            m_iLogic.MoudlePlay.UiSkillArmStarPayLightUpLogic.Open(info, totalCost);
        }
    }
}
