/*
 * Draws one row of guild-war match records: the battle time, both guild names, and win, loss or
 * draw icons when the row is a season record. Clicking either name opens that guild's info by its
 * ID through the display logic. The record given to SetUp is kept so the click handlers can read
 * the guild IDs, and Release clears it together with the labels.
 */
using UnityEngine;
using RENLABEX;
using RENLABEX.Engine;
using RENLABEX.Ui;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionWarVsRecordItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("对战日期")]
        UILabel uiVsRecordDate;

        [SerializeField]
        [Tooltip("左侧公会名字")]
        UILabel uiLeftUnionName;

        [SerializeField]
        [Tooltip("右侧公会名字")]
        UILabel uiRightUnionName;

        [SerializeField]
        [Tooltip("左侧公会胜负Icon")]
        UISprite uiLeftIcon;

        [SerializeField]
        [Tooltip("右侧公会胜负Icon")]
        UISprite uiRightIcon;

        #region 公会战VS记录
        UiUnionWarDisplayVsRecordLogic m_iUiLogic;
        /// <summary>
        /// Holds the record from the last SetUp; both click handlers do nothing while it is null.
        /// </summary>
        UnionWarVSInfo m_aVSInfo;

        public UiUnionWarVsRecordItemPanel()
            : base()
        {

        }
        #endregion

        #region implement abstract
        public override void Init()
        {
            m_iUiLogic = this.UiLogic as UiUnionWarDisplayVsRecordLogic;
            if (uiLeftUnionName != null)
            {
                ToolsForUI.AddClickEvent(uiLeftUnionName.gameObject, OnClickLeftUnionForDetail);
            }
            if (uiRightUnionName != null)
            {
                ToolsForUI.AddClickEvent(uiRightUnionName.gameObject, OnClickRightUnionForDetail);
            }
            base.Init();
        }

        /// <summary>
        /// 点击左侧公会姓名，弹出公会浏览界面
        /// </summary>
        private void OnClickLeftUnionForDetail(GameObject go)
        {
            if (m_iUiLogic != null && m_aVSInfo != null)
                m_iUiLogic.m_iMoudlePlay.UnionWarVisitOtherUnionLogic.OpenOtherUnionInfoById(m_aVSInfo.LeftUnionId);
        }

        /// <summary>
        /// 点击右侧公会姓名，弹出公会浏览界面
        /// </summary>
        private void OnClickRightUnionForDetail(GameObject go)
        {
            if (m_iUiLogic != null && m_aVSInfo != null)
                m_iUiLogic.m_iMoudlePlay.UnionWarVisitOtherUnionLogic.OpenOtherUnionInfoById(m_aVSInfo.RightUnionId);
        }

        /// <summary>
        /// A null record leaves the row unchanged, including the previously stored record.
        /// </summary>
        public void SetUp(UnionWarVSInfo _info, E_UnionWarVsRecordType _eVsRecordType)
        {
            if (_info == null)
                return;
            m_aVSInfo = _info;
            if (uiVsRecordDate != null)
            {
                uiVsRecordDate.text = CTools.GetBJNowRealTime(_info.BattleTime);
            }
            if (uiLeftUnionName != null)
            {
                uiLeftUnionName.text = _info.LeftUnionName;
            }
            if (uiRightUnionName != null)
            {
                uiRightUnionName.text = _info.RightUnionName;
            }
            // Record types other than PLAYBACK and SEASON_RECORD leave both icons as they were.
            if (_eVsRecordType == E_UnionWarVsRecordType.PLAYBACK)//回放的对战记录不显示胜负标志
            {
                if (uiLeftIcon != null)
                    CTools.SetActive(uiLeftIcon.gameObject, false);
                if (uiRightIcon != null)
                    CTools.SetActive(uiRightIcon.gameObject, false);
            }
            else if (_eVsRecordType == E_UnionWarVsRecordType.SEASON_RECORD)//赛季对战记录会显示胜负标志
            {
                if (uiLeftIcon != null)
                    CTools.SetActive(uiLeftIcon.gameObject, true);
                if (uiRightIcon != null)
                    CTools.SetActive(uiRightIcon.gameObject, true);

                // For a win or a loss, the two sides get opposite sprites: the winner's sprite
                // goes on the winning side and the loser's on the other. A draw puts the same
                // sprite on both sides, and any other result leaves the icons untouched.
                switch (_info.BattleResult)
                {
                    case E_Result.LEFT_WIN:
                        SetIcon(uiLeftIcon, 91203743);
                        SetIcon(uiRightIcon, 91203744);
                        break;
                    case E_Result.LEFT_LOST:
                        SetIcon(uiRightIcon, 91203743);
                        SetIcon(uiLeftIcon, 91203744);
                        break;
                    case E_Result.DROW:
                        SetIcon(uiRightIcon, 91204070);
                        SetIcon(uiLeftIcon, 91204070);
                        break;
                }
            }
        }

        public override void Release()
        {
            // Clearing the record stops clicks on a released row from opening a guild.
            m_aVSInfo = null;
            if (uiVsRecordDate != null)
                uiVsRecordDate.text = string.Empty;
            if (uiLeftUnionName != null)
                uiLeftUnionName.text = string.Empty;
            if (uiRightUnionName != null)
                uiRightUnionName.text = string.Empty;
            base.Release();
        }
        #endregion
    }
}
