/*
 * Writes the title and the skill description text for an amulet. The CAmuletEquipInfo overload
 * sorts the live skill list by skill id and writes one block per skill according to its state,
 * with a requirement or progress line for states that are not yet active. The id overload looks up
 * static amulet data and lists every talent skill in the inactive colour. Both turn a skill into a
 * BuffTemplate through the player's career index.
 */
using System;
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 属性面板
    /// </summary>
    public class UiAmuletEquipPropPanel : NGUIPanelBase
    {
        [SerializeField, Header("标头")]
        UILabel m_title;

        [SerializeField, Header("技能描述")]
        UILabel m_skillDes;

        /// <summary>
        /// NGUI colour tags wrapped around a {0} placeholder; strUnActive marks text not yet in
        /// effect and strActive marks text that is active.
        /// </summary>
        string strUnActive = "[8F9AB6]{0}[-]";
        string strActive = "[FFC74D]{0}[-]";
        public override void Init()
        {
            base.Init();
        }

        public void SetUp(RENLABEX.Game.CAmuletEquipInfo info)
        {
            m_title.text = CTools.GetTextByStrID(90172252);

            string strSkill = string.Empty;

            // Sorts the caller's own list in place by ascending skillId, so the info object keeps
            // the new order after this call.
            info.ltSkillInfo.Sort(SortSkillInfo);
            for (int i = 0; i < info.ltSkillInfo.Count; i++)
            {
                // A skill with no template for the player's career is left out of the text.
                BuffTemplate skillTemp = info.ltSkillInfo[i].GetSkillTemplate();
                if (skillTemp == null)
                    continue;

                switch (info.ltSkillInfo[i].eSkillState)
                {
                    case RENLABEX.Game.CAmuletEquipInfo.E_SkillState.Locked:
                        strSkill += string.Format(strUnActive, skillTemp.desci18n + "\n");
                        // A locked skill shows its description and its unlock condition in the
                        // inactive colour; the condition value is taken from the first skillunlock
                        // entry.
                        strSkill += string.Format(strUnActive, "(" + string.Format(CTools.GetTextByStrID(90172056), info.ltSkillInfo[i].SkillData.skillunlock[0].nValue) + ")\n");
                        break;
                    case RENLABEX.Game.CAmuletEquipInfo.E_SkillState.CanUnlock:
                        strSkill += skillTemp.desci18n + "\n";
                        // Shown without colour tags: the unlocktxt text formatted with current
                        // progress and the first skillactivation value as its two arguments.
                        strSkill += "(" + string.Format(CTools.GetTextByStrID(info.ltSkillInfo[i].SkillData.unlocktxt), info.ltSkillInfo[i].progress, info.ltSkillInfo[i].SkillData.skillactivation[0].nValue) + ")\n";
                        break;
                    case RENLABEX.Game.CAmuletEquipInfo.E_SkillState.CanActive:
                        strSkill += skillTemp.desci18n + "\n";
                        strSkill += "(" + string.Format(CTools.GetTextByStrID(info.ltSkillInfo[i].SkillData.unlocktxt), info.ltSkillInfo[i].progress, info.ltSkillInfo[i].SkillData.skillactivation[0].nValue) + ")\n";
                        break;
                    case RENLABEX.Game.CAmuletEquipInfo.E_SkillState.Actived:
                        // Only active skills get the highlight colour, and they show no condition
                        // line.
                        strSkill += string.Format(strActive, skillTemp.desci18n + "\n");
                        break;
                    default:
                        break;
                }
            }
            m_skillDes.text = strSkill;
        }

        public void SetUp(int amuletEquipId)
        {
            m_title.text = CTools.GetTextByStrID(90172252);

            string strSkill = string.Empty;

            AmuletEquipData amuletEquipData = null;
            // Linear scan of all AmuletEquipData; the first entry whose amuletequip equals the id
            // is used.
            foreach (var item in AData<AmuletEquipData>.Dict.Values)
            {
                if (item != null)
                {
                    if (item.amuletequip == amuletEquipId)
                    {
                        amuletEquipData = item;
                        break;
                    }
                }
            }

            if (amuletEquipData != null)
            {
                for (int i = 0; i < amuletEquipData.amulettalentskill.Length; i++)
                {
                    AmuletSkillData skillData = null;
                    // A missing skill entry leaves skillData null, and GetSkillTemplate then does
                    // not index skillid.
                    AData<AmuletSkillData>.Dict.TryGetValue(amuletEquipData.amulettalentskill[i], out skillData);

                    BuffTemplate skillTemp = GetSkillTemplate(skillData);
                    if (skillTemp != null)
                        strSkill += string.Format(strUnActive, skillTemp.desci18n + "\n");
                }
                m_skillDes.text = strSkill;
            }
            else
            {
                m_skillDes.text = string.Empty;
                // With no match the description is emptied and an error is logged; the title is
                // still set.
                Debug.LogError("未查询到神器数据");
            }
        }

        public BuffTemplate GetSkillTemplate(AmuletSkillData skillData)
        {
            BuffTemplate skillTemp = null;
            int nSkillid = 0;
            // Career types count from 1 while skillid is indexed from 0, e.g. CareerType 2 reads
            // skillid[1].
            int iCareerSequce = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.CareerType - 1;
            // When the index is negative or skillid is too short, nSkillid stays 0 and the lookup
            // below is done with that value.
            if (iCareerSequce >= 0 && skillData != null && skillData.skillid != null && skillData.skillid.Length > iCareerSequce)
            {
                nSkillid = skillData.skillid[iCareerSequce];
            }
            AData<BuffTemplate>.Dict.TryGetValue(nSkillid, out skillTemp);
            return skillTemp;
        }

        private int SortSkillInfo(RENLABEX.Game.CAmuletEquipInfo.AmuletSkillInfo skillInfo1, RENLABEX.Game.CAmuletEquipInfo.AmuletSkillInfo skillInfo2)
        {
            return skillInfo1.skillId.CompareTo(skillInfo2.skillId);
        }
    }
}
