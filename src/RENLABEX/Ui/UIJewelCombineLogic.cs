/*
 * Drives the jewel-combining popup: it lists jewel entries from the JewelData table, marks which
 * of them the player can afford, sends combine requests and refreshes when the server replies.
 * InitLogic registers the result handler and builds the lists, and Close removes the same handler,
 * so the two must stay paired or replies would reach a closed window. A request made through
 * CombinedJewelUpMsg remembers its item id and count. When the result message arrives, the lists
 * are rebuilt, the current filter is applied again and CombineResultUpdate is raised. On success,
 * a callback scheduled through TimeCallBack shows the combined item in the multi-item popup.
 */
using message;
using RENLABEX.Game;
using RENLABEX.Net;
using RENLABEX.Data;
using RENLABEX.Ui;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
namespace RENLABEX.Ui
{
    public class UIJewelCombineLogic : BomberUiLogicBase
    {
        private const string strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_JewelSystemWindow/ui_Jewel_CombineWindow.prefab";
        public const string strCombineItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_JewelSystemWindow/JewelCombineWindow_LeftModel.prefab";
        public const string strJewelTypePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_JewelSystemWindow/JewelCombineWindow_ChoiceModel.prefab";

        private CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// Built on first read of ALLJewelTypes and returned as the same list afterwards.
        /// </summary>
        private List<int> m_ALLJewelTypes;
        public delegate void CombineResultUpdateHandle();


        /// <summary>
        /// The list the view reads. GetShowJewel replaces it, so a reference taken earlier keeps
        /// pointing at the previous list.
        /// </summary>
        public List<JewelData> ShowJewel = new List<JewelData>();

        public List<JewelData> AllJewel = new List<JewelData>();
        /// <summary>
        /// The subset of AllJewel whose first cost material the player holds enough of, rebuilt by
        /// GetCanCombineJewel.
        /// </summary>
        private List<JewelData> CanCombineJewel = new List<JewelData>();
        /// <summary>
        /// Raised after each combine result, once the lists and the current filter have been
        /// refreshed.
        /// </summary>
        public CombineResultUpdateHandle CombineResultUpdate;


        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public UIJewelCombineLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public List<int> ALLJewelTypes
        {
            get
            {
                // Six ids, kept in the order they are added.
                if (this.m_ALLJewelTypes == null)
                {
                    List<int> tpList = new List<int>();
                    this.m_ALLJewelTypes = tpList;
                    this.m_ALLJewelTypes.Add(90095020);
                    this.m_ALLJewelTypes.Add(90095021);
                    this.m_ALLJewelTypes.Add(90095022);
                    this.m_ALLJewelTypes.Add(90095024);
                    this.m_ALLJewelTypes.Add(90095023);
                    this.m_ALLJewelTypes.Add(90095025);
                }
                return this.m_ALLJewelTypes;
            }

        }

        private bool BShowCanCombine;
        private EJewelType EShowJewelType;

        public override void Open()
        {
            AddNeedResources(strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(strCombineItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(strJewelTypePath, TUiResourceType.EPanel, false);
            base.Open();
        }

        //披露页面的时候，参与事件的注册
        public override void InitLogic()
        {
            ATPackage.Instance.RegistResponseCallback<SCombineJewelResultMsg716>((int)ProtocolId.Server.SCombineJewelResultMsg716, CombinedJewelDownMsg);
            GetCanCombineJewel();
            GetShowJewel(EJewelType.All, false);
            base.InitLogic();
        }

        public override void Close()
        {
            ATPackage.Instance.UnregistResponseCallBack<SCombineJewelResultMsg716>((int)ProtocolId.Server.SCombineJewelResultMsg716, CombinedJewelDownMsg);

            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>
        /// Sends one combine request; the reply arrives later in CombinedJewelUpMsg's counterpart
        /// CombinedJewelDownMsg.
        /// </summary>
        public void CombinedJewelUpMsg(int nItemId,int nNum)
        {
            CCombineJewelMsg715 tpMsg=new CCombineJewelMsg715();
            tpMsg.itemId=nItemId;
            tpMsg.num=nNum;

            // Kept so NormalCallBack can show what was combined; a second request sent before the
            // reply overwrites them.
            m_nItemId=nItemId;
            m_nNum=nNum;
            ATPackage.Instance.SendToServer(tpMsg,this.m_aMoudlePlay.Master.NetGame);
        }
        private int m_nItemId;
        private int m_nNum;

        /// <summary>
        /// Picks the source list and optionally filters it by jewel type. For example,
        /// GetShowJewel(X, true) yields the affordable jewels whose JewelType equals (int)X. The
        /// arguments are stored so a combine result can reapply the same view.
        /// </summary>
        public void GetShowJewel(EJewelType eType, bool bAll = false)
        {
            BShowCanCombine = bAll;
            EShowJewelType = eType;
            // With no type filter, ShowJewel is the same list object as CanCombineJewel or
            // AllJewel, so the next GetCanCombineJewel refills it in place; with a filter, FindAll
            // returns a new list.
            if (bAll)
                ShowJewel = CanCombineJewel;
            else
            {
                ShowJewel = AllJewel;
            }
            if (eType != EJewelType.All)
                ShowJewel = ShowJewel.FindAll(P => P.JewelType == (int)eType);
        }
        private IEnumerator<JewelData> m_enuInfo;

        private void CombinedJewelDownMsg(SCombineJewelResultMsg716 vMsg)
        {
            // Counts change after combining, so the lists are rebuilt before the filter runs and
            // before listeners are told.
            GetCanCombineJewel();
            GetShowJewel(EShowJewelType, BShowCanCombine);
            if (CombineResultUpdate != null)
                CombineResultUpdate();
            // The item popup is shown only for a successful result; listeners are notified either
            // way.
            if (vMsg.result)
                TimeCallBack.BeginForNormalCallBack(this, 1, NormalCallBack);

        }

        /// <summary>
        /// Builds a single-entry list from the id and count stored by the last request.
        /// </summary>
        private void NormalCallBack(object iTarget)
        {
            List<UiGetMulit_ItemLogic.TheItemInfo> tpItems = new List<UiGetMulit_ItemLogic.TheItemInfo>();
            tpItems.Add(new UiGetMulit_ItemLogic.TheItemInfo(new ItemNeed(m_nItemId, m_nNum)));
            this.MoudlePlay.GetMulit_ItemLogic.Open(CTools.GetTextByStrID(90097596), tpItems);
        }

        /// <summary>
        /// Clears both lists and walks every JewelData table value. Entries with null CostMaterials
        /// are left out of both lists. Only the first cost material is checked, against the held
        /// count that GetItemCountIgnoreBind returns. For example, if it needs 5 and the player
        /// holds 5, the jewel goes into both lists; with 4 it goes only into AllJewel.
        /// </summary>
        private void GetCanCombineJewel()
        {
            AllJewel.Clear();
            CanCombineJewel.Clear();
            m_enuInfo = null;
            if (m_enuInfo == null)
                m_enuInfo = AData<JewelData>.Dict.Values.GetEnumerator();

            if (m_enuInfo == null)
                return;
            while (m_enuInfo.MoveNext())
            {
                if (ReferenceEquals(m_enuInfo, null) == false && ReferenceEquals(m_enuInfo.Current, null) == false
                    && ReferenceEquals(m_enuInfo.Current.CostMaterials, null) == false)
                {
                    AllJewel.Add(m_enuInfo.Current);
                    IdAndIntValue tmpMaterial = m_enuInfo.Current.CostMaterials[0];
                    if (m_aMoudlePlay.ItemLogic.GetItemCountIgnoreBind(tmpMaterial.nID, true) >= tmpMaterial.nValue)
                    {
                        CanCombineJewel.Add(m_enuInfo.Current);
                    }
                }
            }
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_JewelCombine;
        }
    }
}
