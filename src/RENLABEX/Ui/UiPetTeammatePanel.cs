/*
 * Shows one slot of a pet battle team. SetUp decides from the passed pet model whether the slot is
 * empty, locked or filled. For a filled slot it sets the level, name, quality, leader and fetter
 * widgets and a 3D model under a mount point. The last CPetModel shown is kept, so calling SetUp
 * again with the same SpriteID only refreshes the fetter icon instead of rebuilding the model. The
 * two buttons send the pet's SpriteID to UiPetSetUpBattleLogic as a leader or cancel request, and
 * Release destroys the model.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Engine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    //宠物队伍信息Panel
    public class UiPetTeammatePanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("宠物等级")] UILabel m_uiPetLevel;
        [SerializeField, Tooltip("宠物名字")] UILabel m_uiPetName;
        [SerializeField, Tooltip("宠物模型的挂点")] Transform m_uiPetModelPoint;
        [SerializeField, Tooltip("宠物设置队长的按钮")] GameObject m_uiPetSetUpLeader;
        [SerializeField, Tooltip("宠物取消上阵的碰撞")] GameObject m_uiBtnPetSetUpBattle;
        [SerializeField, Tooltip("没有宠物的开关")] GameObject m_uiNoHasPetSwitch;
        [SerializeField, Tooltip("有宠物的开关")] GameObject m_uiHasPetSwitch;
        [SerializeField, Tooltip("宠物位置未开启的开关")] GameObject m_uiUnOpenPetPosSwitch;
        [SerializeField, Tooltip("宠物未开启显示文本")] UILabel m_uiUnOpenPetPosText;
        [Header("新增")]
        [SerializeField, Tooltip("羁绊开关")] GameObject m_uiPetFetterSwithc;
        [SerializeField, Tooltip("羁绊图标")] UISprite m_uiPetFetterIcon;
        [SerializeField, Tooltip("队长的开关")] GameObject m_uiPetLeaderSwitch;
        [SerializeField, Tooltip("品质图标")] UISprite m_uiQualityIcon;

        /// <summary>
        /// Team slot index from the last SetUp, passed to bOpenPos to ask whether this slot is
        /// unlocked; it is -1 until SetUp runs.
        /// </summary>
        int nIndex = -1;
        /// <summary>
        /// 3D model instance owned by this panel; each replacement, empty slot and Release destroys
        /// the old one first.
        /// </summary>
        CSpriteModel m_aPetModel = null;
        /// <summary>
        /// Pet shown last, compared by SpriteID to skip a rebuild; it is set to null on an empty
        /// slot, so the next pet is always redrawn.
        /// </summary>
        CPetModel m_aPetParamModel = null;

        UiPetSetUpBattleLogic m_aUiLogic;

        public UiPetTeammatePanel() : base()
        {
        }

        /// <summary>
        /// aUiLogic must not be null, because its PetBattleTeam is read even for an empty slot.
        /// bLeader only swaps the leader badge with the set-leader button.
        /// </summary>
        public void SetUp(CPetModel aPetModel, UiPetSetUpBattleLogic aUiLogic, int _nIndex, bool bLeader = false)
        {

            CommonDesigner.SetObjectVisable(m_uiPetLeaderSwitch, bLeader);
            CommonDesigner.SetObjectVisable(m_uiPetSetUpLeader, !bLeader);

            bool bHasPet = aPetModel != null;
            nIndex = _nIndex;
            CommonDesigner.SetObjectVisable(m_uiNoHasPetSwitch, !bHasPet);
            CommonDesigner.SetObjectVisable(m_uiHasPetSwitch, bHasPet);

            //宠物的队伍信息
            m_aUiLogic = aUiLogic;

            //判断队伍的位置开启情况
            string strText = null;
            // bOpenPos fills strText through ref. The locked overlay shows when it returns false,
            // and the label keeps its old text when no message comes back.
            CommonDesigner.SetObjectVisable(m_uiUnOpenPetPosSwitch, !m_aUiLogic.PetBattleTeam.bOpenPos(nIndex, ref strText));
            if (m_uiUnOpenPetPosText != null && !string.IsNullOrEmpty(strText))
            {
                m_uiUnOpenPetPosText.text = (strText);
            }
            if (!bHasPet)
            {
                // Emptying a slot drops the model so the previous pet's model does not stay
                // visible.
                if (m_aPetModel != null)
                {
                    m_aPetModel.Destroy();
                    m_aPetModel = null;
                }
                m_aPetParamModel = aPetModel;
                return;
            }


            // Same pet as before: the model, level, name, quality and click handlers are left as
            // they are, and only the fetter state is refreshed.
            if (m_aPetParamModel != null && m_aPetParamModel.SpriteID.Equals(aPetModel.SpriteID))
            {
                int IconId = 0;
                bool hasLeader = aPetModel.IsLeaderFetter(ref IconId);
                CommonDesigner.SetObjectVisable(m_uiPetFetterSwithc, hasLeader);
                if (hasLeader)
                {
                    SetIcon(m_uiPetFetterIcon, IconId);
                }

                return;
            }

            m_aPetParamModel = aPetModel;

            //等级
            string strRein = m_aPetParamModel.PetReincarnName;
            // A non-empty reincarnation name gets a leading space, so level 30 with the name R
            // reads as the level text followed by " R". An empty or null name is appended as it
            // is.
            strRein = string.IsNullOrEmpty(strRein) ? strRein : " " + strRein;          
            if (m_uiPetLevel != null)
            {   
                m_uiPetLevel.text = CTools.GetTextByStrID(90090623, m_aPetParamModel.PetLevel.ToString()) + strRein;
            }

            //名字
            if (m_uiPetName != null)
            {
                m_uiPetName.text = TxtData.GetItemNameFormatedByQuality(aPetModel.PetTempLate.nPetQuality, aPetModel.PetName);
            }

            //宠物模型
            AddPetModel(m_aPetParamModel);

            if (m_uiPetSetUpLeader != null)
            {
                // Assigning onClick replaces any earlier handler, so calling SetUp again does not
                // stack callbacks.
                UIEventListener.Get(m_uiPetSetUpLeader).onClick = OnClickSetUpLeader;
            }
            if (m_uiBtnPetSetUpBattle != null)
            {
                UIEventListener.Get(m_uiBtnPetSetUpBattle).onClick = OnClickCancelBattle;
            }

            //质量等级
            SetPetQuality(m_uiQualityIcon, (E_Quality)aPetModel.PetTempLate.nPetQuality, E_PetQualityState.QualitySmallIcon);

            //羁绊
            int lefetterPetId = 0;
            // IsLeaderFetter returns whether a fetter applies and writes the icon id to show
            // through ref.
            bool defaultFetter = aPetModel.IsLeaderFetter(ref lefetterPetId);
          
            CommonDesigner.SetObjectVisable(m_uiPetFetterSwithc, defaultFetter);
            if (defaultFetter)
            {
                SetIcon(m_uiPetFetterIcon, lefetterPetId);
            }
        }

        private void OnClickSetUpLeader(GameObject go)
        {
            if (m_aUiLogic != null && m_aPetParamModel != null)
            {
                m_aUiLogic.OnClickSetUpBattle(m_aPetParamModel.SpriteID, E_PetSetUpBattleType.Leader);
            }
        }

        private void OnClickCancelBattle(GameObject go)
        {
            if (m_aUiLogic != null && m_aPetParamModel != null)
            {
                m_aUiLogic.OnClickSetUpBattle(m_aPetParamModel.SpriteID, E_PetSetUpBattleType.Cancel);
            }
        }

        /// <summary>
        /// Rebuilds the model from scratch on each call, looking up the model source by the
        /// template's nPetModelHight key. When no SourceData entry exists, the new CSpriteModel is
        /// neither created nor attached, and no model shows.
        /// </summary>
        private void AddPetModel(CPetModel aPetModel)
        {
            if (m_uiPetModelPoint == null)
            {
                return;
            }
            //清空宠物模型
            if (m_aPetModel != null)
            {
                m_aPetModel.Destroy();
                m_aPetModel = null;
            }
            m_aPetModel = new CSpriteModel((CSprite)null);
            m_aPetModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Temp;

            SourceData sourceData = null;
            if (AData<SourceData>.Dict.TryGetValue(aPetModel.PetTempLate.nPetModelHight, out sourceData) && sourceData != null)
            {
                m_aPetModel.Create("PetModel", sourceData.SourcePath, true, 20);                
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aPetModel, m_uiPetModelPoint);
            }
        }

        /// <summary>
        /// Clearing m_aPetParamModel makes the next SetUp treat any pet as new and rebuild the
        /// model.
        /// </summary>
        public override void Release()
        {
            if (m_aPetModel != null)
            {
                m_aPetModel.Destroy();
                m_aPetModel = null;
            }
            m_aPetParamModel = null;

            base.Release();
        }
    }
}
