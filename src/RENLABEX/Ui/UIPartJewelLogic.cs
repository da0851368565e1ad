/*
 * Drives the equipment jewel screen, covering part selection, jewel inlay and removal,
 * dragon-devour unlock, devouring and in-equipment combining. Open loads the prefabs, fills
 * AllPartsDatas from the part config table and asks the server for every position's inlay info.
 * InitLogic then registers the four reply handlers, which Close unregisters, rebuilds the
 * owned-jewel list and picks the selected equipment. Each Send/Up method posts a request through
 * ATPackage. The matching reply handler updates the shared CEquipItemCell data, rebuilds
 * BagAllJewel, recomputes the jewel red point and then raises the delegate or Action the view
 * listens to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Data;
using RENLABEX.Net;
using message;
using LiteExtra;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 装备界面通用配置逻辑，包含部件选择，宝石镶嵌/替换/拆卸
    /// </summary>
    public class UIPartJewelLogic : UiFrameViewLogic
    {
        const string strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_JewelSystemWindow/ui_Jewel_SystemWindow_New.prefab";
        /// <summary>
        /// 部件预制件
        /// </summary>
        public const string strCommonItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_JewelSystemWindow/JewelSystemWindow_BottomModel.prefab";
        /// <summary>
        /// Jewel模型
        /// </summary>
        public const string strJewelItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_JewelSystemWindow/JewelSystemWindow_RightModel.prefab";
        /// <summary>
        /// 龙魂熔炉模型
        /// </summary>
        public const string strJewelDevourItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_JewelSystemWindow/Jewel_SystemWindow_Fuse_Model.prefab";
        /// <summary>
        /// 道具栏模型
        /// </summary>
        public const string strJewelPropItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_JewelSystemWindow/Jewel_SystemWindow_Fuse_Lable_Model.prefab";

        /// <summary>
        /// Called by RefreshSelectPart after it has reselected the equipment cell.
        /// </summary>
        public delegate void RefreshSelectPartDataHandle();
        public delegate void RefreshSelectPartHandle(int nIndex);
        /// <summary>
        /// holeId here is the zero-based hole index, which is the server's holeId minus 1.
        /// isJewelDown is true after an inlay reply and false after a removal reply.
        /// </summary>
        public delegate void RefreshUIHandle(int holeId, bool isJewelDown);

        private CMoudlePlay m_aMoudlePlay;
        private JewelConfigData m_CurrentConfigData;                        //当前装备的镶嵌配置数据
        /// <summary>
        /// Stays null when the selected equipment's DragonDevourLevel has no config entry, so
        /// bIsDragonShow and the devour checks depend on that lookup.
        /// </summary>
        private JewelDragonDevourData m_CurrentDevourData;                  //当前装备的龙魂吞噬等级配置数据
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        /// <summary>
        /// Holds one JewelData per distinct jewel model found in the bag, grouped by JewelType with
        /// each group ordered from highest level down. GetJewelData assigns a new list here, so a
        /// reference taken before a rebuild is not the current list.
        /// </summary>
        public List<JewelData> BagAllJewel = new List<JewelData>();             //背包里的所有宝石数据
        /// <summary>
        /// Filled in config dictionary order each time Open runs. InitLogic uses nPar1 as an index
        /// into it to choose the starting part.
        /// </summary>
        public List<JewelConfigData> AllPartsDatas = new List<JewelConfigData>();   //所有装备部件数据
        /// <summary>
        /// Sent unchanged as holeId by InlayJewelUpMsg and RemoveJewelUpMsg. The reply handlers
        /// treat holeId as one-based, with hole N stored at InlayPosInfo index N - 1.
        /// </summary>
        public int PositionId;                                         //当前选择孔位

        /// <summary>
        /// RefreshSelectPart always passes 1.
        /// </summary>
        public RefreshSelectPartHandle RefreshSelectState;                              //刷新选中部件状态         
        public RefreshSelectPartDataHandle RefreshSelectPartData;                       //選中后刷新当前选中部件数据  
        /// <summary>
        /// Invoked only by the inlay and removal reply handlers, after CurrentServerData and
        /// BagAllJewel have been updated.
        /// </summary>
        public RefreshUIHandle RefreshUIInfo;                                           //刷新部件数据

        /// <summary>
        /// Used as the AllPartsDatas index that picks the equipment shown first, and falls back to
        /// 0 when the parameters cannot be read.
        /// </summary>
        public int nPar1;                                              //通过界面传过来的参数，第一个参数
        public int nPar2;                                              //通过界面传过来的参数，第二个参数
        /// <summary>
        /// Raised with the position id after a successful dragon-devour unlock reply, once the
        /// cell, red point and devour config have been refreshed.
        /// </summary>
        public Action<int> EventDragonDevourFusion;
        /// <summary>
        /// Raised with the position id after a successful devour reply, once the level, exp, jewel
        /// list and devour config have been refreshed.
        /// </summary>
        public Action<int> EventDevourJewel;
        /// <summary>
        /// Raised from ReSetRedPosition only when every equipment's holes are full and no equipment
        /// cell has already flagged a red point.
        /// </summary>
        public Action EventCheckJewelThatInEquipCanCombine;

        IEnumerator<JewelData> m_enuInfo;	// 由于GetJewelData方法只在 GetAllOwnJewel方法被调用过，都是属于同一线程，多存一个变量用于共用
        /// <summary>
        /// All item, notice, message-box, red-point and network access in this class goes through
        /// the stored module.
        /// </summary>
        public UIPartJewelLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// 龙魂熔炉系统是否开放
        /// </summary>
        public bool IsOpenDragonDevourSystem
        {
            // Evaluated on every read, so a change in unlock state takes effect at once for both
            // devour requests and the red-point pass.
            get { return MoudlePlay.CheckUiOpenState(E_UIForType.Ui_JewelDragonDevour, -1, -1); }
        }

        /// <summary>
        /// 当前装备的服务器数据
        /// </summary>
        public CEquipItemCell CurrentServerData { get; set; }

        /// <summary>
        /// 当前装备的镶嵌配置数据
        /// </summary>
        public JewelConfigData CurrentConfigData
        {
            get { return m_CurrentConfigData; }
            set { m_CurrentConfigData = value; }
        }

        /// <summary>
        /// 是否有(暂时在当前装备没有配龙魂熔炉数据则认为没有)
        /// </summary>
        public bool bIsDragonShow
        {
            // True only while a devour config exists for the selected equipment's current
            // DragonDevourLevel.
            get { return m_CurrentDevourData != null; }
        }

        /// <summary>
        /// 当前装备的龙魂吞噬等级配置数据
        /// </summary>
        public JewelDragonDevourData CurrentDevourData
        {
            get { return m_CurrentDevourData; }
            set { m_CurrentDevourData = value; }
        }

        /// <summary>
        /// The prefabs are registered and the part list is rebuilt before base.Open, so everything
        /// the view needs is in place when the window opens.
        /// </summary>
        public override void Open()
        {
            AddNeedResources(strDesignerPath, BomberUiLogicBase.TUiResourceType.EUi, false);
            AddNeedResources(strCommonItemPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(strJewelItemPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(strJewelDevourItemPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(strJewelPropItemPath, BomberUiLogicBase.TUiResourceType.EPanel, false);

            // InitConfigData only appends, so without this Clear every reopen would list each part
            // again.
            AllPartsDatas.Clear();
            InitConfigData();
            RequestAllPartInfoUpMsg();
            base.Open();
        }

        /// <summary>
        /// Reply handlers are registered before any state is read, so replies to requests made from
        /// the view always find this logic listening.
        /// </summary>
        public override void InitLogic()
        {
            ATPackage.Instance.RegistResponseCallback<SInlayJewelResult712>(712, InlayJewelDownMsg);
            ATPackage.Instance.RegistResponseCallback<SPutOffJewelResultMsg714>(714, RemoveJewelDownMsg);
            ATPackage.Instance.RegistResponseCallback<SDragonDevourButton2016>(2016, HandleSDragonDevourButton2016);
            ATPackage.Instance.RegistResponseCallback<SDevourGem2018>(2018, HandleSDevourGem2018);

            BagAllJewel.Clear();
            GetAllOwnJewel();
            // If Paras is missing, holds fewer than two entries or holds values that are not boxed
            // ints, the index or unboxing throws and both parameters become 0.
            try
            {
                nPar1 = (int)Paras[0];
                nPar2 = (int)Paras[1];
            }
            catch (Exception)
            {

                nPar1 = 0;
                nPar2 = 0;
            }
            // Selects the equipped cell whose PartId matches the config chosen by nPar1, or null
            // when nothing is equipped there. nPar1 must be a valid index into AllPartsDatas.
            CurrentServerData = Array.Find(MoudlePlay.ItemLogic.Equipeds, P => P.PartId == AllPartsDatas[nPar1].iId);
            if (CurrentServerData != null)
            {
                // TryGetValue leaves the field null when the id has no entry. When
                // CurrentServerData is null, neither field is touched and any earlier values
                // remain.
                AData<JewelConfigData>.Dict.TryGetValue(CurrentServerData.PartId, out m_CurrentConfigData);
                AData<JewelDragonDevourData>.Dict.TryGetValue(CurrentServerData.DragonDevourLevel, out m_CurrentDevourData);
            }
            base.InitLogic();
        }

        /// <summary>
        /// Unregisters exactly the four handlers registered in InitLogic. CurrentServerData and
        /// CurrentConfigData are kept, so they still hold the last selection when the window is
        /// next opened.
        /// </summary>
        public override void Close()
        {
            m_CurrentDevourData = null;
            ATPackage.Instance.UnregistResponseCallBack<SInlayJewelResult712>(712, InlayJewelDownMsg);
            ATPackage.Instance.UnregistResponseCallBack<SPutOffJewelResultMsg714>(714, RemoveJewelDownMsg);
            ATPackage.Instance.UnregistResponseCallBack<SDragonDevourButton2016>(2016, HandleSDragonDevourButton2016);
            ATPackage.Instance.UnregistResponseCallBack<SDevourGem2018>(2018, HandleSDevourGem2018);
            base.Close();
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_Jewel;
        }

        public override void ReconnectRefresh()
        {
            // On reconnect the parent logic is closed rather than refreshed in place.
            ParentLogic.Close();
            base.ReconnectRefresh();
        }

        #region 服务器返回
        /// <summary>
        /// 前往镶嵌界面
        /// </summary>
        void HandleSDragonDevourButton2016(SDragonDevourButton2016 msg)
        {
            // Failed replies, and replies without inlay info, change nothing and raise no event.
            if (msg.result && msg.posInlayInfo != null)
            {
                CEquipItemCell equipCell = Array.Find(MoudlePlay.ItemLogic.Equipeds, P => P.PartId == msg.posInlayInfo.posId);
                if (equipCell != null)
                {
                    equipCell.RefreshJewelServerData(msg.posInlayInfo);
                }
                // Runs after the cell has the new inlay data, so the red-point pass sees the
                // updated equipment.
                ReSetRedPosition();

                //刷新当前装备的龙魂熔炉配置数据
                if (CurrentServerData != null && CurrentServerData.PartId == msg.posInlayInfo.posId)
                {
                    AData<JewelDragonDevourData>.Dict.TryGetValue(CurrentServerData.DragonDevourLevel, out m_CurrentDevourData);
                }

                if (EventDragonDevourFusion != null)
                {
                    EventDragonDevourFusion(msg.posInlayInfo.posId);
                }
            }
        }
        
        /// <summary>
        /// On success the matching cell takes the server's new level and exp, the jewel list is
        /// rebuilt, the red point is recomputed, the devour config is reloaded for the selected
        /// part and EventDevourJewel is raised.
        /// </summary>
        void HandleSDevourGem2018(SDevourGem2018 msg)
        {
            if (msg.result)
            {
                CEquipItemCell equipCell = Array.Find(MoudlePlay.ItemLogic.Equipeds, P => P.PartId == msg.posId);
                if (equipCell != null)
                {
                    equipCell.DragonDevourLevel = msg.level;                  //刷新当前装备的龙魂熔炉等级
                    equipCell.DragonDevourExp = msg.exp;                      //刷新当前装备的龙魂熔炉经验值
                }

                // The jewel list is rebuilt before ReSetRedPosition because the red-point checks
                // read BagAllJewel.
                GetAllOwnJewel();
                ReSetRedPosition();
                //刷新当前装备的龙魂熔炉配置数据
                if (CurrentServerData != null && CurrentServerData.PartId == msg.posId)
                {
                    AData<JewelDragonDevourData>.Dict.TryGetValue(CurrentServerData.DragonDevourLevel, out m_CurrentDevourData);
                }

                if (EventDevourJewel != null)
                {
                    EventDevourJewel(msg.posId);
                }
            }
        }

        /// <summary>
        /// 镶嵌宝石返回
        /// </summary>
        void InlayJewelDownMsg(SInlayJewelResult712 vMsg)
        {
            // The update always targets CurrentServerData, so the reply must belong to the
            // currently selected equipment that InlayJewelUpMsg sent.
            if (vMsg.result)
            {
                int holeIndex = vMsg.holeId - 1;
                // Yields the existing entry for this hole, or null when the list is shorter than
                // the hole number.
                JewelPositionStructure jewelPosMsg = holeIndex < CurrentServerData.InlayPosInfo.Count ? CurrentServerData.InlayPosInfo[holeIndex] : null;

                if (jewelPosMsg == null)
                {
                    jewelPosMsg = new JewelPositionStructure(vMsg.holeId, vMsg.itemId);
                    // A slot exists but holds null, so the new entry replaces it in place.
                    if (holeIndex < CurrentServerData.InlayPosInfo.Count)
                    {
                        CurrentServerData.InlayPosInfo[holeIndex] = jewelPosMsg;
                    }
                    else
                    {
                        // Earlier holes without an entry get empty slots so hole N stays at index N - 1.
                        while (CurrentServerData.InlayPosInfo.Count < holeIndex)
                        {
                            // With Count 1 and holeId 3, holeIndex is 2. One empty slot numbered 2
                            // is added, and the new entry then lands at index 2.
                            CurrentServerData.InlayPosInfo.Add(new JewelPositionStructure(CurrentServerData.InlayPosInfo.Count + 1, 0));
                        }
                        CurrentServerData.InlayPosInfo.Add(jewelPosMsg);
                    }
                }
                else
                {
                    // The existing entry is reused. JewelData is cleared here and filled again
                    // below from the jewel table.
                    jewelPosMsg.JewelId = vMsg.itemId;
                    jewelPosMsg.JewelData = null;
                }

                JewelData jeJewelDataewelData = null;
                // Stays null when the item id is not in the jewel table. A null JewelData later
                // stops the bonus scan at this hole.
                AData<JewelData>.Dict.TryGetValue(vMsg.itemId, out jeJewelDataewelData);
                jewelPosMsg.JewelData = jeJewelDataewelData;
                BagAllJewel.Clear();
                GetAllOwnJewel();

                //刷新当前选中装备法普通能力，根据孔位镶嵌的宝石刷新界面
                CurrentServerData.CommonPropertyId = 0;
                // Starts at Int32.MaxValue so the first inlaid jewel sets it. It ends as the
                // lowest jewel level, which becomes CommonPropertyLevel.
                int currentLevel = Int32.MaxValue;
                // Maps each JewelType to the number of holes holding a jewel of that type.
                Dictionary<int, int> jewelDic = new Dictionary<int, int>();

                int nCoutToatl = 0;
                for (int i = 0; i < CurrentServerData.InlayPosInfo.Count; i++)
                {
                    if (CurrentServerData.InlayPosInfo[i].JewelId != 0)
                    {
                        nCoutToatl++;
                    }
                }
                // A common bonus is only considered when the number of holes with a jewel equals
                // the configured hole count (InlayType.Length). Otherwise CommonPropertyId stays
                // 0.
                if (nCoutToatl == CurrentConfigData.InlayType.Length)
                {
                    for (int i = 0; i < CurrentServerData.InlayPosInfo.Count; i++)
                    {
                        if (CurrentServerData.InlayPosInfo[i].JewelData == null)
                        {
                            // Types and levels are gathered only up to the first hole without
                            // JewelData, so later holes are left out of the counts.
                            break;
                        }
                        if (!jewelDic.Keys.Contains(CurrentServerData.InlayPosInfo[i].JewelData.JewelType))
                        {
                            jewelDic.Add(CurrentServerData.InlayPosInfo[i].JewelData.JewelType, 1);
                        }
                        else
                        {
                            jewelDic[CurrentServerData.InlayPosInfo[i].JewelData.JewelType] += 1;
                        }

                        if (CurrentServerData.InlayPosInfo[i].JewelData.JewelLevel < currentLevel)
                        {
                            currentLevel = CurrentServerData.InlayPosInfo[i].JewelData.JewelLevel;
                        }
                    }

                    // Both condition types must be present with exactly the configured counts. For
                    // example, with conditions {A,2} and {B,1}, holes A, A, B match, while A, A,
                    // A, B does not.
                    if (jewelDic.Keys.Contains(CurrentConfigData.ActivateCommonConditions1[0].nID) && jewelDic.Keys.Contains(CurrentConfigData.ActivateCommonConditions1[1].nID))
                    {
                        if (jewelDic[CurrentConfigData.ActivateCommonConditions1[0].nID] == CurrentConfigData.ActivateCommonConditions1[0].nValue && jewelDic[CurrentConfigData.ActivateCommonConditions1[1].nID] == CurrentConfigData.ActivateCommonConditions1[1].nValue)
                        {
                            CurrentServerData.CommonPropertyId = 1;
                            CurrentServerData.CommonPropertyLevel = currentLevel;
                        }
                    }

                    // Checked after the first condition, so if both match, id 2 overwrites id 1.
                    if (jewelDic.Keys.Contains(CurrentConfigData.ActivateCommonConditions2[0].nID) && jewelDic.Keys.Contains(CurrentConfigData.ActivateCommonConditions2[1].nID))
                    {
                        if (jewelDic[CurrentConfigData.ActivateCommonConditions2[0].nID] == CurrentConfigData.ActivateCommonConditions2[0].nValue && jewelDic[CurrentConfigData.ActivateCommonConditions2[1].nID] == CurrentConfigData.ActivateCommonConditions2[1].nValue)
                        {
                            CurrentServerData.CommonPropertyId = 2;
                            CurrentServerData.CommonPropertyLevel = currentLevel;
                        }
                    }  
                }

                if (RefreshUIInfo != null)
                {
                    RefreshUIInfo.Invoke(vMsg.holeId - 1, true);
                }
            }
        }

        /// <summary>
        /// 单个孔洞宝石拆除返回
        /// </summary>
        void RemoveJewelDownMsg(SPutOffJewelResultMsg714 vMsg)
        {
            // holeId - 1 must be an existing index in InlayPosInfo. The slot is kept with JewelId
            // 0, so hole numbering does not shift.
            if (vMsg.result)
            {
                CurrentServerData.InlayPosInfo[vMsg.holeId - 1].JewelId = 0;
                CurrentServerData.InlayPosInfo[vMsg.holeId - 1].JewelData = null;
                BagAllJewel.Clear();
                GetAllOwnJewel();

                //刷新当前选中装备法普通能力，根据孔位镶嵌的宝石刷新界面
                CurrentServerData.CommonPropertyId = 0;
                if (RefreshUIInfo != null)
                {
                    RefreshUIInfo.Invoke(vMsg.holeId - 1, false);
                }

            }
        }
        #endregion

        #region Req
        /// <summary>
        /// 请求上龙魂吞噬物品
        /// </summary>
        public void SendDragonDevourButtonMsg()
        {
            //龙魂熔炉系统开放等级限制
            if (!IsOpenDragonDevourSystem)
            {
                // Shows a notice and sends nothing while the devour system is closed.
                MoudlePlay.ShowNotice(90091002, 0);
                return;
            }

            // With no selected equipment the click does nothing and shows no notice.
            if (CurrentServerData != null)
            {
                if (CurrentServerData.GetIsCanDragonDevour())
                {
                    //点击后弹出二次确认窗
                    MoudlePlay.UiMessageBoxLogic.OpenAskBox(90171824, () =>
                   {
                       // The request is built inside the confirm callback, so posId is read from
                       // CurrentConfigData when the player confirms, not when the button is
                       // pressed.
                       CDragonDevourButton2015 req = new CDragonDevourButton2015();
                       req.posId = CurrentConfigData.iId;
                       ATPackage.Instance.SendToServer(req, m_aMoudlePlay.Master.NetGame);
                   });

                }
                else
                {
                    //当前装备无法镶嵌最高级宝石。
                    MoudlePlay.ShowNotice(90171825, 0);
                }
            }
        }

        /// <summary>
        /// 请求发送吞噬物品
        /// </summary>
        /// <param name="dicSelectItems"></param>
        public void SendDevourGemMsg(Dictionary<int, CNormalItemInfo> dicSelectItems)
        {
            //龙魂熔炉系统开放等级限制
            if (!IsOpenDragonDevourSystem)
            {
                MoudlePlay.ShowNotice(90091002, 0);
                return;
            }

            // A null CurrentDevourData passes this check. Only a loaded config whose continue_id
            // is 0 or less blocks the request.
            if (CurrentDevourData != null && CurrentDevourData.continue_id <= 0)
            {
                //已达到三阶满级，不可吞噬宝石
                MoudlePlay.ShowNotice(90171826, 0);
                return;
            }

            if (dicSelectItems == null || dicSelectItems.Count == 0)
            {
                //请先选择吞噬宝石
                MoudlePlay.ShowNotice(90171827, 0);
                return;
            }

            // The message lists one key/value pair (model id, count) for each selected entry.
            CDevourGem2017 msg = new CDevourGem2017();
            msg.posId = CurrentConfigData.iId;

            bool bHaveMaxLevelJewel = false;                //是否有最高等级宝石
            foreach (KeyValuePair<int, CNormalItemInfo> P in dicSelectItems)
            {
                IntIntKeyVal keyValue = new IntIntKeyVal();
                keyValue.key = P.Value.nModelId;
                keyValue.value = P.Value.nCount;
                msg.items.Add(keyValue);

                // After the first high-level jewel is found, the remaining entries are only added
                // to the message.
                if (bHaveMaxLevelJewel == false && P.Value.aModelData != null)
                {
                    JewelData jewelData = null;
                    // The item model's para4 is used as the key into the JewelData table.
                    if (AData<JewelData>.Dict.TryGetValue(P.Value.aModelData.para4, out jewelData))
                    {
                        // Any selected jewel at or above confirmation_limit makes the request wait
                        // for a confirmation box.
                        if (jewelData.JewelLevel >= GameConfigData.Get().confirmation_limit)
                        {
                            bHaveMaxLevelJewel = true;
                        }
                    }
                }
            }


            // The built message is captured by the callback and sent only if the player confirms.
            // Without a high-level jewel it is sent at once.
            if (bHaveMaxLevelJewel)
            {
                //发送吞噬宝石弹出二次确定窗口
                MoudlePlay.UiMessageBoxLogic.OpenAskBox(90172473, () =>
                {
                    ATPackage.Instance.SendToServer(msg, m_aMoudlePlay.Master.NetGame);
                });
            }
            else
            {
                ATPackage.Instance.SendToServer(msg, m_aMoudlePlay.Master.NetGame);
            }
        }

        /// <summary>
        /// 请求镶嵌宝石
        /// </summary>
        /// <param name="nJewelId"></param>
        public void InlayJewelUpMsg(int nJewelId)
        {
            // InlayJewelDownMsg applies the reply to CurrentServerData, so CurrentServerData must
            // be the equipped cell for CurrentConfigData.
            CInlayJewelMsg711 msg = new CInlayJewelMsg711();
            msg.posId = CurrentConfigData.iId;
            msg.holeId = PositionId;
            msg.itemId = nJewelId;
            ATPackage.Instance.SendToServer(msg, m_aMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 请求拆除宝石
        /// </summary>
        public void RemoveJewelUpMsg()
        {
            // The removal reply clears hole PositionId - 1 of CurrentServerData, so PositionId
            // must name an existing slot.
            CPutOffJewelMsg713 msg = new CPutOffJewelMsg713();
            msg.posId = CurrentConfigData.iId;
            msg.holeId = PositionId;
            ATPackage.Instance.SendToServer(msg, m_aMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 刷新当前选择装备
        /// </summary>
        public void RefreshSelectPart()
        {
            // The red point is recomputed first. The cell lookup then follows whatever
            // CurrentConfigData the caller has set and gives null when nothing is equipped on that
            // part.
            ReSetRedPosition();
            CurrentServerData = Array.Find(MoudlePlay.ItemLogic.Equipeds, P => P.PartId == CurrentConfigData.iId);

            if (RefreshSelectPartData != null)
            {
                RefreshSelectPartData();
            }
            if (RefreshSelectState != null)
            {
                RefreshSelectState(1);
            }
        }

        /// <summary>
        /// 设置应该显示的红点图标
        /// </summary>
        public void ReSetRedPosition()
        {
            // While the jewel function is closed, the red point is forced off and no checks run.
            if (!MoudlePlay.IsOpenFunction(E_UIForType.UI_Jewel, false))
            {
                MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Jewel, false);
                return;
            }

            bool bOpenDragonSystem = IsOpenDragonDevourSystem;
            bool bRead = false;
            // Each non-null equipped cell computes its own flag from the bag list and devour
            // state, and any single flag turns the red point on.
            for (int i = 0; i < MoudlePlay.ItemLogic.Equipeds.Length; i++)
            {
                if (MoudlePlay.ItemLogic.Equipeds[i] != null)
                {
                    //1.设置装备上宝石能否升级关联
                    MoudlePlay.ItemLogic.Equipeds[i].SetRedPosition(BagAllJewel, bOpenDragonSystem);
                    if (MoudlePlay.ItemLogic.Equipeds[i].m_nRedKey)
                    {
                        bRead = true;
                    }
                }
            }

            //身上宝石类型不够，等级够可以部分升级
            if (bRead == false && MoudlePlay.IsOpenFunction(E_UIForType.UI_JewelCombine, false))
            {
                //检测当前装备上的孔是否都满了，满的话再检测合成提示
                if (MoudlePlay.ItemLogic.BAllEquipHaveFullJewel())
                {
                    //推送给加成属性界面一次
                    if (EventCheckJewelThatInEquipCanCombine != null)
                    {
                        EventCheckJewelThatInEquipCanCombine();
                    }

                    //装备身上的宝石能否部分合成
                    for (int i = 0; i < CGameMaster.Instance.MoudlePlay.ItemLogic.Equipeds.Length; i++)
                    {
                        CEquipItemCell equip = CGameMaster.Instance.MoudlePlay.ItemLogic.Equipeds[i];
                        if (equip != null && equip.jewelConfigData != null)
                        {
                            // Tries j from 1 to 5 on each equipment. The break leaves only this
                            // inner loop, so later equipment is still checked.
                            for (int j = 1; j < 6; j++)
                            {
                                if (equip.CanCombineJewelUpInEquip(equip.PartId, j) == true)
                                {
                                    bRead = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                //2.设置宝石能否升级关联
                for (int i = 0; i < BagAllJewel.Count; i++)
                {
                    //背包里的宝石达到三个可以升级并且不是满级宝石（九级）
                    if (MoudlePlay.ItemLogic.GetItemCountIgnoreBind(BagAllJewel[i].JewelItemID, true) >= 3 && BagAllJewel[i].JewelLevel < 9)
                    {
                        bRead = true;
                    }
                }
            }

            // The state is written once, after all checks have run.
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.Jewel, bRead, false);
        }
        #endregion
        /// <summary>
        /// 打开合成界面
        /// </summary>
        public void OpenCombineWindow()
        {
            MoudlePlay.OpenUiForType(E_UIForType.UI_JewelCombine, 0, 0, "");
        }

        #region 刷新界面方法
        /// <summary>
        /// 刷新孔位上的部件信息
        /// </summary>
        public void RefreshHoleInfo()
        {
        }

        /// <summary>
        /// 打开获取宝石的界面
        /// </summary>
        public void OpenJewelGetWindow(int id)
        {
            // A new origin-window logic is created on every call and opened at Vector3.zero for
            // the given item id.
            UiQuickItemOriginLogic originLogic = new UiQuickItemOriginLogic(m_aMoudlePlay);
            originLogic.OpenByItemId(Vector3.zero, id);
        }

        public void CombinedJewelUpInEquipMsg(int posId, int holeId)
        {
            // Asks the server to combine the jewel in one hole of the given position.
            CUpJewwlMsg2693 msg = new CUpJewwlMsg2693();
            msg.posId = posId;
            msg.holeId = holeId;
            ATPackage.Instance.SendToServer(msg, m_aMoudlePlay.Master.NetGame);
        }

        /// <summary>
        ///  配置获取所有部件配置数据
        /// </summary>
        void InitConfigData()
        {
            // Appends every non-null config value in dictionary order and does not clear first,
            // which is why Open clears AllPartsDatas.
            IEnumerator<JewelConfigData> jewelConfigEnum = AData<JewelConfigData>.Dict.Values.GetEnumerator();
            while (jewelConfigEnum != null && jewelConfigEnum.MoveNext())
            {
                if (jewelConfigEnum.Current != null)
                {
                    AllPartsDatas.Add(jewelConfigEnum.Current);
                }
            }
        }

        void RequestAllPartInfoUpMsg()
        {
            // Sent without arguments and asks for inlay info for all positions.
            ATPackage.Instance.SendToServer(new CAllPosInlayInfoMsg717(), m_aMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 根据物品ID获取
        /// </summary>
        /// <param name="nItemId"></param>
        void GetJewelData(int nItemId)
        {
            // Appends the first JewelData whose JewelItemID matches, and appends nothing when none
            // does. In both cases the whole list is then regrouped.
            m_enuInfo = AData<JewelData>.Dict.Values.GetEnumerator();
            while (m_enuInfo != null && m_enuInfo.MoveNext())
            {
                if (nItemId == m_enuInfo.Current.JewelItemID)
                {
                    BagAllJewel.Add(m_enuInfo.Current);
                    break;
                }
            }

            //使用Sort()方法需要重写IComparer接口，这里使用Linq分组排序
            List<JewelData> queryCoupon = new List<JewelData>();
            // Groups keep the order in which each type first appears, and the level ordering is
            // stable. For example, [A lv3, B lv5, A lv7] becomes [A lv7, A lv3, B lv5].
            var queryConnectionGroup = from c in BagAllJewel
                                       group c by c.JewelType;
            foreach (var g in queryConnectionGroup)
            {
                var queryLevel = from sg in g
                                 orderby sg.JewelLevel descending       //根据宝石等级降序排列
                                 select sg;
                foreach (var sg in queryLevel)
                {
                    queryCoupon.Add(sg);
                }
            }
            // Replaces the field with a new list object instead of refilling the old one.
            BagAllJewel = queryCoupon;
        }

        /// <summary>
        /// 获取装备里的所有宝石，包含背包里的宝石
        /// </summary>
        public void GetAllOwnJewel()
        {
            // Reads only items of type E_Jewel from the item logic. A null result leaves
            // BagAllJewel empty.
            BagAllJewel.Clear();
            //背包里的所有宝石
            List<int> jewelDataList = new List<int>();
            CNormalItemInfo[] items = MoudlePlay.ItemLogic.GetNormalItemsByType(EItemType.E_Jewel);
            if (items == null)
            {
                return;
            }
            for (int i = 0; i < items.Length; i++)
            {
                // Each model id is processed once, even when it appears in several bag items.
                if (!jewelDataList.Contains(items[i].nModelId))
                {
                    jewelDataList.Add(items[i].nModelId);
                    GetJewelData(items[i].nModelId);
                }
            }
        }
        #endregion

    }
}
