/*
 * Turns a red bag record message into plain objects for the record pop-up. SetData copies the
 * summary counts and every record entry into a new UiRedPacketRecordInfoResult, which the view
 * reads from m_aUiRedPacketRecordInfoResult. Open loads the window and the list row prefab.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using LiteCommon;

namespace RENLABEX.Ui
{
	/// <summary>
	/// Summary of sent and received red bags plus one entry per record. SetData replaces every
	/// initial value here.
	/// </summary>
	public class UiRedPacketRecordInfoResult
	{
		public int bestNum = 1;
		public int outNum = 2;
		public int outMoney = 3;
		public int inNum = 4;
		public int inMoney = 5;
		public List<UiOutInRecPacketRecordInfo> ArrOutInRecPacketRecordInfo = new List<UiOutInRecPacketRecordInfo>();
		
	}
	/// <summary>
	/// One record row, copied unchanged from the matching message entry.
	/// </summary>
	public class UiOutInRecPacketRecordInfo
	{
		public int money = 1;
		public int time = 2;
		public int type = 3;
		public int moneyType = 4;
		
	}


    public class UiRedBagRecordWindowLogic : BomberUiLogicBase
    {
        private const string strRedBagWorldPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RedBagWindow/ui_RedBag_RecordWindow.prefab";
        public const string strRecordListPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RedBagWindow/RedBag_Record_ListModel.prefab";
        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

		/// <summary>
		/// Null until SetData first runs.
		/// </summary>
		public UiRedPacketRecordInfoResult m_aUiRedPacketRecordInfoResult;
        public UiRedBagRecordWindowLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(strRedBagWorldPath, BomberUiLogicBase.TUiResourceType.EUi);
            AddNeedResources(strRecordListPath, BomberUiLogicBase.TUiResourceType.EPanel);
            base.Open();
        }

        /// <summary>
        /// Builds a new result on each call rather than updating the old one, so any holder of the
        /// previous object keeps the old data. Entries keep the message's order, and an empty
        /// record list in the message gives an empty list.
        /// </summary>
        public void SetData(message.SRedPacketRecordInfoResultMsg988 obj)
        {
			m_aUiRedPacketRecordInfoResult = null;
			m_aUiRedPacketRecordInfoResult = new UiRedPacketRecordInfoResult();
			m_aUiRedPacketRecordInfoResult.bestNum = obj.bestNum;
			m_aUiRedPacketRecordInfoResult.outNum = obj.outNum;
			m_aUiRedPacketRecordInfoResult.outMoney = obj.outMoney;
			m_aUiRedPacketRecordInfoResult.inNum = obj.inNum;
			m_aUiRedPacketRecordInfoResult.inMoney = obj.inMoney;
			List<UiOutInRecPacketRecordInfo>  ltRecordInfo = new List<UiOutInRecPacketRecordInfo>();
			for (int i=0; i<obj.outInRecPacketRecordInfo.Count; i++)
			{
				UiOutInRecPacketRecordInfo info = new UiOutInRecPacketRecordInfo();
				info.money = obj.outInRecPacketRecordInfo[i].money;
				info.moneyType = obj.outInRecPacketRecordInfo[i].moneyType;
				info.time = obj.outInRecPacketRecordInfo[i].time;
				info.type = obj.outInRecPacketRecordInfo[i].type;
				ltRecordInfo.Add(info);
			}
			m_aUiRedPacketRecordInfoResult.ArrOutInRecPacketRecordInfo = ltRecordInfo;
			
        }

        public override void Close()
        {
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}
