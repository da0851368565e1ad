/*
 * Shows one inlay hole slot. An empty hole shows the add button, and a filled hole shows the icon
 * of the first item in the hole's UseItemList, looked up in the ItemBaseData table. Both clicks
 * and DefaultSelect report the hole to the owner through OnClickCallback. Init must run first so
 * the add button is wired, and Setup or RefreshHoleInfo then fills and shows the slot.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{


    public class UiInlayHoleCompPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("icon")]
        RenlabexUISprite m_Icon;

        [SerializeField]
        [Header("加号")]
        GameObject m_AddBtn;

        [SerializeField]
        [Header("选中高亮/选中特效挂点")]
        GameObject m_goSelected;

        bool m_bSelected;
        /// <summary>
        /// The setter also shows or hides the highlight object; the highlight object is optional.
        /// </summary>
        public bool BeSelected
        {
            get{ return m_bSelected; }
            set
            {
                m_bSelected = value;
                if (m_goSelected != null)
                    m_goSelected.SetActive(m_bSelected);
            }
        }

        public CTempletInlayHoleInfo HoleInfo = null;
        /// <summary>
        /// The add button passes true and DefaultSelect passes false; with no callback assigned,
        /// both do nothing.
        /// </summary>
        public Action<CTempletInlayHoleInfo, bool> OnClickCallback;//有道具的格子是true


        public override void Init()
        {
            base.Init();
            // Without this registration the add button never reaches OnClickAddBtn.
            ToolsForUI.AddClickEvent(m_AddBtn, OnClickAddBtn);
        }

        /// <summary>
        /// Reports the current hole, which may be null, with a false flag, so the owner can select
        /// it without the add button being pressed.
        /// </summary>
        public void DefaultSelect()
        {
            if(OnClickCallback != null)
                OnClickCallback(HoleInfo,false);
        }

        public void OnClickAddBtn(GameObject go)
        {
            if (OnClickCallback != null)
                OnClickCallback(HoleInfo, true);
        }

        public void Setup(CTempletInlayHoleInfo value)
        {
            HoleInfo = value;
            CTools.SetActive(gameObject, true);
            // A hole counts as empty when HoleInfo is null or its own IsEmpty returns true.
            if (IsEmpty())
            {
                if (m_Icon != null)
                    CTools.SetActive(m_Icon.gameObject, false);
                CTools.SetActive(m_AddBtn, true);
            }
            else
            {
                CTools.SetActive(m_AddBtn, false);
                if (m_Icon != null)
                {
                    ItemBaseData i = null;
                    // Only the first used item decides the icon; a null list, an empty list or an
                    // unknown nID leaves i null and hides the icon.
                    if (HoleInfo.UseItemList != null && HoleInfo.UseItemList.Count > 0)
                        AData<ItemBaseData>.Dict.TryGetValue(HoleInfo.UseItemList[0].nID, out i);

                    if (i == null)
                    {
                        if (m_Icon != null)
                            CTools.SetActive(m_Icon.gameObject, false);
                        return;
                    }

                    CTools.SetActive(m_Icon.gameObject, true);
                    SetIcon(m_Icon, i.icon);
                }
            }
            
            BeSelected = false;
        }

        public bool IsEmpty()
        {
            if (HoleInfo == null)
                return true;
            // Defers to the hole data once a hole is assigned.
            return HoleInfo.IsEmpty();
        }

        public void RefreshHoleInfo(CTempletInlayHoleInfo holeInfo)
        {
            HoleInfo = holeInfo;
            // Setup assigns HoleInfo and activates the object as well.
            Setup(holeInfo);
            CTools.SetActive(this.gameObject, true);
        }

        public void Reset()
        {
            HoleInfo = null;
            // The slot is hidden but not destroyed, so it can be filled again with Setup.
            CTools.SetActive(this.gameObject, false);
            
        }

    }


}
