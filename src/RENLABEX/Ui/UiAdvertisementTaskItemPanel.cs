/*
 * One task row in the advertisement task window. SetData writes its description text, award icon
 * and status markers, and stores a key and a click callback. A click reports the stored key back
 * through the callback. ShowCurStaus can later be called on its own to redraw just the markers.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiAdvertisementTaskItemPanel : NGUIPanelBase 
    {
        #region 字段
        [SerializeField, Header("活动描述")]
        private UILabel m_uiActivityContentLabel;
        [SerializeField, Header("已领取状态")]
        private GameObject m_uiHasGotObj;
        [SerializeField, Header("锁的状态")]
        private GameObject m_uiLockObj;
        [SerializeField, Header("奖励Icon")]
        private UISprite m_uiAwardIcon;
        [SerializeField, Header("活动达成的线")]
        private GameObject m_uiLineLightObj;
        [SerializeField, Header("点击挂点")]
        private GameObject m_uiButton;

        /// <summary>
        /// Key set from SetData's first argument. It is returned on click, matched by the window's
        /// UpdateUi, and reset to 0 on Release.
        /// </summary>
        public int curPosition;
        public DelegateOnClick EventOnClick;
        #endregion

        #region 方法
        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            curPosition = 0;
            EventOnClick = null;
            base.Release();
        }

        /// <summary>
        /// 设置显示内容
        /// </summary>
        /// <param name="position"></param>
        /// <param name="contentId"></param>
        public void SetData(int position, int contentId, RewardStaus rewardStaus, DelegateOnClick onClick)
        {
            if (m_uiActivityContentLabel != null)
            {
                string strColor = string.Empty;
                // Any status other than None prefixes an NGUI color tag to the description.
                if (rewardStaus != RewardStaus.None)
                {
                    strColor = "[42fd7a]";
                }
                // When the task logic has parameters for this key, its two values fill the text's
                // placeholders; otherwise the text is shown unformatted.
                IdAndIntValue parameters = CGameMaster.Instance.MoudlePlay.LogicAdverisement.CUiAdvertisementTaskLogic.GetCurParametersByPositionId(position);
                if (parameters != null)
                {
                    int nFirst = parameters.nID;
                    int nSecond = parameters.nValue;
                    m_uiActivityContentLabel.text = strColor + CTools.GetTextByStrID(contentId, new object[] { nFirst, nSecond });
                }
                else
                {
                    m_uiActivityContentLabel.text = strColor + CTools.GetTextByStrID(contentId);
                }
            }
            curPosition = position;
            // The icon comes from ItemBaseData; an unknown award id leaves the previous icon in
            // place.
            int awardId = CGameMaster.Instance.MoudlePlay.LogicAdverisement.CUiAdvertisementTaskLogic.GetLtAwardIdByPosition(position);
            ItemBaseData item = null;
            if (ItemBaseData.Dict.TryGetValue(awardId, out item))
            {
                SetIcon(m_uiAwardIcon, item.icon);
            }
            ShowCurStaus(rewardStaus);
            EventOnClick = onClick;
            ToolsForUI.AddClickEvent(m_uiButton, OnClickButton);
        }

        /// <summary>
        /// 显示或关闭
        /// </summary>
        public void SetGameObjectActive(bool isSetActive)
        {
            this.gameObject.SetActive(isSetActive);
        }

        /// <summary>
        /// 进度显示
        /// </summary>
        /// <param name="rewardStaus"></param>
        public void ShowCurStaus(RewardStaus rewardStaus)
        {
            // HasGot shows the got marker and the lit line, and None shows the lock; any other
            // status hides all three.
            CTools.SetActive(m_uiHasGotObj, rewardStaus == RewardStaus.HasGot);
            CTools.SetActive(m_uiLineLightObj, rewardStaus == RewardStaus.HasGot);
            CTools.SetActive(m_uiLockObj, rewardStaus == RewardStaus.None);
        }
        #endregion

        public delegate void DelegateOnClick(int positionId);

        #region 回调&事件
        private void OnClickButton(GameObject go)
        {
            // Does nothing until SetData has supplied a callback, and again after Release.
            if (EventOnClick != null)
            {
                EventOnClick(curPosition);
            }
        }
        #endregion
    }
}
