/*
 * Window logic for choosing an antique during AI appraisal. Open rebuilds its own list from
 * ItemLogic.AntiqueList, sorts it with LogicAntique.SortAntiqueListById, queues the window and
 * cell prefabs, and shows the window. Open(CAntiqueItemInfo) records a preselected antique first.
 * Clicks are forwarded through OnClickSelectAntique to EventSelectAntique, and Close drops the
 * list, the preselection and every subscriber.
 */
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// AI鉴定时选择古董的界面
    /// </summary>
    public class UiAppraisalCheckAllAntiqueLogic : BomberUiLogicBase
    {
        public const string const_strDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_MyCollectionWindow/ui_Antique_MyCollectionWindow_Open.prefab";
        public const string strCellPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CommonMowdel/Antiquecommon_AntiqueModel.prefab";        

        /// <summary>
        /// Cleared on every Close, including the one Open performs when the window is already
        /// showing, so handlers must be attached after calling Open.
        /// </summary>
        public DelegateSelectAntique EventSelectAntique;

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }
        private List<CAntiqueItemInfo> m_ltCurrentAntiqueItemList;
        public List<CAntiqueItemInfo> CurrentAntiqueItemList { get { return m_ltCurrentAntiqueItemList; } }
        public UiAppraisalCheckAllAntiqueLogic(CMoudlePlay iMoudle) { m_iMoudlePlay = iMoudle; }
        public CAntiqueItemInfo aSelectAntiqueItemInfo { get; private set; }
        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }


            InitAntiqueList();

            AddNeedResources(const_strDesigner, TUiResourceType.EUi, false);
            AddNeedResources(strCellPath, TUiResourceType.EPanel, false);

            base.Open();
        }


        /// <summary>
        /// 初始化鉴定的古董列表信息
        /// </summary>
        private void InitAntiqueList()
        {
            // The list is only appended to here, and Close sets it to null, so an Open that
            // follows a Close starts from an empty list.
            if (m_ltCurrentAntiqueItemList == null)
            { m_ltCurrentAntiqueItemList = new List<CAntiqueItemInfo>(); }


            // 物品信息
            if (m_iMoudlePlay.ItemLogic.AntiqueList != null)
            {
                List<CItemBaseInfo> antiqueList = m_iMoudlePlay.ItemLogic.AntiqueList;
                if (antiqueList != null)
                {
                    for (int i = 0; i < antiqueList.Count; ++i)
                    {
                        m_ltCurrentAntiqueItemList.Add(antiqueList[i] as CAntiqueItemInfo);
                    }
                }
                if (m_ltCurrentAntiqueItemList != null)
                {
                    m_ltCurrentAntiqueItemList.Sort(MoudlePlay.LogicAntique.SortAntiqueListById);
                }
            }
        }

        public void Open(CAntiqueItemInfo CurrAntiqueItemInfo)
        {
            if (IsShowing)
            {
                Close();
            }
            // Assigned after Close, because Close resets it to null.
            aSelectAntiqueItemInfo = CurrAntiqueItemInfo;
            Open();
        }
        public override void Close()
        {
            if (m_ltCurrentAntiqueItemList != null)
            { m_ltCurrentAntiqueItemList.Clear(); }
            m_ltCurrentAntiqueItemList = null;

            aSelectAntiqueItemInfo = null;


            EventSelectAntique = null;

            base.Close();
        }
        public void OnClickSelectAntique(CItemBaseInfo aAntiqueInfo)
        {
            // Null selections are ignored, and nothing happens when no handler is attached.
            if (aAntiqueInfo != null)
            {
                if (EventSelectAntique != null)
                {
                    EventSelectAntique(aAntiqueInfo);
                }
            }
        }



        public delegate void DelegateSelectAntique(CItemBaseInfo aAntiqueInfo);
    }
}
