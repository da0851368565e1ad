/*
 * Shows one rebirth point as an icon, a name and a selection marker, and reports clicks back to
 * the shared UiMapLogic. Init binds the logic and the point and subscribes to the point's
 * belong-change event, which Release removes. setPanel then fills the icon and name from the
 * OrganData entry for the point's template id. A belong change asks the logic to refresh the
 * rebirth list, and a click sets the logic's current rebirth id.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiMapReBirthPanel : NGUIPanelBase
    {
        [SerializeField]
        private UISprite m_sprReBirthIcon;
        [SerializeField]
        private UILabel m_lReBirthName;
        [SerializeField]
        private GameObject m_objSelect;

        private UiMapLogic m_iUiLogic;

        private COrganSpriteBase m_pointInfo;

        /// <summary>
        /// Reads through m_pointInfo, so it can only be used between Init and Release.
        /// </summary>
        public int oragonId { get { return m_pointInfo.TemplateData.iId; } }

        /// <summary>
        /// pointInfo must be non-null, since its event is subscribed to straight away.
        /// </summary>
        public void Init(UiMapLogic _iLogic,COrganSpriteBase pointInfo)
        {
            base.Init();
            m_iUiLogic = _iLogic;
            m_pointInfo = pointInfo;
            m_pointInfo.EventOrganBelongChange += setOragonState;
        }

        public override void Release()
        {
            m_pointInfo.EventOrganBelongChange -= setOragonState;
            m_pointInfo = null;
            base.Release();
        }

        public void setPanel()
        {
            if (null == m_pointInfo)
            {
                return;
            }
            // A template id with no OrganData row, or with a null row, leaves the icon and name as
            // they were.
            if (!AData<OrganData>.Dict.ContainsKey(m_pointInfo.TemplateData.iId))
            {
                return;
            }
            OrganData iOrgan = AData<OrganData>.Dict[m_pointInfo.TemplateData.iId];
            if (null == iOrgan)
            {
                return;
            }

            SetIcon(m_sprReBirthIcon, iOrgan.operate_icon);

            if (null != m_lReBirthName)
            {
                m_lReBirthName.text = iOrgan.name;
            }
        }

        private void setOragonState()
        {
            if(null != m_iUiLogic)
            {
                m_iUiLogic.refreshRebirthOragonList();
            }
        }

        /// <summary>
        /// Only toggles the marker object; when no marker is assigned the call does nothing.
        /// </summary>
        public void setSelected(bool isSelect)
        {
            if(null == m_objSelect)
            {
                return;
            }
            m_objSelect.SetActive(isSelect);
        }

        [BomberUiMethodEditor]
        private void OnClickMe()
        {
            if (null != m_iUiLogic)
            {
                // Selection is sent as the template id, which list matching compares too.
                m_iUiLogic.SetCurRebirthOragonId(m_pointInfo.TemplateData.iId);
            }
        }
    }
}
