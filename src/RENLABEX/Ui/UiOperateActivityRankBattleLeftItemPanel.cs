/*
 * Fills one reward row of the rank-battle page: a title and a fixed set of small item slots.
 * SetData resolves the title through the text table when it is a numeric text id, then shows one
 * slot per reward item and hides the slots beyond the reward count. The first two slots of the
 * first two rows are drawn with the lock flag set.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    using LiteExtra;
    using RENLABEX;
    using RENLABEX.Data;
    using RENLABEX.Game;

    /// <summary>
    /// Operate Ui Generate Panel
    /// </summary>
    public class UiOperateActivityRankBattleLeftItemPanel : NGUIPanelBase
    {
        #region Designer UI Follows

        /// <summary>
        /// 文字
        /// </summary>
        [SerializeField, Header("标题文字")]
        private UILabel titleLabel;
       /// <summary>
       /// 物品
       /// </summary>
        [SerializeField, Header("奖励物品")]
        private UiCommonSmallItemPanel[] arrItem;
        #endregion

        #region Variable Defines
        #endregion

        #region Variable Public
        #endregion

        #region Built-in
        public override void Release()
        {
            base.Release();
        }
        /// <summary>
        /// The index is the row's position in the reward list and only controls which slots are
        /// locked.
        /// </summary>
        public void SetData(CLogicOperateActivity.CRankBattleSingleAwardInfo _info, int index)
        {
            if(_info == null)
            {
                return;
            }
            string strResult = _info.strTitle;
            int nStringId = 0;
            // A title that parses as an integer with a text-table entry is replaced by that text;
            // any other title is shown as it is.
            if (int.TryParse(_info.strTitle, out nStringId))
            {
                //尝试转化字面值
                if (AData<TxtData>.Dict.ContainsKey(nStringId))
                {
                    strResult = AData<TxtData>.Dict[nStringId].Txt;
                }
            }

            if (titleLabel != null)
            {
                titleLabel.text = strResult;
            }
           
            if (arrItem != null)
            {
                for (int i = 0; i < arrItem.Length; i++)
                {
                    if (arrItem[i] != null)
                    {
                        // For example, 4 slots and 2 reward items show slots 0 and 1 and hide
                        // slots 2 and 3.
                        if(_info.ltItem.Count > i)
                        {
                            ToolsForUI.FastSetActive(arrItem[i].gameObject, true);
                            arrItem[i].UiLogic = UiLogic;
                            // True only for rows 0 and 1 in slots 0 and 1; row 2 and later never
                            // lock.
                            bool Islock = ((index == 0 || index == 1) && (i == 0 || i == 1));
                            arrItem[i].SetData(_info.ltItem[i].nID, _info.ltItem[i].nValue, Islock, 91102275);
                        }
                        else
                        {
                            ToolsForUI.FastSetActive(arrItem[i].gameObject, false);
                        }
                    }
                }
            }
        }
        #endregion

        #region Public Call Back

        #endregion

        #region Virtual Callbacks

        #endregion
    }
}
