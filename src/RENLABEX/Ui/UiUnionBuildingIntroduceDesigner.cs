/*
 * Builds the union building introduction view. On ShowFinished it spawns one entry per building in
 * LogicUnion.allBuildingInfo, selects the first one, and fills the shared detail area for the
 * selected building. Both the logic's RefreshTheDesigner event and entry clicks lead into
 * SetTheCommonShow, which rebinds every entry, rebuilds the description rows and updates the
 * condition, money and max-level parts. mlogic.CurSelectInfo holds the shared selection, and
 * SetTheCommonShow ignores calls for any other building ID. Entries are paired by index with
 * allBuildingInfo, and Release unsubscribes and removes the spawned entries.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor(Class = "工会建筑物介绍Designer", Depend = new string[] { })]
    public class UiUnionBuildingIntroduceDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("建筑模板挂点")]
        UITable buildingItemPos = null;
        [SerializeField]
        [Header("建筑模板UiScrovillew")]
        UIScrollView buildingItemPos_scrollview = null;

        [SerializeField]
        [Header("升级奖励")]
        UILabel theNextReward = null;

        [SerializeField]
        [Header("升级条件")]
        UILabel thelimit_label = null;
        [SerializeField]
        [Header("资金要求")]
        UILabel theMoney = null;
        // Color for the condition label when the selected building cannot be upgraded; white is
        // used otherwise.
        [SerializeField]
        [Header("不可升级的字色")]
        Color can_not_up = Color.red;
        // Color for the money text when union money is below the upgrade cost.
        [SerializeField]
        [Header("资金够字色")]
        Color not_have_money = Color.red;


        [SerializeField]
        [Header("等级满")]
        GameObject theLevel_Max = null;


        [SerializeField]
        [Header("升级提示相关父节点")]
        GameObject theLevelup_obj = null;

        [SerializeField]
        [Header("建筑描述挂点")]
        UITable theDes_Pos = null;

        [SerializeField]
        [Header("建筑描述scrollview")]
        UIScrollView theDes_Pos_scrollview = null;

        //service
        UiUnionBuildingIntroduceLogic mlogic;
        // Building entries in the same order as allBuildingInfo; SetTheCommonShow relies on index
        // i pointing at the same building in both lists.
        List<UiSingleBuildingItemPanel> alltheBuildings = new List<UiSingleBuildingItemPanel>();

        // Description rows for the selected building, cleared and rebuilt on every refresh.
        List<UiUnionbuildDesItemPanel> allTheBuiLdDes = new List<UiUnionbuildDesItemPanel>();

        // True until the first SetTheCommonShow call, which then skips the level-up effect so that
        // opening the view does not play it.
        private bool isFirstSet;

        public override void Init()
        {
            // UiLogic must be a UiUnionBuildingIntroduceLogic, and this cast has to come before
            // InitTheEvent, which subscribes on mlogic.
            mlogic = (UiUnionBuildingIntroduceLogic)UiLogic;

            isFirstSet = true;
            alltheBuildings.Clear();
            InitTheEvent(true);
            base.Init();
        }
        public override void ShowFinished()
        {
            InitTheDesigner();
            base.ShowFinished();
        }

        public override void Release()
        {
            // Unsubscribing first means that refresh events no longer reach this designer while
            // its entries are being removed.
            InitTheEvent(false);

            for (int i = 0; i < alltheBuildings.Count; i++)
            {
                mlogic.RemovePanel(alltheBuildings[i].gameObject);
            }
            alltheBuildings.Clear();
            base.Release();
        }


        void InitTheEvent(bool isListening)
        {
            if (isListening)
            {
                mlogic.RefreshTheDesigner += SetTheCommonShow;
            }
            else
            {
                mlogic.RefreshTheDesigner -= SetTheCommonShow;
            }
        }

        void InitTheDesigner()
        {
            // With no building data the window closes at once, since the code below reads element
            // 0.
            if (CGameMaster.Instance.MoudlePlay.LogicUnion.allBuildingInfo == null ||
                CGameMaster.Instance.MoudlePlay.LogicUnion.allBuildingInfo.Count == 0)
            {
                mlogic.Close();
                return;
            }

            for (int i = 0; i < CGameMaster.Instance.MoudlePlay.LogicUnion.allBuildingInfo.Count; i++)
            {
                AddTheBuildingItem(CGameMaster.Instance.MoudlePlay.LogicUnion.allBuildingInfo[i]);
            }

            // Only the first entry starts selected, which matches the CurSelectInfo set just
            // below.
            for (int i = 0; i < alltheBuildings.Count; i++)
            {
                alltheBuildings[i].SetSelectState(i == 0);
            }

            mlogic.CurSelectInfo = CGameMaster.Instance.MoudlePlay.LogicUnion.allBuildingInfo[0];

            // This is the first call after opening, so isFirstSet makes it skip ShowLevelUp.
            SetTheCommonShow(mlogic.CurSelectInfo.BuildID);

            if (buildingItemPos != null)
            {
                buildingItemPos.Reposition();
            }
        }

        void SetTheCommonShow(int _buildID, bool isLevelup = true)
        {
            // Refreshes for any building other than the selected one are ignored: with building 3
            // selected, an event for building 5 returns at once.
            if (_buildID != mlogic.CurSelectInfo.BuildID)
            {
                return;
            }

            // Rebinds each entry to the building at the same index, which assumes allBuildingInfo
            // has at least as many items as alltheBuildings.
            for (int i = 0; i < alltheBuildings.Count; i++)
            {
                alltheBuildings[i].SetData(CGameMaster.Instance.MoudlePlay.LogicUnion.allBuildingInfo[i]);
            }

            GetTheBuildDes();


            //限制

            if (thelimit_label != null)
            {
                // A null or empty condition hides the label; SetUIlabel below then leaves the
                // label's text untouched when the condition is null.
                if (string.IsNullOrEmpty(mlogic.CurSelectInfo.buildingLevelUpCondition))
                {
                    ToolsForUI.FastSetActive(thelimit_label, false);
                }
                else
                {
                    ToolsForUI.FastSetActive(thelimit_label, true);
                }
            }

            SetUIlabel(thelimit_label, mlogic.CurSelectInfo.buildingLevelUpCondition);

            if (!mlogic.CurSelectInfo.IsCanUp)
            {
                if (thelimit_label != null)
                {
                    thelimit_label.color = can_not_up;
                }
            }
            else
            {
                if (thelimit_label != null)
                {
                    thelimit_label.color = Color.white;
                }
            }
            //所需资金
            if (CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.UnionMoney >= mlogic.CurSelectInfo.MoneyOf_upgrade)
            {
                // Both branches show the text "money / cost" and differ only in color: 2000 / 1500
                // is white, while 1000 / 1500 uses not_have_money.
                SetUIlabel(theMoney, CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.UnionMoney + " / " + mlogic.CurSelectInfo.MoneyOf_upgrade);
                if (theMoney != null)
                {
                    theMoney.color = Color.white;
                }
            }
            else
            {
                SetUIlabel(theMoney, CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.UnionMoney + " / " + mlogic.CurSelectInfo.MoneyOf_upgrade);
                if (theMoney != null)
                {
                    theMoney.color = not_have_money;
                }
            }

            // The max-level marker and the upgrade section are always shown as opposites, driven
            // by isMax.
            if (theLevel_Max != null)
            {
                theLevel_Max.SetActive(mlogic.CurSelectInfo.isMax);
            }

            if (theLevelup_obj != null)
            {
                theLevelup_obj.SetActive(!mlogic.CurSelectInfo.isMax);
            }

            if (isFirstSet)
            {
                isFirstSet = false;
            }
            else
            {
                // Later refreshes play ShowLevelUp only when isLevelup is true; clicks pass false,
                // so selecting a building never plays the effect.
                if (isLevelup)
                {
                    // The entry is looked up by BuildID, and nothing plays if no entry matches.
                    if (alltheBuildings.Find(p => p.Item_info.BuildID == _buildID) != null)
                    {
                        alltheBuildings.Find(p => p.Item_info.BuildID == _buildID).ShowLevelUp();
                    }
                }
            }
        }

        void GetTheBuildDes()
        {
            // Old rows are cleared before the null check, so they are removed even when theDes_Pos
            // is missing.
            ReleaseTheDesLabel();

            if (theDes_Pos == null)
            {
                return;
            }

            // Spawns one row per entry of buildingDes_1 under theDes_Pos and calls OnSetupOneItem
            // with each row's index.
            ToolsForUI.AddPanelList(ref allTheBuiLdDes, mlogic, mlogic.CurSelectInfo.buildingDes_1.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/UnionBuild_explainModel.prefab", theDes_Pos.transform, OnSetupOneItem);

            if (theDes_Pos_scrollview != null)
            {
                theDes_Pos_scrollview.ResetPosition();
            }

            theDes_Pos.Reposition();
        }
        void OnSetupOneItem(UiUnionbuildDesItemPanel aPanel, int nindex)
        {
            if (aPanel != null)
            {
                // With 3 descriptions, indexes 0 to 2 get data, and any higher index leaves its
                // row unset.
                if (nindex <= mlogic.CurSelectInfo.buildingDes_1.Count - 1)
                {
                    aPanel.SetData(mlogic.CurSelectInfo.buildingDes_1[nindex]);
                }
            }
        }
        void ReleaseTheDesLabel()
        {
            ToolsForUI.ClearPanelList(ref allTheBuiLdDes, mlogic);
        }

        void WhileLevelup(int _BuildID, int _newLevel)
        {
        }

        void AddTheBuildingItem(TheUnionBuildingInfo _theInfo)
        {
            if (buildingItemPos == null)
            {
                return;
            }

            // Each entry is spawned through mlogic, and Release later asks mlogic to remove it.
            GameObject item = mlogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/UnionBuild_TopModel.prefab", buildingItemPos.transform);

            if (item != null)
            {
                // Scale and position are reset before the UITable lays out the entries.
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                UiSingleBuildingItemPanel _theItem = (UiSingleBuildingItemPanel)item.GetComponent(typeof(UiSingleBuildingItemPanel));


                if (_theItem != null)
                {
                    // The entry gets the shared logic and reports clicks back to OnClickTheBuild.
                    _theItem.UiLogic = mlogic;
                    _theItem.SetData(_theInfo);
                    _theItem.OnClickItem = OnClickTheBuild;

                    // Only spawned objects that carry the entry component are tracked.
                    alltheBuildings.Add(_theItem);
                }
            }

        }

        void OnClickTheBuild(TheUnionBuildingInfo _theInfo)
        {
            // The selection is looked up by BuildID in the live list, so CurSelectInfo is null
            // when no building matches, and the check below handles that case.
            mlogic.CurSelectInfo = CGameMaster.Instance.MoudlePlay.LogicUnion.allBuildingInfo.Find(p => p.BuildID == _theInfo.BuildID);


            for (int i = 0; i < alltheBuildings.Count; i++)
            {
                alltheBuildings[i].SetSelectState(false);
            }

            // The entry to highlight is matched by reference to the clicked info object, not by
            // its ID.
            alltheBuildings.Find(p => p.Item_info == _theInfo).SetSelectState(true);

            if(mlogic.CurSelectInfo !=null)
            {
                // Passing false makes a selection change refresh the detail area without playing
                // the level-up effect.
                SetTheCommonShow(mlogic.CurSelectInfo.BuildID, false);
            }
        }

        #region UGUI赋值

        private void SetUIlabel(UILabel m_label, string _msg)
        {
            if (m_label != null)
            {
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
            }

        }
        /// <summary>
        /// 设置图片
        /// </summary>
        /// <param name="m_sprite">目标UGUI</param>
        /// <param name="sourceID">图片ID</param>
        void SetUISprite(UISprite m_sprite, int sourceID)
        {

            if (m_sprite != null)
            {
                if (AData<SourceData>.Dict[sourceID] != null)
                {
                    if (AData<SourceData>.Dict[sourceID].SourcePath != null)
                    {
                        SetIcon(m_sprite, AData<SourceData>.Dict[sourceID].SourcePath);
                    }
                }
            }

        }
        /// <summary>
        /// 设置图片
        /// </summary>
        /// <param name="m_sprite">目标UGUI</param>
        /// <param name="sourcePath">图片路径</param>
        void SetUISprite(UISprite m_sprite, string sourcePath)
        {
            if (m_sprite != null)
            {
                if (sourcePath != null)
                {
                    SetIcon(m_sprite, sourcePath);
                }
            }
        }
        /// <summary>
        /// 设置图片
        /// </summary>
        /// <param name="m_texture">目标UGUI</param>
        /// <param name="soureID">图片ID</param>
        void SetUITexture(UITexture m_texture, int soureID)
        {
            SourceData data;
            if (AData<SourceData>.Dict.TryGetValue(soureID, out data))
            {
                SetTexture(m_texture, AData<SourceData>.Dict[soureID]);
            }
        }

        #endregion

        #region 按钮事件

        [BomberUiMethodEditor]
        void OnClickTheUpGradeBuild()
        {
            // The logic handles the upgrade, and the view updates when the logic raises
            // RefreshTheDesigner.
            mlogic.OnClickTheLevelUp();
        }

        #endregion
    }
}
