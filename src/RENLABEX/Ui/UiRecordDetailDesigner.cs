/*
 * Shows the detail view of one instance record: the title, the date, a content line and a table of
 * team members. ShowFinished casts UiLogic to UiInstanceRecordDetailLogic and passes its
 * DetailData to SetData. SetData wires the close button, fills the labels and rebuilds the member
 * list. Member rows are prefab instances created through the logic and kept in lt_Item, and
 * ClearList releases and removes them on every rebuild and on Release.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiRecordDetailDesigner : NGUIDesignerBase
    {
        [Tooltip("关闭按钮")]
        [SerializeField]
        GameObject m_uiButtonClose = null;

        [Header("标题")]
        [SerializeField]
        UILabel m_Title = null;

        [Header("记录日期")]
        [SerializeField]
        UILabel m_RecordDate = null;

        [Header("用时")]
        [SerializeField]
        UILabel m_Content = null;

        [Tooltip("队员列表")]
        [SerializeField]
        UITable m_uiMemTable = null;

        [Tooltip("滚动条")]
        [SerializeField]
        UIScrollView m_uiScroll = null;

        UiInstanceRecordDetailLogic mLogic;
        List<UiRecordDetailItemPanel> lt_Item = new List<UiRecordDetailItemPanel>();

        public override void Release()
        {
            ClearList();
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // This is a direct cast, so a UiLogic of any other type throws here instead of
            // yielding null.
            mLogic = (UiInstanceRecordDetailLogic)UiLogic;
            SetData(mLogic.DetailData);
        }

        void ClearList()
        {
            for (int i = 0; i < lt_Item.Count; i++)
            {
                if (lt_Item[i] != null)
                {
                    lt_Item[i].Release();
                    // Each row is released and its game object handed back through
                    // UiLogic.RemovePanel before the list is emptied.
                    UiLogic.RemovePanel(lt_Item[i].gameObject);
                }
            }
            lt_Item.Clear();
        }

        void ShowList(UiInstanceRecordLogic.CSingleDetailData _detail)
        {
            ClearList();
            // With no member array the old rows are already cleared, so the table ends empty and
            // no layout or scroll reset runs.
            if (_detail.arr_MemInfo == null)
            {
                return;
            }
            Transform grid = m_uiMemTable != null ? m_uiMemTable.transform : null;
            for (int i = 0; i < _detail.arr_MemInfo.Length; i++)
            {
                GameObject go = mLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CopyInfowindow/copyInfoFamTeam_teamModel.prefab", grid);
                if (go == null)
                {
                    LiteCommon.BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_CopyInfowindow/copyInfoFamTeam_teamModel.prefab" + "  Can't Load GameObject");
                    // Loading stops at the first failure. Rows added before it stay in lt_Item,
                    // and the table layout and scroll reset are skipped.
                    return;
                }
                UiRecordDetailItemPanel panel = go.GetComponent<UiRecordDetailItemPanel>();
                if (panel == null)
                {
                    LiteCommon.BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_CopyInfowindow/copyInfoFamTeam_teamModel.prefab" + "  Can't Find <UiRecordDetailItemPanel> Script");
                    // A loaded object without the panel script is removed again, so lt_Item tracks
                    // only rows that carry the script.
                    mLogic.RemovePanel(go);
                    return;
                }
                panel.SetData(_detail.arr_MemInfo[i], mLogic);
                lt_Item.Add(panel);
            }
            if (m_uiMemTable != null)
            {
                m_uiMemTable.Reposition();
            }
            if (m_uiScroll != null)
            {
                m_uiScroll.ResetPosition();
            }
        }

        public void SetData(UiInstanceRecordLogic.CSingleDetailData _detail)
        {
            // AddClickEvent runs on every SetData call, not once at initialisation.
            ToolsForUI.AddClickEvent(m_uiButtonClose, OnClickClose);
            if (m_RecordDate != null)
            {
                m_RecordDate.text = _detail.strDate;
            }
            if (m_Content != null)
            {
                // Boss records and all other record types use different text templates, each
                // formatted with strContent.
                if (_detail.eRecordType == ERecordType.eBoss)
                {
                    m_Content.text = string.Format(CTools.GetTextByStrID(90052141), _detail.strContent);
                }
                else
                {
                    m_Content.text = string.Format(CTools.GetTextByStrID(90052139), _detail.strContent);
                }
            }
            if (m_Title != null)
            {
                m_Title.text = string.Format(CTools.GetTextByStrID(90052140), _detail.strCopyName);
            }
            ShowList(_detail);
        }

        void OnClickClose(GameObject go)
        {
            mLogic.Close();
        }
    }
}
