/*
 * Models a copy of a player as a monster sprite that stores its own head, level and sex. Callers
 * set these values and the getters return them unchanged; loading its body does nothing beyond the
 * base class.
 */
using System;
using UnityEngine;
using RENLABEX.Data;
using LiteCommon;

namespace RENLABEX.Game
{
    //镜像副本中新增的镜像 玩家
    public class CCopyPlayerSprite : CMonsterSprite
    {
        /// <summary>
        /// Starts empty until a caller assigns a head.
        /// </summary>
        private string m_strRoleHead = "";
        private Int32 m_nLevel;
        private E_Sex m_eSex;

        public override string RoleHead
        {
            set
            {
                m_strRoleHead = value;
            }
            get
            {
                return m_strRoleHead;
            }
        }

        public override int Level
        {
            set
            {
                m_nLevel = value;
            }
            get
            {
                return m_nLevel;
            }
        }

        public E_Sex Sex
        {
            set
            {
                m_eSex = value;
            }
            get
            {
                return m_eSex;
            }
        }

        public CCopyPlayerSprite(CMoudlePlay iMoudlePlay)
            : base(iMoudlePlay)
        {
        }

        protected override void OnBodyLoaded()
        {
            base.OnBodyLoaded();
        }

    }
}
