/*
 * This organ takes its collision size from the server parameters instead of the base value. The
 * first integer is read in tenths, so a parameter of 25 gives a size of 2.5. With null or empty
 * parameters the size stays at its earlier value, which is 0 on a new object.
 */
namespace RENLABEX.Game
{
    /// <summary>
    /// COrganSpriteAdjustRangeTrigger
    /// </summary>
    public class COrganSpriteAdjustRangeTrigger : COrganSpriteNormal
    {
        private float m_fCollisionSize;

        /// <summary>
        /// COrganSpriteAdjustRangeTrigger
        /// </summary>
        public COrganSpriteAdjustRangeTrigger(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {
        }

        /// <summary>
        /// 服务器下发参对象解析
        /// </summary>
        public override void AnalyzeParas(int[] aryNParas)
        {
            base.AnalyzeParas(aryNParas);

            if (aryNParas != null && aryNParas.Length > 0)
            {
                // Dividing by 10f keeps the fraction; integer division would turn 25 into 2.
                m_fCollisionSize = aryNParas[0] / 10f;
            }
        }

        /// <summary>
        /// GetCollisionSize
        /// </summary>
        public override float GetCollisionSize()
        {
            return m_fCollisionSize;
        }
    }
}
