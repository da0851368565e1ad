/*
 * Runs the pet inheritance screen. It lists the pets that can pass on their growth, shows before
 * and after values for the source pet and the target pet side by side, shows the cost read from
 * pet config, and starts the inheritance. Init binds to a UiPetInheritLogic, which holds the pet
 * list and the selected and target models, and subscribes to its inherit event; Release undoes
 * each binding. List cells are built on demand through SetUpObj, and picking a cell sets
 * SelectPetModel and redraws both sides. When the inherit event fires, the logic's models and list
 * are reloaded and the screen is redrawn.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui {
    /// <summary>
    /// Most inspector fields are null-checked before use, so an unassigned one leaves only its own
    /// part of the screen unset.
    /// </summary>
    public class UiPetInheritDesigner : NGUIDesignerBase {
        [Header("可传承宠物列表")]
        [SerializeField]
        [Tooltip("鬼宠UIScrollView")]
        UIScrollView m_iUIScrollView;
        [SerializeField]
        [Tooltip("可传承的鬼宠列表GCDListControl")]
        RENLABEXListControl m_iRenlabexListControl;
        [SerializeField]
        [Tooltip("当列表不能点击时显示")]
        GameObject m_objBox;
        [SerializeField]
        [Tooltip("没有可传承的宠物列表时显示")]
        GameObject m_objNoInheritPet;

        [Header("传承宠信息")]
        [SerializeField]
        [Tooltip("传承宠信息")]
        UiPetDetailsInfoPanel m_iInheritPetPanel;
        [SerializeField]
        [Tooltip("传承宠传承之前等级")]
        UILabel m_lblInheritPetLevelFront;
        [SerializeField]
        [Tooltip("传承宠传承之后等级")]
        UILabel m_lblInheritPetLevelAfter;
        [SerializeField]
        [Tooltip("传承宠传承之前培养百分比")]
        UILabel m_lblInheritPetTrainFront;
        [SerializeField]
        [Tooltip("传承宠传承之后培养百分比")]
        UILabel m_lblInheritPetTrainAfter;
        [SerializeField]
        [Tooltip("传承宠传承之前吞噬等级")]
        UILabel m_lblInheritPetSwallowLevelFront;
        [SerializeField]
        [Tooltip("传承宠传承之后吞噬等级")]
        UILabel m_lblInheritPetSwallowLevelAfter;
        [SerializeField]
        [Tooltip("传承宠传承之前阵法等级")]
        UILabel m_lblInheritPetPositionLevelFront;
        [SerializeField]
        [Tooltip("传承宠传承之后阵法等级")]
        UILabel m_lblInheritPetPositionLevelAfter;

        [Header("目标宠信息")]
        [SerializeField]
        [Tooltip("目标宠信息")]
        UiPetDetailsInfoPanel m_iTargetPetPanel;
        [SerializeField]
        [Tooltip("目标宠传承之前等级")]
        UILabel m_lblTargetPetLevelFront;
        [SerializeField]
        [Tooltip("目标宠传承之后等级")]
        UILabel m_lblTargetPetLevelAfter;
        [SerializeField]
        [Tooltip("目标宠传承之前培养百分比")]
        UILabel m_lblTargetPetTrainFront;
        [SerializeField]
        [Tooltip("目标宠传承之后培养百分比")]
        UILabel m_lblTargetPetTrainAfter;
        [SerializeField]
        [Tooltip("目标宠传承之前吞噬等级")]
        UILabel m_lblTargetPetSwallowLevelFront;
        [SerializeField]
        [Tooltip("目标宠传承之后吞噬等级")]
        UILabel m_lblTargetPetSwallowLevelAfter;
        [SerializeField]
        [Tooltip("目标宠传承之前阵法等级")]
        UILabel m_lblTargetPetPositionLevelFront;
        [SerializeField]
        [Tooltip("目标宠传承之后阵法等级")]
        UILabel m_lblTargetPetPositionLevelAfter;

        [Header("传承消耗")]
        [SerializeField]
        [Tooltip("消耗道具品质")]
        UiCommonSmallItemPanel m_iItemConsumePanel;
        [SerializeField]
        [Tooltip("消耗货币Icon")]
        RenlabexUISprite m_sprCurrencyIcon;
        [SerializeField]
        [Tooltip("消耗货币数量")]
        UILabel m_lblCurrency;

        [Header("按钮")]
        [SerializeField]
        [Tooltip("帮助按钮")]
        GameObject m_objHelpBtn;
        [SerializeField]
        [Tooltip("关闭按钮")]
        GameObject m_objCloseBtn;
        [SerializeField]
        [Tooltip("传承按钮")]
        GameObject m_objInheritBtn;

        [Header("特效")]
        [SerializeField]
        [Tooltip("传承特效")]
        UiEffectLoadPanel m_iEffectInherit;
        [SerializeField]
        [Tooltip("传承特效2")]
        UiEffectLoadPanel m_iEffectInherit2;

        /// <summary>
        /// Every list cell is given this same toggle group value, so all the cells' selection
        /// toggles belong to one group.
        /// </summary>
        const int nToggleGroup = 5;

        /// <summary>
        /// Taken from UiLogic in Init and cleared in Release. The Load methods read it without a
        /// null check, so they may run only while it is set.
        /// </summary>
        UiPetInheritLogic m_iLogic;

        public override void Init() {
            base.Init();

            if(UiLogic != null) {
                m_iLogic = UiLogic as UiPetInheritLogic;

                // Removed again in Release; without that, a released screen would still be called
                // when an inheritance completes.
                m_iLogic.MoudlePlay.PetLogic.EventGhostPetExtend += OnGhostPetExtend;

                // Preselects the first pet so the source side has data when the screen opens. With
                // an empty list the selection is left as the logic holds it, and the labels fall
                // back to 0 for a null model.
                if(m_iLogic.PetModelList.Count > 0) {
                    m_iLogic.SelectPetModel = m_iLogic.PetModelList[0];
                }

                // Both effects are initialised hidden here and are only shown by
                // PlayInheritSuccEffect after a successful inheritance.
                if(m_iEffectInherit != null) {
                    m_iEffectInherit.UiLogic = m_iLogic;
                    m_iEffectInherit.Init();
                    m_iEffectInherit.SetActive(false);
                }

                if(m_iEffectInherit2 != null) {
                    m_iEffectInherit2.UiLogic = m_iLogic;
                    m_iEffectInherit2.Init();
                    m_iEffectInherit2.SetActive(false);
                }
            }

            ToolsForUI.AddClickEvent(m_objHelpBtn, OnClickHelp);
            ToolsForUI.AddClickEvent(m_objCloseBtn, OnClickClose);
            ToolsForUI.AddClickEvent(m_objInheritBtn, OnClickInherit);
            ToolsForUI.AddClickEvent(m_objBox, OnClickBox);

            // Runs after m_iLogic is assigned because every Load step reads the logic's pet
            // models.
            InitUI();
        }

        public override void Release() {

            if(m_iLogic != null) {

                m_iLogic.MoudlePlay.PetLogic.EventGhostPetExtend -= OnGhostPetExtend;

                m_iLogic = null;
            }

            // Passing null replaces the click handlers registered in Init, so released buttons no
            // longer call into this screen.
            ToolsForUI.AddClickEvent(m_objHelpBtn, null);
            ToolsForUI.AddClickEvent(m_objCloseBtn, null);
            ToolsForUI.AddClickEvent(m_objInheritBtn, null);
            ToolsForUI.AddClickEvent(m_objBox, null);

            if(m_iInheritPetPanel != null) {
                m_iInheritPetPanel.Release();
            }
            if(m_iTargetPetPanel != null) {
                m_iTargetPetPanel.Release();
            }
            if(m_iItemConsumePanel != null) {
                m_iItemConsumePanel.Release();
            }

            if(m_iEffectInherit != null){
                m_iEffectInherit.SetActive(false);
                m_iEffectInherit.Release();
            }
            if(m_iEffectInherit2 != null){
                m_iEffectInherit2.SetActive(false);
                m_iEffectInherit2.Release();
            }

            // Each list cell goes through OnItemRelease before the base release runs.
            ReleaseListControl();
            base.Release();
        }

        void InitUI() {
            // The blocking box starts hidden; only OnGhostPetExtend can show it again.
            ToolsForUI.FastSetActive(m_objBox, false);

            if(m_iRenlabexListControl != null) {
                // Assigned before LoadPetList refreshes the cell count, so the cell builder is in
                // place when cells are needed.
                m_iRenlabexListControl.EventSetupObj = SetUpObj;
            }

            LoadPetList();
            LoadInheritPet();
            LoadTargetPet();
            LoadInheritConsume();
        }

        void LoadPetList() {
            if(m_iRenlabexListControl != null && m_iLogic != null) {
                // The no-pet hint is shown exactly when the list is empty; both steps are skipped
                // if the list control or logic is missing.
                m_iRenlabexListControl.RefreshCellCount(m_iLogic.PetModelList.Count);
                ToolsForUI.FastSetActive(m_objNoInheritPet, m_iLogic.PetModelList.Count == 0);
            }
        }

        /// <summary>
        /// Returns the cell object for list index nIndex, or null when no object could be obtained
        /// or it lacks a UiPetListModelPanel.
        /// </summary>
        GameObject SetUpObj(int nIndex) {
            GameObject objPet = null;
            // Pooled cells in CellQueue are reused first; a new cell is loaded from StrPetListMode
            // under the list's transform only when the queue is empty.
            if(m_iRenlabexListControl.CellQueue.Count > 0) {
                objPet = m_iRenlabexListControl.CellQueue.Dequeue();
            }
            else {
                objPet = m_iLogic.AddPanelWithPathAndLoacalData(m_iLogic.StrPetListMode, m_iRenlabexListControl.transform);
            }

            if(objPet == null) {
                return null;
            }

            UiPetListModelPanel uiModelPanel = objPet.GetComponent<UiPetListModelPanel>();
            if(uiModelPanel == null) {
                // An object without the panel component is removed at once so it is not left
                // orphaned under the list.
                UiLogic.RemovePanel(objPet);
                return null;
            }

            uiModelPanel.UiLogic = m_iLogic;
            uiModelPanel.Init();
            uiModelPanel.SetUp(m_iLogic.PetModelList[nIndex], OnClickPetModel, bSelect: true);
            uiModelPanel.SetUpToggleGroup(nToggleGroup);

            // Reference comparison against the current selection, so a cell that is rebuilt while
            // scrolling keeps its selected look only if it shows the selected pet.
            if(m_iLogic.PetModelList[nIndex] == m_iLogic.SelectPetModel) {
                //设置选中
                uiModelPanel.SetUpSelectToggleShow();
            }

            return objPet;
        }

        //释放列表中对象
        void ReleaseListControl() {
            if(m_iRenlabexListControl != null) {
                m_iRenlabexListControl.Release(OnItemRelease);
            }
        }

        //清除对象 和 数据 . 
        void OnItemRelease(GameObject aObj) {

            // The panel is released when present, and the object is removed either way.
            UiPetListModelPanel uiPanel = aObj.GetComponent<UiPetListModelPanel>();
            if(uiPanel != null) {
                uiPanel.Release();
            }
            UiLogic.RemovePanel(aObj);
        }

        /// <summary>
        /// A null model is ignored. The target side is redrawn as well, because its after values
        /// are taken from the selected pet.
        /// </summary>
        void OnClickPetModel(CPetModel iPetModel, UiPetListModelPanel panel) {
            if(iPetModel == null) {
                return;
            }

            if(m_iLogic != null) {
                m_iLogic.SelectPetModel = iPetModel;
                LoadInheritPet();
                LoadTargetPet();
            }
        }

        //设置传承宠物信息
        void LoadInheritPet() {
            LoadPetDetailsInfo(m_iInheritPetPanel, m_iLogic.SelectPetModel);
            LoadPetLevel(m_iLogic.SelectPetModel);
            LoadPetTrain(m_iLogic.SelectPetModel);
            LoadPetSwallow(m_iLogic.SelectPetModel);
            LoadPetFormation(m_iLogic.SelectPetModel);
        }

        //设置目标宠物信息
        void LoadTargetPet() {
            // The target side passes bInherit true. The front values come from the target pet and
            // the after values from the selected pet, showing what the target would receive.
            LoadPetDetailsInfo(m_iTargetPetPanel, m_iLogic.TargetPetModel);
            LoadPetLevel(m_iLogic.TargetPetModel, true, m_iLogic.SelectPetModel);
            LoadPetTrain(m_iLogic.TargetPetModel, true, m_iLogic.SelectPetModel);
            LoadPetSwallow(m_iLogic.TargetPetModel, true, m_iLogic.SelectPetModel);
            LoadPetFormation(m_iLogic.TargetPetModel, true, m_iLogic.SelectPetModel);
        }

        void LoadInheritConsume() {
            // The config list is read by position: entry 0 is the currency cost and entry 1 is the
            // item cost. With fewer than two entries, the item panel is released and the currency
            // icon and label are left as they were.
            List<IdAndIntValue> ltInheritConsume = PetConfigData.Get().ltInheritConsume;

            if(ltInheritConsume == null || ltInheritConsume.Count < 2) {
                if(m_iItemConsumePanel != null) {
                    m_iItemConsumePanel.Release();
                }
                return;
            }

            IdAndIntValue iCurrency = ltInheritConsume[0];
            if(iCurrency != null) {
                ItemBaseData itemBaseData;
                // The icon is set only when the currency id exists in the item table, while the
                // amount label is set regardless.
                if(AData<ItemBaseData>.Dict.TryGetValue(iCurrency.nID, out itemBaseData)) {
                    SetIcon(m_sprCurrencyIcon, itemBaseData.icon);
                }
                if(m_lblCurrency != null) {
                    m_lblCurrency.text = CTools.ShowWPipecesOver(iCurrency.nValue);
                }
            }

            IdAndIntValue iItemConsume = ltInheritConsume[1];
            if(m_iItemConsumePanel != null && iItemConsume != null) {
                m_iItemConsumePanel.UiLogic = UiLogic;
                ItemBaseData itemBaseData;

                // A failed lookup leaves itemBaseData null, and it is still passed to SetItemData
                // together with the count.
                AData<ItemBaseData>.Dict.TryGetValue(iItemConsume.nID, out itemBaseData);
                m_iItemConsumePanel.SetItemData(itemBaseData, iItemConsume.nValue);
            }
        }

        void LoadPetDetailsInfo(UiPetDetailsInfoPanel iPetInfo, CPetModel iPetModel) {
            if(iPetInfo != null) {
                iPetInfo.UiLogic = m_iLogic;
                iPetInfo.SetUp(iPetModel, E_HelpExplain.None, false, false);
                iPetInfo.SetPetBattleTeamLeader(null);
            }
        }

        /// <summary>
        /// bInherit picks which label pair is written. When true, iPetModel is the target and fills
        /// the front label, and iInheritPetModel is the source and fills the after label. When
        /// false, only iPetModel is used and the after label is fixed at 1. A null model shows 0.
        /// </summary>
        void LoadPetLevel(CPetModel iPetModel, bool bInherit = false, CPetModel iInheritPetModel = null) {
            if(bInherit) {
                if(m_lblTargetPetLevelFront != null) {
                    m_lblTargetPetLevelFront.text = CTools.GetTextByStrID(90162101, iPetModel != null ? iPetModel.PetLevel : 0);
                }
                if(m_lblTargetPetLevelAfter != null) {
                    m_lblTargetPetLevelAfter.text = CTools.GetTextByStrID(90162101, iInheritPetModel != null ? iInheritPetModel.PetLevel : 0);
                }
            }
            else {
                if(m_lblInheritPetLevelFront != null) {
                    m_lblInheritPetLevelFront.text = CTools.GetTextByStrID(90162101, iPetModel != null ? iPetModel.PetLevel : 0);
                }
                if(m_lblInheritPetLevelAfter != null) {
                    m_lblInheritPetLevelAfter.text = CTools.GetTextByStrID(90162101, 1);
                }
            }
        }

        /// <summary>
        /// The percentage is (int)(GetPetPropPercent() * 100), which truncates; for example 0.456
        /// becomes 45.6 and shows as 45. The source pet's after value is fixed at 0.
        /// </summary>
        void LoadPetTrain(CPetModel iPetModel, bool bInherit = false, CPetModel iInheritPetModel = null) {
            if(bInherit) {
                if(m_lblTargetPetTrainFront != null) {
                    m_lblTargetPetTrainFront.text = CTools.GetTextByStrID(90098148, iPetModel != null ? (int)(iPetModel.GetPetPropPercent() * 100) : 0);
                }
                if(m_lblTargetPetTrainAfter != null) {
                    m_lblTargetPetTrainAfter.text = CTools.GetTextByStrID(90098148, iInheritPetModel != null ? (int)(iInheritPetModel.GetPetPropPercent() * 100) : 0);
                }
            }
            else {
                if(m_lblInheritPetTrainFront != null) {
                    m_lblInheritPetTrainFront.text = CTools.GetTextByStrID(90098148, iPetModel != null ? (int)(iPetModel.GetPetPropPercent() * 100) : 0);
                }
                if(m_lblInheritPetTrainAfter != null) {
                    m_lblInheritPetTrainAfter.text = CTools.GetTextByStrID(90098148, 0);
                }
            }
        }

        /// <summary>
        /// Works like LoadPetLevel but uses FuseLevel, and the source pet's after value is fixed at
        /// 0 instead of 1.
        /// </summary>
        void LoadPetSwallow(CPetModel iPetModel, bool bInherit = false, CPetModel iInheritPetModel = null) {
            if(bInherit) {
                if(m_lblTargetPetSwallowLevelFront != null) {
                    m_lblTargetPetSwallowLevelFront.text = CTools.GetTextByStrID(90162101, iPetModel != null ? iPetModel.FuseLevel : 0);
                }
                if(m_lblTargetPetSwallowLevelAfter != null) {
                    m_lblTargetPetSwallowLevelAfter.text = CTools.GetTextByStrID(90162101, iInheritPetModel != null ? iInheritPetModel.FuseLevel : 0);
                }
            }
            else {
                if(m_lblInheritPetSwallowLevelFront != null) {
                    m_lblInheritPetSwallowLevelFront.text = CTools.GetTextByStrID(90162101, iPetModel != null ? iPetModel.FuseLevel : 0);
                }
                if(m_lblInheritPetSwallowLevelAfter != null) {
                    m_lblInheritPetSwallowLevelAfter.text = CTools.GetTextByStrID(90162101, 0);
                }
            }
        }

        /// <summary>
        /// Works like LoadPetLevel but uses PetFormationLevel; the source pet's after value is
        /// fixed at 1.
        /// </summary>
        void LoadPetFormation(CPetModel iPetModel, bool bInherit = false, CPetModel iInheritPetModel = null) {
            if(bInherit) {
                if(m_lblTargetPetPositionLevelFront != null) {
                    m_lblTargetPetPositionLevelFront.text = CTools.GetTextByStrID(90162101, iPetModel != null ? iPetModel.PetFormationLevel : 0);
                }
                if(m_lblTargetPetPositionLevelAfter != null) {
                    m_lblTargetPetPositionLevelAfter.text = CTools.GetTextByStrID(90162101, iInheritPetModel != null ? iInheritPetModel.PetFormationLevel : 0);
                }
            }
            else {
                if(m_lblInheritPetPositionLevelFront != null) {
                    m_lblInheritPetPositionLevelFront.text = CTools.GetTextByStrID(90162101, iPetModel != null ? iPetModel.PetFormationLevel : 0);
                }
                if(m_lblInheritPetPositionLevelAfter != null) {
                    m_lblInheritPetPositionLevelAfter.text = CTools.GetTextByStrID(90162101, 1);
                }
            }
        }

        void OnClickClose(GameObject go) {
            if(m_iLogic != null) {
                m_iLogic.Close();
            }
        }
        /// <summary>
        /// The help button always opens the BODY_REBORN explanation, whichever pet is selected.
        /// </summary>
        void OnClickHelp(GameObject go) {
            if(m_iLogic != null) {
                //直接打开传承帮助文本索引
                m_iLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.BODY_REBORN);
            }
        }
        /// <summary>
        /// Two checks run before DoInherit: a pet must be selected, and IsCultivate must be true
        /// for it. Each failure shows its own notice and stops. The screen is redrawn later through
        /// OnGhostPetExtend, not here.
        /// </summary>
        void OnClickInherit(GameObject go) {
            if(m_iLogic != null) {

                if(m_iLogic.SelectPetModel == null) {
                    m_iLogic.MoudlePlay.ShowNotice(90162688, 0);
                    return;
                }
                //宠物是否已培养（有没有可以传承的培养属性）
                if(!m_iLogic.SelectPetModel.IsCultivate()) {
                    m_iLogic.MoudlePlay.ShowNotice(90162679, 0);
                    return;
                }

                m_iLogic.DoInherit();
            }
        }
        /// <summary>
        /// When active, this box stands in front of the list, and a click on it only shows a
        /// notice.
        /// </summary>
        void OnClickBox(GameObject go) {
            if(m_iLogic != null) {
                m_iLogic.MoudlePlay.ShowNotice(90162673, 0);
            }
        }

        //播放传承成功特效
        void PlayInheritSuccEffect() {
            // This class hides the effects again only in Init and Release, so they stay active for
            // the rest of the screen's life.
            if(m_iEffectInherit != null) {
                m_iEffectInherit.SetActive(true);
            }
            if(m_iEffectInherit2 != null) {
                m_iEffectInherit2.SetActive(true);
            }
        }

        //传承成功刷新目标宠信息
        void OnGhostPetExtend(string strInheritID, string strTargetID) {
            // Events that arrive after Release find m_iLogic null and are ignored.
            if(m_iLogic == null) {
                return;
            }

            PlayInheritSuccEffect();
            // Order matters. The target is reloaded first, then the selection is looked up again
            // by strInheritID so it points at the updated model, and then the inheritable list is
            // rebuilt before its cell count is refreshed.
            m_iLogic.LoadTargetPetModel();
            m_iLogic.SelectPetModel = m_iLogic.MoudlePlay.PetLogic.FindByPetSpriteID(strInheritID);
            m_iLogic.LoadCanInheritPetList();
            LoadPetList();
            // Only the two detail panels are redrawn here. The before and after labels keep their
            // old values until another pet is clicked.
            LoadPetDetailsInfo(m_iInheritPetPanel, m_iLogic.SelectPetModel);
            LoadPetDetailsInfo(m_iTargetPetPanel, m_iLogic.TargetPetModel);

            // With no target model, the box keeps whatever state it had; otherwise it blocks the
            // list whenever IsCultivateNotContainLevel is true for the target.
            if(m_iLogic.TargetPetModel != null) {
                ToolsForUI.FastSetActive(m_objBox, m_iLogic.TargetPetModel.IsCultivateNotContainLevel());
            }
        }
    }
}
