/*
 * One row of the union relationship list: the union name and three counts (members killed, goods
 * taken, war flags taken), each formatted from a text ID. The list designer reuses these panels
 * for different rows, so each SetData overwrites the earlier values. The detail button asks the
 * list logic for details using the stored union ID. UiLogic has to be assigned before Init, which
 * the list designer does.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiUnionRelationshipItemPanel : NGUIPanelBase
    {

        [SerializeField]
        [Header("公会名字")]
        public UILabel m_uiUnionName;

        [SerializeField]
        [Header("击杀公会成员label")]
        public UILabel m_uiKillMemberCount;

        [SerializeField]
        [Header("抢夺物资Label")]
        public UILabel m_uiGrabGoodsNum;

        [SerializeField]
        [Header("抢夺战旗Label")]
        public UILabel m_uiGrabWarFlagNum;

        [SerializeField]
        [Header("查看详情")]
        public GameObject m_uiDetailBtn;

        private UiUnionRelationshipListLogic m_uiLogic;

        private CUnionRelationshipInfo m_aUnionInfo;

        public override void Init()
        {
            // A direct cast, so a logic object of any other type throws here.
            m_uiLogic = (UiUnionRelationshipListLogic)UiLogic;

            ToolsForUI.AddClickEvent(m_uiDetailBtn, OnClickGetDetail);

            base.Init();
        }

        /// <summary>
        /// A null record is stored and returns early, which leaves the labels showing the previous
        /// record.
        /// </summary>
        public void SetData(CUnionRelationshipInfo info)
        {
            m_aUnionInfo = info;
            if (m_aUnionInfo == null)
            {
                return;
            }
            if (m_uiUnionName != null)
            {
                m_uiUnionName.text = m_aUnionInfo.unionName;
            }

            if (m_uiKillMemberCount != null)
            {
                m_uiKillMemberCount.text = CTools.GetTextByStrID(90098127, m_aUnionInfo.killUnionMemberNum);
            }

            if (m_uiGrabGoodsNum != null)
            {
                m_uiGrabGoodsNum.text = CTools.GetTextByStrID(90098128, m_aUnionInfo.grabGoodsNum);
            }

            if (m_uiGrabWarFlagNum != null)
            {
                m_uiGrabWarFlagNum.text = CTools.GetTextByStrID(90098129, m_aUnionInfo.grabWarFlagNum);
            }
        }

        /// <summary>
        /// Asks for details using the ID from the record last given to SetData.
        /// </summary>
        private void OnClickGetDetail(GameObject go)
        {
            m_uiLogic.RequestUnionDetailInfoById(m_aUnionInfo.unionId);
        }

        public override void Release()
        {
            // The record is dropped so a released row holds no data.
            m_aUnionInfo = null;
            base.Release();
        }
    }
}
