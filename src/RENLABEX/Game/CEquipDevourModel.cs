/*
 * Holds a read-only client copy of one equipment devour record: the equipment id, devour level,
 * experience, battle power and property bonuses, copied field by field from an EquipDevourModel
 * network message.
 */
using message;
using System.Collections.Generic;

namespace RENLABEX.Game
{
    public class CEquipDevourModel
    {
        private string equipId = string.Empty;
        private int level;
        private int exp;
        private int battlepower;
        private IList<EquipItemPropInfo> propList;

        /// <summary>
        /// Leaves every field at its default, so EquipId is empty, the numbers are 0 and PropList
        /// is null.
        /// </summary>
        public CEquipDevourModel() {
            
        }

        public CEquipDevourModel(EquipDevourModel msg)
        {
            equipId = msg.equipId;
            level = msg.level;
            exp = msg.exp;
            battlepower = msg.battlepower;
            // Only the list reference is stored, so PropList shares the message's list instead of
            // holding its own copy.
            propList = msg.prop;
        }

        public string EquipId { get { return equipId; } }
        /// <summary>
        /// 装备吞噬等级
        /// </summary>
        public int Level { get { return level; } }

        /// <summary>
        /// 装备吞噬经验
        /// </summary>
        public int Exp { get { return exp; } }

        /// <summary>
        /// 装备吞噬战力
        /// </summary>
        public int Battlepower { get { return battlepower; } }

        /// <summary>
        /// 装备吞噬属性加成
        /// </summary>
        public IList<EquipItemPropInfo> PropList { get { return propList; } }
    }
}
