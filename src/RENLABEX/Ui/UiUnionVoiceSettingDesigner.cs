/*
 * A window for choosing which online union members act as voice anchors. On ShowFinished it hooks
 * the buttons and the anchor change event, then copies the online members (anchors first) and the
 * anchor sprite ids from the union info, and fills a list of UiUnionMemberTemplate rows. Rows ask
 * this window whether a member is an anchor and how many anchors exist, and they send role changes
 * back through OnChangeRoleState, which edits the local anchor list and restyles the rows. Save
 * sends the local list, and an anchor change event clears and rebuilds the whole list.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionVoiceSettingDesigner : NGUIDesignerBase
    {
        public RENLABEXListControl renlabexListControl;
        public UITable table;
        public GameObject conveneBtn;
        public GameObject saveBtn;
        public GameObject closeBtn;
        public UILabel anchorInfoLabel;

        /// <summary>
        /// Every row component created so far, kept so that a role change can restyle all rows at
        /// once; it is cleared together with the list.
        /// </summary>
        List<UiUnionMemberTemplate> compList = new List<UiUnionMemberTemplate>();
        List<VoiceUnionMemberInfo> dataList = new List<VoiceUnionMemberInfo>();

        /// <summary>
        /// Local, unsaved anchor sprite ids, capped at three; only OnClickSave sends them.
        /// </summary>
        List<int> m_ltCurrAnchorList = new List<int>();


        public UiUnionVoiceSettingDesigner()
        {

        }

        void RefreshAnchorInfoLaebl()
        {
            if (this.anchorInfoLabel != null)
            {
                // Shows the current count against the cap of three.
                anchorInfoLabel.text = CTools.GetTextByStrID(90099083, m_ltCurrAnchorList.Count, 3.ToString());
            }
        }
        /// <summary>
        /// 检查是否属于当前主播
        /// </summary>
        bool CheckAnchor(int nSpriteId)
        {
            // A member counts as a speaker only if held in this window's list, which starts as a
            // copy of the guild data and then follows unsaved changes.
            if (m_ltCurrAnchorList.Contains(nSpriteId))
            {
                return true;
            }
            return false;
        }


        int GetCurrAnchorCOunt()
        {
            return this.m_ltCurrAnchorList.Count;
        }

        void OnClickConvene(GameObject go)
        {
            // CTimeInterval gates this request by its type and the value 1000, so rapid repeat
            // clicks can send nothing.
            if (CTimeInterval.Interval(E_TIME_INTERVAL_TYPE.E_TIME_U_VOICE_CONVENE, 1000))
            {
                CGameMaster.Instance.MoudlePlay.LogicUnion.SendCVoiceUnionMemberInvitation();

            }
        }

        void OnClickCLose(GameObject go)
        {
            if (this.UiLogic != null)
            {
                this.UiLogic.Close();
            }
        }

        void OnClickSave(GameObject go)
        {
            if (CTimeInterval.Interval(E_TIME_INTERVAL_TYPE.E_TIME_U_VOICE_SAVE, 1000))
            {
                CGameMaster.Instance.MoudlePlay.LogicUnion.SendCChangeVoiceMemberState(this.m_ltCurrAnchorList);

            }
        }

        /// <summary>
        /// 设置主播队列
        /// </summary>
        bool OnChangeRoleState(bool bAnchor, int nSpriteId)
        {

            // Promotion is refused at three anchors, so the row leaves its buttons alone. A
            // duplicate id is not added twice but still returns true.
            if (bAnchor == true)
            {
                if (this.m_ltCurrAnchorList.Count >= 3)
                {
                    return false;
                }
                if (this.m_ltCurrAnchorList.Contains(nSpriteId) == false)
                {
                    this.m_ltCurrAnchorList.Add(nSpriteId);
                }

                // On reaching three, anchor rows show the audience button and all other rows show
                // none, e.g. the third promotion hides every remaining anchor button.
                if (this.m_ltCurrAnchorList.Count >= 3)
                {
                    for (int i = 0; i < this.compList.Count; i++)
                    {
                        if (this.m_ltCurrAnchorList.Contains(compList[i].MemberSpriteId))
                        {
                            this.compList[i].RefreshBtnState(2);
                        }
                        else
                        {
                            this.compList[i].RefreshBtnState(0);
                        }
                    }
                }
            }
            else
            {
                if (this.m_ltCurrAnchorList.Contains(nSpriteId) == true)
                {
                    this.m_ltCurrAnchorList.Remove(nSpriteId);
                }
                // Once the count is below three, every row that is not an anchor gets its anchor
                // button back.
                if (this.m_ltCurrAnchorList.Count < 3)
                {
                    for (int i = 0; i < this.compList.Count; i++)
                    {
                        if (this.m_ltCurrAnchorList.Contains(compList[i].MemberSpriteId))
                        {
                            this.compList[i].RefreshBtnState(2);
                        }
                        else
                        {
                            this.compList[i].RefreshBtnState(1);
                        }
                    }
                }
            }
            this.RefreshAnchorInfoLaebl();
            return true;
        }

        void RefreshMemberInfo()
        {
            dataList.Clear();
            CUnionInfo unionInfo = CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo;
            if (unionInfo != null)
            {
                // Anchors are inserted at the front so they lead the list; among several anchors,
                // the one found later comes first.
                for (int i = 0; i < unionInfo.OnlineMemberInfoList.Count; i++)
                {
                    if (unionInfo.CheckPlayerIsAnchor(unionInfo.OnlineMemberInfoList[i].spriteId))
                    {
                        dataList.Insert(0, unionInfo.OnlineMemberInfoList[i]);
                    }
                    else
                    {
                        dataList.Add(unionInfo.OnlineMemberInfoList[i]);
                    }
                }
                //获取主播队列
                m_ltCurrAnchorList.Clear();
                // The local list is reset to the union's saved anchors, which drops any unsaved
                // changes.
                for (int i = 0; i < unionInfo.AnchorList.Count; i++)
                {
                    this.m_ltCurrAnchorList.Add(unionInfo.AnchorList[i].spriteId);
                }
            }
            this.RefreshAnchorInfoLaebl();
            // Without union info, dataList stays empty and the list is refreshed to zero cells.
            renlabexListControl.EventSetupObj = CreateObject;
            renlabexListControl.RefreshCellCount(dataList.Count, true);
        }


        public override void ShowFinished()
        {
            base.ShowFinished();
            if (conveneBtn != null)
            {
                UIEventListener.Get(conveneBtn).onClick = OnClickConvene;
            }
            if (saveBtn != null)
            {
                UIEventListener.Get(saveBtn).onClick = OnClickSave;
            }
            if (closeBtn != null)
            {
                UIEventListener.Get(closeBtn).onClick = OnClickCLose;
            }

            CGameMaster.Instance.MoudlePlay.LogicUnion.OnChangeVoiceAnchor += this.OnChangeVOiceAnchorEvt;
            RefreshMemberInfo();
        }

        private void OnChangeVOiceAnchorEvt()
        {
            // Old cells are released before the rebuild, so compList ends up holding only rows
            // built from the fresh data.
            this.ClearMemberInfoList();
            this.RefreshMemberInfo();
        }

        public GameObject CreateObject(int index)
        {
            if (dataList == null)
            {
                return null;
            }
            GameObject obj = null;
            if (renlabexListControl != null)
            {
                if (renlabexListControl.CellQueue.Count > 0)
                {
                    obj = renlabexListControl.CellQueue.Dequeue();
                }
                if (obj == null)
                {
                    obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_BigChatWindow/WheatSequenceWindow_listmodel.prefab", renlabexListControl.transform);
                }
            }
            if (obj != null)
            {

                UiUnionMemberTemplate comp = obj.GetComponent<UiUnionMemberTemplate>();
                // A reused cell keeps its component, so that component is added to compList only
                // once.
                if (this.compList.Contains(comp) == false)
                {
                    this.compList.Add(comp);
                }
                // Release first unhooks the row's old data and buttons, and SetData then binds it
                // to this index.
                comp.Release();
                comp.UiLogic = this.UiLogic;
                // This must be set here, because SetData does not take it.
                comp.OnChangeRoleState = this.OnChangeRoleState;
                comp.SetData(dataList[index], this.GetCurrAnchorCOunt, this.CheckAnchor);
            }
            return obj;

        }

        private void ClearMemberInfoList()
        {
            dataList.Clear();
            if (renlabexListControl != null)
            {
                renlabexListControl.EventSetupObj = null;
                // Each cell is released and removed through UiLogic, which created it in
                // CreateObject.
                renlabexListControl.Release(_Panel =>
                {
                    var comp = _Panel.GetComponent<UiUnionMemberTemplate>();
                    if (comp != null)
                    {
                        comp.Release();
                    }
                    UiLogic.RemovePanel(_Panel);
                });
            }
            compList.Clear();
        }


        public override void Release()
        {
            if (conveneBtn != null)
            {
                UIEventListener.Get(conveneBtn).onClick = null;
            }
            if (saveBtn != null)
            {
                UIEventListener.Get(saveBtn).onClick = null;
            }
            if (closeBtn != null)
            {
                UIEventListener.Get(closeBtn).onClick = null;
            }
            // The unsubscribe is skipped when the play module or the union logic is gone.
            if (CGameMaster.Instance.MoudlePlay != null && CGameMaster.Instance.MoudlePlay.LogicUnion != null)
            {
                CGameMaster.Instance.MoudlePlay.LogicUnion.OnChangeVoiceAnchor -= this.OnChangeVOiceAnchorEvt;
            }
            ClearMemberInfoList();
            base.Release();
        }
    }
}
