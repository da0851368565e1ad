/*
 * Shows one trial entry in a list. SetItem fills the background, the drop and opening texts, the
 * lock, the red point and the remaining-times text from a TrialInfo, and clicking the row passes
 * that TrialInfo to OnClickEvent. Four optional effect panels reflect info.ratio: doubleEffect and
 * tripleEffect are the steady effects for ratio 2 and 3, and the two Show panels play when
 * RefreshRatio sees the ratio change, until a 0.5 second timer switches back to the steady ones.
 * Init must run before the effects are used, and SetItem before RefreshRatio; Release detaches the
 * data and the click handler.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor(PanelName = "UiTrialListItem", ForTag = Tag.Designable, UiRoot = UiRootType.Designable,
                         Group = 0, IsClose = true, BGType = BomberUiLogicBase.E_BackGroundType.None,
                         ArrAloneWithUis = new string[] { },
                         ArrMutexUis = new string[] { },
                         OpenAID = "", CloseAID = "",
                         OpenType = (UiOpenType.LoadSourceNoClose),
                         Level = 0)]

    public class UiTrialListItem : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("背景图")]
        private UITexture background;
        [SerializeField]
        [Tooltip("掉落描述")]
        private UILabel dropDesc;
        [SerializeField]
        [Tooltip("剩余次数")]
        private UILabel lastTimesDesc;
        [SerializeField]
        [Tooltip("开启时间描述")]
        private UILabel openDesc;
        [SerializeField]
        [Tooltip("锁状态")]
        private GameObject lockObj;
        [SerializeField]
        [Tooltip("红点逻辑")]
        private UiCommonRedPointPanel redPointPanel;
        [Header("特效挂点")]
        [SerializeField]
        [Tooltip("双倍特效")]
        private UiEffectLoadPanel doubleEffect;
        [SerializeField]
        [Tooltip("三倍特效")]
        private UiEffectLoadPanel tripleEffect;
        [SerializeField]
        [Tooltip("双倍特效出现")]
        private UiEffectLoadPanel doubleEffectShow;
        [SerializeField]
        [Tooltip("三倍特效出现")]
        private UiEffectLoadPanel tripleEffectShow;

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // 特效初始化
            if (doubleEffect != null)
            {
                // Each effect panel gets this panel's UiLogic before its own Init, so it loads
                // through the same logic; a missing effect slot is skipped.
                doubleEffect.UiLogic = this.UiLogic;
                doubleEffect.Init();
            }
            if (tripleEffect != null)
            {
                tripleEffect.UiLogic = this.UiLogic;
                tripleEffect.Init();
            }
            if (doubleEffectShow != null)
            {
                doubleEffectShow.UiLogic = this.UiLogic;
                doubleEffectShow.Init();
            }
            if (tripleEffectShow != null)
            {
                tripleEffectShow.UiLogic = this.UiLogic;
                tripleEffectShow.Init();
            }

            base.Init();
        }

        // Set by the list owner; Release sets it to null, so the owner must set it again after the
        // item is reused.
        public Action<TrialInfo> OnClickEvent;

        // Set by SetItem and cleared by Release; OnClickItem and RefreshRatioEffect do nothing
        // while it is null.
        private TrialInfo info;

        // The ratio last shown; RefreshRatio compares against it so the show effect plays only
        // when the ratio actually changes.
        private int cacheRatio;

        /// <summary>
        /// 初始化条目
        /// </summary>
        public void SetItem(TrialInfo info)
        {
            this.info = info;

            // 背景
            SetTexture(this.background, this.info.TemplateData.name_icon, false);

            // 掉落描述
            if (dropDesc != null)
            {
                // Only the text IDs come from the template; TemplateData is read without a null
                // check, so SetItem requires a TrialInfo whose TemplateData is set.
                dropDesc.text = CTools.GetTextByStrID(this.info.TemplateData.drop_txt);
            }

            // 开启时间描述
            if (openDesc != null)
            {
                string sOpenDesc = CTools.GetTextByStrID(this.info.TemplateData.open_txt);
                // The same text is wrapped in one NGUI colour tag when open and in another when
                // closed; "[-]" ends the colour.
                if (this.info.isOpen)
                {
                    sOpenDesc = "[1FF634]" + sOpenDesc + "[-]";
                }
                else
                {
                    sOpenDesc = "[FF0000]" + sOpenDesc + "[-]";
                }

                openDesc.text = sOpenDesc;
            }

            // 锁状态
            if (lockObj != null)
            {
                // Locked only when the required level is strictly above the role level: need 30 at
                // level 25 shows the lock, and need 30 at level 30 hides it.
                lockObj.SetActive(this.info.TemplateData.level_need > CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel);
            }

            // 红点逻辑
            if (redPointPanel != null)
            {
                // The template's integer redpoint value is cast straight to RedPointFunctionType
                // to pick which red point this row tracks.
                redPointPanel.Init(CGameMaster.Instance.MoudlePlay, (RedPointFunctionType) info.TemplateData.redpoint);
            }

            // 剩余次数
            if (lastTimesDesc != null)
            {
                // When open, this shows lastTimes and challenge_time through a formatted text;
                // when closed, the text is empty.
                lastTimesDesc.text = this.info.isOpen ? CTools.GetTextByStrID(90100560, this.info.lastTimes, this.info.TemplateData.challenge_time) : string.Empty;
            }

            // Caching the ratio here means a later RefreshRatio with the same ratio plays no show
            // effect.
            this.cacheRatio = this.info.ratio;
            RefreshRatioEffect();
        }
        
        // Each effect has its loaded effect removed before the panel is released, and then the
        // data and handler are dropped before the base release.
        public override void Release()
        {
            // 清除特效
            if (doubleEffect != null)
            {
                doubleEffect.RemoveUiEffect();
                doubleEffect.Release();
            }
            if (tripleEffect != null)
            {
                tripleEffect.RemoveUiEffect();
                tripleEffect.Release();
            }
            if (doubleEffectShow != null)
            {
                doubleEffectShow.RemoveUiEffect();
                doubleEffectShow.Release();
            }
            if (tripleEffectShow != null)
            {
                tripleEffectShow.RemoveUiEffect();
                tripleEffectShow.Release();
            }

            this.info = null;
            OnClickEvent = null;
            base.Release();
        }

        #region 操作事件
        // 点击条目
        [BomberUiMethodEditor]
        private void OnClickItem()
        {
            // A click before SetItem, or after Release, is ignored.
            if (this.info != null)
            {
                if (OnClickEvent != null)
                {
                    OnClickEvent.Invoke(this.info);
                }
            }
        }

        #endregion

        #region 公用方法

        // Reads info without a null check, so SetItem must have run. For example, if the ratio
        // goes from 1 to 2, both steady effects turn off and doubleEffectShow turns on; 0.5 s
        // later RefreshRatioEffect turns doubleEffect on and both Show effects off. A ratio other
        // than 2 or 3 leaves all four off.
        public void RefreshRatio()
        {
            if (this.info.ratio != this.cacheRatio)
            {
                this.cacheRatio = this.info.ratio;
                if (this.doubleEffect != null)
                {
                    doubleEffect.SetUpEffectShowSwitch(false);
                }
                if (this.tripleEffect != null)
                {
                    tripleEffect.SetUpEffectShowSwitch(false);
                }
                if (this.doubleEffectShow != null)
                {
                    doubleEffectShow.SetUpEffectShowSwitch(info.ratio == 2);
                }
                if (this.tripleEffectShow != null)
                {
                    tripleEffectShow.SetUpEffectShowSwitch(info.ratio == 3);
                }
                // The timer has no owner object, so it still fires after Release;
                // RefreshRatioEffect's info check makes that late call change nothing.
                TimeCallBack.BeginForNormalCallBack(null, 0.5f, (obj =>
                {
                    RefreshRatioEffect();
                }));
            }
        }
        
        #endregion

        #region 内部方法
        // The steady state shows at most one steady effect, chosen by ratio 2 or 3, and always
        // hides both show effects.
        private void RefreshRatioEffect()
        {
            if (this.info != null)
            {
                if (this.doubleEffect != null)
                {
                    doubleEffect.SetUpEffectShowSwitch(info.ratio == 2);
                }
                if (this.tripleEffect != null)
                {
                    tripleEffect.SetUpEffectShowSwitch(info.ratio == 3);
                }
                if (this.doubleEffectShow != null)
                {
                    doubleEffectShow.SetUpEffectShowSwitch(false);
                }
                if (this.tripleEffectShow != null)
                {
                    tripleEffectShow.SetUpEffectShowSwitch(false);
                }
            }
        }
        
        #endregion
    }
}
