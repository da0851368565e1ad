/*
 * Popup listing all star properties, built once its show animation finishes. Setup reads the
 * property map from the 16-word logic, folds the minimum and maximum attack entries into one range
 * row, and spawns one prefab row for each shown entry under the table before repositioning it.
 * Rows are kept in a list, so Release and each rebuild can return them through the UI logic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
	public class UiLookStarPropTipsDesigner : NGUIDesignerBase
	{
		[SerializeField, Tooltip("属性scorllView")]
		private UIScrollView m_uiScrollViewMountProp;
		[SerializeField, Tooltip("属性table")]
		private UITable m_uiTableMountProp;
		[SerializeField, Tooltip("关闭按钮")]
		private Transform m_traCloseBtn;
		UiLookStarPropTipsLogic m_iUiLogic;
		private List<UiEquipmentPropItemPanel> m_ltEquipmentPropItem;

		/// <summary>
		/// 申请数据
		/// </summary>
		public override void Init()
		{
			base.Init();
			if (UiLogic != null)
			{
				m_iUiLogic = (UiLookStarPropTipsLogic)UiLogic;
			}
			if (m_traCloseBtn != null)
			{
				UIEventListener.Get(m_traCloseBtn.gameObject).onClick = OnClickClose;
			}
		}
		public override void Release()
		{
			// Rows are removed through m_iUiLogic, so this must run before that reference is
			// cleared.
			RemoveItemList();
			m_iUiLogic = null;
			base.Release();
		}

		#region 私有方法
		private void OnClickClose(GameObject go)
		{
			if (m_iUiLogic != null)
			{
				m_iUiLogic.Close();
			}
		}
		/// <summary>
		/// 动画显示完毕
		/// </summary>

		public override void ShowFinished()
		{
			base.ShowFinished();
			// Rows are built only after the show animation, not in Init.
			Setup();
		}
		#endregion

		#region 刷新
		private void Setup()
		{
			if (m_uiTableMountProp != null && m_uiScrollViewMountProp != null && m_iUiLogic != null && m_iUiLogic.MoudlePlay.Logic16Word != null)
			{
				// 常规属性map--后端 属性作为 key值发过来的 ，value为值
				Dictionary<int, float> attrs = m_iUiLogic.MoudlePlay.Logic16Word.GetAllPropLookStar();
				//攻击范围  属性信息
				int minAct = 0;
				int maxAct = 0;

				// Returning here keeps any rows from an earlier build.
				if (attrs == null)
				{
					return;
				}
				RemoveItemList();
				if (m_ltEquipmentPropItem == null)
				{
					// Capacity comes from the first map only; later builds reuse the cleared list.
					m_ltEquipmentPropItem = new List<UiEquipmentPropItemPanel>(attrs.Count);
				}

				int index = 0;
				foreach (KeyValuePair<int, float> property in attrs)
				{
					int id = property.Key;
					float propValue = property.Value;
					string strValue = propValue.ToString();

					//如果 id== c_AddAttack1 || 2值得时候，表示攻击范围，需要计算
					//处理攻击范围
					//全局攻击,只显示一条，界面显示最大最小值 by 07-01-18
					switch (id)
					{
						// Whichever of 103 and 102 comes first is skipped. The second one then
						// sees both values non-zero and shows a single row with id 1 and the text
						// "min~max". Example: {103: 50, 102: 20} skips 103, and 102 then gives
						// "20~50". A zero on either side hides both.
						case 103: //最大攻击
							maxAct = (int)propValue;

							if (minAct != 0 && maxAct != 0)
							{
								id = 1;
								strValue = minAct + "~" + maxAct;
							}//最小攻击力还未获取到的情况下
							else continue;
							break;

						case 102: //最小攻击
							minAct = (int)propValue;
							if (minAct != 0 && maxAct != 0)
							{
								id = 1;
								strValue = minAct + "~" + maxAct;
							}
							else continue;
							break;
					}

					PropertyData mpropertydata = PropertyData.Dict[id];
					if (mpropertydata != null)
					{
						// The shading flag is true on even shown rows. Skipped attack entries do
						// not advance index.
						SetupMountProperty(mpropertydata, strValue.ToString(), (index % 2 == 0));
					}
					index++;
				}
				//更新位置
				m_uiTableMountProp.Reposition();
				m_uiScrollViewMountProp.ResetPosition();
			}
		}
		#endregion

		#region table内展示对象
		/// <summary>
		/// 构建Item对象
		/// </summary>
		/// <param name="bIsTrue"></param>
		private void SetupMountProperty(PropertyData propertyData, string nValue, Boolean bIsTrue = false)
		{
			UiEquipmentPropItemPanel uiViewItem = null;
			GameObject tempGO = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_StarsWindow/Stars_AttributeTips_AttributeModel.prefab", m_uiTableMountProp.transform);
			if (tempGO != null)
			{
				uiViewItem = tempGO.GetComponent<UiEquipmentPropItemPanel>();
				if (uiViewItem != null)
				{
					// The row gets this designer's UiLogic before its Init runs.
					uiViewItem.UiLogic = this.UiLogic;
					uiViewItem.Init();
					uiViewItem.SetPorpertyInfoByStrValue(propertyData, nValue, bIsTrue);
					m_ltEquipmentPropItem.Add(uiViewItem);
				}
			}
		}

		/// <summary>
		/// 移除
		/// </summary>
		private void RemoveItemList()
		{
			if (m_ltEquipmentPropItem != null && m_ltEquipmentPropItem.Count > 0)
			{
				for (int i = 0; i < m_ltEquipmentPropItem.Count; i++)
				{
					// Each row is returned through the UI logic and released, then the list is
					// emptied for the next build.
					m_iUiLogic.RemovePanel((m_ltEquipmentPropItem[i].gameObject));
					m_ltEquipmentPropItem[i].Release();
				}
				m_ltEquipmentPropItem.Clear();
			}
		}
		#endregion
	}
}
