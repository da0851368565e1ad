/*
 * Fills one formula row from a ProfessionFormulaInfo and reports clicks on it. Init must run
 * first: it casts UiLogic to the detail logic, which SetItem reads for the profession level and
 * the current level's recommend list, and it wires clickBtn to OnClickItem. SetItem compares the
 * template's interest_level with that level to pick the lock state, expLabel text and icon gray
 * flag, then fills name, description, product icon and recommend badge. A click passes the formula
 * from the last SetItem call to OnClickEvent, and Release drops those subscribers.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// One gatherable in the collect list. It is shown locked and gray while the profession level
    /// is below the item's interest_level.
    /// </summary>
    public class UiProfessionCollectItemPanel : UiItemCommonPanelBase
    {
        [SerializeField, Tooltip("图标")]
        RenlabexUISprite icon;
        [SerializeField, Tooltip("职业文本")]
        UILabel nameLabel;
        [SerializeField, Tooltip("等级要求文本")]
        UILabel levelLimitLabel;
        [SerializeField, Tooltip("获得熟练度文本")]
        UILabel expLabel;
        [SerializeField, Tooltip("描述文本")]
        UILabel descLabel;
        [SerializeField, Tooltip("查看按钮")]
        UIButton clickButton;
        [SerializeField, Tooltip("拖动区")]
        UIDragScrollView dragScrollView;
        [SerializeField, Tooltip("推荐标")]
        GameObject recommendObj;
        [SerializeField, Tooltip("锁定对象组")]
        GameObject[] lockedObjs;
        [SerializeField, Tooltip("非锁定对象组")]
        GameObject[] unlockedObjs;

        [Header("事件挂点")]
        [SerializeField, Tooltip("点击查看按钮事件")]
        GameObject clickBtn;

        /// <summary>
        /// Null until Init runs. Calling SetItem with a non-null template before Init throws when
        /// it reads professionInfo.
        /// </summary>
        UiProfessionDetailLogic m_logic;

        /// <summary>
        /// Subscribers get the formula that the last SetItem call stored, not one chosen at click
        /// time.
        /// </summary>
        public Action<ProfessionFormulaInfo> OnClickEvent;

        /// <summary>
        /// SetItem assigns this even when info is null, so a later click passes null to
        /// OnClickEvent.
        /// </summary>
        ProfessionFormulaInfo data;

        public override void Init()
        {
            // UiLogic must be a UiProfessionDetailLogic, because SetItem reads professionInfo from
            // it without checks.
            m_logic = (UiProfessionDetailLogic)UiLogic;
            if(clickBtn != null)
            {
                // With clickBtn unassigned no handler is added, and OnClickEvent never fires for
                // this row.
                ToolsForUI.AddClickEvent(clickBtn, OnClickItem);
            }
            base.Init();
        }

        public void SetItem(ProfessionFormulaInfo info)
        {
            data = info;
            if(info != null && info.Template != null)
            {
                // The item unlocks when the level is equal or higher. For example, interest_level
                // 5 needs profession level 5.
                if(info.Template.interest_level > m_logic.professionInfo.level)
                {
                    if(expLabel != null)
                    {
                        // While locked, the exp label is built from the required interest_level
                        // instead of the exp reward.
                        expLabel.text = CTools.GetTextByStrID(90098528, info.Template.interest_level);
                    }
                    if(icon != null)
                    {
                        icon.gray = true;
                    }
                    // lockedObjs and unlockedObjs must be assigned arrays. Only their elements are
                    // null-checked.
                    for (int i = 0; i < lockedObjs.Length; i++)
                    {
                        if(lockedObjs[i] != null)
                        {
                            lockedObjs[i].SetActive(true);
                        }
                    }
                    for (int i = 0; i < unlockedObjs.Length; i++)
                    {
                        if(unlockedObjs[i] != null)
                        {
                            unlockedObjs[i].SetActive(false);
                        }
                    }
                }
                else
                {
                    if(expLabel != null)
                    {
                        // While unlocked, the label is built from the template's exp value.
                        expLabel.text = CTools.GetTextByStrID(90098544, info.Template.exp);
                    }
                    if(icon != null)
                    {
                        icon.gray = false;
                    }
                    for (int i = 0; i < lockedObjs.Length; i++)
                    {
                        if(lockedObjs[i] != null)
                        {
                            lockedObjs[i].SetActive(false);
                        }
                    }
                    for (int i = 0; i < unlockedObjs.Length; i++)
                    {
                        if(unlockedObjs[i] != null)
                        {
                            unlockedObjs[i].SetActive(true);
                        }
                    }
                }
                if(nameLabel != null)
                {
                    // The name is a text id resolved through CTools, not the displayed string
                    // itself.
                    nameLabel.text = CTools.GetTextByStrID(info.Template.name);
                }
                if(descLabel != null)
                {
                    // Only the first product description is shown. An empty array gives blank
                    // text.
                    descLabel.text = info.Template.product_des.Length > 0 ? CTools.GetTextByStrID(info.Template.product_des[0]) : string.Empty;
                }
                ItemBaseData itemData;
                // The icon comes from the product item's data, looked up by product_id.Key. If no
                // entry exists, SetIcon is skipped and the icon keeps whatever sprite it had
                // before.
                if(AData<ItemBaseData>.Dict.TryGetValue(info.Template.product_id.Key, out itemData))
                {
                    SetIcon(icon, itemData.icon);
                }
                if (recommendObj != null)
                {
                    // The recommend badge shows when the formula id appears in the current level's
                    // recommend list.
                    bool isRecomemnd = false;
                    // LevelTemplate and its recommend array are read without null checks. The loop
                    // stops at the first matching formula id.
                    for (int i = 0; i < m_logic.professionInfo.LevelTemplate.recommend.Length; i++)
                    {
                        if (m_logic.professionInfo.LevelTemplate.recommend[i] == info.formulaId)
                        {
                            isRecomemnd = true;
                            break;
                        }
                    }
                    recommendObj.SetActive(isRecomemnd);
                }
            }
            else
            {               
                // A null info or template shows a placeholder name and clears the text. Icon, lock
                // and badge states are left from the previous use.
                if(nameLabel != null)
                {
                    // Only the name label gets placeholder text. The description and exp labels
                    // are blanked.
                    nameLabel.text = CTools.GetTextByStrID(90190180);
                }
                if(descLabel != null)
                {
                    descLabel.text = string.Empty;
                }
                if(expLabel != null)
                {
                    expLabel.text = string.Empty;
                }
            }
        }

        void OnClickItem(GameObject go)
        {
            if (OnClickEvent != null)
            {
                // Receives the stored data, which may be null if SetItem was last given null.
                OnClickEvent(data);
            }
        }

        public void SetScrollView(UIScrollView scrollView)
        {
            if(dragScrollView != null)
            {
                // Drags that start on this row are routed to the given list's scroll view, so the
                // row does not block scrolling.
                dragScrollView.scrollView = scrollView;
            }
        }

        public override void Release()
        {
            // Clearing the delegate here means clicks after release call no listener, and the row
            // no longer holds references to the panel that subscribed.
            OnClickEvent = null;
            base.Release();
        }

    }
}
