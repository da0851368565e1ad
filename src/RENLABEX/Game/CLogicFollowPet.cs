/*
 * Keeps other players' follow-pet models in step with server messages. Each handler looks up the
 * player sprite by roleId in the current world. The follow message and the in-view update set
 * nFollowPetModelId and load the model, while the remove message zeroes the id and deletes the
 * model. A message is dropped when there is no world or the sprite is missing or not a player
 * sprite.
 */
using RENLABEX.Net;
using message;

namespace RENLABEX.Game
{
    /// <summary>
    /// 跟随宠物逻辑
    /// </summary>
    public class CLogicFollowPet : CLogicBase
    {
        CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// 模块引擎
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public CLogicFollowPet(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// 模块创建
        /// </summary>
        public override void Create()
        {
            // Each registration is paired with an unregistration in Release using the same
            // delegate.
            ATPackage.Instance.RegistResponseCallback<message.SFollowBabyMsg2711>((int)ProtocolId.Server.SFollowBabyMsg2711, HandleFollowBabyMsg);
            ATPackage.Instance.RegistResponseCallback<message.SRemoveFollowBabyMsg2712>((int)ProtocolId.Server.SRemoveFollowBabyMsg2712, HandleRemoveFollowBabyMsg);
            ATPackage.Instance.RegistResponseCallback<message.BUpdateFollowBabyMsg2713>((int)ProtocolId.Server.BUpdateFollowBabyMsg2713, HandleUpdateFollowBabyMsg2713);
            base.Create();
        }

        /// <summary>
        /// 模块销毁
        /// </summary>
        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<message.SFollowBabyMsg2711>((int)ProtocolId.Server.SFollowBabyMsg2711, HandleFollowBabyMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.SRemoveFollowBabyMsg2712>((int)ProtocolId.Server.SRemoveFollowBabyMsg2712, HandleRemoveFollowBabyMsg);
            ATPackage.Instance.UnregistResponseCallBack<message.BUpdateFollowBabyMsg2713>((int)ProtocolId.Server.BUpdateFollowBabyMsg2713, HandleUpdateFollowBabyMsg2713);
            base.Release();
        }

        #region 服务器消息
        /// <summary>
        /// 宝宝跟随效果变化
        /// </summary>
        void HandleFollowBabyMsg(message.SFollowBabyMsg2711 msg)
        {
            // Acts only on a successful follow; the as-cast yields null for a sprite that is not a
            // player, and that message is then ignored.
            if (msg.isSuccess && MoudlePlay.World != null)
            {
                CPlayerSpriteBase otherPlayer = MoudlePlay.World.GetSprite(msg.roleId) as CPlayerSpriteBase;

                if (otherPlayer != null)
                {
                    otherPlayer.nFollowPetModelId = msg.babyId;
                    otherPlayer.LoadFollowPetModel();
                }
            }
        }

        /// <summary>
        /// 收回宝宝
        /// </summary>
        void HandleRemoveFollowBabyMsg(message.SRemoveFollowBabyMsg2712 msg)
        {
            if (MoudlePlay.World != null)
            {
                CPlayerSpriteBase otherPlayer = MoudlePlay.World.GetSprite(msg.roleId) as CPlayerSpriteBase;

                // Both the sprite and the isRemove flag are needed; otherwise the pet is left as
                // it is.
                if (otherPlayer != null 
                    && msg.isRemove)
                {
                    // The id is cleared before the model is deleted, so the sprite no longer
                    // records a pet.
                    otherPlayer.nFollowPetModelId = 0;
                    otherPlayer.DelFollowPetModel();
                }                
            }
        }

        /// <summary>
        /// 彼方出现在视野中
        /// </summary>
        void HandleUpdateFollowBabyMsg2713(message.BUpdateFollowBabyMsg2713 msg)
        {
            if (MoudlePlay.World != null)
            {
                CPlayerSpriteBase otherPlayer = MoudlePlay.World.GetSprite(msg.roleId) as CPlayerSpriteBase;

                if (otherPlayer != null)
                {
                    // Same steps as the follow handler but without a success flag, so a player
                    // coming into view shows their current pet.
                    otherPlayer.nFollowPetModelId = msg.babyId;
                    otherPlayer.LoadFollowPetModel();
                }
            }
        }
        #endregion
    }
}
