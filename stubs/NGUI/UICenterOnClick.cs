// Stand-in of NGUI's UICenterOnClick: a click on this item centres it in its scroll view.
using UnityEngine;

public class UICenterOnClick : MonoBehaviour
{
	/// <summary>Centres this item; public so the game can call it directly (the game's customisation).</summary>
	public void OnClick ()
	{
		UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		if (center != null && center.enabled) center.CenterOn(transform);
	}
}
