/*
 * Builds one filter toggle for the auction trade window. SetData stores the id and writes the same
 * caption to every name label: the union activity title for ACTIVITY or the item sort name for
 * PROP. It then hooks the click, which reports typeId through OnClickEvt. Release unhooks the
 * click and resets typeId to 0.
 */
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiAuctionTogglePanel : NGUIPanelBase
    {
        [HideInInspector]
        public int typeId;

        [Header("Toggle 和 Toggle名")]
        [Space(15)]
        public UIToggle toggle;
        public UILabel[] toggleName;
        public UnityEngine.Events.UnityAction<int> OnClickEvt;


        public void SetData(int id, UiAuctionTradeLogic.eAuctionTradeType type)
        {
            // typeId is stored before SetToggleName because both lookups read it.
            typeId = id;
            SetToggleName(type);
            // Removing before adding leaves exactly one handler however often SetData is called;
            // toggle must be assigned.
            UIEventListener.Get(toggle.gameObject).onClick -= OnClickToggle;
            UIEventListener.Get(toggle.gameObject).onClick += OnClickToggle;
        }

        public override void Release()
        {
            // Resetting to 0 clears the stored id while the panel is released.
            typeId = 0;
            UIEventListener.Get(toggle.gameObject).onClick -= OnClickToggle;
            base.Release();
        }


        void OnClickToggle(GameObject sender)
        {
            if (OnClickEvt != null)
            {
                OnClickEvt(typeId);
            }
        }


        void SetToggleName(UiAuctionTradeLogic.eAuctionTradeType type)
        {
            switch (type)
            {
                case UiAuctionTradeLogic.eAuctionTradeType.ACTIVITY:
                    {
                        UnionActivityData activityData = null;
                        // An unknown activity id leaves the labels with their previous text.
                        if (AData<UnionActivityData>.Dict.TryGetValue(typeId, out activityData))
                        {
                            for (int i = 0; i < toggleName.Length; ++i)
                            {
                                if (toggleName[i] != null)
                                {
                                    toggleName[i].text = activityData.title;
                                }
                            }
                        }
                        break;
                    }
                case UiAuctionTradeLogic.eAuctionTradeType.PROP:
                    {
                        // Every non-null label receives the same sort name.
                        string sortName = ItemSortData.GetSortName(typeId);
                        for (int i = 0; i < toggleName.Length; ++i)
                        {
                            if (toggleName[i] != null)
                            {
                                toggleName[i].text = sortName;
                            }
                        }
                        break;
                    }
                // Other types leave the labels unchanged.
                default:
                    break;
            }
        }

    }
}
