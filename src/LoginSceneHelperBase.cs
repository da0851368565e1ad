/*
 * Base component for login-scene helpers. Every method here is a virtual no-op or returns null or
 * false, so a subclass overrides only the steps its scene supports. It carries the camera-move
 * references and two role-selection delegates, which nothing here invokes.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Engine;

public class LoginSceneHelperBase : MonoBehaviour
{
    /// <summary>
    /// The first three values are implicitly 0, 1 and 2, and the rest are set explicitly from 3 to
    /// 6, so all numbers stay distinct.
    /// </summary>
    public enum EnterSceneType
    {
        SCENE_SELECTROLE = 0,
        SCENE_CREATEROLE,
        SCENE_SELECTCLOTHES,
        Type_CHARACTER = 3,
        CreateRole = 4,
        SelectRole = 5,
        ColorSelect = 6,
    }
    /// <summary>
    /// 表示进入场景时要执行淡入功能（仅在选角场景已经作为3D背景时可能用到）
    /// </summary>
    public bool ShowFadeIn { get; set; }

    #region World Scene Moving
    [SerializeField]
    public Transform transMove;
    [SerializeField]
    public Animator camAnim;
    #endregion

    public delegate void DelegateSelectRole(int jobId, E_Sex sex);
    public DelegateSelectRole EventOnSelectRole;
    public delegate void DelegateSelectRoleEvt(int jobId, int sex);
    public DelegateSelectRoleEvt OnSelectRoleEvt;


    public virtual void Init()
    {

    }

    public virtual void EnterScene(EnterSceneType type, bool showFade = false)
    {

    }

    public virtual void LoadCreateRoleModels()
    {

    }

    public virtual void ReleaseCreateRoleModels()
    {

    }

    public virtual CSpriteModel LoadSelectRoleModel(CAvatar avatar, CSpriteModel.DelegateOnModelFinish callback, bool isCreatRole, CTools.E_SpriteModelType type = CTools.E_SpriteModelType.CreateRole)
    {
        return null;
    }

    public virtual void ReleaseSelectRoleModel()
    {

    }

    public virtual void Release()
    {
        
    }

    public virtual void SelectRole(int jobId, E_Sex sex)
    {
        
    }

    public virtual void ResetSelect()
    {

    }

    public virtual bool TryResetTargetRole()
    {
        return false;
    }
}
