/*
 * Shows a roaming sprite's union name as a head label, wrapped in NGUI color markup and angle
 * brackets. SetData stores the target and builds and caches the text. For player sprites it also
 * raises the label depth once and subscribes to the union-name change event, so OnChangeUnionName
 * rebuilds the text. SetActive rewrites the cached text whenever the label is shown. Release
 * restores the original depth, clears the text and cache, and unsubscribes.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiRoamHeadInfoUnionNamePanel :  NGUIPanelBase
    {
        [SerializeField] private UILabel	m_uiUnionName;

        /// <summary>
        /// Last built label text, reapplied by SetActive(true).
        /// </summary>
        private string m_cacheName = string.Empty;

        public float width
        {
            get { return m_uiUnionName.width; }
        }

        bool bActive = false;

        /// <summary>
        /// Label depth before the player boost; -1 means not raised, which keeps repeated SetData
        /// calls from stacking the +2.
        /// </summary>
        private int OrgionDep = -1;

        private CSprite mTarget;

        public override void SetActive(bool active)
        {
            bActive = active;

            if (m_uiUnionName != null)
            {
                CommonDesigner.SetObjectVisable(m_uiUnionName, active);

                if(bActive)
                {
                    m_uiUnionName.text = m_cacheName;
                }
            }
        }

        public void SetData(CSprite aTarget)
        {
            mTarget = aTarget;

            if (null != m_uiUnionName)
            {
                SetActive(bActive);

                // Example: a union name Foo gives "[b4fbf7]<Foo>[-]", where [-] closes the NGUI
                // color tag.
                m_cacheName = string.Format("[{0}]", "b4fbf7") + "<" + (aTarget as CRoamSprite).UnionName + ">[-]";

                m_uiUnionName.text = m_cacheName;

                if (aTarget.SpriteType == CSprite.ESpriteType.Player && OrgionDep == -1)
                {
                    OrgionDep = m_uiUnionName.depth;
                    m_uiUnionName.depth = OrgionDep + 2;
                }

                 if (aTarget.SpriteType == CSprite.ESpriteType.Player && CGameMaster.Instance.MoudlePlay.LogicUnion!=null )
				{
                     
                    // Removing before adding keeps a single subscription when SetData is called
                    // again for a player.
                    CGameMaster.Instance.MoudlePlay.LogicUnion.EventChangeUnionName-=OnChangeUnionName;
                    CGameMaster.Instance.MoudlePlay.LogicUnion.EventChangeUnionName+=OnChangeUnionName;
                }
            }
        }

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Vector3 localPosition
        {
            get { return transform.localPosition; }
            set { transform.localPosition = value; }
        }

        public override void Release()
        {
            if(m_uiUnionName != null)
            {
                if (OrgionDep != -1)
                    m_uiUnionName.depth = OrgionDep;
                m_uiUnionName.text = string.Empty;
            }

            m_cacheName = string.Empty;

            OrgionDep =  -1;

            // Unsubscribes under the same player and LogicUnion conditions that were used to
            // subscribe.
            if(mTarget!=null&&mTarget.SpriteType==CSprite.ESpriteType.Player&& CGameMaster.Instance.MoudlePlay.LogicUnion!=null )
			{
                
                CGameMaster.Instance.MoudlePlay.LogicUnion.EventChangeUnionName-=OnChangeUnionName;
            }
            base.Release();
        }


        void OnChangeUnionName()
        {
            if(mTarget!=null)
            {
                m_cacheName = string.Format("[{0}]", "b4fbf7") + "<" + (mTarget as CRoamSprite).UnionName + ">[-]";

                m_uiUnionName.text = m_cacheName;
            }
        }
    }
}
