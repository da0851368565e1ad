/*
 * Builds one phone-sale gift offer for display from a PhoneSellGameData message and the activity
 * config's NPC talk library. The constructor copies the recharge id, type, prices and show text
 * from the message and keeps the raw content string. It then picks one library entry to fill the
 * NPC id, the talk text ids and the gift description. The gift item list is parsed from the raw
 * content only when ltGiftItems is read.
 */
using LiteExtra;
using message;
using System.Collections.Generic;

namespace RENLABEX.Data
{
    public class CNewPhoneSellGiftData
    {
        public int nNpcId;

        public int[] arrTalkTxtId;

        /// <summary>
        /// Stays null unless the chosen library entry has a third field that parses to an id
        /// present in the TxtData table.
        /// </summary>
        public TxtData oGiftDesc = null;
        string gift_content;


        private List<IdAndIntValue> _ltGiftItems;
        /// <summary>
        /// Parses gift_content on demand. For example, "1001:2,1002:5" gives the items (1001, 2)
        /// and (1002, 5). Entries with fewer than two parts are skipped, and numbers that fail to
        /// parse become 0. If parsing yields no items, every later read parses again.
        /// </summary>
        public List<IdAndIntValue> ltGiftItems
        {
            get
            {
                if(_ltGiftItems.Count == 0 && !string.IsNullOrEmpty(gift_content))
                {
                    var items = gift_content.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    foreach (var item in items)
                    {
                        var item_item = item.Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                        if (item_item != null && item_item.Length >= 2)
                        {
                            IdAndIntValue newValue = new IdAndIntValue();
                            int.TryParse(item_item[0], out newValue.nID);
                            int.TryParse(item_item[1], out newValue.nValue);
                            _ltGiftItems.Add(newValue);
                        }
                    }
                }
                return _ltGiftItems;
            }
        }

        public string gift_show
        {
            get;
            private set;
        }

        public string ItemPirce
        {
            get;
            private set;
        }

        public string RMBPrice
        {
            get;
            private set;
        }
        public int buytype
        {
            get;
            private set;
        }
        public int rechargeId
        {
           get;
           private set;
        }


        public CNewPhoneSellGiftData(PhoneSellGameData _msg,int _npctalkindex,bool bIsExpress)
        {
            _ltGiftItems = new List<IdAndIntValue>();
            rechargeId = _msg.rechargeId;
            buytype = _msg.type;
            // RMBPrice takes the message's actual price, while ItemPirce takes its original price.
            RMBPrice = _msg.actualPrice;
            ItemPirce = _msg.originalPrice;
            gift_show = _msg.show;
            gift_content = _msg.content;

            // Uses the mail library when bIsExpress is true and the telephone library otherwise;
            // entries in either are separated by commas.
            var npcTalkIndex = (bIsExpress ? ActivityConfigData.Get().mail_npc_library : ActivityConfigData.Get().telephone_npc_library);
            var npcTalkIndexArry = npcTalkIndex.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            string indexInfo = "";
            if(npcTalkIndexArry.Length > 0)
            {

                // An index past the end falls back to the first entry. An empty library leaves
                // indexInfo empty, so nNpcId stays 0, arrTalkTxtId stays null and oGiftDesc stays
                // null.
                if (npcTalkIndexArry.Length > _npctalkindex)
                {
                    indexInfo = npcTalkIndexArry[_npctalkindex];
                }
                else
                {
                    indexInfo = npcTalkIndexArry[0];
                }

            }
            // An entry reads npcId;talk:talk;giftTextId. For example, "101;5:6:x;77" gives nNpcId
            // 101, arrTalkTxtId [5, 6] with x dropped, and oGiftDesc from text id 77.
            var infoArry = indexInfo.Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            if (infoArry.Length > 0)
            {
                int.TryParse(infoArry[0], out nNpcId);
            }
            if (infoArry.Length > 1)
            {
                var TalkTeext = infoArry[1].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);


                List<int> lstTalk = new List<int>();
                for (int i = 0; i < TalkTeext.Length; ++i)
                {
                    int temp = 0;
                    if (int.TryParse(TalkTeext[i], out temp))
                    {
                        lstTalk.Add(temp);
                    }
                }
                arrTalkTxtId = lstTalk.ToArray();
            }
           if(infoArry.Length > 2)
           {
                int giftDid = 0;
                if(int.TryParse(infoArry[2], out giftDid))
                {
                    if(AData<TxtData>.Dict.ContainsKey(giftDid))
                    {
                        oGiftDesc = AData<TxtData>.Dict[giftDid];
                    }
                }
           }
        }
    }
}
