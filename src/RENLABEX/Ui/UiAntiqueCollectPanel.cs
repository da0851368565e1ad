/*
 * Shows one antique collection achievement as a row with its number, name, description, a
 * collected-state icon and a red point, and reports clicks on its toggle to the owner through
 * EventOnClickToggleState. Setup fills the labels from AntiqueCollectionData and sets the
 * collected state; SetupHasAntique first looks up that data by the stage info's CollectionId and
 * always treats it as collected. RefreshAntiqueCollectState picks the icon and the red point: a
 * collected row hides the red point, and an uncollected one shows it only when the logic's
 * IsAntiqueHasCondition says so.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiAntiqueCollectPanel : NGUIPanelBase
    {
        /// <summary>
        /// The callback receives the clicked panel, so one handler can serve many rows.
        /// </summary>
        public delegate void DelegateOnClickToggleState(UiAntiqueCollectPanel panel);

        [Tooltip("No.Label")]
        [SerializeField]
        private UILabel m_uiLabelAntiqueAchieve;

        [Tooltip("古董成就名称")]
        [SerializeField]
        private UILabel m_uiLabelAntiqueAchieveName;

        [Tooltip("成就名称table")]
        [SerializeField]
        private UITable m_uiTableAnqiueAchieve;

        [Tooltip("成就描述")]
        [SerializeField]
        private UILabel m_uiLabelDes;

        [Tooltip("古董成就toggle")]
        [SerializeField]
        private UIToggle m_uiToggleAntiqueAchieve;

        [Tooltip("收藏状态")]
        [SerializeField]
        private RenlabexUISprite m_uiSpriteCollectState;

        private UiCommonRedPointPanel m_uiRedPointPanel;
        private UiAntiqueCollectLogic m_uiAntiqueCollectLogic;
        private AntiqueCollectionData m_aAntiqueCollectData;
        private CAntiqueCollectionStageInfo m_aAntiqueCollectStageInfo;

        public AntiqueCollectionData AntiqueCollectData
        {
            get { return m_aAntiqueCollectData; }
        }

        /// <summary>
        /// Set only by SetupHasAntique; rows filled through Setup alone leave it unchanged.
        /// </summary>
        public CAntiqueCollectionStageInfo AntiqueCollectStageInfo
        { 
            get { return m_aAntiqueCollectStageInfo; }
        }

        public DelegateOnClickToggleState EventOnClickToggleState;
        /// <summary>
        /// Set only by Setup with non-null data.
        /// </summary>
        public bool m_bIsCollected;

        public override void Init()
        {
            // The logic is cast before base.Init; RefreshAntiqueCollectState needs it for
            // uncollected rows.
            m_uiAntiqueCollectLogic = (UiAntiqueCollectLogic)UiLogic;
            if (m_uiToggleAntiqueAchieve != null)
            {
                UIEventListener.Get(m_uiToggleAntiqueAchieve.gameObject).onClick = OnClickAntiqueAchieve;
                // The red point is looked up only when the toggle is assigned; without a toggle
                // the row never shows one. It starts hidden.
                m_uiRedPointPanel = gameObject.GetComponent<UiCommonRedPointPanel>();
                if (m_uiRedPointPanel != null)
                    m_uiRedPointPanel.RedPointStateChange(false);
            }
            base.Init();
        }

        public override void Release()
        {
            base.Release();
            if (m_uiToggleAntiqueAchieve != null)
                UIEventListener.Get(m_uiToggleAntiqueAchieve.gameObject).onClick = null;
        }

        private void OnClickAntiqueAchieve(GameObject go)
        {
            if (EventOnClickToggleState != null)
                EventOnClickToggleState(this);
        }

        public void SetToggleState()
        {
            if (m_uiToggleAntiqueAchieve != null)
            {
                // Allows the toggle to be off, then turns it on from code.
                m_uiToggleAntiqueAchieve.optionCanBeNone = true;
                m_uiToggleAntiqueAchieve.value = true;
            }
        }

        public void SetupHasAntique(CAntiqueCollectionStageInfo aAntiqueCollectStageInfo)
        {
            m_aAntiqueCollectStageInfo = aAntiqueCollectStageInfo;
            var aAntiqueCollectData = AData<AntiqueCollectionData>.Dict[aAntiqueCollectStageInfo.CollectionId];
            // Rows built this way are always shown as collected.
            Setup(aAntiqueCollectData, true);
        }

        public void Setup(AntiqueCollectionData aAntiqueCollectData, bool bIsCollected)
        {
            if (aAntiqueCollectData != null)
            {
                m_bIsCollected = bIsCollected;
                m_aAntiqueCollectData = aAntiqueCollectData;
                if (m_uiLabelAntiqueAchieve != null)
                    m_uiLabelAntiqueAchieve.text = "No." + aAntiqueCollectData.achievement_id;
                if (m_uiLabelAntiqueAchieveName != null)
                    m_uiLabelAntiqueAchieveName.text = aAntiqueCollectData.name.Txt;
                if (m_uiTableAnqiueAchieve != null)
                    m_uiTableAnqiueAchieve.Reposition();
                if (m_uiLabelDes != null)
                    m_uiLabelDes.text = aAntiqueCollectData.discription.Txt;
                if (bIsCollected)
                {
                    RefreshAntiqueCollectState(true);
                }
                else
                {
                    RefreshAntiqueCollectState(false);
                }
            }
            else
                BLog.E("aAntiqueCollectData is null");
        }

        /// <summary>
        /// Public, but the uncollected branch reads m_aAntiqueCollectData, so Setup must have run
        /// with valid data first.
        /// </summary>
        public void RefreshAntiqueCollectState(bool bIsCollected)
        {
            if (m_uiSpriteCollectState != null)
            {
                if (bIsCollected)
                    SetIcon(m_uiSpriteCollectState, 91202256, null);
                else
                    SetIcon(m_uiSpriteCollectState, 91202257, null);
            }
            if (m_uiRedPointPanel != null)
            {
                if (bIsCollected)
                {
                    m_uiRedPointPanel.RedPointStateChange(false);
                }
                else
                {
                    // Shows the red point only when the logic reports that this achievement's
                    // condition is met.
                    var bIsAutiqueHasCondition = m_uiAntiqueCollectLogic.IsAntiqueHasCondition(m_aAntiqueCollectData);
                    m_uiRedPointPanel.RedPointStateChange(bIsAutiqueHasCondition);
                }
                    
            }
        }
    }
}
