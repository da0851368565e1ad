/*
 * Fills one celebration ranking row from a CeleRankRoleInfo: SetUp copies its sort, roleName and
 * money into three optional labels, and Release drops the stored record before the base cleanup.
 */
using UnityEngine;
using message;
using LiteExtra;
using LiteCommon;

namespace RENLABEX.Ui
{
    //庆典排行
    public class UiCelebrationRoleRankItemPanel : NGUIPanelBase
    {

        //排名
        [SerializeField]
        [Header("排名")]
        private UILabel m_uiRankL;

        //玩家名字挂点
        [SerializeField]
        [Header("玩家名字挂点")]
        private UILabel m_uiRoleName;

        //消耗的鬼钻数
        [SerializeField]
        [Header("消耗钻石数")]
        private UILabel m_uiDiamondConsumeL;

        /// <summary>
        /// Single rank row showing rank, name and spend.
        /// </summary>
        private CeleRankRoleInfo theCurInfo;

        public void SetUp(CeleRankRoleInfo info)
        {
            theCurInfo = info;
            // On null info it logs and returns, so the labels keep whatever text an earlier SetUp
            // wrote.
            if (theCurInfo == null)
            {
                BLog.E("当前玩家排行条目数据为空!!");
                return;
            }
            // Each label is written only if it is assigned in the inspector, and a missing one is
            // skipped silently.
            if (m_uiRankL != null)
                m_uiRankL.text = info.sort.ToString();

            if (m_uiRoleName != null)
                m_uiRoleName.text = info.roleName;

            if (m_uiDiamondConsumeL != null)
                m_uiDiamondConsumeL.text = info.money.ToString();
        }


        public override void Release()
        {
            theCurInfo = null;
            base.Release();
        }
    }
}
