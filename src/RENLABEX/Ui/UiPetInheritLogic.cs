/*
 * Drives the pet inheritance window, which passes training from a selected source pet to a target
 * pet. Open(string) stores the target sprite ID. InitLogic resolves that ID to a model and builds
 * the list of pets allowed to pass their training to it. DoInherit sends the inherit request to
 * the server once a source pet is selected and every configured cost is covered by owned items.
 * Close clears the list, the target and the selection, so the next opening starts empty.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Net;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiPetInheritLogic : BomberUiLogicBase
    {
        private const string m_strPetInheritWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_InheritWindow.prefab";

        private const string m_strPetListModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_PetListModel.prefab";

        /// <summary>
        /// Sprite ID given to Open(string); LoadTargetPetModel resolves it into m_iTargetPetModel.
        /// </summary>
        private string m_strTargetPetSpriteID;
        private CPetModel m_iTargetPetModel;

        /// <summary>
        /// Candidate source pets, rebuilt by LoadCanInheritPetList and set to null on Close.
        /// </summary>
        private List<CPetModel> m_ltPetModel;

        private CMoudlePlay m_iMoudlePlay;

        public string StrPetListMode
        {
            get { return m_strPetListModel; }
        }

        public CPetModel TargetPetModel
        {
            get { return m_iTargetPetModel; }
        }

        /// <summary>
        /// Source pet chosen in the view; DoInherit does nothing while it or the target is null.
        /// </summary>
        public CPetModel SelectPetModel
        {
            get;
            set;
        }

        public List<CPetModel> PetModelList
        {
            get
            {
                return m_ltPetModel;
            }
        }

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiPetInheritLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public void Open(string strPetSpriteID)
        {
            m_strTargetPetSpriteID = strPetSpriteID;
            Open();
        }

        public override void Open()
        {
            AddNeedResources(m_strPetInheritWindow, BomberUiLogicBase.TUiResourceType.EUi);
            AddNeedResources(m_strPetListModel, BomberUiLogicBase.TUiResourceType.EPanel);
            base.Open();
        }

        public override void Close()
        {
            if (m_ltPetModel != null)
            {
                m_ltPetModel.Clear();
                m_ltPetModel = null;
            }

            m_strTargetPetSpriteID = null;
            m_iTargetPetModel = null;
            SelectPetModel = null;
            base.Close();
        }

        public override void InitLogic()
        {
            // The target must be resolved before the list is built, because the filter compares
            // sprite ID and quality against it; with no target the list stays empty.
            base.InitLogic();
            LoadTargetPetModel();
            LoadCanInheritPetList();
        }

        /// <summary>
        /// 继承;
        /// </summary>
        public void DoInherit()
        {
            if (SelectPetModel == null || TargetPetModel == null)
                return;

            // Each configured inherit cost is checked against the owned count, ignoring bind
            // state. The first item that falls short stops the method without sending the request.
            foreach (IdAndIntValue iter in PetConfigData.Get().ltInheritConsume)
            {
                if (CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(iter.nID) < iter.nValue)
                {
                    ItemBaseData data;
                    // The notice is shown only when the item has a base data entry, but the
                    // request is skipped either way.
                    if (ItemBaseData.Dict.TryGetValue(iter.nID, out data))
                        MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162682), 0, true, false);
                    return;
                }

            }

            // The target pet ID is sent as targetPetId and the selected source pet as srcPetId.
            SendCGhostPetExtendsMsg1775(TargetPetModel.SpriteID, SelectPetModel.SpriteID);
        }

        /// <summary>
        /// 加载继承目标宠物;
        /// </summary>
        public void LoadTargetPetModel()
        {
            m_iTargetPetModel = MoudlePlay.PetLogic.FindByPetSpriteID(m_strTargetPetSpriteID);
        }

        /// <summary>
        /// 加载可继承列表;
        /// </summary>
        public List<CPetModel> LoadCanInheritPetList()
        {
            // The same list instance is reused and cleared, so a caller holding an earlier
            // returned reference sees the refreshed contents.
            if (m_ltPetModel == null)
                m_ltPetModel = new List<CPetModel>();

            m_ltPetModel.Clear();

            if (MoudlePlay.PetLogic.ArrPetList != null && m_iTargetPetModel != null && m_iTargetPetModel.PetTempLate != null)
            {
                foreach (CPetModel iter in MoudlePlay.PetLogic.ArrPetList)
                {
                    // A pet qualifies only if it has training (IsCultivate), is not the target
                    // itself, has battle type None, and has a template of the same quality as the
                    // target.
                    if (iter != null
                        && iter.IsCultivate()
                        && iter.SpriteID != m_iTargetPetModel.SpriteID
                        && iter.PetBattleType == E_PetBattleType.None
                        && iter.PetTempLate != null
                        && iter.PetTempLate.nPetQuality == m_iTargetPetModel.PetTempLate.nPetQuality)
                    {
                        m_ltPetModel.Add(iter);
                    }
                }
            }

            if (m_ltPetModel.Count > 0)
            {
                // Sorted by PetFight, highest first.
                m_ltPetModel.Sort(CompareFight);
            }

            return m_ltPetModel;
        }

        /// <summary>
        /// Descending comparer: for fights of 500 and 300 it returns -1, which places the 500 pet
        /// first; equal fights return 0.
        /// </summary>
        int CompareFight(CPetModel a, CPetModel b)
        {
            if (a.PetFight > b.PetFight)
            {
                return -1;
            }
            if (a.PetFight < b.PetFight)
            {
                return 1;
            }
            return 0;
        }


        /// <summary>
        /// 检查目标宠已经有训练经验;
        /// </summary>
        private bool CheckTargetPetAlreadyTrain(CPetModel iPetModel)
        {
            // A null pet yields false; the target check uses IsCultivateNotContainLevel, while the
            // source check below uses IsCultivate.
            if (iPetModel == null)
                return false;

            return iPetModel.IsCultivateNotContainLevel();
        }

        /// <summary>
        /// 检查继承宠物已经有训练经验;
        /// </summary>
        private bool CheckInheritPetAlreadyTrain(CPetModel iPetModel)
        {
            if (iPetModel == null)
                return false;

            return iPetModel.IsCultivate();
        }

        private void SendCGhostPetExtendsMsg1775(string strTargetID, string strSrcID)
        {
            // Builds message 1775 from the two sprite IDs and sends it over the game connection.
            message.CGhostPetExtendsMsg1775 msgContent = new message.CGhostPetExtendsMsg1775();
            msgContent.targetPetId = strTargetID;
            msgContent.srcPetId = strSrcID;     
            ATPackage.Instance.SendToServer(msgContent, CGameMaster.Instance.NetGame);
        }
    }

}
