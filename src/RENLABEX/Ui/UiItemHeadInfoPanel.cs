/*
 * Fills an item's header card: name, icon, quality frame and background, lock mark, and one figure
 * area picked by item type (count, power score, collection points or strengthen level). Each Setup
 * overload first hides every figure area through SetItemDefalut and then turns on only the one
 * that fits, so a reused panel does not keep the previous item's area. The CItemBaseInfo overload
 * reads an owned item instance, and also sets the identification marks, the break-through label
 * and the power arrows, which come from GetIsUp. The ItemBaseData overload reads a bare item
 * definition and asks the item logic for the held count. Init and Release pass the lifecycle on to
 * the small tips child.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    using RENLABEX.Game;
    using RENLABEX.Data;
    using System.Text;
    public class UiItemHeadInfoPanel : UiItemCommonPanelBase
    {
        #region 数据需求
        [Tooltip("物品锁定状态")]
        public GameObject m_objLock;
        [Tooltip("物品图标")]
        public UISprite m_uiSpriteIcon;
        [Tooltip("物品品质")]
        public UISprite m_uiSpriteQuailty;
        [Tooltip("物品名字")]
        public UILabel m_uiLabelName;
        [Tooltip("物品分类提示信息")]
        public UiEquipSmallTipsPanel m_uiEquipSmallTips;
        /// <summary>
        /// Turned on by ShowNoIdentity for unidentified equipment, or for an unidentified antique
        /// whose collecting is open.
        /// </summary>
        [Tooltip("物品鉴定状态")]
        public UILabel m_uiSpriteNoIdentify;
        [Tooltip("物品品质底图")]
        public RenlabexUISprite m_uiSpriteItemQualityBg;  
        /// <summary>
        /// The up and down arrows are set only for identified, unequipped equipment whose career
        /// matches; every other case leaves them hidden.
        /// </summary>
        [Tooltip("物品战力提升箭头")]
        public Transform m_traUpArrow;
        [Tooltip("物品战力下降箭头")]
        public Transform m_traDownArrow;
        #endregion
        
        
        #region 物品显示个数，战力，估值等
        #region 普通物品/VIP特权/护身符等
        /// <summary>
        /// The count root shows a plain count for ordinary and VIP-right items, and the collection
        /// points of an antique.
        /// </summary>
        [SerializeField,Header("物品显示个数，战力，估值等"),Header("普通物品/护身符等"), Tooltip("普通物品个数root")]
        private Transform m_traNomalItemRoot;
        [SerializeField, Tooltip("现有个数的文字")]
        private UILabel m_uiLabelNomalItemText;
        [SerializeField, Tooltip("普通物品个数数量")]
        private UILabel m_uiLabelNomalItemCount;      
       
        #endregion

        #region 装备/坐骑装备/八卦盘装备等
        /// <summary>
        /// Shared power-score area for identified equipment, mount equipment and eight-diagram
        /// equipment; unidentified equipment shows m_traIncompleteRoot instead.
        /// </summary>
        [Header("装备/坐骑装备/八卦盘装备等"),SerializeField, Tooltip("装备物品战力root")]
        private Transform m_traEquipItemGsRoot;
        [SerializeField, Tooltip("装备物品个数数量")]
        private UILabel m_uiLabelEquipItemCount;
        [SerializeField, Tooltip("属性未生成")]
        private Transform m_traIncompleteRoot;
        #endregion

        #region 古董
        [Header("古董"),SerializeField, Tooltip("古董物品估值root")]
        private Transform m_traAntiqueItemPriceRoot;
        [SerializeField, Tooltip("古董物品估值Icon")]
        private RenlabexUISprite m_uiLabelAntiqueItemPriceIcon;
        [SerializeField, Tooltip("古董物品估值数量")]
        private UILabel m_uiLabelAntiqueItemCount;
        #endregion
        #region 新增
        /// <summary>
        /// Shown only by ShowNoIdentity, for an unidentified antique whose collecting is not open;
        /// hidden in every other case.
        /// </summary>
        [SerializeField,Header("新增"),Tooltip("不满足使用的开关")]
        public GameObject m_uiDissatisfyUseSwitch;
        #endregion
        #region 八卦牌
        /// <summary>
        /// The level root and label are used only for eight-diagram equipment, and show "+" and the
        /// strengthen level.
        /// </summary>
        [SerializeField,Header("八卦牌"), Tooltip("八卦牌等级root")]
        private Transform m_traEightDiagramLevelRoot;
        [SerializeField, Tooltip("八卦牌等级")]
        private UILabel m_uiLabelEightDiagramLevel;
        /// <summary>
        /// Shows "+" and nDevourLevel for identified equipment whose devour level is above zero;
        /// hidden otherwise and in the definition overload.
        /// </summary>
        [SerializeField, Tooltip("装备突破等级")]
        public UILabel m_uiEquipBreakThroughLevel;
        #endregion
        #endregion                                                  
        public override void Init()
        {
            base.Init();
            if (null != m_uiEquipSmallTips)
            {
                // The tips child gets this panel's UiLogic before its own Init runs, so both work
                // with the same UI logic.
                m_uiEquipSmallTips.UiLogic = UiLogic;
                m_uiEquipSmallTips.Init();
            }
        }
        public override void Release()
        {
            if (null != m_uiEquipSmallTips)
            {
                // The child is released before the base, the reverse of the order in Init.
                m_uiEquipSmallTips.Release();
            }
            base.Release();
        }    
        /// <summary>
        ///  主要根据物品的类型来显示其特定的个数显示样式
        /// </summary>
        public void Setup(CMoudlePlay aMoudlePlay, CItemBaseInfo aItemInfo, bool bIsShow = false,string strItemName = null)
        {
            // With a null item or a null definition nothing is touched, so the panel keeps what it
            // showed before.
            if (null == aItemInfo || null == aItemInfo.aModelData)
                return;
            SetTag(aItemInfo.aModelData);
            SetItemDefalut(); //设置默认的元素关闭          
            if (null != m_uiLabelName)
            {
                string strName;
                // An explicit strItemName overrides the item's own name; either way the name is
                // then formatted by quality.
                if (!string.IsNullOrEmpty(strItemName))
                    strName = strItemName;
                else
                    strName = aItemInfo.GetName();
                strName = TxtData.GetItemNameFormatedByQuality(aItemInfo.aModelData.quality, strName);
                // A line break goes in at character 16 only when the formatted string is exactly
                // 31 bytes in Encoding.Default (31 - 11 == 20); every other length stays on one
                // line. The count covers the whole formatted string, not just the plain name.
                Encoding ed = Encoding.Default;
                int changdu = ed.GetByteCount(strName);//测试的
                int num = 11;//测试的
                if (changdu - num == 20)//比较容易判断,必须拆开来写
                    strName = strName.Insert(16, "\n");
                m_uiLabelName.text = strName;
            }
            if (null != m_uiSpriteIcon)
            {
                SetIcon(m_uiSpriteIcon, aItemInfo.aModelData.icon, null);
            }
            if (null != m_uiSpriteQuailty)
            {
                SetQualityIcon(m_uiSpriteQuailty, aItemInfo.aModelData.quality);
            }
            if (null != m_uiSpriteItemQualityBg)
            {
                SetQualityBgIcon(m_uiSpriteItemQualityBg, aItemInfo.aModelData.quality);
            }
            if (null != m_objLock)
            {
                // The lock mark follows the instance's bind flag.
                m_objLock.SetActive(aItemInfo.bIsBind);
            }

            // With bIsShow false both identification marks are hidden, whatever the item's state.
            ShowNoIdentity(aItemInfo, bIsShow);
            if (null != m_uiEquipSmallTips)
            {
                m_uiEquipSmallTips.SetupTips(aMoudlePlay, aItemInfo);
            }
            if (null != m_uiLabelNomalItemText)
            {
                // The caption uses one text id for antiques and another for every other type.
                m_uiLabelNomalItemText.text = CTools.GetTextByStrID(aItemInfo.GetItemType() == ItemType.Antique ? 90099271 : 90099270);
            }
            // Hidden first, so that only identified equipment with a devour level above zero can
            // show it below.
            CommonDesigner.SetObjectVisable(m_uiEquipBreakThroughLevel, false);
            if (null != aItemInfo)
            {
                // Each branch turns on only the area that fits its type, out of those
                // SetItemDefalut hid; a type that no branch matches shows no figure area.
                if (aItemInfo.GetItemType() == ItemType.Equip)
                {
                    CEquipItemInfo equipItem = aItemInfo as CEquipItemInfo;
                    // Identified equipment shows its power score. An item that is not a
                    // CEquipItemInfo, or is not identified, shows the incomplete-attributes root
                    // instead.
                    if (null != equipItem && equipItem.eAuthenticateType == AuthenticateType.AUTHENTIED)
                    {
                        if (null != m_traEquipItemGsRoot)
                        {
                            SetGameObjState(m_traEquipItemGsRoot.gameObject, true);
                        }
                        if (null != m_uiLabelEquipItemCount)
                        {
                            m_uiLabelEquipItemCount.text = equipItem.nGSValue.ToString();
                        }
                        if (null != m_uiEquipBreakThroughLevel)    //设置是否显示吞噬等级
                        {
                            if (equipItem.nDevourLevel > 0)
                            {
                                CommonDesigner.SetObjectVisable(m_uiEquipBreakThroughLevel, true);
                                m_uiEquipBreakThroughLevel.text = "+" + equipItem.nDevourLevel;
                            }
                            else
                            {
                                CommonDesigner.SetObjectVisable(m_uiEquipBreakThroughLevel, false);
                            }

                        }
                        //比较来设置战力箭头的朝向，如果不是同一个职业就不设置
                        if (equipItem.bIsEquiped)
                        {
                            // An item already marked as equipped shows neither arrow.
                            SetGameObjState(m_traUpArrow.gameObject, false);
                            SetGameObjState(m_traDownArrow.gameObject, false);
                        }
                        else if (null != aMoudlePlay && null != m_traUpArrow && null != m_traDownArrow)
                        {
                            bool bIsSameGs = false;
                            // Up shows when GetIsUp reports a higher score and the career matches.
                            // Down shows only for a lower score, not an equal one, with a matching
                            // career. Another career shows neither arrow.
                            bool bIsSameOccu = aMoudlePlay.ItemLogic.CompareCareer(equipItem);
                            bool bIsUp = GetIsUp(aMoudlePlay, equipItem, out bIsSameGs);
                            SetGameObjState(m_traUpArrow.gameObject, bIsUp && bIsSameOccu);
                            SetGameObjState(m_traDownArrow.gameObject, (!bIsUp) && bIsSameOccu && !bIsSameGs);
                        }
                    }
                    else
                    {
                        if (null != m_traIncompleteRoot)
                        {
                            SetGameObjState(m_traIncompleteRoot.gameObject, true);
                        }
                    }
                }
                else if (aItemInfo.GetItemType() == ItemType.Antique)
                {
                    // Antique points come from AntiqueCollectionData keyed by the definition's
                    // para6; when the key is missing, the count label keeps its previous text.
                    CAntiqueItemInfo obj = aItemInfo as CAntiqueItemInfo;
                    if (null != obj)
                    {
                        if (null != m_traNomalItemRoot)
                        {
                            CommonDesigner.SetObjectVisable(m_traNomalItemRoot.gameObject, true);
                        }
                        if (null != m_uiLabelNomalItemCount)
                        {
                            AntiqueCollectionData aData = null;
                            if (RENLABEX.Data.AntiqueCollectionData.Dict.TryGetValue(obj.aModelData.para6, out aData))
                            {
                                m_uiLabelNomalItemCount.text = aData.collect_point.ToString();
                            }
                        }
                    }
                }
                else if (aItemInfo.GetItemType() == ItemType.MOUNT_EQUIP)
                {
                    // Mount equipment and eight-diagram equipment show GS in the same power area,
                    // with no identification check and no arrows.
                    CMountPartItemInfo equipItem = aItemInfo as CMountPartItemInfo;
                    if (null != equipItem)
                    {
                        if (null != m_traEquipItemGsRoot)
                        {
                            SetGameObjState(m_traEquipItemGsRoot.gameObject, true);
                        }
                        if (null != m_uiLabelEquipItemCount)
                        {
                            m_uiLabelEquipItemCount.text = equipItem.GS.ToString();
                        }
                    }
                }
                else if (aItemInfo.GetItemType() == ItemType.EightDiagramEquip)
                {
                    CEightDiagramEquipInfo equipItem = aItemInfo as CEightDiagramEquipInfo;
                    if (null != equipItem)
                    {
                        if (null != m_traEquipItemGsRoot)
                        {
                            SetGameObjState(m_traEquipItemGsRoot.gameObject, true);
                        }
                        if (null != m_uiLabelEquipItemCount)
                        {
                            m_uiLabelEquipItemCount.text = equipItem.GS.ToString();
                        }

                        if (null != m_traEightDiagramLevelRoot)
                        {
                            SetGameObjState(m_traEightDiagramLevelRoot.gameObject, true);
                        }
                        if (null != m_uiLabelEightDiagramLevel)
                        {
                            // Eight-diagram equipment also shows its strengthen level; level 5,
                            // for example, shows as "+5".
                            m_uiLabelEightDiagramLevel.text = "+" + equipItem.StrengthenLevel.ToString();
                        }
                    }
                }
                else if (aItemInfo.GetItemType() == ItemType.ITEM || aItemInfo.GetItemType() == ItemType.VIP_RIGHT)
                {
                    if (aItemInfo.GetItemType() != 0)
                    {
                        if (null != m_traNomalItemRoot)
                        {
                            SetGameObjState(m_traNomalItemRoot.gameObject, true);
                        }
                        if (null != m_uiLabelNomalItemCount)
                        {
                            // Ordinary and VIP-right items show this instance's own count.
                            m_uiLabelNomalItemCount.text = aItemInfo.nCount.ToString();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 计算出属性的战力，就分析哪个装备更好，得出is/down
        /// </summary>
        /// <param name="bIsSameGs">是否跟搜索出来的一样</param> 
        private bool GetIsUp(CMoudlePlay aMoudlePlay, CEquipItemInfo aAEquipItemInfo, out bool bIsSameGs)
        {
            // Compares this item's nGSValue with every piece equipped in the same part, each taken
            // through GetCaculatedEquip. The result is 1 as soon as the item beats any piece;
            // otherwise the last comparison stands. Example with equipped pieces at 200 and 150:
            // 210 beats the first and counts as up. 150 gives -1, then 0, so bIsSameGs is set and
            // neither arrow shows. 100 gives -1 twice and counts as down.
            bIsSameGs = false;
            CItemBaseCell[] equipCells = aMoudlePlay.ItemLogic.GetEquipedByPart((E_EquipType)aAEquipItemInfo.EquipPart);
            bool bIsSelf = false;
            //由于戒指和手镯的特殊性，做特殊处理
            if (aAEquipItemInfo.EquipPart == (byte)RENLABEX.Game.CLogicItem.ERolePartType.Ring ||
                aAEquipItemInfo.EquipPart == (byte)RENLABEX.Game.CLogicItem.ERolePartType.Talisman)
            {
                // For ring and talisman parts, fewer than two equipped pieces (or no array at all)
                // counts as an upgrade at once, and bIsSameGs stays false.
                if (null == equipCells || (null != equipCells && equipCells.Length < 2))
                {
                    return true;
                }
            }
            int anResult = 0;
            if (null != equipCells)
            {
                for (int i = 0; i < equipCells.Length; ++i)
                {
                    // Cells that are not equipment cells, or whose Meta is not equipment, are
                    // skipped and leave the result as it was.
                    CEquipItemCell equipCell = equipCells[i] as CEquipItemCell;
                    if (null != equipCell)
                    {
                        CEquipItemInfo equip = equipCells[i].Meta as CEquipItemInfo;
                        if (null != equip)
                        {
                            bIsSelf = bIsSelf && (equip.strUid == aAEquipItemInfo.strUid);
                            if (!bIsSelf)
                            {
                                // The score compared is the one on the copy from
                                // GetCaculatedEquip, not the equipped piece's own nGSValue.
                                CEquipItemInfo equipCaculated = CGameMaster.Instance.MoudlePlay.ItemLogic.GetCaculatedEquip(equip, -1);
                                if (aAEquipItemInfo.nGSValue > equipCaculated.nGSValue)
                                    anResult = 1;
                                else if (aAEquipItemInfo.nGSValue < equipCaculated.nGSValue)
                                    anResult = -1;
                                else
                                    anResult = 0;
                                // Breaking on the first win keeps the result at 1, so a later
                                // equal or lower piece cannot overwrite it.
                                if (anResult > 0)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // A null array counts as an upgrade. An empty array keeps 0 instead, which reads
                // as equal: bIsSameGs is set and the method returns false.
                anResult = 1;
            }

            if (anResult == 0)
            {
                bIsSameGs = true;
            }
            return (anResult > 0) && (!bIsSelf);
        }

        public void Setup(CMoudlePlay aMoudlePlay, ItemBaseData aModelData, bool bIsShow = false, string strName = null)
        {
            // A null definition leaves the panel unchanged.
            if (null == aModelData)
                return;
            SetTag(aModelData);
            if (null != m_uiLabelNomalItemText)
            {
                m_uiLabelNomalItemText.text = CTools.GetTextByStrID(aModelData.type == (ushort) ItemType.Antique ? 90099271 : 90099270);
            }
            SetItemDefalut(); //设置默认的元素关闭
            if (null != m_uiLabelName)
            {
                string strName1 = null;
                // For antiques the name falls back from strName to the definition name, then to
                // the antique logic's name for para4. Other types always use the definition name
                // and ignore strName.
                if (aModelData.type == (ushort)ItemType.Antique)
                {
                    if (!string.IsNullOrEmpty(strName))
                        strName1 = strName;
                    else if(!string.IsNullOrEmpty(aModelData.name))
                        strName1 = aModelData.name;
                    else
                        strName1 = aMoudlePlay.LogicAntique.GetAntiqueDataName(aModelData.para4);
                }
                else
                {
                    strName1 = aModelData.name;
                }
                strName1 = TxtData.GetItemNameFormatedByQuality(aModelData.quality, strName1);
                // The same 31-byte line-break rule as in the instance overload.
                Encoding ed = Encoding.Default;
                int changdu = ed.GetByteCount(strName1);//测试的
                int num = 11;//测试的
                if (changdu - num == 20) //比较容易判断,必须拆开来写
                    strName1 = strName1.Insert(16, "\n");
                m_uiLabelName.text = strName1;
            }
            if (null != m_uiSpriteIcon)
            {
                SetIcon(m_uiSpriteIcon, aModelData.icon, null);
            }
            if (null != m_uiSpriteQuailty)
            {
                SetQualityIcon(m_uiSpriteQuailty, aModelData.quality);
            }
            if (null != m_uiSpriteItemQualityBg)
            {
                SetQualityBgIcon(m_uiSpriteItemQualityBg, aModelData.quality);
            }

            // No instance state is read here, so the lock, the no-identify mark, the dissatisfy
            // switch and the break-through label are all hidden.
            if (null != m_objLock)
            {
                m_objLock.SetActive(false);
            }
            if (null != m_uiSpriteNoIdentify)
            {
                m_uiSpriteNoIdentify.gameObject.SetActive(false);
            }
            CommonDesigner.SetObjectVisable(m_uiDissatisfyUseSwitch, false);
            CommonDesigner.SetObjectVisable(m_uiEquipBreakThroughLevel, false);
            if (null != m_uiLabelNomalItemCount)
            {
                // The count comes from the item logic's GetItemCountIgnoreBind for this definition
                // id; an antique overwrites it below with collection points.
                int anCount = aMoudlePlay.ItemLogic.GetItemCountIgnoreBind(aModelData.iId, true);
                m_uiLabelNomalItemCount.text = anCount.ToString();
            }

            // Type None shows the incomplete root. Antiques show the count root with collection
            // points. Any other type shows the count root only when sort is non-zero.
            if (aModelData.type == (ushort)ItemType.None)
            {
                if (null != m_traIncompleteRoot)
                {
                    SetGameObjState(m_traIncompleteRoot.gameObject, true);
                }
            }
            else if (aModelData.type == (ushort)ItemType.Antique)
            {
                if (null != m_traAntiqueItemPriceRoot)
                {
                    SetGameObjState(m_traAntiqueItemPriceRoot.gameObject, false);
                }
                if (null != m_traNomalItemRoot)
                {
                    CommonDesigner.SetObjectVisable(m_traNomalItemRoot.gameObject, true);
                }
                if (null != m_uiLabelNomalItemCount)
                {
                    AntiqueCollectionData aData = null;
                    // As in the instance overload, a missing para6 key leaves the count from above
                    // in the label.
                    if (RENLABEX.Data.AntiqueCollectionData.Dict.TryGetValue(aModelData.para6, out aData))
                    {
                        m_uiLabelNomalItemCount.text = aData.collect_point.ToString();
                    }
                }
            }
            else if (null != m_traNomalItemRoot && aModelData.sort != 0)//利用1是所有突破类道具都不被占用。
            {
                SetGameObjState(m_traNomalItemRoot.gameObject, true);
            }
            if (null != m_uiEquipSmallTips)
            {
                // The tips child is filled from the definition rather than from an instance.
                m_uiEquipSmallTips.SetupItemByData(aMoudlePlay, aModelData); //不是数据模型的inifo改变了给AEquipSmallTips的数据，AEquipSmallTips的数据改了。
            }
        }

        /// <summary>
        /// Refreshes only the count label, with the same count query as the definition overload;
        /// roots and other labels stay as they are.
        /// </summary>
        public void SetNomalCount(RENLABEX.Game.CMoudlePlay aMoudlePlay, int nItemId)
        {
            if (null != m_uiLabelNomalItemCount)
            {
                int anCount = aMoudlePlay.ItemLogic.GetItemCountIgnoreBind(nItemId, true);
                m_uiLabelNomalItemCount.text = anCount.ToString();
            }
        }

        /// <summary>
        /// Sets the no-identify mark and the dissatisfy switch together; with bIsShow false, or for
        /// a type other than equipment or antique, both are hidden.
        /// </summary>
        private void ShowNoIdentity(CItemBaseInfo aItemInfo, bool bIsShow)
        {
            if (bIsShow)
            {
                if (aItemInfo.GetItemType() == ItemType.Equip)
                {
                    CEquipItemInfo aiteminfo = (CEquipItemInfo) aItemInfo;
                    if (null != m_uiSpriteNoIdentify)
                    {
                        // Only equipment that is not identified shows the mark, and the dissatisfy
                        // switch never shows for equipment.
                        m_uiSpriteNoIdentify.gameObject.SetActive(aiteminfo.eAuthenticateType != AuthenticateType.AUTHENTIED);
                    }
                    CommonDesigner.SetObjectVisable(m_uiDissatisfyUseSwitch, false);
                }
                else if (aItemInfo.GetItemType() == ItemType.Antique)
                {
                    var equipItem = aItemInfo as CAntiqueItemInfo;
                    bool unCollect = false;
                    bool showAnito = false;
                    // An unidentified antique shows the no-identify mark when collecting is open
                    // and the dissatisfy switch when it is not. An identified antique, or one that
                    // is not a CAntiqueItemInfo, shows neither.
                    if (null != equipItem && !equipItem.bAuthenticate)
                    {
                        unCollect = !equipItem.bIsOpenCollect;
                        if (!unCollect)
                        {
                            showAnito = true;
                        }
                    }
                    if (null != m_uiSpriteNoIdentify)
                    {
                        CommonDesigner.SetObjectVisable(m_uiSpriteNoIdentify.gameObject, showAnito);
                    }
                    CommonDesigner.SetObjectVisable(m_uiDissatisfyUseSwitch, unCollect);
                }
                else
                {
                    if (null != m_uiSpriteNoIdentify)
                    {
                        m_uiSpriteNoIdentify.gameObject.SetActive(false);
                    }
                    CommonDesigner.SetObjectVisable(m_uiDissatisfyUseSwitch, false);
                }
            }
            else
            {
                if (null != m_uiSpriteNoIdentify)
                {
                    m_uiSpriteNoIdentify.gameObject.SetActive(false);
                }
                CommonDesigner.SetObjectVisable(m_uiDissatisfyUseSwitch, false);
            }
        }
        #region 设置默认的东西，关闭gameobejct
        /// <summary>
        /// Hides the seven roots and arrows that the Setup branches may turn on; the labels inside
        /// them are only hidden, not cleared.
        /// </summary>
        private void SetItemDefalut()
        {
            if (null != m_traNomalItemRoot)
            {
                SetGameObjState(m_traNomalItemRoot.gameObject, false);
            }
            if (null != m_traEquipItemGsRoot)
            {
                SetGameObjState(m_traEquipItemGsRoot.gameObject, false);
            }
            if (null != m_traAntiqueItemPriceRoot)
            {
                SetGameObjState(m_traAntiqueItemPriceRoot.gameObject, false);
            }
            if (null != m_traUpArrow)
            {
                SetGameObjState(m_traUpArrow.gameObject, false);
            }
            if (null != m_traDownArrow)
            {
                SetGameObjState(m_traDownArrow.gameObject, false);
            }
            if (null != m_traIncompleteRoot)
            {
                SetGameObjState(m_traIncompleteRoot.gameObject, false);
            }
            if (null != m_traEightDiagramLevelRoot)
            {
                SetGameObjState(m_traEightDiagramLevelRoot.gameObject, false);
            }
        }
        /// <summary>
        /// SetActive that skips a null object without error.
        /// </summary>
        private void SetGameObjState(GameObject obj,bool IsTrue)
        {
            if (null != obj)
            {
                obj.SetActive(IsTrue);
            }
        }
        #endregion
    }
}
