/*
 * Drives one slot of a pet formation screen, showing either an occupied slot or the required pet
 * greyed out behind a plus sign. Init caches the owning logic object. SetInfo must then run to
 * store the slot's pet, position, condition array and click callback and to fill every widget.
 * OnClickMe selects the toggle and hands the stored pet, this panel and the condition array back
 * to the callback. SetRedPoint and PlayUpFormationSuccessEffect ask the cached logic or the effect
 * panel for later updates.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using RENLABEX;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
	public class UiPetFormationEyesItemPanel :UiItemCommonPanelBase
	{
		#region 成员变量

		[SerializeField]
		[Tooltip("红点")]
		UISprite m_uiRedPointSprite;
		[SerializeField]
		[Tooltip("Toggle")]
		UIToggle m_uiFormationToggle;
		[SerializeField]
		[Tooltip("宠物品质框")]
		UISprite m_uiQuilatySprite;
		[SerializeField]
		[Tooltip("宠物Icon")]
		RenlabexUISprite m_uiPetIconSprite;
		[SerializeField]
		[Tooltip("宠物等阶Label")]
		UILabel m_uiEqualOrderLabel;
		[SerializeField]
		[Tooltip("宠物等阶Sprite")]
		GameObject m_uiEqualOrderSprite;
		[SerializeField]
		[Tooltip("战力Table")]
		UITable m_uiPowerTable;
		[SerializeField]
		[Tooltip("战力提升显示")]
		UILabel m_uiAllPropety;
		[SerializeField]
		[Tooltip("当前加的属性")]
		UILabel m_uiCurrPropety;
		[SerializeField]
		[Tooltip("Icon根节点")]
		GameObject m_uiIconRootPoint;
		[SerializeField]
		[Tooltip("上阵成功特效挂点")]
		UiEffectLoadPanel m_uiUpFormationEffect;
		[SerializeField]
		[Tooltip("加号挂点")]
		UISprite m_uiPlusSprite;
		[SerializeField]
		[Tooltip("特殊要求宠物的名字")]
		UILabel m_uiPetNameLabel;

		/// <summary>
		/// Logic object cached by Init; SetInfo and SetRedPoint call it, so Init must run before
		/// them.
		/// </summary>
		UiPetTacticalFormationLogic m_aUiLogic;
		/// <summary>
		/// Slot index passed to SetInfo; SetRedPoint uses it to ask the logic whether to show the
		/// red point.
		/// </summary>
		public int m_aFormationPos;
		PetInfoData m_nPetModel;
		/// <summary>
		/// Copy of SetInfo's isShowInfo flag, telling whether the slot is drawn as occupied.
		/// </summary>
		public  bool m_aIsFormationEyesHavePet = false;
		/// <summary>
		/// Condition array from SetInfo, passed unchanged to the click callback. Index 0 drives the
		/// quality frame, 1 the pet looked up, 2 the order label; zero or less hides that part.
		/// </summary>
		int[] needPetConditionCallBack;

		/// <summary>
		/// Callback bound by SetInfo; a second SetInfo call replaces it.
		/// </summary>
		Action <PetInfoData, UiPetFormationEyesItemPanel, int[]> EventCallMe;

		/// <summary>
		/// Set to true when the red point is shown; SetRedPoint leaves it unchanged when hiding.
		/// </summary>
		public bool isShowRedPoint;
		#endregion

		public UiPetFormationEyesItemPanel ()
		{
		}

		#region 系统函数

		public override void Init()
		{
			// The cast yields null if the panel's logic is another type, and SetInfo would then
			// fail at its first logic call.
			m_aUiLogic = this.UiLogic as UiPetTacticalFormationLogic;

			base.Init ();
		}

		public override void Release()
		{
			if (m_aUiLogic != null) {
				m_aUiLogic = null;		
			}

			// Frees the loaded effect before base cleanup.
			if (m_uiUpFormationEffect != null) {
				m_uiUpFormationEffect.Release ();
			}
			base.Release();
		}

		#endregion

		#region 自定义方法

		public void SetInfo(PetInfoData aModel, bool isShowInfo, int[] needPetCondition, Action<PetInfoData, UiPetFormationEyesItemPanel, int[]> callBack, List<IdAndIntValue> nIdAndValueList, int nPos)
		{
			// Hidden on every refresh so a previous success effect does not stay visible.
			if (m_uiUpFormationEffect != null) {
				m_uiUpFormationEffect.SetActive (false);
			}
			m_nPetModel = aModel;
			m_aFormationPos = nPos;
			EventCallMe = callBack;//绑定回调
			m_aIsFormationEyesHavePet = isShowInfo;

			needPetConditionCallBack = needPetCondition;

			if (m_uiPetNameLabel != null) {
				ToolsForUI.FastSetActive (m_uiPetNameLabel, false);
			}

			if (m_uiFormationToggle != null) {
				UIEventListener.Get (m_uiFormationToggle.gameObject).onClick = OnClickMe;
				if (m_uiFormationToggle == null) {
					m_uiFormationToggle = m_uiFormationToggle.gameObject.GetComponent<UIToggle> ();
				}
			}

			// Looked up every time, but the result is only read in the empty-slot branch when
			// index 1 is above zero.
			PetInfoData aInfo = m_aUiLogic.GetPetInfo (needPetCondition [1]);

			ToolsForUI.FastSetActive (m_uiRedPointSprite, false);

			if (m_uiCurrPropety != null) {
				// The flag is inverted here, so an occupied slot gets the coloured property text
				// and an empty slot gets plain text.
				SetProPety (nIdAndValueList, !isShowInfo);
			}
			// Occupied slot: shows the placed pet's own icon in colour, hiding the plus sign.
			if (isShowInfo) {
				
				if (m_uiPlusSprite != null) {
					ToolsForUI.FastSetActive (m_uiPlusSprite, false);
				}

				if (m_uiPetIconSprite != null) {
					ToolsForUI.FastSetActive (m_uiPetIconSprite, true);
					if (needPetCondition [1] > 0 && m_uiPetNameLabel != null) {
						ToolsForUI.FastSetActive (m_uiPetNameLabel, true);
						m_uiPetNameLabel.text = CTools.GetTextByStrID (aModel.nPetName);
					}

					SetIcon(m_uiPetIconSprite, aModel.nPetIcon);
					m_uiPetIconSprite.gray = false;
				}
				if(m_uiQuilatySprite != null && needPetCondition[0] > 0)
				{
					ToolsForUI.FastSetActive (m_uiQuilatySprite, true);
					SetQualityIcon(m_uiQuilatySprite, needPetCondition[0]);
				}
				else if(m_uiQuilatySprite != null)
				{
					ToolsForUI.FastSetActive (m_uiQuilatySprite, false);
				}
				if (m_uiEqualOrderLabel != null && needPetCondition [2] > 0) {
					CommonDesigner.SetObjectVisable (m_uiEqualOrderSprite, true);
					// Order values are one-based here, so a condition of 3 asks for description 2.
					m_uiEqualOrderLabel.text = CTools.GetTextByStrID (m_aUiLogic.GetEqualOrderDes (needPetCondition [2] - 1));
				} else if (m_uiEqualOrderLabel != null) {
					CommonDesigner.SetObjectVisable (m_uiEqualOrderSprite, false);
				}
			} else {
				// Empty slot: shows the plus sign and, if a pet is required, that pet's icon
				// greyed out with its name.
				if(m_uiPlusSprite != null)
				{
					ToolsForUI.FastSetActive (m_uiPlusSprite, true);
				}
				if (m_uiPetIconSprite != null && needPetCondition [1] > 0) {
					ToolsForUI.FastSetActive (m_uiPetIconSprite, true);
					SetIcon(m_uiPetIconSprite, aInfo.nPetIcon);
					m_uiPetIconSprite.gray = true;
					if (needPetCondition [1] > 0 && m_uiPetNameLabel != null) {
						ToolsForUI.FastSetActive (m_uiPetNameLabel, true);
						m_uiPetNameLabel.text = CTools.GetTextByStrID (aInfo.nPetName);
					}
				} else if (m_uiPetIconSprite != null) {
					ToolsForUI.FastSetActive (m_uiPetIconSprite, false);
				}

				if(m_uiQuilatySprite != null && needPetCondition[0] > 0)
				{
					ToolsForUI.FastSetActive (m_uiQuilatySprite, true);
					SetQualityIcon(m_uiQuilatySprite, needPetCondition[0]);
				}
				else if(m_uiQuilatySprite != null)
				{
					ToolsForUI.FastSetActive (m_uiQuilatySprite, false);
				}

				if (m_uiEqualOrderLabel != null && needPetCondition [2] > 0) {
					CommonDesigner.SetObjectVisable (m_uiEqualOrderSprite, true);
					m_uiEqualOrderLabel.text = CTools.GetTextByStrID (m_aUiLogic.GetEqualOrderDes (needPetCondition [2] - 1));
				} else if (m_uiEqualOrderLabel != null) {
					CommonDesigner.SetObjectVisable (m_uiEqualOrderSprite, false);
				}
			}
		}

		/// <summary>
		/// Builds one line per entry as name, colon, plus sign and value, e.g. an entry shown as
		/// "Atk" with value 50 gives "Atk:+50\n". An ID missing from the property table adds
		/// nothing, and an empty list leaves the text null before wrapping.
		/// </summary>
		void SetProPety(List<IdAndIntValue> nIdAndValueList, bool isFomationHavePet)
		{
			CommonDesigner.SetObjectVisable (m_uiCurrPropety.gameObject, true);
			string temStr = null;
			for (int i = 0; i < nIdAndValueList.Count; i++) {
				string sstr = null;
				PropertyData aPro = null;
				if (AData<PropertyData>.Dict.TryGetValue (nIdAndValueList [i].nID, out aPro)) {
					sstr = aPro.clt_show + ":" + "+" + nIdAndValueList [i].nValue.ToString () + "\n";

				} 
				temStr += sstr;
			}
			// "[5fc970]" and "[-]" are NGUI colour markup that tint the whole block.
			m_uiCurrPropety.text = isFomationHavePet ? temStr : "[5fc970]" + temStr + "[-]";
		}

		public void SetRedPoint()
		{
			// The logic decides from the slot position; this method only shows or hides the
			// sprite.
			bool isIcon = m_aUiLogic.IsShowRedPoint (m_aFormationPos);

            if (m_uiRedPointSprite != null)
            {
                if (isIcon)
                {
                    ToolsForUI.FastSetActive(m_uiRedPointSprite, true);
                    isShowRedPoint = true;
                }
                else
                {
                    // 不加此处的话，大红点会闪
                    ToolsForUI.FastSetActive(m_uiRedPointSprite, false);
                }
            }
        }


		//默认选择当前位置
		public void SetDefaultSelect(bool isSelect)
		{
			m_uiFormationToggle.value = isSelect;
		}

		/// <summary>
		/// 响应点击
		/// </summary>
		/// <param name="go">Go.</param>
		void OnClickMe(GameObject go)
		{
			// The toggle is set to selected before the callback runs, so the callback sees this
			// slot as chosen.
			if (m_uiFormationToggle != null) 
			{
				//赋值为选中状态
				m_uiFormationToggle.Set(true);
			}
			
			if(EventCallMe != null)
			{
				EventCallMe(m_nPetModel, this, needPetConditionCallBack);
			}
		}

		/// <summary>
		/// 播放上阵成功特效
		/// </summary>
		public void PlayUpFormationSuccessEffect()
		{	
			// Stays active until the next SetInfo hides it.
			if (m_uiUpFormationEffect != null) {
				
				m_uiUpFormationEffect.SetActive (true);
			}
		}

		#endregion
	}
}
