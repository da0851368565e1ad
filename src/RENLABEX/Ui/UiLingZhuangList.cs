/*
 * Builds the left-hand list of lingzhuang parts and the panel for each part. UiLingZhuangListPanel
 * hooks into a RENLABEXListControl when its model is set, sizes the list from LingzhuangParts and
 * supplies cells on demand. It reuses pooled cell objects before loading a prefab, and on unsetup
 * it unhooks and releases the list. Each UiLingzhuangPanel draws one part model with a level tag,
 * a row of stars sized by SubLevel and a selection background driven by custom notify 1, while
 * clicks only dispatch event 0 to the model.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiLingZhuangListPanel : UiDataModelBasePanel<UiLingzhuangStrengthenLogic.LingzhuangPartListModel>
    {
        [SerializeField, Header("RENLABEX LIST CONTROL")]
        private RENLABEXListControl m_list;
        [SerializeField, Header("无装备节点")]
        private GameObject m_objNoEquip;

        protected override void AfterModelSetup()
        {
            base.AfterModelSetup();

            // Handlers are added on every model setup and removed in AfterModelUnsetup. Setup and
            // unsetup must stay paired, or the same handler runs twice per cell.
            m_list.EventSetupObj += OnSetOne;
            m_list.EventEnqueue += OnEnqueue;
            m_list.EventSetupObjCallback += OnSetFinishCallback;

            if (this.Model.LingzhuangParts != null)
            {
                m_list.RefreshCellCount(this.Model.LingzhuangParts.Length, true, true);
                // The empty-state node shows only for a non-null array of length zero. A null
                // array hides the node and leaves the list's cell count untouched.
                m_objNoEquip.SetActive(this.Model.LingzhuangParts.Length == 0);
            }else
            {
                m_objNoEquip.SetActive(false);
            }
        }

        protected override void AfterModelUnsetup()
        {
            m_list.EventEnqueue -= OnEnqueue;
            m_list.EventSetupObj -= OnSetOne;
            m_list.EventSetupObjCallback -= OnSetFinishCallback;
            m_list.Release(UiLogic);

            base.AfterModelUnsetup();
        }

        private void OnEnqueue(GameObject obj)
        {
            UiLingzhuangPanel piece = obj.GetComponent<UiLingzhuangPanel>();
            if (piece != null)
            {
                // Returning a cell to the pool detaches its model, so a reused cell starts from a
                // fresh Setup.
                piece.ReleaseModel();
            }
        }

        private GameObject OnSetOne(int nIndex)
        {
            GameObject itemObj = null;
            // Pooled cells are used first. A prefab instance is loaded under the list only when
            // the pool is empty or yields null.
            if (m_list.CellQueue.Count > 0)
            {
                itemObj = m_list.CellQueue.Dequeue();
            }

            if (itemObj == null)
            {
                itemObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Equip_PourSoulWindow/Equip_PourSoulWindow_equipModel.prefab", this.m_list.transform);
            }

            UiLingzhuangPanel panel = itemObj.GetComponent<UiLingzhuangPanel>();
            if (panel == null)
            {
                // A loaded object that has no UiLingzhuangPanel is removed, and null is returned
                // to the list control.
                UiLogic.RemovePanel(itemObj);
                return null;
            }
            // nIndex indexes LingzhuangParts directly, so the list control must request only
            // indices below the count passed to RefreshCellCount.
            panel.Setup(this.Model.LingzhuangParts[nIndex]);

            return itemObj;
        }

        private void OnSetFinishCallback(GameObject obj)
        {
            var panel = obj.GetComponent<UiLingzhuangPanel>();
            if (panel != null)
            {
                // Stars are built here in the list's setup callback rather than in OnSetOne, which
                // only calls Setup.
                panel.SetupSubLevel();
            }
        }
    }

    public class UiLingzhuangPanel : UiDataModelBasePanel<UiLingzhuangStrengthenLogic.LingzhuangPartModel>
    {
        [SerializeField, Header("装备icon")]
        private UISprite m_spriteIcon;
        [SerializeField, Header("装备品质框")]
        private UISprite m_spriteQuality;
        [SerializeField, Header("装备灵鬼装标识")]
        private UISprite m_spriteLevelTag;
        [SerializeField, Header("装备icon")]
        private UISprite m_sprTagIcon;
        [SerializeField, Header("装备品质背景")]
        private UISprite m_spriteQualityBg;
        [SerializeField, Header("装备星星")]
        private UITable m_tableSubLevel;
        [SerializeField, Header("装备或部位名称")]
        private UILabel m_labelName;
        [SerializeField, Header("已装备标记")]
        private GameObject m_objEquiped;
        [SerializeField, Header("点击碰撞")]
        private GameObject m_objClick;

        /// <summary>
        /// Star panels created by SetupSubLevel and cleared through ToolsForUI when the model is
        /// unset.
        /// </summary>
        List<NGUIPanelBase> _subLevels;

        public override void Init()
        {
            base.Init();

            ToolsForUI.AddClickEvent(m_objClick, OnClickSelect);
        }

        protected override void AfterModelSetup()
        {
            base.AfterModelSetup();

            Setup();
        }

        protected override void AfterModelUnsetup()
        {
            base.AfterModelUnsetup();

            ToolsForUI.ClearPanelList<NGUIPanelBase>(ref _subLevels, UiLogic);
        }

        protected override void OnUpdate(params object[] pars)
        {
            base.OnUpdate(pars);

            Setup();
            // An update also rebuilds the stars, whereas a first model setup runs only Setup and
            // leaves the stars to SetupSubLevel.
            SetupSubLevel();
        }

        protected override void OnCustomNotify(int notifyId, params object[] pars)
        {
            base.OnCustomNotify(notifyId, pars);

            switch (notifyId)
            {
                // Notify 1 refreshes only the selection background from Model.Selected and redraws
                // nothing else.
                case 1:
                    {
                        SetSelectState(Model.Selected);
                    }
                    break;
            }
        }

        private void Setup()
        {
            //装备icon
            SetIcon(m_spriteIcon, Model.EquipIcon);
            SetEquipTag(m_sprTagIcon, Model.ItemData);
            // Quality 0 puts a fixed sprite on the background instead of setting the quality
            // frame, which keeps its previous sprite. SetSelectState at the end of Setup can then
            // retint or hide that background.
            if(Model.EquipQuality == 0)
            {
                SetIcon(m_spriteQualityBg, 91202756);
            }else
            //品质框
            {
                SetQualityIcon(m_spriteQuality, Model.EquipQuality);
            }

            // Level 0 hides the tag. Otherwise SubLevel 5 or more picks sprite 91204220 and
            // anything lower picks 91204221; for example, Level 2 with SubLevel 3 shows 91204221.
            if (Model.Level == 0)
            {
                ToolsForUI.FastSetActive(m_spriteLevelTag, false);
            }
            else if (Model.SubLevel >= 5)
            {
                ToolsForUI.FastSetActive(m_spriteLevelTag, true);
                SetIcon(m_spriteLevelTag, 91204220);
            }
            else
            {
                ToolsForUI.FastSetActive(m_spriteLevelTag, true);
                SetIcon(m_spriteLevelTag, 91204221);
            }

            //名称
            if (m_labelName)
            {
                m_labelName.text = Model.EquipName;
            }

            //已装备标记
            if (m_objEquiped)
            {
                m_objEquiped.SetActive(Model.Equiped);
            }

            SetSelectState(Model.Selected);
        }

        void OnClickSelect(GameObject go)
        {
            Model.Dispatch(0);
        }

        public void SetupSubLevel()
        {
            if (m_tableSubLevel)
            {
                // Model.SubLevel is passed as the count, so one star prefab is placed per
                // sub-level. Reposition then lays the stars out in the table.
                ToolsForUI.AddPanelList<NGUIPanelBase>(ref _subLevels, UiLogic, Model.SubLevel, 
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_Equip_PourSoulWindow/Equip_PourSoulWindow_equipDiamond.prefab", 
                    m_tableSubLevel.transform, OnAddOne);

                m_tableSubLevel.Reposition();
            }
        }

        void OnAddOne(NGUIPanelBase aPanel, int nIndex)
        {
        }

        public void SetSelectState(bool state)
        {
            if (m_spriteQualityBg)
            {
                if (state)
                {
                    m_spriteQualityBg.gameObject.SetActive(true);
                    ToolsForUI.FastSetActive(m_spriteQualityBg, true);
                    SetQualityBgIcon(m_spriteQualityBg, Model.EquipQuality);

                }
                else
                {
                    ToolsForUI.FastSetActive(m_spriteQualityBg, false);
                }
            }
        }

        void Update()
        {
            // Runs every frame and reactivates the background's GameObject whatever Model.Selected
            // is.
            if (m_spriteQualityBg)
            {
                m_spriteQualityBg.gameObject.SetActive(true);
            }
        }
    }
}
