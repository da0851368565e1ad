/*
 * Shows an NPC archive panel with text details and a 3D model. Init first starts a coroutine that
 * moves the model root under the high 2D UI camera. It then fills the labels from the logic's
 * ShowNpcParam. When the param's modId is found in NpcData.Dict, it builds a sprite model from
 * that entry's source path. The model plays "stand02" once its finish event fires. Release
 * destroys the model and puts the model root back under this designer, so every Init must be
 * followed by a Release.
 */
using System;
using System.Collections;
using UnityEngine;
using RENLABEX.Engine;
using Object = UnityEngine.Object;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui 
{
	public class UiNpcArchiveDesigner : NGUIDesignerBase 
	{
        /// <summary>
        /// Root of the model display; it lives under the high UI camera while shown and returns
        /// under this transform in Release.
        /// </summary>
        [SerializeField][Tooltip("总模型")]private GameObject m_Model;
        [SerializeField][Tooltip("npc模型")]private Transform m_transModel;//模型的transform
        [SerializeField][Tooltip("npc名称")] private UILabel m_uiLabelName;//npc名称
        [SerializeField][Tooltip("npc战力")] private UILabel m_uiLabelGs;//npc战力
        [SerializeField][Tooltip("npc职业")] private UILabel m_uiLabelCareer;//npc职业
        [SerializeField][Tooltip("技能")] private UILabel m_uiLabelSkill;//技能
        [SerializeField][Tooltip("简介")] private UILabel m_uiLabelDesc;//简介
        /// <summary>
        /// Set in Init by casting UiLogic; SetupInfo reads it without a null check, so UiLogic must
        /// be a UiNpcArchiveLogic.
        /// </summary>
        private UiNpcArchiveLogic m_aUiLogic;
        private CSpriteModel m_aSpriteModel;

    	public override void Init() 
		{
			base.Init();
            m_aUiLogic = UiLogic as UiNpcArchiveLogic;
            // The coroutine runs up to its yield at once and finishes next frame, so SetupInfo
            // runs while the root is still inactive.
            StartCoroutine(SetHighCamera());
            SetupInfo();
		}

        private void CloseUI(GameObject go)
        {
            m_aUiLogic.Close();
        }

        /// <summary>
        /// The root is deactivated before the one-frame wait and reactivated only after its
        /// children get the new layer, so it is never drawn on the old layer under the new camera.
        /// </summary>
        IEnumerator SetHighCamera()
        {
            m_Model.transform.parent = BomberUiManager.Instance.Camera2DHigh.transform;
            m_Model.SetActive(false);
            yield return null;
            NGUITools.SetChildLayer(m_Model.transform, 21);
            m_Model.SetActive(true);

        }

        public override void Release()
        {
            if (m_aSpriteModel != null)
            {
                m_aSpriteModel.Destroy();
                m_aSpriteModel = null;
            }
            UIEventListener.Get(m_Model).onClick -= CloseUI;
            // Undoing the reparenting lets the root be released with this designer instead of
            // staying under the shared camera.
            m_Model.transform.parent = transform;
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        private void SetupInfo()
        {
            //名称，战力，职业，技能，简介
            if (m_aUiLogic.ShowNpcParam != null)
            {
                if (m_uiLabelName != null)
                {
                    m_uiLabelName.text = m_aUiLogic.ShowNpcParam.nameTxt;
                }
                if (m_uiLabelGs != null)
                {
                    // A negative gs hides the value, e.g. -1 shows "????" while 1200 shows "1200".
                    m_uiLabelGs.text = m_aUiLogic.ShowNpcParam.gs<0? "????" : m_aUiLogic.ShowNpcParam.gs.ToString();
                }
                if (m_uiLabelCareer != null)
                {
                    m_uiLabelCareer.text = m_aUiLogic.ShowNpcParam.careerTxt;
                }
                if (m_uiLabelSkill != null)
                {
                    m_uiLabelSkill.text = m_aUiLogic.ShowNpcParam.skillTxt;
                }
                if (m_uiLabelDesc != null)
                {
                    m_uiLabelDesc.text = m_aUiLogic.ShowNpcParam.descTxt;
                }

                NpcData npcData;

                // If modId is missing, npcData stays null and no model is set up.
                NpcData.Dict.TryGetValue(m_aUiLogic.ShowNpcParam.modId, out npcData);

                if (npcData != null)
                {
                    SetupSpriteModel(SourceData.GetSourcePath(npcData.nMod));
                }
            }
        }

        
        /// <summary>
        /// Receives the path from SourceData.GetSourcePath; with a null or empty value no new model
        /// is made.
        /// </summary>
        private void SetupSpriteModel(string nModelId)
        {
            if (m_transModel != null)
            {
                if (m_aSpriteModel != null)
                {
                    m_aSpriteModel.Destroy();
                }
                if (!String.IsNullOrEmpty(nModelId))
                {
                    m_aSpriteModel = new CSpriteModel(null);
                    // The handler is subscribed before Create, so a finish raised during Create
                    // still reaches OnModelFinish.
                    m_aSpriteModel.EventOnModelFinish += OnModelFinish;
                    m_aSpriteModel.Create("Npc", nModelId, true);
                    if (m_aSpriteModel != null)
                    {
                        // Hands the model to the UI manager with this panel's logic and
                        // m_transModel as its anchor.
                        BomberUiManager.Instance.Attach3DSpriteModel(base.UiLogic, m_aSpriteModel, m_transModel);
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the model finishes loading; the null check covers a model already destroyed by
        /// Release.
        /// </summary>
        private void OnModelFinish()
        {
            //只对模型进行操作
            if (m_aSpriteModel != null)
            {
                m_aSpriteModel.AnimatorPlay("stand02");
            }
        }
        
	}
}
