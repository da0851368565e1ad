/*
 * Shows the result screen after a pet fusion: the fused pet's 3D model with its entrance
 * animation, sound and effect, the before and after growth rate, fusion level and leader skill
 * level, and one row per property comparing old and new values. The before values come from fields
 * stored on the UiPetFuseSucceedLogic, and the after values come from the selected pet model
 * itself. ShowFinished builds the screen in this order: model, property rows, labels, then the
 * success effect. Release takes down the property rows and the model, and stops the pet sound
 * started when the model finished loading.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiPetFuseSucceedDesigner : NGUIDesignerBase
    {
        #region 宠物部分

        /// <summary>
        /// 宠物的模型
        /// </summary>
        [SerializeField, Tooltip("宠物的模型")]
        private Transform m_uiTraPetModlePoint;
        /// <summary>
        /// 宠物的成长率之前的
        /// </summary>
        [SerializeField, Tooltip("宠物的成长率之前的")]
        private UILabel m_uiPetGrowthRateAge;
        /// <summary>
        /// 宠物的成长率之后的
        /// </summary>
        [SerializeField, Tooltip("宠物的成长率之后的")]
        private UILabel m_uiPetGrowthRateLater;
        /// <summary>
        /// 宠物的成长率增长倍数
        /// </summary>
        [SerializeField, Tooltip("宠物的成长率增长倍数")]
        private UILabel m_uiPetGrowthRateAdd;
        /// <summary>
        /// 宠物的属性挂点
        /// </summary>
        [SerializeField, Tooltip("宠物的属性挂点")]
        private UITable m_uiPetPropertyTable;
        /// <summary>
        /// 融合之前的技能等级
        /// </summary>
        [SerializeField, Tooltip("融合之前的技能等级")]
        private UiPetSkillModelPanel m_uiAgePetSkill;
        /// <summary>
        /// 融合之后的技能等级
        /// </summary>
        [SerializeField, Tooltip("融合之后的技能等级")]
        private UiPetSkillModelPanel m_uiLaterPetSkill;
        /// <summary>
        /// 融合之前的等级
        /// </summary>
        [SerializeField, Tooltip("融合之前的等级")]
        private UILabel m_uiAgePetFuseLevel;
        /// <summary>
        /// 融合之后的等级
        /// </summary>
        [SerializeField, Tooltip("融合之后的等级")]
        private UILabel m_uiLaterPetFuseLevel;
        /// <summary>
        /// 技能开关
        /// </summary>
        [SerializeField, Tooltip("技能开关")]
        private GameObject m_uiSkillSwitch;
        /// <summary>
        /// 关闭按钮
        /// </summary>
        [SerializeField, Tooltip("关闭按钮")]
        private GameObject m_uiBtnClose;
        #endregion

        #region 特效部分
        /// <summary>
        /// 融合成功的特效挂点
        /// </summary>
        [SerializeField, Tooltip("融合成功的特效挂点"), Header("特效")]
        private Transform m_uiEffectPoint;
        #endregion

        #region 数据部分
        /// <summary>
        /// 宠物的模型
        /// </summary>
        private CSpriteModel m_aPetModel;

        /// <summary>
        /// 属性列表
        /// </summary>
        private List<UiPetPropertyPanel> m_arrListProperty;

        /// <summary>
        /// 逻辑脚本
        /// </summary>
        private UiPetFuseSucceedLogic m_iUiLogic;

        #endregion

        public override void Init()
        {
            // The cast is stored before base.Init. If UiLogic is some other type, the field stays
            // null, and then the close button and ShowFinished do nothing.
            m_iUiLogic = UiLogic as UiPetFuseSucceedLogic;
            base.Init();

            // Assigning onClick replaces any earlier handler, so calling Init again does not stack
            // close handlers.
            UIEventListener.Get(m_uiBtnClose).onClick = OnClickClose;
        }

        void OnClickClose(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }

        public override void ShowFinished()
        {
            if (m_iUiLogic != null)
            {
                // Everything below reads aSelectPetModel without a null check, so the logic must
                // hold a selected pet by the time the screen finishes showing.
                AddPetModel(m_iUiLogic.aSelectPetModel);
                InitProperty();
                InitUi();

                if (m_uiEffectPoint != null)
                {
                    // The effect is loaded under the effect point, which is then hidden and shown
                    // again within the same call, so it ends up visible with the effect attached.
                    base.UiLogic.LoadUiEffect(91100990, m_uiEffectPoint.gameObject);
                    CommonDesigner.SetObjectVisable(m_uiEffectPoint.gameObject, false);
                    CommonDesigner.SetObjectVisable(m_uiEffectPoint.gameObject, true);
                }
            }

            // base.ShowFinished runs last, after all screen content is filled.
            base.ShowFinished();
        }

        private void InitUi()
        {
            if (m_uiPetGrowthRateAge != null)
            {
                m_uiPetGrowthRateAge.text = m_iUiLogic.nAgoGrowUpValue.ToString();
            }

            if (m_uiPetGrowthRateAdd != null)
            {
                // The growth multiplier label is always cleared; nothing here computes an
                // increase.
                m_uiPetGrowthRateAdd.text = string.Empty;
            }

            if (m_uiPetGrowthRateLater != null)
            {
                m_uiPetGrowthRateLater.text = m_iUiLogic.aSelectPetModel.PetNowGrowUpValue.ToString();
            }

            if (m_uiAgePetSkill != null)
            {
                m_uiAgePetSkill.UiLogic = UiLogic;
                m_uiAgePetSkill.Init();
                // The before panel gets the pre-fusion skill level saved on the logic, while the
                // after panel below passes -1 in place of a level for the same leader skill
                // object.
                m_uiAgePetSkill.SetUpSkill(m_iUiLogic.aSelectPetModel.PetSkillManage.aPetLeaderSkill, m_iUiLogic.nAgoSkillLevel);
            }

            if (m_uiLaterPetSkill != null)
            {
                m_uiLaterPetSkill.UiLogic = UiLogic;
                m_uiLaterPetSkill.Init();
                m_uiLaterPetSkill.SetUpSkill(m_iUiLogic.aSelectPetModel.PetSkillManage.aPetLeaderSkill, -1);
            }

            if (m_uiAgePetFuseLevel != null)
            {
                m_uiAgePetFuseLevel.text = m_iUiLogic.nAgeFuseLevel.ToString();
            }

            if (m_uiLaterPetFuseLevel != null)
            {
                m_uiLaterPetFuseLevel.text = m_iUiLogic.aSelectPetModel.FuseLevel.ToString();
            }

            CPetLeaderSkillModel aLeaderSkill = m_iUiLogic.aSelectPetModel.PetSkillManage.aPetLeaderSkill;
            // Shown only when the pet has a leader skill whose level changed in the fusion. A
            // saved level of 3 with a current level of 4 shows it; equal levels, or no leader
            // skill, hide it.
            CommonDesigner.SetObjectVisable(m_uiSkillSwitch, aLeaderSkill != null && m_iUiLogic.nAgoSkillLevel != aLeaderSkill.nSkillLevel);
        }

        public override void Release()
        {
            // Property rows are cleared first, then the model is destroyed, and the pet sound
            // started in ModelFinsh is stopped before base.Release.
            ToolsForUI.ClearPanelList(ref m_arrListProperty, UiLogic);
            if (m_aPetModel != null)
            {
                m_aPetModel.Destroy();
                m_aPetModel = null;
            }

            if ((m_iUiLogic != null) && (m_iUiLogic.aSelectPetModel != null))
            {
                m_iUiLogic.aSelectPetModel.StopPetAudio();
            }
            base.Release();
        }

        private void AddPetModel(CPetModel aPetModel)
        {
            if (m_uiTraPetModlePoint == null)
            {
                return;
            }

            // A model left from an earlier show is destroyed first, so repeated ShowFinished calls
            // keep at most one model.
            if (m_aPetModel != null)
            {
                m_aPetModel.Destroy();
                m_aPetModel = null;
            }

            m_aPetModel = new CSpriteModel(null);
            m_aPetModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Normal;
            // The finish callback is hooked before Create, so it is already in place when loading
            // completes.
            m_aPetModel.EventOnModelFinish = ModelFinsh;
            SourceData aSourceData = null;
            // The model asset is found by the template's nPetModelHight id. With no matching
            // SourceData, the CSpriteModel object exists but is neither created nor attached to
            // the anchor.
            if ((LiteExtra.AData<SourceData>.Dict.TryGetValue(aPetModel.PetTempLate.nPetModelHight, out aSourceData)) && (aSourceData != null))
            {
                m_aPetModel.Create("PetModel", aSourceData.SourcePath, true, 20);
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aPetModel, m_uiTraPetModlePoint, true);
            }
        }

        private void ModelFinsh()
        {
            // Reached only after AddPetModel was called from ShowFinished, where m_iUiLogic was
            // non-null, so it is used here without its own check.
            if ((m_aPetModel != null) && (m_iUiLogic.aSelectPetModel != null))
            {
                m_aPetModel.AnimatorPlay("born", 1.0f);
                m_iUiLogic.aSelectPetModel.PlayPetAudio(0);

                // The extra effect is the subdue effect for quality EQ_0, turned into an asset
                // path through SourceData; an unknown id simply adds no effect.
                int nEffectID = m_iUiLogic.aSelectPetModel.GetPetSubdueEffectIDByQuality(E_Quality.EQ_0);
                SourceData aSourceData = null;
                if ((LiteExtra.AData<SourceData>.Dict.TryGetValue(nEffectID, out aSourceData)) && (aSourceData != null))
                {
                    m_aPetModel.AddArtEffect(aSourceData.SourcePath);
                }
            }
        }


        /// <summary>
        /// 初始化属性
        /// </summary>
        private void InitProperty()
        {
            // Nothing is built without the table anchor or the property data.
            if ((m_uiPetPropertyTable == null) || (m_iUiLogic.PropertyManage == null))
            {
                return;
            }

            // Rows from a previous call are released before the list is recreated.
            ToolsForUI.ClearPanelList(ref m_arrListProperty, UiLogic);
            m_arrListProperty = new List<UiPetPropertyPanel>();
            GameObject goItem = null;
            UiPetPropertyPanel aPropertyPanel = null;
            // One row is built per pre-fusion property. Each row pairs entry i of the before list
            // with entry i of the after list, so the after list needs at least as many entries.
            List<CPetPropertyModel> aProperty = m_iUiLogic.PropertyManage.aAgoProperty.PetProperty;           
            for (int i = 0; i < aProperty.Count; i++)
            {
                goItem = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetFuseSuccessWindow_FusionModel.prefab", m_uiPetPropertyTable.transform);
                if (goItem == null)
                {
                    // A prefab that fails to load just leaves that property out; the later rows
                    // still use their own index i.
                    continue;
                }

                aPropertyPanel = goItem.GetComponent<UiPetPropertyPanel>();
                if (aPropertyPanel == null)
                {
                    // An instance without UiPetPropertyPanel is removed, so it does not stay in
                    // the table.
                    UiLogic.RemovePanel(goItem);
                    continue;
                }

                aPropertyPanel.UiLogic = UiLogic;
                aPropertyPanel.SetUpPropertyUpperLimitHasMaxValue(m_iUiLogic.PropertyManage.aAgoProperty.PetProperty[i], m_iUiLogic.PropertyManage.aLaterProperty.PetProperty[i], false);
                m_arrListProperty.Add(aPropertyPanel);
            }
            // The table layout is redone once, after all rows are added.
            m_uiPetPropertyTable.Reposition();
        }

    }
}
