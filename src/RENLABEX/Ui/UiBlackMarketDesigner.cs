/*
 * Main black-market window hosting three modules (buy, sell and Taobao) behind three toggles.
 * ShowFinished takes the UiBlackMarketLogic and initialises each module. It then wires every
 * toggle to OnChangeToggle, turns on the toggle matching the logic's m_eBlackMarketType and
 * activates the matching module. Last, it schedules a one-shot callback that selects the item the
 * screen was opened for. OnChangeToggle writes the active tab back into m_eBlackMarketType on the
 * logic the modules share. Release frees the modules and red-point panel and closes the
 * item-compare background.
 */
using UnityEngine;

///////////////////////////////////////////////////////////////////
//
// purpose : 黑市designer
//
///////////////////////////////////////////////////////////////////
namespace RENLABEX.Ui
{
    /// <summary>
    /// 黑市界面designer
    /// </summary>
    public class UiBlackMarketDesigner : NGUIDesignerBase
    {
        #region Datas

        /// <summary>
        /// Taken from UiLogic in ShowFinished, and used by Release and by every toggle handler, so
        /// ShowFinished has to run before them.
        /// </summary>
        private UiBlackMarketLogic m_iLogic;

        /// <summary>
        /// 帮助按钮
        /// </summary>
        [SerializeField, Header("帮助按钮")]
        private GameObject m_TipBtn;

        /// <summary>
        /// 购买模块(包括搜索，筛选)
        /// </summary>
        [SerializeField, Tooltip("购买模块")]
        private BlackMarketBuyMoudle m_aBuyModle;

        /// <summary>
        /// 出售模块
        /// </summary>
        [SerializeField, Tooltip("出售模块")]
        private BlackMarketSellMoudle m_aSellMoudle;

        /// <summary>
        /// 淘宝模块(包括搜索，筛选)
        /// </summary>
        [SerializeField, Tooltip("淘宝模块")]
        private BlackMarketBuyMoudle m_aTaobaoModle;

        /// <summary>
        /// 购买按钮
        /// </summary>
        [SerializeField, Tooltip("购买页签")]
        private UIToggle m_aBuyToggle;

        /// <summary>
        /// 出售按钮
        /// </summary>
        [SerializeField, Tooltip("出售页签")]
        private UIToggle m_aSellToggle;

        [SerializeField, Tooltip("淘宝页签")]
        private UIToggle m_aTaoBaoToggle;

        private UiCommonRedPointPanel m_aRedPointPanel;
        #endregion

        #region Methods

        public override void ShowFinished()
        {
            base.ShowFinished();

            m_iLogic = UiLogic as UiBlackMarketLogic;

            ToolsForUI.AddClickEvent(m_TipBtn, this.ClickTip);

            if (m_aBuyModle != null)
            {
                m_aBuyModle.Init(m_iLogic, E_BlackMarketType.Buy);
            }

            if (m_aSellMoudle != null)
            {
                // The sell module gets the enum's default value instead of an explicit type.
                m_aSellMoudle.Init(m_iLogic, default(E_BlackMarketType));
            }

            if (m_aTaobaoModle != null)
            {
                m_aTaobaoModle.Init(m_iLogic, E_BlackMarketType.Taobao);
            }

            if (m_aSellToggle != null)
            {
                UIEventListener.Get(m_aSellToggle.gameObject).onClick = OnChangeToggle;

                // startsActive is cleared on each toggle so that only the one chosen below from
                // m_eBlackMarketType is turned on.
                m_aSellToggle.startsActive = false;
            }

            if (m_aBuyToggle != null)
            {
                UIEventListener.Get(m_aBuyToggle.gameObject).onClick = OnChangeToggle;

                m_aBuyToggle.startsActive = false;
            }

            if (m_aTaoBaoToggle != null)
            {
                UIEventListener.Get(m_aTaoBaoToggle.gameObject).onClick = OnChangeToggle;

                m_aTaoBaoToggle.startsActive = false;
            }

            UIToggle tog = null;

            // Sell and Taobao pick their own toggles; any other type, Buy included, falls back to
            // the buy toggle.
            if (m_iLogic.m_eBlackMarketType == E_BlackMarketType.Sell)
            {
                tog = m_aSellToggle;
            }
            else if (m_iLogic.m_eBlackMarketType == E_BlackMarketType.Taobao)
            {
                tog = m_aTaoBaoToggle;
            }
            else
            {
                tog = m_aBuyToggle;
            }

            if (tog != null)
            {
                tog.Set(true);
            }

            // Activates the module for the toggle just set, since the listeners above only react
            // to clicks.
            OnChangeToggle(null);

            SetRedPoint();


            //策划配置如此,不要在延时了
            TimeCallBack.BeginForNormalCallBack(this, 0, (obj) =>
            {
                // Skips selection when the logic has been cleared by the time this callback runs.
                if (m_iLogic == null)
                {
                    return;
                }

                // 做点击某个物品的操作
                if (m_iLogic.m_eBlackMarketType == E_BlackMarketType.Buy &&
                     m_aBuyModle != null)
                {
                    // Buy and Taobao select by OpenSceneSelectItemID; the sell module uses
                    // OpenSceneSelectItemSpriteId instead, and only when it is not empty.
                    m_aBuyModle.ChangeSelectItem(m_iLogic.OpenSceneSelectItemID);
                }
                else if (m_iLogic.m_eBlackMarketType == E_BlackMarketType.Taobao &&
                        m_aTaobaoModle != null)
                {
                    m_aTaobaoModle.ChangeSelectItem(m_iLogic.OpenSceneSelectItemID);
                }
                else if (m_iLogic.m_eBlackMarketType == E_BlackMarketType.Sell &&
                        m_aSellMoudle != null &&
                        string.IsNullOrEmpty(m_iLogic.OpenSceneSelectItemSpriteId) == false)
                {
                    m_aSellMoudle.ChangeSelectItem(m_iLogic.OpenSceneSelectItemSpriteId);
                }

            }, TimeCallBack.E_Style.E_Style_Once);
        }

        private void SetRedPoint()
        {
            if (m_aSellToggle == null)
            {
                return;
            }

            // The red-point panel sits on the sell toggle's object; it is kept so Release can free
            // it, and its state is set to off.
            m_aRedPointPanel = m_aSellToggle.GetComponent<UiCommonRedPointPanel>();

            if (m_aRedPointPanel == null)
            {
                return;
            }

            m_aRedPointPanel.RedPointStateChange(false);
        }

        public override void Release()
        {
            if (m_aBuyModle != null)
            {
                m_aBuyModle.Realease();
            }

            if (m_aSellMoudle != null)
            {
                m_aSellMoudle.Realease();
            }

            if (m_aTaobaoModle != null)
            {
                m_aTaobaoModle.Realease();
            }
            if (m_aRedPointPanel != null)
            {
                m_aRedPointPanel.Release(true);
            }

            // Closes the item-compare background window together with the market.
            m_iLogic.MoudlePlay.ItemCompareDiffBackgroundLogic.Close();

            base.Release();
        }

        #endregion

        /// <summary>
        /// 页签切换listener
        /// </summary>
        private void OnChangeToggle(GameObject objToggle = null)
        {
            if (m_aBuyModle != null)
            {
                // A module whose toggle is missing counts as active. Modules are checked in the
                // order buy, sell, Taobao, so if several are active the last one sets
                // m_eBlackMarketType.
                bool bActive = (m_aBuyToggle == null || m_aBuyToggle.value);

                if (bActive)
                {
                    m_iLogic.m_eBlackMarketType = E_BlackMarketType.Buy;
                }

                // The base SetActive acts only on a real change, so switching to this tab re-runs
                // the module's Init with the logic.
                m_aBuyModle.SetActive(bActive);
            }

            if (m_aSellMoudle != null)
            {
                bool bActive = (m_aSellToggle == null || m_aSellToggle.value);

                if (bActive)
                {
                    m_iLogic.m_eBlackMarketType = E_BlackMarketType.Sell;
                }

                m_aSellMoudle.SetActive(m_aSellToggle == null || m_aSellToggle.value);
            }

            if (m_aTaobaoModle != null)
            {
                bool bActive = (m_aTaoBaoToggle == null || m_aTaoBaoToggle.value);

                if (bActive)
                {
                    m_iLogic.m_eBlackMarketType = E_BlackMarketType.Taobao;
                }

                m_aTaobaoModle.SetActive(m_aTaoBaoToggle == null || m_aTaoBaoToggle.value);
            }
        }

        private void ClickTip(GameObject go)
        {
            m_iLogic.OpenTip();
        }
    }
}
