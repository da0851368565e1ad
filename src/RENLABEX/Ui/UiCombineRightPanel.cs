/*
 * Shows the combine materials of the selected item and turns the combine button into a request
 * through UiCombineLogic. InitLogic has to run first: it calls Init, passes UiLogic and the logic
 * to the head panel, and hooks up the button and the toggle, and Release undoes each of these
 * steps. Selecting an item looks up its CombineItemData by item id and hands it to the head panel.
 * A click then re-checks the conditions through the logic and sends the request, together with the
 * toggle state.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 合成界面右侧：选中物品的合成材料和合成按钮（合成或锻造）
    /// </summary>
    public class UiCombineRightPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("合成材料")]
        private UiCombineRightHeadPanel m_uiHeadPanel = null;
        [SerializeField, Tooltip("合成按钮")]
        private GameObject m_objCombineBtn = null;
        [SerializeField, Tooltip("按钮文字：合成")]
        private GameObject m_objCombineLabel = null;
        [SerializeField, Tooltip("按钮文字：锻造")]
        private GameObject m_objForgeLabel = null;
        [SerializeField, Tooltip("使用高级材料")]
        private UIToggle m_uiToggleUseAdd = null;

        private UiCombineLogic m_uiCombineLogic;
        private ItemBaseData m_aItemData;
        private CombineItemData m_aCombineData;

        public void InitLogic(UiCombineLogic uiCombineLogic)
        {
            m_uiCombineLogic = uiCombineLogic;
            Init();
            if (m_uiHeadPanel != null)
            {
                // UiLogic is assigned before the head panel's InitLogic runs, so the head panel
                // has it from the start.
                m_uiHeadPanel.UiLogic = UiLogic;
                m_uiHeadPanel.InitLogic(uiCombineLogic);
            }
            // Assigning replaces any earlier click handler, and Release sets it back to null.
            UIEventListener.Get(m_objCombineBtn).onClick = OnClickCombine;
            if (m_uiToggleUseAdd != null)
            {
                EventDelegate.Add(m_uiToggleUseAdd.onChange, OnToggleUseAdd);
            }
        }

        public override void Release()
        {
            UIEventListener.Get(m_objCombineBtn).onClick = null;
            if (m_uiToggleUseAdd != null)
            {
                EventDelegate.Remove(m_uiToggleUseAdd.onChange, OnToggleUseAdd);
            }
            if (m_uiHeadPanel != null)
            {
                m_uiHeadPanel.Release();
            }
            m_aItemData = null;
            m_aCombineData = null;
            m_uiCombineLogic = null;
            base.Release();
        }

        /// <summary>
        /// 按钮显示合成或锻造
        /// </summary>
        public void OnCombineButtonLabel(E_CombineType eType)
        {
            // Every type except Forge shows the combine label, so exactly one of the two labels is
            // visible.
            CommonDesigner.SetObjectVisable(m_objCombineLabel, eType != E_CombineType.Forge);
            CommonDesigner.SetObjectVisable(m_objForgeLabel, eType == E_CombineType.Forge);
        }

        /// <summary>
        /// 列表刷新后显示第一项的合成材料
        /// </summary>
        public void GetCurrentRightInfo(ItemBaseData aItemData)
        {
            GetCombineData(aItemData);
        }

        /// <summary>
        /// 显示选中物品的合成材料
        /// </summary>
        public void GetCombineData(ItemBaseData aItemData)
        {
            m_aItemData = aItemData;
            // The data is reset first, so a null item or an item without a combine entry leaves it
            // null, and a click then does nothing.
            m_aCombineData = null;
            if (aItemData != null)
            {
                CombineItemData.Dict.TryGetValue(aItemData.iId, out m_aCombineData);
            }
            ReFreshMatrial();
        }

        /// <summary>
        /// 合成后刷新材料数量
        /// </summary>
        public void ReFreshMatrial()
        {
            // When no combine data exists, Setup is skipped and the head panel keeps whatever it
            // showed before.
            if (m_uiHeadPanel != null && m_aCombineData != null)
            {
                m_uiHeadPanel.Setup(m_aCombineData);
            }
        }

        /// <summary>
        /// 勾选或取消高级材料：通知中间的属性显示
        /// </summary>
        private void OnToggleUseAdd()
        {
            if (m_uiCombineLogic != null)
            {
                m_uiCombineLogic.OnToggleShowAddProperty(m_uiToggleUseAdd.value, m_aItemData);
            }
        }

        private void OnClickCombine(GameObject go)
        {
            if (m_uiCombineLogic == null || m_aItemData == null || m_aCombineData == null)
            {
                return;
            }
            // IsEnough is read right after ContentCondition runs with the current combine type and
            // data. The request is sent only when that check passes and CanSendCombineMsg agrees.
            m_uiCombineLogic.ContentCondition(m_uiCombineLogic.eCombineType, m_aCombineData);
            if (m_uiCombineLogic.IsEnough && m_uiCombineLogic.CanSendCombineMsg(m_aCombineData))
            {
                // A missing toggle counts as not using the advanced materials.
                m_uiCombineLogic.RequestItemCombine(m_aItemData.iId, m_uiToggleUseAdd != null && m_uiToggleUseAdd.value);
            }
        }
    }
}
