/*
 * Runs the login scene's role selection and creation views. Init caches the role raycast layer and
 * the camera rig's pose, then applies graphics-tier toggles and forces four-bone skinning; Release
 * restores the saved skinning setting. EnterScene switches scene objects and camera animations by
 * entry type, while the load and release methods manage the per-class create-role models and a
 * single selected-role model. Update raycasts mouse clicks onto a role; OnSelectRole then moves
 * the camera rig onto it, plays its animation and effect, and locks input for the animation time.
 * curSelectedRoleItem and clickEventMask are the shared state that every path reads or resets.
 */
using System;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Ui;
using RENLABEX.Engine;
using LiteCommon;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// 登录流程中场景脚本
/// </summary>
public class LoginSceneHelper : LoginSceneHelperBase
{
	// 摄像机动画相关
	[Header("对应场景中的摄像机动画")]
	[Space(10)]
	public string camAnimSelectRole;
	/// <summary>
	/// Clip names played on camAnim; camAnimCreateRole is also replayed whenever a focused role is
	/// reset and on ColorSelect.
	/// </summary>
	public string camAnimCreateRole;

	// 选人相关
	[Header("选择人物时，角色的挂点")]
	[Space(10)]
	public Transform selectedModelRoot;

	/// <summary>
	/// Used as the fit target when LoadSelectRoleModel is called with isCreatRole false.
	/// </summary>
	[Header("选择时装时，角色的挂点")]
	[Space(10)]
	public Transform selectedFashionModelRoot;

	/// <summary>
	/// Loops read Length without a null check, so the array must be assigned; null entries inside
	/// it are skipped. SelectRole matches entries on jobId and sex.
	/// </summary>
	[Header("创建角色时的全职业信息")]
	[Space(10)]
	public CreateRoleItem[] roleItems;

	[Header("创建角色场景")]
	[Space(10)]
	public GameObject Obj_SelectRole;

	[Header("选择时装场景")]
	[Space(10)]
	public GameObject Obj_SelectFanshion;

	// 角色所在层
	private PublicConst.E_Layer m_roleLayerMask = PublicConst.E_Layer.Layer_Player;

	/// <summary>
	/// The first two values tag qualityConfigObjects against the device tier; the last two tag
	/// sceneConfigObjects in EnterScene.
	/// </summary>
	public enum eQualityType
	{
		QUALITY_NORMAL,
		QUALITY_HIGH,
		SCENE_SELECT,
		SCENE_CREATE,
	}

	[Header("根据配置显示的内容")]
	[Space(10)]
	public QualityConfigObject[] qualityConfigObjects;

	[Header("在指定场景显示的内容")]
	[Space(10)]
	public QualityConfigObject[] sceneConfigObjects;

	[Serializable]
	public struct QualityConfigObject
	{
		public GameObject obj;
		public eQualityType quality;
	}
	public Bloom bloom;
	public DepthOfField dof;

	// 射线相关常量
	private const float RAY_DISTANCE = 1000;
	/// <summary>
	/// Clicks closer than this many seconds to the last accepted click are ignored, e.g. last
	/// accepted at 10.0, a click at 10.15 is dropped and one at 10.25 is taken.
	/// </summary>
	private const float CLICK_TIME_INTERVAL = 0.2f;

	// 射线检测相关
	private int roleLayerMask;
	/// <summary>
	/// Layer name resolved from m_roleLayerMask in Init and turned into both a bit mask and a layer
	/// index.
	/// </summary>
	private string Str_roleLayerMark;
	private int roleLayer;
	private float lastTime = 0;
	/// <summary>
	/// While true, Update ignores all input; Init, ReleaseCreateRoleModels and SpritePlayAnimation
	/// set it, LoadCreateRoleModels, SelectRole and the animation timer clear it.
	/// </summary>
	private bool clickEventMask = false;
	private RaycastHit hitInfo;

	/// <summary>
	/// While non-null, Update will not start a new raycast selection.
	/// </summary>
	private CreateRoleItem curSelectedRoleItem = null;

	// camera 相关
	private Vector3 camTransOldPosition;
	private Quaternion camTransOldRotation;
	private Vector3 camTransScale;

	// 管理选择的角色
	private CSpriteModel m_SelectedRoleModel;
	
	// 角色事件Mask相关
	private object m_EventMaskTimerObj = new object();

	// 进入场景前的骨骼权重设置
	private BlendWeights catchOldBlendWeight = BlendWeights.OneBone;

	public override void Init()
	{
		// 角色射线相关
		Str_roleLayerMark = LayerMask.LayerToName((int)m_roleLayerMask);
		// GetMask gives the bit mask Raycast filters on, NameToLayer the index compared with the
		// hit object's layer, e.g. layer 8 gives mask 256 and index 8.
		roleLayerMask = LayerMask.GetMask(Str_roleLayerMark);
        roleLayer = LayerMask.NameToLayer(Str_roleLayerMark);

		// 摄像机相关
		if (transMove != null)
		{
			camTransOldPosition = transMove.transform.position;
			camTransOldRotation = transMove.transform.rotation;
			camTransScale = transMove.transform.localScale;
		}

        // Input stays locked until LoadCreateRoleModels unlocks it.
        clickEventMask = true;

		// 初始化当前机型高低配所有内容
		InitQualitySetting();
	}

	// 管理场景元素初始化显示
	private void InitQualitySetting()
	{
		var isGraphicTypeHigh = PerformanceDeviceManager.GetInstance().GetGraphicType() == E_GraphicsType.GT_HIGH;
        if(bloom!=null)
			bloom.enabled =isGraphicTypeHigh ;
        if (dof != null)
			dof.enabled = isGraphicTypeHigh ;

        if (qualityConfigObjects != null)
        {
            for (int i = 0; i < qualityConfigObjects.Length; i++)
            {
                if (qualityConfigObjects[i].obj != null)
                {
                    // An object is active only when its tag matches the device tier, so SCENE_
                    // tagged entries placed here are always turned off.
                    qualityConfigObjects[i].obj.SetActive(isGraphicTypeHigh
                        ? qualityConfigObjects[i].quality == eQualityType.QUALITY_HIGH
                        : qualityConfigObjects[i].quality == eQualityType.QUALITY_NORMAL);
                }
            }
        }

		// Saved first so Release can put back the value that was in effect before this scene.
		catchOldBlendWeight = QualitySettings.blendWeights;
		QualitySettings.blendWeights = BlendWeights.FourBones;
	}

	public override void EnterScene(EnterSceneType type, bool showFade = false)
	{
		// Read later by OnModelLoaded to decide whether to fade in once every create-role model is
		// placed.
		ShowFadeIn = showFade;

		// With no camAnim nothing in this method runs, including the object visibility changes.
		if (camAnim != null)
		{
			switch (type)
			{
				case EnterSceneType.SelectRole:

                    CommonDesigner.SetObjectVisable(Obj_SelectRole, true);
                    CommonDesigner.SetObjectVisable(Obj_SelectFanshion, false);
					// 切换场景显示内容
					if (sceneConfigObjects != null)
					{
						for (int i = 0; i < sceneConfigObjects.Length; i++)
						{
							if (sceneConfigObjects[i].obj != null)
							{
								// Only SCENE_CREATE tagged objects stay active; entries tagged
								// with a quality tier are turned off.
								sceneConfigObjects[i].obj.SetActive(sceneConfigObjects[i].quality == eQualityType.SCENE_CREATE);
							}
						}
					}

					camAnim.Play(camAnimCreateRole);

					break;

				case EnterSceneType.CreateRole:

                    CommonDesigner.SetObjectVisable(Obj_SelectRole, true);
                    CommonDesigner.SetObjectVisable(Obj_SelectFanshion, false);

					// 切换场景显示内容
					if (sceneConfigObjects != null)
					{
						for (int i = 0; i < sceneConfigObjects.Length; i++)
						{
							if (sceneConfigObjects[i].obj != null)
							{
								// Only SCENE_SELECT tagged objects stay active here.
								sceneConfigObjects[i].obj.SetActive(sceneConfigObjects[i].quality == eQualityType.SCENE_SELECT);
							}
						}
					}

					camAnim.Play(camAnimSelectRole);

					break;
				case EnterSceneType.ColorSelect:

					// Both model sets are destroyed before the fashion scene is shown.
					ReleaseSelectRoleModel();
					ReleaseCreateRoleModels();

					CommonDesigner.SetObjectVisable(Obj_SelectRole, false);
					CommonDesigner.SetObjectVisable(Obj_SelectFanshion, true);

					camAnim.Play(camAnimCreateRole);

					break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// 加载创建角色模型
	/// </summary>
	public override void LoadCreateRoleModels()
	{
        for (int i = 0; i < roleItems.Length; i++)
        {
            LoadSpriteModel(roleItems[i]);
        }
		// Input is unlocked once the load requests are issued, not when the models finish loading.
		clickEventMask = false;
    }

	public override void ReleaseCreateRoleModels()
	{
		// Runs first so the camera rig returns and curSelectedRoleItem is cleared while the
		// focused model still exists.
		ResetAnimationState();

		for (int i = 0; i < roleItems.Length; i++)
		{
            if (roleItems[i] != null && roleItems[i].spriteModel != null)
            {
                // Clearing the flag lets OnModelLoaded fit the next model loaded for this item.
                roleItems[i].Initializated = false;
                roleItems[i].spriteModel.Destroy();
				roleItems[i].spriteModel = null;
			}
		}
		clickEventMask = true;
	}

	/// <summary>
	/// 加载选择角色模型
	/// </summary>
	/// <param name="avatar"></param>
	/// <param name="callback"></param>
	/// <param name="isCreatRole"></param>
	/// <param name="type"></param>
	/// <returns></returns>
	public override CSpriteModel LoadSelectRoleModel(CAvatar avatar, CSpriteModel.DelegateOnModelFinish callback, bool isCreatRole, CTools.E_SpriteModelType type = CTools.E_SpriteModelType.UI)
	{
		// Only one selected-role model is kept; any previous one is destroyed.
		ReleaseSelectRoleModel();

		TimeCallBack.DelegateNormalCallBack delayCallback = (aObj) =>
		{
			// Reads the field rather than a captured model, so if another load replaced it, the
			// newer model is the one fitted.
			if (m_SelectedRoleModel != null && selectedModelRoot != null && m_SelectedRoleModel.HostModel != null)
			{
				if (isCreatRole)
				{
					m_SelectedRoleModel.RootFitTo(selectedModelRoot);
				}
				else
				{
					m_SelectedRoleModel.RootFitTo(selectedFashionModelRoot);
				}

				CEngineTools.ChangeLayer(m_SelectedRoleModel.HostModel.transform, (int)m_roleLayerMask);
			}

			// The caller's callback runs even when the model was released or the roots are
			// missing.
			if (callback != null)
			{
				callback();
			}
		};

		CSpriteModel.DelegateOnModelFinish finishCallback = () =>
		{
			// Registered with this as owner, the same owner SelectRole passes to
			// TimeCallBack.StopAllSelf.
			TimeCallBack.BeginForNormalCallBack(this, 0, delayCallback);
		};

		m_SelectedRoleModel = CTools.LoadPlayerSpriteModel(type, avatar, finishCallback, -1, E_Sex.InvalidSex);
		return m_SelectedRoleModel;
	}

	/// <summary>
	/// 释放选择的模型
	/// </summary>
	public override void ReleaseSelectRoleModel()
	{
		if (m_SelectedRoleModel != null)
		{
			m_SelectedRoleModel.Destroy();
			m_SelectedRoleModel = null;
		}
	}


	/// <summary>
	/// 释放场景对象
	/// </summary>
	public override void Release()
	{
		if (curSelectedRoleItem != null)
		{
			// Cancels timers owned by the focused item, such as the delayed animation replay.
			TimeCallBack.StopAllSelf(curSelectedRoleItem);
		}
		ReleaseCreateRoleModels();
		ReleaseSelectRoleModel();
		QualitySettings.blendWeights = catchOldBlendWeight;
	}

    public override void SelectRole(int jobId, E_Sex sex)
	{
		// When several entries match jobId and sex, each is passed to OnSelectRole in turn and the
		// last one stays selected; unlike a click, this path does not raise OnSelectRoleEvt.
		clickEventMask = false;
		// Cancels pending timers owned by this, including OnModelLoaded passes and selected-model
		// fitting.
		TimeCallBack.StopAllSelf(this);
		base.SelectRole(jobId, sex);

		for (int i = 0; i < roleItems.Length; i++)
        {
            if (roleItems[i] != null && roleItems[i].jobId == jobId && roleItems[i].sex == sex)
            {
                OnSelectRole(roleItems[i]);
            }
        }
    }

	public override void ResetSelect()
	{
        ResetAnimationState();
		ShowAllRoles(true);
	}

	public override bool TryResetTargetRole()
	{
		// Returns false without raising OnSelectRoleEvt when nothing is focused.
		if (curSelectedRoleItem == null)
			return false;
		ResetTargetRole();
		ShowAllRoles(true);
		return true;
	}

	/// <summary>
	/// 加载角色
	/// </summary>
    private void LoadSpriteModel(CreateRoleItem roleItem)
	{
        if (roleItem != null)
        {
            // Items with a job id of zero or below are logged and get no model.
            if (roleItem.jobId > 0)
            {
				// 根据不同的机型，加载不同的选择界面UI模型
				bool isGraphTypeHigh = PerformanceDeviceManager.GetInstance().GetGraphicType() == E_GraphicsType.GT_HIGH;
				if (isGraphTypeHigh)// 高配则加载高精度模型
				{
					roleItem.spriteModel = CTools.LoadPlayerSpriteHighestModel(roleItem.jobId, roleItem.sex, OnModelLoaded, CTools.E_SpriteModelType.UI);
				}
				else// 其他配置加载低配模型
				{
					roleItem.spriteModel = CTools.LoadPlayerSpriteHighestModel(roleItem.jobId, roleItem.sex, OnModelLoaded, CTools.E_SpriteModelType.UI);
				}
                
            }
            else
            {
                BLog.E("invalid job id in " + roleItem.transform.name);
            }
        }

    }

    /// <summary>
    /// Each finished model schedules a pass that fits every loaded but unfitted item, so one pass
    /// may place several models.
    /// </summary>
    private void OnModelLoaded()
    {
        TimeCallBack.DelegateNormalCallBack handler = (aObj) =>
        {
            bool isAllRoleItemInited = true;

            for (int i = 0; i < roleItems.Length; i++)
            {
                if (roleItems[i] != null && roleItems[i].spriteModel != null && roleItems[i].spriteModel.HostModel != null && !roleItems[i].Initializated)
                {
					// The item's transform is moved to the role layer so SelectTargetRole's
					// raycast can hit it.
					roleItems[i].spriteModel.RootFitTo(roleItems[i].transform);
					CEngineTools.ChangeLayer(roleItems[i].transform, (int)m_roleLayerMask);

					roleItems[i].Initializated = true;
                }

                // A model that has not loaded yet keeps isAllRoleItemInited false, so the fade-in
                // waits until every item is placed; null entries are skipped.
                if (roleItems[i] != null && !roleItems[i].Initializated)
                {
                    isAllRoleItemInited = false;
                }
            }

            if (ShowFadeIn && isAllRoleItemInited)
            {
                SceneFadeInOut.Instance.FadeIn(() =>
                {
                    SceneFadeInOut.Instance.Release();
                });
            }
        };
        TimeCallBack.BeginForNormalCallBack(this, 0, handler);
    }

    // Update is called once per frame
    void Update()
	{
		// lock event
		if (clickEventMask)
		{
			return;
		}

		if (Input.GetMouseButtonDown(0))
		{
			if (Time.realtimeSinceStartup - lastTime > CLICK_TIME_INTERVAL)
			{
				lastTime = Time.realtimeSinceStartup;
				// While a role is focused, clicks do not reselect; TryResetTargetRole or
				// ResetSelect must clear it first.
				if (curSelectedRoleItem == null)
				{
					SelectTargetRole();
				}
			}
		}
	}

	// 射线查找当前的角色
	void SelectTargetRole()
	{
		// Clicks landing on UI never reach the scene.
		if (BomberUiManager.Instance.CanRayCastUi(Input.mousePosition))
		{
			return;
		}

		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray, out hitInfo, RAY_DISTANCE, roleLayerMask))
		{
			// The hit transform's own object must be on the role layer and carry CreateRoleItem; a
			// hit whose object lacks the component selects nothing.
			if (hitInfo.transform.gameObject.layer == roleLayer)
			{
				CreateRoleItem roleItem = hitInfo.transform.gameObject.GetComponent<CreateRoleItem>();
				if (roleItem != null)
				{
					OnSelectRole(roleItem);
					if (OnSelectRoleEvt != null)
					{
                        OnSelectRoleEvt(roleItem.jobId, (int)roleItem.sex);
					}
				}
			}

		}
	}

	// 重置选择的角色效果
	public void ResetTargetRole()
	{
		if (OnSelectRoleEvt != null)
		{
			// jobId 0 with sex H is sent to listeners as the cleared selection.
			OnSelectRoleEvt(0, (int)E_Sex.H);
		}

        ResetAnimationState();
	}


    public void OnSelectRole(CreateRoleItem roleItem)
    {
        // 根据用户需求上报角色选择埋点信息并发送
        string[] extraInfoList = new string[] { roleItem.jobId.ToString(), ((int)roleItem.sex).ToString() };
		// The report is sent on every call, including reselecting the same role.
		CGameMaster.Instance.LogReport.CheckSendLogReport(ELogReportType.IdChoose_Role_OnSelectRole, extraInfoList);
        CGameMaster.Instance.LogReport.CheckSendKeyPoint(EKeyPoint.RoleId_Submit);

        if (curSelectedRoleItem != null)
        {
            // Detaches the previous item's timers and finish handler so a late load cannot animate
            // a role that is no longer focused.
            TimeCallBack.StopAllSelf(curSelectedRoleItem);

			if (curSelectedRoleItem.spriteModel != null)
				curSelectedRoleItem.spriteModel.EventOnModelFinish -= SpritePlayAnimation;
        }

        // Returns the camera from the previous item and clears curSelectedRoleItem before the new
        // one is assigned.
        ResetAnimationState();

        // Hides every other role and makes sure the chosen one is visible.
        ShowAllRoles(false, roleItem);

        curSelectedRoleItem = roleItem;

        // Camera and animation steps need a model and camAnim; PlayEffect below still runs without
        // them.
        if (curSelectedRoleItem != null && curSelectedRoleItem.spriteModel != null && camAnim != null)
        {
            SyncCameraPosToRole();

			// With an animator already present the animation plays now; otherwise it waits for the
			// model's finish event.
			if (curSelectedRoleItem.RoleAnimator != null)
			{
                // 角色切换直接播放动画
                SpritePlayAnimation();
            }
            else
            {
                if(curSelectedRoleItem.spriteModel!=null)
				  curSelectedRoleItem.spriteModel.EventOnModelFinish  += SpritePlayAnimation;
            }

            camAnim.Play(roleItem.activeCamAnim);
        }

        PlayEffect(true);
    }

    private void SpritePlayAnimation()
    {
        // Unsubscribes first so each subscription triggers this at most once.
        curSelectedRoleItem.spriteModel.EventOnModelFinish -= SpritePlayAnimation;

        // Five frames later the animation is replayed if the animator is not already in that
        // state; owned by the item so StopAllSelf on it cancels the check.
        TimeCallBack.BeginForHowManyFramesAfterCallBack(curSelectedRoleItem, 5, delegate(object iTarget)
        {
            // hard code check
            if (curSelectedRoleItem == null)
            {
                return;
            }
            if (curSelectedRoleItem.RoleAnimator == null)
            {
                return;
            }

            if (!curSelectedRoleItem.RoleAnimator.GetCurrentAnimatorStateInfo(0).IsName(curSelectedRoleItem.activeAnimName))
            {
                curSelectedRoleItem.RoleAnimator.Play(curSelectedRoleItem.activeAnimName);
            }
        });
        if (curSelectedRoleItem.RoleAnimator != null)
        {
            curSelectedRoleItem.RoleAnimator.Play(curSelectedRoleItem.activeAnimName);
        }

		clickEventMask = true;

		// reset
        TimeCallBack.StopAllSelf(m_EventMaskTimerObj);

        // Input is locked for the item's animtionTime seconds; the earlier timer is stopped so
        // repeated selections restart the count.
        TimeCallBack.BeginForNormalCallBack(m_EventMaskTimerObj, curSelectedRoleItem.animtionTime, (obj) =>
		{
			clickEventMask = false;
		});
	}

	private void SetRoleVisible(CreateRoleItem roleItem, bool value)
	{
		if (roleItem != null && roleItem.spriteModel != null)
		{
			// SetActive is called only when the state actually differs.
			if (roleItem.spriteModel.ObjRoot.activeInHierarchy != value)
			{
				roleItem.spriteModel.ObjRoot.SetActive(value);
			}
		}
	}

	// 全部显示，和光效
	private void ShowAllRoles(bool value, CreateRoleItem roleItem = null)
	{
		// Every other item is set to value and the given item to its opposite, e.g.
		// ShowAllRoles(false, x) hides all but x.
		for (int i = 0; i < roleItems.Length; i++)
		{
			if (roleItems[i] != null && roleItems[i] != roleItem)
			{
				SetRoleVisible(roleItems[i], value);
			}
		}

		if (roleItem != null)
		{
			SetRoleVisible(roleItem, !value);
		}
	}

	// 换层级
	public void ChangePlayerLayer()
	{
		for (int i = 0; i < roleItems.Length; i++)
		{
			if (roleItems[i] != null)
			{
				CEngineTools.ChangeLayer(roleItems[i].transform, (int)m_roleLayerMask);
			}
		}
	}


	private void ResetAnimationState()
	{
		// Plays the deactive animation and returns the camera rig while the item is still current,
		// since SyncCameraPosToRole does nothing without it.
		if (curSelectedRoleItem != null && curSelectedRoleItem.spriteModel != null && camAnim != null)
		{
			SyncCameraPosToRole(true);
            curSelectedRoleItem.spriteModel.AnimatorPlay(curSelectedRoleItem.deactiveAnimName, 1);
			camAnim.Play(camAnimCreateRole);
		}

		// Turned off before clearing, because PlayEffect returns early when no item is focused.
		PlayEffect(false);
        curSelectedRoleItem = null;
	}

    public void PlayEffect(bool play)
	{
        if(curSelectedRoleItem == null)
        {
            return;
        }

		// The tier picks which effect object is toggled: animFX on high, animFXLow otherwise.
		bool isGraphTypeHigh = PerformanceDeviceManager.GetInstance().GetGraphicType() == E_GraphicsType.GT_HIGH;// 高精度
		if (isGraphTypeHigh)
		{
            if (curSelectedRoleItem.animFX != null)
            {
                if (play && curSelectedRoleItem.animFX.activeInHierarchy)
                {
                    // An already active effect is switched off first so that activating it again
                    // restarts it.
                    curSelectedRoleItem.animFX.SetActive(false);
                }

                if (curSelectedRoleItem.animFX.activeInHierarchy != play)
                {
                    curSelectedRoleItem.animFX.SetActive(play);
                }
            }
		}
		else
		{
			if (curSelectedRoleItem.animFXLow != null)
			{
				if (play && curSelectedRoleItem.animFXLow.activeInHierarchy)
				{
					curSelectedRoleItem.animFXLow.SetActive(false);
				}

				if (curSelectedRoleItem.animFXLow.activeInHierarchy != play)
				{
					curSelectedRoleItem.animFXLow.SetActive(play);
				}
			}
		}
    }

	void SyncCameraPosToRole(bool back = false)
	{
        if(curSelectedRoleItem!=null)
        {
            // back to old position
            if(!back)
            {
			    transMove.transform.position = curSelectedRoleItem.transform.position;
			    transMove.transform.rotation = curSelectedRoleItem.transform.rotation;
			    // Scale is animScale times the item's localScale per axis, e.g. animScale (2,1,1)
			    // with localScale (0.5,0.5,0.5) gives (1,0.5,0.5).
			    transMove.transform.localScale = new Vector3(curSelectedRoleItem.animScale.x * curSelectedRoleItem.transform.localScale.x, curSelectedRoleItem.animScale.y * curSelectedRoleItem.transform.localScale.y, curSelectedRoleItem.animScale.z * curSelectedRoleItem.transform.localScale.z);
            }
            else
            {
                // Restores the pose cached in Init.
                transMove.transform.position = camTransOldPosition;
                transMove.transform.rotation = camTransOldRotation;
                transMove.transform.localScale = camTransScale;
            }
        }
	}
}
