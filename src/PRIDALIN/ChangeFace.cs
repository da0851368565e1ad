/*
 * Rebuilds the SkinnedMeshRenderer's material array whenever faceid, eyeid or meimao differs from
 * its cached copy: slot 0 comes from faces, 1 from eyes and 2 from meimaos.
 */
using UnityEngine;
using System;

using SystemObject=System.Object;
namespace PRIDALIN{
[UnConfuseAll]
public class ChangeFace : MonoBehaviour {

	public Material[] faces;
	public int meimao;
	public Material[] meimaos;
	public Material[] eyes;
	public int eyeid;
	int _eyeid;
	int _faceid;
	public int faceid;
	int _meimao;
	// Use this for initialization
	void Start () {
	
	}

	
	// Update is called once per frame
	void Update () {
	
		if(_faceid!=faceid || _eyeid!=eyeid || _meimao!=meimao)
		{
			_faceid=faceid;
			_eyeid=eyeid;
			_meimao=meimao;
			SkinnedMeshRenderer smr=GetComponent<SkinnedMeshRenderer>();
			// Copies every current material and overwrites only the chosen slots; an index beyond
			// its array or a missing slot leaves that material as it was. The cached ids start at
			// 0, so ids that are all 0 trigger no swap at first.
			Material[] mats=new Material[smr.materials.Length];
			for(int i=0;i<mats.Length;i++)
			{
				mats[i]= smr.materials[i];
			}
			if(smr.materials.Length>0 && faces.Length>faceid)
			{ 
				mats[0]=faces[faceid];
			}
			if(smr.materials.Length>1 && eyes.Length>eyeid )
			{
				mats[1]=eyes[eyeid];
			}
			if(smr.materials.Length>2 && meimaos.Length>meimao)
			{
				mats[2]=meimaos[meimao];
			}
			smr.materials=mats;
		}
	}
}
}
