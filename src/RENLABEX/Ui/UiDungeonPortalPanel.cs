/*
 * Portal entry on the dungeon map. Setup stores the node and shows its world name. A click opens a
 * message box that lists one item row and has two buttons, one of which calls LogicDungeon.FindWay
 * with the node id through OnFindWay. Release drops the node, so Setup must run again before the
 * next click.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiDungeonPortalPanel : NGUIPanelBase
    {
        public GameObject m_objColliderRoot = null;
        public UILabel m_uiLabelName = null;

        private CDungeonNodeInfo m_aDungeonNode = null;

        public UiDungeonPortalPanel()
            : base()
        {
        }

        public override void Init()
        {
            base.Init();
            ToolsForUI.AddClickEvent(m_objColliderRoot, OnClickMe);
        }

        /// <summary>
        /// Needs Setup to have stored a node, since the id is read straight from it.
        /// </summary>
        void OnClickMe(GameObject go)
        {
            OpenEnterWayAskBox(m_aDungeonNode.Id);
        }

        public override void Release()
        {
            m_aDungeonNode = null;
            base.Release();
        }

        public void Setup(CDungeonNodeInfo aDungeonNode)
        {
            m_aDungeonNode = aDungeonNode;
            RENLABEX.Data.WorldDungeonData arrWorldDate = null;
            // The name label is changed only when the node's world entry exists; otherwise it
            // keeps its previous text.
            if (LiteExtra.AData<RENLABEX.Data.WorldDungeonData>.Dict.TryGetValue(aDungeonNode.WorldId, out arrWorldDate))
            {
                if (m_uiLabelName != null)
                {
                    m_uiLabelName.text = arrWorldDate.strName;
                }
            }
        }

        void OnPort()
        {

        }

        void OnFindWay()
        {
            CGameMaster.Instance.MoudlePlay.LogicDungeon.FindWay(m_aDungeonNode.Id);
        }

        void OpenEnterWayAskBox(int nDungeonId)
        {
            CMoudlePlay MoudlePlay = CGameMaster.Instance.MoudlePlay;
            if (MoudlePlay != null)
            {
                //准备道具表现

                System.Collections.Generic.List<UiMessageBoxWithItemLogic.ItemDisplayInfo> arr = new System.Collections.Generic.List<UiMessageBoxWithItemLogic.ItemDisplayInfo>();

                // One display row for item 50000021, needing 1, with the owned count taken while
                // ignoring binding.
                arr.Add(new UiMessageBoxWithItemLogic.ItemDisplayInfo()
                {
                    aItem = LiteExtra.AData<RENLABEX.Data.ItemBaseData>.Dict[50000021],
                    eShowType = UiMessageBoxWithItemLogic.EItemShowType.Real_unlimeted,
                    nNeed = 1,
                    nOwn = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000021, true),
                });


                //直接前往消息框
                UiMessageBoxWithItemLogic.BtnDesc aBtnDescOK = new UiMessageBoxWithItemLogic.BtnDesc()
                {
                    strBtnText = LiteExtra.AData<RENLABEX.Data.TxtData>.Dict[90090099].Txt,
                    EventCallback = OnFindWay,
                };

                UiMessageBoxWithItemLogic.BtnDesc aBtnDescCancel = new UiMessageBoxWithItemLogic.BtnDesc()
                {
                    strBtnText = LiteExtra.AData<RENLABEX.Data.TxtData>.Dict[90090088].Txt,
                    EventCallback = OnPort,
                };

                // The world name is formatted into the content template only when the template is
                // non-empty and the world entry has a name; otherwise the template is shown as
                // fetched.
                string strContent = CTools.GetTextByStrID(90091317);
                if (!string.IsNullOrEmpty(strContent))
                {
                    RENLABEX.Data.WorldDungeonData arrWorldDataForFindWay = null;
                    if (LiteExtra.AData<RENLABEX.Data.WorldDungeonData>.Dict.TryGetValue(m_aDungeonNode.WorldId, out arrWorldDataForFindWay) && arrWorldDataForFindWay != null && arrWorldDataForFindWay.strName != null)
                    {
                        strContent = string.Format(strContent, arrWorldDataForFindWay.strName);
                    }
                }

                // These two strings come from CTools, separately from the texts on the two button
                // descriptions above.
                string strBtnOK = CTools.GetTextByStrID(90090151);
                string strBtnCancel = CTools.GetTextByStrID(90090087);
                MoudlePlay.ShowMessageWithItems_String(strBtnOK, strContent, strBtnCancel, arr.ToArray(), aBtnDescCancel, aBtnDescOK);
            }
        }
    }
}
