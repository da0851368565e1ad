/*
 * Moves the loading screen's progress bar and percent label toward the target fraction in
 * UiLoadingLogic.fNowPercent, and speeds up the shown value the longer it has been catching up.
 * Init saves the original background texture and tip text, applies any custom background and tip
 * from the logic, and resets the progress state. Release puts those originals back and forces the
 * logic's close notification. Update runs every frame and calls LoadingFinish once both the shown
 * and target progress reach 1. In the device-only SDK back-to-login case it instead fills the bar
 * over about one second and then calls LoadingFinish. ShowFinished chooses which logo, title and
 * tip widgets are visible, based on whether a custom background path is set and which game name is
 * configured.
 */
using System;
using UnityEngine;
using LiteExtra;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Ui;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiLodingDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Cast from UiLogic in Init; Update reads its fNowPercent every frame, so nothing advances
        /// until Init has run.
        /// </summary>
        private UiLoadingLogic m_uiLogic;

        #region NGUI组件
        /// <summary>
        /// 进度条
        /// </summary>
        public UIProgressBar m_uiProgressBar;
        /// <summary>
        /// 进度条文字
        /// </summary>
        public UILabel m_uiLabelProgressText;
        /// <summary>
        /// 背景
        /// </summary>
        public UITexture m_uiBgTexture;
        /// <summary>
        /// LOGO
        /// </summary>
        [SerializeField]
        [Tooltip("Logo")]
        public UITexture m_uiTextureLogo;
        /// <summary>
        /// 鬼语LOGO
        /// </summary>
        [SerializeField]
        [Tooltip("鬼语LOGO")]
        public UITexture m_uiTextureLogoGuiYu;
        /// <summary>
        /// LOGO标题
        /// </summary>
        [SerializeField]
        [Tooltip("title")]
        public UITexture m_uiTextureTitle;
        /// <summary>
        /// 加载提示
        /// </summary>
        [SerializeField]
        [Tooltip("tips")]
        public UILabel m_uiLabelTipsText;

        /// <summary>
        /// Its txtId supplies the default tip text that Init saves and Release restores.
        /// </summary>
        [SerializeField]
        [Tooltip("tips_Binder")]
        public TxtDataBinder m_iTxtDataBinder;
        #endregion

        #region 数据
        /// <summary>
        /// 原始背景图
        /// </summary>
        private Texture m_aOldTexture = null;
        /// <summary>
        /// 原始提示语
        /// </summary>
        private string m_aOldTips = null;
        /// <summary>
        /// 当前进度
        /// </summary>
        private float fCurProcess = 0.0f;
        /// <summary>
        /// 加载暂停时间
        /// </summary>
        private float fCountDown = FMAX_COUNTDOWN;
        /// <summary>
        /// 加载速度
        /// </summary>
        private float fSpeed = 5.0f;
        /// <summary>
        /// 加载暂停时间
        /// </summary>
        private const float FMAX_COUNTDOWN = 5.0f;
        /// <summary>
        /// Set when the normal path has called LoadingFinish, so Update stops calling it; Init
        /// clears it again.
        /// </summary>
        private bool m_bFinished = false;
        /// <summary>
        /// 加载是SDKBackToLogin产生的，需要显示满loading
        /// </summary>
        private bool bInSDKBackToLoginMoudle = false;
        /// <summary>
        /// Despite the name, this holds elapsed seconds and is used directly as the fill fraction
        /// of the forced full bar.
        /// </summary>
        private float bFakeSdkProgress = 0;
        #endregion

        private void Update()
        {
            //SDKBackToLogin需要显示满loading
            if (bInSDKBackToLoginMoudle)
            {
                // Elapsed time is the progress itself: at 60 fps each frame adds about 0.0167, so
                // the bar reaches 1 after roughly one second.
                bFakeSdkProgress += Time.deltaTime;
                OnValueChange(bFakeSdkProgress);
                if (bFakeSdkProgress >= 1)
                {
                    // The flag is cleared before LoadingFinish, so later frames fall through to
                    // the normal path instead of calling it again.
                    bInSDKBackToLoginMoudle = false;
                    m_uiLogic.LoadingFinish();
                }
                // While the forced fill runs, the real target percent is ignored.
                return;
            }

            if (m_uiLogic == null || m_bFinished)
            {
                return;
            }

            // The shown value only moves up toward the target; if the target drops below it,
            // nothing changes until the target passes it again.
            if (fCurProcess < m_uiLogic.fNowPercent)
            {
                var fNeedProcess = m_uiLogic.fNowPercent - fCurProcess;
                //需要匀速
                fCountDown = fCountDown - Time.deltaTime;
                // fCountDown counts down across all catch-up frames and is reset only in Init, not
                // when the target changes, so the easing spans the whole load.
                if (fCountDown > 0)
                {
                    // Step = deltaTime / (fSpeed * fCountDown / FMAX_COUNTDOWN). With fSpeed 5: at
                    // countdown 5 the divisor is 5, so the rate is 0.2 per second; at 2.5 it is
                    // 0.4 per second; at 0.5 it is 2 per second.
                    float fCurAdd = (Time.deltaTime * (1 / ((fSpeed * fCountDown / FMAX_COUNTDOWN))));
                    // The step is clamped to the remaining gap, so the shown value never passes
                    // the target.
                    if (fCurAdd > fNeedProcess)
                    {
                        fCurProcess = fCurProcess + fNeedProcess;
                    }
                    else
                    {
                        fCurProcess = fCurProcess + fCurAdd;
                    }
                }
                else
                {
                    // Once about five seconds of catch-up time are used, the shown value jumps
                    // straight to the target each frame.
                    fCurProcess = fCurProcess + fNeedProcess;
                }
                OnValueChange(fCurProcess);
            }
            else
            {
                // Finishing needs both values at 1; while the target is 1 but the shown value
                // lags, the branch above keeps filling.
                if (fCurProcess >= 1.0f && m_uiLogic.fNowPercent >= 1.0f)
                {
                    m_bFinished = true;
                    m_uiLogic.LoadingFinish();
                }
            }
        }

        #region 继承自NGUIDesignerBase
        public override void Init()
        {
            base.Init();
            // A direct cast, so a logic object of any other type throws InvalidCastException here.
            m_uiLogic = (UiLoadingLogic)UiLogic;
            m_bFinished = false;

            if (m_uiBgTexture != null)
            {
                // The original texture and tip are saved so Release can put them back after
                // LoadValueChange replaces them.
                m_aOldTexture = m_uiBgTexture.mainTexture;
            }

            if (m_iTxtDataBinder != null)
            {
                m_aOldTips = CTools.GetTextByStrID(m_iTxtDataBinder.txtId);
            }

            // Must come after the cast, because it reads BgLoadingPath, BGTexture and LdTips from
            // m_uiLogic.
            LoadValueChange();
            fCountDown = FMAX_COUNTDOWN;
            fCurProcess = 0.0f;
            bFakeSdkProgress = 0;

            //SDKBackToLogin产生的loginMoudle loading，需要显示满loading
            if(!Application.isEditor)
            {
                // Checked only in device builds: the forced full bar is used when the package type
                // is not BaleOpMm, the current module is login, and the Android linker exists.
                if( Main.Instance.ESelectBaleType != E_SelectBaleType.BaleOpMm &&
                    CGameMaster.Instance.CurMoudle is CMoudleLogin  &&
                    AndroidFunctionLinker.Instance!=null)
                {
                    bInSDKBackToLoginMoudle = AndroidFunctionLinker.Instance.bSdkBackToLogin;
                }
            }
            if (m_uiProgressBar != null)
            {
                // The label is not reset here; it shows the old percent until the first
                // OnValueChange.
                m_uiProgressBar.value = 0;
            }
        }

        /// <summary>
        /// Returns without changes if either the background or the tip widget is missing. With a
        /// background path set, the custom texture and tip are applied only once BGTexture is
        /// loaded; without a path, only the tip text is set.
        /// </summary>
        private void LoadValueChange()
        {
            if (m_uiBgTexture == null)
            {
                return;
            }

            if (m_uiLabelTipsText == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(m_uiLogic.BgLoadingPath))
            {
                if (m_uiLogic.BGTexture != null && m_uiLabelTipsText != null)
                {
                    m_uiBgTexture.mainTexture = m_uiLogic.BGTexture;
                    m_uiLabelTipsText.text = m_uiLogic.LdTips;
                    gameObject.SetActive(true);
                    // After the custom texture is applied, EventLoadTexture on the logic is
                    // cleared and the logic's quick loading is closed.
                    m_uiLogic.EventLoadTexture = null;
                    m_uiLogic.CloseQuickLoading();
                }
            }
            else
            {
                m_uiLabelTipsText.text = m_uiLogic.LdTips;
            }


        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            //提示需要在资源获取成功后显示
            if (m_uiLabelTipsText != null)
            {
                // Tips become visible only here, after showing has finished.
                CommonDesigner.SetObjectVisable(m_uiLabelTipsText.gameObject, true);
            }

            // A custom background hides the logo, the GuiYu logo and the title; the else branch
            // only turns widgets on and never hides them.
            if (!string.IsNullOrEmpty(m_uiLogic.BgLoadingPath))
            {
                if (m_uiTextureLogoGuiYu != null)
                {
                    CommonDesigner.SetObjectVisable(m_uiTextureLogoGuiYu.gameObject, false);
                }
                if (m_uiTextureLogo != null)
                {
                    CommonDesigner.SetObjectVisable(m_uiTextureLogo.gameObject, false);
                }
                if(m_uiTextureTitle != null)
                {
                    CommonDesigner.SetObjectVisable(m_uiTextureTitle.gameObject, false);
                }
            }
            else
            {
                // GuiYu shows the GuiYu logo and Youlong the other logo; any other game name shows
                // neither, but the title is still shown.
                var eGameName = Main.Instance.GameNameType;

                switch (eGameName)
                {
                    case E_GameNameType.GuiYu:
                        {
                            if (m_uiTextureLogoGuiYu != null)
                            {
                                CommonDesigner.SetObjectVisable(m_uiTextureLogoGuiYu.gameObject, true);
                            }
                        }
                        break;
                    case E_GameNameType.Youlong:
                        {
                            if (m_uiTextureLogo != null)
                            {
                                CommonDesigner.SetObjectVisable(m_uiTextureLogo.gameObject, true);
                            }
                        }
                        break;

                    default:break;
                }

                if (m_uiTextureTitle != null)
                {
                    CommonDesigner.SetObjectVisable(m_uiTextureTitle.gameObject, true);
                }
            }


        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            // Resets the bar to 0 and the label to "0%".
            OnValueChange(0);

            if (m_uiBgTexture != null)
            {
                m_uiBgTexture.mainTexture = m_aOldTexture;
            }
            if (m_uiLabelTipsText != null)
            {
                m_uiLabelTipsText.text = m_aOldTips;
            }
            bInSDKBackToLoginMoudle = false;
            if(!Application.isEditor)
            {
                if( Main.Instance.ESelectBaleType != E_SelectBaleType.BaleOpMm &&
                    CGameMaster.Instance.CurMoudle is CMoudleLogin &&
                    AndroidFunctionLinker.Instance!=null)
                {
                    // Clears the linker flag under the same conditions that set
                    // bInSDKBackToLoginMoudle in Init, so the next Init does not fake a full bar
                    // again.
                    AndroidFunctionLinker.Instance.bSdkBackToLogin = false;
                }
            }
            // 强制通知
            if (m_uiLogic != null)
            {
                // The close notification runs before base.Release, while m_uiLogic is still set.
                m_uiLogic.TriggerLoadingRealClose(true);
            }

            base.Release();
        }
        #endregion

        /// <summary>
        /// 当加载进度有变化
        /// </summary>
        /// <param name="value"></param>
        private void OnValueChange(float value)
        {
            // Only the upper bound is clamped; Release passes 0, and negative values are not
            // changed.
            if (value > 1.0f)
            {
                value = 1.0f;
            }

            if (m_uiProgressBar != null)
            {
                m_uiProgressBar.value = value;
            }

            if (m_uiLabelProgressText != null)
            {
                // Floor keeps 100% from showing early: 0.999 displays "99%" and 0.456 displays
                // "45%".
                m_uiLabelProgressText.text = Math.Floor(value * 100.0f) + "%";
            }
        }
    }
}
