/*
 * Named integer ids for client notice texts: confirm-window titles, contents and buttons for
 * deleting and recovering roles, team target and matching prompts, level labels and
 * acupoint-search hints. It holds only constants, so each use compiles to the plain integer.
 */
using LiteExtra;

/// <summary>
/// ClientNoticeRENLABEX.cs
/// 2017-01-18 15:46:52
/// </summary>
public class ClientNoticeRENLABEX
{
    public const int equipStrengthenLevelIsMax = 90095006;

    /// <summary>
    /// Role deletion has its own title ids for the final delete and the pre-delete confirm, plus a
    /// separate title and content pair for recovering a role.
    /// </summary>
    public const int Role_In_Deling = 90095276;

    public const int Del_Role_Confirm_Wnd_Title = 90095277;

    public const int Pre_Del_Role_Confirm_Wnd_Title = 90095278;

    public const int Common_Confirm_Cancel = 90090047;

    public const int Common_Confirm_OK = 90090046;

    public const int Del_Role_1_Content = 90095272;

    /// <summary>
    /// Deletion content comes in a first text and a second text, and the second has low-level and
    /// high-level variants; PublicConst.PRE_DEL_ROLE_LEVEL carries the level threshold tied to
    /// these prompts.
    /// </summary>
    public const int Del_Low_Level_Role_2_Content = 90095273;

    public const int Del_High_Level_Role_2_Content = 90095274;

    public const int Recover_Role_Confirm_Wnd_Title = 90095279;

    public const int Recover_Role_Confirm_Content = 90095275;

    public const int TeamTargetNameWithDiff = 90094780;

    public const int TeamTipContentId = 95000004;
	
	public const int AskForMatchTeamMem = 90094787;
	
	public const int AskForGotoTeamTarget = 90094788;
	
	/// <summary>
	/// Normal level and peak level have separate label ids, matching the separate peak-level
	/// constants in PublicConst.
	/// </summary>
	public const int LevelText = 90094664;
	
	public const int PeakLevelText = 90094665;
	
	public const int TargetAllTxtId = 90094548;
	
	public const int TeamMemChanged = 90094789;
	
	public const int MatchByTeamMember = 90090789;
	
	public const int DontChangeTeamTarget = 90094606;
	
	public const int FindAcupointHelpNoUnknown = 90095922;
	
	public const int FindAcupointMapLevelLimit = 90095925;
	
	public const int FindAcupointMapPeakLevelLimit = 90095929;
	
	public const int FindAcupointEntryInstanceExitTeamTitle = 90095928;
	
	public const int FindAcupointEntryInstanceExitTeamContent = 90095927;
	
	public const int FindAcupointEntryInstanceExitTeamBtnLeft = 90095928;
	
	public const int FindAcupointEntryInstanceExitTeamBtnRight = 90095928;
}
