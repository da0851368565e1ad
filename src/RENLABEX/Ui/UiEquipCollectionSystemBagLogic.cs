/*
 * Drives the devour bag for one collection suit. It lists the bag items the suit can devour,
 * tracks which of them are selected and how much experience they would add, and sends the chosen
 * item uids to the server on commit. Open(suit) sets m_aSuitInfo before the base Open, so
 * LoadDevourItem builds the list for that suit. Every selection goes through
 * DoSelectOrCancelByIndex, either directly or from GetItemByFilter, which keeps the item flags,
 * m_ltSelectedItem and PreViewExp in step. Selecting stops once the preview reaches MaxExp.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 装备图纸吞噬背包：选择背包里可被套装吞噬的装备，预览吞噬后的经验，确定后发给服务器
    /// </summary>
    public class UiEquipCollectionSystemBagLogic : BomberUiLogicBase
    {
        private const string strMainPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_CollectWindow/ui_Collect_DevourBagWindow.prefab";
        public string strItemPanelPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_CollectWindow/Collect_DevourBag_ItemModel.prefab";

        public CMoudlePlay m_iMoudlePlay;
        // 要吞噬的套装
        private CCollectionSystemSuitItem m_aSuitInfo;

        /// <summary>
        /// 预览经验改变
        /// </summary>
        public System.Action PreViewChangeAction;

        /// <summary>
        /// Holds only the experience the selected items add, not the suit's own. Setting the
        /// property raises PreViewChangeAction.
        /// </summary>
        int _previewExp = 0;

        List<CSelectItemBasePack> m_ltSelectedItem;
        List<CSelectItemBasePack> m_ltItemPack;

        public UiEquipCollectionSystemBagLogic(CMoudlePlay m_iMoudlePlay)
        {
            this.m_iMoudlePlay = m_iMoudlePlay;
        }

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
        /// 套装当前经验加上选中装备的经验
        /// </summary>
        public int GetPreviewExp()
        {
            // For example, a suit at 40 experience with two selected items worth 15 each gives 70.
            return PreViewExp + CurrentExp;
        }

        public int CurrentExp
        {
            get
            {
                return m_aSuitInfo != null ? m_aSuitInfo.EmboitementExp : 0;
            }
        }

        public int MaxExp
        {
            get
            {
                return m_aSuitInfo != null ? m_aSuitInfo.EmboitementMaxExp() : 0;
            }
        }

        public List<CSelectItemBasePack> ItemPackList
        {
            get
            {
                return m_ltItemPack;
            }
        }

        /// <summary>
        /// 打开吞噬背包，吞噬 aSuitInfo
        /// </summary>
        public void Open(CCollectionSystemSuitItem aSuitInfo)
        {
            m_aSuitInfo = aSuitInfo;
            Open();
        }

        public override void Open()
        {
            // The item list is built before resources load. The plain Open keeps whatever suit was
            // set last, and with no suit the list stays empty.
            LoadDevourItem();
            AddNeedResources(strMainPath, TUiResourceType.EUi, false);
            AddNeedResources(strItemPanelPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        /// <summary>
        /// 把选中的装备发给服务器吞噬，然后关闭
        /// </summary>
        public void OnClickCommit()
        {
            if (m_aSuitInfo != null && m_ltSelectedItem != null)
            {
                List<string> ltItemId = new List<string>();
                for (int i = 0; i < m_ltSelectedItem.Count; i++)
                {
                    // Items are sent by uid, in the order they were selected.
                    ltItemId.Add(m_ltSelectedItem[i].iItemBaseInfo.strUid);
                }
                m_iMoudlePlay.LogicCollectionSystem.SendCEmboitementDevour2309(m_aSuitInfo.SuitType, m_aSuitInfo.SuitId, ltItemId);
            }
            // Close runs even when nothing was sent, for example when no item was ever selected.
            Close();
        }

        public override void Close()
        {
            // The backing field is set directly so closing does not raise PreViewChangeAction.
            _previewExp = 0;
            // The next DoSelectOrCancelByIndex or GetItemByFilter starts a new selection list. The
            // next open rebuilds m_ltItemPack with new packs, so no old selection flags remain.
            m_ltSelectedItem = null;
            base.Close();
        }

        /// <summary>
        /// 选中或取消一件装备，并改变预览经验；经验已满时不能再选。下标越界返回null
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
            // When the preview is full, only deselecting is allowed. For example, with MaxExp 100
            // and a preview of 100, an unselected item is refused but a selected one can still be
            // removed.
            if (!CheckItemCanSelect() && !m_ltItemPack[nIndex].Selected)
            {
                return null;
            }
            // The same amount is added on select and subtracted on deselect, so the two stay
            // balanced.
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
                m_ltSelectedItem.Remove(m_ltItemPack[nIndex]);
            }
            // Returns the pack whose flag was just flipped.
            return m_ltItemPack[nIndex];
        }

        /// <summary>
        /// 清空选择后，按顺序自动选中品质在列表中的装备，直到经验满
        /// </summary>
        public List<CSelectItemBasePack> GetItemByFilter(List<E_Quality> _selectQualities)
        {
            if (null == m_ltSelectedItem)
            {
                m_ltSelectedItem = new List<CSelectItemBasePack>();
            }
            // All flags and the preview are reset first, so a filter replaces any manual selection
            // instead of adding to it.
            m_ltSelectedItem.Clear();
            if (null == m_ltItemPack)
            {
                m_ltItemPack = new List<CSelectItemBasePack>();
            }

            for (int i = 0; i < m_ltItemPack.Count; i++)
            {
                m_ltItemPack[i].Selected = false;
            }
            // Set through the property, so listeners see the reset even when no quality is given.
            PreViewExp = 0;

            if (null == _selectQualities || _selectQualities.Count == 0)
            {
                // With no qualities the result is a fully cleared selection.
                return m_ltItemPack;
            }

            for (int i = 0; i < m_ltItemPack.Count; i++)
            {
                // Checked before each item, so the item that crosses MaxExp is still selected. For
                // example, a preview of 90 out of 100 and a next match worth 30 ends at 120.
                if (!CheckItemCanSelect())
                {
                    break;
                }
                if (_selectQualities.Contains((E_Quality)m_ltItemPack[i].iItemBaseInfo.nQuality))
                {
                    // Items are visited in list order, which LoadDevourItem sorts by descending
                    // quality, so matches of higher quality are taken first.
                    DoSelectOrCancelByIndex(i);
                }
            }
            return m_ltItemPack;
        }

        /// <summary>
        /// 预览经验未满时可以再选
        /// </summary>
        public bool CheckItemCanSelect()
        {
            // MaxExp is 0 without a suit, so 0 < 0 fails and nothing can be selected then.
            return GetPreviewExp() < MaxExp;
        }

        /// <summary>
        /// 装备的吞噬经验：套装表 collection_exp 中该品质下与装备重量相同的一项
        /// </summary>
        public int GetItemExp(CSelectItemBasePack selectItem)
        {
            if (m_aSuitInfo == null || m_aSuitInfo.SuitData == null || m_aSuitInfo.SuitData.collection_exp == null
                || selectItem == null || selectItem.iItemBaseInfo == null || selectItem.iItemBaseInfo.aModelData == null)
            {
                return 0;
            }
            List<IdAndIntValue> ltExp;
            // A missing entry at any step gives 0 experience instead of failing.
            if (!m_aSuitInfo.SuitData.collection_exp.TryGetValue(selectItem.iItemBaseInfo.nQuality, out ltExp) || ltExp == null)
            {
                return 0;
            }
            EquipBaseData equipData;
            if (!EquipBaseData.Dict.TryGetValue(selectItem.iItemBaseInfo.aModelData.equip_id, out equipData))
            {
                return 0;
            }
            for (int i = 0; i < ltExp.Count; i++)
            {
                // The quality selects a list of id and value pairs, and each id is matched against
                // the equipment's weight; the first match wins. For example, pairs (1,10) and
                // (2,25) with weight 2 give 25.
                if (ltExp[i].nID == equipData.weight)
                {
                    return ltExp[i].nValue;
                }
            }
            return 0;
        }

        /// <summary>
        /// 加载背包里可被套装吞噬的装备，每件一项，品质高的在前
        /// </summary>
        void LoadDevourItem()
        {
            if (null == m_ltItemPack)
            {
                m_ltItemPack = new List<CSelectItemBasePack>();
            }
            // Cleared on every open, which replaces the packs and with them their selection flags.
            m_ltItemPack.Clear();
            if (m_aSuitInfo == null)
            {
                return;
            }
            List<CItemBaseCell> ltCell = m_aSuitInfo.GetCanDevourItemBagList();
            if (ltCell == null)
            {
                return;
            }
            for (int i = 0; i < ltCell.Count; i++)
            {
                // Null cells and cells without item data are skipped.
                if (ltCell[i] != null && ltCell[i].Meta != null)
                {
                    m_ltItemPack.Add(new CSelectItemBasePack(ltCell[i].Meta));
                }
            }
            // Sorts by descending nQuality. List.Sort is not stable, so items of equal quality may
            // come in any order.
            m_ltItemPack.Sort((x, y) => y.iItemBaseInfo.nQuality.CompareTo(x.iItemBaseInfo.nQuality));
        }
    }
}
