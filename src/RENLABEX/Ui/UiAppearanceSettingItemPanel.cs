/*
 * Shows one selectable thumbnail slot for a clothes or weapon item and reports clicks on it. Init
 * clears the toggle and hides the lock icon. InitItem stores the slot's item type, ID and lock
 * flag, looks the ID up in FashionData or WeaponData to choose the icon, sets the selection toggle
 * and binds the button. A click raises ClickNotice with the stored type and ID, so whoever builds
 * the slots learns which item was picked.
 */
using System;
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiAppearanceSettingItemPanel : NGUIDesignerBase
    {
        /// <summary>
        /// 缩略图图片
        /// </summary>
        [SerializeField, Header("图片")]
        private UISprite theSprite;

        /// <summary>
        /// 点击事件 按钮
        /// </summary>
        [SerializeField, Header("点击")]
        private GameObject theBtn;

        /// <summary>
        /// 选中交互Toggle
        /// </summary>
        [SerializeField, Header("点选开关")]
        private UIToggle theToggle;

        /// <summary>
        /// 锁定状态的标记
        /// </summary>
        [SerializeField, Header("锁图标")]
        private GameObject theLock;

        #region 数据结构

        /// <summary>
        /// 是否锁定[不可用锁定状态]
        /// </summary>
        private bool _isLocekd = false;

        /// <summary>
        /// 当前item对应的物品ID类型
        /// </summary>
        public int TheItemID = 0;

        /// <summary>
        /// 当前item槽对应的类型
        /// </summary>
        private UiAppearanceSettingsDesigner.theItemType m_itemType = UiAppearanceSettingsDesigner.theItemType.Clothes;

        /// <summary>
        /// item按下时候的事件委托
        /// </summary>
        public Action<UiAppearanceSettingsDesigner.theItemType, int> ClickNotice;
        #endregion

        #region 公有方法集
        /// <summary>
        /// 外部可以获取的是否锁定状态
        /// </summary>
        public bool IsLocked { get { return this._isLocekd; } }

        /// <summary>
        /// 外部可以获取是否被选中
        /// </summary>
        public bool IsSelected { get { return this.theToggle.value; } }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // Both references are serialized and may be left unassigned in the prefab, so each
            // reset is skipped when its reference is missing.
            if (this.theToggle != null)
            {
                this.theToggle.Set(false);
            }
            if (this.theLock != null)
            {
                this.theLock.SetActive(false);
            }
            base.Init();
        }

        /// <summary>
        /// 初始化UI显示数据
        /// 此方法会被外部调用（通过item组件）
        /// </summary>
        public void InitItem(UiAppearanceSettingsDesigner.theItemType _theItemType, int _itemID, bool isLocked = false, bool isSelected = false)
        {
            // All three values are stored before any lookup. IsLocked, TheItemID and the click
            // payload therefore match the arguments even when the ID is not found in the tables
            // below.
            this._isLocekd = isLocked;
            this.TheItemID = _itemID;
            this.m_itemType = _theItemType;
            // The lock starts hidden on every call and is shown only inside a successful lookup. A
            // locked slot whose ID is missing from its table shows no lock and keeps whatever icon
            // it had before.
            if (this.theLock != null) { this.theLock.SetActive(false); }

            switch (_theItemType)
            {
                case UiAppearanceSettingsDesigner.theItemType.Clothes:
                    {
                        FashionData tempData;

                        if (FashionData.Dict.TryGetValue(this.TheItemID, out tempData) == true)
                        {
                            if (isLocked == true && this.theLock != null) { this.theLock.SetActive(true); }

                            // Clothes pick the icon path from the record's sex field: 0 uses
                            // boyPath, and any other value uses girlPath.
                            if (tempData.sex == 0)
                            {
                                this.SetIcon(this.theSprite, tempData.icon_path.boyPath);
                            }
                            else
                            {
                                this.SetIcon(this.theSprite, tempData.icon_path.girlPath);
                            }
                        }
                    }
                    break;
                case UiAppearanceSettingsDesigner.theItemType.Weapon:
                    {
                        WeaponData tempData;
                        if (WeaponData.Dict.TryGetValue(this.TheItemID, out tempData) == true)
                        {
                            if ((isLocked == true) && (this.theLock != null)) { this.theLock.SetActive(true); }
                            // Weapons always use boyPath, whatever the record holds.
                            this.SetIcon(this.theSprite, tempData.icon_path.boyPath);
                        }
                    }
                    break;
                // Other item types set neither the icon nor the lock.
                default:
                    break;
            }

            if (this.theBtn == null)
            {
                // Without an assigned button, the first child of this transform serves as the
                // click target.
                this.theBtn = this.transform.GetChild(0).gameObject;
            }
            this.SetSelected(isSelected);
            // Assigning with = replaces any earlier handler, so calling InitItem again on a reused
            // slot does not stack click callbacks.
            UIEventListener.Get(this.theBtn).onClick = this.OnClcikTheItem;
        }

        public void RevertItem()
        {
        }

        /// <summary>
        /// 设置当前item的选中状态[外部调用]
        /// 常用情况：切换item
        /// </summary>
        public void SetSelected(bool isSelect)
        {
            // Skipped when no toggle is assigned.
            if (this.theToggle != null)
            {
                this.theToggle.value = isSelect;
            }
        }
        #endregion

        #region 私有方法集
        [BomberUiMethodEditor]
        private void OnClcikTheItem(GameObject _Sender)
        {
            // A click does nothing until an owner assigns ClickNotice.
            if(this.ClickNotice!=null)
            {
                this.ClickNotice(this.m_itemType, this.TheItemID);
            }
        }
        #endregion
    }
}
