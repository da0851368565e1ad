/*
 * Runs the window for refitting the mount part installed in one hole. Init casts the logic, wires
 * the three buttons, subscribes to the logic's refresh event and the mount logic's refit-success
 * event, then draws once. UpDataDesigner fills the part icon, name, GS, material slots and
 * attribute rows from the logic's current hole info and material list, and ends by clearing any
 * chosen blueprint. A blueprint picked in the backpack picker is held in m_aItemInfo, which
 * decides whether RefitButton sends a blueprint refit or a normal one. Release must undo both
 * event subscriptions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
	public class UiMountsRefitComponentWindowDesigner : NGUIDesignerBase 
	{
        [SerializeField]
        [Tooltip("改装")]
        public UIButton m_uiRefitButton;

        [SerializeField]
        [Tooltip("添加图纸")]
        public UIButton m_uiAddbutton;

        [SerializeField]
        [Tooltip("移除图纸")]
        public UIButton m_uiRemovebutton;

        [SerializeField]
        [Tooltip("部件图标")]
        public RenlabexUISprite m_uiDrawingItemIcon;

        [SerializeField]
        [Tooltip("部件品质")]
        public RenlabexUISprite m_uiDrawingItemIconBg;

        [SerializeField]
        [Tooltip("图纸显示")]
        public GameObject m_uiRefitComponentWindowmaterial;

        [SerializeField]
        [Tooltip("图纸图标")]
        public RenlabexUISprite m_uiAddbuttonIcon;

        [SerializeField]
        [Tooltip("图纸品质")]
        public RenlabexUISprite m_uiAddbuttonIconBg;

        [SerializeField]
        [Tooltip("图纸品质底图")]
        public RenlabexUISprite m_uiAddbuttonQualityBg;

        [SerializeField]
        [Tooltip("部件名字")]
        public UILabel m_uiRefitComponentName;

        [SerializeField]
        [Tooltip("部件战斗力")]
        public UILabel m_uiCSGS;

        [SerializeField]
        [Tooltip("滑动View")]
        public UIScrollView m_uiAttributeView;

        [SerializeField]
        [Tooltip("滑动挂点")]
        public UITable m_uiTable;

        /// <summary>
        /// Slot i shows material i of m_Logic.m_arrConsumableMaterials and caches its need and
        /// owned counts for RefitButton.
        /// </summary>
        [SerializeField]
        [Tooltip("消耗物品")]
        public UIConsumableMaterials[] m_uiConsumableMaterials;

        /// <summary>
        /// Hidden in Init and shown only by ReformMountEquipSuccess.
        /// </summary>
        [SerializeField]
        [Tooltip("改装成功特效")]
        private Transform m_traRefitSuccessEff = null;

        [SerializeField]
        [Tooltip("左箭头")]
        public Transform m_traLeftArrow;

        [SerializeField]
        [Tooltip("右箭头")]
        public Transform m_traRightArrow;

        private UiMountsRefitComponentWindowLogic m_Logic;


        /// <summary>
        /// Attribute rows for the part's ltPropAdd entries; passed by ref to
        /// ToolsForUI.AddPanelList, which builds them.
        /// </summary>
        private List<UiRefitComponentWindowAttributeModelPanle> m_ListPanle = new List<UiRefitComponentWindowAttributeModelPanle>();


        /// <summary>
        /// A new picker logic is created on each Addbutton call that finds blueprints.
        /// </summary>
        private UiItemBackpackTipsLogic m_iArmBagLogic;

        /// <summary>
        /// The chosen blueprint; null means none is chosen, and RefitButton then sends a Normal
        /// refit with blueprint id 0.
        /// </summary>
        private CItemBaseInfo m_aItemInfo;

        public int m_mDrawingID;

        [SerializeField]
        [Tooltip("物品TAG标识")]
        private UISprite m_uiSpriteTag;

        //改装特效
        private bool m_bRefitSuccessEffectKey = false;
        public override void Init()
        {
            base.Init();

            // Direct cast, so it throws if the logic is a different type.
            m_Logic = (UiMountsRefitComponentWindowLogic)UiLogic;

            if (m_uiRefitButton != null)
            {
                m_uiRefitButton.onClick.Add(new EventDelegate(RefitButton));
            }

            if (m_uiAddbutton != null)
            {
                m_uiAddbutton.onClick.Add(new EventDelegate(Addbutton));
            }

            if (m_uiRemovebutton != null)
            {
                m_uiRemovebutton.onClick.Add(new EventDelegate(Removebutton));
            }

            if (m_traRefitSuccessEff != null)
            {
                m_traRefitSuccessEff.gameObject.SetActive(false);
            }

            // Both subscriptions are removed in Release; each Init without a matching Release adds
            // another handler.
            m_Logic.MoudlePlay.LogicMount.EventReformMountEquipSuccess += ReformMountEquipSuccess;

            m_Logic.EventUpDataDesigner += UpDataDesigner;

            // First draw, which also puts the blueprint area into its empty state through
            // Removebutton.
            UpDataDesigner();

            // Holding a material slot for 0.5 seconds calls that slot's own view callback.
            for (int i = 0; i < m_uiConsumableMaterials.Length; i++)
            {
                //物品长按详情
                ToolsForUI.AddLongPressEventListener(m_uiConsumableMaterials[i].m_RefitComponentWindow, m_uiConsumableMaterials[i].CallbackViewItem, 0.5f);
            }

            if (m_uiAddbuttonIcon != null )
            {
                // Tapping the chosen blueprint's icon opens item tips for m_aItemInfo.
                UIEventListener.Get(m_uiAddbuttonIcon.gameObject).onClick = OnOpenItemIip;
            }
        }

        public void SetTag(ItemBaseData item)
        {
            if (m_uiSpriteTag == null)
            {
                return;
            }
            // Hides the tag when there is no item or its corner icon id is zero or negative.
            if (item == null || item.corner_icon_id <= 0)
            {
                CTools.SetActive(m_uiSpriteTag.gameObject, false);
            }
            else
            {
                CTools.SetActive(m_uiSpriteTag.gameObject, true);
                SetIcon(m_uiSpriteTag, item.corner_icon_id);
            }
        }

        void OnOpenItemIip(GameObject go)
        {
            m_Logic.MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(m_aItemInfo.aModelData);
        }

        void OnClickRightArrow(GameObject go)
        {
            m_Logic.GetNextHoleInfo();
        }

        void OnClickLeftArrow(GameObject go)
        {
            m_Logic.GetLastHoleInfo();
        }

        //部件改装成功
        void ReformMountEquipSuccess(CMountHoleInfo aHole)
        {
            // The new hole data goes to the logic first, then the success effect is played.
            m_Logic.SetData(aHole);
            
            if (m_traRefitSuccessEff != null)
            {
                // Turning the object off and then on restarts the effect on repeated successes.
                m_traRefitSuccessEff.gameObject.SetActive(false);
                m_traRefitSuccessEff.gameObject.SetActive(true);
                // The key is passed by ref so that RemoveUiEffect in Release sees the same load
                // state.
                LoadUiEffect(91101159, m_traRefitSuccessEff, ref m_bRefitSuccessEffectKey);
            }

        }


        //改装
        void RefitButton()
        {
            // Blocks the request locally when any slot of the current hole's materials needs more
            // than is owned; hidden slots keep the counts of an earlier hole and are not checked.
            for (int i = 0;i < m_Logic.m_arrConsumableMaterials.Count;i++)
            {
                // Example: need 3 and own 2 blocks the refit with a notice, while need 3 and own 3
                // passes.
                if (m_uiConsumableMaterials[i].m_nNeedNumber > m_uiConsumableMaterials[i].m_nMaxNumber)
                {
                    m_Logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90190107));
                    return;
                }
            }

            if (m_aItemInfo != null)
            {
                // A blueprint refit sends the part uid, hole id and the blueprint's model id, then
                // clears the choice so the same blueprint is not sent twice.
                m_Logic.MoudlePlay.LogicMount.SendReformMountEquipMsg(EReformMountType.ReformMountType_BluePrint, m_Logic.m_aMountHoleInfo.PartItem.strUid, m_Logic.m_aMountHoleInfo.HoleId, m_aItemInfo.aModelData.iId);
                Removebutton();
            }else{
                m_Logic.MoudlePlay.LogicMount.SendReformMountEquipMsg(EReformMountType.Normal, m_Logic.m_aMountHoleInfo.PartItem.strUid, (int)m_Logic.m_aMountHoleInfo.HoleId, 0);
            }

        }

        //添加图纸
        void Addbutton()
        {
			List<CItemBaseInfo> ltPropInfos = OnBagList();
			// Shows a notice and opens no picker when no blueprint fits the current hole, which
			// includes the case of no hole.
			if (ltPropInfos == null || ltPropInfos.Count<=0)
			{
                m_Logic.MoudlePlay.ShowNotice(90094086);
                return;
			}
            m_iArmBagLogic = new UiItemBackpackTipsLogic(m_Logic.MoudlePlay);
            m_iArmBagLogic.EventChooseUseItem = OnSelectItem;
            // OnBagList is passed as the item source, and the selection comes back through
            // OnSelectItem.
            m_iArmBagLogic.Open(CTools.GetTextByStrID(90027345),OnBagList,m_Logic);
        }

        /// <summary>
        /// Undoes OnSelectItem's layout: the add button shows, the blueprint display and remove
        /// button hide, and the choice is cleared.
        /// </summary>
        void Removebutton()
        {
            if (m_uiAddbutton != null)
            {
                m_uiAddbutton.gameObject.SetActive(true);
            }

            if (m_uiRefitComponentWindowmaterial != null)
            {
                m_uiRefitComponentWindowmaterial.SetActive(false);
            }


            if (m_uiRemovebutton != null)
            {
                m_uiRemovebutton.gameObject.SetActive(false);
            }
            
            
            m_aItemInfo = null;
        }

        void OnArmBagOpenChange(bool nIsOpen)
        {

        }

        bool OnSelectItem(CItemBaseInfo aItemInfo)
        {
            // A null selection changes nothing, but the method still returns true.
            if (aItemInfo != null)
            {
                m_aItemInfo = aItemInfo;
                if (m_uiAddbuttonIcon != null)
                {
                    SetIcon(m_uiAddbuttonIcon, m_aItemInfo.aModelData.icon);
                    SetQualityIcon(m_uiAddbuttonIconBg, m_aItemInfo.aModelData.quality);
                }

                if (m_uiAddbuttonQualityBg != null)
                {
                    SetQualityBgIcon(m_uiAddbuttonQualityBg, m_aItemInfo.aModelData.quality);
                }

                if (m_uiAddbutton != null)
                {
                    m_uiAddbutton.gameObject.SetActive(false);
                }

                if (m_uiRefitComponentWindowmaterial != null)
                {
                    m_uiRefitComponentWindowmaterial.SetActive(true);
                }


                if (m_uiRemovebutton != null)
                {
                    m_uiRemovebutton.gameObject.SetActive(true);
                }
            }

            return true;
        }


        //背包取出图纸
        List<CItemBaseInfo> OnBagList()
        {
            // No hole gives null, which Addbutton treats the same as an empty list.
            if (m_Logic.m_aMountHoleInfo == null)
            {
                return null;
            }

            CItemBaseInfo[] aItemBaseInfos = m_Logic.MoudlePlay.ItemLogic.GetNormalItemsByType(EItemType.E_Drawing);

            List<CItemBaseInfo> aItemBaseInfoList = new List<CItemBaseInfo>();
            if (aItemBaseInfos != null)
            {
                for (int i = 0; i < aItemBaseInfos.Length; i++)
                {
                    if (aItemBaseInfos[i] != null)
                    {
                        // para3 is split on commas with empty entries dropped. Example: "12,34" is
                        // kept when HoleId is 12 or 34.
                        string[] result = aItemBaseInfos[i].aModelData.para3.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

                        if (Int32.Parse(result[0]) == m_Logic.m_aMountHoleInfo.HoleId || Int32.Parse(result[1]) == m_Logic.m_aMountHoleInfo.HoleId)
                        {
                            aItemBaseInfoList.Add(aItemBaseInfos[i]);
                        }
                    }

                }

            }

            return aItemBaseInfoList;

        }

        //箭头
        void ShowBtnState()
        {
            if (m_traLeftArrow != null && m_traRightArrow != null && m_Logic.m_aMountHoleInfo != null)
            {
                // The index is HoleId minus a fixed base, so HoleId 15030002 gives 2; the logic
                // uses it to look for neighbouring holes.
                int nHoleIndex = m_Logic.m_aMountHoleInfo.HoleId - 15030000;

                // With no neighbour the arrow is hidden and its click handler cleared, and with a
                // neighbour it is shown and wired to step the logic.
                if (m_Logic.GetLeftHoleInfo(nHoleIndex) == null)
                {
                    m_traLeftArrow.gameObject.SetActive(false);
                    UIEventListener.Get(m_traLeftArrow.gameObject).onClick = null;
                }
                else
                {
                    m_traLeftArrow.gameObject.SetActive(true);
                    UIEventListener.Get(m_traLeftArrow.gameObject).onClick = OnClickLeftArrow;
                }

                if (m_Logic.GetRightHoleInfo(nHoleIndex) == null)
                {
                    m_traRightArrow.gameObject.SetActive(false);
                    UIEventListener.Get(m_traRightArrow.gameObject).onClick = null;
                }
                else
                {
                    m_traRightArrow.gameObject.SetActive(true);
                    UIEventListener.Get(m_traRightArrow.gameObject).onClick = OnClickRightArrow;
                }
            }
        }

        public void UpDataDesigner()
        {
            // Runs before the null check; with no hole it does nothing, so the arrows keep their
            // previous state.
            ShowBtnState();//箭头

            if (m_Logic.m_aMountHoleInfo == null)
            {
                return;
            }

            // Part icon, quality, name and GS are updated only when the part has model data;
            // otherwise the old values stay.
            if (m_Logic.m_aMountHoleInfo.PartItem.aModelData != null)
            {
                if (m_uiDrawingItemIcon != null)
                {
                    SetIcon(m_uiDrawingItemIcon, m_Logic.m_aMountHoleInfo.PartItem.aModelData.icon);
                }

                if (m_uiDrawingItemIconBg != null)
                {
                    SetQualityIcon(m_uiDrawingItemIconBg, m_Logic.m_aMountHoleInfo.PartItem.aModelData.quality);
                }

                if (m_uiRefitComponentName != null)
                {
                    m_uiRefitComponentName.text = TxtData.GetItemNameFormatedByQuality(m_Logic.m_aMountHoleInfo.PartItem.nQuality, m_Logic.m_aMountHoleInfo.PartItem.GetName());
                }


                if (m_uiCSGS != null)
                {
                    m_uiCSGS.text = m_Logic.m_aMountHoleInfo.PartItem.GS.ToString();
                }

            }

            // Every slot is hidden first, so slots past the current material count stay hidden.
            if (m_uiConsumableMaterials != null)
            {
                for (int i = 0; i < m_uiConsumableMaterials.Length; i++)
                {
                    if (m_uiConsumableMaterials[i].m_RefitComponentWindow != null)
                    {
                        m_uiConsumableMaterials[i].m_RefitComponentWindow.SetActive(false);
                    }
                }
            }

            //消耗物品显示
            for (int i = 0; i < m_Logic.m_arrConsumableMaterials.Count; i++)
            {
                if (m_uiConsumableMaterials[i].m_RefitComponentWindow != null)
                {
                    m_uiConsumableMaterials[i].m_RefitComponentWindow.SetActive(true);
                }

                if (m_uiConsumableMaterials[i].m_traAddSprite != null)
                {
                    m_uiConsumableMaterials[i].m_traAddSprite.gameObject.SetActive(false);

                }

                ItemBaseData itemBase;
                // TryGetValue leaves itemBase null for an unknown id, and then the slot's icon,
                // background and item data are not updated.
                ItemBaseData.Dict.TryGetValue(m_Logic.m_arrConsumableMaterials[i].ItemBaseId, out itemBase);
                if (itemBase != null)
                {
                    m_uiConsumableMaterials[i].m_Logic = m_Logic;
                    m_uiConsumableMaterials[i].m_aItemBaseData = itemBase;

                    if (m_uiConsumableMaterials[i].m_uiIcon != null)
                    {
                        SetIcon(m_uiConsumableMaterials[i].m_uiIcon, itemBase.icon);
                    }

                    if (m_uiConsumableMaterials[i].m_uiBg != null)
                    {
                        SetQualityIcon(m_uiConsumableMaterials[i].m_uiBg, itemBase.quality);
                    }
                }
                
                if (m_uiConsumableMaterials[i].m_uiNumber != null)
                {
                    int nItemCount = m_Logic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemBase.iId);
					// A negative count is clamped to 0 before it is shown and cached as the owned
					// count.
					if (nItemCount <= 0)
                    {
                        nItemCount = 0;
                    }

                    m_uiConsumableMaterials[i].m_nNeedNumber = m_Logic.m_arrConsumableMaterials[i].Nember;
                    m_uiConsumableMaterials[i].m_nMaxNumber = nItemCount;

                    // Example: need 3 and own 5 shows "5/3" in the first colour; own 3 shows "3/3"
                    // in the second colour, because the test is strict.
                    if (m_uiConsumableMaterials[i].m_nNeedNumber < nItemCount)
                    {
                        m_uiConsumableMaterials[i].m_uiNumber.text = string.Format("[4ace69]{0}[-]", nItemCount.ToString()) + "/" + m_Logic.m_arrConsumableMaterials[i].Nember.ToString();
                    }
                    else
                    {
                        m_uiConsumableMaterials[i].m_uiNumber.text = string.Format("[fe4366]{0}[-]", nItemCount.ToString()) + "/" + m_Logic.m_arrConsumableMaterials[i].Nember.ToString();
                    }
                }
            }

            //动态加载
            if (m_Logic.m_aMountHoleInfo.PartItem.ltPropAdd.Count > 0 && m_uiTable != null)
            {
                ToolsForUI.AddPanelList<UiRefitComponentWindowAttributeModelPanle>(ref m_ListPanle, m_Logic, m_Logic.m_aMountHoleInfo.PartItem.ltPropAdd.Count,
                 "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_RefitComponentWindow/RefitComponentWindow_attributeModel.prefab", m_uiTable.transform,
                 SetRefitComponentWindowAttributeModel
                );
                // Reposition lays out the rows just built, and ResetPosition below scrolls the
                // view back to its start.
                m_uiTable.Reposition();
            }

            if (m_uiAttributeView != null)
            {
                m_uiAttributeView.ResetPosition();
            }

            // Each redraw drops a chosen blueprint, so a hole change or refit-success refresh
            // requires picking it again.
            Removebutton();
        }


        void ShowRefitPaitItemInfo(CMountHoleInfo holeInfo)
        {
            if (holeInfo != null)
            {

                if (holeInfo.PartItem.aModelData != null)
                {
                    if (m_uiDrawingItemIcon != null)
                    {
                        SetIcon(m_uiDrawingItemIcon, holeInfo.PartItem.aModelData.icon);
                    }

                    if (m_uiDrawingItemIconBg != null)
                    {
                        SetQualityIcon(m_uiDrawingItemIconBg, holeInfo.PartItem.aModelData.quality);
                    }

                    if (m_uiRefitComponentName != null)
                    {
                        m_uiRefitComponentName.text = holeInfo.PartItem.GetName();
                    }

                    if (m_uiCSGS != null)
                    {
                        m_uiCSGS.text = holeInfo.PartItem.GS.ToString();
                    }
                }

                if (m_uiConsumableMaterials != null)
                {
                    for (int i = 0; i < m_uiConsumableMaterials.Length; i++)
                    {
                        if (m_uiConsumableMaterials[i].m_RefitComponentWindow != null)
                        {
                            m_uiConsumableMaterials[i].m_RefitComponentWindow.SetActive(false);
                        }
                    }
                }


                //消耗物品显示
                for (int i = 0; i < m_Logic.m_arrConsumableMaterials.Count; i++)
                {
                    if (m_uiConsumableMaterials[i].m_RefitComponentWindow != null)
                    {
                        m_uiConsumableMaterials[i].m_RefitComponentWindow.SetActive(true);
                    }


                    ItemBaseData itemBase;
                    ItemBaseData.Dict.TryGetValue(m_Logic.m_arrConsumableMaterials[i].ItemBaseId, out itemBase);
                    if (itemBase != null)
                    {
                        m_uiConsumableMaterials[i].m_Logic = m_Logic;
                        m_uiConsumableMaterials[i].m_aItemBaseData = itemBase;
                        if (m_uiConsumableMaterials[i].m_uiIcon != null)
                        {
                            SetIcon(m_uiConsumableMaterials[i].m_uiIcon, itemBase.icon);
                        }

                        if (m_uiConsumableMaterials[i].m_uiBg != null)
                        {
                            SetQualityIcon(m_uiConsumableMaterials[i].m_uiBg, itemBase.quality);
                        }
                    }


                    if (m_uiConsumableMaterials[i].m_uiNumber != null)
                    {
                        int nItemCount = m_Logic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemBase.iId);

                        if (nItemCount <= 0)
                        {
                            nItemCount = 0;
                        }

                        if (m_uiConsumableMaterials[i].m_nNeedNumber < nItemCount)
                        {
                            m_uiConsumableMaterials[i].m_uiNumber.text = string.Format("[4ace69]{0}[-]", nItemCount.ToString()) + "/" + m_Logic.m_arrConsumableMaterials[i].Nember.ToString();
                        }
                        else
                        {
                            m_uiConsumableMaterials[i].m_uiNumber.text = string.Format("[fe4366]{0}[-]", nItemCount.ToString()) + "/" + m_Logic.m_arrConsumableMaterials[i].Nember.ToString();
                        }
                    }

                }

                if (m_Logic.m_aMountHoleInfo.PartItem.ltPropAdd.Count > 0 && m_uiTable != null)
                {
                    ToolsForUI.AddPanelList<UiRefitComponentWindowAttributeModelPanle>(ref m_ListPanle, m_Logic, m_Logic.m_aMountHoleInfo.PartItem.ltPropAdd.Count,
                     "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_RefitComponentWindow/RefitComponentWindow_attributeModel.prefab", m_uiTable.transform,
                     SetRefitComponentWindowAttributeModel
                    );

                    m_uiTable.Reposition();
                }


                if (m_uiAttributeView != null)
                {
                    m_uiAttributeView.ResetPosition();
                }

                Removebutton();

            }
        }

        /// <summary>
        /// Called once per row; nIndex selects the matching ltPropAdd entry of the current hole's
        /// part.
        /// </summary>
        void SetRefitComponentWindowAttributeModel(UiRefitComponentWindowAttributeModelPanle aPanel, int nIndex)
        {
            aPanel.Init();
            aPanel.SetData(m_Logic.m_aMountHoleInfo.PartItem.ltPropAdd[nIndex]);
        }

        public override void Release()
        {
            if (m_traRefitSuccessEff != null)
            {
                // The effect is removed before base.Release, using the same key that LoadUiEffect
                // set.
                RemoveUiEffect(91101159, m_traRefitSuccessEff, ref m_bRefitSuccessEffectKey);
            }

            base.Release();

            if (m_uiRefitButton != null)
            {
                m_uiRefitButton.onClick.Remove(new EventDelegate(RefitButton));
            }

            if (m_uiAddbutton != null)
            {
                m_uiAddbutton.onClick.Remove(new EventDelegate(Addbutton));
            }

            if (m_uiRemovebutton != null)
            {
                m_uiRemovebutton.onClick.Remove(new EventDelegate(Removebutton));
            }

            if (m_uiAddbuttonIcon != null)
            {
                UIEventListener.Get(m_uiAddbuttonIcon.gameObject).onClick = null;
            }

            // These match the two subscriptions made in Init.
            m_Logic.EventUpDataDesigner -= UpDataDesigner;
            m_Logic.MoudlePlay.LogicMount.EventReformMountEquipSuccess -= ReformMountEquipSuccess;

        }

	}
}
