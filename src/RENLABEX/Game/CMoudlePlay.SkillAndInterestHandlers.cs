/*
 * Applies incoming server messages to the player's client-side state. Skill cooldown, skill add
 * and remove, monster-change and skill position messages are passed to RoleInfo.SkillInfo.
 * Interest messages either rebuild m_iRoleInfo.InterestInfoList or update its entries matched by
 * nID. Sprite speech messages become a one-entry TalkData array for the NPC talk window, or a
 * notice when the speech type is not recognised. The add and update handlers change only entries
 * already in the list, so they have an effect only after the interest list message has filled it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using RENLABEX.Data;
using LiteExtra;
using message;
using UnityEngine;
namespace RENLABEX.Game
{
    /// <summary>
    /// 玩家的核心数据
    /// </summary>
	public partial class CMoudlePlay : IMoudle
	{
        #region private func

        private void HandleModifyCurrSkillCdMsg(SModifyCurrSkillCdMsg543 _GameData)
        {
            // skillIds and time are parallel lists paired by index. An id that SkillInfo cannot
            // resolve is skipped and its time value is ignored.
            for (int i = 0; i < _GameData.skillIds.Count; i++)
            {
                CSkillBase tSkill = RoleInfo.SkillInfo.GetSkill(_GameData.skillIds[i]);
                if (tSkill != null)
                {
                    tSkill.SetCD(_GameData.time[i]);
                }
            }
        }

        private void HandleSRemoveSkillResultMsg(SRemoveSkillResultMsg512 _GameData)
        {
            RoleInfo.SkillInfo.AddSRemoveSkillResultMsg(_GameData);
        }

        private void HandleSAddSkillResult(SAddSkillResultMsg514 _GameData)
        {
            RoleInfo.SkillInfo.AddHandleSAddSkillResult(_GameData);
        }

        private void HandleSChangeToMonsterResultMsg(SChangeToMonsterResultMsg1320 _GameData)
        {

            // The monster-change result is handled as a normal-skill result, so the skill set for
            // the monster form comes from SkillInfo.
            RoleInfo.SkillInfo.HandleAddNormalSkillResult(_GameData);
        }

        private void HandleChangeSkillPositionResult(SChangeSkillPositionResultMsg510 _GameData)
        {
            RoleInfo.SkillInfo.ChangeSkillPositionResult(_GameData.skillPositionInfos.ToArray());
        }
      
        /// <summary>
        /// Nothing happens when the list is null. Otherwise every list entry whose nID matches an
        /// incoming interest is updated and reported to the UI, and AddNewSecondJob is raised once
        /// per incoming interest even when no entry matched.
        /// </summary>
        private void HandleInterestAdd(SAddNewInterestMsg245 msg)
        {
            if (m_iRoleInfo.InterestInfoList != null)
            {
                for (int i = 0; i < msg.interest.Count; i++)
                {
                    for(int j = 0; j < m_iRoleInfo.InterestInfoList.Count; j++)
                    {
                        // Null slots in the list are skipped rather than compared.
                        if (m_iRoleInfo.InterestInfoList[j] != null && m_iRoleInfo.InterestInfoList[j].nID == msg.interest[i].interestId)
                        {
                            m_iRoleInfo.InterestInfoList[j].UpdateByMsg(msg.interest[i]);
                            LogicUi.AddNewInterest(msg.interest[i].interestId);
                        }
                    }
                    // The null check lets the message be handled when no AddNewSecondJob handler
                    // is attached.
                    if (AddNewSecondJob != null)
                    {
                        AddNewSecondJob(msg.interest[i].interestId);
                    }
                }
            }
            
        }
      
        /// <summary>
        /// Only an entry that already carries the message's interestId is updated. An unknown id,
        /// or a null list, leaves the state unchanged.
        /// </summary>
        private void HandleInterestUpdate(SUpdateInterestMsg244 msg)
        {
           if (m_iRoleInfo.InterestInfoList != null)
           {
               for (int i = 0; i < m_iRoleInfo.InterestInfoList.Count; i++)
               {
                   if (m_iRoleInfo.InterestInfoList[i] != null && m_iRoleInfo.InterestInfoList[i].nID == msg.interest.interestId)
                   {
                       m_iRoleInfo.InterestInfoList[i].UpdateByMsg(msg.interest);
                   }
               }
           }
        }

        #endregion
        #region public func
        public void HandleNMHeadChatDialog(BSysSpriteSayTextMsg211 _GameData)
        {
            // speekType selects the speaker: 1 is a table-defined sprite, 2 is the player, 3 is a
            // custom model and name, and any other value is shown as a notice instead of a dialog.
            if (_GameData.speekType == 1)//NPC对话框
            {
                var tTalkDataArr = new TalkData[1];
                tTalkDataArr[0] = new TalkData();
                // spriteType 2 to 4 read MonsterData and 10 reads NpcData. Any other spriteType
                // leaves modelId and speakerTxt at the TalkData defaults while the text is still
                // shown.
                switch (_GameData.spriteType)
                {
                    case 2:
                    case 3:
                    case 4:
                        MonsterData tMonsterData;
                        // If modelId is not in the table, modelId and speakerTxt keep
                        // the TalkData defaults.
                        if (!AData<MonsterData>.Dict.TryGetValue(_GameData.modelId, out tMonsterData))
                        {
                            break;
                        }
                        tTalkDataArr[0].modelId = tMonsterData.nMod;
                        tTalkDataArr[0].speakerTxt = tMonsterData.name;
                        break;
                    case 10:
                        NpcData tNpcData;
                        // An unknown modelId likewise leaves modelId and speakerTxt at
                        // the TalkData defaults.
                        if (!AData<NpcData>.Dict.TryGetValue(_GameData.modelId, out tNpcData))
                        {
                            break;
                        }
                        tTalkDataArr[0].modelId = tNpcData.n_mod_talk;
                        tTalkDataArr[0].speakerTxt = tNpcData.name;
                        break;
                }
                tTalkDataArr[0].contentTxt = CTools.GetTextByStrID(_GameData.textId);
                tTalkDataArr[0].eFuncType = E_TalkFunc.CONTINUE;

                ShowNpcTalkWindow(tTalkDataArr);
            }
            else if (_GameData.speekType == 2)
            {
                var tTalkDataArr = new TalkData[1];
                tTalkDataArr[0] = new TalkData();
                // A modelId of -1 marks the line as spoken by the player, with the role's own name
                // as the speaker.
                tTalkDataArr[0].modelId = -1;
				tTalkDataArr[0].speakerTxt = m_iRoleInfo.RoleName;
                tTalkDataArr[0].contentTxt = CTools.GetTextByStrID(_GameData.textId);
                tTalkDataArr[0].eFuncType = E_TalkFunc.CONTINUE;
                ShowNpcTalkWindow(tTalkDataArr);
            }
            else if (_GameData.speekType == 3) // 自定义
            {
                var tTalkDataArr = new TalkData[1];
                tTalkDataArr[0] = new TalkData();
                tTalkDataArr[0].modelId = _GameData.modId;
                tTalkDataArr[0].speakerTxt = CTools.GetTextByStrID(_GameData.nameTxtId);
                tTalkDataArr[0].contentTxt = CTools.GetTextByStrID(_GameData.textId);
                // speakTime is treated as an absolute server time, and playTime becomes the
                // remaining duration. For example, speakTime 1050 and CurServerTime 1000 give
                // playTime 50. A value of 0 keeps the default playTime.
                if(_GameData.speakTime != 0)
                {
                    tTalkDataArr[0].playTime = (int)(_GameData.speakTime - Master.CurServerTime);
                }
                tTalkDataArr[0].eFuncType = E_TalkFunc.CONTINUE;
                ShowNpcTalkWindow(tTalkDataArr);
            }
            else
            {
                ShowNotice(_GameData.textId, _GameData.spriteId);
            }
            
        }

        /// <summary>
        /// Builds a fresh CInterestInfo for each received entry by copying its fields, then
        /// replaces the role's whole list. The add and update handlers later find these entries by
        /// nID. The list is built even when m_iRoleInfo is null, but it is then discarded.
        /// </summary>
        private void HandleInterestListMsg(SSendInterestListMsg240 msg)
        {
            List<CInterestInfo> tList = new List<CInterestInfo>();
            for(int i = 0;i < msg.interest.Count; i++)
            {
                InterestInfo tInfo = msg.interest[i];
                CInterestInfo tInfo2 = new CInterestInfo(tInfo.interestId);
                tInfo2.nState = tInfo.state;
                tInfo2.nUpgrade = tInfo.upgrade;
                tInfo2.nLevel = tInfo.level;
                tInfo2.nCurExp = tInfo.curExp;
                tInfo2.nCurPower = tInfo.curPower;
                tInfo2.UseBookCount = tInfo.todayUseBookTimes;
                tList.Add(tInfo2);
            }
            if (m_iRoleInfo != null)
            {
                m_iRoleInfo.SetInterestList(tList);
            }
        }
        #endregion
    }
}
