/*
 * Keeps the client's copy of the union warehouse list and updates it from server replies.
 * OnClickOpen requests the list and opens the window, and the 1751 reply replaces the whole
 * snapshot and raises EventUnionWareHouse. A purchase sends the entry's string ID. On success the
 * 1753 reply removes matching entries, and EventRefreshUnionWareHouseInfoChange is raised whether
 * or not the purchase succeeded.
 */
using System.Collections.Generic;
using RENLABEX.Net;
using RENLABEX.Ui;
using message;

namespace RENLABEX.Game
{
    /// <summary>
    /// Copies one stored item from the server message; strId is the entry key used to buy and
    /// remove it, separate from the item type in nitemId.
    /// </summary>
    public class CUnionHouseItemInfo
    {
        public int nitemId ;
        public int nItemNum;
        public string strId;
        public CUnionHouseItemInfo(message.StoreHouseItem msg)
        {
            nitemId = msg.itemId;
            nItemNum = msg.itemNum;
            strId = msg.id;

        }
       
    }

    /// <summary>
    /// 军团仓库信息
    /// </summary>
    public class CUnionHouseInfo
    {
        public List<CUnionHouseItemInfo> m_arrAll;
        public int nMaxCount;
        public int nCurrCount;
        /// <summary>
        /// Builds the list in server order; nCurrCount starts as the entry count and nMaxCount is
        /// the server's value.
        /// </summary>
        public CUnionHouseInfo(message.SStoreHouseItemsListMsg1751 msg)
        {
            m_arrAll = new List<CUnionHouseItemInfo>();
            for (int i = 0; i < msg.storeHouseItems.Count; i++)
            {
                CUnionHouseItemInfo var = new CUnionHouseItemInfo(msg.storeHouseItems[i]);
                m_arrAll.Add(var);
            }
            nMaxCount = msg.maxNum;
            nCurrCount = m_arrAll.Count;
        }
    }


    /// <summary>
    /// 联盟仓库 ：逻辑层
    /// </summary>
    public class CLogicUnionWareHouse : CLogicBase
    {
        public delegate void DelegateRefreshUnionWareHouseInfo(CUnionHouseInfo wareHouseInfo);
        public delegate void DelegateUnionHouseInfo(CUnionHouseInfo wareHouseInfo);

        /// <summary>
        /// 联盟仓库信息
        /// </summary>
        public CUnionHouseInfo m_aUnionWareHouseInfo;

        public CUnionHouseInfo WareHouseInfo
        {
            get { return m_aUnionWareHouseInfo; }
        }
        private UiUnionWareHouseLogic m_UiUnionWareHouseLogic;
        public UiUnionWareHouseLogic UIUnionWareHouseLogic
        {
            get
            {
                if (m_UiUnionWareHouseLogic == null)
                {
                    m_UiUnionWareHouseLogic = new UiUnionWareHouseLogic(CGameMaster.Instance.MoudlePlay);
                }
                return m_UiUnionWareHouseLogic;
            }
        }
        public event DelegateRefreshUnionWareHouseInfo EventRefreshUnionWareHouseInfoChange;

        public event DelegateUnionHouseInfo EventUnionWareHouse;
        /// <summary>
        /// Handlers are registered at construction rather than in Create, and Release removes the
        /// same two.
        /// </summary>
        public CLogicUnionWareHouse(CLogicUnion alogic)
        {
            ATPackage.Instance.RegistResponseCallback<SStoreHouseItemsListMsg1751>(1751, HandleUnionWareHouseListMsg);
            ATPackage.Instance.RegistResponseCallback<SBuyStoreHouseItemMsg1753>(1753, HandleRefreshUnionWareHouseMsg);

        }


        /// <summary>
        /// Also drops the snapshot, so WareHouseInfo reads null until a new list arrives.
        /// </summary>
        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SStoreHouseItemsListMsg1751>(1751, HandleUnionWareHouseListMsg);
            ATPackage.Instance.UnregistResponseCallBack<SBuyStoreHouseItemMsg1753>(1753, HandleRefreshUnionWareHouseMsg);

            m_aUnionWareHouseInfo = null;

        }
        /// <summary>
        /// 仓库物品列表
        /// </summary>
        /// <param name="msg"></param>
        void HandleUnionWareHouseListMsg(SStoreHouseItemsListMsg1751 msg)
        {
            m_aUnionWareHouseInfo = new CUnionHouseInfo(msg);  //创建尚有兑换的 物品列表
            if (EventUnionWareHouse != null) { EventUnionWareHouse(m_aUnionWareHouseInfo); }
        }

        /// <summary>
        /// On success this dereferences the snapshot, so it relies on a 1751 list having been
        /// stored; after removal nCurrCount is resynced from the list size.
        /// </summary>
        void HandleRefreshUnionWareHouseMsg(SBuyStoreHouseItemMsg1753 msg)
        {
            if (msg != null &&msg.result)  //购买成功
            {
                RemoveAlreadyBuyItem(msg.id);//购买成功 剔除 列表中的数据
                m_aUnionWareHouseInfo.nCurrCount = m_aUnionWareHouseInfo.m_arrAll.Count;
                
            }
            if (EventRefreshUnionWareHouseInfoChange != null) { EventRefreshUnionWareHouseInfoChange(m_aUnionWareHouseInfo); }
        }


       
        /// <summary>
        /// Compares each entry's strId with the bought ID and removes matches from the snapshot
        /// list.
        /// </summary>
        private void RemoveAlreadyBuyItem(string itmeId)
        {
            List<CUnionHouseItemInfo> wareHouse = m_aUnionWareHouseInfo.m_arrAll;
            for (int i = 0; i < wareHouse.Count; i++)
            {
                if (wareHouse[i].strId == itmeId)
                {
                    m_aUnionWareHouseInfo.m_arrAll.Remove(m_aUnionWareHouseInfo.m_arrAll[i]);
                }
            }
        }

        /// <summary>
        /// The window opens right away while the list request is in flight; the list arrives
        /// through HandleUnionWareHouseListMsg.
        /// </summary>
        public void OnClickOpen()
        {
            CStoreHouseItemsListMsg1750 msgInfo = new CStoreHouseItemsListMsg1750();
            ATPackage.Instance.SendToServer(msgInfo, CGameMaster.Instance.NetGame);

            UIUnionWareHouseLogic.Open();

        }
        /// <summary>
        /// The answer, success or not, arrives as 1753 and is handled by
        /// HandleRefreshUnionWareHouseMsg.
        /// </summary>
        public void OnClickBuyItemForHonor(string _id)
        {
            CBuyStoreHouseItemMsg1752 msgInfo = new CBuyStoreHouseItemMsg1752();
            msgInfo.id = _id;
            ATPackage.Instance.SendToServer(msgInfo, CGameMaster.Instance.NetGame);
        }


    }

}
