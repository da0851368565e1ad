/*
 * Marks one world on the world map: the world id comes from the config, its name from WorldData,
 * and member slots show how many team members are there. A self mark is shown when the world is
 * the one currently played.
 */
using UnityEngine;

using LiteExtra;

using RENLABEX.Data;
using RENLABEX.Engine;

using RENLABEX.Map;


namespace RENLABEX.Ui
{
    public class UiWorldMapComponetPanel : UiMapComponetLinkPanel
    {
        /// <summary>
        /// 队员
        /// </summary>
        public GameObject[]                 m_arrMembers;
        public GameObject                   m_objSelfMark;
        public int WorldId { get { return m_nWorldId; } }

        /// <summary>
        ///世界地图id
        /// </summary>
        public int                     m_nWorldId;

        public void Setup(MapComponetConfig aConfig, int nTeamCount)
        {
            // 获取世界id
            if (aConfig.Paras != null && aConfig.Paras.Length > 0)
            {
                // Without parameters the id from an earlier setup is kept.
                m_nWorldId = aConfig.Paras[0];
            }

            // 获取世界名
            WorldData aWorldData = null;
            if (AData<WorldData>.Dict.TryGetValue(m_nWorldId, out aWorldData))
            {
                if (aWorldData != null)
                {
                    // Writes the name into the config itself before base.Setup copies Text to the
                    // label.
                    aConfig.Text = aWorldData.name;
                }
            }

            base.Setup(aConfig,true);

            Refresh(nTeamCount);

            if (m_objSelfMark != null)
            {
                m_objSelfMark.SetActive(MapPanel.MoudlePlay.World.DatWorldTemplate.iId == m_nWorldId);
            }

            MapPanel.SetDefaultRotaion(this);
        }

        public void Refresh(int nTeamCount)
        {
            // Slots below nTeamCount are shown and the rest hidden, e.g. a count of 3 with 5 slots
            // shows slots 0 to 2 and hides 3 and 4; a count above the slot count changes nothing.
            if (m_arrMembers != null && m_arrMembers.Length >= nTeamCount)
            {
                for (int i = 0; i < nTeamCount; i++)
                {
                    if (m_arrMembers[i] != null)
                    {
                        m_arrMembers[i].SetActive(true);
                    }
                }

                for (int i = nTeamCount; i < m_arrMembers.Length; i++)
                {
                    if (m_arrMembers[i] != null)
                    {
                        m_arrMembers[i].SetActive(false);
                    }
                }
            }
        }

    }
}
