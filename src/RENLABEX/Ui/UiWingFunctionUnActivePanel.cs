/*
 * Shows an entry that is not yet activated, with its name, description, unlock text and a table of
 * required items. Its button calls the wing logic's ActiveWing. Setup redraws everything from the
 * model both on first model setup and on each update. The required-item panels are pooled in
 * m_ltCosts and sized to Model.Needs on each redraw, and each one is Released through OnRemoveOne
 * when this panel is released.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 背饰类、装备类等功能未激活面板
    /// </summary>
    public class UiWingFunctionUnActivePanel : UiDataModelBasePanel<UiWingLogic.WingFunctionUnOpenModel>
    {
        #region 输入控件
        [SerializeField, Header("背饰名字")]
        private UILabel m_labelName;
        [SerializeField, Header("背饰描述")]
        private UILabel m_labelDesc;
        [SerializeField, Header("背饰激活描述")]
        private UILabel m_labelUnLockDesc;
        [SerializeField, Header("激活背饰消耗Table")]
        private UITable m_tableCost;
        [SerializeField, Header("激活按钮")]
        private GameObject m_objButton;
        #endregion
        #region 引用控件
        /// <summary>
        /// Pooled required-item panels, one per entry in Model.Needs.
        /// </summary>
        private List<UiCommonSmallItemPanel> m_ltCosts;
        #endregion
        #region 覆盖方法
        public override void Init()
        {
            base.Init();
            ToolsForUI.AddClickEvent(m_objButton, OnClickActive);
        }
        private void OnClickActive(GameObject go)
        {
            (UiLogic as UiWingLogic).ActiveWing();
        }
        protected override void AfterModelSetup()
        {
            base.AfterModelSetup();
            Setup();
        }
        private void Setup()
        {
            if (m_labelName != null)
            {
                m_labelName.text = Model.Name;
            }
            if (m_labelDesc != null)
            {
                m_labelDesc.text = Model.Desc;
            }
            if (m_labelUnLockDesc)
            {
                m_labelUnLockDesc.text = Model.UnlockDesc;
            }
            // Costs are rebuilt only when the model has a Needs array; with null Needs the
            // previous slots are left untouched.
            if (m_tableCost != null&&Model.Needs!=null)
            {
                ToolsForUI.AddPanelList(ref m_ltCosts, UiLogic, Model.Needs.Length,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencyBigModel.prefab", m_tableCost.transform, OnSetupOne);
                m_tableCost.Reposition();
            }
        }

        protected override void OnUpdate(params object[] pars)
        {
            base.OnUpdate(pars);
            Setup();
        }
        public override void Release()
        {
            // OnRemoveOne is passed so that every pooled cost panel gets its own Release call as
            // the list is cleared.
            ToolsForUI.ClearPanelList(ref m_ltCosts, UiLogic, OnRemoveOne);
            base.Release();
        }
        #endregion
        #region 私有方法
        /// <summary>
        /// Fills one slot from Needs[nIndex] and lets the item panel handle its own clicks. An id
        /// missing from ItemBaseData leaves the slot initialised but empty.
        /// </summary>
        private void OnSetupOne(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            aPanel.UiLogic = UiLogic;
            aPanel.Init();
            // 点击交给面板自己处理
            aPanel.AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic);
            ItemBaseData sItemData;
            if (AData<ItemBaseData>.Dict.TryGetValue(Model.Needs[nIndex].nItemDataID, out sItemData))
            {
                aPanel.SetItemData(sItemData, Model.Needs[nIndex].nNumber, true);
            }
        }
        private void OnRemoveOne(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            aPanel.Release();
        }
        #endregion
    }
}
