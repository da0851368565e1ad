/*
 * Holds per-server data for a server list and a small area record. Both are plain properties over
 * private fields, with no validation or change notification. CServerInfo carries an id, name,
 * state id, message state, tip text and a public list of the role infos on that server. CAreaInfo
 * carries an integer and a continent string.
 */
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class CServerInfo
    {
        /// <summary>
        /// Ids start at 0, and the strings stay null until assigned.
        /// </summary>
        private int m_nServerId = 0;
        private string m_strServerName;
        private int m_nStateId = 0;
        private int m_nServerMsgState;
        private string m_strServerTipMsg;
        /// <summary>
        /// Not initialised here, so it is null until a list is assigned; readers must check before
        /// iterating.
        /// </summary>
        public List<CServerRoleInfo> ltRolsInfos;//存储服务器上角色的信息

        #region public Veriable
        public int ServerId
        {
            get
            {
                return this.m_nServerId;
            }
            set
            {
                this.m_nServerId = value;
            }
        }

        public string strServerName
        {
            get
            {
                return this.m_strServerName;
            }
            set
            {
                this.m_strServerName = value;
            }
        }

        public int StateId
        {
            get
            {
                return this.m_nStateId;
            }
            set
            {
                this.m_nStateId = value;
            }
        }

        public int ServerMsgState
        {
            get
            {
                return this.m_nServerMsgState;
            }
            set
            {
                this.m_nServerMsgState = value;
            }
        }

        public string strServerTipsMsg
        {
            get
            {
                return this.m_strServerTipMsg;
            }
            set
            {
                this.m_strServerTipMsg = value;
            }
        }
        #endregion
    }

    public class CAreaInfo
    {
        /// <summary>
        /// Both fields keep their defaults, 0 and null, until set through the lowercase properties.
        /// </summary>
        private int m_nEuropeAmerica;
        private string m_strIpContinent;

        public int europeAmerica
        {
            get { return this.m_nEuropeAmerica; }
            set { this.m_nEuropeAmerica = value; }
        }

        public string ipContinent
        {
            get { return this.m_strIpContinent; }
            set { this.m_strIpContinent = value; }
        }
    }
}
