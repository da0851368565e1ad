/*
 * Drives the activate, upgrade or dye button of an appearance panel, pairing it with a small item
 * panel that shows the cost. Init must run first: it casts the shared logic and hands it to the
 * child panel. SetParam stores the current selection, and SetPropBtn fills the cost display and
 * caches whether the items suffice in IsEnough and the count in theCatchCount. SetActiveState or
 * SetRaiseState then bind the click handler, which checks cost before sending the request through
 * the logic. UiColorMatchPanel is a serializable holder for a pair of colour sprites that reports
 * clicks by its own index.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui {
    public class UiModelAppranceActivePanel : UiItemCommonPanelBase {

        #region inspector
        [SerializeField]
        [Tooltip ( "消耗物品" )]
        private UiCommonSmallItemPanel m_uiCommonSmallItemPanel;

        [SerializeField]
        [Tooltip ( "激活或染色按钮" )]
        private UIButton m_uiBtnActiveOrColor;

        [SerializeField]
        [Tooltip("按钮文字")]
        private UILabel m_uiLabelBtn;

        [SerializeField]
        [Tooltip ( "红点信息" )]
        private GameObject m_objRedPoint;

        [SerializeField]
        [Tooltip ( "按钮底图" )]
        private RenlabexUISprite m_uiSpriteBg; 

        #endregion


        /// <summary>
        /// Set only by Init when UiLogic is non-null and cleared by Release; SetRaiseColorInfo and
        /// RefreshItemBase use it without a null check, so Init must have run first.
        /// </summary>
        private ModelAppearanceLogic m_iUiLogic;

        /// <summary>
        /// Read by GetItemCostInfo, by the label choice in SetActiveBtn and by OnClickActive; null
        /// until SetParam is called.
        /// </summary>
        private SetupParams curShowParams;
        
        /// <summary>
        /// Dye slot index sent with SendCreateColor when the dye button is clicked.
        /// </summary>
        public int m_nIndex = 0;

        public UiModelAppranceActivePanel ()
        {

        }


        public override void Init ()
        {
            if(UiLogic != null)
            { 
                m_iUiLogic = (ModelAppearanceLogic)UiLogic;
            }

            if (m_uiCommonSmallItemPanel != null)
            {
                // The child panel shares the same logic and is initialised before base.Init.
                m_uiCommonSmallItemPanel.UiLogic = UiLogic;
                m_uiCommonSmallItemPanel.Init ();   
            }


            base.Init ();
        }
		
		public void SetParam(SetupParams _curShowParams)
		{
			this.curShowParams = _curShowParams;
		}
        /// <summary>
        /// 设置激活或升级所需消耗
        /// </summary>
        /// <param name="PropCost"></param>
		public void SetPropBtn(PropertyCostTag PropCost)
		{
			if (m_iUiLogic == null)
			{
				return;
			}
			if (m_uiCommonSmallItemPanel != null && PropCost != null)
			{
				UiItemConfig item = new UiItemConfig();
				item.aItemData = PropCost.itemBase;
				item.nUseNum = PropCost.count;
				// Cached so RefreshItemBase can swap the shown item while keeping the required
				// count.
				theCatchCount = PropCost.count;
				item.eShowType = EItemShowType.E_ShowType_BothUseOwn;
				
				this.m_uiCommonSmallItemPanel.SetData(item,m_iUiLogic.MoudlePlay,curShowState: E_WeightOrLevel.E_WeightLevel_Hierarchy);
				// The click check for dyeing relies on this cached value, taken from the child
				// panel's red point state rather than counted here.
				IsEnough = this.m_uiCommonSmallItemPanel.IsShowRedPoint;
				if (m_objRedPoint != null)
				{
					CommonDesigner.SetObjectVisable(m_objRedPoint,m_uiCommonSmallItemPanel.IsShowRedPoint);
				}
			}
		}
        /// <summary>
        /// 染色按钮设置
        /// </summary>
        /// <param name="nIndex"></param>
        public void SetRaiseColorInfo (int nIndex = 0)
        {
            m_nIndex = nIndex;
            // Picks one of two label texts depending on whether the selected item matches this
            // slot index.
            bool IsUsed = m_iUiLogic.IsSame(m_iUiLogic.GetSelectItemId(), nIndex);
            if (m_uiLabelBtn != null)
            {
                if (IsUsed)
                {
                    m_uiLabelBtn.text = CTools.GetTextByStrID(90098240);
                }
                else
                {
                    m_uiLabelBtn.text = CTools.GetTextByStrID(90098239);
                }
            }
            
        }

		/// <summary>
		/// 替换消耗物品的Icon
		/// </summary>
		/// <param name="theData"></param>
		/// <param name="counts"></param>
		public void RefreshItemBase(RENLABEX.Data.ItemBaseData theData,int counts)
		{
			if (m_uiCommonSmallItemPanel != null)
			{
				UiItemConfig item = new UiItemConfig();
				
				item.aItemData = theData;
				// Uses the count cached by the last SetPropBtn; it is 0 if SetPropBtn has never
				// run.
				item.nUseNum = theCatchCount;
				item.eShowType = EItemShowType.E_ShowType_BothUseOwn;
				
				m_uiCommonSmallItemPanel.SetData(item,m_iUiLogic.MoudlePlay,curShowState: E_WeightOrLevel.E_WeightLevel_Hierarchy);
			}
		}
        /// <summary>
        /// 设置染色按钮
        /// </summary>
        public void SetRaiseState()
        {
            //设置点击状态
            if (m_uiBtnActiveOrColor != null)
            {
                ToolsForUI.AddClickEvent(m_uiBtnActiveOrColor.gameObject, OnClickRaise);
            }
        }

        public void SetRaiseBtnState()
        {
            if (m_uiSpriteBg != null && m_iUiLogic != null)
            {
                // The background is only updated when a current fashion item exists; otherwise its
                // gray state is left unchanged.
                ModelAppearanceLogic.FashionListItem item = m_iUiLogic.GetCurFashionListItem();
                if (item != null)
                {
                    // A limitTime of -1 counts as valid with no expiry; otherwise it is valid
                    // while it is at or after the current server time in milliseconds. Null info
                    // counts as invalid, so the background turns gray.
                    bool isTimeValid = item.info != null && (item.info.limitTime >= CGameMaster.Instance.CurServerTimeMS || item.info.limitTime == -1);
                    m_uiSpriteBg.gray = !isTimeValid;
                }
            }

            
        }

        /// <summary>
        /// Reflects the result of the last SetPropBtn call; false after Release.
        /// </summary>
        public bool bIsEnough
        {
            get
            {
                return IsEnough;
            }
        }
		private PropertyCostTag GetItemCostInfo(SetupParams param) {
			if (param == null) {
				return null;
			}
			PropertyCostTag costTag = null;
			// A layer of 0 or less, or any wing info, uses mainCost; layers 1 to
			// propertyCost.Length index from zero. For example, layer 2 with three entries gives
			// propertyCost[1], and layer 4 with three entries gives null, so OnClickActive skips
			// the cost check.
			if(param.selectedItemActedLayer <= 0 || param.aRealWingInfo != null){
				costTag = param.mainCost;
			}else if(param.selectedItemActedLayer <= param.propertyCost.Length){
				costTag = param.propertyCost[param.selectedItemActedLayer-1];
			}
			return costTag;
		}
        //激活或升级按钮状态
        public void SetActiveBtn(bool IsActive)
        {
            if(m_uiBtnActiveOrColor != null && m_uiLabelBtn != null)
            {
                if (IsActive)
                {
                    m_uiLabelBtn.text = CTools.GetTextByStrID(90190217);
                }
                else
                {
					// Uses the upgrade text when the acted layer is above 3 or the wing can
					// upgrade. For example, layer 3 without wing info still shows the activate
					// text.
					if(curShowParams != null && (curShowParams.selectedItemActedLayer > 3 || (curShowParams.aRealWingInfo != null && curShowParams.aRealWingInfo.IsCurCanUpgrade())))
						m_uiLabelBtn.text = CTools.GetTextByStrID(90172075);// 升级
					else
						m_uiLabelBtn.text = CTools.GetTextByStrID(90190066);//激活
                }
                if (m_uiSpriteBg != null)
                {
                    // Clears any gray state that SetRaiseBtnState may have set.
                    m_uiSpriteBg.gray = false;
                }
            }
        }
        public void SetActiveState()
        {
            // Uses Unity's object truth test, which is false for a missing or destroyed button.
            if (m_uiBtnActiveOrColor)
            {
                ToolsForUI.AddClickEvent(m_uiBtnActiveOrColor.gameObject, OnClickActive);
            }
        }
        //点击染色按钮
        public void OnClickRaise(GameObject go)
        {
            if (m_iUiLogic == null)
            {
                return;
            }

            // Because IsEnough comes from SetPropBtn, a click before SetPropBtn has run always
            // shows the notice.
            if(!IsEnough)
            {
                CGameMaster.Instance.UICommonNotice.ShowNotice(90090148, 0);
                return;
            }
            m_iUiLogic.SendCreateColor(m_iUiLogic.GetSelectItemId(), m_nIndex);
        }

		/// <summary>
		/// 点击激活或升级按钮
		/// </summary>
		/// <param name="_Sender"></param>
		private void OnClickActive(GameObject _Sender)
		{
			if (m_iUiLogic == null)
			{
				return;
			}
			
			//判断消耗物品是否足够，如果足够继续流程，不够弹提示
			
			PropertyCostTag costTag = GetItemCostInfo(this.curShowParams);
			
			if (costTag != null)
			{
				// Counts owned items ignoring bind state and compares them with the required
				// count; this is independent of the cached IsEnough.
				int ownCount = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(costTag.itemBase.iId);
				if (ownCount < costTag.count)
				{
					CGameMaster.Instance.UICommonNotice.ShowNotice(90090148, 0);
					return;
				}
			}
			// Computed before the ask box opens so the deferred callback sends the same flag.
			bool bIsWingUpgrade = curShowParams != null && curShowParams.aRealWingInfo != null &&  curShowParams.aRealWingInfo.IsCurCanUpgrade();
			// An item already in the eActive state needs confirmation through an ask box, and the
			// request is sent only from its callback; other states send immediately.
			if (curShowParams != null && curShowParams.selectedItemState == eModelAppearanceState.eActive)
			{
				UiMessageBoxLogic.DelegateBtnCallBack callback;
				callback = delegate()
				{
					m_iUiLogic.SendActiveAppearance((int)m_iUiLogic.CurSelectedType, bIsWingUpgrade);
				};
				
				m_iUiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90097206, callback);
			}
			else
			{
				m_iUiLogic.SendActiveAppearance((int)m_iUiLogic.CurSelectedType, bIsWingUpgrade);
			}
		}


        public override void Release ()
        {
            if (m_uiCommonSmallItemPanel != null)
            {
                m_uiCommonSmallItemPanel.Release ();
            }
            // Resets click state so a reused panel starts with insufficient cost and no selection;
            // theCatchCount is left as it is.
            IsEnough = false;
            m_iUiLogic = null;
            curShowParams = null;
            m_nIndex = 0;
            base.Release ();

        }


        #region 成员变量
        //是否消耗足够
        private bool IsEnough;
		//消耗的数量
		private int theCatchCount;


        #endregion 成员变量
    }

    /// <summary>
    /// Plain data holder shown in the inspector; it needs an owner to assign nIndex and
    /// EventSetColor and to bind OnClickColor.
    /// </summary>
    [Serializable]
    public class UiColorMatchPanel
    {
        #region inspector
        [SerializeField]
        [Tooltip("up")]
		public RenlabexUISprite m_uiSpriteUp;

        [SerializeField]
        [Tooltip("down")]
		public RenlabexUISprite m_uiSpriteDown;

        [SerializeField]
        [Tooltip("点击碰撞")]
        public GameObject m_objCollider;

        [SerializeField]
        [Tooltip("选中位置")]
        public Transform m_traSelectPos;

        [SerializeField]
        [Tooltip("特效挂点")]
        public GameObject m_objEffectRoot;
        #endregion inspector

        #region public
        /// <summary>
        /// -1 until the owner assigns a slot; this value is what OnClickColor reports.
        /// </summary>
        public int nIndex = -1;
        public int m_nUpColorId = 0;
        public int m_nDownColorId = 0;

        public DelegateSetColor EventSetColor;

        #endregion 

        #region private

        /// <summary>
        /// Click handler that forwards this panel's index to EventSetColor and does nothing if no
        /// listener is set.
        /// </summary>
        public void OnClickColor(GameObject go)
        {
            if (EventSetColor != null)
            {
                EventSetColor(nIndex);
            }
  
        }

        public void SetUpColorId(int nUpColorId)
        {
            m_nUpColorId = nUpColorId;
        }

        public void SetDownColorId(int nDownColorId)
        {
            m_nDownColorId = nDownColorId;
        }

        public delegate void DelegateSetColor(int nIndex);
        #endregion 
    }
}
