/*
 * Shows one item in a multi-item reward reveal, driven by the caller one panel at a time. SetData
 * fills the icon, count, quality, corner mark, lock marker and effect from item config, starts the
 * first scale tween, and schedules a one-shot timer keyed on show_obj that raises AnimationFinish
 * after theSpace seconds. Change rebuilds the panel through SetData for the item named in
 * ChangeToID. PreSet resets the tweens and hides the panel; ReleaseItem does the same and also
 * cancels pending timers. Clicking the panel opens item tips for the current ItemID.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiGetMulit_ItemPanel : UiItemCommonPanelBase
    {
        [SerializeField]
        [Header("物品图片")]
        private UISprite the_Icon;

        [SerializeField]
        [Header("绑定标志")]
        private GameObject theLock_obj;

        [Header("物品数量")]
        [SerializeField]
        private UILabel theNum;

        [SerializeField]
        [Header("物品品质图片")]
        private UISprite the_Qulit_Icon;

        [Header("模板动画_先播放")]
        [SerializeField]
        private TweenScale thePanel_pos;

        [Header("模板动画_后播放")]
        [SerializeField]
        private TweenScale thePanel_Scale;

        [SerializeField]
        [Header("物品类型的角标")]
        private GameObject m_uiCornerMarkSwitch;

        [SerializeField]
        [Header("物品类型的角标")]
        private UILabel m_uiCornerText;

        [SerializeField]
        [Header("特效")]
        private GameObject m_uiEffect;

        [SerializeField]
        [Header("勋章独有的赛季icon")]
        private RenlabexUISprite medal_seaon_icon;

        /// <summary>
        /// Delay in seconds between SetData starting the reveal and AnimationFinish firing; the
        /// default is 0.2.
        /// </summary>
        [SerializeField]
        [Header("播放间隔")]
        private float theSpace = 0.2f;

        /// <summary>
        /// Passed by ref to both LoadUiEffect and RemoveUiEffect, so the two calls share state for
        /// the effect under m_uiEffect.
        /// </summary>
        private bool EffectKey;

        /// <summary>
        /// Item id from the last SetData; OnClickItem looks it up, so after Change it refers to the
        /// replacement item.
        /// </summary>
        private int ItemID;

        /// <summary>
        /// Private key for TimeCallBack, so ReleaseItem stops only the timers this panel started.
        /// </summary>
        private object show_obj = new object();

        /// <summary>
        /// Raised once by ShowNext when the reveal delay has passed; it may be left null.
        /// </summary>
        public Action AnimationFinish;

        public UiGetMulit_ItemLogic.TheItemInfo aItemInfo;

        /// <summary>
        /// Created on the first click and reused for later clicks.
        /// </summary>
        private UiItemTipsLogic m_aItemTipsLogic;

        /// <summary>
        /// Disables both tweens and restores unit scale before hiding, so the next SetData starts
        /// from full size rather than a half-finished tween.
        /// </summary>
        public void PreSet()
        {
            if (thePanel_pos != null)
            {
                thePanel_pos.enabled = false;
                thePanel_pos.transform.localScale = Vector3.one;
            }
            if (thePanel_Scale != null)
            {
                thePanel_Scale.enabled = false;
                thePanel_Scale.transform.localScale = Vector3.one;
            }
            base.gameObject.SetActive(false);
        }

        public override void Release()
        {
            aItemInfo = null;
            if (m_uiEffect != null)
            {
                RemoveUiEffect(91101131, m_uiEffect.transform, ref EffectKey);
            }
            base.Release();
        }

        /// <summary>
        /// Replaces aItemInfo, restarts the first tween from its beginning, and starts a new timer
        /// on every call, so AnimationFinish fires again for each call, including calls made by
        /// Change.
        /// </summary>
        public void SetData(UiGetMulit_ItemLogic.TheItemInfo _info)
        {
            aItemInfo = _info;
            if (thePanel_pos != null)
            {
                thePanel_pos.enabled = true;
            }
            if (thePanel_Scale != null)
            {
                thePanel_Scale.enabled = true;
            }
            if (thePanel_pos != null)
            {
                thePanel_pos.ResetToBeginning();
                thePanel_pos.PlayForward();
            }
            // One-shot timer: ShowNext runs once after theSpace seconds, whatever the tween's own
            // duration is.
            TimeCallBack.BeginForNormalCallBack(show_obj, theSpace, ShowNext, TimeCallBack.E_Style.E_Style_Once);
            // The label shows a value derived from the item id and num in Weight mode, not the raw
            // num, and formats it with GetOverCount.
            int itemUseNum = CGameMaster.Instance.MoudlePlay.GetItemStandardValue(E_WeightOrLevel.Weight, _info.ItemID, _info.num);
            SetUIlabel(theNum,(ToolsForUI.GetOverCount(itemUseNum)));
            ItemID = _info.ItemID;
            ItemBaseData aItemBaseData;
            // With no config entry for the id, the icon, quality, tag and corner mark keep their
            // earlier values; only the count, lock and effect are updated.
            if (AData<ItemBaseData>.Dict.TryGetValue(_info.ItemID, out aItemBaseData))
            {
                SetTag(aItemBaseData);
                SetUISprite(the_Icon, aItemBaseData.icon.SourcePath);
                SetQualityIcon(the_Qulit_Icon, aItemBaseData.quality);
                // Visibility comes from SetItemCornerMark's return value; the type 40 and 43
                // branches below can still force the mark visible.
                CommonDesigner.SetObjectVisable(m_uiCornerMarkSwitch, SetItemCornerMark(m_uiCornerText, aItemBaseData));
                
                if (aItemBaseData.type == 40)
                {
                    // para5 is read as a 1-based index: para5 = 3 reads element [2]. If the array
                    // is null or shorter than para5, medal_seaon stays 0.
                    int seaon_id = aItemBaseData.para5;
                    int medal_seaon = 0;
                    if (GameConfigData.Get().medal_seaon_icon != null && GameConfigData.Get().medal_seaon_icon.Length >= seaon_id)
                    {
                        medal_seaon = GameConfigData.Get().medal_seaon_icon[seaon_id - 1];
                    }
                    SetUISprite(medal_seaon_icon, medal_seaon);
                    if (medal_seaon_icon != null)
                    {
                        CTools.SetActive(medal_seaon_icon.gameObject, true);
                    }

                    // A positive ChangeToID replaces the corner text with a fixed string and
                    // forces the mark visible.
                    if (_info.ChangeToID > 0)
                    {
                        if (m_uiCornerText != null)
                        {
                            m_uiCornerText.text = CTools.GetTextByStrID(90099665);
                        }
                        CommonDesigner.SetObjectVisable(m_uiCornerMarkSwitch, true);
                    }
                }
                else if (aItemBaseData.type == 43)
                {
                    if (_info.ChangeToID > 0)
                    {
                        if (m_uiCornerText != null)
                        {
                            m_uiCornerText.text = CTools.GetTextByStrID(90099665);
                        }
                        CommonDesigner.SetObjectVisable(m_uiCornerMarkSwitch, true);
                    }
                    if (medal_seaon_icon != null)
                    {
                        CTools.SetActive(medal_seaon_icon.gameObject, false);
                    }
                }
                else
                {
                    // Hides a season icon that an earlier item of type 40 may have left visible on
                    // this panel.
                    if (medal_seaon_icon != null)
                    {
                        CTools.SetActive(medal_seaon_icon.gameObject, false);
                    }
                }
            }
            if (theLock_obj != null)
            {
                theLock_obj.SetActive(_info.isLock);
            }
            if (m_uiEffect != null)
            {
                // Change removes this effect before it calls SetData again, so each load is paired
                // with one removal.
                LoadUiEffect(91101131, m_uiEffect.transform, ref EffectKey);
            }
        }

        /// <summary>
        /// Needs a prior SetData so that aItemInfo is set. ChangeToID is 0 on the new info, so the
        /// replacement gets no conversion mark. The new quantity is the current template's sell
        /// value.
        /// </summary>
        public void Change()
        {
            UiGetMulit_ItemLogic.TheItemInfo info2 = new UiGetMulit_ItemLogic.TheItemInfo();
            info2.ItemID = aItemInfo.ChangeToID;
            info2.ChangeToID = 0;
            info2.num = aItemInfo.TempLate.sell;
            if (m_uiEffect != null)
            {
                RemoveUiEffect(91101131, m_uiEffect.transform, ref EffectKey);
            }
            SetData(info2);
        }

        private void ShowNext(object iTarget)
        {
            if (AnimationFinish != null)
            {
                AnimationFinish();
            }
        }

        public void ReleaseItem()
        {
            PreSet();
            // Cancels a pending ShowNext, so AnimationFinish does not fire for a panel that has
            // been hidden.
            TimeCallBack.StopAllSelf(show_obj);
        }

        private void SetUIlabel(UILabel m_label, string _msg)
        {
            if (m_label != null)
            {
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
            }
        }

        /// <summary>
        /// Unlike the overloads below, this one reads the table through its indexer instead of
        /// TryGetValue. Both the entry and its path must be non-null before the icon is set.
        /// </summary>
        private void SetUISprite(UISprite m_sprite, int sourceID)
        {
            if (m_sprite != null)
            {
                if (AData<SourceData>.Dict[sourceID] != null)
                {
                    if (AData<SourceData>.Dict[sourceID].SourcePath != null)
                    {
                        SetIcon(m_sprite, AData<SourceData>.Dict[sourceID].SourcePath);
                    }
                }
            }
        }

        private void SetUISprite(UISprite m_sprite, SourceData source)
        {
            if (m_sprite != null && source != null)
            {
                SetIcon(m_sprite, source.SourcePath);
            }
        }

        private void SetUISprite(UISprite m_sprite, string path)
        {
            if (m_sprite != null && path != null)
            {
                SetIcon(m_sprite, path);
            }
        }

        /// <summary>
        /// Sets the texture only when the source id exists in the table.
        /// </summary>
        private void SetUITexture(UITexture m_texture, int soureID)
        {
            SourceData aSourcData;
            if (AData<SourceData>.Dict.TryGetValue(soureID, out aSourcData))
            {
                SetTexture(m_texture, AData<SourceData>.Dict[soureID]);
            }
        }

        /// <summary>
        /// Does nothing when ItemID has no config entry.
        /// </summary>
        [BomberUiMethodEditor]
        private void OnClickItem()
        {
            ItemBaseData aItemBaseData;
            if (AData<ItemBaseData>.Dict.TryGetValue(ItemID, out aItemBaseData))
            {
                if (m_aItemTipsLogic == null)
                {
                    m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                }
                m_aItemTipsLogic.OpenWithItemData(aItemBaseData);
            }
        }
    }
}
