/*
 * Groups the collection-theme entries of one stage and reports whether all of them are finished or
 * open. The constructor stores its first argument as nThemeStageLevel and copies any given
 * entries. AddCollectThemeInfo appends further entries. Template resolves the theme template from
 * the first entry's nThemeId and keeps it once found. Both checks pass only when every entry
 * passes. They return true for an empty list and false when the list is null.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 收藏某个主题特定等级
    /// </summary>
    public class UiAntiqueCollectThemeStage
    {
        /// <summary>
        /// 主题等级
        /// </summary>
        public int nThemeStageLevel { get; private set; }

        private AntiqueCollectionListData aData;

        /// <summary>
        /// 收藏主体等级列表
        /// </summary>
        public List<CAntiqueCollectThemeInfo> m_ltThemeStage;

        /// <summary>
        /// 主题模板数据
        /// </summary>
        public AntiqueCollectionListData Template {
            get
            {
                // Looks up only while nothing is cached and at least one entry exists. A missing
                // template leaves null and is retried on the next read.
                if (aData == null && m_ltThemeStage != null && m_ltThemeStage.Count > 0)
                {
                    AData<AntiqueCollectionListData>.Dict.TryGetValue(m_ltThemeStage[0].nThemeId, out aData);
                }
                return aData;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_nThemeID"></param>
        /// <param name="arrThemeStage"></param>
        public UiAntiqueCollectThemeStage(int _nThemeID, params CAntiqueCollectThemeInfo[] arrThemeStage)
        {
            this.nThemeStageLevel = _nThemeID;
            this.m_ltThemeStage = new List<CAntiqueCollectThemeInfo>();
            if(arrThemeStage.Length != 0)
            {                
                this.m_ltThemeStage.AddRange(arrThemeStage);
            }
        }

        /// <summary>
        /// 添加主题等级信息
        /// </summary>
        /// <param name="aInfo"></param>
        public void AddCollectThemeInfo(CAntiqueCollectThemeInfo aInfo)
        {
            // IndexOf compares with Equals, so an entry already in the list is not added again.
            if (this.m_ltThemeStage.IndexOf(aInfo) == -1)
            {
                this.m_ltThemeStage.Add(aInfo);
            }
        }

        /// <summary>
        /// 是否收集完成
        /// </summary>
        public bool IsCollectFinish()
        {
            // m_ltThemeStage is a public field, so it can be set to null after construction. In
            // that case both checks return false.
            if(this.m_ltThemeStage != null)
            {
                for(int i = 0; i < this.m_ltThemeStage.Count; ++i)
                {
                    if (!this.m_ltThemeStage[i].IsCollectFinish())
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否开启收集
        /// </summary>
        public bool IsOpenCollect()
        {
            if (m_ltThemeStage != null)
            {
                for (int i = 0; i < m_ltThemeStage.Count; ++i)
                {
                    if(!m_ltThemeStage[i].IsOpenCollect())
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
    }
}
