/*
 * Holds engine-wide value types and enums: a struct that pairs a Unity RaycastHit with a
 * ColliderInfo, the load stages, the preload levels, the animator operations, and the ids of
 * dispatched messages. No methods are declared here, and each type only carries values.
 */
using RENLABEX.Game;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Engine.Movie;

namespace RENLABEX.Engine
{
    /// <summary>
    /// Keeps a physics raycast result and a ColliderInfo together as one value; being a struct, it
    /// is copied on assignment.
    /// </summary>
    public struct RaycastHitCombine
    {
        public RaycastHit hit;
        public ColliderInfo info;
    }

    public enum E_LoadStage
    {
        //等待启动,
        WillStart,
        //加载中,
        Loading,
        //加载完毕
        Loaded,
        /// <summary>
        /// Ptr is 3, the next number after the implicit Loaded = 2, so it sorts after the three
        /// load stages in numeric comparisons.
        /// </summary>
        Ptr = 3,
    }

    /// <summary>
    /// NoPreLoad is the only negative member, and the three preload levels run from 0 to 2.
    /// </summary>
    public enum E_PreloadLevel
    {
        //任何情况下，都不预加载
        NoPreLoad = -1,
        //预加载的资源,不回收，永不删除,不会重新加在
        PreLoadAndNoReload = 0,
        //预加载的资源,不回收，不会重新加载
        PreLoadAndReload = 1,
        //预加载的资源，不回收,且不销毁
        PreloadAndNoRelease = 2,
    }

    /// <summary>
    /// Values 0 to 8 are contiguous, one per kind of Animator call, so a value can index a
    /// nine-slot table.
    /// </summary>
    public enum E_AnimatorFunctionType
    {
        E_AnimatorPlay = 0,
        E_AnimatorSetFloat = 1,
        E_AnimatorSetInt = 2,
        E_AnimatorSetTrigger = 3,
        E_AnimatorSetBool = 4,
        E_AnimatorPlayLastFrame = 5,
        E_AnimatorCrossFade = 6,
        E_AnimatorPlaySomeFrameForTimePoint = 7,
        E_AnimatorSpeed = 8,
    }

    /// <summary>
    /// Ids are grouped by range: 1 and 10 for system events, 100 to 104 for UI, and 201 to 233 for
    /// function events.
    /// </summary>
    public enum E_DISPATCHMSG
    {
        None = 0,
        System_PerformanceChange = 1,
        System_WeatherInited = 10,
        /// <summary>
        /// UI at 100 heads the UI block, ahead of the open, open-finish, close and frame-change ids
        /// 101 to 104.
        /// </summary>
        UI = 100,
        UI_Open = 101,
        UI_OpenFinish = 102,
        UI_Close = 103,
        UI_ChangeFrame = 104,
        Function_Union_Party_Start = 201,
        Function_Union_Party_End = 202,
        Function_Union_Party_CurVitalityInfoUpdate = 203,
        Function_Union_Party_LastVitalityInfoUpdate = 204,
        Function_Union_Party_QuesetionStart = 205,
        Function_Union_Party_QuesetionEnd = 206,
        Function_Union_Party_QuesetionResult = 207,
        Function_Union_Party_BonfireCDUpdate = 208,
        Function_Union_Party_ActivityStateChange = 209,
        Function_Union_Escort_CurDartCarServiceInfoUpdate = 210,
        Function_Union_Escort_Start = 211,
        Function_Union_Escort_End = 212,
        Function_Union_Escort_UpdateState = 213,
        /// <summary>
        /// From 214 onward the ids leave the union party series (201 to 209) and the escort series
        /// (210 to 213), but stay in the same 2xx block up to 233.
        /// </summary>
        Function_GetNpcPosition = 214,
        Function_GetAsyncPath = 215,
        Function_OrganOprateEnd = 216,
        Function_EnterSceneEnd = 217,
        Function_OneSectionFinish = 218,
        Function_FindPathEnd = 219,
        Function_DemonTowerWillOpen = 220,
        Function_DemonTowerOpen = 221,
        Function_DemonTowerClose = 222,
        Function_ActivityInit = 223,
        Function_Questionnaire_JoinStageChange = 224,
        Function_Questionnaire_OneSuccess = 225,
        Function_Questionnaire_Init = 226,
        Function_UnionWarTipOpen = 227,
        Function_UnionWarWillOpen = 228,
        Function_UnionWarOpen = 229,
        Function_UnionWarClose = 230,
        Function_UnionWarTipClose = 231,
        Function_Level_Upgrade = 232,
        Function_ChangeMapFindPathReTry = 233,
    }
}
