/*
 * Keeps a queue of newly obtained items for the quick-use window and a separate list of antiques
 * for the antique window. Events from the play module feed both through VirtualAddItem: new items,
 * finished fly-to-bag effects, completed map changes and bag updates. Equipment is queued after a
 * gear-score comparison with what is worn, normal items stack per template and bind state, and
 * antiques are matched by uid. CloseQuickUse sets the flag read by isFinish, and most add paths
 * then keep queuing without opening a window. The next completed map change clears that flag and
 * reopens the first queued entries, and Release undoes what Create subscribed.
 */
using System.Collections.Generic;
using RENLABEX.Data;
namespace RENLABEX.Game
{ 
    public class CLogicQuickUse : CLogicBase
    {
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay ModulePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        /// <summary>
        /// Antiques waiting for the antique window. Element 0 is the one reopened after a map
        /// change, and OpenQuickAntiqueWindow stops adding once the list holds four.
        /// </summary>
        public List<CAntiqueItemInfo> ltAntiqueInfo = new List<CAntiqueItemInfo>();
        /// <summary>
        /// Queued items for the quick-use window, keyed by item info, with the quantity to show as
        /// the value. Entries are read by AllElement index, element 0 is the one reopened after a
        /// map change, and the add paths cap the size with popupstack_limit.
        /// </summary>
        public MELRATRADictionary<CItemBaseInfo, int> m_dicItemBaseInfo = new MELRATRADictionary<CItemBaseInfo, int>();
        /// <summary>
        /// Set by CloseQuickUse and read through isFinish; while true, the add paths still queue
        /// items but skip opening windows. Cleared by ChangeMapSuccess and Release.
        /// </summary>
        private bool key = false;
        public CLogicQuickUse(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override void Create()
        {
            base.Create();
            // Create starts from an empty item queue; the antique list is not cleared here.
            if (m_dicItemBaseInfo != null)
            {
                m_dicItemBaseInfo.Clear();
            }

            // Each handler is removed before it is added, so calling Create again does not
            // subscribe it twice and run it twice per event.
            m_iMoudlePlay.ItemLogic.EventNewItemBase -= OnNewItemBase;
            m_iMoudlePlay.ItemLogic.EventNewItemBase += OnNewItemBase;

            // This is a static event, so the subscription stays in place beyond this instance
            // until Release removes it.
            CEffectSprite.EventEffectSpritePlayOver -= OnEffectOver;
            CEffectSprite.EventEffectSpritePlayOver += OnEffectOver;

            m_iMoudlePlay.EventChangingMapFinish -= ChangeMapSuccess;
            m_iMoudlePlay.EventChangingMapFinish += ChangeMapSuccess;

            m_iMoudlePlay.ItemLogic.EventOnBagUpdate -= DeleteNormalItem;
            m_iMoudlePlay.ItemLogic.EventOnBagUpdate += DeleteNormalItem;
        }

        /// <summary>
        /// 切换地图成功关闭万物速览
        /// </summary>
        private void ChangeMapSuccess()
        {
            // A completed map change lifts the closed state set by CloseQuickUse, so queued
            // entries can be shown again.
            key = false;
            // In a world of type 6 both windows are closed and both queues dropped instead of
            // being reopened; CloseQuickUse sets the closed flag again right after the reset
            // above.
            if (m_iMoudlePlay.World != null && m_iMoudlePlay.World.DatWorldTemplate != null && m_iMoudlePlay.World.DatWorldTemplate.world_type == 6)
            {
                CloseQuickUse();
                ClearQuickUse();
                return;
            }
            // Only the first queued entry is reopened, with its stored count; the rest stay queued
            // behind it.
            if (!m_iMoudlePlay.UiQuickUseLogic.IsShowing && m_dicItemBaseInfo != null && m_dicItemBaseInfo.AllElement != null && m_dicItemBaseInfo.AllElement.Count > 0)
            {
                m_iMoudlePlay.UiQuickUseLogic.OpenLogic(m_dicItemBaseInfo.AllElement[0].key, m_dicItemBaseInfo.AllElement[0].value);
            }

            if (!m_iMoudlePlay.UiQuickAntiqueShowLogic.IsShowing && ltAntiqueInfo != null && ltAntiqueInfo.Count > 0)
            {
                CAntiqueItemInfo info = ltAntiqueInfo[0];
                m_iMoudlePlay.UiQuickAntiqueShowLogic.OpenQuickAntiqueWindow(info);
            }
        }



        /// <summary>
        /// 新获得装备进入万物速览的判断
        /// </summary>
        private void OnNewEquipItemInfo(CEquipItemInfo aEquipInfo)
        {
            // Null input is ignored, and nothing is queued until RoleInfo is available.
            if (aEquipInfo == null) return;
            if (m_iMoudlePlay.RoleInfo != null)
            {
                //评分过后     无论是否已开启万物速览都需要记录评分过后的信息
                if (aEquipInfo.eAuthenticateType == AuthenticateType.Complete || aEquipInfo.eAuthenticateType == AuthenticateType.None)
                {
                    // CanUp decides eligibility first; equipment it rejects is never compared by
                    // score.
                    if (!m_iMoudlePlay.ItemLogic.CanUp(aEquipInfo))
                        return;//不如身上装备OR只有一件的情况下  无法穿戴    武器例外

                    // Equipment whose template quickuse_type is not 1 is ignored in this branch.
                    if (aEquipInfo.aModelData.quickuse_type == 1)//评分后  记录保存评分
                    {
                        int count = 0;
                        CEquipItemInfo tmpEquipInfo = null;
                        CItemBaseCell[] aArray = m_iMoudlePlay.ItemLogic.Equipeds;
                        CEquipItemInfo tmpEquipInfo1 = null;
                        CEquipItemInfo tmpEquipInfo2 = null;
                        CEquipItemInfo tmpEquipInfo3 = null;
                        // Scans the equipped cells for items of the same subtype. For subtypes 7
                        // and 8 the first match goes to tmpEquipInfo1 and any later one to
                        // tmpEquipInfo2; for other subtypes tmpEquipInfo3 ends up holding the last
                        // match.
                        foreach (var item in aArray)
                        {
                            tmpEquipInfo = item == null ? null : item.Meta as CEquipItemInfo;
                            if (tmpEquipInfo != null && aEquipInfo.aModelData.subtype == tmpEquipInfo.aModelData.subtype)
                            {

                                if (aEquipInfo.aModelData.subtype == 7 || aEquipInfo.aModelData.subtype == 8)
                                {
                                    count += 1;
                                    if (count == 1)
                                    {
                                        tmpEquipInfo1 = tmpEquipInfo;
                                    }
                                    else
                                    {
                                        tmpEquipInfo2 = tmpEquipInfo;
                                    }
                                    //两件武器时 只有两种情况  原有两件武器 此时替换评分高的那一件   只有一件的情况为放入身上的一件武器

                                }
                                else
                                {
                                    tmpEquipInfo3 = tmpEquipInfo;
                                }
                            }
                        }
                        //两武器比较
                        if (count == 2)
                        {

                            // With two of that subtype equipped, the new item qualifies if it
                            // beats either one. Example: worn scores 100 and 200 with a new score
                            // of 150; 150 is higher than 100, so it is queued.
                            if (aEquipInfo.nGSValue > tmpEquipInfo1.nGSValue || aEquipInfo.nGSValue > tmpEquipInfo2.nGSValue)
                            {
                                SaveQuickUseInfo(aEquipInfo);
                            }
                        }
                        //如果为武器条件限定
                        if (aEquipInfo.aModelData.subtype == 7 || aEquipInfo.aModelData.subtype == 8)
                        {
                            // Fewer than two of this subtype equipped leaves a free slot, so the
                            // new item is queued without a score check.
                            if (tmpEquipInfo1 == null || tmpEquipInfo2 == null)
                            {
                                SaveQuickUseInfo(aEquipInfo);
                            }
                        }
                        // For other subtypes a worn item must be outscored strictly: a worn 300
                        // and a new 300 does not qualify.
                        if (tmpEquipInfo3 != null)
                        {
                            if (aEquipInfo.nGSValue > tmpEquipInfo3.nGSValue)
                            {
                                SaveQuickUseInfo(aEquipInfo);
                            }
                        }
                        else
                        {
                            //身上未穿戴此装备且不为武器
                            if (aEquipInfo.aModelData.subtype == 7 || aEquipInfo.aModelData.subtype == 8 )
                                return;
                            // Subtypes 7 and 8 never set tmpEquipInfo3, so they always reach this
                            // branch and leave at the return above; whether they were queued was
                            // decided by the checks before it.
                            SaveQuickUseInfo(aEquipInfo);
                        }
                    }
                }

                else if (aEquipInfo.eAuthenticateType == AuthenticateType.Norm)//无评分状态     只有开启万物速览时才能记录评分状态信息，确保更新的时候判断穿戴逻辑正常进行
                {
                    // Unscored equipment skips the worn-item comparison and only needs
                    // CanFastAppraisal to pass.
                    if (!m_iMoudlePlay.ItemLogic.CanFastAppraisal(aEquipInfo))
                        return;//以非直接装备逻辑为主要条件

                    SaveQuickUseInfo(aEquipInfo);
                }
            }
        }

        /// <summary>
        /// Queues equipment, keeping at most one entry per subtype. When the queue already holds
        /// popupstack_limit entries nothing happens, even if the new item would beat a queued one
        /// of the same subtype.
        /// </summary>
        private void SaveQuickUseInfo(CEquipItemInfo aEquipInfo)
        {
            CEquipItemInfo oldEquip = null;
            if (m_dicItemBaseInfo.AllElement.Count < GameConfigData.Get().popupstack_limit)
            {
                if (m_dicItemBaseInfo.AllElement.Count == 0) //值为0时直接添加
                {
                    m_dicItemBaseInfo.Add(aEquipInfo, 1);
                    // With the closed flag set, the item stays queued and no window opens.
                    if (isFinish()) return;
                    m_iMoudlePlay.UiQuickUseLogic.OpenLogic(aEquipInfo, 1);
                }
                else
                {
                    // If several entries share the subtype, the last one in order becomes
                    // oldEquip. Entries of every item type are compared by subtype here.
                    for (int i = 0; i < m_dicItemBaseInfo.AllElement.Count; i++)
                    {
                        if (m_dicItemBaseInfo.AllElement[i] != null &&
                            aEquipInfo.aModelData.subtype == m_dicItemBaseInfo.AllElement[i].key.aModelData.subtype)
                        {
                            oldEquip = m_dicItemBaseInfo.AllElement[i].key as CEquipItemInfo;
                        }
                    }
                    if (oldEquip != null)
                    {
                        // Replacement needs a strictly higher score; otherwise the new item is
                        // dropped and the queue is left as it was.
                        if (aEquipInfo.nGSValue > oldEquip.nGSValue)
                        {
                            //替换掉原拥有的装备
                            m_dicItemBaseInfo.Remove(oldEquip);
                            m_dicItemBaseInfo.Add(aEquipInfo, 1);
                            if (isFinish()) return;
                            // The window is reopened only when the replaced entry was the sole one
                            // in the queue, so the showing entry switches to the better item.
                            if (m_dicItemBaseInfo.AllElement.Count == 1)
                            {
                                m_iMoudlePlay.UiQuickUseLogic.OpenLogic(aEquipInfo, 1);
                            }

                        }
                        return;
                    }
                    else//子集中不存在此类型的装备  添加
                    {
                        // While closed, the entry is queued without touching the UI.
                        if (isFinish())
                        {
                            m_dicItemBaseInfo.Add(aEquipInfo, 1);
                            return;
                        }
                        m_dicItemBaseInfo.Add(aEquipInfo, 1);
                        if (m_dicItemBaseInfo.AllElement.Count == 1)
                        {
                            m_iMoudlePlay.UiQuickUseLogic.OpenLogic(aEquipInfo, 1);
                        }
                    }

                }
            }

        }
        /// <summary>
        /// /删除使用或者添加的数据
        /// </summary>
        public void RemoveQuickUse(CItemBaseInfo info)
        {
            m_dicItemBaseInfo.Remove(info);
        }

        public void RemoveQuickAntique(CAntiqueItemInfo info)
        {
            ltAntiqueInfo.Remove(info);
        }

        /// <summary>
        /// Stacks normal items by template id and bind state, so a second pickup of the same kind
        /// adds to the existing count instead of adding an entry.
        /// </summary>
        private void OnNewNormalItemInfo(CNormalItemInfo aNormalInfo, int count)
        {
            CNormalItemInfo oldNormal = null;
            if (aNormalInfo != null && aNormalInfo.aModelData != null && aNormalInfo.aModelData.quickuse_type == 1)
            {
                // elementCount is taken before any add, so the limit check below compares the size
                // before this item.
                int elementCount = m_dicItemBaseInfo.AllElement.Count;
                for (int i = 0; i < elementCount; i++)
                {
                    CNormalItemInfo tmpInfo = m_dicItemBaseInfo.AllElement[i].key as CNormalItemInfo;
                    if (tmpInfo != null && tmpInfo.aModelData != null)
                    {
                        // Bound and unbound copies of the same template are kept as separate
                        // entries.
                        if (aNormalInfo.aModelData.iId == tmpInfo.aModelData.iId && aNormalInfo.bIsBind == tmpInfo.bIsBind)
                        {
                            oldNormal = tmpInfo;
                            break;
                        }
                    }
                }
                if (oldNormal == null)
                {
                    // A new kind is dropped when the queue is full. Adding to the count of an
                    // existing entry has no limit check.
                    if (elementCount >= GameConfigData.Get().popupstack_limit)
                        return;
                    if (isFinish())
                    {
                        m_dicItemBaseInfo.Add(aNormalInfo, count);
                        return;
                    }
                    m_dicItemBaseInfo.Add(aNormalInfo, count);
                    // The window opens only when this item is the single entry; otherwise it waits
                    // behind those already queued.
                    if (m_dicItemBaseInfo.AllElement.Count == 1)
                    {
                        m_iMoudlePlay.UiQuickUseLogic.OpenLogic(aNormalInfo, count);
                    }
                }
                else
                {
                    // Only the dictionary value is increased; the item's own nCount is the bag
                    // quantity and already includes the pickup.
                    m_dicItemBaseInfo[oldNormal] += count;

                    if (isFinish()) return;

                    // If the window is currently showing this same kind, it is reopened with the
                    // new total. Example: 3 are queued and 2 more are picked up, so the value
                    // becomes 5 and the window shows 5.
                    if (m_iMoudlePlay.UiQuickUseLogic.IsShowing)
                    {
                        CItemBaseInfo tmpInfo = m_iMoudlePlay.UiQuickUseLogic.ItemInfo;
                        if (tmpInfo != null && tmpInfo.aModelData != null)
                        {
                            if (tmpInfo.aModelData.iId == oldNormal.aModelData.iId && tmpInfo.bIsBind == oldNormal.bIsBind)
                            {
                                m_iMoudlePlay.UiQuickUseLogic.OpenLogic(oldNormal, m_dicItemBaseInfo[oldNormal]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True from CloseQuickUse until the next completed map change or Release.
        /// </summary>
        public bool isFinish() { return key; }



        /// <summary>
        /// 飞入背包特效
        /// </summary>
        private void OnEffectOver(CEffectSprite iEffect)
        {
            // Effects without item template data are ignored.
            if (iEffect.TargetItemTemplateData == null)
                return;
            //拍卖行跳转地图收起移动版万物速览
            if (m_iMoudlePlay.World != null && m_iMoudlePlay.World.DatWorldTemplate != null && m_iMoudlePlay.World.DatWorldTemplate.world_type == 6)
            {
                CloseQuickUse();
                ClearQuickUse();
                return;
            }
            // Unlike the other add paths, nothing is queued here while closed.
            if (isFinish()) return;
            // A non-empty EquipId marks a unique item. Template type 14 goes to the antique
            // branch, matched by template id against every antique held; other items are matched
            // by uid against all equipment.
            if (!string.IsNullOrEmpty(iEffect.EquipId))
            {
                if (iEffect.TargetItemTemplateData.type == 14)//古董区分
                {
                    // Every held antique with the matching template id is passed on, so several
                    // copies can each be offered.
                    List<CItemBaseInfo> tmpAllAntiqueList = m_iMoudlePlay.ItemLogic.AntiqueList;
                    for (int i = 0; i < tmpAllAntiqueList.Count; i++)
                    {
                        if (tmpAllAntiqueList[i] != null
                            && tmpAllAntiqueList[i] != null
                            && tmpAllAntiqueList[i].nModelId == iEffect.TargetItemTemplateData.iId)
                        {
                            VirtualAddItem(tmpAllAntiqueList[i]);
                        }
                    }
                    return;
                }
                //使用已经掉落的物品进入状态时被拾取的物品
                CItemBaseCell[] tmparray = m_iMoudlePlay.ItemLogic.GetAllEquip();
                for (int i = 0; i < tmparray.Length; i++)
                {
                    if (tmparray[i] != null && tmparray[i].Meta != null)
                    {
                        CEquipItemInfo tmp = tmparray[i].Meta as CEquipItemInfo;
                        if (tmp != null && tmp.strUid == iEffect.EquipId)
                        {
                            VirtualAddItem(tmp);
                        }
                    }
                }
            }
            else
            {
                // Without an EquipId, every normal cell holding the template is queued with the
                // default count of 1.
                if (iEffect.TargetItemTemplateData != null)
                {
                    List<CItemBaseCell> tmparray = m_iMoudlePlay.ItemLogic.GetAllNormalItem();
                    for (int i = 0; i < tmparray.Count; i++)
                    {
                        if (tmparray[i] != null && tmparray[i].Meta != null
                            && tmparray[i].Meta.nModelId == iEffect.TargetItemTemplateData.iId)
                        {
                            VirtualAddItem(tmparray[i].Meta);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 关闭万物速览时调用
        /// </summary>
        public void CloseQuickUse()
        {

            // Closing both windows and then setting the flag makes later pickups queue without
            // opening a window.
            if (m_iMoudlePlay.UiQuickAntiqueShowLogic.IsShowing)
            {
                m_iMoudlePlay.UiQuickAntiqueShowLogic.Close();
            }

            if (m_iMoudlePlay.UiQuickUseLogic.IsShowing)
            {
                m_iMoudlePlay.UiQuickUseLogic.Close();
            }
            key = true;
        }

        private void ClearQuickUse()
        {
            // Empties both queues; in worlds of type 6 it is called together with CloseQuickUse.
            if (ltAntiqueInfo != null)
            {
                ltAntiqueInfo.Clear();
            }
            if (m_dicItemBaseInfo != null)
            {
                m_dicItemBaseInfo.Clear();
            }
        }

        /// <summary>
        /// Routes an item by its reported type: equipment and normal items go to their queue logic,
        /// and antiques go to the antique list unless they arrived as mail items. count is used
        /// only for normal items.
        /// </summary>
        private void VirtualAddItem(CItemBaseInfo aInfo, int count = 1, CLogicItem.EEquipAddType eAddType = CLogicItem.EEquipAddType.None)
        {
            if (aInfo == null) return;

            if (aInfo.GetItemType() == ItemType.Equip)
            {
                CEquipItemInfo itemInfo = (CEquipItemInfo)aInfo;
                OnNewEquipItemInfo(itemInfo);
            }
            else if (aInfo.GetItemType() == ItemType.Normal)
            {
                CNormalItemInfo itemInfo = (CNormalItemInfo)aInfo;
                OnNewNormalItemInfo(itemInfo, count);
            }
            else if (aInfo.GetItemType() == ItemType.Antique && eAddType != CLogicItem.EEquipAddType.MailItem)
            {
                OpenQuickAntiqueWindow(aInfo);
            }
        }

        /// <summary>
        /// Queues an antique in the shared item dictionary, one entry per template id. The limit
        /// check uses &lt;=, so this path still accepts an add when the queue already holds
        /// popupstack_limit entries.
        /// </summary>
        private void OpenNewAntiqueInfo(CAntiqueItemInfo aAntiqueItemInfo)
        {
            CAntiqueItemInfo oldAntiqueInfo = null;
            if (aAntiqueItemInfo != null)
            {
                if (m_dicItemBaseInfo.AllElement.Count <= GameConfigData.Get().popupstack_limit)
                {
                    //设定条件
                    for (int i = 0; i < m_dicItemBaseInfo.AllElement.Count; i++)
                    {
                        if (m_dicItemBaseInfo.AllElement[i] != null
                            && aAntiqueItemInfo.aModelData.iId == m_dicItemBaseInfo.AllElement[i].key.aModelData.iId)
                        {
                            oldAntiqueInfo = m_dicItemBaseInfo.AllElement[i].key as CAntiqueItemInfo;
                        }
                    }
                    // An existing entry for the template is removed and added back with count 1;
                    // the incoming instance is not stored.
                    if (oldAntiqueInfo != null)
                    {
                        m_dicItemBaseInfo.Remove(oldAntiqueInfo);
                        m_dicItemBaseInfo.Add(oldAntiqueInfo, 1);
                    }
                    else
                    {
                        if (isFinish())
                        {
                            m_dicItemBaseInfo.Add(aAntiqueItemInfo, 1);
                            return;
                        }
                        // The window is opened before the add, while the queue is still empty, so
                        // this antique becomes the showing entry.
                        if (m_dicItemBaseInfo.AllElement.Count == 0)
                        {
                            m_iMoudlePlay.UiQuickUseLogic.OpenLogic(aAntiqueItemInfo, 1);
                        }
                        m_dicItemBaseInfo.Add(aAntiqueItemInfo, 1);
                    }
                }
            }
        }

        /// <summary>
        /// 删除穿戴或者刷新不可用时从集合删除
        /// </summary>
        private void DeleteNormalItem(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            // Only cell deletions can invalidate queued entries; other bag updates are ignored.
            if (eType == E_BagUpdateType.CellDel)
            {
                if (m_dicItemBaseInfo != null && m_dicItemBaseInfo.AllElement.Count > 0)
                {
                    CItemBaseInfo info = null;
                    bool isXiuXian = bagInfo.BagType == 2;
                    for (int i = 0; i < m_dicItemBaseInfo.AllElement.Count; i++)
                    {
                        info = m_dicItemBaseInfo.AllElement[i].key;
                        // Only entries whose template belongs to the updated bag are checked.
                        if (info != null && info.aModelData != null && info.aModelData.bag_type == bagInfo.BagType)
                        {
                            // Bag type 2 is checked by the entry's uid, so removing that exact
                            // item drops it. Other bags are checked by template id, so the entry
                            // stays while any item of that template remains.
                            if (isXiuXian)
                            {
                                if (bagInfo.GetByStrId(info.strUid) == null)
                                {
                                    // Removal goes through the UI logic, which also removes the
                                    // entry from this dictionary, so the index steps back.
                                    m_iMoudlePlay.UiQuickUseLogic.RemoveQuickInfo(info);
                                    i--;
                                }

                            }
                            else
                            {
                                if (!bagInfo.HaveItem(info.nModelId))
                                {
                                    m_iMoudlePlay.UiQuickUseLogic.RemoveQuickInfo(info);
                                    i--;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 拾取时候的处理
        /// </summary>
        private void OnNewItemBase(CItemBaseInfo aItem, bool bIsDrop, int count, CLogicItem.EEquipAddType eAddType)
        {

            //拍卖行跳转地图收起移动版万物速览
            if (m_iMoudlePlay.World != null && m_iMoudlePlay.World.DatWorldTemplate != null && m_iMoudlePlay.World.DatWorldTemplate.world_type == 6)
            {
                // Worlds of type 6 drop the whole quick-use state instead of queuing the new item.
                CloseQuickUse();
                ClearQuickUse();
                return;
            }
            // For dropped items, a matching CDropItemSprite still in the world stops the item from
            // being queued here. Normal items and antiques match by template id, equipment by uid.
            if (bIsDrop)
            {
                if (m_iMoudlePlay != null && m_iMoudlePlay.World != null && m_iMoudlePlay.World.SpriteList != null)
                {
                    CNormalItemInfo itemInfoforN = aItem as CNormalItemInfo;
                    CEquipItemInfo itemInfoforE = aItem as CEquipItemInfo;
                    CAntiqueItemInfo itemInfoforA = aItem as CAntiqueItemInfo;
                    CDropItemSprite dropSprite = null;
                    for (int i = 0; i < m_iMoudlePlay.World.SpriteList.Count; i++)
                    {
                        if (m_iMoudlePlay.World.SpriteList[i] != null && m_iMoudlePlay.World.SpriteList[i] is CDropItemSprite)
                        {
                            dropSprite = m_iMoudlePlay.World.SpriteList[i] as CDropItemSprite;
                            if (itemInfoforN != null)
                            {
                                if (dropSprite.TemplateData != null && dropSprite.TemplateData.iId == itemInfoforN.nModelId)
                                {
                                    return;
                                }
                            }

                            else if (itemInfoforE != null)
                            {
                                if (dropSprite.EquipId == itemInfoforE.strUid)
                                {
                                    return;
                                }

                            }

                            else if (itemInfoforA != null)
                            {
                                if (dropSprite.TemplateData != null && dropSprite.TemplateData.iId == itemInfoforA.nModelId)
                                {
                                    return;
                                }
                            }
                        }
                    }
                }

            }
            // count and eAddType are passed through; eAddType decides whether an antique reaches
            // the antique list.
            VirtualAddItem(aItem, count, eAddType);
        }

        /// <summary>
        /// 新增古董进入万物速览
        /// </summary>
        private void OpenQuickAntiqueWindow(CItemBaseInfo aInfo)
        {

            // Looks for the held antique whose uid equals the incoming one. Only quality 3 or
            // above qualifies, and the search stops at the first uid match.
            CItemBaseCell[] tmpAllAntiqueList = m_iMoudlePlay.ItemLogic.GetAllAntique();
            for (int i = 0; i < tmpAllAntiqueList.Length; i++)
            {
                if (tmpAllAntiqueList[i] != null && tmpAllAntiqueList[i].Meta != null)
                {
                    CAntiqueItemInfo tmpAntiqueItemInfo = tmpAllAntiqueList[i].Meta as CAntiqueItemInfo;
                    if (tmpAntiqueItemInfo != null && aInfo.aModelData != null && aInfo.aModelData.quality>=3)
                    {
                        if (tmpAntiqueItemInfo.strUid == aInfo.strUid)//条件为评分后的U自己的物品
                        {
                            // Duplicates are skipped, and the list stops accepting once it holds
                            // more than three. With 3 held a fourth is added; with 4 held a fifth
                            // is ignored.
                            if (ltAntiqueInfo.Contains(tmpAntiqueItemInfo))
                            {
                                break;
                            }
                            if (ltAntiqueInfo.Count > 3)
                            {
                                break;
                            }
                            // Only the first antique in the list opens the window, and not while
                            // closed; later ones wait in the list.
                            if (ltAntiqueInfo.Count == 0)
                            {
                                ltAntiqueInfo.Add(tmpAntiqueItemInfo);
                                if (isFinish()) return;
                                m_iMoudlePlay.UiQuickAntiqueShowLogic.OpenQuickAntiqueWindow(tmpAntiqueItemInfo);
                            }
                            else
                            {
                                ltAntiqueInfo.Add(tmpAntiqueItemInfo);
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            base.Release();

            // Release clears both queues and the closed flag, then detaches the handlers Create
            // attached.
            if (ltAntiqueInfo != null)
            {
                ltAntiqueInfo.Clear();
            }
            key = false;
            if (m_dicItemBaseInfo != null)
            {
                m_dicItemBaseInfo.Clear();
            }
            if (m_iMoudlePlay != null)
            {
                if (m_iMoudlePlay.ItemLogic != null)
                {
                    m_iMoudlePlay.ItemLogic.EventNewItemBase -= OnNewItemBase;
                    m_iMoudlePlay.ItemLogic.EventOnBagUpdate -= DeleteNormalItem;
                }
                m_iMoudlePlay.EventChangingMapFinish -= ChangeMapSuccess;
                // Assigning null drops every subscriber of this UI event, not only ones added
                // here.
                m_iMoudlePlay.UiQuickUseLogic.EventItemInfoChange = null;
            }
            // Removing the static subscription stops the static event from holding this instance
            // and calling it after release.
            CEffectSprite.EventEffectSpritePlayOver -= OnEffectOver;

        }


    }
}
