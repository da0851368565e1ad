/*
 * Declares the gift ranking window: serialized hooks for a title label, an infinite list control,
 * a row for the player's own entry, and send and close buttons. Init subscribes OnSetupObj to the
 * list's setup event before base initialisation. Release and ShowFinished only defer to the base
 * class.
 */
using UnityEngine;
using RENLABEX;
using RENLABEX.Game;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiGiftRankDesigner : NGUIDesignerBase
    {
        #region Ui挂点
        [Header("Ui挂点")]
        [Header("标题文本")]
        [SerializeField]
        UILabel titleLabel;

        [Header("无限列表挂点")]
        [SerializeField]
        RENLABEXListControl itemListControl;

        [Header("自己信息挂点")]
        [SerializeField]
        UiGiftRankListPanel selfItem;
        #endregion

        #region 事件挂点
        [Header("事件挂点")]
        [Header("赠送礼物按钮")]
        [SerializeField]
        GameObject sendGiftBtn;

        [Header("关闭按钮")]
        [SerializeField]
        GameObject closeBtn;
        #endregion

        #region 事件响应

        public override void Init()
        {
            // The subscription is skipped when no list control is assigned, and Init still
            // completes.
            if (itemListControl != null)
            {
                itemListControl.EventSetupObj += OnSetupObj;
            }
            base.Init();
        }
        /// <summary>
        /// Registered on itemListControl.EventSetupObj; it receives an index and returns a
        /// GameObject to the list.
        /// </summary>
        GameObject OnSetupObj(int nIndex)
        {
            GameObject go = null;
           return go;
        }

        public override void Release()
        {
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }
        #endregion
    }
}
