/*
 * Lets the player arrange skills into four icon slots under one of two skill plans. InitSetSkill
 * must run after Init. It reads the plan from the skill-upgrade logic, copies that plan's skills,
 * subscribes to the change-success event, and wires the finish button and the four slot clicks.
 * Clicking a slot moves the logic's current skill (CurSkill) into it, and ResetListInfo hands the
 * new slot-to-skill list back to the logic. Switching plans reloads the slots from the chosen
 * plan. Finish sends when the logic reports a change and otherwise closes; the success callback
 * clears the change flag and closes.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Ui;
using RENLABEX.Game;
using RENLABEX.Data;

public class UiSetSkill : RENLABEX.Ui.NGUIPanelBase
{
	[SerializeField ]
	[Tooltip ("方案1")]
	public UIToggle		m_TogSkillPlanOne;
	[SerializeField ]
	[Tooltip ("方案2")]
	public UIToggle		m_TogSkillPlanTwo;

	public GameObject m_SetSkillSet;
	public RENLABEX.Ui.UiSkillIcon[] m_aArrSkillIcon;
	
	
	private List<message.SkillPositionInfo> m_aArrSkillPositionInfo = new List<message.SkillPositionInfo> ();
	public UIButton m_Finish;
	
	public RENLABEX.Ui.UiSkillUpgradeDesigner m_aSkillUpgradeDesigner;
	public RENLABEX.Ui.UiSkillUpgradeLogic m_iLogic;
	
	public UiSetSkill () : base()
	{
		;
	}
	
	public override void Init ()
	{
		base.Init ();
		// The cast throws InvalidCastException unless UiLogic is a UiSkillUpgradeLogic.
		m_iLogic = (RENLABEX.Ui.UiSkillUpgradeLogic)UiLogic;
	
		ToolsForUI.AddClickEvent (m_TogSkillPlanOne.gameObject, OnClickPlanOne);
		
		ToolsForUI.AddClickEvent (m_TogSkillPlanTwo.gameObject, OnClickPlanTwo);	
	}
	
	public override void Release ()
	{
		// Removes the handler added in InitSetSkill, sets the plan back to SkillPlanNull and drops
		// the copied skills.
		m_iLogic.MoudelPlay.RoleInfo.SkillInfo.EventSkillChangeSucess -= ChangeSucessCallBack;
		CurSelectPlan = RENLABEX.Ui.E_CheckSkillPlan.SkillPlanNull;
		useSkill = null;
		base.Release ();
	}
	
	RENLABEX.Game.MoreSkillInfo[] useSkill;
	
	/// <summary>
	/// Builds a new MoreSkillInfo per slot, with its own CSkillBase built from the skill id. Null
	/// plan entries stay as default MoreSkillInfo objects, so useSkill always has the plan's
	/// length.
	/// </summary>
	public void InitBaseSkill()
	{
		RENLABEX.Game.MoreSkillInfo[] aBase = m_iLogic.GetCurSelectSkillPlan (CurSelectPlan);
		useSkill = new RENLABEX.Game.MoreSkillInfo[aBase.Length];
		for (int i = 0; i < aBase.Length; i++) {
			RENLABEX.Game.MoreSkillInfo aSkillInfo = new RENLABEX.Game.MoreSkillInfo();
			if(aBase[i]!=null)
			{
				aSkillInfo.position = aBase[i].position;
				aSkillInfo.skillId = aBase[i].skillId;
				aSkillInfo.skillBase = new CSkillBase(aBase[i].skillId);
			}
			useSkill[i] = aSkillInfo;
		}

	}
	

	
	/// <summary>
	/// The plan shown by this panel; the plan-switch handlers compare it with the logic's
	/// CurSelectSkillPlan to decide whether to clear the change flag.
	/// </summary>
	RENLABEX.Ui.E_CheckSkillPlan CurSelectPlan;
	
	public void InitSetSkill ()
	{
		CurSelectPlan = m_iLogic.CurSelectSkillPlan;
		m_iLogic.SetChcekPlan (CurSelectPlan);
		
		m_aArrSkillPositionInfo.Clear ();
		m_TogSkillPlanOne.value = CurSelectPlan == E_CheckSkillPlan.SkillPlanOne;
		m_TogSkillPlanTwo.value = CurSelectPlan == E_CheckSkillPlan.SkillPlanTwo;
		InitBaseSkill ();
		// Plain assignment replaces any earlier handler. The success event uses -= before += so
		// repeated InitSetSkill calls subscribe only once.
		m_iLogic.MoudelPlay.RoleInfo.SkillInfo.EventUseSkillSetSkillUiUpdate = UseSkillSetSkillUiUpdate;
		m_iLogic.MoudelPlay.RoleInfo.SkillInfo.EventSkillChangeSucess -= ChangeSucessCallBack;
		m_iLogic.MoudelPlay.RoleInfo.SkillInfo.EventSkillChangeSucess += ChangeSucessCallBack;
		ToolsForUI.AddClickEvent (m_Finish.gameObject, OnFinish);
		// Needs at least four icons, since slots 0 to 3 are wired by index.
		if (m_aArrSkillIcon != null) {
			for (int i = 0; i < m_aArrSkillIcon.Length; i++) {
				m_aArrSkillIcon[i].UiLogic = UiLogic;
				m_aArrSkillIcon[i].Init(m_iLogic.MoudelPlay);
			}
			ToolsForUI.AddClickEvent (m_aArrSkillIcon [0].gameObject, SkillIcon1);
			ToolsForUI.AddClickEvent (m_aArrSkillIcon [1].gameObject, SkillIcon2);
			ToolsForUI.AddClickEvent (m_aArrSkillIcon [2].gameObject, SkillIcon3);
			ToolsForUI.AddClickEvent (m_aArrSkillIcon [3].gameObject, SkillIcon4);
		}

		SetTegger ();
	
	}

	void OnClose(GameObject go)
	{
		if (m_aSkillUpgradeDesigner != null) {
						m_aSkillUpgradeDesigner.OnConfigureButtonTrue ();
				}
	}

	/// <summary>
	/// Left empty; it exists only so the skill info has a handler to call.
	/// </summary>
	void UseSkillSetSkillUiUpdate()
	{
		
	}
	
	/// <summary>
	/// Reloads the plan copy and pushes each copy's skill into the slot of the same index, so it
	/// depends on useSkill lining up with m_aArrSkillIcon.
	/// </summary>
	public void SetJobSkillInfo()
	{
		InitBaseSkill ();
		if (m_aArrSkillIcon != null && m_aArrSkillIcon.Length>0&& useSkill != null && useSkill.Length>0&& m_aArrSkillIcon != null && m_aArrSkillIcon.Length > 0) {
			for(int i = 0 ; i<m_aArrSkillIcon.Length ;i++)
			{
				m_aArrSkillIcon[i].SetJobSkillInfo(useSkill[i].skillBase);
			}
		}
	}
	/// <summary>
	/// Clears every slot's toggle and turns on only the slot whose skill id matches CurSkill.
	/// Nothing changes while CurSkill is null.
	/// </summary>
	public void SetTegger()
	{
		if (m_iLogic.CurSkill != null) {
			for(int i = 0 ; i<m_aArrSkillIcon.Length ;i++)
			{
				m_aArrSkillIcon[i].SetTogger(false);
				if(m_aArrSkillIcon[i].SkillBase != null && m_aArrSkillIcon[i].SkillBase.nID == m_iLogic.CurSkill.nID)
				{
					m_aArrSkillIcon[i].SetTogger(true);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Only sends when the logic's change flag is set; the close after a send happens in
	/// ChangeSucessCallBack.
	/// </summary>
	private void OnFinish (GameObject go)
	{
		
		if (m_iLogic.isChangeState) {
						m_iLogic.SendMsg ();
				} else {
						OnClose (null);
				}
		
		
	}
	/// <summary>
	/// Empty slots are skipped, and positions are the slot index plus 10001: slot 0 gives 10001 and
	/// slot 3 gives 10004.
	/// </summary>
	void ResetListInfo()
	{
		if (m_aArrSkillIcon != null && m_aArrSkillIcon.Length>0&& useSkill != null && useSkill.Length>0) {
			List<message.SkillPositionInfo> aInfo = new List<message.SkillPositionInfo>();
			for(int i = 0 ; i<m_aArrSkillIcon.Length ;i++)
			{
				if(m_aArrSkillIcon[i].SkillBase != null)
				{
					message.SkillPositionInfo aI = new message.SkillPositionInfo();
					aI.skillId = m_aArrSkillIcon[i].SkillBase.nID;
					aI.position = i+10001;
					aInfo.Add(aI);
				}
			}
			m_iLogic.ResetList(aInfo);
		}
	}
	/// <summary>
	/// Guards first: nothing happens without a current skill or with an empty slot 0. A current
	/// skill that is not open restores the highlight, and a slot that already holds it keeps its
	/// toggle on. Otherwise any slot holding CurSkill takes slot 0's skill, and slot 0 takes
	/// CurSkill unless it is a normal skill. Example: slots A,B,C,D with CurSkill C become C,B,A,D.
	/// </summary>
	void SkillIcon1(GameObject go)
	{
		if (m_iLogic.CurSkill == null || m_aArrSkillIcon [0].SkillBase == null) 
		{
						return;
				}
		if(!m_iLogic.CurSkill.BeOpen)
		{
			SetTegger();
			return;
		}
		if (m_aArrSkillIcon [0].SkillBase.nID == m_iLogic.CurSkill.nID) {
			m_aArrSkillIcon[0].SetTogger(true);
			return;
		}
		if (m_aArrSkillIcon != null && m_aArrSkillIcon.Length>0) {
			for(int i = 0 ; i<m_aArrSkillIcon.Length ;i++)
			{
				if(m_aArrSkillIcon[i].SkillBase != null && m_aArrSkillIcon[i].SkillBase.nID == m_iLogic.CurSkill.nID)
				{
					m_aArrSkillIcon[i].SetJobSkillInfo(m_aArrSkillIcon[0].SkillBase);
					// Called with false then true, so the effect is switched off and shown again
					// on each changed slot.
					m_aArrSkillIcon[i].SetEffectTwo(false);
					m_aArrSkillIcon[i].SetEffectTwo(true);
				}
			}
			if(m_aArrSkillIcon[0] != null && m_iLogic.CurSkill != null && !m_iLogic.CurSkill.BeNormalSkill)
			{
				m_aArrSkillIcon[0].SetJobSkillInfo(m_iLogic.CurSkill);
				m_aArrSkillIcon[0].SetEffectTwo(false);
				m_aArrSkillIcon[0].SetEffectTwo(true);
			}
			
		}
		ResetListInfo ();
	}
	
	/// <summary>
	/// Same steps as SkillIcon1, applied to slot 1.
	/// </summary>
	void SkillIcon2(GameObject go)
	{
		if (m_iLogic.CurSkill == null || m_aArrSkillIcon [1].SkillBase == null) 
		{
			return;
		}
		if(!m_iLogic.CurSkill.BeOpen)
		{
			SetTegger();
			return;
		}
		if (m_aArrSkillIcon [1].SkillBase.nID == m_iLogic.CurSkill.nID) {
			m_aArrSkillIcon[1].SetTogger(true);
			return;
		}
		if (m_aArrSkillIcon != null && m_aArrSkillIcon.Length>0) {
			for(int i = 0 ; i<m_aArrSkillIcon.Length ;i++)
			{
				if(m_aArrSkillIcon[i].SkillBase != null && m_aArrSkillIcon[i].SkillBase.nID == m_iLogic.CurSkill.nID)
				{
					m_aArrSkillIcon[i].SetJobSkillInfo(m_aArrSkillIcon[1].SkillBase);
					m_aArrSkillIcon[i].SetEffectTwo(false);
					m_aArrSkillIcon[i].SetEffectTwo(true);
				}
			}
			if(m_aArrSkillIcon[1] != null && m_iLogic.CurSkill != null && !m_iLogic.CurSkill.BeNormalSkill)
			{
				m_aArrSkillIcon[1].SetJobSkillInfo(m_iLogic.CurSkill);
				m_aArrSkillIcon[1].SetEffectTwo(false);
				m_aArrSkillIcon[1].SetEffectTwo(true);
			}
			
		}
		ResetListInfo ();
	}
	
	
	/// <summary>
	/// Same steps as SkillIcon1, applied to slot 2.
	/// </summary>
	void SkillIcon3(GameObject go)
	{
		if (m_iLogic.CurSkill == null || m_aArrSkillIcon [2].SkillBase == null) 
		{
			return;
		}
		if(!m_iLogic.CurSkill.BeOpen)
		{
			SetTegger();
			return;
		}
		if (m_aArrSkillIcon [2].SkillBase.nID == m_iLogic.CurSkill.nID) {
			m_aArrSkillIcon[2].SetTogger(true);
			return;
		}
		if (m_aArrSkillIcon != null && m_aArrSkillIcon.Length>0) {
			for(int i = 0 ; i<m_aArrSkillIcon.Length ;i++)
			{
				if(m_aArrSkillIcon[i].SkillBase != null && m_aArrSkillIcon[i].SkillBase.nID == m_iLogic.CurSkill.nID)
				{
					m_aArrSkillIcon[i].SetJobSkillInfo(m_aArrSkillIcon[2].SkillBase);
					m_aArrSkillIcon[i].SetEffectTwo(false);
					m_aArrSkillIcon[i].SetEffectTwo(true);
				}
			}
			if(m_aArrSkillIcon[2] != null && m_iLogic.CurSkill != null && !m_iLogic.CurSkill.BeNormalSkill)
			{
				m_aArrSkillIcon[2].SetJobSkillInfo(m_iLogic.CurSkill);
				m_aArrSkillIcon[2].SetEffectTwo(false);
				m_aArrSkillIcon[2].SetEffectTwo(true);
			}
		}
		ResetListInfo ();

	}
	
	/// <summary>
	/// Same steps as SkillIcon1, applied to slot 3.
	/// </summary>
	void SkillIcon4(GameObject go)
	{
		if (m_iLogic.CurSkill == null || m_aArrSkillIcon [3].SkillBase == null) 
		{
			return;
		}
		if(!m_iLogic.CurSkill.BeOpen)
		{
			SetTegger();
			return;
		}
		if (m_aArrSkillIcon [3].SkillBase.nID == m_iLogic.CurSkill.nID) {
			m_aArrSkillIcon[3].SetTogger(true);
			return;
		}
		if (m_aArrSkillIcon != null && m_aArrSkillIcon.Length>0) {
			for(int i = 0 ; i<m_aArrSkillIcon.Length ;i++)
			{
				if(m_aArrSkillIcon[i].SkillBase != null && m_aArrSkillIcon[i].SkillBase.nID == m_iLogic.CurSkill.nID)
				{
					m_aArrSkillIcon[i].SetJobSkillInfo(m_aArrSkillIcon[3].SkillBase);
					m_aArrSkillIcon[i].SetEffectTwo(false);
					m_aArrSkillIcon[i].SetEffectTwo(true);
				}
			}
			if(m_aArrSkillIcon[3] != null && m_iLogic.CurSkill != null && !m_iLogic.CurSkill.BeNormalSkill)
			{
				m_aArrSkillIcon[3].SetJobSkillInfo(m_iLogic.CurSkill);
				m_aArrSkillIcon[3].SetEffectTwo(false);
				m_aArrSkillIcon[3].SetEffectTwo(true);
			}
		}
		ResetListInfo ();

	}
	
	/// <summary>
	/// Runs when the skill info raises its change-success event: it clears the logic's change flag
	/// and then closes.
	/// </summary>
	void ChangeSucessCallBack()
	{
		m_iLogic.SetChangeState (false);
		OnClose (null);
	}
	
	
	private void OnClickPlanTwo (GameObject go)
	{
		// Clicking the plan already shown is ignored.
		if (CurSelectPlan == E_CheckSkillPlan.SkillPlanTwo) {
			return ;
		}
		
		// Until the level check passes, a notice shows the required level and both toggles are
		// reset to the plan already shown.
		if (!m_iLogic.MoudelPlay.RoleInfo.ComparisonLevel(GameConfigData.Get().second_skill)) {
			// Subtracts 1000000 from the configured value and falls back to the raw value when the
			// result is negative.
			int lev = GameConfigData.Get().second_skill - 1000000;
			if(lev <0)
			{
				lev = GameConfigData.Get().second_skill;
			}
			m_iLogic.MoudelPlay.ShowNotice(CTools.GetTextByStrID(90178419,lev),(int)0.0f,true,false);
			m_TogSkillPlanOne.value = CurSelectPlan == E_CheckSkillPlan.SkillPlanOne;
			m_TogSkillPlanTwo.value = CurSelectPlan == E_CheckSkillPlan.SkillPlanTwo;
			return ;
		}

		CurSelectPlan = E_CheckSkillPlan.SkillPlanTwo;
		m_iLogic.SetChcekPlan (CurSelectPlan);

		OnClickCloseTip ();
		ResetListInfo ();
		// Switching back to the plan the logic already holds clears the change flag.
		if (m_iLogic.CurSelectSkillPlan == CurSelectPlan) {
						m_iLogic.SetChangeState (false);
				}
	}
	
	void OnClickOkTip()
	{
		OnFinish (null);
	}
	
	/// <summary>
	/// Reloads the slots from the plan and restores the highlight of the current skill.
	/// </summary>
	void OnClickCloseTip()
	{
		SetJobSkillInfo ();
		SetTegger ();
	}
	/// <summary>
	/// Same as OnClickPlanTwo but without the level check.
	/// </summary>
	private void OnClickPlanOne (GameObject go)
	{
		if (CurSelectPlan == E_CheckSkillPlan.SkillPlanOne) {
			return ;
		}
		CurSelectPlan = E_CheckSkillPlan.SkillPlanOne;
		m_iLogic.SetChcekPlan (CurSelectPlan);

		OnClickCloseTip ();
		ResetListInfo ();
		if (m_iLogic.CurSelectSkillPlan == CurSelectPlan) {
						m_iLogic.SetChangeState (false);
				}
	}
	
}
