/*
 * Models one antique collection theme: its id, a list of stage entries built from a server index
 * message, and a config row fetched by the theme id. Stage entries are keyed by collection id, and
 * AddAntiqueStageInfo refuses and logs a second entry with an id already present. A stage counts
 * as collected once its AntiqueItemInfo is set. GetCollectFinishNum counts those stages, while
 * IsCollectFinish also needs the stage count to reach the length of the template's achievement id
 * array. IsOpenCollect gates the theme on the player's level against the template's open level.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using message;
using LiteCommon;
using LiteExtra;

namespace RENLABEX.Game
{
    public class CAntiqueCollectThemeInfo
    {
        public int nThemeId
        {
            get { return m_nThemeId; }
        }

        /// <summary>
        /// The config row is looked up by nThemeId on the first read and cached; if the lookup
        /// fails, aData stays null and every later read tries the lookup again.
        /// </summary>
        public AntiqueCollectionListData Template
        {
            get
            {
                if (aData == null)
                {
                    AData<AntiqueCollectionListData>.Dict.TryGetValue(nThemeId, out aData);
                }
                return aData;
            }
        }

        public List<CAntiqueCollectionStageInfo> ltAntiqueCollectStageInfo
        {
            get { return m_ltAntiqueCollectStageInfo; }
        }

        private int m_nThemeId;//主题ID（阶段收藏ID） = Template.ID（索引ID）
        private AntiqueCollectionListData aData;

        private List<CAntiqueCollectionStageInfo> m_ltAntiqueCollectStageInfo = new List<CAntiqueCollectionStageInfo>();

        /// <summary>
        /// A null message leaves nThemeId at 0 and the stage list empty; otherwise each entry of
        /// info becomes one stage, in the message's order.
        /// </summary>
        public CAntiqueCollectThemeInfo(AntiqueCollectionIndexInfo antiqueCollectionIndexInfo)
        {
            if (antiqueCollectionIndexInfo == null)
            {
                return;
            }
            if (m_ltAntiqueCollectStageInfo != null)
            {
                m_ltAntiqueCollectStageInfo.Clear();
            }
            m_nThemeId = antiqueCollectionIndexInfo.id;
            if (antiqueCollectionIndexInfo.info != null)
            {
                for (int i = 0; i < antiqueCollectionIndexInfo.info.Count; i++)
                {
                    m_ltAntiqueCollectStageInfo.Add(new CAntiqueCollectionStageInfo(antiqueCollectionIndexInfo.info[i]));
                }
            }

        }

        /// <summary>
        /// 添加一条进阶信息
        /// </summary>
        public CAntiqueCollectionStageInfo AddAntiqueStageInfo(int nCollectId, AntiqueItemInfo antiqueItemInfo)
        {
            if (m_ltAntiqueCollectStageInfo == null)
            {
                m_ltAntiqueCollectStageInfo = new List<CAntiqueCollectionStageInfo>();
            }
            if (m_ltAntiqueCollectStageInfo != null)
            {
                // Returns the new stage on success, or null after logging when a stage with the
                // same collection id already exists.
                if (IsExistByCollectId(nCollectId) == false)
                {
                    CAntiqueCollectionStageInfo StageInfo = new CAntiqueCollectionStageInfo(nCollectId, antiqueItemInfo);
                    if (StageInfo != null)
                    {
                        m_ltAntiqueCollectStageInfo.Add(StageInfo);
                        return StageInfo;
                    }
                }
                else
                {
                    BLog.E("此位置已经收藏古董" + nCollectId);
                }
            }
            return null;
        }

        /// <summary>
        /// Scans the stages in order and compares CollectionId; an empty list gives false.
        /// </summary>
        private bool IsExistByCollectId(int nCollectrId)
        {
            if (m_ltAntiqueCollectStageInfo != null)
            {
                for (int i = 0; i < m_ltAntiqueCollectStageInfo.Count; i++)
                {
                    if (m_ltAntiqueCollectStageInfo[i].CollectionId == nCollectrId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 收藏的件数
        /// </summary>
        /// <returns></returns>
        public int GetCollectFinishNum()
        {
            // Null entries and stages without an AntiqueItemInfo are skipped, so only collected
            // stages are counted.
            int nCount = 0;
            if (m_ltAntiqueCollectStageInfo != null)
            {
                for (int i = 0; i < m_ltAntiqueCollectStageInfo.Count; i++)
                {
                    if (m_ltAntiqueCollectStageInfo[i] != null && m_ltAntiqueCollectStageInfo[i].AntiqueItemInfo != null)
                    {
                        nCount++;
                    }
                }
            }

            return nCount;
        }


        /// <summary>
        /// 是否完成
        /// </summary>
        public bool IsCollectFinish()
        {
            // nCount reaches the full stage count only when no non-null stage is uncollected,
            // because the first such stage returns false at once; null entries are counted too.
            int nCount = 0;

            if (m_ltAntiqueCollectStageInfo != null)
            {
                for (int i = 0; i < m_ltAntiqueCollectStageInfo.Count; i++)
                {
                    if (m_ltAntiqueCollectStageInfo[i] != null && m_ltAntiqueCollectStageInfo[i].AntiqueItemInfo == null)
                    {
                        return false;
                    }
                    nCount++;
                }
            }

            // Example: three stages, all collected, and a template with four achievement ids gives
            // 3 < 4, so the result is false; a missing template or array also gives false.
            if (Template == null || Template.arrAchievementIds == null || nCount < Template.arrAchievementIds.Length)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// 判断套装能不能
        /// </summary>
        /// <returns></returns>
        public bool IsOpenCollect()
        {
            // Without a config row the theme is treated as closed; otherwise the result is
            // whatever ComparisonLevel returns for the template's nOpenLevel.
            if (Template == null)
            {
                return false;
            }
            if (CGameMaster.Instance.MoudlePlay.RoleInfo.ComparisonLevel(Template.nOpenLevel))
            {
                return true;
            }
            return false;
        }
    }
}
