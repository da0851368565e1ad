/*
 * Groups the XffectComponent found on direct children: Initialize collects them once, Active and
 * DeActive forward to each, and LateUpdate hides this object once none of them is active.
 */
using UnityEngine;
using System.Collections;

using SystemCollectionsArrayList=System.Collections.ArrayList;
namespace PRIDALIN{
[UnConfuseAll]
public class CompositeXffect : MonoBehaviour 
{
	SystemCollectionsArrayList XffectList = new SystemCollectionsArrayList();
	
	public void Active()
	{
		if (!this.gameObject.activeSelf)
		{
			this.gameObject.SetActive(true);
		}
		
		foreach (XffectComponent xffectComponent in XffectList)
		{
			xffectComponent.Active();
		}
	}
	
	public void DeActive()
	{
		foreach (XffectComponent xffectComponent in XffectList)
		{
			xffectComponent.DeActive();
		}
	}
	
	void Awake()
	{
		Initialize();
	}
	
	void LateUpdate()
	{
		// Returns at the first active child; with no collected children the object is hidden on
		// its first LateUpdate.
		for (int i = 0; i < XffectList.Count; i++)
		{
			XffectComponent component = (XffectComponent) XffectList[i];
			if (component.gameObject.activeSelf)
			{
				return;
			}
		}
		this.gameObject.SetActive(false);
	}
	
	public void Initialize()
	{
		// A filled list makes repeat calls no-ops.
		if (XffectList.Count > 0)
		{
			return;
		}
		
		foreach (Transform trans in transform)
		{
			XffectComponent component = trans.GetComponent<XffectComponent>();
			
			if (component == null)
			{
				continue;
			}
			
			component.Initialize();
			
			XffectList.Add(component);
		}
	}
}
}
