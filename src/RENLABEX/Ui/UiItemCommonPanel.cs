/*
 * Drives one item slot widget. Setup fills the icon, quality frame, count or countdown label,
 * identification marks, new and can-equip markers and usage cooldown from an item cell, or turns
 * the slot into an empty one when the cell is null. The slot subscribes to the shown cell's
 * EventUpdateCell and re-runs Setup through Refresh when it fires, dropping that subscription once
 * the bag logic is missing or not showing. A second group of setters reuses the same sprites to
 * show appearance skins with stars, lock overlay and in-use mark. Init resolves the bag logic that
 * the new-item, can-equip and cooldown queries need, and Release stops timers and clears the
 * subscription, click handler and effects.
 */
using System.Collections.Generic;
using System.CodeDom.Compiler;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
	[BomberUiPanelEditor]
	public class UiItemCommonPanel 
		: UiItemCommonPanelBase
	{
		//物品组件
		public GameObject objItemGroup;
		//new图标
		public GameObject objNewIcon;
		//可装备图标
		public GameObject objUpIcon;
		//锁住标志
		[Tooltip("锁住标志")]
		[SerializeField]
		public GameObject objLockIcon;

		//物品数量
		public UILabel uiLabelNumber;
		//品质
		public UISprite uiSpriteQuailty;
		//压暗背景
		public UISprite uiSpriteBlackBG;
		//物品图标
		public RenlabexUISprite uiSpriteItemIcon;
		//按钮
		public UIToggle uiToggle;
		//图标CD
		public UISprite uiSpriteIconCD;
		//已炼化
		[Tooltip("已炼化")]
		[SerializeField]
		public GameObject uiObjIsRefined;
		//实例化的物品组件
		public GameObject uiObjWidget;

		//星星组件
		[Tooltip("星星组件")]
		[SerializeField]
		private AppearanceStarLevelCompnent m_uiStartCompent = null;
		//试穿
		[Tooltip("试穿")]
		[SerializeField]
		private GameObject m_uiSpriteTry = null;
		//使用中
		[Tooltip("使用中")]
		[SerializeField]
		private GameObject m_uiSpriteUsing = null;
		//选中root
		[Tooltip("选中root")]
		[SerializeField]
		public GameObject m_objSelected = null;
		//压黑及锁root
		[Tooltip("压黑及锁root")]
		[SerializeField]
		private GameObject m_objBlackBgAndLock = null;
		//红点
		[Tooltip("红点")]
		[SerializeField]
		private GameObject m_objRedPoint = null;
		//特效
		[Tooltip("特效")]
		[SerializeField]
		public GameObject m_objItemEffect = null;

		#region 

		//ID
		public int m_ID = 0;

		//真品赝品 的父挂点
		[Tooltip("真品赝品 的父挂点")]
		[SerializeField]
		private GameObject m_uiSpriteRealOrFakeRoot;

		//真品赝品的文字
		[Tooltip("真品赝品的文字")]
		[SerializeField]
		private UILabel m_uiLabelRealOrFakeText;

		/// <summary>
		/// 新增
		/// </summary>
		#region
		//未鉴定的开关
		[Header("新增")]
		[Tooltip("未鉴定的开关")]
		[SerializeField]
		public UILabel m_uiSpriteNoIdentify;

		//不满足使用的开关
		[Tooltip("不满足使用的开关")]
		[SerializeField]
		public GameObject m_uiDissatisfyUseSwitch;

		//当前装备突破等级
		[Tooltip("当前装备突破等级")]
		[SerializeField]
		public UILabel m_uiCurrEquipBreakThroughLevelLabel;
		#endregion

		//魂器皮肤阶数
		[Tooltip("魂器皮肤阶数")]
		[SerializeField]
		private UILabel m_uiLabelRank = null;

		//未解锁物品栏
		[Tooltip("未解锁物品栏")]
		[SerializeField]
		private GameObject m_uiBtnLock = null;
		#endregion

		//活动限时道具显示
		[Header("活动限时道具显示")]
		[SerializeField]
		private UISprite m_uiExLimitTimeSprite;

		//索引
		public int nIndex;
		//选中回调
		public DelegateOnSelected EventOnSelected;
		/// <summary>
		/// Signature of the selection callback; the clicked panel passes itself so one handler can
		/// serve many slots.
		/// </summary>
		public delegate void DelegateOnSelected(UiItemCommonPanel panel);

		/// <summary>
		/// Key object for the limited-time countdown callbacks. Every Setup and Release stops
		/// callbacks on this key first, so at most one countdown writes into uiLabelNumber. It is
		/// kept apart from the cooldown callbacks, which are keyed on the panel itself.
		/// </summary>
		TimeCallBack.Timer m_aLimitedTimer = new TimeCallBack.Timer();

		//当前Logic
		UiBagLogic m_uiLogic;

		/// <summary>
		/// Cell currently shown. While it is non-null, OnUpdate is subscribed to its
		/// EventUpdateCell. Setup and Release unsubscribe before replacing or clearing it.
		/// </summary>
		CItemBaseCell m_aCellData;
		public CItemBaseCell CellData
		{
			get { return m_aCellData; }
		}

		//控件在显示的数据对象
		public CItemBaseInfo ModelData {
            get
            {
                // An empty slot has no cell, so callers such as Setup's new-icon and cooldown
                // steps get null here and skip their item-specific work.
                if (m_aCellData == null)
                {
                    return null;
                }
                return m_aCellData.Meta; 
            }
        }

		//控件在显示数据对象的个数
		CNormalItemCDTime m_cdTime = null;
		/// <summary>
		/// Last count written by Setup, SetItemCount or RefreshItemCount. Only the equip and
		/// default branches of Setup update it, so antique and limited-time items leave the
		/// previous value in place.
		/// </summary>
		int m_nItemCount;
		public int ItemCount
		{
			get { return m_nItemCount; }
		}

		/// <summary>
		/// 初始化数据
		/// </summary>
        public override void Init()
        {
            // The base Init runs first because the bag logic below is read from base.UiLogic.
            base.Init();

			m_uiLogic = null;
			// The panel's own logic is used when it is a bag logic. Otherwise the bag logic of the
			// current play module is taken. If neither exists, m_uiLogic stays null and Refresh
			// will call Init again.
			if (base.UiLogic != null && base.UiLogic is UiBagLogic)
			{
				m_uiLogic = (UiBagLogic)base.UiLogic;
			}
			else if (CGameMaster.Instance.MoudlePlay != null)
			{
				m_uiLogic = CGameMaster.Instance.MoudlePlay.UIBagLogic;
			}

			//收集可能会隐藏的控件
			if (m_uiSpriteTry != null)
			{
				CommonDesigner.SetObjectVisable(m_uiSpriteTry.gameObject, false);
			}
			if (m_uiSpriteUsing != null)
			{
				CommonDesigner.SetObjectVisable(m_uiSpriteUsing.gameObject, false);
			}
			CommonDesigner.SetObjectVisable(m_uiSpriteRealOrFakeRoot, false);

			//点击事件
			if (uiToggle != null)
			{
				// Clicks on the toggle are routed to OnSelectPanel, which forwards to
				// EventOnSelected. Release removes this handler by nulling the listener's onClick.
				ToolsForUI.AddClickEvent(uiToggle.gameObject, OnSelectPanel);
			}

			CommonDesigner.SetObjectVisable(m_uiSpriteRealOrFakeRoot, false);

			// Red point, rank text and activity limit sprite start hidden or empty, so a reused
			// slot shows none of them until a setter turns them on.
			SetRedPoint(false);

			if (m_uiStartCompent != null)
			{
				// The star component gets the same UI logic as this panel before it is
				// initialised.
				m_uiStartCompent.UiLogic = UiLogic;
				m_uiStartCompent.Init();
			}
			if (m_uiLabelRank != null)
			{
				m_uiLabelRank.text = string.Empty;
			}
			CommonDesigner.SetObjectVisable(m_uiExLimitTimeSprite, false);
        }

		#region 选中相关

		void OnSelectPanel(GameObject go)
		{
			// Nothing happens when no handler is attached, for example after Release has set
			// EventOnSelected to null.
			if (EventOnSelected != null)
			{
				EventOnSelected(this);
			}
		}

		/// <summary>
		/// 刷新
		/// </summary>
		public void Refresh()
		{
			// The current toggle value and enabled flag are read before Setup runs, so a refresh
			// keeps the selection and clickability. Without a toggle, the slot defaults to
			// unselected and clickable.
			bool bSelect = false;
			bool bClick  = true;
			if (uiToggle != null)
			{
				bSelect = uiToggle.value;
				bClick  = uiToggle.enabled;
			}

			if (m_uiLogic == null)
			{
				Init();
			}

			// Re-runs Setup on the same cell with the effect widget shown and the lock button
			// hidden. Setup unsubscribes and resubscribes the cell, so it still has exactly one
			// OnUpdate handler afterwards.
			Setup(m_aCellData, bSelect, bClick, false, false);
		}

		void OnUpdate(CItemBaseCell cell)
		{
			// Once the bag is closed or the logic is gone, the handler removes itself from the
			// cell instead of refreshing a panel that is not on screen.
			if (m_uiLogic == null || !m_uiLogic.IsShowing)
			{
				if (cell != null)
				{
					cell.EventUpdateCell -= OnUpdate;
				}
				return;
			}

			Refresh();
		}

		/// <summary>
		/// 设置
		/// </summary>
		public void Setup(
			CItemBaseCell aItemCell,
			bool          bSelect = false,
			bool          bClick = true,
			bool          bHideEffectObj = false,
			bool          bLock = false
			)
		{
			// The effect widget is hidden only when the caller asks for it, and the lock button is
			// shown only for a locked slot. These two steps run before the null check, so they
			// apply to empty slots too.
			CommonDesigner.SetObjectVisable(uiObjWidget, !bHideEffectObj);
			CommonDesigner.SetObjectVisable(m_uiBtnLock, bLock);

			// Detaching from the old cell first keeps one subscription at a time. If the same cell
			// is passed again, it is unsubscribed and then subscribed once more.
			if (m_aCellData != null)
			{
				m_aCellData.EventUpdateCell -= OnUpdate;
				m_aCellData = null;
			}

			bool bItemUpState = false;
			// Any countdown from the previous item is stopped before the label is reused.
			TimeCallBack.StopAllSelf(m_aLimitedTimer);
			CommonDesigner.SetObjectVisable(m_uiSpriteRealOrFakeRoot, false);
			if (aItemCell != null)
			{
				m_aCellData = aItemCell;
				m_aCellData.EventUpdateCell += OnUpdate;

				CommonDesigner.SetObjectVisable(objItemGroup, true);

				if (uiSpriteBlackBG != null)
				{
					CommonDesigner.SetObjectVisable(uiSpriteBlackBG.gameObject, false);
				}

				//如果物品绑定
				CommonDesigner.SetObjectVisable(objLockIcon, aItemCell.Meta.bIsBind);

				if (objUpIcon != null)
				{
					CommonDesigner.SetObjectVisable(objUpIcon.gameObject, false);
				}
				if (uiObjIsRefined != null)
				{
					CommonDesigner.SetObjectVisable(uiObjIsRefined, false);
				}

				ShowNoIdentity(aItemCell.Meta, true);

				CommonDesigner.SetObjectVisable(m_uiCurrEquipBreakThroughLevelLabel, false);
				// Each item type owns uiLabelNumber differently. Equip shows a countdown when
				// either limited-time field is set, antiques show the cell count, limited-time
				// items always count down, and every other type shows its count.
				if (aItemCell.Meta.GetItemType() == ItemType.Equip)
				{
					CEquipItemInfo aEquipInfo = (CEquipItemInfo)aItemCell.Meta;
					m_nItemCount = aEquipInfo.nCount;
					//魂器显示当前突破等级
					if (aEquipInfo != null && m_uiCurrEquipBreakThroughLevelLabel != null)
					{
						// The break-through level label is shown only for a positive devour level.
						// For example, nDevourLevel 3 is displayed as "+3", and 0 keeps the label
						// hidden.
						if (aEquipInfo.nDevourLevel > 0)
						{
							CommonDesigner.SetObjectVisable(m_uiCurrEquipBreakThroughLevelLabel, true);
							m_uiCurrEquipBreakThroughLevelLabel.text = "+" + aEquipInfo.nDevourLevel;
						}
						else
						{
							CommonDesigner.SetObjectVisable(m_uiCurrEquipBreakThroughLevelLabel, false);
						}
					}
					//装备显示限时倒计时
					if (uiLabelNumber != null)
					{
						if (aEquipInfo.aModelData.own_limitedtime != 0 || aEquipInfo.aModelData.disconnect_limitedtime != 0)
						{
							CommonDesigner.SetObjectVisable(uiLabelNumber.gameObject, true);
							// The remaining time is LimitedTime minus the current tick count,
							// clamped at 0. When it runs out, the timer is stopped and the label
							// hidden. For example, LimitedTime 5000 and tick 3000 format 2000.
							TimeCallBack.DelegateNormalCallBack callBack = delegate(object aTarget) {
								int leftTime = aEquipInfo.LimitedTime - CTools.TickCount();
								if (leftTime < 0) {
									leftTime = 0;
									TimeCallBack.StopAllSelf(m_aLimitedTimer);
									CommonDesigner.SetObjectVisable(uiLabelNumber.gameObject, false);
								}
								string leftTimeStr = CTools.GetTimeFormatForItemLimitedtime(leftTime);
								uiLabelNumber.text = leftTimeStr;
							};
							// The callback is run once directly so the label is filled
							// immediately. The timer is then restarted on m_aLimitedTimer after
							// any earlier run on that key has been stopped.
							callBack(m_aLimitedTimer);
							TimeCallBack.StopAllSelf(m_aLimitedTimer);
							TimeCallBack.BeginForNormalCallBack(m_aLimitedTimer, 0.1f, callBack, TimeCallBack.E_Style.E_Style_Once);
						}
						else
						{
							CommonDesigner.SetObjectVisable(uiLabelNumber.gameObject, false);
						}
					}

					CommonDesigner.SetObjectVisable(uiObjIsRefined, aEquipInfo.IsRefined()); //显示或隐藏是否已炼化
				}
				else if (aItemCell.Meta.GetItemType() == ItemType.Antique)
				{
					CItemBaseCell aItemCellTemp = aItemCell;
					CAntiqueItemInfo aAntiInfo = aItemCell.Meta as CAntiqueItemInfo;
					//物品显示数量
					if (uiLabelNumber != null)
					{
						CommonDesigner.SetObjectVisable(uiLabelNumber.gameObject, true);
						uiLabelNumber.text = aItemCellTemp.Count.ToString();
					}
					if (aAntiInfo != null)
					{
						// The real-or-fake tag is shown only when the antique has visible degree
						// info whose nComplateState is 0. nRealOrFake selects between two text
						// ids, with 0 picking the first.
						bool bShowTrueOrFalse = aAntiInfo.VislbleDegressInfo != null && aAntiInfo.VislbleDegressInfo.nComplateState == 0;
						if (m_uiSpriteRealOrFakeRoot != null)
						{
							CommonDesigner.SetObjectVisable(m_uiSpriteRealOrFakeRoot, bShowTrueOrFalse);
						}

						if (bShowTrueOrFalse && m_uiLabelRealOrFakeText != null)
						{
							m_uiLabelRealOrFakeText.text = CTools.GetTextByStrID((aAntiInfo.nRealOrFake == 0) ? 90098352 : 90098353);
						}
					}
				}
				else if (aItemCell.Meta.GetItemType() == ItemType.LIMITE_TIME_NORAMAL)
				{
					CLimitedTimeNoramlItemInfo aLimitedTimeItem = (CLimitedTimeNoramlItemInfo)aItemCell.Meta;
					//物品显示限时倒计时
					if (uiLabelNumber != null)
					{
						CommonDesigner.SetObjectVisable(uiLabelNumber.gameObject, true);
						// Same countdown as the equip branch, except the label stays visible
						// showing the zero-time text after expiry.
						TimeCallBack.DelegateNormalCallBack callBack = delegate(object aTarget) {
							int leftTime = aLimitedTimeItem.LimitedTime - CTools.TickCount();
							if (leftTime < 0) {
								leftTime = 0;
								TimeCallBack.StopAllSelf(m_aLimitedTimer);
							}
							string leftTimeStr = CTools.GetTimeFormatForItemLimitedtime(leftTime);
							uiLabelNumber.text = leftTimeStr;
						};
						callBack(m_aLimitedTimer);
						TimeCallBack.StopAllSelf(m_aLimitedTimer);
						TimeCallBack.BeginForNormalCallBack(m_aLimitedTimer, 0.1f, callBack, TimeCallBack.E_Style.E_Style_Once);
					}
				}
				else
				{
					CItemBaseCell aItemCellTemp = aItemCell;
					//物品显示数量
					if (uiLabelNumber != null)
					{
						CommonDesigner.SetObjectVisable(uiLabelNumber.gameObject, true);
						m_nItemCount = aItemCellTemp.Count;
						// A zero or negative count leaves the label blank. For example, 3 shows
						// "3" and 0 shows "".
						uiLabelNumber.text = (m_nItemCount > 0 ? m_nItemCount.ToString() : string.Empty);
					}
				}

				//更新可装备状态
				bItemUpState = GetItemUpState(aItemCell.Meta);
				CommonDesigner.SetObjectVisable(objUpIcon, bItemUpState);

				// ModelData is the meta of the cell just stored. Without template data,
				// SetNullShow puts up the placeholder icon, quality 1 and "?".
				Data.ItemBaseData aMetaData = ModelData.aModelData;
				//图标、数量等更新
				if (aMetaData != null)
				{
					if (aMetaData.icon != null)
					{
						if (uiSpriteItemIcon != null)
						{
							SetIcon(uiSpriteItemIcon, aMetaData.icon.SourcePath);
						}
						if (uiSpriteIconCD != null)
						{
							SetIcon(uiSpriteIconCD, aMetaData.icon.SourcePath);
						}
					}

					//显示品质
					if (uiSpriteQuailty != null)
					{
						SetQualityIcon(uiSpriteQuailty, aMetaData.quality);
					}
				}
				else
				{
					SetNullShow();
				}

				// A filled slot turns its collider back on. The empty branch does not touch the
				// collider.
				if(gameObject != null && gameObject.GetComponent<Collider>() != null)
				{
					gameObject.GetComponent<Collider>().enabled = true;
				}

				if (uiToggle != null)
				{
					uiToggle.enabled = bClick;
				}

				SetTag(aMetaData);
			}
			else
			{
				// An empty slot shows the dark background, hides the item group, marks and count,
				// resets the quality frame to 1, and clears the toggle.
				if (uiSpriteBlackBG != null)
				{
					CommonDesigner.SetObjectVisable(uiSpriteBlackBG.gameObject, true);
				}
				if (m_uiSpriteNoIdentify != null)
				{
					CommonDesigner.SetObjectVisable(m_uiSpriteNoIdentify.gameObject, false);
				}

				CommonDesigner.SetObjectVisable(m_uiDissatisfyUseSwitch, false);
				if (uiSpriteQuailty != null)
				{
					SetQualityIcon(uiSpriteQuailty, 1);
				}
				if (objItemGroup != null)
				{
					CommonDesigner.SetObjectVisable(objItemGroup, false);
				}
				if (uiObjIsRefined != null)
				{
					CommonDesigner.SetObjectVisable(uiObjIsRefined, false);
				}

				if (uiToggle != null)
				{
					uiToggle.Set(false);
					uiToggle.enabled = bClick;
				}

				if (uiLabelNumber != null)
				{
					CommonDesigner.SetObjectVisable(uiLabelNumber.gameObject, false);
				}

				SetTag(null);
			}

			// Cooldown and new-icon handling run after both branches because they read ModelData,
			// which is null for an empty slot.
			SetupCDTime();//CD

			if (!bItemUpState)
			{
				if (this.m_uiLogic != null && ModelData != null)
				{
					SetupNewIcon(this.m_uiLogic.IsNewItem(ModelData, ModelData.bIsBind));
				}
				else
				{
					SetupNewIcon(false);
				}
			}
			else
			{
				SetupNewIcon(false);
			}

			// The toggle is set to bSelect last, so this value wins over the Set(false) done for
			// empty slots.
			if (uiToggle != null)
			{
				uiToggle.Set(bSelect);
			}

			//显示活动带来的限时显示
			if (m_uiExLimitTimeSprite != null && ModelData != null && ModelData.nExLimitTime != 0)
			{
				CommonDesigner.SetObjectVisable(m_uiExLimitTimeSprite, true);
				SetIcon(m_uiExLimitTimeSprite, (ModelData.IsCanUse ? 91206523 : 91206524));
			}
			else
			{
				CommonDesigner.SetObjectVisable(m_uiExLimitTimeSprite, false);
			}
		}

		/// <summary>
		/// 使用Data设置道具图标，主要用于Tips显示相关
		/// </summary>
		public void Setup(ItemBaseData aItemData, int nNum, bool bSelect = false, bool bClick = true)
		{
			// A null template only shows the placeholder. The previously shown cell and its
			// subscription stay as they were.
			if (aItemData == null)
			{
				SetNullShow();
				return;
			}
			CItemBaseInfo aItemInfo = null;
			//装备类型
			if (aItemData.sort == 99)
			{
				// Items with sort 99 are wrapped as equip info, and every other sort as a normal
				// item. In both cases a fresh cell is built, its Count is set to nNum, and it is
				// passed to the main Setup.
				aItemInfo = new CEquipItemInfo(aItemData.iId, false);
			}
			else
			{
				aItemInfo = new CNormalItemInfo(aItemData.iId, false, 0L);
			}
			CItemBaseCell aItemCell = new CItemBaseCell(aItemInfo);
			aItemCell.Count = nNum;
			Setup(aItemCell, bSelect, bClick);
		}

		public void Setup(int nId, int nNum, bool bSelect = false, bool bClick = true)
		{
			ItemBaseData aItemData = null;
			// An id missing from the dictionary leaves aItemData null, which ends in the
			// placeholder display.
			ItemBaseData.Dict.TryGetValue(nId, out aItemData);
			Setup(aItemData, nNum, bSelect, bClick);
		}

		/// <summary>
		/// 获取物品可装备状态
		/// </summary>
		public bool GetItemUpState(CItemBaseInfo aItemInfo)
		{
			// aItemInfo must not be null, since its type is read before any check.
			if (aItemInfo.GetItemType() == ItemType.Equip)
			{
				CEquipItemInfo aEquipItemInfo = aItemInfo as CEquipItemInfo;
				if (aEquipItemInfo != null)
				{
					// Without m_uiLogic the answer is false. It is only asked when the equip has been
					// authenticated successfully.
					return (aEquipItemInfo.eAuthenticateType == AuthenticateType.AT_SUCCEED && m_uiLogic != null && m_uiLogic.ComparePowerWithEquiped(aEquipItemInfo));
				}
			}
			return false;
		}

		//------------------------------------------------------------------------
		//设置new图标
		public void SetupNewIcon(bool bIsNew)
		{
			if (objNewIcon != null)
			{
				CommonDesigner.SetObjectVisable(objNewIcon, bIsNew);
			}
		}
		//------------------------------------------------------------------------
		public void SetupQusetionMark(CEquipItemInfo aEquipInfo)
		{
			ShowNoIdentity(aEquipInfo, true);
		}

		//设置叹号
		private void ShowNoIdentity(CItemBaseInfo aItemInfo, bool bIsShow)
		{
			if (bIsShow)
			{
				// For equipment, the label is shown until the equip's authentication has
				// succeeded, and the not-usable switch is always hidden.
				if (aItemInfo.GetItemType() == ItemType.Equip)
				{
					CEquipItemInfo aEquipInfo = (CEquipItemInfo)aItemInfo;
					if (m_uiSpriteNoIdentify != null)
					{
						m_uiSpriteNoIdentify.gameObject.SetActive(!(aEquipInfo.eAuthenticateType == AuthenticateType.AT_SUCCEED));
					}
					CommonDesigner.SetObjectVisable(m_uiDissatisfyUseSwitch, false);
				}
				else if (aItemInfo.GetItemType() == ItemType.Antique)
				{
					CAntiqueItemInfo aAntipInfo = aItemInfo as CAntiqueItemInfo;
					bool bIsUnknowDiffLV = false;
					bool bIsUnknowFakeOrTrue = false;

					if (aAntipInfo != null)
					{
						// An unauthenticated antique whose collection is not open shows the
						// not-usable switch. An unauthenticated antique with an open collection
						// shows the label. Authenticated antiques show neither.
						if (!aAntipInfo.bAuthenticate)
						{
							bIsUnknowDiffLV = !aAntipInfo.bIsOpenCollect;

							if (!bIsUnknowDiffLV)
							{
								bIsUnknowFakeOrTrue = true;
							}
						}
					}

					if (m_uiSpriteNoIdentify != null)
					{
						CommonDesigner.SetObjectVisable(m_uiSpriteNoIdentify.gameObject, bIsUnknowFakeOrTrue);
					}
					CommonDesigner.SetObjectVisable(m_uiDissatisfyUseSwitch, bIsUnknowDiffLV);
				}
				else
				{
					if (m_uiSpriteNoIdentify != null)
					{
						m_uiSpriteNoIdentify.gameObject.SetActive(false);
					}
					CommonDesigner.SetObjectVisable(m_uiDissatisfyUseSwitch, false);
				}
			}
			else
			{
				if (m_uiSpriteNoIdentify != null)
				{
					m_uiSpriteNoIdentify.gameObject.SetActive(false);
				}
				CommonDesigner.SetObjectVisable(m_uiDissatisfyUseSwitch, false);
			}
		}
		#endregion

		/// <summary>
		/// 释放数据
		/// </summary>
		public override void Release()
		{
			// Teardown stops the countdown, clears the cooldown and drops the cell subscription
			// first, so no timer or event can write into the panel after it is released. The base
			// Release runs last.
			CommonDesigner.SetObjectVisable(m_uiExLimitTimeSprite, false);
			TimeCallBack.StopAllSelf(m_aLimitedTimer);
			ResetCD();
			if (m_aCellData != null)
			{
				m_aCellData.EventUpdateCell -= OnUpdate;
				m_aCellData = null;
			}
			if (uiToggle != null)
			{
				UIEventListener.Get(uiToggle.gameObject).onClick = null;
			}

			RemoveEffect();
			// Appearance state is cleared, so the slot reports E_None and no skin data until a
			// skin setter runs again.
			m_eModelApperanceType = eModelAppearanceType.E_None;

			if (m_uiLabelRank != null)
			{
				m_uiLabelRank.text = string.Empty;
			}

			m_aWingInfo = null;
			m_aWeaponInfo = null;
			m_aFashionInfo = null;
			m_realWingInfo = null;

			// Clearing the selection handler also makes OnSelectPanel and OnSelected do nothing
			// until a new handler is attached.
			EventOnSelected = null;


			if (m_uiStartCompent != null)
			{
				m_uiStartCompent.Release();
			}
			base.Release();
		}

		#region 武魂皮肤

		#region 变量
		//皮肤代表的武魂类型
		eModelAppearanceType m_eModelApperanceType;
		/// <summary>
		/// Tells which skin setter last filled this slot. A setter changes it only when its input
		/// passes the null checks.
		/// </summary>
		public eModelAppearanceType eModelApperanceType
		{
			get { return m_eModelApperanceType; }
		}

		//皮肤
		ModelAppearanceLogic.BackEquipListItem m_aWingInfo;
		public ModelAppearanceLogic.BackEquipListItem aWingInfo
		{
			get { return m_aWingInfo; }
		}

		ModelAppearanceLogic.WeaponListItem m_aWeaponInfo;
		public ModelAppearanceLogic.WeaponListItem aWeaponInfo
		{
			get { return m_aWeaponInfo; }
		}
		ModelAppearanceLogic.FashionListItem m_aFashionInfo;
		public ModelAppearanceLogic.FashionListItem aFashionInfo
		{
			get { return m_aFashionInfo; }
		}
		#endregion

		#region 一些基础方法
		//设置 皮肤的 数据
		public void SetWingData(ModelAppearanceLogic.BackEquipListItem aWinginfo, int nUseId = 0)
		{
			// The call is ignored when the item or its wing template is null, so the previous
			// display stays.
			if (aWinginfo != null && aWinginfo.wing != null)
			{
				m_aWingInfo = aWinginfo;
				m_eModelApperanceType = eModelAppearanceType.E_BACKEQUIP;
				//icon
				if (uiSpriteItemIcon != null)
				{
					// When the role's sex equals E_Sex.START, the boy icon path is used. Otherwise
					// the girl path is used.
					if (CGameMaster.Instance.MoudlePlay.RoleInfo.Sex == E_Sex.START)
					{
						SetIcon(uiSpriteItemIcon, aWinginfo.wing.icon_path.boyPath);
					}
					else
					{
						SetIcon(uiSpriteItemIcon, aWinginfo.wing.icon_path.girlPath);	
					}
				}
				//品质
				if (uiSpriteQuailty != null)
				{
					SetQualityIcon(uiSpriteQuailty, aWinginfo.wing.quality);
				}

				List<IdAndIntValue> starData = null;
				if (aWinginfo.info != null)
				{
					// Star data is taken from spend_xing at index activeLayer minus 2. For
					// example, activeLayer 3 reads index 1, while activeLayer 1 gives -1 and
					// passes null stars.
					int starIdx = aWinginfo.info.activeLayer - 2;
					if (starIdx >= 0 && aWinginfo.wing != null && aWinginfo.wing.spend_xing != null && aWinginfo.wing.spend_xing.Count > starIdx)
					{
						starData = aWinginfo.wing.spend_xing[starIdx]; 
					}
				}
				SetItemStar(starData);

				// The flag is true when info exists and limitTime is either -1 or not earlier than
				// the server time in ms. SetLockState hides the dark-and-lock overlay for a true
				// flag.
				bool locked = aWinginfo.info != null && (aWinginfo.info.limitTime >= CGameMaster.Instance.CurServerTimeMS || aWinginfo.info.limitTime == -1);
				SetLockState(locked);

				// The in-use mark is shown when the template id equals nUseId, which defaults to
				// 0.
				bool use = aWinginfo.wing.iId == nUseId;
				SetUseState(use);
			}
		}

		/// <summary>
		/// Same flow as SetWingData, applied to the weapon template.
		/// </summary>
		public void SetWeaponData(ModelAppearanceLogic.WeaponListItem aWeaponInfo, int nUseId = 0)
		{
			if (aWeaponInfo != null && aWeaponInfo.weapon != null)
			{
				m_aWeaponInfo = aWeaponInfo;
				m_eModelApperanceType = eModelAppearanceType.E_WEAPON;
				//icon
				if (uiSpriteItemIcon != null)
				{
					if (CGameMaster.Instance.MoudlePlay.RoleInfo.Sex == E_Sex.START)
					{
						SetIcon(uiSpriteItemIcon, aWeaponInfo.weapon.icon_path.boyPath);
					}
					else
					{
						SetIcon(uiSpriteItemIcon, aWeaponInfo.weapon.icon_path.girlPath);	
					}
				}
				//品质
				if (uiSpriteQuailty != null)
				{
					SetQualityIcon(uiSpriteQuailty, aWeaponInfo.weapon.quality);
				}

				List<IdAndIntValue> starData = null;
				if (aWeaponInfo.info != null)
				{
					// Same star index rule: activeLayer minus 2, ignored when out of range.
					int starIdx = aWeaponInfo.info.activeLayer - 2;
					if (starIdx >= 0 && aWeaponInfo.weapon != null && aWeaponInfo.weapon.spend_xing != null && aWeaponInfo.weapon.spend_xing.Count > starIdx)
					{
						starData = aWeaponInfo.weapon.spend_xing[starIdx]; 
					}
				}
				SetItemStar(starData);

				bool locked = aWeaponInfo.info != null && (aWeaponInfo.info.limitTime >= CGameMaster.Instance.CurServerTimeMS || aWeaponInfo.info.limitTime == -1);
				SetLockState(locked);

				bool use = aWeaponInfo.weapon.iId == nUseId;
				SetUseState(use);
			}
		}

		CLogicWing.CWingInfo m_realWingInfo;
		public CLogicWing.CWingInfo aRealWingInfo
		{
			get { return m_realWingInfo; }
		}
		//设置 皮肤的 数据
		public void SetRealWingData(CLogicWing.CWingInfo aRealWingInfo, int nUseId = 0)
		{
			// Unlike the other skin setters, this one reads icon, quality, stars and rank from the
			// wing object, and the lock flag is its IsOpen value.
			if (aRealWingInfo != null)
			{
				m_realWingInfo = aRealWingInfo;
				m_eModelApperanceType = eModelAppearanceType.E_REALBACKWING;
				//icon
				if (uiSpriteItemIcon != null)
				{
					SetIcon(uiSpriteItemIcon, aRealWingInfo.GetTemplateData().Icon);
				}
				//品质
				if (uiSpriteQuailty != null)
				{
					SetQualityIcon(uiSpriteQuailty, aRealWingInfo.GetTemplateData().quality);
				}

				SetItemStar(aRealWingInfo.GetCurStarShowData());

				bool locked = aRealWingInfo.IsOpen;
				SetLockState(locked);

				bool use = aRealWingInfo.Id == nUseId;
				SetUseState(use);

				if (m_uiLabelRank != null)
				{
					int rank = aRealWingInfo.GetCurLevelRank();
					// A positive rank is formatted through a text id with the rank as an argument.
					// A rank of 0 or less clears the label.
					m_uiLabelRank.text = (rank > 0 ? CTools.GetTextByStrID(90095959, rank) : string.Empty);
				}
			}
		}

		/// <summary>
		/// Same flow as SetWingData, applied to the fashion template.
		/// </summary>
		public void SetFashionData(ModelAppearanceLogic.FashionListItem aFashionInfo, int nUseId = 0)
		{
			if (aFashionInfo != null && aFashionInfo.fashion != null)
			{
				m_aFashionInfo = aFashionInfo;
				m_eModelApperanceType = eModelAppearanceType.E_FASHION;
				//icon
				if (uiSpriteItemIcon != null)
				{
					if (CGameMaster.Instance.MoudlePlay.RoleInfo.Sex == E_Sex.START)
					{
						SetIcon(uiSpriteItemIcon, aFashionInfo.fashion.icon_path.boyPath);
					}
					else
					{
						SetIcon(uiSpriteItemIcon, aFashionInfo.fashion.icon_path.girlPath);
					}
				}
				//品质
				if (uiSpriteQuailty != null)
				{
					SetQualityIcon(uiSpriteQuailty, aFashionInfo.fashion.quality);
				}

				List<IdAndIntValue> starData = null;
				if (aFashionInfo.info != null)
				{
					int starIdx = aFashionInfo.info.activeLayer - 2;
					if (starIdx >= 0 && aFashionInfo.fashion != null && aFashionInfo.fashion.spend_xing != null && aFashionInfo.fashion.spend_xing.Count > starIdx)
					{
						starData = aFashionInfo.fashion.spend_xing[starIdx];
					}
				}
				SetItemStar(starData);

				bool locked = aFashionInfo.info != null && (aFashionInfo.info.limitTime >= CGameMaster.Instance.CurServerTimeMS || aFashionInfo.info.limitTime == -1);
				SetLockState(locked);

				bool use = aFashionInfo.fashion.iId == nUseId;
				SetUseState(use);
			}
		}

		//设置武魂皮肤的 使用中状态
		public void SetUseState(bool IsUsing)
		{
			if (m_uiSpriteUsing != null)
			{
				CommonDesigner.SetObjectVisable(m_uiSpriteUsing.gameObject, IsUsing);
			}
		}

		//设置武魂皮肤的 星星等级
		public void SetItemStar(List<IdAndIntValue> starData)
		{
			if (m_uiStartCompent != null)
			{
				m_uiStartCompent.SetOnlyStars(starData);
			}
			if (m_uiLabelRank != null)
			{
				// The rank comes from m_realWingInfo. Only SetRealWingData sets that value and
				// Release clears it, so other skin setters show a rank only if a real wing was set
				// earlier.
				int rank = (aRealWingInfo != null) ? aRealWingInfo.GetCurLevelRank() : 0;
				m_uiLabelRank.text = rank > 0 ? CTools.GetTextByStrID(90095959, rank) : string.Empty;
			}
		}

		//设置武魂皮肤的 锁定与否的状态
		public void SetLockState(bool IsLock)
		{
			if (m_objBlackBgAndLock != null)
			{
				// The overlay is visible when the flag is false and hidden when it is true.
				CommonDesigner.SetObjectVisable(m_objBlackBgAndLock.gameObject, !IsLock);
			}
		}

		//播放 武魂按钮的 特效
		public void PlayEffect(int nSouceId)
		{
			if (m_objItemEffect != null)
			{
				// Any running effect is released first, so the panel holds one effect loader at a
				// time.
				RemoveEffect();
				SourceData aSrcData = SourceData.Dict[nSouceId];
				if (aSrcData != null)
				{
					m_aEffectLoader = EffectLoader.LoadEffect(aSrcData, m_objItemEffect.transform,
						delegate(Transform trs, object[] prs) {
							// Once loaded, the effect is moved onto the same layer as
							// m_objItemEffect.
							CEngineTools.ChangeLayer(trs, m_objItemEffect.gameObject.layer);
						}
					);
				}
			}
		}

		//移除特效
		EffectLoader m_aEffectLoader = null;
		void RemoveEffect()
		{
			if (m_aEffectLoader != null)
			{
				m_aEffectLoader.Release();
				m_aEffectLoader = null;
			}
		}

		//移除星级次特效
		EffectLoader m_aStarEffectLoader = null;
		void RemoveStarEffect()
		{
			if (m_aStarEffectLoader != null)
			{
				m_aStarEffectLoader.Release();
				m_aStarEffectLoader = null;
			}
		}

		//设置 武魂皮肤的 试穿状态
		public void SetTryState(bool IsTry)
		{
			if (m_uiSpriteTry != null)
			{
				CommonDesigner.SetObjectVisable(m_uiSpriteTry.gameObject, IsTry);
			}
		}

		//设置 红点
		public void SetRedPoint(bool IsShow)
		{
			if (m_objRedPoint != null)
			{
				CommonDesigner.SetObjectVisable(m_objRedPoint, IsShow);
			}
		}
		#endregion
		#endregion

		#region 右键菜单
		[BomberUiMethodEditor]
		public void OnSelected()
		{
			if (EventOnSelected != null)
			{
				EventOnSelected(this);
			}
		}
		#endregion

		#region 特殊物品
		
		public void SetItemCount(int nItemCount)
		{
			if(uiLabelNumber != null)
			{
				// The count is stored and shown only when a count label exists. Zero is displayed
				// as "0" here.
				m_nItemCount = nItemCount;
				uiLabelNumber.text = nItemCount.ToString();
			}
		}

		public void RefreshItemCount()
		{
			if(uiLabelNumber != null && CellData != null)
			{
				// Re-reads the count from the current cell. Unlike Setup, a zero count shows "0"
				// instead of a blank.
				m_nItemCount = CellData.Count;
				uiLabelNumber.text = m_nItemCount.ToString();
			}
		}
		#endregion

		/// <summary>
		/// Sprite id used by SetNullShow for both the item icon and the cooldown icon.
		/// </summary>
		private const int const_NullIcon = 91206702;

		void SetNullShow()
		{
			if(uiSpriteItemIcon != null)
			{
				base.SetIcon(uiSpriteItemIcon, const_NullIcon);
			}
			if(uiSpriteIconCD != null)
			{
				base.SetIcon(uiSpriteIconCD, const_NullIcon);
			}
			if(uiSpriteQuailty != null)
			{
				SetQualityIcon(uiSpriteQuailty, 1);
			}
			if(uiLabelNumber != null)
			{
				uiLabelNumber.text = "?";
			}
		}

		#region 使用CD专属
		public void SetupCDTime()
		{
			// Any earlier cooldown state and per-frame callback is cleared before the current item
			// is checked.
			ResetCD();

			if (this.m_uiLogic != null && ModelData != null && ModelData.aModelData != null)
			{
				// The cooldown is looked up by type, by whether alone_cd equals 1, by item id and
				// by Type_CD_S. It is started only when a cooldown exists whose finish time is not
				// yet past.
				CNormalItemCDTime aCDTime = this.m_uiLogic.GetNormalItemCDTimeByTypeOrId(
					ModelData.aModelData.type
					, ModelData.aModelData.alone_cd == 1
					, ModelData.aModelData.iId
					, ModelData.aModelData.Type_CD_S
				);

				if(aCDTime != null && aCDTime.nFinishTime >= CTools.TickCount()) {
					m_cdTime = aCDTime;
					if(uiSpriteIconCD != null)
					{
						uiSpriteIconCD.gameObject.SetActive(true);
					}
					// The per-frame callback is keyed on the panel itself, so ResetCD can stop it
					// with StopAllSelf(this).
					TimeCallBack.BeginForTotalConsumeTimeCallBack(
						this,
						RefreshCD,
						TimeCallBack.E_Style.E_Style_EveryFrame
					);
				}
			}
		}

		void RefreshCD(TimeCallBack.CCallBackInfo aTime, object iTarget, float fTotalConsumeTime)
		{
			if(uiSpriteIconCD != null)
			{
				// The fill is the remaining ticks divided by nTotalTime times 1000. For example,
				// 2500 ticks left of a 5-unit total give 2500 / 5000 = 0.5. At 0 or below, the
				// cooldown is reset.
				uiSpriteIconCD.fillAmount = (float)(m_cdTime.nFinishTime - CTools.TickCount()) / (m_cdTime.nTotalTime*1000);
				if(uiSpriteIconCD.fillAmount <= 0)
				{
					ResetCD();
				}
			}
		}
		void ResetCD()
		{
			m_cdTime = null;
			if(uiSpriteIconCD != null)
			{
				// The cooldown icon is reset to full fill and hidden, so the next cooldown starts
				// from a clean sprite.
				uiSpriteIconCD.fillAmount = 1;
				uiSpriteIconCD.gameObject.SetActive(false);
			}
			TimeCallBack.StopAllSelf(this);
		}

		#endregion
	}
}
