/*
 * Builds the recharge page from the pay entries held by UiPayMoneyLogic and keeps it in step with
 * purchase results. InitItem creates one UiSinglePayItemPanel per entry in allThePayInfo under the
 * table. OnSetOtherItem fills each panel from the entry at its index. InitItem then lays out the
 * table and scrolls back to the start. It also subscribes to message 1197, whose handler hides the
 * bonus displays on the panel with the matching pay id and clears the bonus flags in the shared
 * entry. RevertItem has to be called to drop that subscription and release every panel it created.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Ui;
using message;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 充值界面每个单项
    /// </summary>
    [BomberUiPanelEditor]
    public class UiPayMoneyPanelItem  : NGUIDesignerBase
    {
        [SerializeField,Header("左侧图片")]
        private UITexture theSprite_Des;//左侧的图片

        [SerializeField,Header("充值模板挂点")]
        private UITable theUitable;//挂点，添加多个模板

        [SerializeField]
        [Header("UIScrollView")]
        private UIScrollView theUIScrollView;

        /// <summary>
        /// Icon id handed to every panel as ficonID. Panels show it only on the iOS review server.
        /// It stays 0 until RandomRechargeSpriteBg returns a nonzero value.
        /// </summary>
        int rechargeBg = 0;
        /// <summary>
        /// Filled by AddPanelList and emptied by ClearPanelList. ReciveTheSRechargeSuccessMsg1197
        /// searches it by thePayID.
        /// </summary>
        List<UiSinglePayItemPanel> allthePayItem = new List<UiSinglePayItemPanel>();
        public Action<int> ClickNotice;

        /// <summary>
        /// 初始化界面
        /// </summary>
        public void InitItem(UiPayMoneyLogic thelogic)
        {
            UiLogic = thelogic;
         

            // A zero result leaves rechargeBg as it was, so the value from an earlier InitItem
            // call is kept.
            if (thelogic.RandomRechargeSpriteBg() != 0)
            {
                rechargeBg = thelogic.RandomRechargeSpriteBg();
            }

            if (theUitable != null)
            {
                // One panel is made for each entry in allThePayInfo. OnSetOtherItem receives each
                // panel with an index, and that index selects its data.
                ToolsForUI.AddPanelList<UiSinglePayItemPanel>(ref allthePayItem, thelogic, thelogic.allThePayInfo.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/RechargePage_model.prefab", theUitable.transform, OnSetOtherItem);
            }
                

            if (theUitable != null)
            {
                // Reposition only after the panels exist, so the table lays out the new items.
                // ResetPosition then scrolls the view back to its start.
                theUitable.Reposition();
            }

            if (theUIScrollView != null)
            {
                theUIScrollView.ResetPosition();
            }
            // Unregistering first means a repeated InitItem still leaves exactly one subscription
            // to message 1197.
            ATPackage.Instance.UnregistResponseCallBack<SRechargeSuccessMsg1197>(1197, ReciveTheSRechargeSuccessMsg1197);
            ATPackage.Instance.RegistResponseCallback<SRechargeSuccessMsg1197>(1197, ReciveTheSRechargeSuccessMsg1197);
           
        }

        /// <summary>
        /// 初始化其他的一些图片，名称等
        /// </summary>
        /// <param name="aPanel"></param>
        /// <param name="nIndex"></param>
        void OnSetOtherItem(UiSinglePayItemPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                // This scale is used by the panel only on the iOS review server, where it is
                // applied to the panel's BG child.
                float fValue = 1.12f;
                aPanel.UiLogic = UiLogic;
                // nIndex must be a valid index into allThePayInfo. The panel keeps this entry by
                // reference.
                aPanel.InitItem((UiLogic as UiPayMoneyLogic).allThePayInfo[nIndex], fValue, rechargeBg, nIndex);
            }
        }

        /// <summary>
        /// 还原和释放
        /// </summary>
        public void RevertItem()
        {
            // The subscription is removed before the panels are released, so a late success
            // message cannot reach a released panel.
            ATPackage.Instance.UnregistResponseCallBack<SRechargeSuccessMsg1197>(1197, ReciveTheSRechargeSuccessMsg1197);
            //删除以前添加的
            DelegateNGUIDesignerUpdatePanel<UiSinglePayItemPanel> action = delegate(UiSinglePayItemPanel aPanel, int nIndex)
            {
                if (aPanel != null)
                {
                    aPanel.Release();
                }
            };

            // ClearPanelList is given the action, which calls Release on each panel.
            ToolsForUI.ClearPanelList<UiSinglePayItemPanel>(ref allthePayItem, UiLogic, action);
        }

        /// <summary>
        /// 收到了充值成功的消息
        /// </summary>
        /// <param name="msg"></param>
        void ReciveTheSRechargeSuccessMsg1197(SRechargeSuccessMsg1197 msg)
        {
            if (allthePayItem != null)
            {
                // Matches the panel whose thePayID equals msg.modelId. If no panel matches, the
                // list is left as it is. RefreshTheState(false) hides the panel's double,
                // draw-card and first-recharge blocks.
                if (allthePayItem.Find(p => msg.modelId == p.thePayID) != null)
                {
                    allthePayItem.Find(p => msg.modelId == p.thePayID).RefreshTheState(false);
                }
            }
            // Clearing the flags in the shared entry keeps a later rebuild from showing the
            // bonuses again. With isHaveTheDouble and isHaveDrawCard false and nFirstGiveNum 0,
            // the panel's InitItem hides all three blocks.
            UiPayMoneyLogic.ThePayInfo refinfo = (UiLogic as UiPayMoneyLogic).allThePayInfo.Find(p => p.thePayID == msg.modelId);
            if (refinfo != null)
            {
                refinfo.isHaveTheDouble = false;
                refinfo.isHaveDrawCard = false;
                refinfo.nFirstGiveNum = 0;
            }
        }

        #region 事件

        /// <summary>
        /// 点击了item
        /// </summary>
        /// <param name="_Sender"></param>
        [BomberUiMethodEditor]
        void OnClcikTheItem(GameObject _Sender)
        {

        }

        #endregion
    }
}
