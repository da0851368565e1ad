/*
 * Shows one NPC row in the map list. Init stores the logic object and the NPC id, setNpcPanel then
 * fills the icon and name from NpcData, and setSelected shows or hides the selection marker. A
 * click asks the logic to select this NPC on the current map, and the marker changes only through
 * setSelected.
 */
using UnityEngine;

using RENLABEX;
using LiteExtra;
using RENLABEX.Ui;

//!UICoreDataGen,{"mUiType":0,"panelPCX":0,"panelPCY":0,"panelPCZ":0,"panelPUIX":0,"panelPUIY":0,"panelPUIZ":0,"panelMCX":0,"panelMCY":0,"panelMCZ":0,"panelMUIX":0,"panelMUIY":0,"panelMUIZ":0,"panelAnchor":0,"relativeScale":0,"commonPanelRes":"map/Item_DragonVeinNpc","anchorPanelTap":"top_my_res_popcoin_btn","uiHide":2,"floatOuterLayerStyle":"4","mWidth":638,"mHeight":136,"panelColliderEnable":0,"panelType":0,"panelTypeFolder":"จbehave","panelTypeSubList":null,"panelList":["Item_DragonVeinNpc.prefab"],"panelHeadResName":null,"uiCreateOpenAudio":0,"uiCloseOpenAudio":0,"uiAutoGenColor":1,"comSubUiIndex":1,"itemSelMaskAnchor":["button_select_outline"],"objRegion":"","panelCustomizeOffset":0}
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiMapNpcListPanel : NGUIPanelBase
    {
        //<-----------------------------------UI参数-------------------------------------->//
        //拖拽UI组件和脚本
        [SerializeField] UISprite m_sprNpcIcon;       // 右  UISprite --------> m_sprNpcIcon
        [SerializeField] UILabel m_lNpcName;          // 右  UILabel ---------> m_lNpcName
        [SerializeField] GameObject m_objSelect;      // 左  GameObject ------> m_objSelect 

        //<-----------------------------------自定义参数-------------------------------------->//
        UiMapLogic m_iUiLogic;
        /// <summary>
        /// This value is the key into NpcData and the value that the owning list matches when it
        /// looks up a row.
        /// </summary>
        int m_npcId;

        public int npcId{get{return m_npcId;}}

        /// <summary>
        /// The id is not checked here; the lookup waits until setNpcPanel.
        /// </summary>
        public void Init(UiMapLogic _iLogic, int npcId)
        {
            base.Init();
            this.m_iUiLogic = _iLogic;
            this.m_npcId = npcId;
        }

        public override void Release()
        {
            base.Release();
        }

        public void setNpcPanel()
        {
            // A missing or null NpcData entry leaves the icon and name as they were.
            if (!AData<RENLABEX.Data.NpcData>.Dict.ContainsKey(m_npcId))
                return;

            RENLABEX.Data.NpcData curNpcData = AData<RENLABEX.Data.NpcData>.Dict[m_npcId];
            if (null == curNpcData)
                return;
            
            // The icon sprite is passed on without a null check here; only the name label is
            // checked.
            SetIcon(m_sprNpcIcon, curNpcData.icon_onmap);
            if (null != m_lNpcName)
            {
                m_lNpcName.text = curNpcData.name;
            }
        }

        public void setSelected(bool isSelect)
        {
            // Without a marker object this method does nothing.
            if (null == m_objSelect)
                return;

            m_objSelect.SetActive(isSelect);
        }

        [BomberUiMethodEditor]
        void OnClickMe()
        {
            if (null != m_iUiLogic)
            {
                // This passes the logic's CurMapId together with this row's id and leaves the
                // highlight to whoever calls setSelected.
                m_iUiLogic.SetSelectMapNpc(m_iUiLogic.CurMapId, m_npcId);
            }
        }
    }
}
