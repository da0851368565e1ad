/*
 * Fills one row of the manual-help list with a member's level, peak marker, head icon, name,
 * title, and the killer's name and union, and sends a help request when the row's help button is
 * clicked. SetData stores the member info and OnClickManualHelpBtn passes that stored entry to the
 * window logic, so SetData must run before a click is acted on.
 */
using UnityEngine;
using RENLABEX;
using RENLABEX.Game;
using RENLABEX.Ui;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
public class UiUnionManualHelpMemberListPanel : NGUIPanelBase
{
	[Tooltip("整条点击区域")]
	public GameObject m_objClickArea;		//整条点击区域

	[SerializeField]
	[Tooltip("玩家的等级")]
	private UILabel m_uiLevelLabel = null;		//玩家的等级

	[SerializeField]
	[Tooltip("玩家的巅峰等级标志")]
	private GameObject m_uiLevelPeak = null;		//玩家的巅峰等级标志

	[SerializeField]
	[Tooltip("玩家的头像")]
	private UISprite m_uiHeadSprite = null;		//玩家的头像

	[SerializeField]
	[Tooltip("玩家的名字")]
	private UILabel m_uiNameLabel = null;		//玩家的名字

	[SerializeField]
	[Tooltip("头衔")]
	private UISprite m_uiHonorIcon = null;		//头衔

	[SerializeField]
	[Tooltip("击杀者公会名字")]
	private UILabel m_uiUnionName = null;		//击杀者公会名字

	[SerializeField]
	[Tooltip("击杀者名字")]
	private UILabel m_uiKillerName = null;		//击杀者名字

	[SerializeField]
	[Tooltip("支援按钮")]
	private GameObject m_uiObjManualHelp = null;		//支援按钮


	private UiUnionManualHelpLogic m_uiLogic;
	/// <summary>
	/// Set by SetData and read by the help button handler; a row reused for another index is
	/// overwritten on its next SetData.
	/// </summary>
	private CUnionManualHelpInfo m_aMemberInfo;

	public override void Init()
	{
		m_uiLogic = (UiUnionManualHelpLogic)UiLogic;

		ToolsForUI.AddClickEvent(m_uiObjManualHelp, OnClickManualHelpBtn);

		if(m_uiLogic == null)
		{
			return;
		}

		base.Init();
	}

	private void OnClickManualHelpBtn(GameObject go)
	{
		// Sends the stored entry, which is null if SetData last received null.
		m_uiLogic.OnClickHelpOther(m_aMemberInfo);
	}


	/// <summary>
	/// 设置数据
	/// </summary>
	/// <param name="info"></param>
	public void SetData(CUnionManualHelpInfo info)
	{
		m_aMemberInfo = info;

		// A null entry leaves the row's labels and icons unchanged.
		if(m_aMemberInfo == null)
		{
			return;
		}
		// Default shown if the level helper leaves the ref value unchanged.
		int otherLevel = 0;
		// The helper's bool result switches the peak-level marker, and the level it writes through
		// ref is what the label shows.
		if(CommonLogicDesigner.GetOtherPlayerLevel(m_aMemberInfo.RoleLvl, m_aMemberInfo.RolePeakLvl, ref otherLevel))
		{
			CommonDesigner.SetObjectVisable(m_uiLevelPeak, true);
		}
		else
		{
			CommonDesigner.SetObjectVisable(m_uiLevelPeak, false);
		}

		if (m_uiLevelLabel != null)
		{
			m_uiLevelLabel.text = otherLevel.ToString();
		}

		// The head icon is set only for a career found in the role table; otherwise the sprite
		// keeps its previous icon.
		if (m_uiHeadSprite != null && AData<RoleBase>.Dict.ContainsKey(m_aMemberInfo.RoleCareer))
		{
			RoleBase aRoleBase = null;
			if (AData<RoleBase>.Dict.TryGetValue(m_aMemberInfo.RoleCareer, out aRoleBase))
			{
				// Sex is cast to E_Sex to pick the matching head icon from the role's data.
				SetIcon(m_uiHeadSprite, aRoleBase.GetHeadIconBySex((E_Sex)m_aMemberInfo.RoleSex));//设置头像
			}
		}

		if (m_uiNameLabel != null)
		{
			m_uiNameLabel.text = m_aMemberInfo.RoleName;
		}

		//设置头衔
		SetHonorIconByID(m_uiHonorIcon, m_aMemberInfo.HonorLevel, m_aMemberInfo.RoleCareer);

		if(m_uiUnionName != null)
		{
			// The killer's union name is shown in angle brackets, e.g. "<Alpha>".
			m_uiUnionName.text = string.Format("<{0}>", m_aMemberInfo.KillerUnionName);
		}

		if(m_uiKillerName != null)
		{
			m_uiKillerName.text = m_aMemberInfo.KillerName;
		}
	}
}

}
