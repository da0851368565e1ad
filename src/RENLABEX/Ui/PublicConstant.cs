/*
 * Constants shared by the UI code: integer text-table ids, icon source ids, a colour-marked marker
 * string, size limits and cooldowns in seconds. The shown helpers use some of them in two ways: as
 * text ids passed to CommonLogicDesigner.ShowPromptMessage (the Jewel and Equip label groups) or
 * as icon source ids returned directly (the sex, camp and HoleJewel groups). Because these are C#
 * const fields, their values are copied into referencing code at compile time, so any assembly
 * that uses them must be rebuilt after a change.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class PublicConstant
    {
        /// <summary>
        /// NGUI colour markup: the "?" is drawn in red and [-] restores the previous colour.
        /// MathchingMonsterLevel returns this when a monster is beyond the player's range.
        /// </summary>
        public const string MonsterAskLevel = "[FF0000]?[-]";               //怪物提问的
        public const int MatchingTxtId = 90094435;
        public const int CancleMatchingTxtId = 90094436;
        
        /// <summary>
        /// ShowPromptMessage builds its fallback text inline and does not read this constant, so
        /// editing it does not change that fallback.
        /// </summary>
        public const string DefaultMsg = "CH很懒，什么都没有留下";   //默认配置表找不到对应Txt
        
        public const float AnswerCd = 3f;   //因为UI等级Tip的Cd是固定为3秒，如果LinkObj是喊话或者tip触发使用
        
        public const int LevelUnLockTxtId = 90090266;    //3级解锁封锁
        public const int SecondUnLockTxtId = 90090267;  //40级第二职业解锁封印
        public const int TaskUnLockTxtId = 90090314;    //70级主线任务封印
        
        public const int ShowLevelTxtId = 90094412;
        /// <summary>
        /// 进阶提示文本id
        /// </summary>
        public const int AdvanceTxtId = 90094413;

        /// <summary>
        /// 未激活第二职业提示文本id
        /// </summary>
        public const int InactiveSecondJob = 90094423;

        /// <summary>
        /// 用量
        /// </summary>
        public const int UseNum = 90094414;

        /// <summary>
        /// 增加经验文本ID
        /// </summary>
        public const int AddExp = 90094415;

        /// <summary>
        /// 无条件提升经验道具ID
        /// </summary>
        public const int FailedItemId = 50000020;

        /// <summary>
        /// 数量不足提示文本ID
        /// </summary>
        public const int NotEnoughTxtId = 90090148;

        /// <summary>
        /// 第二职业使用经验书冷却时间
        /// </summary>
        public const float SecondJobUseExpBookCd = 1f;

        /// <summary>
        /// 转职提示文本ID
        /// </summary>
        public const int LevelUpTxtId = 90094682;

        /// <summary>
        /// 升阶提示文本ID
        /// </summary>
        public const int UpgradeTxtId = 90094683;

        /// <summary>
        /// 满阶提示文本
        /// </summary>
        public const int FullGradeTxtId = 90094749;

        /// <summary>
        /// Returned by GetSexIconID for boy and girl respectively.
        /// </summary>
        public const int theBoyIconSourceID = 91202386;
        public const int theGrilIconSourceID = 91202387;
        /// <summary>
        /// Returned by GetCampIconID: the south icon goes with the Hero camp and the north icon
        /// with the Rebel camp.
        /// </summary>
        public const int theSouthCampIconSourceID = 91201106;
        public const int theNorthCampIconSourceID = 91201105;                
        public const int TeamNumLimit = 5;
        public const int ShowAnswerNum = 5;

        //队伍
        public const int FollowCaptainTxtId = 90090108;
        public const int CancleFollowCaptainTxtId = 90090109;
        public const int DontChangeTeamTarget = 90094606;
        public const int DontHaveUseNum = 90094620;
        public const int DontHaveBook = 90094621;
        public const int DontHaveUnion = 90094677;
        public const int HaveNoDoubleExpItem = 90094991;
        /// <summary>
        /// 开放等级
        /// </summary>
        public const int OpenLevelTxtId = 90094416;
        //技工炉
        public const int JewelAll = 90095020;
        public const int JewelRed = 90095021;
        public const int JewelBlue = 90095022;
        public const int JewelYellow = 90095023;
        public const int JewelGreen = 90095024;
        public const int JewelPurple = 90095025;
        public const int JewelLockSourceId = 91202744;         //sourceid
        public const int JewelRedSourceId = 91202745;
        public const int JewelBlueSourceId = 91202746;
        public const int JewelYellowSourceId = 91202747;
        public const int JewelGreenSourceId = 91202748;
        public const int JewelPurpleSourceId = 91202749;

        public const int AutoMatchingTeam = 90095074;
        public const int CancelAutoMatchingTeam = 90095075;

        //孔宝石
        public const int HoleJewelAll = 91202750;         //sourceid
        public const int HoleJewelRed = 91202751;
        public const int HoleJewelBlue = 91202752;
        public const int HoleJewelYellow = 91202753;
        public const int HoleJewelGreen = 91202754;
        public const int HoleJewelPurple = 91202755;
       //装备类别
        public const int EquipALL = 90173354;
        public const int EquipWeapon = 90173356;
        public const int EquipJacket = 90173357;
        public const int EquipBelt = 90173358;
        public const int EquipGlove = 90173359;
        public const int EquipShoes = 90173360;
        public const int EquipNecklace = 90173361;        
        public const int EquipRing = 90173362;
        public const int EquipAmulet = 90173363; 
        //宝石镶嵌部位	
        public const int JewelLevelShowLabel = 90190078;
        /// <summary>
        /// 开服时间
        /// </summary>
        public const int TodayStart = 90095098;
        /// <summary>
        /// 开服第二天
        /// </summary>
        public const int TomorrowStart = 90095097;
        /// <summary>
        /// 称号提示的
        /// </summary>
        public const int DragonTeamNameIsNull = 90095588;
        public const int DragonTeamNameLength = 90095088;
        public const int DragonManifesLength = 90095577;
        public const int CancleResponse = 90095262;
        public const int CancleCreate = 90095263;
    }//PublicConstant end
}


//namespace Ui
