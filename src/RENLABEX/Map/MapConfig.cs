/*
 * Holds one loaded map's data in a Unity component and answers grid queries on it: cell index,
 * block and warning flags, and client/server position and rotation conversion. In edit mode its
 * Update turns mouse clicks into brush edits on coloured helper meshes or new map sprites, and
 * moves the main camera. Load reuses one persistent GameObject, sets id and edit mode, then calls
 * Init, which reads the map data and the axis and size used by the grid methods. SetUp then sizes
 * the BoxCollider and, in edit mode, rebuilds the sprite groups. CreateMesh builds the coloured
 * helper panels that Update paints on.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Map
{
	[Serializable]
	[RequireComponent(typeof(BoxCollider))]
	public class MapConfig : MonoBehaviour
	{
		/// <summary>
		/// Server cells per client unit; HasServerBlock multiplies client positions by it to reach
		/// server cells.
		/// </summary>
		public const int UnitPerOne = 2;
		/// <summary>
		/// Largest panel width, in server cells, that CreateMesh gives one MapMesh; larger maps are
		/// cut into several panels by Split.
		/// </summary>
		public const int PanelWithMax = 240;
		public const int PanelHeightMax = 240;
		//---------------------------------------------------------------
		//
		// static
		//
		//---------------------------------------------------------------
		public static readonly int LayerMaskRoad = LayerMask.GetMask( "Layer_Road" );
		/// <summary>
		/// Bit masks for the named layers, ORed together when raycasting for surfaces that count as
		/// ground.
		/// </summary>
		public static readonly int LayerMaskBlock = LayerMask.GetMask( "Layer_Block" );
		public static readonly string OutputDirectory = "Data/Map";
		/// <summary>
		/// The single live instance; Awake sets it and OnDestroy clears it.
		/// </summary>
		private static MapConfig ms_Instance = null;
		/// <summary>
		/// Client-space position of grid cell (0,0), set from client_axis in Init and added back in
		/// GPosToV3.
		/// </summary>
		private Vector3 m_Axis = Vector3.zero;
		/// <summary>
		/// Server grid size from Init; its x is the row width used by GetIndex.
		/// </summary>
		private Vector3 m_v3Size = Vector3.zero;
		/// <summary>
		/// Sorts raycast hits so the highest point comes first, letting callers take the topmost
		/// surface under a ray instead of the nearest one.
		/// </summary>
		public class CompareRaycastHit : IComparer<RaycastHit>
		{
			public static CompareRaycastHit Instance = new CompareRaycastHit();
			
			/// <summary>
			/// Returns -1 when _X is higher, 0 on equal heights and 1 otherwise, which gives
			/// descending order by y.
			/// </summary>
			public int Compare(RaycastHit _X, RaycastHit _Y)
			{
				if( _X.point.y > _Y.point.y )
				{
					return -1;
				}
				if( _X.point.y == _Y.point.y )
				{
					return 0;
				}
				return 1;
			}
		}
		//---------------------------------------------------------------
		//
		// editor only
		//
		//---------------------------------------------------------------
		[System.NonSerialized]
		public int road_point_id_end = -1;
		/// <summary>
		/// This field and road_point_id_end above hold the highest road and road point ids seen,
		/// found by Init's scan. They start at -1, so on an empty map the first new id from
		/// CheckAndReIndex is 0.
		/// </summary>
		[System.NonSerialized]
		public int road_id_end = -1;
		[SerializeField]
		[Header("地图ID")]
		[LiteExtra.ReadOnlyInInspector]
		public int id;
		/// <summary>
		/// Steepest road slope, in degrees from straight up, that GetRoadValue still treats as
		/// passable.
		/// </summary>
		[System.NonSerialized]
		public float MaxAngle = 90;
		[System.NonSerialized]
		public float CameraDistance = 20;
		/// <summary>
		/// Brush radius handed to the mesh Revise calls on each left-click edit.
		/// </summary>
		[System.NonSerialized]
		public int BrushSize = 2;
		/// <summary>
		/// Camera speed in units per second for the arrow and WASD keys.
		/// </summary>
		[System.NonSerialized]
		public float KeyboardMoveSpeed = 10;
		/// <summary>
		/// Right-drag state: whether a drag is running, the yaw and pitch built from it, and the
		/// mouse position and camera rotation at its start.
		/// </summary>
		bool m_RBClicked = false;
		float m_RBAngleY;
		float m_RBAngleX;
		Vector3 m_RBPositoinStart;
		Quaternion m_RBRotationStart;

		/// <summary>
		/// Server position of the last painted point, or all -1 when the click did not map to a
		/// server cell.
		/// </summary>
		[SerializeField]
		[LiteExtra.ReadOnlyInInspector]
		public Vector3 ServerPos = new Vector3(-1, -1, -1);

		/// <summary>
		/// A rectangle in server cells; y holds the z extent of the grid.
		/// </summary>
		private struct SplitRect
		{
			public int x;
			public int y;
			public int width;
			public int height;
		}

		//---------------------------------------------------------------
		//
		// default
		//
		//---------------------------------------------------------------
		bool m_bInit;
		/// <summary>
		/// Loaded map data; null until Init or the DataHandler setter supplies it, and set back to
		/// null when Load fails.
		/// </summary>
		MapData m_Data = null;
		public AMapSpriteLoaderFactory aMapSpriteLoaderFactory;
		/// <summary>
		/// Returns null without data, and the setter does nothing then.
		/// </summary>
		public MapData.Info.StreetInfo[] DataStreetInfo
		{
			get
			{
				if( m_Data == null )
				{
					return null;
				}
				return m_Data.info.streets;
			}
			set
			{
				if( m_Data == null )
				{
					return;
				}
				m_Data.info.streets = value;
			}
		}
		
		public static MapConfig Instance
		{
			get{ return ms_Instance; }
		}
		
		/// <summary>
		/// Type and id that the next spawned sprite gets; CheckAndReIndex overwrites the id for
		/// road and road point types.
		/// </summary>
		CSprite.ESpriteType m_SpriteTempType = CSprite.ESpriteType.Monster;
		public CSprite.ESpriteType SpriteTempType
		{
			get{ return m_SpriteTempType; }
			set{ m_SpriteTempType = value; }
		}
		int m_SpriteTempId;
		public int SpriteTempId
		{
			get{ return m_SpriteTempId; }
			set{ m_SpriteTempId = value; }
		}
		
		/// <summary>
		/// A second MapConfig is deactivated and destroyed at once, so Instance keeps pointing at
		/// the first.
		/// </summary>
		void Awake()
		{
			if ( ms_Instance == null )
			{
				ms_Instance = this;
			}
			else
			{
				gameObject.SetActive( false );
				Destroy( gameObject );
			}
		}

		/// <summary>
		/// Does nothing on an inactive object. On load failure or exception it logs and destroys
		/// its own GameObject, and m_bInit stays false.
		/// </summary>
		public void Init()
		{
			if( false == gameObject.activeSelf )
			{
				return;
			}
			if( m_Data == null )
			{
				m_Data = new MapData();
			}
			try
			{
				if( false == m_Data.Load( id, true, true ) )
				{
					LiteCommon.BLog.E( this, "地图" + id + " 加载失败" );
					gameObject.SetActive( false );
					Destroy( gameObject );
					m_Data = null;
					return;
				}
				// Scans the loaded points and paths for their largest ids, so ids made later by
				// CheckAndReIndex don't collide with stored ones.
				MapData.Info info = m_Data.info;
				if (info.points != null)
				{
					for (int p = 0; p < info.points.Length; p++)
					{
						if (info.points[p].id > road_point_id_end)
						{
							road_point_id_end = info.points[p].id;
						}
					}
				}
				if (info.path != null)
				{
					for (int r = 0; r < info.path.Length; r++)
					{
						if (info.path[r].id > road_id_end)
						{
							road_id_end = info.path[r].id;
						}
					}
				}
				// The axis and size are read from the data here, so the grid queries below give
				// wrong indices until Init has succeeded.
				m_Axis = (Vector3)DataHandler.info.client_axis;
				m_v3Size = (Vector3)DataHandler.info.server_size;
				float v = 0.25f;//单边位移半像素补位，避免穿透地面
				m_v3Offset = new Vector3(v, 0, v);
			}
			catch( Exception e )
			{
				LiteCommon.BLog.E( "无法读取地图" + id + "\n" + e.Message + "\n" + e.StackTrace );
				gameObject.SetActive( false );
				Destroy( gameObject );
				return;
			}
			//
			m_bInit = true;
		}

		/// <summary>
		/// Row-major index with row width m_v3Size.x; for x 3, z 2 and width 100 it gives 203. The
		/// float overload truncates the sum with (int).
		/// </summary>
		public int GetIndex( global::Grid.Position aPos )
		{
			return (int)(aPos.x + aPos.z * m_v3Size.x);
		}
		public int GetIndex( float fX, float fZ )
		{
			return (int)(fX + fZ * m_v3Size.x);
		}
		public bool GetBlockWithDir( float fX, float fZ, PathGridNearby _Dir, ref float fNextX, ref float fNextZ, bool _New = false )
		{
			if( _Dir == PathGridNearby.Max )
			{
				return false;
			}
			float fOffsetX = 0;
			float fOffsetZ = 0;
			GetOffset( _Dir, ref fOffsetX, ref fOffsetZ );
			fNextX = fX + fOffsetX;
			fNextZ = fZ + fOffsetZ;
			return GetBlock( fNextX, fNextZ );
		}
		public bool GetWarningWithDir( float fX, float fZ, PathGridNearby _Dir, ref float fNextX, ref float fNextZ, bool _New = false )
		{
			if( _Dir == PathGridNearby.Max )
			{
				return false;
			}
			float fOffsetX = 0;
			float fOffsetZ = 0;
			GetOffset( _Dir, ref fOffsetX, ref fOffsetZ );
			fNextX = fX + fOffsetX;
			fNextZ = fZ + fOffsetZ;
			return GetWarning( fNextX, fNextZ );
		}
		public bool GetWarning( float fX, float fZ )
		{
			int nIndex = GetIndex( fX, fZ );
			// Cells outside the data array count as not warned, while GetBlock below treats them
			// as blocked.
			if( nIndex < 0 || nIndex >= DataHandler.data.Length )
				return false;
			return MapData.Get( DataHandler.data[nIndex], MapData.EAreaType.NotRecommendPass );
		}
		public bool GetBlock( float fX, float fZ )
		{
			int nIndex = GetIndex( fX, fZ );
			if( nIndex < 0 || nIndex >= DataHandler.data.Length )
				return true;
			return MapData.Get( DataHandler.data[nIndex], MapData.EAreaType.Block );
		}
		public bool GetBlock(global::Grid.Position _Pos)
		{
			int nIndex = GetIndex(_Pos);
			if (nIndex < 0 || nIndex >= DataHandler.data.Length)
				return true;
			return MapData.Get(DataHandler.data[nIndex], MapData.EAreaType.Block);
		}
		/// <summary>
		/// Fills unit steps for the eight neighbour directions; any other value leaves the caller's
		/// offsets unchanged.
		/// </summary>
		public static void GetOffset( PathGridNearby _Dir, ref float fOffsetX, ref float fOffsetZ )
		{
			switch( _Dir )
			{
			case PathGridNearby.XP:
				fOffsetX = 1;
				fOffsetZ = 0;
				break;
			case PathGridNearby.XN:
				fOffsetX = -1;
				fOffsetZ = 0;
				break;
			case PathGridNearby.ZP:
				fOffsetX = 0;
				fOffsetZ = 1;
				break;
			case PathGridNearby.ZN:
				fOffsetX = 0;
				fOffsetZ = -1;
				break;
			case PathGridNearby.XPZP:
				fOffsetX = 1;
				fOffsetZ = 1;
				break;
			case PathGridNearby.XPZN:
				fOffsetX = 1;
				fOffsetZ = -1;
				break;
			case PathGridNearby.XNZP:
				fOffsetX = -1;
				fOffsetZ = 1;
				break;
			case PathGridNearby.XNZN:
				fOffsetX = -1;
				fOffsetZ = -1;
				break;
			}
		}
		/// <summary>
		/// Removes the client axis before handing the position to Grid.GetGridPos; GPosToV3 adds it
		/// back.
		/// </summary>
		public global::Grid.Position V3ToGPos( Vector3 _Pos )
		{
			return global::Grid.GetGridPos( _Pos - m_Axis );
		}
		/// <summary>
		/// Quarter-unit shift set in Init and added to every grid-to-client conversion.
		/// </summary>
		Vector3 m_v3Offset = Vector3.zero;
		/// <summary>
		/// Each grid cell is half a client unit. With axis (10,0,20) and offset 0.25, grid (4,0,6)
		/// maps to (12.25,0,23.25).
		/// </summary>
		public Vector3 GPosToV3( global::Grid.Position _Pos )
		{
			return ((Vector3)_Pos) * 0.5f + m_Axis + m_v3Offset;
		}
		public Vector3 GPosToV3( float fX, float fZ )
		{
			return new Vector3( fX, 0, fZ ) * 0.5f + m_Axis + m_v3Offset;
		}
		
		/// <summary>
		/// Init normally ran already from Load, so Start usually only calls SetUp.
		/// </summary>
		void Start()
		{
			if( false == gameObject.activeSelf )
			{
				return;
			}
			if( false == m_bInit )
			{
				Init();
			}
			SetUp();
		}
		
		/// <summary>
		/// For road points and roads, refuses when the data is invalid, else advances the matching
		/// id counter and puts it in SpriteTempId. Any other type keeps the id it has and returns
		/// true.
		/// </summary>
		bool CheckAndReIndex()
		{
			switch( SpriteTempType )
			{
			case CSprite.ESpriteType.RoadPoint:
				{
					if (false == m_Data.IsValid())
					{
						return false;
					}
					road_point_id_end ++;
					SpriteTempId = road_point_id_end;
					return true;
				}
			case CSprite.ESpriteType.Road:
				{
					if (false == m_Data.IsValid())
					{
						return false;
					}
					road_id_end ++;
					SpriteTempId = road_id_end;
					return true;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Road type is refused here; NewRoad creates roads instead.
		/// </summary>
		public void SpawnHelper(Vector3 v3)
		{
			if ( SpriteTempType == CSprite.ESpriteType.Road)
				return;
			if( false == CheckAndReIndex() )
			{
				return;
			}
            aMapSpriteLoaderFactory.SetupMapLoaderComp(GetTransRootByType( SpriteTempType ), v3, Quaternion.identity, SpriteTempType, SpriteTempId, null);
        }
        /// <summary>
        /// Runs only while ToEdit is on. It handles left-click editing or spawning, right-drag
        /// camera turning, right-click recentring and keyboard panning.
        /// </summary>
        private void Update()
		{
			if( false == ToEdit )
			{
				return;
			}
			if( false == gameObject.activeSelf )
			{
				return;
			}
			// The left release picks the topmost road or block surface under the cursor. In
			// ShowAll mode the colours mix several flags, so editing is refused.
			if( Input.GetMouseButtonUp( 0 ) )
			{
				if( AreaType == MapData.EAreaType.ShowAll )
				{
					LiteCommon.BLog.E( this, "此模式下不可编辑！" );
					return;
				}

                RaycastHit obj = new RaycastHit();
				if( GetRoadOrBlock( Camera.main.ScreenPointToRay( Input.mousePosition ), ref obj ) )
				{

					// Without LeftAlt the click paints flags into the data; with LeftAlt it spawns
					// the current sprite type at the hit point.
					if( false == Input.GetKey( KeyCode.LeftAlt ) )
					{

						// Painting needs the helper meshes from CreateMesh, and the street, safe
						// or block record in use must be chosen first, with an id above 0.
						if (m_MapMeshs != null)
						{
							if( ToEditStreet )
							{
									if( DataHandler.info.street_id <= 0 )
									{
										LiteCommon.BLog.E( this, "请先选择街区数据！" );
										return;
									}
							}
							else
							{
								if (AreaType == MapData.EAreaType.Safe)
								{
										if( DataHandler.info.safe_area_id <= 0 )
										{
											LiteCommon.BLog.E( this, "请先选择安全区数据！" );
											return;
										}
								}
								else
								{
									if (AreaType == MapData.EAreaType.Block)
									{
											if( DataHandler.info.block_id <= 0 )
											{
												LiteCommon.BLog.E( this, "请先选择阻挡数据！" );
												return;
											}
									}
								}
							}

							// Each panel gets the same hit point and brush; LeftControl is passed
							// through to the revise calls.
							for (int i = 0; i < m_MapMeshs.Length; i++)
							{
								MapMesh map_mesh = m_MapMeshs[i];
								if (map_mesh != null)
								{
									// 编辑街区
									if( ToEditStreet )
									{
										if( m_EditStreetOffset != -1 )
										{
											map_mesh.ReviseStreet( ref m_Data, obj.point, BrushSize, m_EditStreetOffset, Input.GetKey( KeyCode.LeftControl ) );
										}
									}
									else
									{
										// 编辑地面信息
										map_mesh.Revise( ref m_Data, obj.point, BrushSize, AreaType, Input.GetKey( KeyCode.LeftControl ) );
									}
								}
							}
							// Records the server position of the click for the inspector, or -1 in
							// all axes when GetServerPosition fails.
							if (m_Data != null)
							{
								if( false == m_Data.GetServerPosition( obj.point, ref ServerPos ) )
								{
									ServerPos.x = -1;
									ServerPos.y = -1;
									ServerPos.z = -1;
								}
							}
						}
						else
						{
							LiteCommon.BLog.E( this, "请先生成辅助网格" );
						}
					}
					else
					{

						if (SpriteTempType == CSprite.ESpriteType.Road)
							return;
						// spawn map sprite.
						if( false == CheckAndReIndex() )
						{
							return;
						}
						aMapSpriteLoaderFactory.SetupMapLoaderComp(GetTransRootByType( SpriteTempType ), obj.point, Quaternion.identity, SpriteTempType, SpriteTempId, null);
					}
				}
			}
			// Yaw and pitch are measured from the drag start, not added up each frame, so the
			// rotation always comes from m_RBRotationStart.
			if( Input.GetMouseButton( 1 ) )
			{
				if( false == m_RBClicked )
				{
					m_RBClicked = true;
					m_RBAngleX = 0;
					m_RBAngleY = 0;
					m_RBPositoinStart = Input.mousePosition;
					m_RBRotationStart = Camera.main.transform.rotation;
				}
				else
				{
					// A drag across the full screen height or width gives 90 degrees; 540 pixels
					// on a 1080-pixel screen gives 45.
					m_RBAngleX = 90 * ( Input.mousePosition.y - m_RBPositoinStart.y ) / Screen.height;
					m_RBAngleY = 90 * ( Input.mousePosition.x - m_RBPositoinStart.x ) / Screen.width;
					
					// Yaw is applied first so that the pitch axis below is taken from the yawed
					// camera. Pitch then turns about the horizontal axis normal to forward and up.
					Camera.main.transform.rotation =
						Quaternion.AngleAxis( m_RBAngleY, Vector3.up ) *
							m_RBRotationStart;
					Vector3 axis = Vector3.Cross( Camera.main.transform.forward, Camera.main.transform.up );
					Camera.main.transform.rotation = 
						Quaternion.AngleAxis( m_RBAngleX, axis ) *
							Quaternion.AngleAxis( m_RBAngleY, Vector3.up ) *
							m_RBRotationStart;
				}
			}
			else
			{
				m_RBClicked = false;
			}
			// A right release with no horizontal drag places the camera CameraDistance back along
			// its view from the surface under the cursor. A purely vertical drag also counts.
			if( m_RBAngleY == 0 && Input.GetMouseButtonUp( 1 ) )
			{
				RaycastHit obj = new RaycastHit();
				if( GetRoadOrBlock( Camera.main.ScreenPointToRay( Input.mousePosition ), ref obj ) )
				{
					Camera.main.transform.position = obj.point +
						Camera.main.transform.forward * CameraDistance * -1;
				}
			}
			// Cross(up, forward) is the camera's right in Unity's left-handed frame. The move may
			// have a y part when the camera is tilted.
			Vector3 move = Vector3.zero;
			if( Input.GetKey( KeyCode.RightArrow ) || Input.GetKey( KeyCode.D ) )
			{
				move += Vector3.Cross( Camera.main.transform.up, Camera.main.transform.forward );
			}
			if( Input.GetKey( KeyCode.LeftArrow ) || Input.GetKey( KeyCode.A ) )
			{
				move -= Vector3.Cross( Camera.main.transform.up, Camera.main.transform.forward );
			}
			if( Input.GetKey( KeyCode.UpArrow ) || Input.GetKey( KeyCode.W ) )
			{
				move += Camera.main.transform.forward;
			}
			if( Input.GetKey( KeyCode.DownArrow ) || Input.GetKey( KeyCode.S ) )
			{
				move -= Camera.main.transform.forward;
			}
			// The move runs only when x or z is non-zero, and the speed is scaled by frame time to
			// give units per second.
			if( move.x != 0 || move.z != 0 )
			{
				Vector3 angles = Camera.main.transform.rotation.eulerAngles;
				angles.x = 0;
				angles.z = 0;
				Camera.main.transform.position +=
					move * Time.deltaTime * KeyboardMoveSpeed;
			}
		}
		
		void OnDestroy()
		{
			if ( this == ms_Instance )
			{
				ms_Instance = null;
			}
		}
		
		/// <summary>
		/// Unlike SpawnHelper this also accepts roads, and places the new sprite at the origin with
		/// a fresh id from CheckAndReIndex.
		/// </summary>
		public void NewRoad()
		{
			if( false == CheckAndReIndex() )
			{
				return;
			}
			aMapSpriteLoaderFactory.SetupMapLoaderComp(GetTransRootByType( SpriteTempType ), Vector3.zero, Quaternion.identity, SpriteTempType, SpriteTempId, null);
		}
		
		//---------------------------------------------------------------
		//
		// editor
		//
		//---------------------------------------------------------------
		bool m_ToEdit = false;
		public bool ToEdit
		{
			get { return m_ToEdit; }
			set
			{
				if( m_ToEdit == value )
				{
					return;
				}
				m_ToEdit = value;
			}
		}
		
		bool m_ToEditStreet = false;
		/// <summary>
		/// Switching between street and ground editing clears the helper meshes, because their
		/// colours belong to the old mode; call CreateMesh again afterwards.
		/// </summary>
		public bool ToEditStreet
		{
			get { return m_ToEditStreet; }
			set
			{
				if( m_ToEditStreet == value )
				{
					return;
				}
				m_ToEditStreet = value;
                ClearMeshs();
            }
		}
		
		MapData.EAreaType m_AreaType = MapData.EAreaType.Block;
		/// <summary>
		/// Changing the painted flag clears the meshes for the same reason.
		/// </summary>
		public MapData.EAreaType AreaType
		{
			get { return m_AreaType; }
			set
			{
				if( m_AreaType == value )
				{
					return;
				}
				m_AreaType = value;
                ClearMeshs();
            }
		}
		
		int m_EditStreetId = -1;
		int m_EditStreetOffset = -1;
		/// <summary>
		/// Takes a street id, keeps it only if it exists in the streets list, and stores that
		/// street's bit offset for painting. An unknown id sets both to -1, which disables street
		/// painting.
		/// </summary>
		public int EditStreetId
		{
			get{ return m_EditStreetId; }
			set
			{
				int actual = -1;
				int offset = -1;
				if( m_Data != null )
				{
					MapData.Info.StreetInfo[] list = m_Data.info.streets;
					// With data but no street list the setter leaves the current selection alone.
					if( list == null )
					{
						return;
					}
					for( int i = 0; i < list.Length; i++ )
					{
						if( list[i].id == value )
						{
							actual = value;
							offset = list[i].offset;
							break;
						}
					}
				}
				if( m_EditStreetId == actual )
				{
					return;
				}
				m_EditStreetId = actual;
				m_EditStreetOffset = offset;
                ClearMeshs();
            }
		}
		
		/// <summary>
		/// Casts against all layers, sorts the hits top-down, and returns the first hit whose layer
		/// is in the road or block masks.
		/// </summary>
		bool GetRoadOrBlock( Ray _Ray, ref RaycastHit _Hit )
		{
			RaycastHit[] ary = Physics.RaycastAll( _Ray );
			if( ary == null || ary.Length == 0 )
			{
				return false;
			}
			Array.Sort( ary, CompareRaycastHit.Instance );
			for( int i = 0; i < ary.Length; i++ )
			{
				// GetMask of the hit's layer name gives that layer's single bit, which is tested
				// against both masks.
				if( 0 == ( ( LayerMask.GetMask( LayerMask.LayerToName( ary[i].transform.gameObject.layer ) ) &
					( LayerMaskRoad | LayerMaskBlock ) ) ) )
				{
					continue;
				}
				_Hit = ary[i];
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Gives the collider's world bounds, which SetUp sizes to the map's client area.
		/// </summary>
		public bool GetRange( ref Vector3 _Min, ref Vector3 _Max )
		{
			BoxCollider collider = GetComponent<BoxCollider>();
			if( collider == null )
			{
				return false;
			}
			_Min = collider.bounds.min;
			_Max = collider.bounds.max;
			return true;
		}

		/// <summary>
		/// Assigning new data runs SetUp at once; null is logged and ignored.
		/// </summary>
		public MapData DataHandler{
			get{ return m_Data; }
			set{
				if( value == null )
				{
					LiteCommon.BLog.E( this, "[Data.set] 设置空数据" );
					return;
				}
				m_Data = value;
				SetUp();
			}
		}
		
		Transform m_MapSpriteGroup = null;
		Transform m_MapPointGroup = null;
		Transform m_MapPathGrop = null;
		
		public Transform MapSpriteGroup
		{ 
			get{return m_MapSpriteGroup; }
		}
		public Transform MapPointGroup
		{ 
			get{return m_MapPointGroup; }
		}
		public Transform MapPathGroup
		{ 
			get{return m_MapPathGrop; }
		}
		
		/// <summary>
		/// Puts the transform at the centre of the client box, so the collider centred at zero
		/// spans from axis to axis plus size. Axis (0,0,0) and size (100,10,200) give position
		/// (50,5,100).
		/// </summary>
		public void SetUp()
		{
			if( m_Data == null )
			{
				return;
			}
			gameObject.name = m_Data.info.name;
			Vector3 v3Axis = (Vector3)m_Data.info.client_axis;
			Vector3 v3Size = (Vector3)m_Data.info.client_size;
			transform.position = v3Axis + v3Size * 0.5f;
			BoxCollider comp = GetComponent< BoxCollider >();
			comp.center = Vector3.zero;
			comp.size = (Vector3)m_Data.info.client_size;
			// In edit mode this recreates the sprite groups and drops the old meshes; outside edit
			// mode the groups are never created here.
			if (ToEdit == true)
			{
				ClearMapSprites();
                ClearMeshs();
            }
		}
		/// <summary>
		/// Road points, roads and all other types each have their own parent group. The groups
		/// exist only after ClearMapSprites has run.
		/// </summary>
		Transform GetTransRootByType( CSprite.ESpriteType eType )
		{
			switch( eType )
			{
			case CSprite.ESpriteType.RoadPoint:
				return m_MapPointGroup.transform;
			case CSprite.ESpriteType.Road:
				return m_MapPathGrop.transform;
			}
			return m_MapSpriteGroup.transform;
		}
		/// <summary>
		/// Converts each stored sprite, path and point from server position and yaw to client
		/// space, then places it through the factory under the matching group. A null list ends the
		/// method, and any list after it is not placed.
		/// </summary>
		public void CreateMapSprites()
		{
			if( m_Data == null || m_Data.info.sprites == null )
			{
				return;
			}
			for( int i = 0; i < m_Data.info.sprites.Length; i++ )
			{
				MapData.Info.SpriteInfo _info = m_Data.info.sprites[i];
				Vector3 pos = Vector3.zero;
				ToClient( (Vector3)_info.pos, ref pos );
				Quaternion rot = Quaternion.identity;
				ToClient( _info.dir, ref rot );
                aMapSpriteLoaderFactory.SetupMapLoaderComp(GetTransRootByType( (CSprite.ESpriteType)_info.type ), pos, rot, (CSprite.ESpriteType)_info.type, _info.id, _info);
            }
			if( m_Data == null || m_Data.info.path == null )
			{
				return;
			}
			for( int i = 0; i < m_Data.info.path.Length; i++ )
			{
				MapData.Info.SpriteInfo _info = m_Data.info.path[i];
				Vector3 pos = Vector3.zero;
				ToClient( (Vector3)_info.pos, ref pos );
				Quaternion rot = Quaternion.identity;
				ToClient( _info.dir, ref rot );
                aMapSpriteLoaderFactory.SetupMapLoaderComp(GetTransRootByType( (CSprite.ESpriteType)_info.type ), pos, rot, (CSprite.ESpriteType)_info.type, _info.id, _info);
            }
			if( m_Data == null || m_Data.info.points == null )
			{
				return;
			}
			for( int i = 0; i < m_Data.info.points.Length; i++ )
			{
				MapData.Info.SpriteInfo _info = m_Data.info.points[i];
				Vector3 pos = Vector3.zero;
				ToClient( (Vector3)_info.pos, ref pos );
				Quaternion rot = Quaternion.identity;
				ToClient( _info.dir, ref rot );
                aMapSpriteLoaderFactory.SetupMapLoaderComp(GetTransRootByType( (CSprite.ESpriteType)_info.type ), pos, rot, (CSprite.ESpriteType)_info.type, _info.id, _info);
            }
		}
		/// <summary>
		/// Empties the loader registry, creates any missing group under this object, and destroys
		/// the group's children.
		/// </summary>
		public void ClearMapSprites()
		{
			ClearLoader();
			if( null == m_MapSpriteGroup )
			{
				GameObject node = new GameObject();
				node.name = "map_sprite_group";
				m_MapSpriteGroup = node.transform;
				m_MapSpriteGroup.transform.parent = transform;
				m_MapSpriteGroup.transform.localPosition = Vector3.zero;
				m_MapSpriteGroup.transform.localRotation = Quaternion.identity;
			}
			// Destroy takes effect at frame end, so childCount and the indices stay stable while
			// this loop runs.
			for( int i = 0; i < m_MapSpriteGroup.childCount; i++ )
			{
				Transform child = m_MapSpriteGroup.GetChild( i );
				if( child == null || child.gameObject == null )
				{
					continue;
				}
				GameObject.Destroy( child.gameObject );
			}
			if( null == m_MapPathGrop )
			{
				GameObject node = new GameObject();
				node.name = "map_path_group";
				m_MapPathGrop = node.transform;
				m_MapPathGrop.transform.parent = transform;
				m_MapPathGrop.transform.localPosition = Vector3.zero;
				m_MapPathGrop.transform.localRotation = Quaternion.identity;
			}
			for( int i = 0; i < m_MapPathGrop.childCount; i++ )
			{
				Transform child = m_MapPathGrop.GetChild( i );
				if( child == null || child.gameObject == null )
				{
					continue;
				}
				GameObject.Destroy( child.gameObject );
			}
			if( null == m_MapPointGroup )
			{
				GameObject node = new GameObject();
				node.name = "map_point_group";
				m_MapPointGroup = node.transform;
				m_MapPointGroup.transform.parent = transform;
				m_MapPointGroup.transform.localPosition = Vector3.zero;
				m_MapPointGroup.transform.localRotation = Quaternion.identity;
			}
			for( int i = 0; i < m_MapPointGroup.childCount; i++ )
			{
				Transform child = m_MapPointGroup.GetChild( i );
				if( child == null || child.gameObject == null )
				{
					continue;
				}
				GameObject.Destroy( child.gameObject );
			}
		}
		
		/// <summary>
		/// FilePath(12, "bytes") gives "Data/Map/12.bytes"; a null or empty extension gives
		/// "Data/Map/12".
		/// </summary>
		public static string FilePath( int _Id, string _Ext )
		{
			return OutputDirectory + "/" + _Id + (string.IsNullOrEmpty( _Ext ) ? "" : "." + _Ext);
		}
		
		//---------------------------------------------------------------
		//
		// mesh
		//
		//---------------------------------------------------------------
		MapMesh[] m_MapMeshs = null;
		/// <summary>
		/// Parent of the helper mesh objects; m_MapMeshs above holds the matching MapMesh panels
		/// that Update revises.
		/// </summary>
		Transform m_MapMeshGroup = null;
		
		public bool HasMesh()
		{
			return m_MapMeshs != null && m_MapMeshs.Length > 0;
		}
		
		public void RefreshNotRecommendPass()
		{
			if( m_Data == null )
			{
				return;
			}
			m_Data.RefreshNotRecommendPass();
		}
		
		/// <summary>
		/// Builds coloured helper panels over the server grid, only while playing in the editor.
		/// Each cell is probed downward for the ground height, and a vertex tag is placed half a
		/// unit above it.
		/// </summary>
		public void CreateMesh()
		{
			if( false == Application.isEditor || false == Application.isPlaying )
			{
				return;
			}
			if( m_Data == null )
			{
				return;
			}
			ClearMeshs();
			List< MapMesh > listMesh = new List< MapMesh >();
			SplitRect origin = new SplitRect();
			origin.x = 0;
			origin.y = 0;
			origin.width = (int)m_Data.info.server_size.x;
			origin.height = (int)m_Data.info.server_size.z;
			// A 500 by 300 grid splits into 3 columns and 2 rows, giving 6 panels.
			SplitRect[] list = Split( origin, PanelWithMax, PanelHeightMax );
			for( int i = 0; list != null && i < list.Length; i++ )
			{
				SplitRect rect = list[i];
				MapMesh map_mesh = new MapMesh( rect.x, rect.y, rect.width, rect.height, origin.width, origin.height );
				// 编辑街区
				if( ToEditStreet )
				{
					// Street mode probes only as far as the cell's stored distance, and colours by
					// the street bit at m_EditStreetOffset.
					m_Data.ForEachStreetData( rect.x, rect.y, rect.width, rect.height, delegate( MapData.StreetDataInfo _StreetDataInfo ) {
						Vector3 pos = _StreetDataInfo.pos;
						float y = pos.y - _StreetDataInfo.distance;
						byte value = 0x00;
						Vector3 vn = new Vector3();
						if( false == GetRoadValue( pos, _StreetDataInfo.distance, MaxAngle,
							LayerMaskRoad, LayerMaskBlock, ref value, ref y, ref vn ) )
						{
							return;
						}
						
						pos.y = y + 0.5f;
						GenerateTag( map_mesh, _StreetDataInfo.x, _StreetDataInfo.z, pos, vn, MapData.Get( _StreetDataInfo.value, m_EditStreetOffset, false ) );
					} );
				}
				// 编辑地面信息
				else
				{
					// yLast is shared by this panel's callbacks and starts at 0 for each panel.
					// Safe-area cells with no surface below are drawn at the last height found.
					float yLast = 0;
					m_Data.ForEachData( rect.x, rect.y, rect.width, rect.height, delegate( MapData.DataInfo _DataInfo ) {
						Vector3 pos = _DataInfo.pos;
						float y = pos.y - _DataInfo.distance;
						byte value = 0x00;
						Vector3 vn = new Vector3();
						// Ground mode probes a fixed 1000 units down, and colours from the stored
						// cell byte, not from the probe result.
						if( false == GetRoadValue( pos, 1000.0f, MaxAngle,
							LayerMaskRoad, LayerMaskBlock, ref value, ref y, ref vn ) )
						{
							if (AreaType == MapData.EAreaType.Safe)
							{
								pos.y = yLast;
								GenerateTag( map_mesh, _DataInfo.x, _DataInfo.z, pos, vn, _DataInfo.value );
							}
							return;
						}
						pos.y = y + 0.5f;
						yLast = pos.y;
						GenerateTag( map_mesh, _DataInfo.x, _DataInfo.z, pos, vn, _DataInfo.value );
					} );
				}
				// The mesh object is parented under the mesh group so that ClearMeshs can find and
				// destroy it.
				GameObject gameObject = map_mesh.CreateMesh( "map_mesh_" + i.ToString() );
				if( gameObject != null )
				{
					gameObject.transform.parent = m_MapMeshGroup;
				}
				listMesh.Add( map_mesh );
			}
			m_MapMeshs = listMesh.ToArray();
		}
		
		/// <summary>
		/// Creates the mesh group on first use, destroys its children at frame end, and drops the
		/// panel array, so HasMesh returns false until CreateMesh runs again.
		/// </summary>
		public void ClearMeshs()
		{
			if( null == m_MapMeshGroup )
			{
				GameObject node = new GameObject();
				node.name = "map_mesh_group";
				m_MapMeshGroup = node.transform;
				m_MapMeshGroup.parent = transform;
				m_MapMeshGroup.localPosition = Vector3.zero;
				m_MapMeshGroup.localRotation = Quaternion.identity;
			}
			for( int i = 0; i < m_MapMeshGroup.childCount; i++ )
			{
				Transform child = m_MapMeshGroup.GetChild( i );
				if( child == null )
				{
					continue;
				}
				GameObject.Destroy( child.gameObject );
			}
			m_MapMeshs = null;
		}
		
		/// <summary>
		/// Cuts _Size into chunks of at most _SizeMax, each starting on the last cell of the one
		/// before. For 500 and 240 it gives starts 0, 239, 478 and sizes 240, 240, 22. A size of 0
		/// gives no chunks.
		/// </summary>
		static void Split( int _Size, int _SizeMax, out List< int > _StartList, out List< int > _SizeList )
		{
			_StartList = new List< int >();
			_SizeList = new List< int >();
			int st = 0;
			int sz = _Size;
			while( sz > _SizeMax )
			{
				st = _Size - sz;
				sz = sz - _SizeMax;
				if( sz <= 0 )
				{
					break;
				}
				// Adding one back makes the next chunk begin one cell earlier, which creates that
				// shared edge cell.
				sz ++;
				_StartList.Add( st );
				_SizeList.Add( _SizeMax );
			}
			if( sz > 0 )
			{
				st = _Size - sz;
				_StartList.Add( st );
				_SizeList.Add( sz );
			}
		}
		/// <summary>
		/// Combines the column and row chunks into one rectangle per pair, row by row.
		/// </summary>
		private static SplitRect[] Split( SplitRect _Rect, int _WidthMax, int _HeightMax )
		{
			List< int > origin_x_list,
				split_width_list,
				origin_y_list,
				split_heigth_list;
			Split( _Rect.width, _WidthMax, out origin_x_list, out split_width_list );
			Split( _Rect.height, _HeightMax, out origin_y_list, out split_heigth_list );
			List< SplitRect > list = new List<SplitRect>();
			for( int i = 0; origin_y_list != null && i < origin_y_list.Count; i++ )
			{
				for( int j = 0; origin_x_list != null && j < origin_x_list.Count; j++ )
				{
					list.Add( new SplitRect{ x = origin_x_list[j], y = origin_y_list[i], width = split_width_list[j], height = split_heigth_list[i] } );
				}
			}
			return list.ToArray();
		}
		
		/// <summary>
		/// Street mode colouring: red when the street bit is set, green otherwise.
		/// </summary>
		void GenerateTag( MapMesh _Mesh, int _X, int _Z, Vector3 _Pos, Vector3 _Normal, bool _Value )
		{
			Color color = _Value ? Color.red : Color.green;
			_Mesh.Add( _X, _Z, _Pos, _Normal, color );
		}
		/// <summary>
		/// ShowAll shows the first set flag, in priority order: block red, not-recommended blue,
		/// safe black, else green. Other modes show red or green for the current AreaType flag
		/// only.
		/// </summary>
		void GenerateTag( MapMesh _Mesh, int _X, int _Z, Vector3 _Pos, Vector3 _Normal, byte _Value )
		{
			Color color;
			if (AreaType == MapData.EAreaType.ShowAll)
			{
				if (MapData.Get( _Value, MapData.EAreaType.Block))
					color = Color.red;
				else if (MapData.Get(_Value, MapData.EAreaType.NotRecommendPass))
					color = Color.blue;
				else if (MapData.Get(_Value, MapData.EAreaType.Safe))
					color = Color.black;
				else
					color = Color.green;
			}
			else
				color = MapData.Get( _Value, AreaType ) ? Color.red : Color.green;

			_Mesh.Add( _X, _Z, _Pos, _Normal, color );
		}
		
		public Vector3 GetClientSize()
		{
			return (Vector3)m_Data.info.client_size;
		}
		
		/// <summary>
		/// Maps a client position to a server cell by removing the quarter-unit offset, scaling by
		/// UnitPerOne and subtracting server_axis. Client (10.25,0,4.75) with axis zero becomes
		/// cell (20,9). Positions off the grid return false.
		/// </summary>
		public bool HasServerBlock( Vector3 _Pos )
		{
			if( m_Data == null )
			{
				return false;
			}
			_Pos -= Vector3.one * 0.5f / UnitPerOne;
			_Pos *= UnitPerOne;
			_Pos -= (Vector3)m_Data.info.server_axis;
			if( _Pos.x < 0 || _Pos.x > m_Data.info.server_size.x || _Pos.z < 0 || _Pos.z > m_Data.info.server_size.z )
			{
				return false;
			}
			int index = (int)(_Pos.x + _Pos.z * m_Data.info.server_size.x);
			if( index >= m_Data.data.Length )
			{
				return false;
			}
			return MapData.Get( m_Data.data[index], MapData.EAreaType.Block );
		}
		
		public bool ToServer( Vector3 _ClientPos, ref Vector3 _ServerPos )
		{
			if( m_Data == null )
			{
				return false;
			}
			return m_Data.GetServerPosition( _ClientPos, ref _ServerPos );
		}
		
		public bool ToClient( Vector3 _ServerPos, ref Vector3 _ClientPos )
		{
			if( m_Data == null )
			{
				return false;
			}
			return m_Data.GetClientPosition( _ServerPos, ref _ClientPos );
		}
		
		/// <summary>
		/// Only the yaw survives, truncated to whole degrees; 359.7 becomes 359.
		/// </summary>
		public bool ToServer( Quaternion _Rot, ref int _AngleWithX )
		{
			_AngleWithX = (int)_Rot.eulerAngles.y;
			return true;
		}
		
		/// <summary>
		/// Overwrites the given rotation with a pure yaw; pitch and roll are dropped.
		/// </summary>
		public bool ToClient( int _AngleWithX, ref Quaternion _Rot )
		{
			_Rot.eulerAngles = new Vector3( 0, _AngleWithX, 0 );
			return true;
		}
		
		public bool ToClient( float _AngleWithX, ref Quaternion _Rot )
		{
			_Rot.eulerAngles = new Vector3( 0, _AngleWithX, 0 );
			return true;
		}
		
		/// <summary>
		/// Casts down from _Origin over _Distance against the road and block layers, and lets the
		/// topmost hit decide. Block layers set the Block bit; road layers set it only when the
		/// surface is steeper than _MaxAngle.
		/// </summary>
		public static bool GetRoadValue( Vector3 _Origin, float _Distance, float _MaxAngle,
			int _LayerMaskRoad, int _LayerMaskBlock, ref Byte _Value, ref float _Y, ref Vector3 _Normal )
		{
			RaycastHit[] ary = Physics.RaycastAll( _Origin, Vector3.down, _Distance, (_LayerMaskRoad | _LayerMaskBlock) );
			if( ary == null || ary.Length == 0 )
			{
				return false;
			}
			// Sorting top-down makes a block sitting on a road win over the road below it.
			Array.Sort( ary, CompareRaycastHit.Instance );
			for( int i = 0; i < ary.Length; i++ )
			{
				string name = LayerMask.LayerToName( ary[i].transform.gameObject.layer );
				int mask = LayerMask.GetMask( name );
				if( ( mask & _LayerMaskBlock ) != 0 )
				{
					_Value = MapData.Set( _Value, MapData.EAreaType.Block, true );
					_Y = ary[i].point.y;
					_Normal = ary[i].normal;
					return true;
				}
				if( ( mask & _LayerMaskRoad ) != 0 )
				{
					// The angle is between the surface normal and straight up. With _MaxAngle 45 a
					// 30-degree slope stays passable and a 60-degree slope is blocked.
					if( Vector3.Angle( Vector3.down * -1, ary[i].normal ) <= _MaxAngle )
					{
						_Value = MapData.Set( _Value, MapData.EAreaType.Block, false );
					}
					else
					{
						_Value = MapData.Set( _Value, MapData.EAreaType.Block, true );
					}
					_Y = ary[i].point.y;
					_Normal = ary[i].normal;
					return true;
				}
			}
			return false;
		}
		
		//---------------------------------------------------------------
		//
		// interface
		//
		//---------------------------------------------------------------
		public static GameObject config_obj = null;
		/// <summary>
		/// Reuses one persistent GameObject for every map, adding the component on first use;
		/// AddComponent runs Awake at once and registers the instance.
		/// </summary>
		public static MapConfig Load( int _MapId, bool _EditMode = false, AMapSpriteLoaderFactory aFactory = null )
		{
			MapConfig config = null;
			if( null == config_obj )
			{
				config_obj = new GameObject();
				DontDestroyOnLoad( config_obj );
				config = config_obj.AddComponent< MapConfig >();
			}
			else
			{
				config = config_obj.GetComponent< MapConfig >();
			}
			config_obj.name = "MapConfig" + _MapId;
			
			config.aMapSpriteLoaderFactory = aFactory;

					// id and ToEdit must be set before Init, because Init loads by id.
					config.id = _MapId;
				config.ToEdit = _EditMode;
			config.Init();
			return config;
		}
		/// <summary>
		/// Registry of sprite loaders, added by callers and emptied by ClearMapSprites.
		/// </summary>
		List<AMapSpriteLoader> m_ltLoaders = new List<AMapSpriteLoader>();
		public void AddLoader( AMapSpriteLoader aLoader )
		{
			m_ltLoaders.Add( aLoader );
		}
		public void ClearLoader()
		{
			m_ltLoaders.Clear();
		}
		/// <summary>
		/// Linear search returning the first loader with matching type and id, or null if none
		/// matches.
		/// </summary>
		public AMapSpriteLoader GetLoader( CSprite.ESpriteType eType, int nId )
		{
			for (int i = 0; i < m_ltLoaders.Count; i++) 
			{
				if (m_ltLoaders[i].type == eType
				    && m_ltLoaders[i].id == nId)
				{
					return m_ltLoaders[i];
				}
			}
			return null;
		}
	}
}
