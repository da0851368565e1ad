/*
 * Tracks one target sprite and the transform that head-anchored UI follows, preferring the
 * sprite's overhead HP attachment and falling back to the model transform. SetData binds the
 * sprite and UI logic and, when no anchor is set yet, subscribes to the sprite's body load and
 * unload events so the anchor is re-resolved later. Release removes those subscriptions and clears
 * all references.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    using RENLABEX.Game;

    public class UIRoamCombBase
    {
        public CSprite m_aTargetSprite;
        public Transform m_transTargetHeadAttach;
        /// <summary>
        /// Set when SetData subscribes to the sprite's body events, so Release unsubscribes only
        /// handlers that were actually added.
        /// </summary>
        protected bool m_WaitModelFinish = false;
        public BomberUiLogicBase UiLogic;

        protected Vector3 vTargetPos = Vector3.zero;
        protected Vector3 v3TargetScreenPos = Vector3.zero;
        protected Vector3 v3TargetTempPos = Vector3.zero;
        public UIRoamCombBase()
        {
        }
        
        public virtual void Update()
        {
        }

        public virtual void Release()
        {
            if (m_WaitModelFinish)
            {
                m_aTargetSprite.EventOnBodyLoaded -= OnTargetModelFinish;
                m_aTargetSprite.EnentOnUnBodyLoaded -= OnTargetUnModel;
                m_WaitModelFinish = false;
            }

            m_aTargetSprite = null;
            m_transTargetHeadAttach = null;
            UiLogic = null;
        }

        private void OnTargetUnModel(CSprite sprite)
        {
            if (m_aTargetSprite == null || sprite == null)
            {
                return;
            }

            if (sprite.SpriteId == m_aTargetSprite.SpriteId)
            {
                m_transTargetHeadAttach = m_aTargetSprite.ModelTransform;
            }
        }

        private void OnTargetModelFinish(CSprite sprite)
        {
            if (m_aTargetSprite == null)
                return;

            // Only a load of the bound sprite resets the anchor: the overhead HP attachment if the
            // new model has one, else the model transform.
            if (sprite.SpriteId == m_aTargetSprite.SpriteId)
            {
                m_transTargetHeadAttach = m_aTargetSprite.ModelComponent.GetAttachment(TAttachmentType.TAT_OVERHEAD_HP);
                if (m_transTargetHeadAttach == null)
                {
                    m_transTargetHeadAttach = m_aTargetSprite.ModelTransform;
                }
            }
        }

        public virtual void SetData(CSprite sprite, BomberUiLogicBase uilogic)
        {
            if (sprite == null || uilogic == null)
            {
                return;
            }
            m_aTargetSprite = sprite;
            UiLogic = uilogic;
            // Handlers are subscribed only when no anchor exists yet, so a later SetData made
            // after the anchor is resolved adds no duplicates. The flag is set even when
            // ModelComponent was null, and the anchor then stays empty until the body loads.
            if (m_transTargetHeadAttach == null)
            {
                if (m_aTargetSprite.ModelComponent != null)
                {
                    m_transTargetHeadAttach = m_aTargetSprite.ModelComponent.GetAttachment(TAttachmentType.TAT_OVERHEAD_HP);
                    if (m_transTargetHeadAttach == null)
                    {
                        m_transTargetHeadAttach = m_aTargetSprite.ModelTransform;
                    }
                }
                m_WaitModelFinish = true;
                m_aTargetSprite.EventOnBodyLoaded += OnTargetModelFinish;
                m_aTargetSprite.EnentOnUnBodyLoaded += OnTargetUnModel;
            }
        }

        public virtual bool IsEqualValue(int id)
        {
            return false;
        }
    }
}
