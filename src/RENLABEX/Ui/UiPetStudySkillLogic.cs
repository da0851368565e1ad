/*
 * Runs the pet skill-learning window. Open first filters the player's pets to those with a
 * template and at least one unlocked skill slot, and it only continues when one qualifies; it then
 * requests the prefabs and subscribes to bag and combat-power events. The selected pet is either
 * set explicitly or falls back to the first filtered pet, and the left and right actions move it
 * through the filtered list. OnClickStudy sends the learn request, asking for confirmation first
 * when the skill manager reports a match for the book's skill quality and locked positions. Close
 * unsubscribes and clears all selection state, so the navigation and study calls only work between
 * Open and Close.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiPetStudySkillLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Main window prefab, requested as the EUi resource; the three public paths below are
        /// requested as EPanel resources.
        /// </summary>
        private const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_LearnSkillWindow.prefab";

        public const string const_StrPetSkillModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_PetSkillItemModel.prefab";

        public const string const_StrPetModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_leftPetShow.prefab";

        public const string const_StrSkillBookModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";

        private RENLABEX.Game.CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// Explicit selection; while null, aSelectPetModel falls back to the first filtered pet and
        /// stores it here.
        /// </summary>
        private RENLABEX.Game.CPetModel m_aSelectPetModel;

        /// <summary>
        /// Rebuilt by FiltratePet on every Open and set to null by Close.
        /// </summary>
        private List<RENLABEX.Game.CPetModel> arrListPetModel;

        /// <summary>
        /// Cached skill books; null means not yet loaded, and the cache is reset on Close and
        /// reloaded after a bag cell is deleted.
        /// </summary>
        private List<RENLABEX.Game.CItemBaseCell> arrListPetSkillBook;

        /// <summary>
        /// Sprite id passed to Open(string); FiltratePet uses it to pick the selection when
        /// PetLogic could not find the pet.
        /// </summary>
        private string aSelectPetSpriteID;

        /// <summary>
        /// Old combat-power value from the latest change event, waiting to be shown by
        /// OpenRefreshGsValueUi while m_bRefresh is true.
        /// </summary>
        private int m_nOldValue = 0;

        private bool m_bRefresh = false;

        public RENLABEX.Game.CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        /// <summary>
        /// The first read after a fresh Open stores the first filtered pet, so later reads return
        /// that same object; returns null while the filtered list is null or empty, such as after
        /// Close.
        /// </summary>
        public RENLABEX.Game.CPetModel aSelectPetModel
        {
            get
            {
                if (null == m_aSelectPetModel)
                {
                    if (null != arrListPetModel && arrListPetModel.Count > 0)
                    {
                        m_aSelectPetModel = arrListPetModel[0];
                    }
                }
                
                return m_aSelectPetModel;
            }
        }

        /// <summary>
        /// Loads on first read; if GetPetSkillBook returns null, every later read asks again.
        /// </summary>
        public List<RENLABEX.Game.CItemBaseCell> ArrListPetSkillBook
        {
            get
            {
                if (null == arrListPetSkillBook)
                {
                    UpdatePetSkillBook();
                }
                return arrListPetSkillBook;
            }
        }

        public UiPetStudySkillLogic(RENLABEX.Game.CMoudlePlay aMoudlePlay)
        {
            this.m_aMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// When no pet qualifies, nothing is requested, no events are subscribed and base.Open is
        /// not called, so the window stays closed and only an error is logged.
        /// </summary>
        public override void Open()
        {
            if (FiltratePet())
            {
                this.AddNeedResources(const_StrDesigner, BomberUiLogicBase.TUiResourceType.EUi);
                this.AddNeedResources(const_StrPetModelPath, BomberUiLogicBase.TUiResourceType.EPanel);
                this.AddNeedResources(const_StrPetSkillModelPath, BomberUiLogicBase.TUiResourceType.EPanel);
                this.AddNeedResources(const_StrSkillBookModelPath, BomberUiLogicBase.TUiResourceType.EPanel);

                MoudlePlay.ItemLogic.EventOnBagUpdate += this.UpdatePetSkillBook;
                MoudlePlay.RoleInfo.EventRefreshGsValue += RefreshGsValue;

                base.Open();
            }
            else
            {
                LiteCommon.BLog.E("没有可以用洗练的宠物");
            }
        }

        /// <summary>
        /// Closing a showing window first lets Close wipe the old state before the new selection is
        /// set. A found pet with the study function locked aborts the open. A pet that is not found
        /// leaves the selection null, so FiltratePet matches the sprite id against the list or the
        /// getter falls back to the first pet. A found pet with no unlocked skills is selected but
        /// absent from the filtered list, so IndexOf gives -1 for it.
        /// </summary>
        public void Open(string strPetSpriteID)
        {
            if (this.IsShowing)
                this.Close();


            RENLABEX.Game.CPetModel pet =MoudlePlay.PetLogic.FindByPetSpriteID(strPetSpriteID);
            if (pet!=null)
            {
                if (!pet.IsOpenPetFunction(RENLABEX.Game.E_PetFunction.PetStudySkill))
                    return;
                m_aSelectPetModel = pet;
            }

            this.aSelectPetSpriteID = strPetSpriteID;
            this.Open();
        }

        /// <summary>
        /// m_nOldValue is not reset here; it is only read while m_bRefresh is true, and this line
        /// clears that flag.
        /// </summary>
        public override void Close()
        {
            MoudlePlay.ItemLogic.EventOnBagUpdate -= this.UpdatePetSkillBook;
            MoudlePlay.RoleInfo.EventRefreshGsValue -= RefreshGsValue;

            this.aSelectPetSpriteID = null;
            this.m_aSelectPetModel = null;
            this.m_bRefresh = false;
            this.arrListPetSkillBook = null;

            if (null != arrListPetModel)
            {
                arrListPetModel.Clear();
                arrListPetModel = null;
            }          
            base.Close();
        }

        /// <summary>
        /// Shows a recorded combat-power change once and then clears the flag. It compares against
        /// the current GsValue, not the event's new value: after an event (1000, 1200), a current
        /// value of 1200 opens the change window with 1000 to 1200, while a current value back at
        /// 1000 just clears the flag.
        /// </summary>
        public void OpenRefreshGsValueUi()
        {
            if (!m_bRefresh)
                return;

            if (m_nOldValue == MoudlePlay.RoleInfo.GsValue)
            {
                m_bRefresh = false;
                return;
            }

            MoudlePlay.UiGsChangeLogic.OldBattleValue = m_nOldValue;
            MoudlePlay.UiGsChangeLogic.CurBattleValue = MoudlePlay.RoleInfo.GsValue;
            MoudlePlay.UiGsChangeLogic.Open();
            m_bRefresh = false;
        }

        /// <summary>
        /// Only the latest event's old value is kept: events (1000, 1100) then (1100, 1200) leave
        /// 1100 stored.
        /// </summary>
        private void RefreshGsValue(int nOldValue, int nNowGsValue)
        {
            if (nOldValue == nNowGsValue)
                return;

            m_nOldValue = nOldValue;
            m_bRefresh = true;
        }

        /// <summary>
        /// Bag events other than CellDel leave the cached skill-book list unchanged.
        /// </summary>
        private void UpdatePetSkillBook(RENLABEX.Game.CBagInfo bagInfo, RENLABEX.Game.E_BagUpdateType eType)
        {
            if (eType == RENLABEX.Game.E_BagUpdateType.CellDel)
            {
                UpdatePetSkillBook();
            }
        }

        private void UpdatePetSkillBook()
        {
            arrListPetSkillBook = MoudlePlay.ItemLogic.GetPetSkillBook();
        }

        /// <summary>
        /// Reads the aSelectPetModel getter, which may assign the first pet. With 3 pets, index 0
        /// gives left hidden and right shown, and index 2 gives left shown and right hidden. A
        /// selection missing from the list (index -1) hides the left arrow and shows the right one.
        /// </summary>
        public void UpdateArrows(ref bool bLeftBtnShow, ref bool bRightBtnShow)
        {

            if (null == arrListPetModel || arrListPetModel.Count == 0)
            {
                bLeftBtnShow = false;
                bRightBtnShow = false;
                return;
            }

            int nIndex = arrListPetModel.IndexOf(aSelectPetModel);
            bLeftBtnShow = nIndex > 0;
            bRightBtnShow = nIndex < arrListPetModel.Count - 1;
        }

        /// <summary>
        /// Keeps pets in their original order. The sprite-id match only runs when a sprite id was
        /// requested and nothing is selected yet, and the first match wins. Returns whether any pet
        /// qualified.
        /// </summary>
        private bool FiltratePet()
        {
            List<RENLABEX.Game.CPetModel> arrPet = MoudlePlay.PetLogic.ArrPetList;
            this.arrListPetModel = new List<RENLABEX.Game.CPetModel>();
            
            for (int i = 0; i < arrPet.Count; i++)
            {
                if (null == arrPet[i] || null == arrPet[i].PetTempLate || arrPet[i].GetPetUnlockSkillNum() <= 0)
                {
                    continue;
                }
                arrListPetModel.Add(arrPet[i]);

                if (aSelectPetSpriteID != null)
                {
                    if(m_aSelectPetModel == null)
                    {
                        if (arrPet[i].SpriteID.Equals(aSelectPetSpriteID))
                            m_aSelectPetModel = arrPet[i];
                    }        
                }
            }
            
            return arrListPetModel.Count > 0;
        }

        /// <summary>
        /// Returns true only when the selection moved, so the caller knows to refresh. A selection
        /// missing from the list (index -1) moves to the first pet.
        /// </summary>
        public bool OnClickRight()
        {
            int index = arrListPetModel.IndexOf(aSelectPetModel);
            
            if (index < arrListPetModel.Count - 1)
            {
                m_aSelectPetModel = arrListPetModel[index + 1];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false at index 0 and also at -1, so a selection missing from the list cannot
        /// move left.
        /// </summary>
        public bool OnClickLeft()
        {
            int index = arrListPetModel.IndexOf(aSelectPetModel);
            
            if (index > 0)
            {
                m_aSelectPetModel = arrListPetModel[index - 1];
                return true;
            }
            return false;
        }

        /// <summary>
        /// Any missing link in the chain skips the check and falls through to the direct send: no
        /// skill manager, an unknown item, or an item whose para4 has no PetSkillData entry. Only
        /// the confirmation path returns early, which keeps the request from being sent twice.
        /// </summary>
        public void OnClickStudy(int nSkillItemId, List<int> nLockPos)
        {
            if (null != m_aSelectPetModel)
            {
                if (null != m_aSelectPetModel.PetSkillManage)
                {
                    RENLABEX.Data.ItemBaseData itemData = null;
                    if (RENLABEX.Data.ItemBaseData.Dict.TryGetValue(nSkillItemId, out itemData))
                    {
                        if (null != itemData)
                        {
                            RENLABEX.Data.PetSkillData skillData = null;
                            if (RENLABEX.Data.PetSkillData.Dict.TryGetValue(itemData.para4, out skillData))
                            {
                                if(null != skillData)
                                {
                                    bool bCheck = false;
                                    int checkID = 0;
                                    if (m_aSelectPetModel.PetSkillManage.IsHasSkillGTQuality(skillData.nSkillQuality,nLockPos))
                                    {
                                        checkID = 90098483;
                                        bCheck = true;
                                    }
                                    if (bCheck)
                                    {
                                        // The callback reads m_aSelectPetModel again when the
                                        // player confirms. If the selection changed meanwhile, the
                                        // request goes out for the newer pet; if Close has since
                                        // cleared it, nothing is sent.
                                        MoudlePlay.UiMessageBoxLogic.OpenAskBox(checkID, delegate ()
                                       {
                                           if (null != m_aSelectPetModel && null != MoudlePlay.PetLogic)
                                           {
                                               MoudlePlay.PetLogic.SendPetStudySkill(m_aSelectPetModel.SpriteID, nSkillItemId, nLockPos);
                                           }
                                       }, CTools.GetTextByStrID(90098485));
                                        return;
                                    }
                                }                                                           
                            }
                        }
                    }                  
                }
                MoudlePlay.PetLogic.SendPetStudySkill(m_aSelectPetModel.SpriteID, nSkillItemId, nLockPos);
            }
        }
    }
}
