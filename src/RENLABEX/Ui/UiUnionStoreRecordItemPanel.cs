/*
 * Fills one row of the union store record list with an item's name, count, operation type,
 * operating unit, score change and time. The record window's list control fills each cell through
 * Setup, and SetupUnionExchange is a second entry point that differs only in how the score is
 * shown. Both write through SetLabelText, which skips labels left unassigned in the inspector.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    public class UiUnionStoreRecordItemPanel : BomberUiPanel
    {
        [SerializeField]
        [Header("物品名")]
        UILabel uiName;
        [SerializeField]
        [Header("数量")]
        UILabel uiNum;
        [SerializeField]
        [Header("操作方式")]
        UILabel uiOperateType;
        [SerializeField]
        [Header("操作单位")]
        UILabel uiOperateOwner;
        [SerializeField]
        [Header("积分变化")]
        UILabel uiScore;
        [SerializeField]
        [Header("操作时间")]
        UILabel uiTime;


        public void Setup(CUnionStoreRecord _info)
        {
            // A null record leaves every label with the text it already had.
            if (_info != null)
            {
                SetLabelText(uiName, _info.sItemName);
                SetLabelText(uiNum, _info.nItemNum.ToString());
                SetLabelText(uiOperateType, _info.sOperateType);
                SetLabelText(uiOperateOwner, _info.sOperateOwner);
                // A positive score is shown with a leading minus, e.g. 50 displays as "-50"; zero
                // and negative values are shown unchanged.
                SetLabelText(uiScore, _info.nScore > 0 ? "-" + _info.nScore : _info.nScore.ToString());
                SetLabelText(uiTime, _info.sOperateTime);
            }
        }

        /// <summary>
        /// for unionexchangeinfo
        /// </summary>
        /// <param name="_info"></param>
        public void SetupUnionExchange(CUnionStoreRecord _info)
        {
            if (_info != null)
            {
                SetLabelText(uiName, _info.sItemName);
                SetLabelText(uiNum, _info.nItemNum.ToString());
                SetLabelText(uiOperateType, _info.sOperateType);
                SetLabelText(uiOperateOwner, _info.sOperateOwner);
                // Unlike Setup, the score is printed as stored, so 50 shows "50" and -50 shows
                // "-50".
                SetLabelText(uiScore, _info.nScore.ToString());
                SetLabelText(uiTime, _info.sOperateTime);
            }
        }

        /// <summary>
        /// An unassigned label is skipped without error, so a row can end up only partly filled.
        /// </summary>
        void SetLabelText(UILabel _label, string _str)
        {
            if (_label != null)
            {
                _label.text = _str;
            }
        }
    }
}
