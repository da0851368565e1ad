using UnityEngine;

namespace PRIDALIN
{
    /// <summary>
    /// A script whose transform is handed round as a TransformOpt, which keeps the components it
    /// looks up.
    /// </summary>
    public class TransformHost : MonoBehaviour
    {
        TransformOpt m_aTransformOpt;

        public TransformOpt transformOpt
        {
            get
            {
                if (m_aTransformOpt == null || m_aTransformOpt.transform != transform)
                {
                    m_aTransformOpt = new TransformOpt(transform);
                }
                return m_aTransformOpt;
            }
        }
    }
}
