/*
 * Mirror-screen organ that adds a dynamic blocking collider, sized by its collision size, when it
 * is created and removes it on destroy.
 */
using RENLABEX.Net;
using UnityEngine;

namespace RENLABEX.Game
{
    /// <summary>
    /// 镜屏
    /// </summary>
    public class COrganSpriteMirrorArea : COrganSpriteNormal
    {
        /// <summary>
        /// 0 means no collider is held, so Destroy skips the removal.
        /// </summary>
        private int nColliderId = 0;

	    public COrganSpriteMirrorArea(CMoudlePlay aMoudlePlay)
            :base(aMoudlePlay)
	    {
	    }

        /// <summary>
        /// 创建
        /// </summary>
        public override void Create(int nSpriteId)
        {
		    base.Create(nSpriteId);
            // The returned ID is kept so that Destroy can remove this exact collider.
            nColliderId = ModelComponent.CreateDynamicCollider(4, PublicConst.E_Layer.Layer_Block, new float[]{GetCollisionSize()});
        }

        /// <summary>
        /// 销毁
        /// </summary>
        public override void Destroy()
        {
            if (nColliderId != 0)
            {
                ModelComponent.RemoveDynamicCollider(nColliderId);
            }
            base.Destroy();
        }
    }
}
