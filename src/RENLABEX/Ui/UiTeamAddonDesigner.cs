/*
 * Shows team bonus info: the exp and drop bonus text, counts of same-union and same-drag-group
 * members, and per-slot identity markers with VIP icons. Init binds to the UiTeamAddonLogic behind
 * UiLogic and subscribes to its update event, and Release unsubscribes. Both ShowFinished and each
 * event raise SetupData, which redraws everything from the logic's TeamAddon and Identifys. If
 * UiLogic is not that type, nothing is drawn.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiTeamAddonDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// One identity slot in the prefab; arrIdentifys[i] is paired with the logic's
        /// Identifys[i].
        /// </summary>
        [System.Serializable]
        public class TeamMemberIdentityGroup
        {
            [SerializeField] 
            public GameObject objUnion;
            [SerializeField]
            public GameObject objDragGroup;

            [SerializeField]
            public UITable tableGroup;
            [SerializeField]
            [Header("Vip图标")]
            public UISprite m_spVip;
        }

        [SerializeField] 
        TeamMemberIdentityGroup[] arrIdentifys;
        
        [SerializeField]
        UILabel m_uilabelSameUnionNumber;
        [SerializeField]
        UILabel m_uilabelSameDragGroupNumber;
        [SerializeField]
        UILabel m_uilabelAddon;


        UiTeamAddonLogic   m_iLogic;


        /// <summary>
        /// The cast yields null for any other logic type, and then Release has nothing to
        /// unsubscribe either.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_iLogic = UiLogic as UiTeamAddonLogic;
            if (null != m_iLogic)
            {
                m_iLogic.EventAddonInfoUpdate += OnUpdate;
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            SetupData();
        }

        /// <summary>
        /// Unsubscribes before the base release so the logic stops calling back into this designer.
        /// </summary>
        public override void Release()
        {
            if (null != m_iLogic)
            {
                m_iLogic.EventAddonInfoUpdate -= OnUpdate;
            }   
            base.Release();
        }

        /// <summary>
        /// If the format text is empty, it is shown unformatted. Counts get an x prefix, so 3 gives
        /// "x3".
        /// </summary>
        void SetupData()
        {
            if (null == m_iLogic)
                return;

            if (m_iLogic.TeamAddon != null)
            {
                var strKey = CTools.GetTextByStrID(90099711);
                if (!string.IsNullOrEmpty(strKey))
                {
                    strKey = string.Format(strKey, m_iLogic.TeamAddon.ExpAdd, m_iLogic.TeamAddon.DropAdd);
                }
                SetLabelText(m_uilabelAddon, strKey);
                SetLabelText(m_uilabelSameUnionNumber, "x" + m_iLogic.TeamAddon.SameUnionNumber);
                SetLabelText(m_uilabelSameDragGroupNumber, "x" + m_iLogic.TeamAddon.SameDragGroupNumber);

                
            }

            // Slots past the end of Identifys, or with a null entry, fall through to hiding both
            // markers while their VIP sprite is left as it was. If Identifys is null, no slot is
            // touched.
            if (null != m_iLogic.Identifys)
            {
                for (int i = 0; i < arrIdentifys.Length; ++i)
                {
                    if (i < m_iLogic.Identifys.Length)
                    {
                        var identify = m_iLogic.Identifys[i];
                        if (null != identify)
                        {
                            if (null != arrIdentifys[i].objDragGroup)
                            {
                                CommonDesigner.SetObjectVisable(arrIdentifys[i].objDragGroup, identify.DragGroupMember);
                            }
                            if (null != arrIdentifys[i].objUnion)
                            {
                                CommonDesigner.SetObjectVisable(arrIdentifys[i].objUnion, identify.UnionMember);
                            }
                            if (null != arrIdentifys[i].tableGroup)
                            {
                                // Asks the table to lay out again, since marker visibility just
                                // changed.
                                arrIdentifys[i].tableGroup.repositionNow = true;
                            }
                            if (null != arrIdentifys[i].m_spVip)
                            {

                                // A VIP level with no icon (id 0 or less) hides the sprite instead
                                // of showing an empty one.
                                int iconId = RENLABEX.Data.VipData.GetIconIdByVipLv(identify.VipLv);
                                if (iconId > 0)
                                {
                                    arrIdentifys[i].m_spVip.gameObject.SetActive(true);
                                    SetIcon(arrIdentifys[i].m_spVip, iconId);
                                }
                                else
                                {
                                    arrIdentifys[i].m_spVip.gameObject.SetActive(false);
                                }
                            }
                            // Skips the hiding below, which applies only to unfilled slots.
                            continue;
                        }
                    }

                    if (null != arrIdentifys[i].objDragGroup)
                    {
                        CommonDesigner.SetObjectVisable(arrIdentifys[i].objDragGroup, false);
                    }
                    if (null != arrIdentifys[i].objUnion)
                    {
                        CommonDesigner.SetObjectVisable(arrIdentifys[i].objUnion, false);
                    }
                }
            }
        }

        /// <summary>
        /// Any addon info update redraws the whole panel.
        /// </summary>
        void OnUpdate()
        {
            SetupData();
        }
    }
}
