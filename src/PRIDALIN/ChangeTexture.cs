/*
 * str_textures holds one '|'-separated index per material, and material i gets tex[i*8 + index],
 * so tex holds eight choices per slot: "2|5" gives tex[2] and tex[13].
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using SystemObject=System.Object;
namespace PRIDALIN{
[UnConfuseAll]
public class ChangeTexture : MonoBehaviour 
{
	
	public Texture[] tex = new Texture2D[64] ;
	public List<BodyPart> list_bp = new List<BodyPart>() ;
	public string str_textures = string.Empty;
	public string str_flag = string.Empty;
	public void BrushInit()//prt1--prt8
	{
		string[] idxist = str_textures.Split('|');
		int i = 0;
		foreach(Material mt in GetComponent<Renderer>().materials)
		{
			mt.mainTexture=tex[i*8+int.Parse(idxist[i])];
			++i;
		}
	}
		
	void Start () 
	{
	}

	public void BrushTexture()//prt1--prt8
	{
		string[] idxist = str_textures.Split('|');
		int i = 0;
		// Unlike BrushInit, this writes the shared materials, so every renderer using them
		// changes.
		foreach(Material mt in GetComponent<Renderer>().sharedMaterials)
		{
			mt.mainTexture=tex[i*8+int.Parse(idxist[i])];
			++i;
		}
	}	
	
	void Update () 
	{
	}
}
}
