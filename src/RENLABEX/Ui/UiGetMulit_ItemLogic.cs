/*
 * A popup that shows a list of received items, together with optional showcase models that give
 * certain items their own window. Each model uses IsShow to pick its items and OpenShow to open
 * its window. It pairs two counters so that IsAppreciation can tell when a showcase is still
 * pending. The popup's Open overloads close any showing instance, store the item list and that
 * call's settings, then call the parameterless Open. That Open loads the window and icon prefabs.
 * TheItemInfo holds one entry's id and count and looks up its template when first needed.
 */
using System.Collections.Generic;

using UnityEngine;

using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    // 获得物品时的特殊展示
    public abstract class GetMulit_ItemModel
    {
        /// <summary>
        /// Both counters start at 0. OpenShow moves nShowIndex ahead, and IsAppreciation brings
        /// nShowEnd level with it. They differ only while a showcase is pending.
        /// </summary>
        protected int nShowIndex;
        protected int nShowEnd;

        /// <summary>
        /// Decides whether an item gets a showcase. Both subclasses return false for a null item.
        /// </summary>
        public abstract bool IsShow(ItemBaseData aItem);

        /// <summary>
        /// In both subclasses, true means the showcase window is no longer showing.
        /// </summary>
        protected abstract bool IsShowIng();

        /// <summary>
        /// Subclasses call this only after opening their window, which marks a showcase as pending.
        /// </summary>
        public virtual void OpenShow(ItemBaseData aItem)
        {
            nShowIndex++;
        }

        /// <summary>
        /// This returns true when no showcase is pending. If one is pending, it returns false while
        /// its window is still up. Once the window is gone, it marks the showcase finished and
        /// returns true. For example, with index 1 and end 0, it returns false while the window is
        /// open, then sets end to 1 and returns true.
        /// </summary>
        public bool IsAppreciation()
        {
            if (nShowIndex != nShowEnd)
            {
                if (IsShowIng())
                {
                    nShowEnd = nShowIndex;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
    }

    // 砸蛋大奖展示
    public class GetMulit_ItemSmashEggModel : GetMulit_ItemModel
    {
        /// <summary>
        /// Passed as the second argument of SmashEggSubdueLogic.Open on every showcase.
        /// </summary>
        private float closeTime;

        public GetMulit_ItemSmashEggModel(float time)
        {
            closeTime = time;
        }

        protected override bool IsShowIng()
        {
            // Returns false while the smash-egg window is up, so IsAppreciation waits.
            if (CGameMaster.Instance.MoudlePlay.LogicOperateActivity.SmashEggSubdueLogic.IsShowing)
            {
                return false;
            }
            return true;
        }

        public override void OpenShow(ItemBaseData aItem)
        {
            // A new showcase opens only after the previous one has been finished through
            // IsAppreciation. Otherwise the call does nothing.
            if (nShowIndex == nShowEnd)
            {
                CGameMaster.Instance.MoudlePlay.LogicOperateActivity.SmashEggSubdueLogic.Open(aItem.iId, closeTime, null);
                base.OpenShow(aItem);
            }
        }

        public override bool IsShow(ItemBaseData aItem)
        {
            // An item qualifies only if SmashEggsLogic reports its id as a big reward.
            return aItem != null && CGameMaster.Instance.MoudlePlay.LogicOperateActivity.SmashEggsLogic.BIsBigReward(aItem.iId);
        }
    }

    // 宠物展示
    public class GetMulit_ItemPetModel : GetMulit_ItemModel
    {
        protected override bool IsShowIng()
        {
            // Returns false while the pet window is up, so IsAppreciation waits.
            if (CGameMaster.Instance.MoudlePlay.PetLogic.UIPetSubdueLogic.IsShowing)
            {
                return false;
            }
            return true;
        }

        public override void OpenShow(ItemBaseData aItem)
        {
            if (nShowIndex == nShowEnd)
            {
                // The pet window opens with the item's para4 for 5 seconds.
                CGameMaster.Instance.MoudlePlay.PetLogic.UIPetSubdueLogic.Open(aItem.para4, 5f);
                base.OpenShow(aItem);
            }
        }

        public override bool IsShow(ItemBaseData aItem)
        {
            // Only items whose type equals 34 qualify.
            if (aItem != null && aItem.type == 34)
            {
                return true;
            }
            return false;
        }
    }

    public class UiGetMulit_ItemLogic : UiFrameViewLogic
    {
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RewardedWindow/ui_Rewarded_PopupWindow.prefab";

        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RewardedWindow/RewardedPopup_IconModel.prefab";

        /// <summary>
        /// Only the first Open overload sets this from its item id. The others set it to 0.
        /// </summary>
        public int theOpenID = 0;

        /// <summary>
        /// Each overload stores the caller's list reference rather than a copy, so later changes to
        /// that list show up here.
        /// </summary>
        public List<TheItemInfo> allTheItem = new List<TheItemInfo>();

        private MedalType m_bOpenWithMedalItem = MedalType.None;

        public override void Open()
        {
            // Both prefabs are registered before base.Open so they load with the window.
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi);

            AddNeedResources(strItemPath, TUiResourceType.EPanel);

            base.Open();
        }

        public override void InitLogic()
        {
            base.InitLogic();
        }

        /// <summary>
        /// This resets the per-open settings. Every Open overload closes first when showing, so a
        /// field an overload does not set keeps the reset value. btnLeft, btnRight, theOpenID and
        /// EventClose are not reset here.
        /// </summary>
        public override void Close()
        {
            aMulitItemModel = null;
            StrItemSource = null;
            nTitleIconID = 0;
            bOpenWithMedalItem = MedalType.None;
            nCloseBtnTxtId = 0;

            base.Close();
        }

        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_GetMulit_Item;
        }

        /// <summary>
        /// Default for the id and source overloads, Button for the medal and two-button overloads,
        /// Texture for the overload that takes a close-text id. Close does not reset it, but every
        /// overload sets it.
        /// </summary>
        public MulitItemType EMulitItemType { get; private set; }

        public string StrItemSource { get; private set; }

        public GetMulit_ItemModel aMulitItemModel { get; private set; }

        public int nTitleIconID { get; private set; }

        public int nCloseBtnTxtId { get; private set; }

        public MedalType bOpenWithMedalItem
        {
            get { return m_bOpenWithMedalItem; }
            private set { m_bOpenWithMedalItem = value; }
        }

        /// <summary>
        /// StrItemSource and nCloseBtnTxtId are not set here. They keep the values Close reset when
        /// the window was showing.
        /// </summary>
        public void Open(int _itemID, List<TheItemInfo> _info, GetMulit_ItemModel aModel = null)
        {
            if (IsShowing)
                Close();
            allTheItem = _info;
            theOpenID = _itemID;
            EMulitItemType = MulitItemType.Default;
            aMulitItemModel = aModel;
            nTitleIconID = 0;
            Open();
        }

        /// <summary>
        /// The caller supplies the source text and an optional close-button text id, which defaults
        /// to 0.
        /// </summary>
        public void Open(string strItemSource, List<TheItemInfo> _info, GetMulit_ItemModel aModel = null, int nCloseTxtId = 0)
        {
            if (IsShowing)
                Close();

            allTheItem = _info;
            StrItemSource = strItemSource;
            nTitleIconID = 0;
            theOpenID = 0;
            EMulitItemType = MulitItemType.Default;
            aMulitItemModel = aModel;
            nCloseBtnTxtId = nCloseTxtId;
            Open();
        }

        /// <summary>
        /// Uses the Button type without setting btnLeft or btnRight, so both keep whatever an
        /// earlier call stored.
        /// </summary>
        public void OpenWithMedalItems(int _nTitleIconId, List<TheItemInfo> _info, GetMulit_ItemModel aModel = null, MedalType _medalType = MedalType.None)
        {
            if (IsShowing)
                Close();

            allTheItem = _info;
            StrItemSource = null;
            nTitleIconID = _nTitleIconId;
            theOpenID = 0;
            EMulitItemType = MulitItemType.Button;
            aMulitItemModel = aModel;
            bOpenWithMedalItem = _medalType;
            Open();
        }

        /// <summary>
        /// This is the only overload that sets the two button descriptions.
        /// </summary>
        public void Open(List<TheItemInfo> _info, int _nTitleIconId, UiMessageBoxWithItemLogic.BtnDesc _btnRight, UiMessageBoxWithItemLogic.BtnDesc _btnLeft, GetMulit_ItemModel aModel = null)
        {
            if (IsShowing)
                Close();

            allTheItem = _info;
            nTitleIconID = _nTitleIconId;
            theOpenID = 0;
            btnLeft = _btnLeft;
            btnRight = _btnRight;
            EMulitItemType = MulitItemType.Button;
            aMulitItemModel = aModel;
            Open();
        }


        /// <summary>
        /// This is the only overload that sets EventClose, and the value it stores may be null.
        /// </summary>
        public void Open(List<TheItemInfo> _info, int _nTitleIconId, int nCloseTxtId = 0, DelegateClose _EventClose = null, GetMulit_ItemModel aModel = null)
        {
            if (IsShowing)
                Close();

            allTheItem = _info;
            StrItemSource = null;
            nTitleIconID = _nTitleIconId;
            theOpenID = 0;
            EMulitItemType = MulitItemType.Texture;
            aMulitItemModel = aModel;
            nCloseBtnTxtId = nCloseTxtId;
            EventClose = _EventClose;
            Open();
        }

        public UiMessageBoxWithItemLogic.BtnDesc btnLeft;
        public UiMessageBoxWithItemLogic.BtnDesc btnRight;
        public class TheItemInfo
        {
            public int ItemID;
            public int num;
            public bool isLock;
            private ItemBaseData aData = null;
            /// <summary>
            /// Neither constructor sets this, so it stays 0 unless a caller assigns it.
            /// </summary>
            public int ChangeToID;
            public TheItemInfo()
            {
            }

            /// <summary>
            /// Copies the item id and count from the requirement and marks the entry unlocked.
            /// </summary>
            public TheItemInfo(ItemNeed aItemNeed)
            {
                ItemID = aItemNeed.nItemDataID;
                num = aItemNeed.nNumber;
                isLock = false;
            }

            /// <summary>
            /// The template is looked up on first use. If ItemID is missing it stays null and the
            /// lookup is retried on each access.
            /// </summary>
            public ItemBaseData TempLate
            {
                get
                {
                    if (aData == null)
                    {
                        LiteExtra.AData<ItemBaseData>.Dict.TryGetValue(ItemID, out aData);
                    }
                    return aData;
                }
            }
        }
    }
}
