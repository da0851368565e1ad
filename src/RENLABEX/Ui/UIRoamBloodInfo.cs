/*
 * Manages blood-bar panels drawn above roaming units, keeping two MemoryPools of the same panel
 * type, one per prefab path: a teammate bar and an other bar. Each Get method spawns from its pool
 * with a factory that instantiates the matching prefab under the inherited m_Parent, reparents the
 * result and increments one count shared by both pools. Each matching Release method returns a
 * panel and decrements the count only if the pool accepts it. Release frees both pools and resets
 * the count, after which the Get methods return null.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UIRoamBloodInfo : UIRoamBase
    {
        public enum ROAMBLOODTYPE
        {
            ROAMBLOODTYPE_NONE = 0,
            ROAMBLOODTYPE_SELF,
            ROAMBLOODTYPE_OTHER,
        }

        /// <summary>
        /// Cap on the combined count of both pools; IsFull compares against it, but the Get methods
        /// do not check it.
        /// </summary>
        private const int MAX_ROAMHEAD = 20;
        private const int INIT_ROAMHEAD = 5;

        private MemoryPool<UiRoamHeadInfoBloodBarPanel> m_SelfCampInfo;
        private MemoryPool<UiRoamHeadInfoBloodBarPanel> m_OtherCampInfo;
        /// <summary>
        /// Shared by both pools: e.g. three teammate bars and two other bars give 5, and returning
        /// one other bar gives 4.
        /// </summary>
        private int nCount = 0;


        public UIRoamBloodInfo()
        {
            if (m_SelfCampInfo == null)
            {
                // This path is repeated in OnSpriteSelfCampHeadInfoCreate; change the two
                // together.
                m_SelfCampInfo = MemoryPoolManager.Instance.GetMemoryPool<UiRoamHeadInfoBloodBarPanel>("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_TeammateBlood.prefab");
            }

            if (m_OtherCampInfo == null)
            {
                m_OtherCampInfo = MemoryPoolManager.Instance.GetMemoryPool<UiRoamHeadInfoBloodBarPanel>("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_OtherBlood.prefab");
            }
        }


        public int BloodBarCount
        {
            get { return nCount; }
        }

        public override bool IsFull()
        {
            return (nCount >= MAX_ROAMHEAD);
        }

        public UiRoamHeadInfoBloodBarPanel GetSelfCampInfoPanel()
        {

            if (m_SelfCampInfo != null)
            {
                UiRoamHeadInfoBloodBarPanel t = m_SelfCampInfo.Spawn(OnSpriteSelfCampHeadInfoCreate);
                if (t != null)
                {
                    t.transform.parent = this.m_Parent;
                    nCount++;
                }
                return t;
            }

            return null;
        }

        private Transform OnSpriteSelfCampHeadInfoCreate()
        {
            GameObject obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_TeammateBlood.prefab", this.m_Parent);
            return obj.transform;
        }

        public void ReleaseSelfCampInfoPanel(UiRoamHeadInfoBloodBarPanel item)
        {
            // A panel must go back through the method for the pool it came from; the count only
            // falls when Despawn reports success.
            if (m_SelfCampInfo != null && m_SelfCampInfo.Despawn(item))
            {
                nCount--;
            }
        }

        private void OnSpriteSelfCampHeadInfoRelease(UiRoamHeadInfoBloodBarPanel tran)
        {
            UiLogic.RemovePanel(tran.gameObject);
        }

        public UiRoamHeadInfoBloodBarPanel GetOtherCampInfoPanel()
        {
            if (m_OtherCampInfo != null)
            {
                UiRoamHeadInfoBloodBarPanel t = m_OtherCampInfo.Spawn(OnSpriteOtherCampHeadInfoCreate);
                if (t != null)
                {
                    t.transform.parent = this.m_Parent;
                    nCount++;
                }
                return t;
            }

            return null;
        }

        public void ReleaseOtherCampInfoPanel(UiRoamHeadInfoBloodBarPanel item)
        {
            if (m_OtherCampInfo != null && m_OtherCampInfo.Despawn(item))
            {
                nCount--;
            }
        }

        private Transform OnSpriteOtherCampHeadInfoCreate()
        {
            GameObject obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoamHeadInfo/RoamHeadInfo_OtherBlood.prefab", this.m_Parent);
            return obj.transform;
        }

        private void OnSpriteOtherCampHeadInfoRelease(UiRoamHeadInfoBloodBarPanel tran)
        {
            UiLogic.RemovePanel(tran.gameObject);
        }

        public override void Release()
        {
            if (m_SelfCampInfo != null)
            {
                // The callback removes panels via UiLogic.RemovePanel; nulling the field makes
                // later Get calls return null and the release-panel methods do nothing.
                m_SelfCampInfo.Release(OnSpriteSelfCampHeadInfoRelease);
                m_SelfCampInfo = null;
            }

            if (m_OtherCampInfo != null)
            {
                m_OtherCampInfo.Release(OnSpriteOtherCampHeadInfoRelease);
                m_OtherCampInfo = null;
            }
            
			// Reset after both pools are freed; panels already handed out are no longer counted.
			nCount = 0;
        }
    }
}
