/*
 * Drives the pet rebirth window. It builds a list of the player's pets that pass
 * IsCanReincarnForRoleLevel, keeps one of them selected, lets the view step through the list with
 * arrows and sends the rebirth request for the selected pet. Open(string) first checks the pet's
 * unlock rule and stores its sprite id, so the filter in Open() can preselect that pet. Close
 * drops the list, the id and the selection, so each opening starts from a fresh filter.
 */
using LiteCommon;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 此类负责 宠物重生界面的接口实现。
    /// </summary>
    public class UiPetReincarnLogic : BomberUiLogicBase
    {
        /// <summary> 自身设计器路径 </summary>
        private const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_ReliveWindow.prefab";
        /// <summary> 宠物模型设计器路径 </summary>
        public const string const_StrPetModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_leftPetShow.prefab";

        /// <summary> 本地玩家数据 </summary>
        private CMoudlePlay m_aMoudlePlay;

        /// <summary> 已选择的宠物模型 </summary>
        private CPetModel m_aSelectPetModel;

        /// <summary> 可以进行转生的宠物 </summary>
        private List<CPetModel> arrListPetModel;

        /// <summary> 选中宠物SpriteID </summary>
        private string aSelectPetSpriteID;
#region Get/Set
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public CPetModel aSelectPetModel
        {
            get
            {
                // Resolves the selection lazily: if neither the sprite id match in FiltratePet nor
                // an arrow click has set it, the first filtered pet becomes selected. The result
                // is null only when the list is null or empty, for example after Close.
                if (m_aSelectPetModel == null && arrListPetModel != null && arrListPetModel.Count > 0)
                {
                    m_aSelectPetModel = arrListPetModel[0];
                }
                return m_aSelectPetModel;
            }
        }
#endregion

        public UiPetReincarnLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// 打开界面，不传入精灵ID
        /// </summary>
        public override void Open()
        {
            // The window and its pet model panel load only when at least one pet passes the
            // filter; otherwise only an error is logged and nothing is shown.
            if(FiltratePet())
            {
                AddNeedResources(const_StrDesigner, BomberUiLogicBase.TUiResourceType.EUi, false);
                AddNeedResources(const_StrPetModelPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
                base.Open();
            }
            else
            {
                
                BLog.E("没有可以用于培养的宠物"); 
            }
        }

        /// <summary>
        /// 打开界面，传入精灵ID
        /// </summary>
        /// <param name="strPetSpriteID"></param>
        public void Open(string strPetSpriteID)
        {
            if (IsShowing)
            {
                // Closing first clears any earlier sprite id and list, so the id stored below is
                // the only one the new filter sees.
                Close();
            }

            CPetModel aPetModel = MoudlePlay.PetLogic.FindByPetSpriteID(strPetSpriteID);
            if (aPetModel == null)
            {
                return;
            }
            // The pet's rebirth count picks the unlock rule. When the pet is locked,
            // CTools.GetPlayerLevel turns the required role level from PetConfigData into
            // nPlayerLevel. Its bool result picks which of two texts formats that level for the
            // notice, and the window stays closed.
            if (!MoudlePlay.PetLogic.IsOpenPetReincarn(aPetModel.PetRebirthCount))
            {
                string strStarNeedText = null;
                int nPlayerLevel = 0;
                if (CTools.GetPlayerLevel(PetConfigData.Get().GetFunctionOpenNeedRoleLevel(aPetModel.PetRebirthCount), ref nPlayerLevel))
                {
                    strStarNeedText = CTools.GetTextByStrID(90094665, nPlayerLevel);
                }
                else
                {
                    strStarNeedText = CTools.GetTextByStrID(90094664, nPlayerLevel);
                }
                MoudlePlay.ShowNotice(CTools.GetTextByStrID(90098504, strStarNeedText));
                return;
            }
            // Stored before Open() so that FiltratePet can match this sprite id; if the pet fails
            // the filter, the first listed pet is selected instead.
            aSelectPetSpriteID = strPetSpriteID;
            Open();
        }
        #region 交互
        public override void Close()
        {
            aSelectPetSpriteID = null;
            m_aSelectPetModel = null;
            if (arrListPetModel != null)
            {
                arrListPetModel.Clear();
                arrListPetModel = null;
            }
            base.Close();
        }

        /// <summary>
        /// 更新左右切换箭头状态
        /// </summary>
        public void UpdateArrows(ref bool bLeftBtnShow, ref bool bRightBtnShow)
        {
            // With no list, both arrows hide. Otherwise the position of the selection decides:
            // with three pets, index 0 shows only the right arrow, index 1 shows both and index 2
            // shows only the left.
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
        /// 筛选宠物
        /// </summary>
        private bool FiltratePet()
        {
            List<CPetModel> arrPetModel = MoudlePlay.PetLogic.ArrPetList;
            // A new list is made on each call. The first pet whose SpriteID equals the stored id
            // becomes the selection.
            arrListPetModel = new List<CPetModel>();
            for (int i = 0; i < arrPetModel.Count; i++)
            {
                if (arrPetModel[i] != null && arrPetModel[i].PetTempLate != null && arrPetModel[i].IsCanReincarnForRoleLevel())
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
            // Expects the list built by Open, which is null after Close. Going through the
            // property, an unset selection resolves to index 0, so a right click then moves to
            // index 1.
            int nIndex = arrListPetModel.IndexOf(aSelectPetModel);
            if (nIndex < arrListPetModel.Count - 1)
            {
                m_aSelectPetModel = arrListPetModel[nIndex + 1];
                return true;
            }
            return false;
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
        /// 执行宠物重生
        /// </summary>
        public void OnClickReincarn()
        {
            // Reads the field, not the property, so nothing is sent until a selection has been
            // set. The filter's role-level check is repeated together with IsPetReincarn(true)
            // before the request for that sprite id goes out.
            if (m_aSelectPetModel != null && m_aSelectPetModel.IsCanReincarnForRoleLevel() && m_aSelectPetModel.IsPetReincarn(true))
            {
                MoudlePlay.PetLogic.SendPetReincarn(m_aSelectPetModel.SpriteID);
            }
        }
        #endregion
    }
}
