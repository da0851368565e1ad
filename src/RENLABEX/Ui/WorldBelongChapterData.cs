/*
 * Pairs one world table row with one chapter table row.
 */
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class WorldBelongChapterData
    {
        public WorldData iWorldData;
        public ChapterData iChapterData;
    }
}
