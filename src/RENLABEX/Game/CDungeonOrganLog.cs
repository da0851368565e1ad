/*
 * Keeps a two-level registry of organ entry points: CDungeonOrganLog maps dungeon ids to
 * CDungeonOrganModel, and each model maps organ ids to CDungeonOrganInfo while also keeping the
 * same objects in order of first addition. Adding an organ whose id is already present adds no
 * second entry; the stored instance takes the new icon and is returned. Lookups give null or false
 * for unknown dungeon or organ ids. Close on the log closes every model and empties its map, and a
 * closed model's collections are set to null.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using UnityEngine;
namespace RENLABEX.Game
{
	   // 副本的器官入口
    public class CDungeonOrganInfo
    {
        public int corganId;
        public SourceData cicon;
        public string name;
        public Vector2 cpos = Vector2.zero;

        public CDungeonOrganInfo(int _id, Vector2 _pos, SourceData _icon, string _name)
        {
            corganId = _id;
            cpos = _pos;
            cicon = _icon;
            name = _name;
        }

        /// <summary>
        /// Only the icon is copied, so the stored entry keeps the id, position and name it was
        /// first added with.
        /// </summary>
        public void SetDungeonOrganInfo(CDungeonOrganInfo info)
        {
            cicon = info.cicon;
        }
    }

    /// <summary>
    /// The dictionary and the list hold the same instances: the dictionary serves lookup by organ
    /// id, the list keeps the order of first addition.
    /// </summary>
    public class CDungeonOrganModel
    {
        public int corganId;

        private Dictionary<int, CDungeonOrganInfo> cOrganList = new Dictionary<int, CDungeonOrganInfo>();
        private List<CDungeonOrganInfo> m_OrganList = new List<CDungeonOrganInfo>();

        public CDungeonOrganModel(int _corganId)
        {
            corganId = _corganId;
        }

        /// <summary>
        /// 增加一组器官
        /// </summary>
        /// <param name="organ"></param>
        /// <returns></returns>
        public CDungeonOrganInfo AddDungeonOrgan(CDungeonOrganInfo organ)
        {
            // Both branches return the stored instance. Example: adding id 5 first with icon A,
            // then with icon B, leaves one entry that has icon B and the first call's position.
            if (!cOrganList.ContainsKey(organ.corganId))
            {
                m_OrganList.Add(organ);
                cOrganList.Add(organ.corganId, organ);
            }
            else
            {
                cOrganList[organ.corganId].SetDungeonOrganInfo(organ);
            }

            return cOrganList[organ.corganId];
        }

        /// <summary>
        /// 通过id获得组器官
        /// </summary>
        /// <param name="organid"></param>
        /// <returns></returns>
        public CDungeonOrganInfo GetDungeonOrgan(int organid)
        {
            if (!cOrganList.ContainsKey(organid))
            {
                return null;
            }

            return cOrganList[organid];
        }

        /// <summary>
        /// 器官的数组
        /// </summary>
        public List<CDungeonOrganInfo> OrganList
        {
            // Returns the model's own list, so changes made through it alter the model's order and
            // contents without updating the id dictionary.
            get { return m_OrganList; }
        }

        /// <summary>
        /// 有没有该Id的器官
        /// </summary>
        /// <param name="organid"></param>
        /// <returns></returns>
        public bool IsHasOrgan(int organid)
        {
            return cOrganList.ContainsKey(organid);
        }

        /// <summary>
        /// 清理
        /// </summary>
        public void Close()
        {
            // After Close both collections are null, so any later add, lookup or IsHasOrgan call
            // on this model throws NullReferenceException.
            if (null != cOrganList)
            {
                cOrganList.Clear();
                cOrganList = null;
            }

            if (null != m_OrganList)
            {
                m_OrganList.Clear();
                m_OrganList = null;
            }
        }
    }

	public class CDungeonOrganLog {

        private Dictionary<int, CDungeonOrganModel> m_DungeonOrgan = new Dictionary<int, CDungeonOrganModel>();

        /// <summary>
        /// 增加一个副本
        /// </summary>
        /// <param name="dungeonId"></param>
        public void AddDungeon(int dungeonId)
        {
            // A known dungeon id is left as it is, keeping its organs.
            if (!m_DungeonOrgan.ContainsKey(dungeonId))
            {
                m_DungeonOrgan.Add(dungeonId, new CDungeonOrganModel(dungeonId));
            }
        }

        /// <summary>
        /// 增加副本里面的器官 
        /// </summary>
        /// <param name="dungeonId"></param>
        /// <returns></returns>
        public CDungeonOrganInfo AddDungeonOrgan(int dungeonId, CDungeonOrganInfo organ)
        {
            // The model is created on demand, so AddDungeon does not have to be called first.
            if (!m_DungeonOrgan.ContainsKey(dungeonId))
            {
                m_DungeonOrgan.Add(dungeonId, new CDungeonOrganModel(dungeonId));
            }

            return m_DungeonOrgan[dungeonId].AddDungeonOrgan(organ);
        }
        
        /// <summary>
        /// 获得
        /// </summary>
        /// <param name="dungeonId"></param>
        /// <returns></returns>
        public CDungeonOrganModel GetDungeonModel(int dungeonId)
        {
            if (m_DungeonOrgan.ContainsKey(dungeonId))
            {
                return m_DungeonOrgan[dungeonId];
            }
            
            return null;
        }

        /// <summary>
        /// 通过副本的id和器官的Id获得器官
        /// </summary>
        /// <param name="dungeonId"></param>
        /// <param name="organid"></param>
        /// <returns></returns>
        public CDungeonOrganInfo GetDungeonInfo(int dungeonId, int organid)
        {
            if (!m_DungeonOrgan.ContainsKey(dungeonId))
            {
                return null;
            }

            return m_DungeonOrgan[dungeonId].GetDungeonOrgan(organid);
        }

        /// <summary>
        /// 判断副本中是否存在某个器官
        /// </summary>
        /// <param name="dungeonId"></param>
        /// <param name="organId"></param>
        /// <returns></returns>
        public bool IsHasDungeonOrgan(int dungeonId, int organId)
        {
            if (!m_DungeonOrgan.ContainsKey(dungeonId))
            {
                return false;
            }

            return m_DungeonOrgan[dungeonId].IsHasOrgan(organId);
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Close()
        {
            // Each model is closed before the map is cleared; the log itself stays usable, and
            // dungeons added later get fresh models.
            foreach (KeyValuePair<int, CDungeonOrganModel> m in m_DungeonOrgan)
            {
                if (null != m.Value)
                {
                    m.Value.Close();
                }
            }

            m_DungeonOrgan.Clear();
        }
	}
}
