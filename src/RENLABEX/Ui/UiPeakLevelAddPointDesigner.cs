/*
 * Drives a point-allocation window: the right column holds one add-point panel per primary
 * property, the left column one detail panel per secondary property, and a label shows the points
 * still unspent. Each right panel reports every change through OffsetAddPointProperty, which
 * clamps it against the local and server-side remaining points, then updates the left previews and
 * the combat-power gain. Confirm sends the positive additions to the logic object, whose
 * completion event plays one effect per listed property on a repeating timer while editing is
 * blocked. The refresh methods rebuild everything from PeakLevelInfo, and ShowFinished builds
 * nothing unless Init resolved the logic object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiPeakLevelAddPointDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("左侧列表")]
        private UITable m_uiLeftPropertyPoint;

        [SerializeField]
        [Tooltip("左侧列表的滑动")]
        private UIScrollView m_uiLeftScrollView;

        [SerializeField]
        [Tooltip("剩余点数")]
        private UILabel m_uiResiduePoint;

        [SerializeField]
        [Tooltip("右侧列表")]
        private UITable m_uiRightPropertyPoint;

        [SerializeField]
        [Tooltip("加点预览")]
        private GameObject m_uiAddPointPreview;

        [SerializeField]
        [Tooltip("增加的战斗力")]
        private UILabel m_uiAddPointUpFight;

        [SerializeField]
        [Tooltip("推荐加点按钮")]
        private GameObject m_uiRecommendAddPoint;

        [SerializeField]
        [Tooltip("重置加点")]
        private GameObject m_uiResetAddPoint;

        [SerializeField]
        [Tooltip("确认按钮")]
        private GameObject m_uiConfirm;

        [SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject m_uiClose;

        [SerializeField]
        [Tooltip("帮助")]
        private GameObject m_uiHelp;

        /// <summary>
        /// Period of the repeating timer that steps through the success effects, one effect per
        /// tick.
        /// </summary>
        [SerializeField]
        [Tooltip("加点成功的特效时间")]
        private float m_uiEffectTime = 0.4f;

        /// <summary>
        /// Effect transform handed to detail panels while animating; its original parent is
        /// captured in Init and put back in Release.
        /// </summary>
        [SerializeField]
        [Tooltip("特效的位置")]
        private Transform m_uiEffectTraPar;

        [SerializeField]
        [Tooltip("加点成功的特效")]
        private UiEffectLoadPanel m_uiEffectLoadPanel;

        private UiPeakLevelAddPointLogic m_aUiLogic;
        private List<UiPropertyDetailsPanel> m_ltPropertyDetailsPanel;//左侧的属性列表
        private List<UiPropertyAddPointPanel> m_ltPropertyAddPointPanel;//右侧的属性列表

        /// <summary>
        /// Points already allocated across all primary properties, summed by
        /// RedreshAddPropertyPoint; together with nResiduePoint it gives the scale for every right
        /// panel's bars, and it is the amount passed to ResetPeakPoint.
        /// </summary>
        private int nAddPropertyPointNum;//增加总加点数
        /// <summary>
        /// Locally remaining points; starts at PeakLevelInfo.ResiduePoint, drops as points are
        /// allocated and is never allowed above that server value.
        /// </summary>
        private int nResiduePoint;//剩余的点数

        /// <summary>
        /// Queue of property IDs still to animate; each timer tick consumes from the head.
        /// </summary>
        private List<int> arrPlayEffect;//需要播放特效的列表
        /// <summary>
        /// Key that owns this window's timer callbacks so TimeCallBack.StopAllSelf can stop them as
        /// a group.
        /// </summary>
        private object objEffectTime = new object();
        private Transform effectPar;
        /// <summary>
        /// True while the success sequence runs; OffsetAddPointProperty returns 0 in that state, so
        /// no allocation can change.
        /// </summary>
        private bool bPlayerAnimator;
        /// <summary>
        /// Net points added in the current edit, summed from every applied delta; the preview
        /// object is visible only while it is non-zero.
        /// </summary>
        private int nAddPropertyCount;
        /// <summary>
        /// Combat-power gain of the current edit, accumulated per applied delta and shown in
        /// m_uiAddPointUpFight; negative deltas subtract from it.
        /// </summary>
        private int nAddFightNum;//增加的总战力

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // The cast yields null for any other logic type, in which case no events are hooked
            // and ShowFinished builds no panels.
            m_aUiLogic = UiLogic as UiPeakLevelAddPointLogic;
            if (m_aUiLogic != null)
            {
                // Both subscriptions are removed in Release; the first triggers a full rebuild,
                // the second starts the success sequence after an allocation completes.
                m_aUiLogic.MoudlePlay.EventRefreshPeakLevelAddProperty += RefreshPeakLevelAddProperty;
                m_aUiLogic.EventRefreshAddPointFinsh += RefreshAddPointFinsh;
            }
            if (m_uiEffectTraPar != null)
            {
                // Remember the effect's original parent so Release can restore it after animations
                // have handed the transform to detail panels.
                effectPar = m_uiEffectTraPar.parent;
            }
            if (m_uiEffectLoadPanel != null)
            {
                m_uiEffectLoadPanel.UiLogic = UiLogic;
                m_uiEffectLoadPanel.Init();
                // The effect panel starts hidden; PlayAddPointAnimator switches its effect on for
                // each step and off at the end.
                m_uiEffectLoadPanel.SetActive(false);
            }
            base.Init();
        }

        /// <summary>
        /// 界面显示之后
        /// </summary>
        public override void ShowFinished()
        {
            if (m_aUiLogic != null)
            {
                RefreshPeakLevelAddProperty();
                InitBtn();
            }
            base.ShowFinished();
        }

        /// <summary>
        /// 初始化按钮
        /// </summary>
        void InitBtn()
        {
            if (m_uiRecommendAddPoint != null)
            {
                // Assigning onClick replaces any earlier handler, so showing the window again does
                // not stack handlers.
                UIEventListener.Get(m_uiRecommendAddPoint).onClick = OnClickRecommendAddPoint;
            }
            if (m_uiResetAddPoint != null)
            {
                UIEventListener.Get(m_uiResetAddPoint).onClick = OnClickResetAddPoint;
            }
            if (m_uiConfirm != null)
            {
                UIEventListener.Get(m_uiConfirm).onClick = OnClickConfirm;
            }
            if (m_uiClose != null)
            {
                UIEventListener.Get(m_uiClose).onClick = OnClickClose;
            }
            if (m_uiHelp != null)
            {
                UIEventListener.Get(m_uiHelp).onClick = OnClickHelp;
            }
        }

        /// <summary>
        /// 点击说明
        /// </summary>
        /// <param name="go"></param>
        private void OnClickHelp(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                m_aUiLogic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.Peak_Help);
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            // Stop the sequence and its timer first so no tick runs against the panels cleared
            // below.
            bPlayerAnimator = false;
            TimeCallBack.StopAllSelf(objEffectTime);
            if (m_uiEffectTraPar != null && effectPar != null)
            {
                // Return the effect transform to the parent captured in Init.
                m_uiEffectTraPar.parent = effectPar;
            }
            if (m_uiEffectLoadPanel != null)
            {
                m_uiEffectLoadPanel.SetActive(false);
                m_uiEffectLoadPanel.Release();
            }
            // Both panel lists are released through the shared helper, which takes each list by
            // ref.
            ToolsForUI.ClearPanelList(ref m_ltPropertyDetailsPanel, UiLogic);
            ToolsForUI.ClearPanelList(ref m_ltPropertyAddPointPanel, UiLogic);
            if (m_aUiLogic != null)
            {
                m_aUiLogic.MoudlePlay.EventRefreshPeakLevelAddProperty -= RefreshPeakLevelAddProperty;
                m_aUiLogic.EventRefreshAddPointFinsh -= RefreshAddPointFinsh;
            }
            nAddPropertyCount = 0;
            base.Release();
        }

        /// <summary>
        /// 刷新加点完成的返回
        /// </summary>
        /// <param name="ltProperty"></param>
        void RefreshAddPointFinsh(List<int> ltProperty)
        {
            // Cancel any sequence still running before starting a new one.
            TimeCallBack.StopAllSelf(objEffectTime);
            // A missing or empty list means nothing to animate, so the right column and the
            // counters are rebuilt straight away.
            if (ltProperty == null || ltProperty.Count == 0)
            {
                RefreshAddPointProperty();
                return;
            }

            // Clear the gain so it no longer counts the edit that was just confirmed.
            nAddFightNum = 0;
            bPlayerAnimator = true;//表示开始播放动画
            if (arrPlayEffect == null)
            {
                arrPlayEffect = new List<int>();
            }
            arrPlayEffect.Clear();
            arrPlayEffect.AddRange(ltProperty);
            // The timer calls PlayAddPointAnimator every m_uiEffectTime, and the direct call plays
            // the first effect without waiting one interval; for example three IDs give effects at
            // 0, 1 and 2 intervals, and the tick at 3 finds the queue empty and ends the sequence.
            TimeCallBack.BeginForNormalCallBack(objEffectTime, m_uiEffectTime, PlayAddPointAnimator, TimeCallBack.E_Style.E_Style_Repeat);
            PlayAddPointAnimator();
        }

        /// <summary>
        /// 刷新动画
        /// </summary>
        void PlayAddPointAnimator(object iTarget = null)
        {
            // An empty queue ends the sequence: editing is re-enabled, the right column is rebuilt
            // from server data, the timer is stopped and the effect hidden.
            if (arrPlayEffect == null || arrPlayEffect.Count <= 0 || m_aUiLogic == null)
            {
                bPlayerAnimator = false;
                RefreshAddPointProperty();
                TimeCallBack.StopAllSelf(objEffectTime);
                if (m_uiEffectLoadPanel != null)
                {
                    m_uiEffectLoadPanel.SetUpEffectShowSwitch(false);
                }
                return;
            }

            // Only the queue head is handled per call, so at most one effect starts per tick.
            for (int i = 0; i < m_ltPropertyDetailsPanel.Count; i++)
            {
                if (m_ltPropertyDetailsPanel[i] != null && m_ltPropertyDetailsPanel[i].nPropertyID == arrPlayEffect[0])
                {
                    // A matching panel whose nAddValue is below 1 is dropped and the next ID is
                    // tried within the same call, so skipped IDs cost no interval.
                    if (m_ltPropertyDetailsPanel[i].nAddValue < 1)
                    {
                        arrPlayEffect.RemoveAt(0);
                        PlayAddPointAnimator();
                        return;
                    }

                    // The panel receives the effect transform and the property's value from the
                    // logic object; the transform is then recentred and the effect switched on.
                    m_ltPropertyDetailsPanel[i].PlaySetPropertyAnimator(m_uiEffectTraPar, m_aUiLogic.GetPropertyValue(arrPlayEffect[0]));
                    if (m_uiEffectTraPar != null)
                    {
                        m_uiEffectTraPar.localPosition = Vector3.zero;
                    }
                    if (m_uiEffectLoadPanel != null)
                    {
                        m_uiEffectLoadPanel.SetUpEffectShowSwitch(true);
                    }
                    arrPlayEffect.RemoveAt(0);
                    break;
                }
            }
        }

        /// <summary>
        /// 刷新左侧属性面板
        /// </summary>
        void InitLeftProperty()
        {
            if (m_uiLeftPropertyPoint == null)
            {
                return;
            }

            // One detail panel is built per secondary property returned by the logic object, in
            // list order.
            List<Game.CPropertyInfo> ltInfo = m_aUiLogic.GetPropertySecondData();
            if (ltInfo == null)
            {
                return;
            }
            // Previous panels are released before rebuilding, so repeated refreshes do not
            // accumulate rows.
            ToolsForUI.ClearPanelList(ref m_ltPropertyDetailsPanel, UiLogic);
            m_ltPropertyDetailsPanel = new List<UiPropertyDetailsPanel>();
            for (int i = 0; i < ltInfo.Count; i++)
            {
                // A failed load ends the method, keeping only the rows built so far, and the table
                // is then not repositioned.
                GameObject go = m_aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/DianFeng_attributeModel.prefab", m_uiLeftPropertyPoint.transform);
                if (go == null)
                {
                    return;
                }
                UiPropertyDetailsPanel script = go.GetComponent<UiPropertyDetailsPanel>();
                if (script == null)
                {

                    // A prefab lacking the expected component is destroyed instead of being left
                    // as an inert row.
                    GameObject.Destroy(go);
                    return;
                }
                script.UiLogic = UiLogic;
                script.Init();
                script.Setup(ltInfo[i]);
                m_ltPropertyDetailsPanel.Add(script);
            }
            // Lay out the rebuilt rows and reset the scroll view's position.
            m_uiLeftPropertyPoint.Reposition();
            if (m_uiLeftScrollView != null)
            {
                m_uiLeftScrollView.ResetPosition();
            }
        }

        /// <summary>
        /// 更新右侧属性面板
        /// </summary>
        void InitRightProperty()
        {
            if (m_uiRightPropertyPoint == null || m_aUiLogic.PeakLevelInfo == null)
            {
                return;
            }

            // One add-point panel is built per primary property in PeakLevelInfo.
            List<Game.CPropertyInfo> ltInfo = m_aUiLogic.PeakLevelInfo.PropertyInfoList;
            if (ltInfo == null)
            {
                return;
            }
            ToolsForUI.ClearPanelList(ref m_ltPropertyAddPointPanel, UiLogic);
            m_ltPropertyAddPointPanel = new List<UiPropertyAddPointPanel>();
            // Common scale for every panel's bars: remaining plus already allocated points; for
            // example 5 left and 15 spent gives 20, so a property holding 6 fills 6/20 of its bar.
            // Both counters must be current before this runs.
            int nMaxAddPoint = nResiduePoint + nAddPropertyPointNum;
            for (int i = 0; i < ltInfo.Count; i++)
            {
                GameObject go = m_aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/DianFeng_addModel.prefab", m_uiRightPropertyPoint.transform);
                if (go == null)
                {
                    return;
                }
                UiPropertyAddPointPanel script = go.GetComponent<UiPropertyAddPointPanel>();
                if (script == null)
                {
                    GameObject.Destroy(go);
                    return;
                }
                script.UiLogic = UiLogic;
                script.Init();
                // Each panel routes every change through OffsetAddPointProperty and uses the
                // current remaining points for its own upper limit.
                script.Setup(ltInfo[i], nResiduePoint, OffsetAddPointProperty, nMaxAddPoint);
                m_ltPropertyAddPointPanel.Add(script);
            }
            m_uiRightPropertyPoint.Reposition();
        }

        /// <summary>
        /// 刷新左侧列表
        /// </summary>
        void RefreshLeftProperty()
        {
            // Clears every left preview, hides the preview object and zeroes the running count;
            // nAddFightNum is not touched here.
            if (m_ltPropertyDetailsPanel != null)
            {
                for (int i = 0; i < m_ltPropertyDetailsPanel.Count; i++)
                {
                    if (m_ltPropertyDetailsPanel[i] != null)
                    {
                        m_ltPropertyDetailsPanel[i].SetUpAddValue(0);
                    }
                }
            }

            CommonDesigner.SetObjectVisable(m_uiAddPointPreview, false);
            nAddPropertyCount = 0;
        }

        /// <summary>
        /// 刷新剩余属性
        /// </summary>
        void RefreshResiduePoint()
        {
            if (m_uiResiduePoint != null)
            {
                m_uiResiduePoint.text = nResiduePoint.ToString();
            }
        }

        /// <summary>
        /// 更新右侧列表属性（修改加点时）
        /// </summary>
        /// <param name="nAddProperty"></param>
        int OffsetAddPointProperty(int nAddProperty, Game.CPropertyInfo aPropertyInfo)
        {
            // Returning 0 makes the calling panel apply nothing while the success sequence runs.
            if (bPlayerAnimator)
            {
                return 0;
            }
            // Cap a positive request at what remains; for example 3 left and +5 asked applies +3.
            if (nResiduePoint < nAddProperty)
            {
                nAddProperty = nResiduePoint;
            }
            // Only a negative request can reach this case: a refund must not push the remaining
            // count above the server value. For example server 10, local 8 and request -5 would
            // give 13, so the request becomes 8 - 10 = -2.
            if (nResiduePoint - nAddProperty > m_aUiLogic.PeakLevelInfo.ResiduePoint)
            {
                nAddProperty = nResiduePoint - m_aUiLogic.PeakLevelInfo.ResiduePoint;
            }
            nResiduePoint -= nAddProperty;
            RefreshResiduePoint();
            RefreshLeftProperty(nAddProperty, aPropertyInfo);
            // The returned value is the delta actually applied, which the panel adds to its own
            // pending count.
            return nAddProperty;
        }
        /// <summary>
        /// 更新左侧属性列表
        /// </summary>
        void RefreshLeftProperty(int nAddProperty, Game.CPropertyInfo aPropertyInfo)
        {
            // Negative deltas lower the count, so the preview hides again once all additions are
            // undone.
            nAddPropertyCount += nAddProperty;
            CommonDesigner.SetObjectVisable(m_uiAddPointPreview, !(nAddPropertyCount == 0));
            if (aPropertyInfo != null)
            {
                // Combat power for this delta is truncated to an int before being summed.
                int fight = (int)(aPropertyInfo.GetPropertyFight(nAddProperty));
                nAddFightNum += fight;
                if (m_uiAddPointUpFight != null)
                {
                    m_uiAddPointUpFight.text = nAddFightNum.ToString();
                }
                if (m_ltPropertyDetailsPanel != null && m_aUiLogic != null)
                {
                    List<Game.CPropertyInfo> ltinfo = m_aUiLogic.GetPropertySecondData(aPropertyInfo.nPropertyId);//根据属性ID返回二级属性
                    if (ltinfo != null)
                    {
                        // For every secondary property fed by this primary one, find its detail
                        // panel by ID and update that panel's preview.
                        for (int j = 0; j < ltinfo.Count; j++)
                        {
                            for (int i = 0; i < m_ltPropertyDetailsPanel.Count; i++)
                            {
                                if (m_ltPropertyDetailsPanel[i] != null && m_ltPropertyDetailsPanel[i].nPropertyID == ltinfo[j].nPropertyId)
                                {
                                    float fAdd = nAddProperty * ltinfo[j].fPropertyValue;//这是这次增加的属性
                                    // The accumulated gain is this delta's share plus the panel's
                                    // nAddRealityValue, and the logic object converts it to the
                                    // shown number; for example 2 points at 1.5 each with 3
                                    // already recorded gives 6.
                                    float nChangeValue = fAdd + m_ltPropertyDetailsPanel[i].nAddRealityValue;
                                    m_ltPropertyDetailsPanel[i].SetUpAddOffsetValue(m_aUiLogic.GetAddSecondPropertyNum(ltinfo[j].nPropertyId, nChangeValue), fAdd);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 刷新面板
        /// </summary>
        void RefreshPeakLevelAddProperty()
        {
            // Full rebuild: reload the remaining points, clear the gain, and recompute the
            // allocated total before building the right column, because InitRightProperty reads
            // both counters; then rebuild the left column and clear its previews.
            if (m_aUiLogic != null && m_aUiLogic.PeakLevelInfo != null)
            {
                nResiduePoint = m_aUiLogic.PeakLevelInfo.ResiduePoint;
            }
            nAddFightNum = 0;
            RedreshAddPropertyPoint();
            RefreshResiduePoint();
            InitRightProperty();
            InitLeftProperty();
            RefreshLeftProperty();
        }
        /// <summary>
        /// 刷新属性
        /// </summary>
        void RefreshAddPointProperty()
        {
            // Lighter rebuild used after an allocation: like RefreshPeakLevelAddProperty, but it
            // keeps the existing left panels and leaves nAddFightNum unchanged.
            if (m_aUiLogic != null && m_aUiLogic.PeakLevelInfo != null)
            {
                nResiduePoint = m_aUiLogic.PeakLevelInfo.ResiduePoint;
            }
            RedreshAddPropertyPoint();
            InitRightProperty();
            RefreshResiduePoint();
            RefreshLeftProperty();
        }

        /// <summary>
        /// 获取加点点数
        /// </summary>
        void RedreshAddPropertyPoint()
        {
            if (m_aUiLogic.PeakLevelInfo == null)
            {
                return;
            }
            // The reset comes only after the info check, so without PeakLevelInfo the previous
            // total is kept.
            nAddPropertyPointNum = 0;
            List<Game.CPropertyInfo> ltInfo = m_aUiLogic.PeakLevelInfo.PropertyInfoList;
            if (ltInfo == null)
            {
                return;
            }
            for (int i = 0; i < ltInfo.Count; i++)
            {
                if (ltInfo[i] != null)
                {
                    // Each property's value is truncated to whole points before summing.
                    nAddPropertyPointNum += (int)(ltInfo[i].fPropertyValue);
                }
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        void OnClickClose(GameObject go)
        {
            UiLogic.Close();
        }

        /// <summary>
        /// 确认
        /// </summary>
        void OnClickConfirm(GameObject go)
        {
            if (m_aUiLogic != null && m_aUiLogic.PeakLevelInfo != null)
            {
                // When no points were spent locally, the logic object receives null instead of an
                // empty list.
                if (m_ltPropertyAddPointPanel == null || nResiduePoint == m_aUiLogic.PeakLevelInfo.ResiduePoint)
                {
                    m_aUiLogic.SendAddPeakPointResult(null);
                    return;
                }
                List<Game.CPropertyInfo> ltInfo = new List<Game.CPropertyInfo>();
                Game.CPropertyInfo addInfo = null;
                UiPropertyAddPointPanel script = null;
                for (int i = 0; i < m_ltPropertyAddPointPanel.Count; i++)
                {
                    script = m_ltPropertyAddPointPanel[i];
                    // Only panels with a positive addition are sent, each as its property ID
                    // paired with the points added.
                    if (script != null && script.nAddValue > 0 && script.aPropertyInfo != null)
                    {
                        addInfo = new Game.CPropertyInfo(script.aPropertyInfo.nPropertyId, script.nAddValue);
                        ltInfo.Add(addInfo);
                    }
                }
                if (m_aUiLogic != null)
                {
                    m_aUiLogic.SendAddPeakPointResult(ltInfo);
                }
            }
        }

        /// <summary>
        /// 重置加点
        /// </summary>
        void OnClickResetAddPoint(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                // Passes the total already allocated, as last computed by RedreshAddPropertyPoint.
                m_aUiLogic.ResetPeakPoint(nAddPropertyPointNum);
            }
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        void ClearProperty()
        {
            if (m_ltPropertyDetailsPanel != null)
            {
                for (int i = 0; i < m_ltPropertyDetailsPanel.Count; i++)
                {
                    if (m_ltPropertyDetailsPanel[i] != null)
                    {
                        m_ltPropertyDetailsPanel[i].SetUpAddValue(0);
                    }
                }
            }
            if (m_ltPropertyAddPointPanel != null)
            {
                for (int i = 0; i < m_ltPropertyAddPointPanel.Count; i++)
                {
                    if (m_ltPropertyAddPointPanel[i] != null)
                    {
                        // AddProperty(0, true) sends a zero delta through the callback and then
                        // zeroes the panel's pending addition.
                        m_ltPropertyAddPointPanel[i].AddProperty(0, true);
                    }
                }
            }
        }

        /// <summary>
        /// 推荐加点
        /// </summary>
        void OnClickRecommendAddPoint(GameObject go)
        {
            if (m_aUiLogic != null)
            {
                // Clearing zeroes each panel's addition without refunding points, so the remaining
                // count is reloaded from the server just after.
                ClearProperty();
                nAddFightNum = 0;
                if (m_aUiLogic != null && m_aUiLogic.PeakLevelInfo != null)
                {
                    nResiduePoint = m_aUiLogic.PeakLevelInfo.ResiduePoint;
                }
                List<Game.CPropertyInfo> infoList = m_aUiLogic.GetRecommendPeakAddProperty();
                if (m_ltPropertyAddPointPanel != null)
                {
                    for (int i = 0; i < m_ltPropertyAddPointPanel.Count; i++)
                    {
                        if (m_ltPropertyAddPointPanel[i] != null)
                        {
                            m_ltPropertyAddPointPanel[i].nAddValue = 0;
                        }
                    }
                }
                if (infoList != null && m_ltPropertyAddPointPanel != null)
                {
                    UiPropertyAddPointPanel script = null;
                    int type = 0;
                    for (int i = 0; i < infoList.Count; i++)
                    {
                        if (infoList[i] != null)
                        {
                            type = infoList[i].nPropertyId;
                            for (int j = 0; j < m_ltPropertyAddPointPanel.Count; j++)
                            {
                                script = m_ltPropertyAddPointPanel[j];
                                if (script != null && script.aPropertyInfo != null && script.aPropertyInfo.nPropertyId == type)
                                {
                                    // With bRestore the applied amount replaces the panel's
                                    // addition, but it still passes through
                                    // OffsetAddPointProperty, so recommendations are applied in
                                    // list order and capped once the remaining points run out; IDs
                                    // without a matching panel are skipped.
                                    script.AddProperty((int)(infoList[i].fPropertyValue), true);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
