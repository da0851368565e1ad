/*
 * Shows a 3D wing model preview that switches between a detail view (CanSee), a try-on view
 * (TryIn) and a soul-equip view (SoulEquip), along with use and try-on buttons, a reward tip and
 * model animations. Each data refresh, from OnUpdate or AfterModelSetup, runs SetupData. SetupData
 * compares the model's preview type with _curType, the mode last applied, and either rebuilds the
 * avatar at once or runs a timed coroutine that plays the try tweens while a collider root blocks
 * input. When the sprite model finishes loading, OnModelLoadFinishPlayAni takes the animation
 * controller from the loaded host model and starts an idle or awake clip. Custom notifications add
 * art effects and upgrade or awake animations on top of that state. Init must run before any
 * refresh, and Release resets the panel to the None mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Engine;

namespace RENLABEX
{
    namespace Ui
    {
        /// <summary>
        /// Bound to a WingPreviewModel; every button press is forwarded to the owning UiWingLogic
        /// instead of changing the model here.
        /// </summary>
        public class UiWingPreviewPanel : UiDataModelBasePanel<UiWingLogic.WingPreviewModel>
        {
            #region ------------------------字段-------------------------------
            /// <summary>
            /// 试穿状态下模型节点Y轴坐标
            /// </summary>
            [SerializeField, Header("试穿状态下模型节点Y轴坐标")] private float m_fTryModelRootY = -180.0f;

            /// <summary>
            /// 详情状态下模型节点Y轴坐标
            /// </summary>
            [SerializeField, Header("详情状态下模型节点Y轴坐标")] private float m_fDetialModelRootY = 30.0f;

            /// <summary>
            /// 切换模式动画时长
            /// </summary>
            [SerializeField, Header("切换模式动画时长")] private float m_fAnimationTime = 0.5f;

            /// <summary>
            /// 幻彩名称
            /// </summary>
            [SerializeField, Header("背饰模型节点")] private UILabel m_labelName;

            /// <summary>
            /// 背饰模型节点
            /// </summary>
            [SerializeField, Header("背饰模型节点")] private Transform m_trsWingRoot;

            /// <summary>
            /// 使用外观按钮根节点
            /// </summary>
            [SerializeField,Header("使用外观按钮根节点")] private GameObject m_objCanUse;

            /// <summary>
            /// 试穿按钮根节点
            /// </summary>
            [SerializeField, Header("试穿按钮根节点")] private GameObject m_objQuitTry;

            /// <summary>
            /// 试穿|退出试穿按钮图片
            /// </summary>
            [SerializeField,Header("试穿|退出试穿按钮图片")] private UISprite m_spriteTry;

            /// <summary>
            /// 穿戴状态图片按钮
            /// </summary>
            [SerializeField,Header("穿戴状态图片按钮")] private UISprite m_spriteUseState;

            /// <summary>
            /// 切换状态过程中的碰撞
            /// </summary>
            [SerializeField,Header("切换状态过程中的碰撞")] private GameObject m_objBoxColliderRoot;

            /// <summary>
            /// 进入试穿模式时需要播放的动画
            /// </summary>
            [SerializeField,Header("进入试穿模式时需要播放的动画")] private UITweener[] m_arrTryTweers;

            /// <summary>
            /// 聚灵奖励提示
            /// </summary>
            [SerializeField, Header("聚灵奖励提示")] private UILabel m_labelPolyTip;

            /// <summary>
            /// 聚灵奖励提示root
            /// </summary>
            [SerializeField, Header("聚灵奖励提示root")] private GameObject m_objPolyTip;

            /// <summary>
            /// 魂羽属性按钮
            /// </summary>
            [SerializeField, Header("魂羽属性按钮")] private GameObject m_btnHunYuProp;

            /// <summary>
            /// 标记显示模式的变量
            /// </summary>
            private UiWingLogic.WingPreviewModel.PreviewType _curType;

            /// <summary>
            /// 显示背饰的模型
            /// </summary>
            private CSpriteModel _spriteModel;

            /// <summary>
            /// 旋转
            /// </summary>
            private UITouchSpinNew _touchSpin;

            /// <summary>
            /// 属性展示图标
            /// </summary>
            private List<UiWingPolyspiritPropIconPanel> m_ltPropIcons;

            /// <summary>
            /// 普通动作播放控制器
            /// </summary>
            private UiCommonAniPlayModel m_aAniPlayModel;

            /// <summary>
            /// 魂羽动作播放控制器
            /// </summary>
            private UiCommonAniPlayModel m_aSoulFeatherAniPlayModel;

            /// <summary>
            /// 从共享仓库取的出美术表现中苏醒动画的key
            /// </summary>
            private const string const_awakeAni = "born";

            /// <summary>
            /// 从共享仓库取的出美术表现中空闭动画的key
            /// </summary>
            private const string const_IdleAni = "idle";

            /// <summary>
            /// 是否是第一次播放能力动作
            /// </summary>
            private bool bIsNeedPlayAwake = false;

            /// <summary>
            /// 节点复制出来的
            /// </summary>
            private Vector3 m_vModelRootCopy = Vector3.zero;

            #endregion

            #region ------------------------------------------
            /// <summary>
            /// Wires the three buttons and creates the sprite model with its load handler. It then
            /// puts the model root at the detail height, attaches the model to the UI and parks the
            /// try tweens.
            /// </summary>
            public override void Init()
            {
                base.Init();
                ToolsForUI.AddClickEvent(m_objCanUse, OnClickUse);
                ToolsForUI.AddClickEvent(m_objQuitTry, OnClickQuitTry);
                ToolsForUI.AddClickEvent(m_btnHunYuProp, OnClickHunYuProp);

                _spriteModel = new CSpriteModel(null);
                _spriteModel.Create("WingPreviewModel", true, 0, true);
                // Subscribed for the panel's lifetime, so the handler fires after every avatar
                // change and each reload fetches the animation controller again.
                _spriteModel.EventOnModelFinish += OnModelLoadFinishPlayAni;

                if (m_trsWingRoot)
                {
                    // Only y is replaced. The x and z read here stay in m_vModelRootCopy and are
                    // reused by every later height change. With the default settings the root
                    // starts at y 30.
                    m_vModelRootCopy = m_trsWingRoot.localPosition;
                    m_vModelRootCopy.y = m_fDetialModelRootY;
                    m_trsWingRoot.localPosition = m_vModelRootCopy;
                }
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, _spriteModel, m_trsWingRoot, true);
                if (m_arrTryTweers != null)
                {
                    for (int nIndex = 0; nIndex < m_arrTryTweers.Length; ++nIndex)
                    {
                        if (m_arrTryTweers[nIndex] != null)
                        {
                            // PlayForward followed by ResetToBeginning snaps each tween to its
                            // start pose. Disabling it keeps it from running until a mode switch
                            // plays it.
                            m_arrTryTweers[nIndex].PlayForward();
                            m_arrTryTweers[nIndex].ResetToBeginning();
                            m_arrTryTweers[nIndex].enabled = false;
                        }
                    }
                }
                if (m_objBoxColliderRoot)
                {
                    // The input blocker is meant to be active only while a switch animation runs.
                    m_objBoxColliderRoot.SetActive(false);
                }
                if (!_touchSpin)
                {
                    // Looked up once and cached. Every later use is null-checked because the panel
                    // may have no spin component.
                    _touchSpin = GetComponentInChildren<UITouchSpinNew>();
                }
            }

            public override void Release()
            {
                // Clears per-model state so the next SetupData takes the None branch and rebuilds
                // everything. The sprite model is destroyed here, so Release relies on Init having
                // created it, and Init must run again before the panel is reused.
                m_aAniPlayModel = null;
                m_aSoulFeatherAniPlayModel = null;
                bIsNeedPlayAwake = false;
                _spriteModel.Destroy();
                _spriteModel = null;
                _curType = UiWingLogic.WingPreviewModel.PreviewType.None;
                ToolsForUI.ClearPanelList(ref m_ltPropIcons, UiLogic);
                base.Release();
            }

            /// <summary>
            /// 数据刷新
            /// </summary>
            /// <param name="pars"></param>
            protected override void OnUpdate(params object[] pars)
            {
                base.OnUpdate(pars);
                // Both refresh paths end in SetupData, so a data push and the first model setup
                // follow the same state rules.
                SetupData();
            }

            protected override void AfterModelSetup()
            {
                base.AfterModelSetup();
                SetupData();
            }

            /// <summary>
            /// 设置使用状态
            /// </summary>
            private void SetupUseState()
            {
                // In soul-equip mode the use button is hidden whatever the use state is.
                if (Model.CurPreviewType == UiWingLogic.WingPreviewModel.PreviewType.SoulEquip)
                {
                    CTools.SetActive(m_objCanUse, false);
                }
                else
                {
                    // CanUse and BeingUsed both show the button and differ only in the id passed
                    // to SetIcon. Default and any other value hide it.
                    switch (Model.CurUseState)
                    {
                        case UiWingLogic.WingPreviewModel.UseState.Default:
                            if (m_objCanUse != null)
                            {
                                m_objCanUse.SetActive(false);
                            }
                            break;
                        case UiWingLogic.WingPreviewModel.UseState.CanUse:
                            if (m_objCanUse != null)
                            {
                                m_objCanUse.SetActive(true);
                            }
                            SetIcon(m_spriteUseState, 91204060);
                            break;
                        case UiWingLogic.WingPreviewModel.UseState.BeingUsed:
                            if (m_objCanUse != null)
                            {
                                m_objCanUse.SetActive(true);
                            }
                            SetIcon(m_spriteUseState, 91204059);
                            break;
                        default:
                            if (m_objCanUse != null)
                            {
                                m_objCanUse.SetActive(false);
                            }
                            break;
                    }
                }
            }

            /// <summary>
            /// 设置试穿状态
            /// </summary>
            private void SetupTryState()
            {
                // The try button is shown only in the CanSee and TryIn modes, with a different id
                // given to SetIcon in each, so one button serves as both try and quit. SoulEquip,
                // None and any other type hide it.
                switch (Model.CurPreviewType)
                {
                    case UiWingLogic.WingPreviewModel.PreviewType.CanSee:
                        if (m_objQuitTry != null)
                        {
                            m_objQuitTry.SetActive(true);
                        }
                        SetIcon(m_spriteTry, 91204061);
                        break;
                    case UiWingLogic.WingPreviewModel.PreviewType.TryIn:
                        if (m_objQuitTry != null)
                        {
                            m_objQuitTry.SetActive(true);
                        }
                        SetIcon(m_spriteTry, 91204062);
                        break;
                    default:
                        CTools.SetActive(m_objQuitTry, false);
                        break;
                }
            }

            protected override void OnCustomNotify(int notifyId, params object[] pars)
            {
                // In soul-equip mode the notify id is ignored, and every notify refreshes the tip,
                // replays the level animation and adds the same art effect. In other modes the id
                // is cast to E_CustumNotifyType, and only two of its values do anything.
                base.OnCustomNotify(notifyId, pars);
                if (Model.CurPreviewType == UiWingLogic.WingPreviewModel.PreviewType.SoulEquip)
                {
                    RefreshTipShow();
                    // m_aAniPlayModel stays null until the current avatar has finished loading. A
                    // notify that arrives during a load therefore skips the animation but still
                    // adds the effect.
                    if (m_aAniPlayModel != null
                        && Model.CurPolyspiritInfo != null
                        )
                    {
                        WingsPolyspiritLevelData aWingsPolyspiritLevelData = Model.CurPolyspiritInfo.GetPolyspiritLevelData();
                        if (aWingsPolyspiritLevelData != null)
                        {
                            // An upgrade animation id of 0 makes idle play at once. Otherwise the
                            // logic is flagged as playing until the upgrade clip's callback clears
                            // the flag and returns to idle.
                            if (aWingsPolyspiritLevelData.nUpgradeAniId == 0)
                            {
                                m_aAniPlayModel.PlayAniByStr(aWingsPolyspiritLevelData.StrIdleAni);
                            }
                            else
                            {
                                (this.UiLogic as UiWingLogic).SetIsPlayAni(true);
                                m_aAniPlayModel.PlayAniByStr(aWingsPolyspiritLevelData.StrUpgradeAni, delegate()
                                {
                                    (this.UiLogic as UiWingLogic).SetIsPlayAni(false);
                                    m_aAniPlayModel.PlayAniByStr(aWingsPolyspiritLevelData.StrIdleAni);
                                });
                            }
                        }
                    }

                    //播放特效贴到模型上
                    SourceData aData = null;
                    // The effect path comes from the SourceData table; if the id has no entry, no
                    // effect is added.
                    if (SourceData.Dict.TryGetValue(91101510, out aData))
                    {
                        _spriteModel.AddArtEffect(aData.SourcePath);
                    }
                }
                else
                {
                    UiWingLogic.WingPreviewModel.E_CustumNotifyType eNotifyType = (UiWingLogic.WingPreviewModel.E_CustumNotifyType)notifyId;
                    switch (eNotifyType)
                    {
                        case UiWingLogic.WingPreviewModel.E_CustumNotifyType.UpQualityBack:
                            {
                                //播放进阶后续的特效
                                SourceData aQualityBackEffectSD = null;
                                if (SourceData.Dict.TryGetValue(91101510, out aQualityBackEffectSD))
                                {
                                    _spriteModel.AddArtEffect(aQualityBackEffectSD.SourcePath);
                                }
                            }
                            break;
                        case UiWingLogic.WingPreviewModel.E_CustumNotifyType.ChangedSoulFeather:
                            {
                                //播放进阶特效
                                SourceData aChangeSoulFeatherBackEffectSD = null;
                                if (SourceData.Dict.TryGetValue(91102137, out aChangeSoulFeatherBackEffectSD))
                                {
                                    _spriteModel.AddArtEffect(aChangeSoulFeatherBackEffectSD.SourcePath);
                                }

                                //播放苏醒动画
                                bIsNeedPlayAwake = true;
                                PlayCurSoulFeatherAni();
                            }
                           break;
                    }
                }
            }

            /// <summary>
            /// 刷新数据
            /// </summary>
            private void SetupData()
            {
                // Buttons are refreshed first so they match the model even when the avatar change
                // below is delayed by a coroutine.
                SetupUseState();
                SetupTryState();
                bool bIsPolyspiritType = Model.CurPreviewType == UiWingLogic.WingPreviewModel.PreviewType.SoulEquip;
                // The controllers and the awake flag are dropped because the avatar may be rebuilt
                // below. OnModelLoadFinishPlayAni sets a controller again once the new model
                // loads.
                m_aAniPlayModel = null;
                m_aSoulFeatherAniPlayModel = null;
                bIsNeedPlayAwake = false;
                if (m_labelName != null)
                {
                    m_labelName.text = Model.Name;
                }
                // While _curType is None, as Release leaves it, the model is built at once with no
                // tween: rotation comes from Model.Rot, the avatar matches the mode, and then the
                // mode is recorded.
                if (_curType == UiWingLogic.WingPreviewModel.PreviewType.None)
                {
                    if (_touchSpin)
                    {
                        _touchSpin.ApplyInit(Model.Rot);
                    }
                    if (bIsPolyspiritType)
                    {
                        ChangeToPolySpiritAvatar();
                    }
                    else
                    {
                        CAvatar.ChangeAvatar(_spriteModel, Model.Avatar, CAvatar.E_AvatarApplyType.Model);
                    }
                    _curType = Model.CurPreviewType;
                }
                else if(_curType != Model.CurPreviewType)
                {
                    //属性状态下点击试穿
                    if (Model.CurPreviewType == UiWingLogic.WingPreviewModel.PreviewType.TryIn)
                    {
                        // Entering try-on from detail or soul-equip runs the tweens forward. The
                        // avatar is swapped after the animation time, and the root drops to the
                        // try height once the model loads.
                        StartCoroutine(StartGoTryAnimator());
                    }
                    else if(Model.CurPreviewType == UiWingLogic.WingPreviewModel.PreviewType.CanSee)
                    {
                        // Detail and soul-equip share the detail pose and use no tweens, so
                        // switching between them is immediate. Only leaving try-on runs the
                        // reverse tween coroutine.
                        if(_curType == UiWingLogic.WingPreviewModel.PreviewType.SoulEquip)
                        {
                            SetCommonPos();
                            CAvatar.ChangeAvatar(_spriteModel, Model.Avatar, CAvatar.E_AvatarApplyType.Model);
                        }
                        else
                        {
                            StartCoroutine(StartGoDetialAnimator());
                        }
                        
                    }
                    else if(Model.CurPreviewType == UiWingLogic.WingPreviewModel.PreviewType.SoulEquip)
                    {
                        // Mirrors the CanSee case: coming from detail the switch is immediate, and
                        // coming from try-on the reverse tweens run.
                        if(_curType == UiWingLogic.WingPreviewModel.PreviewType.CanSee)
                        {
                            SetCommonPos();
                            ChangeToPolySpiritAvatar();
                        }
                        else
                        {
                            StartCoroutine(StartGoPolyspiritAnimator());
                        }
                        
                    }
                    // Set at once, even while a coroutine is still running, so OnClickQuitTry
                    // already sees the target mode.
                    _curType = Model.CurPreviewType;
                }
                else
                {
                    // When the mode is unchanged, try-on keeps the user's current rotation while
                    // other modes reset it to Model.Rot. The avatar is reapplied in every case.
                    if(_curType != UiWingLogic.WingPreviewModel.PreviewType.TryIn && _touchSpin)
                    {
                        _touchSpin.ApplyInit(Model.Rot);
                    }
                    if(bIsPolyspiritType)
                    {
                        ChangeToPolySpiritAvatar();
                    }
                    else
                    {
                        CAvatar.ChangeAvatar(_spriteModel, Model.Avatar, CAvatar.E_AvatarApplyType.Model);
                    }
                }
                RefreshTipShow();
                (UiLogic as UiWingLogic).SetIsPlayAni(false);
                CommonDesigner.SetObjectVisable(m_btnHunYuProp, Model.IsShowSoulPropBtn);
            }

            #region  -----------事件响应-------------
            /// <summary>
            /// 试穿|退出试穿按钮点击响应
            /// </summary>
            /// <param name="go"></param>
            private void OnClickQuitTry(GameObject go)
            {
                // Decided by the mode the panel last applied, not by reading Model.
                if(_curType == UiWingLogic.WingPreviewModel.PreviewType.TryIn)
                {
                    (UiLogic as UiWingLogic).QuitTry();
                }
                else
                {
                    (UiLogic as UiWingLogic).TryWing();
                }
            }

            /// <summary>
            /// 使用外观按钮点击
            /// </summary>
            /// <param name="go"></param>
            private void OnClickUse(GameObject go)
            {
                (UiLogic as UiWingLogic).UseWing();
            }

            /// <summary>
            /// 魂羽属性按钮
            /// </summary>
            /// <param name="go"></param>
            private void OnClickHunYuProp(GameObject go)
            {
                (UiLogic as UiWingLogic).OnClickHunYuProp();
            }

            /// <summary>
            /// 聚灵帮助
            /// </summary>
            /// <param name="go"></param>
            private void OnClickPolyHelp(GameObject go)
            {
                // Opens the shared explain window with a fixed text id.
                CGameMaster.Instance.MoudlePlay.UICommonExplainLogic.Open(95000132);
            }
            #endregion

            #region ------------------------动画-----------------------------
            /// <summary>
            /// 开始试穿动画
            /// </summary>
            /// <returns></returns>
            private IEnumerator StartGoTryAnimator()
            {
                if (m_objBoxColliderRoot)
                {
                    // The collider root blocks clicks while the tweens run for m_fAnimationTime
                    // seconds, which defaults to 0.5.
                    m_objBoxColliderRoot.SetActive(true);
                }

                if (m_arrTryTweers != null)
                {
                    for (int nIndex = 0; nIndex < m_arrTryTweers.Length; ++nIndex)
                    {
                        if (m_arrTryTweers[nIndex] != null)
                        {
                            // Restarts each tween from its start so it runs fully forward, even if
                            // it was stopped partway.
                            m_arrTryTweers[nIndex].PlayForward();
                            m_arrTryTweers[nIndex].ResetToBeginning();
                        }
                    }
                }
                yield return new WaitForSeconds(m_fAnimationTime);
                // Added just before the avatar change so it runs on this model's load. The handler
                // removes itself, so it fires once.
                _spriteModel.EventOnModelFinish += OnModelLoadFinish;
                CAvatar.ChangeAvatar(_spriteModel, Model.Avatar, CAvatar.E_AvatarApplyType.Model);
                if (m_objBoxColliderRoot)
                {
                    // The blocker is lifted as soon as the avatar change begins, not when the
                    // model finishes loading.
                    m_objBoxColliderRoot.SetActive(false);
                }
            }

            /// <summary>
            /// 试穿模型加载完毕
            /// </summary>
            private void OnModelLoadFinish()
            {
                if (m_trsWingRoot)
                {
                    // Only y moves, to the try height (default -180). The spin is then set to 180,
                    // which overrides Model.Rot for the try-on view.
                    m_vModelRootCopy.y = m_fTryModelRootY;
                    m_trsWingRoot.localPosition = m_vModelRootCopy;
                }
                if (_touchSpin)
                {
                    _touchSpin.ApplyInit(180);
                }
                _spriteModel.EventOnModelFinish -= OnModelLoadFinish;
            }
            
            /// <summary>
            /// 开始退出试穿动画
            /// </summary>
            /// <returns></returns>
            private IEnumerator StartGoDetialAnimator()
            {
                // Unlike entering try-on, the pose and avatar are restored before the tweens, so
                // the detail model is visible while the panel animates back.
                SetCommonPos();
                CAvatar.ChangeAvatar(_spriteModel, Model.Avatar, CAvatar.E_AvatarApplyType.Model);
                if (m_objBoxColliderRoot)
                {
                    m_objBoxColliderRoot.SetActive(true);
                }
                if (m_arrTryTweers != null)
                {
                    for (int nIndex = 0; nIndex < m_arrTryTweers.Length; ++nIndex)
                    {
                        if (m_arrTryTweers[nIndex] != null)
                        {
                            // With PlayReverse, ResetToBeginning starts each tween from its end,
                            // so it runs back to its start and undoes the try-on tween.
                            m_arrTryTweers[nIndex].PlayReverse();
                            m_arrTryTweers[nIndex].ResetToBeginning();
                        }
                    }
                }
                yield return new WaitForSeconds(m_fAnimationTime);
                if (m_objBoxColliderRoot)
                {
                    m_objBoxColliderRoot.SetActive(false);
                }
            }

            /// <summary>
            /// 开始魂羽动画
            /// </summary>
            /// <returns></returns>
            private IEnumerator StartGoPolyspiritAnimator()
            {
                // Works like leaving try-on, but builds the soul-equip body avatar instead of the
                // normal one.
                SetCommonPos();
                ChangeToPolySpiritAvatar();
                if (m_objBoxColliderRoot)
                {
                    m_objBoxColliderRoot.SetActive(true);
                }
                if (m_arrTryTweers != null)
                {
                    for (int nIndex = 0; nIndex < m_arrTryTweers.Length; ++nIndex)
                    {
                        if (m_arrTryTweers[nIndex] != null)
                        {
                            m_arrTryTweers[nIndex].PlayReverse();
                            m_arrTryTweers[nIndex].ResetToBeginning();
                        }
                    }
                }
                yield return new WaitForSeconds(m_fAnimationTime);
                if (m_objBoxColliderRoot)
                {
                    m_objBoxColliderRoot.SetActive(false);
                }
            }

            /// <summary>
            /// 普通设置坐标
            /// </summary>
            private void SetCommonPos()
            {
                // Resets the rotation to Model.Rot and the root to the detail height. The detail
                // and soul-equip views share this pose.
                if (_touchSpin)
                {
                    _touchSpin.ApplyInit(Model.Rot);
                }
                if (m_trsWingRoot)
                {
                    m_vModelRootCopy.y = m_fDetialModelRootY;
                    m_trsWingRoot.localPosition = m_vModelRootCopy;
                }
            }

            /// <summary>
            /// 魂翼设置Avatar
            /// </summary>
            private void ChangeToPolySpiritAvatar()
            {
                // Skipped entirely if the sprite model, the avatar or its body part is missing,
                // which leaves the previous avatar in place.
                if(_spriteModel != null
                    && Model.Avatar != null
                    && Model.Avatar.aBody != null
                    )
                {
                    // The whole avatar is cleared first, so only the body part built from the body
                    // id is shown.
                    _spriteModel.ClearAvatar();
                    string strPath = string.Empty;
                    SourceData aData;
                    // If the table has no entry, strPath keeps its initial value, and ChangeAvatar
                    // receives that value.
                    if (SourceData.Dict.TryGetValue(Model.Avatar.aBody.m_nAcatarID, out aData))
                    {
                        strPath = aData.SourcePath;
                    }
                    _spriteModel.ChangeAvatar(E_AvatarType.E_AvatarType_Body, strPath);
                }
            }

            /// <summary>
            /// 显示提示文字
            /// </summary>
            private void RefreshTipShow()
            {
                // The tip is hidden unless all the data is present, and the first circle_reword
                // entry's level is the threshold. Example: nLevel 5 with fortified_lv 3 shows the
                // tip with 5 filled in; at fortified_lv 5 or more the tip is hidden.
                bool bShow = false;
                if (Model.CurPreviewType == UiWingLogic.WingPreviewModel.PreviewType.SoulEquip)
                {
                    CLogicWing.CWingPolyspiritInfo aWingPolyspiritInfo = Model.CurPolyspiritInfo;
                    if (aWingPolyspiritInfo != null)
                    {
                        WingsPolyspiritData aWingsPolyspiritData = aWingPolyspiritInfo.GetPolyspiritData();
                        WingsPolyspiritLevelData aWingsPolyspiritLevelData = aWingPolyspiritInfo.GetPolyspiritLevelData();
                        if (aWingsPolyspiritData != null
                            && aWingsPolyspiritLevelData != null
                            && m_labelPolyTip != null
                            && aWingsPolyspiritData.circle_reword != null
                            && aWingsPolyspiritData.circle_reword.Length > 0
                            )
                        {
                            int nNeedLevel = aWingsPolyspiritData.circle_reword[0].nLevel;
                            if (aWingsPolyspiritLevelData.fortified_lv < nNeedLevel)
                            {
                                bShow = true;
                                m_labelPolyTip.text = CTools.GetTextByStrID(90173078, nNeedLevel);
                            }
                        }
                    }
                }
                CommonDesigner.SetObjectVisable(m_objPolyTip, bShow);
            }

            /// <summary>
            /// Runs after every avatar load, and only one of the two controller fields is set at a
            /// time. In soul-equip mode the host model's controller plays the current level's idle
            /// clip. In every other mode it is kept as the soul feather controller and plays awake
            /// or idle through PlayCurSoulFeatherAni.
            /// </summary>
            private void OnModelLoadFinishPlayAni()
            {
                if (this.Model.CurPreviewType == UiWingLogic.WingPreviewModel.PreviewType.SoulEquip)
                {
                    m_aSoulFeatherAniPlayModel = null;
                    m_aAniPlayModel = _spriteModel.HostModel.GetComponent<UiCommonAniPlayModel>();

                    if (m_aAniPlayModel != null
                        && Model.CurPolyspiritInfo != null
                        && Model.CurPolyspiritInfo.GetPolyspiritLevelData() != null)
                    {
                        m_aAniPlayModel.PlayAniByStr(Model.CurPolyspiritInfo.GetPolyspiritLevelData().StrIdleAni);
                    }
                }
                else
                {
                    m_aAniPlayModel = null;
                    m_aSoulFeatherAniPlayModel = _spriteModel.HostModel.GetComponent<UiCommonAniPlayModel>();
                    PlayCurSoulFeatherAni();
                }
            }

            private void PlayCurSoulFeatherAni()
            {
                if (m_aSoulFeatherAniPlayModel != null)
                {
                    // The awake clip plays once per ChangedSoulFeather notify. The flag is then
                    // cleared, so the next call plays idle.
                    if (bIsNeedPlayAwake == true)
                    {
                        m_aSoulFeatherAniPlayModel.PlayAniByStr(const_awakeAni);
                        bIsNeedPlayAwake = false;
                    }
                    else
                    {
                        m_aSoulFeatherAniPlayModel.PlayAniByStr(const_IdleAni);
                    }
                }
            }
            #endregion

            #endregion
        }
    }
}
