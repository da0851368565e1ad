/*
 * Static UI helpers. They turn raw levels into the level to display, map sex, camp, jewel and
 * equipment enums to icon source ids or text ids, and resolve text ids through the TxtData table
 * with a fallback message. The level methods write the display value through a ref parameter and
 * return true when that value comes from the peak (or above-threshold) range, so callers can style
 * it differently. The jewel and equipment label methods choose a text id from PublicConstant and
 * pass it to ShowPromptMessage, so a missing table entry yields the placeholder text, not null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;


namespace RENLABEX.Ui
{
    public class CommonLogicDesigner
    {
        //------常量
        public const int LevelThreshold = 30;   //多少级的机械师拆开从1级开始
        /// <summary>
        /// Robot cut-off used by MathchingRobotLevel; it has the same value as LevelThreshold but
        /// is changed separately.
        /// </summary>
        public const int LevelRobot = 30;
        //------
        #region GetLevel
        public static int MatchingPlayerLevel(Game.CMoudlePlay vMoudlePlay)
        {
            // Below the configured max level the normal level is shown; at or above it the peak
            // level is shown. For example, with a max of 80, level 79 shows 79 and level 80 shows
            // RolePeakLevel.
            if (vMoudlePlay.RoleInfo.RoleLevel < GameConfigData.Get().player_max_level)
            {
                return vMoudlePlay.RoleInfo.RoleLevel;
            }
            else
            {
                return vMoudlePlay.RoleInfo.RolePeakLevel;
            }
        }

        /// <summary>
        /// Same max-level rule applied to values passed in for another player; nShowLevel is always
        /// written, and the result is true only when the peak level was chosen.
        /// </summary>
        public static bool GetOtherPlayerLevel(int nNormalLevel, int nPeakLevel, ref int nShowLevel)
        {
            if (nNormalLevel < GameConfigData.Get().player_max_level)
            {
                nShowLevel = nNormalLevel;
                return false;
            }
            else
            {
                nShowLevel = nPeakLevel;
                return true;
            }
        }

        public static bool GetPlayerLevel(int nLevel, ref int nShowLevel)
        {
            // Levels of 1000000 and above carry a peak marker that is removed by subtraction:
            // 1000012 shows 12 and returns true, while 999999 is shown unchanged and returns
            // false.
            if (nLevel < 1000000)
            {
                nShowLevel = nLevel;
                return false;
            }
            else
            {
                nShowLevel = nLevel - 1000000;
                return true;
            }
        }

        public static bool GetPlayerLevel(Game.CPlayerSpriteBase aPlayer, ref int nShowLevel)
        {
            // Reset first so that a null player, or any sprite type other than player or robot,
            // leaves 0 and returns false.
            nShowLevel = 0;
            if (aPlayer == null)
            {
                return false;
            }
            if (aPlayer.SpriteType == Game.CSprite.ESpriteType.MyPlayer ||
                aPlayer.SpriteType == Game.CSprite.ESpriteType.OhterPlayer)
            {
                if (aPlayer.Level < GameConfigData.Get().player_max_level)
                {
                    nShowLevel = aPlayer.Level;
                    return false;
                }
                else
                {
                    nShowLevel = aPlayer.PeakLevel;
                    return true;
                }
            }
            else if (aPlayer.SpriteType == Game.CSprite.ESpriteType.Robot)
            {
                // Robots do not use the max-level rule; their level goes through the LevelRobot
                // doubling/offset mapping.
                return MathchingRobotLevel(aPlayer.Level, ref nShowLevel);
            }
            return false;
        }
        #endregion
        #region 获取sourceid
        public static int GetSexIconID(E_Sex eSex)
        {
            // Unlisted sex values fall through to 0, which callers get in place of an icon source
            // id.
            switch (eSex)
            { 
            	case E_Sex.E_Sex_Boy:
                    return PublicConstant.theBoyIconSourceID;
                case E_Sex.E_Sex_Girl:
                    return PublicConstant.theGrilIconSourceID;
                default:
                    break;
            }
            return 0;
        }

        public static int GetCampIconID(E_Camp eCampType)
        {
            // Hero maps to the south camp icon and Rebel to the north one; any other camp returns
            // 0.
            if (eCampType == E_Camp.E_Cam_Forces_Hero)
            {
                return PublicConstant.theSouthCampIconSourceID;
            }
            else if (eCampType == E_Camp.E_Cam_Forces_Rebel)
            {
                return PublicConstant.theNorthCampIconSourceID;
            }

           return 0;
        }
        #endregion
        #region 匹配级别
        /// <summary>
        /// 匹配怪物等级
        /// </summary>
        /// <param name="nMonsterLevel"></param>
        /// <param name="nPlayerLevel"></param>
        /// <param name="nPlayerPeakLevel"></param>
        /// <returns>string</returns>
        public static string MathchingMonsterLevel(int nMonsterLevel, int nPlayerLevel, int nPlayerPeakLevel, Game.CMoudlePlay vMoudlePlay)
        {
            // Both sides use integer division. With player level 40 and peak 0, the base is (41)/2
            // = 20 and the limit is 20 + 0 + 5 = 25, so monster level 45 (45 - 20 = 25) returns
            // the red "?" marker and level 44 falls through.
            if (nMonsterLevel - ((nPlayerLevel + 1) / 2 + nPlayerPeakLevel / 7) >= ((nPlayerLevel + 1) / 2 + nPlayerPeakLevel / 7 / 10 + 5))
            {
                //超过能承受的级别
                return PublicConstant.MonsterAskLevel;
            }

            // Below the threshold the level is doubled (20 gives "40"); from the threshold up it
            // becomes (level - 30) * 7, so 44 gives "98" and exactly 30 gives "0".
            if (nMonsterLevel < LevelThreshold)
            {
                return (nMonsterLevel * 2).ToString();
            }
            else
            {
                return ((nMonsterLevel - LevelThreshold) * 7).ToString();
            }
        }

        /// <summary>
        /// 匹配机器人等级
        /// </summary>
        /// <param name="nRobotLevel"></param>
        /// <returns>bool</returns>
        public static bool MathchingRobotLevel(int nRobotLevel, ref int nReturnLevel)
        {
            // Example: robot level 12 gives 24 and returns false; level 40 gives (40 - 30) * 7 =
            // 70 and returns true.
            if (nRobotLevel < LevelRobot)
            {
                nReturnLevel = nRobotLevel * 2;
                return false;
            }
            else
            {
                nReturnLevel = (nRobotLevel - LevelRobot) * 7;
                return true;
            }
        }
        #endregion
        public static string ShowPromptMessage(int nTxtId)
        {
            TxtData ItemInfo = null;
            // The same placeholder text, with the requested id in parentheses, is returned both
            // when the id is absent and when its entry is null, so callers never receive null.
            if (AData<TxtData>.Dict.TryGetValue(nTxtId, out ItemInfo))
            { 
                if( ItemInfo != null)
                {
                    return ItemInfo.Txt;
                }
                else
                {
                    return "CH很懒，什么都没有留下(TxtId:" + nTxtId.ToString() +")";
                }
            }

            return "CH很懒，什么都没有留下(TxtId:" + nTxtId.ToString() + ")";
        }

        public static string GetJewelTypeLabel(EJewelType eType)
        {
            int nTmpTXT = 0;
            // The enum is offset by one and so is every case label, so each value still reaches
            // its own case; Gem, ATK and any unlisted type all resolve to JewelAll.
            switch (eType + 1)
            {
                case EJewelType.EJT_Gem + 1:
                    nTmpTXT = PublicConstant.JewelAll;
                    break;
                case EJewelType.EJT_ATK + 1:
                    nTmpTXT = PublicConstant.JewelAll;
                    break;
                case EJewelType.EJT_HP + 1:
                    nTmpTXT = PublicConstant.JewelRed;
                    break;
                case EJewelType.EJT_AD + 1:
                    nTmpTXT = PublicConstant.JewelBlue;
                    break;
                case EJewelType.EJT_Speed + 1:
                    nTmpTXT = PublicConstant.JewelGreen;
                    break;
                case EJewelType.EJT_Magic + 1:
                    nTmpTXT = PublicConstant.JewelYellow;
                    break;
                case EJewelType.EJT_MagicDef + 1:
                    nTmpTXT = PublicConstant.JewelPurple;
                    break;
                default:
                    nTmpTXT = PublicConstant.JewelAll;
                    break;
            }

            return ShowPromptMessage(nTmpTXT);   
        }

        public static int GetHoleJewelColorIcon(EJewelType eType)
        {
            int nTmpIconId = 0;
            // Same colour mapping as GetJewelTypeLabel, but the result is an icon source id
            // returned directly, not looked up as text.
            switch (eType + 1)
            {
                case EJewelType.EJT_Gem + 1:
                    nTmpIconId = PublicConstant.HoleJewelAll;
                    break;
                case EJewelType.EJT_ATK + 1:
                    nTmpIconId = PublicConstant.HoleJewelAll;
                    break;
                case EJewelType.EJT_HP + 1:
                    nTmpIconId = PublicConstant.HoleJewelRed;
                    break;
                case EJewelType.EJT_AD + 1:
                    nTmpIconId = PublicConstant.HoleJewelBlue;
                    break;
                case EJewelType.EJT_Speed + 1:
                    nTmpIconId = PublicConstant.HoleJewelGreen;
                    break;
                case EJewelType.EJT_Magic + 1:
                    nTmpIconId = PublicConstant.HoleJewelYellow;
                    break;
                case EJewelType.EJT_MagicDef + 1:
                    nTmpIconId = PublicConstant.HoleJewelPurple;
                    break;
                default:
                    nTmpIconId = PublicConstant.HoleJewelAll;
                    break;
            }
            return nTmpIconId;
        }

        public static string GetEquipTypeLabel(EEquipType eType)
        {
            int nTmpTXT = 0;
            // Any equipment type not listed, including new enum values, falls back to the EquipALL
            // text.
            switch (eType)
            {
                case EEquipType.Weapon:
                    nTmpTXT = PublicConstant.EquipWeapon;
                    break;
                case EEquipType.Jacket:
                    nTmpTXT = PublicConstant.EquipJacket;
                    break;
                case EEquipType.Belt:
                    nTmpTXT = PublicConstant.EquipBelt;
                    break;
                case EEquipType.EET_Gloves:
                    nTmpTXT = PublicConstant.EquipGlove;
                    break;
                case EEquipType.Shoes:
                    nTmpTXT = PublicConstant.EquipShoes;
                    break;
                case EEquipType.Necklace:
                    nTmpTXT = PublicConstant.EquipNecklace;
                    break;                   
                case EEquipType.Ring:
                    nTmpTXT = PublicConstant.EquipRing;
                    break;
                case EEquipType.Amulet:
                    nTmpTXT = PublicConstant.EquipAmulet;
                    break;                    
                default:
                    nTmpTXT = PublicConstant.EquipALL;
                    break;
            }
            return ShowPromptMessage(nTmpTXT);   
        }

        public static string GetDragonManifesto()
        {
            string retLabel = string.Empty;
            List<int> ltTxtIds = new List<int>() { 90095089, 90095090, 90095091, 90095092, 90095093 };
            // The int overload of Random.Range excludes its upper bound, so index is 0 to 4 and
            // each of the five text ids is equally likely.
            int index = UnityEngine.Random.Range(0, ltTxtIds.Count);
            retLabel = ShowPromptMessage(ltTxtIds[index]);
            return retLabel;

        }

        public static string GetHeadIcon(int nProfessionId, E_Sex eSex)
        {
            RoleBase roleStatic = null;
            // An unknown profession id gives an empty string; otherwise the role entry picks the
            // head icon for the given sex.
            if(AData<RoleBase>.Dict.TryGetValue(nProfessionId,out roleStatic))
            { 
                return roleStatic.GetHeadIconBySex(eSex);
            }

            return string.Empty;
        }
    }//CommonLogicDesigner end
}


//namespace Ui
