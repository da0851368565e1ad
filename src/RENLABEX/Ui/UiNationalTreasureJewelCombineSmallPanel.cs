/*
 * Shows one recipe material on the combine window's right side: icon, quality frame and a count in
 * white when enough or red with a plus sign when short. Clicking it opens item tips through the
 * combine logic when enough, or directly through the item tips logic when short.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    class UiNationalTreasureJewelCombineSmallPanel:NGUIPanelBase
    {
        #region Designed Widgets

        [SerializeField] [Tooltip("材料宝石Icon")] private UISprite m_materialJewelIcon;

        [SerializeField] [Tooltip("材料宝石品质")] private UISprite m_materialJewelQuality;

        [SerializeField] [Tooltip("材料宝石数量不足加号")] private GameObject m_objAdd;

        [SerializeField] [Tooltip("材料宝石数量")] private UILabel m_materiallNum;

        [SerializeField] [Tooltip("点击增加按钮")] private GameObject m_objAddBtn;

        /// <summary>
        /// Set by TryGetValue in SetItem, so it is null when the ID is unknown.
        /// </summary>
        private ItemBaseData m_itemBaseData;

        private RENLABEX.Game.CMoudlePlay m_iMoudlePlay;

        //是否满足单个合成
        private bool bShow;

        private UiNationalTreasureJewelCombineLogic m_iLogic;
        #endregion
        public override void Init()
        {
            base.Init();

            if(this.UiLogic!=null)
            {
                m_iLogic = this.UiLogic as UiNationalTreasureJewelCombineLogic;
            }
        }

        public override void Release()
        {
            base.Release();
        }

        public void SetItem(int nItemID,int nShowNum,bool bOk)
        {
            bShow = bOk;

            // The click handler is added on every SetItem call.
            ToolsForUI.AddClickEvent(m_objAddBtn, OnClickJewel);

            // If the ID is unknown, the icon, quality and count keep whatever was shown before.
            if (ItemBaseData.Dict.TryGetValue(nItemID, out m_itemBaseData))
            {
                SetIcon(m_materialJewelIcon,m_itemBaseData.icon,null,false);
                if (m_materialJewelQuality != null)
                {
                    SetQualityIcon(m_materialJewelQuality,m_itemBaseData.quality);
                }

                //如果已经满足数量则影藏加号
                ToolsForUI.FastSetActive(m_objAdd, !bOk);

                if (m_materiallNum != null)
                {
                    m_materiallNum.text = nShowNum.ToString();

                    if (bOk)
                    {
                        m_materiallNum.color = Color.white;
                    }
                    else
                    {
                        m_materiallNum.color = Color.red;
                    }
                }
            }
        }

        /// <summary>
        /// When short, the record is looked up again by iId. The tips then open through
        /// ItemTipsLogic rather than the logic's OnOpenItemTips.
        /// </summary>
        void OnClickJewel(GameObject vObj)
        {
            if(bShow)
            {
                m_iLogic.OnOpenItemTips(m_itemBaseData, m_iLogic, null, false, false, true, false, 1);
            }
            else
            {
                ItemBaseData n_data = null;
                if(m_itemBaseData != null && ItemBaseData.Dict.TryGetValue(m_itemBaseData.iId,out n_data))
                {
                    m_iLogic.MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(n_data, m_iLogic, null, false, false, true, false, 1);
                }
            }
        }
    }
}
