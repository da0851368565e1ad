/*
 * One row of the NPC task list. SetData stores the sprite and the owning designer, shows the
 * sprite's name and binds the button by sprite type. Monster rows go to NpcTask, and Player rows
 * go to UseRebornItem, which first uses one configured reborn item on that sprite. Both handlers
 * reverse the designer's scene tween and schedule Close 0.3 seconds later. Close clears the
 * button, passes the sprite to LogicNpc.NpcTask and closes the list's logic.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiNpcTaskListPanle : NGUIPanelBase
    {
        [SerializeField][Tooltip("按钮")] 
        public UIButton m_uiButton;

        [SerializeField][Tooltip("npc名字")]
        public UILabel m_uiNpcName;

        private CSprite m_aSprite;
        private UiNpcTaskListLogic m_Logic;
        private UiNpcTaskListDesigner m_aUiNpcTaskListDesigner;
        private TimeCallBack.CNormalCallBackInfo aInfo;

        public void SetData(CSprite npcs,UiNpcTaskListDesigner NpcTaskListDesigner)
        {
            m_aSprite = npcs;
            m_aUiNpcTaskListDesigner = NpcTaskListDesigner;
            if (m_aSprite.SpriteType == CSprite.ESpriteType.Monster)
            {
                if (m_uiButton != null)
                {
                    // Assigning with = replaces any earlier handler, so a reused row never stacks
                    // handlers; other sprite types get no binding here.
                    UIEventListener.Get(m_uiButton.gameObject).onClick = NpcTask;
                }
            }
            else if (m_aSprite.SpriteType == CSprite.ESpriteType.Player)
            {
                if (m_uiButton != null)
                {
                    UIEventListener.Get(m_uiButton.gameObject).onClick = UseRebornItem;
                }
            }

            if (m_uiNpcName != null)
            {
                m_uiNpcName.text = m_aSprite.Name;
            }
        }
        void UseRebornItem(GameObject go)
        {
            if (m_Logic != null)
            {
                // The reborn item id comes from game config; one item is used, aimed at this
                // sprite's id and type.
                int nDeadItem = GameConfigData.Get().reborn_item;
                m_Logic.MoudlePlay.ItemLogic.UseNormalItem(nDeadItem, 1, m_aSprite.SpriteId, (int)m_aSprite.SpriteType);
            }
            if (m_aUiNpcTaskListDesigner != null)
            {
                m_aUiNpcTaskListDesigner.SetHideSceneTween(false);
            }
            // Uses the same delayed close as NpcTask, so the chosen sprite is also passed to
            // NpcTask after the item is used.
            aInfo = TimeCallBack.BeginForNormalCallBack(this, 0.3f, Close);
        }
        public override void Init()
        {
            // m_Logic must be set here before any click; UseRebornItem and Close skip their logic
            // work while it is null.
            m_Logic = (UiNpcTaskListLogic)UiLogic;
            base.Init();
        }

        private void NpcTask(GameObject o)
        {
            if (m_aUiNpcTaskListDesigner != null)
            {
                m_aUiNpcTaskListDesigner.SetHideSceneTween(false);
            }
            aInfo = TimeCallBack.BeginForNormalCallBack(this, 0.3f, Close);
        }

        private void UseResurgenceItem()
        {
            int itemId = 50001030;
            int nCount = m_Logic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(itemId, true);
            if (nCount < 1)
            {
                m_Logic.MoudlePlay.ShowNotice(90091175, 0);
                return;
            }
            if (m_Logic.MoudlePlay != null && m_Logic.MoudlePlay.ItemLogic != null)
            {
                if (m_aSprite != null)
                {
                    m_Logic.MoudlePlay.ItemLogic.UseNormalItem(itemId, 1, m_aSprite.SpriteId, (int)m_aSprite.SpriteType);
                }
                else
                {
                    m_Logic.MoudlePlay.ItemLogic.UseNormalItem(itemId, 1);
                }
            }
        }

        public void Close(object iTarget)
        {
            // Stops only this row's pending callback, unlike the designer's StopAllSelf.
            if (aInfo != null)
            {
                TimeCallBack.Stop(aInfo);
                aInfo = null;
            }
            m_uiButton.onClick.Clear();
            if (m_aSprite != null && m_Logic != null)
            {
                // Passes null when the sprite is not a CNpcSprite.
                m_Logic.MoudlePlay.LogicNpc.NpcTask(m_aSprite as CNpcSprite);

                m_Logic.Close();
            }
        }



        public override void Release()
        {
            base.Release();
        }

    }

}
