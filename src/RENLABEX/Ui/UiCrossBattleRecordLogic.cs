/*
 * Shows the cross-server drop log. Open queues the window and row prefabs and sends request 2233.
 * HandleMsg turns the 2234 response into a fresh list of CCrossBattleItemRecord rows, then
 * EventRecordRefresh tells the view to redraw. Each record formats one log entry into a time
 * string and an item string. Close drops both the list and the refresh subscriber.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using message;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiCrossBattleRecordLogic : BomberUiLogicBase
    {
        const string strDesigeerPath =
            "Assets/Source_UI/UISource/Source_Prefab/package_ui_ServiceBattleWindow/ui_ServiceBattleLogWindow.prefab";
        public const string strPanelPath =
            "Assets/Source_UI/UISource/Source_Prefab/package_ui_ServiceBattleWindow/ServiceBattleLogWindow_Model.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        public System.Action EventRecordRefresh;//日志更新
        private List<CCrossBattleItemRecord> m_ltRecords;   //跨域服日志记录
        public UiCrossBattleRecordLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public List<CCrossBattleItemRecord> LtRecords
        {
            get { return m_ltRecords; }
        }
        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi, false);
            AddNeedResources(strPanelPath, TUiResourceType.EPanel, false);
            // The request is sent on every opening, so the log is fetched again each time.
            MoudlePlay.LogicCrossBattle.SendCRequHieronGoodsLogs2233();
            base.Open();
        }
        public override void Close()
        {
            EventRecordRefresh = null;  //日志更新事件
            m_ltRecords = null;               //跨服日志数据
            base.Close();
        }
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
        /// <summary>
        /// 回调跨服日志 2234
        /// </summary>
        /// <param name="msg"></param>
        public void HandleMsg(SRespHieronGoodsLogs2234 msg)
        {
            // The list is rebuilt on each response. With no logs it ends up empty rather than
            // null, so LtRecords is null only before the first response or after Close.
            m_ltRecords= new List<CCrossBattleItemRecord>();
            if (msg.logs!=null)
            {
                int nLen = msg.logs.Count;
                CCrossBattleItemRecord itemRecord = null;
                for (int i = 0; i < nLen; i++)
                {
                    itemRecord = new CCrossBattleItemRecord();
                    itemRecord.SetUp(msg.logs[i]);
                    m_ltRecords.Add(itemRecord);
                }
            }
            //发出更新消息
            if (EventRecordRefresh !=null)
            {
                EventRecordRefresh();
            }
        }
    }

    //跨服日志数据组装
    public class CCrossBattleItemRecord
    {
        private string m_strTime = "";//时间
        private string m_strItem = "";//物品
        public string StrTime
        {
           get { return m_strTime; }
        }
        public string StrItem
        {
            get { return m_strItem; }
        }

        public void SetUp(HieronGoodsLog info)
        {
            // A null entry leaves both strings empty.
            if (info == null)
            {
                return;
            }
           // HH gives a 24-hour clock.
           this.m_strTime = CTools.ConvertIntMsDateTime(info.droptime).ToString("yyyy-MM-dd HH:mm:ss");
           ItemBaseData cData = null;
           // An item id missing from the item table leaves the item string empty; otherwise the
           // text template gets the quality-formatted name and the count.
           if (AData<ItemBaseData>.Dict.TryGetValue(info.goodsModelId,out cData))
           {
               this.m_strItem = CTools.GetTextByStrID(90173144,new object[]
               {
                   TxtData.GetItemNameFormatedByQuality(cData.quality, cData.name),info.goodsCount
               });
           }
        }
        
    }
}
