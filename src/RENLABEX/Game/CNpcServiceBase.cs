/*
 * Base class for one service an NPC offers, tying a service template row to an NPC template id and
 * a sprite id. SendNpcServiceMsg sends a click request carrying those three ids. Subclasses
 * override UpdateService and the two HandleNpcService overloads to react to the server's reply,
 * and the base versions do nothing. When a subclass opens a panel it registers it through
 * CloseLogicSetNpcServiceState, so closing that panel runs CloseLogic, which unhooks the handler
 * and stops the service on the sprite.
 */
using message;
using RENLABEX.Data;
using RENLABEX.Net;
using UnityEngine;
using RENLABEX.Ui;

namespace RENLABEX.Game
{
    /// <summary>
    /// NPC服务基类
    /// </summary>
    public class CNpcServiceBase
    {
        int m_NpcServeiceId;
        NpcServiceData m_data;
        int m_nSurviveTime;//生存时间

        /// <summary>
        /// Stays 0 when no sprite is given. CNpcSellAntiqueService treats 0 as not yet bound and
        /// takes the id from the first reply.
        /// </summary>
        int m_nNpcSpriteId = 0;
        /// <summary>
        /// npc表id
        /// </summary>
        protected int m_nNpcId;
        /// <summary>
        /// npc对象
        /// </summary>
        protected CNpcSprite m_npcSprite;
        /// <summary>
        /// 界面处理
        /// </summary>
        private BomberUiLogicBase m_Uilogic;

        public int NpcId
        {
            get { return m_nNpcId; }
            protected set { m_nNpcId = value; }
        }

        /// <summary>
        /// get search data about the item
        /// </summary>
        public NpcServiceData TemplateData
        {
            get { return m_data; }
        }

        public int NpcServeiceID
        {
            get { return m_NpcServeiceId; }
        }
        
        public int NpcSpriteID
        {
            get { return m_nNpcSpriteId; }
            protected set { m_nNpcSpriteId = value; }
        }

        /// <summary>
        /// cerator module item base informatione
        /// </summary>
        /// <param name="data">search  binary data by parameter</param>
        /// <param name="NpcId">npc template id</param>
        /// <param name="NpcSpriteId">npc sprite id</param>
        public CNpcServiceBase(NpcServiceData data, int NpcId, int NpcSpriteId)
        {
            m_NpcServeiceId = data.iId;

            m_nNpcId = NpcId;
            m_nNpcSpriteId = NpcSpriteId;
            m_data = data;
        }

        /// <summary>
        /// With a null sprite, the NPC id, sprite id and sprite reference keep their defaults, so
        /// CloseLogic will not call StopService.
        /// </summary>
        public CNpcServiceBase(NpcServiceData data, CNpcSprite npcSprite)
        {
            m_NpcServeiceId = data.iId;
            m_data = data;
            if (npcSprite != null)
            {
                m_nNpcId = npcSprite.TemplateData.iId;
                m_nNpcSpriteId = npcSprite.SpriteId;
                m_npcSprite = npcSprite;
            }
        }

        /// <summary>
        /// 设置Npc Id
        /// </summary>
        /// <param name="npcId"></param>
        public void SetNPCId(int npcId)
        {
            m_nNpcId = npcId;
        }

        public virtual void UpdateService(SNpcServiceInfoResultMsg572 _GameData)
        {
        }

        public bool CanRemove()
        {
            // Always true, so CNpcServiceControl.Close closes and removes every service.
            return true;
        }

        /// <summary>
        /// 发送服务请求
        /// </summary>
        /// <param name="net"></param>
        public virtual void SendNpcServiceMsg(Client net)
        {
            // CNpcServiceControl.UpdateService matches an SNpcServiceInfoResultMsg572 to a service
            // through the serviceId sent here.
            CClickNpcServiceMsg571 msg = new CClickNpcServiceMsg571();
            msg.npcSpriteId = m_nNpcSpriteId;
            msg.serviceId = m_NpcServeiceId;
            msg.npcModelId = m_nNpcId;

            ATPackage.Instance.SendToServer(msg, net);
        }

        /// <summary>
        /// Open the npc serice 
        /// </summary>
        public virtual void HandleNpcService(CMoudlePlay cMoudlePlay)
        {
        }

        public virtual void HandleNpcService(CMoudlePlay cMoudlePlay, SNpcServiceInfoResultMsg572 _GameData)
        {
        }

        public virtual void Close()
        {
            // Clearing the reference after closing makes a second Close do nothing.
            if (m_Uilogic != null)
            {
                m_Uilogic.Close();
                m_Uilogic = null;
            }
        }

        /// <summary>
        /// 关闭界面设置
        /// </summary>
        /// <param name="logic"></param>
        protected void CloseLogicSetNpcServiceState(BomberUiLogicBase logic)
        {
            // Only one panel is tracked at a time; the handler added here is removed again in
            // CloseLogic.
            m_Uilogic = logic;
            m_Uilogic.EventClose += new BomberUiLogicBase.DelegateClose(CloseLogic);
        }

        /// <summary>
        /// 关闭界面操作
        /// </summary>
        public virtual void CloseLogic()
        {
            if (m_Uilogic != null)
            {
                // Unhooking first means a later close of the same panel object no longer calls
                // back into this service.
                m_Uilogic.EventClose -= CloseLogic;
                m_Uilogic = null;
            }
            if (m_npcSprite != null)
            {
                // Ends the service on the owning sprite; skipped when the service was built
                // without a sprite.
                m_npcSprite.StopService();
            }

        }
    }
}
