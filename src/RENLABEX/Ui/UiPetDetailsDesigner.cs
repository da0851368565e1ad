/*
 * Shows the details of the pet selected in UiPetDetailsLogic: a header info panel, two tab panels
 * (basic properties and growth potential), the needed debris with its owned count, and paging,
 * obtain and compound buttons. Init subscribes UpdateItemNum to the item logic's
 * EventUpdateMaterial, and Release removes that subscription. ShowFinished builds the view through
 * UpdatePetParam and then wires the click handlers. The left and right buttons ask the logic to
 * move the selection and rebuild only when it moves. Every handler reads the shared aPetModel, and
 * the compound button reads bComppundPet, which RefreshPetNeedDebris computes.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui{
    public class UiPetDetailsDesigner : NGUIDesignerBase
    {
        [TooltipAttribute("宠物信息"), SerializeField] UiPetDetailsInfoPanel m_uiPetDetailsInfoPanel =null;

        [TooltipAttribute("宠物碎片的图标"), SerializeField] UISprite m_uiPetDebrisIcon = null;

        [TooltipAttribute("宠物碎片的品质Bg"), SerializeField] UISprite m_uiPetQualityDebrisIcon = null;

        [TooltipAttribute("宠物碎片数量"), SerializeField] UILabel m_uiPetDebrisNum = null;

        [TooltipAttribute("宠物碎片的点击"), SerializeField] GameObject m_uiPetDebrisCollider = null;

        [TooltipAttribute("物品TAG标识"), SerializeField] UISprite m_uiSpriteTag = null;

        [Header("开关")]
        [TooltipAttribute("基础属性的页签"), SerializeField] UiPetDescribePanel m_uiBasicePropertyPanel = null;

        [TooltipAttribute("资质潜能的页签"), SerializeField] UiPetPropertyGrowUpPanel m_uiAptitudePotencyPanel = null;

        [TooltipAttribute("合成上面的红点"), SerializeField] GameObject m_uiRedPoint = null;

        [Header("按钮")]
        [TooltipAttribute("基础属性的按钮"), SerializeField] UIToggle m_uiBtnBasics = null;
        [TooltipAttribute("资质潜能的按钮"), SerializeField] UIToggle m_uiBtnComplete = null;
        [TooltipAttribute("向左按钮"), SerializeField] GameObject m_uiBtnLeft = null;
        [TooltipAttribute("向右按钮"), SerializeField] GameObject m_uiBtnRight = null;
        [TooltipAttribute("关闭按钮"), SerializeField] GameObject m_uiBtnClose = null;

        [TooltipAttribute("获取按钮"), SerializeField] GameObject m_uiBtnObtain = null;
        [TooltipAttribute("合成按钮"), SerializeField] GameObject m_uiBtnCompound = null;

        /// <summary>
        /// The result of casting UiLogic. It is null when UiLogic is not a UiPetDetailsLogic, and
        /// then ShowFinished only runs the base step and most handlers do nothing.
        /// </summary>
        UiPetDetailsLogic m_aUiLogic = null;

        /// <summary>
        /// Rebuilt by InitPetModel on every UpdatePetParam and null until the first ShowFinished,
        /// which is why UpdateItemNum and the click handlers check it first.
        /// </summary>
        CPetModel aPetModel = null;

        /// <summary>
        /// Set only in RefreshPetNeedDebris, and only when the count label is assigned, so it stays
        /// false otherwise; OnClickCompound passes it to the logic as it stands.
        /// </summary>
        bool bComppundPet = false;

        public override void Init()
        {
            m_aUiLogic = UiLogic as UiPetDetailsLogic;
            if (null != m_aUiLogic)
            {
                CLogicItem aItemLogic = m_aUiLogic.MoudlePlay.ItemLogic;
                // From here until Release, every material change in the item logic calls
                // UpdateItemNum.
                aItemLogic.EventUpdateMaterial += UpdateItemNum;
            }
            base.Init();
        }

        public override void ShowFinished()
        {
            if (null != m_aUiLogic)
            {
                if (null != m_uiBtnBasics)
                {
                    // Both toggles have startsActive cleared before UpdatePetParam, so the active
                    // tab is chosen by the Set(true) calls in OnClickBasice and OnClickComplete.
                    m_uiBtnBasics.startsActive = false;//暂时处理一下Toggld的问题。
                }
                if (null != m_uiBtnComplete)
                {
                    m_uiBtnComplete.startsActive = false;
                }
                UpdatePetParam();
                // Handlers are wired after the first build, and because InitBtn assigns onClick
                // rather than adding to it, showing the view again replaces the handlers instead
                // of stacking them.
                InitBtn();
            }
            base.ShowFinished();
        }

        public override void Release()
        {
            if (null != m_uiPetDetailsInfoPanel)
            {
                m_uiPetDetailsInfoPanel.Release();
            }

            if (null != m_uiBasicePropertyPanel)
            {
                m_uiBasicePropertyPanel.Release();
            }

            if (null != m_uiAptitudePotencyPanel)
            {
                m_uiAptitudePotencyPanel.Release();
            }

            if (null != m_aUiLogic)
            {
                CLogicItem aItemLogic = m_aUiLogic.MoudlePlay.ItemLogic;
                // Mirrors the subscription in Init, so the item logic stops calling into this
                // designer once it is released.
                aItemLogic.EventUpdateMaterial -= UpdateItemNum;
            }
            base.Release();
        }

        /// <summary>
        /// Refreshes only when the changed item is this pet's needed debris: with nPetNeedDebris
        /// 1001, an event for item 1002 is ignored.
        /// </summary>
        void UpdateItemNum(int nItemId)
        {
            if (aPetModel != null && aPetModel.PetTempLate != null && aPetModel.PetTempLate.nPetNeedDebris == nItemId)
            {
                RefreshPetNeedDebris();
            }
        }

        void InitBtn()
        {
            if (null != m_uiBtnBasics)
            {
                UIEventListener.Get(m_uiBtnBasics.gameObject).onClick = OnClickBasice;
            }
            if (null != m_uiBtnComplete)
            {
                UIEventListener.Get(m_uiBtnComplete.gameObject).onClick = OnClickComplete;
            }
            if (null != m_uiBtnLeft)
            {
                UIEventListener.Get(m_uiBtnLeft).onClick = OnClickLeft;
            }
            if (null != m_uiBtnRight)
            {
                UIEventListener.Get(m_uiBtnRight).onClick = OnClickRight;
            }
            if (null != m_uiBtnClose)
            {
                UIEventListener.Get(m_uiBtnClose).onClick = OnClickClose;
            }
            if (null != m_uiBtnObtain)
            {
                UIEventListener.Get(m_uiBtnObtain).onClick = OnClickObtain;
            }
            if (null != m_uiBtnCompound)
            {
                UIEventListener.Get(m_uiBtnCompound).onClick = OnClickCompound;
            }
            if (null != m_uiPetDebrisCollider)
            {
                UIEventListener.Get(m_uiPetDebrisCollider).onClick = OnClickDebris;
            }
        }

        //更新宠物的属性
        private void UpdatePetParam()
        {
            // InitPetModel must run first, because the tab handlers that follow check aPetModel
            // and its template.
            InitPetModel();
            UpdateBtnShow();
            // Shows the growth potential tab by default after each load or page turn, or the
            // basics tab without a template.
            OnClickBasice(null);
            OnClickComplete(null);
        }

        private void UpdateBtnShow()
        {
            bool bShow1 = false;
            bool bShow2 = false;
            // The logic fills both flags by ref; they start false, so any flag the logic leaves
            // untouched hides that arrow.
            m_aUiLogic.UpdateArrows(ref bShow1, ref bShow2);
            CommonDesigner.SetObjectVisable(m_uiBtnLeft, bShow1);
            CommonDesigner.SetObjectVisable(m_uiBtnRight, bShow2);
        }

        //初始化宠物模型
        void InitPetModel()
        {
            // A new CPetModel is built from the logic's current selection on every load or page
            // turn, and all later steps and handlers read this field.
            aPetModel = new CPetModel(m_aUiLogic.aSelectPetModel);
            //属性头部
            if (null != m_uiPetDetailsInfoPanel)
            {
                m_uiPetDetailsInfoPanel.UiLogic = UiLogic;
                m_uiPetDetailsInfoPanel.Init();
                // Each sub-panel receives UiLogic before Init and then SetUp with the new model;
                // both tab panels are made visible here, and the tab calls in UpdatePetParam hide
                // one of them afterwards.
                m_uiPetDetailsInfoPanel.SetUp(aPetModel, E_HelpExplain.Pet, false);
            }

            //基础属性
            if (null!=m_uiBasicePropertyPanel)
            {
                CommonDesigner.SetObjectVisable(m_uiBasicePropertyPanel.gameObject, true);
                m_uiBasicePropertyPanel.UiLogic = UiLogic;
                m_uiBasicePropertyPanel.Init();
                m_uiBasicePropertyPanel.SetUp(aPetModel);
            }
            //资质潜能panel
            if (null != m_uiAptitudePotencyPanel)
            {
                CommonDesigner.SetObjectVisable(m_uiAptitudePotencyPanel.gameObject, true);
                m_uiAptitudePotencyPanel.UiLogic = UiLogic;
                m_uiAptitudePotencyPanel.Init();
                m_uiAptitudePotencyPanel.SetUp(aPetModel);
            }

            // Called only after aPetModel is assigned above, because RefreshPetNeedDebris uses it
            // without a null check.
            RefreshPetNeedDebris();

            // The obtain button is shown only if the debris item exists and the item whose id is
            // its para5 also exists with a non-empty arrComfromButton; otherwise it is hidden.
            // Without a template, the button's visibility is left as it was.
            if (null != aPetModel.PetTempLate)
            {
                bool isUnlock = false;
                ItemBaseData itemBaseData = null;
                if(ItemBaseData.Dict.TryGetValue(aPetModel.PetTempLate.nPetNeedDebris,out itemBaseData) && null != itemBaseData)
                {
                    ItemBaseData itemBaseDataConfromId = null;
                    if(ItemBaseData.Dict.TryGetValue(itemBaseData.para5,out itemBaseDataConfromId)&&null!=itemBaseDataConfromId && null != itemBaseDataConfromId.arrComfromButton && itemBaseDataConfromId.arrComfromButton.Length > 0)
                    {
                        isUnlock = true;
                    }
                }

                CTools.SetActive(m_uiBtnObtain, isUnlock);
            }
        }

        /// <summary>
        /// 刷新宠物需要的碎片
        /// </summary>
        void RefreshPetNeedDebris()
        {
            // If the template or the debris item is missing, nothing here is updated, so the
            // icons, count and red point keep their previous state.
            if (null != aPetModel.PetTempLate)
            {
                ItemBaseData itemBaseData = null;
                if (ItemBaseData.Dict.TryGetValue(aPetModel.PetTempLate.nPetNeedDebris, out itemBaseData) && null != itemBaseData)
                {
                    SetIcon(m_uiPetDebrisIcon, itemBaseData.icon);
                    SetQualityIcon(m_uiPetQualityDebrisIcon, itemBaseData.quality);
                    SetIcon(m_uiSpriteTag, itemBaseData.corner_icon_id);

                    if (null != m_uiPetDebrisNum)
                    {
                        int nItemCount = m_aUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aPetModel.PetTempLate.nPetNeedDebris, true);
                        // For example, an owned count of 12 against a para4 of 30 gives
                        // "[ff0000]12[-]/30" in red, bComppundPet false and a hidden red point; a
                        // count of 30 or more turns the number green, sets the flag and shows the
                        // red point. "[-]" ends the NGUI colour before the slash.
                        bComppundPet = nItemCount >= itemBaseData.para4;
                        m_uiPetDebrisNum.text = (!bComppundPet ? "[ff0000]" : "[00ff00]") + nItemCount + "[-]/" + itemBaseData.para4;
                        CommonDesigner.SetObjectVisable(m_uiRedPoint, bComppundPet);
                    }
                }
            }
        }


        void OnClickClose(GameObject go)
        {
            if (null != m_aUiLogic)
            {
                m_aUiLogic.Close();
            }
        }

        void OnClickRight(GameObject go)
        {
            if (null != m_aUiLogic)
            {
                // The logic returns true only when the selection actually moved, and only then is
                // the whole view rebuilt; otherwise nothing changes.
                if(m_aUiLogic.OnClickRight())
                {
                    UpdatePetParam();
                }
            }
        }

        void OnClickLeft(GameObject go)
        {
            if (null != m_aUiLogic)
            {
                if (m_aUiLogic.OnClickLeft())
                {
                    UpdatePetParam();
                }
            }
        }

        void OnClickDebris(GameObject go)
        {
            if (null != m_aUiLogic)
            {
                if (null != aPetModel && null != aPetModel.PetTempLate)
                {
                    m_aUiLogic.MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(aPetModel.PetTempLate.nPetNeedDebris);
                }
            }
        }

        void OnClickCompound(GameObject go)
        {
            if (null!=m_aUiLogic)
            {
                // The cached flag reflects the count at the last refresh, and the logic decides
                // what to do with it.
                m_aUiLogic.OnClickCompound(bComppundPet);
            }
        }

        void OnClickObtain(GameObject go)
        {
            if (null != m_aUiLogic)
            {
                if (null != aPetModel && null != aPetModel.PetTempLate)
                {
                    ItemBaseData itemBaseData = null;
                    if(ItemBaseData.Dict.TryGetValue( aPetModel.PetTempLate.nPetNeedDebris, out itemBaseData) && null != itemBaseData)
                    {
                        // Opens the item-origin view for the debris item's para5, the same id
                        // InitPetModel checks when deciding whether this button is visible.
                        m_aUiLogic.MoudlePlay.UiQuickItemOriginLogic.OpenByItemId(itemBaseData.para5);
                    }
                }
            }
        }

        void OnClickComplete(GameObject go)
        {
            // Without a template this tab cannot be entered, so clicking it leaves the basic tab
            // showing.
            if (null == aPetModel || null == aPetModel.PetTempLate)
            {
                return;
            }
            if(null != m_uiBtnComplete)
            {
                m_uiBtnComplete.Set(true);
            }
            SetUpShowTag(false);
            if (null != m_uiAptitudePotencyPanel)
            {
                // The outer table is repositioned after each tab switch, with a delay inside
                // RefreshPos.
                m_uiAptitudePotencyPanel.RefreshPos();
            }
        }

        void OnClickBasice(GameObject go)
        {
            if (null != m_uiBtnBasics)
            {
                m_uiBtnBasics.Set(true);
            }
            SetUpShowTag(true);
            if (null != m_uiAptitudePotencyPanel)
            {
                // RefreshPos is called here as well, even though the growth panel is hidden by the
                // call above.
                m_uiAptitudePotencyPanel.RefreshPos();
            }
            
        }

        /// <summary>
        /// When both panels are assigned, exactly one of them is visible: true shows the basic
        /// panel and false shows the growth panel.
        /// </summary>
        void SetUpShowTag(bool bBasice)
        {
            if (null != m_uiBasicePropertyPanel)
            {
                CommonDesigner.SetObjectVisable(m_uiBasicePropertyPanel.gameObject, bBasice);
            }
            if (null != m_uiAptitudePotencyPanel)
            {
                CommonDesigner.SetObjectVisable(m_uiAptitudePotencyPanel.gameObject, (!bBasice));
            }
        }
    }
}
