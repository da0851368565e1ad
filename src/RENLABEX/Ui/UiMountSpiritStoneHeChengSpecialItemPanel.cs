/*
 * Draws one cell of the special item picker: icon, quality frame and background, name, description
 * and owned count, all from the ItemBaseData entry for an item id. Init clears the labels and
 * hooks the toggle click, and Setup fills the cell from the id. A click reports the id through
 * OnClickEvent. The selected state lives in IsSelected and is pushed to the toggle whenever it is
 * set and again when the panel finishes showing.
 */
using UnityEngine;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using RENLABEX.Data;
using System;


namespace RENLABEX.Ui
{
    /// <summary>
    /// 选择特殊物品面板
    /// </summary>
    [BomberUiPanelEditor]
    public class UiMountSpiritStoneHeChengSpecialItemPanel : UiItemCommonPanelBase
    {
        #region 序列化字段

        /// <summary>
        /// 卷轴icon
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("卷轴icon")]
        private RenlabexUISprite m_uiSpirteMountPartIcon;

        /// <summary>
        /// 卷轴名称
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("卷轴名字")]
        private UILabel m_uiLabelMountPartName;

        /// <summary>
        /// 卷轴简介
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("卷轴说明")]
        private UILabel m_uiLabelMountPartDefenseValue;



        /// <summary>
        /// 品质
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("品质")]
        private RenlabexUISprite m_uiSpriteQuality;


        /// <summary>
        /// 卷轴品质底图
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("卷轴品质底图")]
        private RenlabexUISprite m_uiSpriteQualityBy;


        /// <summary>
        /// 选择状态是否勾选
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("选中框")]
        private UIToggle selectedObj;

        /// <summary>
        /// 卷轴数量
        /// </summary>        
        [UnityEngine.SerializeField, Tooltip("卷轴数量")]
        private UILabel num;


        #endregion


        #region 成员字段
               
        /// <summary>
        /// ui逻辑
        /// </summary>
        private UiMountSpiritStoneHeChengChooseLogic m_iUiLogic;

        /// <summary>
        /// 数据库的ID
        /// </summary>
        private int itemId;

        /// <summary>
        /// Called with this cell's item id when its toggle is clicked; cleared on Release.
        /// </summary>
        public Action<int> OnClickEvent;

        /// <summary>
        /// Selection state kept apart from the toggle, so it can be applied again to the toggle
        /// later.
        /// </summary>
        public bool IsSelected { get; private set; }



        #endregion

        /// <summary>
        /// 显示出来
        /// </summary>
        public override void ShowFinished()
        {
            if(selectedObj != null)
            {
                // Re-applies the stored selection to the toggle once the panel is shown.
                selectedObj.Set(IsSelected);
            }          
            base.ShowFinished();
        }

        /// <summary>
        /// 设置选中
        /// </summary>
        /// <param name="isSelected"></param>
        public void SetSelected(bool isSelected)
        {
            IsSelected = isSelected;
            if (selectedObj != null)
            {
                selectedObj.Set(IsSelected);
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // The owned count in Setup reads through this logic, so Init must run before Setup.
            m_iUiLogic = (UiMountSpiritStoneHeChengChooseLogic)UiLogic;
            //如果给出图标则清空，防止里面有内容
            if (null != m_uiLabelMountPartName)
            {
                // Labels are emptied so a reused cell shows no leftover text before Setup fills
                // it.
                m_uiLabelMountPartName.text = string.Empty;
            }

            if (null != m_uiLabelMountPartDefenseValue)
            {
                m_uiLabelMountPartDefenseValue.text = string.Empty;
            }

            #region 按钮响应            
            if(selectedObj != null)
            {
                // The click is taken from the toggle's object, so the whole selection box reports
                // this cell's id.
                UIEventListener.Get(selectedObj.gameObject).onClick = OnClickItem;
            }
            #endregion

            base.Init();
        }
        
        /// <summary>
        /// 设置物品数据
        /// </summary>
        /// <param name="itembaseId">物品ID</param>
        public void Setup(int itembaseId)
        {
            itemId = itembaseId;
            ItemBaseData iData = null;
            // An id missing from ItemBaseData leaves the widgets as they were and only calls
            // SetTag with null.
            if (AData<ItemBaseData>.Dict.TryGetValue(itemId, out iData))
            {
                #region 图标
                if (null != m_uiSpirteMountPartIcon && iData.icon != null)
                {
                    // The icon is set only when the item defines one.
                    base.SetIcon(m_uiSpirteMountPartIcon, iData.icon.SourcePath);
                }
                #endregion


                #region 品质
                if (null != m_uiSpriteQuality)
                {
                    base.SetQualityIcon(m_uiSpriteQuality, iData.quality);
                }
                #endregion


                #region 品质底图
                if (null != m_uiSpriteQualityBy)
                {
                    base.SetQualityBgIcon(m_uiSpriteQualityBy, iData.quality);
                }
                #endregion


                #region 卷轴名字
                if (null != m_uiLabelMountPartName)
                {
                    m_uiLabelMountPartName.text = iData.name;
                }
                #endregion


                #region 简介
                if (null != m_uiLabelMountPartDefenseValue)
                {
                    m_uiLabelMountPartDefenseValue.text = CTools.GetTextByStrID(iData.des_id);
                }
                #endregion


                #region 卷轴数量
                if (null != num)
                {

                    int count = 0;
                    // The owned count ignores whether items are bound, matching how the combine
                    // window counts its costs.
                    count = m_iUiLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(iData.iId);
                    num.text = count.ToString();

                }
                #endregion

                SetTag(iData);
            }
            else
            {
                SetTag(null);
            }
        }

        /// <summary>
        /// 点击
        /// </summary>
        /// <param name="go"></param>
        [BomberUiMethodEditor]
        private void OnClickItem(GameObject go)
        {
            if (OnClickEvent != null)
            {
                // Sends the id stored by the last Setup call; nothing happens if no handler is
                // set.
                OnClickEvent(itemId);
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            m_iUiLogic = null;
            // Drops the logic reference and click handler before the base class releases the
            // panel.
            OnClickEvent = null;
            base.Release();
        }
    }
}
