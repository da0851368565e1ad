/*
 * Shows one team member row in a record detail. It fills the level, a peak-level marker, head and
 * career icons from the RoleBase table, the name, union, combat value, leader mark and sex icon.
 * SetData stores the role id and the detail logic. Clicking m_ClickObj passes that id to the
 * logic's ShowInteractionWindow, and Release resets the stored id to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiRecordDetailItemPanel : NGUIPanelBase
    {
        [Header("巅峰等级sprite")]
        [SerializeField]
        public RenlabexUISprite m_PeakLevel;

        [Header("等级label")]
        [SerializeField]
        public UILabel m_Level;

        [Header("队长标sprite")]
        [SerializeField]
        public RenlabexUISprite m_LeaderSprite;

        [Header("头像sprite")]
        [SerializeField]
        public RenlabexUISprite m_HeadIcon;

        [Header("名字")]
        [SerializeField]
        public UILabel m_LabelName;

        [Header("性别Icon")]
        [SerializeField]
        RenlabexUISprite m_SexIcon = null;

        [Header("公会名字")]
        [SerializeField]
        public UILabel m_UnionName;

        [Header("职业sprite")]
        [SerializeField]
        public RenlabexUISprite m_CarrrerIcon;

        [Header("战力label")]
        [SerializeField]
        public UILabel m_GSValue;

        [Header("点击对象")]
        [SerializeField]
        public GameObject m_ClickObj;

        UiInstanceRecordDetailLogic mLogic;
        int mRoleId;

        public override void Release()
        {
            mRoleId = 0;
            base.Release();
        }

        public void SetData(UiInstanceRecordLogic.CSinglePlayerInfo _singledata,UiInstanceRecordDetailLogic _logic)
        {
            if (m_ClickObj != null)
            {
                // onClick is assigned rather than added, so repeated SetData calls keep a single
                // click handler.
                UIEventListener.Get(m_ClickObj).onClick = ClickMe;
            }
            mRoleId = _singledata.iRoleId;
            mLogic = _logic;
            int level = 0;
            // GetOtherPlayerLevel writes the level to show into level, and its boolean result
            // alone decides whether the peak-level marker is visible.
            if (CommonLogicDesigner.GetOtherPlayerLevel(_singledata.iLevel,
                _singledata.iPeakLevel, ref level))
            {
                if (m_PeakLevel != null)
                {
                    CTools.SetActive(m_PeakLevel.gameObject, true);
                }
            }
            else
            {
                if (m_PeakLevel != null)
                {
                    CTools.SetActive(m_PeakLevel.gameObject, false);
                }
            }
            if (m_Level != null)
            {
                // If the call leaves level untouched, the label shows 0.
                m_Level.text = level.ToString();
            }

            RoleBase rb = null;
            // An unknown career id leaves the head and career icons as they were.
            if (LiteExtra.AData<RENLABEX.Data.RoleBase>.Dict.TryGetValue(_singledata.iCareerId, out rb))
            {
                SetIcon(m_HeadIcon, rb.GetHeadIconBySex((E_Sex)(_singledata.iSex)));
                SetIcon(m_CarrrerIcon, rb.icon_id);
            }

            if (m_UnionName != null)
            {
                m_UnionName.text = _singledata.strUnionName;
                // The union label is hidden when the player has no union name, whether it is null
                // or empty.
                CTools.SetActive(m_UnionName.gameObject,!string.IsNullOrEmpty(_singledata.strUnionName));
            }

            if (m_LabelName != null)
            {
                m_LabelName.text = _singledata.strName;
            }

            if (m_GSValue != null)
            {
                m_GSValue.text = _singledata.iGSValue.ToString();
            }

            if (m_LeaderSprite != null)
            {
                CTools.SetActive(m_LeaderSprite.gameObject, _singledata.bLeader);
            }

            if (m_SexIcon != null)
            {
                // The sex icon object ends active in every case once its sprite is set.
                m_SexIcon.gameObject.SetActive(false);
                SetIcon(m_SexIcon, CommonLogicDesigner.GetSexIconID((E_Sex)_singledata.iSex));
                m_SexIcon.gameObject.SetActive(true);
            }
        }

        void ClickMe(GameObject go)
        {
            // Opens the interaction window for the role id stored by the most recent SetData.
            mLogic.ShowInteractionWindow(mRoleId);
        }
    }
}
