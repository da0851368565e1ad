/*
 * Shows one recharge tier and starts a purchase when it is clicked. InitItem copies the ThePayInfo
 * entry into the labels and shows or hides the draw-card, first-recharge, double-bonus and
 * extra-jade blocks. It stores thePayID and routes clicks to ChargePay. On the iOS review server
 * it swaps in the given icon id, tints it, and scales and tints the BG child. OnIosReviewSvrChange
 * reapplies the BG part. RefreshTheState hides the bonus blocks after a successful purchase.
 * Release resets the stored BG scale.
 */
using System;
using UnityEngine;
using RENLABEX;
using RENLABEX.Game;
using RENLABEX.Ui;
using message;
using RENLABEX.Net;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 一个充值界面单项,暂时没有滑动
    /// </summary>
    [BomberUiPanelEditor]
    public class UiSinglePayItemPanel : NGUIDesignerBase
    {
        [SerializeField,Header("充值图片")]
        private UITexture thePaySprite;//充值图片

        [SerializeField,Header("得到的古玉数")]
        private UILabel theGetCoins;//游戏币

        [SerializeField,Header("人民币")]
        private UILabel theRmb;//人民币

        [SerializeField,Header("赠送和额外获得显示")]
        private GameObject theMore_obj;//显示了赠送和额外

        [SerializeField,Header("赠送的金币")]
        private UILabel theGoldLabel_give;//赠送的金币

        [SerializeField,Header("附送的古玉")]
        private GameObject theJadeObj;//额外获得的古玉现实,如果=0隐藏

        [SerializeField,Header("额外获得的古玉")]
        private UILabel theMornIcon;//额外获得的古玉

        [SerializeField,Header("额外获得的古玉和图标tabel")]
        private UITable theTable_moreGet;//额外获得的古玉和图标tabel

        [SerializeField,Header("正常获得的古玉和图标tabel")]
        private UITable theTable_Normor;//正常获得的古玉和图标tabel

        [SerializeField,Header("dc相关根结点")]
        private GameObject m_uiRootDrawCard;

        [SerializeField,Header("当前充值档位获得dc数量")]
        private UILabel m_uiDrawCardNumL;

        [SerializeField,Header("首次充值赠送显示")]
        private GameObject m_objFirstShow;

        [SerializeField,Header("首次充值赠送数量")]
        private UILabel m_uiFirstLabel;

        /// <summary>
        /// Set from the pay entry in InitItem. The parent matches success messages against it, and
        /// clicks charge it.
        /// </summary>
        public int thePayID;//充值id

        /// <summary>
        /// 记录自己的数据
        /// </summary>
        UiPayMoneyLogic.ThePayInfo theItemInfo;

        /// <summary>
        /// Default value of mfReviewBgScale. Release restores it.
        /// </summary>
        private const float m_fOriginBgScale = 1.12f;

        public Action<int> ClickNotice;

        /// <summary>
        /// BG scale kept from InitItem so OnIosReviewSvrChange can apply it again later.
        /// </summary>
        private float mfReviewBgScale = 1.12f;

        /// <summary>
        /// 初始化界面
        /// </summary>
        public void InitItem(UiPayMoneyLogic.ThePayInfo theInfo,float fBgScale, int ficonID,int nIndex)
        {
            theItemInfo = theInfo;
            // The draw-card block shows only when gain_card is above 0, the entry's flag is set
            // and BeIosReviewDny is false. The count text is set either way, so gain_card 3 gives
            // "x3".
            CTools.SetActive(m_uiRootDrawCard, theInfo.theData.gain_card > 0 && theInfo.isHaveDrawCard && !CGameMaster.Instance.BeIosReviewDny);
            if (m_uiDrawCardNumL != null)
            {
                m_uiDrawCardNumL.text = "x" + theInfo.theData.gain_card.ToString();
            }
            // The first-recharge block and its label depend on nFirstGiveNum being nonzero. At 0
            // the label keeps its old text.
            CTools.SetActive(m_objFirstShow, theInfo.nFirstGiveNum != 0);
            if (m_uiFirstLabel != null && theInfo.nFirstGiveNum != 0)
            {
                m_uiFirstLabel.text = theInfo.nFirstGiveNum.ToString();
            }
            SetTexture(thePaySprite, theInfo.theData.recharge_icon, false);
            // On the review server the icon becomes ficonID, the parent's rechargeBg, and is
            // tinted with m_cUiSprite.
            if (CGameMaster.Instance.BeIosReviewSvr)
            {
                SetTexture(thePaySprite, ficonID, false);
                thePaySprite.color = Main.Instance.m_cUiSprite;
            }
            else
            {
                SetTexture(thePaySprite, theInfo.theData.recharge_icon, false);
            }
            
            if (theGetCoins != null)
            {
                // Type-5 tiers on the review server show the name text followed by nIndex minus 5.
                // For example, index 7 shows the name followed by 2. The decrement changes only
                // the local nIndex.
                if (theInfo.theData.recharge_type == 5 && CGameMaster.Instance.BeIosReviewSvr)
                {
                    nIndex -= 5;
                    theGetCoins.text = CTools.GetTextByStrID(theInfo.theData.recharge_name) + nIndex;
                }
                else
                {
                    theGetCoins.text = theInfo.theData.gain_jade.ToString();
                }
            }
            

            if (theRmb != null)
            {
                theRmb.text = theInfo.theData.rmb_show_counts.ToString();
            }

            if (theGoldLabel_give != null)
            {
                theGoldLabel_give.text = theInfo.theData.double_counts.ToString();
            }

            // The double-bonus block needs isHaveTheDouble and also no first-recharge gift, so the
            // first-recharge display takes its place.
            CommonDesigner.SetObjectVisable(theMore_obj, theInfo.isHaveTheDouble && theInfo.nFirstGiveNum == 0);
            // SetTheMoreShow reads theItemInfo, so it must come after the assignment at the top of
            // InitItem.
            SetTheMoreShow();
            thePayID = theInfo.thePayID;
            // The tables are laid out again after their labels and children change visibility.
            if (theTable_moreGet != null)
            {
                theTable_moreGet.Reposition();
            }
            if (theTable_Normor != null)
            {
                theTable_Normor.Reposition();
            }
            ToolsForUI.AddClickEvent(gameObject, OnClcikTheItem);
            
            mfReviewBgScale = fBgScale;
            if(CGameMaster.Instance.BeIosReviewSvr)
            {
                CommonDesigner.SetObjectVisable(thePaySprite, true);
                // The child is found by the name "BG". If it is missing, the scale and tint are
                // skipped.
                Transform bgTransform = transform.Find("BG");
                if (bgTransform != null)
                {
                    bgTransform.localScale = new Vector3(mfReviewBgScale, mfReviewBgScale, mfReviewBgScale);
                    UITexture sp = bgTransform.GetComponent<UITexture>();
                    sp.color = Main.Instance.m_cUiSprite;
                }
            }
        }

        public void OnIosReviewSvrChange()
        {
            if (CGameMaster.Instance.BeIosReviewSvr)
            {
                Transform bgTransform = transform.Find("BG");
                if (bgTransform != null)
                {
                    bgTransform.localScale = new Vector3(mfReviewBgScale, mfReviewBgScale, mfReviewBgScale);
                    UITexture sp = bgTransform.GetComponent<UITexture>();
                    sp.color = Main.Instance.m_cUiSprite;
                }
            }
        }
       
        /// <summary>
        /// A false argument hides the double and draw-card blocks. The first-recharge block is
        /// hidden whatever the argument.
        /// </summary>
        public void RefreshTheState(bool isDouble)
        {
            if (isDouble == false)
            {
                if (theMore_obj != null)
                {
                    theMore_obj.SetActive(false);
                }
                if (m_uiRootDrawCard != null)
                {
                    m_uiRootDrawCard.SetActive(false);
                }
            }
            CTools.SetActive(m_objFirstShow, false);
        }

        /// <summary>
        /// 还原和释放
        /// </summary>
        public void RevertItem()
        {
           
        }

        public void SetTheMoreShow()
        {
            // A positive extra_coupon shows the extra-jade block with that count. Zero or less
            // hides it. theItemInfo must already be set by InitItem.
            if(theItemInfo.theData.extra_coupon>0)
            {
                if (theMornIcon != null)
                {
                    theMornIcon.text = theItemInfo.theData.extra_coupon.ToString();
                }
                CommonDesigner.SetObjectVisable(theJadeObj, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(theJadeObj, false);
            }
        }

        #region 事件

        /// <summary>
        /// 点击了item
        /// </summary>
        /// <param name="_Sender"></param>
        [BomberUiMethodEditor]
        void OnClcikTheItem(GameObject _Sender)
        {
            // Charges the stored thePayID with 0 and ThirdpartyCharge. The id is the one from the
            // latest InitItem.
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ChargePay(thePayID, 0, E_RechargeType.ThirdpartyCharge);
        }
        #endregion
        public override void Release()
        {
            // The stored scale is reset so a reused panel does not keep the last fBgScale.
            mfReviewBgScale = m_fOriginBgScale;
            base.Release();
        }

    }
}
