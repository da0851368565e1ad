/*
 * Builds the data behind the pet archive window and keeps it in step with pet archive updates.
 * Open(PetArchiveType) picks a config array for the chosen type. InitArchiveArchiveDrawCard turns
 * each entry into an ArchiveGroup filled with one model per id, and the parameterless Open then
 * registers the prefabs and shows the window. AchieveSkillBooksModel and AchievePetModel look up
 * their template rows by nArchiveModel on first use and answer icon, quality, gray, red point and
 * click from player item and pet state. For the pet type, missing server data is requested first;
 * RefreshArchive, hooked to EventRefreshArchive, either raises EventRefreshUi or reopens the
 * window, and Close unhooks it.
 */
using System;
using UnityEngine;
using LiteCommon;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 图鉴-技能书模型
    /// </summary>
    public class AchieveSkillBooksModel : ArchiveModel
    {
        /// <summary>
        /// Cached skill template row; stays null until a lookup by nArchiveModel succeeds.
        /// </summary>
        private PetSkillData aData;
        /// <summary>
        /// 宠物技能模板数据
        /// </summary>
        public PetSkillData TempLate
        {
            get
            {
                // TryGetValue writes null on a miss, so the dictionary is searched again on every
                // access until the id exists, and the row is cached from then on.
                if (aData == null)
                {
                    LiteExtra.AData<PetSkillData>.Dict.TryGetValue(nArchiveModel, out aData);
                }
                return aData;
            }
        }

        public AchieveSkillBooksModel(int nArchiveId) : base(nArchiveId)
        {
            
        }

        public override int GetIconID()
        {
            // With no template row, icon, gray and quality all fall back to the base ArchiveModel
            // values.
            if (TempLate != null)
                return TempLate.nSkillIcon;
            return base.GetIconID();
        }

        public override bool IsGray()
        {
            if (TempLate != null)
                return Game.CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(TempLate.nSkillItemID) <= 0;
            return base.IsGray();
        }

        public override void OnClickMe()
        {
            // A click does nothing when the template row is missing.
            if(TempLate != null) 
                Game.CGameMaster.Instance.MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(TempLate.SkillItemTempLate);
        }

        public override int GetQuality()
        {
            if (TempLate != null)
                return TempLate.nSkillQuality;
            return base.GetQuality(); 
        }
    }

    /// <summary>
    /// 图鉴-宠物模型
    /// </summary>
    public class AchievePetModel : ArchiveModel
    {
        private PetInfoData aData;
        /// <summary>
        /// Cached shard item row, keyed by the template's nPetNeedDebris, so it can only load once
        /// TempLate has loaded.
        /// </summary>
        private ItemBaseData aPetCardData;
        /// <summary>
        /// 宠物模板
        /// </summary>
        public PetInfoData TempLate
        {
            get
            {
                if (aData == null)
                {
                    LiteExtra.AData<PetInfoData>.Dict.TryGetValue(nArchiveModel, out aData);
                }
                return aData;   
            }
        }

        public AchievePetModel(int nArchiveId) : base(nArchiveId)
        {
        }

        /// <summary>
        /// Relies only on the pet history check for nArchiveModel, so it still answers when
        /// TempLate is null.
        /// </summary>
        public override bool IsGray()
        {
            // 如果没有获得过该宠物，就显示成灰色
            return !Game.CGameMaster.Instance.MoudlePlay.PetLogic.IsHasPetByHistory(nArchiveModel);
        }

        /// <summary>
        /// 宠物碎片ItemData
        /// </summary>
        public ItemBaseData PetCardData
        {
            get
            {
                // Both conditions keep the lookup retrying while either the template or the shard
                // row is missing.
                if (aPetCardData == null && TempLate != null)
                {
                    LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(TempLate.nPetNeedDebris, out aPetCardData);
                }
                return aPetCardData;
            }
        }

        /// <summary>
        /// 拥有的宠碎片足够就显示可合成
        /// </summary>
        /// <returns>是否可以合成</returns>
        public override bool IsRedPoint()
        {
            // Item拥有数量可以合成宠物
            return PetCardData != null && Game.CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(PetCardData.iId) >= PetCardData.para4;
        }
        
        public override int GetIconID()
        {
            if(TempLate != null)
                return TempLate.nPetIcon;
            return base.GetIconID();
        }

        public override int GetQuality()
        {
            if (TempLate != null)
            {
                return TempLate.nPetQuality;
            }
            return base.GetQuality();
        }

        public override void OnClickMe()
        {
            // Passing true turns on the change arrows in UiPetDetailsLogic, which then builds its
            // id list from ArrPetArchiveInfo.
            Game.CGameMaster.Instance.MoudlePlay.PetLogic.UIPetDetailsLogic.Open(nArchiveModel, true);
        }
    }

    public class UiPetArchiveLogic : BomberUiLogicBase
    {
        public delegate void DelegateRefreshUi();

        /// <summary>
        /// 资源路径
        /// </summary>
        private const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_SkillBookWindow.prefab";
        public const string const_StrArchiveModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetSkillBookWindow_skillListModel.prefab";
        public const string const_StrArchiveIconPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";
        Game.CMoudlePlay m_aMoudlePlay;

        public DelegateRefreshUi EventRefreshUi;

        /// <summary>
        /// Type used by the last Open(PetArchiveType); RefreshArchive reopens with it after a
        /// server reply.
        /// </summary>
        public PetArchiveType m_eArchiveType;

        /// <summary>
        /// Groups shown by the window; null makes the parameterless Open return without showing
        /// anything.
        /// </summary>
        public System.Collections.Generic.List<ArchiveGroup> arrArchiveGroup = null;

        public Game.CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        public UiPetArchiveLogic(Game.CMoudlePlay aMoudlePlay)
        {
            this.m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            // Null when the chosen config array was null or no type was ever opened, so the window
            // stays closed.
            if (arrArchiveGroup == null) return;
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi);
            AddNeedResources(const_StrArchiveModelPath, TUiResourceType.EPanel);
            AddNeedResources(const_StrArchiveIconPath, TUiResourceType.EPanel);

            // Removing before adding keeps exactly one subscription across repeated opens, because
            // removing a handler that is not attached has no effect.
            MoudlePlay.PetLogic.EventRefreshArchive -= RefreshArchive;
            MoudlePlay.PetLogic.EventRefreshArchive += RefreshArchive;
            base.Open();
        }

        void RefreshArchive()
        {
            // While showing, only the views are told to redraw; when hidden, as after the pet
            // request sent from Open(PetArchiveType), the window is rebuilt with the stored type,
            // which now finds ArrPetArchiveInfo.
            if (IsShowing)
            {
                if (this.EventRefreshUi != null)
                {
                    EventRefreshUi.Invoke();
                }
            }
            else
                Open(m_eArchiveType);
        }

        /// <summary>
        /// Only the pet archive needs server data; the other types are read from local config, so
        /// they just redraw.
        /// </summary>
        public void SendParam()
        {   
            switch (m_eArchiveType)
            {
                case PetArchiveType.ArchivePet:
                    MoudlePlay.PetLogic.SendPetArchive();
                    break;
                case PetArchiveType.ArchivePetSkill:
                case PetArchiveType.ArchiveDrawCardLow:
                case PetArchiveType.ArchiveDrawCardHigh:
                    if (this.EventRefreshUi != null)
                    {
                        EventRefreshUi.Invoke();
                    }
                    break;
            }
        }

        public void Open(PetArchiveType eType)
        {
            // Closing first also unhooks RefreshArchive, which the pet branch below re-adds when
            // it must wait for data.
            if (IsShowing)
                Close();

            m_eArchiveType = eType;
            switch (eType)
            {
                case PetArchiveType.ArchivePet:
                    // First pet archive open: the window is not shown yet; the request is sent and
                    // RefreshArchive reopens it when EventRefreshArchive fires.
                    if (MoudlePlay.PetLogic.ArrPetArchiveInfo == null)
                    {
                        MoudlePlay.PetLogic.EventRefreshArchive -= RefreshArchive;
                        MoudlePlay.PetLogic.EventRefreshArchive += RefreshArchive;
                        SendParam();
                        return;
                    }
                    else
                        InitArchiveArchiveDrawCard(MoudlePlay.PetLogic.ArrPetArchiveInfo, eType, PetConfigData.Get().arrPetArchive);
                    break;
                case PetArchiveType.ArchivePetSkill:
                    // Skill book entries supply the group titles; the draw-card types pass none,
                    // so each title falls back to the group id.
                    InitArchiveArchiveDrawCard(PetConfigData.Get().arrPetSkillArchive, eType, PetConfigData.Get().arrPetSkillBook);
                    break;
                case PetArchiveType.ArchiveDrawCardLow:
                    InitArchiveArchiveDrawCard(PetConfigData.Get().arrLowReward, eType);
                    break;
                case PetArchiveType.ArchiveDrawCardHigh:
                    InitArchiveArchiveDrawCard(PetConfigData.Get().arrHighReward, eType);
                    break;
                default:
                    // An unknown type leaves the groups unchanged and shows nothing, though
                    // m_eArchiveType has already been replaced.
                    return;
            }
            // Open() checks arrArchiveGroup, so a null config array from any case above still ends
            // with no window.
            Open();
        }

        /// <summary>
        /// 图鉴-宠物/技能
        /// </summary>
        /// <param name="arrItem"></param>
        /// <param name="eType"></param>
        /// <param name="arrTextId"></param>
        private void InitArchiveArchiveDrawCard(PetNeedItemModel[] arrItem, PetArchiveType eType, ItemNeed[] arrTextId = null)
        {
            // Clearing the groups on null input stops Open() from showing stale data from an
            // earlier type.
            if (arrItem == null)
            {
                this.arrArchiveGroup = null;
                return;
            }
            // Each call replaces the list, so groups from the previous type are dropped.
            this.arrArchiveGroup = new System.Collections.Generic.List<ArchiveGroup>();
            int nTextId = 0;
            for (int i = 0; i < arrItem.Length; i++)
            {
                //数据
                if (arrItem[i].arrItem != null)
                {
                    // Entries with a null arrItem produce no group at all, so group count can be
                    // below arrItem.Length.
                    nTextId = GetArrTextId(arrTextId, arrItem[i].nId);
                    this.arrArchiveGroup.Add(new ArchiveGroup(nTextId, arrItem[i].nId));
                    ArchiveGroup aGroup = arrArchiveGroup[arrArchiveGroup.Count - 1];
                    for (int j = 0; j < arrItem[i].arrItem.Count; j++)
                    {
                        // Only the four archive types add models; any other type leaves the group
                        // empty.
                        switch (eType)
                        {
                            case PetArchiveType.ArchivePet:
                                aGroup.Add(new AchievePetModel(arrItem[i].arrItem[j]));
                                break;
                            case PetArchiveType.ArchivePetSkill:
                                aGroup.Add(new AchieveSkillBooksModel(arrItem[i].arrItem[j]));
                                break;
                            case PetArchiveType.ArchiveDrawCardLow:
                            case PetArchiveType.ArchiveDrawCardHigh:
                                aGroup.Add(new AchieveItemModel(arrItem[i].arrItem[j]));
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Linear scan returning the nNumber of the first entry whose nItemDataID equals nId, else
        /// nId itself; for example, with an entry (nItemDataID 3, nNumber 9001), nId 3 gives 9001
        /// and nId 4 gives 4.
        /// </summary>
        private int GetArrTextId(ItemNeed[] arrTextId, int nId)
        {
            if (arrTextId != null)
            {
                for (int i = 0; i < arrTextId.Length; i++)
                {
                    if (arrTextId[i] != null && arrTextId[i].nItemDataID == nId)
                        return arrTextId[i].nNumber;
                }
            }
            return nId;
        }

        /// <summary>
        /// 图鉴-宠物/技能
        /// </summary>
        /// <param name="eType"></param>
        /// <param name="arrID"></param>
        /// <param name="arrTextId"></param>
        private void InitArchivePetOrPetSkillModel(PetArchiveType eType, System.Collections.Generic.List<int> arrID, ItemNeed[] arrTextId)
        {
            // Groups here are made from arrTextId with nItemDataID used as a quality key, and each
            // id is then placed in the group whose key matches its template quality.
            if (arrTextId == null)
            {
                LiteCommon.BLog.E(this, "arrTextId is Null");
                return;
            }

            if (arrID == null)
            {
                LiteCommon.BLog.E(this, "arrID is Null");
                return;
            }

            this.arrArchiveGroup = new System.Collections.Generic.List<ArchiveGroup>();
            System.Collections.Generic.List<int> arrQuality = new System.Collections.Generic.List<int>();
            for (int i = 0; i < arrTextId.Length; i++)
            {
                if (arrTextId[i] != null)
                {
                    arrQuality.Add(arrTextId[i].nItemDataID);
                    arrArchiveGroup.Add(new ArchiveGroup(arrTextId[i].nNumber, arrTextId[i].nItemDataID));
                }
            }

            int nQuality = 0;
            int nIndex = 0;
            for (int i = 0; i < arrID.Count; i++)
            {
                nQuality = GetQuality(eType, arrID[i]);
                // IndexOf returns the first matching group, so a quality listed twice in arrTextId
                // fills only the first; for example, keys [1, 2, 3] and quality 2 give index 1,
                // while an id whose quality lookup fails gets -1 from GetQuality and is dropped
                // unless some key is -1.
                nIndex = arrQuality.IndexOf(nQuality);

                if (nIndex != -1)
                {
                    // Draw-card types are not handled here and add nothing.
                    switch (eType)
                    {
                        case PetArchiveType.ArchivePet:
                            arrArchiveGroup[nIndex].Add(new AchievePetModel(arrID[i]));
                            break;
                        case PetArchiveType.ArchivePetSkill:
                            arrArchiveGroup[nIndex].Add(new AchieveSkillBooksModel(arrID[i]));
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the template quality for pet or skill ids; a missing row, a null row or any
        /// other type logs an error and returns -1.
        /// </summary>
        int GetQuality(PetArchiveType eType, int nID)
        {
            switch (eType)
            {
                case PetArchiveType.ArchivePet:
                    PetInfoData aPetInfo = null;
                    if (LiteExtra.AData<PetInfoData>.Dict.TryGetValue(nID, out aPetInfo))
                    {
                        if (aPetInfo != null)
                            return aPetInfo.nPetQuality;
                    }
                    break;
                case PetArchiveType.ArchivePetSkill:
                    PetSkillData aSkillInfo = null;
                    if (LiteExtra.AData<PetSkillData>.Dict.TryGetValue(nID, out aSkillInfo))
                    {
                        if (aSkillInfo != null)
                            return aSkillInfo.nSkillQuality;
                    }
                    break;
            }

            LiteCommon.BLog.E(this, "GetQuality Type is " + eType + " nID " + nID);
            return -1;
        }

        public override void Close()
        {
            // Without unhooking, a later EventRefreshArchive would reach RefreshArchive while
            // hidden and reopen the window after the player closed it.
            MoudlePlay.PetLogic.EventRefreshArchive -= RefreshArchive;
            base.Close();
        }

    }
}
