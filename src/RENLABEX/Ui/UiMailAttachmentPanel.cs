/*
 * Shows one mail attachment in an item slot. Each Set overload takes one item-info type and stores
 * it as the current item. It fills the icon and quality sprite from the item's model data, sets or
 * clears the count label, sets the level label's visibility, and ends with SetTag on the model
 * data. Init must run first so a click can reach the logic, and a click passes the stored item to
 * OpenItemDetail. Release clears both stored references and stops the timer callbacks registered
 * for this panel.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Ui;
using RENLABEX.Data;
using RENLABEX.Game;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 太匆忙了，写的没有复用...
    /// </summary>
    [BomberUiPanelEditor]
    public class UiMailAttachmentPanel : UiItemCommonPanelBase
    {
        [SerializeField]
        private UISprite m_sprItemIcon = null;
        [SerializeField]
        private UISprite m_sprItemQuality = null;
        [SerializeField]
        private UILabel m_ItemCount = null;

    #region 新增

        [Header("新增")]
        [SerializeField]
        [Tooltip("真品赝品 的父挂点")]
        private GameObject m_uiSpriteRealOrFakeRoot;
        [SerializeField]
        [Tooltip("真品赝品的文字")]
        private UILabel m_uiLabelRealOrFakeText;

        [SerializeField]
        [Tooltip("突破等级")]
        private UILabel m_uiEquipBreakThroughLevel;
    #endregion
        /// <summary>
        /// Holds the last item given to any Set overload. It is null before the first call and
        /// after Release, and OnClickMe does nothing while it is null.
        /// </summary>
        private CItemBaseInfo m_itemBaseInfo = null;
        /// <summary>
        /// Set only by Init. OnClickMe uses it to open the item detail view.
        /// </summary>
        private UiFriendMainLogic m_iUiLogic;

        public void Init(UiFriendMainLogic _iLogic)
        {
            base.Init();
            m_iUiLogic = _iLogic;
            // The root starts hidden. Only the antique overload changes its visibility; every
            // other overload leaves it as it was.
            CommonDesigner.SetObjectVisable(m_uiSpriteRealOrFakeRoot, false);
        }
        public override void Release()
        {
            m_itemBaseInfo = null;
            m_iUiLogic = null;

            // Stops any TimeCallBack callbacks tied to this instance before the base release runs.
            TimeCallBack.StopAllSelf(this);

            base.Release();
        }
        public void SetItemInfo(CNormalItemInfo _Info)
        {
            // A null argument returns at once, so the panel keeps the previous item's display and
            // stored info.
            if (_Info == null)
            {
                return;
            }
            m_itemBaseInfo = _Info;
            //图标
            SetIcon(m_sprItemIcon, m_itemBaseInfo.aModelData.icon.iId);
            //品级
            SetQualityIcon(m_sprItemQuality, m_itemBaseInfo.aModelData.quality);

            //数量
            Set(m_ItemCount, ToolsForUI.GetOverCount(_Info.nCount));
            // Only the equip overload can show this label, so every other overload hides it.
            CommonDesigner.SetObjectVisable(m_uiEquipBreakThroughLevel, false);

            SetTag(m_itemBaseInfo.aModelData);
        }

        public void SetEquipInfo(CEquipItemInfo _Info)
        {
            if (_Info == null)
            {
                return;
            }
            m_itemBaseInfo = _Info;
            //图标
            SetIcon(m_sprItemIcon, m_itemBaseInfo.aModelData.icon.iId);
            //品级
            SetQualityIcon(m_sprItemQuality, m_itemBaseInfo.aModelData.quality);

            CommonDesigner.SetObjectVisable(m_uiEquipBreakThroughLevel, false);
            // The field was just assigned from _Info, so this cast gives back the same
            // CEquipItemInfo.
            CEquipItemInfo _InfoTemp = m_itemBaseInfo as CEquipItemInfo;
            if (_InfoTemp != null && m_uiEquipBreakThroughLevel != null)
            {
                // A level above zero shows as a plus sign and the number, so nDevourLevel 3 gives
                // "+3". Zero or a negative level keeps the label hidden.
                if (_InfoTemp.nDevourLevel > 0)
                {
                    m_uiEquipBreakThroughLevel.text = "+" + _InfoTemp.nDevourLevel;
                    CommonDesigner.SetObjectVisable(m_uiEquipBreakThroughLevel, true);
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_uiEquipBreakThroughLevel, false);
                }
            }

            //数量
            Set(m_ItemCount, string.Empty);

            SetTag(m_itemBaseInfo.aModelData);
        }

        public void SetEquipInfo(CAntiqueItemInfo _Info)
        {
            if (_Info == null)
            {
                return;
            }
            m_itemBaseInfo = _Info;
            //图标
            SetIcon(m_sprItemIcon, m_itemBaseInfo.aModelData.icon.iId);
            //品级
            SetQualityIcon(m_sprItemQuality, m_itemBaseInfo.aModelData.quality);

            //数量
            Set(m_ItemCount, string.Empty);

            CommonDesigner.SetObjectVisable(m_uiEquipBreakThroughLevel, false);
            if (_Info != null)
            {
                CAntiqueItemInfo _AInfo = _Info as CAntiqueItemInfo;
                //是否是已经鉴定过
                bool bIsComplate = _AInfo.VislbleDegressInfo != null && 0 == _AInfo.VislbleDegressInfo.nComplateState;
                if (null != m_uiSpriteRealOrFakeRoot)
                {
                    CommonDesigner.SetObjectVisable(m_uiSpriteRealOrFakeRoot, bIsComplate);
                }
                if (bIsComplate && m_uiLabelRealOrFakeText != null)
                {
                    // The text id depends on nRealOrFake: 0 picks 90098352 and any other value
                    // picks 90098353. When the item is not complete, the label text is not
                    // touched, but its root is hidden.
                    m_uiLabelRealOrFakeText.text = CTools.GetTextByStrID(_AInfo.nRealOrFake == 0 ? 90098352 : 90098353);
                }

                SetTag(m_itemBaseInfo.aModelData);
            }
        }

        public void SetEquipInfo(CMountPartItemInfo _Info)
        {
            if (_Info == null)
            {
                return;
            }
            m_itemBaseInfo = _Info;
            //图标
            SetIcon(m_sprItemIcon, m_itemBaseInfo.aModelData.icon.iId);
            //品级
            SetQualityIcon(m_sprItemQuality, m_itemBaseInfo.aModelData.quality);

            //数量
            Set(m_ItemCount, string.Empty);
            CommonDesigner.SetObjectVisable(m_uiEquipBreakThroughLevel, false);

            SetTag(m_itemBaseInfo.aModelData);
        }

        public void SetEquipInfo(CMountSpiritStonePartItemInfo _Info)
        {
            if (_Info == null)
            {
                return;
            }
            m_itemBaseInfo = _Info;
            //图标
            SetIcon(m_sprItemIcon, m_itemBaseInfo.aModelData.icon.iId);
            //品级
            SetQualityIcon(m_sprItemQuality, m_itemBaseInfo.aModelData.quality);

            //数量
            Set(m_ItemCount, string.Empty);
            CommonDesigner.SetObjectVisable(m_uiEquipBreakThroughLevel, false);

            SetTag(m_itemBaseInfo.aModelData);
        }

        public void SetEightDiagramInfo(CEightDiagramEquipInfo _Info)
        {
            if (_Info == null)
            {
                return;
            }

            m_itemBaseInfo = _Info;
            CommonDesigner.SetObjectVisable(m_uiEquipBreakThroughLevel, false);
            //图标
            SetIcon(m_sprItemIcon, m_itemBaseInfo.aModelData.icon.iId);
            //品级
            SetQualityIcon(m_sprItemQuality, m_itemBaseInfo.aModelData.quality);

            //数量
            Set(m_ItemCount, string.Empty);

            SetTag(m_itemBaseInfo.aModelData);
        }

        /// <summary>
        /// Writes the text only when the label reference is assigned, so a label left empty in the
        /// inspector is skipped without error.
        /// </summary>
        private void Set(UILabel lblTarget, string strTarget)
        {
            if (lblTarget != null)
            {
                lblTarget.text = strTarget;
            }
        }
        /// <summary>
        /// Acts only after a Set overload has stored an item. It relies on Init having supplied the
        /// logic reference.
        /// </summary>
        [BomberUiMethodEditor]
        private void OnClickMe()
        {
            if (m_itemBaseInfo != null)
            {
                m_iUiLogic.OpenItemDetail(m_itemBaseInfo);
            }
        }
    }
}
