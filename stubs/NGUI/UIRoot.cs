// Stand-in of NGUI's UIRoot: the top of a UI tree and its virtual screen height.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	/// <summary>Height of the virtual screen the UI is laid out on.</summary>
	public int manualHeight = 720;

	public int activeHeight { get { return manualHeight; } }

	protected virtual void Awake () { }
}
