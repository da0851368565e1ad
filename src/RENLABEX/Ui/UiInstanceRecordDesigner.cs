/*
 * Builds the instance record window. It shows a left list with one panel per record group and a
 * right list with the records of the selected group. After the window finishes showing, one group
 * panel is created for each entry in the logic's dic_RecordData, sorted by key. A click on a
 * group, or the logic's refresh notification, fills the right table through
 * ShowSelectGroupRecordList, or shows the empty tip when the group has no records. Every panel is
 * created by mLogic.AddPanelWithPathAndLoacalData, kept in lt_GroupName or lt_SingleRecord, and
 * later released and removed through mLogic.RemovePanel.
 */
using RENLABEX.Data;
using LiteCommon;
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiInstanceRecordDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [HeaderAttribute("关闭按钮")]
        GameObject m_uiButtonClose;

        [SerializeField]
        [HeaderAttribute("帮助")]
        GameObject m_uiButtonTip;

        [SerializeField]
        [HeaderAttribute("左侧列表")]
        UITable m_uiTableLeft;

        [SerializeField]
        [HeaderAttribute("左侧滚动条")]
        UIScrollView m_uiScrollLeft;

        [SerializeField]
        [HeaderAttribute("右侧列表")]
        UITable m_uiTableRight;

        [SerializeField]
        [HeaderAttribute("右侧滚动条")]
        UIScrollView m_uiScrollRight;

        [SerializeField]
        [HeaderAttribute("空提示")]
        GameObject m_NoneTipObj;

        UiInstanceRecordLogic mLogic;

        /// <summary>
        /// Holds the group that the right list currently shows. A request for the same id is
        /// ignored, so starting at 0 means any nonzero group builds its list the first time it is
        /// picked.
        /// </summary>
        int curSelectGroupId = 0;

        List<UiGroupNameItemPanel> lt_GroupName = new List<UiGroupNameItemPanel>();
        List<UiSingleRecordItemPanel> lt_SingleRecord = new List<UiSingleRecordItemPanel>();

        public override void Init()
        {
            mLogic = (UiInstanceRecordLogic)UiLogic;
            // Release removes this handler again, so the logic stops calling RefreshList on a
            // released designer.
            mLogic.OnRefreshListNofity += RefreshList;

            ToolsForUI.AddClickEvent(m_uiButtonClose, OnClickClose);
            ToolsForUI.AddClickEvent(m_uiButtonTip, OnClickTip);

            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            // The left list is built here rather than in Init, once the window has finished
            // showing.
            InitLeftGroupName();
        }

        public override void Release()
        {
            mLogic.OnRefreshListNofity -= RefreshList;

            ClearLeftGroupName();
            RemoveList();

            curSelectGroupId = 0;
            base.Release();
        }

        void InitLeftGroupName()
        {
            // Clearing first means that calling this again rebuilds the list instead of appending
            // duplicates.
            ClearLeftGroupName();

            Transform thisTrans = m_uiTableLeft != null ? m_uiTableLeft.transform : null; 
        
            // This sorts the logic's own list in place by ascending key, for example keys 3,1,2
            // become 1,2,3. The last branch runs only for equal keys, where it returns 0.
            mLogic.dic_RecordData.AllElement.Sort((a, b) =>
                {
                    if (a.key > b.key)
                        return 1;
                    else if (a.key < b.key)
                        return -1;
                    else
                        return a.key.CompareTo(b.key);
                }
            );

            // A failed load or a missing script returns at once. Panels already built stay in
            // lt_GroupName, and the table is not repositioned.
            for (int i = 0; i < mLogic.dic_RecordData.AllElement.Count; i++)
            {


                GameObject itemObj = mLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CopyInfowindow/copyInfoRecord_LeftModel.prefab", thisTrans);
                if (itemObj == null)
                {
                    BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_CopyInfowindow/copyInfoRecord_LeftModel.prefab  Can't Load GameObject");
                    return;
                }
                UiGroupNameItemPanel thisItemScript = itemObj.GetComponent<UiGroupNameItemPanel>();
                if (thisItemScript == null)
                {
                    BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_CopyInfowindow/copyInfoRecord_LeftModel.prefab  Can't Find <UiGroupNameItemPanel> Script");
                    // The object is destroyed here because it never reaches lt_GroupName, so
                    // ClearLeftGroupName would not find it.
                    mLogic.RemovePanel(itemObj);
                    return;
                }
                thisItemScript.SetData(mLogic.dic_RecordData.AllElement[i].key);
                // This is an assignment rather than +=, so any earlier handler on the panel is
                // replaced.
                thisItemScript.OnClickMeNotify = ShowSelectGroupRecordList;

                lt_GroupName.Add(thisItemScript);
            }

            // The table is repositioned once after all items are added, and the scroll view goes
            // back to its start.
            if (m_uiTableLeft != null)
                m_uiTableLeft.Reposition();
            if (m_uiScrollLeft != null)
                m_uiScrollLeft.ResetPosition();
        }

        void ClearLeftGroupName()
        {
            for (int i = 0; i < lt_GroupName.Count; i++)
            {
                if (lt_GroupName[i] != null)
                {
                    // Release runs before removal so each item's id and toggle are reset.
                    lt_GroupName[i].Release();
                    mLogic.RemovePanel(lt_GroupName[i].gameObject);
                }
            }
            lt_GroupName.Clear();
        }

        void RemoveList()
        {
            for (int i = 0; i < lt_SingleRecord.Count; i++)
            {
                if (lt_SingleRecord[i] != null)
                {
                    lt_SingleRecord[i].Release();
                    mLogic.RemovePanel(lt_SingleRecord[i].gameObject);
                }
            }
            lt_SingleRecord.Clear();
        }

        void RefreshList()
        {
            //刷新左侧Toggle
            for (int i = 0; i < lt_GroupName.Count; i++)
            {
                // Only the first panel whose id equals the logic's CurSelectGroupId is switched
                // on. Other toggles are not touched here.
                if(lt_GroupName[i]!= null && lt_GroupName[i].GroupId == mLogic.CurSelectGroupId)
                {
                    lt_GroupName[i].SetToggleValue(true);
                    break;
                }
            }
            // If that id is already shown, the right list is left as it is.
            ShowSelectGroupRecordList(mLogic.CurSelectGroupId);
        }

        void ShowSelectGroupRecordList(int _GroupId)
        {
            // Clicking the group already shown, for example group 2 twice, keeps the existing
            // record panels and builds nothing.
            if (curSelectGroupId == _GroupId)
                return;
            curSelectGroupId = _GroupId;
            // The old record panels are removed before any new ones are added, including when the
            // new group turns out to be empty.
            RemoveList();

            List<UiInstanceRecordLogic.CSingleRecordData> ltThisData = mLogic.GetCurSelectGroupRecordList(_GroupId);
            // A null or empty list leaves the right table empty, because RemoveList has already
            // cleared it, and shows the empty tip instead.
            if (ltThisData == null || ltThisData.Count == 0)
            {
                CTools.SetActive(m_NoneTipObj, true);
            }
            else
            {
                CTools.SetActive(m_NoneTipObj, false);
                Transform thisTrans = m_uiTableRight != null ? m_uiTableRight.transform : null; 
                for (int i = 0; i < ltThisData.Count; i++)
                {
                    GameObject itemObj = mLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_CopyInfowindow/copyInfoRecord_RightModel.prefab", thisTrans);
                    if (itemObj == null)
                    {
                        BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_CopyInfowindow/copyInfoRecord_RightModel.prefab  Can't Load GameObject");
                        return;
                    }
                    UiSingleRecordItemPanel thisItemScript = itemObj.GetComponent<UiSingleRecordItemPanel>();
                    if (thisItemScript == null)
                    {
                        BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_CopyInfowindow/copyInfoRecord_RightModel.prefab  Can't Find <UiSingleRecordItemPanel> Script");
                        mLogic.RemovePanel(itemObj);
                        return;
                    }
                    // Each record panel gets its data and the logic object.
                    thisItemScript.SetData(ltThisData[i],mLogic);

                    lt_SingleRecord.Add(thisItemScript);
                }

                if (m_uiTableRight != null)
                    m_uiTableRight.Reposition();
                if (m_uiScrollRight != null)
                    m_uiScrollRight.ResetPosition();
            }
        }

        void OnClickClose(GameObject go)
        {
            mLogic.Close();
        }

        void OnClickTip(GameObject go)
        {
            mLogic.OpenTip();
        }
    }
}
