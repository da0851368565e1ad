/*
 * Depond drapes the mesh over the terrain: each vertex's local y is set so that its world height
 * is the terrain height at its x, z plus refHeight.
 */
using UnityEngine;
using TT.tools;

namespace PRIDALIN{
[UnConfuseAll]
public class DepondGround : MonoBehaviour 
{
	
	public float refHeight=0.1f;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void Depond()
	{
		MeshFilter mf=GetComponent<MeshFilter>();
		if(mf!=null)
		{
			Mesh mesh=mf.mesh;
			Vector3[] vertices=mesh.vertices;
			for(int i=0;i<vertices.Length;i++)
			{
				// World x and z are the object's position plus the local vertex offset, so
				// rotation and scale are not applied.
				float absX=transform.position.x+vertices[i].x;
				float absZ=transform.position.z+vertices[i].z;
				vertices[i].y=TEngine.GetAbsoluteTerrHei(absX,absZ)+refHeight-transform.position.y;
			}
			mesh.vertices=vertices;
		}
	}
}
}
