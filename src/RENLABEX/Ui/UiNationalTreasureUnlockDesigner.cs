/*
 * Shows what unlocking the currently selected national treasure costs and forwards the two buttons
 * to the logic. Init casts UiLogic to the unlock logic and wires the clicks. ShowFinished reads
 * the selected index from the details logic, looks up that treasure and fills the labels. Release
 * drops the logic reference.
 */
using System.Text;
using LiteExtra;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// The national treasure's unlock window (ui_NationalTreasure_UnlockWindow), in its plainest form: the name of the
    /// treasure the details window has selected, what unlocking it takes (an item, held / needed, a line each), and the
    /// buttons to unlock it (the logic's DoUnlock, which checks the items) and to close.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiNationalTreasureUnlockDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("宝物名称")]
        private UILabel m_lblName;
        [SerializeField, Tooltip("解锁消耗")]
        private UILabel m_lblConsume;
        [SerializeField, Tooltip("解锁按钮")]
        private GameObject m_objUnlockBtn;
        [SerializeField, Tooltip("关闭按钮")]
        private GameObject m_objCloseBtn;

        private UiNationalTreasureUnlockLogic m_iLogic;

        public override void Init()
        {
            base.Init();
            // ShowFinished and both click handlers read this cast result.
            m_iLogic = UiLogic as UiNationalTreasureUnlockLogic;
            ToolsForUI.AddClickEvent(m_objUnlockBtn, OnClickUnlock);
            ToolsForUI.AddClickEvent(m_objCloseBtn, OnClickClose);
        }

        public override void Release()
        {
            m_iLogic = null;
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // The index is read when the window finishes showing, so the window shows whichever
            // treasure the details window has selected at that moment.
            int nIdx = m_iLogic.MoudlePlay.NationalTreasureLogic.UINationalTreasureDetailsLogic.CurrSelectItemIdx;
            NationalTreasureData iData = m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByIndxe(nIdx);
            // With no data for the index, both labels keep whatever text they had before.
            if (iData == null)
            {
                return;
            }
            if (m_lblName != null)
            {
                m_lblName.text = iData.strName;
            }
            // A treasure with no condition list leaves the cost label unchanged.
            if (m_lblConsume != null && iData.ltUnLockingCondition != null)
            {
                var text = new StringBuilder();
                foreach (IdAndIntValue need in iData.ltUnLockingCondition)
                {
                    ItemBaseData item;
                    // TryGetValue leaves item null when the id has no item entry, and that line
                    // then shows the raw id in place of a name.
                    AData<ItemBaseData>.Dict.TryGetValue(need.nID, out item);
                    // Each condition becomes one line, with a newline before every line but the
                    // first. For example, an item named Gem with 3 held and 5 needed gives "Gem
                    // 3/5".
                    text.Append(text.Length > 0 ? "\n" : "").Append(item != null ? item.name : need.nID.ToString()).Append(' ')
                        .Append(m_iLogic.MoudlePlay.ItemLogic.GetItemCount(need.nID)).Append('/').Append(need.nValue);
                }
                m_lblConsume.text = text.ToString();
            }
        }

        private void OnClickUnlock(GameObject go)
        {
            m_iLogic.DoUnlock();
        }

        private void OnClickClose(GameObject go)
        {
            m_iLogic.Close();
        }
    }
}
