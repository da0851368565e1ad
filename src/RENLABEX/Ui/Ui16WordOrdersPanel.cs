/*
 * Runs the advance stage panel: stage name labels, a bless progress bar, the cost and auto-buy
 * toggle, and a property list sub-panel. Init wires the sub-panel to the same logic, binds the
 * help button, prepares the bar effect and subscribes to the logic's auto-buy state event. Release
 * undoes those steps. The cost label and icon are shown only while auto-buy is selected. The cost
 * comes from the advance data or, outside advance operations, from the current star level.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class Ui16WordOrdersPanel : UiItemCommonPanelBase
    {
        #region property
        [SerializeField]
        [Tooltip("当前等阶坐骑name")]
        private UILabel m_uiLabelMountCurOrderName;
        [SerializeField]
        [Tooltip("当前等阶level")]
        private UILabel m_uiLabelMountCurLevel;
        [SerializeField]
        [Tooltip("进阶属性列表")]
        private Ui16WordProertyListPanel m_uiMountPropertyListPanel;
        [SerializeField]
        [Tooltip("属性列表(left)")]
        private Transform m_traPropertyList;

        [SerializeField]
        [Header("进度条")]
        private UIProgressBar theLuckBar;
        [SerializeField]
        [Header("进度条值")]
        private UILabel theLuckValue;
        [SerializeField]
        [Header("问号")]
        private GameObject theWenHao;
        [SerializeField]
        [Header("小对勾")]
        private UIToggle IsAutoBuy;
        [SerializeField]
        [Header("需要的钱数")]
        private UILabel theNeedMoney;
        [SerializeField]
        [Header("需要的钱图标")]
        private UISprite theNeedMoney_sprite;
        [SerializeField]
        [Header("进度条特效")]
        private GameObject theEffertGameObject;
        /// <summary>
        /// Taken from theEffertGameObject in Init and cleared with RemoveUiEffect in Release.
        /// </summary>
        private UiEffectLoadPanel thePanel;

        private Ui16WordUpgradeLogic m_iUiLogic;

        #endregion

        #region private

        private CLogic16Word Logic16Word
        {
            get
            {
                // Has no null check, so Init must have cached a Ui16WordUpgradeLogic first.
                return m_iUiLogic.MoudlePlay.Logic16Word;
            }
        }

        #endregion

        #region methods override

        public override void Init()
        {
            //缓存他的组件
            m_iUiLogic = UiLogic as Ui16WordUpgradeLogic;
            if (m_uiMountPropertyListPanel != null)
            {
                // The sub-panel needs the shared logic before InitLogic runs.
                m_uiMountPropertyListPanel.UiLogic = UiLogic;
                m_uiMountPropertyListPanel.InitLogic();
            }

            ToolsForUI.AddClickEvent(theWenHao, OnClickTheWenHao);

            // The bar effect starts hidden; SetTheEffertShow toggles it on.
            CommonDesigner.SetObjectVisable(theEffertGameObject, false);
            thePanel = theEffertGameObject.transform.GetComponent<UiEffectLoadPanel>();
            if (thePanel != null)
            {
                thePanel.SetEffectIdAndParent(91101388, null);
            }
            // Removing before adding keeps a single subscription even if Init runs again; Release
            // removes it.
            m_iUiLogic.EventRefreshSleectAutoState -= UpdateAutoSellState;
            m_iUiLogic.EventRefreshSleectAutoState += UpdateAutoSellState;
            base.Init();
        }

        private void OnClickTheWenHao(GameObject go)
        {
            CGameMaster.Instance.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.E91_16);
        }
        #endregion

        /// <summary>
        /// 显示信息
        /// </summary>
        /// <param name="data"></param>
        public void SetupMountInfo(C16WordAdvanceData data)
        {
            if (m_uiLabelMountCurOrderName != null)
            {
                m_uiLabelMountCurOrderName.text = data.name;
            }

            if (data != null)
            {
                // The bar is measured against this data's bless target.
                RefreshTheBarValue(data);
                //刷新等级
                if (data != null && m_uiLabelMountCurLevel != null)
                {
                    m_uiLabelMountCurLevel.gameObject.SetActive(true);
                    m_uiLabelMountCurLevel.text = data.name;
                }
            }

            E_CoinType coinType = E_CoinType.xiaoliao;
            int theNeedMoneyValue = 0;
            bool isEnough = false;
            // The cost is looked up for this stage's iId; only the coin type and amount are used
            // below.
            Logic16Word.GetCostMoneyValue_Advance(data.iId, out coinType, out theNeedMoneyValue, out isEnough);

            if (theNeedMoney != null)
            {
                // The amount is written even while hidden, so enabling auto-buy later shows the
                // right number.
                theNeedMoney.gameObject.SetActive(Logic16Word.IsSelectAutoBuy);
                theNeedMoney.text = theNeedMoneyValue.ToString();
            }
            if (theNeedMoney_sprite != null)
            {
                theNeedMoney_sprite.gameObject.SetActive(Logic16Word.IsSelectAutoBuy);

                // Only two coin types map to an item icon; any other type leaves the sprite's
                // previous icon.
                switch (coinType)
                {
                    case E_CoinType.xiaoliao:
                        {
                            SetIcon(theNeedMoney_sprite, ItemBaseData.Dict[50000002].icon);
                        }
                        break;
                    case E_CoinType.goldBar:
                        {
                            SetIcon(theNeedMoney_sprite, ItemBaseData.Dict[50000003].icon);
                        }
                        break;
                    default:
                        break;
                }
            }

            if (IsAutoBuy != null)
            {
                IsAutoBuy.value = Logic16Word.IsSelectAutoBuy;
                ToolsForUI.AddClickEvent(IsAutoBuy.gameObject, OnClickTheValue);
            }
        }

        private void OnClickTheValue(GameObject go)
        {
            // Enabling only opens a confirmation; this handler neither sets auto-use nor shows the
            // cost. Disabling hides the cost and clears the flag at once.
            if (IsAutoBuy.value == true)
            {
                //是否使用元宝确认
                m_iUiLogic.OpenSureAutoBuy();

            }
            else
            {
                if (theNeedMoney != null)
                {
                    theNeedMoney.gameObject.SetActive(false);
                }
                if (theNeedMoney_sprite != null)
                {
                    theNeedMoney_sprite.gameObject.SetActive(false);
                }

                Logic16Word.SetAutoUseMoney(false);
            }

        }

        /// <summary>
        /// 键盘是否选中了自动购买
        /// </summary>
        /// <param name="isAuto"></param>
        private void UpdateAutoSellState(bool isAuto)
        {
            if (IsAutoBuy != null)
            {
                // Syncs the toggle with the state raised by the logic, then stores the flag and
                // refreshes the cost display.
                IsAutoBuy.Set(isAuto);
            }
            Logic16Word.SetAutoUseMoney(isAuto);
            RefreshCost(isAuto);
        }

        public void RefreshCost(bool isAuto)
        {
            E_CoinType coinType = E_CoinType.xiaoliao;
            int theNeedMoneyValue = 0;
            bool isEnough = false;


            // Outside advance operations, the cost follows StarLevel. For advance operations, a
            // StarLevelData grade above 0 selects the advance data instead; for example, grade 4
            // uses Dict[4] in place of AdvanceData.
            if (Logic16Word.Cur16WordFengshuiInfo.OpType != E16WordOPType.Advance)
            {
                Logic16Word.GetCostMoneyValue(Logic16Word.Cur16WordFengshuiInfo.StarLevel, out coinType, out theNeedMoneyValue, out isEnough);
            }
            else
            {
                C16WordAdvanceData data = Logic16Word.Cur16WordFengshuiInfo.AdvanceData;
                if(Logic16Word.Cur16WordFengshuiInfo.StarLevelData.grade > 0)
                {
                    data =C16WordAdvanceData.Dict[Logic16Word.Cur16WordFengshuiInfo.StarLevelData.grade];
                }
                Logic16Word.GetCostMoneyValue_Advance(data.iId, out coinType, out theNeedMoneyValue, out isEnough);
            }

            if (theNeedMoney != null)
            {
                theNeedMoney.gameObject.SetActive(isAuto);
                theNeedMoney.text = theNeedMoneyValue.ToString();
            }
            if (theNeedMoney_sprite != null)
            {
                theNeedMoney_sprite.gameObject.SetActive(isAuto);

                switch (coinType)
                {
                    case E_CoinType.xiaoliao:
                        {
                            SetIcon(theNeedMoney_sprite, ItemBaseData.Dict[50000002].icon);
                        }
                        break;
                    case E_CoinType.goldBar:
                        {
                            SetIcon(theNeedMoney_sprite, ItemBaseData.Dict[50000003].icon);
                        }
                        break;
                    default:
                        break;
                }

            }
        }

        public void RefreshTheBarValue(C16WordAdvanceData aMountGrateData)
        {
            if (theLuckValue != null)
            {
                // Shows progress as "current / target", for example "30 / 120".
                theLuckValue.text = Logic16Word.Cur16WordFengshuiInfo.AdvanceValue + " / " + aMountGrateData.bless;
            }
            if (theLuckBar != null)
            {
                // A bless of 0 leaves the bar at its previous value instead of dividing by zero.
                // Otherwise, 30 of 120 gives 0.25.
                if (aMountGrateData.bless != 0)
                {
                    theLuckBar.value = (float)Logic16Word.Cur16WordFengshuiInfo.AdvanceValue / (float)aMountGrateData.bless;

                }
            }
        }

        public void SetTheEffertShow()
        {
            // Hiding and then showing re-enables an object that is already visible, so the effect
            // starts again.
            CommonDesigner.SetObjectVisable(theEffertGameObject, false);
            CommonDesigner.SetObjectVisable(theEffertGameObject, true);
        }

        #region 阶-属性表现

        public void SetupOrderPanel(C16WordAdvanceData data)
        {
            if (m_uiMountPropertyListPanel != null)
            {
                m_uiMountPropertyListPanel.Setup(data);
            }
        }
        public void RefreshMaterial(C16WordAdvanceData aMountGrateData)
        {
            if (m_uiMountPropertyListPanel != null)
            {
                m_uiMountPropertyListPanel.RefreshMountMaterial(aMountGrateData);
            }
        }
        #endregion

        public override void Release()
        {
            if (thePanel != null)
            {
                // Teardown mirrors Init: the loaded effect is removed, the sub-panel is released
                // and the event handler is detached.
                thePanel.RemoveUiEffect();
            }
            if (m_uiMountPropertyListPanel != null)
            {
                m_uiMountPropertyListPanel.Release();
            }
            m_iUiLogic.EventRefreshSleectAutoState -= UpdateAutoSellState;

            base.Release();
        }
    }
}
