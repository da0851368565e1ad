/*
 * Shows one avatar-change preview button and reports clicks to its owner. SetUp stores the change
 * data, callback and appearance type, and picks sprite IDs from the change type. The owner then
 * controls the highlight through SetSelect. A click always posts a notice for the change type, but
 * it calls the callback only while the item is not selected. Release clears the stored data and
 * callback, so a reused item keeps nothing from its last setup.
 */
namespace RENLABEX.Ui
{
    #region using

    using Game;
    using System;
    using UnityEngine;
    using UnityEngine.Events;
    using RENLABEX.Data;

    #endregion using

    public class UiAppearancePreviewItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("按键名")]
        private UILabel m_uiNameLabel;

        [SerializeField]
        [Header("按键底图")]
        private UISprite m_uiSprite;

        [SerializeField]
        [Header("按键选中时图")]
        private UISprite m_uiSelectSprite;

        [SerializeField]
        [Header("按键点击")]
        private GameObject m_objClick;

        public Action<AvatarChangeData, eModelAppearanceType> EnventOnClickPreviewItem;

        private AvatarChangeData m_aChangeData;
        private eModelAppearanceType m_eAppearanceType;

        /// <summary>
        /// Only SetSelect sets this, and a click does not change it, so the owner must call
        /// SetSelect after handling the callback.
        /// </summary>
        private bool bIsSelected;

        #region base

        public AvatarChangeData aChangeData { get { return m_aChangeData; } }

        public override void Init()
        {
            base.Init();

            ToolsForUI.AddClickEvent(m_objClick, OnClickItem);
        }

        public override void Release()
        {
            // Clearing the callback here stops a released item from calling back into its previous
            // owner.
            bIsSelected = false;
            m_aChangeData = null;
            EnventOnClickPreviewItem = null;
            m_eAppearanceType = eModelAppearanceType.E_None;
            base.Release();
        }

        #endregion base

        public void SetUp(AvatarChangeData changeData, Action<AvatarChangeData, eModelAppearanceType> callBack, eModelAppearanceType eModelAppearanceType)
        {
            m_aChangeData = changeData;
            EnventOnClickPreviewItem = callBack;
            m_eAppearanceType = eModelAppearanceType;

            // Change types without a case, including None, leave both icon IDs at 0.
            int nameStrID = 0;
            int iconID = 0;
            int selectedIconID = 0;
            // changeData must not be null, because its change type is read here without a check.
            switch (m_aChangeData.nChangeType)
            {
                case E_AvatarChangeType.None:
                    {
                    }
                    break;

                case E_AvatarChangeType.Buff:
                    {
                        iconID = 91205200;
                        selectedIconID = 91205203;
                    }
                    break;

                case E_AvatarChangeType.Shield:
                    {
                        iconID = 91205201;
                        selectedIconID = 91205204;
                    }
                    break;

                case E_AvatarChangeType.IsMutation:
                    {
                        iconID = 91205202;
                        selectedIconID = 91205205;
                    }
                    break;
            }

            if (m_uiNameLabel!= null)
            {
                m_uiNameLabel.text = CTools.GetTextByStrID(nameStrID);
            }

            // The normal and selected sprites get separate IDs, and SetSelect later shows or hides
            // only the selected sprite.
            SetIcon(m_uiSprite, iconID);
            SetIcon(m_uiSelectSprite, selectedIconID);
        }

        public void SetSelect(bool bIsSelect)
        {
            CommonDesigner.SetObjectVisable(m_uiSelectSprite, bIsSelect);
            bIsSelected = bIsSelect;
        }

        private void OnClickItem(GameObject go)
        {
            if (m_aChangeData == null)
            {
                return;
            }

            // A change type with no case leaves textId at 0, and that 0 is still passed to
            // ShowNotice.
            int textId = 0;
            switch (m_aChangeData.nChangeType)
            {
                case E_AvatarChangeType.Buff:
                {
                    textId = 90172823;
                }
                break;

                case E_AvatarChangeType.Shield:
                {
                    textId = 90172824;
                }
                break;

                case E_AvatarChangeType.IsMutation:
                {
                    textId = 90172825;
                }
                break;
            }
            // The notice is shown before the selection check, so clicking an item that is already
            // selected still shows it.
            CGameMaster.Instance.MoudlePlay.ShowNotice(textId);

            // Returning here stops a click on the current selection from re-sending the same data
            // through the callback.
            if (bIsSelected)
            {
                return;
            }

            if (EnventOnClickPreviewItem != null)
            {
                EnventOnClickPreviewItem(m_aChangeData, m_eAppearanceType);
            }	
        }
    }
}
