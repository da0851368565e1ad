/*
 * Shows one domain level in two sections. The upper section holds the current level, its effect
 * text and an unlock note. The lower section holds either the next level's details or a max-level
 * notice. Init subscribes OpenFinish to the logic's open event, and Release removes it. OpenFinish
 * moves this object under the logic's parent transform. ShowFinished passes the logic's Template
 * to SetUp. SetUp caches the group info, which SetNextSwitch then reads to choose which max-level
 * notice to show.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 领域设计器
	/// </summary>
	public class UiDragonTeamPeculiarityDesigner : NGUIDesignerBase
	{
		#region Var
		[Header("上面等级")]
		[Tooltip("当前等级")]
		[SerializeField]
		private UILabel m_uiNewLevel;
		[Tooltip("当前属性")]
		[SerializeField]
		private UILabel m_uiNewProperty;
		[Tooltip("当前开启说明")]
		[SerializeField]
		private UILabel m_uiNewOpenExplain;
		[Header("下面等级")]
		[Tooltip("下一等级")]
		[SerializeField]
		private UILabel m_uiNextLevelLv;
		[Tooltip("下一等级属性")]
		[SerializeField]
		private UILabel m_uiNextLevelProperty;
		[Tooltip("下一等级开启说明")]
		[SerializeField]
		private UILabel m_uiNextOpenExplain;
		[Tooltip("下一等级是否显示的开关")]
		[SerializeField]
		private GameObject m_uiNextOpenSwitch;
		[Tooltip("最大等级的开关")]
		[SerializeField]
		private GameObject m_uiMaxLevelSwitch;
		[Tooltip("此特权满级为N级的开关")]
		[SerializeField]
		private GameObject m_uiMaxLevelPeculiaritySwitch;
		[Tooltip("此特权满级为N级的开关")]
		[SerializeField]
		private UILabel m_uiMaxLevelPeculiarityText;

		private UiDragonTeamPeculiarityLogic m_iUiLogic;
		private RENLABEX.Game.MyDragonGroupMajorInfo aDragonGroupMajorInfo;
		#endregion
		public override void Init()
		{
			// If the logic is not this type, nothing is subscribed and ShowFinished never fills
			// the view.
			m_iUiLogic = UiLogic as UiDragonTeamPeculiarityLogic;
			if (null != m_iUiLogic)
			{
				m_iUiLogic.EventOpenFinish += OpenFinish;
			}
			base.Init();
		}

		public override void Release()
		{
			if (null != m_iUiLogic)
			{
				m_iUiLogic.EventOpenFinish -= OpenFinish;
			}
			base.Release();
		}
		private void OpenFinish()
		{
			if (null != m_iUiLogic)
			{
				if (null != m_iUiLogic.m_trsParent)
				{
					transform.parent = m_iUiLogic.m_trsParent;
				}
				// The position is zeroed even when no parent transform is given, so the view is
				// placed at the origin of its current parent.
				transform.localPosition = Vector3.zero;
			}
		}
		public override void ShowFinished()
		{
			base.ShowFinished();

			if (null != m_iUiLogic)
			{
				SetUp(m_iUiLogic.Template);
			}
		}
		/// <summary>
		/// 设置团领域汇总信息
		/// </summary>
		public void SetUp(Data.DragonTeamPeculiarityData aData)
		{
			if (null == aData)
				return;
			// Cached here because SetNextSwitch reads it and may run later in this same call.
			aDragonGroupMajorInfo = m_iUiLogic.DragonGroupMajorInfo;
			//当前等级
			if (m_uiNewLevel)
			{
				m_uiNewLevel.text = aData.nLevel.ToString();
			}

			//当前属性
			if (m_uiNewProperty)
			{
				m_uiNewProperty.text = aData.GetPeculiarityTipsById();
			}

			//当前开启说明
			if (null != m_uiNewOpenExplain)
			{
				CommonDesigner.SetObjectVisable(m_uiNewOpenExplain.gameObject, true);
				// The unlock note appears only while the required group level is above the current
				// group level. For example, required 5 with group level 3 shows the note, while
				// group level 5 leaves it empty.
				m_uiNewOpenExplain.text = null != aDragonGroupMajorInfo && aData.nOpenPeculiarityLevel > aDragonGroupMajorInfo.grouplevel
					? CTools.GetTextByStrID(90095625, aData.nOpenPeculiarityLevel)
					: string.Empty;
			}

			//领域ID为0，说明是最后一个领域，直接显示最高等级
			if (0 == aData.nNextOpenPeculiarityID)
			{
				SetNextSwitch(aData);
				return;
			}
			Data.DragonTeamPeculiarityData dragonTeamPeculiarityDataNew =
				aData.GetNextOpenPeculiarityData();

			// A next id with no matching data is treated like the last level.
			if (null == dragonTeamPeculiarityDataNew)
			{
				SetNextSwitch(aData);
				return;
			}

			// A next level exists here, so the "max at level N" notice is hidden.
			CommonDesigner.SetObjectVisable(m_uiMaxLevelPeculiaritySwitch, false);

			// SetActive is called only when the object is inactive.
			if (null != m_uiNextOpenSwitch && !m_uiNextOpenSwitch.activeSelf)
			{
				m_uiNextOpenSwitch.SetActive(true);
			}

			//下一等级
			if (null != m_uiNextLevelLv)
			{
				m_uiNextLevelLv.text = dragonTeamPeculiarityDataNew.nLevel.ToString();
			}
			//下一等级开启说明
			if (null != m_uiNextOpenExplain)
			{
				m_uiNextOpenExplain.text =
					CTools.GetTextByStrID(90095625, dragonTeamPeculiarityDataNew.nOpenPeculiarityLevel);
			}
			//下一等级属性
			if (null != m_uiNextLevelProperty)
			{
				m_uiNextLevelProperty.text = dragonTeamPeculiarityDataNew.GetPeculiarityTipsById();
			}
			//下一等级显示
			if (null != m_uiMaxLevelSwitch)
			{
				m_uiMaxLevelSwitch.SetActive(false);
			}

		}
		/// <summary>
		/// 下一级的设定
		/// </summary>
		/// <param name="aData"></param>
		private void SetNextSwitch(Data.DragonTeamPeculiarityData aData)
		{
			// The next-level section is always hidden when there is no next level.
			CommonDesigner.SetObjectVisable(m_uiNextOpenSwitch, false);
			//没取到当前数据
			if (null == aDragonGroupMajorInfo)
			{
				CommonDesigner.SetObjectVisable(m_uiMaxLevelSwitch, false);
				CommonDesigner.SetObjectVisable(m_uiMaxLevelPeculiaritySwitch, false);
				return;
			}

			//下一等级不开启，但当前团长无法再升级
			if (aData.nOpenPeculiarityLevel < aDragonGroupMajorInfo.grouplevel)
			{
				CommonDesigner.SetObjectVisable(m_uiMaxLevelSwitch, true);
				CommonDesigner.SetObjectVisable(m_uiMaxLevelPeculiaritySwitch, false);
			}
			else
			{
				CommonDesigner.SetObjectVisable(m_uiMaxLevelSwitch, false);
				CommonDesigner.SetObjectVisable(m_uiMaxLevelPeculiaritySwitch, true);
				if (null != m_uiMaxLevelPeculiarityText)
				{
					m_uiMaxLevelPeculiarityText.text = CTools.GetTextByStrID(90095650, aData.nLevel);
				}
			}
		}
	}
}
