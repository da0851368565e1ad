/*
 * Drives one theme button in an antique collection list. Init wires the toggle click, finds the
 * red point and prepares the two finish effects, so it must run before either Setup overload.
 * Setup with dynasty data writes only the theme name. Setup with collection info fills the normal
 * and selected labels, the "current / total" count, the resident finish effect and the locked
 * overlay. A click calls EventOnClickAntiqueTheme with this panel, and Release unhooks the click
 * and drops the stored collection.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiAntiqueDynastyItemPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("几阶收藏品的文字")] UILabel m_uiCollectLevelName;
        [SerializeField, Tooltip("古董主题名称")] UILabel m_uiLabelThemeName;
        [SerializeField, Tooltip("收藏数量")] UILabel m_uiCollectNum;
        [SerializeField, Tooltip("点击toggle")] UIToggle m_uiToggleTheme;

        [SerializeField, Tooltip("选中几阶收藏品的文字")] UILabel m_uiSelectCollectLevelName;
        [SerializeField, Tooltip("选中古董主题名称")] UILabel m_uiSelectThemeName;
        [SerializeField, Tooltip("选中收藏数量")] UILabel m_uiSelectCollectNum;
        [SerializeField, Tooltip("红点")] UiCommonRedPointPanel m_uiRedPointPanel;

        [SerializeField, Tooltip("收藏集齐的瞬间播放的特效")] UiEffectLoadPanel m_uiCollectFinshMomentEffect;
        [SerializeField, Tooltip("收集齐的时候常驻特效")] UiEffectLoadPanel m_uiCollectFinshResidentEffect;

        [SerializeField, Tooltip("没开启的开关")] GameObject m_uiUnOpenSwitch;

        AntiqueDynastyData m_aAntiqueDynastyData;
        AntiqueCollectionListData m_aAntiqueCollectionListData;

        /// <summary>
        /// Listeners receive the clicked panel; the click path here leaves nCollectId at its
        /// default of 0.
        /// </summary>
        public delegate void DelegateOnClickAntiqueDynasty(UiAntiqueDynastyItemPanel panel, int nCollectId = 0);

        public DelegateOnClickAntiqueDynasty EventOnClickAntiqueTheme;

        /// <summary>
        /// Filled only by the dynasty Setup overload; the collection overload leaves it unchanged.
        /// </summary>
        public AntiqueDynastyData m_AntiqueDynastyData { get { return m_aAntiqueDynastyData; } }
        public AntiqueCollectionListData AntiqueCollectionListData { get { return m_aAntiqueCollectionListData; } }

        /// <summary>
        /// Set by the collection Setup overload and read by the count and open-state checks; while
        /// it is null, IsOpenCollect returns false.
        /// </summary>
        public CAntiqueCollectThemeInfo AntiqueCollection { get; private set; }

        public override void Init()
        {
            base.Init();

            if (m_uiToggleTheme != null)
            {
                UIEventListener.Get(m_uiToggleTheme.gameObject).onClick = OnClickAntiqueTheme;

                if (m_uiRedPointPanel == null)
                {
                    // Without an assigned red point, the one on the toggle's own GameObject is
                    // used; if there is none there either, red point calls do nothing.
                    m_uiRedPointPanel = m_uiToggleTheme.GetComponent<UiCommonRedPointPanel>();
                }
                ChangeRedPointState(false);
            }

            if (m_uiCollectFinshResidentEffect != null)
            {
                // Each effect is given this panel's UiLogic before its own Init.
                m_uiCollectFinshResidentEffect.UiLogic = UiLogic;
                m_uiCollectFinshResidentEffect.Init();
            }

            if (m_uiCollectFinshMomentEffect != null)
            {
                m_uiCollectFinshMomentEffect.UiLogic = UiLogic;
                m_uiCollectFinshMomentEffect.Init();
            }

            if (m_uiToggleTheme != null)
            {
                //设置不主动点击
                m_uiToggleTheme.startsActive = false;
            }
        }

        void OnClickAntiqueTheme(GameObject go)
        {
            if (EventOnClickAntiqueTheme != null)
            {
                EventOnClickAntiqueTheme(this);
            }
        }

        public override void Release()
        {
            if (m_uiCollectFinshResidentEffect != null)
            {
                m_uiCollectFinshResidentEffect.Release();
            }

            if (m_uiCollectFinshMomentEffect != null)
            {
                m_uiCollectFinshMomentEffect.Release();
            }

            // With the collection dropped, IsOpenCollect reports false and a later count refresh
            // shows 0 / 0.
            AntiqueCollection = null;

            // Clearing both the listener and the toggle's onClick stops a released panel from
            // raising clicks.
            EventOnClickAntiqueTheme = null;
            if (m_uiToggleTheme != null)
            {
                UIEventListener.Get(m_uiToggleTheme.gameObject).onClick = null;
            }
        }

        /// <summary>
        /// 配置古董朝代按钮
        /// </summary>
        /// <param name="aAntiqueDynastyData"></param>
        public void Setup(AntiqueDynastyData aAntiqueDynastyData)
        {
            if (aAntiqueDynastyData != null)
            {
                m_aAntiqueDynastyData = aAntiqueDynastyData;
                if (m_uiLabelThemeName != null)
                {
                    m_uiLabelThemeName.text = aAntiqueDynastyData.name_id.Txt;
                }
                ChangeRedPointState(false);
            }
            else
            {
                LiteCommon.BLog.E("UiAntiqueDynastyItemPanel AntiqueDynastyData is null");
            }
        }

        /// <summary>
        /// 配置按钮
        /// </summary>
        /// <param name="aAntiqueCollection"></param>
        public void Setup(CAntiqueCollectThemeInfo aAntiqueCollection)
        {
            // Without the info or its Template nothing changes, so AntiqueCollection keeps any
            // earlier value.
            if (aAntiqueCollection == null || aAntiqueCollection.Template == null)
            {
                return;
            }

            AntiqueCollection = aAntiqueCollection;
            var template = aAntiqueCollection.Template;
            m_aAntiqueCollectionListData = template;

            // The level name and the theme name each go to both the normal and the selected label,
            // so the button reads the same in either toggle state.
            string strName = CTools.GetTextByStrID(template.nAntiqueSuitName);
            if (m_uiCollectLevelName != null)
            {
                m_uiCollectLevelName.text = strName;
            }
            if (m_uiSelectCollectLevelName != null)
            {
                m_uiSelectCollectLevelName.text = strName;
            }

            strName = CTools.GetTextByStrID(template.name_id);
            if (m_uiLabelThemeName != null)
            {
                m_uiLabelThemeName.text = strName;
            }
            if (m_uiSelectThemeName != null)
            {
                m_uiSelectThemeName.text = strName;
            }

            if (m_uiCollectFinshMomentEffect != null)
            {
                // The one-shot finish effect is switched off on every setup; only
                // PlayAntiqueDynastyCollectFinsh switches it on.
                m_uiCollectFinshMomentEffect.SetUpEffectShowSwitch(false);
            }
            ChangeRedPointState(false);
            RefreshAntiqueCollecNum();
            RefreshOpenSwitch();
        }

        public void RefreshAntiqueCollecNum()
        {
            string strName = null;
            int nCurrCollectNum = 0;
            int nTotalCollectNum = 0;

            if (AntiqueCollection != null && AntiqueCollection.Template != null && AntiqueCollection.Template.arrAchievementIds != null)
            {
                // The total is the number of achievement IDs in the template: 3 finished out of 5
                // IDs shows "3 / 5".
                nCurrCollectNum = AntiqueCollection.GetCollectFinishNum();
                nTotalCollectNum = AntiqueCollection.Template.arrAchievementIds.Length;
            }

            strName = nCurrCollectNum + " / " + nTotalCollectNum;

            if (m_uiCollectFinshResidentEffect != null)
            {
                // The resident effect shows once the finished count reaches the total, for example
                // 5 of 5.
                m_uiCollectFinshResidentEffect.SetUpEffectShowSwitch(nCurrCollectNum >= nTotalCollectNum);
            }

            if (m_uiCollectNum != null)
            {
                m_uiCollectNum.text = strName;
            }

            if (m_uiSelectCollectNum != null)
            {
                m_uiSelectCollectNum.text = strName;
            }
        }

        public void RefreshOpenSwitch()
        {
            // The locked overlay shows whenever the collection is missing or not open.
            CommonDesigner.SetObjectVisable(m_uiUnOpenSwitch, !IsOpenCollect());
        }

        public bool IsOpenCollect()
        {
            return AntiqueCollection != null ? AntiqueCollection.IsOpenCollect() : false;
        }

        /// <summary>
        /// 设置是否选中
        /// </summary>
        public void SetSelect(bool bOnClick = true)
        {
            if (m_uiToggleTheme != null)
            {
                // UIToggle.Set changes the state without a click, so OnClickAntiqueTheme does not
                // fire.
                m_uiToggleTheme.Set(bOnClick);
            }
        }

        public void ChangeRedPointState(bool state)
        {
            if (m_uiRedPointPanel != null)
            {
                m_uiRedPointPanel.RedPointStateChange(state);
            }
        }

        public void PlayAntiqueDynastyCollectFinsh()
        {
            if (m_uiCollectFinshMomentEffect != null)
            {
                m_uiCollectFinshMomentEffect.SetUpEffectShowSwitch(true);
            }
        }
    }
}
