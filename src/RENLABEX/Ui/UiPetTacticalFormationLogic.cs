/*
 * Backs the pet tactical formation window for one selected pet. Open(string) accepts the pet only
 * if it exists and has the formation function open. The view then reads positions, level,
 * properties and red points through this class. It forwards the player's clicks to the pet logic
 * as place, remove and level-up requests. The selected model and sprite ID are used by most
 * methods and are cleared on Close. The module field is assigned only in GetCurrFormationProPety
 * and is read by OnClickFormationUpLevel to get the level-up cost.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Net;
using RENLABEX.Data;
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 宠物战术阵法的逻辑类
    /// </summary>
    public class UiPetTacticalFormationLogic : UiFrameViewLogic 
	{

        public const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_ArrayWindow.prefab";
        public const string const_StrItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_PetListModel.prefab";
       
        /// <summary>
        /// Formation config helper, replaced with a new instance on every GetCurrFormationProPety
        /// call with a non-negative id.
        /// </summary>
        private CPetTacticalFormationModule module;

        private CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// Item tips window used in one level-up shortfall branch; it is created on first need and
        /// then reused.
        /// </summary>
        private UiItemTipsLogic m_aItemTipsLogic = null;
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        private CPetModel m_aSelectPetModel;
        public CPetModel aSelectPetModel
        {
            get { return m_aSelectPetModel; }
        }
        private string  aSelectPetSpriteID;
        public UiPetTacticalFormationLogic( CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(const_StrDesigner, BomberUiLogicBase.TUiResourceType.EUi);
            AddNeedResources(const_StrItemPath, BomberUiLogicBase.TUiResourceType.EPanel);        
            base.Open();
        }
        public override void Close()
        {
            aSelectPetSpriteID = null;
            m_aSelectPetModel = null;
            base.Close();
        }
        /// <summary>
        /// 传入对应宠物的SpriteID
        /// </summary>
        public void Open(string strPetSpriteID)
        {
            // A window that is already showing is closed before switching pets, which also clears
            // the previous selection.
            if (IsShowing)
            {
                Close();
            }
            CPetModel module= this.MoudlePlay.PetLogic.FindByPetSpriteID(strPetSpriteID) ;
            if (module == null)
            {
                return;
            }
            if (module!=null)
            {
                // Returns with the window left closed when the formation function is not open for
                // this pet.
                if (!module.IsOpenPetFunction(E_PetFunction.PetFormation, true))
                {
                    return;
                }
                m_aSelectPetModel = module;
            }
            // The ID is kept only when a pet matched; GetPetFormationInfo also needs a selected
            // pet to return one.
            aSelectPetSpriteID = strPetSpriteID;
            Open();
        }


        //点击阵眼和上阵界面的 +号 后弹出的窗口
        public void OnClickUpFormation(string materialPetID,int formationPos)
        {
            // Placement is keyed by the selected pet's sprite ID, with the material pet and slot
            // index taken from the view; without a selection the click is ignored.
            if (m_aSelectPetModel != null)
            {
                this.MoudlePlay.PetLogic.SendPetUpFormation(m_aSelectPetModel.SpriteID, materialPetID, formationPos);
            }
        }

        public void OnClickDownFormation(int formationPos)
        {
            if (m_aSelectPetModel!=null)
            {
                this.MoudlePlay.PetLogic.SendPetDownFormation(this.m_aSelectPetModel.SpriteID, formationPos);
            }
        }
        /// <summary>
        /// 阵法升级
        /// </summary>
        public void OnClickFormationUpLevel()
        {
            if (m_aSelectPetModel==null)
            {
                return;
            }
            // Only the first cost entry is compared with the owned count, ignoring bind state. On
            // a shortfall the cost item ID picks the redirect: two IDs open the coin exchange
            // window with the silver or gold exchange type, one opens the item tips window for
            // that item, and one opens the pay UI. The level-up request is never sent on a
            // shortfall.
            List<IdAndIntValue> costlist = module.GetUpLevelConsume(m_aSelectPetModel.PetFormationId);
            if (costlist != null && costlist.Count > 0)
            {
                IdAndIntValue cost = costlist[0];
                if (cost != null && CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(cost.nID) < cost.nValue)
                {
                    ItemBaseData data = null;
                    // Redirects happen only when the cost item has base data; otherwise the
                    // shortfall simply returns.
                    if (ItemBaseData.Dict.TryGetValue(cost.nID, out data))
                    {
                        //消耗的银两
                        if(cost.nID == 50000001)
                        {
                            if (CGameMaster.Instance.MoudlePlay.ItemLogic!=null && CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic != null)
                            {
                                CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.SilverExchange);
                            }                                                       
                        }
                        //消耗的金币
                        if (cost.nID == 50000032)
                        {
                            if (CGameMaster.Instance.MoudlePlay.ItemLogic!=null && CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic != null)
                            {
                                CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.GoldExchange);
                            }
                        }
                        //消耗的点券
                        if ((cost.nID == 50000002) && ItemBaseData.Dict.ContainsKey(50000002))
                        {
                            ItemBaseData itemTipData = ItemBaseData.Dict[50000002];
                            if (itemTipData != null)
                            {
                                if (m_aItemTipsLogic == null)
                                    m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);

                                m_aItemTipsLogic.OpenWithItemData(itemTipData, null);
                            } 
                        }
                        //购买点券
                        if ((cost.nID == 50000003) )
                        {                           
                            CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.UI_Pay);
                        } 
                    }
                    return;
                }
            }
            // Reached when there is no cost list, when the first cost is null, or when that cost
            // is covered.
            MoudlePlay.PetLogic.SendPetUplevelFormation(m_aSelectPetModel.SpriteID);
        }

       

        public CPetModel GetPetFormationInfo()
        {
            // Scans the live pet list for the stored sprite ID. It returns null when no pet was
            // selected, when Close has cleared the ID, or when no pet matches.
            List<CPetModel> arrPetList = this.MoudlePlay.PetLogic.ArrPetList;
            for (int i = 0; i < arrPetList.Count; i++)
            {
                CPetModel info = arrPetList[i];
                if (info != null && aSelectPetSpriteID!=null && m_aSelectPetModel != null && arrPetList[i].SpriteID.Equals(aSelectPetSpriteID))
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// 战术阵法第一次打开的时候
        /// 如果当前阵法不是五个那么显示前几个
        /// 默认第一个阵眼是正在加号的，预览也显示第一个,下标为0的阵眼上阵时也有可能显示第二个上阵加号           
        /// 如果当前有5个阵眼,那么显示第一个阵眼锁定的预览
        /// </summary>
        /// <returns></returns>
        public int GetDefaultSelect()
        {
            int defaultNum = 0;
            // With all 5 positions present, slot 0 is returned. Otherwise the first slot from 0 to
            // 4 that is listed by GetFromationEmptyEyes and has at least one candidate pet wins.
            // For example, if slot 0 is unlisted and slot 1 is listed with a candidate, the result
            // is 1. If no slot qualifies, the result falls back to 0.
            if (aSelectPetModel.PetFormationInfo.positionInfo.Count==5)
            {
                return defaultNum;
            }
            Dictionary<int,bool> formationPos = aSelectPetModel.GetFromationEmptyEyes();
            for (int i = 0; i < 5; i++)
            {
                if (formationPos.ContainsKey(i)&& aSelectPetModel.GetPetFormationEyesList(i).Count>0)
                {
                    defaultNum = i;
                    return defaultNum;
                }
            }
            return defaultNum;
        }


        public PetInfoData GetPetInfo(int petId)
        {
            PetInfoData petInfo;
            // The result is null when the ID has no entry in the dictionary.
            PetInfoData.Dict.TryGetValue(petId, out petInfo);
            if (petInfo!=null)
            {
                return petInfo;
            }
            return null;
        }
        /// <summary>
        /// 判断是否显示红点，当有阵法石可以上阵的时候返回true
        /// </summary>
        public bool IsShowRedPoint(int formationPos)
        {
            // True only when the slot is listed by GetFromationEmptyEyes and has at least one
            // candidate pet; every other slot gives false.
            List<CPetModel> list = aSelectPetModel.GetPetFormationEyesList(formationPos);
            Dictionary<int, bool> formationPosition= aSelectPetModel.GetFromationEmptyEyes();
            bool redpoint = false;
            if (formationPosition.ContainsKey(formationPos))
            {
                if (list != null && list.Count > 0)
                {
                    redpoint = true;
                }
                else
                { 
                    redpoint = false;
                }
            }
            return redpoint;
        }
        /// <summary>
        /// 获取当前阵法总属性里面每个阵法类型对应的属性，如果没有则返回null
        /// </summary>
        /// <param name="formationId">当前阵法的id</param>
        /// <returns></returns>
        public List<IdAndIntValue> GetCurrFormationProPety(int formationId,int formationPos)
        {
            // A negative id returns null, and an empty property list also becomes null, so callers
            // only need to test for null.
            if (formationId < 0)
            {             
                return null;
            }
            module = new CPetTacticalFormationModule();
              List<IdAndIntValue> propertyList = module.GetPropertyByFormationID(formationId, formationPos);
               if (propertyList != null && propertyList.Count > 0)
               {
                  return propertyList;
               }
            return null;
        }

        public int GetEqualOrderDes(int id)
        {
            PetReincarnData _petReincarnData = null;
            // Returns the nName field of the reincarnation entry found for the id.
            PetReincarnData.Dict.TryGetValue(id, out _petReincarnData );
            return _petReincarnData.nName;
        }

        /// <summary>
        /// 当前阵法等级
        /// </summary>
        /// <returns></returns>
        public int GetCurrFormationLevel()
        {
            PetFormationData _petFormationData=null;
            PetFormationData.Dict.TryGetValue(aSelectPetModel.PetFormationInfo.currPositionId,out _petFormationData);
            // An id with no entry gives level 0 instead of failing.
            return _petFormationData != null ? _petFormationData.level : 0;//currPositionId是当前阵法的id;

        }

        /// <summary>
        /// 点击纹身按钮
        /// </summary>
        public void OnClickFetter()
        {
            MoudlePlay.PetLogic.UIPetFetterLogic.Open();
        }

        /// <summary>
        /// 点击帮助按钮;
        /// </summary>
        public void OnClickHelp()
        {
            MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.PetFormation);
        }
        /// <summary>
        /// 点击阵法详情按钮;
        /// </summary>
        public void OnClickAllProp()
        {
            // Opens the formation property tips for the same pet, which the tips logic looks up
            // again by sprite ID.
            MoudlePlay.PetLogic.UIPetFormationPropLigic.Open(this.aSelectPetModel.SpriteID);
        }
    }
}
