/*
 * Shows one jewel as an entry of the inlay list or as the currently inlaid jewel, filled by
 * InitData from a JewelData row. The vInlay flag picks the layout: inlay mode shows the owned
 * count and the inlay button, otherwise the count is hidden and the remove button shown. The
 * buttons send inlay and remove requests through the UIPartJewelLogic taken in Init. Icon, quality
 * frame, quality-coloured name and first property come from the item and property tables.
 */
using UnityEngine;

using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 镶嵌或者背包的宝石
    /// </summary>
    public class UIJewelItemPanel : NGUIPanelBase
    {
        #region NGUICompomnets
        /// <summary>
        /// 宝石Icon
        /// </summary>
        [SerializeField, Header("宝石Icon")]
        private UISprite m_JewelIcon;

        /// <summary>
        /// 宝石品质
        /// </summary>
        [SerializeField, Header("宝石品质")]
        private UISprite m_JewelQuality;

        /// <summary>
        /// 宝石数量
        /// </summary>
        [SerializeField, Header("宝石数量")]
        private UILabel m_JewelNum;

        /// <summary>
        /// 宝石名称
        /// </summary>
        [SerializeField, Header("宝石名称")]
        private UILabel m_JewelName;

        /// <summary>
        /// 宝石属性
        /// </summary>
        [SerializeField, Header("宝石属性")]
        private UILabel m_JewelProperty;

        /// <summary>
        /// 卸下按钮
        /// </summary>
        [SerializeField, Header("卸下")]
        private GameObject m_RemoveBtn;

        /// <summary>
        /// 镶嵌按钮
        /// </summary>
        [SerializeField, Header("镶嵌")]
        private GameObject m_InlayBtn;

        /// <summary>
        /// 镶嵌
        /// </summary>
        [SerializeField, Header("镶嵌提示")]
        private GameObject m_MosaicTips;


        #endregion

        #region Attribute

        private UiCommonRedPointPanel m_aCommonRedPoint;

        public int JewelId;

        private UIPartJewelLogic JewelLogic;

        /// <summary>
        /// Row from the last InitData with non-null data; OnInlayJewel reads its item id, so
        /// InitData must run before the inlay button is used.
        /// </summary>
        private JewelData PerJewelData;

        /// <summary>
        /// True for entries shown in inlay mode, which shows the inlay button and owned count
        /// instead of the remove button.
        /// </summary>
        public bool BInlay;

        #endregion

        #region 初始化

        public override void Init()
        {
            // Taken from UiLogic; InitData needs it only in inlay mode, to read the owned count.
            JewelLogic = this.UiLogic as UIPartJewelLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        public override void Release()
        {
            base.Release();
        }
        #endregion

        #region refresh data

        #region red point

        /// <summary>
        /// Looked up on this panel's own object and cached while non-null.
        /// </summary>
        public UiCommonRedPointPanel GetCommonRedPoint
        {
            get
            {
                if (null == m_aCommonRedPoint)
                {
                    m_aCommonRedPoint = this.gameObject.GetComponent<UiCommonRedPointPanel>();
                }
                return m_aCommonRedPoint;
            }
        }

        #endregion

        /// <summary>
        /// 配置表Data
        /// </summary>
        /// <param name="vData"></param>
        public void InitData(JewelData vData, bool vInlay, bool redKey = false)
        {
            // The hint and the cleared red point are applied before the null check, so a null
            // vData still updates both and leaves the rest of the display unchanged.
            if (m_MosaicTips != null)
            {
                m_MosaicTips.SetActive(redKey);
            }
            if (GetCommonRedPoint != null)
            {
                GetCommonRedPoint.RedPointStateChange(false);
            }

            if (vData == null) return;
            BInlay = vInlay;
            PerJewelData = vData;
            if (vInlay)
            {
                // The owned count of the jewel's item from ItemLogic; hidden outside inlay mode.
                int nCount = JewelLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(PerJewelData.JewelItemID, true);
                m_JewelNum.text = nCount.ToString();
                CommonDesigner.SetObjectVisable(m_JewelNum.gameObject, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_JewelNum.gameObject, false);
            }


            ItemBaseData Itemdata = null;
            if (ItemBaseData.Dict.TryGetValue(PerJewelData.JewelItemID, out Itemdata))
            {
                SetIcon(m_JewelIcon, Itemdata.icon);

                if (m_JewelQuality != null)
                {
                    SetQualityIcon(m_JewelQuality, Itemdata.quality);
                }

                // The item name is formatted by its quality.
                m_JewelName.text = TxtData.GetItemNameFormatedByQuality(Itemdata.quality, Itemdata.name);

            }

            //设置宝石属性
            IdAndIntValue PropertyInfo = PerJewelData.JewelProperties[0];
            PropertyData property = null;
            if (PropertyData.Dict.TryGetValue(PropertyInfo.nID, out property))
            {
                // Only the first property is shown, in the same "+value" form as the socket panel.
                m_JewelProperty.text = property.clt_show + "+" + PropertyInfo.nValue;
            }


            if (BInlay)
            {
                CommonDesigner.SetObjectVisable(m_InlayBtn, true);
                CommonDesigner.SetObjectVisable(m_RemoveBtn, false);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_InlayBtn, false);
                CommonDesigner.SetObjectVisable(m_RemoveBtn, true);
            }

            // Handlers are attached only after the null-data check passes; the remove handler
            // ignores the jewel data, the inlay handler sends PerJewelData's item id.
            ToolsForUI.AddClickEvent(m_InlayBtn, OnInlayJewel);
            ToolsForUI.AddClickEvent(m_RemoveBtn, OnRemoveJewel);
            ToolsForUI.AddClickEvent(m_JewelIcon.gameObject, OnShowTips);
        }

        #endregion

        //卸下连接服务器
        private void OnRemoveJewel(GameObject vObj)
        {
            // This panel passes no jewel or hole argument with the remove request.
            JewelLogic.RemoveJewelUpMsg();
        }

        //连接服务器
        private void OnInlayJewel(GameObject vObj)
        {
            JewelLogic.InlayJewelUpMsg(PerJewelData.JewelItemID);
        }

        private void OnShowTips(GameObject vObj)
        {
        }
    }
}
