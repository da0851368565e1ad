/*
 * Defines the per-part map records, the JSON metadata each part carries and the bit helpers that
 * combine them, all stored under Data/Map in streaming assets. A map's .desc file holds its
 * MapDataMeta and the ids of its block (.bdesc/.bdata), safe (.sadesc/.sadata) and street
 * (.sdesc/.sdata) parts. MapDataCombine.Load reads the .desc and loads each linked part, and Save
 * writes every present part before the .desc. Block data has one byte per cell with one flag bit
 * per EAreaType, safe data packs the Safe bit of eight cells into each byte, and street data is a
 * uint array stored as raw bytes. SplitElement builds all of these in memory from a raw .data and
 * .json pair.
 */
namespace RENLABEX.Map
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using LiteCommon;

    using UnityEngine;

    /// <summary>
    /// 分离者，将现存的存档拆分成独立的块状文件，便于索引
    /// </summary>
    public partial class Spliter
    {
        /// <summary>
        /// 地图元数据基元
        /// </summary>
        public class MapDataMetaBase
        {
            /// <summary>
            /// Free text shown for a part; SplitElement sets it to the map id as text, and
            /// MapTools.SaveMetaDesc can replace it.
            /// </summary>
            public string label;
        }


        /// <summary>
        /// 地图元数据
        /// </summary>
        public class MapDataMeta : MapDataMetaBase
        {

            public int id;

            /// <summary>
            /// Id of the linked block part; SplitElement sets block_id, safe_id and street_id all
            /// to the map's own id, and 0 or below means no link when loading.
            /// </summary>
            public int block_id;

            public int safe_id;

            public int street_id;

            public LiteCommon.JsonVector3 client_axis;
            
            public LiteCommon.JsonVector3 client_size;

            public LiteCommon.JsonVector3 server_axis;

            public LiteCommon.JsonVector3 server_size;
            
            public MapData.Info.SpriteInfo[] sprites;

            public MapData.Info.SpriteInfo[] path;

            public MapData.Info.SpriteInfo[] points;

            //地图默认出生点索引
            public int road_point_index;

            //行走路线左右路线 0 = 左，1 = 右
            public int road_index;
        }

        /// <summary>
        /// 地图阻挡信息
        /// </summary>
        public class MapDataMetaBlock:MapDataMetaBase
        {

            /// <summary>
            /// Only the label and this size are read back by MapDataBlock.GetMeta.
            /// </summary>
            public LiteCommon.JsonVector3 server_size;
        }


        /// <summary>
        /// 安全区元数据
        /// </summary>
        public class MapDataMetaSafe : MapDataMetaBase
        {
            public LiteCommon.JsonVector3 server_size;
        }


        /// <summary>
        /// 街区元数据
        /// </summary>
        public class MapDataMetaStreet:MapDataMetaBase
        {
            public LiteCommon.JsonVector3 server_size;

            public MapData.Info.StreetInfo[] streets;
        }



        /// <summary>
        /// 安全区数据
        /// </summary>
        [System.Serializable]
        [DbTable("y_map_safe_area")]
        public class MapDataSafe
        {
            /// <summary>
            /// Id of this safe part and the number in its .sadesc/.sadata file names.
            /// </summary>
            [DbColumn(true)]
            public int id;

            [DbColumn(false)]
            [DbColumnAttribute.DbJsonConvert(typeof(MapDataMetaSafe))]
            public MapDataMetaSafe info;
            
            /// <summary>
            /// Packed form stored on disk: bit 7 - (i % 8) of byte i / 8 holds cell i.
            /// </summary>
            [DbColumn(false)]
            public byte[] safe_area;
            
            /// <summary>
            /// Unpacked form with one flag per cell; Save packs it into safe_area, so it must be
            /// set before saving.
            /// </summary>
            public bool[] data;

            /// <summary>
            /// Returns null when the .sadesc file is missing or does not parse to an object;
            /// otherwise it expects server_size (with x, y, z) and label keys. The invariant
            /// culture parses "1.5" the same way on every locale.
            /// </summary>
            public static MapDataMetaSafe GetMeta(int id)
            {
                if (!File.Exists(Application.streamingAssetsPath + "/" + "Data/Map/" + id + ".sadesc"))
                    return null;

                var proJson = LiteExtra.File.JSON.ReadFile("Data/Map/" + id + ".sadesc");
                var proObj = fastJSON.JSON.Parse(proJson) as IDictionary<string, object>;
                if (proObj != null)
                {
                    MapDataMetaSafe info = new MapDataMetaSafe();
                    var item = proObj["server_size"] as IDictionary<string, object>;
                    info.server_size.x = Convert.ToSingle(item["x"], System.Globalization.CultureInfo.InvariantCulture);
                    info.server_size.y = Convert.ToSingle(item["y"], System.Globalization.CultureInfo.InvariantCulture);
                    info.server_size.z = Convert.ToSingle(item["z"], System.Globalization.CultureInfo.InvariantCulture);
                    info.label = Convert.ToString(proObj["label"]);
                    return info;
                }

                return null;
            }

            /// <summary>
            /// The data path is read relative to streaming assets, while the meta comes from
            /// GetMeta by the same id.
            /// </summary>
            public void Load()
            {
                safe_area = LiteExtra.File.GZip.Read("/" + "Data/Map/" + id + ".sadata", false);
                info = GetMeta(id);
            }

            /// <summary>
            /// Packs data into safe_area and writes the .sadata file and then the .sadesc built
            /// from info.
            /// </summary>
            public void Save()
            {
                /// byte安全标记
                int blockLength = (int)System.Math.Ceiling(data.Length / 8f);

                safe_area = new byte[blockLength];
                for (int i = 0; i < blockLength; i++)
                {
                    int bigi = i * 8;
                    byte safeByte = 0;

                    //每8位数据取1byte长度
                    for (int j = 0; j < 8; j++)
                    {
                        int globali = bigi + j;
                        if (globali < data.Length)
                        {
                            // Subtraction binds tighter than the shift, so cell j goes to bit 7 -
                            // j, most significant first. With 10 cells, cell 0 sets 0x80 in byte 0
                            // and cell 9 sets 0x40 in byte 1; the six unused low bits of byte 1
                            // stay 0.
                            safeByte |= (byte)((Convert.ToByte(data[globali]) << 8 - j - 1));
                        }
                    }
                    safe_area[i] = safeByte;
                }

                // The data file is written through the full streaming-assets path, and the meta
                // through the relative "/Data/Map" path below.
                LiteExtra.File.GZip.Write(Application.streamingAssetsPath + "/" + "Data/Map/" + id + ".sadata", safe_area, true);




                ///写入Meta文件
                string jsonMeta = fastJSON.JSON.ToJSON(info);
                LiteExtra.File.JSON.WriteFile("/" + "Data/Map/" + id + ".sadesc", jsonMeta);
            }


        }

        /// <summary>
        /// 地图工具定义
        /// </summary>
        public static class MapTools
        {
            #region EAreaType

            public enum EAreaType
            {
                /// <summary>
                /// Bit positions used by Set and Get: Block is bit 0 and Safe bit 1, which is the
                /// mask 2 that MapDataBlock.ExportSafe tests.
                /// </summary>
                Block = 0,  //阻挡信息
                Safe = 1,   //安全区
                NotRecommendPass = 2,   //不推荐通过区域
                Area4 = 3,  //保留
                Area5 = 4,  //保留
                Area6 = 5,  //保留
                Area7 = 6,  //保留
                ShowAll = 7,    //展示全部
            }
            #endregion

            #region byte类区域设置方法

            /// <summary>
            /// 将指定区域碰撞设置为可通过
            /// </summary>
            /// <param name="_Origin">初始数据源</param>
            /// <param name="_Area">区域</param>
            /// <param name="_Value">值</param>
            /// <returns>设置结果</returns>
            public static byte Set(byte _Origin, EAreaType _Area, bool _Value)
            {
                // Clears the area's bit and ORs in the new value. For origin 5 (0b101) with Safe
                // and true: clearing bit 1 keeps 5, and OR 0b010 gives 7.
                return (byte)((((_Value ? (byte)1 : (byte)0) << (int)_Area) | (_Origin & ~((byte)(1 << (int)_Area)))));
            }


            /// <summary>
            /// 获取指定区域碰撞设置为可通过
            /// </summary>
            /// <param name="_Origin">初始数据源</param>
            /// <param name="_Area">区域</param>
            /// <returns>设置结果</returns>
            public static bool Get(byte _Origin, EAreaType _Area)
            {
                // Masks the area's bit and shifts it down to bit 0, so the result is true only
                // when that bit is set.
                return (((_Origin & ((byte)(1 << (int)_Area)))) >> (int)_Area) == 1;
            }



            /// <summary>
            /// 设置超低精度偏移量的值
            /// </summary>
            /// <param name="_Origin">原始数据</param>
            /// <param name="_Offset">偏移量</param>
            /// <param name="_Value">要设置的值</param>
            /// <param name="_ThrowException">是否抛出异常</param>
            /// <returns>设置结果</returns>
            public static byte Set(byte _Origin, int _Offset, bool _Value, bool _ThrowException = false)
            {
                // Only offsets 0 to 3 are accepted. Outside that range the origin comes back
                // unchanged, or an ArgumentOutOfRangeException is thrown when _ThrowException is
                // true.
                if (_Offset < 0 || _Offset >= 4)
                {
                    if (_ThrowException)
                    {
                        throw new System.ArgumentOutOfRangeException("Range is 0 ~ " + sizeof(byte));
                    }
                    return _Origin;
                }
                // Same clear-then-OR step as the EAreaType overload: origin 0b1111 with offset 2
                // and false gives 0b1011.
                return (byte)((((_Value ? (byte)1 : (byte)0) << _Offset) | (_Origin & ~((byte)(1 << _Offset)))));
            }


            /// <summary>
            /// 获取数据
            /// </summary>
            /// <param name="_Origin">值的对比源</param>
            /// <param name="_Offset">偏移量</param>
            /// <param name="_ThrowException">是否抛出异常</param>
            /// <returns>返回结果</returns>
            public static bool Get(byte _Origin, int _Offset, bool _ThrowException = false)
            {
                // Offsets outside 0 to 3 read as false unless _ThrowException asks for an
                // exception.
                if (_Offset < 0 || _Offset >= 4)
                {
                    if (_ThrowException)
                    {
                        throw new System.ArgumentOutOfRangeException("Range is 0 ~ " + sizeof(byte));
                    }
                    return false;
                }
                return (((_Origin & ((uint)(1 << _Offset)))) >> _Offset) == 1;
            }


            /// <summary>
            /// 设置最低精度偏移量的值
            /// </summary>
            /// <param name="_Origin">原始数据</param>
            /// <param name="_Offset">偏移量</param>
            /// <param name="_Value">要设置的值</param>
            /// <param name="_ThrowException">是否抛出异常</param>
            /// <returns>设置结果</returns>
            public static uint Set(uint _Origin, int _Offset, bool _Value, bool _ThrowException = false)
            {
                // Offsets 0 to 15 are accepted here, so only the low 16 bits of the uint can be
                // changed.
                if (_Offset < 0 || _Offset >= 16)
                {
                    if (_ThrowException)
                    {
                        throw new System.ArgumentOutOfRangeException("Range is 0 ~ " + sizeof(uint));
                    }
                    return _Origin;
                }
                return (uint)((_Value ? (uint)1 : (uint)0) << _Offset) | (_Origin & ~((uint)(1 << _Offset)));
            }


            /// <summary>
            /// 获取数据
            /// </summary>
            /// <param name="_Origin">值的对比源</param>
            /// <param name="_Offset">偏移量</param>
            /// <param name="_ThrowException">是否抛出异常</param>
            /// <returns>返回结果</returns>
            public static bool Get(uint _Origin, int _Offset, bool _ThrowException = false)
            {
                // Same 0 to 15 limit as the uint Set; the mask is built as a ulong before the
                // comparison.
                if (_Offset < 0 || _Offset >= 16)
                {
                    if (_ThrowException)
                    {
                        throw new System.ArgumentOutOfRangeException("Range is 0 ~ " + sizeof(uint));
                    }
                    return false;
                }
                return ((_Origin & ((ulong)1 << _Offset)) >> _Offset) == 1;
            }


            /// <summary>
            /// 将坐标转换成整数类型
            /// </summary>
            /// <param name="_Pos">坐标点</param>
            public static UnityEngine.Vector3 ConvertToInteger(UnityEngine.Vector3 _Pos)
            {
                // The (int) cast truncates toward zero, so (2.9, -1.7, 0.4) becomes (2, -1, 0).
                return new Vector3((int)_Pos.x, (int)_Pos.y, (int)_Pos.z);
            }


            /// <summary>
            /// 将坐标转换成整数类型
            /// </summary>
            /// <param name="_Pos">坐标点</param>
            public static void ConvertToInteger(ref UnityEngine.Vector3 _Pos)
            {
                // Same truncation as the overload above, applied in place to the caller's vector.
                _Pos.Set((int)_Pos.x, (int)_Pos.y, (int)_Pos.z);
            }

            #endregion


            /// <summary>
            /// 获取元信息
            /// </summary>
            public static MapDataMetaBase GetMeta(int id, string ext)
            {
                // ext is passed without the dot, for example "bdesc". Only the label is read, and
                // null comes back when the file does not parse to an object.
                var proJson = LiteExtra.File.JSON.ReadFile("Data/Map/" + id + "." + ext);
                var proObj = fastJSON.JSON.Parse(proJson) as IDictionary<string, object>;
                if (proObj != null)
                {
                    MapDataMetaBase info = new MapDataMetaBase();
                    info.label = Convert.ToString(proObj["label"]);
                    return info;
                }
                return null;
            }


            /// <summary>
            /// 保存元信息
            /// </summary>
            public static bool SaveMetaDesc(int id, string strExt, string label)
            {
                // Any exception from reading, parsing or writing makes the method return false.
                // The label is replaced only when the file parses to an object, and the file is
                // then written back as a whole.
                try
                {
                    string path = "Data/Map/" + id + "." + strExt;
                    var proJson = LiteExtra.File.JSON.ReadFile(path);
                    var proObj = fastJSON.JSON.Parse(proJson) as IDictionary<string, object>;
                    if (proObj != null)
                    {
                        proObj["label"] = label;
                    }

                    LiteExtra.File.JSON.WriteFile(path, fastJSON.JSON.ToJSON(proObj));
                }
                catch (System.Exception)
                {
                    return false;
                }


                return true;
            }

        }


        /// <summary>
        /// 地图阻挡数据
        /// </summary>
        [System.Serializable]
        [DbTable("y_map_block")]
        public class MapDataBlock
        {
            /// <summary>
            /// Id of this block part and the number in its .bdesc/.bdata file names.
            /// </summary>
            [DbColumn(true)]
            public int id;

            [DbColumn(false)]
            [DbColumnAttribute.DbJsonConvert(typeof(MapDataMetaBlock))]
            public MapDataMetaBlock info;
            
            /// <summary>
            /// One byte per cell, holding the EAreaType flag bits; the Safe bit can be merged in
            /// from a MapDataSafe.
            /// </summary>
            [DbColumn(false)]
            public byte[] blocks;

            /// <summary>
            /// Unlike MapDataSafe.GetMeta, this does not check that the file exists first. It
            /// expects server_size and label keys when the file parses.
            /// </summary>
            public static MapDataMetaBlock GetMeta(int id)
            {
                var proJson = LiteExtra.File.JSON.ReadFile("Data/Map/" + id + ".bdesc");
                var proObj = fastJSON.JSON.Parse(proJson) as IDictionary<string, object>;
                if (proObj != null)
                {
                    MapDataMetaBlock info = new MapDataMetaBlock();
                    var item = proObj["server_size"] as IDictionary<string, object>;
                    info.server_size.x = Convert.ToSingle(item["x"], System.Globalization.CultureInfo.InvariantCulture);
                    info.server_size.y = Convert.ToSingle(item["y"], System.Globalization.CultureInfo.InvariantCulture);
                    info.server_size.z = Convert.ToSingle(item["z"], System.Globalization.CultureInfo.InvariantCulture);
                    info.label = Convert.ToString(proObj["label"]);
                    return info;
                }
                return null;
            }

            public void Load()
            {
                blocks = LiteExtra.File.GZip.Read("/" + "Data/Map/" + id + ".bdata", false);
                info = GetMeta(id);
            }


            public void Save()
            {
                // A null blocks array is written as an empty one, so a .bdata file is always
                // produced.
                string path = Application.streamingAssetsPath + "/" + "Data/Map/" + id + ".bdata";
                if (blocks == null)
                    blocks = new byte[0];
                LiteExtra.File.GZip.Write(path, blocks, true);


                string jsonMeta = fastJSON.JSON.ToJSON(info);
                LiteExtra.File.JSON.WriteFile("/" + "Data/Map/" + id + ".bdesc", jsonMeta);
            }

            /// <summary>
            /// 将两种数据融合存储
            /// </summary>
            public void MergeSafe(byte[] safe)
            {
                MergeSafe(blocks, safe);
            }

            /// <summary>
            /// 将两种数据合并存储
            /// </summary>
            public static void MergeSafe(byte[] data, byte[] safe)
            {
                // Unpacks the MapDataSafe layout, so cell i reads bit 7 - (i % 8) of safe[i / 8].
                // safe needs at least ceil(data.Length / 8) bytes. Either array being null leaves
                // data untouched.
                if (data == null || safe == null)
                    return;
                for (int i = 0; i < data.Length; i++)
                {
                    var bigI = i / 8;
                    var smlI = i % 8;

                    // Example: cell 9 reads safe[1] shifted right by 6, and only bit 1 of data[9]
                    // changes; its other flags stay as they were.
                    data[i] = Spliter.MapTools.Set(data[i], Spliter.MapTools.EAreaType.Safe, ((((safe[bigI] >> (8 - smlI - 1)) & 1) > 0)));

                }
            }

            /// <summary>
            /// 将两种数据合并存储
            /// </summary>
            public static void MergeSafe(byte[] data, bool[] safe)
            {
                if (data == null || safe == null)
                    return;
                // When the lengths differ, nothing is changed and no error is reported.
                if (data.Length != safe.Length)
                    return;
                for (int i = 0; i < data.Length; i++)
                {
                    data[i] = Spliter.MapTools.Set(data[i], Spliter.MapTools.EAreaType.Safe, safe[i]);
                }
            }


            /// <summary>
            /// 导出安全区域
            /// </summary>
            public bool[] ExportSafe()
            {
                return ExportSafe(blocks);
            }


            /// <summary>
            /// 导出安全区域
            /// </summary>
            public static bool[] ExportSafe(byte[] data)
            {
                // Returns one flag per cell, or null for null input.
                if (data == null)
                    return null;
                bool[] ret = new bool[data.Length];
                for (int i = 0; i < data.Length; i++)
                {
                    // Mask 2 is the Safe bit (1 << 1): a cell byte of 3 gives true and a byte of 1
                    // gives false.
                    ret[i] = (data[i] & 2) > 0;
                }
                return ret;
            }
        }


        /// <summary>
        /// 地图街区数据
        /// </summary>
        [System.Serializable]
        public class MapDataStreet
        {
            public int id;

            public MapDataMetaStreet info;

            /// <summary>
            /// Holds the raw bytes of the .sdata file reinterpreted as uints, with no conversion of
            /// the values.
            /// </summary>
            public uint[] street_data;

            /// <summary>
            /// Missing keys in the .sdesc are skipped one by one; if the file does not parse to an
            /// object, info is left as it was.
            /// </summary>
            public void Load()
            {
                var proJson = LiteExtra.File.JSON.ReadFile("/" + "Data/Map/" + id + ".sdesc");
                var proObj = fastJSON.JSON.Parse(proJson) as IDictionary<string, object>;
                if (proObj != null)
                {
                    info = new MapDataMetaStreet();
                    if (proObj.ContainsKey("server_size"))
                    {
                        info.server_size.FromJSONObject(proObj["server_size"]);
                    }

                    if (proObj.ContainsKey("streets"))
                    {
                        info.streets = MapData.Info.StreetInfo.FromJSONArray(proObj["streets"]);
                    }

                    if (proObj.ContainsKey("label"))
                    {
                        info.label = Convert.ToString(proObj["label"]);
                    }
                }


                byte[] array = LiteExtra.File.GZip.Read("/" + "Data/Map/" + id + ".sdata", false);
                // The byte count must be a multiple of 4: 12 bytes give 3 uints. Otherwise an
                // error is logged and street_data keeps its earlier value.
                if (array != null && array.Length % 4 == 0)
                {
                    street_data = new uint[array.Length / 4];
                    // Buffer.BlockCopy copies raw bytes, so each uint takes its bytes in the
                    // machine's native byte order.
                    System.Buffer.BlockCopy(array, 0, street_data, 0, array.Length);
                }
                else
                {
                    LiteCommon.BLog.E("Map Street Data Load Fail!!!" + id);
                }
            }

            public void Save()
            {
                // A null street array becomes empty, so a .sdata file is always written.
                if (street_data == null)
                    street_data = new uint[0];
                // Four bytes per uint: 3 values give a 12-byte array, copied back in the same
                // native order that Load uses.
                byte[] streetArray = new byte[street_data.Length * 4];
                System.Buffer.BlockCopy(street_data, 0, streetArray, 0, streetArray.Length);


                LiteExtra.File.GZip.Write(Application.streamingAssetsPath + "/" + "Data/Map/" + id + ".sdata", streetArray, true);




                string jsonMeta = fastJSON.JSON.ToJSON(info);
                LiteExtra.File.JSON.WriteFile("/" + "Data/Map/" + id + ".sdesc", jsonMeta);
            }
        }





        /// <summary>
        /// 地图元数据集合
        /// </summary>
        [DbTable("y_map_data")]
        public class MapDataCombine
        {
            [DbColumn(true)]
            public int id;
            
            [DbColumn(false)]
            [DbColumnAttribute.DbJsonConvert(typeof(MapDataMeta))]
            public MapDataMeta info;

            /// <summary>
            /// Loaded by Load when block_id is positive; the block, safe and street properties
            /// expose these fields.
            /// </summary>
            private MapDataBlock _block;

            private MapDataSafe _safe;

            public MapDataStreet _street;


            /// <summary>
            /// 获取外链元数据
            /// </summary>
            public static ExternalLink GetExternal(int id)
            {

                // Reads only the three link ids from a map's .desc. An id of 0 or below, or a file
                // that does not parse to an object, gives null.
                if (id <= 0)
                {
                    return null;
                }
                var proJson = LiteExtra.File.JSON.ReadFile("/" + "Data/Map/" + id + ".desc");
                var proObj = fastJSON.JSON.Parse(proJson) as IDictionary<string, object>;
                if (proObj != null)
                {
                    ExternalLink info = new ExternalLink();
                    info.id = id;
                    if (proObj.ContainsKey("block_id"))
                    {
                        info.block_id = Convert.ToInt32(proObj["block_id"]);
                    }

                    if (proObj.ContainsKey("safe_id"))
                    {
                        info.safe_id = Convert.ToInt32(proObj["safe_id"]);
                    }

                    if (proObj.ContainsKey("street_id"))
                    {
                        info.street_id = Convert.ToInt32(proObj["street_id"]);
                    }
                    // Keys that are absent leave the link at 0, which callers read as no linked
                    // part.
                    return info;
                }
                return null;
            }


            public void Load()
            {
                // Ids of 0 or below load nothing, and info stays null.
                if (id <= 0)
                {
                    return;
                }


                var proJson = LiteExtra.File.JSON.ReadFile("/" + "Data/Map/" + id + ".desc");
                var proObj = fastJSON.JSON.Parse(proJson) as IDictionary<string, object>;
                if (proObj != null)
                {
                    info = new MapDataMeta();
                    if (proObj.ContainsKey("label"))
                    {
                        info.label = Convert.ToString(proObj["label"]);
                    }

                    if (proObj.ContainsKey("id"))
                    {
                        info.id = Convert.ToInt32(proObj["id"]);
                    }

                    if (proObj.ContainsKey("client_axis"))
                    {
                        info.client_axis.FromJSONObject(proObj["client_axis"]);
                    }

                    if (proObj.ContainsKey("client_size"))
                    {
                        info.client_size.FromJSONObject(proObj["client_size"]);
                    }

                    if (proObj.ContainsKey("server_axis"))
                    {
                        info.server_axis.FromJSONObject(proObj["server_axis"]);
                    }

                    if (proObj.ContainsKey("server_size"))
                    {
                        info.server_size.FromJSONObject(proObj["server_size"]);
                    }

                    if (proObj.ContainsKey("sprites"))
                    {
                        info.sprites = MapData.Info.SpriteInfo.FromJSONArray(proObj["sprites"]);
                    }

                    if (proObj.ContainsKey("path"))
                    {
                        info.path = MapData.Info.SpriteInfo.FromJSONArray(proObj["path"]);
                    }

                    if (proObj.ContainsKey("points"))
                    {
                        info.points = MapData.Info.SpriteInfo.FromJSONArray(proObj["points"]);
                    }

                    // Missing road_point_index and road_index default to 0.
                    if (proObj.ContainsKey("road_point_index"))
                    {
                        info.road_point_index = Convert.ToInt32(proObj["road_point_index"]);
                    }
                    else
                    {
                        info.road_point_index = 0;
                    }
                    if (proObj.ContainsKey("road_index"))
                    {
                        info.road_index = Convert.ToInt32(proObj["road_index"]);
                    }
                    else
                    {
                        info.road_index = 0;
                    }

                    //获取附属数据
                    if (proObj.ContainsKey("block_id"))
                    {
                        info.block_id = Convert.ToInt32(proObj["block_id"]);
                    }

                    if (proObj.ContainsKey("safe_id"))
                    {
                        info.safe_id = Convert.ToInt32(proObj["safe_id"]);
                    }

                    if (proObj.ContainsKey("street_id"))
                    {
                        info.street_id = Convert.ToInt32(proObj["street_id"]);
                    }


                    //根据外链信息加载附属数据

                    if (info.block_id > 0)
                    {
                        this._block = new MapDataBlock();
                        this._block.id = info.block_id;
                        this._block.Load();
                    }

                    if (info.safe_id > 0)
                    {
                        this._safe = new MapDataSafe();
                        this._safe.id = info.safe_id;
                        this._safe.Load();
                    }

                    if (info.street_id > 0)
                    {
                        this._street = new MapDataStreet();
                        this._street.id = info.street_id;
                        this._street.Load();
                    }
                }
            }




            /// <summary>
            /// 保存已对防撞数据
            /// </summary>
            public void Save()
            {
                // Each present part is saved before the .desc. A part left null writes nothing,
                // and its files on disk are left as they were.
                if (block != null)
                {
                    block.Save();
                }

                if (safe != null)
                {
                    safe.Save();
                }

                if (street != null)
                {
                    street.Save();
                }


                string json = fastJSON.JSON.ToJSON(info);
                // FileMode.Create truncates any existing .desc, and the JSON is encoded with the
                // GBK encoder rather than the JSON file helper.
                FileStream file = File.Open(Application.streamingAssetsPath + "/" + "Data/Map/" + id + ".desc", FileMode.Create);
                byte[] byteDatabase = GBKEncoding.GBKEncoder.ToBytes(json);
                file.Write(byteDatabase, 0, byteDatabase.Length);
                file.Close();
            }


            public MapDataBlock block { get { return _block; } set { _block = value; } }
            public MapDataSafe safe { get { return _safe; } set { _safe = value; } }
            public MapDataStreet street { get { return _street; } set { _street = value; } }

            /// <summary>
            /// Link ids read from a .desc without loading the parts; 0 means no link.
            /// </summary>
            public class ExternalLink
            {
                public int id;
                public int block_id;
                public int safe_id;
                public int street_id;
            }
        }






        /// <summary>
        /// 存在多个地图数据
        /// </summary>
        public class SplitElement
        {
            private enum DataType
            {
                M,  //元数据类型
                B,  //阻挡类型
                S,  //街道类型
                SA  //安全区
            }

            private Spliter _spliter;
            /// <summary>
            /// Map id taken from the .data file name; every part this element builds uses the same
            /// id.
            /// </summary>
            private int _ownerMap;

            public int OwnerMap { get { return _ownerMap; } }

            private MapDataCombine _combine;

            public MapDataCombine Combine { get { return _combine; } }

            public SplitElement(Spliter spliter, int ownerMap)
            {
                this._spliter = spliter;
                this._ownerMap = ownerMap;
            }


            /// <summary>
            /// 保存数据
            /// </summary>
            public void SaveSafe()
            {


                // Needs an existing .sadesc for this map. Only its label and server_size are
                // carried over, and the cell flags come from the map's .data file.
                MapDataMetaSafe info = MapDataSafe.GetMeta(_ownerMap);
                if (info != null)
                {
                    byte[] allData = LiteExtra.File.GZip.Read(_spliter.WorkPath + "/" + _ownerMap + ".data", true);
                    MapDataSafe safe = new MapDataSafe()
                    {
                        id = _ownerMap,
                        data = MapDataBlock.ExportSafe(allData),
                    };


                    MapDataMetaSafe safeMeta = new MapDataMetaSafe();
                    safeMeta.label = info.label;
                    safeMeta.server_size = info.server_size;
                    safe.info = safeMeta;

                    safe.Save();
                }
            }


            /// <summary>
            /// 初始化原始数据
            /// </summary>
            public void InitRawData()
            {
                // Expects both the .data file and a .json file whose top level is an array; only
                // its first element's "info" object is read.
                byte[] allData = LiteExtra.File.GZip.Read(_spliter.WorkPath + "/" + _ownerMap + ".data", true);
                var jsons = fastJSON.JSON.ToObject(LiteExtra.File.JSON.ReadFile("/" + "Data/Map/" + _ownerMap + ".json")) as object[];

                var proObj = jsons[0] as Dictionary<string, object>;
                var info = (proObj["info"] as Dictionary<string, object>);

                _combine = new MapDataCombine();
                _combine.id = _ownerMap;
                MapDataMeta combineMeta = new MapDataMeta();
                combineMeta.label = _ownerMap.ToString();
                combineMeta.id = _ownerMap;
                // Every linked part gets the map's own id, so a later Save of the combine writes
                // n.bdata, n.sadata and n.sdata next to n.desc.
                combineMeta.block_id = _ownerMap;
                combineMeta.safe_id = _ownerMap;
                combineMeta.street_id = _ownerMap;
                if (info.ContainsKey("sprites"))
                {
                    combineMeta.sprites = MapData.Info.SpriteInfo.FromJSONArray(info["sprites"]);
                }

                if (info.ContainsKey("path"))
                {
                    combineMeta.path = MapData.Info.SpriteInfo.FromJSONArray(info["path"]);
                }

                if (info.ContainsKey("points"))
                {
                    combineMeta.points = MapData.Info.SpriteInfo.FromJSONArray(info["points"]);
                }

                // The four vectors are copied by serializing each value to JSON and parsing it
                // back, so client_axis, client_size, server_axis and server_size must be present
                // in info.
                combineMeta.client_axis = fastJSON.JSON.ToObject<LiteCommon.JsonVector3>(fastJSON.JSON.ToJSON((info["client_axis"])));
                combineMeta.client_size = fastJSON.JSON.ToObject<LiteCommon.JsonVector3>(fastJSON.JSON.ToJSON((info["client_size"])));
                combineMeta.server_axis = fastJSON.JSON.ToObject<LiteCommon.JsonVector3>(fastJSON.JSON.ToJSON((info["server_axis"])));
                combineMeta.server_size = fastJSON.JSON.ToObject<LiteCommon.JsonVector3>(fastJSON.JSON.ToJSON((info["server_size"])));
                if (info.ContainsKey("road_point_index")) {
                    combineMeta.road_point_index = Convert.ToInt32(info["road_point_index"]);
                }
                else {
                    combineMeta.road_point_index = 0;
                }
                if (info.ContainsKey("road_index"))
                {
                    combineMeta.road_index = Convert.ToInt32(info["road_index"]);
                }
                else
                {
                    combineMeta.road_index = 0;
                }
                _combine.info = combineMeta;

                MapDataMetaBlock blockMeta = new MapDataMetaBlock();
                blockMeta.label = _ownerMap.ToString();
                blockMeta.server_size = combineMeta.server_size;
                MapDataBlock block = new MapDataBlock();
                block.id = _ownerMap;
                // The raw .data bytes become the block array without copying, and the safe flags
                // below are taken from that same array.
                block.blocks = allData;
                block.info = blockMeta;
                _combine.block = block;
                MapDataSafe safe = new MapDataSafe();
                safe.id = _ownerMap;
                // The safe part is derived from bit 1 of each block byte rather than read from a
                // separate file.
                safe.data = block.ExportSafe();
                MapDataMetaSafe safeMeta = new MapDataMetaSafe();
                safeMeta.label = _ownerMap.ToString();
                safeMeta.server_size = blockMeta.server_size;
                safe.info = safeMeta;
                _combine.safe = safe;




                // If the street file is missing or not a multiple of 4 bytes, street_data stays
                // null, and MapDataStreet.Save writes it as empty.
                byte[] streetOrg = LiteExtra.File.GZip.Read(MapConfig.FilePath(_ownerMap, "sdata"), false);
                uint[] streetArray = null;
                if (streetOrg != null && streetOrg.Length % 4 == 0)
                {
                    streetArray = new uint[streetOrg.Length / 4];
                    System.Buffer.BlockCopy(streetOrg, 0, streetArray, 0, streetOrg.Length);
                }

                MapDataStreet street = new MapDataStreet();
                street.id = _ownerMap;
                street.street_data = streetArray;

                MapDataMetaStreet streetMeta = new MapDataMetaStreet();
                streetMeta.label = _ownerMap.ToString();
                if (info.ContainsKey("streets"))
                {
                    var streetText = fastJSON.JSON.ToJSON((info["streets"]));
                    // The street list is round-tripped through JSON into StreetInfo objects and
                    // then turned into an array.
                    streetMeta.streets = fastJSON.JSON.ToObject<List<MapData.Info.StreetInfo>>(streetText).ToArray();
                }
                streetMeta.server_size = blockMeta.server_size;
                street.info = streetMeta;
                // All parts live only in _combine; nothing is written until that combine is saved.
                _combine.street = street;
            }
        }




    }
}
