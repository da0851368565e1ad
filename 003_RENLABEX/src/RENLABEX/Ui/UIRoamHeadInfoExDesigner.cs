using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 头顶信息界面: the view of the head info window (ui_RoamHeadInfoWindowEx). Each sprite that UIRoamHeadInfoExLogic
    /// shows gets its UIRoamCombination with the name panel (RoamHeadInfo_Name), which its own code fills with the
    /// sprite's name; the combination is placed over the sprite's head every frame and released when the sprite's head
    /// info is removed.
    /// </summary>
    public class UIRoamHeadInfoExDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// 玩家头顶对话的深度，每个新对话取一个更大的值，新的画在旧的上面
        /// </summary>
        public static int PlayerDialogDepth = 0;

        private UIRoamHeadInfoExLogic m_aUiLogic;

        // 精灵Id对应的头顶信息
        private readonly Dictionary<int, UIRoamCombination> m_dicCombination = new Dictionary<int, UIRoamCombination>();

        public override void Init()
        {
            base.Init();
            m_aUiLogic = UiLogic as UIRoamHeadInfoExLogic;
            if (null == m_aUiLogic)
            {
                return;
            }
            // Removed in Release; the sprites shown before the view loaded are taken from the logic's list.
            m_aUiLogic.EventShowHeadInfo += OnShowHeadInfo;
            m_aUiLogic.EventRemoveHeadInfo += OnRemoveHeadInfo;
            for (int i = 0; i < m_aUiLogic.SpriteShowed.Count; i++)
            {
                OnShowHeadInfo(m_aUiLogic.SpriteShowed[i]);
            }
        }

        private void OnShowHeadInfo(CSprite aSprite)
        {
            if (null == aSprite || m_dicCombination.ContainsKey(aSprite.SpriteId))
            {
                return;
            }
            UIRoamCombination aCombination = new UIRoamCombination();
            aCombination.SetData(aSprite, m_aUiLogic);
            GameObject objName = m_aUiLogic.AddPanelWithPathAndLoacalData(UIRoamHeadInfoExLogic.namePathUi, transform);
            if (null != objName)
            {
                UiRoamHeadInfoNamePanel aNamePanel = objName.GetComponent<UiRoamHeadInfoNamePanel>();
                aNamePanel.UiLogic = m_aUiLogic;
                aNamePanel.SetData(aSprite, m_aUiLogic);
                aCombination.SetNamePanel(aNamePanel);
            }
            m_dicCombination.Add(aSprite.SpriteId, aCombination);
        }

        private void OnRemoveHeadInfo(CSprite aSprite)
        {
            UIRoamCombination aCombination;
            if (null != aSprite && m_dicCombination.TryGetValue(aSprite.SpriteId, out aCombination))
            {
                m_dicCombination.Remove(aSprite.SpriteId);
                ReleaseCombination(aCombination);
            }
        }

        private void ReleaseCombination(UIRoamCombination aCombination)
        {
            // The name panel's object goes back with the panel; the combination releases the panel's own state.
            GameObject objName = null != aCombination.m_NamePanel ? aCombination.m_NamePanel.gameObject : null;
            aCombination.Release();
            if (null != objName)
            {
                m_aUiLogic.RemovePanel(objName);
            }
        }

        private void LateUpdate()
        {
            foreach (UIRoamCombination aCombination in m_dicCombination.Values)
            {
                aCombination.Update();
            }
        }

        public override void Release()
        {
            if (null != m_aUiLogic)
            {
                m_aUiLogic.EventShowHeadInfo -= OnShowHeadInfo;
                m_aUiLogic.EventRemoveHeadInfo -= OnRemoveHeadInfo;
                foreach (UIRoamCombination aCombination in m_dicCombination.Values)
                {
                    ReleaseCombination(aCombination);
                }
            }
            m_dicCombination.Clear();
            m_aUiLogic = null;
            base.Release();
        }
    }
}
