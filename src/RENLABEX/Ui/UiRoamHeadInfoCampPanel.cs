/*
 * Shows an honor icon over a game sprite's head and keeps it in step with that sprite. SetData
 * binds the target and, for the player's own sprite, subscribes OnHonorChange to its honor event,
 * which Release unsubscribes. OnHonorChange picks the icon by the role id and honor level for
 * players, or by the template honor level for NPCs, and hides it when none can be set. While in
 * the first world, Update keeps the icon hidden; once the world changes, it refreshes the icon one
 * time.
 */
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiRoamHeadInfoCampPanel : NGUIPanelBase
    {
        [SerializeField]
        UISprite m_IconSprite;
        /// <summary>
        /// 目标
        /// </summary>
        RENLABEX.Game.CSprite m_aTargetSprite;

        /// <summary>
        /// Set by Init only when the world is the first world; Update then watches until that stops
        /// being true.
        /// </summary>
        bool _check;

        /// <summary>
        /// Last value given to SetActive, which OnHonorChange and Update show the icon with before
        /// deciding whether to hide it.
        /// </summary>
        bool _active = true;

        public Game.CSprite TargetSprite { get { return m_aTargetSprite; } }

        public override void Init()
        {
            base.Init();
            if (Game.CGameMaster.Instance.MoudlePlay.World.IsFirstWorld())
            {
                _check = true;
            }
        }
        public override void Release()
        {


            // Undoes the subscription made in SetData so the released panel no longer gets honor
            // events from the player's sprite.
            if (m_aTargetSprite.BeSelf()) //基础职业头像改变
            {
                var psp = m_aTargetSprite as Game.CPlayerSelfSprite;

                if (psp == null)
                {
                    throw new Exception("cast Target fail!");
                }
                psp.EventHonorChange -= OnHonorChange;
            }

            base.Release();
        }

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public override void SetActive(bool active)
        {
            _active = active;
            if (null != m_IconSprite)
            {
                ToolsForUI.FastSetActive(m_IconSprite, _active);
            }
        }

        public Vector3 localPosition
        {
            get { return transform.localPosition; }
            set { transform.localPosition = value; }
        }
        
        /// <summary>
        /// 根据Sprite 对象来更新
        /// </summary>
        /// <param name="aTarget"></param>
        public void SetData(Game.CSprite aTarget, UIRoamHeadInfoExLogic iLogic)
        {
            if (aTarget == null)
            {
                throw new Exception("Target cannot be null!");
            }

            m_aTargetSprite = aTarget;

            // Only the player's own sprite is followed for live honor changes; other targets are
            // drawn once here.
            if (m_aTargetSprite.BeSelf()) //基础职业头像改变
            {
                var psp = m_aTargetSprite as Game.CPlayerSelfSprite;

                if (psp == null)
                {
                    throw new Exception("cast Target fail!");
                }
                psp.EventHonorChange += OnHonorChange;
            }

            // Draws the icon at once rather than waiting for the first honor event.
            OnHonorChange();
        }

        private void OnHonorChange() //头顶信息神器图片改变切换
        {
            if (m_IconSprite != null)
            {
                ToolsForUI.FastSetActive(m_IconSprite, _active);
            }

            if (m_aTargetSprite is Game.CPlayerSpriteBase)
            {
                Game.CPlayerSpriteBase pTarget = m_aTargetSprite as Game.CPlayerSpriteBase;

                // Without role data the icon is left in the state set by _active just above.
                if (pTarget.DataRoleBase == null)
                {
                    return;
                }

                // A false result hides the icon, so a player with no matching honor icon shows
                // none.
                if (!SetHonorIconByID(m_IconSprite, pTarget.HonorLevel, pTarget.DataRoleBase.iId))
                {
                    if (m_IconSprite != null)
                    {
                        ToolsForUI.FastSetActive(m_IconSprite, false);
                    }
                }
            }
            else if (m_aTargetSprite is Game.CNpcSprite)
            {
                Game.CNpcSprite nTarget = m_aTargetSprite as Game.CNpcSprite;

                if (nTarget.TemplateData == null)
                {
                    return;
                }

                if (!SetHonorIconByType(m_IconSprite, nTarget.TemplateData.nHonorLevel, 1)) //英雄时候显示自己头像
                {
                    if (m_IconSprite != null)
                    {
                        ToolsForUI.FastSetActive(m_IconSprite, false);
                    }
                }
            }
            else
            {
                // Any target that is neither a player nor an NPC sprite is rejected.
                throw new Exception("cast Target fail!");
            }
        }

        void Update()
        {
            if (_check)
            {
                if (Game.CGameMaster.Instance.MoudlePlay.World.IsFirstWorld())
                {
                    if (m_IconSprite != null)
                        ToolsForUI.FastSetActive(m_IconSprite, false);
                }
                else
                {
                    if (m_aTargetSprite != null)
                        OnHonorChange();
                    else if (m_IconSprite != null)
                        ToolsForUI.FastSetActive(m_IconSprite, _active);
                    // Cleared only after leaving the first world, so the refresh runs just once
                    // and the icon stays hidden until then.
                    _check = false;
                }
            }
        }
    }
}
