/*
 * Backs a pet-selection window used for pet compounding. Open(modelId, condition) resets the
 * chosen list, stores the condition and asks the pet resolve logic for candidate pets filtered by
 * that model and condition. ClickPet toggles a pet in the chosen list by SpriteID, capped at
 * condition.needCount, and GetChoicePet lets the view read the same state. OnClickAdd writes the
 * choices into the resolve logic's already-selected set, reports them to SelectPetHandler and
 * closes, asking for confirmation first when any chosen pet is a transcend pet. Open(list) only
 * shows a given list and does not create the chosen list, so after a Close, clicks in that mode
 * are ignored.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 选择Pet界面
    /// </summary>
    public class UiPetSelectPetLogic : BomberUiLogicBase
    {
        private Game.CMoudlePlay moudlePlay;
        List<Game.CPetModel> arrListPetModel;//总共的可以合成的带 筛选过的 
        /// <summary>
        /// Null except between Open(modelId, condition) and Close; entries are matched by SpriteID,
        /// not by reference.
        /// </summary>
        List<Game.CPetModel> ChosePets;
        private int CurPetModelId;
        /// <summary>
        /// Supplies needCount, the cap on chosen pets; while it is null no pet can be added.
        /// </summary>
        private PetCompoundData.Condition CurConditon;
        public UiPetSelectPetLogic(Game.CMoudlePlay aMoudlePlay)
        {
            moudlePlay = aMoudlePlay;
        }

        public Game.CMoudlePlay MoudlePlay
        {
            get { return moudlePlay; }
        }

        public readonly string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_CompoundWindow.prefab";

        public readonly string const_StrItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/CompoundWindow_FetterListModel.prefab";

        public void Open(List<Game.CPetModel> list)
        {
            arrListPetModel = list;
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi, false);
            AddNeedResources(const_StrItem, TUiResourceType.EPanel, false);
            Open();
        }
        public List<Game.CPetModel> arrPetModel
        {
            get { return arrListPetModel; }
        }

        /// <summary>
        /// Called with the first chosen pet, whether the chosen count equals needCount exactly, and
        /// the chosen count.
        /// </summary>
        public Action<Game.CPetModel, bool,int> SelectPetHandler { get; set; }

        /// <summary> 
        /// 召唤打开界面
        /// </summary>
        /// <param name="_curPetModelId"></param>
        /// <param name="Condition"></param>
        public void Open(int _curPetModelId, PetCompoundData.Condition Condition)
        {
            // The chosen list is reused and cleared, so each open starts with nothing selected.
            if (ChosePets == null)
            {
                ChosePets = new List<Game.CPetModel>();
            }
            ChosePets.Clear();
            CurPetModelId = _curPetModelId;
            CurConditon = Condition;
            // The candidate list is replaced by the resolve logic's filtered result for this model
            // and condition.
            arrListPetModel = moudlePlay.PetLogic.UIPetResolveLogic.FiltrateSynthesisPet(_curPetModelId, Condition);
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi, false);
            AddNeedResources(const_StrItem, TUiResourceType.EPanel, false);
            Open();
        }

        public override void Close()
        {
            ChosePets = null;
            base.Close();
        }

        /// <summary>
        /// 获取此伙伴是否选中
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public bool GetChoicePet(Game.CPetModel model)
        {
            // Two models count as the same pet when their SpriteID values match, even if they are
            // different objects.
            if (ChosePets != null)
            {
                for (int i = 0; i < ChosePets.Count; i++)
                {
                    if (model.SpriteID == ChosePets[i].SpriteID)
                    {
                        return true;
                    }
                }
            }
            return false;
        }




        /// <summary>
        /// 点击某个宠物
        /// </summary>
        /// <param name="model"></param>
        public void ClickPet(Game.CPetModel model)
        {
            if (ChosePets != null)
            {
                // -1 means the clicked pet is not chosen yet; otherwise this holds its index in
                // the chosen list.
                int _petId = -1;
                for (int i = 0; i < ChosePets.Count; i++)
                {
                    if (ChosePets[i].SpriteID == model.SpriteID)
                    {
                        _petId = i;
                        break;
                    }
                }
                if (_petId == -1)
                {
                    if (CurConditon != null)
                    {
                        // The pet is added only while the count is below the cap. With needCount 2
                        // and one pet chosen, the click adds it; with two chosen, it shows a
                        // notice and logs instead.
                        if (CurConditon.needCount > ChosePets.Count)
                        {
                            ChosePets.Add(model);
                        }
                        else
                        {
                            moudlePlay.ShowNotice(11111111, 0);
                            RENLABEXDebug.LogError("此时输出已经选满了");
                        }
                    }
                }
                else
                {
                    // Clicking a pet that is already chosen removes it, and this works even when
                    // the condition is null.
                    ChosePets.RemoveAt(_petId);
                }
            }
        }

        /// <summary>
        /// 点击合成
        /// </summary>
        public void OnClickAdd()
        {
            // A null or empty selection skips straight to the Close at the end, and the handler is
            // not called.
            if (ChosePets != null && ChosePets.Count > 0)
            {
                bool isTranscend = false;
                for (int i = 0; i < ChosePets.Count; i++)
                {
                    // One transcend pet among the choices is enough to require confirmation.
                    if (ChosePets[i].petSynthesisCondition.isTranscend )
                    {
                        isTranscend = true;
                        break;
                    }
                }
                if (isTranscend)
                {                    
                    // The confirm callback runs the same steps as the plain path but without the
                    // over-count notice. Cancelling returns without closing, so the window and its
                    // selection stay as they were.
                    MoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90172101),
                        () =>
                        { 
                            // Selections stored under the first chosen pet's model id are cleared
                            // before each chosen pet is added back, so the stored set matches the
                            // current choice.
                            moudlePlay.PetLogic.UIPetResolveLogic.ClearHad(ChosePets[0].PetModelId);
                            for (int i = 0; i < ChosePets.Count; i++)
                            {
                                PetHeChengInfo heinfo = new PetHeChengInfo();
                                heinfo.modelID = ChosePets[i].PetModelId;
                                heinfo.SpriteID = ChosePets[i].SpriteID;
                                moudlePlay.PetLogic.UIPetResolveLogic.SetAlreadySelectPet(heinfo);
                            }
                            if (SelectPetHandler != null)
                            {
                                SelectPetHandler(ChosePets[0], ChosePets.Count == CurConditon.needCount,ChosePets.Count);
                            }
                            Close();
                        }, "");
                    return;
                }
                else
                {
                    moudlePlay.PetLogic.UIPetResolveLogic.ClearHad(ChosePets[0].PetModelId);
                    for (int i = 0; i < ChosePets.Count; i++)
                    {
                        PetHeChengInfo heinfo = new PetHeChengInfo();
                        heinfo.modelID = ChosePets[i].PetModelId;
                        heinfo.SpriteID = ChosePets[i].SpriteID;
                        moudlePlay.PetLogic.UIPetResolveLogic.SetAlreadySelectPet(heinfo);
                    }
                    // Exceeding needCount only shows a notice; the selection is still stored and
                    // reported.
                    if (ChosePets.Count > CurConditon.needCount)
                    {
                        moudlePlay.ShowNotice(90177278, 0);
                    }
                    if (SelectPetHandler != null)
                    {
                        SelectPetHandler(ChosePets[0], ChosePets.Count == CurConditon.needCount,ChosePets.Count);
                    }
                    Close();
                }
            }
            // Reached for an empty or null selection, and also after the non-transcend branch,
            // which has already closed the window.
            Close();
        }
    }
}
