/*
 * Lets the player pick owned items to feed into a devour component, keeping a running preview of
 * the experience they would add. OpenWithParams stores the component and the commit callback,
 * registers two UI resources from Paras, and then opens. Open rebuilds the candidate list before
 * the base open. The list is built from the component's type1 rules (item type plus quality) if it
 * has any, otherwise from its type2 rules (model id). Each unit of a stack becomes its own entry,
 * sorted high to low. Toggling entries adds or removes experience from the preview, and commit
 * reports the selected model ids.
 */
using UnityEngine;
using System.Collections.Generic;

using LiteCommon;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiFuncDevourSelectWndLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Taken from Paras[0] in OpenWithParams and registered as the UI resource.
        /// </summary>
        public string strDesignerPath = "";
        /// <summary>
        /// Taken from Paras[1] in OpenWithParams and registered as the panel resource.
        /// </summary>
        public string strItemPanelPath = "";

        public CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Assigned in OpenWithParams and read by the experience, filtering and loading code, so
        /// OpenWithParams has to run before Open.
        /// </summary>
        private CTempletDevourComponent DevourComp;//当前吞噬组件 ID


        /// <summary>
        /// OnClickCommit calls this with the component id and one model id per selected entry.
        /// Because stacks are split into units, a model id appears once for each selected unit.
        /// </summary>
        public System.Action<int, List<int>> SelectCallback;
        ///点击确定 吞噬物品回调

        public System.Action PreViewChangeAction;
        //预览exp改变

        int _previewExp = 0;

        /// <summary>
        /// Entries in the order they were selected; null until the first toggle and again after
        /// Close.
        /// </summary>
        List<CSelectItemBasePack> m_ltSelectedItem;
        /// <summary>
        /// One entry per owned unit of each matching item, rebuilt on every Open.
        /// </summary>
        List<CSelectItemBasePack> m_ltItemPack;
        /// <summary>
        /// Holds the filter query result only until it has been copied into entries.
        /// </summary>
        List<CItemBaseInfo> m_ltItemBaseInfo;


        public UiFuncDevourSelectWndLogic(CMoudlePlay m_iMoudlePlay)
        {
            this.m_iMoudlePlay = m_iMoudlePlay;
        }

        public CTempletDevourComponent CurDevourComp
        {
            get
            {
                return DevourComp;
            }
        }

        /// <summary>
        /// The setter raises PreViewChangeAction on every assignment, including the += and -= in
        /// DoSelectOrCancelByIndex, so the view refreshes once per toggle.
        /// </summary>
        int PreViewExp
        {
            get
            {
                return _previewExp;
            }
            set
            {
                _previewExp = value;
                if (PreViewChangeAction != null)
                {
                    PreViewChangeAction();
                }
            }
        }

        /// <summary>
        /// Experience the component would reach after committing; for example, current 120 plus
        /// preview 30 gives 150.
        /// </summary>
        public int GetPreviewExp()
        {
            return PreViewExp + CurrentExp;
        }


        public int CurrentExp
        {
            get
            {
                return DevourComp.Exp;
            }
        }

        public int MaxExp
        {
            get
            {
                return DevourComp.GetMaxExp();
            }
        }

	    /// <summary>
	    /// Paras is expected to hold the designer and panel paths at indices 0 and 1; with fewer
	    /// than two entries no resources are added and the paths keep their previous values.
	    /// </summary>
	    public void OpenWithParams(CTempletDevourComponent _comp, System.Action<int, List<int>> _selectCallback)
	    {
            DevourComp = _comp;
            SelectCallback = _selectCallback;
	                if(Paras.Length >= 2)
	                {            
                        strDesignerPath = Paras[0].ToString();
                        strItemPanelPath = Paras[1].ToString();
	                    AddNeedResources( strDesignerPath, TUiResourceType.EUi);
	                    AddNeedResources( strItemPanelPath, TUiResourceType.EPanel);
	                }
            Open();
        }

        /// <summary>
        /// Items are loaded before base.Open so that ItemPackList is filled by the time the window
        /// is built.
        /// </summary>
        public override void Open()
        {
            LoadUpgradeConsumeItem();
            base.Open();
        }

        public void OnClickCommit()
        {
            // Stays empty when nothing was selected, and the callback still runs with the empty
            // list.
            List<int> selectItemModelIdList = new List<int>();//选中物品id的list
            if (null != m_ltSelectedItem)
            foreach (var item in m_ltSelectedItem)
            {
                selectItemModelIdList.Add(item.iItemBaseInfo.nModelId);
            }
            if (SelectCallback != null)
            {
                SelectCallback(DevourComp.ComponentId,selectItemModelIdList);
            }
            // Closes even when no callback was given, which also clears the selection.
            Close();
            
        }

        /// <summary>
        /// Only per-open selection state is reset; m_ltItemPack is kept here and rebuilt on the
        /// next Open.
        /// </summary>
        public override void Close()
        {
            _previewExp = 0;
            m_ltSelectedItem = null;
            base.Close();
        }

        /// <summary>
        /// Returns null when the list is missing, the index is out of range, or a new selection is
        /// attempted while the cap is reached; deselecting stays possible at the cap. The cap is
        /// checked before adding, so the last pick can overshoot it: with max 100, current 90 and
        /// an item worth 30, the selection is allowed and the total reaches 120.
        /// </summary>
        public CSelectItemBasePack DoSelectOrCancelByIndex(int nIndex)
        {
            if (null == m_ltItemPack)
            {
                return null;
            }

            if (nIndex < 0 || nIndex >= m_ltItemPack.Count)
            {
                return null;
            }
            if (!CheckItemCanSelect() && !m_ltItemPack[nIndex].Selected)
            {
                return null;
            }
            // An item with no matching devour rule toggles normally but moves the preview by 0.
            int addExp = GetItemExp(m_ltItemPack[nIndex]);
            
            bool selectState = !m_ltItemPack[nIndex].Selected;
            m_ltItemPack[nIndex].Selected = selectState;
            if (selectState)
            {
                PreViewExp += addExp;
            }
            else
            {
                PreViewExp -= addExp;
            }
            if (null == m_ltSelectedItem)
            {
                m_ltSelectedItem = new List<CSelectItemBasePack>();
            }
            if (selectState)
            {
                m_ltSelectedItem.Add(m_ltItemPack[nIndex]);
            }
            else
            {
                // Removes this exact entry. Units of one stack are separate objects, so
                // deselecting one unit leaves the other units selected.
                if (m_ltSelectedItem.Contains(m_ltItemPack[nIndex]))
                {
                    m_ltSelectedItem.Remove(m_ltItemPack[nIndex]);
                }
            }
            return m_ltItemPack[nIndex];
        }
        
        /// <summary>
        /// Clears every selection, then auto-selects entries whose quality is in the list, walking
        /// ItemPackList in its sorted order (highest quality first). A null or empty list only
        /// clears the selection. The full list is returned, not only the matches.
        /// </summary>
        public List<CSelectItemBasePack> GetItemByFilter(List<E_Quality> _selectQualities)
        {
            if (null == m_ltSelectedItem)
            {
                m_ltSelectedItem = new List<CSelectItemBasePack>();
            }
            m_ltSelectedItem.Clear();

            for (int i = 0; i < ItemPackList.Count; i++)
            {
                ItemPackList[i].Selected = false;
            }
            // Going through the property raises PreViewChangeAction once before auto-selection
            // begins.
            PreViewExp = 0;

            if (null == _selectQualities || _selectQualities.Count == 0)
            {
                return ItemPackList;
            }
            
            for (int i = 0; i < ItemPackList.Count; i++)
            {
                // The cap is tested before each entry, so the loop ends as soon as the cap is
                // reached, even if later entries would match.
                if (!CheckItemCanSelect())
                {   //达到最大exp限制了 不再添加满足条件的物品
                    break;
                }
                //增加对应品质选中
                if (_selectQualities.Contains((E_Quality)ItemPackList[i].iItemBaseInfo.nQuality ) )
                {
                    // Every entry was deselected above and the cap was just checked, so this
                    // toggle always selects.
                    DoSelectOrCancelByIndex(i);
                }
            }
            return ItemPackList;
        }

        /// <summary>
        /// Selection stays open while current plus preview is strictly below the maximum; reaching
        /// it exactly counts as full.
        /// </summary>
        public bool CheckItemCanSelect()
        {
            if (GetPreviewExp() >= DevourComp.GetMaxExp())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取指定物品的吞噬经验 不检查数量
        /// </summary>
        /// <param name="selectItem"></param>
        /// <returns></returns>
        public int GetItemExp(CSelectItemBasePack selectItem)
        {
            // Type1 rules win when present, and the first rule matching both type and quality
            // gives the value. Type2 rules are used only if there are no type1 rules, matched by
            // model id. No match returns 0. The choice of rule source matches
            // LoadUpgradeConsumeItem, so listed items are valued by the same rules that selected
            // them.
            List<FuncTemplateDevourData.DevourType1> _type1List = DevourComp.DevourData.GetDevourType1();
            if (_type1List != null
                && _type1List.Count > 0)
            {
                for (int i = 0; i < _type1List.Count; i++)
                {
                    if (_type1List[i].nItemType == selectItem.iItemBaseInfo.nType
                        && _type1List[i].nQuality == selectItem.iItemBaseInfo.nQuality)
                    {
                        return _type1List[i].nExp;
                    }
                }
            }
            else if (DevourComp.DevourData.ltType2 != null
                && DevourComp.DevourData.ltType2.Count > 0)
	        {
                List<IdAndIntValue> _type2List = DevourComp.DevourData.ltType2;
                for (int i = 0; i < _type2List.Count; i++ )
                {
                    if (selectItem.iItemBaseInfo.nModelId == _type2List[i].nID)
                    {
                        return _type2List[i].nValue;
                    }
                }
	        }
            return 0;
        }

        public List<CSelectItemBasePack> ItemPackList
        {
            get
            {
                return m_ltItemPack;
            }
        }


        /**
         * @brief:加载强化物品数据
         */
        public void LoadUpgradeConsumeItem()
        {
            // Rebuilds the entry list from the player's items, choosing the rule source the same
            // way GetItemExp does.
            if (null == m_ltItemPack)
            {
                m_ltItemPack = new List<CSelectItemBasePack>();
            }
            m_ltItemPack.Clear();

            // The old query result is emptied first, so a component with neither rule list ends up
            // with no entries rather than stale ones.
            if (null != m_ltItemBaseInfo)
            {
                m_ltItemBaseInfo.Clear();
            }
            
            List<FuncTemplateDevourData.DevourType1> _type1List = DevourComp.DevourData.GetDevourType1();
            if (_type1List != null
                && _type1List.Count > 0)
            {
                m_ltItemBaseInfo = m_iMoudlePlay.ItemLogic.GetItemsBaseInfoByFilter(new CDevourTempConsumeItemFilter( _type1List));
            }
            else if (DevourComp.DevourData.ltType2 != null
                && DevourComp.DevourData.ltType2.Count > 0)
            {
                m_ltItemBaseInfo = m_iMoudlePlay.ItemLogic.GetItemsBaseInfoByFilter(new CDevourTempConsumeItemByItemidFilter(DevourComp.DevourData.ltType2));
            }
          

            if (null == m_ltItemBaseInfo)
            {
                return ;
            }
            foreach (CItemBaseInfo _itemInfo in m_ltItemBaseInfo)
            {
                // Expands stacks: an item with nCount 3 yields three entries that share one
                // CItemBaseInfo. Each entry is worth experience on its own, while its itemNum
                // still holds the full 3.
                for (int i = 0; i < _itemInfo.nCount; ++i)
                {
                    m_ltItemPack.Add(new CSelectItemBasePack(_itemInfo));
                }
            }
            // Only the temporary list is emptied; the entries keep their references to the info
            // objects.
            m_ltItemBaseInfo.Clear();      

            m_ltItemPack.Sort(SortItemSort); 
        } 

        /// <summary>
        /// Orders by descending quality, then descending subtype, then descending level_limited.
        /// For example, quality 4 sorts before quality 3. Returns 0 when all three match, and
        /// List.Sort does not preserve the order of such ties.
        /// </summary>
        private int SortItemSort(CSelectItemBasePack x, CSelectItemBasePack y)
        {
            //品质 子类型 物品阶数
            if (x.iItemBaseInfo.nQuality > y.iItemBaseInfo.nQuality)
            {
                return -1;
            }
            else if (x.iItemBaseInfo.nQuality < y.iItemBaseInfo.nQuality)
            {
                return 1;
            }
            else
            {
                if (x.iItemBaseInfo.nSubType > y.iItemBaseInfo.nSubType)
                {
                    return -1;
                }
                else if (x.iItemBaseInfo.nSubType < y.iItemBaseInfo.nSubType)
                {
                    return 1;
                }
                else
                {
                    //物品阶数
                    if (x.iItemBaseInfo.aModelData.level_limited > y.iItemBaseInfo.aModelData.level_limited)
                    {
                        return -1;
                    }
                    else if (x.iItemBaseInfo.aModelData.level_limited < y.iItemBaseInfo.aModelData.level_limited)
                    {
                        return 1;
                    }
                }
                return 0;
            }
        }

    }

    /// <summary>
    /// Accepts an item when any type1 rule matches both its type and its quality; rejects a null
    /// item, an item without model data, or a null rule list.
    /// </summary>
    class CDevourTempConsumeItemFilter : CItemBaseInfoFilter
    {
        List<FuncTemplateDevourData.DevourType1> consumeList;
        
        public CDevourTempConsumeItemFilter(List<FuncTemplateDevourData.DevourType1> ltConsume)
        {
            consumeList = ltConsume;
        }
        
        public override bool Filter(CItemBaseInfo aItemBaseCell)
        {
            if (aItemBaseCell == null
                || aItemBaseCell.aModelData == null
                || consumeList == null)
            {
                return false;
            }
            
            for (int i = 0; i < consumeList.Count; ++i)
            {
                //道具类型  道具品质 
                if (consumeList[i].nItemType == aItemBaseCell.nType
                    && consumeList[i].nQuality== aItemBaseCell.nQuality)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Accepts an item whose model id appears in the type2 rules, with the same rejections for null
    /// input or missing model data.
    /// </summary>
    class CDevourTempConsumeItemByItemidFilter : CItemBaseInfoFilter
    {
        List<IdAndIntValue> consumeList;

        public CDevourTempConsumeItemByItemidFilter(List<IdAndIntValue> ltConsume)
        {
            consumeList = ltConsume;
        }

        public override bool Filter(CItemBaseInfo aItemBaseinfo)
        {
            if (aItemBaseinfo == null
                || aItemBaseinfo.aModelData == null
                || consumeList == null)
            {
                return false;
            }

            for (int i = 0; i < consumeList.Count; ++i)
            {
                if (consumeList[i].nID == aItemBaseinfo.nModelId)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
