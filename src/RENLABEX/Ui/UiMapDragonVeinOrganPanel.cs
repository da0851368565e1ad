/*
 * One entry in the dragon-vein organ list: it holds an organ id and position, shows the organ's
 * icon and name from OrganData, and toggles a selection marker. The owning list calls Init, then
 * setPanel, and later setSelected when the selection event fires. organId is the value the list
 * matches on.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteCommon;
using LiteExtra;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiMapDragonVeinOrganPanel : NGUIPanelBase
    {
        [SerializeField]
        private UISprite m_sprDragonVeinOrganIcon = null;

        [SerializeField]
        private UILabel m_lDragonVeinOrganName = null;

        [SerializeField]
        private GameObject m_objSelect = null;

        private UiMapLogic m_iUiLogic;

        /// <summary>
        /// Key into OrganData for setPanel, and the id the owning list compares when finding a
        /// panel to select.
        /// </summary>
        private int m_organId;

        private Vector2 m_organVecPos;

        public int organId
        {
            get { return m_organId; }
        }
        public void Init(UiMapLogic _iLogic, int organId, Vector2 organPos)
        {
            Init();
            m_iUiLogic = _iLogic;
            m_organId = organId;
            m_organVecPos = organPos;
        }

        public override void Release()
        {
            base.Release();
        }

        public void setPanel()
        {

            // An organ id with no OrganData entry leaves the icon and name as they were.
            if (!AData<OrganData>.Dict.ContainsKey(m_organId)) { return; }
            var organInfo = AData<OrganData>.Dict[m_organId];
            if (organInfo == null) { return; }
            SetIcon(m_sprDragonVeinOrganIcon, organInfo.operate_icon);

            if(null != m_lDragonVeinOrganName)
            {
                m_lDragonVeinOrganName.text = organInfo.name;
            }
        }

        public void setSelected(bool isSelect)
        {
            if(null == m_objSelect)
            {
                return;
            }

            // The marker follows isSelect, so setSelected(false) hides an earlier
            // selection.
            m_objSelect.SetActive(isSelect);

        }



        [BomberUiMethodEditor]
        void OnClickMe()
        {
            BLog.E("来 来 来 告诉我你点到啥了、");
        }
    }
}
