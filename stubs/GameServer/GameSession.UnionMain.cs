// Stand-in of the game's servers: the union frame's main tab. The chairman's notice (to every member), the union's log
// (its members taken in, the newest first), its publicity (a world line whose link applies to the union; unionconfig's
// Propaganda_time a day, Propaganda_cd seconds apart), the day's reward boxes (unionconfig's sign_reward: a box for so
// many members in the world today, each once a day) and its relationships with other unions (the members they killed,
// goods and flags they took: roles fight no other roles in the stand-in's world, so no union has any). Its emblem: every
// shown union_icon is open to it, and the chairman changes it for unionconfig's reviseicon_spend of the union's funds.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The log's entry of a member taken in (E_UnionEventMsg.Join_Union).</summary>
        const int UnionLogAgree = 2;

        static void AddUnionLog(UnionState union, int type, params string[] names)
        {
            var log = new UnionLogInfo();
            log.type = type;
            log.createTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            for (int i = 0; i < names.Length; i++)
            {
                log.mParams.Add(new TxtParaDataMsg { index = i, context = names[i] });
            }
            union.Log.Insert(0, log);
        }

        void OnModifyUnionNotice(CModifyUnionNoticeMsg350 msg)
        {
            List<RoleState> members;
            lock (m_server.SocialLock)
            {
                UnionState union = Role.Union;
                if (union == null || union.Members[0] != Role || string.IsNullOrEmpty(msg.unionNotice))
                {
                    return;
                }
                union.Notice = msg.unionNotice;
                members = new List<RoleState>(union.Members);
            }
            SendToEach(members, 351, new SModifyUnionNoticeMsg351 { unionNotice = msg.unionNotice });
        }

        void OnUnionLog(CRequestUnionLogMsg567 msg)
        {
            var ret = new SResponseUnionLogResultMsg568();
            lock (m_server.SocialLock)
            {
                if (Role.Union != null)
                {
                    List<UnionLogInfo> log = Role.Union.Log;
                    for (int i = Math.Max(msg.startIndex, 0); i < log.Count && i < msg.endIndex; i++)
                    {
                        ret.unionLogInfo.Add(log[i]);
                    }
                }
            }
            Send(568, ret);
        }

        void OnUnionPublicity(CUnionPublicityInfo772 msg)
        {
            Dictionary<string, string> config = Tables.Row("unionconfig", UnionConfigId);
            int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            UnionState union = Role.Union;
            if (union == null || union.Members[0] != Role || string.IsNullOrEmpty(msg.pcontent))
            {
                return;
            }
            if (union.PublicityDay != Today())
            {
                union.PublicityDay = Today();
                union.Publicities = 0;
            }
            bool sent = union.Publicities < Tables.Int(config, "Propaganda_time") && now >= union.PublicityTime + Tables.Int(config, "Propaganda_cd");
            if (sent)
            {
                union.Publicities++;
                union.PublicityTime = now;
                OnChatAdd(new CChatAddMsg287 { ctype = WorldChannel, content = msg.pcontent });
            }
            Send(773, new SUnionPublicityInfo773 { result = sent });
        }

        /// <summary>The day's reward boxes (unionconfig's sign_reward: "members,box;…") as members to box.</summary>
        static List<int[]> UnionRewardBoxes()
        {
            var boxes = new List<int[]>();
            foreach (string box in Tables.Row("unionconfig", UnionConfigId)["sign_reward"].Split(';'))
            {
                string[] parts = box.Split(',');
                boxes.Add(new[] { int.Parse(parts[0]), int.Parse(parts[1]) });
            }
            return boxes;
        }

        /// <summary>The union's members who entered the world today.</summary>
        static int UnionDayLogins(UnionState union)
        {
            return union.Members.FindAll(member => member.EnteredOn == Today()).Count;
        }

        /// <summary>The reward boxes the role took today.</summary>
        static List<int> UnionBoxesTaken(RoleState role)
        {
            if (role.UnionBoxDay != Today())
            {
                role.UnionBoxDay = Today();
                role.UnionBoxes.Clear();
            }
            return role.UnionBoxes;
        }

        void OnUnionRewardBox(CGetUnionRewardBox782 msg)
        {
            int[] box = UnionRewardBoxes().Find(b => b[1] == msg.id);
            bool taken = false;
            lock (m_server.SocialLock)
            {
                taken = Role.Union != null && box != null && !UnionBoxesTaken(Role).Contains(box[1]) && UnionDayLogins(Role.Union) >= box[0];
            }
            if (taken)
            {
                UnionBoxesTaken(Role).Add(box[1]);
                GiveItem(box[1], 1);
            }
            Send(783, new SGetUnionRewardBox783 { id = msg.id, result = taken });
        }

        /// <summary>The unions that fought this one: the other sides of its union war's battles (no member killed, no goods or
        /// flag taken, as no role fights another here).</summary>
        void OnUnionRelationships(CUnionRelationshipMsg1090 msg)
        {
            var ret = new SUnionRelationshipMsg1091();
            lock (m_server.SocialLock)
            {
                if (Role.Union != null)
                {
                    foreach (UnionBattleCreateInfo record in Role.Union.WarRecords)
                    {
                        if (!ret.shipInfos.Exists(ship => ship.unionId == record.rightUnionId))
                        {
                            ret.shipInfos.Add(new UnionRelationshipInfo { unionId = record.rightUnionId, unionName = record.rightUnionName });
                        }
                    }
                }
            }
            Send(1091, ret);
        }

        /// <summary>A union's info by its id (a relationship row's detail); none for a union that is no more.</summary>
        void OnUnionInfoById(CRequestUnionInfoByIdMsg1130 msg)
        {
            var ret = new SResponseUnionInfoByIdMsg1131();
            lock (m_server.SocialLock)
            {
                UnionState union = m_server.Unions.Find(u => u.Id == msg.unionId);
                ret.unionInfo = union != null ? UnionInfoOf(union, Role) : null;
            }
            Send(1131, ret);
        }

        /// <summary>A new union's emblem: union_icon's first, in union_icon_color's first, marked with its name's first letter.</summary>
        static UnionHeadInfo NewUnionHead(string name)
        {
            return new UnionHeadInfo { floorId = Tables.Int(Tables.Rows("union_icon")[0], "id"), floorColor = Tables.Int(Tables.Rows("union_icon_color")[0], "id"), markName = name.Substring(0, 1) };
        }

        void OnUnionIcons(CRequestUnionIconOpenListMsg1691 msg)
        {
            var ret = new SResponseUnionIconOpenListMsg1692();
            foreach (Dictionary<string, string> icon in Tables.Rows("union_icon"))
            {
                if (Tables.Int(icon, "use_or_not") != 0)
                {
                    ret.unionIconOpenIds.Add(Tables.Int(icon, "id"));
                }
            }
            Send(1692, ret);
        }

        void OnChangeUnionIcon(CEditUnionFloorIconMsg1302 msg)
        {
            int cost = Tables.Int(Tables.Row("unionconfig", UnionConfigId), "reviseicon_spend");
            UnionState union = Role.Union;
            var ret = new SEditUnionFloorIconResultMsg1303();
            List<RoleState> members = new List<RoleState> { Role };
            lock (m_server.SocialLock)
            {
                if (union != null && union.Members[0] == Role && union.Money >= cost && !string.IsNullOrEmpty(msg.markName)
                    && Tables.Row("union_icon", msg.floorId) != null && Tables.Row("union_icon_color", msg.floorColorId) != null)
                {
                    union.Money -= cost;
                    union.Head = new UnionHeadInfo { floorId = msg.floorId, markName = msg.markName, floorColor = msg.floorColorId };
                    ret.result = true;
                    ret.headInfo = union.Head;
                    members = new List<RoleState>(union.Members);
                }
            }
            if (ret.result)
            {
                SendUnionFunds(union);
            }
            SendToEach(members, 1303, ret);
        }
    }
}
