#if !Robot
using UnityEngine;
using message;
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.UI;
#endif

using LiteCommon;
using System.Linq;

namespace RENLABEX.Game
{
    //重构活动功能
    public partial class CLogicOperateActivity : CLogicBase
    {
        #region    竞技场充值数据结构
        /// <summary>
        /// 单个竞技场充值活动数据
        /// </summary>
        public class CRankBattleSingleInfo
        {
            public CRankBattleSingleInfo(message.ActivityRankRewardData _msg)
            {
                nID=_msg.id ;
                string[] strtemp = StringByCurLanguage.GetCurLanguageStr(_msg.interfaceText).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                strRankName = strtemp[0];
                if (strtemp.Length > 1)
                {
                    strRankValueName = strtemp[1];
                }
                strJumpBtnName = StringByCurLanguage.GetCurLanguageStr(_msg.linkName);
                JumpInfo = _msg.link;
                SelfRankLevel = _msg.rank;
                SelftRankVlaue = _msg.rankParam;

                strRankShowItems = _msg.itemid;
                string[] strtemp2 = StringByCurLanguage.GetCurLanguageStr(_msg.windowText).Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                strRankWindowTitleName = strtemp2[0];
                if (strtemp2.Length > 1)
                {
                    strRankWindowValueName = strtemp2[1];
                }

                ltAwardInfo = new List<CRankBattleSingleAwardInfo>();
                for (int i = 0; i < _msg.libData.Count; i++)
                {
                    CRankBattleSingleAwardInfo tempinfo = new CRankBattleSingleAwardInfo(_msg.libData[i]);
                    ltAwardInfo.Add(tempinfo);
                }
                CRankBattleSingleAwardInfo t_awardinfo = new CRankBattleSingleAwardInfo(StringByCurLanguage.GetCurLanguageStr(_msg.detailText), _msg.reward);
                ltAwardInfo.Add(t_awardinfo);
                //由低至高排序
                ltAwardInfo.Sort((CRankBattleSingleAwardInfo x, CRankBattleSingleAwardInfo y) => { return x.nId - y.nId; });

            }
            //活动id
            public int nID { private set; get; }
            /// <summary>
            /// 存储所有的奖励信息
            /// </summary>
            public List<CRankBattleSingleAwardInfo> ltAwardInfo { private set; get; }

            //排名名称 MODE_REMOTESTORE_TITLE1
            public string strRankName { private set; get; }
            //数值名称 TXT_point
            public string strRankValueName { private set; get; }
            //跳转按钮名称  MODE_REMOTESTORE_4
            public string strJumpBtnName { private set; get; }
            //需要跳转的信息
            public string JumpInfo { private set; get; }
            //收件箱标题名称 MODE_REMOTESTORE_16
            public string strRankWindowTitleName { private set; get; }
            //收件箱数值名称 TXT_point
            public string strRankWindowValueName { private set; get; }
            //自身当前排名等级
            public int SelfRankLevel { private set; get; }
            //自身的数值排名
            public int SelftRankVlaue { private set; get; }
            //道具奖励id串 格式 id:num,id:num
            public string strRankShowItems { private set; get; }
        }
        #endregion
        #region    群购活动
        public class CSingleGroupInfo
        {
            private List<KeyValuePair<int, int>> ltSaleInfo;

            public void SetupInfo(message.GroupBuyInfo _info)
            {
                if (_info.data!=null)
                {
                    GroupBuyId=_info.data.id;
                    nShopItemIconId = _info.data.icon.ToString();
                    nShopItemName = StringByCurLanguage.GetCurLanguageStr(_info.data.name);
                    nQuality = _info.data.quality;
                    string [] price=_info.data.initialParice.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    if (price.Length!=0)
                    {
                        string[] _single = price[0].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                        if (_single.Length > 1)
                        {
                            nCurrencyId = int.Parse(_single[0]);
                            nOldPrice = int.Parse(_single[1]);
                        }
                    }

                    PraseSaleInfo(_info.data.discountParam);
                    nSelfTopBuyCount = _info.data.maxPurchase;
                    nShopTotalNum = _info.data.maxGiftBags;
                    if (ltItems==null)
                    {
                        ltItems = new List<IdAndIntValue>();
                    }
                    else
                    {
                        ltItems.Clear();
                    }
                    if (!string.IsNullOrEmpty(_info.data.reward))
                    {
                        string[] _showArr=_info.data.reward.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                        foreach(var item in _showArr)
                        {
                            string[] _single = item.Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                            if (_single.Length > 1)
                            {
                                IdAndIntValue tempiteminfo = new IdAndIntValue();
                                int.TryParse(_single[0], out tempiteminfo.nID);//不检测错误:配置出错更改配置
                                int.TryParse(_single[1], out tempiteminfo.nValue);//不检测错误:配置出错更改配置
                                ltItems.Add(tempiteminfo);
                            }
                        }
                    }
                }
                else
                {
                    BLog.E(this, "JMN:没有 data");
                }
                if (_info.playerData!=null)
                {
                    nHadBounghtAllNum = _info.playerData.totalBuy;
                    GetCurSaleInfo(nHadBounghtAllNum);
                    nNowPrice = _info.playerData.nowPrice;
                    nSelfHadBounghCount = _info.playerData.playerBuy;
                }
                else
                {
                    BLog.E(this, "JMN:没有 playerData");
                }
                //计算剩余数量
                if (nShopTotalNum == -1)
                {
                    nLeftGoodsNum = -1;
                }
                else
                {
                    nLeftGoodsNum = nShopTotalNum - nHadBounghtAllNum;
                    if (nLeftGoodsNum < 0)
                    {
                        nLeftGoodsNum = 0;
                    }

                }
            }

            public void UpdateInfo(CUpdateGroupInfo _info)
            {
                if (_info.GroupId == GroupBuyId)
                {
                    nHadBounghtAllNum = _info.totalBuy;
                    nSelfHadBounghCount = _info.playerBuy;
                    nNowPrice = _info.nowPrice;
                    if (nShopTotalNum != -1)
                    {
                        nLeftGoodsNum = nShopTotalNum - nHadBounghtAllNum;
                        if (nLeftGoodsNum < 0)
                        {
                            nLeftGoodsNum = 0;
                        }
                    }
                    GetCurSaleInfo(nHadBounghtAllNum);
                }
            }

            /// <summary>
            /// 解析产品服务器折扣信息
            /// </summary>
            /// <param name="_str"></param>
            private void PraseSaleInfo(string _str)
            {
                if (!string.IsNullOrEmpty(_str))
                {
                    if (ltSaleInfo==null)
                    {
                        ltSaleInfo = new List<KeyValuePair<int, int>>();
                    }else
                    {
                        ltSaleInfo.Clear();
                    }
                    //分割
                    var arrInfo = _str.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    foreach (var item in arrInfo)
                    {
                        var arrData=item.Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                        //处理
                        if (arrData.Length>1)
                        {
                            int nKey = 0;
                            int nValue = 0;
                            int.TryParse(arrData[0], out nKey);
                            int.TryParse(arrData[1], out nValue);
                            KeyValuePair<int, int> temppair = new KeyValuePair<int, int>(nKey, nValue);
                            ltSaleInfo.Add(temppair);
                        }
                        
                    }
                    //排序
                    ltSaleInfo.Sort((KeyValuePair<int, int> x, KeyValuePair<int, int> y) =>{ return x.Key - y.Key; });
                }
                else if (ltSaleInfo != null)
                {
                    ltSaleInfo.Clear();
                }
                

            }

            /// <summary>
            /// 得到当前折扣信息
            /// </summary>
            /// <param name="_bugnum"></param>
            public void GetCurSaleInfo(int _bugnum)
            {
                KeyValuePair<int, int> t_curSale = new KeyValuePair<int, int>();
                KeyValuePair<int, int> t_nextSale = new KeyValuePair<int, int>();
                if (ltSaleInfo != null)
                {
                    for (int i = 0; i < ltSaleInfo.Count; i++)
                    {
                        if (_bugnum >= ltSaleInfo[i].Key)
                        {
                            t_curSale = ltSaleInfo[i];
                        }
                        else
                        {
                            t_nextSale = ltSaleInfo[i];
                            break;
                        }

                    }
                    if (ltSaleInfo.Count > 0 && t_curSale.Key == ltSaleInfo[ltSaleInfo.Count - 1].Key)
                    {
                        t_nextSale = t_curSale;
                    }
                    nCurSale = t_curSale.Value;
                    nNextBuyNum = t_nextSale.Key - _bugnum;
                    if (nNextBuyNum < 0)
                    {
                        nNextBuyNum = 0;
                    }
                    nNextSale = t_nextSale.Value;

                }
            }

            //商店系统组id 需要配置给客户端
            public int GroupBuyId { private set; get; }
            //商品Icon资源id
            public string nShopItemIconId { private set; get; }
            public int nQuality { private set; get; }
            //商品名称
            public string nShopItemName { private set; get; }
            //货币资源类型
            public int nCurrencyId { private set; get; }
            //商品单价原价
            public int nOldPrice { private set; get; }
            //商品期初单价
            public int nNowPrice { private set; get; }
            //个人最多购买数量
            public int nSelfTopBuyCount { private set; get; }
            //个人已经购买数量
            public int nSelfHadBounghCount { private set; get; }
            //商品总量 -1 代表不限
            public int nShopTotalNum { private set; get; }
            //当前全服已经购买数量
            public int nHadBounghtAllNum { private set; get; }
            //距离下次降价还差几件商品
            public int nNextBuyNum { private set; get; }
            //当前折扣
            public int nCurSale { private set; get; }
            //下次折扣
            public int nNextSale { private set; get; }
            //剩余数量 剩余数量=商品总量-当前全服购买数量 -1 代表不限
            public int nLeftGoodsNum { private set; get; }
            //点击查看的物品归属信息
            public List<IdAndIntValue> ltItems { private set; get; }
        }


        public class CUpdateGroupInfo
        {
            public int GroupId;
            public int totalBuy=1;
            public int playerBuy=2;
            public int nowPrice=3;
        }


        #endregion


        #region 0元购
        /////////////////////////////////////////////////////////
        public class CZeroBuyData
        {
            private string sItemName;
            private string sModel;
            private string sPrice;

            public CZeroBuyData(message.TempleZeroBuyData _data)
            {
                nId = _data.dataId;
                sItemName = _data.Display_name;
                sModel = _data.model_ID;
                sPrice = _data.price;
                nGSShow = _data.plusGS;
                nBackMoneyNum = _data.backmoney;
                IsHaveBought = _data.isbought;
                LeftDayToGet = _data.leftDay;
                nOpenServerDay = _data.openServerDay;
                ltReceiveList = _data.rewardDay;
                if (_data.rewardItem != null)
                {
                    if (ShowIteminfo == null)
                    {
                        ShowIteminfo = new IdAndIntValue();
                    }
                    ShowIteminfo.nID = _data.rewardItem.itemId;
                    ShowIteminfo.nValue = _data.rewardItem.itemNum;
                }

            }

            public void ChangeBoughtState(int _daytoget)
            {
                IsHaveBought = true;
                LeftDayToGet = _daytoget;
            }

            //返回设置成功
            public void ChangeReceiveItemState(int openServerDay, List<int> rewardDay, IdAndIntValue rewardItem)
            {
                nOpenServerDay = openServerDay;
                ltReceiveList = rewardDay;
                if (rewardItem != null)
                {
                    if (ShowIteminfo == null)
                    {
                        ShowIteminfo = new IdAndIntValue();
                    }
                    ShowIteminfo.nID = rewardItem.nID;
                    ShowIteminfo.nValue = rewardItem.nValue;
                }
            }




            //0元购活动id
            public int nId { private set; get; }
            //界面展示的物品
            public KeyValuePair<int, int> GetShowPrice()
            {
                if (!string.IsNullOrEmpty(sPrice))
                {
                    string[] _showArr = sPrice.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries)[0].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    if (_showArr.Length >= 2)
                    {
                        int itemId;
                        int itemNum;
                        int.TryParse(_showArr[0], out itemId);
                        int.TryParse(_showArr[1], out itemNum);
                        return new KeyValuePair<int, int>(itemId, itemNum);
                    }
                }
                return new  KeyValuePair<int, int>(0,0);


            }


            //战力提升人数
            public int nGSShow { get; private set; }
            //返还的物品数量
            public int nBackMoneyNum { get; private set; }
            //是否已经购买
            public bool IsHaveBought { get; private set; }
            //如果未购买表示距离可领取还剩多少天，如果购买则为领取第几天
            public int LeftDayToGet { get; private set; }

            public int nOpenServerDay { set; get; }
            //可以领取到的数据列表
            public List<int> ltReceiveList { get; set; }

            public IdAndIntValue ShowIteminfo { set; get; }

            /// <summary>
            /// 根据职业和性别获取相对应的展示名字
            /// </summary>
            /// <param name="_career"></param>
            /// <param name="_sex"></param>
            /// <param name="_showType">0表示普通展示1表示地图展示</param>
            /// <returns></returns>
            public int GetShowResourceIDByCareerSex(int _career, E_Sex _sex, ref int _showType, ref int _modeltype)
            {
                int tempmodelid=0;
                if (!String.IsNullOrEmpty(sModel) && !int.TryParse(sModel, out tempmodelid))
                {
                    string[] arrPriceType = sModel.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    foreach (var item in arrPriceType)
                    {
                        string[] arrsingle = item.Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                        if (arrsingle.Length >= 3)
                        {
                            if (!int.TryParse(arrsingle[0], out _showType))
                            {
                                continue;
                            }
                            if (!int.TryParse(arrsingle[1], out _modeltype))
                            {
                                continue;
                            }
                            switch (_modeltype)
                            {
                                case 1:
                                    int nSex = 0;
                                    if (!int.TryParse(arrsingle[2], out nSex) || (int)_sex != nSex)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        if (arrsingle.Length > 3)
                                        {
                                            int.TryParse(arrsingle[3], out tempmodelid);
                                        }
                                        else
                                        {
                                            LiteCommon.BLog.E(this, "JMN:不符合配置需求");
                                        }

                                        return tempmodelid;
                                    }
                                case 2:
                                    int nCare = 0;
                                    if (!int.TryParse(arrsingle[2], out nCare) || _career != nCare)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        if (arrsingle.Length > 3)
                                        {
                                            int.TryParse(arrsingle[3], out tempmodelid);
                                        }
                                        else
                                        {
                                            LiteCommon.BLog.E(this, "JMN:不符合配置需求");
                                        }

                                        return tempmodelid;
                                    }
                                case 3:
                                case 4:
                                    {
                                        int.TryParse(arrsingle[2], out tempmodelid);
                                        return tempmodelid;
                                    }
                                default:
                                    continue;
                            }
                        }
                        else
                        {
                            LiteCommon.BLog.E(this, "JMN:不符合配置需求");
                        }

                    }
                }
                return tempmodelid;
            }

            /// <summary>
            /// 根据职业和性别获取相对应的展示名字
            /// </summary>
            /// <param name="_career"></param>
            /// <param name="_sex"></param>
            /// <returns></returns>
            public int GetShowNameIDByCareerSex(int _career, E_Sex _sex)
            {
                int i = 0;
                if (!String.IsNullOrEmpty(sItemName) && !int.TryParse(sItemName, out i))
                {
                    string[] _arrStrType = sItemName.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    foreach (var item in _arrStrType)
                    {
                        var t_arritem = item.Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                        if (t_arritem.Length >= 2)
                        {
                            int nmodeltype;
                            if (!int.TryParse(t_arritem[0], out nmodeltype))
                            {
                                continue;
                            }

                            switch (nmodeltype)
                            {
                                case 1:
                                    int nSex;
                                    if (!int.TryParse(t_arritem[1], out nSex) || (int)_sex != nSex)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        if (t_arritem.Length > 2)
                                        {
                                          int.TryParse(t_arritem[2], out i);
                                        }
                                        else
                                        {
                                            LiteCommon.BLog.E(this, "JMN:不符合配置需求");
                                        }
                                        return i;
                                    }
                                case 2:
                                    int p_career;
                                    if (!int.TryParse(t_arritem[1], out p_career) || _career != p_career)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        if (t_arritem.Length > 2)
                                        {
                                            int.TryParse(t_arritem[2], out i);
                                        }
                                        else
                                        {
                                            LiteCommon.BLog.E(this, "JMN:不符合配置需求");
                                        }
                                        return i;
                                    }
                                case 3:
                                case 4:
                                    {
                                        int.TryParse(t_arritem[1], out i); 
                                        return i;
                                    }
                                default:
                                    continue;
                            }
                        }
                        else
                        {
                            LiteCommon.BLog.E(this, "JMN:不符合配置需求");
                        }
                        
                    }
                }
                return i;
            }
        }

        public class CZeroBuyInfo
        {
            public CZeroBuyInfo(message.SZeroBuyInfo2012 _msg)
            {
                arrData = new CZeroBuyData[_msg.datas.Count];
                for (int i = 0; i < _msg.datas.Count; i++)
                {
                    arrData[i] = new CZeroBuyData(_msg.datas[i]);
                }
                LeftMSTime = _msg.leftMSTime;
            }
            ////数据内容
            public CZeroBuyData[] arrData { private set; get; }
            public long LeftMSTime { private set; get; }
            public void UpateLeftTime()
            {
                LeftMSTime -= 30000;
            }

        }
        #endregion

        #region 转蛋


        /// <summary>
        /// 单个转蛋框
        /// </summary>
        public class CBoxChainInfo
        {
            public CBoxChainInfo(message.SBoxChainMainMsg2031 _msg)
            {
                bRefreshChainUI = true;
                SetMsgData(_msg);
            }

            public void SetMsgData(message.SBoxChainMainMsg2031 _msg)
            {
                CurSelectBoxId = _msg.boxChain;
                bRefreshChainUI = !IsListEqual(BoxChainId, _msg.chain);
                BoxChainId = _msg.chain;

                highest_reward = _msg.highestReward;
                highest_show_prize = _msg.specialShowPrize;
                show_prize = _msg.showPrize;
                show_special_prize = _msg.showSpecialPrize;
                ShowPlusChanceStartTime = _msg.startTime;
                ShowPlusChanceEndTime = _msg.endTime;
                special_reward = _msg.specialReward;
                SpecailChance = _msg.specialRewardProbability;
                SpecailChancePlus = _msg.additionalProbability;
                special_reward_txt = _msg.specialRewardTxt;
                sCostIteminfo = _msg.consumptionItembase;
                sShowModel = _msg.displayModel;
            }

            private bool IsListEqual(List<int> _lt1, List<int> _lt2)
            {
                if(_lt1 == _lt2)
                {
                    return true;
                }
                if(_lt1 == null && _lt2 == null)
                {
                    return true;
                }
                if(_lt1  == null ||_lt2 == null)
                {
                    return false;
                }
                if(_lt1.Count() != _lt2.Count())
                {
                    return false;
                }
                for (int i = 0; i < _lt1.Count;i++)
                {
                    if(_lt1[i] != _lt2[i])
                    {
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// 需要刷新UI 刷新相关功能(换框了or第一次建立)
            /// </summary>
            public bool bRefreshChainUI { private set; get; }

            /// <summary>
            /// 所有转蛋框的表格id
            /// </summary>
            public List<int> BoxChainId;
            /// <summary>
            /// 当前展示的转蛋框id
            /// </summary>
            public int CurSelectBoxId { private set; get; }

            public KeyValuePair<int, int> highestAwardItemInfo
            {
                get
                {
                    KeyValuePair<int, int> temp = new KeyValuePair<int, int>(0, 0);
                    //1:1:5000
                    if (highest_reward!="0")
                    {
                        temp = PraseStandIntKeyAndIntValue(highest_reward.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries)[0]);
                    }

                    //1:1#4999,2:1#5000//性别:1 男 2女:1#4999
                    if (highest_show_prize!="0" && CGameMaster.Instance.MoudlePlay.RoleInfo != null)
                    {
                        int nsubtype = 0;//不使用
                        int itemresouceId = GetIDByCareerSex(highest_show_prize, CGameMaster.Instance.MoudlePlay.RoleInfo.JobID, CGameMaster.Instance.MoudlePlay.RoleInfo.Sex, ref nsubtype);
                        temp = new KeyValuePair<int, int>(itemresouceId, temp.Value);
                    }
                    return temp;

                }
            }


            public List<KeyValuePair<int, int>> LtShowItem
            {
                get
                {
                    List<KeyValuePair<int, int>> ltItems = new List<KeyValuePair<int, int>>();


                    Dictionary<int, int> tempdiczhiding = null;
                    if (!string.IsNullOrEmpty(show_special_prize) && show_special_prize != "0")
                    {
                        //2:1#a1852;2#a1864|1:1#a1852;2#a1968|13#a1852;2#a1865|16#a1852;2#a1865|18#a1852;2#a1864|19#a1852;2#a1864|20#a1852;2#a1864|21#a1852;2#a1864|22#a1852;2#a1864|24#a1852;2#a1864|25#a1852;2#a1864|27#a1852;2#a1964
                        tempdiczhiding = new Dictionary<int, int>();
                        string[] arrSetP = show_special_prize.Split("|".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                        foreach (var item in arrSetP)
                        {
                            string[] arrp = item.Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                            int nPosInde = 0;
                            if (int.TryParse(arrp[0], out nPosInde))
                            {
                                //0:物品 1:男 2：女
                                int _nsubtype = 0;//显示类型
                                int itemresouceId = GetIDByCareerSex(arrp[1], CGameMaster.Instance.MoudlePlay.RoleInfo.JobID, CGameMaster.Instance.MoudlePlay.RoleInfo.Sex, ref _nsubtype);

                                if (!tempdiczhiding.ContainsKey(nPosInde))
                                {
                                    tempdiczhiding.Add(nPosInde, itemresouceId);
                                }
                                else
                                {
                                    LiteCommon.BLog.E(this, "JMN:重复位置替换" + nPosInde);
                                }
                            }
                        }

                    }


                    if (!string.IsNullOrEmpty(show_prize))
                    {
                        string[] arrinfo = show_prize.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < arrinfo.Length; i++)
                        {
                            KeyValuePair<int, int> tempPrice = PraseStandIntKeyAndIntValue(arrinfo[i]);
                            if (tempdiczhiding != null)
                            {
                                if (tempdiczhiding.ContainsKey(i))
                                {
                                    tempPrice = new KeyValuePair<int, int>(tempdiczhiding[i], tempPrice.Value);//替换
                                }
                            }

                            ltItems.Add(tempPrice);
                        }
                    }

                    return ltItems;
                }
            }

            string highest_reward;
            string highest_show_prize;
            string show_prize;
            string show_special_prize;



            public bool bShowSpecailPlusChance
            {
                get
                {
                    DateTime starttime;
                    DateTime endtime;
                    if (!string.IsNullOrEmpty(ShowPlusChanceEndTime) && !string.IsNullOrEmpty(ShowPlusChanceStartTime) && DateTime.TryParse(ShowPlusChanceStartTime, out starttime) && DateTime.TryParse(ShowPlusChanceEndTime, out endtime))
                    {
                        DateTime curtime = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
                        if (curtime >= starttime && curtime <= endtime)
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
            public KeyValuePair<int, int> SpecialReward
            {
                get
                {
                    if(!string.IsNullOrEmpty(special_reward) && special_reward != "0")
                    {
                        return PraseStandIntKeyAndIntValue(special_reward.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries)[0]);
                    }
                    return new KeyValuePair<int, int>(0, 0);
                    

                }
            }
            string ShowPlusChanceStartTime;
            string ShowPlusChanceEndTime;
            string special_reward;
            public int SpecailChance { private set;get; }
            public int SpecailChancePlus { private set; get; }
            public string special_reward_txt { private set; get; }

            string sCostIteminfo;//消耗类型${1:3:1}或者0
            /// <summary>
            /// 消耗物品信息
            /// </summary>
            public KeyValuePair<int, int> CostItemInfo
            {
                get
                {
                    if (!string.IsNullOrEmpty(sCostIteminfo))
                    {
                        return PraseStandIntKeyAndIntValue(sCostIteminfo.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries)[0]);
                    }
                    return new KeyValuePair<int, int>(0, 0);

                }
            }

            string sShowModel;//模型显示0 or 物品1:3:2男 or 职业 4 or 性别显示 2:1#男2女
            public int GetModelID(ref int _subtype)
            {
                return GetIDByCareerSex(sShowModel, CGameMaster.Instance.MoudlePlay.RoleInfo.JobID, CGameMaster.Instance.MoudlePlay.RoleInfo.Sex, ref _subtype);
            }
            /// <summary>
            /// 解析职业性别信息
            /// </summary>
            /// <param name="_str"></param>
            /// <param name="_career"></param>
            /// <param name="_sex"></param>
            /// <returns></returns>
            private int GetIDByCareerSex(string _str, int _career, E_Sex _sex, ref int _subtype)
            {
                int itemresouceId = 0;
                if (!string.IsNullOrEmpty(_str))
                {
                    string[] arrinfo = _str.Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    ////2:1#男2女
                    if (arrinfo.Length >= 2)
                    {
                        if (!int.TryParse(arrinfo[0], out _subtype))
                        {
                            return itemresouceId;
                        }


                        string[] realShowModelInfo = arrinfo[1].Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                        if (_subtype == 1)
                        {
                            for (int i = 0; i < realShowModelInfo.Length; i++)
                            {
                                string[] arrSelfType = realShowModelInfo[i].Split("#".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                                for (int j = 0; j < arrSelfType.Length; j++)
                                {
                                    int nSex = 0;
                                    if (!int.TryParse(arrSelfType[0], out nSex))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        if ((int)_sex == nSex)
                                        {
                                            int.TryParse(arrSelfType[1], out itemresouceId);
                                            return itemresouceId;
                                        }
                                    }
                                }
                            }

                        }
                        else if (_subtype == 2)
                        {
                            for (int i = 0; i < realShowModelInfo.Length; i++)
                            {
                                string[] arrSelfType = realShowModelInfo[i].Split("#".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                                for (int j = 0; j < arrSelfType.Length; j++)
                                {
                                    int nCare=0;
                                    if (!int.TryParse(arrSelfType[0], out nCare))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        if (nCare == _career)
                                        { 
                                            int.TryParse(arrSelfType[1], out itemresouceId);
                                            return itemresouceId;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            int.TryParse(realShowModelInfo[0], out itemresouceId);
                            return itemresouceId;
                        }
                    }
                }
                return itemresouceId;
            }


        }

        #endregion


        //////////////////////////////////////////////庆典礼包开始
        /// <summary>
        /// 庆典礼包
        /// </summary>
        public class CCelebrationGiftInfo
        {
            private List<message.IntIntKeyVal> m_ltGift;
            /// <summary>
            /// 消耗礼包数量list（消耗item1数量：最大系数 ，消耗item2数量：最大系数）
            /// </summary>
            public List<message.IntIntKeyVal> LtGift { get { return m_ltGift; } }
            /// <summary>
            /// 0:砸蛋结束不可活动1：开放中2：不可领取
            /// </summary>
            public int State { get { return m_state; } }
            private int m_state = -1;
            public CCelebrationGiftInfo(message.Cele1Info info)
            {
                SetInfo(info);
            }
            public CCelebrationGiftInfo()
            {

            }


            /// <summary>
            /// 设置单个庆典活动数据
            /// </summary>
            /// <param name="info"></param>
            public void SetInfo(message.Cele1Info info)
            {
                if (info == null)
                {
                    BLog.E("cele:下行cele1info为空");
                    return;
                }
                m_ltGift = ParseData(info.kv);
                m_state = info.state;
            }

            /// <summary>
            /// 设置红点
            /// </summary>
            public bool SetRedPointState()
            {
                if (State == 1)
                {
                    return true;
                }
                return false;
            }
            /// <summary>
            /// 解析数据
            /// </summary>
            /// <param name="data">消耗礼包数据分解</param>
            /// <returns></returns>
            private List<message.IntIntKeyVal> ParseData(string data)
            {
                string[] temp = data.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                List<message.IntIntKeyVal> ltkeyVal=new List<message.IntIntKeyVal>();
                for (int i = 0; i < temp.Length; i++)
                {
                    string[] ltkey = temp[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                    if (ltkey.Length < 2)
                    {
                        BLog.E("庆典礼包数据解析失败 " + data+this);
                        continue;
                    }
                    int key = int.Parse(ltkey[0]);
                    int value = int.Parse(ltkey[1]);
                    ltkeyVal.Add(new message.IntIntKeyVal(){key = key, value = value});
                }
                return ltkeyVal;
            }
        }
        //////////////////////////////////////////////庆典礼包结束


        //////////////////////////////////////////////庆典烟花开始
        /// <summary>
        /// 庆典烟花
        /// </summary>
        public class CCelebrationRevelryInfo
        {
            private List<int> m_ltOutputProp;
            /// <summary>
            /// 产出道具信息（产出item1数量：ratio，产出item2：ratio）
            /// </summary>
            public List<int> LtOutputProp { get { return m_ltOutputProp; } }
            private int m_itemId = -1;
            /// <summary>
            /// 货币id
            /// </summary>
            public int ItemId { get { return m_itemId; } }
            private List<string> m_ltgetPropLog;
            /// <summary>
            /// 产出道具日志
            /// </summary>
            public List<string> LtGetPropLog
            {
                get
                {
                    return m_ltgetPropLog;
                }
            }
            private string m_modelId;
            /// <summary>
            /// 模型资源ID
            /// </summary>
            public string ModelId
            {
                get
                {
                    return m_modelId;
                }
            }
            private int m_price;
            /// <summary>
            /// 活动结束后未点燃烟花的退还金额
            /// </summary>
            public int Price
            {
                get
                {
                    return m_price;
                }
            }
            private string m_modelName;
            /// <summary>
            /// 模型名称
            /// </summary>
            public string ModelName
            {
                get
                {
                    return m_modelName;
                }
            }
            public CCelebrationRevelryInfo(message.Cele2Info info)
            {
                SetInfo(info);
            }
            public CCelebrationRevelryInfo()
            {
            }

            /// <summary>
            /// 设置单个庆典活动数据
            /// </summary>
            /// <param name="info"></param>
            public void SetInfo(message.Cele2Info info)
            {
                if (info == null)
                {
                    BLog.E("cele:下行cele2info为空");
                    return;
                }
                m_ltOutputProp = ParseData(info.kv);
                m_itemId = info.itemId;
                if (info.log != null)
                {
                    info.log.Reverse();
                }
                m_ltgetPropLog = info.log;
                m_modelId = info.modelId;
                m_price = info.price;
                m_modelName = info.modelName;
            }
            /// <summary>
            /// 解析数据
            /// </summary>
            /// <param name="data">数据</param>
            /// <returns></returns>
            private List<int> ParseData(string data)
            {
                string[] temp = data.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                List<int> ltkeyVal=new List<int>();
                if (temp.Length < 1)
                {
                    BLog.E("烟花庆典数据解析失败 " + data+this);
                }
                for (int i = 0; i < temp.Length; i++)
                {
                    ltkeyVal.Add(int.Parse(temp[i]));
                }
                return ltkeyVal;
            }

        }
        //////////////////////////////////////////////庆典烟花结束

        //////////////////////////////////////////////庆典限购开始
        /// <summary>
        /// 庆典限购
        /// </summary>
        public class CCelebrationPurchaseLimitationInfo
        {
            private int m_purchaseLimitProp;
            /// <summary>
            /// 限购物品id
            /// </summary>
            public int PurchaseLimitProp { get { return m_purchaseLimitProp; } }
            private float m_price;
            /// <summary>
            /// 限购价格
            /// </summary>
            public float Price { get { return m_price; } }
            private float m_originalPrice;
            /// <summary>
            /// 原价，过期不可购买时显示
            /// </summary>
            public float OriginalPrice { get { return m_originalPrice; } }
            private int m_state = -1;
            /// <summary>
            /// 0:砸蛋活动结束1：开放中2：不可购买
            /// </summary>
            public int State { get { return m_state; } }
            private int m_rechargeId = -1;
            /// <summary>
            /// 充值类型ID
            /// </summary>
            public int RechargeId { get { return m_rechargeId; } }
            public CCelebrationPurchaseLimitationInfo(message.Cele3Info info)
            {
                SetInfo(info);
            }
            public CCelebrationPurchaseLimitationInfo()
            {
            }

            /// <summary>
            /// 设置单个庆典活动数据
            /// </summary>
            /// <param name="info"></param>
            public void SetInfo(message.Cele3Info info)
            {
                if (info == null)
                {
                    BLog.E("cele:下行cele3info为空");
                    return;
                }
                m_purchaseLimitProp = info.item;
                m_price = info.price;
                m_state = info.state;
                m_originalPrice = info.originalPrice;
                m_rechargeId = info.rechargeId;
            }
        }

        public class CCelebrationAccumulativePurchaseInfo
        {
            private List<message.CeleRechargeInfo> m_ltCeleRechargeInfo;
            public List<message.CeleRechargeInfo> LtCeleRechargeInfo { get { return m_ltCeleRechargeInfo; } }
            public CCelebrationAccumulativePurchaseInfo(message.Cele4Info info)
            {
                SetInfo(info);
            }
            public CCelebrationAccumulativePurchaseInfo()
            {
            }
            /// <summary>
            /// 设置单个庆典活动数据
            /// </summary>
            /// <param name="info"></param>
            public void SetInfo(message.Cele4Info info)
            {
                if (info == null)
                {
                    BLog.E("cele:下行cele4info为空");
                    return;
                }
                m_ltCeleRechargeInfo = info.infos;
                m_ltCeleRechargeInfo.Sort((message.CeleRechargeInfo info1, message.CeleRechargeInfo info2) => { return info1.sort.CompareTo(info2.sort); });
            }
            /// <summary>
            /// 设置红点
            /// </summary>
            public bool SetRedPointState()
            {
                if(LtCeleRechargeInfo == null)
                {
                    return false;
                }
                for (int i = 0; i < LtCeleRechargeInfo.Count;i++)
                {
                    if(LtCeleRechargeInfo[i].canGet == 1)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public partial class CCelebrationGradeInfo
        {
            private int m_currGrade = -1;
            /// <summary>
            /// 玩家当前获得的进宝币数量
            /// </summary>
            public int CurrGrade { get { return m_currGrade; } }

            private List<message.Cele5TaskInfo> m_ltCeleTaskInfo;
            public List<message.Cele5TaskInfo> LtCeleTaskInfo { get { return m_ltCeleTaskInfo; } }

            private List<message.Cele5ConfigInfo> m_ltCeleConfigInfo;
            public List<message.Cele5ConfigInfo> LtCeleConfigInfo { get { return m_ltCeleConfigInfo; } }

            public CCelebrationGradeInfo(message.Cele5Info info)
            {
                SetInfo(info);
            }
            public CCelebrationGradeInfo()
            {
            }
        }
        //////////////////////////////////////////////庆典限购结束
    }
}
