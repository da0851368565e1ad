/*
 * Splits one rank-list row into a left half and a right half and forwards lifecycle calls and row
 * data to each. Init hands this panel's UiLogic down and initialises both halves before its own
 * base Init. Release releases both halves before base Release. SetUp gives each half its own
 * player record and result but the same windUp flag. A half that is not assigned in the prefab is
 * skipped by all three methods.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiNewUnionWarDetailRankListItemCombinePanel : NGUIPanelBase
    {
        [Header("左侧排行,自己")]
        [SerializeField]
        UiNewUnionWarDetailRankListItemPanel m_uiLeftItem;

        [Header("右侧排行,对方")]
        [SerializeField]
        UiNewUnionWarDetailRankListItemPanel m_uiRightItem;

        /// <summary>
        /// Passes the shared UiLogic to both halves before they initialise, so it must be set on
        /// this panel before Init is called.
        /// </summary>
        public override void Init()
        {
            if (m_uiLeftItem!=null)
            {
                m_uiLeftItem.UiLogic = UiLogic;
                m_uiLeftItem.Init();
            }

            if (m_uiRightItem!=null)
            {
                m_uiRightItem.UiLogic = UiLogic;
                m_uiRightItem.Init();
            }
            base.Init();
        }

        /// <summary>
        /// Tears the halves down in the same left-then-right order as Init, and always before base
        /// Release.
        /// </summary>
        public override void Release()
        {
            if (m_uiLeftItem != null)
            {
                m_uiLeftItem.Release();
            }

            if (m_uiRightItem != null)
            {
                m_uiRightItem.Release();
            }
            base.Release();
        }

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="infoLeft"></param>
        /// <param name="infoRight"></param>
        public void SetUp(CNewUnionWarPlayerRankInfo infoLeft, CNewUnionWarPlayerRankInfo infoRight,bool windUp = false,E_Result leftResult = E_Result.None,E_Result rightResult = E_Result.None)
        {
            // The detail rank screen passes only the two records, so windUp stays false and both
            // results stay None; the MVP rating and icon then stay hidden in both halves.
            if (m_uiLeftItem != null)
            {
                m_uiLeftItem.SetUp(infoLeft, windUp, leftResult);
            }

            if (m_uiRightItem != null)
            {
                m_uiRightItem.SetUp(infoRight, windUp, rightResult);   
            }
        }
    }
}
