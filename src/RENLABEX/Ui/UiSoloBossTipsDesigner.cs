/*
 * Drives a confirmation popup for one fixed item. On show it fills an item cell with that item's
 * data and the bag count the logic reports, keeps the count current by listening to bag updates,
 * and lets OK go ahead only while the count is above zero. Init must run before Release, because
 * both reach the item logic through the cached window logic, and Release removes the bag handler
 * that Init added.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiSoloBossTipsDesigner:NGUIDesignerBase
    {
        [SerializeField][Header("关闭按钮")]
        private GameObject m_uiCloseBtn;
        [SerializeField][Header("取消按钮")]
        private GameObject m_uiCancelBtn;
        [SerializeField][Header("确定按钮")]
        private GameObject m_uiOkBtn;
        [SerializeField][Header("显示Tips按钮")]
        private GameObject m_ShowTipsBtn;
        [SerializeField][Header("数量")]
        private UILabel m_uiNumLabel;
        [SerializeField][Header("图标")]
        private RenlabexUISprite m_uiItemIcon;
        [SerializeField][Header("Item")]
        private UiCommonSmallItemPanel uiItemPanel;

        /// <summary>
        /// Window logic, cast once in Init; every handler below goes through it, so UiLogic must be
        /// a UiSoloBossTipsLogic or they fail.
        /// </summary>
        private RENLABEX.UI.UiSoloBossTipsLogic m_iLogic;
        /// <summary>
        /// Last bag count shown on the cell; OK and the bag handler compare against it, and Release
        /// resets it to zero.
        /// </summary>
        private int curItemCnt = 0;
        private RENLABEX.Data.ItemBaseData aData;
        /// <summary>
        /// Looks up the item data for the fixed id once and caches it; if the id is not in the
        /// dictionary, the lookup repeats on every access and returns null.
        /// </summary>
        private RENLABEX.Data.ItemBaseData aItemData
        {
            get
            {
                if (aData == null)
                {
                    RENLABEX.Data.ItemBaseData.Dict.TryGetValue(50800149, out aData);
                }
                return aData;
            }
        }
        public override void Init()
        {
            m_iLogic = UiLogic as RENLABEX.UI.UiSoloBossTipsLogic;
            var itemLogic = m_iLogic.MoudlePlay.ItemLogic;
            itemLogic.EventOnBagUpdate += OnBagUpdate;
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickClose);
            ToolsForUI.AddClickEvent(m_uiCancelBtn, OnClickCancel);
            ToolsForUI.AddClickEvent(m_uiOkBtn, OnClickOk);
            ToolsForUI.AddClickEvent(m_ShowTipsBtn, OnShowTips);
            base.Init();
        }
        public override void ShowFinished()
        {
            ShowUi();
            base.ShowFinished();
        }
        public override void Release()
        {
            curItemCnt = 0;
            var itemLogic = m_iLogic.MoudlePlay.ItemLogic;
            itemLogic.EventOnBagUpdate -= OnBagUpdate;
            base.Release();
        }

        /// <summary>
        /// Called from ShowFinished, so the cell is rebuilt with a fresh count each time the window
        /// is shown; the panel gets this window's logic before its Init runs.
        /// </summary>
        private void ShowUi()
        {
            uiItemPanel.UiLogic = UiLogic;
            uiItemPanel.Init();
            curItemCnt = m_iLogic.GetItemNumInBag();
            uiItemPanel.SetData(aItemData, curItemCnt,false,false);
        }
        #region 点击事件
        private void OnClickClose(GameObject go)
        {
            m_iLogic.Close();
        }
        private void OnClickCancel(GameObject go)
        {
            m_iLogic.Close();
        }
        private void OnClickOk(GameObject go)
        {
            // Uses the cached count instead of querying the bag, which holds because OnBagUpdate
            // keeps it in step; at zero a notice is shown and the window stays open.
            if (curItemCnt >0)
            {
                m_iLogic.ClickOkBtn();
                m_iLogic.Close();
            }
            else
            {
                m_iLogic.MoudlePlay.ShowNotice(90201208);
                return;
            }
        }
        private void OnShowTips(GameObject go)
        {
            ShowTips();
        }

        private void ShowTips()
        {
            // With no item data for the fixed id, no tips window opens.
            if (aItemData!=null)
            {
                CGameMaster.Instance.MoudlePlay.ItemLogic.ItemCommonTipsLogic.OpenWithItemData(aItemData, m_iLogic, null);
            }
        }
        #endregion
        private void OnBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            var newNum = m_iLogic.GetItemNumInBag();
            // Only the number on the cell is touched, and only when it changed, so a bag update
            // that doesn't affect this item costs one count query.
            if (newNum != curItemCnt)
            {
                curItemCnt = newNum;
                uiItemPanel.SetItemNum(curItemCnt);
            }
        }
    }
}
