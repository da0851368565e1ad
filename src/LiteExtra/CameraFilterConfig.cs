using UnityEngine;

namespace LiteExtra
{
    /// <summary>
    /// Settings of one camera filter: its material and passes, and how the frame is reduced before
    /// the material reads it. The CameraFilter uses the config last added to it.
    /// </summary>
    [UnConfuseAll]
    public class CameraFilterConfig : MonoBehaviour
    {
        public enum EFilterType
        {
            None = 0,
            Filter = 1,
        }

        /// <summary>
        /// The value is the divisor of the frame size; DivideCustom takes DownSampleValue.
        /// </summary>
        public enum EDownSample
        {
            None = 0,
            Divide2 = 2,
            Divide4 = 4,
            DivideCustom = -1,
        }

        public EFilterType FilterType = EFilterType.Filter;
        public Material FilterMaterial;
        public int CameraPass = 0;
        public int ImagePass = 0;

        public EDownSample DownSample = EDownSample.None;
        public float DownSampleValue = 1f;
        public FilterMode DownSampleFilterMode = FilterMode.Bilinear;
        public int DownSampleAnisoLevel = 0;
        public string DownSampleTextureName = "";
        public string DownSampleTextureWidthName = "";
        public string DownSampleTextureHeightName = "";

        public string WeightName = "_Weight";
        public float Weight = 1f;

        public string TwistPowerName = "_TwistPower";
        public float TwistPower = 0f;
        public bool m_ToSetTwistPower = false;

        public void SetWeight()
        {
            if (FilterMaterial != null)
            {
                FilterMaterial.SetFloat(WeightName, Weight);
            }
        }

        /// <summary>
        /// Hands a twist power set since the last frame to the material.
        /// </summary>
        public void SetTwistPower()
        {
            if (FilterMaterial != null)
            {
                FilterMaterial.SetFloat(TwistPowerName, TwistPower);
            }
            m_ToSetTwistPower = false;
        }
    }
}
