/*
 * Backs a pop-up list window that shows item infos for a stored skill and weapon slot, reusing the
 * skill-detail list item prefab. Callers set the skill with SetSkill and push items with SetData.
 * SetData notifies the view through EventSetData and, if the window is not yet showing, opens it
 * and turns on the module's black background. Close turns that background off again. SetSelected
 * and CloseBack only store data and raise EventSetSelected or EventSetClose, leaving the reaction
 * to whoever subscribed.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 列表显示的通用窗口（或背包或妙手）
    /// </summary>
    public class UiCommonListWindowLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Parameterless callback type shared by the three notification events.
        /// </summary>
        public delegate void DelegateSetData();

        //-----------Define--------------
        /// <summary>
        /// UI预设
        /// </summary>
        public const string strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SkillWindow/ui_DetailHeraldryWindow.prefab";

        /// <summary>
        /// 列表Item物体：复用自SkillDetail界面
        /// </summary>
        public const string strMaterialPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SkillWindow/SkillDetailHeraldryWindow_listModel.prefab";

        /// <summary>
        /// 窗口需要的道具数据
        /// </summary>
        public List<CItemBaseInfo> m_arrItemBaseInfo;
        /// <summary>
        /// 当前展示的技能
        /// </summary>
        public RENLABEX.Game.CSkillBase m_aCurSkill;
        /// <summary>
        /// 具体某个武器槽
        /// </summary>
        public RENLABEX.Game.CArmSlotInfo m_aCArmSlotInfo;

        /// <summary>
        /// 设置数据更新
        /// </summary>
        public DelegateSetData EventSetData;
       
        /// <summary>
        /// 用于比较，替换前那个Item的数据
        /// </summary>
        public ItemBaseData m_aReplaceItemBaseInfo;

        /// <summary>
        /// 设置选择了数据
        /// </summary>
        public DelegateSetData EventSetSelected;
        /// <summary>
        /// Raised by CloseBack; the window itself does not close there.
        /// </summary>
        public DelegateSetData EventSetClose;

        private UiMessageBoxLogic m_aMessageBox;

        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public UiCommonListWindowLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            AddNeedResources(strUiPath, BomberUiLogicBase.TUiResourceType.EUi);
            AddNeedResources(strMaterialPath, BomberUiLogicBase.TUiResourceType.EPanel);
            base.Open();
        }

        /// <summary>
        /// Only stores the two references; nothing is refreshed or raised.
        /// </summary>
        public void SetSkill(CSkillBase aCurSkill, CArmSlotInfo aCArmSlotInfo)
        {
            m_aCurSkill = aCurSkill;
            m_aCArmSlotInfo = aCArmSlotInfo;
        }

        //设置数据并重新刷新显示
        public void SetData(List<CItemBaseInfo> ItemList)
        {
            // The list is kept by reference, so later changes the caller makes to the same list
            // are seen by the view.
            m_arrItemBaseInfo = ItemList;

            if (EventSetData != null)
            {
                EventSetData();
            }

            // Opening only when not already showing lets repeated SetData calls refresh the
            // content without reopening or sending the background event twice.
            if (IsShowing == false)
            { 
                Open();

                // m_iMoudlePlay itself must be non-null here; only its background event is
                // null-checked.
                if (m_iMoudlePlay.EventBlackBG != null)
                {
                    m_iMoudlePlay.EventBlackBG(true);
                }
            }
        }

        public override void Close()
        {
            // The background is turned off after base.Close, matching the true sent when SetData
            // opened the window.
            base.Close();
            if (m_iMoudlePlay.EventBlackBG != null)
            {
                m_iMoudlePlay.EventBlackBG(false);
            }
        }

        public void CloseBack()
        {
            if (EventSetClose != null)
            {
                EventSetClose();
            }
        }

        /// <summary>
        /// 外面调用，设置某个替换的数据，用于外面调用提示界面，说明替换前后的数据情况
        /// </summary>
        /// <param name="ReplaceItemBaseInfo"></param>
        public void SetSelected(ItemBaseData ReplaceItemBaseInfo)
        {
            m_aReplaceItemBaseInfo = ReplaceItemBaseInfo;

            if (EventSetSelected != null)
            {
                EventSetSelected();
            }
        }

        public void SetArm()
        { }

        public bool OnSelectItem()
        {
            // Creates a new message box and keeps it only so Cancle can close it. The method
            // always returns false.
            m_aMessageBox = new UiMessageBoxLogic();
            return false;
        }

        private void Cancle()
        {
            if (m_aMessageBox != null)
            {
                m_aMessageBox.Close();
            }
        }



        /// <summary>
        /// Reports this window as the UI_InlayHeraldry type.
        /// </summary>
        public override E_UIForType UIType()
        {
            return E_UIForType.UI_InlayHeraldry;
        }
    }
}
