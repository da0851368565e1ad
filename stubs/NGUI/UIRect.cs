// Stand-in of NGUI's UIRect: the base of widgets and panels; anchors are not computed (drawing is blank).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public GameObject cachedGameObject { get { return gameObject; } }

	public Transform cachedTransform { get { return transform; } }

	/// <summary>The UIRoot above this rectangle, if any.</summary>
	public UIRoot root { get { return NGUITools.FindInParents<UIRoot>(gameObject); } }

	public abstract float alpha { get; set; }

	public virtual void ResetAnchors () { }

	public virtual void UpdateAnchors () { }

	public void ResetAndUpdateAnchors ()
	{
		ResetAnchors();
		UpdateAnchors();
	}

	public virtual void ParentHasChanged () { }

	protected virtual void OnEnable () { OnInit(); }

	protected virtual void OnInit () { }

	protected virtual void Update () { OnUpdate(); }

	protected virtual void OnUpdate () { }

	protected virtual void OnDisable () { }

	protected virtual void OnDestroy () { }
}
