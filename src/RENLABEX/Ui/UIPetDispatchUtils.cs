/*
 * Builds the display text for a dispatch task's hard and soft conditions and checks them against
 * the chosen pets. Conditions nest three deep: a task holds arrays of groups, a group holds
 * conditions, and each condition is tested against the list of chosen pets, with per-pet checks
 * reading a property picked through GetCompositeTypePropertyType and GetConditionValue. Hard
 * conditions need every group to pass, while soft conditions only collect the conditions of
 * passing groups, whose probability fields are summed and added to the ratio of chosen to maximum
 * pets. Two static lists serve as shared scratch buffers for the single-pet sort helpers and the
 * soft probability sum.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    ///	出战条件工具类
    /// </summary>
    public class UIPetDispatchUtils
    {
        /// <summary>出战封包调试开关 (打开之后任务的出战条件时可以无视英雄出战条件限制)</summary>
        static bool DISABLE_HARD_CONDITION = false;

        /// <summary>排序用的仓库临时数组(减少GC)</summary>
        static List<CPetModel> m_tempSortPetArr = new List<CPetModel>(1);

        /// <summary>仓库用的物种临时数组(减少GC)</summary>
        static List<PetDispatchConditionVO> m_dispatchConditionArr = new List<PetDispatchConditionVO>();

        /// <summary>
        /// 获取任务文本描述
        /// </summary>
        /// <param name="dispatchVo"></param>
        /// <param name="isHardCondition">硬性/软性条件</param>
        /// <param name="chooseArr">已选的英雄</param>
        /// <returns></returns>
        public static String GetConditionStr(PetDispatchItemVO dispatchVo, bool isHardCondition, List<CPetModel> chooseArr)
        {
            // A null task shows the same fallback text as a task whose groups produce no text.
            if (dispatchVo == null)
                return CTools.GetTextByStrID(90095159);   //暂无特殊条件


            // Picks which condition array to describe; groups are shown in the same order in which
            // they are evaluated.
            var groupArr = isHardCondition ? dispatchVo.dispatchRes.arrHardCondition : dispatchVo.dispatchRes.arrSoftCondition;
            if (groupArr != null)
            {
                StringBuilder sb = new StringBuilder();

                for (int i = 0; i < groupArr.Length; ++i)
                {
                    PetDispatchConditionVOGroup groupVo = groupArr[i];
                    // Each group becomes one string, with its conditions joined by the pairwise
                    // join template.
                    String groupStr = GetConditionStr(groupVo);

                    if (!String.IsNullOrEmpty(groupStr))
                    {
                        // Only soft groups get a met or unmet suffix, decided against the
                        // currently chosen pets; hard groups are shown without status.
                        if (!isHardCondition)
                        {
                            if (IsConditionOK(groupVo, chooseArr))
                            {
                                groupStr += CTools.GetTextByStrID(90172818);
                            }
                            else
                            {
                                groupStr += CTools.GetTextByStrID(90172819);
                            }
                        }

                        sb.Append(groupStr);

                        // A group's newline tag is honoured only for soft conditions; hard group
                        // texts are concatenated directly.
                        if (!isHardCondition && groupVo.newlineTag)
                        {
                            //程序自动换行
                            sb.AppendLine();
                        }
                    }
                }


                // If every group produced empty text, this falls through to the no-condition
                // fallback.
                if (sb.Length > 0)
                    return sb.ToString();
            }

            //不存在该条件
            return CTools.GetTextByStrID(90095159);   //暂无特殊条件
        }


        /// <summary>
        /// Returns an empty string for a group with no condition list, and the caller then skips
        /// that group.
        /// </summary>
        private static String GetConditionStr(PetDispatchConditionVOGroup groupVo)
        {
            if (groupVo.conditionArr != null)
            {
                List<string> strList = new List<string>();

                for (int i = 0; i < groupVo.conditionArr.Count; ++i)
                {
                    var conditionVo = groupVo.conditionArr[i];
                    // An entry is empty when its type has no description format, but it is still
                    // added and joined like the others.
                    String str = GetConditionStr(conditionVo);
                    strList.Add(str);
                }



                if (strList.Count == 1)
                {
                    return strList[0];
                }
                else if (strList.Count > 1)
                {
                    //拼接和
                    String result = strList[0];
                    // Folds left through the two-argument template: for conditions A, B and C the
                    // result is join(join(A, B), C).
                    for (int i = 1; i < strList.Count; ++i)
                        result = CTools.GetTextByStrID(90171843, result, strList[i]);
                    return result;
                }
            }

            return String.Empty;
        }




        static String GetConditionStr(PetDispatchConditionVO conditionVo)
        {
            // The stored integer is cast to the enum; its numeric range gives the classification,
            // which decides which fields are passed as format arguments.
            PetDispatchConditionType type = (PetDispatchConditionType)(conditionVo.type);
            PetDispatchConditionClassificationType categoryType = GetConditionTypeClassification(conditionVo.type);

            var format = PetDispatchConditionData.GetDescByType(type);
            if (!String.IsNullOrEmpty(format))
            {
                switch (categoryType)
                {
                    case PetDispatchConditionClassificationType.All:
                        // All-type formats get the required total from value.
                        return String.Format(format, conditionVo.value);

                    case PetDispatchConditionClassificationType.Pet_N:
                        // Pet_N formats get the pet count from value and the per-pet threshold
                        // from value2.
                        return String.Format(format, conditionVo.value, conditionVo.value2);

                    case PetDispatchConditionClassificationType.Single:
                        // For Pet_ID the pet comes from value2, while other single conditions
                        // name the pet by templateID.
                        if (type == PetDispatchConditionType.Pet_ID)
                        {
                            //英雄id, 1参数是指定物种
                            var petColorName = GetPetColorName(conditionVo.value2);
                            return String.Format(format, petColorName);
                        }
                        else if (type == PetDispatchConditionType.Pet_Quality)
                        {
                            var petColorName = GetPetColorName(conditionVo.templateID);
                            // Here value2 is a quality level; it is turned into a quality name and
                            // then coloured by that same quality.
                            String petQualityName = TxtData.GetPetColorNameByQuality(conditionVo.value2);
                            petQualityName = TxtData.GetItemNameFormatedByQuality(conditionVo.value2, petQualityName);
                            return String.Format(format, petColorName, petQualityName);
                        }
                        else
                        {
                            //指定英雄1   指定英雄2到N...
                            var petColorName = GetPetColorName(conditionVo.templateID);
                            // Other single conditions show the named pet and the threshold taken
                            // from value2.
                            return String.Format(format, petColorName, conditionVo.value2);
                        }
                }
            }


            // Types without a description format, or with classification None, yield empty text.
            return String.Empty;
        }

        /// <summary>
        /// Returns the pet's name, looked up by model id in PetInfoData.Dict and coloured by the
        /// pet's quality.
        /// </summary>
        static String GetPetColorName(int petModelID)
        {
            PetInfoData petInfo = PetInfoData.Dict[petModelID];
            if (petInfo != null)
            {
                return TxtData.GetItemNameFormatedByQuality(petInfo.nPetQuality, CTools.GetTextByStrID(petInfo.nPetName));
            }

            //没有拿到则返回默认空文本
            return String.Empty;
        }

        /// <summary>
        /// 英雄仓库长按逻辑，判断硬性条件是否符合
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool IsSortHardConditionOK(PetDispatchItemVO dispatchVo, RENLABEX.Game.CPetModel model)
        {
            //调试标记，该条件满足
            if (DISABLE_HARD_CONDITION)
                return true;

            // Requires a non-null dispatchingPets list, although only the hard conditions are
            // checked after that.
            if (dispatchVo == null || dispatchVo.dispatchingPets == null)
                return false;

            // The single pet is wrapped in the shared list so the group check runs as if only this
            // pet were chosen; clearing it afterwards leaves the buffer holding no pet.
            m_tempSortPetArr.Clear();
            m_tempSortPetArr.Add(model);
            // A null passArr means no conditions are collected, and true makes any failing group
            // fail the whole check.
            bool isOK = IsConditionOK(dispatchVo.dispatchRes.arrHardCondition, m_tempSortPetArr, null, true);
            m_tempSortPetArr.Clear();

            return isOK;
        }

        /// <summary>
        /// 英雄仓库长按逻辑，获取软性出战概率
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static int GetSortSoftConditionProbability(PetDispatchItemVO dispatchVo, RENLABEX.Game.CPetModel model, out bool isGivenPet)
        {
            m_tempSortPetArr.Clear();
            m_tempSortPetArr.Add(model);
            m_dispatchConditionArr.Clear();
            isGivenPet = false;
            int probability = 0;
            // The boolean result is ignored; in soft mode it only reports whether the inputs were
            // non-empty, and the useful output is what gets collected into the shared buffer.
            IsConditionOK(dispatchVo.dispatchRes.arrSoftCondition, m_tempSortPetArr, m_dispatchConditionArr, false);
            m_tempSortPetArr.Clear();

            if (m_dispatchConditionArr.Count > 0)
            {
                //判断该英雄是否为给定英雄出战
                isGivenPet = m_dispatchConditionArr.Exists(p => p.value2 == (int)model.PetModelId && p.type == (int)PetDispatchConditionType.Pet_ID);

                // Example: if two passing conditions carry probability 10 and 15, this pet's soft
                // bonus is 25.
                for (int i = 0; i < m_dispatchConditionArr.Count; ++i)
                    probability += m_dispatchConditionArr[i].probability;
            }

            return probability;
        }

        /// <summary>
        /// 判断是否可以执行任务
        /// </summary>
        public static bool IsHardConditionOK(PetDispatchItemVO dispatchVo, List<CPetModel> chooseArr)
        {
            //调试标记，该条件满足
            if (DISABLE_HARD_CONDITION)
                return true;

            if (dispatchVo == null)
                return false;

            //任务至少都要选一个人
            if (chooseArr == null || chooseArr.Count == 0)
                return false;

            // With requireMinimum 3 and two chosen pets, this returns false before any condition
            // is checked.
            if (chooseArr.Count < dispatchVo.dispatchRes.requireMinimum)
                return false;

            return IsConditionOK(dispatchVo.dispatchRes.arrHardCondition, chooseArr, null, true);
        }




        /// <summary>
        /// 获取软性出战概率
        /// </summary>
        static int GetSoftConditionProbability(PetDispatchItemVO dispatchVo, List<CPetModel> chooseArr)
        {
            // The buffer must be cleared because IsConditionOK only appends to it.
            m_dispatchConditionArr.Clear();
            //获取软性处于概率
            IsConditionOK(dispatchVo.dispatchRes.arrSoftCondition, chooseArr, m_dispatchConditionArr, false);

            int probability = 0;
            if (m_dispatchConditionArr.Count > 0)
            {
                for (int i = 0; i < m_dispatchConditionArr.Count; ++i)
                    probability += m_dispatchConditionArr[i].probability;
            }

            return probability;
        }

        /// <summary>
        /// 获取硬性出战概率
        /// </summary>
        static int GetHardProbability(PetDispatchItemVO dispatchVo, List<CPetModel> chooseArr)
        {
            //概率为已选英雄数/dispatchVo.dispatchRes.requireMaximum
            if (dispatchVo != null && chooseArr.Count != 0)
            {
                // Example: 3 chosen with requireMaximum 5 gives 3 / 5 * 100 = 60; the float cast
                // avoids integer division, which would give 0.
                return Mathf.RoundToInt((float)chooseArr.Count / dispatchVo.dispatchRes.requireMaximum * 100);
            }
            return 0;
        }


        /// <summary>
        /// 获取成功概率
        /// </summary>
        public static int GetProbability(PetDispatchItemVO dispatchVo, List<CPetModel> chooseArr)
        {
            int hardProbability = GetHardProbability(dispatchVo, chooseArr);
            int softProbability = GetSoftConditionProbability(dispatchVo, chooseArr);
            // The result is the chosen-count ratio plus the soft bonus, with no clamping, so it
            // can go above 100.
            return hardProbability + softProbability;
        }


        /// <summary>
        /// Returns false for a null or empty group array or an empty choice list in both modes.
        /// Groups are checked in order: in hard mode the first failing group returns false, while
        /// in soft mode failing groups are skipped and each passing group's conditions are appended
        /// to passArr.
        /// </summary>
        private static bool IsConditionOK(PetDispatchConditionVOGroup[] groupArr, List<CPetModel> chooseArr, List<PetDispatchConditionVO> passArr, bool isHardCondtion)
        {
            if (groupArr == null || groupArr.Length == 0 || chooseArr == null || chooseArr.Count == 0)
                return false;

            for (int i = 0; i < groupArr.Length; ++i)
            {
                var groupVo = groupArr[i];
                if (IsConditionOK(groupVo, chooseArr))
                {
                    if (passArr != null)
                        passArr.AddRange(groupVo.conditionArr);
                }
                else
                {
                    if (isHardCondtion)
                        return false;
                }
            }

            // In hard mode this is reached only when all groups passed; in soft mode it is reached
            // even when no group passed.
            return true;
        }

        /// <summary>
        /// A group is an AND of its conditions, and a null or empty group counts as failed.
        /// </summary>
        private static bool IsConditionOK(PetDispatchConditionVOGroup groupVo, List<CPetModel> chooseArr)
        {
            if (groupVo == null || groupVo.conditionArr == null || groupVo.conditionArr.Count == 0)
                return false;

            for (int i = 0; i < groupVo.conditionArr.Count; ++i)
            {
                if (!IsConditionOK(groupVo.conditionArr[i], chooseArr))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Single passes as soon as one chosen pet satisfies the condition; Pet_N counts matching
        /// pets against value; All sums the property over all chosen pets and compares the total
        /// with value; classification None fails.
        /// </summary>
        private static bool IsConditionOK(PetDispatchConditionVO conditionVo, List<CPetModel> chooseArr)
        {
            var type = (PetDispatchConditionType)conditionVo.type;
            var ctype = GetConditionTypeClassification(conditionVo.type);

            switch (ctype)
            {
                case PetDispatchConditionClassificationType.Single:
                    {
                        for (int i = 0; i < chooseArr.Count; ++i)
                        {
                            if (IsConditionOK(chooseArr[i], type, conditionVo.templateID, conditionVo.value2))
                            {
                                return true;
                            }
                        }

                        break;
                    }
                case PetDispatchConditionClassificationType.Pet_N:
                    {
                        // Example: value 2 with three chosen pets, two of which match, leaves n at
                        // 0, so the condition passes; a value of 0 or less passes even with no
                        // matches.
                        var n = conditionVo.value;
                        for (int i = 0; i < chooseArr.Count; ++i)
                        {
                            if (IsConditionOK(chooseArr[i], type, conditionVo.templateID, conditionVo.value2))
                            {
                                --n;
                            }
                        }

                        return n <= 0;
                    }
                case PetDispatchConditionClassificationType.All:
                    {
                        int totalValue = 0;
                        for (int i = 0; i < chooseArr.Count; ++i)
                        {
                            // All-type checks ignore templateID and value2, and every chosen pet
                            // adds its value.
                            totalValue += GetConditionValue(chooseArr[i], type);
                        }

                        return totalValue >= conditionVo.value;
                    }
            }

            return false;
        }

        private static bool IsConditionOK(RENLABEX.Game.CPetModel petModel, PetDispatchConditionType type, int templateID, int compareValue)
        {
            // A nonzero templateID restricts the check to pets of that model id, while 0 lets any
            // pet be tested.
            if (templateID != 0 && petModel.PetModelId != templateID)
                return false;

            // Maps Pet_N and Pet_All types to their base property so that one switch serves every
            // form.
            type = GetCompositeTypePropertyType(type);

            switch (type)
            {
                case PetDispatchConditionType.Pet_Level:
                case PetDispatchConditionType.Pet_Quality:
                case PetDispatchConditionType.Pet_Star:
                case PetDispatchConditionType.Pet_ReincarnationLevel:
                case PetDispatchConditionType.Pet_DevourLevel:
                case PetDispatchConditionType.Pet_GatherSoulLevel:
                case PetDispatchConditionType.Pet_FightPower:
                    {
                        int level = GetConditionValue(petModel, type);

                        // Threshold properties pass when the pet's value is at least compareValue.
                        return level >= compareValue;
                    }

                case PetDispatchConditionType.Pet_ID:
                    {
                        int id = GetConditionValue(petModel, type);

                        // Pet_ID needs the model id to equal compareValue exactly.
                        return id == compareValue;
                    }
                default:
                    break;
            }

            // Any type that GetCompositeTypePropertyType maps to None fails here.
            return false;
        }

        static public PetDispatchConditionClassificationType GetConditionTypeClassification(int type)
        {
            return GetConditionTypeClassification((PetDispatchConditionType)type);
        }

        static public PetDispatchConditionClassificationType GetConditionTypeClassification(PetDispatchConditionType type)
        {
            // Relies on the enum's numeric order: values after None up to Pet_ID are Single,
            // values up to Pet_N_GatherSoulLevel are Pet_N, and values up to
            // Pet_All_GatherSoulLevel are All, so where a new type is inserted decides its
            // classification.
            if ((int)type > (int)PetDispatchConditionType.None && (int)type <= (int)PetDispatchConditionType.Pet_ID)
                return PetDispatchConditionClassificationType.Single;
            else if ((int)type > (int)PetDispatchConditionType.Pet_ID && (int)type <= (int)PetDispatchConditionType.Pet_N_GatherSoulLevel)
                return PetDispatchConditionClassificationType.Pet_N;
            else if ((int)type > (int)PetDispatchConditionType.Pet_N_GatherSoulLevel && (int)type <= (int)PetDispatchConditionType.Pet_All_GatherSoulLevel)
                return PetDispatchConditionClassificationType.All;
            else
                return PetDispatchConditionClassificationType.None;
        }


        /// <summary>
        /// 获取英雄相关条件的值，这几个参数是经过组合的
        /// </summary>
        static public int GetConditionValue(RENLABEX.Game.CPetModel model, PetDispatchConditionType type)
        {
            type = GetCompositeTypePropertyType(type);

            switch (type)
            {
                // The effective level adds the base level given by the rebirth count to the
                // current level.
                case PetDispatchConditionType.Pet_Level: return PetConfigData.Get().GetPetReincarnationBaseLevel(model.PetRebirthCount) + model.PetLevel;
                case PetDispatchConditionType.Pet_Quality: return model.PetTempLate.nPetQuality;
                case PetDispatchConditionType.Pet_Star: return (int)model.PetStar;
                case PetDispatchConditionType.Pet_FightPower: return model.PetFight;
                case PetDispatchConditionType.Pet_ReincarnationLevel: return model.PetRebirthCount;
                case PetDispatchConditionType.Pet_DevourLevel: return model.FuseLevel;       //吞噬等级
                case PetDispatchConditionType.Pet_GatherSoulLevel: return model.PetFormationLevel;       //聚魂等级
                case PetDispatchConditionType.Pet_ID: return model.PetModelId;
                // Unmapped types contribute 0, so an All condition on such a type passes only when
                // its required value is 0 or less.
                default: return 0;
            }
        }


        /// <summary>
        /// 获取复合类型的组合类型，相当于会复用一些
        /// 比如出战1个N颗星，和出战N个N颗星，N颗星都是复用的
        /// </summary>
        static public PetDispatchConditionType GetCompositeTypePropertyType(PetDispatchConditionType type)
        {
            // Base types map to themselves; the N and All variants of fight power, reincarnation,
            // devour and gather-soul map to their base type; anything else maps to None.
            switch (type)
            {
                case PetDispatchConditionType.Pet_Level:
                case PetDispatchConditionType.Pet_Quality:
                case PetDispatchConditionType.Pet_Star:
                case PetDispatchConditionType.Pet_FightPower:
                case PetDispatchConditionType.Pet_ReincarnationLevel:
                case PetDispatchConditionType.Pet_DevourLevel:
                case PetDispatchConditionType.Pet_GatherSoulLevel:
                case PetDispatchConditionType.Pet_ID:
                    return type;
                case PetDispatchConditionType.Pet_N_FightPower:
                case PetDispatchConditionType.Pet_All_FightPower:
                    return PetDispatchConditionType.Pet_FightPower;
                case PetDispatchConditionType.Pet_N_ReincarnationLevel:
                case PetDispatchConditionType.Pet_All_ReincarnationLevel:
                    return PetDispatchConditionType.Pet_ReincarnationLevel;
                case PetDispatchConditionType.Pet_N_DevourLevel:
                case PetDispatchConditionType.Pet_All_DevourLevel:
                    return PetDispatchConditionType.Pet_DevourLevel;
                case PetDispatchConditionType.Pet_N_GatherSoulLevel:
                case PetDispatchConditionType.Pet_All_GatherSoulLevel:
                    return PetDispatchConditionType.Pet_GatherSoulLevel;
                default:
                    return PetDispatchConditionType.None;
            }
        }
    }
}
