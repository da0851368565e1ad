/*
 * Shows a pet's full property list together with its fetter entries, each built from prefab
 * instances under its own UITable. SetUp stores the model and rebuilds both sections.
 * RefreshPetModel rebuilds everything for a different SpriteID, and for the same pet only
 * refreshes the property values, rebuilding the rows when their count changed. Release removes
 * both sets of panels through the base UiLogic.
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
	public class UiPetBasicsPropertyPanel : NGUIPanelBase
	{
		#region 界面属性
		[SerializeField]
		[Tooltip("属性的挂点")]
		private UITable m_uiPropertyTable = null;
		[SerializeField]
		[Tooltip("羁绊的挂点")]
		private UITable m_uiFetterTable = null;
		[SerializeField]
		[Tooltip("羁绊的开关")]
		private GameObject m_uiFetterSwitch = null;
		[SerializeField]
		[Tooltip("属性和羁绊的Table")]
		private UITable m_uiBasicsPropertyTable = null;
		[SerializeField]
		[Tooltip("ScrollView")]
		private UIScrollView m_uiScrollView = null;

        #endregion

        private List<UiPetPropertyPanel> m_arrProperty = null;
        private List<UiPetFetterPanel> m_arrFetter = null;

        /// <summary>
        /// Last pet passed to SetUp; its SpriteID decides whether RefreshPetModel does a full
        /// rebuild or an in-place update.
        /// </summary>
        private CPetModel m_aSelectPetModel = null;

        private bool bOtherPetModel = false;

        #region 数据初始化
        /// <summary>
        /// A null model or template returns early and leaves the earlier content in place;
        /// otherwise the rows are built before the scroll view is reset and the outer table is
        /// relaid out.
        /// </summary>
        public void SetUp( CPetModel aPetModel, bool _bOtherPetModel = false )
		{
			if (null == aPetModel || null == aPetModel.PetTempLate)
			{
				return;
			}


            m_aSelectPetModel = aPetModel;
            bOtherPetModel = _bOtherPetModel;
            InitProperty( aPetModel );
			InitFetter( aPetModel);
            if (m_uiScrollView != null)
            {
                m_uiScrollView.ResetPosition();
            }
            if (m_uiBasicsPropertyTable != null)
            {
                m_uiBasicsPropertyTable.repositionNow = true;
            }
        }

        public void RefreshPetModel( CPetModel aPetModel )
        {
			if (null == aPetModel || null == aPetModel.PetTempLate)
			{
				return;
			}


            // For a different pet, the fetter section is rebuilt too; the same pet only gets its
            // property values updated, since the fetters are left as they are.
            if (null == this.m_aSelectPetModel || m_aSelectPetModel.SpriteID != aPetModel.SpriteID)
            {
                SetUp(aPetModel, bOtherPetModel);
                return;
            }
            RefreshProperty(aPetModel);
        }

        private void RefreshProperty( CPetModel aPetModel )
        {
            // A count mismatch rebuilds the rows. The object is made active for the rebuild and
            // outer reposition, then set back to its earlier active state, so a hidden panel stays
            // hidden.
            if (null == m_arrProperty || m_arrProperty.Count != aPetModel.PetPropertyManage.PetAllProperty.Count)
            {
                bool bActive = this.gameObject.activeSelf;
                if (!bActive)
                {
                    this.gameObject.SetActive(true);
                }
                InitProperty(aPetModel);
                if (m_uiBasicsPropertyTable != null)
                {
                    m_uiBasicsPropertyTable.Reposition();
                }
                if (!bActive)
                {
                    this.gameObject.SetActive(false);
                }
                return;
            }

            List<CPetPropertyModel> arrProperty = aPetModel.PetPropertyManage.PetAllProperty;

            UiPetPropertyPanel aPropertyPanel = null;
            for ( int i=0; i<m_arrProperty.Count; i++ )
            {
                aPropertyPanel = m_arrProperty[i];
                if (aPropertyPanel != null)
                {
                    // In-place update by index; each row shows the template and its single
                    // PropertyValue, not a potency range.
                    aPropertyPanel.SetUpProperty(arrProperty[i].TempLate, arrProperty[i].PropertyValue);
                }
            }
        }

        /// <summary>
        /// The fetter switch follows BHasPetFetter, and old fetter panels are always cleared first,
        /// so a pet without fetters leaves the section hidden and empty.
        /// </summary>
        private void InitFetter( CPetModel aPetModel )
	    {
            CommonDesigner.SetObjectVisable(m_uiFetterSwitch, aPetModel.PetTempLate.BHasPetFetter);
			ToolsForUI.ClearPanelList<UiPetFetterPanel> (ref m_arrFetter, base.UiLogic);
			if(! aPetModel.PetTempLate.BHasPetFetter)
			{
				return;
			}

			m_arrFetter = new List<UiPetFetterPanel> ();

            if (m_uiFetterTable != null)
            {
                GameObject aGameObject = null;
                UiPetFetterPanel aFetterPanel = null;
				string spritePath = bOtherPetModel ? "Assets/Source_UI/UISource/Source_Prefab/package_ui_PlayerInfo_PlayerInfoMainWindow/PlayerInfoPetWindow_PropertyGroupTitle_Contect.prefab" : "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetMainWindow_PropertyGroupTitle_Contect.prefab";
				// One panel per fetter in the template's arrPetFetter array; the index i is passed
				// so each panel knows its position.
				for( int i=0; i<aPetModel.PetTempLate.arrPetFetter.Length; ++i)
                {
                    aGameObject = base.UiLogic.AddPanelWithPathAndLoacalData(spritePath, m_uiFetterTable.transform);
					if( null == aGameObject)
					{
                        continue;
					}
					aFetterPanel = aGameObject.GetComponent<UiPetFetterPanel> ();
					if( null == aFetterPanel)
					{
						base.UiLogic.RemovePanel(aGameObject);
                        continue;
					}
					aFetterPanel.UiLogic = base.UiLogic;
					aFetterPanel.SetUp( aPetModel, aPetModel.PetTempLate.arrPetFetter[i], null, bOtherPetModel, true, i );
					m_arrFetter.Add( aFetterPanel );
                }
                m_uiFetterTable.Reposition();
            }
        }

        /// <summary>
        /// Old rows are cleared before the null checks, so a model without PetPropertyManage ends
        /// with an empty property section.
        /// </summary>
        private void InitProperty( CPetModel aPetModel )
        {
            if (m_uiPropertyTable != null)
            {
				ToolsForUI.ClearPanelList<UiPetPropertyPanel> (ref m_arrProperty, base.UiLogic);

                if (null == aPetModel || null == aPetModel.PetPropertyManage)
                {
                    return;
                }

                m_arrProperty = new List<UiPetPropertyPanel>();

                GameObject aGameObject = null;
                UiPetPropertyPanel aPropertyPanel = null;

                List<CPetPropertyModel> arrProperty = aPetModel.PetPropertyManage.PetAllProperty;
				string spritePath = bOtherPetModel ? "Assets/Source_UI/UISource/Source_Prefab/package_ui_PlayerInfo_PlayerInfoMainWindow/PlayerInfoPetWindow_PropertyBasicsTitle_model2.prefab" : "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetMainWindow_PropertyBasicsTitle_model2.prefab";
				for (int i = 0; i < arrProperty.Count; ++i)
                {
                    aGameObject = base.UiLogic.AddPanelWithPathAndLoacalData(spritePath, m_uiPropertyTable.transform);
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
					aPropertyPanel.SetUpProperty(arrProperty[i].TempLate, arrProperty[i].PropertyValue);
					m_arrProperty.Add( aPropertyPanel );
                }
                m_uiPropertyTable.Reposition();
            }
        }
        #endregion
		/// <summary>
		/// Drops the selected pet and removes both panel lists, so a later RefreshPetModel takes
		/// the full SetUp path.
		/// </summary>
		public override void Release ()
		{
            m_aSelectPetModel = null;
			ToolsForUI.ClearPanelList<UiPetPropertyPanel> (ref m_arrProperty, base.UiLogic);
			ToolsForUI.ClearPanelList<UiPetFetterPanel> (ref m_arrFetter, base.UiLogic);
			base.Release ();
		}
    }
}
