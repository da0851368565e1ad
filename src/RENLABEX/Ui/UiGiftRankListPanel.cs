/*
 * Row view for one gift ranking entry, with serialized references to the rank, name and charm
 * value labels, an object for the unranked state and a click target; it adds no behaviour of its
 * own to NGUIPanelBase.
 */
using UnityEngine;
using RENLABEX;
using RENLABEX.Game;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiGiftRankListPanel : NGUIPanelBase
    {
        #region Ui挂点
        [Header("Ui挂点")]
        [Header("排名文本框")]
        [SerializeField]
        UILabel rankLabel;

        [Header("名字文本框")]
        [SerializeField]
        UILabel nameLabel;

        [Header("魅力值文本框")]
        [SerializeField]
        UILabel valueLabel;

        [Header("未上榜显示部分")]
        [SerializeField]
        GameObject noRankObj;
        #endregion

        #region 事件挂点
        [Header("事件挂点")]
        [Header("点击事件挂点")]
        [SerializeField]
        GameObject clickObj;
        #endregion
    }
}
