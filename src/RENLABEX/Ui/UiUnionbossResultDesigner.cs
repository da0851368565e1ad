/*
 * Shows the result screen of a union boss fight from the state held by UnionBossManager, reached
 * through CGameMaster. Init prepares the fixed union reward panels and hides both outcome effects.
 * The screen is filled only in ShowFinished: it builds the damage rank list through
 * RENLABEXListControl, switches the success or failure views and effects, places reward prefabs
 * into their tables by reward type, and fills the killer row, the player's own rank row, and the
 * time and HP labels. Release undoes this work. It releases list rows through a callback, removes
 * the outcome effects and the reward prefabs it created, and releases the fixed panels.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using static RENLABEX.Game.UnionBossManager;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionbossResultDesigner : NGUIDesignerBase
    {
        #region 属性

        [Header("公会奖励挂点")]
        [SerializeField]
        UITable unionReward_pos;

        /// <summary>
        /// Fixed, scene-assigned panels for union participation rewards; they are reused rather
        /// than created, at most theShowCount of them get data, and Release releases them without
        /// removing them.
        /// </summary>
        [Header("公会奖励")]
        [SerializeField]
        UinonBossRewardItemPanel[] unionReward;


        [Header("击杀奖励挂点")]
        [SerializeField]
        UITable killReward_pos;


        [Header("拍卖奖励挂点")]
        [SerializeField]
        UIScrollView sellReward_ScrollView;//只是判断是否初始化

        [Header("拍卖奖励挂点")]
        [SerializeField]
        UITable sellReward_pos;


        [Header("个人奖励挂点")]
        [SerializeField]
        UITable selfReward_pos;


        [Header("无奖励显示")]
        [SerializeField]
        GameObject noRewardShow;//没有奖励显示

        [Header("有奖励显示")]
        [SerializeField]
        GameObject HaveRewardShow;//有奖励显示


        [Header("模板挂点")]
        [SerializeField]
        RENLABEXListControl m_aListControl;

        //胜负显示
        [Header("游戏失败")]
        [SerializeField]
        GameObject _failObj;//游戏失败
        [Header("游戏成功")]
        [SerializeField]
        GameObject _sucessObj;//游戏成功

        [Header("d时间")]
        [SerializeField]
        UILabel useTime;//持续时间

        [Header("bossHp")]
        [SerializeField]
        UILabel bosshp;//boss血量

        [Header("击杀模板")]
        [SerializeField]
        UiUnionBossResultItemPanel theKillpanel;

        [Header("自己模板")]
        [SerializeField]
        UiUnionBossResultItemPanel theSelfpanel;

        //特效播放
        [Header("游戏失败_特效")]
        [SerializeField]
        GameObject _failObj_effert;//游戏失败
        [Header("游戏成功_特效")]
        [SerializeField]
        GameObject _sucessObj_effert;//游戏成功

        /// <summary>
        /// Passed by ref to LoadUiEffect and RemoveUiEffect, with the same effect IDs in both
        /// places, so the effect loaded for the outcome can be removed in Release.
        /// </summary>
        bool failObj_effertKey = false;//失败时的ui效果key值
        bool sucessObj_effertKey = false;//成功时的ui效果key值

        UiUnionbossResultLogic mlogic;

        #endregion

        #region 私有属性

        /// <summary>
        /// Scratch counter shared by the reward loops in InitTheDesigner; it is reset before each
        /// loop that reads it.
        /// </summary>
        int curCount = 0;//记录出现的个数
       

        #endregion

        #region 公开属性

        //奖励发送的个数
        public int theShowCount = 2;

        //所有的士兵
        List<UiUnionBossResultItemPanel> allItemUnionResultItem = new List<UiUnionBossResultItemPanel>();

        //所有的奖励
        List<UinonBossRewardItemPanel> alltheRewardItemPanel = new List<UinonBossRewardItemPanel>();
     
        #endregion
        #region 回调

        public override void Init()
        {
            // Stored for the reward panels, row loading, button handlers and Release, all of which
            // go through it.
            mlogic = (UiUnionbossResultLogic)UiLogic;

            if (unionReward != null)
            {
                for (int i = 0; i < unionReward.Length; i++)
                {
                    // The fixed union reward panels are initialised once here, before ShowFinished
                    // gives them data.
                    unionReward[i].Init();
                }
            }

            // Both outcome effect anchors start hidden; InitTheDesigner shows only the one that
            // matches the result.
            CTools.SetActive(_failObj_effert, false);
            CTools.SetActive(_sucessObj_effert, false);

            InitTheEvent(true);
            base.Init();
        }

        public override void ShowFinished()
        {
            // All display work waits until the show has finished, so the result data in
            // UnionBossManager is read at that point and not at Init.
            InitTheDesigner();
            base.ShowFinished();
        }

        public override void Release()
        {
            if (m_aListControl != null)
            {
                // Each row goes back through OnReleaseItemPanel, and clearing EventSetupObj stops
                // the list control from building rows through this window afterwards.
                m_aListControl.Release(OnReleaseItemPanel);
                m_aListControl.EventSetupObj = null;
            }
            if (_sucessObj_effert != null)
            {
                // Uses the same effect IDs and key flags as the LoadUiEffect calls in
                // InitTheDesigner.
                RemoveUiEffect(91101094, _sucessObj_effert.transform, ref sucessObj_effertKey);
            }
            if (_failObj_effert != null)
            {
                RemoveUiEffect(91101095, _failObj_effert.transform, ref failObj_effertKey);
            }
            // Only prefabs created by AddTheRewardItem are in this list; they are removed through
            // the logic, then the list is cleared so a later show starts empty.
            for (int i = 0; i < alltheRewardItemPanel.Count; i++)
            {
                mlogic.RemovePanel(alltheRewardItemPanel[i].gameObject);
            }
            if (unionReward != null)
            {
                for (int i = 0; i < unionReward.Length; i++)
                {
                    // The fixed panels belong to the window, so they are only released here, never
                    // removed.
                    unionReward[i].Release();
                }
            }
            alltheRewardItemPanel.Clear();

            InitTheEvent(false);
            base.Release();
        }

        #endregion

        #region 事件

        void InitTheEvent(bool isListening)
        {
            if (isListening)
            {
              
            }
            else
            {
            }
        }



        #endregion

        #region 设置

        //设置UI的显示
        void InitTheDesigner()
        {
            if (m_aListControl != null)
            {
                // Rows recorded by OnAddTheItem during an earlier show are forgotten before the
                // list is rebuilt.
                allItemUnionResultItem.Clear();//新打开但清楚之前的到记录
                // The setup callback must be set before RefreshCellCount so the list control can
                // build each row through OnAddTheItem; with an empty member list no rows are
                // refreshed.
                m_aListControl.EventSetupObj = OnAddTheItem;

                if (CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.allTheMemberInfoList.Count > 0)
                {
                    m_aListControl.RefreshCellCount(CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.allTheMemberInfoList.Count,true,true);//初始化个数
                    m_aListControl.Refresh(true);//刷新所有列表
                }
            }
           //提示为零
            CTools.SetActive(noRewardShow, !CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.isSuccesed);
            // The isSuccesed flag alone chooses between the reward and no-reward views and between
            // the success and failure objects.
            CTools.SetActive(HaveRewardShow, CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.isSuccesed);
            //设置胜负
            CTools.SetActive(_failObj, !CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.isSuccesed);
            CTools.SetActive(_sucessObj, CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.isSuccesed);
            if (!CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.isSuccesed)
            {
                if(_failObj_effert != null)
                {
                    // The failure effect is loaded only for a lost fight and the success effect
                    // only for a won one; each anchor is then shown or hidden to match.
                    LoadUiEffect(91101095, _failObj_effert.transform, ref failObj_effertKey);
                }
            }
           
            CTools.SetActive(_failObj_effert, !CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.isSuccesed);

            if (CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.isSuccesed)
            {
                if (_sucessObj_effert != null)
                {
                    LoadUiEffect(91101094, _sucessObj_effert.transform, ref sucessObj_effertKey);
                }
            }
           
            CTools.SetActive(_sucessObj_effert, CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.isSuccesed);
            //设置奖励

            //创建参与奖励 包括最后的击杀奖励和个人奖励
            for (int i = 0; i < CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.allTheRewardItem.Count; i++)
            {
                // Contribution, boss-kill and kill rewards all go to the personal table, but a
                // boss-kill reward is kept only when the local role is the recorded killer.
                if (CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.allTheRewardItem[i].theType == UnionActivityRewardType.FUNION_CNTBUT_REWARD_PUN ||
                    CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.allTheRewardItem[i].theType == UnionActivityRewardType.FUNION_KILL_BOSS_PUN ||
                     CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.allTheRewardItem[i].theType == UnionActivityRewardType.FUNION_KILL_REWARD_PUN)
                {
                    //个人奖励
                    if (CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.allTheRewardItem[i].theType == UnionActivityRewardType.FUNION_KILL_BOSS_PUN &&
                        CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId != CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.theKillID)
                    {
                        continue;
                    }
                    if (selfReward_pos != null)
                    {
                        AddTheRewardItem(selfReward_pos.transform, CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.allTheRewardItem[i]);
                    }
                }
              
            }
            //设置击杀奖励
            curCount = 0;
            for (int i = 0; i < CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.allTheRewardItem.Count; i++)
            {
                // Only the first boss-kill reward reaches the kill table, because the loop stops
                // once one has been added; when killReward_pos is unassigned nothing is counted
                // and nothing is added.
                if (CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.allTheRewardItem[i].theType == UnionActivityRewardType.FUNION_KILL_BOSS_PUN)
                {
                    if (curCount == 1)
                    {
                        break;
                    }
                    if (killReward_pos != null)
                    {
                        curCount++;
                        AddTheRewardItem(killReward_pos.transform, CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.allTheRewardItem[i]);
                    }
                }
            }
            //设置参与奖励
            curCount = 0;
            for (int i = 0; i < CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.allTheRewardItem.Count; i++)
            {
                // Participation rewards fill the fixed panels in list order, up to theShowCount:
                // with the default of 2 and four such rewards, only the first two reach panels 0
                // and 1.
                if (CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.allTheRewardItem[i].theType == UnionActivityRewardType.FUNION_ACT_REWARD_PUN)
                {
                    if (curCount == (theShowCount ))
                    {
                        break;
                    }
                    if (unionReward_pos != null)
                    {
                        // A reward is skipped when the slot index is past the panel array or the
                        // panel is unset or destroyed, yet curCount still advances, so a later
                        // reward does not take that slot.
                        if (curCount < unionReward.Length && unionReward[curCount])
                        {
                            UnionActivityReward unionAct = CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.allTheRewardItem[i];

                            // The panel gets a new reward that carries only the type, item ID and
                            // count, not the manager's own object.
                            UnionActivityReward newUnion = new UnionActivityReward();
                            newUnion.theType = UnionActivityRewardType.FUNION_ACT_REWARD_PUN;
                            newUnion.ItemID = unionAct.ItemID;
                            newUnion.itemNum = unionAct.itemNum;
                            unionReward[curCount].UiLogic = mlogic;
                            unionReward[curCount].SetData(newUnion, true);
                        }
                        curCount++;
                    }
                }
            }
            //设置拍卖奖励
            List<UnionActivityReward> l_tempItemList = CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.allTheRewardItem;
            // List.Sort works in place on the manager's own reward list, so its new order stays
            // after this window. Items are ordered by descending quality, so qualities 2 and 5
            // come out as 5, 2; a pair where either item lacks base data compares as equal.
            l_tempItemList.Sort(delegate (UnionActivityReward a, UnionActivityReward b)
            {
                if (a.m_nItemBaseData == null
                    || b.m_nItemBaseData == null)
                {
                    return 0;
                }
                return b.m_nItemBaseData.quality.CompareTo(a.m_nItemBaseData.quality);
            });
            int size = l_tempItemList.Count;
            curCount = 0;
            for (int i = 0; i < size; i++)
            {
                // Auction rewards are added in that quality order, with no limit on their count.
                if (l_tempItemList[i].theType == UnionActivityRewardType.FUNION_NEW_PUN
                    && sellReward_pos != null)
                {
                    curCount++;
                    AddTheRewardItem(sellReward_pos.transform, l_tempItemList[i]);
                }
            }

            if (unionReward_pos != null)
            {
                // Tables are repositioned only after all their children are added, so NGUI lays
                // out the new rewards; the auction scroll view is reset after its table.
                unionReward_pos.Reposition();
            }
            if (selfReward_pos != null)
            {
                selfReward_pos.Reposition();
            }
            if (sellReward_pos != null)
            {
                sellReward_pos.Reposition();
            }
            //刷新所有的奖励调数
            if(sellReward_ScrollView!= null)
            {
                sellReward_ScrollView.ResetPosition();
            }
            if (killReward_pos != null)
            {
                killReward_pos.Reposition();
            }
            if (theKillpanel != null)
            {
                // On success the killer's row comes from the member list when the killer is in it;
                // otherwise only the killer's name from the result is passed. On failure the panel
                // shows placeholders.
                theKillpanel.SetActive(true);
                //血量
                if (CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.isSuccesed)
                {
                    if (CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.allTheMemberInfoList.Find(p => p.m_iRoleId == CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.theKillID) == null)
                    {
                        theKillpanel.SetData(null,0,false, CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.theKillName);
                    }
                    else
                    {
                        theKillpanel.SetData(CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.allTheMemberInfoList.Find(p => p.m_iRoleId == CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.theKillID), 0, false);
                    }
                }
                else
                {
                    theKillpanel.SetData("--", "--");//无击杀
                }
               
            }
            //设置自己
            if (theSelfpanel != null)
            {
                // The rank passed is the position in allTheMemberInfoList plus one, so the own row
                // shows rank 3 when the local role is the third entry; when the role is not in the
                // list the panel is left as it was.
                for (int i = 0; i < CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.allTheMemberInfoList.Count; i++)
                {
                    if (CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.allTheMemberInfoList[i].m_iRoleId == CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId)
                    {
                        theSelfpanel.SetData(CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.allTheMemberInfoList[i],i+1,true);
                        break;
                    }
                }
            }
            //设置血量
            SetUIlabel(useTime, CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theCurResultInfo.theCostTime);
            // The HP value gets a percent sign appended, so a value of 35 shows as 35%.
            SetUIlabel(bosshp, CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.theUnionBossInfo.CurHpPercent + "%");
        }



        #endregion

        #region RENLABEXListControl更新回调

        //增加模板
        GameObject OnAddTheItem(int _nIndex)
        {
            GameObject obj = null;
            if (obj == null)
            {
                // Each row is a prefab that the logic loads under the list control.
                obj = mlogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildBOSSWindow/GuildBossAwardDetail_DamageRankListModel.prefab", m_aListControl.transform);
            }
            if (obj != null)
            {
                UiUnionBossResultItemPanel panelBase = obj.GetComponent<UiUnionBossResultItemPanel>();
                // A prefab without the row component is removed and null is returned, so the list
                // control gets no object for this index.
                if (panelBase == null)
                {
                    mlogic.RemovePanel(obj);
                    return null;
                }
                List<CUnionBossMemberActInfo> tempList = CGameMaster.Instance.MoudlePlay.LogicUnion.M_UnionBossManager.allTheMemberInfoList;
                if (tempList != null)
                {
                    // Indexes past the end of the member list are removed in the same way. An
                    // index in range gets that member's data with rank index plus one, so index 0
                    // shows rank 1, and the row is recorded in allItemUnionResultItem.
                    if ((tempList.Count - 1) >= _nIndex)//越界判断，不存在则移除
                    {
                        if (_nIndex < tempList.Count)
                        {
                            panelBase.SetData(tempList[_nIndex], _nIndex+1, true);
                            allItemUnionResultItem.Add(panelBase);
                        }
                    }
                    else
                    {
                        mlogic.RemovePanel(obj);
                        return null;
                    }
                }
            }
            return obj;
        }
        //移除回掉
        void OnReleaseItemPanel(GameObject aObj)
        {
            // Looks up UiUnionBossResultItemPanel, the type rows are built as; the object is
            // removed either way.
            UiUnionBossResultItemPanel panel = aObj.GetComponent<UiUnionBossResultItemPanel>();
            if (panel != null)
            {
                panel.Release();
            }
            mlogic.RemovePanel(aObj);
        }
        #endregion

        #region 自动生成UI块

        //创建最终的奖励块
        void AddTheRewardItem(Transform _ts,UnionActivityReward _info)
        {
            // A null parent or a null reward creates nothing.
            if (_ts == null || _info == null)
            {
                return;
            }
            // The reward prefab is created under the given table and reset to unit scale and zero
            // local position so the table's Reposition places it; it is recorded so Release
            // removes it.
            GameObject theItemHopeGo = mlogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/GuildBossMain_RewardModel.prefab", _ts);
            if (theItemHopeGo != null)
            {
                theItemHopeGo.transform.localScale = Vector3.one;
                theItemHopeGo.transform.localPosition = Vector3.zero;
                UinonBossRewardItemPanel UnionReawardEquipItem = (UinonBossRewardItemPanel)theItemHopeGo.GetComponent(typeof(UinonBossRewardItemPanel));
                if (UnionReawardEquipItem != null)
                {
                    UnionReawardEquipItem.UiLogic = mlogic;
                    UnionReawardEquipItem.SetData(_info, true);
                    alltheRewardItemPanel.Add(UnionReawardEquipItem);
                }
            }
        }

        #endregion

        #region BaseUI设置UI显示

        void SetUIlabel(UILabel m_label, string _msg)
        {
            // A null label or a null message leaves the label text as it was.
            if (m_label != null)
            {
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
                else
                {
                }
            }
            else
            {
            }
        }


        void SetUISprite(UISprite m_sprite, int sourceID)
        {
            if (m_sprite != null)
            {
                // Looks the ID up with the dictionary indexer and sets the icon only when both the
                // entry and its path are non-null.
                if (SourceData.Dict[sourceID] != null)
                {
                    if (SourceData.Dict[sourceID].SourcePath != null)
                    {
                        SetIcon(m_sprite, SourceData.Dict[sourceID].SourcePath);
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }
            else
            {
            }
        }

        void SetUISprite(UISprite m_sprite, string sourcePath)//直接设置UITexture
        {
            if (m_sprite != null)
            {
                // A null path leaves the sprite unchanged.
                if (sourcePath != null)
                {
                    SetIcon(m_sprite, sourcePath);
                }
                else
                {
                }
            }
            else
            {
            }
        }

        void SetUITexture(UITexture m_texture, int soureID)
        {
            SourceData data;
            // An ID missing from SourceData.Dict leaves the texture unchanged.
            if (SourceData.Dict.TryGetValue(soureID, out data))
            {
                SetTexture(m_texture, SourceData.Dict[soureID]);
            }
            else
            {
            }
        }
        #endregion

        #region BaseUI button

        //关闭
        [BomberUiMethodEditor]
        void OnClickClose()
        {
            mlogic.Close();
        }
        //拍卖按钮
        [BomberUiMethodEditor]
        void OnClickSell()
        {
            // Opens the union auction window without closing this one.
            CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.UI_UnionAuction);
        }

        //查看详情
        [BomberUiMethodEditor]
        void OnClickTheMail()
        {
            // Opens the mail window, also without closing this one.
            CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.E_UI_EMAIL);
        }
        #endregion
    }
}
