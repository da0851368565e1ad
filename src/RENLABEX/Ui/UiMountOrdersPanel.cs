/*
 * Drives the mount grade-advance screen from the current mount and grade ids and the shared
 * LogicMount state. Init hands the screen's logic to the property list child, wires the help icon,
 * hides the progress effect and subscribes to the logic's auto-state event. SetupMountInfo then
 * fills the current and next names, the bless bar and the auto-buy cost. Toggle clicks and that
 * event both keep LogicMount.IsSelected, the toggle, the cost label and its coin icon in step.
 * Release must follow Init, since it uses the effect loader Init fetched and removes the same
 * event handler.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;
using UnityEngine.UI;

namespace RENLABEX.Ui
{
	//---------------------------------------进化界面
    public class UiMountOrdersPanel : UiItemCommonPanelBase
    {
        #region member

        [SerializeField]
        [Tooltip("当前等阶坐骑name")]
        private UILabel m_uiLabelMountCurOrderName;

        [SerializeField]
        [Tooltip("当前等阶level")]
        private UILabel m_uiLabelMountCurLevel;

        [SerializeField]
        [Tooltip("下等阶坐骑name")]
        private UILabel m_uiLabelMountNextOrderName;

        [SerializeField]
        [Tooltip("下等阶level")]
        private UILabel m_uiLabelMountNextLevel;

        [SerializeField]
        [Tooltip("进阶属性列表")]
        private UiMountProertyListPanel m_uiMountPropertyListPanel;

        [SerializeField]
        [Tooltip("属性列表(left)")]
        private Transform m_traPropertyList;

        [SerializeField]
        [Tooltip("坐骑icon")]
        private RenlabexUISprite m_uiSpriteMountIcon;

        /// <summary>
        /// Filled by RefreshTheBarValue as the current bless value divided by the next grade's
        /// bless requirement.
        /// </summary>
        [SerializeField]
        [Header("进度条")]
        private UIProgressBar theLuckBar;
        [SerializeField]
        [Header("进度条值")]
        private UILabel theLuckValue;

        [SerializeField]
        [Header("问号")]
        private GameObject theWenHao;

        /// <summary>
        /// Mirrors LogicMount.IsSelected; the cost label and coin icon are visible only while it is
        /// set.
        /// </summary>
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
        /// Effect loader taken from theEffertGameObject in Init; Release calls RemoveUiEffect on
        /// it, so Init must have run first.
        /// </summary>
        private UiEffectLoadPanel thePanel;
        
      
		#endregion

        #region method

        public override void Init()
        {
            if (m_traPropertyList != null)
            {
                CEngineTools.ChangeLayer(m_traPropertyList.transform, BomberUiManager.Instance.Camera2DTop.gameObject.layer);
            }

            if (m_uiMountPropertyListPanel != null)
            {
                // The child's InitLogic casts UiLogic, so the logic has to be assigned before that
                // call.
                m_uiMountPropertyListPanel.UiLogic = UiLogic;
                m_uiMountPropertyListPanel.InitLogic();
            }
            ToolsForUI.AddClickEvent(theWenHao, OnClickTheWenHao);
            // The effect starts hidden; SetTheEffertShow is what turns it on later.
            CommonDesigner.SetObjectVisable(theEffertGameObject, false); ;
            thePanel = theEffertGameObject.transform.GetComponent<UiEffectLoadPanel>();
            thePanel.SetEffectIdAndParent(91101388);
            ((UiMountUpgrateLogic)UiLogic).EventRefreshSleectAutoState += UpdateAutoSellState;
            base.Init();
        }

        private void OnClickTheWenHao(GameObject go)
        {
            CGameMaster.Instance.MoudlePlay.UICommonExplainLogic.Open(95000046);
        }
        /// <summary>
        /// Grade-dependent parts read the table entries at nGrateId and nGrateId + 1, and the next
        /// mount at nMountId + 1. For example, with nGrateId 5, grade 5's name goes on the current
        /// label, and grade 6's bless drives the bar while its name goes on the next label. A grade
        /// id of 0 hides the current-level label and skips the bar.
        /// </summary>
        public void SetupMountInfo(int nMountId, int nGrateId)
        {
            MountBaseData aMountData = null;
            if (AData<MountBaseData>.Dict.TryGetValue(nMountId, out aMountData) && m_uiLabelMountCurOrderName != null)
            {
                m_uiLabelMountCurOrderName.text = aMountData.name;
            }
            if (m_uiSpriteMountIcon != null)
            {
                SetIcon(m_uiSpriteMountIcon, aMountData.icon);
            }
            if (nGrateId != 0)
            {
                MountGrateData aGrateData = AData<MountGrateData>.Dict[nGrateId];
                // The bar is refreshed only when a following grade exists; otherwise it keeps
                // whatever value it last showed.
                if (AData<MountGrateData>.Dict.ContainsKey(nGrateId + 1))
                {
                    MountGrateData m_aMountGrateData = AData<MountGrateData>.Dict[nGrateId + 1];
                    if (m_aMountGrateData!=null)
                    {
                        RefreshTheBarValue(m_aMountGrateData);
                    }
                }
                if (aGrateData != null && m_uiLabelMountCurLevel != null)
                {
                    m_uiLabelMountCurLevel.gameObject.SetActive(true);
                    m_uiLabelMountCurLevel.text = aGrateData.name;
                }
            }
            else
            {
                if (m_uiLabelMountCurLevel != null)
                {
                    m_uiLabelMountCurLevel.gameObject.SetActive(false);
                }                
            }

            MountBaseData aMountData2 = null;
            // If no mount exists at nMountId + 1, the next-name label keeps its previous text.
            if (AData<MountBaseData>.Dict.TryGetValue(nMountId + 1, out aMountData2) && m_uiLabelMountNextOrderName != null)
            {
                m_uiLabelMountNextOrderName.text = aMountData2.name;
            }
            // At the highest grade there is no nGrateId + 1 entry and the next-level label is left
            // as it is.
            MountGrateData aGrateData2 = null;
            AData<MountGrateData>.Dict.TryGetValue(nGrateId + 1, out aGrateData2);
            if (aGrateData2 != null && m_uiLabelMountNextLevel != null)
            {
                m_uiLabelMountNextLevel.text = aGrateData2.name;
            }
           
            E_CoinType cointype = E_CoinType.E_CoinType_YinBi;
            int num = 0;
            bool isnt = false;
            // The cost comes from LogicMount's own grade plus one, not from the nGrateId argument,
            // so the two must agree for the shown cost to match the shown grades.
            CGameMaster.Instance.MoudlePlay.LogicMount.GetCostMoneyValue_orders(CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.nGrade+1,out cointype,out num,out isnt);
            if (theNeedMoney != null)
            {
                // Cost label and icon show only while auto-buy is selected, matching what
                // UpdateAutoSellState does.
                theNeedMoney.gameObject.SetActive(CGameMaster.Instance.MoudlePlay.LogicMount.IsSelected);
                theNeedMoney.text = num.ToString();
            }
            if (theNeedMoney_sprite != null)
            {
                theNeedMoney_sprite.gameObject.SetActive(CGameMaster.Instance.MoudlePlay.LogicMount.IsSelected);
                // Only these two coin types set an icon; any other type leaves the sprite as it
                // was.
                switch (cointype)
                {
                    case E_CoinType.E_CoinType_YinBi:
                        SetIcon(theNeedMoney_sprite, AData<ItemBaseData>.Dict[50000002].icon);
                        break;
                    case E_CoinType.E_CoinType_HeChen:
                        SetIcon(theNeedMoney_sprite, AData<ItemBaseData>.Dict[50000003].icon);
                        break;
                }
            }
            if (IsAutoBuy != null)
            {
                IsAutoBuy.value=CGameMaster.Instance.MoudlePlay.LogicMount.IsSelected;
                ToolsForUI.AddClickEvent(IsAutoBuy.gameObject, OnClickTheValue);
            }
        }

        /// <summary>
        /// Reads the toggle after the click has changed it. Checking it only asks the logic to open
        /// its confirmation and leaves IsSelected untouched; that flag changes in
        /// UpdateAutoSellState, the handler of the logic's event. Unchecking hides the cost and
        /// clears IsSelected at once.
        /// </summary>
        private void OnClickTheValue(GameObject go)
        {
            if (IsAutoBuy.value==true)
            {
                ((UiMountUpgrateLogic)UiLogic).OpenSureSell();
            }
            else
            {
                if (theNeedMoney!=null)
                {
                    theNeedMoney.gameObject.SetActive(false);
                }
                if (theNeedMoney_sprite != null)
                {
                    theNeedMoney_sprite.gameObject.SetActive(false);
                }
                CGameMaster.Instance.MoudlePlay.LogicMount.IsSelected = false;
            }
        }

        /// <summary>
        /// Handler for the logic's auto-state event. It sets the toggle and IsSelected, then
        /// recomputes the cost. Unless the mount's current type is Inter, the cost is the
        /// strengthen-level cost; for Inter it is the grade-advance cost for the next grade. The
        /// cost is shown only when isAuto is true.
        /// </summary>
        void UpdateAutoSellState(bool isAuto)
        {
            if (IsAutoBuy!=null)
            {
                IsAutoBuy.Set(isAuto);
            }
            CGameMaster.Instance.MoudlePlay.LogicMount.IsSelected = isAuto;
            E_CoinType cointype = E_CoinType.E_CoinType_YinBi;
            int num = 0;
            bool isnt = false;
            if (CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.curType!= EMountUpgrateType.Inter)
            {
                CGameMaster.Instance.MoudlePlay.LogicMount.GetCostMoneyValue(CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.nStrengthenLevel, out cointype, out num, out isnt);
            }
            else
            {
                CGameMaster.Instance.MoudlePlay.LogicMount.GetCostMoneyValue_orders(CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.nGrade + 1, out cointype, out num, out isnt);
            }
            if (theNeedMoney != null)
            {
                theNeedMoney.gameObject.SetActive(isAuto);
                theNeedMoney.text = num.ToString();
            }
            if (theNeedMoney_sprite != null)
            {
                theNeedMoney_sprite.gameObject.SetActive(isAuto);
                switch (cointype)
                {
                    case E_CoinType.E_CoinType_YinBi:
                        SetIcon(theNeedMoney_sprite, AData<ItemBaseData>.Dict[50000002].icon);
                        break;
                    case E_CoinType.E_CoinType_HeChen:
                        SetIcon(theNeedMoney_sprite, AData<ItemBaseData>.Dict[50000003].icon);
                        break;
                }
            }
        }

        /// <summary>
        /// Shows "current / required", for example "30 / 120", and sets the bar to 30 / 120 = 0.25.
        /// A zero requirement keeps the label update but leaves the bar untouched, so it never
        /// divides by zero.
        /// </summary>
        public void RefreshTheBarValue(MountGrateData aMountGrateData)
        {
            if (theLuckValue!=null)
            {
                theLuckValue.text = CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.CurBlessValue + " / " + aMountGrateData.bless;
            }
            if (theLuckBar!=null&&aMountGrateData.bless!=0)
            {
                theLuckBar.value = (float)CGameMaster.Instance.MoudlePlay.LogicMount.aMountInfo.CurBlessValue / (float)aMountGrateData.bless;
            }
        }

        /// <summary>
        /// The off-then-on pair forces a visibility change even when the effect object is already
        /// shown.
        /// </summary>
        public void SetTheEffertShow()
        {
            CommonDesigner.SetObjectVisable(theEffertGameObject, false);
            CommonDesigner.SetObjectVisable(theEffertGameObject, true);
        }
        /// <summary>
        /// Rebuilds the child list's property rows and cost rows for the given grade; a null grade
        /// does nothing.
        /// </summary>
        public void SetupOrderPanel(MountGrateData aMountGrateData)
        {
            if (aMountGrateData != null && m_uiMountPropertyListPanel != null)
            {
                m_uiMountPropertyListPanel.Setup(aMountGrateData);
            }
        }

        /// <summary>
        /// Refreshes only the cost rows; unlike SetupOrderPanel, it passes a null grade through
        /// without checking it.
        /// </summary>
        public void RefreshMaterial(MountGrateData aMountGrateData)
        {
            if (m_uiMountPropertyListPanel != null)
            {
                m_uiMountPropertyListPanel.RefreshMountMaterial(aMountGrateData);
            }
        }

		/// <summary>
		/// Releases the effect first, then the child list, then detaches from the logic's event
		/// before the base release.
		/// </summary>
		public override void Release() 
		{
            thePanel.RemoveUiEffect();
			if (m_uiMountPropertyListPanel != null) 
			{
				m_uiMountPropertyListPanel.Release();
			}
            ((UiMountUpgrateLogic)UiLogic).EventRefreshSleectAutoState -= UpdateAutoSellState;
            base.Release();
		}
    
		#endregion
	}
}
