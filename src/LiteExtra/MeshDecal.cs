/*
 * Builds a square grid mesh on this object and drapes it over colliders below it by casting a ray
 * straight down onto each grid vertex, so the mesh follows the ground like a decal. Start removes
 * any existing MeshFilter, adds a new one and assigns the mesh. LateUpdate can flatten the
 * rotation to yaw only, then reassigns the mesh every frame. RefreshMesh creates the grid, UVs,
 * triangles and tangents on its first call. After that it re-projects the vertices on every call,
 * unless JustOnce is set and one projection has already run.
 */
using UnityEngine;
using System;


namespace LiteExtra {
    [RequireComponent(typeof(MeshRenderer))]
    public class MeshDecal : MonoBehaviour {
        [Header("投影碰撞层")]
        public LayerMask RaycastLayers;
        [Header("检测距离"), Range(1, 5000)]
        public float Distance = 100;
        [Header("精细度"), Range(1, 3)]
        public int MeshSplit = 1;
        [Header("尺寸"), Range(0.1f, 300)]
        public float MeshSize = 1;
        [Header("偏移")]
        public float MeshOffset = 0.1f;
        [Header("仅更新一次")]
        public bool JustOnce = true;
        public bool KeepRotateY = true;

        private Transform m_Transform;
        private MeshFilter m_MeshFilter;
        private Mesh m_Mesh;
        private bool m_Calculated;
        private Vector3 m_EulerAnglesTemp;
        private RaycastHit m_HitTemp;
        private Vector3[] m_VerticesOrigin;
        private Vector3[] m_VerticesPos;
        private Vector3[] m_VerticesNor;

        private void Fix() {
            m_MeshFilter = gameObject.GetComponent<MeshFilter>();
            if (m_MeshFilter != null) {
                // DestroyImmediate removes the filter in the same frame, so Generate can add a new
                // one right after.
                DestroyImmediate(m_MeshFilter);
            }
            // Clearing this makes the next RefreshMesh project the vertices even when JustOnce is
            // set.
            m_Calculated = false;
        }

        private void Start() {
            Fix();
            Generate();
        }

        private void LateUpdate() {
            // Both fields are set only by Generate, so nothing runs until Start has finished.
            if (m_Transform == null || m_MeshFilter == null) { return; }
            if (KeepRotateY) {
                // Only the yaw is kept, so the grid stays horizontal while the object still turns
                // around Y.
                m_EulerAnglesTemp = m_Transform.rotation.eulerAngles;
                m_EulerAnglesTemp.x = 0;
                m_EulerAnglesTemp.z = 0;
                m_Transform.rotation = Quaternion.Euler(m_EulerAnglesTemp);
            }
            // With JustOnce set, RefreshMesh returns the cached mesh after the first projection,
            // so this costs no raycasts.
            m_MeshFilter.mesh = RefreshMesh();
        }

        private bool Generate() {
            m_Transform = transform;
            if (m_Transform == null) { return false; }
            m_MeshFilter = gameObject.AddComponent<MeshFilter>();
            if (m_MeshFilter == null) { return false; }
            m_Transform = transform;
            if (m_Transform == null) { return false; }
            m_MeshFilter.mesh = RefreshMesh();
            return true;
        }

        /// <summary>
        /// The local grid point goes to world space and is raycast. The hit point, raised by
        /// MeshOffset world units, is converted back to local space, and the hit normal is written
        /// to _Normal. On a miss the point keeps its own height plus MeshOffset, and the normal is
        /// up.
        /// </summary>
        private Vector3 FindPosition(Vector3 _Origin, ref Vector3 _Normal) {
            _Origin = m_Transform.localToWorldMatrix.MultiplyPoint(_Origin);
            Vector3 l_Origin = _Origin;
            // The ray starts at world y = 500 and reaches 1000 units down, so only surfaces
            // between y 500 and -500 are found.
            l_Origin.y = 500;
            if (Physics.Raycast(l_Origin, Vector3.down, out m_HitTemp, 1000, RaycastLayers.value)) {
                _Origin = m_HitTemp.point + Vector3.up * MeshOffset;
                _Normal = m_HitTemp.normal;
            } else {
                _Origin = _Origin + Vector3.up * MeshOffset;
                _Normal = Vector3.up;
            }
            return m_Transform.worldToLocalMatrix.MultiplyPoint(_Origin);
        }

        private Mesh RefreshMesh() {
            if (JustOnce && m_Calculated) { return m_Mesh; }
            // With MeshSplit 1 the grid is 3 by 3, or 9 vertices. MeshSize 1 gives a step of 1/3,
            // so the vertices sit at -1/3, 0 and 1/3 and the grid spans 2/3.
            int l_Count = MeshSplit * 2 + 1;
            float l_Size = MeshSize / l_Count;
            if (m_Mesh == null) {
                m_Mesh = new Mesh();
                m_Mesh.name = "Decal";
                m_VerticesOrigin = new Vector3[l_Count * l_Count];
                m_VerticesNor = new Vector3[l_Count * l_Count];
                for (int i = -MeshSplit; i <= MeshSplit; i++) {
                    int j = i + MeshSplit;
                    for (int k = -MeshSplit; k <= MeshSplit; k++) {
                        int l = k + MeshSplit;
                        // Row-major layout: rows run along local z (j) and columns along local x
                        // (l).
                        int index = l + j * l_Count;
                        m_VerticesOrigin[index] = new Vector3(l_Size * k, 0, l_Size * i);
                        m_VerticesNor[index] = Vector3.up;
                    }
                }
                // The copy keeps m_VerticesOrigin flat, so every projection starts from the
                // original grid and offsets never add up.
                m_VerticesPos = m_VerticesOrigin.Clone() as Vector3[];
                m_Mesh.vertices = m_VerticesPos;
                m_Mesh.normals = m_VerticesNor;
                Vector2[] l_UV = new Vector2[l_Count * l_Count];
                for (int i = -MeshSplit; i <= MeshSplit; i++) {
                    int j = i + MeshSplit;
                    for (int k = -MeshSplit; k <= MeshSplit; k++) {
                        int l = k + MeshSplit;
                        int index = l + j * l_Count;
                        // UVs run from 0 to 1 across the grid, for example 0, 0.5 and 1 when
                        // l_Count is 3.
                        l_UV[index] = new Vector2(l * 1.0f / (l_Count - 1), j * 1.0f / (l_Count - 1));
                    }
                }
                m_Mesh.uv = l_UV;
                // Each grid cell becomes two triangles. With l_Count 3, cell 0 gives 0,3,1 and
                // 4,1,3.
                int[] l_Triangles = new int[(l_Count - 1) * (l_Count - 1) * 6];
                for (int i = 0; i < (l_Count - 1); i++) {
                    for (int j = 0; j < (l_Count - 1); j++) {
                        int index = j + i * (l_Count - 1);
                        l_Triangles[index * 6 + 0] = j + i * l_Count;
                        l_Triangles[index * 6 + 1] = j + (i + 1) * l_Count;
                        l_Triangles[index * 6 + 2] = j + 1 + i * l_Count;
                        l_Triangles[index * 6 + 3] = j + 1 + (i + 1) * l_Count;
                        l_Triangles[index * 6 + 4] = j + 1 + i * l_Count;
                        l_Triangles[index * 6 + 5] = j + (i + 1) * l_Count;
                    }
                }
                m_Mesh.triangles = l_Triangles;
                // The tangents come from the flat grid as it is before any vertex is projected.
                CalculateMeshTangents(m_Mesh);
            }
            if (m_Mesh != null) {
                for (int i = -MeshSplit; i <= MeshSplit; i++) {
                    int j = i + MeshSplit;
                    for (int k = -MeshSplit; k <= MeshSplit; k++) {
                        int l = k + MeshSplit;
                        int index = l + j * l_Count;
                        // The ref argument lets FindPosition store the hit normal directly in the
                        // normals array.
                        m_VerticesPos[index] = FindPosition(m_VerticesOrigin[index], ref m_VerticesNor[index]);
                    }
                }
                m_Mesh.vertices = m_VerticesPos;
                m_Mesh.normals = m_VerticesNor;
            }
            m_Calculated = true;
            return m_Mesh;
        }

        public struct Vertice {
            public Vector3 Origin;
            public Vector3 Pos;
            public Vector2 UV;
        }
        /// <summary>
        /// Each triangle's edge and UV deltas give tangent and bitangent directions, and these are
        /// summed per vertex. Each sum is then orthonormalized against the vertex normal.
        /// </summary>
        public static void CalculateMeshTangents(Mesh mesh) {
            //speed up math by copying the mesh arrays  
            int[] triangles = mesh.triangles;
            Vector3[] vertices = mesh.vertices;
            Vector2[] uv = mesh.uv;
            Vector3[] normals = mesh.normals;

            //variable definitions  
            long triangleCount = triangles.Length;
            long vertexCount = vertices.Length;

            Vector3[] tan1 = new Vector3[vertexCount];
            Vector3[] tan2 = new Vector3[vertexCount];

            Vector4[] tangents = new Vector4[vertexCount];

            for (long a = 0; a < triangleCount; a += 3) {
                long i1 = triangles[a + 0];
                long i2 = triangles[a + 1];
                long i3 = triangles[a + 2];

                Vector3 v1 = vertices[i1];
                Vector3 v2 = vertices[i2];
                Vector3 v3 = vertices[i3];

                Vector2 w1 = uv[i1];
                Vector2 w2 = uv[i2];
                Vector2 w3 = uv[i3];

                float x1 = v2.x - v1.x;
                float x2 = v3.x - v1.x;
                float y1 = v2.y - v1.y;
                float y2 = v3.y - v1.y;
                float z1 = v2.z - v1.z;
                float z2 = v3.z - v1.z;

                float s1 = w2.x - w1.x;
                float s2 = w3.x - w1.x;
                float t1 = w2.y - w1.y;
                float t2 = w3.y - w1.y;

                // This is the inverse of the triangle's UV determinant. It is infinite if the
                // triangle's UVs are collinear. On this grid every triangle has a nonzero
                // determinant.
                float div = 1f / (s1 * t2 - s2 * t1);

                Vector3 sdir = new Vector3((t2 * x1 - t1 * x2) * div, (t2 * y1 - t1 * y2) * div, (t2 * z1 - t1 * z2) * div);
                Vector3 tdir = new Vector3((s1 * x2 - s2 * x1) * div, (s1 * y2 - s2 * y1) * div, (s1 * z2 - s2 * z1) * div);

                tan1[i1] += sdir;
                tan1[i2] += sdir;
                tan1[i3] += sdir;

                tan2[i1] += tdir;
                tan2[i2] += tdir;
                tan2[i3] += tdir;
            }

            for (long a = 0; a < vertexCount; ++a) {
                Vector3 n = normals[a];
                Vector3 t = tan1[a];

                Vector3.OrthoNormalize(ref n, ref t);
                tangents[a].x = t.x;
                tangents[a].y = t.y;
                tangents[a].z = t.z;

                // w is -1 when the accumulated bitangent points against normal × tangent, which
                // marks mirrored UV handedness.
                tangents[a].w = (Vector3.Dot(Vector3.Cross(n, t), tan2[a]) < 0.0f) ? -1.0f : 1.0f;
            }

            mesh.tangents = tangents;
        }
    }
}
