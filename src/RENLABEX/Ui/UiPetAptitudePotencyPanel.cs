/*
 * Fills a pet panel with the pet's potency properties, six skill slots and a row of feature
 * buttons, all drawn from one selected CPetModel. SetUp stores the model and rebuilds everything.
 * RefreshPetModel updates the existing rows in place when the same pet (same SpriteID) comes back,
 * and falls back to SetUp for a different pet. The rows are prefab instances created through the
 * base UiLogic and kept in lists, so later refreshes can reuse them. SetUpCallBack must be called
 * separately to bind the button clicks, which forward the selected pet's SpriteID to a
 * UiPetMainLogic.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX;
using LiteExtra;
using RENLABEX.UI;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UiPetAptitudePotencyPanel : NGUIPanelBase
	{
		#region 界面属性
		[SerializeField]
		[Tooltip("属性的挂点")]
		private UITable m_uiPropertyTable = null;
		[SerializeField]
		[Tooltip("技能的挂点")]
		private UITable m_uiSkillTable = null;
		[SerializeField]
		[Tooltip("属性和技能的Table")]
		private UITable m_uiAptitudePotencyTable = null;
		[SerializeField]
		[Tooltip("ScrollView")]
		private UIScrollView m_uiScrollView = null;
		
        [Header("按钮")]
        [SerializeField]
        [Tooltip("洗练按钮")]
        private GameObject m_uiBtnConcise = null;
        [SerializeField]
        [Tooltip("培养按钮")]
        private GameObject m_uiBtnCultivate = null;
        [SerializeField]
        [Tooltip("融合按钮")]
        private GameObject m_uiBtnFusion = null;
        [SerializeField]
        [Tooltip("技能按钮")]
        private GameObject m_uiBtnSkill = null;
        [SerializeField]
        [Tooltip("阵法按钮")]
        private GameObject m_uiBtnForamation = null;

        [Header("开关")]
        [SerializeField]
        [Tooltip("资质潜能下面按钮的开关")]
        private GameObject m_uiUpFightSwitch = null;
        [SerializeField]
        [Tooltip("资质潜能按钮隐藏的时候显示的UI")]
        private GameObject m_uiNoCanUpFightSwithc = null;

        [Header("红点")]
        [SerializeField]
        [Tooltip("宠物的转生按钮红点")]
        private GameObject m_uiCultivateRedPoint = null;
        [SerializeField]
        [Tooltip("宠物的升级按钮红点")]
        private GameObject m_uiFusionRedPoint = null;
        [SerializeField]
        [Tooltip("宠物的聚魂按钮红点")]
        private GameObject m_uiFormationRedPoint = null;

		[Header("新增")]
		[SerializeField]
		[Tooltip("洗练按钮的图片")]
		private RenlabexUISprite m_uiBtnConciseIcon = null;
		[SerializeField]
		[Tooltip("培养按钮的图片")]
		private RenlabexUISprite m_uiBtnCultivateIcon = null;
		[SerializeField]
		[Tooltip("融合按钮的图片")]
		private RenlabexUISprite m_uiBtnFusionIcon = null;
		[SerializeField]
		[Tooltip("技能按钮的图片")]
		private RenlabexUISprite m_uiBtnSkillIcon = null;
		[SerializeField]
		[Tooltip("阵法按钮的图片")]
		private RenlabexUISprite m_uiBtnForamationIcon = null;

        #endregion

        /// <summary>
        /// Receiver for the button callbacks, set only by SetUpCallBack; while it is null, clicks
        /// do nothing.
        /// </summary>
        UiPetMainLogic m_aUiLogic = null;

        /// <summary>
        /// Property rows in the same order as the model's PetProperty list; RefreshProperty relies
        /// on that index match.
        /// </summary>
        private List<UiPetPropertyPanel> m_arrProperty = null;
		/// <summary>
		/// Skill slot panels; a full build holds six, and a shorter list forces a rebuild on the
		/// next InitSkill.
		/// </summary>
		private List<UiPetSkillModelPanel> m_arrSkill = null;

		private CPetModel m_aSelectPetModel = null;

        /// <summary>
        /// Chooses between the two prefab paths used for rows, and is kept across pet switches made
        /// by RefreshPetModel.
        /// </summary>
        private bool bOtherPetModel = false;

        #region 初始化赋值
        public void SetUp( CPetModel aPetModel, bool _bOtherPetModel = false )
		{
			// A null model or template returns before anything is stored, so the panel keeps
			// showing the previous pet.
			if (null == aPetModel || null == aPetModel.PetTempLate)
			{
				return;
			}

            bOtherPetModel = _bOtherPetModel;
            m_aSelectPetModel = aPetModel;
			InitProperty( aPetModel );
			InitSkill( aPetModel );
            RefreshBtn();

            // Scroll back to the top and ask the outer table to lay out again, because both inner
            // tables may have changed size.
            if (m_uiScrollView != null)
            {
                m_uiScrollView.ResetPosition();
            }
            if (m_uiAptitudePotencyTable != null)
            {
                m_uiAptitudePotencyTable.repositionNow = true;
            }
            // Runs last because RefreshSwitch reads m_aSelectPetModel without a null check, so the
            // model must already be stored.
            RefreshSwitch();
        }
        public void RefreshPetModel( CPetModel aPetModel )
        {
			if (null == aPetModel || null == aPetModel.PetTempLate)
			{
				return;
			}

            // A different SpriteID means different rows and slots, so a full SetUp is done,
            // keeping the current bOtherPetModel value.
            if (null == this.m_aSelectPetModel || m_aSelectPetModel.SpriteID != aPetModel.SpriteID)
            {
                SetUp(aPetModel, bOtherPetModel);
                return;
            }
            // Same pet: property rows are updated in place, or rebuilt by RefreshProperty if their
            // count changed.
            RefreshProperty(aPetModel);
            RefreshBtn();
            RefreshSwitch();
            UpdateSkill();
        }

        public override void Release()
        {
            m_aSelectPetModel = null;
            base.Release();
        }

        #endregion


        /// <summary>
        /// 刷新宠物
        /// </summary>
        private void RefreshSwitch()
        {
            // Exp pets hide the upgrade button group and show the alternative UI instead; other
            // pets get the reverse.
            CommonDesigner.SetObjectVisable(m_uiUpFightSwitch, !m_aSelectPetModel.PetTempLate.BIsExpPet);
            CommonDesigner.SetObjectVisable(m_uiNoCanUpFightSwithc, m_aSelectPetModel.PetTempLate.BIsExpPet);

            if (m_uiCultivateRedPoint != null)
            {
                // The cultivate red point covers two conditions: it lights for either an Upstar or
                // a BreakThrough red point.
                CommonDesigner.SetObjectVisable(m_uiCultivateRedPoint, m_aSelectPetModel.IsRedPoint(E_PetRedPointType.Upstar) || m_aSelectPetModel.IsRedPoint(E_PetRedPointType.BreakThrough));
            }
            if (m_uiFusionRedPoint != null)
            {
                CommonDesigner.SetObjectVisable(m_uiFusionRedPoint, m_aSelectPetModel.IsRedPoint(E_PetRedPointType.Fusion));
            }
            if (m_uiFormationRedPoint != null)
            {
                CommonDesigner.SetObjectVisable(m_uiFormationRedPoint, m_aSelectPetModel.IsRedPoint(E_PetRedPointType.Formation));
            }
        }

        /// <summary>
        /// Grays each feature button icon whose pet function is not open; a missing icon reference
        /// is skipped.
        /// </summary>
        public void RefreshBtn()
        {
			if (m_aSelectPetModel == null)
			{
				return;
			}

			if (m_uiBtnConciseIcon != null)
			{
				m_uiBtnConciseIcon.gray = !m_aSelectPetModel.IsOpenPetFunction(E_PetFunction.ksld);
			}
			if (m_uiBtnCultivateIcon != null)
			{
				m_uiBtnCultivateIcon.gray = !m_aSelectPetModel.IsOpenPetFunction(E_PetFunction.kpyd);
			}
			if (m_uiBtnFusionIcon != null)
			{
				m_uiBtnFusionIcon.gray = !m_aSelectPetModel.IsOpenPetFunction(E_PetFunction.kjh);
			}
			if (m_uiBtnSkillIcon != null)
			{
				m_uiBtnSkillIcon.gray = !m_aSelectPetModel.IsOpenPetFunction(E_PetFunction.kjn);
			}
			if (m_uiBtnForamationIcon != null)
			{
				m_uiBtnForamationIcon.gray = !m_aSelectPetModel.IsOpenPetFunction(E_PetFunction.kzf);
			}
		}
		/// <summary>
		/// Rebuilds or refreshes the skill slots, then re-checks the concise icon's gray state, but
		/// only when it is currently gray and the pet's skills are full.
		/// </summary>
		public void UpdateSkill()
		{
			InitSkill(m_aSelectPetModel);
			if (m_uiBtnConciseIcon !=null && m_uiBtnConciseIcon.gray && m_aSelectPetModel.IsSkillFull() )
			{
				m_uiBtnConciseIcon.gray = !m_aSelectPetModel.IsOpenPetFunction(E_PetFunction.ksld);
			}
		}
        #region 属性刷新方法

        /// <summary>
        /// Lays out exactly six skill slots. Slots below GetPetUnlockSkillNum show Equip when the
        /// pet has a skill with a non-zero id at that index, and Add otherwise; the rest show Lock.
        /// For example, with three unlocked slots and two equipped skills, slots 0 and 1 are Equip,
        /// slot 2 is Add, and slots 3 to 5 are Lock.
        /// </summary>
        private void InitSkill( CPetModel aPetModel )
        {
            if (m_uiSkillTable != null)
            {
                UiPetSkillModelPanel aSkillPanel = null;
                List<CPetSkillModel> arrSkill = aPetModel.PetSkillManage.aPetSkill;
                int nSkillOpenNum = aPetModel.GetPetSkillMaxNum();

                int nUnlockSkillNum = aPetModel.GetPetUnlockSkillNum();

                bool bHasSkill = false;

                E_PetSkillState eSkillState = E_PetSkillState.None;

                int nMaxNum = 6;


                // Reuse path: only when all six panels from a previous build exist, so a build
                // where a prefab failed to load is redone here.
                if (null != m_arrSkill && nMaxNum == m_arrSkill.Count)
                {
					for (int i = 0; i < nMaxNum; i++)
                    {
                        aSkillPanel = m_arrSkill[i];
                        if (aSkillPanel == null)
                        {
                            continue;
                        }

						// Reassigned on every refresh so reused panels talk to the current
						// UiLogic.
						aSkillPanel.UiLogic = base.UiLogic;
						bHasSkill = false;
                        if (i < nUnlockSkillNum)
                        {
                            // The Count check matters because the skill list can be shorter than
                            // the unlocked count; those extra slots become Add.
                            if (i < arrSkill.Count && arrSkill[i].nSkillId != 0)
                            {
                                bHasSkill = true;
                                eSkillState = E_PetSkillState.Equip;
                            }
                            else
                            {
                                eSkillState = E_PetSkillState.Add;
                            }
                        }
                        else
                        {
                            eSkillState = E_PetSkillState.Lock;
                        }
                        aSkillPanel.SetUpSkill(aPetModel, bHasSkill ? arrSkill[i] : null, eSkillState);
                    }
                    return;
                }
				// Rebuild path: old slot panels are removed through UiLogic before six new ones
				// are created.
				ToolsForUI.ClearPanelList<UiPetSkillModelPanel> (ref m_arrSkill, base.UiLogic);
				m_arrSkill = new List<UiPetSkillModelPanel> ();
				GameObject aGameObject = null;

				string spritePath = bOtherPetModel ? "Assets/Source_UI/UISource/Source_Prefab/package_ui_PlayerInfo_PlayerInfoMainWindow/PlayerInfoPetWindow_PropertyItemModel.prefab" : "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetMainWindow_PropertyItemModel.prefab";
				for (int i = 0; i < nMaxNum; ++i)
				{
					// A failed load skips the slot, which leaves fewer than six entries and makes
					// the next call rebuild again.
					aGameObject = base.UiLogic.AddPanelWithPathAndLoacalData (spritePath, m_uiSkillTable.transform);
					if( null == aGameObject)
					{
                        continue;
					}
					aSkillPanel = aGameObject.GetComponent<UiPetSkillModelPanel> ();
					// An instance without the expected component is removed again so it does not
					// stay in the table.
					if( null == aSkillPanel)
					{
						base.UiLogic.RemovePanel(aGameObject);
                        continue;
					}
					aSkillPanel.UiLogic = base.UiLogic;
					bHasSkill = false;
					if( i < nUnlockSkillNum)
					{
						if( i < arrSkill.Count && arrSkill[i].nSkillId != 0)
						{
							bHasSkill = true;
							eSkillState = E_PetSkillState.Equip;
						}else
						{
							eSkillState = E_PetSkillState.Add;
						}
					}else
					{
						eSkillState = E_PetSkillState.Lock;
                    }
					aSkillPanel.SetUpSkill(aPetModel, bHasSkill ? arrSkill[i] : null , eSkillState );
					m_arrSkill.Add( aSkillPanel );
				}
				// Lay out the table once after all slots exist, not for each one.
				m_uiSkillTable.Reposition ();
            }
        }

        private void RefreshProperty( CPetModel aPetModel )
        {
			// A changed property count cannot be matched by index, so the rows are rebuilt from
			// scratch.
			if (null == m_arrProperty || m_arrProperty.Count != aPetModel.PetPropertyManage.PetProperty.Count)
			{
				InitProperty( aPetModel );
				return;
			}

            List<CPetPropertyModel> arrProperty = aPetModel.PetPropertyManage.PetProperty;

            UiPetPropertyPanel aPropertyPanel = null;
            for ( int i=0; i<m_arrProperty.Count; i++ )
            {
                aPropertyPanel = m_arrProperty[i];
                if (aPropertyPanel != null)
                {
                    // Each row shows the property template with its current and maximum potency.
                    aPropertyPanel.SetUpProperty( arrProperty[i].TempLate, arrProperty[i].PropertyNowPotency, arrProperty[i].PropertyMaxPotency );
                }
            }
        }

        /// <summary>
        /// Clears any existing rows and creates one row per entry in PetProperty; when the property
        /// table reference is missing, nothing is built and the list keeps its old value.
        /// </summary>
        private void InitProperty( CPetModel aPetModel )
		{
			if (m_uiPropertyTable != null)
			{
				ToolsForUI.ClearPanelList<UiPetPropertyPanel> (ref m_arrProperty, base.UiLogic);
				m_arrProperty = new List<UiPetPropertyPanel> ();
				GameObject aGameObject = null;
				UiPetPropertyPanel aPropertyPanel = null;

				List<CPetPropertyModel> arrProperty = aPetModel.PetPropertyManage.PetProperty;
				string spritePath = bOtherPetModel ? "Assets/Source_UI/UISource/Source_Prefab/package_ui_PlayerInfo_PlayerInfoMainWindow/PlayerInfoPetWindow_PropertyBasicsTitle_model.prefab" : "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetMainWindow_PropertyBasicsTitle_model.prefab";
				for ( int i=0; i<arrProperty.Count; ++i )
				{
					aGameObject = base.UiLogic.AddPanelWithPathAndLoacalData (spritePath, m_uiPropertyTable.transform);
					if( null == aGameObject)
					{
                        continue;
					}
					aPropertyPanel = aGameObject.GetComponent<UiPetPropertyPanel> ();
					if( null == aPropertyPanel)
					{
						base.UiLogic.RemovePanel(aGameObject);
                        continue;
					}
					aPropertyPanel.UiLogic = base.UiLogic;
					aPropertyPanel.SetUpProperty(arrProperty[i].TempLate, arrProperty[i].PropertyNowPotency , arrProperty[i].PropertyMaxPotency);
					m_arrProperty.Add( aPropertyPanel );
				}
				m_uiPropertyTable.Reposition ();
			}
		}

        #endregion

        #region UI回调函数绑定
        /// <summary>
        /// Stores the logic and binds each present button. Passing null stores null and binds
        /// nothing, and any handlers bound earlier stay attached.
        /// </summary>
        public void SetUpCallBack( UiPetMainLogic aUiLogic )
        {
            m_aUiLogic = aUiLogic;
            if (null == m_aUiLogic)
            {
                return;
            }
            if (m_uiBtnConcise != null)
            {
                UIEventListener.Get(m_uiBtnConcise).onClick = OnClickConcise;
            }
            if (m_uiBtnCultivate != null)
            {
                UIEventListener.Get(m_uiBtnCultivate).onClick = OnClickCultivate;
            }
            if (m_uiBtnFusion != null)
            {
                UIEventListener.Get(m_uiBtnFusion).onClick = OnClickFusion;
            }
            if (m_uiBtnSkill != null)
            {
                UIEventListener.Get(m_uiBtnSkill).onClick = OnClickSkill;
            }
            if (m_uiBtnForamation != null)
            {
                UIEventListener.Get(m_uiBtnForamation).onClick = OnCleckFormation;
            }
        }

        private void OnClickSkill(GameObject go)
        {
            // Each handler needs both the logic and a selected pet, since the SpriteID is what is
            // passed on.
            if (null != m_aUiLogic && null != m_aSelectPetModel)
            {
                m_aUiLogic.OnClickPetSkill( m_aSelectPetModel.SpriteID);
            }
        }
        private void OnClickFusion(GameObject go)
        {
            if (null != m_aUiLogic && null != m_aSelectPetModel)
            {
                m_aUiLogic.OnClickPetFuse(m_aSelectPetModel.SpriteID);
            }
        }
        private void OnClickCultivate(GameObject go)
        {
            if (null != m_aUiLogic && null != m_aSelectPetModel)
            {
                m_aUiLogic.OnClickPetCultivate(m_aSelectPetModel.SpriteID);
            }
        }
        private void OnClickConcise(GameObject go)
        {
            if (null != m_aUiLogic && null != m_aSelectPetModel)
            {
                m_aUiLogic.OnClickPetConcise(m_aSelectPetModel.SpriteID);
            }
        }
		/// <summary>
		/// Bound to the formation button in SetUpCallBack.
		/// </summary>
		private void OnCleckFormation(GameObject go)
		{
			if (null != m_aUiLogic && null != m_aSelectPetModel)
			{
				m_aUiLogic.OnClickPetFormation(m_aSelectPetModel.SpriteID);
			}
		}
        #endregion
    }
}
