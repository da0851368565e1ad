/*
 * Fills the union party info window and routes its main button. Init subscribes to the logic's two
 * events. It shows the last party's vitality ranking only for activity Type_6 and only while that
 * ranking has entries, then fills the title, image and description from the activity data, and the
 * notice and button texts. The hint type captured with the notice decides in GotoPartyArea whether
 * to open the page or show a notice. Release releases the panel, unsubscribes and drops the logic.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using LiteCommon;
using RENLABEX;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionPartyInfoDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("活动状态提示")]
        private UILabel m_uiLabelNotice;

        [SerializeField, Header("按钮文字")]
        private UILabel m_uiLabelBtnText;

        [SerializeField, Header("上一次聚会活跃度排行")]
        private UiUnionPartyVitalityPanel m_LastVitalityInfoPanel;

        [SerializeField,Header("标题")]
        private UILabel m_uiLabelTitle;
        [SerializeField,Header("图片")]
        private UITexture m_uiTexContent;
        [SerializeField,Header("描述文字")]
        private UILabel m_uiLabelDesc;

        private UiUnionPartyInfoLogic m_aLogic;
        /// <summary>
        /// Set only inside SetupPartyStateNotice when the notice label exists; otherwise it keeps
        /// the enum's default value.
        /// </summary>
        private UiUnionPartyInfoLogic.E_HintType m_aHintType;

        #region Ugui Callback

        public override void Init()
        {
            base.Init();

            m_aLogic = UiLogic as UiUnionPartyInfoLogic;
            // With another logic type, no events are subscribed and no content is filled.
            if (null == m_aLogic)
            {
                return;
            }

            m_aLogic.EventLastVitalityInfoUpdate += OnLastVitalityInfoUpdate;
            m_aLogic.EventUnionPartyActivityUpdate += OnUnionPartyActivityUpdate;
            
            if (m_aLogic.GetCurrentActivityType == E_UnionActivityType.Type_6)
            {
                if (null != m_LastVitalityInfoPanel)
                {
                    m_LastVitalityInfoPanel.UiLogic = UiLogic;
                    m_LastVitalityInfoPanel.strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/activity_listModel.prefab";
                    m_LastVitalityInfoPanel.Init();
                    m_LastVitalityInfoPanel.Setup(m_aLogic.LastVitalityInfo);
                    // The panel is filled first and then hidden when the ranking is null or empty.
                    if (null == m_aLogic.LastVitalityInfo || null == m_aLogic.LastVitalityInfo.All || m_aLogic.LastVitalityInfo.All.Length == 0)
                    {
                        m_LastVitalityInfoPanel.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                if (null != m_LastVitalityInfoPanel)
                {
                    m_LastVitalityInfoPanel.gameObject.SetActive(false);
                }
            }
            SetBasicContent();
            SetupPartyStateNotice();
        }

        public override void Release()
        {
            if (null != m_LastVitalityInfoPanel)
            {
                m_LastVitalityInfoPanel.Release();
            }

            if (null != m_aLogic)
            {
                m_aLogic.EventLastVitalityInfoUpdate -= OnLastVitalityInfoUpdate;
                m_aLogic.EventUnionPartyActivityUpdate -= OnUnionPartyActivityUpdate;
                m_aLogic = null;
            }

            base.Release();
        }
        //设置活动介绍内容
        public void SetBasicContent()
        {
            // Reads m_aLogic without a check; Init calls this only after its null check.
            UnionActivityData aUnionActicityData = m_aLogic.m_aUnionActicityData;
            if (null==aUnionActicityData)
            {
                return;
            }
            //设置标题
            if (null!=m_uiLabelTitle)
            {
                m_uiLabelTitle.text=CTools.GetTextByStrID(aUnionActicityData.secondPageTitle);
            }
            //设置图片
            if (null!=m_uiTexContent)
            {
                SetTexture(m_uiTexContent,aUnionActicityData.secondPageTextureId);
            }
            //设置描述文字
            if (null!=m_uiLabelDesc)
            {
                m_uiLabelDesc.text=CTools.GetTextByStrID(aUnionActicityData.secondPageDesc);
            }
        }

        private void SetupPartyStateNotice()
        {
            if (null != m_uiLabelNotice)
            {
                // The notice text comes from UnLockHint whatever the hint type is; the hint type
                // is kept for GotoPartyArea.
                m_aHintType = m_aLogic.GetHintType();
                    m_uiLabelNotice.text = m_aLogic.UnLockHint;
            }

            if (null != m_uiLabelBtnText)
            {
                m_uiLabelBtnText.text = m_aLogic.strUnionBtnText;
            }
        }

        #endregion

        #region Event

        private void OnLastVitalityInfoUpdate()
        {
            if (null != m_LastVitalityInfoPanel)
            {
                m_LastVitalityInfoPanel.gameObject.SetActive(true);
                // The panel is shown, then hidden again and left unfilled when the new ranking has
                // no entries.
                if (null == m_aLogic.LastVitalityInfo || null == m_aLogic.LastVitalityInfo.All || m_aLogic.LastVitalityInfo.All.Length == 0)
                {
                    m_LastVitalityInfoPanel.gameObject.SetActive(false);
                    return;
                }
                m_LastVitalityInfoPanel.Setup(m_aLogic.LastVitalityInfo);
            }
        }

        private void OnUnionPartyActivityUpdate()
        {
            SetupPartyStateNotice();
        }

        #endregion

        #region Button Event

        [BomberUiMethodEditor]
        public void GotoPartyArea()
        {
            // A Type_6 president at Table_Card opens the page. Any other hint except
            // Table_FirstPage and Table_FourthPage shows a notice, and those two open the page. A
            // non-president at Table_Card therefore gets the notice.
            if (m_aLogic.GetCurrentActivityType == E_UnionActivityType.Type_6 && m_aLogic.MoudlePlay.LogicUnion.IsPresident() && m_aHintType == UiUnionPartyInfoLogic.E_HintType.Table_Card)
            {
                m_aLogic.GotoPage();
            }
            else if (m_aHintType != UiUnionPartyInfoLogic.E_HintType.Table_FirstPage && m_aHintType != UiUnionPartyInfoLogic.E_HintType.Table_FourthPage)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90095337, 0);
            }
            else
            {
                m_aLogic.GotoPage();
            }
        }

        [BomberUiMethodEditor]
        public void OpenHelp()
        {
            m_aLogic.OpenHelp();
        }

        [BomberUiMethodEditor]
        public void CloseMe()
        {
            this.UiLogic.Close();
        }
        #endregion

    }
}
