/*
 * Shows the material requirements for the selected combine recipe in one of two layouts chosen by
 * materuals_type: ITEM fills ltItemIcons, while DETAIL fills ltCombineIconPanel plus the extra
 * add-material slot m_uiCombioneIcon. InitLogic stores the combine logic and runs Init, which
 * hands UiLogic to every child slot before initializing it. Setup then fills slots from the recipe
 * entries and pads the rest with placeholders. RefreshCombineMaterial and PlayMaterialEffect route
 * later bag changes and effects to the slots of the given material type.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Ui;
using UnityEngine;

public class UiCombineRightHeadPanel : UiItemCommonPanelBase
{



    public List<UiCombineItemIcons> ltItemIcons;
    public List<UiCombineItemIcons> ltCombineIconPanel;
    public UiCombineItemIcons m_uiCombioneIcon;//添加材料面板
    public Transform m_uiDefaultIcon;

    public Transform traNoAddItems;//没有添加材料
    public Transform traAddItems;//添加了材料

    /// <summary>
    /// Set by InitLogic; Setup and ShowCombineIconPanel read MoudlePlay from it, so InitLogic must
    /// run first.
    /// </summary>
    private UiCombineLogic m_uiCombineLogic;
    private CombineItemData m_aCombineItemData;

    public override void Init()
    {
        if (m_uiCombioneIcon != null)
        {
            // Each child needs UiLogic before its Init, because UiCombineItemIcons.Init casts it
            // into the combine logic that drives its count label.
            m_uiCombioneIcon.UiLogic = this.UiLogic;
            m_uiCombioneIcon.Init();
        }


        if (ltItemIcons != null)
        {
            for (int i = 0; i < ltItemIcons.Count; ++i)
            {
                if (ltItemIcons[i] != null)
                {
                    ltItemIcons[i].UiLogic = UiLogic;
                    ltItemIcons[i].Init();
                }
            }
        }

        if (ltCombineIconPanel != null)
        {
            for (int i = 0; i < ltCombineIconPanel.Count; ++i)
            {
                if (ltCombineIconPanel[i] != null)
                {
                    ltCombineIconPanel[i].UiLogic = UiLogic;
                    ltCombineIconPanel[i].Init();
                }
            }
        }
        base.Init();


    }

    public void InitLogic(UiCombineLogic uiCombineLogic)
    {
        m_uiCombineLogic = uiCombineLogic;
        // Stores the logic, then initializes this panel and its children; the children receive
        // UiLogic, not m_uiCombineLogic.
        Init();
    }

    public void Setup(CombineItemData aCombineData)
    {
        // Nothing changes unless m_uiDefaultIcon is assigned; a materuals_type other than ITEM or
        // DETAIL only stores the recipe.
        if (aCombineData != null && m_uiDefaultIcon != null)
        {
            m_aCombineItemData = aCombineData;

            if (aCombineData.materuals_type == (int)E_CombineMaterialType.ITEM)
            {
                //添加物品
                traAddItems.gameObject.SetActive(false);
                traNoAddItems.gameObject.SetActive(true);
                m_uiDefaultIcon.gameObject.SetActive(false);

                ShowCombineIconPanel(aCombineData, ltItemIcons);

            }
            else if (aCombineData.materuals_type == (int)E_CombineMaterialType.DETAIL)
            {
                //添加高级材料
                traNoAddItems.gameObject.SetActive(false);
                traAddItems.gameObject.SetActive(true);
                m_uiDefaultIcon.gameObject.SetActive(true);

                ShowCombineIconPanel(aCombineData, ltCombineIconPanel);

                // The add-material slot shows the first ltCombintAddInfo entry and gets the same
                // module and logic for its tips.
                m_uiCombioneIcon.SetupAddInfo(aCombineData);
                m_uiCombioneIcon.AddClickEvent(m_uiCombineLogic.MoudlePlay, m_uiCombineLogic, null);
            }
        }
    }

    private void ShowCombineIconPanel(CombineItemData aCombineData, List<UiCombineItemIcons> ltCombineItemIcons)
    {
        if (aCombineData != null && ltCombineItemIcons != null && aCombineData.ltCombineItemInfo != null)
        {
            // The slot list must hold at least nTypeNum slots. Example: 3 entries and 5 slots fill
            // slots 0 to 2 and turn slots 3 and 4 into placeholders.
            int nTypeNum = aCombineData.ltCombineItemInfo.Length;
            for (int i = 0; i < nTypeNum; i++)
            {
                ltCombineItemIcons[i].Setup(i, aCombineData);
                ltCombineItemIcons[i].AddClickEvent(m_uiCombineLogic.MoudlePlay, m_uiCombineLogic, null);
            }
            //不足空白
            for (int i = 0; i < ltCombineItemIcons.Count - nTypeNum; i++)
            {
                // With null data the index is ignored and the placeholder is shown.
                ltCombineItemIcons[i + nTypeNum].Setup(i, null);
            }
        }
    }

    #region PlayEffect

    /// <summary>
    ///播放添加材料特效
    /// </summary>
    /// <param name="nMaterialType">材料类型</param>
    /// <param name="bIsTrue">播放或者关闭</param>
    /// <param name="IsAdd">是否播放添加材料位置的特效</param>
    public void PlayMaterialEffect(int nMaterialType, bool bIsTrue, bool IsAdd = false)
    {
        if (nMaterialType == (int)E_CombineMaterialType.ITEM)
        {
            if (ltItemIcons != null && ltItemIcons.Count > 0)
            {
                for (int i = 0; i < ltItemIcons.Count; i++)
                {
                    ltItemIcons[i].PlayAddMaterialEffect(bIsTrue);
                }
            }

        }
        else if (nMaterialType == (int)E_CombineMaterialType.DETAIL)
        {
            if (ltCombineIconPanel != null && ltCombineIconPanel.Count > 0)
            {
                for (int i = 0; i < ltCombineIconPanel.Count; i++)
                {
                    ltCombineIconPanel[i].PlayAddMaterialEffect(bIsTrue);
                }
            }
            if (m_uiCombioneIcon != null)
            {
                // The add slot plays only when both flags are true, so a bIsTrue of false always
                // hides it.
                m_uiCombioneIcon.PlayAddMaterialEffect(bIsTrue && IsAdd);
            }
        }
    }
    #endregion

    #region GetItem
    public void GetIconItems(int nCount)
    {
        // Resets every slot from index nCount onward. Example: 5 slots and an nCount of 2 reset
        // slots 2, 3 and 4; an nCount at or above the slot count resets none.
        for (int i = 0; i < ltCombineIconPanel.Count; i++)
        {
            if (ltCombineIconPanel.Count > (i + nCount))
            {
                ltCombineIconPanel[i + nCount].ShowDefaultItem();
            }
        }
    }

    #endregion

    #region Refresh
    public void RefreshCombineMaterial(int nItemId, int nMaterialType)
    {
        if (nMaterialType == (int)E_CombineMaterialType.ITEM)
        {
            if (ltItemIcons != null)
            {
                for (int i = 0; i < ltItemIcons.Count; ++i)
                {
                    // Only the first slot whose item has this id is refreshed; placeholder slots
                    // have a null item and are skipped.
                    if (ltItemIcons[i].aItemDada != null && ltItemIcons[i].aItemDada.iId == nItemId)
                    {
                        ltItemIcons[i].RefreshMaterial(nItemId);
                        break;
                    }
                }
            }
        }
        else if (nMaterialType == (int)E_CombineMaterialType.DETAIL)
        {
            if (ltCombineIconPanel != null)
            {
                for (int i = 0; i < ltCombineIconPanel.Count; ++i)
                {
                    if (ltCombineIconPanel[i].aItemDada != null && ltCombineIconPanel[i].aItemDada.iId == nItemId)
                    {
                        ltCombineIconPanel[i].RefreshMaterial(nItemId);
                        break;
                    }

                }
            }

            // Checked separately from the list, so a material shown both in a list slot and in the
            // add slot refreshes both.
            if (m_uiCombioneIcon != null)
            {
                if (m_uiCombioneIcon.aItemDada != null && m_uiCombioneIcon.aItemDada.iId == nItemId)
                {
                    m_uiCombioneIcon.RefreshMaterial(nItemId);
                }
            }
        }

    }

    #endregion

    public override void Release()
    {
        if (m_uiCombioneIcon != null)
        {
            m_uiCombioneIcon.Release();
        }

        // ltItemIcons must be assigned here, since it is read without the null check Init uses.
        for (int i = 0; i < ltItemIcons.Count; i++)
        {
            if (ltItemIcons[i] != null)
            {
                ltItemIcons[i].Release();
            }
        }

        if (ltCombineIconPanel != null)
        {
            for (int i = 0; i < ltCombineIconPanel.Count; i++)
            {
                if (ltCombineIconPanel[i] != null)
                {
                    ltCombineIconPanel[i].Release();
                }
            }
        }
        base.Release();
    }
}
