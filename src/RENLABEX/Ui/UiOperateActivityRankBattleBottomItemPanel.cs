/*
 * Draws one tab button of the rank-battle page, showing the rank's name, a lock, finished or
 * open-days marker and a toggle for selection. SetData stores the button info, sets the names and
 * binds the click, then RefreshBtnState picks the marker from the state value. A click selects the
 * toggle and reports the button id through EventClickBtn, while SetSelect only selects.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    using LiteExtra;
    using RENLABEX.Game;
    using RENLABEX.Data;

    /// <summary>
    /// Operate UI 's Generate Panel
    /// </summary>
    public class UiOperateActivityRankBattleBottomItemPanel : NGUIPanelBase
    {
        #region Designer UI Follows

        /// <summary>
        /// 蒙灰遮罩
        /// </summary>
        [SerializeField, Header("蒙灰遮罩")]
        private GameObject GrayMarkObj;

        /// <summary>
        /// 锁住标志
        /// </summary>
        [SerializeField, Header("锁住标志")]
        private GameObject UnOpenMarkObj;

        /// <summary>
        /// Shown when the state is 2.
        /// </summary>
        [SerializeField, Header("已结算遮罩")]
        private GameObject FinishMarkObj;
        /// <summary>
        /// 排行榜常态名字
        /// </summary>
        [SerializeField, Header("排行榜常态名字")]
        private UILabel RankNomalName;

        /// <summary>
        /// 排行榜选中名字
        /// </summary>
        [SerializeField, Header("排行榜选中名字")]
        private UILabel RankSelectName;

        /// <summary>
        /// 排行榜开放周期
        /// </summary>
        [SerializeField, Header("排行榜开发周期")]
        private UILabel OpenDays;

        /// <summary>
        /// Carries the selected look; it is set on click and by SetSelect and cleared on Release.
        /// </summary>
        [SerializeField, Header("toggle 按钮")]
        private UIToggle ClickToggleBtn;

        #endregion
        #region Variable Public

        /// <summary>
        /// 点中回调
        /// </summary>
        public System.Action<int> EventClickBtn;

        #endregion
        #region Variable Defines

        /// <summary>
        /// 按钮所需数据
        /// </summary>
        private CLogicOperateActivity.CRankBattleBtnInfo BtnInfo;

        #endregion
        #region Build-in
        public override void Release()
        {
            // The toggle is cleared so a reused button starts unselected.
            EventClickBtn = null;
            if(ClickToggleBtn != null)
            {
                ClickToggleBtn.value = false;
            }
            base.Release();
        }
        public void SetData(CLogicOperateActivity.CRankBattleBtnInfo _info)
        {
            BtnInfo = _info;
            if(_info != null)
            {
                int nStringId = 0;
                string strResult = _info.strBtnName;
                // A name that parses as an integer and is a key of the text table is replaced by
                // that text; for example "Arena" and a number with no table entry are both shown
                // unchanged.
                if (int.TryParse(_info.strBtnName, out nStringId))
                {
                    //尝试转化字面值
                    if (AData<TxtData>.Dict.ContainsKey(nStringId))
                    {
                        strResult = AData<TxtData>.Dict[nStringId].Txt;
                    }
                }
                if (RankNomalName != null)
                {
                    RankNomalName.text = strResult;
                }
                if (RankSelectName != null)
                {
                    RankSelectName.text = strResult;
                }
            }
            // 绑定点击回调
            ToolsForUI.AddClickEvent(ClickToggleBtn, ClickRankBtn);
            if (_info != null)
            {
                RefreshBtnState(_info.State);
            }
        }


        private void ClickRankBtn(GameObject go)
        {
            if(BtnInfo != null)
            {
                if (ClickToggleBtn != null)
                {
                    // The toggle is set on click as well as in SetSelect.
                    ClickToggleBtn.value = true;
                }
                if (EventClickBtn != null)
                {
                    EventClickBtn(BtnInfo.nId);
                }
            }
        }
        /// <summary>
        /// 选中外部调用,主要是选选中不触发 调用
        /// </summary>
        public void SetSelect()
        {
            if (ClickToggleBtn != null)
            {
                ClickToggleBtn.value = true;
            }
        }

        private void SetTip(bool _bShow)
        {
            ToolsForUI.FastSetActive(OpenDays, _bShow);
            if (_bShow && OpenDays != null)
            {
                // Equal open and close days use the single-day text with the open day, e.g. days 3
                // and 3; otherwise the range text gets both, e.g. days 1 and 7.
                if(BtnInfo._nCloseDay - BtnInfo._nOpenDay == 0)
                {
                   OpenDays.text = CTools.GetTextByStrID(90162059, BtnInfo._nOpenDay);
                }
                else
                {
                    OpenDays.text = CTools.GetTextByStrID(90162060, BtnInfo._nOpenDay, BtnInfo._nCloseDay);
                }
            }
        }
        /// <summary>
        /// 更新按钮的状态效果
        /// </summary>
        /// <param name="_state"></param>
        public void RefreshBtnState(int _state)
        {
            // State 0 shows the lock, 2 the finished marker and 1 the open-days tip; any other
            // value hides all three.
            ToolsForUI.FastSetActive(UnOpenMarkObj, _state == 0);
            ToolsForUI.FastSetActive(FinishMarkObj, _state == 2);
            SetTip(_state == 1);
        }
        #endregion
    }
}
