/*
 * Is one VIP level tab in the title list. InitItem stores its index, ID and level, writes the same
 * localized level text to both labels, and sets the red point, gift tag and toggle. A click
 * records the tab as seen, hides its red point and reports its index through theClickNotice, which
 * UiVIPPanelItem connects to SetThePointShow.
 */
using RENLABEX.Game;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiVipTitleItemPanel : NGUIDesignerBase
    {
        [SerializeField]
        [Header("VIP标题_select")]
        private UILabel theVipLabel_select;

        [SerializeField]
        [Header("VIP标题_normal")]
        private UILabel theVipLabel_normal;

        [SerializeField]
        [Header("VIP——红点")]
        private GameObject theVip_RedPoiont;

        [SerializeField]
        [Header("VIP—toggle")]
        private UIToggle theVip_toggle;

        [SerializeField]
        [Header("VIP——标识")]
        private UISprite theVip_NoticSprite;

        /// <summary>
        /// 该item的索引，可能内容具有点击事件
        /// </summary>
        public int theItemIndex;

        /// <summary>
        /// vip的id对应TheVIPInfo的kry值
        /// </summary>
        public int theVIPid;

        /// <summary>
        /// vip的等级
        /// </summary>
        public int theVipLevel;

        public System.Action<int> theClickNotice;
        public System.Action<int> ClickNotice;
         
        /// <summary>
        /// The red point starts on only for a CanGet gift that is not seen (isKnow). ReSetRedPoint
        /// may then switch it on for a claimable daily gift, and key sets the toggle.
        /// </summary>
        public void InitItem(UiPayMoneyLogic.TheVipInfo theInfo, int theindex,bool key,bool isKnow)
        {
            // Passing -1 keeps the previously stored index.
            if(theindex != -1)
            {
                theItemIndex = theindex;
            }

            theVIPid = theInfo.theVIPID;
            theVipLevel = theInfo.theData.viplevel;
            if (theVipLabel_normal != null)
            {
                theVipLabel_normal.text = CTools.GetTextByStrID(90100049, theInfo.theData.viplevel);
            }
            if (theVipLabel_select != null)
            {
                theVipLabel_select.text = CTools.GetTextByStrID(90100049, theInfo.theData.viplevel);
            }

            ToolsForUI.AddClickEvent(gameObject, OnClcikTheItem);

            if(theVip_RedPoiont != null)
            {
                theVip_RedPoiont.SetActive(theInfo.isHaveGetGift == UiPayMoneyLogic.VipGiftState.CanGet && !isKnow);
            }

            if (theVip_NoticSprite != null)
            {
                theVip_NoticSprite.gameObject.SetActive(false);
                // 是否有标签
                if (theInfo.theData.vip_gift_iocn != 0)
                {
                    theVip_NoticSprite.gameObject.SetActive(!(theInfo.isHaveGetGift == UiPayMoneyLogic.VipGiftState.CanNotVIPLeve));
                    base.SetIcon(theVip_NoticSprite, theInfo.theData.vip_gift_iocn, null, false);
                }
                
            }

            SetTheSelectState(key);
            ReSetRedPoint();

        }


        public void SetTheSelectState(bool isShow)
        {
            if(theVip_toggle != null)
            {
                theVip_toggle.Set(isShow);
            }
        }

        public void RevertItem()
        {

        }
        /// <summary>
        /// Can only switch the red point on. If the gift state already lit it, it is left as is;
        /// otherwise it is shown when the daily gift is claimable at this tab's level.
        /// </summary>
        public void ReSetRedPoint()
        {
            if(theVip_RedPoiont != null )
            {
                if (!theVip_RedPoiont.activeSelf)
                {

                    theVip_RedPoiont.gameObject.SetActive(CGameMaster.Instance.MoudlePlay.VipDayGiftState && theVipLevel == CGameMaster.Instance.MoudlePlay.VipDayGiftViplevel);
                }
            }
        }

        [BomberUiMethodEditor]
        private void OnClcikTheItem(GameObject _Sender)
        {
            // With this flag set, the next cell setup passes isKnow as true and the gift red point
            // stays off.
            CGameMaster.Instance.MoudlePlay.allTheVipLevelState[theItemIndex] = true;
            if(theVip_RedPoiont != null)
            {
                theVip_RedPoiont.gameObject.SetActive(false);
            }
            if (theClickNotice != null)
            {
                theClickNotice(theItemIndex);
            }
        }
    }
}
