/*
 * Holds the state behind a quality-selection tips window for one equipment item. A caller passes a
 * callback and the item to Open(callback, item), which stores both and then opens the window
 * prefab. The view sets the chosen quality through SetCurSelectEQuality, and the OK button hands
 * that quality back through the callback. Close resets the quality to none and drops the item. The
 * callback survives Close and is only replaced by the next Open(callback, item).
 */
using System;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteCommon;
using message;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 装备培养界面
    /// </summary>
    public class UiEquipCombineTipsLogic : BomberUiLogicBase
    {

        #region Constructor

        public UiEquipCombineTipsLogic(CMoudlePlay _iMoudlePlay)
        {
            m_iMoudlePlay = _iMoudlePlay;
        }

        #endregion

        #region MoudlePlay

        /// <summary>
        /// 玩法模组
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        #endregion

        #region EquipItemInfo

        /// <summary>
        /// 浏览装备信息
        /// </summary>
        public CEquipItemInfo CurEquipItemInfo
        {
            get { return mCEquipItemInfo; }
        }

        #endregion

        #region SelectEQuality

        /// <summary>
        /// 查看品质
        /// </summary>
        public E_Quality CurSelectEQuality
        {
            // Only SetCurSelectEQuality and Close change this value, and Close puts it back to
            // E_Quality_None.
            private set;
            get;
        }

        #endregion

        /// <summary>
        ///  浏览装备 equip_20000txt.xml
        /// </summary>
        private const string const_strMainDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Equip_PourSoulWindow/ui_Equip_RefineLingTipsWindow.prefab";
        CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// 浏览装备信息
        /// </summary>
        CEquipItemInfo mCEquipItemInfo;

        /// <summary>
        /// Receives the chosen quality on OK; it stays set after Close until another Open(callback,
        /// item) overwrites it.
        /// </summary>
        Action<E_Quality> action;
        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_strMainDesigner, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
            CurSelectEQuality = E_Quality.E_Quality_None;
            mCEquipItemInfo = null;
            base.Close();
        }

        /// <summary>
        /// 附加界面打开刷新界面操作
        /// </summary>
        /// <param name="_action">回调操作</param>
        /// <param name="_equipItemInfo">装备信息</param>
        public void Open(Action<E_Quality> _action, CEquipItemInfo _equipItemInfo)
        {
            // Close runs before the fields are assigned because Close nulls the item; the
            // parameterless Open then finds the window hidden and does not close again, so the new
            // item survives.
            if (IsShowing)
            {
                Close();
            }
            action   = _action;
            mCEquipItemInfo = _equipItemInfo;
            Open();
        }

        /// <summary>
        /// 设置当前选择的品阶
        /// </summary>
        /// <param name="eQuality"></param>
        public void SetCurSelectEQuality(E_Quality eQuality)
        {
            CurSelectEQuality = eQuality;
        }

        /// <summary>
        /// 点击选择
        /// </summary>
        public void OnClickOkBtn()
        {
            // OK does nothing without a callback or while the quality is still None, for example
            // right after Close or before the view has made a selection.
            if (action!=null)
            {
                if (CurSelectEQuality!=E_Quality.E_Quality_None)
                {
                    action.Invoke(CurSelectEQuality);
                }
            }
        }
    }
}
