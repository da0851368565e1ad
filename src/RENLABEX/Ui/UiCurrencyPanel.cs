/*
 * Shows one currency's icon and amount for an item id, with a plus marker only for a fixed set of
 * ids. SetUp stores the id, looks up the item data for the icon, writes the formatted amount,
 * hooks the collider click and sets the plus marker. UpdateCurrency rewrites only the amount. A
 * click goes to the id-aware callback and then the older one, but while in the battle server a
 * notice is shown instead. Release drops both callbacks so the owner's handlers are not kept
 * alive.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiCurrencyPanel : NGUIPanelBase
    {
        public delegate void DelegataOnClcikCurrency(GameObject obj);
        public delegate void DelegateOnClickCurrencyNew(GameObject go, int itemId);

        /// <summary>
        /// Holds the plain item id despite its ui prefix. It is set in SetUp and read through
        /// CurrencyID.
        /// </summary>
        private int m_uiCurrencyID;
        private ItemBaseData m_data;

        //货币数量
        [SerializeField]
        [Tooltip("货币数量")]
        private UILabel m_uiCurrencyNum;
        //货币图标
        [SerializeField]
        [Tooltip("货币图标")]
        private UISprite m_uiCurrencyIcon;
        //货币碰着
        [SerializeField]
        [Tooltip("货币碰着")]
        private GameObject m_objCollider;
        //加号root
        [SerializeField]
        [Tooltip("加号root")]
        private Transform m_traAddRoot;

        // 点击回调
        public DelegataOnClcikCurrency EventOnClickCurrency;
        public DelegateOnClickCurrencyNew EventOnClickCurrencyNew;

        public int CurrencyID
        {
            get { return this.m_uiCurrencyID; }
        }

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            this.EventOnClickCurrency = null;
            this.EventOnClickCurrencyNew = null;
            base.Release();
        }

        //初始化窗口
        public void SetUp(int id, int Num)
        {
            m_uiCurrencyID = id;
            // The nested if means the icon is set only when the id exists in the ItemBaseData
            // table. For an unknown id the sprite keeps its previous icon.
            if (LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(id, out m_data))            
                if(this.m_uiCurrencyIcon != null)
                    this.SetIcon(this.m_uiCurrencyIcon, this.m_data.icon, null, false);
            
            if(this.m_uiCurrencyNum != null)
                this.m_uiCurrencyNum.text = ToolsForUI.GetOverCount(Num);

            // Assigning onClick replaces any earlier handler, so calling SetUp again does not add
            // duplicate click handlers.
            if (this.m_objCollider != null) { UIEventListener.Get(m_objCollider).onClick = OnClickCurrency; };
           SetClickState(id);
        }

        //更新货币值
        public void UpdateCurrency(int num)
        {
            if(this.m_uiCurrencyNum != null)
                this.m_uiCurrencyNum.text = ToolsForUI.GetOverCount(num);
        }

        //回调响应
        private void OnClickCurrency(GameObject go)
        {
            // When both callbacks are set, both fire in this order. In the battle server the
            // notice is shown and the method returns before either one runs.
            if (this.EventOnClickCurrencyNew != null)
            {
                if (RENLABEX.Game.CGameMaster.Instance.MoudlePlay.bInBattleServer)
                {
                    RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ShowNotice(90099269, 0);
                    return;
                }
                this.EventOnClickCurrencyNew.Invoke(go, m_uiCurrencyID);
            }
          
            if (this.EventOnClickCurrency != null) 
            {
                if (RENLABEX.Game.CGameMaster.Instance.MoudlePlay.bInBattleServer)
                {
                    RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ShowNotice(90099269, 0);
                    return;
                }
                this.EventOnClickCurrency(this.gameObject); 
            }
        }

        // ID取 true - 有+/false - 无
        private void SetClickState(int nId)
        {
            if(m_traAddRoot != null)
            {   
                // Any id outside this list, whether literal or resolved through
                // CTools.GetCurrencyId, hides the plus marker. With no m_traAddRoot assigned,
                // nothing changes.
                if( nId == 50000001             //金币
                ||  nId == 50000032             //神话碎片
                ||  nId == 50000002             //经验值
                ||  nId == 50000003             //点券
                ||  nId == 50000008             //咒钢铱
                ||  nId == 50000006             //绿晶
                ||  nId == CTools.GetCurrencyId(E_CoinType.Vitality)             //vit体力
                ||  nId == CTools.GetCurrencyId(E_CoinType.Deb)             //偿还点
                ||  nId == CTools.GetCurrencyId(E_CoinType.SingleContribution)         //单人副本个人贡献值
                ||  nId == 50001329             //冒险值
                ||  nId == CTools.GetCurrencyId(E_CoinType.Jade)          //r钱
                ||  nId == 50002103             //吸能X型
                ||  nId == 50002102)            //吸能N型
                    m_traAddRoot.gameObject.SetActive(true);
                else
                    m_traAddRoot.gameObject.SetActive(false);

            }             
        }
    }

}
