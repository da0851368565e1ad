/*
 * Renders one row of the union-war ranking, either as a list entry or as the pinned row for the
 * local player. SetUp stores the rank info and whether the player belongs to the viewer's union,
 * then fills the labels through GetColorText, toggles the mark and commendation icons from
 * UnionWarConfigData, and finishes with RefreshRank. Init wires a row click that opens a player
 * action menu for anyone but the local role, and it subscribes a map-change handler that closes
 * that menu. Release clears the text and the stored info and removes the map-change handler, so
 * the same object can be bound again.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 详细排行榜单元
    /// </summary>
    [BomberUiPanelEditor]
    public class UiUnionWarDetailRankListItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("前三排名icon")]
        private UISprite uiTopTreeRankIcon;
        [SerializeField]
        [Tooltip("排行label")]
        private UILabel uiRank;
        [SerializeField]
        [Tooltip("姓名")]
        private UILabel uiName;
        [SerializeField]
        [Tooltip("杀人数")]
        private UILabel uiKillNumber;
        [SerializeField]
        [Tooltip("助攻数")]
        private UILabel uiHelpKillNumber;
        [SerializeField]
        [Tooltip("采集积分")]
        private UILabel uiPoints;
        [SerializeField]
        [Tooltip("评分")]
        private UILabel uiRatePoint;
        [SerializeField]
        [Tooltip("标记")]
        private UISprite uiMarkIcon;
        [SerializeField]
        [Tooltip("信息BG")]
        private GameObject aItemBG;
        [SerializeField]
        [Tooltip("战场表现icons")]
        [Header("战场表现")]
        private List<UISprite> uiCommendIcons;

        /// <summary>
        /// Set in SetUp by comparing the row's UnionId with the viewer's union id; it decides both
        /// the text colour and whether the mark is visible.
        /// </summary>
        private bool m_bIsSameUnion = false;
        /// <summary>
        /// True only for the pinned self row, whose text is left without colour tags.
        /// </summary>
        private bool m_bIsSelf;
        private CUnionWarPlayerRankInfo m_aRankInfo;
        /// <summary>
        /// Updates only the rank display, and does nothing unless the rank label exists.
        /// </summary>
        public void SetSelfRank(int rank)
        {
            if (uiRank != null)
            {
                RefreshRank(rank);
            }
        }

        /// <summary>
        /// A null info leaves the row showing whatever it held before. m_bIsSelf and m_bIsSameUnion
        /// are assigned before any label because GetColorText reads them.
        /// </summary>
        public void SetUp(CUnionWarPlayerRankInfo _info, int selfUnionId, int rank, bool IsSelf = false)
        {
            if (_info == null)
            {
                return;
            }
            m_bIsSelf = IsSelf;
            m_aRankInfo = _info;
            m_bIsSameUnion = selfUnionId == _info.UnionId;
            if (uiName != null)
            {
                uiName.text = GetColorText(_info.Name);
            }
            if (uiKillNumber != null)
            {
                uiKillNumber.text = GetColorText(_info.KillNum.ToString());
            }
            if (uiHelpKillNumber != null)
            {
                uiHelpKillNumber.text = GetColorText(_info.HelpKillNum.ToString());
            }
            if (uiPoints != null)
            {
                uiPoints.text = GetColorText(_info.Point.ToString());
            }
            if (uiRatePoint != null)
            {
                uiRatePoint.text = GetColorText(_info.BattleScore.ToString());
            }
            // The background is shown on even ranks only, which gives alternating rows: ranks 2
            // and 4 get it, ranks 1 and 3 do not.
            CTools.SetActive(aItemBG, rank % 2 == 0);
            if (uiMarkIcon != null)
            {
                //只有己方能看受标记
                if (m_bIsSameUnion && _info.MarkIndex > 0 && UnionWarConfigData.GetData().UnionWarMarkConfigInfos.Count >= _info.MarkIndex)
                {
                    // MarkIndex is one-based: a mark index of 2 needs at least two configured
                    // marks and uses entry 1.
                    CTools.SetActive(uiMarkIcon.gameObject, true);
                    SetIcon(uiMarkIcon, UnionWarConfigData.GetData().UnionWarMarkConfigInfos[_info.MarkIndex - 1].aMarkImg, null);
                }
                else
                {
                    CTools.SetActive(uiMarkIcon.gameObject, false);
                }
            }
            if (uiCommendIcons != null)
            {
                // All commendation icons are hidden first, so a reused row does not keep the icons
                // of its previous player.
                int dataLen = uiCommendIcons.Count;
                ////隱藏所有icon
                for (int i = 0; i < dataLen; i++)
                {
                    CTools.SetActive(uiCommendIcons[i].gameObject, false);
                }
                // Shows one icon per commendation id, capped at the number of icon slots: five ids
                // with three slots shows three icons.
                int max = (_info.LtCommendIds.Count <= dataLen) ? _info.LtCommendIds.Count : dataLen;
                for (int i = 0; i < max; i++)
                {
                    CTools.SetActive(uiCommendIcons[i].gameObject, true);
                    // Commendation ids are one-based into unionclearingtag; an id outside the
                    // table still makes its slot visible but leaves the sprite unchanged.
                    int index = _info.LtCommendIds[i] - 1;
                    if (UnionWarConfigData.GetData().unionclearingtag.Length > index && index >= 0)
                    {
                        SetIcon(uiCommendIcons[i], UnionWarConfigData.GetData().unionclearingtag[index], null);
                    }
                }
                // Medal click handlers are attached on every SetUp, including the slots that are
                // hidden for this player.
                AddMedalClickEvent();

            }
            RefreshRank(rank);
        }

        public override void Init()
        {
            // The whole row is the click target.
            ToolsForUI.AddClickEvent(gameObject, OnClickItem);
            CMoudlePlay mp = CGameMaster.Instance.MoudlePlay;
            // Lists call Init again on each reused row, so the handler is removed before it is added.
            mp.EventChangingMapFinish -= OnMapChange;
            mp.EventChangingMapFinish += OnMapChange;
            base.Init();
        }

        /// <summary>
        /// Closes the player menu if it is still showing when a map change finishes.
        /// </summary>
        private void OnMapChange()
        {
            if (CGameMaster.Instance.MoudlePlay.UiMenuListLogic.IsShowing)
            {
                CGameMaster.Instance.MoudlePlay.UiMenuListLogic.Close();
            }
        }

        void OnClickItem(GameObject go)
        {
            if (m_aRankInfo == null)
            {
                return;
            }
            // Clicking the local player's own row does nothing.
            if (m_aRankInfo.RoleId != CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId)
            {
                OnShowMenuList(m_aRankInfo);
            }
        }

        void AddMedalClickEvent()
        {
            if (uiCommendIcons != null)
            {
                int dataLen = uiCommendIcons.Count;
                for (int i = 0; i < dataLen; i++)
                {
                    ToolsForUI.AddClickEvent(uiCommendIcons[i].gameObject, OnClickMedal);
                }
            }
        }

        void OnClickMedal(GameObject go)
        {
            CGameMaster.Instance.MoudlePlay.LogicUnionWar.OpenMedalTip();
        }

        /// <summary>
        /// Builds the menu from the row's rank info, with the team id fixed at 0.
        /// </summary>
        public void OnShowMenuList(CUnionWarPlayerRankInfo rankInfo)
        {
            if (rankInfo != null)
            {
                MenuListInfo info = new MenuListInfo(rankInfo.RoleId, rankInfo.Name, rankInfo.NBattlePower);
                info.nTeamId = 0;
                info.bIsOnLine = rankInfo.IsOnLine;
                info.nCarrer = rankInfo.Career;
                info.eSex = (E_Sex)rankInfo.Sex;
                info.LevelNum = rankInfo.Level;
                info.PeakLevel = rankInfo.PeakLevel;
                info.HonorLevel = rankInfo.HonorLevel;
                // General buttons are filled into info first; the block and friend buttons are
                // added after them only when the role is not on the viewer's block list.
                CGameMaster.Instance.MoudlePlay.UiMenuListLogic.GetGeneralButtonMenuList(ref info);
                bool isBlackName = CGameMaster.Instance.MoudlePlay.SocialLogic.isMyBalckList(rankInfo.RoleId);
                if (!isBlackName)
                {
                    info.AddMenuItemType(E_MenuButtonListItemType.Block);
                    info.AddMenuItemType(CGameMaster.Instance.MoudlePlay.SocialLogic.GetAddFriendOrDelFriendMenuListItemType(rankInfo.RoleId));
                }
                // The chosen menu entry is handled by the menu logic's ExecuteAction.
                CGameMaster.Instance.MoudlePlay.UiMenuListLogic.OpenMenuList(info, CGameMaster.Instance.MoudlePlay.UiMenuListLogic.ExecuteAction);
            }
        }

        public override void Release()
        {
            // The union flag is reset here. The rating label, the icons and the self flag are not
            // reset; the next SetUp overwrites them.
            m_bIsSameUnion = false;
            if (uiRank != null)
            {
                uiRank.text = string.Empty;
            }
            if (uiName != null)
            {
                uiName.text = string.Empty;
            }
            if (uiKillNumber != null)
            {
                uiKillNumber.text = string.Empty;
            }
            if (uiHelpKillNumber != null)
            {
                uiHelpKillNumber.text = string.Empty;
            }
            if (uiPoints != null)
            {
                uiPoints.text = string.Empty;
            }
            m_aRankInfo = null;
            CMoudlePlay mp = CGameMaster.Instance.MoudlePlay;
            // Matches the subscription in Init, so the shared MoudlePlay no longer calls into a
            // released row.
            mp.EventChangingMapFinish -= OnMapChange;
            base.Release();
        }

        /// <summary>
        /// Ranks above 3 show the number in the label, and ranks 1 to 3 hide the label and show a
        /// sprite picked per rank from SourceData. If no top-three icon is assigned, neither is
        /// updated.
        /// </summary>
        void RefreshRank(int nRank)
        {
            if (uiTopTreeRankIcon == null)
            {
                return;
            }

            // A rank of 0 or less also goes to the else branch, which shows the icon without
            // setting its sprite.
            if (nRank > 3)
            {
                CTools.SetActive(uiTopTreeRankIcon.gameObject, false);
                if (uiRank != null)
                {
                    CTools.SetActive(uiRank.gameObject, true);
                    uiRank.text = GetColorText(nRank.ToString());
                }
            }
            else
            {
                CTools.SetActive(uiTopTreeRankIcon.gameObject, true);
                if (uiRank != null)
                {
                    CTools.SetActive(uiRank.gameObject, false);
                }

                if (nRank == 1)
                {
                    SetIcon(uiTopTreeRankIcon, AData<SourceData>.Dict[91202309].SourcePath, null);
                }
                else if (nRank == 2)
                {
                    SetIcon(uiTopTreeRankIcon, AData<SourceData>.Dict[91202310].SourcePath, null);
                }
                else if (nRank == 3)
                {
                    SetIcon(uiTopTreeRankIcon, AData<SourceData>.Dict[91202311].SourcePath, null);
                }
            }
        }

        /// <summary>
        /// Own-union rows are wrapped in one NGUI colour tag and other-union rows in another, each
        /// closed by [-], and the self row stays plain. For example, a kill count of 12 on a rival
        /// row becomes [E66456FF]12[-].
        /// </summary>
        string GetColorText(string _strText)
        {
            if (m_bIsSelf)
            {
                return _strText;
            }
            return m_bIsSameUnion ? "[99C9F4FF]" + _strText + "[-]" : "[E66456FF]" + _strText + "[-]";
        }
    }
}
