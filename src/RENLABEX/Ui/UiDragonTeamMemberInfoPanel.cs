/*
 * Fills one team member's row from a DragonTeamMemberInfo and makes the row clickable to view that
 * member. SetUp shows the avatar and career icon from the RoleBase table, then the name, power,
 * sex, sworn text, leave time, level with peak marker, leader and self markers, and an honor
 * sprite. GetTime turns the leave value into display text and reports online state. That state
 * drives the online switch and greys the avatar. SetUp stores the model and the logic reference,
 * and LookMemberInfo later reads both when the row is clicked.
 */
namespace RENLABEX.Ui
{
	using UnityEngine;

	/// <summary>
	/// 成员信息窗口
	/// </summary>
	public class UiDragonTeamMemberInfoPanel : NGUIPanelBase
	{
		#region Var
		[Tooltip("玩家头像")]
		[SerializeField]
		private RenlabexUISprite m_uiMenberIcon;
		[Tooltip("是否是团长")]
		[SerializeField]
		private GameObject m_uiIsLeader;
		[Tooltip("玩家名字")]
		[SerializeField]
		private UILabel m_uiMenberName;
		[Tooltip("头衔")]
		[SerializeField]
		public UISprite m_uispriteHonor;
		[Tooltip("玩家性别")]
		[SerializeField]
		private UISprite m_uiMenberSex;
		[Tooltip("玩家战力值")]
		[SerializeField]
		private UILabel m_uiGSValue;
		[Tooltip("玩家副职业")]
		[SerializeField]
		private UILabel m_uiMenberJob;
		[Tooltip("玩家等级")]
		[SerializeField]
		private UILabel m_uiMenberLevel;
		[Tooltip("巅峰等级背景的开关")]
		[SerializeField]
		private GameObject m_uiIsPeakLevel;
		/// <summary>
		/// 结义关系
		/// </summary>
		[Tooltip("结义关系")]
		[SerializeField]
		private UILabel m_uiSwornRelation;
		/// <summary>
		/// 职业Icon
		/// </summary>
		[Tooltip("职业Icon")]
		[SerializeField]
		private UISprite m_uiMenberJobIcon;
		/// <summary>
		/// 离开时间
		/// </summary>
		[Tooltip("离开时间")]
		[SerializeField]
		private UILabel m_uiMenberLeaveTime;
		/// <summary>
		/// 点击事件
		/// </summary>
		[Tooltip("点击的碰撞")]
		[SerializeField]
		private UIToggle m_uiClickMember;
		/// <summary>
		/// 自己
		/// </summary>
		[Tooltip("自己的特殊UI开关")]
		[SerializeField]
		private GameObject m_uiBSelf;
		/// <summary>
		/// 在线离线界面
		/// </summary>
		[Tooltip("在线开关")]
		[SerializeField]
		private GameObject m_uiOnLineSwitch;

		private UiMyDragonTeamDetailsLogic m_iUiLogic;
		/// <summary>
		/// 显示的数据
		/// </summary>
		private RENLABEX.Game.DragonTeamMemberInfo m_aDragonTeamMemberInfo;
		#endregion
		/// <summary>
		/// 数据设置
		/// </summary>
		/// <param name="aModel">数据模型</param>
		/// <param name="nSelfId">自己的索引</param>
		public void SetUp(RENLABEX.Game.DragonTeamMemberInfo aModel, int nSelfId)
		{
			// A null model returns at once, so the row keeps whatever it showed before and the
			// stored model is not replaced.
			if (null == aModel)
				return;

			m_aDragonTeamMemberInfo = aModel;
			// This is null when the panel's logic is another type; the sworn text is then left
			// unchanged and clicks do nothing.
			m_iUiLogic = UiLogic as UiMyDragonTeamDetailsLogic;
			string sTime = null;
			//是否在线
			bool isOnline = GetTime(aModel.nLeaveTime, ref sTime);
			Data.RoleBase roleBase = null;
			CommonDesigner.SetObjectVisable(m_uiOnLineSwitch, isOnline);
			//设置职业信息
			if (Data.RoleBase.Dict.TryGetValue(aModel.nRoleCareer, out roleBase))
			{
				if (null != m_uiMenberIcon)
				{
					SetIcon(m_uiMenberIcon, roleBase.GetHeadIconBySex(aModel.eRoleSex));
					// Offline members get a grey avatar so online members stand out.
					m_uiMenberIcon.gray = !isOnline;
				}
				if (null != m_uiMenberJobIcon)
				{
					SetIcon(m_uiMenberJobIcon, roleBase.creat_pic_id2);
				}

			}

			//名字
			if (null != m_uiMenberName)
			{
				m_uiMenberName.text = aModel.strName;
			}

			//战力值
			if (null != m_uiGSValue)
			{
				m_uiGSValue.text = aModel.nPower.ToString();
			}

			//性别
			if (null != m_uiMenberSex)
			{
				SetSexIcon(m_uiMenberSex, aModel.eRoleSex);
				m_uiMenberSex.ResetAnchors();
			}

			//副职业
			if (null != m_uiMenberJob)
			{
				// The sub-job label is hidden for every member, whatever the data holds.
				ToolsForUI.FastSetActive(m_uiMenberJob, false);
			}

			//结义
		    if (m_uiSwornRelation != null)
		    {
		        // Sworn members get text formatted with the group name and their sworn name;
		        // others get a fixed text.
		        if (m_iUiLogic != null)
		            m_uiSwornRelation.text = aModel.bSworn
		                ? CTools.GetTextByStrID(90095939, m_iUiLogic.DragonGroupMajorInfo.groupName, aModel.strSwornName)
		                : CTools.GetTextByStrID(90095941);
		    }

		    //离开时间
			if (null != m_uiMenberLeaveTime)
			{
				m_uiMenberLeaveTime.text = sTime;
			}
			//等级和巅峰等级
			int nLevel = 0;
			// The helper writes the level to show into nLevel, and its return value switches the
			// peak-level marker below.
			bool pickLevel = CommonLogicDesigner.GetOtherPlayerLevel(aModel.nLevel, aModel.nPaekLevel, ref nLevel);
			if (null != m_uiMenberLevel)
			{
				m_uiMenberLevel.text = nLevel.ToString();
			}

			//名字增加巅峰等级标签
			if (null != m_uiIsPeakLevel)
			{
				m_uiIsPeakLevel.SetActive(pickLevel);
			}

			//团长
			if (null != m_uiIsLeader)
			{
				m_uiIsLeader.SetActive(aModel.BIsLeader());
			}

			//自己
			if (null != m_uiBSelf)
			{
				m_uiBSelf.SetActive(nSelfId == aModel.nRoleId);
			}
			//点击事件
			if (null != m_uiClickMember)
			{
				// Resetting the toggle to off keeps a reused row from appearing selected;
				// assigning onClick with = replaces any earlier handler, so repeated SetUp calls
				// don't stack clicks.
				m_uiClickMember.startsActive = false;
				m_uiClickMember.Set(false);
				UIEventListener.Get(m_uiClickMember.gameObject).onClick = LookMemberInfo;
			}
			//设置头衔
			if (null != m_uispriteHonor)
			{
				// The sprite is shown first and hidden again when no honor icon can be set for
				// this honor level and career.
				ToolsForUI.FastSetActive(m_uispriteHonor, true);
				if (!SetHonorIconByID(m_uispriteHonor, aModel.nHonorLevel, aModel.nRoleCareer))
				{
					ToolsForUI.FastSetActive(m_uispriteHonor,false);
				}
			}

		}

		/// <summary>
		/// Click handler: forwards the stored member's role id to the details logic.
		/// </summary>
		private void LookMemberInfo(GameObject go)
		{
			if (null != m_iUiLogic)
				m_iUiLogic.LookMemberInfo(m_aDragonTeamMemberInfo.nRoleId);
		}

		#region 获取时间字符串
		/// <summary>
		/// 获取时间字符串
		/// </summary>
		/// <param name="nTime">时间戳</param>
		/// <param name="strTime"> 存储的返回时间字符窜</param>
		/// <returns>是否在线</returns>
		private bool GetTime(int nTime, ref string strTime)
		{
			// nTime is read as minutes: above 43200 (30 days) shows the fixed text; above 1440
			// shows whole days; above 60 shows whole hours; otherwise it shows minutes. For
			// example, 3000 gives 3000/1440 = 2 days, and exactly 1440 falls to hours as 24.
			// Integer division drops the remainder.
			if (nTime > 43200)
			{
				strTime = CTools.GetTextByStrID(90095297); //30天以上
			}
			else if (nTime > 1440)
			{
                strTime = CTools.GetTextByStrID(90095647) + string.Format(CTools.GetTextByStrID(90090409), nTime / 1440);
			}
			else if (nTime > 60)
			{
                strTime = CTools.GetTextByStrID(90095647) + string.Format(CTools.GetTextByStrID(90090410), nTime / 60);
			}
			else if (nTime != 0)
			{
                // Any non-zero value up to 60 lands here, including negative values, which are
                // formatted as they are and still count as offline.
                strTime = CTools.GetTextByStrID(90095647) + string.Format(CTools.GetTextByStrID(90090411), nTime);
			}
			else
			{
                // The online text is wrapped in NGUI colour markup, and [-] ends the colour.
                strTime = "[1ff634]" + CTools.GetTextByStrID(90095646) + "[-]"; //在线
				return true;
			}

			return false;
		}

		#endregion



	}
}
