/*
 * Draws one player's entry in the union war rank table. The entry shows a top-three badge or a
 * plain rank number, a head icon, an even-row background and a self highlight. It also fills the
 * stat counters, the commend tags looked up through the union war config, and the MVP rating and
 * icon for the settlement view. SetUp does all the work on each call; Init and Release only call
 * the base class. Parts that SetUp skips keep whatever they showed before, which matters because
 * rows are reused.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiNewUnionWarDetailRankListItemPanel : NGUIPanelBase
    {
        [Header("显示Root")]
        [SerializeField]
        GameObject m_objRoot;

        [Tooltip("前三排名icon")]
        [SerializeField]
        UISprite m_uiTopTreeRankIcon;
        [Tooltip("排行label")]
        [SerializeField]
        UILabel m_uiRank;
        [Tooltip("双数排行显示")]
        [SerializeField]
        GameObject m_aItemBG;
        [Tooltip("自己排行显示")]
        [SerializeField]
        GameObject m_aSelfItemBG;
        [Tooltip("头像icon")]
        [SerializeField]
        RenlabexUISprite m_uiHeadIcon;
        [Tooltip("姓名")]
        [SerializeField]
        UILabel m_uiName;

        [Tooltip("杀人数")]
        [SerializeField]
        UILabel m_uiKillNumber;
        [Tooltip("助攻数")]
        [SerializeField]
        UILabel m_uiHelpKillNumber;
        [Tooltip("推塔数")]
        [SerializeField]
        UILabel m_uiTowerPoints;
        [Tooltip("采集数")]
        [SerializeField]
        UILabel m_uiPickPoints;
        [Tooltip("补兵数")]
        [SerializeField]
        UILabel m_uiMonsterPoints;
        [Tooltip("总经济数")]
        [SerializeField]
        UILabel m_uiTotalMoney;
        [Tooltip("mvp评分(结算界面)")]
        [SerializeField]
        UILabel m_uiMvpRate;
        [Tooltip("MVPicon(结算界面)")]
        [SerializeField]
        RenlabexUISprite m_uiMvpIcon;

        [Header("战场表现")]
        [SerializeField]
        [Tooltip("战场表现icons")]
        List<UISprite> uiCommendIcons;

        public override void Init()
        {

            base.Init();
        }

        public override void Release()
        {

            base.Release();
        }

        /// <summary>
        /// 刷新单位
        /// </summary>
        /// <param name="info"></param>
        /// <param name="windUp">是否清算中</param>
        /// <param name="result"></param>
        public void SetUp(CNewUnionWarPlayerRankInfo info,bool windUp = false,E_Result result = E_Result.None)
        {
            // A null info hides the whole row content. The detail screen relies on this for the
            // side that has fewer players.
            if (info == null)
            {
                CTools.SetActive(m_objRoot, false);
                // Returning here leaves every other widget as it was; only the root is hidden.
                return;
            }
            // A reused row that an earlier null call hid becomes visible again here.
            CTools.SetActive(m_objRoot, true);
            //前三icon
            bool bIsTopTreeRank = info.Rank <= 3;
            // Badge and number are mutually exclusive; any rank of 3 or less, including 0 or a
            // negative rank, takes the badge path.
            CommonDesigner.SetObjectVisable(m_uiTopTreeRankIcon, bIsTopTreeRank);
            CommonDesigner.SetObjectVisable(m_uiRank, !bIsTopTreeRank);
            //排行
            if (bIsTopTreeRank)
            {
                // Ranks 1 and 2 get their own sprites, and every other value that reaches here (3,
                // or 0 and below) gets the third. For example, rank 0 gets the same sprite as rank
                // 3.
                int intIconID = info.Rank == 1 ? 91202309 : info.Rank == 2 ? 91202310 : 91202311;
                SetIcon(m_uiTopTreeRankIcon, intIconID);
            }
            else if (m_uiRank != null)
            {
                // Ranks 4 and up appear as text, for example "17".
                m_uiRank.text = info.Rank.ToString();
            }
            //头像
            SetIcon(m_uiHeadIcon, CommonLogicDesigner.GetHeadIcon((int)(E_Career)info.Career, (E_Sex)info.Sex));
            //双数显示行背景
            CommonDesigner.SetObjectVisable(m_aItemBG, info.Rank % 2 == 0);
            //自己
            CommonDesigner.SetObjectVisable(m_aSelfItemBG, info.RoleId == CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId);
            //姓名
            if (m_uiName != null)
            {
                m_uiName.text = info.Name;
            }
            //击杀
            if (m_uiKillNumber != null)
            {
                m_uiKillNumber.text = info.KillNum.ToString();
            }
            //助攻
            if (m_uiHelpKillNumber != null)
            {
                m_uiHelpKillNumber.text = info.HelpKillNum.ToString();
            }
            //推塔
            if (m_uiTowerPoints != null)
            {
                m_uiTowerPoints.text = info.KillTowerNum.ToString();
            }
            //拾起
            if (m_uiPickPoints != null)
            {
                m_uiPickPoints.text = info.PickNum.ToString();
            }
            //补兵
            if (m_uiMonsterPoints != null)
            {
                m_uiMonsterPoints.text = info.KillMonsterNum.ToString();
            }
            //总经济
            if (m_uiTotalMoney != null)
            {
                // The economy label reads AllTowerPoint and formats it through GetOverCount,
                // unlike the other counters, which use plain ToString.
                m_uiTotalMoney.text = ToolsForUI.GetOverCount(info.AllTowerPoint);
            }

            //战场表现
            if (uiCommendIcons != null)
            {
                //icon数量
                int iArrNumber = uiCommendIcons.Count;
                //战场表现数量
                int iCommendIdNumber = info.LtCommendIds != null ? Mathf.Min(info.LtCommendIds.Count, iArrNumber) : 0;
                // The tag table is read from config on every SetUp call; its entries are sprite
                // IDs passed to SetIcon.
                int[] ucl = NewUnionWarConfigData.GetData().unionclearingtag;
                if (ucl != null)
                {
                    // The loop covers every icon slot, so slots past the shown count are hidden.
                    // For example, 5 slots and 2 IDs show slots 0 and 1 and hide 2 to 4. With 7
                    // IDs and 5 slots the count clamps to 5 and the last two IDs are dropped.
                    for (int i = 0; i < iArrNumber; i++)
                    {
                        bool isEnable = i < iCommendIdNumber;
                        CommonDesigner.SetObjectVisable(uiCommendIcons[i], isEnable);
                        if (isEnable)
                        {
                            if (info.LtCommendIds != null && info.LtCommendIds.Count > i)
                            {
                                // Commend IDs are 1-based indexes into unionclearingtag; ID 1 maps
                                // to ucl[0]. Out-of-range IDs leave the slot visible but keep its
                                // previous sprite.
                                int index = info.LtCommendIds[i] - 1;
                                // This check also skips an ID of 0 or below, since that gives a
                                // negative index.
                                if (ucl.Length > index && index >= 0)
                                {
                                    SetIcon(uiCommendIcons[i], ucl[index]);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // If the config is missing, the slots keep their previous visibility and
                    // sprites.
                    LiteCommon.BLog.E("没有战场表现配置");
                }
            }

            //总积分（战气)
            CommonDesigner.SetObjectVisable(m_uiMvpRate, windUp);
            // The rating needs only the settlement flag, but the MVP icon also needs IsMvp, so
            // outside settlement neither shows.
            CommonDesigner.SetObjectVisable(m_uiMvpIcon, windUp && info.IsMvp);
            //总评分
            if (m_uiMvpRate != null)
            {
                // The rating text is written even while hidden, so the label holds the current
                // value whenever windUp later shows it.
                m_uiMvpRate.text = info.NewBattlePoint.ToString();
            }
            //mvp头像显示(只存在于玩家)
            if (m_uiMvpIcon != null)
            {
                // Reward results (win or fail) pick one MVP sprite; every other result, including
                // ER_None, picks the other.
                SetIcon(m_uiMvpIcon, (result == E_Result.ER_WinReward || result == E_Result.ER_FailReward) ? 91205573 : 91205574);
            }
        }
    }
}
