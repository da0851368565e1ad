/*
 * Displays one reward tier of the consume ranking. A tier covering exactly rank 1, 2 or 3 shows a
 * rank image. Any other tier shows rankDes formatted with the single rank or a Floor~Top range.
 * The reward slots are then hidden and refilled from LtCeleRankRewardInfo in order.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    ///  庆典界面消耗排行单条数据板子
    /// </summary>
    public class UiCelebrationConsumeRankRewardItemPanel : NGUIPanelBase
    {
        #region serializefiled
       

        [SerializeField, Header("奖励描述")]
        private UILabel m_uiDesL;

        [SerializeField, Header("排名图片")]
        private UITexture m_uiTexture;
        #endregion 

        /// <summary>
        /// Tier data from the last SetUp call; cleared on Release.
        /// </summary>
        CLogicOperateActivity.CCelebrationConsumeRankInfo.RankRewardData theCurInfo;

        #region Data Members
        [SerializeField,Header("奖励物品")]
        UiCommonSmallItemPanel[] m_allTheRewardInfo = new UiCommonSmallItemPanel[5];
        #endregion

        public void SetUp(CLogicOperateActivity.CCelebrationConsumeRankInfo.RankRewardData info, string rankDes)
        {
            theCurInfo = info;
            if (theCurInfo == null)
            {
                BLog.E("当前累冲条目数据为空!!");
                return;
            }

            // The whole rank display is touched only when the texture exists; with no texture, the
            // description label keeps its previous state.
            if (m_uiTexture != null)
            {
                if (m_uiDesL != null)
                {
                    m_uiDesL.gameObject.SetActive(false);
                }
                m_uiTexture.gameObject.SetActive(true);
                // Top equal to Floor means the tier covers a single rank; only ranks 1, 2 and 3
                // get an image.
                if (info.Top == info.Floor && info.Top == 1)
                {
                    SetTexture(m_uiTexture, 91205403);
                }
                else if (info.Top == info.Floor && info.Top == 2)
                {
                    SetTexture(m_uiTexture, 91205404);
                }
                else if (info.Top == info.Floor && info.Top == 3)
                {
                    SetTexture(m_uiTexture, 91205405);
                }
                else
                {
                    // The label replaces the image only when the label exists; without it the
                    // texture stays shown with whatever it held before.
                    if (m_uiDesL != null)
                    {
                        m_uiDesL.gameObject.SetActive(true);
                        m_uiTexture.gameObject.SetActive(false);
                        if (info.Top == info.Floor)
                        {
                            m_uiDesL.text = string.Format(rankDes, info.Top);
                        }
                        else
                        {
                            // Floor comes first, then Top; for example, with rankDes "Rank {0}",
                            // Floor 4 and Top 10, the label reads "Rank 4~10".
                            m_uiDesL.text = string.Format(rankDes, info.Floor + "~" + info.Top);
                        }
                    }
                }


            }
           

            // All slots are hidden first so a reused row does not keep items from a previous tier.
            for (int i = 0; i < m_allTheRewardInfo.Length; i++)
            {
                if(m_allTheRewardInfo[i] != null)
                {
                    m_allTheRewardInfo[i].gameObject.SetActive(false);
                }
            }

            if (theCurInfo != null)
            {
                for (int i = 0; i < theCurInfo.LtCeleRankRewardInfo.Count; i++)
                {
                    // Reward i goes to slot i; null slots are skipped.
                    if (this.m_allTheRewardInfo[i] == null)
                        continue;
                    m_allTheRewardInfo[i].SetActive(true);

                    m_allTheRewardInfo[i].UiLogic = this.UiLogic;
                    m_allTheRewardInfo[i].Init();
                    int itemID = theCurInfo.LtCeleRankRewardInfo[i].key;
                    int itemNum = theCurInfo.LtCeleRankRewardInfo[i].value;
                    RENLABEX.Data.ItemBaseData itembasedata = RENLABEX.Data.ItemBaseData.Dict[itemID];
                    // Counts are shown in weight mode using the current role's nWeight.
                    m_allTheRewardInfo[i].SetNomalItemNums(RENLABEX.Data.E_WeightOrLevel.Weight, CGameMaster.Instance.MoudlePlay.RoleInfo.nWeight, itembasedata, itemNum);
                    m_allTheRewardInfo[i].AddClickEvent(CGameMaster.Instance.MoudlePlay, this.UiLogic,null);
                }
            }
        }


        public override void Release()
        {
            theCurInfo = null;
            base.Release();
        }
    }
}
