/*
 * Handles one instance-group entry in the left list of the record window. SetData stores the group
 * id and writes that group's localized name into both the normal and the selected label.
 * SetToggleValue drives the toggle, and a click passes the stored id to the owner through
 * OnClickMeNotify. Release sets the id back to 0 and turns the toggle off.
 */
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>  
    /// 副本信息 界面 左侧的每个副本组名
    /// </summary>  
    [BomberUiPanelEditor]
    public class UiGroupNameItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [HeaderAttribute("副本组名字")]
        public UILabel m_CopyName;
        [SerializeField]
        [HeaderAttribute("选中后名字")]
        public UILabel m_SelectName;
        [SerializeField]
        [HeaderAttribute("toggle")]
        public UIToggle m_GroupToggle;

        public int GroupId
        {
            get { return mGroupId; }
        }

        public delegate void DelegateClickMe(int _GourpId);
        public DelegateClickMe OnClickMeNotify;

        /// <summary>
        /// Starts at 0 and goes back to 0 in Release, so a click before SetData or after Release
        /// reports group 0.
        /// </summary>
        private int mGroupId = 0;

        public override void Release()
        {
            mGroupId = 0;
            if (m_GroupToggle != null)
            {
                m_GroupToggle.value = false;
            }
            base.Release();
        }

        public void SetData(int _InstanceGroupId)
        {
            mGroupId = _InstanceGroupId;
            InstanceGroupData thisData;

            // If the id is not in InstanceGroupData.Dict, mGroupId is still updated but both
            // labels keep the text they already had.
            if (InstanceGroupData.Dict.TryGetValue(mGroupId, out thisData))
            {
                string thisText = CTools.GetTextByStrID(thisData.instance_group_name);
                if (m_CopyName != null)
                {
                    m_CopyName.text = thisText;
                }
                if (m_SelectName != null)
                {
                    // The same text goes into both labels, so the name reads the same whether the
                    // toggle is on or off.
                    m_SelectName.text = thisText;
                }
            }
        }

        public void SetToggleValue(bool _Value)
        {
            if (m_GroupToggle != null)
            {
                m_GroupToggle.value = _Value;
            }
        }

        /// <summary>
        /// This sends the stored id rather than reading the toggle state, and does nothing when no
        /// owner has assigned a handler.
        /// </summary>
        [BomberUiMethodEditor]
        private void OnClickMe()
        {
            if (OnClickMeNotify != null)
            {
                OnClickMeNotify(mGroupId);
            }
        }
    }

}
