/*
 * Drives one product entry in a shop list, working in one of two modes: a union shop bound through
 * ShopDataAndBuyLimit or a personal shop bound through PersonalMobaShopDataAndBuyLimit. SetUpInfo
 * or SetUpPersonalShopInfo fills the title, icons, price and purchase-limit label, hooks the
 * toggle click and starts a one-second TimeCallBack that calls RefreshTime. SetUpLimit rewrites
 * only the limit label and restarts that timer. RefreshTime shows the cooldown each tick and, once
 * CD is no longer positive, writes the remaining count and cancels the item's timers. Release
 * cancels the timers before dropping both data references.
 */
using System;
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    ///  商店产品Item
    /// </summary>
    public class UiNewUnionWarMobaShopProductItem : NGUIDesignerBase
    {
        [SerializeField][Tooltip("toggle")]
        UIToggle                m_uiToggle;

        [SerializeField][Tooltip("名称")]
        UILabel                 m_uiTittle;

        [SerializeField][Tooltip("Icon")]
        UISprite                m_uiIcon;

        [SerializeField][Tooltip("品质框")]
        UISprite                m_uiQuilty;

        [SerializeField][Tooltip("货币")]
        UISprite                m_uiMoneyIcon;

        [SerializeField][Tooltip("货币数量")]
        UILabel                 m_uiMoneyCount;

        [SerializeField][Tooltip("有购买限制或没有购买限制")]
        UILabel                 m_uiBuyLimitText;

        /// <summary>
        /// Union-mode data, kept for the click callback, ShopdataID and RefreshTime; it stays null
        /// in personal mode unless a union setup method is also called.
        /// </summary>
        ShopDataAndBuyLimit     shopData;

        /// <summary>
        /// Subscribers get the bound union data when the toggle is clicked, and this is only wired
        /// after SetUpInfo has run.
        /// </summary>
        public Action<ShopDataAndBuyLimit> EventOnClick;

        /// <summary>
        /// Personal-mode data, the counterpart of shopData, read by PersonalShopdataID,
        /// OnClickPersonalMe and RefreshTime.
        /// </summary>
        PersonalMobaShopDataAndBuyLimit     personalMobaShopData;

        public Action<PersonalMobaShopDataAndBuyLimit> EventPersonalShopOnClick;

        /// <summary>
        /// 联盟中的商店的数据··
        /// </summary>
        public int ShopdataID
         {
            // Returns 0 while no union data is bound, so callers cannot tell "unbound" from a
            // product whose iId is 0.
            get
                {
                if( shopData != null )

                    return shopData.ShopData.iId;

                return 0;
                }
          }

        /// <summary>
        /// 个人中的商店的数据
        /// </summary>
        public int PersonalShopdataID
        {
            // Returns 0 while no personal data is bound, in the same way as ShopdataID.
            get
            {
                if( personalMobaShopData != null )

                    return personalMobaShopData.ShopData.iId;

                return 0;
            }
        }

        /// <summary>
        /// 联盟界面设置信息
        /// </summary>
        /// <param name="data"></param>
        public void SetUpLimit( ShopDataAndBuyLimit data )
        {
            // A null argument leaves the previous data, label and timer untouched.
            if( data == null )
                return;

            shopData = data;
          
            if( m_uiBuyLimitText != null )
            {
                // A positive CD shows text 90174570 with the seconds formatted by
                // Get00_00TimeFormatBySeconds; otherwise the remaining count is shown.
                if( data.CD > 0 )
                {
                    //冷却中

                    m_uiBuyLimitText.text = CTools.GetTextByStrID( 90174570, CTools.Get00_00TimeFormatBySeconds( data.CD ) );
                }
                //届时刷的时候这里会刷成当前剩余购买的
                else
                {
                    // When limit_cd[0].nID is 0 the count is BuyLimit; otherwise it is nID minus
                    // CurBatchBuyNum, e.g. nID 5 and CurBatchBuyNum 2 give 3.
                    int num = data.shopData.limit_cd[ 0 ].nID == 0 ? data.BuyLimit : ( data.shopData.limit_cd[ 0 ].nID - data.CurBatchBuyNum );
                    // Here a count of zero or below is shown as 0 with text 90173850, whereas the
                    // other setup paths switch to text 90174580.
                    m_uiBuyLimitText.text = CTools.GetTextByStrID( 90173850, num > 0 ? num : 0 );
                }
            }

            //添加1秒倒计时
            TimeCallBack.StopAllSelf( this );
            // Stopping first keeps this item to one running one-second callback when SetUpLimit is
            // called repeatedly.
            TimeCallBack.BeginForNormalCallBack( this, 1, RefreshTime );
        }

        /// <summary>
        /// 个人商店设置信息
        /// </summary>
        /// <param name="data"></param>
        public void SetUpLimit( PersonalMobaShopDataAndBuyLimit data )
        {
            // Same guard as the union overload: null input changes nothing.
            if( data == null )
                return;

            personalMobaShopData = data;

            if( m_uiBuyLimitText != null )
            {
                

                if( data.CD > 0 )
                {
                    //冷却中

                    m_uiBuyLimitText.text = CTools.GetTextByStrID( 90174570, CTools.Get00_00TimeFormatBySeconds( data.CD ) );
                }
                //届时刷的时候这里会刷成当前剩余购买的
                else
                {
                    // Same count rule as the union overload: BuyLimit when limit_cd[0].nID is 0,
                    // else nID minus CurBatchBuyNum.
                    int num = data.shopData.limit_cd[ 0 ].nID == 0 ? data.BuyLimit : ( data.shopData.limit_cd[ 0 ].nID - data.CurBatchBuyNum );

                    if( num > 0 )
                        m_uiBuyLimitText.text = CTools.GetTextByStrID( 90173850, num );
                    else
                        m_uiBuyLimitText.text = CTools.GetTextByStrID( 90174580 );//90174580 已售罄

                }
            }

            //添加1秒倒计时
            TimeCallBack.StopAllSelf( this );
            // The timer is restarted even when the label is missing, and RefreshTime then does
            // nothing each tick.
            TimeCallBack.BeginForNormalCallBack( this, 1f, RefreshTime );
        }

        /// <summary>
        /// 绑定商店产品的数据
        /// </summary>
        /// <param name="data"></param>
        public void SetUpInfo( ShopDataAndBuyLimit data )
        {
            // Null input is ignored, so no click handler or timer is added for it.
            if( data!=null )
            {
                shopData = data;

                //名称
                if( m_uiTittle != null )
                    m_uiTittle.text = CTools.GetTextByStrID( data.ShopData.trade_txt );

                //icon
                SetIcon( m_uiIcon, data.ShopData.icon );

                //品质
                SetQualityIcon( m_uiQuilty, data.ShopData.quality );

                //货币
                if( m_uiMoneyIcon != null )
                {
                    ItemBaseData itemBaseData = null;

                    // commodity_price[0] is used as the key into ItemBaseData.Dict for the
                    // currency icon, and commodity_price[1] is shown as the amount; a missing key
                    // leaves the old currency icon in place.
                    ItemBaseData.Dict.TryGetValue( data.ShopData.commodity_price[ 0 ], out itemBaseData );

                    if( itemBaseData != null )
                        SetIcon( m_uiMoneyIcon, itemBaseData.icon );
                }

                //货币数量
                if( m_uiMoneyCount != null )
                    m_uiMoneyCount.text = data.ShopData.commodity_price[ 1 ].ToString();

                // Limit text follows the same CD-first rule as SetUpLimit, but a count of zero or
                // below uses text 90174580.
                if( m_uiBuyLimitText != null )
                {
                    if( data.CD > 0 )
                    {
                        //冷却中

                        m_uiBuyLimitText.text = CTools.GetTextByStrID( 90174570, CTools.Get00_00TimeFormatBySeconds( data.CD ) );

                    }
                    else
                    {
                        int num = data.shopData.limit_cd[ 0 ].nID == 0 ? data.BuyLimit : ( data.shopData.limit_cd[ 0 ].nID - data.CurBatchBuyNum );

                        if( num>0 )
                            m_uiBuyLimitText.text = CTools.GetTextByStrID( 90173850, num );
                        else
                            m_uiBuyLimitText.text = CTools.GetTextByStrID( 90174580 );
                    }
                }

                //点击事件
                ToolsForUI.AddClickEvent(m_uiToggle, OnClickMe );

                // Unlike SetUpLimit, this starts the one-second callback without calling
                // StopAllSelf first.
                TimeCallBack.BeginForNormalCallBack( this, 1, RefreshTime );
            }
        }

        /// <summary>
        /// Personal-shop version of SetUpInfo, with the same steps in the same order; only the
        /// stored field and the click handler differ.
        /// </summary>
        public void SetUpPersonalShopInfo( PersonalMobaShopDataAndBuyLimit data )
        {
            if( data != null )
            {
                personalMobaShopData = data;

                //名称
                if( m_uiTittle != null )
                    m_uiTittle.text = CTools.GetTextByStrID( data.ShopData.trade_txt );

                //icon
                SetIcon( m_uiIcon, data.ShopData.icon );

                //品质
                SetQualityIcon( m_uiQuilty, data.ShopData.quality );

                //货币
                if( m_uiMoneyIcon != null )
                {
                    ItemBaseData itemBaseData = null;

                    ItemBaseData.Dict.TryGetValue( data.ShopData.commodity_price[ 0 ], out itemBaseData );

                    if( itemBaseData != null )
                        SetIcon( m_uiMoneyIcon, itemBaseData.icon );
                }

                //货币数量
                if( m_uiMoneyCount != null )
                    m_uiMoneyCount.text = data.ShopData.commodity_price[ 1 ].ToString();

                if( m_uiBuyLimitText != null )
                {
                    if( data.CD > 0 )
                    {
                        //冷却中

                        m_uiBuyLimitText.text = CTools.GetTextByStrID( 90174570, CTools.Get00_00TimeFormatBySeconds( data.CD ) );

                    }
                    else
                    {
                        // Same count rule: BuyLimit when limit_cd[0].nID is 0, otherwise nID minus
                        // CurBatchBuyNum.
                        int num = data.shopData.limit_cd[ 0 ].nID == 0 ? data.BuyLimit : ( data.shopData.limit_cd[ 0 ].nID - data.CurBatchBuyNum );

                        if( num > 0 )
                            m_uiBuyLimitText.text = CTools.GetTextByStrID( 90173850, num );
                        else
                            m_uiBuyLimitText.text = CTools.GetTextByStrID( 90174580 );
                    }
                }

                //点击事件
                ToolsForUI.AddClickEvent( m_uiToggle, OnClickPersonalMe );

                // Like SetUpInfo, this begins the callback without stopping earlier ones for this
                // item.
                TimeCallBack.BeginForNormalCallBack( this, 1, RefreshTime );
            }
        }

        /// <summary>
        ///  设置Toggle是否选择
        /// </summary>
        public void DefaultSelectToggle( bool isSelect = false )
        {
            // Calling with no argument passes false and so clears the selection.
            if( m_uiToggle != null )
                m_uiToggle.Set( isSelect );
        }

        void OnClickMe( GameObject go )
        {
            // Passes whatever shopData holds at click time, which is null after Release.
            if( EventOnClick != null )
                EventOnClick( shopData );
        }

        void OnClickPersonalMe( GameObject go )
        {
            // Passes the current personal data, which is null after Release or if only union data
            // was bound.
            if( EventPersonalShopOnClick != null )
                EventPersonalShopOnClick( personalMobaShopData );
        }


        /// <summary>
        /// 释放内存
        /// </summary>
        public override void Release()
        {
            // Timers are stopped before the references are cleared, so no tick arrives with
            // half-released state.
            TimeCallBack.StopAllSelf( this );
            personalMobaShopData = null;
            shopData = null;

            base.Release();
        }

        /// <summary>
        /// 每秒页面上倒计时
        /// </summary>
        /// <param name="target"></param>
        public void RefreshTime( object target )
        {
            // Without a label nothing is shown and the timer is never stopped here, so it keeps
            // ticking until Release or a setup call stops it.
            if( m_uiBuyLimitText != null )
            {

                // Both branches can run on one tick if both data fields are set, and the union
                // branch below runs last, so its text wins.
                if( personalMobaShopData != null )
                {
                    if( personalMobaShopData.CD > 0 )
                    {
                        //冷却中

                        m_uiBuyLimitText.text = CTools.GetTextByStrID( 90174570, CTools.Get00_00TimeFormatBySeconds( personalMobaShopData.CD ) );

                    }
                    else
                    {
                        int num = 0;
                        // When limit_cd[0].nID is 0 the count is BuyLimit, the same as in the
                        // setup methods.
                        if( personalMobaShopData.shopData.limit_cd[0].nID==0)
                        {
                            num = personalMobaShopData.BuyLimit;
                        }
                          
                        else
                        {
                            // This rule differs from the setup methods when nID equals
                            // CurBatchBuyNum: a nonzero BuyLimit shows the full nID instead of 0.
                            // For example, nID 5, CurBatchBuyNum 5 and BuyLimit 3 show 5.
                            if( ( personalMobaShopData.shopData.limit_cd[ 0 ].nID - personalMobaShopData.CurBatchBuyNum ) == 0 )
                            {
                                // A BuyLimit of 0 keeps num at 0, which leads to text 90174580
                                // below.
                                if( personalMobaShopData.BuyLimit == 0 )
                                {
                                    num = 0;
                                }
                                else
                                {
                                    num = personalMobaShopData.shopData.limit_cd[ 0 ].nID;
                                }
                            }
                            else
                            {
                                num = ( personalMobaShopData.shopData.limit_cd[ 0 ].nID - personalMobaShopData.CurBatchBuyNum );
                            }
                            
                        }

                        if( num > 0 )
                            m_uiBuyLimitText.text = CTools.GetTextByStrID( 90173850, num );
                        else
                            m_uiBuyLimitText.text = CTools.GetTextByStrID( 90174580 );

                        // Cancels every timer registered for this item once the cooldown is over,
                        // including the one the union branch depends on, so a union cooldown that
                        // is still running stops updating.
                        TimeCallBack.StopAllSelf( this );
                    }
                }

                // Checked after the personal branch, so it can see timers already stopped on this
                // same tick.
                if( shopData != null )
                {

                    if( shopData.CD > 0 )
                    {
                        //冷却中

                        m_uiBuyLimitText.text = CTools.GetTextByStrID( 90174570, CTools.Get00_00TimeFormatBySeconds( shopData.CD ) );

                    }
                    else
                    {
                        int num = 0;
                        if( shopData.shopData.limit_cd[ 0 ].nID == 0 )
                        {
                            num = shopData.BuyLimit;
                        }

                        else
                        {
                            // Same equal-count rule as the personal branch: when nID equals
                            // CurBatchBuyNum, the count is nID if BuyLimit is nonzero and 0
                            // otherwise.
                            if( ( shopData.shopData.limit_cd[ 0 ].nID - shopData.CurBatchBuyNum ) == 0 )
                            {
                                if( shopData.BuyLimit == 0 )
                                {
                                    num = 0;
                                }
                                else
                                {
                                    num = shopData.shopData.limit_cd[ 0 ].nID;
                                }
                            }
                            else
                            {
                                num = ( shopData.shopData.limit_cd[ 0 ].nID - shopData.CurBatchBuyNum );
                            }
                        }

                        if( num > 0 )
                            m_uiBuyLimitText.text = CTools.GetTextByStrID( 90173850, num );
                        else
                            m_uiBuyLimitText.text = CTools.GetTextByStrID( 90174580 );

                        // After the final count is written no more ticks occur until a setup
                        // method starts the timer again.
                        TimeCallBack.StopAllSelf( this );
                    }
                }

            }
        }

        
    }
}
