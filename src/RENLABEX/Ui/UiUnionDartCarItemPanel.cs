/*
 * Shows one dart car slot in the escort selection window. Setup fills the name, image, reward
 * percentage, selection marker and a row of reward item icons from a DartCarData, while
 * SetupAmazingCar turns the slot into a placeholder with no reward line. The owning window calls
 * Init with the typed logic before either of them and calls RefreshEffect on the selected slot
 * after Setup. Reward icons are child panels kept in m_ltSmallItemPanel, and they are cleared
 * before each rebuild and on Release.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionDartCarItemPanel : NGUIPanelBase
    {
        [SerializeField][Tooltip("镖车名")]			public UILabel	m_aDartCarName;
        [SerializeField][Tooltip("镖车图片")]			public UITexture     m_aDartCarIcon;
        [SerializeField][Tooltip("收益比例")]			public UILabel	m_aRewardLabel;
        [SerializeField][Tooltip("选中状态")]			public GameObject	m_aSelected;
        [SerializeField][Tooltip("选中播放特效")]			public GameObject	m_aSelectedEffect;
        [SerializeField][Tooltip("未开放文字")]			public UILabel     m_aUnOpenLabel;                             // 未解锁文字显示
        [SerializeField][Tooltip("镖车品质")]     public DartCarQuality m_aDartCarQuality;          //品质位置
        [SerializeField][Tooltip("Table")]	public UITable m_aTable;

        /// <summary>
        /// Passed by ref to both LoadUiEffect and RemoveUiEffect with the same effect id, so
        /// Release can remove what RefreshEffect loaded.
        /// </summary>
        private bool SelectedEffectKey;
        private List<UiCommonSmallItemPanel> m_ltSmallItemPanel;
        private UiUnionStartEscortLogic m_uiLogic;
        public void Init(UiUnionStartEscortLogic logic)
        {
            Init();
            m_uiLogic = logic;
        }

        public override void Release()
        {
            ReleaseAwardItemList();

            if (m_aSelectedEffect != null)
            {
                RemoveUiEffect(91101098, m_aSelectedEffect.transform, ref SelectedEffectKey);
            }

            base.Release();
        }

        public void Setup(DartCarData _data, int DartCarId)
        {
            if (_data == null)
            {
                return;
            }
            if (m_aDartCarName != null )
            {
                m_aDartCarName.text = _data.name;
            }
            
            // The image is replaced only for cars flagged IsLmitByTime; other cars keep the
            // texture already on the widget.
            if (_data.IsLmitByTime && m_aDartCarIcon != null)
            {                
                SetTexture(m_aDartCarIcon, _data.escort_icon);
            }
            
            if (m_aRewardLabel != null)
            {                
                m_aRewardLabel.gameObject.SetActive(true);
                // The percentage is truncated after scaling, so a display value of 0.355 becomes
                // 35.5 and then 35%. The car's own value is shown only while escorts remain today;
                // at zero, the basic value from UnionConfigData is shown for every car.
                if (m_uiLogic != null && m_uiLogic.MoudlePlay.LogicUnion.UnionEscort.LastEscortTimes(false) > 0)
                {
                    m_aRewardLabel.text = CTools.GetTextByStrID(90094170, ((int)(_data.escort_reward_display * 100))+"%");
                }
                else
                {
                    m_aRewardLabel.text = CTools.GetTextByStrID(90094170, ((int)(UnionConfigData.GetData().escort_basic_reward_display * 100)) + "%");

                }
            }
            // The marker is shown only when this car's iId equals the selected car id passed in;
            // the effect is hidden here and only comes back through RefreshEffect.
            CommonDesigner.SetObjectVisable(m_aSelected,_data.iId == DartCarId);
            
            if (m_aSelectedEffect != null)
            {
                CommonDesigner.SetObjectVisable(m_aSelectedEffect,false);
            }
            
            SetupAwardItems(_data);
        }

        public void SetupAmazingCar()
        {
            if (m_aDartCarName != null)
            {
                m_aDartCarName.text = CTools.GetTextByStrID(UnionConfigData.GetData().escort_mysterious_text);
            }

            if (m_aRewardLabel != null)
            {
                m_aRewardLabel.gameObject.SetActive(false);
            }

            // The placeholder shows no reward line, no selection and no effect, and it leaves any
            // existing award icons in place.
            CommonDesigner.SetObjectVisable(m_aSelected, false);

            if (m_aUnOpenLabel != null)
            {
               m_aUnOpenLabel.text = CTools.GetTextByStrID(90097324);
            }

            if (m_aSelectedEffect != null)
            {
                CommonDesigner.SetObjectVisable(m_aSelectedEffect, false);
            }
        }

        private void SetupAwardItems(DartCarData _data)
        {
            // Existing icons are released first, so repeated Setup calls never stack a second set
            // of icons under the table.
            ReleaseAwardItemList();
            if (m_ltSmallItemPanel == null)
            {
                m_ltSmallItemPanel = new List<UiCommonSmallItemPanel>();
            }

            if (m_aTable != null)
            {
                //创建每个卡牌
                var itemLen = _data.escort_success_reward.Length;
                for (var i = 0; i < itemLen; i++)
                {
                    // One icon is created per success reward under the table through the base
                    // UiLogic. A null object skips that reward, while a prefab lacking
                    // UiCommonSmallItemPanel is logged, removed and ends the whole build before
                    // Reposition.
                    var itemObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab", m_aTable.transform);

                    if (null == itemObj)
                    {
                        continue;
                    }

                    var itemPanel = itemObj.GetComponent<UiCommonSmallItemPanel>();
                    if (null == itemPanel)
                    {
                        BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab" + "Can't Find <UiCommonSmallItemPanel> Script");
                        UiLogic.RemovePanel(itemObj);
                        return;
                    }

                    itemPanel.gameObject.SetActive(true);
                    itemPanel.Init();
                    itemPanel.UiLogic = UiLogic;
                    // The number passed to the icon is the weight-based standard value from
                    // MoudlePlay, not the raw reward count.
                    int standValue =
                        m_uiLogic.MoudlePlay.GetItemStandardValue(E_WeightOrLevel.Weight, _data.escort_success_reward[i].nItemDataID, _data.escort_success_reward[i].nNumber);


                    itemPanel.SetData(_data.escort_success_reward[i].aItemData, standValue);
                    itemPanel.AddClickEvent(m_uiLogic.MoudlePlay, UiLogic);
                    m_ltSmallItemPanel.Add(itemPanel);
                }

                // The layout is done once, after all icons have been added.
                m_aTable.Reposition();
            }
        }

        //释放UI中列表里的组件
        private void ReleaseAwardItemList()
        {
            ToolsForUI.ClearPanelList(ref m_ltSmallItemPanel, UiLogic);
        }

        public void RefreshEffect()
        {
            if (m_aSelectedEffect != null )
            {
                CommonDesigner.SetObjectVisable(m_aSelectedEffect, false);
                if (m_aSelectedEffect != null)
                {
                    // The effect object stays hidden while the effect is loaded onto it and is
                    // shown afterwards.
                    LoadUiEffect(91101098, m_aSelectedEffect.transform, ref SelectedEffectKey);
                }
                CommonDesigner.SetObjectVisable(m_aSelectedEffect, true);
            }
        }
    }
}
