/*
 * Fills the grade-advance section of the mount spirit panel: current and next grade names, the
 * mount icon, a bless progress bar toward the next grade, and the cost and toggle for auto-buy. A
 * nested property list panel receives the grade data. Init shares UiLogic with that list, prepares
 * the hidden progress effect and subscribes UpdateAutoSellState to the animal logic's
 * OnNotifyAutoSelectedSell; Release removes that subscription, so the two calls must be paired.
 * The auto-buy toggle mirrors LogicMount.IsSpiritSelected. Ticking it calls OpenSureSell,
 * unticking clears the flag directly, and the event handler sets the toggle, flag and cost from
 * its argument.
 */
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiMountSpiritOrderPanel : UiItemCommonPanelBase
    {
        //改变坐骑名称
        [SerializeField]
        [Tooltip("当前等阶坐骑name")]
        private UILabel m_uiLabelMountCurOrderName;

        //改变等级
        [SerializeField]
        [Tooltip("当前等阶level")]
        private UILabel m_uiLabelMountCurLevel;

        //下一坐骑名称
        [SerializeField]
        [Tooltip("下等阶坐骑name")]
        private UILabel m_uiLabelMountNextOrderName;

        //下一坐骑等级
        [SerializeField]
        [Tooltip("下等阶level")]
        private UILabel m_uiLabelMountNextLevel;

        //进阶属性列表
        [SerializeField]
        [Tooltip("进阶属性列表")]
        private UiMountSpiritProertyListPanel m_uiMountSpiritPropertyListPanel;

        [SerializeField]
        [Tooltip("属性列表(left)")]
        private Transform m_traPropertyList;

        //坐骑图片(left)
        [SerializeField]
        [Tooltip("坐骑icon")]
        private RenlabexUISprite m_uiSpriteMountIcon;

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
        /// The effect loader on theEffertGameObject, fetched in Init and told to remove its effect
        /// in Release.
        /// </summary>
        private UiEffectLoadPanel thePanel;

        public override void Init()
        {
            if (m_traPropertyList != null)
            {
                // Moves the property list onto the same layer as the top 2D UI camera.
                CEngineTools.ChangeLayer(m_traPropertyList.transform,
                    BomberUiManager.Instance.Camera2DTop.gameObject.layer);
            }

            if (m_uiMountSpiritPropertyListPanel!= null)
            {
                // The list panel gets this panel's logic before InitLogic, so that it initialises
                // against the same UiMountSpiritAnimalLogic.
                m_uiMountSpiritPropertyListPanel.UiLogic = UiLogic;
                m_uiMountSpiritPropertyListPanel.InitLogic();
            }

            theWenHao.AddClickEvent(OnClickTheWenHao);


            // The progress effect starts hidden and is shown later by SetTheEffertShow; its effect
            // id is assigned straight after.
            CommonDesigner.SetObjectVisable(theEffertGameObject, false);
            thePanel = theEffertGameObject.transform.GetComponent<UiEffectLoadPanel>();
            thePanel.SetEffectIdAndParent(91101388);

            var animalLogic = (UiMountSpiritAnimalLogic)UiLogic;
            // The handler stays registered until Release removes it; without that removal the
            // logic would keep calling into a released panel.
            animalLogic.OnNotifyAutoSelectedSell += UpdateAutoSellState;
            base.Init();
        }


        private void OnClickTheWenHao(GameObject go)
        {
            // Opens the shared explanation window using a fixed explanation id.
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.UICommonExplainLogic.Open(95000046);
        }

        //设置坐骑信息
        public void SetupMountInfo(int nMountId, int nGrateId)
        {
            // Reused for both the current and the next lookup by mount id; if the mount is
            // missing, the names stay unchanged and the icon is skipped.
            MountBaseData mountBaseData = null;
            
            #region 当前等阶坐骑
            if (AData<MountBaseData>.Dict.TryGetValue(nMountId, out mountBaseData))
            {
                if (m_uiLabelMountCurOrderName != null)
                {
                    m_uiLabelMountCurOrderName.text = mountBaseData.name;
                }    
            }

            if (null != m_uiSpriteMountIcon && mountBaseData !=null)
            {
                SetIcon(m_uiSpriteMountIcon, mountBaseData.icon);
            }
            
            // A grade id of 0 hides the current level label and skips the bless bar; otherwise the
            // bar measures progress toward grade nGrateId + 1.
            if (nGrateId != 0)
            {
               
               
                MountBaseSpiritGradeData mountGrateData = AData<MountBaseSpiritGradeData>.Dict[nGrateId];
                if (AData<MountBaseSpiritGradeData>.Dict.ContainsKey(nGrateId+1))
                {

                    MountBaseSpiritGradeData mountGrateData1 = AData<MountBaseSpiritGradeData>.Dict[nGrateId+1];
                    if (mountGrateData1 != null)
                    {
                        RefreshTheBarValue(mountGrateData1);
                    }
                }
                

                if (mountGrateData != null && m_uiLabelMountCurLevel != null)
                {
                    m_uiLabelMountCurLevel.gameObject.SetActive(true);
                    m_uiLabelMountCurLevel.text = mountGrateData.GradeName;
                }
            }
            else
            {
                if(m_uiLabelMountCurLevel != null)
                    m_uiLabelMountCurLevel.gameObject.SetActive(false);
            }
            #endregion
            #region 下一阶坐骑
            // The next-grade name comes from the same mount id as the current one; only the grade
            // label below differs between the two sides.
            if (AData<MountBaseData>.Dict.TryGetValue(nMountId, out mountBaseData))
            {
                if (m_uiLabelMountNextOrderName != null && null != m_uiLabelMountNextOrderName)
                {
                    m_uiLabelMountNextOrderName.text = mountBaseData.name;
                }
            }

            
            MountBaseSpiritGradeData mountGrateData2 = AData<MountBaseSpiritGradeData>.Dict[nGrateId+1];
            if (mountGrateData2 != null && null != m_uiLabelMountNextLevel)
            {
                m_uiLabelMountNextLevel.text = mountGrateData2.GradeName;
            }
            #endregion


            #region 需要钱的数量

            E_CoinType moneytype = E_CoinType.CoinType_Coin;
            int cost = 0;
            bool is_over = false;
            // The cost is asked for the grade after LogicMount's own MountSpiritGradeId, not the
            // nGrateId argument.
            CGameMaster.Instance.MoudlePlay.LogicMount.GetCostMoneyValue_orders_Spirit(
                CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.MountSpiritGradeId + 1, out moneytype,
                out cost, out is_over);

            if (theNeedMoney != null)
            {
                // The cost amount and icon are visible only while auto-buy is selected.
                theNeedMoney.gameObject.SetActive(CGameMaster.Instance.MoudlePlay.LogicMount.IsSpiritSelected);

                theNeedMoney.text = cost.ToString();
            }

            if (theNeedMoney_sprite != null)
            {
                theNeedMoney_sprite.gameObject.SetActive(CGameMaster.Instance.MoudlePlay.LogicMount.IsSpiritSelected);
                // Coin and diamond costs take their icons from fixed item entries; any other coin
                // type leaves the sprite's icon unchanged.
                switch (moneytype)
                {
                    case E_CoinType.CoinType_Coin:
                        SetIcon(theNeedMoney_sprite,
                            AData<ItemBaseData>.Dict[50000002].icon);
                        break;

                    case E_CoinType.CoinType_Diamond:
                        SetIcon(theNeedMoney_sprite,
                            AData<ItemBaseData>.Dict[50000003].icon);
                        break;
                }
            }

           
            #endregion

            #region 是否需要自动购买


            if (IsAutoBuy != null)
            {
                // The toggle is set from the stored flag each time the info is rebuilt.
                IsAutoBuy.value = CGameMaster.Instance.MoudlePlay.LogicMount.IsSpiritSelected;
                IsAutoBuy.gameObject.AddClickEvent(OnClickTheValue);
            }
            #endregion
        }

        /// <summary>
        /// Reads the toggle after the click: ticked asks the logic to OpenSureSell and leaves the
        /// flag alone; unticked hides the cost and clears the flag.
        /// </summary>
        private void OnClickTheValue(GameObject go)
        {
            if (IsAutoBuy.value)
            {
                ((UiMountSpiritAnimalLogic)UiLogic).OpenSureSell();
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

                CGameMaster.Instance.MoudlePlay.LogicMount.IsSpiritSelected = false;
            }
        }

        /// <summary>
        /// Applies the value pushed by the animal logic's event, writing it to the toggle and the
        /// flag, then recomputes the cost shown.
        /// </summary>
        private void UpdateAutoSellState(bool isAuto)
        {
            if (IsAutoBuy != null)
            {
                IsAutoBuy.Set(isAuto);
            }
            CGameMaster.Instance.MoudlePlay.LogicMount.IsSpiritSelected = isAuto;
            {

                E_CoinType moneytype = E_CoinType.CoinType_Coin;
                int cost = 0;
                bool is_over = false;
                // The Orders upgrade type costs the next grade by grade id; every other type costs
                // the current spirit level by MountSpiritStatrID.
                if (CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.curUpSpiritType != EMountSpiritUpgrateType.Orders)
                {

                    CGameMaster.Instance.MoudlePlay.LogicMount.GetCostMoneyValue_Spirit(
                        CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.MountSpiritStatrID, out moneytype,
                        out cost, out is_over);
                }
                else
                {
                    CGameMaster.Instance.MoudlePlay.LogicMount.GetCostMoneyValue_orders_Spirit(
                        CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.MountSpiritGradeId + 1, out moneytype,
                        out cost, out is_over);
                }
                if (theNeedMoney != null)
                {
                    theNeedMoney.gameObject.SetActive(isAuto);

                    theNeedMoney.text = cost.ToString();
                }

                if (theNeedMoney_sprite != null)
                {
                    theNeedMoney_sprite.gameObject.SetActive(isAuto);
                    switch (moneytype)
                    {
                        case E_CoinType.CoinType_Coin:
                            SetIcon(theNeedMoney_sprite, AData<ItemBaseData>.Dict[50000002].icon);
                            break;
                        case E_CoinType.CoinType_Diamond:
                            SetIcon(theNeedMoney_sprite,
                                AData<ItemBaseData>.Dict[50000003].icon);
                            break;
                    }
                }
               
            }
        }

        /// <summary>
        /// Example: a current bless of 30 and a requirement of 120 give the label "30 / 120" and a
        /// bar value of 0.25. A requirement of 0 leaves the bar unchanged, which avoids dividing by
        /// zero.
        /// </summary>
        public void RefreshTheBarValue(MountBaseSpiritGradeData aMountGrateData)
        {
            if (theLuckValue != null)
            {
                theLuckValue.text = CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.CurSpiritBlessValue + " / " +
                                    aMountGrateData.bless;
            }

            if (theLuckBar != null && aMountGrateData.bless != 0)
            {
                theLuckBar.value = CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.CurSpiritBlessValue / (float)aMountGrateData.bless;
            }
        }

        /// <summary>
        /// Hiding and then showing means the effect object is activated again even when it was
        /// already visible.
        /// </summary>
        public void SetTheEffertShow()
        {
            CommonDesigner.SetObjectVisable(theEffertGameObject, false);
            CommonDesigner.SetObjectVisable(theEffertGameObject, true);
        }


        /// <summary>
        /// Passes the grade to the property list; null data or a missing list does nothing.
        /// </summary>
        public void SetupOrderPanel(MountBaseSpiritGradeData aMountGrateData)
        {
            if (aMountGrateData != null && m_uiMountSpiritPropertyListPanel != null)
            {

                    m_uiMountSpiritPropertyListPanel.Setup(aMountGrateData);
                
            }
        }

        /// <summary>
        /// Forwards the grade's material data to the property list without checking the data
        /// itself.
        /// </summary>
        public void RefreshMaterial(MountBaseSpiritGradeData aMountGrateData)
        {
            if (m_uiMountSpiritPropertyListPanel != null)
            {
                 m_uiMountSpiritPropertyListPanel.RefreshMountMaterial(aMountGrateData);
             
            }
        }

        /// <summary>
        /// Hides or shows the toggle together with the parent of the cost label, which holds the
        /// whole cost group.
        /// </summary>
        public void SetAutoBuyActive(bool bIsActive)
        {
            IsAutoBuy.gameObject.SetActive(bIsActive);
            theNeedMoney.transform.parent.gameObject.SetActive(bIsActive);
        }

        /// <summary>
        /// Undoes Init: removes the progress effect, releases the property list and unsubscribes
        /// from the auto-sell event before the base release.
        /// </summary>
        public override void Release()
        {
            thePanel.RemoveUiEffect();
            if (m_uiMountSpiritPropertyListPanel != null)
            {
                m_uiMountSpiritPropertyListPanel.Release();
            }
            var animalLogic = (UiMountSpiritAnimalLogic)UiLogic;
            animalLogic.OnNotifyAutoSelectedSell -= UpdateAutoSellState;
            base.Release();
        }
    }
}
