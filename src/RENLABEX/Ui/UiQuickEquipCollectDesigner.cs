/*
 * Shows a short pop-up for a collection suit: after the open animation it fills a table with one
 * panel per item of the current suit, highlights pending items one at a time, then closes and asks
 * the screen logic to open the next entry. Init caches the screen logic and the Animator, and
 * ShowFinished starts the chain. One timer object carries every delayed step, and each step calls
 * StopAllSelf on it before scheduling the next. Release clears the panels and stops the timer.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 装备收藏 装备养成套装合成功能 快速跳转
    /// </summary>
    public class UiQuickEquipCollectDesigner : NGUIDesignerBase
    {
        #region NGUI 编辑界面配置字段 ,起始位置
        
        /// <summary>
        /// title名称 Title name
        /// </summary>
        [SerializeField]
        [Tooltip("title名称")]
        private UILabel m_uiLabelTitleName = null;

        /// <summary>
        /// onClick打开装备养成套装合成主面板
        /// </summary>
        [SerializeField]
        [Header("点击事件")]
        private UITweener m_uiBtnOnClick = null;

        /// <summary>
        /// 套装Table
        /// </summary>
        [SerializeField]
        [Header("套装Table")]
        private UITable m_uiTable = null;

        /// <summary>
        /// 动画挂载点
        /// </summary>
        [SerializeField]
        [Header("动画挂点")]
        private Transform m_uiAnimationRoot = null;

        #endregion NGUI 编辑界面配置字段 ,结束位置

        /// <summary>
        /// 动画挂点动画
        /// </summary>
        private Animator m_uiAnimator;

        /// <summary>
        /// Cast from UiLogic in Init; every later step reads collection data and pending items
        /// through it, so Init has to run before ShowFinished.
        /// </summary>
        private UiEquipQuickCollectMainScreenLogic m_uiEquipQuickLogic;

        /// <summary>
        /// Item whose suit is on screen; PlayNewEffect matches pending items against its SuitID,
        /// and the jump handler passes that SuitID on.
        /// </summary>
        private CCollectionItem currCollectionItem;
        
        /// <summary>
        /// Panels created in SetUp, in the same order as the suit's CCollectionItemList; rebuilt on
        /// each SetUp and cleared in Release.
        /// </summary>
        private List<UiQuickEquipCollectPanel> m_quickEquipList;
        private string m_strAnimOpen = "Animation_Open";
        private string m_strAnimClose = "Animation_Close";
        /// <summary>
        /// A single timer reused for the whole open, highlight and close sequence.
        /// </summary>
        private TimeCallBack.Timer m_uiDelayTimer = new TimeCallBack.Timer();

        #region Start/Finish 生命周期
        public override void Init()
        {
            base.Init();
            if (this.UiLogic != null)
            {
                m_uiEquipQuickLogic = (UiEquipQuickCollectMainScreenLogic)this.UiLogic;
            }

            if (null != m_uiAnimationRoot)
            {
                // Without an Animator on the root, PlayUIAnimation does nothing.
                m_uiAnimator = m_uiAnimationRoot.GetComponent<Animator>();
            }
        }

        /// <summary>
        /// UI 显示
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();
            PlayUIAnimation(m_strAnimOpen);
            TimeCallBack.StopAllSelf(m_uiDelayTimer);
            // The table is built 1.5 s after the open animation starts.
            TimeCallBack.BeginForNormalCallBack(m_uiDelayTimer, 1.5f, (obj) =>
            {
                OnChangeEquip(m_uiEquipQuickLogic.aCollectionItem);
            });
        }

        // <summary>
        /// 播放UI动画
        /// </summary>
        /// <param name="strClipName"></param>
        public void PlayUIAnimation(string strClipName)
        {
            if (null == m_uiAnimator)
            {
                return;
            }
            m_uiAnimator.Play(strClipName);
        }

        /// <summary>
        /// UI 释放
        /// </summary>
        public override void Release()
        {
            // Panels are cleared while the logic reference is still set, because ClearPanelList
            // takes the logic as an argument.
            ToolsForUI.ClearPanelList(ref m_quickEquipList, m_uiEquipQuickLogic);
            TimeCallBack.StopAllSelf(m_uiDelayTimer);

            if (null != m_uiEquipQuickLogic)
            {
                m_uiEquipQuickLogic = null;
            }
            base.Release();
        }
        #endregion

        /// <summary>
        /// Ignores null, leaving the current item and the table as they were.
        /// </summary>
        private void OnChangeEquip(CCollectionItem cCollectionItem)
        {
            if (cCollectionItem != null)
            {
                currCollectionItem = cCollectionItem;
                this.SetUp(cCollectionItem);
            }

        }

        private void SetUp(CCollectionItem cCollectionItem)
        {
            ItemBaseData data = null;
            // The item's base data supplies the quality that colors the title; without it nothing
            // is built and no highlight runs.
            AData<ItemBaseData>.Dict.TryGetValue(cCollectionItem.CollectionData.collection_id, out data);
            if (null == data)
            {
                return;
            }
            //装备套装名称
            EquipSuitsetData suitData = null;
            // If the suit id has no entry, the title keeps its previous text but the table is
            // still built.
            if (AData<EquipSuitsetData>.Dict.TryGetValue(cCollectionItem.SuitID, out suitData))
            {
                if(m_uiLabelTitleName != null)
                    m_uiLabelTitleName.text = ToolsForUI.GetColorByQuality(data.quality, CTools.GetTextByStrID(suitData.suit_name));
            }

            // The table content comes from the logic's current suit rather than from
            // cCollectionItem.
            CCollectionSystemSuitItem suitInfo = m_uiEquipQuickLogic.GetCurSuitInfo();

            if (null != m_uiTable)
            {
                ToolsForUI.ClearPanelList(ref m_quickEquipList, m_uiEquipQuickLogic);
                // Creates one panel per suit item; the callback receives each panel with its index
                // idx into CCollectionItemList.
                ToolsForUI.AddPanelList(ref m_quickEquipList, m_uiEquipQuickLogic, suitInfo.CCollectionItemList.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_CollectWindow/Collect_MainShow_ItemModle.prefab", m_uiTable.transform, (item, idx) =>
                {
                    // A panel is drawn translucent when its item id is found in LtCollectionItems,
                    // the list PlayNewEffect searches, so pending items stay at 0.3 alpha until
                    // highlighted.
                    CCollectionItem acolItem = m_uiEquipQuickLogic.MoudlePlay.LogicCollectionSystem.LtCollectionItems.Find(item2 => item2.ItemId == suitInfo.CCollectionItemList[idx].ItemId);
                    item.UiLogic = m_uiEquipQuickLogic;
                    item.Init();
                    item.SetData(suitInfo.CCollectionItemList[idx], acolItem != null ? true : false);
                });
                // Lays out the table after all panels have been added.
                m_uiTable.Reposition();
            }
            PlayNewEffect();
        }

        /// <summary>
        /// Every 0.6 s takes the first item in LtCollectionItems with the current SuitID,
        /// highlights its panel and removes it through the logic; once none is found it waits 1.4
        /// s, plays the close animation, and 1.5 s later calls NormalCallBack.
        /// </summary>
        private void PlayNewEffect()
        {
            TimeCallBack.StopAllSelf(m_uiDelayTimer);
            // With two matching items: highlights at 0.6 s and 1.2 s, none found at 1.8 s, close
            // animation at 3.2 s, next entry at 4.7 s.
            TimeCallBack.BeginForNormalCallBack(m_uiDelayTimer, 0.6f, (obj) =>
            {
                CCollectionItem tempItem = m_uiEquipQuickLogic.MoudlePlay.LogicCollectionSystem.LtCollectionItems.Find(w =>  w.SuitID == currCollectionItem.SuitID);
                if (tempItem != null)
                {
                    // Matches by ItemId against each panel's m_itemData.
                    UiQuickEquipCollectPanel quickEquipItem = m_quickEquipList.Find(itemPanel => itemPanel.m_itemData.ItemId == tempItem.ItemId);
                    if (quickEquipItem != null)
                    {
                        quickEquipItem.PlayNewEffect();
                    }
                    // These run even when no panel matches, so the item leaves the pending list and
                    // the next item is still tried 0.6 s later.
                    m_uiEquipQuickLogic.RemoveCollectionItemInfo(tempItem);
                    PlayNewEffect();
                }
                else
                {
                    TimeCallBack.StopAllSelf(m_uiDelayTimer);
                    TimeCallBack.BeginForNormalCallBack(m_uiDelayTimer, 1.4f, (obj2) =>
                     {
                         PlayUIAnimation(m_strAnimClose);
                         TimeCallBack.StopAllSelf(m_uiDelayTimer);
                         TimeCallBack.BeginForNormalCallBack(m_uiDelayTimer, 1.5f, this.NormalCallBack);
                     });
                }
            });
        }

        /// <summary>
        /// 普通计时器回调。
        /// </summary>
        /// <param name="iTarget"></param>
        private void NormalCallBack(object iTarget)
        {
            // Ends the sequence: the timer is stopped before OpenNextEquipCollection is called.
            TimeCallBack.StopAllSelf(m_uiDelayTimer);
            if (null != m_uiEquipQuickLogic)
            {
                m_uiEquipQuickLogic.OpenNextEquipCollection();
            }
        }
        /// <summary>
        /// 跳转至装备收藏界面
        /// </summary>
        /// <param name="go"></param>
        private void OnClickJumpToEquipCollect(GameObject go)
        {
            if (null != m_uiEquipQuickLogic)
            {
                // Passes the SuitID of the item last set by OnChangeEquip.
                m_uiEquipQuickLogic.OnClickToOpenCollectScreen(currCollectionItem.SuitID);
            }
        }
    }

}
