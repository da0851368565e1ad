/*
 * Shows one notice button on the main screen. Init takes a NoticeClass, picks the button icon from
 * its NoticType and shows its count. It may also attach an effect that is loaded asynchronously
 * from the pool, and it restarts the button's tween. A click runs the notice's own callback, asks
 * the owning UiMainNoticeLogic to remove the notice when IsClose is set, then raises EventOnClick.
 * Release undoes Init by zeroing the count, detaching the click handler and returning the effect
 * to the pool, so the same panel object can be initialized again for another notice. Clicks reach
 * the notice callback only after the two-argument Init has supplied both the logic and the data.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Engine;
using LiteCommon.Package;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiMainNoticePanel : NGUIPanelBase
    {
        #region Unit3D层代码(Can not modify it)

        #region 数据域
        [UnityEngine.SerializeField] private UISprite m_sprButtonIcon;
        [UnityEngine.SerializeField] private UILabel m_aNoticeCount;
        [UnityEngine.SerializeField] private UITable m_lTable;
        [UnityEngine.SerializeField, UnityEngine.Header("特效挂点")] private GameObject m_uiEffect;
        [UnityEngine.SerializeField, UnityEngine.Header("Tween挂点")] private UITweener m_uiTween;

        /// <summary>
        /// Notice type, logic owner, count and notice data all come from the two-argument Init, and
        /// m_aNoticeClass is what the click handler reads later.
        /// </summary>
        private NoticType m_eNoticType;
        private UiMainNoticeLogic m_iUiLogic;
        private int m_nCurNoticeCount;
        private NoticeClass m_aNoticeClass;
        private GameObject m_effect;
        /// <summary>
        /// Guards the effect load. It is cleared just before LoadResource, so a repeated Init while
        /// the load is pending skips loading. It is set back to true only in Release, and only when
        /// an effect had been attached.
        /// </summary>
        private bool EffectKey = true;
        /// <summary>
        /// Raised at the end of every click, after the notice callback and removal, whether or not
        /// Init bound any notice data.
        /// </summary>
        public System.Action EventOnClick;
        public NoticType PanelNoticeType
        {
            get { return m_eNoticType; }
        }

        #endregion

        #region 方法域
        //--------------------------------------------------------------------
        public override void Init()
        {
            // Assigning rather than adding replaces any earlier handler, so repeated Init calls
            // leave a single OnCilckNotice on this object.
            UIEventListener.Get(this.gameObject).onClick  = OnCilckNotice;
            base.Init();
        }

        //--------------------------------------------------------------------
        public void Init(UiMainNoticeLogic _iLogic,NoticeClass temp)
        {
            // The base setup runs first, and then the logic is stored both in this panel's own
            // field and in the base UiLogic property.
            base.Init();

            m_iUiLogic  = _iLogic;
            UiLogic     = m_iUiLogic;
            m_eNoticType = temp.m_NoticType;
            m_nCurNoticeCount = temp.m_nCount;
            m_aNoticeClass = temp;

            // This is the same overwriting assignment as in the parameterless Init, so calling
            // both still leaves a single handler.
            UIEventListener.Get(this.gameObject).onClick  = OnCilckNotice;
            if (null != m_sprButtonIcon)
            {
                // Each notice type maps to a fixed id passed to SetIcon, and several types share
                // one id, such as the four LevelGift types. Types that are not listed keep
                // whatever icon the sprite already shows.
                switch (m_eNoticType)
                {
                    case NoticType.Message:             SetIcon(m_sprButtonIcon, 91201586); break;              //消息
                    case NoticType.Recover:             SetIcon(m_sprButtonIcon, 91204251); break;              //回收反馈
                    case NoticType.Email:               SetIcon(m_sprButtonIcon, 91201587); break;              //邮件
                    case NoticType.SocX:                SetIcon(m_sprButtonIcon, 91201590); break;              //社交申请
                    case NoticType.Group:               SetIcon(m_sprButtonIcon, 91201588); break;              //活动通知
                    case NoticType.Friend:              SetIcon(m_sprButtonIcon, 91201589); break;
                    case NoticType.LevelGift:           
                    case NoticType.LevelGift1:
                    case NoticType.LevelGift2:
                    case NoticType.LevelGift3:          SetIcon(m_sprButtonIcon, 91201591); break;              //冲级礼包
                    case NoticType.Purchase:            SetIcon(m_sprButtonIcon, 91201597); break;              //实名登记
                    case NoticType.Torture:             SetIcon(m_sprButtonIcon, 91201593); break;              //魔屋不可再次领取
                    case NoticType.RedDot:              SetIcon(m_sprButtonIcon, 91201594); break;              //红点消失
                    case NoticType.Energy:              SetIcon(m_sprButtonIcon, 91201595); break;              //摇骰次数用完
                    case NoticType.EnergyBuy:           SetIcon(m_sprButtonIcon, 91201596); break;              //摇骰次数用完，不够使用积分购买
                    case NoticType.ReCharge:            SetIcon(m_sprButtonIcon, 91201592); break;              //充值到账
                    case NoticType.ReChargeIdle:        SetIcon(m_sprButtonIcon, 91202620); break;              //充值暂挂
                    case NoticType.PackageMax:          SetIcon(m_sprButtonIcon, 91201596); break;              //背包积满
                    case NoticType.CallHelp:            SetIcon(m_sprButtonIcon, 91203467); break;              //征集、求救
                    case NoticType.MidAutumnGift:       SetIcon(m_sprButtonIcon, 91204004); break;              //中秋节充值双倍
                    case NoticType.ChessRunAround:      SetIcon(m_sprButtonIcon, 91204254); break;              //棋力绕障
                    case NoticType.ChessCrossDesert:    SetIcon(m_sprButtonIcon, 91204253); break;              //棋力横穿
                    case NoticType.ChessFameEdifice:    SetIcon(m_sprButtonIcon, 91204254); break;              //棋力功名天下
                    case NoticType.RsShop:              SetIcon(m_sprButtonIcon, 91204706); break;              //人生商城消息推送
                    case NoticType.TaskPunish:          SetIcon(m_sprButtonIcon, 91204981); break;              //任务惩罚推送
                }
            }
            // The count label is always made visible here, so a count of zero is shown as 0.
            SetNoticeCount(m_nCurNoticeCount);
            // The effect loads at most once per panel life. It is skipped while a load is pending
            // or an effect is attached, and it runs only if the SourceData table has the 91101015
            // entry.
            if (EffectKey && m_effect == null && m_uiEffect != null && AData<SourceData>.Dict.ContainsKey(91101015))
            {
                // Runs when the resource load finishes. A null resource or a missing pooled
                // instance leaves m_effect null.
                ResourceManager.DelegateResourceLoaded aLoadedResources = delegate (string strResourcePath, UnityEngine.Object objResource)
                {
                    if (objResource != null)
                    {
                        var newItemTransform = ResourceManager.Instance.GetPooled(strResourcePath, ResourceManager.E_ResourceTag.OnOpenDestory);
                        if (newItemTransform != null)
                        {
                            m_effect = newItemTransform.gameObject;
                            // The instance is reparented under the effect anchor and reset to unit
                            // scale and zero offset, so it sits on the button whatever transform
                            // the pooled instance had.
                            m_effect.transform.parent = m_uiEffect.transform;
                            m_effect.transform.localScale = UnityEngine.Vector3.one;
                            m_effect.transform.localPosition = UnityEngine.Vector3.zero;
                            // Switching it off and then on restarts the effect even when the
                            // pooled object was already active.
                            m_effect.SetActive(false);
                            m_effect.SetActive(true);
                        }
                    }
                };
                // Cleared before the load call, so another Init during the pending load does not
                // request the resource again.
                EffectKey = false;
                ResourceManager.Instance.LoadResource(AData<SourceData>.Dict[91101015].SourcePath,
                                                      ResourceManager.E_ResourcePersistType.Normal, aLoadedResources);
            }

            if (null != m_uiTween)
            {
                // Only a scale tween gets its range overridden, pulsing between 1.05 and 0.9.
                // Other tween kinds keep their own settings and are only rewound.
                if (m_uiTween is TweenScale)
                {
                    var temp_tweenTween = m_uiTween as TweenScale;
                    temp_tweenTween.from = new UnityEngine.Vector3(1.05f, 1.05f, 1.05f);
                    temp_tweenTween.to = new UnityEngine.Vector3(0.9f, 0.9f, 0.9f);
                }
                // Rewinding puts the tween back to its start each time the panel is initialized
                // for a notice.
                m_uiTween.ResetToBeginning();
            }
        }

        //--------------------------------------------------------------------
        public override void Release()
        {
            // Clears the count and removes the handler. Then, only if an effect was attached, it
            // returns the effect to the pool and releases the resource by the same path that was
            // used to load it.
            m_nCurNoticeCount = 0;
            UIEventListener.Get(this.gameObject).onClick -= OnCilckNotice;
            if (m_effect != null)
            {
                // The pooled instance goes back to the pool before its loaded resource is
                // released.
                ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.OnOpenDestory, m_effect.transform);
                if (AData<SourceData>.Dict.ContainsKey(91101015))
                {
                    ResourceManager.Instance.ReleaseResource(AData<SourceData>.Dict[91101015].SourcePath);
                }
                if (m_effect != null)
                {
                    m_effect.SetActive(false);
                    m_effect.transform.parent = null;
                    m_effect = null;
                }
                // Re-arms loading so the next Init can attach a fresh effect.
                EffectKey = true;
            }
            base.Release();
        }

        //--------------------------------------------------------------------
        public void SetNoticeCount(int nNoticeCount)
        {
            // A missing label is skipped, but the table is still repositioned so its children are
            // laid out again after the count changes.
            if (null != m_aNoticeCount)
            {
                m_aNoticeCount.gameObject.SetActive(true);
                m_aNoticeCount.text = nNoticeCount.ToString();
            }
            if (null != m_lTable)
            {
                m_lTable.Reposition();
            }
        }

        //--------------------------------------------------------------------
        private void OnCilckNotice(GameObject go)
        {
            // The notice callback runs first. The notice is removed from the logic only
            // afterwards, and only when IsClose is set.
            if(m_iUiLogic != null && m_aNoticeClass != null)
            {
                if (m_aNoticeClass.m_CallBack != null)
                    m_aNoticeClass.m_CallBack();

                if (m_aNoticeClass.IsClose)
                    m_iUiLogic.RemoveNotice(m_aNoticeClass.m_NoticType);
            }
            if (EventOnClick != null)
            {
                EventOnClick();
            }
        }
        
        
        
        #endregion
        #endregion
    }
}
