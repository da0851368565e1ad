/*
 * Names the kinds of achievement condition as integer codes. Every kind from RoleLV at 0 to
 * PetBattleLevel at 76 has its own value, with no gaps and no aliases, and None stands apart at
 * 1000. The values are set explicitly, so reordering members changes nothing, but renumbering one
 * changes what any stored or exchanged code means. Casting an int outside these values still
 * succeeds in C# and yields an unnamed value, so Enum.IsDefined is the check for a known kind.
 */
namespace RENLABEX.Game
{
    public enum AchievementTypeEnum
    {
        /// <summary>
        /// None is 1000 rather than 0, so a default or zero-filled AchievementTypeEnum reads as
        /// RoleLV, not None; code that means no kind must assign None explicitly.
        /// </summary>
        None = 1000,
        /// <summary>
        /// RoleLV takes 0, so casting 0 or leaving a field unassigned gives RoleLV.
        /// </summary>
        RoleLV = 0,
        RolePeakLV = 1,
        Rolepower = 2,
        EquipStrengthening = 3,
        ItemUseHistory = 4,
        EquipsPullOn = 5,
        EquipPullOn = 6,
        ItemCollect = 7,
        EquipStrengtheningNum = 8,
        EquipStrengtheningSucceedNum = 9,
        EquipStrengtheningContinuousFailure = 10,
        EquipRefineryNum = 11,
        AchievementFinishChild = 12,
        ItemGet = 13,
        ItemUse = 14,
        TaskFinish = 15,
        MonsterKill = 16,
        GamePlayKill = 17,
        OrganUse = 18,
        TaskOverlapFinish = 19,
        RoleParam = 20,
        StorehouseContinuousCount = 21,
        SecretAreaInvade = 22,
        SecrectAreaFinsh = 23,
        FriendPlayerNum = 24,
        FriendNpcNum = 25,
        FriendNpcforSingle = 26,
        GoToDG = 27,
        GoToSecretArea = 28,
        StorehouseCount = 29,
        ExpertJobLv = 30,
        AuthenticateAntique = 31,
        AuthenticateContinuousAntique = 32,
        SellAntiqueValue = 33,
        SellAntique = 34,
        CollectAntique = 35,
        AuthenticateEquip = 36, 
        FirstInWorld = 37,
        DieCount = 38,
        Resurgence = 39,
        SkillLv = 40,
        HeraldryInset = 41,
        DowerResetCount = 42,
        DowerLv = 43,
        OpenTrigramsNum = 44,
        GoToDragonVein = 45,
        DragonVeinMvpCount = 46,
        DragonVeinMultiKill = 47,
        DragonVeinKing = 48,
        DragonVeinGuard = 49,
        KillDragonVeinKing = 50,
        KillDragonVeinGuard = 51,
        OnLineTime = 52,
        OnLineOverlayTime = 53,
        CreateFamily = 54,
        AddFamily = 55,
        OverlaySpeak = 56,
        TouchPoint = 57,
        OpenSystem = 58,
        /// <summary>
        /// Values from here run on from 59 to 76. C# accepts a repeated value without error, so a
        /// new member given 1000 or any number up to 76 would silently become a second name for an
        /// existing kind.
        /// </summary>
        AcquireAntique = 59, //获得古玩数量(不包含碎片)
        AuthenticateAntiqueByTrueOrFalse = 60, //鉴定古玩流派(不包含碎片) 1.相应流派 2.不分流派

        /// <summary>
        /// 装备宝石镶嵌.
        /// </summary>
        JewelInlay = 61,

        /// <summary>
        /// 装备打造.
        /// </summary>
        EquipGrade = 62,

        /// <summary>
        /// 冠位等级.
        /// </summary>
        LadderLevel = 63,

        /// <summary>
        /// 坐骑等级.
        /// </summary>
        MountUpLevel = 64,

        /// <summary>
        /// 坐骑部件镶嵌.
        /// </summary>
        MountEquipInlay = 65,

        /// <summary>
        /// 帮派活动-建设度.
        /// </summary>
        UnionBuildLevel = 66,

        /// <summary>
        /// 帮派活动-篝火.
        /// </summary>
        UnionBonfire = 67,

        /// <summary>
        /// 帮派活动-进入X次.
        /// </summary>
        DungeonGetIntoByType = 68,

        /// <summary>
        /// 分解.
        /// </summary>
        ResolveEquip = 69,

        /// <summary>
        /// 洗炼.
        /// </summary>
        EuqipRefinery = 70,

        /// <summary>
        /// 帮派活动-一周x次.
        /// </summary>
        UnionActiveWeek = 71,

        /// <summary>
        /// 帮派活动-X总次数.
        /// </summary>
        UnionActiveInAll = 72,
        
        /// <summary>
        /// 玉石装备镶嵌宝石等级
        /// </summary>
        JewelEquipLevel = 73,
        
        /// <summary>
        /// 体系成就.
        /// </summary>
        HonorLevel = 74,
        
        /// <summary>
        /// 宠物斗法突破次数
        /// </summary>
        PetBattleBreakThroughNum = 75,
        
        /// <summary>
        /// 宠物斗法等级
        /// </summary>
        PetBattleLevel = 76,
    }
}
