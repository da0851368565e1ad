/*
 * Empty abstract MonoBehaviour base that adds no fields or behaviour.
 */
using UnityEngine;

namespace RENLABEX.Engine
{
    public abstract class UVAniBase : MonoBehaviour
    {
        protected UVAniBase()
        {

        }
    }
}
