/*
 * Renders one required item slot (compass, amulet or geomantic) on the title screen: its icon,
 * name, level, red dot and open or locked state. SetUp reads the item's template from the title
 * model. SetDeblockingEffect switches the open or locked visuals and click permission. For a
 * locked slot it looks up the title that unlocks it. A click on an open slot invokes the callback
 * given to SetUp; a click on a locked slot shows a notice naming the required title.
 * PlayDeblockingEffect plays an unlock effect and flips the slot to open once it ends.
 */
using System;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Engine;
using RENLABEX.Data;
using LiteExtra;
using System.Runtime.CompilerServices;
using RENLABEX;

namespace RENLABEX.Ui {
	
	/// <summary>
	/// 需要的物件
	/// </summary>
	public class UiHonorNeedArticlePanel : NGUIPanelBase {
		
		Action<UiHonorNeedArticlePanel> EventOnClick = null;
		[SerializeField][Tooltip("物件的图片")]
		RenlabexUISprite m_uiArticleIcon = null;			// 物件的图片
		[SerializeField][Tooltip("物件的名字")]
		UILabel m_uiArticleName = null;				// 物件的名字
		[SerializeField][Tooltip("物件的等级")]
		UILabel m_uiArticleLevel = null;				// 物件的等级
		[SerializeField][Tooltip("红点的开关")]
		GameObject m_uiRedPointSwitch = null;		// 红点的开关
		[SerializeField][Tooltip("点击事件")]
		GameObject m_btnCollider = null;			// 点击事件
		[SerializeField][Tooltip("未开启的显示文字")]
		UILabel m_uiUnOpenText = null;				// 未开启的显示文字
		
		[Header("开关")]
		[SerializeField][Tooltip("未开启的开关")]
		private GameObject m_UnOpenSwitch = null;			// 未开启的开关
		[SerializeField][Tooltip("开启的开关")]
		private GameObject m_OpenSwitch = null;				// 开启的开关
		[SerializeField][Tooltip("物件解锁的特效挂点")]
		private GameObject m_uiArticleDeblockingEffectSwitch = null;			// 物件解锁的特效挂点
		[SerializeField][Tooltip("名字的开关")]
		private GameObject m_uiNameSwitch = null;			// 名字的开关
		
		/// <summary>
		/// The career type is used to choose the title name shown for a locked slot.
		/// </summary>
		int nCareerType = 0;							// 职业类型
		public EHonorArticleType m_eType = EHonorArticleType.None;	// 物件的类型
		/// <summary>
		/// This is set only by SetDeblockingEffect and gates OnClickMe.
		/// </summary>
		bool bCanOnClick = false;						// 是否可以点击
		
		/// <summary>
		/// This holds the item name when the slot is open, or the required title name when locked.
		/// The click notice uses it.
		/// </summary>
		string m_strName;
		/// <summary>
		/// Seconds the unlock effect plays before the slot switches to open.
		/// </summary>
		float 	m_fDeblockingEffectTime 	= 2f;	// 解锁的特效时间
		/// <summary>
		/// Passed by reference to both LoadUiEffect and RemoveUiEffect for the same effect.
		/// </summary>
		bool 	m_bIsLockEffectKey			= false;// 解锁的特效的key
		
		/// <summary>
		/// 加载物件
		/// </summary>
		/// <param name="eType">物件类型</param>
		/// <param name="aHonorParamModel">头衔数据</param>
		/// <param name="_nCareerType">职业类型</param>
		public void SetUp(EHonorArticleType eType, HonorModel aHonorParamModel, int _nCareerType, Action<UiHonorNeedArticlePanel> callBack, bool bShowName = false)
		{
			SetNameActive(bShowName);
			EventOnClick = callBack;
			// m_eType must be assigned before SetDeblockingEffect runs, because the locked branch
			// chooses its lookup by m_eType.
			m_eType = eType;
			nCareerType = _nCareerType;
			int nIconID = 0;
			string strName = null;
			int nLevel = 0;
			bool bOpen = aHonorParamModel.BOpenHonorArticle(eType);
			// Lock state and the click handler are applied before the template check. If a
			// template is null, the early return leaves name, icon, level and red dot unchanged.
			SetDeblockingEffect(bOpen);
			if(m_btnCollider != null) 
			{
				UIEventListener.Get(m_btnCollider).onClick= OnClickMe;
			}
			switch(eType)
			{
			case EHonorArticleType.Compass:	// 指南针
				{
					if(aHonorParamModel.HonorCompassTempLate == null)
					{
						return;
					}
					nIconID = aHonorParamModel.HonorCompassTempLate.nIcon;
					strName = CTools.GetTextByStrID(aHonorParamModel.HonorCompassTempLate.nName);
					nLevel = aHonorParamModel.HonorCompassTempLate.nLevel;
				}
				break;
			case EHonorArticleType.Amulet:	// 符箓
				{
					if(aHonorParamModel.HonorAmuletTempLate == null)
					{
						return;
					}
					nIconID = aHonorParamModel.HonorAmuletTempLate.nIcon;
					strName = CTools.GetTextByStrID(aHonorParamModel.HonorAmuletTempLate.nName);
					nLevel = aHonorParamModel.HonorAmuletTempLate.nLevel;
				}
				break;
			case EHonorArticleType.Geomantic:// 堪舆
				{
					if(aHonorParamModel.HonorGeomanticTempLate == null)
					{
						return;
					}
					nIconID = aHonorParamModel.HonorGeomanticTempLate.nIcon;
					strName = CTools.GetTextByStrID(aHonorParamModel.HonorGeomanticTempLate.nName);
					nLevel = aHonorParamModel.HonorGeomanticTempLate.nLevel;
				}
				break;
			}
			
			// m_strName takes the item name here only when open; when locked, SetDeblockingEffect has already set
			// it to the required title name, and it is kept.
			if(bOpen)
			{
				m_strName = strName;
			}
			
			SetIcon(m_uiArticleIcon, nIconID);
			if(m_uiArticleName != null)		// 物件的名字
			{
				m_uiArticleName.text = strName;
			}
			if(m_uiArticleLevel != null)	// 物件的等级
			{
				// The level is formatted into a localized string, so a missing template shows
				// level 0.
				m_uiArticleLevel.text = CTools.GetTextByStrID(90094664, nLevel);
			}
			CommonDesigner.SetObjectVisable(m_uiRedPointSwitch, aHonorParamModel.BRedPoint(eType));	// 红点的开关
		}
		
		/// <summary>
		/// 设置物件解锁状态
		/// </summary>
		/// <param name="bOpen">是否已开启</param>
		public void SetDeblockingEffect(bool bOpen)
		{
			bCanOnClick = bOpen;
			CommonDesigner.SetObjectVisable(m_OpenSwitch, bOpen);	// 开启的开关
			CommonDesigner.SetObjectVisable(m_UnOpenSwitch, !bOpen);	// 未开启的开关
			if(m_uiArticleIcon != null)								// 物件的图片
			{
				m_uiArticleIcon.gray = !bOpen;
			}
			if(!bOpen)		// 未开启
			{
				if(m_uiUnOpenText != null)							// 未开启的显示文字
				{
					HonorData nData = null;
					switch(m_eType)			// 如果没有开启取头衔ID
					{
					case EHonorArticleType.Compass:	// 指南针
						HonorCompassData hcd = null;
						// A locked slot reads a fixed first-tier record for its type to get the
						// required title level. The title record key is 45000000 plus that level,
						// so a needed level of 3 reads key 45000003. For EHonorArticleType.None,
						// or when either record is missing, the name is empty.
						if(AData<HonorCompassData>.Dict.TryGetValue(45020001, out hcd) && hcd != null)
						{
							AData<HonorData>.Dict.TryGetValue(45000000 + hcd.nNeedHonorLevel, out nData);
						}
						break;
					case EHonorArticleType.Amulet:	// 符箓
						HonorAmuletData had = null;
						if(AData<HonorAmuletData>.Dict.TryGetValue(45030001, out had) && had != null)
						{
							AData<HonorData>.Dict.TryGetValue(45000000 + had.nNeedHonorLevel, out nData);
						}
						break;
					case EHonorArticleType.Geomantic:// 堪舆
						HonorGeomanticData hgd = null;
						if(AData<HonorGeomanticData>.Dict.TryGetValue(45040001, out hgd) && hgd != null)
						{
							AData<HonorData>.Dict.TryGetValue(45000000 + hgd.nNeedHonorLevel, out nData);
						}
						break;
					default:
						break;
					}
					
					string str = nData != null ? CTools.GetTextByStrID(nData.GetParamByCareerType(nCareerType, HonorData.EHonorParamType.Name)) : string.Empty;
					m_strName = str;
					// The required-title text is prefixed with NGUI colour markup, so it shows in
					// red.
					m_uiUnOpenText.text = "[ff0000]" + CTools.GetTextByStrID(90060902, str);
				}
			}
		}
		
		/// <summary>
		/// 播放物件解锁特效。播放后自动设置
		/// </summary>
		public void PlayDeblockingEffect()
		{
			if(m_uiArticleDeblockingEffectSwitch != null)
			{
				// The slot is forced to the locked look before the effect plays. After
				// m_fDeblockingEffectTime seconds, the callback keyed on this panel opens it and
				// hides the effect holder.
				SetDeblockingEffect(false);
				CommonDesigner.SetObjectVisable(m_uiArticleDeblockingEffectSwitch, true);
				LoadUiEffect(91101031, m_uiArticleDeblockingEffectSwitch.transform, ref m_bIsLockEffectKey);
				TimeCallBack.BeginForNormalCallBack(this, m_fDeblockingEffectTime, (obj)=>{	// 特效播完后设为开启
					SetDeblockingEffect(true);
					CommonDesigner.SetObjectVisable(m_uiArticleDeblockingEffectSwitch, false);
				});
			}
		}
		
		/// <summary>
		/// 设置名字的显示
		/// </summary>
		/// <param name="bActive"></param>
		public void SetNameActive(bool bActive)
		{
			CommonDesigner.SetObjectVisable(m_uiNameSwitch, bActive);
		}
		
		/// <summary>
		/// 释放掉
		/// </summary>
		public override void Release ()
		{
			if(m_uiArticleDeblockingEffectSwitch != null)
			{
				// Removes the unlock effect with the same ID, parent and key that
				// PlayDeblockingEffect used to load it.
				RemoveUiEffect(91101031, m_uiArticleDeblockingEffectSwitch.transform, ref m_bIsLockEffectKey);
			}
			base.Release ();
		}
		#region 点击
		void OnClickMe(GameObject go)
		{
			if(!bCanOnClick)
			{
				// Locked slots do not invoke the callback. The notice reuses the required-title
				// text built in SetDeblockingEffect.
				CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90060902, m_strName), 0, true, false);
				return;
			}
			if(EventOnClick != null)
			{
				EventOnClick(this);
			}
		}
		#endregion 点击
	}
}
