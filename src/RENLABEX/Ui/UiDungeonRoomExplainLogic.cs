/*
 * Explanation pop-up for a dungeon room, serving either a shared dungeon node or a personal one.
 * Each Open overload stores its node and records the matching room type. WorldId and ServerWorldId
 * then read the ids from whichever node that type selects.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiDungeonRoomExplainLogic : BomberUiLogicBase
    {
        private	const	string const_strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongMainWindow/ui_Digong_explain.prefab";

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

		/// <summary>
		/// Decides which node field the id properties read; it is not reset by Close, and a plain
		/// Open() keeps it.
		/// </summary>
		private	E_DungeonRoomType		e_DungeonRoomType;

        public	E_DungeonRoomType DungeonRoomType { get { return e_DungeonRoomType; } }

		private	CMoudlePlay		m_MoudlePlay;

        public	CMoudlePlay MoudlePlay { get { return m_MoudlePlay; } }

		private	CDungeonNodeInfo	m_iDungeonInfo;

        public	CDungeonNodeInfo DungeonInfo { get { return m_iDungeonInfo; } }

        public	void	Open(CDungeonNodeInfo	_dungeonInfo)
        {
	        m_iDungeonInfo = _dungeonInfo;
			e_DungeonRoomType = E_DungeonRoomType.Dungeon;

	        Open();
        }

		public	override	void	Open()
		{
            m_MoudlePlay = CGameMaster.Instance.CurMoudle as CMoudlePlay;

            AddNeedResources (const_strPath, TUiResourceType.EUi, false);
            base.Open ();
		}

		public	override	void	Close()
		{
			// Only the shared node is cleared; the personal node and the room type keep their
			// values.
			m_iDungeonInfo = null;

			base.Close();
		}

		private	CPersonalDungeonNodeInfo	m_iPersonalDungeonInfo;

		public	CPersonalDungeonNodeInfo		PersonalDungeonInfo { get { return m_iPersonalDungeonInfo; } }

		public	void						Open(CPersonalDungeonNodeInfo	_dungeonInfo)
		{
			m_iPersonalDungeonInfo = _dungeonInfo;
			e_DungeonRoomType = E_DungeonRoomType.PersonalDungeon;

			Open();
		}

		public	int				WorldId
		{
			get
			{
				// After Open(CPersonalDungeonNodeInfo), for example, the type is PersonalDungeon
				// and the personal node's WorldId is returned; any other type value gives -1.
				switch (e_DungeonRoomType)
				{
					case E_DungeonRoomType.Dungeon:
						return DungeonInfo.WorldId;
					case E_DungeonRoomType.PersonalDungeon:
						return PersonalDungeonInfo.WorldId;
					default:
						return -1;
				}
			}
		}

		public	int				ServerWorldId
		{
			get
			{
				// Same selection as WorldId, returning the node's ServerWorldId instead.
				switch (e_DungeonRoomType)
				{
					case E_DungeonRoomType.Dungeon:
						return DungeonInfo.ServerWorldId;
					case E_DungeonRoomType.PersonalDungeon:
						return PersonalDungeonInfo.ServerWorldId;
					default:
						return -1;
				}
			}
		}
    }
}
