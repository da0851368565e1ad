/*
 * Abstract MonoBehaviour base that only holds inspector-set effect settings: destruction after a
 * time, optional Animator-driven states, an attachment point (Feet by default) with a bind flag,
 * and position and scale offsets defaulting to zero and one.
 */
using UnityEngine;
using UnityEngine.UI;


namespace RENLABEX.Engine
{
    public abstract class EffectConfig  : MonoBehaviour
    {
		[Header("是否自销毁")]
		public bool DestroyByTime = false;
		[Header("自销毁时间")]
		public float DestroyTime;
		[Header("是否支持特效状态机")]
        public bool SupportMechanism = false;
		public Animator ControlAnimator;
		[Header("特效绑定位置")]
		public TAttachmentType EToAttachmentType = TAttachmentType.Feet;
		[Header("要绑在人身上请勾选！")]
		public bool BeBindAttachment = true;
		[Header("偏移的坐标")]
		public Vector3 OffsetPos = Vector3.zero;
		[Header("偏移的缩放大小")]
		public Vector3 OffsetScale = Vector3.one;
	}
}
