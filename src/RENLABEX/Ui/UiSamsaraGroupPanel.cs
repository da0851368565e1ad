/*
 * Hosts a group of level panels on a fixed set of anchor transforms. The first SetUp after
 * creation or Release builds one panel per model, choosing the prefab by level type and placing it
 * at the matching anchor. Every SetUp then re-initialises each panel, binds it to its model and
 * selection callback, and shows the open-line effect at the same index when the model's state is
 * LightOn. Panels beyond the model count are reset with no data. GetSamsaraLevelPanel looks up a
 * panel for UpdateBoxState, and Release clears the panels so the next SetUp rebuilds them.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiSamsaraGroupPanel : NGUIPanelBase
    {
        #region UI
        [SerializeField, Tooltip("关卡")]
        List<UiSamsaraLevelPanel> m_uiArrSamsaraLevel;
        [SerializeField, Tooltip("开启的关卡的线的特效开关 （和关卡数一样  如果没有可以不挂）")]
        private List<GameObject> m_uiArrSamsaraOpenEffect;
        #endregion

        [SerializeField, Tooltip("关卡的挂点")]
        private List<Transform> m_uiSamsaraLevelTra;

        public int m_nIndex = -1;

        public override void Init()
        {
            // Hides every open-line effect, so none shows before SetUp sets them by model state.
            for (int i = 0; i < m_uiArrSamsaraOpenEffect.Count; i++)
            {
                CommonDesigner.SetObjectVisable(m_uiArrSamsaraOpenEffect[i], false);
            }
            base.Init();
        }

        public override void Release()
        {
            if (UiLogic != null && m_uiArrSamsaraLevel != null)
            {
                ToolsForUI.ClearPanelList(ref m_uiArrSamsaraLevel, this.UiLogic);
                // Setting the list to null makes the next SetUp allocate a new list and rebuild
                // the panels from the anchors.
                m_uiArrSamsaraLevel = null;
            }
            if (m_uiArrSamsaraOpenEffect != null)
            {
                for (int i = 0; i < m_uiArrSamsaraOpenEffect.Count; i++)
                {
                    CommonDesigner.SetObjectVisable(m_uiArrSamsaraOpenEffect[i], false);
                }
            }
            base.Release();
        }

        public UiSamsaraLevelPanel GetSamsaraLevelPanel(SamsaraLevelModel aRewardMirrorModel)
        {
            if (aRewardMirrorModel == null || aRewardMirrorModel.Template == null) return null;
            // Null panels and panels without a model or template are skipped. The scan returns
            // null at the first checked panel whose nLevel differs from the model's. A match is
            // therefore found only among the leading panels that share that nLevel, and among
            // those the first with the same nSamsaraLevelID is returned.
            for (int i = 0; i < m_uiArrSamsaraLevel.Count; i++)
            {
                if (m_uiArrSamsaraLevel[i] != null && m_uiArrSamsaraLevel[i].m_aSamsaraLevel != null && m_uiArrSamsaraLevel[i].m_aSamsaraLevel.Template != null)
                {
                    if (m_uiArrSamsaraLevel[i].m_aSamsaraLevel.Template.nLevel == aRewardMirrorModel.Template.nLevel)
                    {
                        if (m_uiArrSamsaraLevel[i].m_aSamsaraLevel.nSamsaraLevelID == aRewardMirrorModel.nSamsaraLevelID)
                        {
                            return m_uiArrSamsaraLevel[i];
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            return null;
        }

        public bool UpdateBoxState(SamsaraLevelModel aRewardMirrorModel)
        {
            UiSamsaraLevelPanel aUiSamsaraLevelPanel = GetSamsaraLevelPanel(aRewardMirrorModel);
            if (aUiSamsaraLevelPanel != null)
            {
                aUiSamsaraLevelPanel.UpdateBox();
                // True means a panel for the model was found and its box refreshed; false means
                // nothing was updated.
                return true;
            }
            return false;
        }

        public void SetUp(List<SamsaraLevelModel> arrSamsaraLevelModel, Action<UiSamsaraLevelPanel> selectSamsaraLevel, int nSelectSamsaraLevelID)
        {
            // If the effects, models or anchors are missing, SetUp returns and leaves the panels
            // as they were.
            if (m_uiArrSamsaraOpenEffect == null || arrSamsaraLevelModel == null || m_uiSamsaraLevelTra == null) return;
            if (m_uiArrSamsaraLevel == null)
            {
                m_uiArrSamsaraLevel = new List<UiSamsaraLevelPanel>();
            }
            if (m_uiSamsaraLevelTra.Count != arrSamsaraLevelModel.Count)
            {
                // Only logs the mismatch; SetUp then carries on with the counts it has.
                LiteCommon.BLog.E("数据与UI数量不匹配 请查看");
            }
            // Panels are built only while the list is empty, so later calls reuse them even if the
            // model list changes length.
            if (m_uiArrSamsaraLevel.Count == 0)
            {
                InitArrSamsaraLevel(arrSamsaraLevelModel);
            }
            // With 5 panels, 3 models and 5 anchors, the loop runs 5 times: indices 0 to 2 get
            // their models, and 3 and 4 are reset with no data. With 3 panels and 5 models it also
            // runs 5 times, but the panel-count check skips indices 3 and 4.
            int nMaxCount = m_uiArrSamsaraLevel.Count > arrSamsaraLevelModel.Count ? m_uiSamsaraLevelTra.Count : arrSamsaraLevelModel.Count;
            for (int i = 0; i < nMaxCount; i++)
            {
                if (i < m_uiArrSamsaraLevel.Count)
                {
                    if (m_uiArrSamsaraLevel[i] == null) continue;
                    if (i < arrSamsaraLevelModel.Count)
                    {
                        m_uiArrSamsaraLevel[i].UiLogic = UiLogic;
                        m_uiArrSamsaraLevel[i].Init();
                        m_uiArrSamsaraLevel[i].SetUp(arrSamsaraLevelModel[i], nSelectSamsaraLevelID, selectSamsaraLevel);
                        if (i < m_uiArrSamsaraOpenEffect.Count)
                        {
                            CommonDesigner.SetObjectVisable(m_uiArrSamsaraOpenEffect[i], arrSamsaraLevelModel[i].eSamsaraType == ESamsaraLevelState.LightOn);
                        }
                    }
                    else
                    {
                        m_uiArrSamsaraLevel[i].UiLogic = UiLogic;
                        m_uiArrSamsaraLevel[i].Init();
                        m_uiArrSamsaraLevel[i].SetUp(null, 0, null);
                        if (i < m_uiArrSamsaraOpenEffect.Count)
                        {
                            CommonDesigner.SetObjectVisable(m_uiArrSamsaraOpenEffect[i], false);
                        }
                    }
                }
            }
        }

        private void InitArrSamsaraLevel(List<SamsaraLevelModel> arrSamsaraLevelModel)
        {
            UiSamsaraLevelPanel aUiSamsaraLevelPanel = null;
            // Builds only as many panels as there are both anchors and models; for example, 4
            // anchors and 6 models give 4 panels.
            var minNum = m_uiSamsaraLevelTra.Count > arrSamsaraLevelModel.Count ? arrSamsaraLevelModel.Count : m_uiSamsaraLevelTra.Count;
            for (int i = 0; i < minNum; i++)
            {
                // A null model adds a null entry, so later panels stay lined up with the model
                // list.
                if (arrSamsaraLevelModel[i] == null || arrSamsaraLevelModel[i].Template == null)
                {
                    m_uiArrSamsaraLevel.Add(null);
                    continue;
                }
                aUiSamsaraLevelPanel = GetGroupUiPanel(arrSamsaraLevelModel[i].Template.nLevelType, m_uiSamsaraLevelTra[i]);
                if (aUiSamsaraLevelPanel != null)
                {
                    // Resets the position so the panel sits exactly on its anchor.
                    aUiSamsaraLevelPanel.transform.localPosition = Vector3.zero;
                }
                // A failed creation is also added as null, which keeps the panel indices matched
                // to the models.
                m_uiArrSamsaraLevel.Add(aUiSamsaraLevelPanel);
            }
        }

        /// <summary>
        /// 根据数据类型产生相应的模块
        /// </summary>
        private UiSamsaraLevelPanel GetGroupUiPanel(Int32 nType, Transform tra)
        {
            // A missing anchor, a type other than 0, 1 or 2, a failed load, or a prefab without
            // UiSamsaraLevelPanel all give null.
            if (tra == null)
            {
                return null;
            }
            GameObject fx = null;
            if (nType == 0)
            {
                fx = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_SamsaraWindow/Samsara_Level_Normal_Model.prefab",tra);
            }
            else if (nType == 1)
            {
                fx = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_SamsaraWindow/Samsara_Level_Cream_Model.prefab",tra);
            }
            else if (nType == 2)
            {
                fx = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_SamsaraWindow/Samsara_Level_BOSS_Model.prefab",tra);
            }
            if (fx == null)
            {
                return null;
            }
            var script = fx.GetComponent<UiSamsaraLevelPanel>();
            return script;
        }
    }
}
