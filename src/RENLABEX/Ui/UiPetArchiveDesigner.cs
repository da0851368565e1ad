/*
 * Builds the pet archive window: one group panel for each archive group of the current archive
 * type, plus a title, a close button and, for pets only, an owned/total count. Init subscribes to
 * the logic's refresh event and to the pet logic's compound result, and Release unsubscribes both.
 * ShowFinished sets up the static parts with InitUi before calling SendParam. Each RefreshUi tears
 * down the old panels and hands creation to a timed loader, which calls LoadPetArchivePanel once
 * per index. The handle kept in objLoadUi lets a later refresh or Release stop a load that is
 * still running.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiPetArchiveDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("标题")]
        private UILabel m_uiTitleText;

        [SerializeField]
        [Tooltip("滑动条")]
        private UIScrollView m_uiScrollview;

        [SerializeField]
        [Tooltip("内容的挂点")]
        private UITable m_uiPoint;

        [SerializeField]
        [Tooltip("刷新锚点")]
        private UIWidget[] m_uiRefreshAnchor;

        [SerializeField]
        [Tooltip("完整度开关")]
        private GameObject m_uiIntegritySwitch;

        [SerializeField]
        [Tooltip("完整度进度文本")]
        private UILabel m_uiIntegrityText;

        [SerializeField]
        [Tooltip("关闭按钮")]
        private GameObject m_uiClose;

        /// <summary>
        /// One panel per archive group, in group order, so list index nIndex matches
        /// arrArchiveGroup[nIndex].
        /// </summary>
        private List<UiPetArchivePanel> m_arrPetArchivePanel;

        private UiPetArchiveLogic m_aUiLogic;

        /// <summary>
        /// Handle returned by ToolsForUI.AsyncLoadUi; it is passed to TimeCallBack.StopAllSelf to
        /// cancel the pending loads.
        /// </summary>
        private object objLoadUi;
        /// <summary>
        /// Stays -1 until RefreshUi sums the group sizes for E_PET, and Release sets it back to -1.
        /// </summary>
        private int nMaxPetNum = -1;

        public override void Init()
        {
            m_aUiLogic = this.UiLogic as UiPetArchiveLogic;
            // The events are only hooked when UiLogic really is a UiPetArchiveLogic; Release
            // removes the same two handlers under the same check.
            if (m_aUiLogic != null)
            {
                m_aUiLogic.EventRefreshUi += RefreshUi;
                CLogicPet aLogicPet = m_aUiLogic.MoudlePlay.PetLogic;
                aLogicPet.EventCompoundResult += CompoundResult;
            }
            base.Init();
        }

        public override void Release()
        {
            // The pending loader is stopped before the panel list is cleared, so no queued
            // LoadPetArchivePanel call adds to a list that is being destroyed.
            nMaxPetNum = -1;

            if (objLoadUi != null)
            {
                global::TimeCallBack.StopAllSelf(objLoadUi);
            }

            global::ToolsForUI.ClearPanelList<UiPetArchivePanel>(ref m_arrPetArchivePanel, this.UiLogic);

            if (m_aUiLogic != null)
            {
                m_aUiLogic.EventRefreshUi -= RefreshUi;
                CLogicPet aLogicPet = m_aUiLogic.MoudlePlay.PetLogic;
                aLogicPet.EventCompoundResult -= CompoundResult;
            }
            base.Release();
        }

        public override void ShowFinished()
        {
            if (m_aUiLogic != null)
            {
                // InitUi reads m_eArchiveType, so it only runs inside this null check on the
                // logic.
                InitUi();
                m_aUiLogic.SendParam();
            }

            base.ShowFinished();
        }

        private void InitUi()
        {
            //设置标题
            int nTitleStringId = 0;

            //开关
            CommonDesigner.SetObjectVisable(m_uiIntegritySwitch, m_aUiLogic.m_eArchiveType == PetArchiveType.E_PET);

            // Each archive type picks its own title string id; a type not listed keeps id 0.
            switch (m_aUiLogic.m_eArchiveType)
            {
                case PetArchiveType.E_PET:
                    nTitleStringId = 90098093;
                    break;

                case PetArchiveType.E_DRAGON_SNAKE_EGG:
                    nTitleStringId = 90098094;
                    break;

                case PetArchiveType.E_HELPER:
                    nTitleStringId = 90098095;
                    break;

                case PetArchiveType.E_RIDE:
                    nTitleStringId = 90098096;
                    break;
            }

            if (m_uiTitleText != null)
            {
                m_uiTitleText.text = CTools.GetTextByStrID(nTitleStringId);
            }

            //刷新锚点
            if (m_uiRefreshAnchor != null)
            {
                for (int i = 0; i < m_uiRefreshAnchor.Length; i++)
                {
                    if (m_uiRefreshAnchor[i] != null)
                    {
                        m_uiRefreshAnchor[i].ResetAnchors();
                    }
                }
            }

            //关闭按钮
            if (m_uiClose != null)
            {
                // onClick is assigned with "=" rather than added, so showing the window again
                // replaces the handler instead of stacking a second one.
                UIEventListener.Get(m_uiClose).onClick = OnClickColse;
            }
        }

        //宠物合成的回调
        private void CompoundResult(int nPetModelId)
        {
            // The panel list is null until the first RefreshUi, so a compound result that arrives
            // earlier is ignored.
            if (m_arrPetArchivePanel == null)
            {
                return;
            }

            PetInfoData aPetInfoData = null;
            if (AData<PetInfoData>.Dict.TryGetValue(nPetModelId, out aPetInfoData) && aPetInfoData != null)
            {
                // Only the first panel whose group quality equals the new pet's quality is
                // rebuilt. For example, a pet of quality 3 refreshes just the quality-3 group and
                // leaves the others untouched.
                for (int i = 0; i < m_arrPetArchivePanel.Count; i++)
                {
                    if (m_arrPetArchivePanel[i].m_ArchiveGroup != null && m_arrPetArchivePanel[i].m_ArchiveGroup.nQuality == aPetInfoData.nPetQuality)
                    {
                        m_arrPetArchivePanel[i].RefreshPetList();
                        break;
                    }
                }
            }

            // The total reuses the nMaxPetNum from the last RefreshUi, so only the owned count
            // changes here.
            if (m_uiIntegrityText != null && m_aUiLogic.MoudlePlay.PetLogic.ArrPetHavePetModelId != null)
            {
                m_uiIntegrityText.text = m_aUiLogic.MoudlePlay.PetLogic.ArrPetHavePetModelId.Count + "/" + nMaxPetNum;
            }
        }

        private void OnClickColse(GameObject go)
        {
            this.UiLogic.Close();
        }

        private void RefreshUi()
        {
            // With no groups or no table to attach to, nothing is rebuilt and the old panels stay
            // as they are.
            if (m_aUiLogic == null || m_aUiLogic.arrArchiveGroup == null || m_uiPoint == null)
            {
                return;
            }

            //宠物完整度
            if (m_aUiLogic.m_eArchiveType == PetArchiveType.E_PET && m_uiIntegrityText != null)
            {

                List<int> arrHavePet = m_aUiLogic.MoudlePlay.PetLogic.ArrPetHavePetModelId;
                // The total is the sum of the entry counts of the non-null groups. For example,
                // groups of 3 and 5 entries give 8, so owning 4 pets shows "4/8".
                nMaxPetNum = 0;
                for (int i = 0; i < m_aUiLogic.arrArchiveGroup.Count; i++)
                {
                    if (m_aUiLogic.arrArchiveGroup[i] != null)
                    {
                        nMaxPetNum += m_aUiLogic.arrArchiveGroup[i].arrArchive.Count;
                    }
                }

                if (arrHavePet != null)
                {
                    m_uiIntegrityText.text = arrHavePet.Count + "/" + nMaxPetNum;
                }
            }

            // Any earlier load is stopped and its panels cleared first. Otherwise two loaders
            // would append to the same new list and build duplicate groups.
            if (objLoadUi != null)
            {
                global::TimeCallBack.StopAllSelf(objLoadUi);
            }
            global::ToolsForUI.ClearPanelList<UiPetArchivePanel>(ref m_arrPetArchivePanel, this.UiLogic);
            m_arrPetArchivePanel = new List<UiPetArchivePanel>();
            if (m_uiScrollview != null)
            {
                m_uiScrollview.ResetPosition();
            }

            // The loader is given the group count, so LoadPetArchivePanel is called with indices
            // from 0 up to that count.
            objLoadUi = global::ToolsForUI.AsyncLoadUi(m_aUiLogic.arrArchiveGroup.Count, this.LoadPetArchivePanel, 0.05f);
        }

        private bool LoadPetArchivePanel(int nIndex)
        {
            // If the data goes away while loading, the remaining loads are cancelled.
            if (m_aUiLogic == null || m_aUiLogic.arrArchiveGroup == null || m_uiPoint == null)
            {
                global::TimeCallBack.StopAllSelf(objLoadUi);
                return false;
            }

            GameObject objLoad = null;
            UiPetArchivePanel aPanel = null;

            // A panel is only created when this index has no panel yet, so a repeated index does
            // nothing and returns false.
            if (m_arrPetArchivePanel.Count <= nIndex)
            {
                objLoad = this.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetSkillBookWindow_skillListModel.prefab", m_uiPoint.transform);

                if (objLoad == null)
                {
                    // Any load failure stops the whole loader, so later groups are not built
                    // either.
                    global::TimeCallBack.StopAllSelf(objLoadUi);
                    return false;
                }

                aPanel = objLoad.GetComponent<UiPetArchivePanel>();
                if (aPanel == null)
                {
                    this.UiLogic.RemovePanel(objLoad);
                    global::TimeCallBack.StopAllSelf(objLoadUi);
                    return false;
                }

                aPanel.UiLogic = this.UiLogic;
                aPanel.Init();

                // If the index is past the current group list, the panel is still added to the
                // list but left without data.
                if (m_aUiLogic.arrArchiveGroup.Count > nIndex)
                {
                    aPanel.SetUp(m_aUiLogic.arrArchiveGroup[nIndex], m_aUiLogic.m_eArchiveType);
                }
                
                m_arrPetArchivePanel.Add(aPanel);

                // The scroll view and the table are reset after each added panel, so the layout
                // follows the list as it grows step by step.
                if (m_uiScrollview != null)
                {
                    m_uiScrollview.ResetPosition();
                }

                m_uiPoint.Reposition();

                return true;
            }

            return false;
        }
    }
}
