/*
 * Shows a pet's break-through result: a 3D pet model, its level labels, before-and-after property
 * rows and a success effect. Everything is built in ShowFinished from the UiPetBreakThroughLogic
 * that Init takes from the base UiLogic. The 3D model loads asynchronously, and ModelFinsh then
 * plays its animation, the pet audio and a quality effect. Release removes the rows, stops the
 * audio and destroys the model.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteExtra;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiPetBreakThroughDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("宠物的模型")]
        private Transform m_uiTraPetModlePoint = null;

        [SerializeField]
        [Tooltip("宠物的等级之前的")]
        private UILabel m_uiPetLevelAge = null;

        [SerializeField]
        [Tooltip("宠物的等级之后的")]
        private UILabel m_uiPetLevelLater = null;

        [SerializeField]
        [Tooltip("宠物的属性挂点")]
        private UITable m_uiPetPropertyTable = null;

        [SerializeField]
        [Tooltip("突破特效的挂点")]
        private Transform m_uiEffectPoint = null;

        [SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject m_uiBtnClose = null;

        /// <summary>
        /// The base UiLogic cast to its expected type; when the cast fails this stays null, and
        /// ShowFinished then builds nothing.
        /// </summary>
        UiPetBreakThroughLogic m_iUiLogic;

        /// <summary>
        /// The 3D model created here and owned by this designer; it is destroyed on Release or
        /// before a replacement is made.
        /// </summary>
        private CSpriteModel m_aPetModel = null;
        private List<UiPetPropertyPanel> m_arrListProperty;

        public override void Init()
        {
            // Cast before base.Init so the logic is available to anything the rest of
            // initialisation triggers.
            m_iUiLogic = base.UiLogic as UiPetBreakThroughLogic;
            base.Init();
           
            UIEventListener.Get(m_uiBtnClose).onClick = OnClickClose;
        }

        private void OnClickClose(GameObject go)
        {
            if (null != m_iUiLogic)
            {
                m_iUiLogic.Close();
            }
        }

        public override void ShowFinished()
        {
            if (null != m_iUiLogic)
            {
                // The model load starts first because it finishes later through ModelFinsh, and
                // the property rows and effect are built meanwhile.
                AddPetModel(m_iUiLogic.PetModel );
                InitProperty();
                if (null != m_uiEffectPoint)
                {
                    base.UiLogic.LoadUiEffect(91100991, m_uiEffectPoint.gameObject, 1f);
                    // The effect point is hidden and then shown again right after the effect is
                    // loaded onto it, so it ends visible.
                    CommonDesigner.SetObjectVisable(m_uiEffectPoint.gameObject, false);
                    CommonDesigner.SetObjectVisable(m_uiEffectPoint.gameObject, true);
                }
            }

            base.ShowFinished();
        }

        #region 初始化
        /// <summary>
        /// Builds one row per entry of the earlier property list and pairs each with the later list
        /// at the same index, so the later list must be at least as long as the earlier one.
        /// </summary>
        private void InitProperty()
        {
            if (null == this.m_uiPetPropertyTable || null == m_iUiLogic.PropertyManage)
            {
                return;
            }

            ToolsForUI.ClearPanelList<UiPetPropertyPanel>(ref m_arrListProperty, base.UiLogic);
            m_arrListProperty = new List<UiPetPropertyPanel>();

            GameObject aGameObject = null;
            UiPetPropertyPanel aPanel = null;
            List<CPetPropertyModel> arrProperty = m_iUiLogic.PropertyManage.aAgoProperty.PetProperty;
            for (int i = 0; i < arrProperty.Count; ++i)
            {
                aGameObject = base.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetBreakSuccessWindow_BreakModel.prefab", m_uiPetPropertyTable.transform);
                if (null == aGameObject)
                {
                    continue;
                }
                aPanel = aGameObject.GetComponent<UiPetPropertyPanel>();
                if (null == aPanel)
                {
                    base.UiLogic.RemovePanel(aGameObject);
                    continue;
                }
                aPanel.UiLogic = base.UiLogic;
                aPanel.SetUpPropertyUpperLimit(m_iUiLogic.PropertyManage.aAgoProperty.PetProperty[i], m_iUiLogic.PropertyManage.aLaterProperty.PetProperty[i]);
                m_arrListProperty.Add(aPanel);
            }
            m_uiPetPropertyTable.Reposition();
        }

        #endregion

        public override void Release()
        {
            ToolsForUI.ClearPanelList<UiPetPropertyPanel>(ref m_arrListProperty, base.UiLogic);
            // Audio started in ModelFinsh is stopped here before the model is destroyed.
            if (null != m_iUiLogic && null != m_iUiLogic.PetModel)
            {
                m_iUiLogic.PetModel.StopPetAudio();
            }
            if (null != m_aPetModel)
            {
                m_aPetModel.Destroy();
                m_aPetModel = null;
            }
            base.Release();

        }

        /// <summary>
        /// Replaces any earlier model with a new CSpriteModel tied to scene resource lifetime. It
        /// is created and attached to the model point only when SourceData has an entry for the
        /// template's nPetModelHight; otherwise an empty model object remains.
        /// </summary>
        private void AddPetModel( CPetModel aPetModel )
        {
            if (null == this.m_uiTraPetModlePoint)
            {
                return;
            }

            if (null != m_aPetModel)
            {
                m_aPetModel.Destroy();
                m_aPetModel = null;
            }

            m_aPetModel = new CSpriteModel(null);
            m_aPetModel.ResourcePersistType = RENLABEX.Engine.ResourceManager.E_ResourcePersistType.Scene;
            m_aPetModel.EventOnModelFinish = ModelFinsh;
            SourceData aSourceData = null;
            if( AData<SourceData>.Dict.TryGetValue( aPetModel.PetTempLate.nPetModelHight, out aSourceData) && null != aSourceData)
            {
                m_aPetModel.Create("PetModel", aSourceData.SourcePath, true, 20);
                BomberUiManager.Instance.Attach3DSpriteModel(base.UiLogic, m_aPetModel, m_uiTraPetModlePoint, true);
            }

        }

        /// <summary>
        /// Runs when the model finishes loading. It plays the "born" animation and audio track 0,
        /// then adds the effect looked up for the Common quality, skipping it when no SourceData
        /// entry exists.
        /// </summary>
        private void ModelFinsh()
        {
            if (null != m_aPetModel && null != m_iUiLogic.PetModel)
            {
                m_aPetModel.AnimatorPlay("born", 1f );
                m_iUiLogic.PetModel.PlayPetAudio(0);

                int nTacticsEffectId = m_iUiLogic.PetModel.GetPetSubdueEffectIDByQuality( E_Quality.Common );
                SourceData aEffectData = null;
                if (AData<SourceData>.Dict.TryGetValue(nTacticsEffectId, out aEffectData) && null != aEffectData)
                {
                    m_aPetModel.AddArtEffect(aEffectData.SourcePath, 0, Vector3.zero, false);
                }
            }

        }
    }
}
