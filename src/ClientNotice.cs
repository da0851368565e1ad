/// <summary>
/// Holds only public int constants, grouped by name prefix (equipment strengthening, dungeon lines,
/// invites, instance records, top grade, trial, task titles and more), with no methods or state.
/// Because they are const, each value is compiled into the code that uses it, so changing one means
/// rebuilding every assembly that refers to it.
/// </summary>
public class ClientNotice
{
    public const int CommonLevelShow = 90090623;
    public const int ConsumeEnough = 90094999;
    public const int ConsumeNotEnough = 90094998;
    public const int EquipStrengthenProp = 90095000;
    public const int EquipStrengthenBaseProp = 90095245;
    public const int EquipStrengthenLevelNeed = 90095001;
    public const int EquipStrengthenMaxLevel = 90095002;
    public const int EquipStrengthenLevel = 90095183;
    public const int EquipStrengthenTopLevel = 90095005;
    public const int EquipDecomposeNoneSelected = 90095707;
    public const int EquipDecomposeConformTxt = 90095742;
    public const int EquipDecomposeConformTitle = 90095855;
    public const int EquipDecomposeConformItemTxt = 90095743;
    public const int UnknownWord = 90095242;
    public const int EquipRefiningPropPreview = 90095602;
    public const int NumDivNum = 90098343;
    public const int RedText = 90095078;
    public const int EquipStrengthenLevelOnly = 90095243;
    public const int EquipStrengthenStageOnly = 90095003;
    public const int ExitDungeonBoxMessageTittle = 90095259;
    public const int ExitDungeonBoxMessageContent = 90090937;
    public const int DungeonWndEnableGoTxtId = 90095280;
    public const int HealthPoolDesId = 90095282;
    public const int ValueToStringTxtId = 90095285;
    public const int ItemIsInsufficient = 90095286;
    public const int LevelText = 90094664;
    public const int PeakLevelText = 90094665;
    /// <summary>
    /// The DungeonLine and DungeonDummy ids form one consecutive block from 91202361 to 91202367
    /// and start with 912, unlike all other constants here, which start with 900 or 901.
    /// </summary>
    public const int DungeonLineBlueId = 91202361;
    public const int DungeonDummyLineBlueId = 91202362;
    public const int DungeonLineRedLeftId = 91202363;
    public const int DungeonLineRedRightId = 91202364;
    public const int DungeonLineRedId = 91202365;
    public const int DungeonDummyRedLineId = 91202366;
    public const int DungeonLineMidelRedId = 91202367;
    public const int UnionTeachTeacherTxtId = 90095347;
    public const int UnionTeachStudentTxtId = 90095348;
    public const int UnionTeachStudentTimeTxtId = 90095349;
    public const int UnionTeachTeacherTimeTxtId = 90095366;
    public const int AddFriendTxtId = 90095452;
    public const int OKTxt = 90095453;
    public const int UnionTeachTimesTxtId = 90095451;
    public const int NotHaveFriend = 90094547;
    public const int InviteNoNear = 90095442;
    public const int InviteNoFriendOnline = 90095443;
    public const int InviteNoUnionOnline = 90095444;
    /// <summary>
    /// This value, 90160806, lies far from the other Invite constants, 90095442 to 90095444, so
    /// code cannot treat the Invite set as one numeric range.
    /// </summary>
    public const int InviteNoDragonTeamOnline = 90160806;
    public const int FindAcupointMasterLevel = 90095876;
    /// <summary>
    /// The Red Level and PeakLevel pair is consecutive (90095923 and 90095924), and so is the Green
    /// pair (90096431 and 90096432), but the two pairs sit apart.
    /// </summary>
    public const int FindAcupointMapLevelRed = 90095923;
    public const int FindAcupointMapPeakLevelRed = 90095924;
    public const int FindAcupointMapLevelGreen = 90096431;
    public const int FindAcupointMapPeakLevelGreen = 90096432;
    public const int FindAcupointMapGotoLevelLimited = 90095925;
    public const int FindAcupointMapGotoPeakLevelLimited = 90095929;
    public const int GetMultiItemsTitle = 90095904;
    public const int GetMultiItemsTitleNoFrom = 90096460;
    /// <summary>
    /// The InstanceRecord_ values fall between 90052135 and 90052149 but are not declared in
    /// numeric order. For example, FirstBossTwoLine (90052149) is declared right after FirstBoss
    /// (90052135), so the next value cannot be found by adding one.
    /// </summary>
    public const int InstanceRecord_FirstBoss = 90052135;
    public const int InstanceRecord_FirstBossTwoLine = 90052149;
    public const int InstanceRecord_UseTime = 90052136;
    public const int InstanceRecord_RecordDate = 90052138;
    public const int InstanceRecord_RecordTime = 90052139;
    public const int InstanceRecord_Title = 90052140;
    public const int InstanceRecord_FirstHideBoss = 90052141;
    public const int InstanceRecord_FirstSuc = 90052142;
    public const int InstanceRecord_NoticeLine1 = 90052143;
    public const int InstanceRecord_NoticeLine3_Score = 90052144;
    public const int InstanceRecord_BreakRecord = 90052145;
    public const int InstanceRecord_NoticeLine3_NoUnionTeam = 90052146;
    public const int InstanceRecord_NoticeLine3_RefSpeed = 90052147;
    public const int InstanceRecord_NoticeLine3_FirstBoss = 90052148;
    public const int BlackMarketSellMaxCountTip = 90096482;
    public const int NoTeamForApply = 90096495;
    public const int ItemTipsRefineCountZero = 90097976;
    public const int ItemTipsRefineCount = 90097923;
    public const int ItemTipsStrengthenLevel = 90097924;
    public const int TrackTargetNotice = 90098020;
    public const int ChangeTrackTargetNotice = 90098021;
    public const int UnkownPosEnemy = 90098019;
    public const int UnkownFriendEnemy = 90098016;
    public const int EnemyPoint = 90098121;
    public const int LastTrackTime = 90098123;
    public const int PvpAimListDistanceStr = 90098124;
    public const int PvpAimListDistanceOutRange = 90098131;
    public const int TopGradeProgressTips = 90098005;
    public const int TopGradeDateTime = 90098143;
    public const int TopGradeServerOpened = 90098147;
    public const int TopGradePercent = 90098148;
    public const int TopGradeAutoCloseTime = 90098002;
    public const int TopGradePeakLevel = 90098169;
    /// <summary>
    /// Days, Hours and Minutes are consecutive (90090409 to 90090411) and sit apart from the other
    /// TopGrade values, which start with 90098.
    /// </summary>
    public const int TopGradeTimeDays = 90090409;
    public const int TopGradeTimeHours = 90090410;
    public const int TopGradeTimeMinutes = 90090411;
    public const int TopGradeMaxLevelMemberCount = 90098170;
    public const int TopGradeAutoOpenTimeDesc = 90098171;
    public const int TopGradeHasOpenedDesc = 90098172;
    public const int TopGradeAutoCloseDesc = 90098173;
    public const int TrialCurWave = 90100388;
    public const int TrialWaveSafeTime = 90100422;
    public const int TrialWaveBoss = 90100545;
    public const int TrialGlottoesOrganLastTime = 90100396;
    public const int TrialArmoryActived = 90100397;
    public const int TrialArmoryCooldown = 90100398;
    public const int TrialChestShow = 90100546;
    public const int TrialToMonster = 90100547;
    public const int TrialToChest = 90100548;
    public const int MainleftTaskTitle_Normal = 90098294;
    public const int MainleftTaskTitle_BossUnion = 90098295;
    public const int MainleftTaskTitle_DragonVein = 90098472;	// 屠龙探宝		
    public const int MainleftTaskTitle_Team5v5 = 90160407;
    public const int MainleftTaskTitle_Team10v10 = 90160408;
    public const int MainleftTaskTitle_WorldBoss = 90161495;
    /// <summary>
    /// This has the same value, 90098472, as MainleftTaskTitle_DragonVein. A switch cannot use both
    /// as case labels, and a lookup by value cannot tell the two apart.
    /// </summary>
    public const int MainLeftRaidersLostArk = 90098472;  //随机活动 夺宝荣耀

}
