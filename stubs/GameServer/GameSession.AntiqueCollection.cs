// Stand-in of the game's servers: the antique collection. The role's collection themes (the game's collectionlist, each
// with the antiquecollection rows of its achievement_id) come when it enters the world (SAntiqueCollectionListResultMsg475),
// with what the role has collected; each appraised genuine antique of the role that a theme's row needs (antique_need)
// and that it has not collected is a red point (SAntiqueRedPointMsg891 on entering, SAuthenticSuccessAntiqueRedPointMsg892
// once appraised), which lets the antiques frame's first tab collect it. An antique collected (CCollectAntiqueMsg469)
// leaves the bag (SDelAntiqueItemMsg466) for the theme's row (SCollectionAntiqueResultMsg470). The one-key sale
// (CAntiqueSellMsg864) sells the antiques of a model the role collected, and appraised fakes, of an antiquebase row with
// sail_permit: each leaves the bag (466) for its value in silver (antiqueconfig_clt's vlaue_to_silver).
using System.Collections.Generic;
using System.Globalization;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void EnteredAntiqueCollection()
        {
            var ret = new SAntiqueCollectionListResultMsg475();
            var points = new SAntiqueRedPointMsg891();
            foreach (Dictionary<string, string> row in Tables.Rows("collectionlist"))
            {
                var theme = new AntiqueCollectionIndexInfo();
                theme.id = Tables.Int(row, "id");
                List<AntiqueCollectionInfo> collected;
                if (Role.AntiqueThemes.TryGetValue(theme.id, out collected))
                {
                    theme.info.AddRange(collected);
                }
                ret.antiqueCollectionIndexInfo.Add(theme);
                foreach (AntiqueItemInfo antique in Role.Antiques)
                {
                    AntiqueRedPoint point = CollectPoint(theme.id, antique);
                    if (point != null)
                    {
                        points.redPoint.Add(point);
                    }
                }
            }
            Send(475, ret);
            Send(891, points);
        }

        /// <summary>The theme's row (antiquecollection id) that needs the antique and the role has not filled, or 0.</summary>
        int CollectionFor(int themeId, AntiqueItemInfo antique)
        {
            Dictionary<string, string> theme = Tables.Row("collectionlist", themeId);
            if (theme == null || antique.degree == null || antique.degree.result != 0 || antique.realOrFake != 0)
            {
                return 0;
            }
            List<AntiqueCollectionInfo> collected;
            Role.AntiqueThemes.TryGetValue(themeId, out collected);
            foreach (string id in theme["achievement_id"].Split(','))
            {
                Dictionary<string, string> row = Tables.Row("antiquecollection", int.Parse(id));
                if (row != null && row["antique_need"].Split(',')[0] == antique.itemModelId.ToString()
                    && (collected == null || !collected.Exists(c => c.collectionId == Tables.Int(row, "id"))))
                {
                    return Tables.Int(row, "id");
                }
            }
            return 0;
        }

        AntiqueRedPoint CollectPoint(int themeId, AntiqueItemInfo antique)
        {
            int collection = CollectionFor(themeId, antique);
            return collection == 0 ? null : new AntiqueRedPoint { indexId = themeId, collectionId = collection, antiqueId = antique.antiqueId };
        }

        /// <summary>An antique just appraised: a red point for each theme that can collect it.</summary>
        void AppraisedForCollection(AntiqueItemInfo antique)
        {
            foreach (Dictionary<string, string> row in Tables.Rows("collectionlist"))
            {
                AntiqueRedPoint point = CollectPoint(Tables.Int(row, "id"), antique);
                if (point != null)
                {
                    Send(892, new SAuthenticSuccessAntiqueRedPointMsg892 { redPoint = point });
                }
            }
        }

        void OnCollectAntique(CCollectAntiqueMsg469 msg)
        {
            AntiqueItemInfo antique = Role.Antiques.Find(a => a.antiqueId == msg.antiqueId);
            var ret = new SCollectionAntiqueResultMsg470();
            ret.antiqueId = msg.antiqueId;
            ret.bagType = msg.bagType;
            ret.collectionId = msg.collectionId;
            ret.indexId = msg.indexId;
            ret.success = antique != null && CollectionFor(msg.indexId, antique) == msg.collectionId;
            if (ret.success)
            {
                RemoveAntique(antique);
                List<AntiqueCollectionInfo> collected;
                if (!Role.AntiqueThemes.TryGetValue(msg.indexId, out collected))
                {
                    collected = new List<AntiqueCollectionInfo>();
                    Role.AntiqueThemes.Add(msg.indexId, collected);
                }
                collected.Add(new AntiqueCollectionInfo { collectionId = msg.collectionId, success = true, antiqueItemInfo = antique });
                ret.antiqueItemInfo = antique;
                ret.isAccomplish = collected.Count == Tables.Row("collectionlist", msg.indexId)["achievement_id"].Split(',').Length;
            }
            Send(470, ret);
        }

        void OnAntiqueSell(CAntiqueSellMsg864 msg)
        {
            List<string> ids = msg.antiqueIds.Count > 0 ? msg.antiqueIds : new List<string> { msg.antiqueId };
            float rate = float.Parse(Tables.Row("antiqueconfig_clt", 76010001)["vlaue_to_silver"], CultureInfo.InvariantCulture);
            foreach (string id in ids)
            {
                AntiqueItemInfo antique = Role.Antiques.Find(a => a.antiqueId == id);
                bool appraised = antique != null && antique.degree.result == 0;
                if (antique == null || Tables.Int(Tables.Row("antiquebase", antique.itemModelId), "sail_permit") == 0
                    || !(CollectedModel(antique.itemModelId) || appraised && antique.realOrFake == 1))
                {
                    continue;
                }
                RemoveAntique(antique);
                AddCoin(Silver, (int)(antique.visibleInfo.value * rate));
            }
        }

        bool CollectedModel(int model)
        {
            foreach (List<AntiqueCollectionInfo> collected in Role.AntiqueThemes.Values)
            {
                if (collected.Exists(c => c.antiqueItemInfo.itemModelId == model))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
