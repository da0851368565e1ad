/*
 * Main item window that hosts the upgrade and skill-upgrade panels, the power panel, the left item
 * list, the skill list and the 3D model of the selected item. Init gives each child the shared
 * UiLogic, initializes it and subscribes to seven logic events, and Release unsubscribes the same
 * seven. After the window finishes showing, and each time an item is selected, SetFaQiMainData
 * rebuilds the model and the skill list, shows the upgrade panel and refreshes the center panel.
 * Switching the right-hand panel first stops any auto upgrade, then plays tween 0 (upgrade) and
 * tween 1 (skill) in opposite directions.
 */
using RENLABEX.Data;
using RENLABEX.Engine;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiFaQiMainDesigner : NGUIDesignerBase
    {
        #region Member

        [SerializeField] [Header("左按钮")] private GameObject m_objLeftBtn;

        [SerializeField] [Header("右按钮")] private GameObject m_objRightBtn;

        [SerializeField] [Tooltip("技能列表ScrollView")] private UIScrollView m_uiEquipScrollView;

        [SerializeField] [Tooltip("ListControl")] private RENLABEXListControl m_listControl;

        [SerializeField] [Header("左按钮红点")] private GameObject m_objRedTipLeft;

        [SerializeField] [Header("右按钮红点")] private GameObject m_objRedTipRight;
        
        [SerializeField] [Header("返回按钮")] private GameObject m_objClose;
        //法宝等级
        [SerializeField] [Tooltip("等级美术字")] private UILabel m_labLevel;

        [Header("两个主Panel")] [SerializeField] [Tooltip("法器强化Panel")] private UiFaQiUpgradePanel m_UpgradePanel;

        [SerializeField] [Tooltip("法器技能强化Panel")] private UiFaQiSkillUpgradePanel m_SkillUpgradePanel;

        [Header("杂项")] [SerializeField] [Tooltip("金币Panel")] private UiCommonCurrencyPanel m_CurrencyPanel;

        [SerializeField] [Tooltip("左侧刷新列表")] private UiFaQiListPanel m_FaQiListPanel;

        [SerializeField] [Tooltip("战力")] private UiFaQiPowerPanel m_uiPowerPanel;

        [Header("模型挂点")] [SerializeField] [Tooltip("模型挂点")] private Transform m_TransModelHost;

        [Header("左侧列表要的信息")] [SerializeField] [Tooltip("左侧道具图标")] private RenlabexUISprite m_LeftSprite;

        [SerializeField] [Tooltip("左侧道具名字")] private UILabel m_LeftlabelName;

        [SerializeField] [Tooltip("左侧道具红点")] private GameObject m_LeftRedTip;

        /// <summary>
        /// Index 0 is the upgrade panel's tween and index 1 the skill panel's, as used by
        /// SetRightFaQiUpgrade and SetRightSkillUpgrade.
        /// </summary>
        [SerializeField] [Tooltip("法器技能PanelTween组")] private UITweener[] m_arrTweenerList;

        //保存的主界面
        private UiFaQiMainLogic m_uiLogic;

        //模型资源
        private CSpriteModel m_aModel = null;

        #endregion

        #region Function

        /// <summary>
        /// Children are released and hidden before the events are removed. m_uiLogic is used
        /// without a null check, so Init must have run first.
        /// </summary>
        public override void Release()
        {
            if (m_uiPowerPanel != null)
            {
                m_uiPowerPanel.Release();
            }

            if (m_UpgradePanel != null)
            {
                m_UpgradePanel.Release();
                CTools.SetActive(m_UpgradePanel.gameObject, false);
            }

            if (m_SkillUpgradePanel != null)
            {
                m_SkillUpgradePanel.Release();
                CTools.SetActive(m_SkillUpgradePanel.gameObject, false);
            }

            if (m_FaQiListPanel != null)
            {
                m_FaQiListPanel.Release();
            }

            //清空技能列表
            if (m_listControl != null)
            {
                // The cell callback is detached before the control is released, so the control no
                // longer refers to this designer's method.
                m_listControl.EventSetupObj = null;
                m_listControl.Release(UiLogic);
            }

            ReleaseSpriteModel();
            // Each removal mirrors a subscription in Init. A handler left subscribed would keep
            // the logic's events pointing at this released designer.
            m_uiLogic.EventOpenSkillPanel -= SetRightSkillUpgrade;
            m_uiLogic.EventOpenItemPanel -= SetRightFaQiUpgrade;
            m_uiLogic.EventSelecteFaQiItem -= OnSelectedFaQiItem;
            m_uiLogic.LogicFaQi.EventFaQiSkillList -= RefreshFaQiSkillList;
            m_uiLogic.LogicFaQi.EventRefreshFaQiCenterPanel -= SetFaQiCenterPanel;
            m_uiLogic.EventCloseAutoUpdate -= CloseAutoUpdate;
            m_uiLogic.EventRefreshFaQiRedTip -= RefreshRedFaQiPoint;
            base.Release();
        }

        /// <summary>
        /// Each child gets UiLogic before its Init, because the children read UiLogic in their own
        /// Init. Events are subscribed before base.Init.
        /// </summary>
        public override void Init()
        {
            m_uiLogic = UiLogic as UiFaQiMainLogic;

            if (m_UpgradePanel != null)
            {
                m_UpgradePanel.UiLogic = UiLogic;
                m_UpgradePanel.Init();
                CTools.SetActive(m_UpgradePanel.gameObject, true);
            }

            if (m_SkillUpgradePanel != null)
            {
                m_SkillUpgradePanel.UiLogic = UiLogic;
                m_SkillUpgradePanel.Init();
                CTools.SetActive(m_SkillUpgradePanel.gameObject, true);
            }

            if (m_uiPowerPanel != null)
            {
                m_uiPowerPanel.UiLogic = UiLogic;
                m_uiPowerPanel.Init();
            }

            //左侧列表初始化
            if (m_FaQiListPanel != null)
            {
                m_FaQiListPanel.UiLogic = UiLogic;
                m_FaQiListPanel.Init();
            }

            if (m_listControl != null)
            {
                // Cells for the skill list are produced by OnSetUpSkillObj.
                m_listControl.EventSetupObj = OnSetUpSkillObj;
            }

            ToolsForUI.AddClickEvent(m_objClose, OnClickClose);
            m_uiLogic.EventOpenSkillPanel += SetRightSkillUpgrade;
            m_uiLogic.EventOpenItemPanel += SetRightFaQiUpgrade;
            m_uiLogic.EventSelecteFaQiItem += OnSelectedFaQiItem;
            m_uiLogic.LogicFaQi.EventFaQiSkillList += RefreshFaQiSkillList;
            m_uiLogic.LogicFaQi.EventRefreshFaQiCenterPanel += SetFaQiCenterPanel;
            m_uiLogic.EventCloseAutoUpdate += CloseAutoUpdate;
            m_uiLogic.EventRefreshFaQiRedTip += RefreshRedFaQiPoint;
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            // Filling data waits until the window has finished showing.
            SetFaQiMainData();
        }

        private void SetFaQiMainData()
        {
            // Order: model, skill list, upgrade panel, then power and level.
            SetFaQiModel();
            SetFaQiSkillList();
            SetRightFaQiUpgrade();
            SetFaQiCenterPanel();
        }

        //强化技能树棒槌的界面
        private void SetRightSkillUpgrade()
        {
            // Auto upgrade is stopped before leaving the upgrade panel.
            CloseAutoUpdate();
            m_SkillUpgradePanel.ShowPanel();
            if (m_UpgradePanel != null)
            {
                // Tween 0 is reversed and tween 1 played forward. Both calls depend on the tween
                // array, not on the panel being checked.
                DoPlayReverse(0);
            }

            if (m_SkillUpgradePanel != null)
            {
                DoPlayForward(1);
                
            }
        }

        //强化技能
        private void SetRightFaQiUpgrade()
        {
            CloseAutoUpdate();
            m_UpgradePanel.ShowPanel();
            if (m_UpgradePanel != null)
            {
                DoPlayForward(0);
            }

            if (m_SkillUpgradePanel != null)
            {
                DoPlayReverse(1);
            }
        }

        /// <summary>
        /// Stops only when the upgrade panel reports AutoState true, passing null as the clicked
        /// object.
        /// </summary>
        private void CloseAutoUpdate()
        {
            //当前法器强化面板开启，并且已经执行了强化一次，当关闭的时候
            if (m_UpgradePanel != null && m_UpgradePanel.AutoState)
            {
                m_UpgradePanel.UnUpgrade(null);
            }
        }

        //左侧列表选中法器
        private void OnSelectedFaQiItem(int nIdx)
        {
            // Passing false for bDrag makes the list recenter on the chosen cell before the window
            // data is rebuilt.
            m_FaQiListPanel.ChangeFaQiIndex(nIdx,false);

            //刷新数据
            SetFaQiMainData();
        }

        private void RefreshRedFaQiPoint()
        {
            if (m_FaQiListPanel != null)
            {
                m_FaQiListPanel.OnChangeFaQiRedPoint();
            }
        }

        /// <summary>
        /// Refreshes the power value, then the level label for the current selection. The label is
        /// left unchanged when nothing is selected or the level has no table row.
        /// </summary>
        private void SetFaQiCenterPanel()
        {
            //设置战斗力
            if (m_uiPowerPanel != null)
            {
                m_uiPowerPanel.RefreshPower();
            }

            //设置法器等级
            if (m_labLevel != null && m_uiLogic.CurSelectFaQiItem != null)
            {
                FaQiEquipUpgradeData facc = null;
                if (AData<FaQiEquipUpgradeData>.Dict.TryGetValue(m_uiLogic.CurSelectFaQiItem.m_faqiLevel, out facc))
                {
                    // The table level is reduced by one unless it is 0, then divided by 10 with
                    // integer division. Level 25 becomes 24 and shows 2, level 1 shows 0, and
                    // level 0 shows 0.
                    var level = facc.level;
                    if (level !=0)
                    {
                         level -= 1;
                    }
                    m_labLevel.text = CTools.GetTextByStrID(90176909,level/10);
                }
            }
        }

        private void SetFaQiSkillList()
        {
            // Cell count is reset for any existing skill list, including an empty one, before
            // refreshing.
            if (m_listControl != null && m_uiLogic.SkillList != null)
            {
                m_listControl.RefreshCellCount(m_uiLogic.SkillList.Count, true, true);
            }
            // The refresh runs even when SkillList is null, redrawing with the existing cell
            // count.
            RefreshFaQiSkillList();

        }
        //刷新FaQi技能列表
        private void RefreshFaQiSkillList()
        {
            if (m_listControl != null)
            {
                m_listControl.Refresh(true);
            }
        }

        /// <summary>
        /// Reuses a pooled cell from CellQueue before loading the prefab. An object without
        /// UiFaQiSkillsPanel is removed and null is returned. Every cell, reused or new, is
        /// initialized again and filled from SkillList[nIdx].
        /// </summary>
        private GameObject OnSetUpSkillObj(int nIdx)
        {
            GameObject obj = null;
            if (m_listControl.CellQueue.Count > 0)
            {
                obj = m_listControl.CellQueue.Dequeue();
            }
            else
            {
                obj = UiLogic.AddPanelWithPathAndLoacalData(
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_InstrumentWindow/Instrument_MainWindow_SkillModel.prefab",
                    m_listControl.transform);
            }

            if (obj == null)
            {
                return null;
            }

            var skillCell = obj.GetComponent<UiFaQiSkillsPanel>();
            if (skillCell == null)
            {
                UiLogic.RemovePanel(obj);
                return null;
            }

            skillCell.UiLogic = UiLogic;
            skillCell.Init();
            skillCell.SetData(m_uiLogic.SkillList[nIdx]);
            return obj;
        }

        //切换界面要动画播放
        protected void DoPlayReverse(int id)
        {
            // Nothing plays unless at least two tweens are assigned, which covers both ids 0 and
            // 1.
            if (m_arrTweenerList != null && m_arrTweenerList.Length >= 2)
            {
                m_arrTweenerList[id].PlayReverse();
            }
        }

        protected void DoPlayForward(int id)
        {
            if (m_arrTweenerList != null && m_arrTweenerList.Length >= 2)
            {
                m_arrTweenerList[id].PlayForward();
            }
        }

        private void OnClickClose(GameObject go)
        {
            // Any auto upgrade is stopped before the window closes.
            CloseAutoUpdate();
            m_uiLogic.Close();
        }

        private void ReleaseSpriteModel()
        {
            if (m_aModel != null)
            {
                m_aModel.Destroy();
                m_aModel = null;
            }
        }

        /// <summary>
        /// Any previous model is destroyed first, so switching items, or having no selection or no
        /// table row, leaves no old model. The host transform keeps its previous position, rotation
        /// and scale unless ModelSizeList overrides them.
        /// </summary>
        private void SetFaQiModel()
        {
            ReleaseSpriteModel();
            if (m_uiLogic.CurSelectFaQiItem == null)
            {
                return;
            }

            FaQiEquipData data = null;
            AData<FaQiEquipData>.Dict.TryGetValue(m_uiLogic.CurSelectFaQiItem.m_faqiID, out data);
            if (data == null)
            {
                return;
            }


            m_aModel = new CSpriteModel(null);
            m_aModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.LifeCycleBattle;
            m_aModel.Create("FaQi3DModel", SourceData.GetSourcePath(data.mod_id), true);
            BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aModel, m_TransModelHost, true);
            var listVec = data.ModelSizeList;
            // The model's placement is applied only when ModelSizeList has exactly three entries:
            // position, Euler rotation in degrees, then scale. Each entry is used only if it has
            // three values. For example, [[0,-1,0],[0,180,0],[1,1,1]] moves the host down by 1,
            // turns it 180 degrees about Y and sets its scale to 1.
            if (listVec != null && listVec.Count == 3)
            {
                if (listVec[0] != null && listVec[0].Count == 3)
                {
                    m_TransModelHost.localPosition = new Vector3(listVec[0][0], listVec[0][1], listVec[0][2]);
                }
                if (listVec[1] != null && listVec[1].Count == 3)
                {
                    Quaternion target = Quaternion.Euler(new Vector3(listVec[1][0], listVec[1][1], listVec[1][2]));
                    m_TransModelHost.localRotation = target;
                }
                if (listVec[2] != null && listVec[2].Count == 3)
                {
                    m_TransModelHost.localScale = new Vector3(listVec[2][0], listVec[2][1], listVec[2][2]);
                }
            }
        }
        #endregion
    }
}
