/*
 * Detail panel for the part slot picked on the refit screen, run by the shared UiMountRefitLogic
 * that Init caches from UiLogic. It has two modes on two roots, and Init hides both.
 * SetNoEquipTips shows the no-equipment tip root, while SetHasEquipTips shows the other root and
 * rebuilds the list of candidate part rows from the logic. Setup fills the icon, quality, name, GS
 * and weight of the part installed in a hole and stores that hole for the replace, refit and
 * put-off buttons, which forward to the logic. Row panels are instantiated from prefab paths
 * through the logic and get UiLogic before their Init.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 部件界面替换的部件详情界面
    /// </summary>
    public class UiMountPartItemInfoPanel : NGUIPanelBase
    {
        #region 成员变量
        /// <summary>
        /// 装备图标
        /// </summary>
        [SerializeField, Tooltip("装备图标")]
        private UISprite m_uiSpriteIcon;
        /// <summary>
        /// 装备品质
        /// </summary>
        [SerializeField, Tooltip("装备品质")]
        private RenlabexUISprite m_SpriteQuality;
        /// <summary>
        /// 装备名称
        /// </summary>
        [SerializeField, Tooltip("装备名称")]
        private UILabel m_uiLabelName;
        /// <summary>
        /// 装备GS
        /// </summary>
        [SerializeField, Tooltip("装备GS")]
        private UILabel m_uiLabelGS;
        /// <summary>
        /// 替换按钮
        /// </summary>
        [SerializeField, Tooltip("替换按钮")]
        private UIButton m_uiButtonReplace;
        /// <summary>
        /// 改装按钮
        /// </summary>
        [SerializeField, Tooltip("改装按钮")]
        private UIButton m_uiButtonRefit;
        /// <summary>
        /// 卸下按钮
        /// </summary>
        [SerializeField, Tooltip("卸下按钮")]
        private UIButton m_uiButtonPutOff;
        /// <summary>
        /// 属性
        /// </summary>
        [SerializeField, Tooltip("属性")]
        private UiEquipmentPropListPanel m_uiEquipmentPropListPanel;
        /// <summary>
        /// 属性列表UITable
        /// </summary>
        [SerializeField, Tooltip("当前属性Table")]
        private UITable m_uiTableCurProperty;
        /// <summary>
        /// 属性列表scrollView
        /// </summary>
        [SerializeField, Tooltip("当前属性scrollView")]
        private UIScrollView m_uiScrollViewCurProperty;
        /// <summary>
        /// 附加属性列表Table
        /// </summary>
        [SerializeField, Tooltip("附加属性table")]
        private UITable m_uiTableAddProperty;




        /// <summary>
        /// 部件负重
        /// </summary>
        [SerializeField, Tooltip("部件负重")]
        private UILabel m_uiLabelMountEquip;
        [SerializeField, Tooltip("有坐骑装备root")]
        private Transform m_traHasMountEquipRoot;
        [SerializeField, Tooltip("没有坐骑装备提示root")]
        private Transform m_traNoMountEquipTipsRoot;
        [SerializeField, Tooltip("没有装备的获取按钮")]
        private UIButton m_uiButtonGet;

        [SerializeField, Tooltip("scrollView")]
        private UIScrollView m_uiSrollView;


        [SerializeField, Tooltip("UItable")]
        private UITable m_uiTableTitle;
        /// <summary>
        /// 龙骑改装的部件位置
        /// </summary>
        private CMountHoleInfo m_aMountHoleInfo;
        /// <summary>
        /// 改装逻辑
        /// </summary>
        private UiMountRefitLogic m_aMountRefitLogic;
        /// <summary>
        /// 界面开始时处理属性预设列表
        /// </summary>
        private List<UiEquipmentPropItemPanel> m_ltEquipPropItemPanel;


        /// <summary>
        /// 替换坐骑列表
        /// </summary>
        private List<UiMountRefitItemPanel> m_ltMountRefitItemPanel;
        #endregion

        #region 公共接口
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();
            // Assigning onClick replaces any earlier delegate on the listener rather than adding
            // one, so calling Init twice does not double the handlers.
            if (this.m_uiButtonReplace != null)
            {
                UIEventListener.Get(this.m_uiButtonReplace.gameObject).onClick = OnClickReplaceBtn;
            }
            if (this.m_uiButtonRefit != null)
            {
                UIEventListener.Get(this.m_uiButtonRefit.gameObject).onClick = OnClickRefitBtn;
            }
            if (this.m_uiButtonPutOff != null)
            {
                UIEventListener.Get(this.m_uiButtonPutOff.gameObject).onClick = OnClickPutOffBtn;
            }
            if (m_uiButtonGet != null)
            {
                UIEventListener.Get(this.m_uiButtonGet.gameObject).onClick = OnClickGet;
            }
            // Both roots start hidden; nothing is visible until SetNoEquipTips or SetHasEquipTips
            // picks a mode.
            if (m_traNoMountEquipTipsRoot != null)
            {
                m_traNoMountEquipTipsRoot.gameObject.SetActive(false);
            }
            if (m_traHasMountEquipRoot != null)
            {
                m_traHasMountEquipRoot.gameObject.SetActive(false);
            }
            // Resolved last, after base.Init; the as-cast gives null for any other logic type.
            this.m_aMountRefitLogic = base.UiLogic as UiMountRefitLogic;
        }

        /// <summary>
        /// 点击道具获取途径
        /// </summary>
        /// <param name="go"></param>
        private void OnClickGet(GameObject go)
        {
            // This panel's local position is handed to OpenGetTips along with the request.
            m_aMountRefitLogic.OpenGetTips(this.transform.localPosition);
        }
        /// <summary>
        /// （已安装部件界面）点击卸下按钮
        /// </summary>
        /// <param name="go"></param>
        void OnClickPutOffBtn(GameObject go)
        {
            // Does nothing until Setup has stored a hole. The part passed is read from that hole
            // at click time, so it may be null if the hole has been emptied since.
            if (this.m_aMountRefitLogic != null && this.m_aMountHoleInfo != null)
            {
                m_aMountRefitLogic.PutOffMountHole(m_aMountHoleInfo.PartItem);
            }
        }

        /// <summary>
        /// （已安装部件界面）点击改装按钮
        /// </summary>
        /// <param name="go"></param>
        void OnClickRefitBtn(GameObject go)
        {
            // Forwards whatever hole the last successful Setup stored, which is null before any
            // Setup.
            this.m_aMountRefitLogic.OpenMountRefit(this.m_aMountHoleInfo);
        }
        /// <summary>
        /// （已安装部件界面）点击替换按钮
        /// </summary>
        /// <param name="go"></param>
        void OnClickReplaceBtn(GameObject go)
        {
            if (this.m_aMountHoleInfo != null && this.m_aMountRefitLogic != null)
            {
                // The id-taking GetMountPartItem runs first and its result is discarded, so only
                // its effect on the logic matters before OpenChoosePart opens the chooser.
                this.m_aMountRefitLogic.GetMountPartItem(this.m_aMountHoleInfo.HoleId);
                this.m_aMountRefitLogic.OpenChoosePart();
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            // Clears the three action-button handlers that Init set, before the base release.
            if (this.m_uiButtonReplace != null)
            {
                UIEventListener.Get(this.m_uiButtonReplace.gameObject).onClick = null;
            }
            if (this.m_uiButtonRefit != null)
            {
                UIEventListener.Get(this.m_uiButtonRefit.gameObject).onClick = null;
            }
            if (this.m_uiButtonPutOff != null)
            {
                UIEventListener.Get(this.m_uiButtonPutOff.gameObject).onClick = null;
            }
            base.Release();
        }

        /// <summary>
        /// 设置已安装部件界面
        /// </summary>
        /// <param name="aHole"></param>
        public void Setup(CMountHoleInfo aHole)
        {
            // aHole must not be null. An empty slot, or a part without model data, returns early
            // and leaves the stored hole and all labels from the previous call unchanged.
            CMountPartItemInfo mountPart = aHole.PartItem;
            if (mountPart == null || mountPart.aModelData == null)
            {
                return;
            }
            // The hole is stored only after the part checks pass, so the buttons keep acting on
            // the last hole that had a complete part.
            this.m_aMountHoleInfo = aHole;
            // Unity's bool conversion on the sprite is false both for an unassigned reference and
            // for a destroyed object.
            if (this.m_uiSpriteIcon)
            {
                SetIcon(m_uiSpriteIcon, mountPart.aModelData.icon, null, false);
            }
            if (this.m_SpriteQuality != null)
            {
                SetQualityIcon(m_SpriteQuality, mountPart.aModelData.quality);
            }
            if (this.m_uiLabelName != null)
            {
                m_uiLabelName.text = CTools.GetTextByTxtData(mountPart.aModelData.name);
            }
            if (this.m_uiLabelGS != null)
            {
                this.m_uiLabelGS.text = mountPart.GS.ToString();
            }

            if (this.m_uiLabelMountEquip != null)
            {
                // The weight label shows para5 of the part's model data, read again through aHole
                // rather than through the local mountPart.
                this.m_uiLabelMountEquip.text = aHole.PartItem.aModelData.para5.ToString();
            }
        }
        /// <summary>
        /// 设置属性列表
        /// </summary>
        /// <param name="aItem"></param>
        private void SetipProperty(CMountPartItemInfo aItem)
        {
            // All three widgets must be assigned, otherwise nothing is rebuilt. For an item that
            // is not a MountPart, the old rows stay and only the scroll view is reset.
            if (this.m_uiTableCurProperty != null && this.m_uiScrollViewCurProperty != null && this.m_uiTableAddProperty != null)
            {
                if (aItem.GetItemType() == ItemType.MountPart)
                {
                    //当前属性
                    RemovePropertyList();
                    // A new list is created after the old rows are cleared, and both the base and
                    // the added properties are appended to it, so it holds every row from both
                    // tables.
                    this.m_ltEquipPropItemPanel = new List<UiEquipmentPropItemPanel>();
                    SetupMountRefitProp(aItem.ltPropBase, m_uiTableCurProperty);
                    //附加属性
                    SetupMountRefitProp(aItem.ltPropAdd, m_uiTableAddProperty);
                }
                this.m_uiScrollViewCurProperty.ResetPosition();
            }
        }
        /// <summary>
        /// 设置改装属性列表
        /// </summary>
        /// <param name="ltEquipPropInfo"></param>
        /// <param name="m_traParent"></param>
        private void SetupMountRefitProp(List<CEquipItemPropInfo> ltEquipPropInfo, UITable m_traParent)
        {
            // A null or empty list adds no rows and skips the table Reposition.
            if (ltEquipPropInfo != null && ltEquipPropInfo.Count > 0)
            {
                UiEquipmentPropItemPanel aPropItemPanel = null;
                for (int i = 0; i < ltEquipPropInfo.Count; i++)
                {
                    GameObject gm = m_aMountRefitLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_RefitWindow/Mounts_Refit_SpecsModel1.prefab", m_traParent.transform);
                    if (gm != null)
                    {
                        aPropItemPanel = gm.GetComponent<UiEquipmentPropItemPanel>();
                        if (aPropItemPanel != null)
                        {
                            // UiLogic is given before Init so the row starts with the shared
                            // logic.
                            aPropItemPanel.UiLogic = base.UiLogic;
                            aPropItemPanel.Init();
                            var cfg = LiteExtra.AData<RENLABEX.Data.PropertyData>.Dict[ltEquipPropInfo[i].nPropId];
                            // The value is cast to int, which truncates toward zero, so 12.7 is
                            // shown as 12. The last flag alternates by index within each table:
                            // rows 0, 1 and 2 get true, false and true.
                            aPropItemPanel.GetProertyById(cfg, (int)ltEquipPropInfo[i].fPropValue, i % 2 == 0);
                            m_ltEquipPropItemPanel.Add(aPropItemPanel);
                        }
                    }
                }
                // Reposition lays out the table once, after all the new rows have been added.
                m_traParent.Reposition();
            }
        }



        /// <summary>
        /// 清空属性列表
        /// </summary>
        private void RemovePropertyList()
        {
            // An empty list is left as it is; SetipProperty replaces it with a new one anyway.
            if (this.m_ltEquipPropItemPanel != null && this.m_ltEquipPropItemPanel.Count > 0)
            {
                ToolsForUI.ClearPanelList(ref this.m_ltEquipPropItemPanel, this.m_aMountRefitLogic);
                this.m_ltEquipPropItemPanel = null;
            }
        }

        /// <summary>
        /// 点击位置空（没有安装部件界面）
        /// </summary>
        public void SetNoEquipTips()
        {
            if (m_traHasMountEquipRoot != null)
            {
                m_traHasMountEquipRoot.gameObject.SetActive(false);
            }
            if (m_traNoMountEquipTipsRoot != null)
            {
                m_traNoMountEquipTipsRoot.gameObject.SetActive(true);
            }
        }


        /// <summary>
        /// 设置空部件界面
        /// </summary>
        /// <param name="aHole"></param>
        public void SetHasEquipTips(CMountHoleInfo aHole)
        {
            // Needs both a hole and the logic; otherwise the roots and the list keep their current
            // state.
            if (aHole != null && this.m_aMountRefitLogic != null)
            {
                // Old rows go through ToolsForUI.ClearPanelList before the roots switch and the
                // list is rebuilt.
                RemoveMountList();
                if (m_traNoMountEquipTipsRoot != null)
                {
                    m_traNoMountEquipTipsRoot.gameObject.SetActive(false);
                }
                if (m_traHasMountEquipRoot != null)
                {
                    m_traHasMountEquipRoot.gameObject.SetActive(true);
                }
                SetMountPartList(aHole);
            }
        }
        /// <summary>
        /// 替换部件列表
        /// </summary>
        public List<UiMountRefitItemPanel> ltMountRefitItemPanel
        {
            get { return m_ltMountRefitItemPanel; }
        }
        /// <summary>
        /// 设置替换部件列表
        /// </summary>
        /// <param name="aHole"></param>
        private void SetMountPartList(CMountHoleInfo aHole)
        {
            if (this.m_uiSrollView != null && this.m_uiTableTitle != null && aHole != null)
            {
                // Candidates come from the parameterless GetMountPartItem, not from aHole; aHole
                // only supplies the reference GS.
                List<CItemBaseInfo> ltItem = this.m_aMountRefitLogic.GetMountPartItem();
                // The row list is created once and then reused across rebuilds.
                if (this.m_ltMountRefitItemPanel == null)
                {
                    this.m_ltMountRefitItemPanel = new List<UiMountRefitItemPanel>();
                }
                if (ltItem != null)
                {
                    UiMountRefitItemPanel aPanel = null;
                    for (int i = 0; i < ltItem.Count; i++)
                    {
                        CMountPartItemInfo mountPart = ltItem[i] as CMountPartItemInfo;
                        // Entries that are not CMountPartItemInfo get no row.
                        if (mountPart == null)
                        {
                            continue;
                        }
                        GameObject gm = m_aMountRefitLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_RefitWindow/refitwindow_refitpartModel.prefab", m_uiTableTitle.transform);
                        if (gm != null)
                        {
                            aPanel = gm.GetComponent<UiMountRefitItemPanel>();
                            if (aPanel != null)
                            {
                                aPanel.UiLogic = base.UiLogic;
                                aPanel.Init();
                                int gs = 0;
                                if (aHole.PartItem != null)
                                {
                                    // Each row receives the installed part's GS as a reference, or
                                    // 0 when the slot is empty. For example, an installed GS of
                                    // 850 is passed to every row.
                                    gs = aHole.PartItem.GS;
                                }
                                aPanel.Setup(mountPart, gs);
                                m_ltMountRefitItemPanel.Add(aPanel);
                            }
                            else
                            {
                                // An instance without a UiMountRefitItemPanel is handed back to
                                // the logic instead of being kept.
                                m_aMountRefitLogic.RemovePanel(gm);
                            }
                        }
                    }
                    // Layout and scroll position are reset once after the loop, including when the
                    // candidate list is empty.
                    m_uiTableTitle.Reposition();
                    m_uiSrollView.ResetPosition();
                }
            }
        }
        /// <summary>
        /// 清空部件列表
        /// </summary>
        private void RemoveMountList()
        {
            if (this.m_ltMountRefitItemPanel != null && base.UiLogic != null)
            {
                // The list is passed by ref, so ClearPanelList may replace the field itself;
                // SetMountPartList recreates it if it comes back null.
                ToolsForUI.ClearPanelList(ref this.m_ltMountRefitItemPanel, base.UiLogic);
            }
        }
        /// <summary>
        /// 设置是否显示
        /// </summary>
        /// <param name="bShow"></param>
        public void SetShow(bool bShow)
        {
            // Toggles the whole panel's GameObject, which also hides or shows both roots and any
            // rows.
            this.gameObject.SetActive(bShow);
        }
        #endregion
    }
}
