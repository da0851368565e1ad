/*
 * Wraps one help request from an AdvenTureSupportForHelpInfo message. It holds the requesting
 * role's id, name, career, camp and sex, plus an order id, item index and cargo id. The
 * constructor copies these fields once and the getters only return them. Two getters go further
 * and resolve the order id and cargo id into template rows through the AData dictionaries.
 */
using RENLABEX.Data;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Game
{
    public class CAdventureHelpListInfo
    {
        int						m_nRoleId;
        string                  m_strRoleName;
        int                     m_nRoleCareer;
        int						m_nRoleCampId;
        int                     m_nRoleSex;
        int						m_nOrderId;
        int                     m_nItemIndex;
        int                     m_nOrderCargoId;

        public int              nRoleId
        {
            get { return m_nRoleId; }
        }

        public string           strRoleName
        {
            get { return m_strRoleName; }
        }

        public int              nRoleCareer
        {
            get { return m_nRoleCareer; }
        }

        public int              nRoleSex
        {
            get { return m_nRoleSex;  }
        }
        
        public int              nOrderId
        {
            get { return m_nOrderId; }
        }

        public UnionOrderTemplateData aUnionOrderTempData
        {
            // The lookup runs on every read and nothing is cached, so each read returns the row
            // currently stored under m_nOrderId. The cargo getter below works the same way.
            get { return AData<UnionOrderTemplateData>.Dict[m_nOrderId]; }
        }

		public int				nItemIndex
		{
			get { return m_nItemIndex; }
		}
		
		public int 				nOrderCargoId
		{
			get { return m_nOrderCargoId; }
		}	
		
		public UnionOrderCargoData aUnionOrderCargoData
		{
			get { return AData<UnionOrderCargoData>.Dict[m_nOrderCargoId]; }
		}

        public CAdventureHelpListInfo(AdvenTureSupportForHelpInfo unionForHelpInfo)
        {
            m_nRoleId = unionForHelpInfo.roleId;
            m_strRoleName = unionForHelpInfo.roleName;
            m_nRoleCampId = unionForHelpInfo.campId;
            m_nRoleCareer = unionForHelpInfo.roleCarrer;
            m_nRoleSex = unionForHelpInfo.roleSex;

			m_nOrderId = unionForHelpInfo.orderModelId;
			m_nItemIndex = unionForHelpInfo.itemIdex;
			m_nOrderCargoId = unionForHelpInfo.cargoId;
        }
    }
}
