/*
 * Shows one pet as an entry in a list: name, combat power, level, formation icon, red point, a
 * synthesis-condition label and a child icon panel. SetUp stores the pet model, click callback and
 * display flags, and wires every clickable part to OnClickMe. It then fills the widgets through
 * UpdateParam and the Refresh methods. Clicks first set the toggle from the stored select flag and
 * then hand the model and this panel to the callback. SetUp must run before the other methods show
 * anything, because they read the stored model and flags.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using System;
using UnityEngine;
/// @ingroup GameUI
/// @class UiPetListModelPanel
/// @brief 宠物列表的项

namespace RENLABEX.Ui
{
    public class UiPetListModelPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("宠物图标模板")]
        private UiPetIconModelPanel m_uiPetIconModel;

        [SerializeField, Tooltip("宠物名字")]
        private UILabel m_uiPetName;

        [SerializeField, Tooltip("宠物战力")]
        private UILabel m_uiFight;

        [SerializeField, Tooltip("宠物的红点")]
        private GameObject m_uiRedPoint;

        [SerializeField, Tooltip("宠物的等级")]
        private UILabel m_uiPetLevel;

        [SerializeField, Tooltip("宠物的碰撞")]
        private GameObject m_uiPetCollider;

        /// <summary>
        /// If left unassigned in the Inspector, SetUp tries to take the UIToggle from the collider
        /// object instead.
        /// </summary>
        [SerializeField, Tooltip("宠物的碰撞")]
        private UIToggle m_uiPetColliderToggle;

        [SerializeField, Tooltip("宠物删除的标志")]
        private GameObject m_uiPetDeleteIcon;

        [SerializeField, Tooltip("宠物选中的标志")]
        private GameObject m_uiPetSelect;

        [SerializeField, Tooltip("阵法Icon")]
        private UISprite m_uiFormationIcon;

        [SerializeField, Header("合成条件Label")]
        private UILabel synthesisConditionLabel;

        [SerializeField, Header("合成状态时需要隐藏的对象")]
        private GameObject[] synthesisStateEnableObjs;

        [SerializeField, Header("红点")]
        private GameObject redPoint;


        /// <summary>
        /// 宠物模型的回调处理
        /// </summary>
        private Action<CPetModel, UiPetListModelPanel> EventCallMe;

        /// <summary>
        /// 宠物结构体
        /// </summary>
        public CPetModel aPetModel;

        /// <summary>
        /// Decides the toggle's state after a click: items set up as selectable end checked, all
        /// others end unchecked.
        /// </summary>
        bool m_bSelect;

        /// <summary>
        /// Passed to the icon panel by RefreshBattle.
        /// </summary>
        bool m_bShowFetter;

        /// <summary>
        /// Gates the red point: it shows only when this flag and the model's own bRedPoint both
        /// hold.
        /// </summary>
        private bool m_bRedPoint;

        /// <summary>
        /// 初始化面板
        /// </summary>
        public void SetUp(CPetModel aModel, Action<CPetModel, UiPetListModelPanel> callBack, bool bSelect = false, bool bGray = false, bool bShowFetter = false, bool bRedPoint = false)
        {
            // A null model returns at once, so a reused item keeps its previous model, callback
            // and flags.
            if (null == aModel)
                return;

            // These fields are stored before any refresh call, because UpdateParam,
            // RefreshRedPoint and RefreshBattle read them rather than taking arguments.
            aPetModel = aModel;

            EventCallMe = callBack;

            m_bSelect = bSelect;

            m_bShowFetter = bShowFetter;

            m_bRedPoint = bRedPoint;

            #region 设置合成条件
            if (synthesisConditionLabel != null)
            {
                // A null value means the label is cleared instead of formatted.
                int? compoundConditionValue = null;
                switch (aModel.petSynthesisCondition.condition.type)
                {
                    // A formation-type condition has no number to show, so its label ends up
                    // empty. Any type not listed below also leaves the value null.
                    case PetCompoundData.PetCompoundCondition.HID_TYPE_PET_FORMAT:
                        compoundConditionValue = null;
                        break;
                    case PetCompoundData.PetCompoundCondition.HID_TYPE_REBIRTH:
                        compoundConditionValue = aModel.PetRebirthCount;
                        break;
                    case PetCompoundData.PetCompoundCondition.HID_TYPE_PET_BATTLE_FORMATION:
                        compoundConditionValue = aModel.PetFormationLevel;
                        break;
                    case PetCompoundData.PetCompoundCondition.HID_TYPE_PET_BREAK_LEVEL:
                        compoundConditionValue = aModel.PetBreakThrough;
                        break;
                    case PetCompoundData.PetCompoundCondition.HID_TYPE_PET_FUSE:
                        compoundConditionValue = aModel.FuseLevel;
                        break;
                }

                if (compoundConditionValue != null)
                {
                    // The condition's text id is formatted with the pet's matching value, for
                    // example its rebirth count when the condition type is rebirth.
                    synthesisConditionLabel.text = CTools.GetTextByStrID(aModel.petSynthesisCondition.condition.txtId, compoundConditionValue.Value);
                }
                else
                {
                    synthesisConditionLabel.text = string.Empty;
                }
            } 
            #endregion


            if (null != m_uiPetCollider)
            {
                // Assigning onClick replaces the listener's handler, so calling SetUp again on a
                // reused item does not stack handlers. The collider, the toggle object and the
                // delete icon all lead to OnClickMe.
                UIEventListener.Get(m_uiPetCollider).onClick = OnClickMe;

                if (null == m_uiPetColliderToggle)
                    m_uiPetColliderToggle = m_uiPetCollider.GetComponent<UIToggle>();
            }

            if (null != m_uiPetColliderToggle)
            {
                // The toggle is forced unchecked on every setup, so a recycled item does not keep
                // the checked state of the pet it showed before.
                m_uiPetColliderToggle.startsActive = false;
                m_uiPetColliderToggle.Set(false);

                UIEventListener.Get(m_uiPetColliderToggle.gameObject).onClick = OnClickMe;
            }

            if (null != m_uiPetDeleteIcon)
            {
                UIEventListener.Get(m_uiPetDeleteIcon).onClick = OnClickMe;
            }

            UpdateParam();

            RefreshRedPoint();
            RefreshBattle();

            RefreshFuseLevel(aModel.FuseLevel);

            SetIconGray(bGray);

            // SetUp always shows the synthesis-state objects. Callers hide them later with
            // SetySynthesisState(false).
            SetySynthesisState(true);

        }

        public override void Release()
        {
            // Releases the child icon panel before the base release.
            if (null != m_uiPetIconModel)
                m_uiPetIconModel.Release();

            base.Release();
        }

        /// <summary>
        /// 设置红点是否显示
        /// </summary>
        /// <param name="enable"></param>
        public void SetRedPointEnable(bool enable)
        {
            // Does nothing until SetUp has stored a model.
            if(aPetModel != null)
                CommonDesigner.SetObjectVisable(m_uiRedPoint, enable);
        }

        public void RefreshRedPoint()
        {
            if (aPetModel != null)
            {
                // For example, with bRedPoint passed as false the red point stays hidden even when
                // the model reports one.
                CommonDesigner.SetObjectVisable(m_uiRedPoint, m_bRedPoint && aPetModel.bRedPoint());
            }
        }

        public void SetIconGray(bool bGray)
        {
            if (null != m_uiPetIconModel)
            {
                m_uiPetIconModel.SetIconGray(bGray);
            }


            CommonDesigner.SetObjectVisable(m_uiPetSelect, bGray); // true 可拖拽相当于选中

        }

        public void SetSelectState (bool enable)
        {
            CommonDesigner.SetObjectVisable(m_uiPetSelect, enable);
        }

        public void SetySynthesisState(bool enable)
        {
            if (synthesisStateEnableObjs != null)
            {
                for (int i = 0; i < synthesisStateEnableObjs.Length; i++)
                {
                    // Turns each listed object on or off as a group.
                    synthesisStateEnableObjs[i].SetActive(enable);
                }
            }

        }

        public void UpdateParam()
        {
            // Without a model or its template, no widget is updated and the previous texts remain.
            if (null == aPetModel || null == aPetModel.PetTempLate)
                return;

            if (null != m_uiPetIconModel)
            {
                // Handed over before the icon's SetUp, so the icon sets itself up with this
                // panel's UiLogic.
                m_uiPetIconModel.UiLogic = this.UiLogic;
                m_uiPetIconModel.SetUp(aPetModel, null, false);
            }

            if (null != m_uiPetName)
            {
                // The name is formatted by the template's quality, not by any field of this panel.
                m_uiPetName.text = TxtData.GetItemNameFormatedByQuality(aPetModel.PetTempLate.nPetQuality, aPetModel.PetName);
            }

            if (null != m_uiFight)
            {
                m_uiFight.text = aPetModel.PetFight.ToString();
            }

            if (null != m_uiPetLevel)
            {
                m_uiPetLevel.text = aPetModel.PetLevel.ToString();
            }

            if (null != m_uiFormationIcon)
            {
                SetIcon(m_uiFormationIcon, aPetModel.PetFormationIcon, null, false);
            }
        }

        public void RefreshBattle()
        {
            if (null != m_uiPetIconModel)
            {
                m_uiPetIconModel.RefreshSetUpBattle(m_bShowFetter);
            }
        }

        public void RefreshFormation(bool bShowFetter)
        {
            if (null != m_uiPetIconModel)
            {
                m_uiPetIconModel.RefreshFormationFetter(bShowFetter);
            }
        }

        public void RefreshFuseLevel(int nFuseLevel)
        {
            if (null != m_uiPetIconModel)
            {
                m_uiPetIconModel.SetUpFuseLevel(nFuseLevel);
            }
        }

        public void SetUpSelectToggleShow()
        {
            if (null != m_uiPetColliderToggle)
            {
                // Same rule as a click: the toggle is checked only when the item was set up with
                // bSelect true.
                m_uiPetColliderToggle.Set(true && m_bSelect);
            }
        }

        public void SetUpToggleGroup(int nGroup)
        {
            if (null != m_uiPetColliderToggle)
            {
                // In NGUI, toggles that share a nonzero group behave like radio buttons, so
                // checking this one unchecks the others in that group.
                m_uiPetColliderToggle.group = nGroup;
            }
        }

        private void OnClickMe(GameObject go)
        {
            if (null != m_uiPetColliderToggle)
            {
                // The toggle is updated before the callback runs, so the callback already sees its
                // new state.
                m_uiPetColliderToggle.Set(true && m_bSelect);
            }

            // With no callback supplied, a click only changes the toggle.
            if (null != EventCallMe)
            {
                EventCallMe(aPetModel, this);
            }
        }
    }
} //end namespace RENLABEX.Ui
