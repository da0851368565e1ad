/*
 * Builds the client-side achievement object for a configured achievement ID. CreateAchievement
 * looks the ID up in the AchievementData table and reads the record's condition field as an
 * AchievementTypeEnum. It then creates the CAchievementBase subclass that covers that family of
 * conditions, passing it the record and the shared CLogicAchievement. Each subclass constructor
 * runs its condition analysis through the base constructor, so the returned object already has its
 * progress worked out. If the caller says the achievement is already finished, the new object is
 * then forced into the finished state with the given time.
 */
namespace RENLABEX.Game
{
    using RENLABEX.Data;
    using LiteCommon;
    using LiteExtra;

    /// <summary>
    /// 成就工厂类
    /// </summary>
    public class AchievementPlant
    {
        /// <summary>
        /// Returns null when achievementID is not in the table or its condition value has no case
        /// below, so callers must check the result. bFinsh and nFinshTime only matter when an
        /// object is created. A nFinshTime of 0 makes RefreshFinsh stamp the current server time
        /// instead.
        /// </summary>
        public static CAchievementBase CreateAchievement(int achievementID, CLogicAchievement logic, bool bFinsh = false, int nFinshTime = 0)
        {
            AchievementData aData = null;
            CAchievementBase achievemnet = null;
            // On a miss, TryGetValue leaves aData null, so the switch is skipped and achievemnet
            // stays null.
            if (AData<AchievementData>.Dict.TryGetValue(achievementID, out aData))
            {
                // The numeric condition column picks the subclass. The shown subclasses cast the
                // same column again into m_eAchievementType, so the table values must match
                // AchievementTypeEnum in both places.
                AchievementTypeEnum type = (AchievementTypeEnum)aData.condition;
                switch (type)
                {
                    case AchievementTypeEnum.RoleLV: //等级
                    case AchievementTypeEnum.RolePeakLV://转数
                    case AchievementTypeEnum.Rolepower: //战力
                    case AchievementTypeEnum.RoleParam: //属性达到X点
                    case AchievementTypeEnum.DieCount: //死亡次数
                    case AchievementTypeEnum.Resurgence: //复活

                        // Several cases fall through to one constructor. The constructor receives
                        // only the record and the logic; the subclass recovers the specific type
                        // from m_aData.condition itself.
                        achievemnet = new CAchievementRole(aData, logic);

                        break;

                    case AchievementTypeEnum.EquipStrengthening: //强化X

                    case AchievementTypeEnum.EquipsPullOn: //穿戴装备

                    case AchievementTypeEnum.EquipPullOn://穿戴装备
                    case AchievementTypeEnum.EquipStrengtheningNum: //强化X次
                    case AchievementTypeEnum.EquipStrengtheningSucceedNum://成功强化X次
                    case AchievementTypeEnum.EquipStrengtheningContinuousFailure://强化失败次数
                    case AchievementTypeEnum.EquipRefineryNum://炼化X次

                    case AchievementTypeEnum.AuthenticateEquip://鉴定装备
                    case AchievementTypeEnum.JewelInlay://镶嵌X颗
                    case AchievementTypeEnum.EquipGrade://装备达到XX阶
                    case AchievementTypeEnum.ResolveEquip: //分解X件装备
                    case AchievementTypeEnum.EuqipRefinery://装备炼化
                    case AchievementTypeEnum.JewelEquipLevel://X阶珠宝X级
                        achievemnet = new CAchievemenetEquip(aData, logic);
                        break;

                    case AchievementTypeEnum.ItemUseHistory://使用x个道具
                    case AchievementTypeEnum.ItemCollect://收集X道具
                    case AchievementTypeEnum.ItemGet: //获得道具
                    case AchievementTypeEnum.ItemUse: //使用道具X组
                        achievemnet = new CAchievemenetItem(aData, logic);
                        break;

                    case AchievementTypeEnum.TaskFinish: //完成任务X
                    case AchievementTypeEnum.TaskOverlapFinish: //完成任务链X

                        achievemnet = new CAchievementTask(aData, logic);
                        break;

                    case AchievementTypeEnum.MonsterKill:
                    case AchievementTypeEnum.GamePlayKill:
                        achievemnet = new CAchievementKill(aData, logic);
                        break;

                    case AchievementTypeEnum.OrganUse:
                        achievemnet = new CAchievementOrgan(aData, logic);
                        break;

                    case AchievementTypeEnum.AchievementFinishChild: //完成子成就
                        achievemnet = new AchievementFinishChild(aData, logic);

                        break;

                    case AchievementTypeEnum.StorehouseContinuousCount: //仓库改动次数
                    case AchievementTypeEnum.StorehouseCount: // 仓库容量
                        achievemnet = new CAchievementStorehouse(aData, logic);
                        break;

                    case AchievementTypeEnum.SecretAreaInvade: //探险秘境
                    case AchievementTypeEnum.SecrectAreaFinsh: //完成区域探险
                    case AchievementTypeEnum.GoToSecretArea: //X区域达到X值
                        achievemnet = new CAchievementSecretArea(aData, logic);
                        break;

                    case AchievementTypeEnum.FriendPlayerNum: //好友数量达到X名
                    case AchievementTypeEnum.FriendNpcNum: //势力达到npcX
                    case AchievementTypeEnum.FriendNpcforSingle: //单个npoc达到X

                        achievemnet = new CAchievementFriend(aData, logic);
                        break;

                    case AchievementTypeEnum.LadderLevel: //达到XX段
                        achievemnet = new CAchievemenetLadder(aData, logic);
                        break;

                    case AchievementTypeEnum.MountUpLevel: //达到XX坐骑
                    case AchievementTypeEnum.MountEquipInlay: //坐骑镶嵌
                        achievemnet = new CAchievemenetMount(aData, logic);
                        break;

                    case AchievementTypeEnum.GoToDG: //进入副本 
                    case AchievementTypeEnum.DungeonGetIntoByType: //通关次数达到XX

                        achievemnet = new CAchievementDG(aData, logic);
                        break;

                    case AchievementTypeEnum.ExpertJobLv: //达到XX职业XXX阶
                        achievemnet = new CAchievementExpertJob(aData, logic);
                        break;

                    case AchievementTypeEnum.AuthenticateAntique: //鉴宝X次
                    case AchievementTypeEnum.AuthenticateContinuousAntique://连续成功鉴宝X次
                    case AchievementTypeEnum.SellAntiqueValue: //出售的累计价值X
                    case AchievementTypeEnum.SellAntique://出售珍品的价值
                    case AchievementTypeEnum.CollectAntique: //收藏室
                    case AchievementTypeEnum.AcquireAntique://获得珍品
                    case AchievementTypeEnum.AuthenticateAntiqueByTrueOrFalse://鉴宝中真假
                        achievemnet = new CAchievementAntique(aData, logic);
                        break;

                    case AchievementTypeEnum.FirstInWorld://世界第XX位
                    case AchievementTypeEnum.OpenTrigramsNum: //开启XX奇门的数量
                        achievemnet = new CAchievementWorld(aData, logic);
                        break;

                    case AchievementTypeEnum.SkillLv: //技能
                    case AchievementTypeEnum.HeraldryInset: //家纹
                    case AchievementTypeEnum.DowerResetCount://天赋改造
                    case AchievementTypeEnum.DowerLv://天赋达到
                        achievemnet = new CAchievementSkill(aData, logic);
                        break;

                    case AchievementTypeEnum.GoToDragonVein: //龙脉
                    case AchievementTypeEnum.DragonVeinMvpCount:
                    case AchievementTypeEnum.DragonVeinMultiKill:
                    case AchievementTypeEnum.DragonVeinKing: //寻龙塔1层
                    case AchievementTypeEnum.DragonVeinGuard: //寻龙塔2层
                    case AchievementTypeEnum.KillDragonVeinKing: //击杀寻龙塔1层
                    case AchievementTypeEnum.KillDragonVeinGuard: //击杀寻龙塔2层
                        achievemnet = new CAchievementDragonVein(aData, logic);
                        break;

                    // The shown subclasses, such as this one, switch on the type again inside
                    // AnalysisFinishCondition. A type they don't list ends up as progress 0
                    // against 10000000, so a new enum value added to a group here also needs a
                    // case in that subclass.
                    case AchievementTypeEnum.OnLineTime:
                    case AchievementTypeEnum.OnLineOverlayTime:
                    case AchievementTypeEnum.OverlaySpeak:
                    case AchievementTypeEnum.OpenSystem:


                        achievemnet = new CAchievementPlayer(aData, logic);
                        break;

                    case AchievementTypeEnum.CreateFamily:
                    case AchievementTypeEnum.AddFamily://加入家族  
                    case AchievementTypeEnum.UnionBuildLevel://家族建筑等级
                    case AchievementTypeEnum.UnionBonfire: //家族篝火祭
                    case AchievementTypeEnum.UnionActiveWeek: //家族周活跃度
                    case AchievementTypeEnum.UnionActiveInAll: //家族总活跃度
                        achievemnet = new CAchievementFamily(aData, logic);
                        break;

                    case AchievementTypeEnum.TouchPoint: //触点
                        achievemnet = new CAchievementTouchPoint(aData, logic);
                        break;

                    case AchievementTypeEnum.HonorLevel://达到荣誉XXX阶
                        achievemnet = new CAchievemenetHonor(aData, logic);
                        break;

                    // CAchievemenetPet reads these two totals live from the pet logic rather than
                    // from server progress parameters.
                    case AchievementTypeEnum.PetBattleBreakThroughNum: //羽妖战阵累积突破次数达到X次
                    case AchievementTypeEnum.PetBattleLevel:  //羽妖等级累计条目数达到XX条
                        achievemnet = new CAchievemenetPet(aData, logic);
                        break;

                    // A condition value with no case leaves achievemnet null, and the finish step
                    // below is skipped.
                    default:
                        break;
                }

            }

            // Finishing is applied after construction because the constructor has already run the
            // analysis. RefreshFinsh then copies the nMaxProgress that analysis produced into
            // nProgress, clears the cached ratio and marks the reward as claimed.
            if (bFinsh && achievemnet != null)
            {
                achievemnet.RefreshFinsh(nFinshTime);
            }




            return achievemnet;
        }
    }
}
