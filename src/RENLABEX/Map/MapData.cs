/*
 * Holds one map's description and its per-cell grids: Info, with its nested SpriteInfo subclasses
 * and StreetInfo, is filled from parsed JSON dictionaries, while data keeps one byte of EAreaType
 * bit flags per server cell and street_data keeps one uint of street bits per cell. Load reads the
 * description, then optionally the gzipped block, safe and street grids, and marks the object
 * valid. IsOnRoad, IsOnSafe, GetStreetInfo, ForEachData and ForEachStreetData return nothing
 * useful until Load or SetValid(true) has run. Those queries turn a client position into a cell
 * index through DataIndex: half-unit cells from client_axis, stored row by row with server_size.x
 * cells per row. The Reset, Merge and Save methods rebuild or replace the grids, and Save packages
 * the current state into a Spliter.MapDataCombine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LiteCommon;
using LiteExtra;
using RENLABEX.Game;

namespace RENLABEX.Map {
	/// <summary>
	/// One map record: id and info come from the description JSON, and data and street_data are
	/// flat grids indexed as x + z * info.server_size.x.
	/// </summary>
	[Serializable, DbTable("y_map")]
	public class MapData {
		/// <summary>
		/// Marker attribute that tags Info fields used on the server side; it carries no data.
		/// </summary>
		[UnConfuse]
		public class OnlyForServerAttribute : Attribute {}

		/// <summary>
		/// Marker attribute that tags Info fields used on the client side; its type is passed to
		/// DbJsonConvert on the info column.
		/// </summary>
		[UnConfuse]
		public class OnlyForClientAttribute : Attribute {}

		[Serializable]
		public struct Info {
            [SerializeField]
            public string name;													//MAPID
            public int block_id;												//地图阻挡ID, 一张地图阻挡对应多张地图
            public int safe_area_id;											//安全区域ID, 0表示此地图没有安全区，小于0表示安全区ID与阻挡ID相同
            public int street_id;												//区域信息ID, 地图区域划分，不能与阻挡共用信息
			
			[SerializeField]
            public JsonVector3 client_axis;										//客户端坐标原点
			[SerializeField]
			public JsonVector3 client_size;										//客户端地图尺寸
			[SerializeField]
			public JsonVector3 server_axis;										//服务器坐标原点
			[SerializeField]
			public JsonVector3 server_size;										//服务器地图尺寸
			[SerializeField][OnlyForServer]
			public SpriteInfo[] sprites;										//刷怪/出生点信息
			[SerializeField][OnlyForServer]
            public SpriteInfo[] path;											//玩家可移动区域
			[SerializeField][OnlyForServer]
            public SpriteInfo[] points;											//未知意义点
			[SerializeField][OnlyForClient]
			public StreetInfo[] streets;										//归属地信息
            [SerializeField][OnlyForClient]
            public int road_point_index;										//道路路点对应ID, 目前只有巡逻区域有
            [SerializeField][OnlyForClient]
            public int road_index;												//world小地图上路点对应的数据

			/// <summary>
			/// Clears name, the four coordinate vectors, sprites and streets; block_id,
			/// safe_area_id, street_id, path and points are left untouched here.
			/// </summary>
			public void Reset() {
                name = "";
				client_axis = Vector3.zero;
				client_size = Vector3.zero;
				server_axis = Vector3.zero;
				server_size = Vector3.zero;
				sprites = null;
				streets = null;
			}

			public void FromJSONObject(object _Obj) {
				// Reset runs first, but the ids, path and points are not cleared by it, so when
				// their keys are absent they keep whatever this struct held before the call.
				Reset();
				var dic = _Obj as IDictionary<string, object>;
                // "id" is required: a dictionary without it makes the indexer throw. The cast
                // above also leaves dic null for non-dictionary input, which fails here as well.
                name = Convert.ToString(dic["id"]);

                if(dic.ContainsKey("block_id")) {
                    block_id = Convert.ToInt32(dic["block_id"]);
                }

                // The JSON key is "safe_id", not "safe_area_id".
                if(dic.ContainsKey("safe_id")) {
                    safe_area_id = Convert.ToInt32(dic["safe_id"]);
                }

                if(dic.ContainsKey("street_id")) {
                    street_id = Convert.ToInt32(dic["street_id"]);
                }

                if(dic.ContainsKey("client_axis")) {
                    client_axis.FromJSONObject(dic["client_axis"]);
                }

				if(dic.ContainsKey("client_size")) {
					client_size.FromJSONObject(dic["client_size"]);
				}

				if(dic.ContainsKey("server_axis")) {
					server_axis.FromJSONObject(dic["server_axis"]);
				}

				if(dic.ContainsKey("server_size")) {
					server_size.FromJSONObject(dic["server_size"]);
				}

				if(dic.ContainsKey("sprites")) {
					sprites = SpriteInfo.FromJSONArray(dic["sprites"]);
				}

				if(dic.ContainsKey("path")) {
					path = SpriteInfo.FromJSONArray(dic["path"]);
				}

				if(dic.ContainsKey("points")) {
					points = SpriteInfo.FromJSONArray(dic["points"]);
				}

				if(dic.ContainsKey("streets")) {
					streets = StreetInfo.FromJSONArray(dic["streets"]);
				}

                // Unlike the ids above, the two road indices fall back to 0 explicitly when
                // missing.
                if(dic.ContainsKey("road_point_index")) {
                    road_point_index = Convert.ToInt32(dic["road_point_index"]);
                }else {
                    road_point_index = 0;
                }

                if(dic.ContainsKey("road_index")) {
                    road_index = Convert.ToInt32(dic["road_index"]);
                }else {
                    road_index = 0;
                }

                if(dic.ContainsKey("client_axis")) {
                    client_axis.FromJSONObject(dic["client_axis"]);
                }

                if(dic.ContainsKey("client_size")) {
                    client_size.FromJSONObject(dic["client_size"]);
                }

                if(dic.ContainsKey("server_axis")) {
                    server_axis.FromJSONObject(dic["server_axis"]);
                }

                if(dic.ContainsKey("server_size")) {
                    server_size.FromJSONObject(dic["server_size"]);
                }
			}

			/// <summary>
			/// Only name and the four vectors are printed; ids and arrays are left out.
			/// </summary>
			public override string ToString() {
                return "name:" + name + ", client_axis:(" + client_axis + "), client_size:(" + client_size + "), server_axis:(" + server_axis + "), server_size:(" + server_size + ")";
			}

			[Serializable]
			public class SpriteInfo {
				[SerializeField]
				public int type;
				[SerializeField]
				public int id;
				[SerializeField]
				public JsonVector3 pos;
				[SerializeField]
				public int dir;

				/// <summary>
				/// Virtual so subclasses could extend it; none of the subclasses shown override it,
				/// so their own fields keep their initializer or earlier values across a reload.
				/// </summary>
				public virtual void Reset() {
					type = 0;
					id = 0;
					pos = Vector3.zero;
					dir = 0;
				}

				public virtual void FromJSONObject(object _Obj) {
					Reset();
					var dic = _Obj as IDictionary<string, object>;

					// A non-dictionary input leaves the object in its Reset state rather than
					// throwing.
					if(dic == null) { return; }

					if(dic.ContainsKey("type")) {
						type = TryParseDataString.ToInt(dic["type"]);
					}
					if(dic.ContainsKey("id")) {
						id = TryParseDataString.ToInt(dic["id"]);
					}
					if(dic.ContainsKey("pos")) {
						// pos is replaced with a default vector before parsing so components
						// absent from the JSON end up zero, not carried over.
						pos = default(JsonVector3);
						pos.FromJSONObject(dic["pos"]);
					}
					if(dic.ContainsKey("dir")) {
						dir = TryParseDataString.ToInt(dic["dir"]);
					}
				}

				public static SpriteInfo[] FromJSONArray(object _Obj) {
					// Returns null, not an empty array, when the input is not a list.
					var list = _Obj as IList<object>;
					if(list == null) { return null; }
					
					var infos = new List<SpriteInfo>();
					for(var i = 0; i < list.Count; ++i) {
						// Entries that are null or lack "type" are dropped, so the returned array
						// can be shorter than the JSON list and its indices need not match.
						if(list[i] != null) {
							IDictionary<string, object> dic = list[i] as IDictionary<string, object>;
							if(dic.ContainsKey("type")) {
								// The concrete subclass is picked from the numeric "type" cast to
								// CSprite.ESpriteType; the virtual FromJSONObject on that instance
								// then reads both base and subclass keys.
								var info = AMapSpriteLoader.CreateInfoByType((CSprite.ESpriteType)Convert.ToInt32(dic["type"]));
								info.FromJSONObject(list[i]);
								infos.Add(info);
							}
						}
					}
					return infos.ToArray();
				}
			}

            /// <summary>
            /// Sprite with spawn and patrol settings; refresh_time, pathId and childAI start at -1
            /// so a missing key stays distinguishable from an explicit 0.
            /// </summary>
            public class VirtualMonsterInfo : SpriteInfo {
                [SerializeField]
                public int refresh_time = -1;

                [SerializeField]
                public int exist;

                [SerializeField]
                public int need_active;

                [SerializeField]
                public int live_time;

                [SerializeField]
                public int patrol_type;

                [SerializeField]
                public int patrol_length;

                [SerializeField]
                public string userDefined_Label;

                public string SpriteType;

                [SerializeField]
                public int pathId = -1;

                [SerializeField]
                public int childAI = -1;

                public override void FromJSONObject(object _Obj) {
                    // Base parsing runs first and re-casts the same dictionary; the null check
                    // below only matters for the subclass fields.
                    base.FromJSONObject(_Obj);

                    var dic = _Obj as IDictionary<string, object>;
                    if(dic == null) { return; }

                    if(dic.ContainsKey("exist")) {
                        exist = Convert.ToInt32(dic["exist"]);
                    }

                    if(dic.ContainsKey("need_active")) {
                        need_active = Convert.ToInt32(dic["need_active"]);
                    }

                    if(dic.ContainsKey("refresh_time")) {
                        refresh_time = Convert.ToInt32(dic["refresh_time"]);
                    }

                    if(dic.ContainsKey("live_time")) {
                        live_time = Convert.ToInt32(dic["live_time"]);
                    }

                    if(dic.ContainsKey("patrol_type")) {
                        patrol_type = Convert.ToInt32(dic["patrol_type"]);
                    }

                    if(dic.ContainsKey("patrol_length")) {
                        patrol_length = Convert.ToInt32(dic["patrol_length"]);
                    }

                    if(dic.ContainsKey("userDefined_Label")) {
                        userDefined_Label = Convert.ToString(dic["userDefined_Label"]);
                    }

                    if(dic.ContainsKey("SpriteType")) {
                        SpriteType = Convert.ToString(dic["SpriteType"]);
                    }

                    if(dic.ContainsKey("pathId")) {
                        pathId = Convert.ToInt32(dic["pathId"]);
                    }

                    if(dic.ContainsKey("childAI")) {
                        childAI = Convert.ToInt32(dic["childAI"]);
                    }

                }

            }

			/// <summary>
			/// Adds monsterid on top of every VirtualMonsterInfo field; parsing goes SpriteInfo,
			/// then VirtualMonsterInfo, then this class.
			/// </summary>
			public class MonsterInfo : VirtualMonsterInfo {
				[SerializeField]
				public int monsterid;

				public override void FromJSONObject(object _Obj) {
					base.FromJSONObject(_Obj);
					
					var dic = _Obj as IDictionary<string, object>;
					if(dic == null) { return; }
					
					if(dic.ContainsKey("monsterid")) {
						monsterid = Convert.ToInt32(dic["monsterid"]);
					}
				}
                
            }

            /// <summary>
            /// Sprite carrying a worldEventid read after the base fields.
            /// </summary>
            public class WorldEventInfo : SpriteInfo {
                [SerializeField]
                public int worldEventid;

                public override void FromJSONObject(object _Obj) {
                    base.FromJSONObject(_Obj);

                    var dic = _Obj as IDictionary<string, object>;
                    if(dic == null) { return; }

                    if(dic.ContainsKey("worldEventid")) {
                        worldEventid = Convert.ToInt32(dic["worldEventid"]);
                    }
                }

            }

            /// <summary>
            /// Sprite with its own exist, need_active and label fields; it derives from SpriteInfo
            /// directly, so none of the VirtualMonsterInfo fields apply.
            /// </summary>
            public class OrganInfo : SpriteInfo {
                [SerializeField]
                public int organid;

                [SerializeField]
                public int exist;

                [SerializeField]
                public int need_active;

                /// <summary>
                /// Initialised to an empty string so a missing key leaves a non-null value;
                /// VirtualMonsterInfo leaves the same fields null instead.
                /// </summary>
                [SerializeField]
                public string userDefined_Label = "";

                public string SpriteType = "";

                public override void FromJSONObject(object _Obj) {
                    base.FromJSONObject(_Obj);

                    var dic = _Obj as IDictionary<string, object>;
                    if(dic == null) { return; }

                    if(dic.ContainsKey("organid")) {
                        organid = Convert.ToInt32(dic["organid"]);
                    }

                    if(dic.ContainsKey("exist")) {
                        exist = Convert.ToInt32(dic["exist"]);
                    }

                    if(dic.ContainsKey("need_active")) {
                        need_active = Convert.ToInt32(dic["need_active"]);
                    }

                    if(dic.ContainsKey("userDefined_Label")) {
                        userDefined_Label = Convert.ToString(dic["userDefined_Label"]);
                    }

                    if(dic.ContainsKey("SpriteType")) {
                        SpriteType = Convert.ToString(dic["SpriteType"]);
                    }

                }

            }

            /// <summary>
            /// Adds npcid on top of every VirtualMonsterInfo field.
            /// </summary>
            public class NpcInfo : VirtualMonsterInfo {
				[SerializeField]
				public int npcid;
				
				public override void FromJSONObject(object _Obj) {
					base.FromJSONObject(_Obj);
					
					var dic = _Obj as IDictionary<string, object>;
					if(dic == null) { return; }
					
					if(dic.ContainsKey("npcid")) {
						npcid = Convert.ToInt32(dic["npcid"]);
					}
				}
				
            }

            /// <summary>
            /// Sprite describing a route as an ordered list of waypoints plus a patrol mode that
            /// defaults to -1.
            /// </summary>
            public class RoadInfo : SpriteInfo {
                [Serializable]
                public struct ST_RoadPoint {
                    [SerializeField]
                    public int id;
                    [SerializeField]
                    public float speed;
                    [SerializeField]
                    public int time;
                    [SerializeField]
                    public string actionID;
                }
                [SerializeField]
                public List<ST_RoadPoint> points;

                [SerializeField]
                public int partolType = -1;

                /// <summary>
                /// Fills one waypoint from a dictionary; keys that are absent keep the struct's
                /// defaults (0, 0f, null). Returns false only for non-dictionary input, which the
                /// caller skips.
                /// </summary>
                bool ConverOne(object _Obj, ref ST_RoadPoint point) {
                    var dic = _Obj as IDictionary<string, object>;
                    if(dic == null)
                        return false;

                    if(dic.ContainsKey("id")) {
                        point.id = Convert.ToInt32(dic["id"]);
                    }

                    if(dic.ContainsKey("speed")) {
                        // Invariant culture keeps a string such as "1.5" parsing the same on any
                        // system locale.
                        point.speed = Convert.ToSingle(dic["speed"], System.Globalization.CultureInfo.InvariantCulture);
                    }

                    if(dic.ContainsKey("time")) {
                        point.time = Convert.ToInt32(dic["time"]);
                    }

                    if(dic.ContainsKey("actionID")) {
                        point.actionID = Convert.ToString(dic["actionID"]);
                    }

                    return true;
                }

                public override void FromJSONObject(object _Obj) {
                    base.FromJSONObject(_Obj);

                    var dic = _Obj as IDictionary<string, object>;
                    if(dic == null) { return; }

                    if(dic.ContainsKey("points")) {
                        // A fresh list replaces any earlier one whenever the key exists, even if
                        // it turns out not to hold a list.
                        points = new List<ST_RoadPoint>();

                        var list = dic["points"] as IList<object>;
                        // A non-list value returns from the whole method, so partolType is not
                        // read in that case.
                        if(list == null)
                            return;

                        // JSON order is kept; skipped entries shift later points down, so list
                        // positions can differ from JSON positions.
                        for(var i = 0; i < list.Count; ++i) {
                            ST_RoadPoint point = new ST_RoadPoint();
                            if(ConverOne(list[i], ref point)) {
                                points.Add(point);
                            }
                        }
                    }

                    if(dic.ContainsKey("partolType")) {
                        partolType = Convert.ToInt32(dic["partolType"]);
                    }

                }

            }

			[Serializable]
			public struct StreetInfo {
				[SerializeField]
				public int id;
				[SerializeField]
				public int offset;
				[SerializeField]
				public int name_text_id;
				[SerializeField]
				public int effect_source_id;
				[SerializeField]
				public int priority;
				[SerializeField]
				public float camera_distance_ratio;
				[SerializeField]
				public float camera_rotationx_ratio;
				[SerializeField]
				public float camera_rotationy_ratio;
				[SerializeField]
				public float camera_rotationz_ratio;
				[SerializeField]
				public float camera_background_r;
				[SerializeField]
				public float camera_background_g;
				[SerializeField]
				public float camera_background_b;
				[SerializeField]
				public float camera_fieldofview;
				[SerializeField]
				public float camera_clippingPanel_near;
				[SerializeField]
				public float camera_clippingPanel_far;
				
				public void Reset() {
					id = 0;
					// offset -1 lies outside the 0..15 range accepted by Get(uint, int), so an
					// entry without an "offset" key never matches any cell.
					offset = -1;
					name_text_id = 0;
					effect_source_id = 0;
					priority = 0;
					// The distance ratio defaults to 1 while every other camera value defaults to
					// 0.
					camera_distance_ratio = 1.0f;
					camera_rotationx_ratio = 0.0f;
					camera_rotationy_ratio = 0.0f;
					camera_rotationz_ratio = 0.0f;
					camera_background_r = 0.0f;
					camera_background_g = 0.0f;
					camera_background_b = 0.0f;
					camera_fieldofview = 0.0f;
					camera_clippingPanel_near = 0.0f;
					camera_clippingPanel_far = 0.0f;
				}
				
				public void FromJSONObject(object _Obj) {
					Reset();
					var dic = _Obj as IDictionary<string, object>;
					
					// Non-dictionary input leaves the Reset defaults in place.
					if(dic == null) { return; }
					
					if(dic.ContainsKey("id")) {
						id = TryParseDataString.ToInt(dic["id"]);
					}
					if(dic.ContainsKey("offset")) {
						offset = TryParseDataString.ToInt(dic["offset"]);
					}
					if(dic.ContainsKey("name_text_id")) {
						name_text_id = TryParseDataString.ToInt(dic["name_text_id"]);
					}
					if(dic.ContainsKey("effect_source_id")) {
						effect_source_id = TryParseDataString.ToInt(dic["effect_source_id"]);
					}
					if(dic.ContainsKey("priority")) {
						priority = TryParseDataString.ToInt(dic["priority"]);
					}
					if(dic.ContainsKey("camera_distance_ratio")) {
						camera_distance_ratio = TryParseDataString.ToFloat(dic["camera_distance_ratio"]);
					}
					if(dic.ContainsKey("camera_rotationx_ratio")) {
						camera_rotationx_ratio = TryParseDataString.ToFloat(dic["camera_rotationx_ratio"]);
					}
					if(dic.ContainsKey("camera_rotationy_ratio")) {
						camera_rotationy_ratio = TryParseDataString.ToFloat(dic["camera_rotationy_ratio"]);
					}
					if(dic.ContainsKey("camera_rotationz_ratio")) {
						camera_rotationz_ratio = TryParseDataString.ToFloat(dic["camera_rotationz_ratio"]);
					}
					if(dic.ContainsKey("camera_background_r")) {
						camera_background_r = TryParseDataString.ToFloat(dic["camera_background_r"]);
					}
					if(dic.ContainsKey("camera_background_g")) {
						camera_background_g = TryParseDataString.ToFloat(dic["camera_background_g"]);
					}
					if(dic.ContainsKey("camera_background_b")) {
						camera_background_b = TryParseDataString.ToFloat(dic["camera_background_b"]);
					}
					if(dic.ContainsKey("camera_fieldofview")) {
						camera_fieldofview = TryParseDataString.ToFloat(dic["camera_fieldofview"]);
					}
					if(dic.ContainsKey("camera_clippingPanel_near")) {
						camera_clippingPanel_near = TryParseDataString.ToFloat(dic["camera_clippingPanel_near"]);
					}
					if(dic.ContainsKey("camera_clippingPanel_far")) {
						camera_clippingPanel_far = TryParseDataString.ToFloat(dic["camera_clippingPanel_far"]);
					}
				}
				
				public static StreetInfo[] FromJSONArray(object _Obj) {
					var list = _Obj as IList<object>;
					if(list == null) { return null; }
					
					// Unlike SpriteInfo.FromJSONArray, the result always has one slot per list
					// entry; unparseable entries become Reset-default structs.
					var infos = new StreetInfo[list.Count];
					for(var i = 0; i < list.Count; ++i) {
						var info = new StreetInfo();
						info.FromJSONObject(list[i]);
						infos[i] = info;
					}
					
					return infos;
				}
				
				public override string ToString() {
					return "id:" + id + ", offset:" + offset + ", name_text_id:" + name_text_id + ", effect_source_id:" + effect_source_id + ", priority:" + priority + ", camera_distance_ratio:" + camera_distance_ratio
						+ ", camera_rotationx_ratio:" + camera_rotationx_ratio + ", camera_rotationy_ratio:" + camera_rotationy_ratio + ", camera_rotationz_ratio:" + camera_rotationz_ratio
							+ ", camera_background_r:" + camera_background_r + ", camera_background_g:" + camera_background_g + ", camera_background_b:" + camera_background_b + ", camera_fieldofview:" + camera_fieldofview
							+ ", camera_clippingPanel_near:" + camera_clippingPanel_near + ", camera_clippingPanel_far:" + camera_clippingPanel_far;
				}

				/// <summary>
				/// Orders streets by descending priority: a lower-priority x returns 1 and so sorts
				/// after y. For priorities [1, 5, 3] the sorted order is 5, 3, 1.
				/// </summary>
				public class Comparer : IComparer<StreetInfo> {
					public static Comparer Instance = new Comparer();

					public int Compare(StreetInfo x, StreetInfo y) {
						if(x.priority < y.priority) {
							return 1;
						}else if(x.priority > y.priority) {
							return -1;
						}
						return 0;
					}
				}

			}
		}

		/// <summary>
		/// Each value is a bit position inside one cell byte of data, not a mask; positions 0..7
		/// fill all eight bits of the byte.
		/// </summary>
		public enum EAreaType {
			Block = 0,
			Safe = 1,
			NotRecommendPass = 2,
			Area4 = 3,
			Area5 = 4,
			Area6 = 5,
			Area7 = 6,
			ShowAll = 7
		}

		[SerializeField, DbColumn(true)]
		public int id;															//地图ID
		[SerializeField, DbColumn(false), DbColumnAttribute.DbJsonConvert(typeof(Info), typeof(OnlyForClientAttribute))]
		public Info info;														//地图信息，具体见上面的Info结构
		[SerializeField, HideInInspector, DbColumn(false)]
		public byte[] data;														//地图信息数据
		[SerializeField, HideInInspector]
		public uint[] street_data;												//区域信息数据

		/// <summary>
		/// Set to true only by Load or SetValid; DataIndex and both ForEach methods refuse to work
		/// while it is false.
		/// </summary>
		private bool								m_Valid;					//数据有效标志，客户端判断数据是否有效专用，服务器请忽略
		/// <summary>
		/// Set after the first sort of info.streets in GetStreetInfo. It is cleared when
		/// FromJSONObject or Load replaces streets.
		/// </summary>
		private bool m_StreetInfoListWasSorted = false;

		/// <summary>
		/// Per-cell snapshot handed to ForEachData callbacks; pos is the cell centre in client
		/// space.
		/// </summary>
		public struct DataInfo {
			public int idx;
			public int x;
			public int z;
			public Vector3 pos;
			public byte value;
			public float distance;
		}

		/// <summary>
		/// Same as DataInfo, carrying the cell's street bits instead of its area flags.
		/// </summary>
		public struct StreetDataInfo {
			public int idx;
			public int x;
			public int z;
			public Vector3 pos;
			public uint value;
			public float distance;
		}

		/// <summary>
		/// Clears the flag's bit, then ORs in the new value. Example: Set(5, Safe, true) clears bit
		/// 1 of 0b101, then ORs 0b010, giving 0b111 = 7.
		/// </summary>
		public static byte Set(byte _Origin, EAreaType _Area, bool _Value) {
			return (byte)((_Value ? 1 : 0) << (int)_Area | (_Origin & (~(1 << (int)_Area))));
		}
		/// <summary>
		/// Shifts the masked bit back to position 0 and compares with 1. Example: Get(7, Safe)
		/// gives (7 &amp; 2) &gt;&gt; 1 = 1, which is true.
		/// </summary>
		public static bool Get(byte _Origin, EAreaType _Area) {
			return ((_Origin & (1 << (int)_Area)) >> (int)_Area) == 1;
		}
		/// <summary>
		/// Offsets are limited to 0..3; outside that range the byte comes back unchanged unless
		/// _ThrowException is set.
		/// </summary>
		public static byte Set(byte _Origin, int _Offset, bool _Value, bool _ThrowException = false) {
			if(_Offset < 0 || _Offset >= 4) {
				if(_ThrowException) {
					throw new ArgumentOutOfRangeException("Range is 0 ~ " + 1);
				}
				return _Origin;
			}
			return (byte)((_Value ? 1 : 0) << _Offset | (_Origin & (~(1 << _Offset))));
		}
		/// <summary>
		/// Out-of-range offsets read as false unless _ThrowException is set.
		/// </summary>
		public static bool Get(byte _Origin, int _Offset, bool _ThrowException = false) {
			if(_Offset < 0 || _Offset >= 4) {
				if(_ThrowException) {
					throw new ArgumentOutOfRangeException("Range is 0 ~ " + 1);
				}
				return false;
			}
			return ((_Origin & (1 << _Offset)) >> _Offset) == 1;
		}
		/// <summary>
		/// Street variant over a uint with offsets 0..15. Example: Set(0, 2, true) gives 4, and a
		/// later Set(4, 2, false) gives 0 again.
		/// </summary>
		public static uint Set(uint _Origin, int _Offset, bool _Value, bool _ThrowException = false) {
			if(_Offset < 0 || _Offset >= 16) {
				if(_ThrowException) {
					throw new ArgumentOutOfRangeException("Range is 0 ~ " + 4);
				}
				return _Origin;
			}
			return ((uint)(_Value ? 1 : 0) << _Offset) | (_Origin & (~(1u << _Offset)));
		}
		/// <summary>
		/// Any offset outside 0..15, including the -1 default of StreetInfo.offset, reads as false.
		/// </summary>
		public static bool Get(uint _Origin, int _Offset, bool _ThrowException = false) {
			if(_Offset < 0 || _Offset >= 16) {
				if(_ThrowException) {
					throw new ArgumentOutOfRangeException("Range is 0 ~ " + 4);
				}
				return false;
			}
			return (((uint)_Origin & (1 << _Offset)) >> _Offset) == 1;
		}

		public void FromJSONObject(object _Obj) {
			// id and info.name are both read from the same "id" key of one dictionary.
			var dic = _Obj as IDictionary<string, object>;

			id = TryParseDataString.ToInt(dic["id"]);
			info.FromJSONObject(dic);
			// New street entries may be in any order, so the next GetStreetInfo call must sort
			// them again.
			m_StreetInfoListWasSorted = false;
		}

		public override string ToString() {
			return "id:" + id + ", info:(" + info + ")";
		}

		//刷新特殊阻挡信息，目前只支持BlockType.NotRecommendPass类型，属于服务器独有，请慎用
		public void RefreshNotRecommendPass() {
			// Every Block cell marks the free cells up to 3 steps away along the eight compass
			// directions as NotRecommendPass; cells already blocked or flagged are left as they
			// are. data must already cover server_size.x * server_size.z cells.
			IList<int> idxs;
			var w = (int)info.server_size.x;
			var h = (int)info.server_size.z;
			for(var y = 0; y < h; ++y) {
				for(var x = 0; x < w; ++x) {
					// Row-major index; it uses the same width w as the loop bound.
					var idx = x + y * (int)info.server_size.x;
					if(Get(data[idx], EAreaType.Block)) {
						idxs = GetWarningIdxs(x, y, 3);
						for(var i = 0; i < idxs.Count; ++i) {
							if(!Get(data[idxs[i]], EAreaType.Block) && !Get(data[idxs[i]], EAreaType.NotRecommendPass)) {
								data[idxs[i]] = Set(data[idxs[i]], EAreaType.NotRecommendPass, true);
							}
						}
					}
				}
			}
		}

		//获取特殊阻挡四周的位置索引值
		IList<int> GetWarningIdxs(int x, int z, int length) {
			// For each distance d from 1 to length, adds the cells d steps left, right, up and
			// down, and the four diagonals at d steps on both axes. That gives at most 8 * length
			// indices and only the 8 rays, not the filled square.
			IList<int> idxs = new List<int>();
			for(var i = 0; i < length; ++i) {
				var left = -1;
				var right = -1;
				var up = -1;
				var down = -1;
				// x > i means x - (i + 1) >= 0, so a left neighbour at this distance exists.
				// Example: x = 1 gives a left cell for d = 1 only.
				if(x > i) {
					left = x - (i + 1);
				}
				// The right and down neighbours must stay below server_size, so rays are cut at
				// the map edge rather than wrapping into the next row.
				if(x + i + 1 < info.server_size.x) {
					right = x + (i + 1);
				}
				if(z > i) {
					up = z - (i + 1);
				}
				if(z + i + 1 < info.server_size.z) {
					down = z + (i + 1);
				}
				if(left != -1) {
					idxs.Add((int)(left + z * info.server_size.x));
				}
				if(right != -1) {
					idxs.Add((int)(right + z * info.server_size.x));
				}
				if(up != -1) {
					idxs.Add((int)(x + up * info.server_size.x));
				}
				if(down != -1) {
					idxs.Add((int)(x + down * info.server_size.x));
				}
				// Diagonals are added only when both of their axis neighbours exist at this
				// distance.
				if(left != -1 && up != -1) {
					idxs.Add((int)(left + up * info.server_size.x));
				}
				if(left != -1 && down != -1) {
					idxs.Add((int)(left + down * info.server_size.x));
				}
				if(right != -1 && up != -1) {
					idxs.Add((int)(right + up * info.server_size.x));
				}
				if(right != -1 && down != -1) {
					idxs.Add((int)(right + down * info.server_size.x));
				}
			}
			return idxs;
		}

        // 保存MapDataCombine数据，将MapData的数据转换为对应的MapDataBlock、MapDataSafe、MapDataStreet等数据
        public Spliter.MapDataCombine Save() {
            // Saving needs an existing output directory, a positive id and a positive block_id; if
            // any is missing, the method returns null after BLog.EE and nothing is written.
            var full_path = LoadFile.GetFullStreamingAssetsFilePath(MapConfig.OutputDirectory);
            if(!System.IO.Directory.Exists(full_path)) {
                BLog.EE(this, "输出目录不存在: " + full_path);
                return null;
            }
			if(id <= 0){
				BLog.EE(this, "错误的地图ID数据！！！");
				return null;
			}
			if (info.block_id <= 0) {
                BLog.EE(this, "未指定地图阻挡数据！！！");
                return null;
            }
            var map = new Spliter.MapDataCombine() {
                id = this.id
            };
            // The meta entry shares the sprite, point and path arrays with info rather than
            // copying their elements.
            var meta = new Spliter.MapDataMeta() {
                id = this.id,
                label = this.id.ToString(),
                block_id = this.info.block_id,
                safe_id = this.info.safe_area_id,
                street_id = this.info.street_id,
                sprites = this.info.sprites,
                points = this.info.points,
                path = this.info.path,
                road_index = this.info.road_index,
                road_point_index = this.info.road_point_index,
                client_axis = this.info.client_axis,
                client_size = this.info.client_size,
                server_axis = this.info.server_axis,
                server_size = this.info.server_size,
            };
            map.info = meta;
            if(info.block_id > 0) {
                var block_info = new Spliter.MapDataMetaBlock() {
                    label = Spliter.MapDataBlock.GetMeta(info.block_id).label,
                    server_size = meta.server_size
                };
                // The block grid holds this.data itself, so later edits to data also show up in
                // the returned object.
                var block = new Spliter.MapDataBlock() {
                    info = block_info,
                    id = info.block_id,
                    blocks = this.data
                };
                map.block = block;
            }
            // The safe grid is taken from map.block.ExportSafe(), so it derives from the Safe bits
            // already in data, not from a separate source.
            if(info.safe_area_id > 0 && info.block_id > 0) {
                var safe_info = new Spliter.MapDataMetaSafe() {
                    label = Spliter.MapDataSafe.GetMeta(info.safe_area_id).label,
                    server_size = map.block.info.server_size
                };
                var safe = new Spliter.MapDataSafe() {
                    id = info.safe_area_id,
                    data = map.block.ExportSafe(),
                    info = safe_info
                };
                map.safe = safe;
            }
            // Street entries and street_data are handed over by reference along with the block's
            // server_size.
            if(info.street_id > 0 && info.block_id > 0) {
                var street_info = new Spliter.MapDataMetaStreet() {
                    label = Spliter.MapTools.GetMeta(info.street_id, "sdesc").label,
                    streets = this.info.streets,
                    server_size = map.block.info.server_size
                };
                var street = new Spliter.MapDataStreet() {
                    id = info.street_id,
                    info = street_info,
                    street_data = this.street_data,
                };
                map.street = street;
            }
            // map.Save() writes the combined data; the object is returned for the caller to
            // inspect afterwards.
            map.Save();

            return map;
        }

        // 清除安全区
        public void ResetSafe() {
			// Clears only the Safe bit of each cell; Block and every other flag stay as they were.
			for(var i = 0; i < data.Length; i++) {
				data[i] = Set(data[i], EAreaType.Safe, false);
			}
		}

		public void ResetStreet() {
			// Allocates a fresh all-zero grid sized from server_size and drops the street entries,
			// so no cell matches any street until new data is merged.
			street_data = new uint[(int)info.server_size.x * (int)info.server_size.z];
			info.streets = null;
		}

		public void MergeStreet(uint[] sds) {
			// Stores the caller's array reference; no copy is made and the length is not checked
			// against server_size.
			street_data = sds;
		}

		public void MergeSafe(byte[] safe) {
			// Both overloads forward to Spliter.MapDataBlock.MergeSafe with data, choosing the
			// byte or bool form of the safe grid.
			Spliter.MapDataBlock.MergeSafe(data, safe);
		}

		public void MergeSafe(bool[] safe) {
			Spliter.MapDataBlock.MergeSafe(data, safe);
		}

		public void ResetBlock() {
			// Replaces the grid with all-zero bytes, meaning every cell is free and no flags are
			// set.
			data = new byte[(int)info.server_size.x * (int)info.server_size.z];
		}

		public void MergeBlock(byte[] blocks) {
			// Stores the caller's array reference, so later flag edits on data also change the
			// caller's array.
			data = blocks;
		}

		//Server only. Load from data/map directory
		public bool Load(int _MapId, bool _NeedRoadData = false, bool _NeedStreetData = false) {
			// Returns false only when the description cannot be read or parsed; failures while
			// reading block, safe or street files do not change the result.
			var json = LiteExtra.File.JSON.ReadFile(MapConfig.FilePath(_MapId, "desc"));
			if(json == null) {
				return false;
			}

			var obj = fastJSON.JSON.Parse(json);
			if(obj == null) {
				return false;
			}

			FromJSONObject(obj);

			// data is cleared even when no block data will be loaded, so a reused object never
			// keeps an earlier map's grid.
			data = null;
			if(info.block_id > 0) {
				if(_NeedRoadData) {
					// Block cells and the safe overlay are loaded only when _NeedRoadData is set.
					data = LiteExtra.File.GZip.Read(MapConfig.FilePath(info.block_id, "bdata"));
					var block_info_json = fastJSON.JSON.Parse(LiteExtra.File.JSON.ReadFile(MapConfig.FilePath(info.block_id, "bdesc")));

					if(info.safe_area_id > 0) {
						var safe = LiteExtra.File.GZip.Read(MapConfig.FilePath(info.safe_area_id, "sadata"));
						// The safe file packs 8 cells per byte, the highest bit first. Example:
						// cell 10 reads byte 1 at offset 2, that is bit 7 - 2 = 5, and its value
						// sets or clears that cell's Safe flag.
						for(var i = 0; i < data.Length; ++i) {
							var data_index = i / 8;
							var data_offset = (i) % 8;
							data[i] = Set(data[i], EAreaType.Safe, ((safe[data_index] >> (7 - data_offset)) & 1) > 0);
						}
					}
				}
				street_data = null;
				// Street data is read only when a block id exists, the caller asks for it and
				// street_id is positive.
				if(_NeedStreetData && info.street_id > 0) {
					var street_info_json = fastJSON.JSON.Parse(LiteExtra.File.JSON.ReadFile(MapConfig.FilePath(info.street_id, "sdesc"))) as IDictionary<string, object>;
					if(street_info_json != null
					   && street_info_json.ContainsKey("streets")) {
						// Street entries from the separate street description replace the ones
						// parsed from the map description, so the sort flag is cleared again.
						info.streets = MapData.Info.StreetInfo.FromJSONArray(street_info_json["streets"]);
						m_StreetInfoListWasSorted = false;
					}
					var sd = LiteExtra.File.GZip.Read(MapConfig.FilePath(info.street_id, "sdata"));
					// Buffer.BlockCopy reinterprets the raw bytes as uints in the platform's byte
					// order; a length that is not a multiple of 4 leaves street_data null.
					if(sd != null && sd.Length % sizeof(uint) == 0) {
						street_data = new uint[sd.Length / sizeof(uint)];
						Buffer.BlockCopy(sd, 0, street_data, 0, sd.Length);
					}
				}
			}

			// Marked valid even when only the description was loaded, so queries then run against
			// null grids and return false.
			m_Valid = true;

			return true;
		}

		public void SetValid(bool _Valid) {
			m_Valid = _Valid;
		}

		public bool IsValid() {
			return m_Valid;
		}

		/// <summary>
		/// Maps a client position to a grid index: offset from client_axis, doubled for half-unit
		/// cells, then truncated. Example: axis (10, 0, 20) and position (12.3, 0, 21.7) give (4.6,
		/// 0, 3.4), then (4, 0, 3); with server_size.x = 100 the index is 304.
		/// </summary>
		protected bool DataIndex(Vector3 _ClientPos, ref int _Idx) {
			if(!m_Valid) {
				return false;
			}
			var sp = _ClientPos - info.client_axis;
			sp *= 2;
			// The cast truncates toward zero, so offsets between -0.5 and 0 land in cell 0 and
			// pass the range checks below.
			ConvertToInteger(ref sp);

			if(sp.x < 0 || sp.y < 0 || sp.z < 0) {
				//超出地图范围
				return false;
			}

			// y is range-checked against server_size.y, but only x and z contribute to the index.
			if(sp.x >= info.server_size.x || sp.y >= info.server_size.y || sp.z >= info.server_size.z) {
				//超出地图范围
				return false;
			}

			_Idx = (int)(sp.x + sp.z * info.server_size.x);

			return true;
		}

		public bool IsOnRoad(Vector3 _ClientPos, bool _Realtime = false) {
			// In realtime mode a cell that is not blocked in the grid is also checked against
			// scene colliders; a blocked cell returns false without any raycast.
			if(_Realtime) {
				if(data == null || data.Length <= 0) {
					return false;
				}
				var idx = 0;
				if(!DataIndex(_ClientPos, ref idx)) {
					return false;
				}
				if(idx >= data.Length) {
					return false;
				}
				if(!Get(data[idx], EAreaType.Block)) {	//快速排除，如果转换出的坐标点处已经为阻挡数据，将不会再次射线检测
					// The ray starts at the top of the server volume; _ClientPos is a struct copy,
					// so the caller's vector does not change.
					_ClientPos.y = info.server_axis.y + info.server_size.y;

					var hits = Physics.RaycastAll(_ClientPos, Vector3.down, 1000, MapConfig.LayerMaskRoad | MapConfig.LayerMaskBlock);
					if(hits == null || hits.Length <= 0) {
						return false;
					}
					// Hits are ordered with MapConfig.CompareRaycastHit before the scan, so which
					// layer is met first decides the answer.
					Array.Sort (hits, MapConfig.CompareRaycastHit.Instance);
					for(var i = 0; i < hits.Length; ++i) {
						// The layer index is turned back into a mask through its name and tested
						// against the block mask before the road mask. A block hit ahead of any
						// road hit returns false.
						var l = LayerMask.GetMask(LayerMask.LayerToName(hits[i].transform.gameObject.layer));
						if((l & MapConfig.LayerMaskBlock) != 0) {
							return false;
						}
						if((l & MapConfig.LayerMaskRoad) != 0) {
							return true;
						}
					}
				}

				return false;
			}else {
				// Grid-only mode: a cell counts as road whenever its Block bit is clear, with no
				// scene check.
				if(data == null || data.Length <= 0) {
					return false;
				}
				var idx = 0;
				if(!DataIndex(_ClientPos, ref idx)) {
					return false;
				}
				if(idx >= data.Length) {
					return false;
				}
				var ret = !Get(data[idx], EAreaType.Block);
				return ret;
			}
		}

		public bool IsOnSafe(Vector3 _ClientPos) {
			if(data == null || data.Length <= 0) {
				return false;
			}
			var idx = 0;
			if(!DataIndex(_ClientPos, ref idx)) {
				return false;
			}
			if(idx >= data.Length) {
				return false;
			}
			// Reads the Safe bit that Load or MergeSafe placed in the cell byte.
			return Get(data[idx], EAreaType.Safe);
		}

		//Client only. Get logical map position(for server) by client map position(unity3d world position)
		public bool GetServerPosition(Vector3 _ClientPos, ref Vector3 _ServerPos) {
			// Only the client_axis offset is removed; there is no half-unit scaling as in
			// DataIndex. Always returns true.
			_ServerPos = _ClientPos - info.client_axis;
			return true;
		}

		public bool GetClientPosition(Vector3 _ServerPos, ref Vector3 _ClientPos) {
			// Inverse of GetServerPosition: it adds client_axis back and always returns true.
			_ClientPos = _ServerPos + info.client_axis;
			
			return true;
		}

		/// <summary>
		/// Sorts the street entries by descending priority on first use, then returns the first
		/// entry whose offset bit is set in the cell value, so the highest priority wins.
		/// Array.Sort is not stable, so order among equal priorities is not fixed.
		/// </summary>
		bool GetStreetInfo(uint _StreetData, ref MapData.Info.StreetInfo _StreetInfo) {

			if (info.streets != null) {
				if (!m_StreetInfoListWasSorted) {
					Array.Sort(info.streets, MapData.Info.StreetInfo.Comparer.Instance);
					m_StreetInfoListWasSorted = true;
				}
				for(var i = 0; i < info.streets.Length; ++i) {
					// Example: cell value 0b101 matches offsets 0 and 2; if those entries have
					// priorities 1 and 5, the priority-5 entry is returned.
					if(Get(_StreetData, info.streets[i].offset)) {
						_StreetInfo = info.streets[i];
						return true;
					}
				}
			}
			return false;
		}

		public bool GetStreetInfo(Vector3 _ClientPos, ref MapData.Info.StreetInfo _StreetInfo) {
			// Fails quietly when no street grid was loaded or merged, or the position falls
			// outside the map.
			if(street_data == null || street_data.Length <= 0) {
				return false;
			}
			var idx = 0;
			if(!DataIndex(_ClientPos, ref idx)) {
				return false;
			}
			if(idx >= street_data.Length) {
				return false;
			}
			return GetStreetInfo(street_data[idx], ref _StreetInfo);
		}

		/// <summary>
		/// Visits the cells of the rectangle starting at (_X, _Z), stopping at server_size.x and
		/// server_size.z, and passes each one's flags and client-space centre to _Do.
		/// </summary>
		public void ForEachData(int _X, int _Z, int _Width, int _Height, Action<DataInfo> _Do) {
			if(_Do == null) {
				return;
			}

			if(!m_Valid || data == null || data.Length <= 0) {
				return;
			}

			// A quarter unit centres the point in its half-unit cell. Example: column j = 3 gives
			// client_axis.x + 1.5 + 0.25.
			var tmp = 0.25f;
			var pos = new Vector3();
			for(var i = _Z; i < _Z + _Height && i < (int)info.server_size.z; ++i) {
				for(var j = _X; j < _X + _Width && j < (int)info.server_size.x; ++j) {
					pos.x = info.client_axis.x + (j / 2f) + tmp;
					// The reported height is the top of the client volume, and distance carries
					// the client height, which suits a downward probe from above the map.
					pos.y = info.client_axis.y + info.client_size.y;
					pos.z = info.client_axis.z + (i / 2f) + tmp;

					var idx = (int)(j + i * info.server_size.x);
					// Cells beyond the end of data are skipped rather than read.
					if(idx < data.Length) {
						_Do.Invoke(new DataInfo() {
							idx = idx,
							x = j,
							z = i,
							pos = pos,
							value = data[idx],
							distance = info.client_size.y
						});
					}
				}
			}
		}

		/// <summary>
		/// Same walk as ForEachData over street_data, reporting each cell's street bits.
		/// </summary>
		public void ForEachStreetData(int _X, int _Z, int _Width, int _Height, Action<StreetDataInfo> _Do) {
			if(_Do == null) {
				return;
			}

			if(!m_Valid || street_data == null || street_data.Length <= 0) {
				return;
			}

			var pos = new Vector3();
			for(var i = _Z; i < _Z + _Height && i < (int)info.server_size.z; ++i) {
				for(var j = _X; j < _X + _Width && j < (int)info.server_size.x; ++j) {
					// Places each reported position at the centre of its half-unit cell, as in
					// ForEachData.
					pos.x = info.client_axis.x + (j / 2f) + 0.25f;
					pos.y = info.client_axis.y + info.client_size.y;
					pos.z = info.client_axis.z + (i / 2f) + 0.25f;
					
					var idx = (int)(j + i * info.server_size.x);
					if(idx < street_data.Length) {

						_Do.Invoke(new StreetDataInfo() {
							idx = idx,
							x = j,
							z = i,
							pos = pos,
							value = street_data[idx],
							distance = info.client_size.y
						});
					}
				}
			}
		}

		/// <summary>
		/// Truncates toward zero per component, so -1.7 becomes -1, not -2.
		/// </summary>
		public static Vector3 ConvertToInteger(Vector3 _Pos) {
			return new Vector3((int)_Pos.x, (int)_Pos.y, (int)_Pos.z);
		}

		/// <summary>
		/// In-place form used by DataIndex; it changes the caller's vector.
		/// </summary>
		public static void ConvertToInteger(ref Vector3 _Pos) {
			_Pos.Set((int)_Pos.x, (int)_Pos.y, (int)_Pos.z);
		}
	}
}
