// Stand-in of the game's servers: the chapters (chapter). The list that the chapter window asks for
// (CRequestChapterListMsg787) holds each chapter whose begin_level the role has reached (SResponseChapterListMsg788);
// the windows that reach here read no chapter rewards, so each is sent without any.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnRequestChapterList(CRequestChapterListMsg787 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SResponseChapterListMsg788();
            foreach (Dictionary<string, string> row in Tables.Rows("chapter"))
            {
                if (Role.Info.level >= Tables.Int(row, "begin_level"))
                {
                    ret.chapterDatas.Add(new ChapterDataInfo { chapterId = Tables.Int(row, "id") });
                }
            }
            Send(788, ret);
        }
    }
}
