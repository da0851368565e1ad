/*
 * Builds the union welcome window from the player's union info and the union config. Init fills
 * the title, the description and up to one activity slot per configured greeting activity ID, then
 * shows either the join button or the publicity button depending on president status, and
 * registers three click handlers. Both send handlers post one randomly picked configured text
 * through the window logic to a chat channel and then close the window. The effects anchor is
 * switched on only in ShowFinished, and Release releases each activity item before the base class.
 */
#region

using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

#endregion

namespace RENLABEX.Ui
{
    /// <summary>
    ///     公会欢迎页
    /// </summary>
    public class UiUnionWelcomeWindowDesigner : NGUIDesignerBase
    {
        #region ui

        /// <summary>
        /// Stays as placed in the prefab until ShowFinished activates it, so effects start only
        /// after the window has finished showing.
        /// </summary>
        [SerializeField] [Tooltip("特效挂点")] private GameObject m_objEffects;

        [SerializeField] [Tooltip("标题")] private UILabel m_aTitle;

        [SerializeField] [Tooltip("描述")] private UILabel m_aDesc;

        [SerializeField] [Tooltip("活动item父节点")]
        private List<UiUnionMainWindowActivityItemPanel> m_ltActivityItems;

        [SerializeField] [Tooltip("关闭按钮")] private GameObject m_aClose;

        [SerializeField] [Tooltip("新人报道按钮")] private GameObject m_aJoin;

        [SerializeField] [Tooltip("我要宣传按钮")] private GameObject m_aPropagate;

        #endregion

        /// <summary>
        /// Typed view of the base UiLogic, set in Init; SetButState and every click handler go
        /// through it.
        /// </summary>
        private UiUnionWelcomeLogic m_iUiLogic;

        public override void Init()
        {
            m_iUiLogic = (UiUnionWelcomeLogic) UiLogic;
            // Without a logic object Init returns before any label is filled, any click handler is
            // registered or base.Init runs.
            if (m_iUiLogic == null)
            {
                return;
            }
            CUnionInfo info = m_iUiLogic.MoudlePlay.LogicUnion.playerUnionInfo;
            if (info != null
                && m_aTitle != null)
            {
                // The president gets a different title text than other members; both texts are
                // formatted with the union name.
                if (info.PresidentId == m_iUiLogic.MoudlePlay.RoleInfo.RoleId)
                {
                    m_aTitle.text = CTools.GetTextByStrID(90095394, info.UnionName);
                }
                else
                {
                    m_aTitle.text = CTools.GetTextByStrID(90095385, info.UnionName);
                }
            }
            if (m_aDesc != null)
            {
                m_aDesc.text = CTools.GetTextByStrID(90095386);
            }
            if (m_ltActivityItems != null)
            {
                for (int i = 0; i < m_ltActivityItems.Count; i++)
                {
                    // Slot i is filled from entry i of the configured greeting activity IDs, so
                    // slots past the end of that array are hidden: with 3 slots and 2 IDs, slots 0
                    // and 1 are filled and slot 2 is hidden. When an ID has no entry in
                    // UnionActivityData.Dict, the slot's active state is left as it was.
                    if (m_ltActivityItems[i] != null
                        && UnionConfigData.GetData().greet_interface_activity_id.Length > i)
                    {
                        UnionActivityData data;
                        if (UnionActivityData.Dict.TryGetValue(UnionConfigData.GetData().greet_interface_activity_id[i],
                            out data))
                        {
                            // The item gets the window's logic and is initialised before it is
                            // activated and given its activity data.
                            m_ltActivityItems[i].UiLogic = m_iUiLogic;
                            m_ltActivityItems[i].Init();
                            m_ltActivityItems[i].gameObject.SetActive(true);
                            m_ltActivityItems[i].SetupAcitveItemInfo(data);
                        }
                    }
                    else if (m_ltActivityItems[i] != null)
                    {
                        m_ltActivityItems[i].gameObject.SetActive(false);
                    }
                }
                // Runs only when the activity list is assigned; otherwise both buttons keep their
                // prefab state.
                SetButState();
            }
            ToolsForUI.AddClickEvent(m_aClose, OnCloseBtnClick);
            ToolsForUI.AddClickEvent(m_aJoin, OnJionUnion);
            ToolsForUI.AddClickEvent(m_aPropagate, OnPropagate);
            base.Init();
        }

        private void SetButState()
        {
            // Exactly one of the two send buttons is shown: the president sees the publicity
            // button, everyone else sees the join button.
            bool isPresident = m_iUiLogic.MoudlePlay.LogicUnion.IsPresident();
            ToolsForUI.FastSetActive(m_aPropagate, isPresident);
            ToolsForUI.FastSetActive(m_aJoin, !isPresident);
        }

        private void OnCloseBtnClick(GameObject go)
        {
            m_iUiLogic.Close();
        }

        /// <summary>
        /// New members post to the guild channel; the window closes right after sending.
        /// </summary>
        private void OnJionUnion(GameObject go)
        {
            m_iUiLogic.SendUnionPublicity(E_ChannelType.UNION,
                RandomPro(UnionConfigData.GetData().player_new_txts));
            m_iUiLogic.Close();
        }

        private void OnPropagate(GameObject go)
        {
           
            // The president posts the guild's publicity to the world channel.
            m_iUiLogic.SendUnionPublicity(E_ChannelType.World,
                RandomPro(UnionConfigData.GetData().union_new_txts));
            m_iUiLogic.Close();
        }

        private string RandomPro(int[] m_arr)
        {
            string str = string.Empty;
            // A null or empty array yields an empty string, which is then what the send handler
            // posts.
            if (m_arr == null || m_arr.Length == 0)
            {
                return str;
            }
            int num;
            System.Random xRan = new System.Random();
            // The upper bound of Next is exclusive, so for an array of 3 text IDs the index is 0,
            // 1 or 2 and every entry can be picked.
            num = xRan.Next(0, m_arr.Length);
            str = CTools.GetTextByStrID(m_arr[num]);
            return str;
        }

        public override void ShowFinished()
        {
            if (m_objEffects != null)
            {
                m_objEffects.SetActive(true);
            }
            base.ShowFinished();
        }

        public override void Release()
        {
            if (m_ltActivityItems != null)
            {
                for (int i = 0; i < m_ltActivityItems.Count; i++)
                {
                    if (m_ltActivityItems[i] != null)
                    {
                        m_ltActivityItems[i].Release();
                    }
                }
            }
            base.Release();
        }
    }
}
