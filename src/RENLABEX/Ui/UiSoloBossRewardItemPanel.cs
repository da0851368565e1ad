/*
 * Reward item cell with a click collider, an item icon, a quality icon and a count label; Init
 * hides the count label, and SetData looks up the given id in the ItemBaseData table.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    using RENLABEX.Engine;
    using RENLABEX.Game;
    using RENLABEX.Data;
    using LiteExtra;

    public class UiSoloBossRewardItemPanel : NGUIDesignerBase
    {
        [SerializeField, Header("点击")]
        private GameObject m_uiCollider;
        [SerializeField, Header("奖励Icon")]
        private UISprite m_uiItemIcon;
        [SerializeField, Header("品质Icon")]
        private UISprite m_uiQualityIcon;
        [SerializeField, Header("数量")]
        private UILabel m_uiNumLabel;
        public override void Init()
        {
            // Reads .gameObject directly, so Init requires m_uiNumLabel to be assigned.
            CTools.SetActive(m_uiNumLabel.gameObject, false);
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// An id missing from the ItemBaseData table is ignored.
        /// </summary>
        public void SetData(int nItemId)
        {
            ItemBaseData baseData = null;
            if(AData<ItemBaseData>.Dict.TryGetValue(nItemId,out baseData))
            {

            }
        }

    }
}
