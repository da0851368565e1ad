/*
 * Builds the scrolling property list of an item tooltip by handing the item to a parameter helper
 * (normal, equipment or antique) chosen from its type, and that helper fills the content table.
 * Each Setup releases the previous helper first, so ItemParam holds at most one live helper. It
 * then schedules ResetPostision on a shared timer three frames later to lay out the table and
 * scroll view. The appraisal, hide and identify calls reach the helper only when it is the
 * equipment kind, and they hook its refresh event back to ResetPostision.
 */
using UnityEngine;
using System;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 放到list里的显示fpd成长属性的类
    /// </summary>
	public class UiEquipmentPropListPanel : UiItemCommonPanelBase
	{
		#region 控制显示panel

        public UIScrollView m_uiScrollView = null;
        public UITable m_uiTableContent = null;
        public UiLabelPanel m_aUiLabelPanelItemDesc = null;
        public UIScrollBar m_uiScrollBar = null;

        /// <summary>
        /// 道具所有属性的个数
        /// </summary>
		private int m_nPropNumber = 0;
        public delegate void DelegateShowEffect();
        /// <summary>
        /// Handed to the equipment helper by PlayAppraisalAni, and passed along even when null.
        /// </summary>
        public DelegateShowEffect EventShowEffect = null;
		
		private CLogicItem m_aLogicItem = null;

		private UiItemParamBase ItemParam = null;

		/// <summary>
		/// One timer shared by both Setup overloads and ResetPostision, so all deferred layout for
		/// this panel runs through it.
		/// </summary>
		private TimeCallBack.Timer m_uiEquipListTimer = new TimeCallBack.Timer();
		#endregion

		#region 对外接口
		/// <summary>
		/// General, Gem and antiques without VisibleInfo get the normal helper with the description
		/// panel. Equip, MountPart, CommonEquip and Hole get the equipment helper, and other
		/// antiques get the antique helper. Any other type leaves ItemParam null, so only the
		/// deferred layout runs.
		/// </summary>
		public void Setup(CLogicItem aLogicItem, CItemBaseInfo info, Action<bool, CEquipItemPropInfo> callBack = null,
            bool IsCompare = false, bool IsCompleteFinish = false) {
			m_aLogicItem = aLogicItem;

			m_uiScrollBar.value = 0f;

			ClearAllPropPanel();
			
			
			if (m_uiTableContent != null) {
				m_uiTableContent.gameObject.SetActive(true);
			}

			if (info.GetItemType() == ItemType.General)
			{
				ItemParam = new UiItemNormalParam();
				ItemParam.SetUp(m_aLogicItem, UiLogic, info, m_uiTableContent.transform, callBack, m_aUiLabelPanelItemDesc);
			}
			else if (info.GetItemType() == ItemType.Equip)
			{
				UiItemTipsLogic aIsm = UiLogic as UiItemTipsLogic;

                if (aIsm != null)
                {
					// Only when UiLogic is a UiItemTipsLogic is its table refresh routed back
					// here, and this replaces any earlier handler.
					aIsm.EventRefreshTable = new UiItemTipsLogic.DelegateRefreshPropertyTable(ResetPostision);
                }
				ItemParam = new UiItemEquipParam();

                // IsCompleteFinish reaches the helper only for Equip, and no description panel is
                // passed in this case.
                ItemParam.SetUp(m_aLogicItem, UiLogic, info, m_uiTableContent.transform,
                                callBack, null, IsCompleteFinish);
			}
			else if (info.GetItemType() == ItemType.Gem)
			{
				ItemParam = new UiItemNormalParam();
				ItemParam.SetUp(m_aLogicItem, UiLogic, info, m_uiTableContent.transform, callBack, m_aUiLabelPanelItemDesc);
			}
			else if (info.GetItemType() == ItemType.MountPart)
			{
				ItemParam = new UiItemEquipParam();
                ItemParam.SetUp(m_aLogicItem, UiLogic, info, m_uiTableContent.transform, callBack);	
			}
            else if (info.GetItemType() == ItemType.CommonEquip)
            {
                ItemParam = new UiItemEquipParam();
                ItemParam.SetUp(m_aLogicItem, UiLogic, info, m_uiTableContent.transform, callBack);
            }
			else if (info.GetItemType() == ItemType.Antique)
			{
				CAntiqueItemInfo aAntiqueInfo = info as CAntiqueItemInfo;

				if (aAntiqueInfo != null && aAntiqueInfo.VisibleInfo != null)
				{
					ItemParam = new UiItemAntiqueParam();
					ItemParam.SetUp(m_aLogicItem, UiLogic, info, m_uiTableContent.transform, callBack);
				}
				else
				{
					ItemParam = new UiItemNormalParam();
					ItemParam.SetUp(m_aLogicItem, UiLogic, info, m_uiTableContent.transform, callBack, m_aUiLabelPanelItemDesc);
				}
			}
			else if (info.GetItemType() == ItemType.Hole)
			{
                ItemParam = new UiItemEquipParam();
				ItemParam.SetUp(m_aLogicItem, UiLogic, info, m_uiTableContent.transform, callBack);
			}


            // The timer is stopped before it is rescheduled, the same order used in the other
            // Setup overload and in ResetPostision.
            TimeCallBack.StopAllSelf(m_uiEquipListTimer);
            
            TimeCallBack.BeginForHowManyFramesAfterCallBack(m_uiEquipListTimer, 3, ResetPostision);
		}
		
		/// <summary>
		/// Branches on the raw item class: EQUIP and ANTIQUE get their own helpers, and everything
		/// else gets the normal one. Unlike the other overload, it does not reactivate the table or
		/// hook the tips logic's refresh event.
		/// </summary>
		public void Setup(CLogicItem aLogicItem, ItemBaseData aModelData, Action<bool, CEquipItemPropInfo> callBack = null)
		{
			this.m_aLogicItem = aLogicItem;

			m_uiScrollBar.value = 0f;

			ClearAllPropPanel();			
			
			if (aModelData.type == (int)ItemClass.EQUIP)
			{
				ItemParam = new UiItemEquipParam();
				ItemParam.SetUp(m_aLogicItem, UiLogic, aModelData, m_uiTableContent.transform, callBack);
			}
			else if (aModelData.type == (int)ItemClass.ANTIQUE)
			{
				ItemParam = new UiItemAntiqueParam();
				ItemParam.SetUp(m_aLogicItem, UiLogic, aModelData, m_uiTableContent.transform, callBack);
			}
			else
			{
				ItemParam = new UiItemNormalParam();
				ItemParam.SetUp(m_aLogicItem, UiLogic, aModelData, m_uiTableContent.transform, callBack, m_aUiLabelPanelItemDesc);
			}

            TimeCallBack.StopAllSelf(m_uiEquipListTimer);
            TimeCallBack.BeginForHowManyFramesAfterCallBack(m_uiEquipListTimer, 3, ResetPostision);

		}

		
		/// <summary>
		/// The table is repositioned before the scroll view so that the scroll view works from the
		/// new layout.
		/// </summary>
		private void ResetPostision(object iTarget)
		{
            TimeCallBack.StopAllSelf(m_uiEquipListTimer);
				
			if (m_uiTableContent != null)
			{
				m_uiTableContent.Reposition ();
			}

			UpdatePosition ();
		}

		public void UpdatePosition()
		{
			if (m_uiScrollView != null)
			{
				m_uiScrollView.UpdatePosition ();
				m_uiScrollView.ResetPosition ();
			}
		}

		#endregion

		/// <summary>
		/// 清理掉所有panel
		/// </summary>
		private void ClearAllPropPanel()
		{
			// Setting the field to null after Release makes a second call do nothing.
			if (ItemParam != null)
			{
				ItemParam.Release ();
				ItemParam = null;
			}
		}

		/// <summary>
		/// Frees the helper and stops any pending layout before the base class releases.
		/// </summary>
		public override void Release ()
		{
			ClearAllPropPanel();

            TimeCallBack.StopAllSelf(m_uiEquipListTimer);

			base.Release ();
		}

        /// <summary>
        /// Does nothing unless the current helper is the equipment kind. The refresh hook is
        /// assigned after the call, on every call.
        /// </summary>
        public void PlayAppraisalAni(int nIsPlay)
        {
            if (ItemParam == null)
            {
                return;
            }

			UiItemEquipParam aEquipParam = ItemParam as UiItemEquipParam;

			if (aEquipParam == null)
			{
				return;
			}

			aEquipParam.PlayAppraisalAni(nIsPlay, m_uiScrollView, m_uiScrollBar, EventShowEffect);
			aEquipParam.EventRefreshEquipPosition = ResetPostision;
        }

        public void SetPropHide()
        {
			if (ItemParam == null)
			{
				return;
			}
				
			UiItemEquipParam aEquipParam = ItemParam as UiItemEquipParam;

			if (aEquipParam == null)
			{
				return;
			}

			aEquipParam.SetPropHide ();
			aEquipParam.EventRefreshEquipPosition = ResetPostision;
        }

        public void SetIdentify(bool obj)
        {
            if (ItemParam == null)
            {
                return;
            }

            UiItemEquipParam aEquipParam = ItemParam as UiItemEquipParam;

            if (aEquipParam == null)
            {
                return;
            }

            aEquipParam.SetIdentify(obj);
            aEquipParam.EventRefreshEquipPosition = ResetPostision;
        }
        
        /// <summary>
        /// No-argument form for delegates without a parameter; it passes null to the form the timer
        /// calls.
        /// </summary>
        private void ResetPostision()
        {
            ResetPostision(null);
        }

    }
}
