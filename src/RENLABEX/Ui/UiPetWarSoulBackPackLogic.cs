/*
 * Opens the war-soul bag window and, from the soul info passed to OpenBackPack, decides which
 * operation buttons it offers. It also sends the bag, equip/remove, view and level-up requests.
 * The bag list is filtered by soul type and sorted here. While the window is showing,
 * PetLogic.EventRefreshPetSoulBackPack is forwarded to EventOpenBackPackUi with the current list
 * type so the view can redraw. Open subscribes to that event, and Close unsubscribes and resets
 * the selection, list type and button type.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Net;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiPetWarSoulBackPackLogic : UiFrameViewLogic
    {
        //宠物战魂界面预制体
        private const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetGhostWindow/ui_Pet_GhostBagWindow.prefab";
        public const string const_StrPetSoulListModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetGhostWindow/GhostBagWindow_Model.prefab";
        public const string const_StrItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        /// <summary>
        /// Called with the list type to show; this class's own call leaves manuallyOnClick at its
        /// default false.
        /// </summary>
        public DelegateOpenPetSoulBackPackUi EventOpenBackPackUi;
        //最先进入战魂背包的选中战魂信息
        private CPetSoulXQXXInfo m_CurSoulInfo;
        //进入战魂界面时选中的按钮类型
        private E_PetSoulBackPackType m_ePetSoulBackPackType;
        //出现的操作按钮类型
        private E_OpenFunctionBtnType m_eOpenFunctionBtnType;
        private CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// 第一次进入选中的战魂信息
        /// </summary>
        public CPetSoulXQXXInfo CurEnterSelectSoulInfo
        {
            get { return m_CurSoulInfo; }
            set { this.m_CurSoulInfo = value; }
        }
        /// <summary>
        /// 进入战魂界面显示的战魂列表类型
        /// </summary>
        public E_PetSoulBackPackType CurSelectSoulBackPackType
        {
            get { return m_ePetSoulBackPackType; }
            set { this.m_ePetSoulBackPackType = value; }
        }
        /// <summary>
        /// 操作按钮类型
        /// </summary>
        public E_OpenFunctionBtnType OpenFunctionBtnType
        {
            get { return m_eOpenFunctionBtnType; }
            set { this.m_eOpenFunctionBtnType = value; }
        }
        /// <summary>
        /// 主逻辑类
        /// </summary>
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }


        public UiPetWarSoulBackPackLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }


        /// <summary>
        /// 开启战魂背包
        /// </summary>
        /// <param name="tInfo">选中的战魂对象</param>
        public void OpenBackPack(CPetSoulXQXXInfo tInfo = null)
        {
            // The selection must be stored before RefreshFirstEnterSoulInfo, which reads it to
            // choose the buttons.
            m_CurSoulInfo = tInfo;
            RefreshFirstEnterSoulInfo();


            // The entered flag is set and the red point refreshed only while the flag is still
            // false, so later openings skip this.
            if (!MoudlePlay.PetLogic.m_petSoulEnterBackPackStatus)
            {
                MoudlePlay.PetLogic.m_petSoulEnterBackPackStatus = true;
                MoudlePlay.PetLogic.UpDatePetSoulBackPackRedPoint();
            }

            Open();
        }

        public override void Open()
        {
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi, false);
            AddNeedResources(const_StrPetSoulListModelPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrItemPanelPath, TUiResourceType.EPanel, false);
            // Paired with the removal in Close; the handler checks IsShowing, so events that
            // arrive while the window is not showing are ignored.
            MoudlePlay.PetLogic.EventRefreshPetSoulBackPack += RefreshPetSoulBackPack;
            base.Open();
        }

        /// <summary>
        /// 按钮操作后刷新当前显示列表(拆除镶嵌、一键拆除等操作)
        /// </summary>
        private void RefreshPetSoulBackPack()
        {
            if (IsShowing)
            {
                if (EventOpenBackPackUi != null)
                {
                    EventOpenBackPackUi(CurSelectSoulBackPackType);
                }
            }
        }
        public override void InitLogic()
        {
            base.InitLogic();
        }

        public override void Close()
        {
            base.Close();
            m_CurSoulInfo = null;
            // Resets to the defaults for the next opening: all souls listed and no operation
            // buttons.
            m_ePetSoulBackPackType = E_PetSoulBackPackType.AllType;
            m_eOpenFunctionBtnType = E_OpenFunctionBtnType.None;
            MoudlePlay.PetLogic.EventRefreshPetSoulBackPack -= RefreshPetSoulBackPack;
        }

        public override void DesignerLoadFinish()
        {
            // The bag request goes out once the layout has loaded.
            base.DesignerLoadFinish();
            #region 请求战魂背包列表
            SendRequestPetSoulBackPack();
            #endregion
        }

        #region 发送战魂协议
        /// <summary>
        /// 请求战魂背包
        /// </summary>
        public void SendRequestPetSoulBackPack()
        {
            CRequestPetWarSpriteBagMsg2321 pkg = new CRequestPetWarSpriteBagMsg2321();
            // Every send in this class goes through MoudlePlay.Master.NetGame.
            ATPackage.Instance.SendToServer(pkg, MoudlePlay.Master.NetGame);
        }


        /// <summary>
        /// 战魂一键镶嵌、穿戴。一键拆除、卸下协议
        /// </summary>
        /// <param name="type">1穿戴镶嵌,2卸下拆除全部部位,3卸下拆除单个部位</param>
        /// <param name="tInfo">战魂信息</param>
        public void SendRequestPetSoulXiangQian(int type, CPetSoulXQXXInfo tInfo)
        {
            // tInfo is dereferenced directly; its targetPetId, soulSpriteId and soulPosIndex fill
            // the package.
            CPetWarSpritePutOnOrOffMsg2323 pkg = new CPetWarSpritePutOnOrOffMsg2323();
            pkg.tyoe = type;
            pkg.petId = tInfo.targetPetId;
            pkg.warSpriteId = tInfo.soulSpriteId;
            pkg.posId = tInfo.soulPosIndex;
            ATPackage.Instance.SendToServer(pkg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 请求宠物背包战魂升级独立界面
        /// </summary>
        public void SendRequestPetSoulBackView(int soulId)
        {
            CPetWarSpriteBackViewMsg2334 pkg = new CPetWarSpriteBackViewMsg2334();
            pkg.warSpriteId = soulId;
            ATPackage.Instance.SendToServer(pkg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 请求战魂升级协议
        /// </summary>
        public void SendRequestPetSoulLevelUpView(int soulId)
        {
            CWarSpriteLevelUpMsg2325 pkg = new CWarSpriteLevelUpMsg2325();
            pkg.warSpriteId = soulId;
            ATPackage.Instance.SendToServer(pkg, MoudlePlay.Master.NetGame);
        }
        #endregion

        /// <summary>
        /// 战魂背包根据类型切换显示战魂列表
        /// </summary>
        /// <param name="fgType"></param>
        public List<CPetSoulSpriteBagInfo> GetPetSoulBackPackSpriteListByType(E_PetSoulBackPackType fgType)
        {
            // Returns a new empty list when the bag has not been loaded. AllType hands back
            // PetLogic's own list, so the sort below reorders it in place. GlobalType keeps
            // templates with nSoulType 1 and SkillType keeps those with 2, skipping entries
            // without a template, and any other type gives an empty list.
            List<CPetSoulSpriteBagInfo> tNewInfo = new List<CPetSoulSpriteBagInfo>();

            if (MoudlePlay.PetLogic.PetSoulBackPackSpriteInfoList == null)
                return tNewInfo;

            switch (fgType)
            {
                case E_PetSoulBackPackType.AllType:
                    tNewInfo = MoudlePlay.PetLogic.PetSoulBackPackSpriteInfoList;
                    break;
                case E_PetSoulBackPackType.GlobalType:
                    for (int i = 0; i < MoudlePlay.PetLogic.PetSoulBackPackSpriteInfoList.Count; i++)
                    {
                        if (MoudlePlay.PetLogic.PetSoulBackPackSpriteInfoList[i].PetSoulTempLate != null && MoudlePlay.PetLogic.PetSoulBackPackSpriteInfoList[i].PetSoulTempLate.nSoulType == 1)
                        {
                            tNewInfo.Add(MoudlePlay.PetLogic.PetSoulBackPackSpriteInfoList[i]);
                        }
                    }
                    break;
                case E_PetSoulBackPackType.SkillType:
                    for (int i = 0; i < MoudlePlay.PetLogic.PetSoulBackPackSpriteInfoList.Count; i++)
                    {
                        if (MoudlePlay.PetLogic.PetSoulBackPackSpriteInfoList[i].PetSoulTempLate != null && MoudlePlay.PetLogic.PetSoulBackPackSpriteInfoList[i].PetSoulTempLate.nSoulType == 2)
                        {
                            tNewInfo.Add(MoudlePlay.PetLogic.PetSoulBackPackSpriteInfoList[i]);
                        }
                    }
                    break;
            }
            if (tNewInfo != null)
            {
                tNewInfo.Sort(SoulPetListSort);
            }
            return tNewInfo;
        }

        /// <summary>
        /// 战魂背包排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private int SoulPetListSort(CPetSoulSpriteBagInfo x, CPetSoulSpriteBagInfo y)
        {
            // value is -1, so returning it puts x first. A greater isTargetPet comes first. Within
            // a group, higher nSoulQuality comes first when both templates exist, then higher
            // soulSpriteId. Example: with equal isTargetPet, qualities 5 and 3 return -1 and place
            // x first, and only equal ids return 0.
            int value = -1;

            if (x.isTargetPet == y.isTargetPet)
            {
                if (x.PetSoulTempLate != null && y.PetSoulTempLate != null)
                {
                    if (x.PetSoulTempLate.nSoulQuality > y.PetSoulTempLate.nSoulQuality)
                    {
                        return value;
                    }
                    else if (x.PetSoulTempLate.nSoulQuality < y.PetSoulTempLate.nSoulQuality)
                    {
                        return -value;
                    }
                }

                if (x.soulSpriteId > y.soulSpriteId)
                {
                    return value;
                }
                else if (x.soulSpriteId < y.soulSpriteId)
                {
                    return -value;
                }
            }
            else
            {
                if (x.isTargetPet > y.isTargetPet)
                {
                    return value;
                }
                else
                {
                    return -value;
                }
            }

            return 0;
        }

        /// <summary>
        /// 获取新增操作按钮类型
        /// </summary>
        private void RefreshFirstEnterSoulInfo()
        {
            // Every path below overwrites None. A null selection offers UpgradeType, a selection
            // with a nonzero soulSpriteId offers UpgradeAndDischargeType, and any other selection
            // offers MosaicType.
            OpenFunctionBtnType = E_OpenFunctionBtnType.None;

            if (CurEnterSelectSoulInfo == null)
            {
                OpenFunctionBtnType = E_OpenFunctionBtnType.UpgradeType;
                return;
            }

            if (CurEnterSelectSoulInfo.soulSpriteId != 0)
            {
                OpenFunctionBtnType = E_OpenFunctionBtnType.UpgradeAndDischargeType;
            }
            else
            {
                OpenFunctionBtnType = E_OpenFunctionBtnType.MosaicType;
            }
        }

        public delegate void DelegateOpenPetSoulBackPackUi(E_PetSoulBackPackType psType, bool manuallyOnClick = false);
    }
}
