/*
 * Displays one instance record row. It shows the leader name, union and sex icon, the date, a time
 * or boss line, member names, a difficulty icon, and badges for first clear, boss and speed
 * records. SetData stores the record id and the record logic. OnClickMe, marked with
 * BomberUiMethodEditor, asks the logic for that record's detail, or logs an error when no id is
 * stored. Release resets the id to empty.
 */
using UnityEngine;
using UnityEngine.UI;
using LiteCommon;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiSingleRecordItemPanel : NGUIPanelBase
    {
        [Header("首次通关")]
        [SerializeField]
        GameObject m_FristSucObj = null;

        [Header("最新记录")]
        [SerializeField]
        GameObject m_NewRecordObj = null;

        [Header("新纪录")]
        [SerializeField]
        GameObject m_RecordObj = null;

        [Header("隐藏boss")]
        [SerializeField]
        GameObject m_BossObj = null;

        [Header("副本难度Icon")]
        [SerializeField]
        UISprite m_uiDifficulty = null;

        [Header("队长名字")]
        [SerializeField]
        public UILabel m_LeaderName;

        [Header("队长性别Icon")]
        [SerializeField]
        RenlabexUISprite m_CaptainSexIcon = null;

        [Header("公会名字")]
        [SerializeField]
        public UILabel m_UnionName;

        [Header("记录日期")]
        [SerializeField]
        public UILabel m_RecordDate;

        [Header("用时")]
        [SerializeField]
        public UILabel m_Content;

        [Header("队员名字数组")]
        [SerializeField]
        public UILabel[] m_arrMemName;

        UiInstanceRecordLogic mLogic;
        string strRecordId = string.Empty;

        public override void Release()
        {
            strRecordId = string.Empty;
            base.Release();
        }

        public void SetData(UiInstanceRecordLogic.CSingleRecordData _singledata,UiInstanceRecordLogic _logic)
        {
            strRecordId = _singledata.strRecordId;
            mLogic = _logic;
            if (m_UnionName != null)
            {
                m_UnionName.text = _singledata.cTeamLeaderInfo.strUnionName;
                CTools.SetActive(m_UnionName.gameObject, !string.IsNullOrEmpty(_singledata.cTeamLeaderInfo.strUnionName));
            }

            if (m_LeaderName != null)
            {
                m_LeaderName.text = _singledata.cTeamLeaderInfo.strName;
            }

            if (m_RecordDate != null)
            {
                m_RecordDate.text = _singledata.strRecordDate;
            }

            if (m_Content != null)
            {
                // Boss records show the boss name. Every other type formats iUseTime, in seconds,
                // through Get00_00TimeFormatBySeconds.
                if (_singledata.eRecordType == ERecordType.eBoss)
                {
                    m_Content.text = string.Format(CTools.GetTextByStrID(90052149), _singledata.strBossName);
                }
                else
                {
                    string time = CTools.Get00_00TimeFormatBySeconds(_singledata.iUseTime);
                    m_Content.text = string.Format(CTools.GetTextByStrID(90052136), time);
                }
            }

            // Every badge is set on each call, so a reused row does not keep badges from earlier
            // data.
            CTools.SetActive(m_FristSucObj, _singledata.eRecordType == ERecordType.eFirst);
            CTools.SetActive(m_BossObj, _singledata.eRecordType == ERecordType.eBoss);

            // Only speed records show a record badge, choosing between the two by bNewRecord.
            // Every other type hides both badges.
            if (_singledata.eRecordType == ERecordType.eSpeedTime)
            {
                CTools.SetActive(m_NewRecordObj, _singledata.bNewRecord);
                CTools.SetActive(m_RecordObj, !_singledata.bNewRecord);
            }
            else
            {
                CTools.SetActive(m_NewRecordObj, false);
                CTools.SetActive(m_RecordObj, false);
            }

            if (m_arrMemName != null)
            {
                // All name labels are hidden first, and then only as many as there are member
                // names are shown. For example, with four labels and two names, labels 0 and 1
                // show and labels 2 and 3 stay hidden.
                for (int i = 0;i < m_arrMemName.Length;i++)
                {
                    ToolsForUI.FastSetActive(m_arrMemName[i], false);
                }

                if (_singledata.arrStrMemName != null)
                {
                    for (int i = 0; i < _singledata.arrStrMemName.Length;i++)
                    {
                        // Names beyond the number of labels are dropped.
                        if (i >= m_arrMemName.Length)
                        {
                            break;
                        }
                        ToolsForUI.FastSetActive(m_arrMemName[i], true);
                        m_arrMemName[i].text = _singledata.arrStrMemName[i];
                    }
                }
            }

            if (m_CaptainSexIcon != null)
            {
                m_CaptainSexIcon.gameObject.SetActive(false);
                SetIcon(m_CaptainSexIcon, CommonLogicDesigner.GetSexIconID((E_Sex)_singledata.cTeamLeaderInfo.iSex));
                m_CaptainSexIcon.gameObject.SetActive(true);
            }

            InstanceData ins = null;
            // The icon is left unchanged when the instance id is not found in the InstanceData
            // table.
            if (m_uiDifficulty != null && LiteExtra.AData<RENLABEX.Data.InstanceData>.Dict.TryGetValue(_singledata.iInstanceId, out ins) && ins != null)
            {
                int txtid = 0;
                // Only difficulty levels 3 and 4 map to a sprite id. Any other level passes 0 to
                // SetIcon.
                switch (ins.difficulty_level)
                {
                    case 3:
                        txtid = 91204340;
                        break;
                    case 4:
                        txtid = 91204341;
                        break;
                }
                SetIcon(m_uiDifficulty, txtid);
            }

        }

        [BomberUiMethodEditor]
        void OnClickMe()
        {
            if(!string.IsNullOrEmpty(strRecordId))
            {
                mLogic.RequestRecordDetail(strRecordId);
            }
            else
            {
                // This branch runs instead of the detail request when SetData has not run, or when
                // Release has reset the id since.
                BLog.E(this, "KLT:记录id 为空");
            }
        }
    }
}
