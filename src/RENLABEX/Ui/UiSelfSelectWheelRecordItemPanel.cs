/*
 * Shows one wheel record line: the role name, the item name formatted by its quality, and the item
 * count.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiSelfSelectWheelRecordItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("描述")]
        private UILabel m_uiDes;

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="info"></param>
        public void SetData(CSelectWheelRecordInfo info)
        {
            // Writes only when the item id is found in the item table; otherwise the label keeps
            // its previous text.
            ItemBaseData itemData;
            if (m_uiDes != null && AData<ItemBaseData>.Dict.TryGetValue(info.nItemId, out itemData) && itemData != null)
                m_uiDes.text = CTools.GetTextByStrID(90176443, info.nRoleName, TxtData.GetItemNameFormatedByQuality(itemData.quality, itemData.name), info.nItemNum);
        }
    }
}
