/*
 * Once a CamFollow instance exists, finds the camera's child named camname (saved as the
 * cameraname XML attribute) and takes its Camera. It then passes that camera's targetTexture, this
 * transform and _EvdevanTex to TEngine.SetShaderTexture. Lookup retries each frame until found,
 * binding happens a frame later, and bInit then stops all work.
 */
using UnityEngine;
using TT;
using TT.tools;
using System.Xml;
using System;
using SystemObject=System.Object;

namespace PRIDALIN{
public class CameraTargetInfo : TEffectBase {
	public string camname;
	public Camera cam;
	public bool bInit=false;
	public override void GetValue(XmlElement ele)
	{
		camname=ele.GetAttribute("cameraname");
		base.GetValue( ele);
	}
	
	public override void SaveValue(XmlElement ele)
	{
		ele.SetAttribute( "cameraname",camname);
		base.SaveValue(ele);
	}

	public void Update()
	{
		if(bInit)
		{
			return;
		}
		if(CamFollow.GetInstance()==null)
		{
			return;
		}

		if(cam==null)
		{
			Transform camtarget=CamFollow.GetInstance().transform.Find(camname);
			if(camtarget!=null)
			{
				cam=camtarget.GetComponent<Camera>();
			}
		}
		else
		{
			TEngine.SetShaderTexture(transform,"_EvdevanTex",cam.targetTexture);
			bInit=true;
		}
	}
}
}
