/*
 * Drives the mount refit window. Open queues the window prefab and two cloned panel prefabs. When
 * the player's own entity exists, it also subscribes to the mount-weight fight property and to
 * LogicMount's put-on/off results. Close removes those subscriptions and resets the selected hole.
 * Both callbacks are re-raised through the public Event* delegates, with weight reported as
 * capacity and current load. Picking a hole with GetMountPartItem(int) builds and sorts that
 * hole's candidate parts and stores the hole in m_nHoleId and in the shared LogicMount.nCurHoleId,
 * which the sort and the put-on and put-off requests read later.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using System;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiMountRefitLogic : UiFrameViewLogic
    {
        const string const_StrMountRefitWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_RefitWindow/ui_Mounts_RefitWindow.prefab";
        public const string const_StrMountRefitPropertyPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_RefitWindow/Mounts_Refit_SpecsModel1.prefab";
        public const string const_StrMountRefititemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_RefitWindow/refitwindow_refitpartModel.prefab";
        public delegate void DelegateMountEquipChange(E_MountEquptPutType eType, int nHole);
        /// <summary>
        /// Raised after each equip change, once EventMountWeightChange has already fired, with the
        /// same put type and hole.
        /// </summary>
        public DelegateMountEquipChange EventMountEquipChange;
        public delegate void DelegateMountWeightChange(int nMax, int nCur);
        /// <summary>
        /// Receives the capacity first and the current load second, both read fresh when the event
        /// fires.
        /// </summary>
        public DelegateMountWeightChange EventMountWeightChange;
        public delegate void DelegateUpDataHoleDesigner(CMountHoleInfo aMountHoleInfo);
        /// <summary>
        /// Relays the hole that the refit-component window moves to, including null when it finds
        /// no neighbouring hole with a part.
        /// </summary>
        public DelegateUpDataHoleDesigner EventUpDataHoleDesigner;
        public delegate void DelegateRefreshMountInfo();
        /// <summary>
        /// Raised here only by ReconnectRefresh, so subscribers can redo their data refresh after a
        /// reconnect.
        /// </summary>
        public DelegateRefreshMountInfo EventRefreshMountInfo;
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        #region interface

        /// <summary>
        /// Candidate parts for the selected hole, rebuilt by GetMountPartItem(int). It stays null
        /// until a hole is picked, and OpenChoosePart treats null the same as empty.
        /// </summary>
        private List<CItemBaseInfo> m_ltMountPartMaterial = null;

        /// <summary>
        /// The hole chosen last; 0 means none has been chosen yet, and Close resets it to 0.
        /// </summary>
        private int m_nHoleId = 0;
        /// <summary>
        /// 底层通过此指令初始化整个类
        /// </summary>
        public UiMountRefitLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }
        /// <summary>
        /// 打开UI
        /// </summary>
        public override void Open()
        {
            AddNeedResources(const_StrMountRefitWindowPath, TUiResourceType.EUi);
            AddNeedResources(const_StrMountRefitPropertyPath, TUiResourceType.EPanel);        // 提前加载预制体，使用时得到的是克隆体
            AddNeedResources(const_StrMountRefititemPath, TUiResourceType.EPanel);        // 提前加载预制体，使用时得到的是克隆体
            // The property callback and the equip event are hooked up only when the player's own
            // entity exists at open time.
            if (m_iMoudlePlay.World.Self != null)
            {
                m_iMoudlePlay.World.Self.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_MountWeight, OnMountWeightChange);
                m_iMoudlePlay.LogicMount.EventPutOnOffMountEquip += OnPutOnOffMountEquip;
            }
            base.Open();
        }

        public override void Close()
        {
            if (m_iMoudlePlay.World.Self != null)
            {
                m_iMoudlePlay.World.Self.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_MountWeight, OnMountWeightChange);
            }
            // Removing a delegate that was never added does nothing in C#, so this line runs even
            // when Self was null during Open.
            m_iMoudlePlay.LogicMount.EventPutOnOffMountEquip -= OnPutOnOffMountEquip;
            m_nHoleId = 0;
            base.Close();
        }

        /// <summary>
        /// ui断线重连刷新方法，这个方法应和UI自身要实现的数据刷新函数相同
        /// </summary>
        public override void ReconnectRefresh()
        {
            base.ReconnectRefresh();
            if (EventRefreshMountInfo != null) { EventRefreshMountInfo(); }
        }

        #endregion

        #region 内部逻辑

        /// <summary>
        /// 获取自己的坐骑数据
        /// </summary>
        /// <returns></returns>
        public CMountHoleInfo GetHole(int nHoleId)
        {
            // Each link in the chain is checked, so a missing play module, mount logic, mount info
            // or part set yields null instead of an exception.
            if (m_iMoudlePlay != null && m_iMoudlePlay.LogicMount != null && m_iMoudlePlay.LogicMount.aMountInfo != null && m_iMoudlePlay.LogicMount.aMountInfo.Part != null)
            {
                return m_iMoudlePlay.LogicMount.aMountInfo.Part.GetHole(nHoleId);
            }
            return null;
        }
        /// <summary>
        /// Reads both properties at call time, so subscribers get current values rather than values
        /// cached from an earlier event.
        /// </summary>
        private void BoardcastMountEquipWeightChange()
        {
            if (EventMountWeightChange != null)
            {
                EventMountWeightChange(MountWeightMax, MountWeightCur);
            }
        }
        /// <summary>
        /// The old and new property values are ignored; the capacity is re-read from the property
        /// itself.
        /// </summary>
        void OnMountWeightChange(float fOld, float fNew)
        {
            BoardcastMountEquipWeightChange();
        }
        void OnPutOnOffMountEquip(E_MountEquptPutType eType, int nHole)
        {
            // A part change alters the current load, so the weight event is raised before the
            // equip event.
            BoardcastMountEquipWeightChange();
            if (EventMountEquipChange != null)
            {
                EventMountEquipChange(eType, nHole);
            }
        }
        /// <summary>
        /// 负载总重量
        /// </summary>
        public int MountWeightMax
        {
            get
            {
                if (m_iMoudlePlay.World.Self != null)
                {
                    // The float property is truncated by the int cast; for example, 150.7 becomes
                    // 150.
                    return (int)m_iMoudlePlay.World.Self.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_MountWeight];
                }
                return 0;
            }
        }
        /// <summary>
        /// 当前总重量
        /// </summary>
        public int MountWeightCur
        {
            get
            {
                return m_iMoudlePlay.LogicMount.GetAllMountEquipWeight();
            }
        }

        /// <summary>
        /// 打开选择列表到便携装备
        /// </summary>
        public void OpenChoosePart()
        {
            // Without a prior GetMountPartItem(int) call, or when the hole has no candidates, a
            // notice is shown and no selector is opened.
            if (m_ltMountPartMaterial == null || m_ltMountPartMaterial.Count == 0)
            {
                m_iMoudlePlay.ShowNotice(90190209);
                return;
            }
            UiItemBackpackTipsLogic itemBackpackTipsLogic = new UiItemBackpackTipsLogic(m_iMoudlePlay);
            // Passes the parameterless GetMountPartItem as a callback instead of a copied list, so
            // the selector reads whatever list this object currently holds.
            itemBackpackTipsLogic.Open("部件", GetMountPartItem, this, E_CommonTipsType.Mount, true, "");
        }

        /// <summary>
        /// 获取到部件信息
        /// </summary>
        /// <returns></returns>
        public List<CItemBaseInfo> GetMountPartItem()
        {
            // Returns the live list instance, not a copy; an empty list is reported as null.
            if (m_ltMountPartMaterial != null && m_ltMountPartMaterial.Count > 0)
            {
                return m_ltMountPartMaterial;
            }
            return null;
        }

        /// <summary>
        /// 根据战力高低进行排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private int SortByGsValue(CItemBaseInfo x, CItemBaseInfo y)
        {
            const int nSmaller = -1;
            const int nBigger = 1;
            if (x != null && y != null)
            {
                CMountPartItemInfo aMountPartX = x as CMountPartItemInfo;
                CMountPartItemInfo aMountPartY = y as CMountPartItemInfo;
                if (aMountPartX != null && aMountPartY != null)
                {
                    // The hole is looked up on every comparison; GetMountPartItem(int) sets
                    // nCurHoleId before it sorts.
                    CMountHoleInfo aHoleInfo = GetHole(m_iMoudlePlay.LogicMount.nCurHoleId);
                    if (aHoleInfo != null)
                    {
                        if (aHoleInfo.PartItem != null)
                        {
                            if (aMountPartX.strUid == aHoleInfo.PartItem.strUid)
                            {
                                // Two entries sharing the equipped uid compare as equal, which
                                // keeps the comparison consistent when both sides are the equipped
                                // part.
                                return aMountPartY.strUid == aMountPartX.strUid ? 0 : nSmaller;
                            }
                            else if (aMountPartY.strUid == aHoleInfo.PartItem.strUid)
                            {
                                return nBigger;
                            }
                            else
                            {
                                if (aMountPartX.GS > aMountPartY.GS)
                                {
                                    return nSmaller;
                                }
                                else if (aMountPartX.GS < aMountPartY.GS)
                                {
                                    return nBigger;
                                }
                                else
                                {
                                    return 0;
                                }
                            }
                        }
                        else
                        {
                            if (aMountPartX.GS > aMountPartY.GS)
                            {
                                return nSmaller;
                            }
                            else if (aMountPartX.GS < aMountPartY.GS)
                            {
                                return nBigger;
                            }
                            else
                            {
                                return 0;
                            }
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// 获取到坐骑的部件信息
        /// </summary>
        /// <returns></returns>
        public void GetMountPartItem(int nHoleId)
        {
            if (m_ltMountPartMaterial != null)
            {
                // Empties the previous list instance before it is replaced, so any holder of that
                // old reference sees it as empty.
                m_ltMountPartMaterial.Clear();
            }
            m_nHoleId = nHoleId;
            // Stores the shared hole id that SortByGsValue, PutOnMountHole and PutOffMountHole
            // read.
            m_iMoudlePlay.LogicMount.nCurHoleId = m_nHoleId;
            m_ltMountPartMaterial = new List<CItemBaseInfo>();
            // Replaces the list created on the line above with the list that ItemLogic builds for
            // this hole.
            m_ltMountPartMaterial = m_iMoudlePlay.ItemLogic.MountPartList(nHoleId);
            CMountHoleInfo aHole = GetHole(nHoleId);
            if (aHole != null)
            {
                if (aHole.PartItem != null)
                {
                    // The equipped part is added so it appears among the candidates; the sort then
                    // keeps it in front.
                    m_ltMountPartMaterial.Insert(0, aHole.PartItem);
                }
            }
            if (m_ltMountPartMaterial != null)
            {
                m_ltMountPartMaterial.Sort(SortByGsValue);
            }
        }
        /// <summary>
        /// 获取当前正在点击的孔位的战力，对比坐骑战力是否增加
        /// </summary>
        /// <param name="nGsValue"></param>
        /// <returns></returns>
        public bool CompareGsValue(int nGsValue)
        {
            if (m_iMoudlePlay == null) return false;
            // Hands the comparison to LogicMount together with the current candidate list for the
            // selected hole.
            return m_iMoudlePlay.LogicMount.ComprareMountGs(nGsValue, m_ltMountPartMaterial);
        }
        /// <summary>
        /// 获取到已经佩戴的坐骑部
        /// </summary>
        /// <returns></returns>
        public CMountPartItemInfo GetEquipedMountPart()
        {
            // Uses the hole stored by GetMountPartItem(int); returns null when that hole or its
            // part is absent.
            CMountHoleInfo aHole = GetHole(m_nHoleId);
            if (aHole != null)
            {
                if (aHole.PartItem != null)
                {
                    return aHole.PartItem;
                }
            }
            return null;
        }

        /// <summary>
        /// 打开弹窗，点击获取部件
        /// </summary>
        /// <param name="transPos"></param>
        public void OpenGetTips(Vector3 transPos)
        {
            UiQuickItemOriginLogic aQuickItem = new UiQuickItemOriginLogic(m_iMoudlePlay);
            // Opens the item-source popup at the given position for one fixed item id with a count
            // of 1.
            aQuickItem.OpenByItemId(transPos, 50950001, 1);

        }

        /// <summary>
        /// 打开坐骑部件改装界面
        /// </summary>
        /// <param name="aMountHoleInfo"></param>
        public void OpenMountRefit(CMountHoleInfo aMountHoleInfo)
        {
            if (aMountHoleInfo != null)
            {
                // OpenUiForType returns the base type, so the result is cast; any null or
                // mismatched result aborts quietly.
                BomberUiLogicBase aBaseUiLogic = m_iMoudlePlay.OpenUiForType(E_UIForType.UI_MountsRefitComponent);
                if (aBaseUiLogic == null) return;
                UiMountsRefitComponentWindowLogic aMountHoleUi = aBaseUiLogic as UiMountsRefitComponentWindowLogic;
                if (aMountHoleUi == null) return;
                // SetData is called before Open so that the window already holds the hole and its
                // parsed materials when it opens.
                aMountHoleUi.SetData(aMountHoleInfo);
                // Removing the handler before adding it keeps exactly one subscription when this
                // runs repeatedly on the same window instance.
                aMountHoleUi.EventUpDataHoleDesigner -= UpdateDataSigner;
                aMountHoleUi.EventUpDataHoleDesigner += UpdateDataSigner;
                aMountHoleUi.Open();
            }
        }
        /// <summary>
        /// 给下一个孔位传信息
        /// </summary>
        /// <param name="aMountHoleInfo"></param>
        void UpdateDataSigner(CMountHoleInfo aMountHoleInfo)
        {
            if (EventUpDataHoleDesigner != null)
            {
                EventUpDataHoleDesigner(aMountHoleInfo);
            }
        }

        /// <summary>
        /// 拆卸操作
        /// </summary>
        /// <param name="aMountPartItemInfo"></param>
        public void PutOffMountHole(CMountPartItemInfo aMountPartItemInfo)
        {
            if (m_iMoudlePlay != null)
            {
                // Targets LogicMount.nCurHoleId, the hole set by the last GetMountPartItem(int)
                // call, not a hole taken from the part.
                m_iMoudlePlay.LogicMount.SendPutOrOffMountEquipMsg(E_MountEquptPutType.PutOff, m_iMoudlePlay.LogicMount.nCurHoleId, aMountPartItemInfo);
            }
        }

        /// <summary>
        /// 穿戴操作
        /// </summary>
        /// <param name="aMountPartItemInfo"></param>
        public void PutOnMountHole(CMountPartItemInfo aMountPartItemInfo)
        {
            // A hole id of 0 means no hole has been picked, and in that case no request is sent.
            if (m_iMoudlePlay.LogicMount.nCurHoleId != 0)
            {
                // If the role's level fails the part's level limit, the request is not sent; the
                // notice is shown only when its text entry exists.
                if (!m_iMoudlePlay.RoleInfo.ComparisonLevel(aMountPartItemInfo.aModelData.level_limited))
                {
                    if (AData<TxtData>.Dict.ContainsKey(90097432))
                    {
                        m_iMoudlePlay.ShowNotice(90097432);
                        return;
                    }
                }
                else
                {
                    m_iMoudlePlay.LogicMount.SendPutOrOffMountEquipMsg(E_MountEquptPutType.PutOn, m_iMoudlePlay.LogicMount.nCurHoleId, aMountPartItemInfo);
                }
            }
        }
        /// <summary>
        /// 打开属性说明提示框
        /// </summary>
        public void OpenPropTips()
        {
            UiMountPropTipsLogic m_logic = new UiMountPropTipsLogic(m_iMoudlePlay);
            m_logic.OpenMountTips();
        }

        /// <summary>
        /// 打开装备坐骑物品属性的提示
        /// </summary>
        /// <param name="aMountInfo"></param>
        public void OpenMountEquipTips(CItemBaseInfo aMountInfo, BomberUiLogicBase uilogic)
        {
            if (m_iMoudlePlay != null)
            {
                // Uses the tips logic from the global CGameMaster instance, not the injected
                // module. A call made while it is already showing is ignored.
                UiItemCompareDiffBackgroundLogic itemTipsLogic = RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic;
                if (itemTipsLogic.IsShowing)
                {
                    return;
                }
                itemTipsLogic.OpenWithItemInfo(aMountInfo, true, false, false, false, true, true);
            }
        }

        /// <summary>
        /// 打开坐骑的升级骑令
        /// </summary>
        public void OpenMountRide()
        {
            if (m_iMoudlePlay != null)
            {
                // SetData fills the level-up fields before Open, so the window opens with current
                // values.
                m_iMoudlePlay.LogicMount.MountsLevelupWindowLogic.SetData();
                m_iMoudlePlay.LogicMount.MountsLevelupWindowLogic.Open();
            }
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.Ui_MountRefit;
        }
        #endregion
    }
}
