/*
 * Shows the player's name, combat power, level, experience bar, double-experience button state and
 * camp icon, all read from the play module's RoleInfo. Init caches the module and wires the two
 * clicks. It subscribes to the name, power, level, peak level, double-exp and camp events, then
 * fills every field once. Release removes those same six handlers, so it relies on Init having set
 * aMoudlePlay. The level and peak-level handlers ignore their arguments and redraw the level area
 * from RoleInfo through SetupLevelAndExp. That method chooses the normal or peak bar from
 * CurrentLevelType.
 */
namespace RENLABEX.Ui
{
    using Data;
    using Game;
    using UnityEngine;

    public class UiRoleParamModelPanel : UiItemCommonPanelBase
    {
        /// <summary>
        /// 角色战力
        /// </summary>
        [Tooltip("战力值")]
        public UILabel m_uiRoleGS;

        /// <summary>
        /// 玩家名
        /// </summary>
        [Tooltip("玩家名字")]
        public UILabel m_uiLabelName;

        /// <summary>
        /// 等级文字
        /// </summary>
        [Tooltip("等级文字")]
        public GameObject m_objLevelTxt;

        /// <summary>
        /// 巅峰等级文字
        /// </summary>
        [Tooltip("巅峰等级文字")]
        public GameObject m_objPeakLevelTxt;

        /// <summary>
        /// 玩家等级
        /// </summary>
        [Tooltip("玩家等级")]
        public UILabel m_uiLabelLevel;

        /// <summary>
        /// exp进度条
        /// </summary>
        [Tooltip("exp进度条")]
        public GameObject m_objProgress;
        /// <summary>
        /// exp进度条
        /// </summary>
        [Tooltip("巅峰等级exp进度条")]
        public GameObject m_objProgressPeak;

        /// <summary>
        /// exp进度条
        /// </summary>
        [Tooltip("exp进度条")]
        public UIProgressBar m_uiSpriteProgress;
        /// <summary>
        /// exp进度条
        /// </summary>
        [Tooltip("巅峰等级exp进度条")]
        public UIProgressBar m_uiSpriteProgressPeak;

        /// <summary>
        /// exp进度条文本
        /// </summary>
        [Tooltip("进度条文本")]
        public UILabel m_uiLabelExpCurrent;

        [SerializeField]
        [Header("显示双倍经验Tips")]
        private GameObject ShowDoubleExpTipsObj;

        [SerializeField]
        [Header("用于双倍经验按钮置灰")]
        private RenlabexUISprite m_DoubleExpBtn;

        [SerializeField]
        [Header("双倍经验按钮")]
        private GameObject m_BtnDoubleExp;

        [SerializeField]
        [Header("切换阵营按钮")]
        private GameObject channgeCamp_btn;

        [SerializeField]
        [Header("阵营图标")]
        private UISprite camp_icon;

        /// <summary>
        /// Cached once in Init. Every handler and Release read it without a null check, so Init
        /// must run first.
        /// </summary>
        private CMoudlePlay aMoudlePlay;

        public override void Init()
        {
            aMoudlePlay = CGameMaster.Instance.MoudlePlay;

            if (m_BtnDoubleExp != null)
            {
                ToolsForUI.AddClickEvent(m_BtnDoubleExp, OnShowDoubleExp);
                // Zeros are passed because the handler ignores its parameters and reads
                // RoleInfo.DoubleExp directly.
                RefreshDoubleBtnSprite(0, 0);
            }

            if (ShowDoubleExpTipsObj != null)
            {
                ToolsForUI.AddClickEvent(ShowDoubleExpTipsObj.gameObject, OnShowDoubleExpTips);
            }

            // Unlike the power handler below, these events are added without a prior removal. Each
            // Init call therefore adds one more subscription, and each Release removes one.
            aMoudlePlay.ChangeCampSucceed += SetTheChangeCampBtn;

            aMoudlePlay.RoleInfo.UpdateDoubleExp += RefreshDoubleBtnSprite;

            // 玩家战力变化
            aMoudlePlay.RoleInfo.EventRefreshGsValue -= RefreshGsValue;
            aMoudlePlay.RoleInfo.EventRefreshGsValue += RefreshGsValue;

            // 玩家等级变化
            aMoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate += OnRoleLevelUpdate;

            aMoudlePlay.RoleInfo.EventRolePeakExpOrLevelUpdate += OnRolePeakLevelUpdate;
            // Draws the camp icon and binds the camp button once at startup. Later calls come from
            // ChangeCampSucceed.
            SetTheChangeCampBtn();

            SetupBaseInfo();

            aMoudlePlay.EventChangeSelfNewName += OnChangeNewName;

            // The base Init runs only after this panel's fields and subscriptions are set.
            base.Init();
        }

        public override void Release()
        {
            aMoudlePlay.RoleInfo.EventRoleExpOrLevelUpdate -= OnRoleLevelUpdate;
            aMoudlePlay.RoleInfo.EventRolePeakExpOrLevelUpdate -= OnRolePeakLevelUpdate;
            aMoudlePlay.ChangeCampSucceed -= SetTheChangeCampBtn;
            aMoudlePlay.RoleInfo.UpdateDoubleExp -= RefreshDoubleBtnSprite;
            aMoudlePlay.RoleInfo.EventRefreshGsValue -= RefreshGsValue;
            aMoudlePlay.EventChangeSelfNewName -= OnChangeNewName;

            base.Release();
        }

        private void OnChangeNewName()
        {
            if (m_uiLabelName != null)
            {
                m_uiLabelName.text = aMoudlePlay.RoleInfo.RoleName;
            }
        }

        private void OnRolePeakLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
        {
            // The old and new values are unused. The level area is rebuilt from RoleInfo instead.
            OnLevelup(E_LevelType.Peak, nNewLevel);
        }

        private void OnRoleLevelUpdate(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
        {
            OnLevelup(E_LevelType.Common, nNewLevel);
        }

        private void SetupBaseInfo()
        {
            if (m_uiLabelName != null)
            {
                m_uiLabelName.text = aMoudlePlay.RoleInfo.RoleName;
            }

            /// 战力值
            if (m_uiRoleGS != null)
            {
                m_uiRoleGS.text = aMoudlePlay.RoleInfo.GsValue.ToString();
            }

            // 等级和经验
            SetupLevelAndExp();
        }

        /// <summary>
        /// 平滑过渡更改战力值
        /// </summary>
        /// <param name="nOldValue"></param>
        /// <param name="nNowGsValue"></param>
        private void RefreshGsValue(int nOldValue, int nNowGsValue)
        {
            // Any running tween on this label is stopped first, so two quick power changes do not
            // both write to it.
            TimeCallBack.StopAllSelf(m_uiRoleGS);
            TimeCallBack.DelegateFactorCallBack delegateGsAdd = (object obj, float fFactor) =>
            {
                // The label shows an interpolated value truncated to int. For example, old 1000,
                // new 2000 and factor 0.25 give Lerp 1250, shown as "1250".
                m_uiRoleGS.text = ((int)Mathf.Lerp(nOldValue, nNowGsValue, fFactor)).ToString();
            };
            TimeCallBack.BeginForFactorCallBack(m_uiRoleGS, 1, delegateGsAdd);
            if (m_uiRoleGS != null)
            {
                // The label is set to the current GsValue straight away. Factor callbacks that
                // fire after this write the interpolated values over it.
                m_uiRoleGS.text = aMoudlePlay.RoleInfo.GsValue.ToString();
            }
        }

        private void RefreshDoubleBtnSprite(int nLevel, int nExp)
        {
            // A DoubleExp of zero grays the button; any other value shows it normally.
            if (aMoudlePlay.RoleInfo.DoubleExp == 0)
            {
                m_DoubleExpBtn.gray = true;
            }
            else
            {
                m_DoubleExpBtn.gray = false;
            }
        }

        private void SetupLevelAndExp()
        {
            if (aMoudlePlay.RoleInfo != null)
            {
                int nLevel = aMoudlePlay.RoleInfo.RoleLevel;
                int nCurExp = 0;
                int nMaxExp = 0;
                UIProgressBar expProgress = null;

                // In peak mode the exp cap comes from PlayerPeakLevelData for RolePeakLevel.
                // Otherwise it comes from PlayerLevelData for RoleLevel, and only the matching bar
                // object is shown.
                if (aMoudlePlay.RoleInfo.CurrentLevelType == E_LevelType.Peak)
                {
                    int nMaxLevel = aMoudlePlay.RoleInfo.RolePeakLevel;
                    nCurExp = aMoudlePlay.RoleInfo.RolePeakExp;
                    nMaxExp = PlayerPeakLevelData.GetExpByLevel(nMaxLevel);
                    if (m_objProgress != null)
                    {
                        m_objProgress.SetActive(false);
                    }
                    if (m_objProgressPeak != null)
                    {
                        m_objProgressPeak.SetActive(true);
                    }
                    expProgress = m_uiSpriteProgressPeak;
                }
                else
                {
                    nCurExp = aMoudlePlay.RoleInfo.RoleExp;
                    nMaxExp = PlayerLevelData.GetExpByLevel(nLevel);
                    if (m_objProgress != null)
                    {
                        m_objProgress.SetActive(true);
                    }
                    if (m_objProgressPeak != null)
                    {
                        m_objProgressPeak.SetActive(false);
                    }
                    expProgress = m_uiSpriteProgress;
                }

                int nOtherPlayerLevel = 0;
                // The shown level number is written through the ref argument. The returned bool
                // picks which level caption is visible. This is decided apart from the
                // CurrentLevelType check above, which picks the bar.
                bool bIsPeakPlayer = CommonLogicDesigner.GetOtherPlayerLevel(aMoudlePlay.RoleInfo.RoleLevel, aMoudlePlay.RoleInfo.RolePeakLevel, ref nOtherPlayerLevel);
                
                // 等级
                if (m_objPeakLevelTxt != null)
                {
                    m_objPeakLevelTxt.SetActive(bIsPeakPlayer);
                }
                if (m_objLevelTxt != null)
                {
                    m_objLevelTxt.SetActive(!bIsPeakPlayer);
                }

                if (m_uiLabelLevel != null)
                {
                    m_uiLabelLevel.text = nOtherPlayerLevel.ToString();
                }
                // 经验
                if (m_uiLabelExpCurrent != null)
                {
                    // For example, 350 current exp against a 1000 cap shows "350/1000".
                    m_uiLabelExpCurrent.text = nCurExp.ToString() + "/" + nMaxExp.ToString();
                }
                if (expProgress != null)
                {
                    // Both operands are cast to float so the fill is fractional. For 350/1000 this
                    // gives 0.35, where integer division would give 0.
                    expProgress.value = (float)nCurExp / (float)nMaxExp;
                }
            }
        }

        private void SetTheChangeCampBtn()
        {
            if (channgeCamp_btn != null)
            {
                // onClick is assigned with =, so repeated calls from ChangeCampSucceed replace the
                // listener instead of stacking it.
                UIEventListener.Get(channgeCamp_btn).onClick = OnClickChangeCamp;
            }

            // Camp 1, camp 2 and every other value each select their own icon id.
            if (aMoudlePlay.RoleInfo.Camp == 1)
            {
                SetIcon(camp_icon, 91203192);
            }
            else if (aMoudlePlay.RoleInfo.Camp == 2)
            {
                SetIcon(camp_icon, 91203193);
            }
            else
            {
                SetIcon(camp_icon, 91203194);
            }
        }

        private void OnShowDoubleExp(GameObject go)
        {
            if (aMoudlePlay != null)
            {
                // Inside a battle server only a notice is shown, and the double-exp window is not
                // opened.
                if (CGameMaster.Instance.MoudlePlay.bInBattleServer)
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90099269);
                    return;
                }

                aMoudlePlay.OpenUiForType(E_UIForType.UiDoubleExpWindow);
            }
        }

        private void OnLevelup(E_LevelType eLevelType, int nLevel)
        {
            // Both arguments are unused. The whole level and exp area is redrawn from current
            // RoleInfo.
            SetupLevelAndExp();
        }

        private void OnShowDoubleExpTips(GameObject go)
        {
            // Each click creates a new tips logic object around the cached module and opens it.
            UIRoleInfoExpTipsLogic uiRoleInfoExpTipsLogic = new UIRoleInfoExpTipsLogic(aMoudlePlay);
            uiRoleInfoExpTipsLogic.Open();
        }

        private void OnClickChangeCamp(GameObject go)
        {
        }
    }
}
