/*
 * Builds the footmark grade-advancement view: current and next footmark names, grade names, the
 * icon, the advancement cost and an auto-buy toggle. Init gives the property list panel the same
 * UiLogic, hides the effect object and subscribes UpdateAutoSellState to the
 * UiFootMarkUpgradeLogic event; Release undoes the effect and that subscription. SetupFootMarkInfo
 * fills the labels from the FootMarkData and FootMarkGradeData tables, using the given ids and the
 * ids one above them, and reads the cost from LogicFootMark. The toggle click and the logic event
 * both write LogicFootMark.IsSelected, and that flag decides whether the cost label and coin icon
 * are visible.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiFootMarkGradePanel:UiItemCommonPanelBase
    {
        [SerializeField]
        [Tooltip("当前等阶足迹名字")]
        private UILabel m_uiLabelFootMarkCurOrderName;

        [SerializeField]
        [Tooltip("当前等阶level")]
        private UILabel m_uiLabelFootMarkCurLevel;

        /// <summary>
        /// Despite the tooltip, this receives the name of the FootMarkData entry whose id is one
        /// above the displayed footmark.
        /// </summary>
        [SerializeField]
        [Tooltip("下等阶坐骑name")]
        private UILabel m_uiLabelFootMarkNextOrderName;

        [SerializeField]
        [Tooltip("下等阶level")]
        private UILabel m_uiLabelFootMarkNextLevel;

        /// <summary>
        /// Shares this panel's UiLogic. It is filled through SetupOrderPanel and RefreshMaterial
        /// and released together with this panel.
        /// </summary>
        [SerializeField]
        [Tooltip("进阶属性列表")]
        private UiFootMarkPropertyListPanel m_uiFootMarkPropertyListPanel;

        /// <summary>
        /// Moved onto the layer of the top 2D camera during Init.
        /// </summary>
        [SerializeField]
        [Tooltip("属性列表(left)")]
        private Transform m_traPropertyList;

        [SerializeField]
        [Tooltip("坐骑icon")]
        private RenlabexUISprite m_uiSpriteFootMarkIcon;
        //进度条
        [SerializeField]
        [Header("进度条")]
        UIProgressBar theLuckBar;

        /// <summary>
        /// 进度条值
        /// </summary>
        [SerializeField]
        [Header("进度条值")]
        UILabel theLuckValue;

        /// <summary>
        /// 问号
        /// </summary>
        [SerializeField]
        [Header("问号")]
        GameObject theWenHao;

        /// <summary>
        /// Its checked state mirrors LogicFootMark.IsSelected, which is set both here and from the
        /// upgrade logic's event.
        /// </summary>
        [SerializeField]
        [Header("小对勾")]
        UIToggle IsAutoBuy;


        /// <summary>
        /// Shown only while auto-buy is selected; the text is the cost number returned by
        /// LogicFootMark.
        /// </summary>
        [SerializeField]
        [Header("需要的钱数")]
        UILabel theNeedMoney;
        [SerializeField]
        [Header("需要的钱图标")]
        UISprite theNeedMoney_sprite;

        [SerializeField]
        [Header("进度条特效")]
        GameObject theEffertGameObject;

        /// <summary>
        /// The UiEffectLoadPanel on theEffertGameObject. It is fetched in Init and used again in
        /// Release, so both methods need that component to be present.
        /// </summary>
        UiEffectLoadPanel thePanel;




        /// <summary>
        /// The cast of UiLogic to UiFootMarkUpgradeLogic is explicit, so this panel only works
        /// under that logic type. base.Init runs after the child panel and the event are wired.
        /// </summary>
        public override void Init()
        {
            if (m_traPropertyList != null)
                CEngineTools.ChangeLayer(m_traPropertyList.transform, BomberUiManager.Instance.Camera2DTop.gameObject.layer);

            if (m_uiFootMarkPropertyListPanel != null)
            {
                m_uiFootMarkPropertyListPanel.UiLogic = UiLogic;
                // UiLogic must be assigned before InitLogic so that the child panel initialises
                // against this panel's logic.
                m_uiFootMarkPropertyListPanel.InitLogic();
            }

            ToolsForUI.AddClickEvent(theWenHao, OnClickTheWenHao);

            //特效初始化
            CommonDesigner.SetObjectVisable(theEffertGameObject, false);
            // The effect object is hidden first and only shown later through SetTheEffertShow.
            thePanel = theEffertGameObject.transform.GetComponent<UiEffectLoadPanel>();
            thePanel.SetEffectIdAndParent(91101388);

            UiFootMarkUpgradeLogic uiFootMarkUpgradeLogic = (UiFootMarkUpgradeLogic)UiLogic;
            // Removing the handler before adding it keeps exactly one subscription if Init runs
            // more than once.
            uiFootMarkUpgradeLogic.EventRefreshSelectAutoState -= UpdateAutoSellState;
            uiFootMarkUpgradeLogic.EventRefreshSelectAutoState += UpdateAutoSellState;

            base.Init();
        }

        private void OnClickTheWenHao(GameObject go)
        {
            CGameMaster.Instance.MoudlePlay.UICommonExplainLogic.Open(95000046);
        }

        /// <summary>
        /// Worked example: with nFootMarkId 5 and nGrateId 3, the current name comes from
        /// FootMarkData 5 and the next name from 6. The current level comes from grade 3, and the
        /// next level and bar from grade 4. With nGrateId 0 the current level label is hidden, but
        /// grade 1 is still looked up as the next grade.
        /// </summary>
        public void SetupFootMarkInfo(int nFootMarkId, int nGrateId)
        {
            FootMarkData aCurData = null;
            if (AData<FootMarkData>.Dict.TryGetValue(nFootMarkId, out aCurData))
            {
                if (m_uiLabelFootMarkCurOrderName != null)
                    m_uiLabelFootMarkCurOrderName.text = CTools.GetTextByStrID(aCurData.name_id);
            }

            // The icon is set only when the current footmark entry was found. Otherwise the
            // previous sprite stays.
            if (m_uiSpriteFootMarkIcon != null && aCurData != null)
            {
                SetIcon(m_uiSpriteFootMarkIcon, aCurData.pic_id);
            }

            if (nGrateId != 0)
            {
                // Unlike the TryGetValue lookups, this indexer assumes nGrateId has an entry.
                FootMarkGradeData aFootMarkGradeData = AData<FootMarkGradeData>.Dict[nGrateId];
                if (AData<FootMarkGradeData>.Dict.ContainsKey(nGrateId + 1))
                {
                    FootMarkGradeData aFutureFootMarkGradeData = AData<FootMarkGradeData>.Dict[nGrateId + 1];
                    if (aFutureFootMarkGradeData != null)
                    {
                        RefreshTheBarValue(aFutureFootMarkGradeData);
                    }
                }

                if (aFootMarkGradeData != null)
                {
                    if (m_uiLabelFootMarkCurLevel != null)
                    {
                        m_uiLabelFootMarkCurLevel.gameObject.SetActive(true);
                        m_uiLabelFootMarkCurLevel.text = CTools.GetTextByStrID(aFootMarkGradeData.name_id);
                    }
                }
            }
            else
            {
                if (m_uiLabelFootMarkCurLevel != null)
                {
                    m_uiLabelFootMarkCurLevel.gameObject.SetActive(false);
                }
            }

            FootMarkData aNextData = null;
            // When no entry exists for nFootMarkId + 1, the next-name label keeps whatever text it
            // already had.
            if (AData<FootMarkData>.Dict.TryGetValue(nFootMarkId + 1, out aNextData))
            {
                if (m_uiLabelFootMarkNextOrderName != null)
                    m_uiLabelFootMarkNextOrderName.text = CTools.GetTextByStrID(aNextData.name_id);
            }

            FootMarkGradeData aNextFootMarkGradeData = null;
            // Like the next name, the next level label is left unchanged when grade nGrateId + 1
            // is missing.
            AData<FootMarkGradeData>.Dict.TryGetValue(nGrateId + 1, out aNextFootMarkGradeData);
            if (aNextFootMarkGradeData != null)
            {
                if (m_uiLabelFootMarkNextLevel != null)
                {
                    m_uiLabelFootMarkNextLevel.text = CTools.GetTextByStrID(aNextFootMarkGradeData.name_id);
                }
            }

            E_CoinType eCoinType = E_CoinType.Gold;
            int nCostMoney = 0;
            bool bNotEnough = false;
            // The cost always comes from the order-advancement formula at the system's CurGrade +
            // 1, not from the nGrateId argument.
            CGameMaster.Instance.MoudlePlay.LogicFootMark.GetCostMoneyValue_orders(CGameMaster.Instance.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurGrade + 1, out eCoinType, out nCostMoney, out bNotEnough);
            if (theNeedMoney != null)
            {
                theNeedMoney.gameObject.SetActive(CGameMaster.Instance.MoudlePlay.LogicFootMark.IsSelected);
                theNeedMoney.text = nCostMoney.ToString();
            }
            if (theNeedMoney_sprite != null)
            {
                theNeedMoney_sprite.gameObject.SetActive(CGameMaster.Instance.MoudlePlay.LogicFootMark.IsSelected);
                // Only Gold and UsedPoint change the coin icon, each taken from a fixed
                // ItemBaseData entry. Any other coin type leaves the previous sprite.
                switch (eCoinType)
                {
                    case E_CoinType.Gold:
                        SetIcon(theNeedMoney_sprite, AData<ItemBaseData>.Dict[50000002].icon);
                        break;
                    case E_CoinType.UsedPoint:
                        SetIcon(theNeedMoney_sprite, AData<ItemBaseData>.Dict[50000003].icon);
                        break;
                    default:
                        break;
                }
            }
            if (IsAutoBuy != null)
            {
                IsAutoBuy.value = CGameMaster.Instance.MoudlePlay.LogicFootMark.IsSelected;
                // The click handler is registered again on every call to SetupFootMarkInfo.
                ToolsForUI.AddClickEvent(IsAutoBuy.gameObject, OnClickTheValue);
            }
        }

        void OnClickTheValue(GameObject go)
        {
            // IsAutoBuy.value is read after the click has toggled it. Checking it only asks the
            // logic to open the auto-sell flow and does not set IsSelected here. Unchecking hides
            // the cost and clears the flag directly.
            if (IsAutoBuy.value)
            {
                UiFootMarkUpgradeLogic aLogic = (UiFootMarkUpgradeLogic)UiLogic;
                aLogic.OpenAutoSell();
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

                CGameMaster.Instance.MoudlePlay.LogicFootMark.IsSelected = false;
            }
        }

        /// <summary>
        /// 更新自动购买状态
        /// </summary>
        private void UpdateAutoSellState(bool isAuto)
        {
            // Handler for EventRefreshSelectAutoState. It sets the toggle and IsSelected to
            // isAuto, then recomputes the cost so that the label matches the current upgrade type.
            if (IsAutoBuy != null)
            {
                IsAutoBuy.Set(isAuto);
            }
            CGameMaster.Instance.MoudlePlay.LogicFootMark.IsSelected = isAuto;

            E_CoinType eCoinType = E_CoinType.Gold;
            int nCostMoney = 0;
            bool bNotEnough = false;
            // Upgrade types other than OrdersJinjie are costed by CurLevel through
            // GetCostMoneyValue. OrdersJinjie is costed by CurGrade + 1 through the orders
            // variant, the same rule SetupFootMarkInfo uses.
            if (CGameMaster.Instance.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurGradeType != EFootMarkUpgradeType.OrdersJinjie)
            {
                CGameMaster.Instance.MoudlePlay.LogicFootMark.GetCostMoneyValue(CGameMaster.Instance.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurLevel, out eCoinType, out nCostMoney, out bNotEnough);
            }
            else
            {
                CGameMaster.Instance.MoudlePlay.LogicFootMark.GetCostMoneyValue_orders(CGameMaster.Instance.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurGrade + 1, out eCoinType, out nCostMoney, out bNotEnough);
            }
            if (theNeedMoney != null)
            {
                theNeedMoney.gameObject.SetActive(isAuto);
                theNeedMoney.text = nCostMoney.ToString();
            }
            if (theNeedMoney_sprite != null)
            {
                theNeedMoney_sprite.gameObject.SetActive(isAuto);
                switch (eCoinType)
                {
                    case E_CoinType.Gold:
                        SetIcon(theNeedMoney_sprite, AData<ItemBaseData>.Dict[50000002].icon);
                        break;
                    case E_CoinType.UsedPoint:
                        SetIcon(theNeedMoney_sprite, AData<ItemBaseData>.Dict[50000003].icon);
                        break;
                    default:
                        break;
                }
            }
        }

        public void RefreshTheBarValue(FootMarkGradeData aFootMarkGradeData)
        {
            theLuckValue.text = "0";
        }

        /// <summary>
        /// 脱壳的时候显示特效
        /// </summary>
        public void SetTheEffertShow()
        {
            // Turning the object off before turning it on puts it through an off/on cycle on each
            // call, even when it is already visible.
            CommonDesigner.SetObjectVisable(theEffertGameObject, false);
            CommonDesigner.SetObjectVisable(theEffertGameObject, true);
        }

        public void SetupOrderPanel(FootMarkGradeData aFootMarkGradeData)
        {
            // Null grade data leaves the property list unchanged.
            if (aFootMarkGradeData != null)
            {
                if (m_uiFootMarkPropertyListPanel != null)
                {
                    m_uiFootMarkPropertyListPanel.Setup(aFootMarkGradeData);
                }
            }
        }

        public void RefreshMaterial(FootMarkGradeData aFootMarkGradeData)
        {
            if (m_uiFootMarkPropertyListPanel != null)
            {
                m_uiFootMarkPropertyListPanel.RefreshFootMarkMaterial(aFootMarkGradeData);
            }
        }

        /// <summary>
        /// Release removes the effect, releases the child panel, then drops the event subscription
        /// before base.Release. It relies on thePanel having been set by Init.
        /// </summary>
        public override void Release()
        {
            thePanel.RemoveUiEffect();
            if (m_uiFootMarkPropertyListPanel != null)
            {
                m_uiFootMarkPropertyListPanel.Release();
            }
            UiFootMarkUpgradeLogic uiFootMarkUpgradeLogic = (UiFootMarkUpgradeLogic)UiLogic;
            uiFootMarkUpgradeLogic.EventRefreshSelectAutoState -= UpdateAutoSellState;
            base.Release();
        }




    }
}
