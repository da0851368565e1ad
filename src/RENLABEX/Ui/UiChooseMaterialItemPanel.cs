/*
 * Drives one selectable item cell in a material-choosing list: either SetData overload takes an
 * item, resets the authenticity sprite and hands the item to SetCustomItemInfo, which fills count,
 * level, strengthen, equipped, icon, name, quality and bind widgets according to the item's
 * runtime type. Both overloads then bind m_objClick so a tap stops any pending long press and
 * reports the item to the add callback, while a long press reports it to the view callback. The
 * owning list drives SetGray and SetToggle separately, and Release must run to drop the long-press
 * listener before the cell is recycled.
 */
using LitJson;
using System;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Ui;

using Game = RENLABEX.Game;
using Data = RENLABEX.Data;
using UI = RENLABEX.Ui;
using UnityEngine;
using LiteExtra;
/// <summary>
/// 材料图标
/// </summary>
namespace RENLABEX.Ui
{
    public class UiChooseMaterialItemPanel : UiItemCommonPanelBase
    {
        //防走格  挂在LEVEL节点上
        public GameObject m_objLevelObj = null;
        public UILabel m_aLevel = null;
        //防走格 挂在强化等级节点上
        public GameObject m_objStrengthen = null;
        public UILabel m_aStrengthenLevel = null;
        //穿戴
        public GameObject m_objEquiped = null;

        /// <summary>
        /// The remaining widgets are optional: every use is guarded by a null or Unity truthiness
        /// check, so a prefab may leave any of them unassigned.
        /// </summary>
        public RenlabexUISprite m_aIcon = null;
        public UILabel m_aNum = null;
        public UILabel m_aName = null;
        public RenlabexUISprite m_aQuality = null;

        public GameObject m_objClick = null;
        public GameObject m_objBind = null;
        public UIToggle m_aToggle = null;

        [SerializeField]
        [Tooltip("level挂点")]
        public Transform m_traLevelRoot;

        /// <summary>
        /// Hidden at the start of every SetData; shown again only by SetAntiqueComplete or a direct
        /// RefreshItemState call.
        /// </summary>
        [SerializeField]
        [Tooltip("真品赝品")]
        RenlabexUISprite m_uiSpriteAuthOrFake;

        public void SetData(UiItemBackpackTipsLogic.ItemCacheInfo aItemCache, System.Action<UiItemBackpackTipsLogic.ItemCacheInfo> callbackAddItem, System.Action<UiItemBackpackTipsLogic.ItemCacheInfo> callbackViewItem)
        {
            if (aItemCache == null)
            {
                return;
            }

            if (m_uiSpriteAuthOrFake != null)
            {
                m_uiSpriteAuthOrFake.gameObject.SetActive(false);
            }

            SetCustomItemInfo(aItemCache.m_aItemBase);

            // Runs after SetCustomItemInfo, so for this overload the label shows the cached
            // m_nItemCount instead of the item's own nCount.
            if (m_aNum != null)
            {
                m_aNum.gameObject.SetActive(aItemCache.m_aItemBase is Game.CNormalItemInfo);
                m_aNum.text = aItemCache.m_nItemCount.ToString();
            }

            // Stopping the long press first keeps a tap from also firing the view callback; a null
            // callbackAddItem makes the tap only cancel.
            UIEventListener.VoidDelegate clickDelegate = (GameObject a) => 
            {
                EndTimeCallBack();
                if (callbackAddItem != null)
                {
                    callbackAddItem(aItemCache);
                }
            };
            if (m_objClick)
            {
                ToolsForUI.AddLongPressEventListener(m_objClick, callbackViewItem, aItemCache, 0.5f);
                // UIEventListener.onClick is assigned, not added, so rebinding a reused cell
                // replaces the previous item's handler instead of stacking it.
                UIEventListener.Get(m_objClick).onClick = clickDelegate;
            }
        }

        public void SetData(Game.CItemBaseInfo aItemBase, System.Action<Game.CItemBaseInfo> callbackAddItem, System.Action<Game.CItemBaseInfo> callbackViewItem)
        {
            if (aItemBase == null)
            {
                return;
            }

            if (m_uiSpriteAuthOrFake != null)
            {
                m_uiSpriteAuthOrFake.gameObject.SetActive(false);
            }

            SetCustomItemInfo(aItemBase);

            UIEventListener.VoidDelegate clickDelegate = (GameObject a) =>
            {
                EndTimeCallBack();
                if (callbackAddItem != null)
                {
                    callbackAddItem(aItemBase);
                }
            };
            if (m_objClick)
            {
                // Same binding as the cache overload, but with 0.2 as the long-press argument
                // instead of 0.5.
                ToolsForUI.AddLongPressEventListener(m_objClick, callbackViewItem, aItemBase, 0.2f);
                UIEventListener.Get(m_objClick).onClick = clickDelegate;
            }
        }


        /// <summary>
        /// Does nothing when the item or its aModelData is null, leaving whatever the cell showed
        /// before.
        /// </summary>
        void SetCustomItemInfo(Game.CItemBaseInfo aItemBaseInfo)
        {
            if (aItemBaseInfo != null && aItemBaseInfo.aModelData != null)
            {
                if (m_aNum != null)
                {
                    // Only normal items carry a stack count; every other type hides the count
                    // label.
                    if (aItemBaseInfo is RENLABEX.Game.CNormalItemInfo)
                    {
                        m_aNum.gameObject.SetActive(true);
                        m_aNum.text = (aItemBaseInfo as RENLABEX.Game.CNormalItemInfo).nCount.ToString();
                    }
                    else
                    {
                        m_aNum.gameObject.SetActive(false);
                    }
                }

                if (aItemBaseInfo is RENLABEX.Game.CNormalItemInfo)
                {
                    if (m_traLevelRoot != null)
                    {
                        m_traLevelRoot.gameObject.SetActive(true);
                    }
                    if (m_objLevelObj)
                    {
                        // Example: item_level 0 hides the level node, though the label below is
                        // still set to "0".
                        m_objLevelObj.SetActive(
                            (aItemBaseInfo.aModelData.item_level > 0));
                    }
                    if (m_objStrengthen)
                    {
                        m_objStrengthen.SetActive(false);
                    }
                    if (m_aLevel != null)
                    {
                        m_aLevel.text = aItemBaseInfo.aModelData.item_level.ToString();
                    }
                    if (m_objEquiped)
                    {
                        m_objEquiped.SetActive(false);
                    }
                }
                else if (aItemBaseInfo is RENLABEX.Game.CEquipItemInfo)
                {
                    if (m_traLevelRoot != null)
                    {
                        m_traLevelRoot.gameObject.SetActive(true);
                    }
                    if (m_objLevelObj)
                    {
                        m_objLevelObj.SetActive(false);
                    }
                    if (m_objStrengthen)
                    {
                        m_objStrengthen.SetActive(false);
                    }

                    if (m_aStrengthenLevel)
                    {
                        m_aStrengthenLevel.text = (aItemBaseInfo as RENLABEX.Game.CEquipItemInfo).nStrengthenLevel.ToString();
                    }

                    if (m_objEquiped)
                    {
                        m_objEquiped.SetActive((aItemBaseInfo as RENLABEX.Game.CEquipItemInfo).bIsEquiped);
                    }
                }
                else if (aItemBaseInfo is RENLABEX.Game.CMountPartItemInfo)
                {
                    if (m_traLevelRoot != null)
                    {
                        m_traLevelRoot.gameObject.SetActive(false);
                    }
                }
                else if (aItemBaseInfo is RENLABEX.Game.CAntiqueItemInfo)
                {
                    if (m_traLevelRoot != null)
                    {
                        m_traLevelRoot.gameObject.SetActive(false);
                    }
                }

                SetIcon(m_aIcon, aItemBaseInfo.aModelData.icon);

                if (m_aName != null)
                {
                    if (aItemBaseInfo is RENLABEX.Game.CAntiqueItemInfo)
                    {
                        Game.CAntiqueItemInfo aAntiqueInfo = aItemBaseInfo as Game.CAntiqueItemInfo;
                        if (aAntiqueInfo != null)
                        {
                            // Authenticity display is refreshed here, so it only happens when the
                            // name label exists.
                            SetAntiqueComplete(aAntiqueInfo);
                        }
                        // An antique whose model has no name falls back to the instance's
                        // GetName(); otherwise the model name is cut to 20 with an ellipsis.
                        if (string.IsNullOrEmpty(aItemBaseInfo.aModelData.name))
                        {
                            if (aAntiqueInfo != null)
                            {
                                m_aName.text = aAntiqueInfo.GetName();
                            }
                        }
                        else
                        {
                            m_aName.text = ToolsForUI.GetTxtByWordMaxNum(aItemBaseInfo.aModelData.name, 20, "…", true);
                        }
                    }
                    else
                    {
                        // A null model name leaves the previous text in the label; otherwise the
                        // name is formatted by the instance's nQuality and cut to 30.
                        if (aItemBaseInfo.aModelData.name != null)
                        {
                            string itemName = TxtData.GetItemNameFormatedByChatItemQuality(aItemBaseInfo.nQuality, aItemBaseInfo.aModelData.name);

                            m_aName.text = ToolsForUI.GetTxtByWordMaxNum(itemName, 30, "…", true);
                        }
                    }
                }

                SetQualityIcon(m_aQuality, aItemBaseInfo.aModelData.quality);

                if (m_objBind)
                {
                    m_objBind.SetActive(aItemBaseInfo.bIsBind);
                }
            }
        }

        /// <summary>
        /// Treats an antique as complete only when VislbleDegressInfo exists and nComplateState is
        /// 0; only then is the real-or-fake sprite shown and filled from nRealOrFake.
        /// </summary>
        void SetAntiqueComplete(Game.CAntiqueItemInfo aAntiqueInfo)
        {
            if (m_uiSpriteAuthOrFake != null)
            {
                bool isComplete = (aAntiqueInfo.VislbleDegressInfo != null && aAntiqueInfo.VislbleDegressInfo.nComplateState == 0);

                if (isComplete)
                {
                    m_uiSpriteAuthOrFake.gameObject.SetActive(true);
                    RefreshItemState(aAntiqueInfo.nRealOrFake);
                }
                else
                {
                    m_uiSpriteAuthOrFake.gameObject.SetActive(false);
                }				
            }
        }

        public void SetGray(bool bIsGray)
        {
            if (m_aIcon)
            {
                m_aIcon.gray = bIsGray;
            }

            if (m_aQuality)
            {
                m_aQuality.gray = bIsGray;
            }
        }

        /// <summary>
        /// NGUI's UIToggle can refuse to switch off the last active member of a group while
        /// optionCanBeNone is false, so it is enabled just for this Set and restored afterwards.
        /// </summary>
        public void SetToggle(bool bIsChoose)
        {
            if (m_aToggle)
            {
                m_aToggle.optionCanBeNone = true;
                m_aToggle.Set(bIsChoose);
                m_aToggle.optionCanBeNone = false;
            }
        }

        void EndTimeCallBack()
        {
            if (m_objClick)
            {
                ToolsForUI.StopCurrLongPress(m_objClick);
            }
        }

        /// <summary>
        /// Maps the index to a SourceData id, looks it up in AData&lt;SourceData&gt;.Dict and
        /// applies it to the sprite when found.
        /// </summary>
        public void RefreshItemState(int nRealOrDFakeIndex)
        {
            if (m_uiSpriteAuthOrFake != null)
            {
                int ndefaultResourceId = 0;

                if (nRealOrDFakeIndex == 0)
                {
                    ndefaultResourceId = 0;
                }
                else if (nRealOrDFakeIndex == 1)
                {
                    ndefaultResourceId = 0;
                }
                SourceData aResourceData = null;
                AData<SourceData>.Dict.TryGetValue(ndefaultResourceId,out aResourceData);

                if (aResourceData != null)
                {
                    SetIcon(m_uiSpriteAuthOrFake, aResourceData);
                }
                // The sprite is shown even when the lookup fails, keeping whatever image it had.
                m_uiSpriteAuthOrFake.gameObject.SetActive(true);
            }
        }

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            // Clears the long-press state on m_objClick before the base release so a recycled cell
            // keeps no pending press from its previous item.
            if (m_objClick)
            {
                ToolsForUI.StopCurrLongPressAndClear(m_objClick);
            }
            base.Release();
        }
    }
}
