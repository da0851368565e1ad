// Stand-in of the game's servers: the role's titles: the list it owns (new until its window marks them seen, with their
// levels), wearing or taking off one of them (seen by the others in its map; wearing one finishes the achievement of it),
// and raising one a level for the items of its row's strengthen_itemconsum.
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>The client's title types (E_TitleType): 1 wears a title, 2 takes it off.</summary>
        const int TitleUse = 1;
        const int TitleRelease = 2;

        /// <summary>The titles the role owns, without a time limit (overTime 0), each seen (status 1) once the title window marked
        /// it so, else new (0).</summary>
        void EnteredTitles()
        {
            var ret = new STitleListMsg722();
            foreach (int id in Role.Titles)
            {
                var title = new TitleInfo();
                title.titleId = id;
                title.status = Role.SeenTitles.Contains(id) ? 1 : 0;
                title.lv = Role.TitleLevel(id);
                ret.titleInfo.Add(title);
            }
            Send(722, ret);
        }

        /// <summary>The title window's read mark (735 -> 736, which clears the client's new mark): the title of the id seen, or
        /// with 0 every title owned.</summary>
        void OnTitleSeen(CTitleRedInfoMsg735 msg)
        {
            Role.SeenTitles.UnionWith(Role.Titles.FindAll(id => msg.titleId == 0 || id == msg.titleId));
            Send(736, new STitleRedInfoMsg736 { result = true, titleId = msg.titleId });
        }

        /// <summary>Wearing a title the role owns, or taking off the one it wears; to the role and the others in its map.</summary>
        void OnTitleEquip(CTitleEquipMsg723 msg)
        {
            var ret = new STitleEquipMsgResult724();
            ret.titleId = msg.titleId;
            ret.type = msg.type;
            ret.userId = Role.Info.roleId;
            ret.result = Role.Titles.Contains(msg.titleId) && (msg.type == TitleUse || msg.type == TitleRelease && Role.WornTitle == msg.titleId);
            if (ret.result)
            {
                Role.WornTitle = msg.type == TitleUse ? msg.titleId : 0;
                if (msg.type == TitleUse)
                {
                    FinishAchievement(TitledAchievement);
                }
                SendToOthers(724, ret);
            }
            Send(724, ret);
        }

        /// <summary>
        /// Raising a title the role owns a level (2420): its row's strengthen_itemconsum ("level#item:count,…;…") names the
        /// items of the next level, which leave the bag (121), and the title takes that level (2421). A title at its last
        /// level, one not owned or the items short: result false, nothing changes.
        /// </summary>
        void OnTitleLevelUp(CUpTitleLvMsg2420 msg)
        {
            var ret = new SUpTitleLvResultMsg2421 { titleId = msg.titleId };
            int level = Role.TitleLevel(msg.titleId);
            Dictionary<string, string> row = Role.Titles.Contains(msg.titleId) ? Tables.Row("title", msg.titleId) : null;
            string next = row == null ? null : Array.Find(row["strengthen_itemconsum"].Split(';', StringSplitOptions.RemoveEmptyEntries),
                part => part.Split('#')[0] == (level + 1).ToString());
            ret.result = next != null && TakeItems(Tables.Costs(next.Substring(next.IndexOf('#') + 1)));
            if (ret.result)
            {
                Role.TitleLevels[msg.titleId] = level + 1;
            }
            ret.lv = Role.TitleLevel(msg.titleId);
            Send(2421, ret);
        }
    }
}
