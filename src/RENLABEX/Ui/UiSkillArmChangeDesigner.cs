/*
 * Drives a window for putting an arm into a skill slot or swapping the one already there. It
 * compares the slot's current arm in the top panel with one picked from a scrolling list in the
 * bottom panel. Init takes the current arm from the logic object and subscribes to the bag-update
 * event, and ShowFinished then builds the list and both panels. List cells are made or reused in
 * SetupObjs; clicking a cell calls OnSelectItem, which redraws the bottom panel. The put-on button
 * sends the request, and the bag-update callback moves the selection to the top panel and closes
 * the window.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiSkillArmChangeDesigner : NGUIDesignerBase
    {
        [SerializeField][Header("关闭按钮")]
        private GameObject mCloseBtn;
        [SerializeField][Header("tween组件")]
        private TweenPosition mPosTweener;
        [SerializeField][Header("镶嵌按钮")]
        private GameObject mPutonBtn;
        [SerializeField][Header("滚动条")]
        private UIScrollView mScrollView;
        [SerializeField][Header("格子无限列表")]
		private RENLABEXListControl mListControl;
        [SerializeField][Header("上方详细")]
        private CArmDetailUI Up;
        [SerializeField][Header("下方详细")]
        private CArmDetailUI Down;
        [SerializeField][Header("没有纹章的提示")]
        private GameObject NoHaveTip;


		/// <summary>
		/// Logic object cast from UiLogic in Init; every later method dereferences it, so Init must
		/// run first.
		/// </summary>
		private UiSkillArmChangeLogic          m_iUiLogic;
        /// <summary>
        /// Property rows now under the top and bottom tables; they are created lazily and emptied,
        /// not replaced, by ReleasePanelList.
        /// </summary>
        private List<UiSkillArmPropertyItemPanel> ltUpPropertyPanel;
        private List<UiSkillArmPropertyItemPanel> ltDownPropertyPanel;

        /// <summary>
        /// Arm now in the slot, shown in the top panel; null means the slot is empty, which changes
        /// the button label and the upgrade icons.
        /// </summary>
        private CArmItemInfo mHoleArm;
        /// <summary>
        /// Arm picked from the list, shown in the bottom panel; ChangeArm needs it to be non-null.
        /// </summary>
        private CArmItemInfo mSelectArm;

        [Serializable]
        private class CArmDetailUI
       {          
            [SerializeField][Header("名字")]
            public UILabel mMedalName;
            [SerializeField][Header("属性table")]
            public UITable mPropertyTable;
            [SerializeField][Header("滚动条")]
            public UIScrollView mScrollView; 
            [SerializeField][Header("没有镶嵌的提示")]
            public GameObject mNoHaveTip;
            [SerializeField][Header("有镶嵌内容的根节点")]
            public GameObject mHaveRoot; 
       }


        public UiSkillArmChangeDesigner()
            : base()
        {
        }

        public override void Init()
        {
            m_iUiLogic = UiLogic as UiSkillArmChangeLogic;

            // Read once here; it changes afterwards only when a bag update promotes the selection.
            mHoleArm = m_iUiLogic.ArmItemInfo;

            if (mListControl != null)
            { 
                if (!mListControl.enabled)
                {
                    mListControl.enabled = true;
                }
                mListControl.m_uiScrollView = mScrollView;
            }               
            // Removed again in Release so the handler does not outlive the window.
            m_iUiLogic.MoudlePlay.EventArmBagInfoUpdate += RefreshArmListInfo;
            base.Init();
        }

        public override void ShowFinished()
        {
            // Builds the list and panels only after the show finishes, not in Init.
            InitTheDesigner();
            base.ShowFinished();
        }

        public override void Release()
        {
            if (m_iUiLogic != null && mListControl != null)
            {
                mListControl.Release(UiLogic);
            }
            // Unsubscribes the handler added in Init.
            m_iUiLogic.MoudlePlay.EventArmBagInfoUpdate -= RefreshArmListInfo;

            ReleasePanelList(ltUpPropertyPanel);
            ReleasePanelList(ltDownPropertyPanel);

            mHoleArm = null;
            mSelectArm = null;

            base.Release();
        }

        /// <summary>
        /// 初始化界面数据
        /// </summary>
        private void InitTheDesigner()
        {
            // Refills CanInlayArmList, which the cell count below and SetupObjs both read.
            m_iUiLogic.GetCanInlayArmList();

            if (mListControl != null)
            {
                // Must be set before RefreshCellCount, which asks SetupObjs for each visible cell.
                mListControl.EventSetupObj = SetupObjs;
                mListControl.RefreshCellCount(m_iUiLogic.CanInlayArmList.Count, true, true);
            }

            ToolsForUI.AddClickEvent(mCloseBtn, OnClickCloseBtn);
            ToolsForUI.AddClickEvent(mPutonBtn, ChangeArm);

            SetUpUI(mHoleArm);
            SetDownUI(mSelectArm);

            RefreshBtnState();
        }

        /// <summary>
        /// Label on child 1 of the button takes one text when the slot is empty and another when it
        /// holds an arm.
        /// </summary>
        public void RefreshBtnState()
        {
            if (mPutonBtn!=null)
            {
                if (mHoleArm == null)
                {
                    mPutonBtn.transform.GetChild(1).GetComponent<UILabel>().text = CTools.GetTextByStrID(90170848);
                }
                else
                {
                    mPutonBtn.transform.GetChild(1).GetComponent<UILabel>().text = CTools.GetTextByStrID(90170847);
                }
            }
        }

        /// <summary>
        /// 点击关闭
        /// </summary>
        public void OnClickCloseBtn(GameObject go)
        {
            m_iUiLogic.Close();
        }

        /// <summary>
        /// With no selection a notice is shown and nothing is sent; otherwise the skill, slot
        /// position and chosen arm id go to ChangeOrInlayArm.
        /// </summary>
        public void ChangeArm(GameObject go)
        {
            if (mSelectArm == null)
            {
                m_iUiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(0), 0, true, false);
                return;
            }

            m_iUiLogic.ChangeOrInlayArm(m_iUiLogic.SkillId,m_iUiLogic.PositionId,mSelectArm.nArmId);
        }

        /// <summary>
        /// 镶嵌或者替换纹章后刷新数量状态
        /// </summary>
        private void RefreshArmListInfo(List<CArmItemInfo> listinfo)
        {
            // Bag-update handler: refetches the candidates, since the inlaid arm and the old one
            // change places in the bag.
            m_iUiLogic.GetCanInlayArmList();
            if (mSelectArm!=null)
            {
                // The selected arm is now in the slot, so it becomes the hole arm and the top
                // panel and button label follow.
                mHoleArm = mSelectArm;
                SetUpUI(mHoleArm);
                RefreshBtnState();
            }
            if (mListControl != null)
            {
                mListControl.EventSetupObj = SetupObjs;
                mListControl.RefreshCellCount(m_iUiLogic.CanInlayArmList.Count, true, true);
            }
            // The window closes after every bag update, even after rebuilding the list.
            m_iUiLogic.Close();
        }


        /// <summary>
        /// Picking the arm that is already selected (same nArmId) does nothing, so the bottom panel
        /// is not rebuilt needlessly.
        /// </summary>
        private void OnSelectItem(CArmItemInfo _medalinfo)
        {
            if(mSelectArm!=null)
            {
                if(mSelectArm.nArmId ==_medalinfo.nArmId)
                {
                    return;
                }
            }
            mSelectArm = _medalinfo;

            SetDownUI(_medalinfo);
            
        }

        /// <summary>
        /// Fills the top panel: shows the empty tip or the content root, drops the old rows, then
        /// adds one row per property.
        /// </summary>
        private void SetUpUI(CArmItemInfo _info)
        {
            CommonDesigner.SetObjectVisable(Up.mNoHaveTip,_info == null);
            CommonDesigner.SetObjectVisable(Up.mHaveRoot, _info != null);

            ReleasePanelList(ltUpPropertyPanel);
            if (_info != null)
            {
                if (_info.AModelData.name!=null)
                {
                    SetLabelText(Up.mMedalName, _info.AModelData.name);
                }       
             
                if(Up.mPropertyTable!=null&&_info.ArmPropertyData!=null)
                {
                    for(int i=0;i<_info.ArmPropertyData.Count;i++)
                    {
                        UiSkillArmPropertyItemPanel _pit = LoadPropertyItem(Up.mPropertyTable.transform);

                        if (_pit != null)
                        {
                            if (ltUpPropertyPanel == null)
                                ltUpPropertyPanel = new List<UiSkillArmPropertyItemPanel>();
                            ltUpPropertyPanel.Add(_pit);
                            // Property id comes from ArmPropertyData and the value from
                            // ArmGadData.property at the same index, so the second list must be at
                            // least as long as the first.
                            _pit.SetData(_info.ArmPropertyData[i].iId,_info.ArmGadData.property[i].nValue);
                        }
                    }
                    // Lays out the new rows and then scrolls back to the top so the first property
                    // is visible.
                    Up.mPropertyTable.Reposition();
                }

                if (Up.mScrollView != null)
                {
                    Up.mScrollView.ResetPosition();
                }
            }
        }

        /// <summary>
        /// Same steps as SetUpUI, applied to the bottom panel and its own row list.
        /// </summary>
        private void SetDownUI(CArmItemInfo _info)
        {
            CommonDesigner.SetObjectVisable(Down.mNoHaveTip, _info == null);
            CommonDesigner.SetObjectVisable(Down.mHaveRoot, _info != null);

            ReleasePanelList(ltDownPropertyPanel);

            if (_info != null)
            {
                if (_info.AModelData.name != null)
                {
                    SetLabelText(Down.mMedalName, _info.AModelData.name);
                }

                if (Down.mPropertyTable != null && _info.ArmPropertyData != null)
                {
                    for (int i = 0; i < _info.ArmPropertyData.Count; i++)
                    {
                        UiSkillArmPropertyItemPanel _pit = LoadPropertyItem(Down.mPropertyTable.transform);

                        if (_pit != null)
                        {
                            if (ltDownPropertyPanel == null)
                                ltDownPropertyPanel = new List<UiSkillArmPropertyItemPanel>();
                            ltDownPropertyPanel.Add(_pit);
                            _pit.SetData(_info.ArmPropertyData[i].iId, _info.ArmGadData.property[i].nValue);
                        }
                    }
                    Down.mPropertyTable.Reposition();
                }

                if (Down.mScrollView != null)
                {
                    Down.mScrollView.ResetPosition();
                }
            }
        }
                
        /// <summary>
        /// Releases each row, removes its object through the UI logic, then clears the list; the
        /// list itself is kept for reuse.
        /// </summary>
        private void ReleasePanelList(List<UiSkillArmPropertyItemPanel> _list)
        {
            if (_list!=null)
            {
                for(int i=0;i<_list.Count;++i)
                {
                    _list[i].Release();

                    UiLogic.RemovePanel(_list[i].gameObject);
                }
                _list.Clear();
            }
        }
        /// <summary>
        /// Creates one property row under the given table; returns null if the prefab did not load
        /// or lacks the row component.
        /// </summary>
        private UiSkillArmPropertyItemPanel LoadPropertyItem(Transform transParent)
        {
            UiSkillArmPropertyItemPanel _pit = null;

            GameObject _obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_SkillWindow/DetailHeraldryWindow_PropertyModel.prefab", transParent);
            
            if (_obj != null)
            {
                // Position and scale are reset so the table's Reposition alone places the row.
                _obj.transform.localPosition = Vector3.zero;
                _obj.transform.localScale = Vector3.one;
                _pit = _obj.GetComponent<UiSkillArmPropertyItemPanel>();
            }

            return _pit;
        }

        /// <summary>
        /// 实现逻辑
        /// </summary>
        private GameObject SetupObjs(int nIndex)
        {
            GameObject objItem = null;
            if (mListControl.CellQueue.Count > 0)
            {
                objItem = mListControl.CellQueue.Dequeue();
            }
            else
            {
                objItem = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_SkillWindow/ItemModel.prefab", mListControl.transform);
            }
            if (objItem != null)
            {
                UiSkillArmBagItemPanel _medalii = objItem.GetComponent<UiSkillArmBagItemPanel>();
                if (_medalii != null)
                {
                    // Rebound on every setup because pooled cells may come from another index.
                    _medalii.OnClickEvt = OnSelectItem;
                    _medalii.SetItem(m_iUiLogic.CanInlayArmList[nIndex], false);
                    // The upgrade icon shows when the slot is empty or the candidate's addPower is
                    // strictly higher: slot 120 with candidate 150 shows it, while 120 or 90 hides
                    // it.
                    if(mHoleArm == null)
                    {
                        CommonDesigner.SetObjectVisable(_medalii.levelUpIcon, true);
                    } else if(m_iUiLogic.CanInlayArmList[nIndex].ArmGadData.addPower>mHoleArm.ArmGadData.addPower)
                    {
                        CommonDesigner.SetObjectVisable(_medalii.levelUpIcon, true);
                    } else
                    {
                        CommonDesigner.SetObjectVisable(_medalii.levelUpIcon, false);
                    }


                    // Cell 0 auto-selects and sets its toggle on when nothing else is selected, so
                    // the bottom panel shows the first entry when the list is built and a later
                    // pick survives cell 0 being set up again.
                    if (nIndex == 0 && (mSelectArm == null || mSelectArm.nArmId == m_iUiLogic.CanInlayArmList[nIndex].nArmId))
                    {
                        OnSelectItem(m_iUiLogic.CanInlayArmList[nIndex]);
                        if (_medalii.transform.GetChild(0).GetComponent<UIToggle>() != null)
                        {
                            _medalii.transform.GetChild(0).GetComponent<UIToggle>().Set(true);
                        }
                    }
                    else
                    {
                        // Other cells have their state reset, since a reused cell may still show a
                        // toggle or state from an earlier index.
                        _medalii.Reset();
                    }
                 }
                return  objItem;
		      }
              else{
                     // A missing cell object raises an exception instead of handing the list
                     // control a null cell.
                     throw new Exception("Assets/Source_UI/UISource/Source_Prefab/package_ui_SkillWindow/ItemModel.prefab" + "not found!!!");
              }
        }

    }
}
