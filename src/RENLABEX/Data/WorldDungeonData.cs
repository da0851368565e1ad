/*
 * Holds one world dungeon row from the worlddungeon table and resolves its text and picture ids
 * into strings each time a property is read. Private converter classes named in the field
 * attributes parse entry-cost pairs and vector text, and the road points reuse the explore row's
 * vector converter. Each converter in this file gives a null result when its input is not a
 * string.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("worlddungeon")]
    public class WorldDungeonData : AData<WorldDungeonData>
    {
        #region 配置表参数

        //debug_name,
        [ADataAttribute.ParamProperty("name_debug")]
        public string strNameDebug;

        //名称
        [ADataAttribute.ParamProperty("name_id")]
        public int name_id;
        /// <summary>
        /// Resolved on every read by passing name_id to CTools.GetTextByStrID, and nothing is
        /// cached; des_id, rpdes_id and the three notice ids below follow the same pattern.
        /// </summary>
        public string strName
        {
            get
            {
                return CTools.GetTextByStrID(name_id);
            }
        }

        //描述
        [ADataAttribute.ParamProperty("des_id")]
        public int des_id;
        public string strDes
        {
            get
            {
                return CTools.GetTextByStrID(des_id);
            }
        }

        //领取奖励描述
        [ADataAttribute.ParamProperty("rpdes_id")]
        public int rpdes_id;
        public string strRpdes
        {
            get
            {
                return CTools.GetTextByStrID(rpdes_id);
            }
        }

        //图片id
        [ADataAttribute.ParamProperty("pic_id")]
        public int n_pic_id;
        /// <summary>
        /// Unlike the text properties, this one turns n_pic_id into a path through
        /// SourceData.GetSourcePath on each read.
        /// </summary>
        public string pic_id
        {
            get
            {
                return SourceData.GetSourcePath(n_pic_id);
            }
        }

        //会被追加的怪数组
        [ADataAttribute.ParamProperty("monster_add"), ADataAttribute.ConvertIntArrayProperty]
        public int[] arrMonsterAddList;

        //掉落展示道具组合
        [ADataAttribute.ParamProperty("show_drops"), ADataAttribute.ConvertIntArrayProperty]
        public int[] arrShowDropsID;

        //世界ID
        [ADataAttribute.ParamProperty("world_id")]
        public int nWorldId;

        //是否受限制
        [ADataAttribute.ParamProperty("show_lock")]
        public int nIsLock;

        //世界归属ID
        [ADataAttribute.ParamProperty("world_belong_id")]
        public int nWorldBelongId;

        //进入组织ID
        [ADataAttribute.ParamProperty("enter_organ_id")]
        public int nEnterOrganId;

        [ADataAttribute.ParamProperty("open_notice")]
        public int open_notice;
        public string txtOpenNotice
        {
            get
            {
                return CTools.GetTextByStrID(open_notice);
            }
        }

        [ADataAttribute.ParamProperty("close_notice")]
        public int close_notice;
        public string txtCloseNotice
        {
            get
            {
                return CTools.GetTextByStrID(close_notice);
            }
        }

        [ADataAttribute.ParamProperty("close_notice_end")]
        public int close_notice_end;
        public string txtCloseNoticeEnd
        {
            get
            {
                return CTools.GetTextByStrID(close_notice_end);
            }
        }

        //世界出生点
        [ADataAttribute.ParamProperty("player_start"), ConvertVector3Property]
        public Vector3 vecPlayerStart;

        [ADataAttribute.ParamProperty("icon_tag")]
        public int icon_tag;

        //副本总时长
        [ADataAttribute.ParamProperty("total_time")]
        public int nTotalTime;

        //副本开始等待时长（战斗前时间）
        [ADataAttribute.ParamProperty("protect_time")]
        public int nProtectTime;

        //进入副本人数
        [ADataAttribute.ParamProperty("enter_player")]
        public int nEnterPlayer;
        //进入副本位置
        [ADataAttribute.ParamProperty("enter_pos_clt"), ConvertVector3Property]
        public Vector3 vecEnterPosClt;


        //进入副本消耗
        //格式 I:N,I:N
        [ADataAttribute.ParamProperty("enter_cost"), ConvertEnterCostProperty]
        public EnterCost[] arrEnterCost;
        
        //玩法中NPC移动的路点统一开始点
        [ADataAttribute.ParamProperty("road_point_temp"), WorldExploreData.ConvertString2Vectors]
        public UnityEngine.Vector3[] arrRoadPoint;

        [ADataAttribute.ParamProperty("icon")]
        public int icon;                //头像

        [ADataAttribute.ParamProperty("icon_small")]
        public int icon_small;          //小头像

        [ADataAttribute.ParamProperty("worldportal_or_not")]
        public int worldportal_or_not;  //是否存在小地图传送门

        [ADataAttribute.ParamProperty("viewable_size")]
        public int viewable_size;       //显示传送门，配置多大距离开始显示

        #endregion

        /// <summary>
        /// True only when worldportal_or_not is exactly 1; a value of 0, 2 or anything else reads
        /// as false.
        /// </summary>
        public bool IsPortal
        {
            get
            {
                return worldportal_or_not == 1;
            }
        }

        #region 分割线----------------- Struct or Class -----------------

        /// <summary>
        /// 进入副本消耗数据
        /// </summary>
        public struct EnterCost
        {
            /// <summary>
            /// nId is the item id from the left side of an id:count pair, and nNumber is the count
            /// on the right.
            /// </summary>
            public int nId;
            public int nNumber;
        }

        private class ConvertMonsterAddProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                List<MonsterData> arrList = new List<MonsterData>();

                if (_Val.GetType() != typeof(System.String))
                {
                    return;
                }

                string[] arrMonsterString = ((string)_Val).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

                foreach (string strMonster in arrMonsterString)
                {
                    if (!string.IsNullOrEmpty(strMonster))
                    {
                        int nMonsterId = int.Parse(strMonster);

                        if (MonsterData.Dict.ContainsKey(nMonsterId))
                        {
                            arrList.Add(MonsterData.Dict[nMonsterId]);
                        }
                    }
                }

                _Obj = arrList.ToArray();
            }
        }

        /// <summary>
        /// Turns vector text for vecPlayerStart and vecEnterPosClt into a boxed Vector3; non-string
        /// input leaves the converted value null.
        /// </summary>
        private class ConvertVector3Property : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                if (_Val.GetType() != typeof(string))
                {
                    return;
                }
                // Zeroed first because a ref argument must be definitely assigned before the call;
                // the boxed result is stored whatever the parse writes into it.
                Vector3 v;
                v = Vector3.zero;
                OrganData.GetVector3ParamStatic((string)_Val, ref v);
                _Obj = v;
            }
        }

        /// <summary>
        /// Parses enter_cost text of the form id:count,id:count; for "1001:2,1002:5" it yields two
        /// entries, (1001, 2) and (1002, 5).
        /// </summary>
        private class ConvertEnterCostProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                List<EnterCost> arrList = new List<EnterCost>();

                // Non-string input returns null, while a string that has no usable pairs returns
                // an empty array.
                if (_Val.GetType() != typeof(System.String))
                {
                    return;
                }

                string[] arrIDPair = ((string)_Val).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

                foreach (string strPair in arrIDPair)
                {
                    string[] arrID = strPair.Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

                    // Pieces with fewer than two parts, such as "1001" or "1001:", are dropped,
                    // because the empty entry after the colon is removed; any third part is
                    // ignored.
                    if (arrID.Length >= 2)
                    {
                        // int.Parse throws on a non-numeric part, which ends the whole conversion
                        // instead of skipping that pair.
                        arrList.Add(new EnterCost() { nId = int.Parse(arrID[0]), nNumber = int.Parse(arrID[1]) });
                    }
                }

                _Obj = arrList.ToArray();
            }
        }
        #endregion
    }
}
