/*
 * Keeps the list of services that belong to one NPC sprite and routes server replies to them.
 * UpdateAllService adds services by id through CLogicNpc.CreateNpcService, skipping ids already in
 * the list. UpdateService finds a service by the reply's serviceId and runs its update and then
 * both handler overloads. Close closes and removes every service and then sets the list to null,
 * after which FindID and RemoveAt return without doing anything.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Net;
using message;
using UnityEngine;

namespace RENLABEX.Game
{
    /// <summary>
    /// NPC服务控制
    /// </summary>
    public class CNpcServiceControl
    {
        List<CNpcServiceBase> m_ltNpcService;
        
        int m_nNpcId;
        int m_spriteId;
        CNpcSprite m_npcSprite;

        /// <summary>
        /// Npc服务队列
        /// </summary>
        public List<CNpcServiceBase> NpcServiceList
        {
            get { return this.m_ltNpcService; }
        }

        /// <summary>
        /// Npc服务构造函数
        /// </summary>
        /// <param name="npcSprite"></param>
        public CNpcServiceControl(CNpcSprite npcSprite)
        {
            m_ltNpcService = new List<CNpcServiceBase>();
            m_npcSprite = npcSprite;
            // The sprite and its template data must be non-null here; both ids are read once and
            // kept.
            m_nNpcId = m_npcSprite.TemplateData.iId;
            m_spriteId = m_npcSprite.SpriteId;
        }

        public void UpdateService(SNpcServiceInfoResultMsg572 _GameData, CMoudlePlay cMoudlePlay)
        {
            CNpcServiceBase npcService = FindID(_GameData.serviceId);
            if (npcService != null)
            {
                // The service takes the reply data first, and only then do both handler overloads
                // run. Each subclass overrides whichever overload it needs.
                npcService.UpdateService(_GameData);
                npcService.HandleNpcService(cMoudlePlay);
                npcService.HandleNpcService(cMoudlePlay, _GameData);
            }
        }

        public void UpdateAllService(int[] ltService , CLogicNpc logic)
        {
			if(ltService == null)
				return;
            // An equal count is treated as already up to date, even if the ids differ. For
            // example, a list holding [3] and an incoming [5] both have one entry, so nothing is
            // added.
            if (m_ltNpcService.Count == ltService.Length)
                return;

            // Only services present before this call are searched, so an id repeated in ltService
            // creates a service each time. An empty list and [7,7] add two.
            int nServiceCount = m_ltNpcService.Count;
            int serarchService = 0;
			CNpcServiceBase cnpcService = null;
            for (int i = 0; i < ltService.Length; i++)
            {
                serarchService = 0;
                for (int j = 0; j < nServiceCount; j++)
                {
                    if (ltService[i] == m_ltNpcService[j].NpcServeiceID)
                        break;
                    serarchService++;
                }

                //查找不到就添加服务
                if (serarchService >= nServiceCount)
                {
                    // Ids for which CreateNpcService returns null are skipped and tried again on a
                    // later call.
                    cnpcService = logic.CreateNpcService(ltService[i], m_npcSprite);
					if(cnpcService != null)
                    	m_ltNpcService.Add(cnpcService);

                }
            }
        }

        /// <summary>
        /// 关闭操作
        /// </summary>
        public bool Close()
        {
            bool allservice = true;
            // Walking backwards keeps the remaining indexes valid while RemoveAt shifts later
            // items down.
            for (int i = m_ltNpcService.Count - 1; i >= 0; i--)
            {
                if (m_ltNpcService[i].CanRemove())
                {
                    m_ltNpcService[i].Close();
                    m_ltNpcService.RemoveAt(i);
                }
                else allservice = false;
            }
            if(allservice)
            {
                m_ltNpcService.Clear();
                // From here on the list is null; FindID and RemoveAt check for this before using
                // it.
                m_ltNpcService = null;
            }
            return allservice;
        }

        /// <summary>
        /// 移除某个服务
        /// </summary>
        /// <param name="serviceID"></param>
        public void RemoveAt(int serviceID)
        {
            if (m_ltNpcService == null)
                return;
            // Removing inside the forward loop steps the index back, so adjacent duplicates are
            // all removed.
            for (int i = 0; i < m_ltNpcService.Count; i++)
            {
                if (m_ltNpcService[i].NpcServeiceID == serviceID)
                {
                    m_ltNpcService.Remove(m_ltNpcService[i]);
                    i--;
                }
            }
        }

        /// <summary>
        /// 根据ID查找服务
        /// </summary>
        /// <param name="serviceID"></param>
        /// <returns></returns>
        public CNpcServiceBase FindID(int serviceID)
        {
            if (m_ltNpcService == null)
                return null;
            for (int i = 0; i < m_ltNpcService.Count; i++)
            {
                // Returns the first match only, so with duplicate ids the later entries are never
                // returned.
                if (m_ltNpcService[i].NpcServeiceID == serviceID)
                {
                    return m_ltNpcService[i];
                }
            }
            return null;
        }
    }
}
