/*
 * Enums and serializable structs shared by UI code: display options, panel ids, time layouts and
 * many UI state values. Most enums number implicitly from zero, so inserting a member in the
 * middle shifts every later value stored as an integer; only the enums with explicit values keep
 * stable numbers.
 */
using UnityEngine;
using RENLABEX.Game;
using System;

public enum E_OptionType
{
    /// <summary>
    /// Values are explicit from 0 to 4, and All is 100, so members added between 4 and 100 leave
    /// All unchanged.
    /// </summary>
    E_OptionType_None = 0, // 无

    E_OptionType_Hide = 1, // 隐藏

    E_OptionType_Show = 2, // 显示

    E_OptionType_HudAnimation = 3,

    E_OptionType_FeetAnimation = 4, 

    E_OptionType_All = 100,
}

public enum PanelEnum
{
    TombOrder = 0,

    Task = 1,

    Pay = 2,
}

public enum STYLE
{
    mm_ss = 0,

    HH_mm_ss = 1,

    s = 2,
}

/// <summary>
/// Serializable lets Unity store this struct's public fields inline wherever it is used as a
/// serialized field.
/// </summary>
[Serializable]
public struct ST_EVT_INFO_NEW
{
    public string GUID;

    public string ClipsName;

    public float Time;

    /// <summary>
    /// Typed as UnityEngine.Object, so any asset or scene object can be assigned here.
    /// </summary>
    public UnityEngine.Object Effect;

    public E_OptionType eType;
}

namespace RENLABEX.Ui
{
    public enum AntiqueCollectType
    {
        None,

        Collect,

        UnCollect,

        CanCollect,
    }

    public enum BingYongAnimEnum
    {
        None,

        Idle,

        Cool,
    }

    public enum ChapterEventType
    {
        NONE,

        FINISH_TASK,

        CONNECT_NPC,

        FINISH_WORD,

        KILL_MONSTER,

        ACUPOINT,
    }

    public enum ChapterRewardType
    {
        NOT_FINISHED,

        HAVE_RECEIVE,

        HAD_RECEIVE,
    }

    /// <summary>
    /// None is zero, so First through Fifth map to 1 through 5.
    /// </summary>
    public enum DartCarQuality
    {
        None,

        First,

        Second,

        Third,

        Fourth,

        Fifth,
    }

    /// <summary>
    /// Numbering starts at 1, so a default or zero-initialized field of this type holds a value
    /// that matches no named member.
    /// </summary>
    public enum EDProperty_Type
    {
        NormalAllProp = 1,

        ConditionSuitProp = 2,

        QianghuaAddProp = 3,
    }

    public enum EItemShowType
    {
        E_ShowType_None,

        E_ShowType_OnlyUseNum,

        E_ShowType_OnlyOwnNum,

        E_ShowType_BothUseOwn,
    }

    public enum EStarShowType
    {
        UnShow,

        OFF,

        ON,
    }

    public enum E_BtnType
    {
        None,

        Appraisal,

        Acquire,

        Equip,

        UnEquip,

        Strengthen,

        Buy,

        Use,

        Sell,

        Modified,

        AntiqueAppraisal,

        AntiqueCollect,

        AntiqueDeal,

        EquipBreakDown,

        EquipRefinery,

        JewelInlay,

        PetDebrisCompound,

        GiftSend,

        AmuletAwake,
    }

    public enum E_LevelCardPanelState
    {
        None,

        OrdinaryShow,

        SpecialShow,

        GetReward,
    }

    public enum E_PetSkillState
    {
        None,

        Null,

        Lock,

        Add,

        Equip,

        SetUpLock,

        CanelLock,
    }

    public enum FriendMainModelPanel
    {
        None,

        Recent,

        MyFriend,
    }

    public enum FriendPanelShowType
    {
        Normal,

        Delete,
    }

    public enum LoveItemShowType
    {
        eSecrectLove,

        eExpressToMe,

        eFindMate,
    }

    public enum MapInfoState
    {
        None,

        ShowSelf,

        ShowAllInfo,
    }

    /// <summary>
    /// Also starts at 1, so zero is unnamed here as well.
    /// </summary>
    public enum Property_Type
    {
        Suit = 1,

        Level = 2,
    }

    public enum ShowListType
    {
        None,

        All,

        Self,
    }

    public enum SmallTaskType
    {
        None,

        Default,

        World,

        Dungeon,

        DungeonEvent,
    }

    /// <summary>
    /// Serializable so both vectors can be edited in the inspector wherever this struct is a
    /// serialized field, with the Tooltip text shown on hover.
    /// </summary>
    [Serializable]
    public struct UiExpeditionTransformInfo
    {
        [Tooltip("卡片位置点")]
        public Vector3 m_aPosition;

        [Tooltip("模型挂点rotation值")]
        public Vector3 m_aRotation;
    }

    public enum UiSkillTabType
    {
        None,

        SkillUpgrade,

        Hexagrams,
    }

    public enum UnionWarRankType
    {
        None,

        Normal,

        Top100,
    }

    public enum eLimitTimeForamt
    {
        Time_Deadline,

        Time_Duration,
    }

    public enum theFriendItemType
    {
        theFriend,

        theDelegation,

        theEnemy,
    }

    /// <summary>
    /// 好友列表的显示方式
    /// </summary>
    public enum theFriendListItemType
    {
        /// <summary>
        /// 添加好友
        /// </summary>
        AddFriend,

        /// <summary>
        /// 申请好友通知展示
        /// </summary>
        ApplyFreind
    }
}
