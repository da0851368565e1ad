/*
 * Toggle bar that switches the wing window between its upgrade, skin, polyspirit and soul feather
 * lists. Clicks are forwarded to UiWingLogic.ChangeWingType. SetupToggleState recomputes the
 * toggle states from Model.CurListType whenever the model is set up or updated. It also hides the
 * polyspirit and soul feather toggles until the wing logic reports them open.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiWingTypePanel : UiDataModelBasePanel<UiWingLogic.WingListType>
    {
        [SerializeField]
        [Header("Table")]
        UITable m_Table;
        /// <summary>
        /// 成长toggle
        /// </summary>
        [SerializeField]
        [Header("成长toggle")]
        UIToggle m_toggleUpgrade;
        /// <summary>
        /// 皮肤toggle
        /// </summary>
        [SerializeField]
        [Header("皮肤toggle")]
        UIToggle m_toggleSurface;
        /// <summary>
        /// 聚灵toggle
        /// </summary>
        [SerializeField]
        [Header("聚灵toggle")]
        UIToggle m_togglePolyspirit;
        /// <summary>
        /// 魂羽toggle
        /// </summary>
        [SerializeField]
        [Header("魂羽toggle")]
        UIToggle m_toggleHunYu;
        /// <summary>
        /// Registers the four click handlers and starts with every toggle off; the selected one is
        /// set later from the model.
        /// </summary>
        public override void Init()
        {
            base.Init();

            m_toggleUpgrade.AddClickEvent(OnClickUpgrade);
            m_toggleSurface.AddClickEvent(OnClickSurface);
            m_togglePolyspirit.AddClickEvent(OnClickPolyspirit);
            m_toggleHunYu.AddClickEvent(OnClickHunYu);

            if (m_toggleUpgrade)
            {
                m_toggleUpgrade.Set(false);
            }
            if (m_toggleSurface)
            {
                m_toggleSurface.Set(false);
            }
            if (m_togglePolyspirit)
            {
                m_togglePolyspirit.Set(false);
            }
            if (m_toggleHunYu)
            {
                m_toggleHunYu.Set(false);
            }
        }
        /// <summary>
        /// Each handler casts UiLogic to UiWingLogic and passes its wing type; the hunyu toggle
        /// maps to SoulFeather.
        /// </summary>
        void OnClickUpgrade(GameObject go)
        {
            (UiLogic as UiWingLogic).ChangeWingType(WingsData.E_WingType.Upgrade);
        }
        void OnClickSurface(GameObject go)
        {
            (UiLogic as UiWingLogic).ChangeWingType(WingsData.E_WingType.Surface);
        }
        void OnClickPolyspirit(GameObject go)
        {
            (UiLogic as UiWingLogic).ChangeWingType(WingsData.E_WingType.Polyspirit);
        }
        void OnClickHunYu(GameObject go)
        {
            (UiLogic as UiWingLogic).ChangeWingType(WingsData.E_WingType.SoulFeather);
        }

        /// <summary>
        /// Visibility comes first, then layout, then selection. The table is repositioned right
        /// after toggles are shown or hidden so its layout matches the visible set. At most one
        /// toggle ends up on: the one whose type equals Model.CurListType.
        /// </summary>
        void SetupToggleState()
        {
            CommonDesigner.SetObjectVisable(m_togglePolyspirit, CGameMaster.Instance.MoudlePlay.LogicWing.IsPolyspiritOpen);
            CommonDesigner.SetObjectVisable(m_toggleHunYu, CGameMaster.Instance.MoudlePlay.LogicWing.IsSoulFeatherOpen);
            if (m_Table != null)
            {
                m_Table.Reposition();
            }
            if (m_toggleUpgrade)
            {
                m_toggleUpgrade.Set(Model.CurListType == WingsData.E_WingType.Upgrade);
            }
            if (m_toggleSurface)
            {
                m_toggleSurface.Set(Model.CurListType == WingsData.E_WingType.Surface);
            }
            if (m_togglePolyspirit)
            {
                m_togglePolyspirit.Set(Model.CurListType == WingsData.E_WingType.Polyspirit);
            }
            if (m_toggleHunYu)
            {
                m_toggleHunYu.Set(Model.CurListType == WingsData.E_WingType.SoulFeather);
            }
        }

        /// <summary>
        /// Runs when a model is attached and on each update, so the toggles follow the model
        /// whether it is newly set or only updated.
        /// </summary>
        protected override void AfterModelSetup()
        {
            base.AfterModelSetup();
            SetupToggleState();
        }
        protected override void OnUpdate(params object[] pars)
        {
            base.OnUpdate(pars);
            SetupToggleState();
        }
    }
}
