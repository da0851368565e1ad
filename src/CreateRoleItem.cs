using System;
using UnityEngine;
using RENLABEX.Engine;

/// <summary>
/// One job and sex of the create-role scene: its anchor, the animations and effects played when it is selected,
/// and the model loaded for it.
/// </summary>
[Serializable]
public class CreateRoleItem
{
	public int jobId;
	public E_Sex sex;
	public Transform transform;
	public Animator RoleAnimator;
	public string activeAnimName;
	public string deactiveAnimName;
	public string activeCamAnim;
	public float animtionTime;
	public Vector3 animScale = Vector3.one;
	public GameObject animFX;
	public GameObject animFXLow;

	[NonSerialized]
	public CSpriteModel spriteModel;
	[NonSerialized]
	public bool Initializated;
}
