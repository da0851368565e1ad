/*
 * Dialog for changing the sworn title name. Init stores the logic with an as-cast before the base
 * init, and each ShowFinished runs Setup only when that logic exists. Setup resets the input to
 * the configured length limit and filters it on every change. It also fills in the team name and
 * the first configured cost item, binds the buttons, and shows either the free or the paid switch
 * from the logic's BGratis flag. Confirm rejects an empty name or one equal to the current sworn
 * name, checks the size rule, and only then passes the name to the logic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiSetSwornTitleNameDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("修改称号的Input")]
        private UIInput m_uiSetSwornTitleInput = null;
        
        [SerializeField]
        [Tooltip("寻龙团名字")]
        private UILabel m_uiDragonTeamName = null;
        
        [SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject m_uiColseBtn = null;
        
        [SerializeField]
        [Tooltip("消耗金钱的图标")]
        private UISprite m_uiUseMoneyIcon = null;

        [SerializeField]
        [Tooltip("消耗金钱的数量")]
        private UILabel m_uiUseMoneyNum = null;
        
        [SerializeField]
        [Tooltip("取消")]
        private GameObject m_uiCancelBtn = null;
       
        [SerializeField]
        [Tooltip("确认修改")]
        private GameObject m_uiConfirmBtn = null;

        [SerializeField]
        [Tooltip("花费物品修改称号的开关")]
        private GameObject m_uiUseItemSetTitleSwitch = null;
        
        [SerializeField]
        [Tooltip("免费修改称号的开关")]
        private GameObject m_uiGratisSetTitleSwitch = null;

        private UiSetSwornTitleNameLogic m_iUiLogic = null;

        public override void Init()
        {
            // The as-cast yields null for any other logic type; ShowFinished and OnClickConfirm
            // both check for that.
            m_iUiLogic = base.UiLogic as UiSetSwornTitleNameLogic;
            
            base.Init();
        }

        public override void ShowFinished()
        { 
            if(m_iUiLogic != null)
            {
                Setup();
            }
            base.ShowFinished();
            
        }

        public override void Release()
        {
            base.Release();
        }

        private void Setup()
        {
            List<ItemNeed> listUseItem = SwornConfigData.Get().SetSwornTitleNameUseItem;
            if (m_uiSetSwornTitleInput != null)
            { 
                // The limit comes from SwornConfigData, and the text is cleared so each showing
                // starts blank.
                m_uiSetSwornTitleInput.characterLimit = SwornConfigData.Get().SetTitleNameMaxSize;
                m_uiSetSwornTitleInput.text = string.Empty;
                if (m_uiSetSwornTitleInput.defaultText != null)
                { 
                    // The placeholder is replaced with a table text only when the input already
                    // has a non-null default text.
                    m_uiSetSwornTitleInput.defaultText = CTools.GetTextByStrID(90095791);
                }
                EventDelegate.Add(m_uiSetSwornTitleInput.onChange, OnChangeValue);
            }
            if (m_uiDragonTeamName != null)
            {
                m_uiDragonTeamName.text = m_iUiLogic.MoudlePlay.DragonLogic.MyUiDragonTeamDetailsLogic.DragonGroupMajorInfo.groupName;
            }
            // Only the first configured cost entry is shown; any further entries are ignored here.
            if (listUseItem != null && listUseItem.Count >=1)
            { 
                if(m_uiUseMoneyIcon != null && listUseItem[0].aItemData != null)
                { 
                     SetIcon(m_uiUseMoneyIcon, listUseItem[0].aItemData.icon);
                }
                if (m_uiUseMoneyNum != null)
                { 
                    m_uiUseMoneyNum.text = listUseItem[0].nNumber.ToString();
                }
            }
            
            if (m_uiCancelBtn != null)
            { 
                 // Assigning onClick replaces any earlier handler, so repeated Setup calls do not
                 // stack clicks; the close button shares this handler.
                 UIEventListener.Get(m_uiCancelBtn).onClick = OnClickCancel;
            }

            if (m_uiColseBtn != null)
            {
                UIEventListener.Get(m_uiColseBtn).onClick = OnClickCancel;
            }
            
            if (m_uiConfirmBtn != null)
            {
                UIEventListener.Get(m_uiConfirmBtn).onClick = OnClickConfirm;
            }
            // BGratis picks which switch is visible: free when true, item cost when false.
            SetActive(m_iUiLogic.BGratis);
        }

        private void OnChangeValue()
        {
            // Each edit is rewritten through ToolsForUI.GetStringValueRemove, so the value sent on
            // confirm is the filtered text.
            m_uiSetSwornTitleInput.value = ToolsForUI.GetStringValueRemove(m_uiSetSwornTitleInput.value);
        }

        private void SetActive(bool bGratis)
        { 
            // Exactly one of the two switches is visible after this call.
            CommonDesigner.SetObjectVisable(m_uiGratisSetTitleSwitch, bGratis);
            CommonDesigner.SetObjectVisable(m_uiUseItemSetTitleSwitch, !bGratis);

        }

        private void OnClickConfirm(GameObject go)
        {
            if (m_iUiLogic == null)
            {
                return;
            }
           
            if (m_uiSetSwornTitleInput != null)
            {
                // A null or empty value goes to the else branch, which shows a notice instead of
                // sending anything.
                if (string.IsNullOrEmpty(m_uiSetSwornTitleInput.value) == false)
                {
                    // A name identical to the current sworn name is refused with a notice, and no
                    // request is made.
                    if (m_iUiLogic.MoudlePlay.DragonLogic.MySworn != null && m_uiSetSwornTitleInput.value.Equals(m_iUiLogic.MoudlePlay.DragonLogic.MySworn.SwornName))
                    {
                        m_iUiLogic.MoudlePlay.ShowNotice(90096048);
                        return;
                    }
                    // When the size check fails, nothing is sent from here.
                    if (SwornConfigData.Get().IsTitleNameSizeSuitable(m_uiSetSwornTitleInput.value, m_iUiLogic.MoudlePlay))
                    { 
                        m_iUiLogic.SetTitleName(m_uiSetSwornTitleInput.value);
                    }
                    
                }
                else
                { 
                    m_iUiLogic.MoudlePlay.ShowNotice(90095989);  //提示您还未填写称号字符，无法进行修改
                    return;
                }
            }
        }
        private void OnClickCancel(GameObject go)
        {
            // Cancel and close both simply close the panel through the base logic.
            if (base.UiLogic != null)
            { 
                base.UiLogic.Close();
            }
        }
    }//UiSetSwornTitleNameDesigner end
}


//namespace Ui
