/*
 * Shows the player's consigners a page at a time through the base panel. The list can be narrowed
 * to consigners whose NPC appears on the world map picked in a drop-down, or replaced by those
 * matching a searched name. Setup keeps the full list in this class's own field and passes only
 * the filtered list to the base Setup, so a later map change filters from the full list again. A
 * search skips the map filter and the count label and pages the logic's name lookup directly.
 * Search and map changes both need the callback stored by Setup, so Setup must run first.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiAddressBookMandatorPanel : UiAddressBookPanelBase 
    {
        public UILabel m_uiLabelMandatorNum;
        public UIInput m_uiInputSearch;
        public UIButton m_uiButtonSearch;
        public LiteExtra.RENLABEXPopupList m_renlabexPopupListMap;

        //data
        private DelegateUpdateConsignerInfo m_eventUpdateConsignerInfo;
        /// <summary>
        /// Full, unfiltered list from the last Setup. It is separate from the base class's private
        /// list, which holds only what is currently being paged.
        /// </summary>
        List<CConsignerInfo> m_lsConsignerInfo = new List<CConsignerInfo>();

        /// <summary>
        /// World id chosen in the map drop-down; it stays 0 until OnMapFiltrate first runs.
        /// </summary>
        private int m_nCurrWorldMapId;
        public override void Init()
        {
            base.Init();
            if (m_uiInputSearch != null)
            {
                // Caps the search text at six characters on one line, the same limits the
                // recommend panel uses.
                m_uiInputSearch.characterLimit = 6;

                if (m_uiInputSearch.label != null)
                {
                    m_uiInputSearch.label.maxLineCount = 1;
                }
            }

            if (m_uiButtonSearch != null)
            {
                UIEventListener.Get(m_uiButtonSearch.gameObject).onClick += OnClickSearch;
            }

            if ( m_renlabexPopupListMap != null )
            {
                // Fills the drop-down with every world that has a name and carries the WorldData
                // itself as item data so OnMapFiltrate can read its iId. Null or nameless entries
                // are skipped.
                m_renlabexPopupListMap.Clear();
                for (int i = 0; i < m_aUiLogic.WorldDatas.Count; ++i)
                {
                    WorldData world = m_aUiLogic.WorldDatas[i];
                    if (world != null && world.name != null)
                    {
                        m_renlabexPopupListMap.AddItem(world.name, world);
                    }
                }
                m_renlabexPopupListMap.EventCallBack = OnMapFiltrate;
                m_renlabexPopupListMap.index = 0;
            }
        }

        public override void Release()
        {
            // Clearing the callback makes later searches and map changes do nothing until Setup
            // runs again.
            m_eventUpdateConsignerInfo = null;
            if (m_uiButtonSearch != null)
            {
                UIEventListener.Get(m_uiButtonSearch.gameObject).onClick -= OnClickSearch;
            }
            base.Release();
        }

        public override void Setup(List<CConsignerInfo> lsConsignerInfo, DelegateUpdateConsignerInfo eventUpdateConsignerInfo)
        {
            m_lsConsignerInfo = lsConsignerInfo;
            m_eventUpdateConsignerInfo = eventUpdateConsignerInfo;
            if (m_uiInputSearch != null)
            {
                m_uiInputSearch.value = string.Empty;
            }
            if (m_uiLabelMandatorNum != null)
            {
                // Shows owned against total consigners, e.g. 3 owned of 10 gives "3/10". It counts
                // the unfiltered list, so it does not change with the map filter.
                m_uiLabelMandatorNum.text = lsConsignerInfo.Count + "/" + m_aUiLogic.ModulePlay.LogicDelegation.AllConsigners.Count;
            }
            // The page index is not reset here; callers that change the list set m_nCurrentPage
            // first.
            base.Setup(FiltrateNpcList(), eventUpdateConsignerInfo);
        }

        /// <summary>
        /// 筛选npc列表
        /// </summary>
        /// <returns></returns>
        private List<CConsignerInfo> FiltrateNpcList()
        {    
            // World id 1 skips filtering and returns the same full list object.
            if (m_nCurrWorldMapId == 1)
            {
                return m_lsConsignerInfo;
            }
            List<CConsignerInfo> lsFilterConsinfer = new List<CConsignerInfo>();
            NpcData nNpcData = null;
            // Keeps a consigner when any of its NPC's map ids resolves to a world whose iId equals
            // the chosen id. Consigners with no NpcData entry, or whose maps are missing from
            // WorldData.Dict, are dropped.
            for (int i = 0; i < m_lsConsignerInfo.Count; i++)
            {
                NpcData.Dict.TryGetValue(m_lsConsignerInfo[i].nNpcId, out nNpcData);
                if (nNpcData != null)
                {
                    bool bIsAdd = false;
                    for (int j = 0; j < nNpcData.npcMapIds.Length; j++)
                    {
                        WorldData world = null;
                        WorldData.Dict.TryGetValue(nNpcData.npcMapIds[j], out world);
                        if (world != null && world.iId == m_nCurrWorldMapId)
                        {
                            bIsAdd = true;
                            break;
                        } 
                    }
                    if (bIsAdd)
                    {
                        lsFilterConsinfer.Add(m_lsConsignerInfo[i]);
                    }
                }
            }
            return lsFilterConsinfer;
        }

        /// <summary>
        /// 出席委托事件
        /// </summary>
        /// <param name="nInfo"></param>
        public void OnClickDelegation(CConsignerInfo nInfo)
        {
            // Opens the task phone screen for this consigner's NPC, then closes the address book.
            m_aUiLogic.ModulePlay.LogicTask.UiTaskPhoneLogic.Open(nInfo.nNpcId);
            m_aUiLogic.Close();
        }
        /// <summary>
        /// 查找按钮事件
        /// </summary>  
        /// <param name="go"></param>
        private void OnClickSearch(GameObject go)
        {
            if (m_uiInputSearch != null)
            {
                //没有输入东西,给出提示
                if (string.IsNullOrEmpty(m_uiInputSearch.value) || m_uiInputSearch.value.CompareTo(m_uiInputSearch.defaultText) == 0)
                {
                    // Blank input, or text equal to the placeholder, only shows a notice.
                    m_aUiLogic.ModulePlay.ShowNotice((int)CGameNoticeData.ENUM_GAME_MESSAGE_DATA_ID.ID_token_word, (int)UiMainNoticeLogic.ENoticeType.Normal);
                }
                else
                {
                    //根据名字查找npc,调用更新委托书函数
                    if (m_eventUpdateConsignerInfo != null)
                    {
                        // Back to page 1 so the result list, which may be shorter, is paged from
                        // its start.
                        m_nCurrentPage = 1;
                        // Name results go straight to the base panel, skipping both the map filter
                        // and the count label.
                        base.Setup(m_aUiLogic.LogicDelegation.GetNpcByName(m_uiInputSearch.value), m_eventUpdateConsignerInfo);
                    }  
                }
            }
        }

        /// <summary>
        /// 地图筛选下拉菜单
        /// </summary>
        private void OnMapFiltrate()
        {
            // The cast relies on every drop-down item carrying a WorldData, as Init adds them.
            m_nCurrWorldMapId = (m_renlabexPopupListMap.data as WorldData).iId;
            // With an empty list, or before Setup, nothing is redrawn, but the chosen id is still
            // stored for the next Setup.
            if (m_lsConsignerInfo.Count > 0 && m_eventUpdateConsignerInfo != null)
            {
                // The reset comes first because base paging would start past the end of a shorter
                // filtered list.
                m_nCurrentPage = 1;      
                Setup(m_lsConsignerInfo, m_eventUpdateConsignerInfo);         
            }
        }

    }
}
