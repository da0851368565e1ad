// Stand-in of NGUI's UIToggledObjects: shows or hides objects as the toggle on the same object changes.
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
	public List<GameObject> activate;

	public List<GameObject> deactivate;

	void Awake ()
	{
		UIToggle toggle = GetComponent<UIToggle>();
		if (toggle != null) EventDelegate.Add(toggle.onChange, Toggle);
	}

	public void Toggle ()
	{
		if (UIToggle.current == null || !enabled) return;
		bool val = UIToggle.current.value;
		if (activate != null)
			for (int i = 0; i < activate.Count; ++i) NGUITools.SetActive(activate[i], val);
		if (deactivate != null)
			for (int i = 0; i < deactivate.Count; ++i) NGUITools.SetActive(deactivate[i], !val);
	}
}
