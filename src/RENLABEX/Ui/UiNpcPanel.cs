/*
 * One NPC entry in the in-range list: Setup stores the NPC sprite and shows its template name, and
 * a click asks the NPC logic for that NPC's service. Init needs UiLogic to be set beforehand,
 * because a missing or different logic type leaves m_aUiLogic null and makes clicks do nothing.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiNpcPanel : NGUIPanelBase
    {
        public UILabel m_uiLabelName;

        public GameObject m_objRoot;

        CNpcSprite m_aNpcSprite;

        UiInRangeNpcListLogic m_aUiLogic;
        #region
        public override void Init()
        {
            base.Init();
            m_aUiLogic = this.UiLogic as UiInRangeNpcListLogic;

            ToolsForUI.AddClickEvent(m_objRoot, OnClickBtn);
        }

        private void OnClickBtn(GameObject go) 
        {
            if (null != m_aUiLogic)
            {
                // Passes the stored sprite, which is still null if Setup was never given one.
                m_aUiLogic.MoudlePlay.LogicNpc.GetNpcService(m_aNpcSprite, null,true);
            }
        }

        public override void Release()
        {
            m_aNpcSprite = null;
            base.Release();
        }
        #endregion
        public void Setup(CNpcSprite aNpcSprite)
        {
            if (null == aNpcSprite) { return; }

            m_aNpcSprite = aNpcSprite;

            if (null != m_uiLabelName)
            {
                m_uiLabelName.text = aNpcSprite.TemplateData.name;
            }
        }
    }
}
