/*
 * Passes clicks on a toggle to an owner's callback, along with the appearance type set on this
 * component. Init hooks the toggle's click listener and Release unhooks it, so the two must be
 * called in pairs.
 */
namespace RENLABEX.Ui
{
    #region using

    using Game;
    using UnityEngine;
    using UnityEngine.Events;

    #endregion using

    [BomberUiPanelEditor]
    public class ModeAppearanceTypeItem : UiItemCommonPanelBase
    {
        public UIToggle toggle;

        [Header("外观类型")]
        public eModelAppearanceType appearanceType;

        public UnityAction<eModelAppearanceType> OnClickEvt;

        #region override

        public override void Init()
        {
            base.Init();
            if (toggle != null)
            {
                // Because this uses +=, calling Init again without Release registers OnClickItem
                // twice, and each click would then fire OnClickEvt twice.
                UIEventListener.Get(toggle.gameObject).onClick += OnClickItem;
            }
        }

        public override void Release()
        {
            base.Release();

            if (toggle != null)
            {
                UIEventListener.Get(toggle.gameObject).onClick -= OnClickItem;
            }
        }

        #endregion override

        public void SetData()
        {
        }

        public void OnClickItem(GameObject gameObject)
        {
            if (OnClickEvt != null)
            {
                // The type comes from the serialized field, so each item reports whatever type was
                // assigned to it in the inspector.
                OnClickEvt(appearanceType);
            }
        }
    }
}
