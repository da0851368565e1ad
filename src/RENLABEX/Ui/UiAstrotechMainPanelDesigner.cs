/*
 * Drives the astrotech main screen's widgets. Init takes the panel logic and subscribes to two
 * game events, then fills the fight-power label, the current stage name and the press handlers of
 * the door nodes. Power is read again whenever the role's astrotech GS value changes, and the name
 * is read again whenever an advance finishes. Pressing a door node looks up that door's info by
 * its 1-based slot number and shows the shared tips popup at the node. Releasing the press or
 * starting a drag hides the popup. Release must remove the same two subscriptions that Init adds.
 */
using UnityEngine;
using System.Collections.Generic;

using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiAstrotechMainPanelDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("TipsRoot")]
        public Transform m_uiTipsRoot;

        [SerializeField]
        [Tooltip("TipsName")]
        public UILabel m_uiTipsName;

        [SerializeField]
        [Tooltip("TipsLevel")]
        public UILabel m_uiTipsLevel;

        [SerializeField]
        [Tooltip("TipsExp")]
        public UILabel m_uiTipsExp;

        [SerializeField]
        [Tooltip("TipsProp")]
        public UILabel m_uiTipsProp;

        [SerializeField]
        [Tooltip("TipsNextProp")]
        public UILabel m_uiTipsNextProp;

        [SerializeField]
        [Tooltip("战力")]
        public UILabel m_uiFightPoint;

        [SerializeField]
        [Tooltip("当前阶名称")]
        public UILabel m_uiCurrName;

        [SerializeField]
        [Tooltip("帮助按钮")]
        public GameObject m_ButtonHelp;

        /// <summary>
        /// Order matters: element i here is treated as door number i + 1 when door info is looked
        /// up.
        /// </summary>
        [SerializeField]
        [Header("八门根节点(保证顺序)")]
        protected GameObject[] m_arrEightDoorRoot;

        [SerializeField]
        [Header("八门Icon节点(保证顺序)")]
        protected RenlabexUISprite[] m_arrEightDoorIconRoot;

        [SerializeField]
        [Header("八门属性点(保证顺序)")]
        protected UILabel[] m_arrEightDoorPropRoot;

        [SerializeField]
        [Tooltip("通知节点")]
        public GameObject m_iObjNotice;

        [SerializeField]
        [Tooltip("通知内容")]
        public UILabel m_uiNoticeContext;

        UiAstrotechMainPanelLogic m_iLogic;

        public override void Init()
        {
            base.Init();

            if (UiLogic != null)
            {
                m_iLogic = (UiAstrotechMainPanelLogic)UiLogic;
            }

            // These subscriptions go through m_iLogic, so they depend on the cast above having
            // found the logic. Release removes exactly these two handlers before the base release.
            m_iLogic.MoudlePlay.AstrotechLogic.EventAdvanceTwometersFinish += OnEventAdvanceTwometersFinish;
            m_iLogic.MoudlePlay.RoleInfo.EventRefreshGsValueForAstrotech += RefreshGsValueForAstrotech;

            LoadUI();
        }

        public override void Release()
        {
            m_iLogic.MoudlePlay.AstrotechLogic.EventAdvanceTwometersFinish -= OnEventAdvanceTwometersFinish;
            m_iLogic.MoudlePlay.RoleInfo.EventRefreshGsValueForAstrotech -= RefreshGsValueForAstrotech;
           
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        void LoadUI()
        {
            ToolsForUI.AddClickEvent(m_ButtonHelp, OnBtnHelpClick);

            LoadPower();
            LoadAstrotechName();
            LoadTouchObj();
        }

        void OnBtnHelpClick(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.Astrotech_TwoDegree);
            }
        }

        /// <summary>
        /// 加载战力
        /// </summary>
        void LoadPower()
        {
            if (m_uiFightPoint != null)
            {
                // Only the astrotech share of the fight value is shown.
                m_uiFightPoint.text = m_iLogic.MoudlePlay.RoleInfo.GetSelfFightByType(CRoleInfo.EGSType.Astrotech).ToString();
            }
        }

        /// <summary>
        /// 加载两仪类型名称
        /// </summary>
        void LoadAstrotechName()
        {
            CAstrotechInfo info = m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo;
            if (info == null)
            {
                return;
            }

            AstrotechData data;
            // If there is no data for the current stage, the label keeps whatever text it had
            // before.
            if (m_iLogic.MoudlePlay.AstrotechLogic.GetCurrAstrotechData(out data))
            {
                if (m_uiCurrName != null)
                {
                    m_uiCurrName.text = data.strName;
                }
            }
        }

        /// <summary>
        /// 加载触摸事件
        /// </summary>
        void LoadTouchObj()
        {
            if (m_arrEightDoorRoot != null)
            {
                for (int i = 0; i < m_arrEightDoorRoot.Length; i++)
                {
                    UIEventListener.Get(m_arrEightDoorRoot[i]).onPress = OnPressMe;
                    UIEventListener.Get(m_arrEightDoorRoot[i]).onDragStart = OnDragStart;

                    // Stores the 1-based door number on the node. OnPressMe reads it back as the
                    // first param to find the matching DoorInfo, so the third node maps to
                    // dictionary key 3.
                    ComponentCustomData.AddParam(m_arrEightDoorRoot[i], i + 1);
                }
            }
        }

        void OnDragStart(GameObject go)
        {
            // Hiding on drag start stops the tips from staying up while the view is dragged.
            m_iLogic.MoudlePlay.AstrotechLogic.UIEightDoorTips.HideTips();
        }

        void OnPressMe(GameObject objGo, bool bState)
        {
            // bState is true on press down and false on release, so the tips stay up only while
            // the node is held.
            if (bState)
            {
                ComponentCustomData custom = ComponentCustomData.Get(objGo);
                if (custom.ParamsList != null && custom.ParamsList.Count > 0)
                {
                    int nParam = (int)ComponentCustomData.Get(objGo).ParamsList[0];

                    CAstrotechInfo info = m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo;
                    Dictionary<int, DoorInfo> dicDoorInfo = info != null ? info.dicDoorInfo : null;
                    // A door with no entry in the dictionary shows no tips.
                    if (info != null && dicDoorInfo.ContainsKey(nParam))
                    {
                        DoorInfo doorInfo = dicDoorInfo[nParam];

                        m_iLogic.MoudlePlay.AstrotechLogic.UIEightDoorTips.ShowTips(doorInfo, objGo.transform.position);
                    }
                }
            }
            else
            {
                m_iLogic.MoudlePlay.AstrotechLogic.UIEightDoorTips.HideTips();
            }
        }

        /// <summary>
        /// The passed value is ignored. LoadPower reads the figure again from role info.
        /// </summary>
        void RefreshGsValueForAstrotech(int nNowGsValue)
        {
            LoadPower();
        }

        void OnEventAdvanceTwometersFinish()
        {
            // Only the stage name is refreshed here; power updates arrive through the GS event.
            LoadAstrotechName();
        }

    }
}
