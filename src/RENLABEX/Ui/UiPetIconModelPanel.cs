/*
 * Draws a single pet cell: icon, quality frame, level, fusion level, reincarnation badge, battle
 * role and fetter marks, plus an empty-slot look when there is no pet. SetUp overloads fill it
 * from a live CPetModel, a model id, a synthesis requirement or a bare PetInfoData template. The
 * synthesis form also records the condition, which then drives the owned-count label and makes the
 * plus icon follow the gray state. Clicking the collider hands the current model and this panel to
 * the callback given at setup, and Release clears the index, the gray state and the select
 * effects.
 */
using UnityEngine;
using System;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiPetIconModelPanel : UiItemCommonPanelBase
    {

        /// <summary>
        /// 宠物头像
        /// </summary>
        [SerializeField, Tooltip("宠物头像")]
        private RenlabexUISprite m_uiPetIcon;
        /// <summary>
        /// 宠物背景
        /// </summary>
        [SerializeField, Tooltip("宠物背景")]
        private UISprite m_uiPetBg;
        /// <summary>
        /// 宠物转生开关
        /// </summary>
        [SerializeField, Tooltip("宠物转生开关")]
        private GameObject m_uiPetReincarnSwitch;
        /// <summary>
        /// 转生描述
        /// </summary>
        [SerializeField, Tooltip("转生描述")]
        private UILabel m_uiPetReincarnDepict;
        /// <summary>
        /// 上阵开关
        /// </summary>
        [SerializeField, Tooltip("上阵开关")]
        private GameObject m_uiPetBattleSwithc;
        /// <summary>
        /// 羁绊开关
        /// </summary>
        [SerializeField, Tooltip("羁绊开关")]
        private GameObject m_uiPetFetterSwithc;
        /// <summary>
        /// 融合等级
        /// </summary>
        [SerializeField, Tooltip("融合等级")]
        private UILabel m_uiFuseText;
        /// <summary>
        /// 宠物融合开关
        /// </summary>
        [SerializeField, Tooltip("宠物融合开关")]
        private GameObject m_uiPetFuseSwitch;
        /// <summary>
        /// 上阵 队长的图标
        /// </summary>
        [SerializeField, Tooltip("上阵 队长的图标")]
        private UILabel m_uiPetBattleIcon;
        /// <summary>
        /// 宠物图标的碰撞
        /// </summary>
        [SerializeField, Tooltip("宠物图标的碰撞")]
        private GameObject m_uiPetCollider;
        /// <summary>
        /// 宠物等级
        /// </summary>
        [SerializeField, Tooltip("宠物等级")]
        private UILabel m_uiPetLevel;
        /// <summary>
        /// 宠物删除的标志
        /// </summary>
        [SerializeField, Tooltip("宠物删除的标志")]
        private GameObject m_uiPetDeleteIcon;
        /// <summary>
        /// 羁绊图标
        /// </summary>
        [SerializeField, Tooltip("羁绊图标"), Header("新增")]
        private UISprite m_uiPetFetterIcon;

        /// <summary>
        /// 宠物合成的条件类型
        /// </summary>
        [SerializeField, Tooltip("宠物合成的条件类型")]
        private UILabel synthesisType;
        /// <summary>
        /// 宠物合成的条件值
        /// </summary>
        [SerializeField, Tooltip("宠物合成的条件值")]
        private UILabel synthesisValue;

        /// <summary>
        /// 没有宠物的时候显示的UI
        /// </summary>
        [SerializeField, Tooltip("没有宠物的时候显示的UI"), Header("开关")]
        private GameObject m_uiUnHasPetSwitch;
        /// <summary>
        /// 有宠物的时候显示的UI
        /// </summary>
        [SerializeField, Tooltip("有宠物的时候显示的UI")]
        private GameObject m_uiHasPetSwitch;
        /// <summary>
        /// 宠物阵法Icon显示
        /// </summary>
        [SerializeField, Tooltip("宠物阵法Icon显示")]
        private GameObject m_uiPetTacticalFormationIcon;

        /// <summary>
        /// 加号icon
        /// </summary>
        [SerializeField, Tooltip("加号icon")]
        private GameObject m_addIcon;

        /// <summary>
        /// 红点
        /// </summary>
        [SerializeField, Header("红点")]
        private GameObject redPoint;
        /// <summary>
        /// 特效
        /// </summary>
        [SerializeField, Header("特效")]
        private UiEffectLoadPanel[] effect;
        [SerializeField, Header("名字")]
        private UILabel nameLabel;
        [SerializeField, Header("数量")]
        private UILabel m_labHadCount;

        /// <summary>
        /// Holds whatever the last CPetModel setup passed, including null, and is what the click
        /// callback receives.
        /// </summary>
        public CPetModel aPetModel;

        private Action<CPetModel, UiPetIconModelPanel> EventOnClickPet;

        /// <summary>
        /// Optional slot index for the owner; it is reset to null on Release.
        /// </summary>
        public int? index { get; set; }

        /// <summary>
        /// Set only by the synthesis SetUp. While it is non-null, it enables the owned-count label
        /// and ties the plus icon to the gray state.
        /// </summary>
        public PetCompoundData.Condition condition { get; private set; }

        public void SetUp(CPetModel aModel, PetCompoundData.Condition condtion, Action<CPetModel, UiPetIconModelPanel> _callback = null)
        {
            // aModel must be non-null here, since its synthesis condition is written before any
            // check.
            aPetModel = aModel;
            aPetModel.petSynthesisCondition = new PetCompoundStruct(aModel.PetModelId, condtion);
            // The general setup runs before condition is assigned, so its SetIconGray call still
            // sees the previous condition (null on first use) and leaves the plus icon alone; the
            // icon is switched on explicitly below.
            SetUp(aModel, _callback);
            if (synthesisValue == null)
            {
                // Labels not wired in the inspector are looked up by path under the hint child.
                // The value label is filled but then hidden, so the formatted text line carries
                // the value.
                synthesisValue = this.transform.Find("hint/num").GetComponent<UILabel>();
            }
            synthesisValue.text = condtion.value.ToString();
            synthesisValue.gameObject.SetActive(false);
            if (synthesisType == null)
            {
                synthesisType = this.transform.Find("hint/Lable").GetComponent<UILabel>();
            }
            // The condition's text id is formatted with the required value.
            synthesisType.text = CTools.GetTextByStrID(condtion.txtId, condtion.value);
            condition = condtion;
            if (m_addIcon != null)
            {
                m_addIcon.SetActive(true);
            }
            if (nameLabel != null)
            {
                nameLabel.text = TxtData.GetItemNameFormatedByQuality(aPetModel.PetTempLate.nPetQuality, aPetModel.PetName);
            }
            if (m_labHadCount != null)
            {
                // Starts from zero owned. A needCount of 3 gives 0/3, with the 0 in the not-met
                // color; a needCount of 1 or less leaves the label empty.
                m_labHadCount.text = (condtion.needCount > 1 ? string.Format("[fe4366]{0}[-]", 0) + "/" + condtion.needCount : string.Empty);
            }
        }

        /// <summary>
        /// Updates the owned count shown against the stored condition; it does nothing before the
        /// synthesis SetUp has stored one.
        /// </summary>
        public void SetCurCount(int count = 0)
        {
            if (m_labHadCount != null && condition != null)
            {
                if (condition.needCount > 1)
                {
                    // Reaching the required count switches the number to the met color. With
                    // needCount 2, a count of 2 or more uses the met color and a count of 1 the
                    // not-met color; the shown number goes through ToolsForUI.GetOverCount.
                    if(count >= condition.needCount)
                    {
                        m_labHadCount.text = string.Format("[4ace69]{0}[-]", ToolsForUI.GetOverCount(count))+"/" + condition.needCount;
                    }else
                    {
                        m_labHadCount.text = string.Format("[fe4366]{0}[-]", ToolsForUI.GetOverCount(count)) + "/" + condition.needCount;
                    }

                }
                else
                {
                    m_labHadCount.text = string.Empty;
                }

            }
        }

        public void SetUp(CPetModel aModel, Action<CPetModel, UiPetIconModelPanel> _callback = null, bool bSelect = false)
        {
            // The has-pet and empty-slot views are switched before the null check, so a null model
            // still leaves the cell in its empty look.
            SetUpHasPetSwitch(aModel != null);
            aPetModel = aModel;
            if ((aModel == null) || (aModel.PetTempLate == null))
            {
                // A missing template returns before the icon, badges, click handler and callback
                // are touched, so those keep whatever an earlier setup left.
                return;
            }

            SetIcon(m_uiPetIcon, aModel.PetTempLate.nPetIcon);
            SetQualityIcon(m_uiPetBg, aModel.PetTempLate.nPetQuality);

            if ((m_uiPetReincarnDepict != null) && (aModel.PetReincarnTempLate != null))
            {
                m_uiPetReincarnDepict.text = CTools.GetTextByStrID(aModel.PetReincarnTempLate.nName);
            }

            // Any nonzero rebirth count shows the reincarnation badge.
            bool isReincarn = aModel.PetRebirthCount != 0;
            CommonDesigner.SetObjectVisable(m_uiPetReincarnSwitch, isReincarn);
            SetUpFuseLevel(aModel.FuseLevel);

            if (m_uiPetCollider != null)
            {
                // Assignment replaces the earlier handler, so reusing the cell does not stack
                // clicks.
                UIEventListener.Get(m_uiPetCollider).onClick = OnClickMe;
            }

            EventOnClickPet = _callback;
            // bSelect defaults to false, so a plain setup also clears the delete mark and gray
            // state of a reused cell.
            SetUpSelectState(bSelect);
        }

        public void SetUp(int aModelId, Action<CPetModel, UiPetIconModelPanel> _callback = null, bool bSelect = false)
        {
            // A fresh CPetModel built from the id is never null, so this path always shows the
            // has-pet view.
            SetUp(new CPetModel(aModelId), _callback, bSelect);
        }

        private void SetUpHasPetSwitch(bool bHasPet)
        {
            // Exactly one of the two views is visible at a time.
            CommonDesigner.SetObjectVisable(m_uiUnHasPetSwitch, !bHasPet);
            CommonDesigner.SetObjectVisable(m_uiHasPetSwitch, bHasPet);
        }

        public void SetRedPoint(bool v)
        {
            if (redPoint != null)
            {
                redPoint.SetActive(v);
            }
        }

        public void RefreshSetUpBattle(bool bShowFetter = false)
        {
            if (aPetModel == null)
            {
                return;
            }

            // The battle mark is hidden only for EPBT_Hire. Captain and EPBT_Calc each get their
            // own text entry, and any other type gets a blank label.
            CommonDesigner.SetObjectVisable(m_uiPetBattleSwithc, aPetModel.PetBattleType != E_PetBattleType.EPBT_Hire);
            if (aPetModel.PetBattleType == E_PetBattleType.EPBT_Captain)
            {
                if (m_uiPetBattleIcon != null)
                {
                    m_uiPetBattleIcon.text = CTools.GetTextByStrID(90192620);
                }
            }
            else if (aPetModel.PetBattleType == E_PetBattleType.EPBT_Calc)
            {
                if (m_uiPetBattleIcon != null)
                {
                    m_uiPetBattleIcon.text = CTools.GetTextByStrID(90192621);
                }
            }
            else if (m_uiPetBattleIcon != null)
            {
                m_uiPetBattleIcon.text = string.Empty;
            }

            if (bShowFetter)
            {
                int nFetterType = 0;
                // The fetter type is filled in by IsLeaderFetter and used as the sprite id. The
                // mark needs the caller's flag, a leader fetter and the captain role all together.
                bool isFetter = aPetModel.IsLeaderFetter(ref nFetterType) && aPetModel.PetBattleType == E_PetBattleType.EPBT_Captain;
                CommonDesigner.SetObjectVisable(m_uiPetFetterSwithc, isFetter);
                if (isFetter)
                {
                    SetIcon(m_uiPetFetterIcon, nFetterType);
                }
            }
            else
            {
                // Without the flag, the fetter mark is hidden, so a mark left from an earlier
                // refresh is cleared.
                CommonDesigner.SetObjectVisable(m_uiPetFetterSwithc, false);
            }
        }

        public void PlaySelectEffect(bool enable)
        {
            if(effect !=null)
            {
                for(int i =0;i< effect.Length;i++)
                {
                    if(effect[i] != null)
                    {
                        effect[i].SetActive(enable);
                    }
                }
            }
        }
        public void RefreshFormationFetter(bool bShowFetter = false)
        {
            if (bShowFetter)
            {
                int nFetterType = 0;
                // Same rule as the leader fetter, but using formation fetters. Unlike
                // RefreshSetUpBattle there is no null guard, so aPetModel must be set when
                // bShowFetter is true.
                bool isFetter = aPetModel.IsFormationFetter(ref nFetterType) && aPetModel.PetBattleType == E_PetBattleType.EPBT_Captain;
                CommonDesigner.SetObjectVisable(m_uiPetFetterSwithc, isFetter);
                if (isFetter)
                {
                    SetIcon(m_uiPetFetterIcon, nFetterType);
                }
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_uiPetFetterSwithc, false);
            }
        }

        public void SetUpSelectState(bool bSelect)
        {
            // Selected means marked for removal: the delete mark is on and the icon is grayed.
            CommonDesigner.SetObjectVisable(m_uiPetDeleteIcon, bSelect);
            SetIconGray(bSelect);
        }

        public string SetUpLevel(int nPetRebirthCount = -1, int nLevel = 0, bool bColor = false)
        {
            // -1 means take the rebirth count from the model, or 0 when there is no model.
            if (nPetRebirthCount == -1)
            {
                nPetRebirthCount = (aPetModel == null) ? 0 : aPetModel.PetRebirthCount;
            }

            PetReincarnData aTemp = null;
            // Reincarnation entries are keyed by rebirth count minus one, so 2 rebirths reads
            // entry 1. When an entry is found, its name and the badge are shown; otherwise both
            // are left as they were.
            if (LiteExtra.AData<PetReincarnData>.Dict.TryGetValue(nPetRebirthCount - 1, out aTemp))
            {
                if (m_uiPetReincarnDepict != null)
                {
                    m_uiPetReincarnDepict.text = CTools.GetTextByStrID(aTemp.nName);
                }
                CommonDesigner.SetObjectVisable(m_uiPetReincarnSwitch, true);
            }

            // The maximum level comes from the config for the resolved rebirth count.
            int nMaxLevel = PetConfigData.Get().GetPetMaxLevel(nPetRebirthCount == -1 ? (aPetModel == null ? 0 : aPetModel.PetRebirthCount) : nPetRebirthCount);
            // nLevel 0 means use the model's own level.
            if ((aPetModel != null) && (nLevel == 0))
            {
                nLevel = aPetModel.PetLevel;
            }

            // For level 35 and max 60, the inserted value is 35/60, or 35/[00ff00]60 when bColor
            // is set. The same text is returned even when no label is wired.
            string text = CTools.GetTextByStrID(90090623, nLevel.ToString() + "/" + (bColor ? "[00ff00]" : string.Empty) + nMaxLevel);
            if (m_uiPetLevel != null)
            {
                m_uiPetLevel.text = text;
            }

            return text;
        }
        
        public void SetUpFuseLevel(int nFuseLevel)
        {
            // Fusion level 0 hides the badge and blanks the number.
            CommonDesigner.SetObjectVisable(m_uiPetFuseSwitch, nFuseLevel != 0);
            if (m_uiFuseText != null)
            {
                m_uiFuseText.text = nFuseLevel == 0 ? string.Empty : nFuseLevel.ToString();
            }
        }

        public void SetUp(PetInfoData aData, Action<PetInfoData> _callback = null)
        {
            // Template-only setup: it sets just the icon and quality frame, and a null template
            // changes nothing.
            if (aData == null)
            {
                return;
            }

            SetIcon(m_uiPetIcon, aData.nPetIcon);
            SetQualityIcon(m_uiPetBg, aData.nPetQuality);
        }

        public void SetUp(int nPetModelId, Action<PetInfoData> _callback = null)
        {
            PetInfoData aTemplate = null;
            // An unknown id leaves the template null, so the icon is untouched, but the per-pet
            // marks below are still hidden.
            LiteExtra.AData<PetInfoData>.Dict.TryGetValue(nPetModelId, out aTemplate);
            SetUp(aTemplate, _callback);

            // A template has no per-pet state, so the fusion, reincarnation, delete and fetter
            // marks are turned off.
            CommonDesigner.SetObjectVisable(m_uiPetFuseSwitch, false);
            CommonDesigner.SetObjectVisable(m_uiPetReincarnSwitch, false);
            CommonDesigner.SetObjectVisable(m_uiPetDeleteIcon, false);
            CommonDesigner.SetObjectVisable(m_uiPetFetterSwithc, false);
        }

        public void SetIconGray(bool bGray)
        {
            if (m_uiPetIcon != null)
            {
                m_uiPetIcon.gray = bGray;
            }

            // The plus icon follows the gray state only in synthesis mode.
            if (condition!=null && m_addIcon != null)
            {
                m_addIcon.SetActive(bGray);
            }
        }

        public override void Release()
        {
            // State is reset before the base release, so the cell starts ungrayed and with effects
            // off the next time it is set up.
            index = null;
            SetIconGray(false);
            PlaySelectEffect(false);
            base.Release();
        }

        private void OnClickMe(GameObject go)
        {
            // Does nothing when the setup passed no callback.
            if (EventOnClickPet != null)
            {
                EventOnClickPet(aPetModel, this);
            }
        }
    }
}
