/*
 * A war flag organ that ignores collisions and triggers and does nothing per frame. It only
 * changes how hostility and names are shown, and it takes its display name from para7 when that
 * text exists.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Net;
using System;
namespace RENLABEX.Game
{
    /// <summary>
    /// 战旗
    /// </summary>
    public class COrganSpriteWarflag : COrganSpriteBase
    {
        public COrganSpriteWarflag(CMoudlePlay iMoudlePlay)
            : base(iMoudlePlay)
        {
        }
        protected override void BroadcastEnterOperateCollision(bool bShouldOprate)
        {
        }
        protected override void BroadcastEnterItemCollision(bool bShouldOprate, int itemId, E_SpecialItemUseType type)
        {
        }
        protected override void BroadcastLeaveCollision()
        {
        }
        protected override void WhenTrigger()
        {
        }
        public override void OnUpdate(float fDeltaTime)
        {

        }

        /// <summary>
        /// The local player is shown as friendly to the flag while the player's union info is null;
        /// every other case uses the base rule.
        /// </summary>
        public override bool IsAntagonismByOwn(CSprite aAimSprite)
        {
            //队伍领旗的时候，点击自己显示友方
            if (aAimSprite != null && aAimSprite.BeSelf() && CGameMaster.Instance.MoudlePlay != null
                && CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo == null)
            {
                return false;
            }
            return base.IsAntagonismByOwn(aAimSprite);

        }
        public override string GetHeadInfoName()
        {
            // Starts from base.Name, not this class's Name, so para7 is applied only once, at the
            // end.
            string strName = base.Name;
            if (!String.IsNullOrEmpty(BelongName))
            {
                // With an owner name, the base head name gets it appended in brackets; for
                // example, owner Red gives Name【Red】.
                strName = base.GetHeadInfoName() + "【" + BelongName + "】";
            }
            // para7, when it resolves to text, replaces the whole name, owner suffix included.
            strName = CTools.GetTextByStrID(TemplateData.para7, strName);
            return strName;
        }

        public override string Name
        {
            get
            {
                 return CTools.GetTextByStrID(TemplateData.para7, base.Name);

            }
        }
    }

}
