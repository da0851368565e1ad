/*
 * Drives one antique slot in a collection grid. InitLogic must run first: it stores the logic
 * object, hooks the card click, hides the finish effect and initialises both effect panels with
 * that same logic. SetAntiqueCollectInfo then stores the collection data, sets the icon and
 * quality background, and hands the state to RefreshCollecState, which toggles sub-objects and
 * dims the icon. Clicks are routed by the stored state to one of two public delegates, each
 * receiving the stored data. Release switches effects off, releases them and clears state and
 * references.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 古董收藏概览Panel（里面的单个单个古董）
    /// </summary>
    public class UiAntiqueCollectItemPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("收藏古董icon信息")]
        RenlabexUISprite m_uiSpriteAntiqueIcon;
        [SerializeField, Tooltip("收藏古董的品质bg")]
        RenlabexUISprite m_uiSpriteAntiqueQualityBg;
        [SerializeField, Tooltip("古董收藏成就name")]
        UILabel m_uiAntiqueName;

        [SerializeField, Tooltip("收藏成功特效")]
        Transform m_traAntiqueCollectSuccessEffect;
        [SerializeField,Tooltip("集齐所有收藏的特效")]
        UiEffectLoadPanel m_uiCollectAllAntiqueEffect;

        [SerializeField, Tooltip("点击事件")]
        Transform m_traAntiqueCardRoot;

        [SerializeField, Tooltip("可以收藏的时候显示的UI（红点和加号的父节点）")]
        GameObject m_uiCanCollectSwitch;
        [SerializeField, Tooltip("没有收藏的情况下 没有合适的古董时显示的UI")]
        Transform m_traCheckAntique;
        [SerializeField,Tooltip("已经收藏古董的时候显示的UI")]
        Transform m_traIsCollected;
        [SerializeField, Tooltip("未收藏的开关")]
        GameObject m_uiUnCollectSwitch;


        [Header("新增")]
        [SerializeField, Tooltip("古董icon的透明度")]
        UIWidget m_uiAntiqueAlpha;
        [SerializeField, Tooltip("收藏成功的特效")]
        UiEffectLoadPanel m_uiCollectAntiqueFinshEffect;

        /// <summary>
        /// Set by InitLogic and cleared by Release.
        /// </summary>
        UiAntiqueCollectLogic m_uiAntiqueCollectLogic ;
        RENLABEX.Game.CAntiqueCollectionStageInfo m_aAntiqueCollectionInfo;

		public delegate void DelegateOpenAntiqueTips(RENLABEX.Data.AntiqueCollectionData antiqueCollectionData);
        public DelegateOpenAntiqueTips EventOpenAntiqueTips;
        RENLABEX.Data.AntiqueCollectionData m_aAntiqueCollectData;

		public delegate void DelegateOpenSecondSure(RENLABEX.Data.AntiqueCollectionData antiqueCollectionData);
        public DelegateOpenSecondSure EventOpenSecondSure;

        /// <summary>
        /// Last state given to RefreshCollecState; OnClickAntique branches on it and Release resets
        /// it to None.
        /// </summary>
        AntiqueCollectType m_eAntiqueCollectType;
        bool m_bAntiqueCollectEffect ;

        public RENLABEX.Game.CAntiqueCollectionStageInfo AntiqueCollectionInfo
        {
            get { return m_aAntiqueCollectionInfo; }
        }

        public RENLABEX.Data.AntiqueCollectionData AntiqueCollectData
        {
            get { return m_aAntiqueCollectData; }
        }

        /// <summary>
        /// Call before SetAntiqueCollectInfo. Both effect panels receive the same logic object
        /// before their own Init. The finish effect is switched off here, so the slot starts with
        /// it hidden.
        /// </summary>
        public void InitLogic(UiAntiqueCollectLogic uiAntiqueLogic)
        {
            m_uiAntiqueCollectLogic = uiAntiqueLogic;

            base.Init();

            if (m_traAntiqueCardRoot != null)
            {
                // Assigning onClick replaces any earlier handler on that object, so calling
                // InitLogic again does not stack click handlers.
                UIEventListener.Get(m_traAntiqueCardRoot.gameObject).onClick = OnClickAntique;
            }

            ShowCollectSuccessEffect(false);

            if (m_uiCollectAllAntiqueEffect != null)
            {
                m_uiCollectAllAntiqueEffect.UiLogic = uiAntiqueLogic;
                m_uiCollectAllAntiqueEffect.Init();
            }

            if (m_uiCollectAntiqueFinshEffect != null)
            {
                m_uiCollectAntiqueFinshEffect.UiLogic = uiAntiqueLogic;
                m_uiCollectAntiqueFinshEffect.Init();
            }
        }


        /// <summary>
        /// A state of None, or any value not listed, falls through the switch and the click does
        /// nothing.
        /// </summary>
        void OnClickAntique(GameObject go)
        {
            switch (m_eAntiqueCollectType)
            {
                case AntiqueCollectType.Collect:
                case AntiqueCollectType.UnCollect:
                    {
                        OnClickTips(go);
                        break;
                    }
                case AntiqueCollectType.CanCollect:
                    {
                        OnClickCollect(go);
                        break;
                    }
            }
        }

        void OnClickDetail(GameObject go)
        {
            if (m_uiAntiqueCollectLogic != null && m_aAntiqueCollectData != null)
            {
                m_uiAntiqueCollectLogic.OpenAntiquePreview(m_aAntiqueCollectData.iId);
            }
        }

        void OnClickCollect(GameObject go)//点击古董走二次确认
        {
            if (EventOpenSecondSure != null)
            {
                EventOpenSecondSure(m_aAntiqueCollectData);
            }
        }

        void OnClickTips(GameObject go)//点击古董打开提示界面
        {
            if (m_aAntiqueCollectData != null && EventOpenAntiqueTips != null)
            {
                EventOpenAntiqueTips(m_aAntiqueCollectData);
            }
        }

        /// <summary>
        /// Visibility by state: UnCollect shows the check-antique node and the uncollected switch.
        /// CanCollect shows the uncollected switch and the can-collect switch. Collect shows only
        /// the collected node. The icon alpha is 1 for Collect and 0.5 for every other state. The
        /// name is rewritten only once data has been stored.
        /// </summary>
        public void RefreshCollecState(AntiqueCollectType eCollectType)
        {
            m_eAntiqueCollectType = eCollectType;

            if (m_uiAntiqueName != null && m_aAntiqueCollectData != null)
            {
                // The name colour follows the entry's collect_quality, the same value that picks
                // the quality background.
                m_uiAntiqueName.text = TxtData.GetItemNameFormatedByQuality(m_aAntiqueCollectData.collect_quality , CTools.GetTextByStrID(m_aAntiqueCollectData.antique_name_Id));
            }

            if (m_traCheckAntique != null)
            {
                CommonDesigner.SetObjectVisable(m_traCheckAntique.gameObject , eCollectType == AntiqueCollectType.UnCollect);
            }
            if (m_traIsCollected != null)
            {
                CommonDesigner.SetObjectVisable(m_traIsCollected.gameObject , eCollectType == AntiqueCollectType.Collect);
            }
            if(m_uiUnCollectSwitch != null)
            {
                CommonDesigner.SetObjectVisable(m_uiUnCollectSwitch, eCollectType != AntiqueCollectType.Collect);
            }
            if(m_uiCanCollectSwitch != null)
            {
                CommonDesigner.SetObjectVisable(m_uiCanCollectSwitch , eCollectType == AntiqueCollectType.CanCollect);
            }

            if (m_uiAntiqueAlpha != null)
            {
                m_uiAntiqueAlpha.alpha = (m_eAntiqueCollectType == AntiqueCollectType.Collect) ? 1f : 0.5f;
            }
        }

        /// <summary>
        /// The collect-all effect is switched off on every call, even when the data is null. With
        /// null data nothing else changes, so the previous data and state remain.
        /// </summary>
        public void SetAntiqueCollectInfo(RENLABEX.Data.AntiqueCollectionData aAntiqueCollectionData , AntiqueCollectType eCollectType)
        {
            if (m_uiCollectAllAntiqueEffect != null)
            {
                m_uiCollectAllAntiqueEffect.SetUpEffectShowSwitch(false);
            }
            if (aAntiqueCollectionData != null)
            {
                m_aAntiqueCollectData = aAntiqueCollectionData;

                if (aAntiqueCollectionData.nAssignAntiqueData != null && aAntiqueCollectionData.nAssignAntiqueData != null &&
                            m_uiSpriteAntiqueIcon != null && aAntiqueCollectionData.nAssignAntiqueData.icon != null)
                {
                    SetIcon(m_uiSpriteAntiqueIcon, aAntiqueCollectionData.nAssignAntiqueData.icon.SourcePath);
                }
                if (m_uiSpriteAntiqueQualityBg != null)
                {
                    SetAntiqueQualityIcon(m_uiSpriteAntiqueQualityBg, aAntiqueCollectionData.collect_quality);
                }
                RefreshCollecState(eCollectType);
            }
        }

        /// <summary>
        /// Only qualities 2 to 8 are accepted; anything else logs an error and returns false. The
        /// sprite id is a fixed base plus (quality − 2). For example, quality 5 gives base + 3, so
        /// seven consecutive ids cover the accepted range.
        /// </summary>
        bool SetAntiqueQualityIcon(RenlabexUISprite aSprite, int nQuality)
        {
            if (aSprite == null)
                return false;

            if (nQuality < 2)
            {
                LiteCommon.BLog.E(" SetQualityIcon Error, the Quality Value Is <0> ");
                return false;
            }
            else if (nQuality >= 9)
            {
                LiteCommon.BLog.E(" SetQualityIcon Error, the Quality Value Is <Max> ");
                return false;
            }

            nQuality -= 2;

            base.SetIcon(aSprite, 91203941 + nQuality);
            return true;
        }

        /// <summary>
        /// InitLogic calls this with false; callers pass true to show the finish effect on this
        /// slot.
        /// </summary>
        public void ShowCollectSuccessEffect(bool IsShow)
        {
            if (m_uiCollectAntiqueFinshEffect != null)
            {
                m_uiCollectAntiqueFinshEffect.SetUpEffectShowSwitch(IsShow);
            }
            
        }

        /// <summary>
        /// The finish effect is switched off before it is released, while the collect-all effect is
        /// released directly. State returns to None and the data references are dropped before
        /// base.Release runs last.
        /// </summary>
        public override void Release()
        {
            if (m_uiCollectAntiqueFinshEffect != null)
            {
                m_uiCollectAntiqueFinshEffect.SetUpEffectShowSwitch(false);
                m_uiCollectAntiqueFinshEffect.Release();
            }
            if (m_uiCollectAllAntiqueEffect != null)
            {
                m_uiCollectAllAntiqueEffect.Release();
            }

            m_eAntiqueCollectType = AntiqueCollectType.None;
            m_aAntiqueCollectionInfo = null;
            m_aAntiqueCollectData = null;

            m_uiAntiqueCollectLogic = null;
            EventOpenAntiqueTips = null;

            base.Release();
        }

        void OnClickDetaiBtn(GameObject go)
        {
            if(m_aAntiqueCollectionInfo != null && m_aAntiqueCollectionInfo.AntiqueItemInfo != null)
            {
                m_uiAntiqueCollectLogic.OpenAntiqueDetail(m_aAntiqueCollectionInfo.AntiqueItemInfo);
            }
        }

        /// <summary>
        /// Switched on here and switched off again by the next SetAntiqueCollectInfo call.
        /// </summary>
        public void PlayAllCollectFinsh()
        {
            if (null != m_uiCollectAllAntiqueEffect)
            {
                m_uiCollectAllAntiqueEffect.SetUpEffectShowSwitch(true);
            }
        }
    }
}
