/*
 * Runs the pet skill refining window. It lists the pets for which IsSkillFull is true, keeps one
 * of them selected (Open(string) can preset it by sprite id) and sends refine, save and lock
 * requests for it. While open, it listens to EventRefreshGsValue and stores the power value from
 * before a change, so OpenRefreshGsValueUi can later show the power change window once. Close
 * removes the listener, drops the list and selection, and resets the pending flag.
 */
using System.Collections.Generic;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 此类负责 宠物技能简炼界面的接口实现。
    /// </summary>
    public class UiPetSkillConciseLogic : BomberUiLogicBase
    {
        /// <summary> 自身设计器路径 </summary>
        private const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_RefineWindow.prefab";
        public const string const_StrPetSkillModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_PetSkillItemModel.prefab";
        public const string const_StrPetModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_leftPetShow.prefab";

        /// <summary> 本地玩家数据 </summary>
        private CMoudlePlay m_aMoudlePlay;

        /// <summary> 已选择的宠物模型 </summary>
        private CPetModel m_aSelectPetModel;

        /// <summary> 可以进行技能简炼的宠物 </summary>
        private List<CPetModel> arrListPetModel;

        /// <summary> 选中宠物SpriteID </summary>
        private string aSelectPetSpriteID;

        /// <summary> 旧战力值 </summary>
        private int m_nOldValue;

        /// <summary> 刷新旧战力值 </summary>
        private bool m_bRefresh;

#region Get/Set

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public CPetModel aSelectPetModel
        {
            get
            {
                // Falls back to the first listed pet when no sprite id matched; null once Close
                // has dropped the list.
                if (m_aSelectPetModel == null && arrListPetModel != null && arrListPetModel.Count > 0)
                {
                    m_aSelectPetModel = arrListPetModel[0];
                }
                return m_aSelectPetModel;
            }
        }
#endregion

        public UiPetSkillConciseLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public override void Open()
        {
            // Only pets whose skills are full are refined; with none the window does not open. Close
            // removes the power subscription.
            if (FiltratePet())
            {
                AddNeedResources(const_StrDesigner, BomberUiLogicBase.TUiResourceType.EUi);
                AddNeedResources(const_StrPetModelPath, BomberUiLogicBase.TUiResourceType.EPanel);
                AddNeedResources(const_StrPetSkillModelPath, BomberUiLogicBase.TUiResourceType.EPanel);
                // Each subscription is undone by the -= in Close, so each Open must be paired with
                // one Close.
                MoudlePlay.RoleInfo.EventRefreshGsValue += RefreshGsValue;
                base.Open();
            }
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        /// <param name="strPetSpriteID"></param>
        public void Open(string strPetSpriteID)
        {
            if (IsShowing)
            {
                Close();
            }
            // Stored after the Close above has cleared it and before Open, so FiltratePet can
            // preselect this pet.
            aSelectPetSpriteID = strPetSpriteID;
            Open();
        }
        #region 交互
        public override void Close()
        {
            aSelectPetSpriteID = null;
            m_aSelectPetModel = null;
            MoudlePlay.RoleInfo.EventRefreshGsValue -= RefreshGsValue;
            if (arrListPetModel != null)
            {
                arrListPetModel.Clear();
                arrListPetModel = null;
            }
            m_bRefresh = false;
            base.Close();
        }

        /// <summary>
        /// 打开战力变化的界面
        /// </summary>
        public void OpenRefreshGsValueUi()
        {
            // Shows the change only when an event was recorded and the current power differs from
            // the stored old value. With old 1000 and GsValue 1200, the window gets 1000 and 1200.
            // The flag is cleared on every path, so each change is shown at most once.
            if (!m_bRefresh || m_nOldValue == MoudlePlay.RoleInfo.GsValue)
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
        /// 刷新战力值
        /// </summary>
        /// <param name="nOldValue"></param>
        /// <param name="nNowGsValue"></param>
        private void RefreshGsValue(int nOldValue, int nNowGsValue)
        {
            // Equal values are ignored. Each real change overwrites m_nOldValue, so after 1000 to
            // 1100 and then 1100 to 1200 it holds 1100.
            if (nOldValue == nNowGsValue)
            {
                return;
            }
            m_nOldValue = nOldValue;
            m_bRefresh = true;
        }

        /// <summary>
        /// 更新左右切换箭头状态
        /// </summary>
        public void UpdateArrows(ref bool bLeftBtnShow, ref bool bRightBtnShow)
        {
            // The left arrow needs an index above 0 and the right arrow an index below the last.
            // With no list, both hide.
            if (arrListPetModel == null || arrListPetModel.Count == 0)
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
        /// 筛选出高级的Pet
        /// </summary>
        private bool FiltratePet()
        {
            List<CPetModel> arrPetModel = MoudlePlay.PetLogic.ArrPetList;
            // A new list is made on each call. The first pet whose SpriteID equals the stored id
            // becomes the selection.
            arrListPetModel = new List<CPetModel>();
            for (int i = 0; i < arrPetModel.Count; i++)
            {
                if (arrPetModel[i] != null && arrPetModel[i].PetTempLate != null && arrPetModel[i].IsSkillFull())
                {
                    arrListPetModel.Add(arrPetModel[i]);
                    if (aSelectPetSpriteID != null && m_aSelectPetModel == null && arrPetModel[i].SpriteID.Equals(aSelectPetSpriteID))
                    {
                        m_aSelectPetModel = arrPetModel[i];
                    }
                }
            }
            return arrListPetModel.Count > 0;
        }

        /// <summary>
        /// 右切换宠物
        /// </summary>
        public bool OnClickRight()
        {
            // Going through the property, an unset selection resolves to index 0 first. Expects
            // the list built by Open.
            int nIndex = arrListPetModel.IndexOf(aSelectPetModel);
            if (nIndex < arrListPetModel.Count - 1)
            {
                m_aSelectPetModel = arrListPetModel[nIndex + 1];
                return true;
            }
            return false;
        }

        /// <summary>
        /// 设置宠物技能的锁定状态
        /// </summary>
        /// <param name="nLockPos">宠物技能位置</param>
        /// <param name="bLock">锁定 T;解锁 F</param>
        public void OnClickSetUpLockSkill(int nLockPos, bool bLock)
        {
            // If the selected pet holds a pending refine result (bHasPetSkillConciseResult),
            // changing a lock needs confirmation first. The callback reads the property again,
            // since the selection may be null by the time the user confirms.
            if (aSelectPetModel.bHasPetSkillConciseResult)
            {
                MoudlePlay.UiMessageBoxLogic.OpenAskBox(90098493, () =>
                {
                    if (aSelectPetModel == null)
                    {
                        return;
                    }
                    MoudlePlay.PetLogic.SendPetSkillConciseSetUpLock(aSelectPetModel.SpriteID, nLockPos, bLock);
                });
            }
            else
            {
                MoudlePlay.PetLogic.SendPetSkillConciseSetUpLock(aSelectPetModel.SpriteID, nLockPos, bLock);
            }
        }

        /// <summary>
        /// 左切换宠物
        /// </summary>
        public bool OnClickLeft()
        {
            int nIndex = arrListPetModel.IndexOf(aSelectPetModel);
            if (nIndex > 0)
            {
                m_aSelectPetModel = arrListPetModel[nIndex - 1];
                return true;
            }
            return false;
        }

        /// <summary>
        /// 放弃简炼
        /// </summary>
        public void OnClickCancel(int nLockPos = 0)
        {
            // With a pending result, a skill of quality 5 or above in any position other than
            // nLockPos makes this ask once more before SendPetConcise is sent. The loop returns
            // after opening the first box. Without such a skill, the request is sent at once.
            if (aSelectPetModel.bHasPetSkillConciseResult)
            {
                //有红色技能，进行 第2次 提示
                List<CPetSkillModel> arrPetSkill = aSelectPetModel.aPetSkillConciseResult.aPetSkill;
                int nQuality = 5;
                for (int i = 0; i < arrPetSkill.Count; i++)
                {
                    // Null entries are skipped, and the skill in the locked position is excluded
                    // from the check.
                    if (arrPetSkill[i] != null && arrPetSkill[i].TempLate.nSkillQuality >= nQuality && arrPetSkill[i].nSkillPos != nLockPos)
                    {
                        MoudlePlay.UiMessageBoxLogic.OpenAskBox(90098492, () =>
                        {
                            // Uses the selection at confirm time, which may be another pet or
                            // null.
                            if (m_aSelectPetModel != null)
                            {
                                MoudlePlay.PetLogic.SendPetConcise(m_aSelectPetModel.SpriteID, nLockPos);
                            }
                        });
                        return;
                    }
                }
            }
            if (m_aSelectPetModel != null)
            {
                MoudlePlay.PetLogic.SendPetConcise(m_aSelectPetModel.SpriteID, nLockPos);
            }
        }

        /// <summary>
        /// 保存简炼
        /// </summary>
        public void OnClickSave()
        {
            if (m_aSelectPetModel != null)
            {
                // Sends the save request for the selected pet's sprite id; with no selection set,
                // nothing is sent.
                MoudlePlay.PetLogic.SendPetConciseSava(m_aSelectPetModel.SpriteID);
            }
        }

        /// <summary>
        /// 单次简炼
        /// </summary>
        public void OnClickConcise(int nLockPos = 0)
        {
            // Reads the field, not the property, so a selection must already be resolved; nLockPos
            // defaults to 0.
            if (m_aSelectPetModel != null)
            {
                MoudlePlay.PetLogic.SendPetConcise(m_aSelectPetModel.SpriteID, nLockPos);
            }
        }
        #endregion
    }
}
