// Stand-in of the Xffect particle effect component: blank, Active and DeActive only show and hide its object.
using UnityEngine;

public class XffectComponent : MonoBehaviour
{
	public void Initialize()
	{
	}

	public void Active()
	{
		gameObject.SetActive(true);
	}

	public void DeActive()
	{
		gameObject.SetActive(false);
	}
}
