/*
 * For a pet given by model id, lists the archived pets whose leader skills share at least one
 * entry with that pet's jewel list, and marks each as owned or not. Open(ModelID) looks up the pet
 * data, keeps its jewel list, rebuilds Lt_Effects through InitAllPetInfo and only then opens.
 * InitAllPetInfo walks every pet id of every archive entry, CheckCanUse tests the overlap and
 * CheckIsUnLock checks the owned model ids. Close drops all the lists.
 */
using System;
using System.Collections.Generic;
using message;
using Game = RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiPetJewelCanEffectLogic : BomberUiLogicBase
    {
        const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_SkillBuffPetWindow.prefab";
        public const string const_StrProp = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/Pet_SkillBuffPetWindow_Model.prefab";

        Game.CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// Jewel list of the pet passed to Open(ModelID); CheckCanUse compares leader skills
        /// against it.
        /// </summary>
        List<int> lt_JewelPetJewelSkill;
        /// <summary>
        /// Reused as the out target of every lookup, so after InitAllPetInfo it holds the last
        /// archived pet found rather than the opened pet.
        /// </summary>
        PetInfoData m_Tempdata;
        List<int> lt_PetCanUseSkill;
        public Game.CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }
        public UiPetJewelCanEffectLogic(Game.CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }
        private List<JewelPetEffectInfo> m_lt_Effects;
        /// <summary>
        /// Created on first read, so after Close nulls it the next read returns a new empty list.
        /// </summary>
        public List<JewelPetEffectInfo> Lt_Effects {

            get
            {
                if (m_lt_Effects == null)
                {
                    m_lt_Effects = new List<JewelPetEffectInfo>();
                }
                return m_lt_Effects;
            }
           
        }
        #region 打开/关闭 界面

        public override void Close()
        {
            lt_PetCanUseSkill = null;
            m_Tempdata = null;
            m_lt_Effects = null;
            lt_JewelPetJewelSkill = null;
            base.Close();
        }

        public override void Open()
        {
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi, false);
            AddNeedResources(const_StrProp, TUiResourceType.EPanel, false);
            base.Open();
        }

        #endregion


        public void Open( int ModelID)
        {
            // On a failed lookup the jewel list and effects are not rebuilt and the window is not
            // opened.
            m_Tempdata = null;

            //打开调用的接口，根据精灵ID来，打开本精灵可激活的效果
            if (LiteExtra.AData<PetInfoData>.Dict.TryGetValue(ModelID, out m_Tempdata))
            {
             
                lt_JewelPetJewelSkill = m_Tempdata.lt_petJewels;
                InitAllPetInfo();
                Open();
            }
           

        }
        void InitAllPetInfo()
        {
            // Rebuilt from scratch on each open.
            Lt_Effects.Clear();
   

            PetNeedItemModel[] a_PetModels = MoudlePlay.PetLogic.ArrPetArchiveInfo;
            // A null archive leaves the effects list empty.
            if(a_PetModels == null){
                return;
            }
            for (int i = 0; i < a_PetModels.Length; i++)
            {
                for (int j = 0; j < a_PetModels[i].arrItem.Count; j++)
                {
                    int petModelID = a_PetModels[i].arrItem[j];
                    m_Tempdata = null;
                    // Pet ids with no pet data are skipped.
                    if (LiteExtra.AData<PetInfoData>.Dict.TryGetValue(petModelID, out m_Tempdata))
                    {
                        lt_PetCanUseSkill = null;
                        //遍历精灵的数据表里的leadSkill
                        lt_PetCanUseSkill = m_Tempdata.lt_petLeaderSkills;
                        if ( CheckCanUse(lt_PetCanUseSkill))
                        {
                            // Ownership only sets the flag; matching pets are listed whether owned
                            // or not.
                            bool bIsUnlock = CheckIsUnLock(petModelID);
                            JewelPetEffectInfo info = new JewelPetEffectInfo(petModelID, m_Tempdata.nPetName, bIsUnlock);
                            Lt_Effects.Add(info);
                        }

                    }
                }
          
            }


            // Logs the number of effects through the error log.
            RENLABEXDebug.LogError(Lt_Effects.Count);
            a_PetModels = null;
         
        }
        bool CheckIsUnLock( int modelID)
        {//检查精灵是否拥有
            System.Collections.Generic.List<int> arrPetHavePetModels = MoudlePlay.PetLogic.ArrPetHavePetModelId;
            // Owned means the model id appears in the pet logic's list of owned model ids.
            if (arrPetHavePetModels.Contains(modelID))
            {
                return true;
            }
            return false;
        }
        bool CheckCanUse( List<int> lts)
        {
            // For example, jewels {3, 7} against leader skills {7, 9} match on 7; if either list
            // is null the result is false.
            if (lt_JewelPetJewelSkill != null && lts != null)
            {
                for (int j = 0; j < lt_JewelPetJewelSkill.Count; j++)
                {
                    if (lts.Contains(lt_JewelPetJewelSkill[j]))
                    {
                        return true;
                    }
                }

            }

            return false;
        }
    }
    /// <summary>
    /// One row of the effect list: pet model id, name as an integer text id, and whether the pet is
    /// owned.
    /// </summary>
    public class JewelPetEffectInfo
    { 
        public int petModelID;
        public int petName;//精灵名字
        public bool PetUnLock;
        public JewelPetEffectInfo(int modelID, int name, bool petUnLock)
        {
            petModelID = modelID;
            petName = name;
            
            PetUnLock = petUnLock;
        }
    }
}
