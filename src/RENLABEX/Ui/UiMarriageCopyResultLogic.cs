/*
 * Shows the result of a finished marriage copy with its single and double reward lists, and leaves
 * the instance when the player backs out. ShowOpen turns the server's done message into a
 * MarriageCopyResultInfo before opening. Close releases that info and drops it, and ResultInfo
 * hands out an empty one if the window was opened without a message. OnClickBack closes first and
 * then asks the instance logic to quit.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using message;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiMarriageCopyResultLogic : BomberUiLogicBase
    {
        const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/ui_MarryCopyOverWindow.prefab";
        public const string strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
        private CMoudlePlay m_aMoudlePlay = null;
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        public UiMarriageCopyResultLogic(CMoudlePlay iMoudlePlay)
        {
            m_aMoudlePlay = iMoudlePlay;
        }

        private MarriageCopyResultInfo m_resultInfo;
        public MarriageCopyResultInfo ResultInfo
        {
            get
            {
                // Lazily creates an empty info whose reward lists are null and whose EndTime is 0,
                // so this property does not return null.
                if (m_resultInfo == null)
                    m_resultInfo = new MarriageCopyResultInfo();
                return m_resultInfo;
            }
        }

        public override void Open()
        {
            AddNeedResources(strPathUi, TUiResourceType.EUi);
            AddNeedResources(strItemPanelPath, TUiResourceType.EPanel);
            base.Open();
        }

        public void ShowOpen(SMarryInstanceDoneMsg2603 msg)
        {
            m_resultInfo = new MarriageCopyResultInfo(msg);
            Open();
        }

        public override void Close()
        {
            if (m_resultInfo != null)
            {
                m_resultInfo.Relese();
                m_resultInfo = null;
            }
            base.Close();
        }

        public void OnClickBack()
        {
            Close();
            m_aMoudlePlay.InstanceLogic.SendQuitInstanceMsg();
        }
    }
    public class MarriageCopyResultInfo
    {
        public int EndTime { get; private set; }
        public bool bWin { get; private set; }

        private List<ItemNeed> m_singleReward;
        public List<ItemNeed> SingleReward
        {
            get { return m_singleReward; }
        }

        private List<ItemNeed> m_doubleReward;
        public List<ItemNeed> DoubleReward
        {
            get { return m_doubleReward; }
        }

        public MarriageCopyResultInfo() { }

        public MarriageCopyResultInfo(SMarryInstanceDoneMsg2603 msg)
        {
            EndTime = msg.time;
            // Rewards are filled only for a win; a loss leaves both lists null.
            if (msg.result)
            {
                bWin = true;
                SetReward(ref m_singleReward, msg.singleAward);
                SetReward(ref m_doubleReward, msg.doubleAward);
            }
            else
            {
                bWin = false;
            }
        }

        /// <summary>
        /// Converts server ItemInfo entries into ItemNeed records of model id and count, reusing
        /// the list when one exists. A null or empty source sets the target list to null rather
        /// than to an empty list, so readers must check for null.
        /// </summary>
        private void SetReward(ref List<ItemNeed> infos, List<ItemInfo> items)
        {
            if (items != null && items.Count > 0)
            {
                if (infos == null)
                    infos = new List<ItemNeed>();
                else
                    infos.Clear();
                for (int i = 0; i < items.Count; i++)
                {
                    ItemNeed _info = new ItemNeed();
                    _info.nItemDataID = items[i].itemModelId;
                    _info.nNumber = items[i].itemNum;
                    infos.Add(_info);
                }
            }
            else
            {
                infos = null;
            }
        }

        /// <summary>
        /// Resets every field to its default; Close calls this before the info is dropped.
        /// </summary>
        public void Relese()
        {
            EndTime = 0;
            bWin = false;
            m_singleReward = null;
            m_doubleReward = null;
        }
    }
}
