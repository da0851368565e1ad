/*
 * Fills one ranking row from a UnionDungeonFoundInfo entry: rank, role name, exploration value and
 * the rank bonus taken from dungeon config. A null entry shows the local player's name with empty
 * rank and exploration and "0%" bonus.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiUnionDungeonCloseRankPanel : NGUIPanelBase
    {
        [Header("排名前三")]
        [SerializeField]
        public UISprite m_uiRank123;    //排行榜前三

        [Header("排名")]
        [SerializeField]
        public UILabel m_uiRank;

        [Header("名字")]
        [SerializeField]
        public UILabel m_uiName;

        [Header("探索度")]
        [SerializeField]
        public UILabel m_uiExplore;

        [Header("加成")]
        [SerializeField]
        public UILabel m_uiAddition;

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// 显示排行
        /// </summary>
        /// <param name="unionDungeonFoundInfo"></param>
        public void SetData(UnionDungeonFoundInfo unionDungeonFoundInfo)
        {
            // The null branch serves the own-rank row when the player has no rank entry. The name
            // then comes from the local role, not from an entry.
            if (unionDungeonFoundInfo == null)
            {
                if (m_uiRank123 != null)
                {
                    m_uiRank123.gameObject.SetActive(false);
                }
                if (m_uiRank != null)
                {
                    m_uiRank.text = string.Empty;
                }
                if (m_uiName != null)
                {
                    m_uiName.text = CGameMaster.Instance.MoudlePlay.RoleInfo.RoleName;
                }
                if (m_uiExplore != null)
                {
                    m_uiExplore.text = string.Empty;
                }
                if (m_uiAddition != null)
                {
                    m_uiAddition.text = "0%";
                }
            }
            else
            {
                if (m_uiRank123 != null)
                {
                    // The top-three sprite is hidden in both branches, so every row shows its rank
                    // as plain text.
                    m_uiRank123.gameObject.SetActive(false);
                }
                if (m_uiRank != null)
                {
                    m_uiRank.text = unionDungeonFoundInfo.m_Rank.ToString();
                }
                if (m_uiName != null)
                {
                    m_uiName.text = unionDungeonFoundInfo.m_roleName;
                }
                if (m_uiExplore != null)
                {
                    m_uiExplore.text = unionDungeonFoundInfo.m_value.ToString();
                }
                if (m_uiAddition != null)
                {
                    // The bonus is the rank multiple from config entry 33040001 minus 1, shown as
                    // a percent. For example, a multiple of 1.5 gives (1.5 - 1) * 100 = 50, shown
                    // as "50%". ToString has no format here, so a non-round product shows its
                    // decimals.
                    m_uiAddition.text = ((LiteExtra.AData<DungeonConfigData>.Dict[33040001].GetRankMultiple(unionDungeonFoundInfo.m_Rank) - 1) * 100).ToString() + "%";
                }
            }
        }
    }
}
