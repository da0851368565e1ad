/*
 * Builds one rectangular block of a larger map grid into a Unity mesh, then recolors it while map
 * flags are edited. Callers fill the block with Add, using full-grid coordinates that the
 * constructor's offset shifts into the block. CreateMesh then walks the grid row by row. It packs
 * the filled cells into vertex arrays, stitches each cell with its already visited lower-left
 * neighbours into triangles, and records a map from global grid index to vertex position. Revise
 * and ReviseStreet rely on that map and on the cached color array, so they only act after
 * CreateMesh has run.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Map
{
    public class MapMesh
    {
        /// <summary>
        /// One grid cell of the block. After CreateMesh has run, Idx is the cell's position in the
        /// mesh vertex array.
        /// </summary>
        public class Vertice
        {
            public int Idx;
            public Vector3 Pos;
            public Vector3 Nor;
            public Color Col;
        }

        /// <summary>
        /// Three vertex array positions; ToArray returns them in the order they enter the mesh
        /// index buffer.
        /// </summary>
        public class Triangle
        {
            public int Idx1;
            public int Idx2;
            public int Idx3;

            public int[] ToArray()
            {
                return new int[] {
                    Idx1, Idx2, Idx3
                };
            }
        }

        /// <summary>
        /// Material bound to the shader found under the given name; each built mesh gets its own
        /// new instance.
        /// </summary>
        public class MapMeshMaterial : Material
        {
            public MapMeshMaterial() : base(Shader.Find("MELRATRA/MapMesh"))
            {
            }
        }

        /// <summary>
        /// The grid is allocated as _Height rows of _Width empty slots, indexed [z][x]. _X and _Z
        /// are the block's origin in the full grid, and _TotalWidth is the full grid's row length,
        /// used to form global indexes.
        /// </summary>
        public MapMesh(int _X, int _Z, int _Width, int _Height, int _TotalWidth, int _TotalHeight)
        {
            m_OffsetX = _X;
            m_OffsetZ = _Z;
            m_VerticeGroup = new Vertice[_Height][];
            for (int i = 0; i < m_VerticeGroup.Length; i++)
            {
                m_VerticeGroup[i] = new Vertice[_Width];
            }
            m_TotalWidth = _TotalWidth;
            m_TotalHeight = _TotalHeight;
        }

        /// <summary>
        /// Stores the vertex at full-grid cell (_X, _Z), or overwrites it; a second call for the
        /// same cell replaces its position, normal and color. The cell must lie inside the block,
        /// because the store below indexes the array directly.
        /// </summary>
        public void Add(int _X, int _Z, 
            Vector3 _Pos, Vector3 _Normal, Color _Color)
        {
            if (m_VerticeGroup == null) return;

            // Converts to block-local coordinates; for example, with offset (10, 20), full-grid
            // cell (12, 23) becomes local (2, 3).
            _X -= m_OffsetX;
            _Z -= m_OffsetZ;
            Vertice rVertice = null;
            rVertice = Find(_X, _Z);
            if (rVertice == null)
            {
                rVertice = new Vertice();
                // This value is provisional: CreateMesh assigns the final vertex array position
                // before any triangle reads it.
                rVertice.Idx = _X + _Z * m_VerticeGroup.Length;
                m_VerticeGroup[_Z][_X] = rVertice;
            }
            rVertice.Pos = _Pos;
            rVertice.Nor = _Normal;
            rVertice.Col = _Color;
        }

        /// <summary>
        /// Emits up to two triangles for the quad whose top-right corner is (_X, _Z), spanning
        /// cells (x-1,z-1), (x,z-1), (x-1,z) and (x,z). The lower-left diagonal neighbour is
        /// required. The triangle using the left neighbour and the one using the lower neighbour
        /// are each added only when that neighbour exists, so a gap in the grid drops only the
        /// triangles that touch it. All three neighbours lie in earlier rows or earlier columns, so
        /// in CreateMesh's row-major loop they already carry final indexes.
        /// </summary>
        private void GenerateTriangle(
            ref List<Triangle> _TriangleList,
            int _X, int _Z)
        {
            if (_TriangleList == null) return;
            Vertice rCenter = Find(_X, _Z);
            if (rCenter == null) return;
            Vertice rLeftDown = Find(_X - 1, _Z - 1);
            if (rLeftDown == null) return;
            Vertice rLeft = Find(_X - 1, _Z);
            if (rLeft != null)
            {
                Triangle rTriangle = new Triangle();
                rTriangle.Idx1 = rCenter.Idx;
                rTriangle.Idx2 = rLeftDown.Idx;
                rTriangle.Idx3 = rLeft.Idx;
                _TriangleList.Add(rTriangle);
            }
            Vertice rDown = Find(_X, _Z - 1);
            if (rDown != null)
            {
                Triangle rTriangle = new Triangle();
                rTriangle.Idx1 = rCenter.Idx;
                rTriangle.Idx2 = rDown.Idx;
                rTriangle.Idx3 = rLeftDown.Idx;
                _TriangleList.Add(rTriangle);
            }
        }

        /// <summary>
        /// Returns null both for coordinates outside the block and for empty slots, which lets edge
        /// cells skip their missing neighbours.
        /// </summary>
        private Vertice Find(int _X, int _Z)
        {
            if (_Z < 0 || _Z >= m_VerticeGroup.Length) return null;
            if (_X < 0 || _X >= m_VerticeGroup[_Z].Length) return null;
            return m_VerticeGroup[_Z][_X];
        }

        /// <summary>
        /// Builds the GameObject only once: a second call, or a mesh with no grid, returns null
        /// without rebuilding. Empty slots are skipped, so the vertex arrays hold only filled
        /// cells, in row-major order.
        /// </summary>
        public GameObject CreateMesh(string _Name = "")
        {
            if (m_MapMeshObj != null) return null;
            if (m_VerticeGroup == null) return null;

            Material rMat = new MapMeshMaterial();
            Mesh rMesh = new Mesh();
            List<Vertice> rVerticeList = new List<Vertice>();
            List<Triangle> rTriangleList = new List<Triangle>();
            for (int i = 0; i < m_VerticeGroup.Length; i++)
            {
                for (int j = 0; j < m_VerticeGroup[i].Length; j++)
                {
                    if (m_VerticeGroup[i][j] != null)
                    {
                        // Global grid index of this cell. For example, offset (10, 20), local j=2,
                        // i=3 and total width 100 give 12 + 23 * 100 = 2312; Revise uses the same
                        // formula to find the vertex again.
                        int rVerticeIdx = j + m_OffsetX + (i + m_OffsetZ) * m_TotalWidth;
                        m_VerticeIdxDict.Add(rVerticeIdx, rVerticeList.Count);
                        // The final index is assigned before GenerateTriangle runs, so this vertex
                        // and all earlier ones already carry their array positions.
                        m_VerticeGroup[i][j].Idx = rVerticeList.Count;
                        rVerticeList.Add(m_VerticeGroup[i][j]);
                        GenerateTriangle(ref rTriangleList, j, i);
                    }
                }
            }
            List<Vector3> rPosList = new List<Vector3>();
            rVerticeList.ForEach(delegate (Vertice _Vertice)
            {
                rPosList.Add(_Vertice.Pos);
            });
            rMesh.vertices = rPosList.ToArray();
            List<Vector3> rNorList = new List<Vector3>();
            rVerticeList.ForEach(delegate (Vertice _Vertice)
            {
                rNorList.Add(_Vertice.Nor);
            });
            rMesh.normals = rNorList.ToArray();
            List<Color> rColList = new List<Color>();
            rVerticeList.ForEach(delegate (Vertice _Vertice)
            {
                rColList.Add(_Vertice.Col);
            });
            // The color array is kept so that later recolors can edit it and assign it back, since
            // Mesh.colors returns a copy.
            m_MeshColors = rColList.ToArray();
            rMesh.colors = m_MeshColors;
            List<int> rTriList = new List<int>();
            rTriangleList.ForEach(delegate (Triangle _Triangle)
            {
                rTriList.AddRange(_Triangle.ToArray());
            });
            // Each triangle contributes three consecutive entries to the index buffer.
            rMesh.triangles = rTriList.ToArray();
            m_MapMeshObj = new GameObject();
            if (string.IsNullOrEmpty(_Name) == true)
            { 
                m_MapMeshObj.name = "map_mesh";
            }
            else
            {
                m_MapMeshObj.name = _Name;
            }
            MeshRenderer rMeshRenderer = m_MapMeshObj.AddComponent<MeshRenderer>();
            rMeshRenderer.material = rMat;
            m_MeshFilter = m_MapMeshObj.AddComponent<MeshFilter>();
            m_MeshFilter.mesh = rMesh;
            return m_MapMeshObj;
        }

        /// <summary>
        /// Paints a square of vertices around a world position, red when _Value is true and green
        /// otherwise, and writes _AreaType with _Value into the matching cells of _Data.data
        /// through MapData.Set. Nothing happens before CreateMesh has run, for a null _Data, for
        /// _Size below 1, or when the converted position is negative on x or z.
        /// </summary>
        public void Revise(ref MapData _Data, Vector3 _Pos, int _Size, MapData.EAreaType _AreaType, bool _Value)
        {
            if (m_VerticeGroup == null) return;
            if (m_MeshFilter == null) return;
            if (m_MeshFilter.mesh == null) return;
            if (m_MeshFilter.mesh.vertices.Length == 0) return;
            if (_Data == null) return;

            if (_Size < 1) return;
            // Turns the size into a half-width: _Size 1 touches only the centre cell, while _Size
            // 3 covers a 5 by 5 square from -2 to +2.
            _Size -= 1;

            // Doubling the position and subtracting the map's server axis gives grid coordinates;
            // the truncation below picks the cell.
            Vector3 rInfluencedPos = _Pos * 2.0f - _Data.info.server_axis;
            if (rInfluencedPos.x < 0.0f || rInfluencedPos.z < 0.0f)
            {
                return;
            }
            int rIdxX = (int)(rInfluencedPos.x);
            int rIdxZ = (int)(rInfluencedPos.z);

            Color rCol;
            if (_Value == true)
            {
                rCol = Color.red;
            }
            else
            {
                rCol = Color.green;
            }
            for (int i = -_Size; i <= _Size; i++)
            {
                for (int j = -_Size; j <= _Size; j++)
                {
                    // Columns outside the full grid are skipped, so that, for example, x = -1 does
                    // not wrap to the last column of the previous row. Rows are filtered only by
                    // the dictionary lookup.
                    if (rIdxX + j < 0 || rIdxX + j >= m_TotalWidth) continue;
                    int rVerticeIdx = (rIdxX + j) + (rIdxZ + i) * m_TotalWidth;
                    // Cells outside this block are absent from the dictionary and are left alone,
                    // so a brush spanning several blocks changes only this block's own part.
                    if (m_VerticeIdxDict.ContainsKey(rVerticeIdx) == true)
                    {
                        int rArrayIndex = m_VerticeIdxDict[rVerticeIdx];
                        if (rArrayIndex >= 0 && rArrayIndex < m_MeshFilter.mesh.colors.Length)
                        {
                            m_MeshColors[rArrayIndex] = rCol;
                            // The global index also serves as the index into the map's flag array,
                            // which is written only when the array is long enough.
                            if (_Data.data != null && rVerticeIdx < _Data.data.Length)
                            {
                                byte rData = _Data.data[rVerticeIdx];
                                _Data.data[rVerticeIdx] = MapData.Set(rData, _AreaType, _Value);
                            }
                        }
                    }
                }
            }
            // Assigning the edited copy back to the mesh is what makes the new colors appear.
            m_MeshFilter.mesh.colors = m_MeshColors;
        }

        /// <summary>
        /// Uses the same brush as Revise but updates _Data.street_data, through the uint overload
        /// of MapData.Set with the given _Offset. The visible color logic is identical.
        /// </summary>
        public void ReviseStreet(ref MapData _Data, Vector3 _Pos, int _Size, int _Offset, bool _Value)
        {
            if (m_VerticeGroup == null) return;
            if (m_MeshFilter == null) return;
            if (m_MeshFilter.mesh == null) return;
            if (m_MeshFilter.mesh.vertices.Length == 0) return;
            if (_Data == null) return;

            if (_Size < 1) return;
            _Size -= 1;

            Vector3 rInfluencedPos = _Pos * 2.0f - _Data.info.server_axis;
            if (rInfluencedPos.x < 0.0f || rInfluencedPos.z < 0.0f)
            {
                return;
            }
            int rIdxX = (int)(rInfluencedPos.x);
            int rIdxZ = (int)(rInfluencedPos.z);

            Color rCol;
            if (_Value == true)
            {
                rCol = Color.red;
            }
            else
            {
                rCol = Color.green;
            }
            for (int i = -_Size; i <= _Size; i++)
            {
                for (int j = -_Size; j <= _Size; j++)
                {
                    if (rIdxX + j < 0 || rIdxX + j >= m_TotalWidth) continue;
                    int rVerticeIdx = (rIdxX + j) + (rIdxZ + i) * m_TotalWidth;
                    if (m_VerticeIdxDict.ContainsKey(rVerticeIdx) == true)
                    {
                        int rArrayIndex = m_VerticeIdxDict[rVerticeIdx];
                        if (rArrayIndex >= 0 && rArrayIndex < m_MeshFilter.mesh.colors.Length)
                        {
                            m_MeshColors[rArrayIndex] = rCol;
                            if (_Data.street_data != null && rVerticeIdx < _Data.street_data.Length)
                            {
                                uint rData = _Data.street_data[rVerticeIdx];
                                _Data.street_data[rVerticeIdx] = MapData.Set(rData, _Offset, _Value, false);
                            }
                        }
                    }
                }
            }
            m_MeshFilter.mesh.colors = m_MeshColors;
        }

        private Mesh Clone(Mesh _Origin)
        {
            return new Mesh
            {
                vertices = _Origin.vertices.Clone() as Vector3[],
                normals = _Origin.normals.Clone() as Vector3[],
                colors = _Origin.colors.Clone() as Color[],
                triangles = _Origin.triangles.Clone() as int[]
            };
        }

        /// <summary>
        /// Jagged grid of block-local cells, indexed [row z][column x]; null slots are cells that
        /// were never added.
        /// </summary>
        private Vertice[][] m_VerticeGroup;
        private int m_OffsetX;
        private int m_OffsetZ;
        private int m_TotalWidth;
        private int m_TotalHeight;
        /// <summary>
        /// Maps a global grid index to its position in the mesh vertex array. CreateMesh fills it,
        /// and both brush methods read it.
        /// </summary>
        private Dictionary<int, int> m_VerticeIdxDict = new Dictionary<int, int>();
        private GameObject m_MapMeshObj;
        private MeshFilter m_MeshFilter;
        /// <summary>
        /// Shared color buffer of the built mesh; both brush methods edit it in place.
        /// </summary>
        private Color[] m_MeshColors;
    }
}
