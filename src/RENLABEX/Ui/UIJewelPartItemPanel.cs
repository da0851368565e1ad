/*
 * Shows one equipment-part tab of the jewel screen, built from the server's CEquipItemCell for
 * that part. InitData looks up the part's JewelConfigData and dragon devour row, then fills the
 * name, equipment icon, quality frame and selection background, and draws one pip per socket.
 * Clicking the tab writes the config and devour data into the shared UIPartJewelLogic and asks it
 * to refresh the selected part. When a devour row exists, the socket pips are hidden and a devour
 * level is shown instead.
 */
using System.Collections.Generic;
using UnityEngine;

using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using System;


namespace RENLABEX.Ui
{
    /// <summary>
    /// 部位的Tab项
    /// </summary>
    public class UIJewelPartItemPanel : NGUIPanelBase
    {
        #region NGUI Components

        [SerializeField]
        [Header("部位名称")]
        private UILabel m_PartName;

        [SerializeField]
        [Header("选中Obj")]
        private GameObject m_SelectObj;

        [SerializeField]
        [Header("点击的Obj")]
        private GameObject m_ClickObj;

        [SerializeField, Header("部位品质")]
        private RenlabexUISprite m_uiQuality;

        [SerializeField, Header("部位图标")]
        private RenlabexUISprite m_uiIcon;

        [SerializeField, Tooltip("空对象")]
        private GameObject emptyIcon;

        [SerializeField, Header("部位图标的标签Tag")]
        private RenlabexUISprite m_sprTagIcon;

        #region NGUI Components
        /// <summary>
        /// One sprite per configured socket; InitData stops before drawing unless this count equals
        /// the config's InlayType length.
        /// </summary>
        [SerializeField, Header("本部位所有的宝石图标")]
        private List<UISprite> m_AllJewel = new List<UISprite>();

        [SerializeField, Header("宝石table")]
        private UITable m_uiTable;

        /// <summary>
        /// Read from m_SelectObj in InitData and used as the quality-dependent selection
        /// background.
        /// </summary>
        private RenlabexUISprite m_uiSelectIcon;

        [SerializeField,Header("龙噬宝石显示整体")]
        private GameObject m_objDragonShow;

        [SerializeField, Header("龙噬宝石等级")]
        private UILabel m_uiLabelDragonLv;
        #endregion

        #endregion

        #region Attribute
        /// <summary>
        /// Set from the config id in InitData; keeps its old value when the config lookup fails.
        /// </summary>
        public int PartId;

        private CEquipItemCell InlayServerData;

        private UiCommonRedPointPanel m_aCommonRedPoint;

        private JewelConfigData JewelConfig;

        /// <summary>
        /// Devour row for the part's DragonDevourLevel; null means no row, which makes
        /// RefreshJewelIcon draw socket pips.
        /// </summary>
        private JewelDragonDevourData m_CurrentDevourData;

        private UIPartJewelLogic JewelLogic;

        /// <summary>
        /// This tab's position in JewelLogic.AllPartsDatas, used by ReSetRedPosition to find the
        /// equipped item.
        /// </summary>
        private int m_nIndex;

        #endregion

        public override void Init()
        {
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        public override void Release()
        {
            // InitData sets it again from the dictionary, where a failed lookup also leaves it
            // null.
            m_CurrentDevourData = null;
            base.Release();
        }

        #region 小红点
        public UiCommonRedPointPanel GetCommonRedPoint
        {
            get
            {
                if (null == m_aCommonRedPoint)
                {
                    m_aCommonRedPoint = this.gameObject.GetComponent<UiCommonRedPointPanel>();
                }
                return m_aCommonRedPoint;
            }
        }

        public void ReSetRedPosition()
        {
            // Finds the equipped cell whose PartId equals the config id at m_nIndex; needs
            // JewelLogic and m_nIndex, which InitData assigns before calling this.
            CEquipItemCell info = Array.Find(JewelLogic.MoudlePlay.ItemLogic.Equipeds, (P) => P.PartId == JewelLogic.AllPartsDatas[m_nIndex].iId);
            if (GetCommonRedPoint != null && info != null)
            {
                GetCommonRedPoint.RedPointStateChange(info.m_nRedKey);
            }
        }

        #endregion
        /// <summary>
        /// 宝石镶嵌的数据
        /// </summary>
        /// <param name="vServerData"></param>
        public void InitData(CEquipItemCell vServerData, UIPartJewelLogic vLogic, int index)
        {
            if (m_SelectObj != null)
            {
                m_uiSelectIcon = m_SelectObj.GetComponent<RenlabexUISprite>();
            }
            JewelLogic = vLogic;
            m_nIndex = index;
            // Runs before the null check, so the red point is refreshed even when server data is
            // null.
            ReSetRedPosition();
            if (vServerData == null || vLogic == null) return;
            InlayServerData = vServerData;
            // TryGetValue leaves JewelConfig null on a miss, which leads to the log-and-return
            // below.
            JewelConfigData.Dict.TryGetValue(InlayServerData.PartId, out JewelConfig);
            // A devour level with no row leaves m_CurrentDevourData null, so the tab shows normal
            // socket pips.
            JewelDragonDevourData.Dict.TryGetValue(vServerData.DragonDevourLevel, out m_CurrentDevourData); 
            if (JewelConfig == null)
            {
                LiteCommon.BLog.E("JewelConfigData ID " + InlayServerData.PartId + " Is Null");
                return;
            }
            PartId = JewelConfig.iId;
            // On a mismatch the name, pips, selection and click handler are left as they were.
            if (JewelConfig.InlayType.Length != m_AllJewel.Count) return;
            m_PartName.text = JewelConfig.PartName;
            RefreshJewelIcon();

            CommonDesigner.SetObjectVisable(m_SelectObj, false);
            // The selection marker is shown only if this part is the one currently selected in the
            // logic.
            if (JewelLogic.CurrentConfigData.iId == JewelConfig.iId)
            {
                CommonDesigner.SetObjectVisable(m_SelectObj, true);
            }

            ToolsForUI.AddClickEvent(m_ClickObj, SelectPart);

            // An equipped item with model data supplies icon, tag, quality and selection
            // background; otherwise the empty placeholder is shown with quality 1.
            if (vServerData.Meta != null && vServerData.Meta.aModelData != null)
            {
                if (m_uiIcon != null)
                {
                    SetIcon(m_uiIcon, vServerData.Meta.aModelData.icon);
                    SetEquipTag(m_sprTagIcon, vServerData.Meta.aModelData);
                }
                if (m_uiQuality != null)
                {
                    SetQualityIcon(m_uiQuality, vServerData.Meta.aModelData.quality);
                }
                if (m_uiSelectIcon != null)
                {
                    SetQualityBackground(m_uiSelectIcon, vServerData.Meta.aModelData.quality);
                }
                CTools.SetActive(emptyIcon, false);
                
            }
            else
            {
                if (m_uiSelectIcon != null)
                {
                    SetIcon(m_uiSelectIcon, 91202756);
                }
                if (m_uiQuality != null)
                {
                    SetQualityIcon(m_uiQuality, 1);
                }
                if (m_uiSelectIcon != null)
                {
                    SetQualityBgIcon(m_uiSelectIcon, 1);
                }
                CTools.SetActive(emptyIcon, true);
            }
        }

        /// <summary>
        /// 根据品质赋值选中底图
        /// </summary>
        /// <param name="background"></param>
        /// <param name="quality"></param>
        private void SetQualityBackground(UISprite background, int quality)
        {
            if (background == null) return;
            // Maps quality to a selection background sprite; any value not listed, such as 1 or 6,
            // falls to the default, the same sprite used for an empty slot.
            switch (quality)
            {
                case 2:
                    {
                        SetIcon(background, 91202757);
                    }
                    break;
                case 3:
                    {
                        SetIcon(background, 91202758);
                    }
                    break;
                case 4:
                    {
                        SetIcon(background, 91202759);
                    }
                    break;
                case 5:
                    {
                        SetIcon(background, 91202760);
                    }
                    break;
                case 100:
                    {
                        SetIcon(background, 91202761);
                    }
                    break;
                case 7:
                    {
                        SetIcon(background, 91204320);
                    }
                    break;
                case 8:
                    {
                        SetIcon(background, 91204321);
                    }
                    break;
                default:
                    {
                        SetIcon(background, 91202756);
                    }
                    break;
            }
        }

        /// <summary>
        /// 设置选中Obj
        /// </summary>
        public void RefreshJewelIcon()
        {
            // In devour mode all pips are hidden and the level label shown, returning before the
            // table is repositioned.
            bool bDragon = m_CurrentDevourData != null;
            CommonDesigner.SetObjectVisable(m_objDragonShow, bDragon);
            CommonDesigner.SetObjectVisable(m_uiLabelDragonLv, bDragon);

            if(bDragon)
            {
                if (m_uiLabelDragonLv != null)
                {
                    m_uiLabelDragonLv.text = CTools.GetTextByStrID(90161728, m_CurrentDevourData.d_level);
                }

                for (int i = 0; i < m_AllJewel.Count; i++)
                {
                    CommonDesigner.SetObjectVisable(m_AllJewel[i], false);
                }
                return;
            }

            // First pass resets every pip to the base sprite and shows it only if a server socket
            // exists at that index; e.g. 4 pips and 3 sockets show pips 0 to 2.
            for (int i = 0; i < m_AllJewel.Count; i++)
            {
                SetIcon(m_AllJewel[i], 91202744);
                if (InlayServerData.InlayPosInfo.Count > i)
                {
                    CommonDesigner.SetObjectVisable(m_AllJewel[i].gameObject, true);
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_AllJewel[i].gameObject, false);
                }
            }
            // Filled sockets are packed into the leading pips, not matched by position; e.g.
            // JewelIds [0, 5, 7] turn pips 0 and 1 filled and leave pip 2 unfilled.
            int m_nIndex = 0;
            for (int i = 0; i < InlayServerData.InlayPosInfo.Count; i++)
            {
                if (InlayServerData.InlayPosInfo[i].JewelId > 0)
                {
                    CommonDesigner.SetObjectVisable(m_AllJewel[m_nIndex].gameObject, true);
                    SetIcon(m_AllJewel[m_nIndex], 91202743);
                    m_nIndex++;
                }
            }
            if (m_uiTable != null)
            {
                // Repositions after the visibility changes so that hidden pips leave no gaps.
                m_uiTable.Reposition();
            }
        }

        public void HideSelectIcon()
        {
            CommonDesigner.SetObjectVisable(m_SelectObj, false);
        }


        /// <summary>
        /// 显示Icon
        /// </summary>
        /// <param name="nJewelId"></param>
        /// <returns></returns>
        private int GetJewelTypeIcon(int nJewelId)
        {
            JewelData data = null;
            if (JewelData.Dict.TryGetValue(nJewelId, out data))
            {
                EJewelType type = (EJewelType)data.JewelType;
                switch (type)
                {
                    case EJewelType.Blue:
                        {
                            return 91202744;
                        }
                    case EJewelType.Green:
                        {
                            return 91202745;
                        }
                    case EJewelType.Orange:
                        {
                            return 91202746;
                        }
                    case EJewelType.Purple:
                        {
                            return 91202747;
                        }
                    case EJewelType.Red:
                        {
                            return 91202748;
                        }
                    case EJewelType.Yellow:
                        {
                            return 91202749;
                        }
                }
            }
            return 0;
        }

        //选中部位
        private void SelectPart(GameObject vObj)
        {
            // Clicking the part that is already selected does nothing.
            if (JewelLogic.CurrentConfigData.iId == JewelConfig.iId)
            {
                return;
            }
            // Both config and devour data are written into the shared logic before
            // RefreshSelectPart, so the refresh reads the new part.
            JewelLogic.CurrentConfigData = JewelConfig;
            JewelLogic.CurrentDevourData = this.m_CurrentDevourData;
            JewelLogic.RefreshSelectPart();
            CommonDesigner.SetObjectVisable(m_SelectObj, true);
        }
    }
}
