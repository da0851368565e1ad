/*
 * Declares a single parameterless Init method for implementing types to provide.
 */
using UnityEngine;

namespace RENLABEX.Engine
{
    public interface Initable
    {
        void Init();
    }
}
