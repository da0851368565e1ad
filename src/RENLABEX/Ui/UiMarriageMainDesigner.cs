/*
 * Drives the marriage main screen. When shown, it hides both layouts, subscribes to the marriage
 * logic's events and asks for the main UI info. Each EventRefreshMainUI then rebuilds the screen
 * through SetupMainUI. SetupMainUI picks the single or couple layout from IsHaveMate, recreates
 * the matching child panels, loads role and mount models onto that layout's hook transforms
 * through LoadModel, and plays that layout's background track. In couple mode, the two role-load
 * callbacks start a repeating role animation, and a click on PlayAniObj restarts it. Release
 * removes the subscriptions, destroys the models, closes the child panels and hands music back to
 * the world.
 */
using UnityEngine;

//################## USING CODEGEAR BEGIN #######################
using LiteCommon;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using RENLABEX.Engine;
//################## USING CODEGEAR End #######################

namespace RENLABEX.Ui
{
    /// <summary>
    /// Designer half of the screen: it holds the Inspector references and does all view work. State
    /// and requests live in the UiMarriageMainLogic reached through the inherited UiLogic.
    /// </summary>
    public class UiMarriageMainDesigner:NGUIDesignerBase
    {

        //################# SERIALIZE VARIABLES BEGIN ############################
        
//################# STATIC VARIABLES BEGIN ############################
//#################### STATIC VARIABLES END ############################
        
[SerializeField]
[Header("返回按钮")]
GameObject CloseBtn;
[SerializeField]
[Header("求交往信封通知按钮")]
GameObject ExpressToMeNotifyBtn;
[SerializeField]
[Header("求交往信封特效")]
UiEffectLoadPanel ExpressToMeNotifyEffect;
[SerializeField]
[Header("双方暗恋成功信封通知按钮")]
GameObject BothFavorNotifyBtn;
[SerializeField]
[Header("双方暗恋成功信封特效")]
UiEffectLoadPanel BothFavorNotifyEffect;
/// <summary>
/// Enabled and played only while unread express notices exist; see RefreshExpressToMeNofity.
/// </summary>
[Header("信封动画")]
public TweenRotation NotifyAni;
/// <summary>
/// Clicking it runs ClickPlayDoubleAni, which plays the role animation at once and restarts its
/// timer.
/// </summary>
[Header("双人点击播放过动作")]
public GameObject PlayAniObj;

[SerializeField]
[Header("单人时的UI")]
SingleUI mSingleUI;
/// <summary>
/// Serializable so the nested hook references can be assigned in the Inspector; its root is shown
/// only when the player has no mate.
/// </summary>
[System.Serializable]
public class SingleUI
{
    [Header("显隐跟节点")]
    public GameObject RootObj;
    [SerializeField]
    [Header("单人模型挂点")]
    public Transform SingleRoleHook;
    [SerializeField]
    [Header("单人坐骑挂点")]
    public Transform SingleHorseHook;
}
[SerializeField]
[Header("双人的UI")]
LoveUI mLoveUI;
/// <summary>
/// Shown only when the player has a mate; LoadModel decides which person goes on the left hooks and
/// which on the right.
/// </summary>
[System.Serializable]
public class LoveUI
{
    [Header("显隐跟节点")]
    public GameObject RootObj;
    [SerializeField]
    [Header("背景图")]
    public UITexture BgTexture;
    [SerializeField]
    [Header("背景可动效果，不同背景配不同的效果")]
    public UiEffectLoadPanel BgAnimationEffect;
    [SerializeField]
    [Header("双人左模型挂点")]
    public Transform LeftRoleHook;
    [SerializeField]
    [Header("双人左坐骑挂点")]
    public Transform LeftMountHook;
    [SerializeField]
    [Header("双人右模型挂点")]
    public Transform RightRoleHook;
    [SerializeField]
    [Header("双人右坐骑挂点")]
    public Transform RightMountHook;

    [SerializeField]
    [Header("背景氛围")]
    UiEffectLoadPanel BgEffect;
    
}
        //################# SERIALIZE VARIABLES END ############################

	    //################# NORMAL MEMBERS BEGIN ############################

        //UiLogic的引用 需要持有 不要删除
        UiMarriageMainLogic mLogic;
        
        // 左ModleRole
        CSpriteModel m_aLeftRoleModel;

        // 右ModleRole
        CSpriteModel m_aMateRoleModel;

        // 己方坐骑
        private CSpriteModel m_aSelfMountModel;

        // 配偶坐骑
        private CSpriteModel m_aMateMountModel;

        /// <summary>
        /// Child panels owned by this designer. SetupMainUI and Release close each one and set it
        /// to null before it is replaced, so no more than one instance of each stays open.
        /// </summary>
        UiMarriageSecretLoveLogic SecretLoveLogic;
        UiMarriageMainDoubleTopLogic DoubleTopLogic;
        UiMarriageMainSingleTopLogic SingleTopLogic;

        /// <summary>
        /// Counts role-model load callbacks in couple mode; OnRoleLoad resets it to 0 when it
        /// reaches 2.
        /// </summary>
        int RoleModelCount = 0;

        /// <summary>
        /// Audio ids passed to AudioPlay.Play as BGM: the first for the single layout, the second
        /// for the couple layout.
        /// </summary>
        const int BGMSingleId = 91901602;
        const int BGMDoubleId = 91901603;

	    //################# NORMAL MEMBERS END ###########################

	    // ====================================
	    // 以下为事件模版
	    // ====================================
	    //--------------------------------------------------------------------------
	    public override void Release()
	    {
            //--------------CODEGEAR-BEGIN---------------
            mLogic.MarriageLogic.EventRecieveExpressToMeNotify -= RefreshExpressToMeNofity;
            // Each handler removed here was added in ShowFinished or SetupMainUI; one left
            // attached would keep calling into this designer after release.
            mLogic.MarriageLogic.EventRecieveBothFavorNotify -= RefreshBothFavorNofity;
            mLogic.MarriageLogic.EventRefreshMainUI -= SetupMainUI;
            mLogic.MarriageLogic.EventRefreshMateState -= RefreshMateState;
            mLogic.MarriageLogic.EventShowMonth -= ShowMarryMemorialMonth;
            // ReleaseModel also cancels the repeating PlayAnimator call before destroying the four
            // models.
            ReleaseModel();
            if(ExpressToMeNotifyEffect != null)
            {
                ExpressToMeNotifyEffect.SetActive(false);
            }
            if (BothFavorNotifyEffect != null)
            {
                BothFavorNotifyEffect.SetActive(false);
            }
            if (SecretLoveLogic != null)
            {
                SecretLoveLogic.Close();
                SecretLoveLogic = null;
            }
            if(DoubleTopLogic != null)
            {
                DoubleTopLogic.Close();
                DoubleTopLogic = null;
            }
            // The memorial day windows are held by the marriage logic, not this designer, so they
            // are closed here but their references are kept.
            if (mLogic.MarriageLogic.MarriageMemorialDayLogic != null)
            {
                mLogic.MarriageLogic.MarriageMemorialDayLogic.Close();
            }
            if (mLogic.MarriageLogic.MarriageMemorialDayMonthLogic != null)
            {
                mLogic.MarriageLogic.MarriageMemorialDayMonthLogic.Close();
            }
            if(SingleTopLogic != null)
            {
                SingleTopLogic.Close();
                SingleTopLogic = null;
            }
            // SetupMainUI replaced the background music with this screen's track; this call hands
            // music back to the world's PlayBGM.
            CGameMaster.Instance.MoudlePlay.World.PlayBGM();
            //--------------CODEGEAR-END---------------

		    base.Release();
	    }

	    //--------------------------------------------------------------------------
	    public override void Init()
	    {
            //--------------CODEGEAR-BEGIN---------------
            ToolsForUI.FastSetActive(ExpressToMeNotifyBtn, false);
            // Both notice buttons start hidden; SetupMainUI later shows them according to the
            // express and both-favor counts.
            ToolsForUI.FastSetActive(BothFavorNotifyBtn, false);
            //--------------CODEGEAR-END---------------

		    base.Init();
	    }
        
        //--------------------------------------------------------------------------
        public override void ShowFinished()
        {
            base.ShowFinished();

            //--------------CODEGEAR-BEGIN---------------
            mLogic = UiLogic as UiMarriageMainLogic;
            // Both layouts stay hidden until SetupMainUI picks one on EventRefreshMainUI.
            if (mSingleUI != null)
            {
                ToolsForUI.FastSetActive(mSingleUI.RootObj, false);
            }
            if(mLoveUI != null)
            {
                ToolsForUI.FastSetActive(mLoveUI.RootObj, false);
            }
            mLogic.MarriageLogic.EventRefreshMainUI += SetupMainUI;
            mLogic.MarriageLogic.EventRefreshMateState += RefreshMateState;
            mLogic.MarriageLogic.EventShowMonth += ShowMarryMemorialMonth;
            // The handlers are attached before the info is requested, so any EventRefreshMainUI
            // raised from here on reaches SetupMainUI.
            mLogic.MarriageLogic.AskMainUIInfo();
            //--------------CODEGEAR-END---------------
        }

        /// <summary>
        /// Rebuilds the whole screen. It runs on every EventRefreshMainUI, so each step here must
        /// tolerate being repeated on a screen that is already set up.
        /// </summary>
        void SetupMainUI()
        {
            //--------------CODEGEAR-BEGIN---------------
            mLogic = UiLogic as UiMarriageMainLogic;
            // Removing each handler before adding it keeps exactly one subscription per handler
            // however often SetupMainUI runs; without this, every refresh would add another call
            // of each handler.
            mLogic.MarriageLogic.EventRecieveExpressToMeNotify -= RefreshExpressToMeNofity;
            mLogic.MarriageLogic.EventRecieveBothFavorNotify -= RefreshBothFavorNofity;
            mLogic.MarriageLogic.EventRecieveExpressToMeNotify += RefreshExpressToMeNofity;
            mLogic.MarriageLogic.EventRecieveBothFavorNotify += RefreshBothFavorNofity;

            ToolsForUI.AddClickEvent(CloseBtn, ClickClose);
            ToolsForUI.AddClickEvent(ExpressToMeNotifyBtn, ClickExpressToMeNotifyBtn);
            ToolsForUI.AddClickEvent(BothFavorNotifyBtn, ClickBothFavorNotifyBtn);
            // 模型动作
            ToolsForUI.AddClickEvent(PlayAniObj, ClickPlayDoubleAni);
            
            // The counts are read directly, so the buttons match the current state without waiting
            // for the next notify event.
            RefreshExpressToMeNofity(mLogic.MarriageLogic.HaveExpressMeNum > 0);
            RefreshBothFavorNofity(mLogic.MarriageLogic.HaveBothFavorNum > 0);
            // 模型
            LoadModel();

            // Both branches first close all three child panels. The single branch then opens a
            // fresh single top panel and secret-love window. The couple branch opens a fresh
            // double top panel and the memorial day window.
            if (!mLogic.MarriageLogic.IsHaveMate())
            {
                // No Couple
                if (DoubleTopLogic != null)
                {
                    DoubleTopLogic.Close();
                    DoubleTopLogic = null;
                }
                if (SecretLoveLogic != null)
                {
                    SecretLoveLogic.Close();
                    SecretLoveLogic = null;
                }
                if (SingleTopLogic != null)
                {
                    SingleTopLogic.Close();
                    SingleTopLogic = null;
                }
                SingleTopLogic = new UiMarriageMainSingleTopLogic(mLogic.MarriageLogic);
                SingleTopLogic.Open();
                SingleTopLogic.SetParentLogic(mLogic);
                if(mSingleUI != null)
                {
                    ToolsForUI.FastSetActive(mSingleUI.RootObj, true);
                }
                ShowSecretWindow();
                if(mLoveUI != null)
                {
                    ToolsForUI.FastSetActive(mLoveUI.RootObj, false);
                }

                mLogic.MarriageLogic.m_iMoudlePlay.Master.AudioPlay.Play(BGMSingleId, CLogicAudioPlay.AudioType.BGM, null);
            }
            else
            {
                // Has Couple
                if (SecretLoveLogic != null)
                {
                    SecretLoveLogic.Close();
                    SecretLoveLogic = null;
                }
                if (SingleTopLogic != null)
                {
                    SingleTopLogic.Close();
                    SingleTopLogic = null;
                }
                if (DoubleTopLogic != null)
                {
                    DoubleTopLogic.Close();
                    DoubleTopLogic = null;
                }

                if (mSingleUI != null)
                {
                    ToolsForUI.FastSetActive(mSingleUI.RootObj, false);
                }
                if (mLoveUI != null)
                {
                    ToolsForUI.FastSetActive(mLoveUI.RootObj, true);
                }
                DoubleTopLogic = new UiMarriageMainDoubleTopLogic(mLogic.MarriageLogic);
                DoubleTopLogic.Open();
                mLogic.MarriageLogic.MarriageMemorialDayLogic.Open();
                // The month window opens only when its info exists and ShowPlayFace is true; null
                // info leaves it closed.
                if (mLogic.MarriageLogic.MarriageMemorialDayMonthLogic.MarriageMemorialMonthInfo != null && mLogic.MarriageLogic.MarriageMemorialDayMonthLogic.MarriageMemorialMonthInfo.ShowPlayFace == true)
                {
                    mLogic.MarriageLogic.MarriageMemorialDayMonthLogic.Open();
                }
                mLogic.MarriageLogic.m_iMoudlePlay.Master.AudioPlay.Play(BGMDoubleId, CLogicAudioPlay.AudioType.BGM, null);
            }
            if(ExpressToMeNotifyEffect != null)
            {
                ExpressToMeNotifyEffect.SetActive(true);
            }
            //--------------CODEGEAR-END---------------
        }

        /// <summary>
        /// The button follows _bShow, but the envelope tween follows the unread count. For example,
        /// with HaveExpressMeNum 3 and HaveExpressNoReadMeNum 0, the button shows and the tween is
        /// disabled.
        /// </summary>
        void RefreshExpressToMeNofity(bool _bShow)
        {
            //--------------CODEGEAR-BEGIN---------------
            ToolsForUI.FastSetActive(ExpressToMeNotifyBtn, _bShow);
            // NotifyAni is an Inspector reference and may be unassigned, in which case only the
            // button is updated.
            if(NotifyAni != null)
            {
                if (mLogic.MarriageLogic.HaveExpressNoReadMeNum > 0)
                {
                    NotifyAni.enabled = true;
                    NotifyAni.PlayForward();
                }
                else
                {
                    NotifyAni.enabled = false;
                }
            }

            //--------------CODEGEAR-END---------------
        }
        /// <summary>
        /// The both-favor button and its effect always share the same visibility.
        /// </summary>
        void RefreshBothFavorNofity(bool _bShow)
        {
            //--------------CODEGEAR-BEGIN---------------
            ToolsForUI.FastSetActive(BothFavorNotifyBtn, _bShow);
            if(BothFavorNotifyEffect != null)
            {
                BothFavorNotifyEffect.SetActive(_bShow);
            }
            //--------------CODEGEAR-END---------------
        }

        void RefreshBgTexture()
        {
            //--------------CODEGEAR-BEGIN---------------

            //--------------CODEGEAR-END---------------
        }

        /// <summary>
        /// When the mate is gone, each memorial day, month or gift window that is still showing is
        /// closed; while a mate exists, nothing changes here.
        /// </summary>
        void RefreshMateState()
        {
            if (!mLogic.MarriageLogic.IsHaveMate())
            {
                if(mLogic.MarriageLogic.MarriageMemorialDayLogic != null && mLogic.MarriageLogic.MarriageMemorialDayLogic.IsShowing)
                {
                    mLogic.MarriageLogic.MarriageMemorialDayLogic.Close();
                }
                if (mLogic.MarriageLogic.MarriageMemorialDayMonthLogic != null && mLogic.MarriageLogic.MarriageMemorialDayMonthLogic.IsShowing)
                {
                    mLogic.MarriageLogic.MarriageMemorialDayMonthLogic.Close();
                }
                if (mLogic.MarriageLogic.MarriageMemorialDayGiftLogic != null && mLogic.MarriageLogic.MarriageMemorialDayGiftLogic.IsShowing)
                {
                    mLogic.MarriageLogic.MarriageMemorialDayGiftLogic.Close();
                }
            }
        }

        /// <summary>
        /// A true flag closes the month window if it is open and then opens it again, so it is
        /// shown afresh; false does nothing.
        /// </summary>
        void ShowMarryMemorialMonth(bool bShow)
        {
            if (bShow == true)
            {
                if (mLogic.MarriageLogic.MarriageMemorialDayMonthLogic.IsShowing == true)
                {
                    mLogic.MarriageLogic.MarriageMemorialDayMonthLogic.Close();
                }
                mLogic.MarriageLogic.MarriageMemorialDayMonthLogic.Open();
            }
        }

        /// <summary>
        /// Replaces any existing secret-love window, so repeated calls never leave two open.
        /// </summary>
        void ShowSecretWindow()
        {
            if (SecretLoveLogic != null)
            {
                SecretLoveLogic.Close();
                SecretLoveLogic = null;
            }
            SecretLoveLogic = new UiMarriageSecretLoveLogic(mLogic.MarriageLogic);
            SecretLoveLogic.Open();
            SecretLoveLogic.SetParentLogic(mLogic);
        }

        /// <summary>
        /// Cancelling first stops the repeating PlayAnimator timer. Each model is destroyed and set
        /// to null, so LoadModel and PlayAnimator see empty slots.
        /// </summary>
        void ReleaseModel()
        {
            CancelInvoke("PlayAnimator");

            if(m_aLeftRoleModel != null)
            {
                m_aLeftRoleModel.Destroy();
                m_aLeftRoleModel = null;
            }
            if(m_aMateRoleModel != null)
            {
                m_aMateRoleModel.Destroy();
                m_aMateRoleModel = null;
            }
            if (m_aSelfMountModel != null)
            {
                m_aSelfMountModel.Destroy();
                m_aSelfMountModel = null;
            }
            if (m_aMateMountModel != null)
            {
                m_aMateMountModel.Destroy();
                m_aMateMountModel = null;
            }
        }

        /// <summary>
        /// The old models are always cleared first, so each refresh replaces the models rather than
        /// stacking them.
        /// </summary>
        void LoadModel()
        {
            ReleaseModel();

            if (mLogic.MarriageLogic != null)
			{
                CMountInfo _horse = null;
				// Find the player's current mount among the owned ones. _horse stays null when no
				// MountId matches nCurHorse. Both branches check for that null.
				for (int i = 0; i < mLogic.MarriageLogic.m_iMoudlePlay.LogicMount.aMountInfo.Mounts.Count; i++) 
				{
					if (mLogic.MarriageLogic.m_iMoudlePlay.LogicMount.aMountInfo.Mounts[i].MountId == mLogic.MarriageLogic.m_iMoudlePlay.LogicMount.aMountInfo.nCurHorse) 
					{
						_horse = mLogic.MarriageLogic.m_iMoudlePlay.LogicMount.aMountInfo.Mounts[i];
						break;
					}
				}
				// The couple branch needs both a mate and the love layout, and the single branch
				// needs the single layout; if the matching layout is unassigned, no model is
				// loaded.
				if (mLogic.MarriageLogic.IsHaveMate() && mLoveUI != null)
				{
                    int leftcarrer = 0;
                    int rightcarrer = 0;
                    CAvatar leftavatar = null;
                    CAvatar rightavatar = null;
                    string leftmountpath = string.Empty;
                    string rightmountpath = string.Empty;
					// The mate is looked up in the friend list by RoleId to read its sex and
					// career. If it is not found, an error is logged and no couple models load.
					FriendInfo _mate = mLogic.MarriageLogic.m_iMoudlePlay.SocialLogic.FriendList.Find((p) => {
						return p.RoleId == mLogic.MarriageLogic.MyMate.nRoleId; });
					if (_mate != null) 
					{
						// With equal sexes, the player takes the left side and the mate the right,
						// and only wedding mounts are used. Both careers stay 0 here, so the
						// RoleBase lookup below runs with key 0.
						if (mLogic.MarriageLogic.m_iMoudlePlay.RoleInfo.Sex == (E_Sex)_mate.Sex)
						{
                            // 如果我和对方都是一样的性别
                            // 我就是男性，对方是女性
                            leftavatar = mLogic.MarriageLogic.m_iMoudlePlay.World.Self.ModelComponent.Avatar;
                            if (_horse != null && _horse.MountData.weddingmount != null)
                            {
                                leftmountpath = _horse.MountData.weddingmount.SourcePath;
                            }

                            rightavatar = mLogic.MarriageLogic.MyMate.cAvatar;
                            // The mate's mount comes from the MountBaseData table by MountDataId.
                            // An unknown id leaves that side's path empty, and LoadMountModel then
                            // skips it.
                            if (AData<MountBaseData>.Dict.ContainsKey(mLogic.MarriageLogic.MyMate.MountDataId))
                            {
                                if (AData<MountBaseData>.Dict[mLogic.MarriageLogic.MyMate.MountDataId].weddingmount != null)
                                {
                                    rightmountpath = AData<MountBaseData>.Dict[mLogic.MarriageLogic.MyMate.MountDataId].weddingmount.SourcePath;
                                }
                            }
						}
						else
                        {
                            // With different sexes, the boy goes on the left: a boy player takes
                            // the left hooks, otherwise the mate does. Each side prefers the
                            // wedding mount's SourcePath and falls back to modHD.
                            if (mLogic.MarriageLogic.m_iMoudlePlay.RoleInfo.Sex == E_Sex.E_Sex_Boy)
                            {
                                // 旁边的是男性
                                leftavatar = mLogic.MarriageLogic.m_iMoudlePlay.World.Self.ModelComponent.Avatar;
                                if (_horse != null && _horse.MountData.weddingmount != null)
                                {
                                    leftmountpath = _horse.MountData.weddingmount.SourcePath;
                                }
                                else if (_horse != null)
                                {
                                    leftmountpath = _horse.MountData.modHD;
                                }

                                rightavatar = mLogic.MarriageLogic.MyMate.cAvatar;
                                if (AData<MountBaseData>.Dict.ContainsKey(mLogic.MarriageLogic.MyMate.MountDataId))
                                {
                                    if (AData<MountBaseData>.Dict[mLogic.MarriageLogic.MyMate.MountDataId].weddingmount != null)
                                    {
                                        rightmountpath = AData<MountBaseData>.Dict[mLogic.MarriageLogic.MyMate.MountDataId].weddingmount.SourcePath;
                                    }
                                    else
                                    {
                                        rightmountpath = AData<MountBaseData>.Dict[mLogic.MarriageLogic.MyMate.MountDataId].modHD;
                                    }
                                }
                            }
                            else
                            {
                                // 旁边的是女性
                                rightavatar = mLogic.MarriageLogic.m_iMoudlePlay.World.Self.ModelComponent.Avatar;
                                if (_horse != null && _horse.MountData.weddingmount != null)
                                {
                                    rightmountpath = _horse.MountData.weddingmount.SourcePath;
                                }
                                else if (_horse != null)
                                {
                                    rightmountpath = _horse.MountData.modHD;
                                }
                                leftavatar = mLogic.MarriageLogic.MyMate.cAvatar;
                                if (AData<MountBaseData>.Dict.ContainsKey(mLogic.MarriageLogic.MyMate.MountDataId))
                                {
                                    if (AData<MountBaseData>.Dict[mLogic.MarriageLogic.MyMate.MountDataId].weddingmount != null)
                                    {
                                        leftmountpath = AData<MountBaseData>.Dict[mLogic.MarriageLogic.MyMate.MountDataId].weddingmount.SourcePath;
                                    }
                                    else
                                    {
                                        leftmountpath = AData<MountBaseData>.Dict[mLogic.MarriageLogic.MyMate.MountDataId].modHD;
                                    }
                                }
                            }
                            // Careers follow the same boy-on-the-left rule. These values are job
                            // ids, mapped to a career just below.
                            if (mLogic.MarriageLogic.m_iMoudlePlay.RoleInfo.Sex == E_Sex.E_Sex_Boy)
                            {
                                leftcarrer = mLogic.MarriageLogic.m_iMoudlePlay.RoleInfo.JobID;
                                rightcarrer = _mate.Career;
                            }
                            else
                            {
                                leftcarrer = _mate.Career;
                                rightcarrer = mLogic.MarriageLogic.m_iMoudlePlay.RoleInfo.JobID;
                            }
						}
						// An id found in RoleBase is replaced by that entry's career; an id not in
						// the table passes through unchanged.
						if (AData<RoleBase>.Dict.ContainsKey(leftcarrer))
						{
							leftcarrer = AData<RoleBase>.Dict[leftcarrer].career;
						}
						if (AData<RoleBase>.Dict.ContainsKey(rightcarrer))
						{
							rightcarrer = AData<RoleBase>.Dict[rightcarrer].career;
						}
                        // The left model is always loaded as boy and the right as girl, with
                        // _ChangeAni true, matching the placement chosen above.
                        LoadRoleModel(ref m_aLeftRoleModel, mLoveUI.LeftRoleHook, leftavatar, leftcarrer, E_Sex.E_Sex_Boy, true);
						LoadRoleModel(ref m_aMateRoleModel, mLoveUI.RightRoleHook, rightavatar, rightcarrer, E_Sex.E_Sex_Girl, true);
                        LoadMountModel(ref m_aSelfMountModel, mLoveUI.LeftMountHook, leftmountpath);
                        LoadMountModel(ref m_aMateMountModel, mLoveUI.RightMountHook, rightmountpath);
					}
					else
					{
						LiteCommon.BLog.E(this,"QRT:对方并不是自己的好友，肯定逻辑有问题");
					}

                }
				else if (!mLogic.MarriageLogic.IsHaveMate() && mSingleUI != null) 
				{
					// The single layout shows only the player's own avatar with the loader's
					// defaults: career 0, girl, no animation change. OnRoleLoad ignores this load,
					// since there is no mate.
					LoadRoleModel(ref m_aLeftRoleModel, mSingleUI.SingleRoleHook,
                        mLogic.MarriageLogic.m_iMoudlePlay.World.Self.ModelComponent.Avatar);
					// Uses the wedding mount if one is set, else modHD; if no current mount was
					// found, no mount model is loaded.
					if (_horse != null)
                    {
                        if (_horse.MountData.weddingmount != null)
                        {
                            LoadMountModel(ref m_aSelfMountModel, mSingleUI.SingleHorseHook, _horse.MountData.weddingmount.SourcePath);
                        }
                        else
                        {
                            LoadMountModel(ref m_aSelfMountModel, mSingleUI.SingleHorseHook, _horse.MountData.modHD);
                        }
					}
				}
            }
        }

        /// <summary>
        /// A null hook or empty path returns before anything is created, leaving _sprite as it was,
        /// which after ReleaseModel is null.
        /// </summary>
        void LoadMountModel(ref CSpriteModel _sprite, Transform _ts, string _modpath)
        {
            if (_ts == null)
                return;
            if (string.IsNullOrEmpty(_modpath))
                return;

            _sprite = new CSpriteModel(null);

            _sprite.ResourcePersistType = ResourceManager.E_ResourcePersistType.Persist;
            // The model is named "mount" plus the hook's name, so the left and right mounts get
            // distinct names.
            _sprite.Create("mount" + _ts.name, _modpath, false, 20);
            // Attached to the hook under this screen's UiLogic, in the same way as the role
            // models.
            BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, _sprite, _ts, true);

            // When the hook carries a CUI3dModelAttach, bApplyZ is switched on; hooks without one
            // are left unchanged.
            CUI3dModelAttach ui_attach = _ts.GetComponent<CUI3dModelAttach>();
            if (ui_attach != null)
            {
                ui_attach.bApplyZ = true;
            }
        }

        /// <summary>
        /// Returns early on a null hook or avatar, like LoadMountModel. The sprite is built by
        /// CTools.LoadPlayerSpriteModel, which takes OnRoleLoad as its load callback.
        /// </summary>
        void LoadRoleModel(ref CSpriteModel _sprite, Transform _ts, CAvatar Avatar, int carrer = 0, E_Sex _sex = E_Sex.E_Sex_Girl, bool _ChangeAni = false)
        {
            if (_ts == null)
                return;
            if (Avatar == null)
                return;
            _sprite = new CSpriteModel(null);
            _sprite = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.Common, Avatar, OnRoleLoad, carrer, _sex, _ChangeAni);
            _sprite.ResourcePersistType = ResourceManager.E_ResourcePersistType.Persist;
            BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, _sprite, _ts, true);

            CUI3dModelAttach ui_attach = _ts.GetComponent<CUI3dModelAttach>();
            if (ui_attach != null)
            {
                ui_attach.bApplyZ = true;
            }
        }

        /// <summary>
        /// Runs once per loaded role model. In couple mode, the second call resets the counter and
        /// starts PlayAnimator at once, then every 20 seconds. In single mode, the counter is never
        /// changed.
        /// </summary>
        void OnRoleLoad()
        {
            if (mLogic.MarriageLogic.IsHaveMate())
            {
                RoleModelCount++;

                if (RoleModelCount >= 2)
                {
                    RoleModelCount = 0;
                    InvokeRepeating("PlayAnimator", 0, 20f);
                }
            }
        }

        /// <summary>
        /// Plays the same named state on the first Animator of each role model that exists; a
        /// missing controller or animator list skips that side.
        /// </summary>
        void PlayAnimator()
        {
            if(m_aLeftRoleModel != null)
            {
                AnimatorListControlerBase _control = m_aLeftRoleModel.HostModel.GetComponent<AnimatorListControlerBase>();
                if (_control != null)
                {
                    Animator[] ator = _control.GetAnimatorList();
                    if (ator != null)
                    {
                        ator[0].Play("chulian");
                    }
                }
            }
            if(m_aMateRoleModel != null)
            {
                AnimatorListControlerBase _control = m_aMateRoleModel.HostModel.GetComponent<AnimatorListControlerBase>();
                if (_control != null)
                {
                    Animator[] ator = _control.GetAnimatorList();
                    if (ator != null)
                    {
                        ator[0].Play("chulian");
                    }
                }
            }
           
        }


        void ClickClose(GameObject go)
        {
            //--------------CODEGEAR-BEGIN---------------
            UiLogic.Close();
            //--------------CODEGEAR-END---------------
        }

        /// <summary>
        /// Opening the express list is left to the screen logic.
        /// </summary>
        void ClickExpressToMeNotifyBtn(GameObject go)
        {
            //--------------CODEGEAR-BEGIN---------------
            mLogic.OpenExpressToMeWindow();
            //--------------CODEGEAR-END---------------
        }
        /// <summary>
        /// Only requests the both-favor list; no window is opened here directly.
        /// </summary>
        void ClickBothFavorNotifyBtn(GameObject go)
        {
            //--------------CODEGEAR-BEGIN---------------
            mLogic.MarriageLogic.AskForBothFavorList();
            //--------------CODEGEAR-END---------------
        }

        /// <summary>
        /// Restarts the animation timer. With a click at 0 s, the animation plays at 0, then at 5,
        /// 25, 45 s and so on. Cancelling first keeps a single repeating call, including the one
        /// started by OnRoleLoad.
        /// </summary>
        public void ClickPlayDoubleAni(GameObject go)
        {
            //--------------CODEGEAR-BEGIN---------------
            CancelInvoke("PlayAnimator");
            PlayAnimator();
            InvokeRepeating("PlayAnimator", 5, 20f);
            //--------------CODEGEAR-END---------------
        }

    }
}
