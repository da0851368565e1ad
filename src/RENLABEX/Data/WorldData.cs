/*
 * Defines the row type for the "world" CSV table, loaded through AData<WorldData>, together with
 * the small types and cell converters it needs. Attributes tag each field with a column name, and
 * nested converter classes turn text cells into map markers, revive-cost lists and script arrays.
 * Properties resolve stored ids when they are read, giving a localized name, a SourceIntermData
 * record or a SourceData path. GetWorldMapConfig walks the loaded WorldData.Dict from a fixed
 * start id and builds world-map markers, which it keeps in a static cache after the first call.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Data
{
    /// <summary>
    /// Describes one marker on a map: type, position, how the position is read, icon path and extra
    /// integer parameters.
    /// </summary>
    public class MapComponetConfig
    {
        /// <summary>
        /// This initializer never takes effect, because the constructor always assigns strIconPath,
        /// which defaults to null, so Icon can return null when a caller passes no path.
        /// </summary>
        private string m_strIconPath = "";
        /// <summary>
        /// The constructor never sets this field, so Text stays empty until a caller uses the
        /// setter.
        /// </summary>
        private string m_strText = "";

        private E_MapComponetType m_eMapComponetType;
        private Vector2 m_v2Pos;
        private E_MapComponetPositionType m_ePosType;
        /// <summary>
        /// When a caller passes no trailing ints, C# supplies an empty params array, so Paras is
        /// empty rather than null in that case.
        /// </summary>
        private int[] m_arrParas;

        public E_MapComponetType MapComponetType
        {
            get { return m_eMapComponetType; }
        }

        public Vector2 V2Pos
        {
            get { return m_v2Pos; }
        }

        public E_MapComponetPositionType PosType
        {
            get { return m_ePosType; }
        }

        public string Icon
        {
            get
            {
                return m_strIconPath;
            }
        }

        /// <summary>
        /// The property returns the stored array itself, so any change a caller makes to an element
        /// is seen by every later reader of this config.
        /// </summary>
        public int[] Paras
        {
            get
            {
                return m_arrParas;
            }
        }

        public string Text
        {
            get
            {
                return m_strText;
            }
            set
            {
                m_strText = value;
            }
        }

        /// <summary>
        /// arrParas keeps the caller's params array as passed, so the converter below stores a
        /// single id or parameter here.
        /// </summary>
        public MapComponetConfig(E_MapComponetType eMapComponetType, Vector2 v2Pos, E_MapComponetPositionType ePosType, string strIconPath = null, params int[] arrParas)
        {
            m_eMapComponetType = eMapComponetType;
            m_v2Pos = v2Pos;
            m_ePosType = ePosType;
            m_strIconPath = strIconPath;
            m_arrParas = arrParas;
        }
    }

    /// <summary>
    /// Holds one item id and count pair, as produced by ReliveCostConvertProperty for the
    /// revive-cost columns.
    /// </summary>
    public class ReliveItemCost
    {
        public int itemId;
        public int itemCount;
    }

    /// <summary>
    /// Each ParamProperty attribute names the CSV column for its field, and further attributes such
    /// as the convert properties turn the text cell into arrays, vectors or objects.
    /// </summary>
    [System.Serializable]
    [CSVData("world")]
    public class WorldData : AData<WorldData>
    {
        [ADataAttribute.ParamProperty("name_debug")]
        public string name_debug;
        [ADataAttribute.ParamProperty("name_id")]
        public int name_id;
        [ADataAttribute.ParamProperty("name_pic_id")]
        public string name_pic_id = "";
        [ADataAttribute.ParamProperty("des_id")]
        public string des = "";
        [ADataAttribute.ParamProperty("rpdes_id")]
        public string rpdes = "";
        [ADataAttribute.ParamProperty("icon_id")]
        public string icon = "";
        /// <summary>
        /// The value comes from the event_level column and is exposed again under that name by the
        /// event_level property further down.
        /// </summary>
        [ADataAttribute.ParamProperty("event_level")]
        public int nNeedHonorLevel;
        [ADataAttribute.ParamProperty("level_enter_need")]
        public int nNeedLevel;
        [ADataAttribute.ParamProperty("type_id")]
        public int type_id;
        [ADataAttribute.ParamProperty("event_showdrop")]
        public int event_showdrop;


        private string m_strName;

        /// <summary>
        /// A name set at runtime takes precedence; an empty or null value falls back to the
        /// localized text for name_id.
        /// </summary>
        public string name
        {
            get
            {
                if (!string.IsNullOrEmpty(m_strName))
                {
                    return m_strName;
                }
                return CTools.GetTextByStrID(name_id);
            }
            set
            {
                m_strName = value;
            }
        }

        [ADataAttribute.ParamProperty("pass_grade")]
        public string pass_grade;

        /// <summary>
        /// The field holds the scene_id column, and the mod property resolves it against
        /// SourceIntermData.
        /// </summary>
        [ADataAttribute.ParamProperty("scene_id")]
        public int mod_id;                                     

        [ADataAttribute.ParamProperty("vision_length")]
        public int nWorldView;                                 
       
        [ADataAttribute.ParamProperty("stage_data")]
        public int stage_data;

        [ADataAttribute.ParamProperty("clt_pos_deviation"), ADataAttribute.ConvertFloatArrayProperty(1f)]
        public float[] arrCltPosDeviation;                             

        [ADataAttribute.ParamProperty("player_start_south")]
        [Vector3Convert]
        public Vector3 birthPosSouth = Vector3.zero;            //出生点 - 南方

        [ADataAttribute.ParamProperty("player_start_north")]
        [Vector3Convert]
        public Vector3 birthPosNorth = Vector3.zero;            //出生点 - 北方

        /// <summary>
        /// GetWorldMapConfig turns a row into a world-map marker only when this value is 1.
        /// </summary>
        [ADataAttribute.ParamProperty("world_type")]
        public int world_type;
        [ADataAttribute.ParamProperty("map_data")]
        public int map_data;
        [ADataAttribute.ParamProperty("explore_or_not")]
        public int explore_or_not;

        [ADataAttribute.ParamProperty("bgm")]
        public int nBgm;

        /// <summary>
        /// The path is looked up again on every read and is never stored.
        /// </summary>
        public string bgm
        {
            get
            {
                return SourceData.GetSourcePath(nBgm);
            }
        }
        [ADataAttribute.ParamProperty("world_type_display")]
        public int world_type_display;
        [ADataAttribute.ParamProperty("mountbase_allow")]
        public int mountbase_allow;                             //是否可以携带坐骑
        [ADataAttribute.ParamProperty("fjdx_fengshui")]
        public int fjdx_fengshui;

        [ADataAttribute.ParamProperty("wb_fengshui")]
        public int wb_fengshui;

        [ADataAttribute.ParamProperty("event_dorp")]
        [ItemBaseData.ConvertIdArrayProperty]
        public ItemBaseData[] event_dorps;                 //事件dorp

        [ADataAttribute.ParamProperty("treasure_pic")]
        public int treasure_pic;                           //藏宝图图片

        [ADataAttribute.ParamProperty("map_order")]
        public int nChapterWeight;

        [ADataAttribute.ParamProperty("collection")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] arrFindAcupointCollect;
        [ADataAttribute.ParamProperty("lingqi_des")]
        public int nFindAcupointOutPutDepict;
        [ADataAttribute.ParamProperty("physical_cost")]
        public int nFindAcupointNeedPhysical;
        [ADataAttribute.ParamProperty("can_look")]
        public int nCanLook; //是否能查看， 1->可查看 0->不可查看

        //////////////////////////////////////////////////////////////////////////
        //副本中复活字段
        //能否原地复活
        [ADataAttribute.ParamProperty("can_manual_nearby_restart")]
        public int nCanManualNearbyRelive;
        //原地复活时间
        [ADataAttribute.ParamProperty("nearby_restart_time")]
        public int nNearByReliveWaitTime;
        //原地复活消耗道具
        [ADataAttribute.ParamProperty("nearby_restart_cost"), ReliveCostConvertProperty]
        public List<ReliveItemCost> arrNearByReliveCost;
        //地图内复活消耗道具
        [ADataAttribute.ParamProperty("loca_restart_cost"), ReliveCostConvertProperty]
        public List<ReliveItemCost> arrCurPosReliveCost;

        //能否返回城里复活
        [ADataAttribute.ParamProperty("home_or_not")]
        public int nCanCityBackRelive;

        //打开地图方式（暂不使用）
        [ADataAttribute.ParamProperty("midmap")]
        public int n_midmap;

        //旧版用来区分图片大小(改为每张图片自己设置)
        [ADataAttribute.ParamProperty("default_scaling")]
        public int default_scaling;

        //客户端地图
        [ADataAttribute.ParamProperty("mappoints"), WorldData.ConvertMapComponetConfigArry]
        public MapComponetConfig[] mappoints;


        //npc数据
        [ADataAttribute.ParamProperty("map_npc"), ConvertIntArry]
        public int[] mapnpc;
        
        //坐标范围映射 //新版地图坐标系统客户端缩略图单位采用 36个像素等于 155个坐标offset

        [ADataAttribute.ParamProperty("coordinate_mapped"), ConvertFloatArry]
        public float[] coordinate_mapped;

        //进图loading背景
        [ADataAttribute.ParamProperty("background_loading")]
        public int n_background_loading;

        //图片id
        [ADataAttribute.ParamProperty("world_pic")]
        public int n_world_pic;

        //世界地图坐标
        // format <0,1> - <x,y>
        [ADataAttribute.ParamProperty("world_coordinate"), ConvertIntArry]
        public int[] world_coordinate;

        //动画播放
        [ADataAttribute.ParamProperty("movie_play")]
        public int n_movie_play;

        /// <summary>
        /// WorldScriptConvert fills this field, so it stays null when the cell is not a string;
        /// world_exit_script below is filled the same way.
        /// </summary>
        [ADataAttribute.ParamProperty("world_enter_script"), WorldScriptConvert]
        public Game.COprate[] world_enter_script;

        [ADataAttribute.ParamProperty("world_exit_script"), WorldScriptConvert]
        public Game.COprate[] world_exit_script;

        //客户端地图小地图位置偏移
        [ADataAttribute.ParamProperty("small_move")]
        public string small_move;

        [ADataAttribute.ParamProperty("small_scaling")]
        public float small_scalin;

        [ADataAttribute.ParamProperty("small_scaling_small")]
        public float small_scaling_small;
        [ADataAttribute.ParamProperty("small_scaling_big")]
        public float small_scaling_big;

        //跳转回此地图等级过低 跳转至 此等级归属哪个大地图
        [ADataAttribute.ParamProperty("smallpackagelv")]
        public int smallpackagelv;
        //是否开启战场
        [ADataAttribute.ParamProperty("is_battle_open")]
        public int is_battle_open;

        /// <summary>
        /// Shared cache for GetWorldMapConfig, built once and kept for the process lifetime.
        /// </summary>
        private static MapComponetConfig[] m_arrWorldMap;

        /// <summary>
        /// TryGetValue leaves DataMod null on a miss, so an unknown scene id gives null rather than
        /// throwing.
        /// </summary>
        public SourceIntermData mod
        {
            get
            {
                SourceIntermData DataMod = null;
                AData<SourceIntermData>.Dict.TryGetValue(mod_id, out DataMod);
                return DataMod;
            }
        }

        /// <summary>
        /// stage_data is kept as an id and turned into a path only when this property is read.
        /// </summary>
        public string aStageData
        {
            get
            {
                return SourceData.GetSourcePath(stage_data);
            }
        }

        /// <summary>
        /// This is a read-only alias for nNeedHonorLevel, the field loaded from the event_level
        /// column.
        /// </summary>
        public int event_level
        {
            get
            {
                return nNeedHonorLevel;
            }
        }
        /// <summary>
        /// Like bgm and aStageData, each of these four properties turns its stored id into a path
        /// through SourceData.GetSourcePath on every access.
        /// </summary>
        public string midmap
        {
            get { return SourceData.GetSourcePath(n_midmap); }
        }
        public string background_loading
        {
            get { return SourceData.GetSourcePath(n_background_loading); }
        }
        public string world_pic
        {
            get { return SourceData.GetSourcePath(n_world_pic); }
        }
        public string movie_play
        {
            get { return SourceData.GetSourcePath(n_movie_play); }
        }

        #region 地图位置偏移
        /// <summary>
        /// small_move must hold exactly two comma-separated numbers, e.g. "12.5,-3" gives
        /// (12.5,-3). Any other count gives zero; an unparsable part leaves that axis at 0.
        /// </summary>
        public Vector2 LittleMapOffset
        {
            get
            {
                // 用于地图偏移
                if (!string.IsNullOrEmpty(small_move))
                {
                    // RemoveEmptyEntries drops empty parts, so "5,,6" still counts as two parts
                    // and gives (5,6), while "5," leaves one part and gives zero.
                    string[] s1 = small_move.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    if (s1 != null && s1.Length == 2)
                    {                       
                        Vector2 v2 = Vector2.zero;
                        // The invariant culture makes '.' the decimal separator on any system
                        // locale, and a part that fails to parse sets that axis to 0.
                        float.TryParse(s1[0], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out v2.x);
                        float.TryParse(s1[1], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out v2.y);
                        return v2;
                    }                        
                }
                return Vector2.zero;
            }
        }

        #endregion

        #region ToString
        /// <summary>
        /// iId is inherited from AData, and name can be the localized text when no runtime name has
        /// been set.
        /// </summary>
        public override string ToString()
        {
            return iId + ": " + name + " - " + name_debug;
        }
        #endregion

        //世界地图配置
        public static MapComponetConfig[] GetWorldMapConfig()
        {
            // Once the cache is built, later calls return the same array instance, so callers
            // share it.
            if (m_arrWorldMap != null)
            {
                return m_arrWorldMap;
            }
            // Scans ids upward from this start id and stops at the first gap, so the ids must be
            // contiguous.
            int nStartId = 32000001;
            // The offset limit only ends the scan at a row whose world_type is not 1. For example,
            // if ids 32000001 to 32000150 all have type 1, all 150 are scanned, but a type-2 row
            // at offset 100 stops the loop there.
            int nMaxOffset = 100;
            List<MapComponetConfig> configList = new List<MapComponetConfig>();
            int nOffset = 0;
            WorldData data = null;
            // The loop also stops at the first id missing from Dict, whatever the offset.
            while (Dict.TryGetValue(nStartId + nOffset, out data))
            {
                // Only world_type 1 rows that have a world picture and at least two coordinates
                // become markers; the marker's parameter is the world id.
                if (data.world_type == 1)
                {
                    // world_pic here is the resolved path property, so the check is on the path
                    // GetSourcePath returns and not on the raw n_world_pic id.
                    if (!string.IsNullOrEmpty(data.world_pic) && data.world_coordinate != null && data.world_coordinate.Length >= 2)
                    {
                        // The integer coordinates become float components, and the marker uses
                        // E_Raw positions, unlike the E_Mapped markers built from mappoints cells.
                        Vector2 v2 = new Vector2(data.world_coordinate[0], data.world_coordinate[1]);
                        // The params argument gets the row's world id, so Paras[0] tells the
                        // consumer which world the marker opens.
                        MapComponetConfig item = new MapComponetConfig(E_MapComponetType.E_WorldMapComp, v2, E_MapComponetPositionType.E_Raw, data.world_pic, nStartId + nOffset);
                        configList.Add(item);
                    }
                }
                else if (nOffset >= nMaxOffset)
                {
                    break;
                }
                nOffset++;
            }
            // An empty result is still cached as an empty array, so the scan never runs again.
            m_arrWorldMap = configList.ToArray();
            // The returned array is the cached one, so it should be treated as read-only.
            return m_arrWorldMap;
        }

        /// <summary>
        /// Parses "icon,x,y,type,param;..." entries. Entries with fewer than five fields are
        /// skipped, an unknown icon id gives an empty path, and the result is null when no entry is
        /// valid.
        /// </summary>
        private class ConvertMapComponetConfigArry : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// _Obj is cleared first so that every early return leaves the field null.
            /// </summary>
            public override void To(object _Val,out object _Obj)
            {
                _Obj = null;
                List<MapComponetConfig> configList = new List<MapComponetConfig>();
                // Any cell that is not a string leaves the field null.
                if (_Val.GetType()!=typeof(System.String))
                {
                    return;
                }
                // RemoveEmptyEntries lets a trailing ';' or a doubled ';;' pass without creating
                // an empty entry.
                string[] arrMap = ((string)_Val).Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                for(int i=0;i<arrMap.Length;i++)
                {
                    // For example, "101,12.5,30,2,7" gives the path of SourceData 101, position
                    // (12.5,30), the type value 2 and Paras [7]. Fields after the fifth are
                    // ignored.
                    string[] s1 = arrMap[i].Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    if (s1 != null && s1.Length >= 5)
                    {
                        int iIconId = 0;
                        TryParseDataString.To(s1[0], out iIconId);
                        SourceData icondata = null;
                        // The icon is resolved here once, at load time, through SourceData.Dict,
                        // so the marker holds a path rather than an id.
                        AData<SourceData>.Dict.TryGetValue(iIconId, out icondata);
                        string strIconPath = "";
                        if (icondata != null)
                        {
                            strIconPath = icondata.SourcePath;
                        }
                        float fx = 0;
                        float fy = 0;
                        TryParseDataString.To(s1[1], out fx, true);
                        TryParseDataString.To(s1[2], out fy, true);
                        Vector2 v2 = new Vector2(fx, fy);
                        int type = 0;
                        TryParseDataString.To(s1[3], out type);
                        int iParam1 = 0;
                        TryParseDataString.To(s1[4], out iParam1);
                        // The integer in the type field is cast straight to the enum without a
                        // range check.
                        MapComponetConfig item = new MapComponetConfig((E_MapComponetType)type, v2, E_MapComponetPositionType.E_Mapped, strIconPath, iParam1);
                        configList.Add(item);
                    }
                }
                // When no entry is valid, the field is left null rather than an empty array, so
                // consumers must check for null.
                if(configList.Count>0)
                {
                    _Obj = configList.ToArray();
                }              
            }
        }

        public class ReliveCostConvertProperty : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Parses "id:count,id:count". "-1" means no cost and yields null.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                // Non-string cells and the "-1" marker both leave the field null.
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                //无值，则退出
                if (_Val as string == "-1")
                {
                    return;
                }
                // For example, "5001:2,5002:1" yields two costs in that order: item 5001 with
                // count 2, then item 5002 with count 1. An empty string splits into nothing and
                // yields an empty list, not null.
                string[] arrCosts = (_Val as string).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                List<ReliveItemCost> arrCostList = new List<ReliveItemCost>();
                for (int i = 0; i < arrCosts.Length; i++)
                {
                    // Each pair must contain a colon and two integers; int.Parse throws otherwise.
                    string[] arrCost = arrCosts[i].Split(':');
                    var arrCostInfo = new ReliveItemCost();
                    arrCostInfo.itemId = int.Parse(arrCost[0]);
                    arrCostInfo.itemCount = int.Parse(arrCost[1]);
                    arrCostList.Add(arrCostInfo);
                }
                // The list keeps the order of the pairs in the cell.
                _Obj = arrCostList;
            }
        }

        /// <summary>
        /// This converter feeds the world_enter_script and world_exit_script fields and does no
        /// parsing of its own.
        /// </summary>
        public class WorldScriptConvert : ADataAttribute.AConvertProperty
        {
            /// <summary>
            /// Non-string cells leave the script null; strings are handed to ScriptArrayConvert.
            /// </summary>
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (_Val is string)
                {
                    // The result of ScriptArrayConvert.To is stored directly, so this converter
                    // adds no checks of its own.
                    _Obj = ScriptArrayConvert.To(_Val as string);
                }
            }
        }
    }
}
