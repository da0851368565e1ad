/*
 * Shows the diamond skill detail window for one of the player's pets and sends the upgrade
 * request. Open(strSpriteId) resolves the pet through the pet logic and Open(CPetModel) stores it.
 * The parameterless Open returns without a stored pet, sets IsCanUpdate from whether the pet has a
 * jewel skill level, and loads static pet data only when it has none. OnClickSendUpdate checks the
 * item cost for the current level before sending, and the other handlers open item tips and the
 * list of pets the jewel can affect.
 */
using System;
using message;
using RENLABEX.Net;
using Game = RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiPetJewelSkillLogic : BomberUiLogicBase
    {
        const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_SkillBuffDetailWindow.prefab";

        Game.CMoudlePlay m_aMoudlePlay;
        Game.CPetModel m_aPetModel;     //玩家持有的宠物的数据
        

        public Game.CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }
        public Game.CPetModel PetModel { get { return m_aPetModel; } }
        public GhostPetSkill PetJewelSkill {
            get
            {
                // Null when the pet has no diamond skill level, which OnClickSendUpdate treats as
                // needing no cost check.
                return this.PetModel.nPetJewelSkillLevel;
            }
        } 
        public Action EventUpdate;
        bool isCanUpdate;
        public bool IsCanUpdate { get { return isCanUpdate; } }

        RENLABEX.Data.PetInfoData m_PetInfoData;

        public RENLABEX.Data.PetInfoData PetInfoData { get { return m_PetInfoData; } }
        public UiPetJewelSkillLogic(Game.CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public void Open(string strSpriteId)//传入精灵ID
        {
            if (IsShowing)
            {
                Close();
            }   
            // If the lookup yields null, the parameterless Open returns without showing anything.
            Open(MoudlePlay.PetLogic.FindByPetSpriteID(strSpriteId));
        }

        public void Open(Game.CPetModel aPetModel)
        {
            if (IsShowing)
            {
                // Close nulls m_aPetModel, so the close must come before the new pet is stored.
                Close();
            }
            m_aPetModel = aPetModel;        //存储一份本精灵的数据
            Open();     //打开界面的时候根据赋值后的model进行初始化   
        }

        public override void Open()
        {
            if (m_aPetModel == null)
            {
                return;
            }
            isCanUpdate = m_aPetModel.nPetJewelSkillLevel != null ? true : false;
            

            if (!isCanUpdate)   //进入的时候，首先判断精灵是否激活了钻石技能，如果没有激活
            {                   //初始化精灵静态数据
                // Static data is loaded only when there is no jewel skill, so PetInfoData stays
                // null for pets that have one.
                InitPetData();
            }
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
            m_PetInfoData = null;
            isCanUpdate = false;
            m_aPetModel = null;
            base.Close();
        }

        /// <summary>
        /// 初始化精灵静态数据表
        /// </summary>
        void InitPetData()
        {
            m_PetInfoData = null;
            LiteExtra.AData<RENLABEX.Data.PetInfoData>.Dict.TryGetValue(m_aPetModel.PetModelId, out m_PetInfoData);

        }
        /// <summary>
        /// 发送升级钻石技能    //升级方法在精灵界面响应
        /// </summary>
        public void OnClickSendUpdate()
        {
            //检查道具够不够 利用升级表数据来检测
            if (PetJewelSkill != null)
            {   //如果有钻石技能的等级
                RENLABEX.Data.IdAndIntValue aItemNeedData = null;
                // The cost is keyed by the current skill level; a level absent from the table
                // returns without sending.
                if (RENLABEX.Data.PetConfigData.Get().dic_PetJewelSkills.ContainsKey(PetJewelSkill.skillLevel))
                    aItemNeedData = RENLABEX.Data.PetConfigData.Get().dic_PetJewelSkills[PetJewelSkill.skillLevel];
                if (aItemNeedData == null)
                    return;
                // Counts items ignoring bind state; for example, a cost of 10 with 8 owned shows a
                // notice and sends nothing.
                if (MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aItemNeedData.nID, true) < aItemNeedData.nValue)
                {
                    MoudlePlay.ShowNotice(90177390, 0);
                    return;
                }
            }

            // Reached directly when PetJewelSkill is null, so no item check happens in that case.
            CGhostPetUpDiamondSkill2673 aMsg = new CGhostPetUpDiamondSkill2673();
            aMsg.GhostPetUpId = PetModel.SpriteID;
            ATPackage.Instance.SendToServer(aMsg, MoudlePlay.Master.NetGame);

        }

        /// <summary>
        /// 显示需求道具详细
        /// </summary>
        /// <param name="id"></param>
        public void OnClickShowItemTip(int id)
        {
            RENLABEX.Data.ItemBaseData itemData = null;
            // Unknown item ids open no tip; the tip is opened with this logic passed in.
            if (LiteExtra.AData<RENLABEX.Data.ItemBaseData>.Dict.TryGetValue(id, out itemData))
                MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(itemData, this);
        }

        /// <summary>
        /// 打开可以使用钻石的精灵
        /// </summary>
        public void OnClickOpenUse()
        {
            // Passes the pet's model id, not its sprite id.
            MoudlePlay.PetLogic.UiPetJewelCanEffectLogic.Open(PetModel.PetModelId);
        }
    }
}
