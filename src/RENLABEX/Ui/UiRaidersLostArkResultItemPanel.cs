/*
 * Fills one row of the result ranking list from a RaidersLostArkRank entry: SetUp writes the name,
 * the battleValue and either a rank number or a rank icon, and keeps the entry. The result window
 * calls Init and then SetUp on each cell, whether the cell is new or reused from its queue.
 * Release clears the kept entry.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;
using message;
using LiteExtra;
using RENLABEX.Engine;
namespace RENLABEX.Ui
{
    /// <summary>
    /// UiRaidersLostArkResultItemPanel 期盼夺宝结算排名条目
    /// </summary>
    public class UiRaidersLostArkResultItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("名次")]
        UILabel m_uiRankLabel;

        [SerializeField]
        [Header("名词Icon")]
        UISprite m_uiRankIcon;

        [SerializeField]
        [Header("名字")]
        UILabel m_uiNameLabel;

        [SerializeField]
        [Header("宝藏数量")]
        UILabel m_uiTreasureCountLabel;

        [SerializeField]
        [Header("选中")]
        GameObject m_uiSelectObj;

        [SerializeField]
        [Header("点击挂点")]
        GameObject m_uiButton;
        /// <summary>
        /// The row from the last SetUp call. It stays null until a non-null row arrives and is null
        /// again after Release.
        /// </summary>
        RaidersLostArkRank m_aRaidersLostArkRank;
        public UiRaidersLostArkResultItemPanel()
        {
        }

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            // Cleared so a pooled cell keeps no earlier row.
            m_aRaidersLostArkRank = null;
            base.Release();
        }
        public void SetUp(message.RaidersLostArkRank _info)
        {
            // A null row returns before any label changes, so the panel keeps whatever it showed
            // before.
            if (_info == null) return;
            m_aRaidersLostArkRank = _info;
            if (m_uiNameLabel != null)
            {
                m_uiNameLabel.text = _info.roleName;
            }
            if (m_uiTreasureCountLabel != null)
            {
                // The count label shows the row's battleValue as plain digits.
                m_uiTreasureCountLabel.text = _info.battleValue.ToString();
            }
            // Ranks above 3 show the number. Ranks 1 to 3 show an icon instead; any other rank
            // shows the icon without setting a sprite.
            if(_info.rank > 3)
            {
                CommonDesigner.SetObjectVisable(m_uiRankIcon, false);
                // Only one of the icon and the number label is visible at a time, and each branch
                // sets both.
                CommonDesigner.SetObjectVisable(m_uiRankLabel, true);
                if (m_uiRankLabel != null)
                {
                    m_uiRankLabel.text = _info.rank.ToString();
                }
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_uiRankIcon, true);
                CommonDesigner.SetObjectVisable(m_uiRankLabel, false);
                if(_info.rank == 1)
                {
                    // Read with the Dict indexer, so a missing SourceData id throws instead of
                    // leaving the icon blank.
                    SetIcon(m_uiRankIcon, AData<SourceData>.Dict[91202309].SourcePath);
                }else if(_info.rank == 2)
                {
                    // Ranks 2 and 3 use the next two SourceData ids, read with the same indexer.
                    SetIcon(m_uiRankIcon, AData<SourceData>.Dict[91202310].SourcePath);
                }
                else if (_info.rank == 3)
                {
                    SetIcon(m_uiRankIcon, AData<SourceData>.Dict[91202311].SourcePath);
                }
            }
        }
    }
}
