/*
 * Prepares the address book popup. Open rebuilds the map filter list and queues the window and its
 * two item prefabs. Once the designer has loaded, DesignerLoadFinish asks the social logic for the
 * list matching CurrentFriendType. Open(type) sets that type first, so the request sent after
 * loading follows the caller's choice.
 */
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UiAddressBookLogic : BomberUiLogicBase
	{
        #region data
        private const string const_strDesignerPath               = "Assets/Source_UI/UISource/Source_Prefab/package_ui_AddressBookWindow/ui_AddressBookWindow.prefab";
        public const string const_strFriendModel                = "Assets/Source_UI/UISource/Source_Prefab/package_ui_AddressBookWindow/AddressBookWindow_friendModel.prefab";
        public const string const_strFiltrateListModel          = "Assets/Source_UI/UISource/Source_Prefab/package_ui_AddressBookWindow/AddressBookWindow_filtrateListModel.prefab";
        private CLogicSocial m_aLogicSocial;

        /// <summary>
        /// Returns null rather than dereferencing when the constructor received no social logic.
        /// </summary>
        public CMoudlePlay ModulePlay { get { return m_aLogicSocial == null? null:m_aLogicSocial.MoudlePlay; } }
        
        /// <summary>通讯处理器</summary>
        public CLogicSocial LogicSocial { get { return m_aLogicSocial; } }

        public CLogicDelegation LogicDelegation { get { return m_aLogicSocial.MoudlePlay.LogicDelegation; } }
        /// <summary>世界地图可用模型</summary>
        public List<WorldData> WorldDatas { get { return m_lsWorldDatas; } }

        private List<WorldData> m_lsWorldDatas = new List<WorldData>();
        /// <summary>
        /// Id given to the synthetic first entry of WorldDatas.
        /// </summary>
        public const int const_nAllMapId = 1;
        #endregion
        public UiAddressBookLogic(CLogicSocial aLogicSocial)
        {  
            m_aLogicSocial = aLogicSocial;
            }

        #region open close
        public override void Open()
		{
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strFriendModel, TUiResourceType.EPanel, false);
            AddNeedResources(const_strFiltrateListModel, TUiResourceType.EPanel, false);

            // Cleared on each open so repeated opens do not duplicate entries. The list becomes a
            // synthetic first entry with id const_nAllMapId, followed by every WorldData whose
            // world_type is 1, in dictionary order.
            m_lsWorldDatas.Clear();
            //地图列表
            WorldData dat1 = new WorldData();
            dat1.iId = const_nAllMapId;
            TxtData aTxtData = null;
            AData<TxtData>.Dict.TryGetValue(90090405, out aTxtData);
            // If text 90090405 is not found, the first entry keeps its default name.
            if (aTxtData != null)
            {
                dat1.name = aTxtData.Txt;
            }
            m_lsWorldDatas.Add(dat1);

            foreach (WorldData dat in AData<WorldData>.Dict.Values)
            {
                if (dat.world_type == 1)
                {
                    m_lsWorldDatas.Add(dat);
                }
            }
            
            base.Open();
		}

		public override void Close()
		{
            base.Close();
		}

        public override E_UIWindow_Level UIWindowLevel()
		{
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
		}

        public void Open(CLogicSocial.E_FriendType type)
        {
            // Set before Open because DesignerLoadFinish reads it after loading to choose which
            // request to send.
            m_aLogicSocial.CurrentFriendType = type;
            Open();
        }
        #endregion


        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
            
            // Each of the four listed types sends one request; any other value sends nothing.
            switch (m_aLogicSocial.CurrentFriendType)
            {
                case CLogicSocial.E_FriendType.FriendList:
                    m_aLogicSocial.SendRequestFriendListMsg();
                    break;
                case CLogicSocial.E_FriendType.Blacklist:
                    m_aLogicSocial.SendRequestBlackListMsg();
                    break;
                case CLogicSocial.E_FriendType.ApplyList:
                    m_aLogicSocial.SendCRequestApplyListMsg();
                    break;
                case CLogicSocial.E_FriendType.RecommendList:
                    m_aLogicSocial.SendRequestRecommendListMsg();
                    break;
            }
        }
	}
}
