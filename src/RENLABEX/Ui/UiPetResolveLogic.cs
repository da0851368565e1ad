/*
 * Backs the pet decompose window and its pet compounding part. Open registers three prefabs and
 * rebuilds the compound table from AData<PetCompoundData> into dic_AllCanHeChengPet, keyed by
 * target petId, together with display models in lt_petModel. It then sorts the shared pet list and
 * copies every templated pet into the decompose list. Compounding runs in order:
 * SetCurSelectPetModel picks a target and clears earlier picks, SetAlreadySelectPet and ClearHad
 * edit the chosen material pets, SetChoicePers records the chosen fragments, and OnClickToHeCheng
 * checks the special item, pet count and fragment count before a confirm box sends the request.
 * Close empties the table and all selections, so lookups by id fail while the window is closed.
 */
using System;
using System.Collections.Generic;
using LiteCommon;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
using message;
using Random = System.Random;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 此类负责 宠物分解界面的接口实现。
    /// </summary>
    public class UiPetResolveLogic : UiFrameViewLogic
    {

        /// <summary>
        /// Main-function id looked up by all three SwitchFunctionIsOpen checks.
        /// </summary>
        public const int SYNTHESIS_FUNCTION_ID = 79000200;
        /// <summary> 自身设计器路径 </summary>
        private const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_DecomposWindow_New.prefab";
        public const string const_StrPetListModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_PetListModel.prefab";
        public const string const_StrResolveModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetDecomposWindow_ListModel.prefab";
        public Action EventUpdatePerCount;
        /// <summary>
        /// Filled by InitAllPetData on Open and emptied on Close. While it is empty,
        /// GetCurHeChengData and the int overload of CheckHaveSureSynthesisPetById find nothing.
        /// </summary>
        private Dictionary<int, PetCompoundData> dic_AllCanHeChengPet = new Dictionary<int, PetCompoundData>();
        /// <summary>
        /// Holds one display model per compound target. A target with no PetInfoData entry is in
        /// the table but missing from this list.
        /// </summary>
        private List<CPetModel> lt_petModel = new List<CPetModel>();

        /// <summary> 本地玩家数据 </summary>
        private CMoudlePlay m_aMoudlePlay;

       

        /// <summary>
        /// 宠物合成结果信息
        /// </summary>
        public Action<int, bool> PetCompoundResult { get; set; }

        /// <summary>
        /// 宠物合成，播放特效结果信息
        /// </summary>
        public Action EffectPlayFinish { get; set; }

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        /// <summary> 宠物分解界面列表 </summary>
        public List<CPetModel> arrPetModel
        {
            get { return arrListPetModel; }
        }

        /// <summary>
        /// Both values are set by FiltrateSynthesisPet on every call, including calls made by the
        /// readiness checks, so they hold the arguments of the latest filter run.
        /// </summary>
        public PetCompoundData.Condition curSelectPetModelCondition { get; private set; }

        public int curPetModelId { get; private set; }

        /// <summary>
        /// Material pets chosen for the current target. The list is created on first read, so this
        /// never returns null, even after Close has nulled the field.
        /// </summary>
        public List<PetHeChengInfo> alreadyList { get { if (_alreadyList == null) { _alreadyList = new List<PetHeChengInfo>(); } return _alreadyList; } }

        /// <summary>
        /// Chosen fragment items, each stored as an item id plus a selected count; created lazily
        /// like alreadyList.
        /// </summary>
        public List<IdAndIntValue> ChoisePers { get { if (lt_ChoisePers == null) { lt_ChoisePers = new List<IdAndIntValue>(); } return lt_ChoisePers; } }

        private List<RENLABEX.Game.CPetModel> arrListPetModel;
        private List<PetHeChengInfo> _alreadyList;
        private List<IdAndIntValue> lt_ChoisePers;
        //已选择的宠物模型
        CPetModel m_CurSelectPetModel;


        public UiPetResolveLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            // Prefabs are registered before base.Open. InitAllPetData then resets the target and
            // curPetModelId, and the sort runs before FiltratePet so the decompose list follows
            // the sorted order.
            AddNeedResources(const_StrDesigner, BomberUiLogicBase.TUiResourceType.EUi, false);
            AddNeedResources(const_StrPetListModelPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            AddNeedResources(const_StrResolveModelPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            InitAllPetData();
            MoudlePlay.PetLogic.PetParamSort();
            FiltratePet();
            base.Open();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
            // Nulling these two lists is enough because their properties recreate them. The table
            // and display list are cleared in place because those instances are created once with
            // the object and refilled by InitAllPetData.
            _alreadyList = null;
            lt_ChoisePers = null;
            m_CurSelectPetModel = null;
            dic_AllCanHeChengPet.Clear();
            lt_petModel.Clear();
            base.Close();
        }

        /// <summary>
        /// Rebuilds the decompose list from the current shared pet list without replacing the list
        /// instance.
        /// </summary>
        public void UpdatePetLite()
        {
            FiltratePet();
        }

        /// <summary>
        /// 筛选数据
        /// </summary>
        private bool FiltratePet()
        {
            List<CPetModel> arrPetModel = MoudlePlay.PetLogic.ArrPetList;
             
            // The instance is reused and cleared rather than replaced, so a reference taken from
            // arrPetModel stays current. Pets without a template are left out.
            if (arrListPetModel == null)
            {
                arrListPetModel = new List<CPetModel>();
            }
            else
            {
                arrListPetModel.Clear();
            }
            for (int i = 0; i < arrPetModel.Count; i++)
            {
                if (arrPetModel[i] != null && arrPetModel[i].PetTempLate != null)
                {
                    arrListPetModel.Add(arrPetModel[i]);
                }
            }
            return arrListPetModel.Count > 0;
        }

        /// <summary>
        /// 分解宠物
        /// </summary>
        public void ResolvePet(params string[] arrPetSpriteID)
        {
            // An empty call sends nothing; otherwise all sprite ids go out in one request.
            if (arrPetSpriteID.Length == 0) { return; }
            MoudlePlay.PetLogic.SendPetRresolve(arrPetSpriteID);
        }


        public bool CheckHaveSureSynthesisPet()
        {
            // Scans the whole config table rather than dic_AllCanHeChengPet, so it also works
            // while the window is closed. It returns true at the first target whose pet
            // conditions, special item count and fragment total are all met. Each pet check runs
            // FiltrateSynthesisPet and so overwrites curPetModelId.
            var item = AData<PetCompoundData>.Dict.GetEnumerator();
            while (item.MoveNext())
            {
               var CanBagPetCount = CheckHaveSureSynthesisPetById(item.Current.Value);
               var CanMaterialCount = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(item.Current.Value.SpecialItem.nID) >= item.Current.Value.SpecialItem.nValue;
               var CanSuiPiCount = GetAllRedPerCount() >= item.Current.Value.material_debris_num;
               if (CanBagPetCount && CanMaterialCount && CanSuiPiCount)
               {
                   return true;
               }
            }
            return false;
        }

        /// <summary>
        /// 检查某个合成宠物 是否已经达到合成条件
        /// </summary>
        /// <param name="petId"></param>
        public bool CheckHaveSureSynthesisPetById(int petId)
        {
            PetCompoundData mData = null;
            // Only targets loaded by the last Open are found, so an unknown id or a closed window
            // returns false. The three checks match those of CheckHaveSureSynthesisPet for a
            // single target.
            if (dic_AllCanHeChengPet.ContainsKey(petId))
            {
                mData = dic_AllCanHeChengPet[petId];
            }
            if (mData != null)
            {
                bool infoSytheticCondition = CheckHaveSureSynthesisPetById(mData);
               bool CanMaterialCount = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(mData.SpecialItem.nID) >= mData.SpecialItem.nValue;
               bool CanSuiPiCount = GetAllRedPerCount() >= mData.material_debris_num;
               return infoSytheticCondition && CanMaterialCount && CanSuiPiCount;
            }
            return false;
        }

        public bool CheckHaveSureSynthesisPetById(PetCompoundData data)
        {
            // Each condition is tested on its own and needs at least needCount owned pets that
            // pass FiltrateSynthesisPet for its petId. For conditions needing 2 and 1 pets,
            // finding 2 and 0 fails on the second. An empty condition list returns true.
            List<PetCompoundData.Condition> condition = data.GetCondition();
            for (int i = 0; i < condition.Count; i++)
            {
                if (FiltrateSynthesisPet(condition[i].petId,condition[i]).Count < condition[i].needCount)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 获取红色碎片数量
        /// </summary>
        public int GetAllRedPerCount()
        {
            int count = 0;
            // Sums the stack counts of pet card fragment items whose quality is 6, leaving out
            // model 50840084. For example, stacks of 3 and 4 at that quality give 7; no items
            // gives 0.
            CNormalItemInfo[] normalItem = MoudlePlay.ItemLogic.GetNormalItemsByType(EItemType.E_PetCardDebris);
            if (normalItem == null || normalItem.Length == 0)
            {
                return count;
            }
            for (int i = 0; i < normalItem.Length; i++)
            {
                if (normalItem[i].nQuality == 6 && normalItem[i].nModelId != 50840084)
                {
                    count += normalItem[i].nCount;
                }
            }
            return count;
        }

        public List<CPetModel> GetSynthesisPetModelList()
        { 
            // Returns the live list, so the caller sees later clears and refills.
            return lt_petModel;
        }


        /// <summary>
        /// 接收服务器发送的宠物合成  分解结果
        /// </summary>
        /// <param name="parentPetId">父亲宠物id</param>
        /// <param name="isSuccess">结果</param>
        public void InvokePetCompoundServerResult(int parentPetId, bool isSuccess)
        {
            // Forwards the server result to PetCompoundResult when a handler is set.
            if (PetCompoundResult != null)
            {
                PetCompoundResult(parentPetId, isSuccess);
            }   
        }


        /// <summary>
        /// 筛选可以作为材料的宠物 （剔除不能参与合成的宠物（特殊，或已经上阵）））
        /// </summary>
        public List<CPetModel> FiltrateSynthesisPet(int _curPetModelId, PetCompoundData.Condition _curSelectPetModelCondition)
        {
            curPetModelId = _curPetModelId;
            curSelectPetModelCondition = _curSelectPetModelCondition;
             
            // Reads the shared pet list on each call and returns a new list of matches.
            List<CPetModel> petCompoundList = MoudlePlay.PetLogic.ArrPetList;

            List<CPetModel> __petList = new List<CPetModel>();

            for (int i = 0; i < petCompoundList.Count; i++)
            {
                CPetModel mPetModel = petCompoundList[i];
                //petId type 判定条件
                if (mPetModel != null && mPetModel.PetTempLate != null && mPetModel.PetModelId == _curPetModelId
                    && mPetModel.PetBattleType == E_PetBattleType.None && !m_aMoudlePlay.PetLogic.IsPetDispatching(mPetModel))
                {
                    PetCompoundData.Condition mData = _curSelectPetModelCondition;
                    bool InfoIsMatching = false;
                    // Each type compares a different pet value with mData.value using >=. A match
                    // also overwrites the pet's petSynthesisCondition, whose flag is true only
                    // when the value is strictly above. For Breach with value 3: breakthrough 5
                    // matches with true, 3 matches with false, and 2 is left out. A type not
                    // listed never matches.
                    switch (mData.type)
                    {
                        case PetCompoundData.PetCompoundCondition.Breach:
                            if (mPetModel.PetBreakThrough >= mData.value)
                            {
                                InfoIsMatching = true;
                                mPetModel.petSynthesisCondition = new PetCompoundStruct(mPetModel.PetModelId, mData, (mPetModel.PetBreakThrough - mData.value) > 0 ? true : false);
                            }
                            break;
                        case PetCompoundData.PetCompoundCondition.Devour:
                            if (mPetModel.FuseLevel >= mData.value)
                            {
                                InfoIsMatching = true;
                                mPetModel.petSynthesisCondition = new PetCompoundStruct(mPetModel.PetModelId, mData, (mPetModel.FuseLevel - mData.value) > 0 ? true : false);
                            }
                            break;
                        case PetCompoundData.PetCompoundCondition.GatherGhostLevel:
                            if (mPetModel.PetFormationLevel >= mData.value)
                            {
                                InfoIsMatching = true;
                                mPetModel.petSynthesisCondition = new PetCompoundStruct(mPetModel.PetModelId, mData, (mPetModel.PetFormationLevel - mData.value) > 0 ? true : false);
                            }
                            break;
                        case PetCompoundData.PetCompoundCondition.Power:
                            if (mPetModel.PetFight >= mData.value)
                            {
                                InfoIsMatching = true;
                                mPetModel.petSynthesisCondition = new PetCompoundStruct(mPetModel.PetModelId, mData, (mPetModel.PetFight - mData.value) > 0 ? true : false);
                            }
                            break;
                        case PetCompoundData.PetCompoundCondition.Rebirth:
                            if (mPetModel.PetRebirthCount >= mData.value)
                            {
                                InfoIsMatching = true;
                                mPetModel.petSynthesisCondition = new PetCompoundStruct(mPetModel.PetModelId, mData, (mPetModel.PetRebirthCount - mData.value) > 0 ? true : false);
                            }
                            break;
                            
                    }
                    if (InfoIsMatching)
                    {
                        __petList.Add(mPetModel);
                    }
                }
            }
            return __petList;
        }

        /// <summary>
        /// 判断某功能是否开启
        /// </summary>
        public bool SwitchFunctionIsOpen(out CMainFuncinfo info)
        {
            // Only tells whether a main-function entry exists for SYNTHESIS_FUNCTION_ID; the level
            // checks are separate methods.
            CMainFuncinfo _info = m_aMoudlePlay.LogicUi.GetMainFuncinfo(SYNTHESIS_FUNCTION_ID);
            if (_info == null)
            {
                info = null;
                return false;
            }
            info = _info;
            return true;
        }

        public bool IsCanOpenHeCheng()
        {
            // All three checks must pass, in this order; the info they output is discarded.
            CMainFuncinfo info;
            if (!SwitchFunctionIsOpen(out info))
            {
                return false;
            }
            if (!SwitchFunctionIsOpenForLevel(out info))
            {
                return false;
            }
            if (!SwitchFunctionIsOpenForPeakLevel(out info))
            {
                return false;
            }
           
            return true;
        }

        /// <summary>
        /// 是否开启（检查等级）  玩家等级是否达到  开启等级 ，检查非巅峰等级开启   巅峰等级 填0
        /// </summary>
        public bool SwitchFunctionIsOpenForLevel(out CMainFuncinfo info)
        {
            CMainFuncinfo _info = m_aMoudlePlay.LogicUi.GetMainFuncinfo(SYNTHESIS_FUNCTION_ID);
            if (_info == null)
            {
                info = null;
                return false;
            }
            // The normal level check applies only when open_peaklevel is 0. When a peak level is
            // set, this method passes and the level check is left to
            // SwitchFunctionIsOpenForPeakLevel.
            if (_info.MainFuncData.open_peaklevel == 0 && !m_aMoudlePlay.RoleInfo.ComparisonLevel(_info.MainFuncData.open_level))
            {
                info = _info;
                return false;
            }
            info = _info;
            return true;
        }

        /// <summary>
        /// 是否开启（检查巅峰等等）  玩家等级是否达到 巅峰等级（开启等级 + 1） 检查巅峰等级开启   开启等级 填0 
        /// </summary>
        public bool SwitchFunctionIsOpenForPeakLevel(out CMainFuncinfo info)
        {
            CMainFuncinfo _info = m_aMoudlePlay.LogicUi.GetMainFuncinfo(SYNTHESIS_FUNCTION_ID);
            if (_info == null)
            {
                info = null;
                return false;
            }
            // Applies only when open_level is 0 and compares the role with open_peaklevel +
            // 1000000. For open_peaklevel 5, ComparisonLevel receives 1000005.
            if (_info.MainFuncData.open_level == 0 && !m_aMoudlePlay.RoleInfo.ComparisonLevel(_info.MainFuncData.open_peaklevel + 1000000))
            {
                info = _info;
                return false;
            }
            info = _info;
            return true;
        }

        public void SetChoicePers(List<CPetComposePerItemInfo> list)
        {
            // Replaces the whole fragment choice; a null or empty list leaves it empty.
            ChoisePers.Clear();
            if (list != null && list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    IdAndIntValue id = new IdAndIntValue();
                    id.nID = list[i].nItemId;
                    id.nValue = list[i].nSelectNum;
                    ChoisePers.Add(id);
                }
            }
        }

        public int GetChoicePerCount()
        {
            // Total fragments chosen across all items; choices of 2 and 3 give 5.
            int count = 0;
            for (int i = 0; i < ChoisePers.Count; i++)
            {
                count += ChoisePers[i].nValue;
            }
            return count;
        }

        public void SetAlreadySelectPet(PetHeChengInfo model)
        {
            // A pet already picked with the same SpriteID is not added again.
            if (!GetAlreadyChoice(model.SpriteID))
            {
                alreadyList.Add(model);
            }
        }

        public void ClearHad(int id)
        {
            if (alreadyList != null && alreadyList.Count>0)
            {
                // Walks backwards so that a removal does not skip the next entry; every pet with
                // this modelID is dropped.
                for (int i = alreadyList.Count-1; i >= 0; i--)
                {
                    if (alreadyList[i].modelID == id)
                    {
                        alreadyList.Remove(alreadyList[i]);
                    }
                }
            }
        }

        public bool GetAlreadyChoice(string str)
        {
            // Checks the field, not the property, so this call never creates the list.
            if (alreadyList != null)
            {
                for (int i = 0; i < alreadyList.Count; i++)
                {
                    if (alreadyList[i].SpriteID == str)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void ClearAlreadyPetList()
        {
            // Goes through the properties, which recreate the lists if Close nulled them.
            alreadyList.Clear();
            ChoisePers.Clear();
        }

        public void OnClickToHeCheng()
        {
            // Needs a target set by SetCurSelectPetModel that has an entry in the table. The
            // checks run in order: special item, then pet count, then fragment count. The first
            // failure shows its notice and stops.
            PetCompoundData data = GetCurHeChengData(CurSelectPetModel.PetModelId);
            if (MoudlePlay.ItemLogic.GetItemCountIgnoreBind(data.SpecialItem.nID) < data.SpecialItem.nValue)
            {
                MoudlePlay.ShowNotice(90177277);
                return;
            }
            List<string> lt_Choice = new List<string>();
            for (int i = 0; i < alreadyList.Count; i++)
            {
                lt_Choice.Add(alreadyList[i].SpriteID);
            }
            int needNum = 0;

            needNum = 0;
            // needNum is the sum of needCount over all conditions. Needs of 2 and 1 give 3, so two
            // picked pets fail this check.
            for (int i = 0; i < data.GetCondition().Count; i++)
            {
                needNum += data.GetCondition()[i].needCount;
            }

            if (lt_Choice.Count < needNum)
            {
                MoudlePlay.ShowNotice(90177275);
                return;
            }

            if (GetChoicePerCount() < data.material_debris_num)
            {
                MoudlePlay.ShowNotice(90177276);
                return;
            }
            // Each chosen fragment becomes an ItemInfo carrying its model id and count for the
            // request.
            var items = new List<ItemInfo>();
            for (int i = 0; i < ChoisePers.Count; i++)
            {
                ItemInfo info = new ItemInfo();
                info.itemModelId = ChoisePers[i].nID;
                info.itemNum = ChoisePers[i].nValue;
                items.Add(info);
            }

            // The request is sent only on confirmation. It uses the pet and fragment lists built
            // here, but reads CurSelectPetModel again at the moment of confirmation.
            MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90177674), () =>
            {
                MoudlePlay.PetLogic.SendPetCompoundMessage(CurSelectPetModel.PetModelId,lt_Choice,items);
                MoudlePlay.UiMessageBoxLogic.Close();
            });
        }

        public void OnClickOpenPer(int count)
        {
            MoudlePlay.PetLogic.UiPetComposeSelectPerLogic.Open(count);
        }

        /// <summary>
        /// 获取必需品详细
        /// </summary>
        public void OnClickShowSpceialTip()
        {
            if (CurSelectPetModel != null)
            {
                // Nothing opens if no target is selected or if the special item id has no
                // ItemBaseData entry.
                PetCompoundData data = GetCurHeChengData(CurSelectPetModel.PetModelId);
                ItemBaseData obj;
                if (AData<ItemBaseData>.Dict.TryGetValue(data.SpecialItem.nID, out obj))
                {
                    MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(obj, this);
                }
            }
        }

        public PetCompoundData GetCurHeChengData(int id)
        {
            // Returns null for id 0, for an id not in the table and whenever the window is closed.
            if (dic_AllCanHeChengPet != null && id != 0 && dic_AllCanHeChengPet.ContainsKey(id))
            {
                return dic_AllCanHeChengPet[id];
            }
            return null;
        }

        public void SetCurSelectPetModel(CPetModel model)
        {
            // Changing the target drops the chosen material pets and fragments, since those were
            // picked for the old target.
            m_CurSelectPetModel = model;
            ClearAlreadyPetList();
        }

        public CPetModel CurSelectPetModel { get { return m_CurSelectPetModel; } }

        private void InitAllPetData()
        {
            dic_AllCanHeChengPet.Clear();
            lt_petModel.Clear();
            //获取功能现可合成宠物列表
            var item = AData<PetCompoundData>.Dict.GetEnumerator();
            while (item.MoveNext())
            {
                // Dictionary.Add throws if two config entries share a petId, so target ids in the
                // table must be unique.
                dic_AllCanHeChengPet.Add(item.Current.Value.petId, item.Current.Value);
                PetInfoData tempModel;
                if (AData<PetInfoData>.Dict.TryGetValue(item.Current.Value.petId, out tempModel))
                {
                    // A fresh model built from config data, not one of the player's own pets.
                    CPetModel pet = new CPetModel(tempModel);
                    lt_petModel.Add(pet);
                }
            }
            // Each Open starts with no target and curPetModelId set to 0.
            m_CurSelectPetModel = null;
            curPetModelId = 0;
        }
    }

    /// <summary>
    /// Identifies one chosen material pet: ClearHad removes entries by modelID, and
    /// GetAlreadyChoice finds a single pet by SpriteID.
    /// </summary>
    public struct PetHeChengInfo
    {
        public int modelID;
        public string SpriteID;

        public PetHeChengInfo(int _modelID, string _spriteID)
        {
            modelID = _modelID;
            SpriteID = _spriteID;
        }
    }
}
