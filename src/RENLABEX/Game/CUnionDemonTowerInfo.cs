/*
 * Holds one war tower's organ id, level, scene and position, copied from a UnionWarFlagInfo
 * message, and resolves its DemonTowerData, WorldData and OrganData templates on demand. Each
 * template is looked up on first read and kept, so later reads skip the lookup.
 */
using RENLABEX.Data;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Game
{
    /// <summary>
    /// 战争Boss信息
    /// </summary>
    public class CUnionDemonTowerInfo
    {
        /// <summary>
        /// 工会机关，战争魔塔Id
        /// </summary>
        public int m_nOrganId;
        /// <summary>
        /// 战争魔塔等级
        /// </summary>
        public int m_nTowerLevel;
        /// <summary>
        /// 战争魔塔所在工会场景
        /// </summary>
        public int m_nTowerWorldId;
        /// <summary>
        /// 战争魔塔位置
        /// </summary>
        public Vector2 m_nTowerPos;

        private DemonTowerData _towerData;
        private WorldData _worldData;
        private OrganData _orginData;
        /// <summary>
        /// 战争魔塔构造
        /// </summary>
        /// <param name="info"></param>
        public CUnionDemonTowerInfo(UnionWarFlagInfo info)
        {
            m_nOrganId = info.id;
            m_nTowerLevel = info.warflagLevel;
            m_nTowerWorldId = info.worldId;
            // Only the x and y of the target position are kept.
            m_nTowerPos = new Vector2(info.targetPos.x, info.targetPos.y);
        }
        /// <summary>
        /// 战争魔塔数据
        /// </summary>
        public DemonTowerData TowerData
        {
            get
            {
                if (_towerData == null)
                {
                    // Linear scan for the first tower whose world_id matches the scene id. With no
                    // match the field stays null, and the whole table is scanned again on every
                    // read.
                    var enumDemonTower = AData<DemonTowerData>.Dict.GetEnumerator();
                    while (enumDemonTower.MoveNext())
                    {
                        if (enumDemonTower.Current.Value.world_id == m_nTowerWorldId)
                        {
                            _towerData = enumDemonTower.Current.Value;
                            break;
                        }
                    }
                }
                return _towerData;
            }
        }
        /// <summary>
        /// 战争魔塔世界场景
        /// </summary>
        public WorldData TowerWorldData
        {
            get
            {
                if (_worldData == null)
                {
                    // A miss leaves the field null, so the lookup repeats on the next read.
                    AData<WorldData>.Dict.TryGetValue(m_nTowerWorldId, out _worldData);
                    return _worldData;
                }
                return _worldData;
            }
        }
        /// <summary>
        /// 战争魔塔机关数据
        /// </summary>
        public OrganData TowerOrganData
        {
            get
            {
                if (_orginData == null)
                {
                    // Looked up by organ id, not by scene id.
                    AData<OrganData>.Dict.TryGetValue(m_nOrganId, out _orginData);
                    return _orginData;
                }
                return _orginData;
            }
        }
    }
}
