/*
 * Draws one alliance entry in the war battle-point ranking: name, score, rank, server and ladder
 * level name. A click opens that alliance's member details through the detail-display logic. SetUp
 * chooses between the entry's own rank and a separate top-100 rank record, and falls back to a
 * localized text when that record is absent. ShowTopThreeSprite swaps the rank label for a medal
 * sprite for ranks 1 to 3.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 联盟战战力排行榜列表
    /// </summary>
    [BomberUiPanelEditor]
    public class UiUnionWarUnionRankItemPanel:NGUIPanelBase
    {
        [SerializeField,
        Tooltip("前三排名icon")]
        private UISprite uiTopTreeRankIcon;

        [SerializeField,
        Tooltip("排行label")]
        private UILabel uiRank;

        [SerializeField,
        Tooltip("名字")]
        private UILabel uiName;

        [SerializeField,
        Tooltip("区服")]
        private UILabel uiServerName;

        [SerializeField,
        Tooltip("段位")]
        private UILabel uiLadderLevel;

        [SerializeField,
        Tooltip("评分")]
        private UILabel uiRatePoint;

        [SerializeField,
        Tooltip("信息BG")]
        private GameObject aItemBG;

        /// <summary>
        /// Assigned in Init. Clicks do nothing if UiLogic is not a UiUnionWarDisplayDetailsLogic.
        /// </summary>
        private UiUnionWarDisplayDetailsLogic m_iUiLogic = null;
        /// <summary>
        /// Kept so the click handler knows which alliance id to open.
        /// </summary>
        private CUnionBattlePointRank _UnionBattlePointRankinfo = null;

        /// <summary>
        /// 设值
        /// </summary>
        public void SetUp(CUnionBattlePointRank _info,bool topRank = false,CUnionBattlePointRank Top100Rank = null)
        {
            // A null entry leaves the row exactly as it was, including its stored info.
            if(_info == null)
                return;

            _UnionBattlePointRankinfo = _info;

            // The whole row object is the click target, and it is wired here rather than in Init.
            ToolsForUI.AddClickEvent(gameObject, OnClickUnionForDetail);

            //名字
            if (uiName != null)
            {
                uiName.text = _info.m_strUnionName;
            }

            //评分
            if (uiRatePoint != null)
            {
                uiRatePoint.text = _info.m_nBattlePoint.ToString();
            }

            //排名
            if (uiRank != null)
            {
                // When topRank is true, the entry's own m_nRank is ignored. The rank comes from
                // Top100Rank, or else the fixed text id is shown with the label visible and the
                // icon hidden.
                if (topRank)
                {
                    if (Top100Rank != null)
                    {
                        uiRank.text = Top100Rank.m_nRank.ToString();
                        ShowTopThreeSprite(Top100Rank.m_nRank);
                    }
                    else
                    {
                        uiRank.text = CTools.GetTextByStrID(90161549);
                        if (uiTopTreeRankIcon != null)
                        {
                            CTools.SetActive(uiTopTreeRankIcon.gameObject, false);
                        }
                        CTools.SetActive(uiRank.gameObject, true);
                    }
                }
                else
                {
                    uiRank.text = _info.m_nRank.ToString();
                    ShowTopThreeSprite(_info.m_nRank);
                }
            }

            //所属区域
            if (uiServerName != null)
            {
                uiServerName.text = _info.m_strServerName;
            }

            //战区段位
            if (uiLadderLevel != null)
            {
                // The ladder table key is the ladder level plus a fixed offset. If no entry
                // exists, the label keeps its previous text.
                int index = _info.m_nLadderLevel + 75000500;
                UnionWarRankData data = null;
                if (AData<UnionWarRankData>.Dict.TryGetValue(index,out data))
                {
                    uiLadderLevel.text = CTools.GetTextByStrID(data.nName);
                }
            }
        }

        /// <summary>
        /// 打开对应联盟详细信息
        /// </summary>
        private void OnClickUnionForDetail(GameObject go)
        {
            if (m_iUiLogic != null && _UnionBattlePointRankinfo != null)
            {
                m_iUiLogic.MoudlePlay.UnionWarVisitOtherUnionLogic.OpenOtherUnionInfoById(_UnionBattlePointRankinfo.m_nUnionId);  //打开对应联盟成员信息
            }
        }

        public override void Init()
        {
            m_iUiLogic = UiLogic as UiUnionWarDisplayDetailsLogic;
            base.Init();
        }

        /// <summary>
        /// Clears the stored info and the rank, name and score labels. The server and ladder labels
        /// are left unchanged.
        /// </summary>
        public override void Release()
        {
            _UnionBattlePointRankinfo = null;
            if (uiRank != null)
            {
                uiRank.text = string.Empty;
            }
            if (uiName != null)
            {
                uiName.text = string.Empty;
            }
            if (uiRatePoint != null)
            {
                uiRatePoint.text = string.Empty;
            }
            base.Release();
        }

        private void ShowTopThreeSprite(int nRank)
        {
            // Both widgets are needed, because the method shows one and hides the other.
            if (uiTopTreeRankIcon == null || uiRank == null)
            {
                return;
            }
            // Any rank up to 3 passes this test. That includes 0 or negative ranks, which show the
            // icon but get no sprite from the branches below.
            bool state = nRank <= 3;
            CTools.SetActive(uiTopTreeRankIcon.gameObject, state);
            CTools.SetActive(uiRank.gameObject,!state);
            if (!state)
            {
                return;
            }
            // Ranks 1, 2 and 3 each read a sprite path from a fixed SourceData entry.
            if (nRank == 1)
            {
                SetIcon(uiTopTreeRankIcon, AData<SourceData>.Dict[91202309].SourcePath);
            }
            else if (nRank == 2)
            {
                SetIcon(uiTopTreeRankIcon, AData<SourceData>.Dict[91202310].SourcePath);
            }
            else if (nRank == 3)
            {
                SetIcon(uiTopTreeRankIcon, AData<SourceData>.Dict[91202311].SourcePath);
            }
        }
    }
}
