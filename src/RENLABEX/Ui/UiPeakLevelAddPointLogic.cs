/*
 * Drives the peak-level point allocation window: fetching data, opening the UI, recommending and
 * sending point plans, resetting points, and handling the server's add-point reply. Open shows a
 * notice and stops while on the battle server. When data is needed it subscribes to the module's
 * refresh event and requests it, re-entering Open once the event fires. Otherwise OpenUi loads the
 * prefabs and registers the add and reset reply handlers. Close unregisters those handlers and
 * sets BSendMessage so the next Open fetches fresh data. Secondary property lists come from
 * PropertySecondData per career, with values read from the player's fight mechanism.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiPeakLevelAddPointLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 巅峰等级加点返回事件
        /// </summary>
        public delegate void DelegateRefreshAddPointFinsh(List<int> ltProperty);

        /// <summary>
        /// UI资源
        /// </summary>
        private const string const_strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/ui_DianFeng_AddWindow.prefab";
        /// <summary>
        /// 属性类型
        /// </summary>
        public const string const_strPropertyType = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/DianFeng_attributeModel.prefab";
        /// <summary>
        /// 可加属性Item
        /// </summary>
        public const string const_strAddPropertyItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/DianFeng_addModel.prefab";

        private const bool bUseServerSecondProperty = true;

        /// <summary>
        /// 玩法模块
        /// </summary>
        private CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// 获取模块
        /// </summary>
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        /// <summary>
        /// Read through MoudlePlay.RoleInfo on every access, so it always reflects the role's
        /// current object.
        /// </summary>
        public CPeakLevelAddProperty PeakLevelInfo { get { return MoudlePlay.RoleInfo.aPeakLevelAddProperty; } }

        /// <summary>
        /// Raised after a successful add with the sorted, de-duplicated ids of secondary properties
        /// tied to the primary properties that changed.
        /// </summary>
        public DelegateRefreshAddPointFinsh EventRefreshAddPointFinsh;
        public UiPeakLevelAddPointLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            // On the battle server the window never opens and no request is sent.
            if (MoudlePlay.bInBattleServer)
            {
                MoudlePlay.ShowNotice(90160800);
                return;
            }
            if (IsSendMessage())
            {
                // Removing before adding keeps a single subscription even if Open is called
                // repeatedly while a request is pending.
                MoudlePlay.EventRefreshPeakLevelAddProperty -= RefreshPeakLevelAddProperty;
                MoudlePlay.EventRefreshPeakLevelAddProperty += RefreshPeakLevelAddProperty;
                SendRequestPeakPointInfo();
            }
            else
            {
                OpenUi();
            }
        }

        private void RefreshPeakLevelAddProperty()
        {
            MoudlePlay.EventRefreshPeakLevelAddProperty -= RefreshPeakLevelAddProperty;
            // Re-entering Open repeats the checks; if the refreshed data no longer asks for a
            // request, OpenUi runs.
            Open();
        }
        private void OpenUi()
        {
            AddNeedResources(const_strPathUi, TUiResourceType.EUi);
            AddNeedResources(const_strPropertyType, TUiResourceType.EPanel);
            AddNeedResources(const_strAddPropertyItem, TUiResourceType.EPanel);

            // The reply handlers live only while the window is open; Close removes them.
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SAddPeakPointResultMsg1506>((short)RENLABEX.Net.ProtocolId.Server.SAddPeakPointResultMsg1506, HandleAddPeakPointResult);
            RENLABEX.Net.ATPackage.Instance.RegistResponseCallback<message.SResetPeakPointResultMsg1508>((short)RENLABEX.Net.ProtocolId.Server.SResetPeakPointResultMsg1508, HandleResetPeakPointResult);
            
            base.Open();
        }
        /// <summary>
        /// 获取玩家加点的二级属性
        /// </summary>
        /// <returns></returns>
        public List<CPropertyInfo> GetPropertySecondData()
        {
            // Builds the secondary properties reachable from every current primary property for
            // the role's career, each listed once.
            List<CPropertyInfo> ltCcPropertyInfo = PeakLevelInfo.PropertyInfoList;
            Data.PropertySecondData aData = null;
            Data.PropertyCarrerModelData aModel = null;
            Data.E_Carrer aCareer = (Data.E_Carrer)MoudlePlay.RoleInfo.CareerType;
            Dictionary<int, CPropertyInfo> dicProperty = new Dictionary<int, CPropertyInfo>();
            CPropertyInfo aProperty = null;
            CPropertyFightMechanism aMechanism = MoudlePlay.World.Self == null ? null : MoudlePlay.World.Self.MechPropertyFight;
            for (int i = 0; i < ltCcPropertyInfo.Count; i++)
            {
                if (ltCcPropertyInfo[i] != null)
                {
                    if (Data.PropertySecondData.Dict.TryGetValue(ltCcPropertyInfo[i].nPropertyId,out aData) && aData != null)
                    {
                        aModel = aData.GetPropertyByCarrer(aCareer);
                        if (aModel != null && aModel.ltPropertyInfo != null)
                        {
                            for (int j = 0; j < aModel.ltPropertyInfo.Count; j++)
                            {
                                aProperty = aModel.ltPropertyInfo[j];
                                if (aProperty != null)
                                {
                                    // When two primary properties share a secondary one, the first
                                    // occurrence is kept, and its value comes from the live fight
                                    // mechanism rather than the table.
                                    if (!dicProperty.ContainsKey(aProperty.nPropertyId))
                                    {
                                        
                                        float fValue =GetPropertyValue( aProperty.nPropertyId);
                                        dicProperty.Add(aProperty.nPropertyId,new CPropertyInfo(aProperty.nPropertyId,fValue));
                                    }
                                }
                                
                            }
                        }
                    }
                }
            }
            List<CPropertyInfo> ltCPropertyInfo = new List<CPropertyInfo>(dicProperty.Values);
            // Sorted by property id ascending so the display order is stable.
            ltCPropertyInfo.Sort(SortProperty);
            return ltCPropertyInfo;
        }
        /// <summary>
        /// 属性排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        int SortProperty(CPropertyInfo x, CPropertyInfo y)
        {
            // Orders by nPropertyId ascending; equal ids compare as 0.
            if (x.nPropertyId < y.nPropertyId)
            {
                return -1;
            }
            else if (y.nPropertyId < x.nPropertyId)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// 获取玩家加点的二级属性
        /// </summary>
        /// <param name="nPropertyID"></param>
        /// <returns></returns>
        public List<CPropertyInfo> GetPropertySecondData(int nPropertyID)
        {
            Data.PropertySecondData aData = null;
           
            // Returns the career model's ltPropertyInfo list itself, without copying it, or null
            // when the property or career entry is missing.
            if (Data.PropertySecondData.Dict.TryGetValue(nPropertyID, out aData) && aData != null)
            {
                Data.PropertyCarrerModelData aProperty = aData.GetPropertyByCarrer((RENLABEX.Data.E_Carrer)MoudlePlay.RoleInfo.CareerType);
                if (aProperty != null)
                {
                    return aProperty.ltPropertyInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// 判断是否需要发送服务器消息
        /// </summary>
        private bool IsSendMessage()
        {
            // A request is needed when there is no peak data yet or the data is flagged for
            // refresh.
            if (PeakLevelInfo == null || PeakLevelInfo.BSendMessage)
            {
                return true;
            }
            return false;
        }
        #region 属性方案
        /// <summary>
        /// 获取推荐的属性方案
        /// </summary>
        /// <returns></returns>
        public List<CPropertyInfo> GetRecommendPeakAddProperty()
        {
            // Returns null when there is no data, no points are left, or the career has no
            // recommended plan.
            if (PeakLevelInfo == null || PeakLevelInfo.ResiduePoint == 0)
            {
                return null;
            }
            List<CPropertyInfo> ltProperty = RENLABEX.Data.GameConfigData.Get().GetRecommendSelfPeakAddProperty(MoudlePlay.RoleInfo.CareerType);
            if (ltProperty != null)
            {
                List<CPropertyInfo> ltRetPropertyInfo = new List<CPropertyInfo>();
                int nResiduePoint = PeakLevelInfo.ResiduePoint;
                int nCanAddCount = nResiduePoint;
                for (int i = 0; i < ltProperty.Count; i++)
                {
                    if (ltProperty[i] != null)
                    {
                        // Ratios of 0 are skipped and produce no entry.
                        if (ltProperty[i].fPropertyValue == 0)
                        {
                            continue;
                        }
                        // Each ratio is applied to the starting total, not to what is left, and
                        // rounded up, then capped by what remains; with 7 points and ratios 0.5
                        // and 0.3 the first gets ceil(3.5)=4, the second ceil(2.1)=3, leaving 0 so
                        // the loop stops early.
                        int nAddCount = (int)System.Math.Ceiling((float)nCanAddCount * ltProperty[i].fPropertyValue);
                        if (nResiduePoint < nAddCount)
                        {
                            nAddCount = nResiduePoint;
                        }
                        nResiduePoint -= nAddCount;
                        ltRetPropertyInfo.Add(new CPropertyInfo(ltProperty[i].nPropertyId, nAddCount));
                        if (nResiduePoint == 0)
                        {
                            return ltRetPropertyInfo;
                        }
                    }
                }
                return ltRetPropertyInfo;
            }
            return null;

        }

        /// <summary>
        /// 发送加点方案到服务端
        /// </summary>
        /// <param name="arrProperty"></param>
        public void SendAddPeakPointResult(List<CPropertyInfo> arrProperty)
        {
            // An empty or null plan shows a notice and sends nothing.
            if (arrProperty == null || arrProperty.Count == 0)
            {
                MoudlePlay.ShowNotice(90161005);
                return;
            }
            message.CAddPeakPointMsg1505 aMsg = new message.CAddPeakPointMsg1505();
            message.PropPairMsg aPair = null;
            for (int i = 0; i <arrProperty.Count; i++)
			{
			    aPair = new message.PropPairMsg();
                aPair.propId = arrProperty[i].nPropertyId;
                // Values are truncated to whole points before sending.
                aPair.propVal = (int)arrProperty[i].fPropertyValue;
                aMsg.peakPoint.Add(aPair);
			}

            RENLABEX.Net.ATPackage.Instance.SendToServer(aMsg, MoudlePlay.Master.NetGame);

        }
        #endregion

        #region 重置属性
        /// <summary>
        /// 重置属性
        /// </summary>
        public void ResetPeakPoint(int nAddPropertyNum)
        {
            // With no points allocated a notice is shown and no reset is offered.
            if (nAddPropertyNum <= 0)
            {
                MoudlePlay.ShowNotice(90160987);
                return;
            }
            // When FirstReset is false only a confirmation box is shown and SendResetPeakPoint
            // runs on confirm; otherwise the reset costs items and a box listing them is built.
            if (PeakLevelInfo != null&& !PeakLevelInfo.FirstReset)
            {
                MoudlePlay.UiMessageBoxLogic.OpenAskBox(90160817, SendResetPeakPoint);
            }
            else
            {
                int[] arrData =  Data.GameConfigData.Get().arrRolePeakAddProperty;
                // The config needs at least three entries; with fewer the method returns without
                // showing anything.
                if (arrData == null || arrData .Length < 3)
                {
                    return;
                }
                float fAddNum = 0;
                List<CPropertyInfo> ltCPropertyInfo = PeakLevelInfo.PropertyInfoList;
                if (ltCPropertyInfo != null)
                {
                    for (int i = 0; i < ltCPropertyInfo.Count; ++i)
	                {
                        // Each allocated value is truncated before summing.
                        fAddNum += (int)ltCPropertyInfo[i].fPropertyValue;
	                }
                }
                int nItemID = arrData[1];
                // Index 0 divides the allocated total (0 is treated as 1), the quotient is rounded
                // up and multiplied by index 2, and index 1 is the item id; for example 25 points
                // with entries 10 and 2 gives ceil(2.5)=3 and 6 items.
                int nPerNum =(int)System.Math.Ceiling(fAddNum/ (arrData[0]==0?1:arrData[0]));
                int nNeedNum = arrData[2] * nPerNum;
                List<UiMessageBoxWithItemLogic.ItemDisplayInfo> ltItemInfo = new List<UiMessageBoxWithItemLogic.ItemDisplayInfo>();
                ltItemInfo.Add(new UiMessageBoxWithItemLogic.ItemDisplayInfo(nItemID, nNeedNum, MoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemID, true), UiMessageBoxWithItemLogic.EItemShowType.E_ShowType_BothUseOwn, false));
                
                UiMessageBoxWithItemLogic.BtnDesc aBtnDescAsk = new UiMessageBoxWithItemLogic.BtnDesc();
                aBtnDescAsk.strBtnText = CTools.GetTextByStrID(90090046);
                UiMessageBoxWithItemLogic.DelegateBtnCallback aCallAsk = delegate()
                {
                    // The item count is checked again when the button is pressed, since it can
                    // change while the box is open.
                    if (MoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemID, true) < nNeedNum)
                    {
                        Data.ItemBaseData aData = null;
                        if ( Data.ItemBaseData.Dict.TryGetValue(nItemID, out aData)&&aData!=null)
                        {
                            MoudlePlay.ShowNotice(CTools.GetTextByStrID(90091077,new string[]{aData.name}));
                        }
                    }
                    else
                    {
                        SendResetPeakPoint();
                    }
                    // The box closes whether or not the reset was sent.
                    MoudlePlay.MessageBoxWithItemLogic.Close();
                };
                aBtnDescAsk.EventCallback += aCallAsk;

                UiMessageBoxWithItemLogic.BtnDesc aBtnDescCancel = new UiMessageBoxWithItemLogic.BtnDesc();
                aBtnDescCancel.strBtnText =CTools.GetTextByStrID( 90090047);
                UiMessageBoxWithItemLogic.DelegateBtnCallback aCallCancel = delegate()
                {
                    MoudlePlay.MessageBoxWithItemLogic.Close();
                };
                aBtnDescCancel.EventCallback += aCallCancel;

                // Any box already showing is closed first so the new content replaces it.
                if (MoudlePlay.MessageBoxWithItemLogic.IsShowing)
                {
                    MoudlePlay.MessageBoxWithItemLogic.Close();
                }
                MoudlePlay.MessageBoxWithItemLogic.OpenWithDisplayContentAndBtn(90160986,90160996, 90160816,ltItemInfo.ToArray(), aBtnDescCancel, aBtnDescAsk, BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI,-1f,true);

            }
        }

        /// <summary>
        /// 发送重置点数
        /// </summary>
        void SendResetPeakPoint()
        {
            message.CResetPeakPointMsg1507 aMsg = new message.CResetPeakPointMsg1507();
            RENLABEX.Net.ATPackage.Instance.SendToServer(aMsg, MoudlePlay.Master.NetGame);
        }
        #endregion

        #region 发送请求
        /// <summary>
        /// 发送请求服务端巅峰加点信息
        /// </summary>
        public void SendRequestPeakPointInfo()
        {
            message.CRequestPeakPointInfoMsg1503 aMsg = new message.CRequestPeakPointInfoMsg1503();
            RENLABEX.Net.ATPackage.Instance.SendToServer(aMsg, MoudlePlay.Master.NetGame);
        }
        #endregion
        /// <summary>
        /// 关闭
        /// </summary>
        public override void Close()
        {
            // Marking the data for refresh makes the next Open request fresh values from the
            // server.
            PeakLevelInfo.BSendMessage = true;
            Net.ATPackage.Instance.UnregistResponseCallBack<message.SAddPeakPointResultMsg1506>((short)RENLABEX.Net.ProtocolId.Server.SAddPeakPointResultMsg1506, HandleAddPeakPointResult);
            Net.ATPackage.Instance.UnregistResponseCallBack<message.SResetPeakPointResultMsg1508>((short)RENLABEX.Net.ProtocolId.Server.SResetPeakPointResultMsg1508, HandleResetPeakPointResult);
            base.Close();
        }

        private void HandleResetPeakPointResult(message.SResetPeakPointResultMsg1508 msg)
        {
        }

        private void HandleAddPeakPointResult(message.SAddPeakPointResultMsg1506 msg)
        {
            if (msg.result)
            {

                if (PeakLevelInfo != null)
                {
                    List<int> ltChangeProperty = new List<int>();
                    message.PropPairMsg aMsg = null;
                    CPropertyInfo aCCPropertyInfo = null;
                    for (int i = 0; i < msg.peakPoint.Count; i++)
                    {
                        aMsg = msg.peakPoint[i];
                        for (int j = 0; j < PeakLevelInfo.PropertyInfoList.Count; j++)
                        {
                            aCCPropertyInfo = PeakLevelInfo.PropertyInfoList[j];
                            // Changed ids must be gathered before SetUp below, which overwrites
                            // the stored values they are compared against.
                            if (aMsg.propId == aCCPropertyInfo.nPropertyId && aMsg.propVal != aCCPropertyInfo.fPropertyValue)
                            {
                                ltChangeProperty.Add(aMsg.propId);
                            }
                        }
                    }
                    // Stores the new primary values and then the secondary property info from the
                    // same reply.
                    PeakLevelInfo.SetUp(msg);
                    PeakLevelInfo.SetUpSecondaryProperty(msg.secPropInfo);
                    List<CPropertyInfo> ltRet = new List<CPropertyInfo>();
                    List<CPropertyInfo> ltPro = null;
                    for (int i = 0; i < ltChangeProperty.Count; i++)
                    {
                        ltPro = GetPropertySecondData(ltChangeProperty[i]);
                        if (ltPro != null)
                        {
                            ltRet.AddRange(ltPro);
                        }
                    }
                    ltRet.Sort(SortProperty);
                    List<int> ltProperty = new List<int>();
                    for (int i = 0; i < ltRet.Count; i++)
                    {
                        if (ltRet[i] != null)
                        {
                            // Several changed primaries can share a secondary property, so ids are
                            // kept once each, in the sorted order.
                            if (ltProperty.IndexOf(ltRet[i].nPropertyId) == -1)
                            {
                                ltProperty.Add(ltRet[i].nPropertyId);
                            }
                        }
                    }
                    if (EventRefreshAddPointFinsh != null)
                    {
                        EventRefreshAddPointFinsh(ltProperty);
                    }
                    // The red point stays on while any points remain unallocated.
                    MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.RolePeakAddProperty,PeakLevelInfo.ResiduePoint>0);
                }
            }


        }
        /// <summary>
        /// 获取属性战斗机制属性值
        /// </summary>
        /// <param name="nPropertyId"></param>
        public float GetPropertyValue(int nPropertyId)
        {
            CPropertyFightMechanism aMechanism = MoudlePlay.World.Self == null ? null : MoudlePlay.World.Self.MechPropertyFight;
            CPropertyFightMechanism.TPropertyType eType =(CPropertyFightMechanism.TPropertyType) nPropertyId;
            float fValue = 0;
            if (aMechanism != null)
            {
                // The property id is cast straight to the mechanism's property enum, so ids must
                // match its values.
                fValue = MoudlePlay.World.Self.MechPropertyFight[eType];
                if (eType == CPropertyFightMechanism.TPropertyType.E_AttackMaxAdd|| eType== CPropertyFightMechanism.TPropertyType.E_AttackMinAdd)
                {
                    // The attack max and min bonus values also include the base attack value.
                    fValue += MoudlePlay.World.Self.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_Attack];
                }
            }
            // The value is truncated to a whole number but returned as a float; it is 0 when there
            // is no self entity.
            return (int)fValue;
        }
        /// <summary>
        /// 获取加到二级属性的点数
        /// </summary>
        /// <param name="nPropertyId"></param>
        /// <param name="fValue"></param>
        /// <returns></returns>
        public int GetAddSecondPropertyNum(int nPropertyId,float fValue)
        {
            if (PeakLevelInfo != null && PeakLevelInfo.SecondaryPropertyInfoList != null)
            {
                for (int i = 0; i < PeakLevelInfo.SecondaryPropertyInfoList.Count; i++)
                {
                    if (PeakLevelInfo.SecondaryPropertyInfoList[i].nPropertyId == nPropertyId)
                    {
                        // Adds the fractional part of the stored value to fValue before
                        // truncating; stored 12.6 with fValue 30.5 gives 30.5 + 0.6 = 31.1, so 31
                        // instead of 30.
                        int nValue = (int)PeakLevelInfo.SecondaryPropertyInfoList[i].fPropertyValue;
                        return (int)( PeakLevelInfo.SecondaryPropertyInfoList[i].fPropertyValue + fValue - nValue);
                    }
                }
            }
            // Without a stored entry for the id, fValue is simply truncated.
            return (int)fValue;
        }
    }
}
